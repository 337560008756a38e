using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


namespace ResourcesNamespace
{
    /// <summary>
    /// Resource资源类
    /// </summary>
    public class ResResource
    {
        #region 成员变量

        //缓存预制物
        private Dictionary<string, UnityEngine.Object> mLoadPrefabMap = new Dictionary<string, UnityEngine.Object>();

        #endregion


        #region 读取

        /// <summary>
        /// 从TextAsset读取文本文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetTxtFromTextAsset(string path, string name)
        {
            // Resources.Load takes a path relative to a Resources folder and without an extension,
            // so none is added. For example, ("Config", "Items") loads "Config/Items".
            path = string.Format("{0}/{1}", path, name);
            TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;

            // A missing asset, or an asset that is not a TextAsset, comes back null from the
            // as-cast and is returned as null.
            if (textAsset == null)
            {
                return null;
            }

            return textAsset.text;
        }

        /// <summary>
        /// 获取txt
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetTxt(string path, string name)
        {
            //加载路径
            path = string.Format("{0}/{1}.txt", path, name);

            //加载资源
            string txt = File.ReadAllText(path);

            //返回
            return txt;
        }

        /// <summary>
        /// 从WWW中获取文本
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetTxtFromWWW(string path, string name)
        {
            //加载路径
            path = string.Format("{0}/{1}.txt", path, name);

            // ".txt" has been appended above, so ("D:/Data/config", "Items") checks
            // D:/Data/config/Items.txt. An absent file returns null, whereas GetTxt lets
            // File.ReadAllText throw in the same case.
            if (!File.Exists(path))
            {
                return null;
            }

            WWW www = new WWW(path);

            // Spins on isDone, so the calling thread is blocked until the request completes.
            while (!www.isDone)
            { }

            string txt = www.text;
            // The text is copied into txt before Dispose is called on the request.
            www.Dispose();
            return txt;
        }

        /// <summary>
        /// 获取贴图
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Texture2D GetTexture(string path, string name)
        {
            //加载路径
            path = string.Format("{0}/{1}", path, name);

            //判断是否缓存过
            if (mLoadPrefabMap.ContainsKey(path))
            {
                // The cache is shared with GetAudioClip and GetPrefab under the same key format.
                // If "ui/a" was first cached as an AudioClip, this as-cast yields null instead of
                // loading a texture.
                return mLoadPrefabMap[path] as Texture2D;
            }

            //加载
            Texture2D texture2D = Resources.Load<Texture2D>(path);
            // Only successful loads are cached, so a missing texture is looked up again on every
            // call. Adding only after the ContainsKey miss keeps Add from meeting a duplicate key.
            if (texture2D == null)
            {
                return null;
            }

            //缓存
            mLoadPrefabMap.Add(path, texture2D);

            return texture2D;
        }

        /// <summary>
        /// 从WWW中获取贴图
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Texture2D GetTextureFromWWW(string path, string name)
        {
            //加载路径
            path = string.Format("{0}/{1}.png", path, name);

            // ".png" is appended above, so ("C:/img", "logo") checks C:/img/logo.png.
            if (!File.Exists(path))
            {
                return null;
            }

            WWW www = new WWW(path);

            while (!www.isDone)
            { }

            // Each call takes a new Texture2D from the request and nothing is cached, so repeated
            // calls for one file produce separate textures.
            Texture2D texture2D = www.texture;
            www.Dispose();
            return texture2D;
        }

        /// <summary>
        /// 获取精灵
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Sprite GetSprite(string path, string name)
        {

            // The texture goes through the cache, but a new Sprite is built on every call.
            Texture2D texture2D = GetTexture(path, name);
            return GetSprite(texture2D);
        }

        /// <summary>
        /// 从WWW中获取精灵
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Sprite GetSpriteFromWWW(string path, string name)
        {

            // Uses the uncached file path, so each call builds both a new texture and a new
            // Sprite.
            Texture2D texture2D = GetTextureFromWWW(path, name);
            return GetSprite(texture2D);
        }

        private Sprite GetSprite(Texture2D texture2D)
        {
            Sprite sprite = null;
            if (texture2D != null)
            {
                // Covers the whole texture with the pivot at its centre. A 256x128 texture gives
                // Rect(0, 0, 256, 128) and pivot (0.5, 0.5).
                sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            }
            return sprite;
        }

        /// <summary>
        /// 获取语音
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public AudioClip GetAudioClip(string path, string name)
        {
            //加载路径
            path = string.Format("{0}/{1}", path, name);

            //判断是否缓存过
            if (mLoadPrefabMap.ContainsKey(path))
            {
                // A key cached under another type makes this as-cast return null rather than load
                // the clip.
                return mLoadPrefabMap[path] as AudioClip;
            }

            //加载
            AudioClip audioClip = Resources.Load<AudioClip>(path);
            // As with textures, a missing clip is not cached and is retried on each call.
            if (audioClip == null)
            {
                return null;
            }

            //缓存
            mLoadPrefabMap.Add(path, audioClip);

            return audioClip;
        }

        /// <summary>
        /// 从WWW中获取语音
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public AudioClip GetAudioClipFromWWW(string path, string name)
        {
            return null;
        }

        /// <summary>
        /// 获取预制物
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public GameObject GetPrefab(string path, string name)
        {
            //加载路径
            path = string.Format("{0}/{1}", path, name);

            //判断是否缓存过
            GameObject gameObject = null;

            // A cached entry of a non-GameObject type under this key yields null here.
            if (mLoadPrefabMap.ContainsKey(path))
            {
                gameObject = mLoadPrefabMap[path] as GameObject;
            }

            //没有缓存的话 读取并且缓存
            else
            {
                //加载
                gameObject = Resources.Load<GameObject>(path);

                // A null load is returned without being cached.
                if (gameObject != null)
                {
                    //缓存
                    mLoadPrefabMap.Add(path, gameObject);
                }
            }

            //返回
            return gameObject;

        }

        /// <summary>
        /// 获取xml
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetXml(string path, string name)
        {
            //加载路径
            path = string.Format("{0}/{1}", path, name);

            // Same lookup as GetTxtFromTextAsset: the name is used without an extension.
            TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;

            if (textAsset == null)
            {
                return null;
            }

            return textAsset.text;
        }

        /// <summary>
        /// 从WWW中获取xml文本
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetXmlWWW(string path, string name)
        {
            //加载路径
            path = string.Format("{0}/{1}.xml", path, name);

            // There is no File.Exists check here, unlike GetTxtFromWWW, and the call blocks the
            // thread until the request is done.
            WWW www = new WWW(path);

            while (!www.isDone)
            { }

            string txt = string.Empty;
            // Null or empty text leaves txt as string.Empty, so this method returns an empty
            // string, not null, when nothing was read.
            if (www.text != null && www.text != string.Empty)
            {
                txt = www.text;
            }

            www.Dispose();

            //返回
            return txt;
        }

        /// <summary>
        /// 获取字体
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Font GetFront(string path, string name)
        {
            path = string.Format("{0}/{1}", path, name);
            // Fonts are loaded on every call and are not put in the cache.
            Font font = Resources.Load<Font>(path);
            return font;
        }

        #endregion
        #region 垃圾回收

        /// <summary>
        /// Only drops the dictionary's references. It does not unload anything itself, but once
        /// cleared those references no longer hold the assets for Resources.UnloadUnusedAssets.
        /// </summary>
        public void CleanCache()
        {
            //清空缓存
            mLoadPrefabMap.Clear();
        }
        #endregion
    }
}
