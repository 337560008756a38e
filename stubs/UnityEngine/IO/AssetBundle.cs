// Stand-in of Unity's AssetBundle (UnityEngine), in the stand-in's own plain format: a zip whose
// entries are the assets by name (e.g. "logo.png", "click.wav", "readme.txt"; a GameObject entry
// holds the path of a prefab registered with Resources.RegisterPrefab) plus an optional "manifest"
// entry of dependency lines "bundle: dep1 dep2", read as the bundle's AssetBundleManifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        // Null for data that is not such a zip.
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null)
            {
                return null;
            }
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/"))
                        {
                            continue;
                        }
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = e.Open())
                        {
                            s.CopyTo(ms);
                        }
                        bundle.entries[e.FullName] = ms.ToArray();
                    }
                }
                return bundle;
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        // Null when the file is missing or unreadable; the bundle is named after the file.
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle bundle = LoadFromMemory(File.ReadAllBytes(path));
            if (bundle != null)
            {
                bundle.name = Path.GetFileName(path);
            }
            return bundle;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        private Object LoadAsset(string name, Type type)
        {
            if (entries == null || name == null)
            {
                return null;
            }
            if (name == "AssetBundleManifest" && type.IsAssignableFrom(typeof(AssetBundleManifest)))
            {
                byte[] m;
                return entries.TryGetValue("manifest", out m) ? new AssetBundleManifest(Encoding.UTF8.GetString(m)) : null;
            }
            // By entry name, or by its file name without extension (Unity's asset name).
            foreach (KeyValuePair<string, byte[]> e in entries)
            {
                string file = Path.GetFileName(e.Key);
                if (e.Key.Equals(name, StringComparison.OrdinalIgnoreCase) || file.Equals(name, StringComparison.OrdinalIgnoreCase)
                    || Path.GetFileNameWithoutExtension(file).Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    Object asset = Make(e.Value, Path.GetFileNameWithoutExtension(file), Path.GetExtension(file).ToLowerInvariant(), type);
                    if (asset != null)
                    {
                        return asset;
                    }
                }
            }
            return null;
        }

        private static Object Make(byte[] data, string name, string ext, Type type)
        {
            if (type == typeof(GameObject) || (type == typeof(Object) && ext == ".prefab"))
            {
                return Resources.Load<GameObject>(Encoding.UTF8.GetString(data).Trim());
            }
            if (type == typeof(Texture2D) || type == typeof(Texture) || (type == typeof(Object) && (ext == ".png" || ext == ".jpg" || ext == ".jpeg")))
            {
                return Texture2D.FromBytes(data, name);
            }
            if (type == typeof(AudioClip) || (type == typeof(Object) && (ext == ".wav" || ext == ".mp3" || ext == ".ogg")))
            {
                return new AudioClip(data, name);
            }
            if (type == typeof(Font) || (type == typeof(Object) && (ext == ".ttf" || ext == ".otf")))
            {
                return new Font(name);
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                return new TextAsset(data, name);
            }
            return null;
        }

        // Frees the bundle's contents; assets already loaded from it stay.
        public void Unload(bool unloadAllLoadedObjects)
        {
            entries = null;
        }
    }
}
