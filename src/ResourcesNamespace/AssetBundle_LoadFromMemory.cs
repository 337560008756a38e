/*
 * Loads textures, sprites, audio clips, prefabs and fonts from asset bundle files under
 * localPath/Assetbundles, building each file path from the lower-cased path and name and loading
 * the asset by the name as given. Each bundle is read fully into memory and cached by its file
 * path, so repeat requests reuse the loaded bundle until CleanCache unloads and forgets them all.
 * GetPrefab first reads the Assetbundles manifest and loads any dependency bundles not yet cached,
 * then loads its own bundle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ResourcesNamespace
{
    public class AssetBundle_LoadFromMemory
    {
        /// <summary>
        /// Keys are full file paths. An entry can hold a null bundle, which is then returned as is
        /// on later requests, with no retry.
        /// </summary>
        Dictionary<string, AssetBundle> dic_allAssetbundle = new Dictionary<string, AssetBundle>();
        public string GetTxt(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            path = string.Format("{0}/Assetbundles/{1}.assetbundle", localPath, path.ToLower());
            AssetBundle _assetbundle = GetAssetBundle(path);
            if (_assetbundle != null)
            {
                return null;
            }
            else
            {
                return null;
            }
        }
        public Texture2D GetTexture(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            // For example, localPath "C:/data", path "UI" and name "Logo" give
            // C:/data/Assetbundles/ui/logo.assetbundle, while the asset inside is still looked up
            // as "Logo".
            path = string.Format("{0}/Assetbundles/{1}/{2}.assetbundle", localPath, path.ToLower(), name.ToLower());
            AssetBundle _assetbundle = GetAssetBundle(path);
            if (_assetbundle != null)
            {
                return _assetbundle.LoadAsset<Texture2D>(name);
            }
            else
            {
                return null;
            }
        }

        public Sprite GetSprite(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            Texture2D _texture = GetTexture(localPath, path, name, type);
            if (_texture != null)
            {
                return GetSprite(_texture);
            }
            else
            {
                return null;
            }
        }

        private Sprite GetSprite(Texture2D texture2D)
        {
            Sprite _sprite = null;
            if (texture2D != null)
            {
                // The sprite covers the whole texture and is pivoted at its centre.
                _sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            }
            return _sprite;
        }
        public AudioClip GetAudioClip(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            path = string.Format("{0}/Assetbundles/{1}/{2}.assetbundle", localPath, path.ToLower(), name.ToLower());
            AssetBundle _assetbundle = GetAssetBundle(path);
            if (_assetbundle != null)
            {
                return _assetbundle.LoadAsset<AudioClip>(name);
            }
            else
            {
                return null;
            }
        }
        public GameObject GetPrefab(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            string _Manifest = string.Format("{0}/Assetbundles/Assetbundles", localPath);
            // Dependencies are loaded before the prefab's own bundle, so the prefab's references
            // can resolve when LoadAsset runs.
            LoadManifests(localPath, _Manifest, path, name);
            path = string.Format("{0}/Assetbundles/{1}/{2}.assetbundle", localPath, path.ToLower(), name.ToLower());
            AssetBundle _assetbundle = GetAssetBundle(path);
            if (_assetbundle != null)
            {
                return _assetbundle.LoadAsset<GameObject>(name);
            }
            else
            {
                return null;
            }
        }
        public Font GetFont(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            path = string.Format("{0}/Assetbundles/{1}/{2}.assetbundle", localPath, path.ToLower(), name.ToLower());
            AssetBundle _assetbundle = GetAssetBundle(path);
            if (_assetbundle != null)
            {
                return _assetbundle.LoadAsset<Font>(name);
            }
            else
            {
                return null;
            }
        }

        private AssetBundle GetAssetBundle(string path)
        {
            if (!dic_allAssetbundle.ContainsKey(path))
            {
                // A missing file makes the FileStream constructor throw, so a bad path ends in an
                // exception rather than a null result.
                LoadAssetBundle(path);
            }
            if (dic_allAssetbundle.ContainsKey(path))
            {
                return dic_allAssetbundle[path];
            }
            else
            {
                return null;
            }
        }
        private void LoadAssetBundle(string path)
        {
            // The whole file is read with one Read call into a buffer of its length; the cast to
            // int means that length must fit in an int.
            FileStream _fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            byte[] _byteArray = new byte[_fileStream.Length];
            _fileStream.Read(_byteArray, 0, (int)_fileStream.Length);

            _fileStream.Close();

            AssetBundle _bundle = AssetBundle.LoadFromMemory(_byteArray);
            // This guard keeps Dictionary.Add from throwing when the path is already cached.
            if (!dic_allAssetbundle.ContainsKey(path))
            {
                dic_allAssetbundle.Add(path, _bundle);
            }
            _byteArray = null;
        }
        private void LoadManifests(string localPath, string _Manifest, string path, string name)
        {
            // The manifest is loaded from disk again on every GetPrefab call. LoadFromFile returns
            // null when it cannot load, and then no dependencies are loaded.
            AssetBundle _bundle = AssetBundle.LoadFromFile(_Manifest);
            if (_bundle != null)
            {
                AssetBundleManifest _Manifests = _bundle.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
                if (_Manifests == null)
                {
                    return;
                }
                // The dependency lookup lower-cases path and name, as the manifest records them.
                string _name = string.Format("{0}/{1}.assetbundle", path.ToLower(), name.ToLower());
                // GetAllDependencies lists both direct and indirect dependencies by bundle name,
                // such as ui/atlas.assetbundle.
                string[] _Dependencies = _Manifests.GetAllDependencies(_name);
                if (_Dependencies == null)
                {
                    return;
                }
                if (_Dependencies.Length != 0)
                {
                    for (int i = 0; i < _Dependencies.Length; i++)
                    {
                        // Adding the localPath/Assetbundles/ prefix gives the key format
                        // GetAssetBundle uses, e.g. C:/data/Assetbundles/ui/atlas.assetbundle, so
                        // later requests for that bundle find it in the cache.
                        string _path = string.Format("{0}/Assetbundles/{1}", localPath, _Dependencies[i].ToLower());
                        if (!dic_allAssetbundle.ContainsKey(_path))
                        {
                            LoadAssetBundle(_path);
                        }
                    }
                }
                _Manifests = null;
                // Unloading with false frees the manifest bundle but keeps the manifest object
                // already loaded from it; the next GetPrefab call loads the file again.
                _bundle.Unload(false);
            }
        }

        public void CleanCache(AssetbundlesLoadType type)
        {
            foreach (KeyValuePair<string, AssetBundle> kvp in dic_allAssetbundle)
            {
                if (kvp.Value != null)
                {
                    // Unload(false) releases each bundle while assets already taken from it stay
                    // in use.
                    kvp.Value.Unload(false);
                }
            }
            // After clearing, the next request reads every bundle from disk again.
            dic_allAssetbundle.Clear();
        }
    }
}
