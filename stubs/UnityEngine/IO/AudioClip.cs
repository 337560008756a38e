// Stand-in of Unity's AudioClip (UnityEngine): a named clip whose length comes from its WAV header;
// no sound is played.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Length in seconds.
        public float length { get; private set; }

        internal AudioClip(byte[] data, string name)
        {
            this.name = name;
            length = LengthOf(data);
        }

        // Seconds of sound in a file: the WAV header's data size over its byte rate; other files
        // (placeholders) may say "duration=SECONDS" in plain text; else 10 s.
        internal static float LengthOf(byte[] d)
        {
            if (d == null)
            {
                return 10f;
            }
            if (d.Length >= 12 && Ascii(d, 0) == "RIFF" && Ascii(d, 8) == "WAVE")
            {
                int byteRate = 0;
                int i = 12;
                while (i + 8 <= d.Length)
                {
                    string id = Ascii(d, i);
                    int size = BitConverter.ToInt32(d, i + 4);
                    if (id == "fmt " && i + 20 <= d.Length)
                    {
                        byteRate = BitConverter.ToInt32(d, i + 16);
                    }
                    else if (id == "data")
                    {
                        return byteRate > 0 ? (float)((uint)size / (double)byteRate) : 0f;
                    }
                    i += 8 + size + (size & 1);
                }
                return 0f;
            }
            if (d.Length < 4096)
            {
                Match m = Regex.Match(Encoding.UTF8.GetString(d), @"duration\s*=\s*([0-9]+(?:\.[0-9]+)?)");
                if (m.Success)
                {
                    return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                }
            }
            return 10f;
        }

        private static string Ascii(byte[] d, int at)
        {
            return at + 4 <= d.Length ? Encoding.ASCII.GetString(d, at, 4) : string.Empty;
        }
    }
}
