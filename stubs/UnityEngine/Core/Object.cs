// Stand-in of Unity's Object (UnityEngine): name, instance id, null-when-destroyed, Instantiate, Destroy and the finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Object keeps a process-wide id, a destroyed flag that == and the bool conversion treat as
    /// null, and a pending flag for destruction at the end of the frame. Instantiate copies a
    /// GameObject tree component by component, points references at the copies, registers the new
    /// objects with Engine and activates them. Any other object is copied through CloneAsset.
    /// </summary>
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        internal string m_Name = string.Empty;
        // Set once the object is gone (after OnDestroy); == null and bool see it as null from then on.
        internal bool destroyed;
        // Destroy was called; it takes effect at the end of the frame.
        internal bool destroyPending;

        public string name
        {
            get
            {
                if (destroyed)
                {
                    throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
                }
                Component c = this as Component;
                return c != null ? c.gameObject.m_Name : m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null)
                {
                    c.gameObject.m_Name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        internal string RawName { get { Component c = this as Component; return c != null ? c.gameObject.m_Name : m_Name; } }

        public int GetInstanceID()
        {
            return id;
        }

        public override string ToString()
        {
            // A destroyed object still prints its name and type here, whereas Unity prints null
            // for it.
            return RawName + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, false, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Clone(original, parent, false, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Clone(original, parent, instantiateInWorldSpace, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, false, new KeyValuePair<Vector3, Quaternion>(position, rotation));
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, null);
        }

        // A copy of an asset that is neither a GameObject nor a Component (Material, ...); override to deep-copy.
        protected internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            copy.destroyed = copy.destroyPending = false;
            copy.m_Name = m_Name + "(Clone)";
            return copy;
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            copy.destroyed = copy.destroyPending = false;
            return copy;
        }

        static Object Clone(Object original, Transform parent, bool worldSpace, KeyValuePair<Vector3, Quaternion>? pose)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcComp != null)
            {
                srcGo = srcComp.gameObject;
            }
            if (srcGo == null)
            {
                return original.CloneAsset();
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(srcGo, null, map, pairs);
            root.m_Name = srcGo.m_Name + "(Clone)";
            foreach (var p in pairs)
            {
                if (!(p.Value is Transform))
                {
                    Remap(p.Value, map);
                }
            }
            foreach (var p in pairs)
            {
                p.Value.OnInstantiated(p.Key);
            }
            Transform t = root.transform;
            if (parent != null)
            {
                Vector3 pos = srcGo.transform.position;
                Quaternion rot = srcGo.transform.rotation;
                t.Attach(parent);
                if (worldSpace)
                {
                    t.position = pos;
                    t.rotation = rot;
                }
            }
            else if (pose.HasValue)
            {
                t.position = pose.Value.Key;
                t.rotation = pose.Value.Value;
            }
            foreach (GameObject go in GameObject.Tree(root))
            {
                Engine.objects.Add(go);
            }
            if (root.activeInHierarchy)
            {
                GameObject.ActivateTree(root);
            }
            return srcComp != null ? map[srcComp] : root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src);
            map[src] = go;
            foreach (Component c in src.components)
            {
                // MemberwiseClone copies every field, private and non-serialized ones too, unlike
                // Unity, whose copy carries only serialized fields.
                Component copy = (Component)c.ShallowCopy();
                copy.ResetForClone(go);
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            Transform t = go.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.gameObject, t, map, pairs);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Fields of the script's own classes and of the stand-in's components (not Object/Component/Behaviour/MonoBehaviour).
        static List<FieldInfo> FieldsOf(Type type)
        {
            List<FieldInfo> list;
            if (!fieldCache.TryGetValue(type, out list))
            {
                list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.FieldType.IsValueType || f.FieldType.IsGenericType)
                        {
                            list.Add(f);
                        }
                    }
                }
                fieldCache[type] = list;
            }
            return list;
        }

        // Points references into the source hierarchy at the copies; new arrays/lists; events keep persistent calls only; delegates dropped.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Only direct fields, array elements and list elements are remapped here, unlike
            // Unity, which also remaps references inside nested serializable classes.
            foreach (FieldInfo f in FieldsOf(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v == null)
                {
                    continue;
                }
                Object o = v as Object;
                Object mapped;
                if ((object)o != null)
                {
                    if (map.TryGetValue(o, out mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                }
                else if (v is UnityEventBase)
                {
                    f.SetValue(c, ((UnityEventBase)v).CloneForInstantiate());
                }
                else if (v is Delegate)
                {
                    f.SetValue(c, null);
                }
                else if (v is Array)
                {
                    Array a = (Array)((Array)v).Clone();
                    if (a.Rank == 1)
                    {
                        for (int i = 0; i < a.Length; i++)
                        {
                            Object e = a.GetValue(i) as Object;
                            if (e != null && map.TryGetValue(e, out mapped))
                            {
                                a.SetValue(mapped, i);
                            }
                        }
                    }
                    f.SetValue(c, a);
                }
                else if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList src = (IList)v;
                    IList list = (IList)Activator.CreateInstance(v.GetType(), src.Count);
                    foreach (object e in src)
                    {
                        Object eo = e as Object;
                        list.Add(eo != null && map.TryGetValue(eo, out mapped) ? mapped : e);
                    }
                    f.SetValue(c, list);
                }
            }
        }

        // ---- Destroy ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj) || obj.destroyPending)
            {
                return;
            }
            if (t > 0f)
            {
                Engine.delayed.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
                return;
            }
            obj.destroyPending = true;
            Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored, so any live object is destroyed at once, whereas
            // Unity refuses to destroy an asset unless the flag is true.
            if (!IsNull(obj))
            {
                obj.DestroyNow();
            }
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        // GameObject and Component override this; a plain asset just becomes null.
        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                // A child object marks its root here, whereas Unity accepts only root GameObjects
                // and logs a warning for others.
                go.transform.Root().gameObject.dontDestroy = true;
            }
        }

        // ---- finders ----

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T)
                {
                    found.Add((T)(Object)go);
                }
                foreach (Component c in go.components)
                {
                    T tc = c as T;
                    if (tc != null && !c.destroyed)
                    {
                        found.Add(tc);
                    }
                }
            }
            return found.ToArray();
        }
    }

    // Thrown when a member of a destroyed object is read.
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
