// Stand-in of Unity's Resources (UnityEngine): assets are files under the folder Root names (path
// without extension); GameObject prefabs are the ones the host registers with RegisterPrefab.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets from files under Root, choosing a file by extension lists for each type and
    /// caching one object per type and file; GameObjects come only from prefabs registered in
    /// memory. Unlike Unity, nothing is imported, so each asset is built straight from its file
    /// bytes.
    /// </summary>
    public static class Resources
    {
        // Folder of the resource files (the output's Resources/, set by the host).
        public static string Root;

        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        // Unity hands out the same asset for the same path; keyed by type and file.
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        private static readonly string[] textExt = { ".txt", ".json", ".xml", ".bytes", ".csv" };
        private static readonly string[] imageExt = { ".png", ".jpg", ".jpeg" };
        private static readonly string[] audioExt = { ".wav", ".mp3", ".ogg" };

        // Registers a prefab under a path without extension, e.g. "Prefabs/loading".
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefabs[Clean(path)] = prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // The asset of that type at the path, or null when there is none.
        public static Object Load(string path, Type type)
        {
            if (path == null)
            {
                return null;
            }
            path = Clean(path);
            GameObject prefab;
            if (type.IsAssignableFrom(typeof(GameObject)) && prefabs.TryGetValue(path, out prefab) && prefab != null)
            {
                return prefab;
            }
            if (type == typeof(Object))
            {
                return Load(path, typeof(TextAsset)) ?? Load(path, typeof(Texture2D)) ?? Load(path, typeof(AudioClip));
            }
            string file;
            if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Sprite))
            {
                file = Find(path, imageExt);
            }
            else if (type == typeof(TextAsset))
            {
                file = Find(path, textExt);
            }
            else if (type == typeof(AudioClip))
            {
                file = Find(path, audioExt);
            }
            else if (type == typeof(RenderTexture))
            {
                file = Find(path, new[] { ".renderTexture" });
            }
            else if (type == typeof(Font))
            {
                file = Find(path, null);
                if (file == null && path == "Arial")
                {
                    return Cached("Font:Arial", () => new Font("Arial"));
                }
            }
            else
            {
                // Any other asset type gives null here, while Unity can load every asset type kept
                // under a Resources folder.
                return null;
            }
            if (file == null)
            {
                return null;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            return Cached(type.Name + ":" + file, () => Make(type, file, name));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This only empties the cache, so later loads build new objects even for assets still
            // in use; Unity instead unloads only assets that nothing references.
            loaded.Clear();
            return new AsyncOperation();
        }

        private static Object Make(Type type, string file, string name)
        {
            byte[] data = File.ReadAllBytes(file);
            if (type == typeof(TextAsset))
            {
                return new TextAsset(data, name);
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip(data, name);
            }
            if (type == typeof(Font))
            {
                return new Font(name);
            }
            if (type == typeof(RenderTexture))
            {
                // The file may say "WIDTHxHEIGHT"; else 256x256.
                string[] size = System.Text.Encoding.UTF8.GetString(data).Trim().Split('x');
                int w, h;
                if (size.Length != 2 || !int.TryParse(size[0], out w) || !int.TryParse(size[1], out h))
                {
                    w = h = 256;
                }
                RenderTexture rt = new RenderTexture(w, h, 24);
                rt.name = name;
                return rt;
            }
            Texture2D tex = Texture2D.FromBytes(data, name);
            if (tex == null || type != typeof(Sprite))
            {
                return tex;
            }
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        private static Object Cached(string key, Func<Object> make)
        {
            Object o;
            if (!loaded.TryGetValue(key, out o) || o == null)
            {
                o = make();
                loaded[key] = o;
            }
            return o;
        }

        // The file at Root/path with one of the extensions (any extension when null).
        private static string Find(string path, string[] exts)
        {
            if (string.IsNullOrEmpty(Root))
            {
                return null;
            }
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string stem = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (exts == null || Array.Exists(exts, e => string.Equals(e, Path.GetExtension(f), StringComparison.OrdinalIgnoreCase)))
                {
                    return f;
                }
            }
            return null;
        }

        private static string Clean(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }
    }
}
