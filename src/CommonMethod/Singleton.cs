/*
 * Gives each class T one lazily made instance: the first read of Instance builds it with new T(),
 * and later reads return that object. The base constructor throws if one already exists, then
 * calls Init.
 */
using System;
namespace CommonMethod
{
    public abstract class Singleton<T> where T : class,new()
    {
        protected Singleton()
        {
            if (_Instance != null)
                throw new Exception("This " + typeof(T).ToString() + " Singleton Instance is not null !!!");

            Init();
        }

        public virtual void Init() { }

        private static T _Instance;
        public static T Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new T();

                return _Instance;

            }
        }

    }
}
