// Stand-in of Unity's GameObject (UnityEngine): active state, layer, tag, components, Find by name or slash path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal bool dontDestroy;
        // A prefab asset (Engine.MakeAsset): not in the scene, gets no messages.
        internal bool isAsset;
        int m_Layer;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name;
            Transform t = new Transform();
            t.go = this;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        // A bare copy for Instantiate (no transform yet, not in the scene).
        internal GameObject(GameObject src)
        {
            m_Name = src.m_Name;
            m_Active = src.m_Active;
            m_Layer = src.m_Layer;
            m_Tag = src.m_Tag;
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is kept here; Unity takes only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get { return m_Layer; } set { m_Layer = value; } }

        /// <summary>
        /// Any string is kept here; Unity throws when the tag is not defined in its tag manager.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    if (!t.go.m_Active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal bool Live { get { return !destroyed && !isAsset && !transform.Root().go.isAsset; } }

        public void SetActive(bool value)
        {
            if (m_Active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy)
            {
                if (value)
                {
                    ActivateTree(this);
                }
                else
                {
                    DeactivateTree(this);
                }
            }
        }

        // Awake (first time) and OnEnable for the scripts of an object that became active, children too.
        internal static void ActivateTree(GameObject go)
        {
            if (Engine.loading || !go.Live)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null && !mb.destroyed)
                {
                    mb.Activate();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.go.activeInHierarchy)
                {
                    ActivateTree(child.go);
                }
            }
        }

        // OnDisable for the scripts of an object that became inactive, children too; their coroutines stop.
        internal static void DeactivateTree(GameObject go)
        {
            if (!go.Live)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null)
                {
                    mb.Deactivate();
                    Engine.StopCoroutines(mb, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.go.m_Active)
                {
                    DeactivateTree(child.go);
                }
            }
        }

        // The object and all its descendants, parents before children.
        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                list.Add(t.go);
                for (int i = t.children.Count - 1; i >= 0; i--)
                {
                    stack.Push(t.children[i]);
                }
            }
            return list;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                DeactivateTree(this);
            }
            List<GameObject> tree = Tree(this);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && mb.awoken && !mb.destroyed)
                    {
                        mb.Send("OnDestroy");
                    }
                }
            }
            if (transform.parentT != null)
            {
                transform.parentT.children.Remove(transform);
                transform.parentT = null;
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null)
                    {
                        Engine.StopCoroutines(mb, null);
                    }
                    c.destroyed = true;
                }
                go.destroyed = true;
                Engine.objects.Remove(go);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null && activeInHierarchy && Live && !Engine.loading)
            {
                mb.Activate();
            }
            return c;
        }

        // RectTransform takes the Transform's place, keeping parent, children, sibling index and local values.
        void ReplaceTransform(Transform rt)
        {
            Transform old = transform;
            rt.go = this;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.children.AddRange(old.children);
            foreach (Transform child in rt.children)
            {
                child.parentT = rt;
            }
            if (old.parentT != null)
            {
                rt.parentT = old.parentT;
                rt.parentT.children[rt.parentT.children.IndexOf(old)] = rt;
            }
            components[0] = rt;
            rt.localPosition = old.localPosition;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        // Depth first, the object itself first; inactive objects are skipped unless includeInactive.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (GameObject go in Tree(this))
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    list.AddRange(go.GetComponents<T>());
                }
            }
            return list.ToArray();
        }

        // Calls the method on every script of an active object (an IEnumerator result runs as a coroutine);
        // the host sends OnMouseDown this way. No receiver is not an error here.
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null && !mb.destroyed)
                {
                    mb.Send(methodName);
                }
            }
        }

        // ---- Find ----

        // An active object by name, or by slash path (a leading '/' anchors it at a scene root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool rooted = name[0] == '/';
            string[] parts = (rooted ? name.Substring(1) : name).Split('/');
            foreach (GameObject root in Engine.RootObjects())
            {
                if (!root.m_Active)
                {
                    continue;
                }
                foreach (GameObject go in Tree(root))
                {
                    if (go.m_Name == parts[parts.Length - 1] && go.activeInHierarchy && Matches(go.transform, parts, rooted))
                    {
                        return go;
                    }
                }
            }
            return null;
        }

        static bool Matches(Transform t, string[] parts, bool rooted)
        {
            for (int i = parts.Length - 2; i >= 0; i--)
            {
                t = t.parentT;
                if (t == null || t.go.m_Name != parts[i])
                {
                    return false;
                }
            }
            return !rooted || t.parentT == null;
        }
    }
}
