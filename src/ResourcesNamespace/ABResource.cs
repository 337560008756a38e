/*
 * Routes AssetBundle reads and cache cleanup, by load type, to one AssetBundle_LoadFromMemory
 * helper. Each Get method starts with a null result. Only its AssetBundleLoadFromMemory case
 * replaces that result, with the helper's answer for the same four arguments. Every other load
 * type, and the default branch, returns null without touching the helper. CleanCache uses the same
 * routing, so it has no effect for any load type except AssetBundleLoadFromMemory. The helper is
 * created once per ABResource and shared by all these methods, so calls for that load type always
 * reach the same object.
 */
namespace ResourcesNamespace
{
    /// <summary>
    /// AssetBundle资源读取工具
    /// </summary>
    public class ABResource
    {
        #region 成员变量

        /// <summary>
        /// Created together with this ABResource and reused by every Get method and by CleanCache;
        /// it is never replaced, so it lives exactly as long as this instance.
        /// </summary>
        private AssetBundle_LoadFromMemory mAssetBundle_LoadFromMemory = new AssetBundle_LoadFromMemory();

        #endregion

        #region 读取

        /// <summary>
        /// 获取资源
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetTxt(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            // The result stays null unless a case assigns it, so a null return can mean either a
            // load type with no handling here or nothing found by the helper.
            string txt = null;
            switch (type)
            {
                case AssetbundlesLoadType.AssetBundleLoadFromFile:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromFileAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStream:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStreamAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromMemory:
                    // The load type is forwarded even though this case fixes it as
                    // AssetBundleLoadFromMemory. For example, GetTxt(local, "ui", "title",
                    // AssetBundleLoadFromMemory) becomes helper.GetTxt(local, "ui", "title",
                    // AssetBundleLoadFromMemory).
                    txt = mAssetBundle_LoadFromMemory.GetTxt(localPath, path, name, type);
                    break;

                case AssetbundlesLoadType.AssetBundleLoadFromMemoryAsync:


                    break;
                case AssetbundlesLoadType.WWW:

                    break;
                case AssetbundlesLoadType.WWWLoadFromCacheOrDownload:

                    break;
                case AssetbundlesLoadType.UnityWebRequest:

                    break;
                default:
                    break;
            }
            // For example, a call with AssetbundlesLoadType.WWW runs the empty WWW case and
            // reaches this return with txt still null.
            return txt;
        }

        /// <summary>
        /// 获取资源
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public UnityEngine.Texture2D GetTexture(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            // Same routing as GetTxt: null is the result for every load type except
            // AssetBundleLoadFromMemory.
            UnityEngine.Texture2D texture2D = null;
            switch (type)
            {
                case AssetbundlesLoadType.AssetBundleLoadFromFile:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromFileAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStream:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStreamAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromMemory:
                    // The texture comes only from the helper; no Resources fallback is tried here
                    // when it returns null.
                    texture2D = mAssetBundle_LoadFromMemory.GetTexture(localPath, path, name, type);
                    break;

                case AssetbundlesLoadType.AssetBundleLoadFromMemoryAsync:


                    break;
                case AssetbundlesLoadType.WWW:

                    break;
                case AssetbundlesLoadType.WWWLoadFromCacheOrDownload:

                    break;
                case AssetbundlesLoadType.UnityWebRequest:

                    break;
                default:
                    break;
            }
            // Callers such as ResourcesManger.GetTexture hand this value straight back, so a null
            // here reaches their caller unchanged.
            return texture2D;
        }

        /// <summary>
        /// 获取精灵
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public UnityEngine.Sprite GetSprite(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            // A null Sprite is returned for all load types other than AssetBundleLoadFromMemory.
            UnityEngine.Sprite sprite = null;
            switch (type)
            {
                case AssetbundlesLoadType.AssetBundleLoadFromFile:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromFileAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStream:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStreamAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromMemory:
                    // Sprite creation, if any, happens inside the helper; this method adds no
                    // conversion from a texture.
                    sprite = mAssetBundle_LoadFromMemory.GetSprite(localPath, path, name, type);
                    break;

                case AssetbundlesLoadType.AssetBundleLoadFromMemoryAsync:


                    break;
                case AssetbundlesLoadType.WWW:

                    break;
                case AssetbundlesLoadType.WWWLoadFromCacheOrDownload:

                    break;
                case AssetbundlesLoadType.UnityWebRequest:

                    break;
                default:
                    break;
            }
            return sprite;
        }

        /// <summary>
        /// 获取语音
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public UnityEngine.AudioClip GetAudioClip(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            // Same pattern: the clip is assigned only in the AssetBundleLoadFromMemory case.
            UnityEngine.AudioClip audioClip = null;
            switch (type)
            {
                case AssetbundlesLoadType.AssetBundleLoadFromFile:
                    
                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromFileAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStream:
                    
                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStreamAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromMemory:
                    // The arguments pass through unchanged, including localPath, which
                    // ResourcesManger fills from its mLocalPath field.
                    audioClip = mAssetBundle_LoadFromMemory.GetAudioClip(localPath, path, name, type);
                    break;

                case AssetbundlesLoadType.AssetBundleLoadFromMemoryAsync:


                    break;
                case AssetbundlesLoadType.WWW:

                    break;
                case AssetbundlesLoadType.WWWLoadFromCacheOrDownload:

                    break;
                case AssetbundlesLoadType.UnityWebRequest:

                    break;
                default:
                    break;
            }
            return audioClip;
        }

        /// <summary>
        /// 获取预制物
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public UnityEngine.GameObject GetPrefab(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            // Prefab lookups follow the same single-branch routing, so the UnityWebRequest and WWW
            // cases also return null.
            UnityEngine.GameObject gameObject = null;
            switch (type)
            {
                case AssetbundlesLoadType.AssetBundleLoadFromFile:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromFileAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStream:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStreamAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromMemory:
                    // Returns the loaded prefab asset itself; turning it into a scene object is
                    // left to the caller, for example through ResourcesManger.Instantiate.
                    gameObject = mAssetBundle_LoadFromMemory.GetPrefab(localPath, path, name, type);
                    break;

                case AssetbundlesLoadType.AssetBundleLoadFromMemoryAsync:

                    break;
                case AssetbundlesLoadType.WWW:

                    break;
                case AssetbundlesLoadType.WWWLoadFromCacheOrDownload:

                    break;
                case AssetbundlesLoadType.UnityWebRequest:


                    break;
                default:
                    break;
            }
            return gameObject;
        }

       
        /// <summary>
        /// 获取字体
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public UnityEngine.Font GetFont(string localPath, string path, string name, AssetbundlesLoadType type)
        {
            // Fonts follow the same routing; only the memory case yields a non-null Font.
            UnityEngine.Font font = null;
            switch (type)
            {
                case AssetbundlesLoadType.AssetBundleLoadFromFile:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromFileAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStream:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStreamAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromMemory:
                    // The helper's Font is returned unchanged.
                    font = mAssetBundle_LoadFromMemory.GetFont(localPath, path, name, type);
                    break;

                case AssetbundlesLoadType.AssetBundleLoadFromMemoryAsync:

                    break;
                case AssetbundlesLoadType.WWW:

                    break;
                case AssetbundlesLoadType.WWWLoadFromCacheOrDownload:

                    break;
                case AssetbundlesLoadType.UnityWebRequest:


                    break;


                default:
                    break;
            }
            return font;
        }

        #endregion

        #region 垃圾回收

        /// <summary>
        /// 卸载没用的AssetBundle
        /// </summary>
        /// <param name="type">加载方式</param>
        public void CleanCache(AssetbundlesLoadType type)
        {
            // Only the AssetBundleLoadFromMemory case clears anything; calling this with any other
            // load type is a no-op. ResourcesManger calls it from CleanCache with its current
            // mAssetbundlesLoadType.
            switch (type)
            {
                case AssetbundlesLoadType.AssetBundleLoadFromFile:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromFileAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStream:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromStreamAsync:

                    break;
                case AssetbundlesLoadType.AssetBundleLoadFromMemory:
                    // The load type is passed on, matching the Get methods.
                    mAssetBundle_LoadFromMemory.CleanCache(type);
                    break;

                case AssetbundlesLoadType.AssetBundleLoadFromMemoryAsync:

                    break;
                case AssetbundlesLoadType.WWW:

                    break;
                case AssetbundlesLoadType.WWWLoadFromCacheOrDownload:

                    break;
                case AssetbundlesLoadType.UnityWebRequest:


                    break;

                default:
                    break;
            }
        }

        #endregion
    }
}
