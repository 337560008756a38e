// Stand-in of Unity's Texture2D (UnityEngine): keeps the encoded image bytes; its size comes from the
// PNG or JPEG header.
using System;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        // The encoded file the texture was made from (PNG or JPEG), null for a blank one.
        internal byte[] data;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Reads the size from PNG or JPEG bytes; false (texture unchanged) for anything else.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ReadSize(data, out w, out h))
            {
                return false;
            }
            width = w;
            height = h;
            this.data = data;
            return true;
        }

        // A texture decoded from PNG or JPEG bytes, or null when they are no such image.
        internal static Texture2D FromBytes(byte[] data, string name)
        {
            Texture2D tex = new Texture2D(0, 0);
            if (!tex.LoadImage(data))
            {
                return null;
            }
            tex.name = name ?? string.Empty;
            return tex;
        }

        private static bool ReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24)
            {
                return false;
            }
            // PNG: signature, then the IHDR chunk with big-endian width and height.
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = BigEndian(d, 16, 4);
                h = BigEndian(d, 20, 4);
                return true;
            }
            // JPEG: walk the segments to the first start-of-frame marker.
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        return false;
                    }
                    byte m = d[i + 1];
                    if (m == 0xFF)
                    {
                        i++;
                        continue;
                    }
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        h = BigEndian(d, i + 5, 2);
                        w = BigEndian(d, i + 7, 2);
                        return true;
                    }
                    i += 2 + BigEndian(d, i + 2, 2);
                }
            }
            return false;
        }

        private static int BigEndian(byte[] d, int at, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++)
            {
                v = (v << 8) | d[at + i];
            }
            return v;
        }
    }
}
