// Stand-in of Unity's MonoBehaviour (UnityEngine): messages called by name (private and inherited too) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Script messages are found by reflection, cached per type and name, and invoked through
    /// Engine.Call. A coroutine is added to Engine's list and stepped once as soon as it starts.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        // Run state: Awake done, Start done, OnEnable sent (and no OnDisable since).
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            awoken = started = enableCalled = false;
        }

        // Awake the first time the object is active, then OnEnable if enabled.
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled && !enableCalled && !destroyed && go.activeInHierarchy)
            {
                enableCalled = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (enableCalled)
            {
                enableCalled = false;
                Send("OnDisable");
            }
        }

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // The parameterless method of that name on the script's class or a base class below MonoBehaviour, any access.
        static MethodInfo Message(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messages.TryGetValue(type, out byName))
            {
                messages[type] = byName = new Dictionary<string, MethodInfo>();
            }
            MethodInfo m;
            if (!byName.TryGetValue(name, out m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                byName[name] = m;
            }
            return m;
        }

        // Calls the message if the script has it (an IEnumerator result runs as a coroutine); exceptions are logged.
        internal bool Send(string name)
        {
            MethodInfo m = Message(GetType(), name);
            if (m == null)
            {
                return false;
            }
            object result = Engine.Call(() => m.Invoke(this, null));
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                StartCoroutine(routine);
            }
            return true;
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == methodName && typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && (n == 1 || (n == 0 && value == null)))
                    {
                        IEnumerator routine = (IEnumerator)Engine.Call(() => m.Invoke(this, n == 0 ? null : new object[] { value }));
                        return routine == null ? null : Begin(routine, methodName);
                    }
                }
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!go.activeInHierarchy || !go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + go.m_Name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, co => co.method == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, co => co.routine == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }
    }
}
