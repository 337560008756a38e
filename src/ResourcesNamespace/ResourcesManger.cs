/*
 * Serves as one shared entry point, reached through NotMonoSingleton's Instance, for loading
 * assets, instantiating and destroying objects and switching scenes. mResourcesType chooses the
 * backend for each typed read. Resources goes to ResResource; Assetbundles goes to ABResource,
 * passing mLocalPath and mAssetbundlesLoadType; Null returns null. Text and XML reads ignore
 * mResourcesType and always use ResResource. Instantiate records each clone's instance ID against
 * its source in mInstantiateObjMap, and the Destroy wrappers remove that record and then call
 * Resources.UnloadUnusedAssets. OpenSceen clears both caches before unloading assets and loading
 * the next scene. The three public fields are read at call time, so changing them redirects later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Singletonnamespace;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace ResourcesNamespace
{
    /// <summary>
    /// 资源管理类
    /// </summary>
    [Serializable]
    public class ResourcesManger : NotMonoSingleton<ResourcesManger>
    {
        #region 成员变量


        //资源类型
        public ResourcesType mResourcesType;

        /// <summary>
        /// Read only when mResourcesType is Assetbundles, for both the reads and CleanCache, and
        /// passed on to ABResource unchanged.
        /// </summary>
        public AssetbundlesLoadType mAssetbundlesLoadType;

        //本地路径
        public string mLocalPath;
        //分类加载资源
        private Dictionary<int, UnityEngine.Object> mInstantiateObjMap = new Dictionary<int, UnityEngine.Object>();

        /// <summary>
        /// Both backends are created with the manager and live as long as it does, so their caches
        /// persist across scenes unless OpenSceen or CleanCache empties them.
        /// </summary>
        private ResResource mResource = new ResResource();

        private ABResource mAssetbundles = new ABResource();

        #endregion

        #region 开启场景

        /// <summary>
        /// 打开场景
        /// </summary>
        /// <param name="name"></param>
        public void OpenSceen(string name, string path = null)
        {
            //清空数据
            CleanCache();
            // Both maps are cleared before the unload. References still held in them would count
            // as in use and keep those assets loaded during Resources.UnloadUnusedAssets.
            CleanResMap();

            //卸载资源
            Resources.UnloadUnusedAssets();
            // A managed collection runs next. The Single-mode load then replaces all loaded
            // scenes; objects passed to DontDestroyOnLoad remain.
            System.GC.Collect();


            SceneManager.LoadScene(name, LoadSceneMode.Single);

        }

        #endregion
        #region 读取
        /// <summary>
        /// 从TextAsset读取文本文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetTxtFromTextAsset(string path, string name)
        {
            return mResource.GetTxtFromTextAsset(path, name);
        }

        /// <summary>
        /// 获取txt
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetTxt(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // Only the folder is lowercased, not the name. With mLocalPath "D:/Data", path
            // "Config" and name "Items", this gives "D:/Data/config", and ResResource reads
            // D:/Data/config/Items.txt.
            path = string.Format("{0}/{1}", mLocalPath, path.ToLower());

            return mResource.GetTxt(path, name);
        }

        /// <summary>
        /// 从WWW中获取文本
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetTxtFromWWW(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // Same path building as GetTxt. A missing file returns null here instead of throwing.
            path = string.Format("{0}/{1}", mLocalPath, path.ToLower());

            return mResource.GetTxtFromWWW(path, name);
        }

        /// <summary>
        /// 获取贴图
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Texture GetTexture(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // The Resources backend gets the raw path, neither rooted at mLocalPath nor
            // lowercased, because Resources.Load resolves it inside Resources folders. The
            // AssetBundle backend receives mLocalPath as a separate argument.
            switch (mResourcesType)
            {
                case ResourcesType.Resources:

                    return mResource.GetTexture(path, name);

                case ResourcesType.Assetbundles:

                    return mAssetbundles.GetTexture(mLocalPath, path, name, mAssetbundlesLoadType);

                case ResourcesType.Null:
                    return null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 从WWW中获取贴图
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Texture GetTextureWWW(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            switch (mResourcesType)
            {
                case ResourcesType.Resources:
                    // Rooted at mLocalPath but not lowercased, unlike GetTxt. With mLocalPath
                    // "D:/Data", path "UI" and name "logo", the file read is D:/Data/UI/logo.png.
                    path = string.Format("{0}/{1}", mLocalPath, path);

                    return mResource.GetTextureFromWWW(path, name);

                // Only the Resources backend has a WWW route here; the Assetbundles and Null types
                // return null.
                case ResourcesType.Assetbundles:
                    return null;
                case ResourcesType.Null:
                    return null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取精灵
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Sprite GetSprite(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            switch (mResourcesType)
            {
                case ResourcesType.Resources:

                    // Through ResResource.GetSprite, so the texture is cached but the Sprite is
                    // new on each call.
                    return mResource.GetSprite(path, name);

                case ResourcesType.Assetbundles:

                    return mAssetbundles.GetSprite(mLocalPath, path, name, mAssetbundlesLoadType);

                case ResourcesType.Null:
                    return null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 从WWW中获取精灵
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Sprite GetSpriteWWW(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            switch (mResourcesType)
            {
                case ResourcesType.Resources:
                    // Same rooting as GetTextureWWW, with the original casing kept.
                    path = string.Format("{0}/{1}", mLocalPath, path);
                    return mResource.GetSpriteFromWWW(path, name);


                case ResourcesType.Assetbundles:
                    return null;

                case ResourcesType.Null:
                    return null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取语音
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public AudioClip GetAudioClip(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            switch (mResourcesType)
            {
                case ResourcesType.Resources:

                    // Cached by ResResource under "path/name".
                    return mResource.GetAudioClip(path, name);

                case ResourcesType.Assetbundles:

                    return mAssetbundles.GetAudioClip(mLocalPath, path, name, mAssetbundlesLoadType);

                case ResourcesType.Null:
                    return null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 从WWW中获取语音
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public AudioClip GetAudioClipWWW(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            switch (mResourcesType)
            {
                case ResourcesType.Resources:
                    path = string.Format("{0}/{1}", mLocalPath, path);
                    return mResource.GetAudioClipFromWWW(path, name);


                case ResourcesType.Assetbundles:
                    return null;

                case ResourcesType.Null:
                    return null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取预制物
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public GameObject GetPrefab(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            switch (mResourcesType)
            {
                case ResourcesType.Resources:
                    // The prefab asset is returned, not an instance; pass it to Instantiate to
                    // create a tracked clone.
                    return mResource.GetPrefab(path, name);

                case ResourcesType.Assetbundles:
                    return mAssetbundles.GetPrefab(mLocalPath, path, name, mAssetbundlesLoadType);

                case ResourcesType.Null:
                    return null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取xml
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetXml(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            path = string.Format("{0}/{1}", mLocalPath, path.ToLower());


            // Goes through ResResource.GetTxt, so the file read is <mLocalPath>/<lowercased
            // path>/<name>.txt. A missing file makes File.ReadAllText throw rather than return
            // null.
            return mResource.GetTxt(path, name);
        }

        /// <summary>
        /// 从WWW中获取xml
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public string GetXmlWWW(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            path = string.Format("{0}/{1}", mLocalPath, path.ToLower());

            // Goes through GetTxtFromWWW, so the file name also ends in .txt, and a missing file
            // yields null.
            return mResource.GetTxtFromWWW(path, name);
        }

        /// <summary>
        /// 获取字体
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public Font GetFont(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }


            switch (mResourcesType)
            {
                case ResourcesType.Resources:

                    // Delegates to ResResource.GetFront, which loads through Resources.Load
                    // without caching.
                    return mResource.GetFront(path, name);

                case ResourcesType.Assetbundles:
                    return mAssetbundles.GetFont(mLocalPath, path, name, mAssetbundlesLoadType);

                case ResourcesType.Null:
                    return null;

                default:
                    return null;
            }
        }
        #endregion

        #region 重构方法

        public Object Instantiate(Object original)
        {
            if (original == null)
            {
                return null;
            }
            // Unity appends "(Clone)" to an instantiated object's name. Replace removes every
            // occurrence, so "Enemy(Clone)" becomes "Enemy".
            Object obj = Object.Instantiate(original);
            // The clone is then recorded under its instance ID with the source object as the
            // value. Dictionary.Add throws if that ID is already a key.
            if (obj != null)
            {
                //设置实例化对象名字
                obj.name = obj.name.Replace("(Clone)", string.Empty);

                //缓存
                mInstantiateObjMap.Add(obj.GetInstanceID(), original);
            }
            return obj;
        }

        public Object Instantiate(Object original, Transform parent)
        {
            if (original == null)
            {
                return null;
            }
            // Same renaming and tracking as the single-argument overload.
            Object obj = Object.Instantiate(original, parent);
            if (obj != null)
            {
                //设置实例化对象名字
                obj.name = obj.name.Replace("(Clone)", string.Empty);

                //缓存
                mInstantiateObjMap.Add(obj.GetInstanceID(), original);
            }

            return obj;
        }

        public Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                return null;
            }

            // Same renaming and tracking, with the clone placed at the given position and
            // rotation.
            Object obj = Object.Instantiate(original, position, rotation);
            if (obj != null)
            {
                //设置实例化对象名字
                obj.name = obj.name.Replace("(Clone)", string.Empty);

                //缓存
                mInstantiateObjMap.Add(obj.GetInstanceID(), original);
            }

            return obj;
        }

        public Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            if (original == null)
            {
                return null;
            }

            // instantiateInWorldSpace goes straight to Unity's call; renaming and tracking are
            // unchanged.
            Object obj = Object.Instantiate(original, parent, instantiateInWorldSpace);
            if (obj != null)
            {
                //设置实例化对象名字
                obj.name = obj.name.Replace("(Clone)", string.Empty);

                //缓存
                mInstantiateObjMap.Add(obj.GetInstanceID(), original);
            }

            return obj;
        }

        public T Instantiate<T>(T original) where T : UnityEngine.Object
        {
            if (original == null)
            {
                return null;
            }

            // The typed overload returns T, so callers need no cast; the map still stores the
            // source as UnityEngine.Object.
            T obj = Object.Instantiate(original);
            if (obj != null)
            {
                //设置实例化对象名字
                obj.name = obj.name.Replace("(Clone)", string.Empty);

                //缓存
                mInstantiateObjMap.Add(obj.GetInstanceID(), original);
            }

            return obj;
        }
        /// <summary>
        /// 设置父类
        /// </summary>
        /// <param name="original"></param>
        /// <param name="parentObj"></param>
        public void SetParent(GameObject original, GameObject parentObj)
        {
            if (parentObj != null)
            {
                // original must not be null. Assigning transform.parent keeps the world position,
                // rotation and scale, and a null parentObj leaves the hierarchy as it was.
                original.transform.parent = parentObj.transform;
            }
        }

        /// <summary>
        /// 销毁对象.
        /// </summary>
        /// <param name="obj">被销毁的实例对象.</param>
        public void Destroy(UnityEngine.Object obj)
        {
            if (obj == null)
            {
                return;
            }

            // The ID is taken before Destroy so the map entry can still be addressed afterwards.
            int objInstanceId = obj.GetInstanceID();

            UnityEngine.Object.Destroy(obj);

            //删除缓存
            mInstantiateObjMap[objInstanceId] = null;
            // The indexer assignment adds the key if it was not tracked, and Remove then deletes
            // it, so untracked objects pass through without a KeyNotFoundException.
            mInstantiateObjMap.Remove(objInstanceId);

            // Runs on every destroy call, whether or not the object was tracked.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 在指定的时间之后销毁对象
        /// </summary>
        /// <param name="obj">被销毁的实例对象.</param>
        /// <param name="t"> 在可选的时间延迟（以秒为单位）后，对象将被删除.如果没有指定，那么就会立即删除</param>
        public void Destroy(UnityEngine.Object obj, [DefaultValue("0.0F")] float t)
        {
            if (obj == null)
            {
                return;
            }
            int objInstanceId = obj.GetInstanceID();

            // Destruction waits t seconds, but the record is removed now, so the object is no
            // longer tracked while it still exists.
            UnityEngine.Object.Destroy(obj, t);

            //删除缓存
            mInstantiateObjMap[objInstanceId] = null;
            mInstantiateObjMap.Remove(objInstanceId);

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 以一种即时的方式来销毁一个对象.
        /// </summary>
        /// <param name="obj">被销毁的实例对象.</param>
        /// <param name="allowDestroyingAssets">销毁对象的时候允许销毁资源.它是用来保护过度删除（保护意外地删除外部文件）</param>
        public void DestroyImmediate(UnityEngine.Object obj, [DefaultValue("false")] bool allowDestroyingAssets)
        {
            if (obj == null)
            {
                return;
            }

            int objInstanceId = obj.GetInstanceID();

            // allowDestroyingAssets is passed straight to Unity, which destroys an asset only when
            // it is true.
            UnityEngine.Object.DestroyImmediate(obj, allowDestroyingAssets);

            //删除缓存
            mInstantiateObjMap[objInstanceId] = null;
            mInstantiateObjMap.Remove(objInstanceId);

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 以一种即时的方式来销毁一个对象..
        /// </summary>
        /// <param name="obj">被销毁的实例对象.</param>
        public void DestroyImmediate(UnityEngine.Object obj)
        {
            if (obj == null)
            {
                return;
            }

            int objInstanceId = obj.GetInstanceID();

            // Destroys at once rather than at the end of the frame; the record and unload steps
            // match Destroy.
            UnityEngine.Object.DestroyImmediate(obj);

            //删除缓存
            mInstantiateObjMap[objInstanceId] = null;
            mInstantiateObjMap.Remove(objInstanceId);

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 在指定的时间之后销毁对象以销毁组件
        /// </summary>
        /// <param name="obj">被销毁的实例对象.</param>
        /// <param name="t"> 在可选的时间延迟（以秒为单位）后，组件将被删除.如果没有指定，那么就会立即删除</param>
        public void DestroyObject(UnityEngine.Object obj, [DefaultValue("0.0F")] float t)
        {
            if (obj == null)
            {
                return;
            }

            int objInstanceId = obj.GetInstanceID();

            // Delayed by t seconds like Destroy(obj, t), with the record removed immediately.
            UnityEngine.Object.DestroyObject(obj, t);

            //删除缓存
            mInstantiateObjMap[objInstanceId] = null;
            mInstantiateObjMap.Remove(objInstanceId);

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 销毁一个对象以丢弃智能指针的类型
        /// </summary>
        /// <param name="obj">被销毁的实例对象.</param>
        public void DestroyObject(UnityEngine.Object obj)
        {
            if (obj == null)
            {
                return;
            }

            int objInstanceId = obj.GetInstanceID();

            // Same record removal and unload as the other wrappers.
            UnityEngine.Object.DestroyObject(obj);

            //删除缓存
            mInstantiateObjMap[objInstanceId] = null;
            mInstantiateObjMap.Remove(objInstanceId);

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 使场景转换时，目标对象不被破坏
        /// </summary>
        /// <param name="target">加载新场景时，将不会被破坏对象</param>
        public void DontDestroyOnLoad(UnityEngine.Object target)
        {
            if (target == null)
            {
                return;
            }

            // Not recorded in mInstantiateObjMap; the null guard is the only addition to Unity's
            // call.
            Object.DontDestroyOnLoad(target);
        }

        #endregion
        #region 垃圾回收
        public void CleanCache()
        {
            // Clears only the backend currently selected, so if mResourcesType is switched first,
            // the other backend's cache is left intact.
            switch (mResourcesType)
            {
                case ResourcesType.Resources:
                    mResource.CleanCache();
                    break;

                case ResourcesType.Assetbundles:
                    mAssetbundles.CleanCache(mAssetbundlesLoadType);
                    break;

                case ResourcesType.Null:
                    break;

                default:
                    break;
            }
        }

        public void CleanResMap()
        {
            // Forgets the clone records without destroying any clone.
            mInstantiateObjMap.Clear();
        }
        #endregion
    }
}
