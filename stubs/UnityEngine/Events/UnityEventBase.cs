// Stand-in of Unity's UnityEventBase (UnityEngine.Events): persistent (scene-wired) and runtime listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        // Wired as a scene would wire them (host); kept by Instantiate, untouched by RemoveAllListeners.
        private List<Delegate> persistentCalls = new List<Delegate>();
        // Added by code; a clone starts without them.
        private List<Delegate> runtimeCalls = new List<Delegate>();

        protected void AddCall(Delegate call, bool persistent)
        {
            if (call != null)
            {
                (persistent ? persistentCalls : runtimeCalls).Add(call);
            }
        }

        public void RemoveAllListeners()
        {
            runtimeCalls.Clear();
        }

        // Persistent calls first, then runtime ones; a copy, so listeners added meanwhile wait for the next Invoke.
        protected List<Delegate> PrepareCalls()
        {
            var calls = new List<Delegate>(persistentCalls.Count + runtimeCalls.Count);
            foreach (var call in persistentCalls)
            {
                // A persistent call whose target object was destroyed is skipped.
                var target = call.Target as Object;
                if (ReferenceEquals(target, null) || target != null)
                {
                    calls.Add(call);
                }
            }
            calls.AddRange(runtimeCalls);
            return calls;
        }

        // After Instantiate: persistent calls aimed into the copied hierarchy go to the copies (same child path).
        internal void RetargetPersistent(Component source, Component clone)
        {
            for (var i = 0; i < persistentCalls.Count; i++)
            {
                var call = persistentCalls[i];
                var target = call.Target as Object;
                var copy = ReferenceEquals(target, null) ? null : Counterpart(target, source.transform, clone.transform);
                if (!ReferenceEquals(copy, null) && !ReferenceEquals(copy, target))
                {
                    persistentCalls[i] = Delegate.CreateDelegate(call.GetType(), copy, call.Method);
                }
            }
        }

        // Climbs from the source and the clone together; the copied root is where the names part ("(Clone)").
        private static Object Counterpart(Object target, Transform a, Transform b)
        {
            var tc = target as Component;
            var tgo = tc != null ? tc.gameObject : target as GameObject;
            if (tgo == null)
            {
                return null;
            }
            while (a != null && b != null)
            {
                var path = new List<int>();
                var t = tgo.transform;
                while (t != null && t != a)
                {
                    path.Insert(0, t.GetSiblingIndex());
                    t = t.parent;
                }
                if (t == a)
                {
                    foreach (var index in path)
                    {
                        b = b.GetChild(index);
                    }
                    if (tc == null)
                    {
                        return b.gameObject;
                    }
                    var own = tgo.GetComponents<Component>();
                    return b.gameObject.GetComponents<Component>()[Array.IndexOf(own, tc)];
                }
                if (a.name != b.name)
                {
                    return null;
                }
                a = a.parent;
                b = b.parent;
            }
            return null;
        }

        // Called by Instantiate: a new event of the same type with the persistent listeners only.
        public UnityEventBase CloneForInstantiate()
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistentCalls.AddRange(persistentCalls);
            return copy;
        }
    }
}
