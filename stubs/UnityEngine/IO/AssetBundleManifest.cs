// Stand-in of Unity's AssetBundleManifest (UnityEngine): the dependencies of each bundle, read from
// the "manifest" entry of the stand-in's bundle format, one line "bundle: dep1 dep2" per bundle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        private readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>();

        internal AssetBundleManifest(string text)
        {
            name = "AssetBundleManifest";
            foreach (string line in text.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    deps[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
        }

        // Direct and indirect dependencies of a bundle named exactly so; empty for an unknown one.
        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            Add(assetBundleName, all);
            all.Remove(assetBundleName);
            return all.ToArray();
        }

        private void Add(string bundle, List<string> all)
        {
            string[] d;
            if (!deps.TryGetValue(bundle, out d))
            {
                return;
            }
            foreach (string dep in d)
            {
                if (!all.Contains(dep))
                {
                    all.Add(dep);
                    Add(dep, all);
                }
            }
        }
    }
}
