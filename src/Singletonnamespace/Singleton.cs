/*
 * Provides two lazily created singleton bases. MonoSingleton keeps one component of T alive across
 * scene loads, creating it on first access. NotMonoSingleton holds one plain T, created with new
 * T() on the first read of Instance, whose constructor calls the overridable Init.
 */
using UnityEngine;

namespace Singletonnamespace
{
    public abstract class MonoSingleton<T> : MonoBehaviour where T : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// MonoSingleton唯一实例
        /// </summary>
        private static T instance;

        /// <summary>
        /// 重写Awake方法保证单例实例的唯一对象
        /// </summary>
        private void Awake()
        {
            // A second component (a scene loaded again) is destroyed; the first one stays the instance.
            if (instance != null && instance != this)
            {
                // The whole GameObject is destroyed, so any other components on the duplicate's
                // host go with it.
                Destroy(gameObject);
                return;
            }
            instance = this as T;
            // virtualAwake runs only for the component that is kept, before DontDestroyOnLoad.
            virtualAwake();
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// 把相对于MonoBehaviour的方法重写Awake方法，写成虚方法，为了便于子类扩展
        /// </summary>
        protected virtual void virtualAwake(){}

        protected MonoSingleton()
        {
            
        }

        /// <summary>
        /// 获取MonoSingleton实例
        /// </summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    if (instance == null)
                    {
                        // When instance is unset, every existing T's GameObject is destroyed and a
                        // fresh one named after T is made. Components already placed in a scene
                        // are replaced rather than adopted.
                        T[] managers = FindObjectsOfType<T>();
                        if (managers != null)
                        {
                            for (int i = 0; i < managers.Length; i++)
                            {
                                Destroy(managers[i].gameObject);
                            }
                        }
                        GameObject go = new GameObject();
                        go.name = typeof (T).Name;
                        // AddComponent runs Awake straight away on this active object, and that
                        // Awake already sets instance; this assignment stores the same component.
                        instance = go.AddComponent<T>();
                        DontDestroyOnLoad(go);
                    }
                }
                return instance;
            }
        }
    }

    public abstract class NotMonoSingleton<T> where T : class, new()
    {
        private static T _Instance;
        public NotMonoSingleton()
        {
            // Init runs inside the base constructor. In C# the derived class's field initializers
            // have already run by then, but its constructor body has not.
            Init();
        }
        public static T Instance
        {
            get
            {
                if (_Instance == null)
                {
                    if (_Instance == null)
                    {
                        // Created on the first read; later reads return this same object.
                        _Instance = new T();
                    }
                }

                return _Instance;
            }
        }

        public virtual void Init()
        {

        }
    }
}
