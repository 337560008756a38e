// Stand-in of Unity's player loop (UnityEngine, host side, not a Unity type): frames, scene objects, coroutines, destroys.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        // Sink of Debug.Log/LogWarning/LogError.
        public static Action<string> Log = Console.WriteLine;

        // Builds the objects of a scene by name (the host sets it); SceneManager.LoadScene calls it at the end of the frame.
        public static Action<string> SceneLoader;

        // Raised each frame after Update and the coroutines, before LateUpdate; plug-ins advance here.
        public static event Action<float> FrameUpdate;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> delayed = new List<KeyValuePair<float, Object>>();
        internal static bool loading;
        internal static string pendingScene;
        internal static int frame;
        internal static int fixedSteps;
        internal static double time;
        static double fixedTime;

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Tick(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.time = (float)time;
            Time.deltaTime = deltaTime;
            Input.BeginFrame();
            RunStarts();
            while (fixedTime + FixedStep <= time + 1e-6)
            {
                fixedTime += FixedStep;
                fixedSteps++;
                Time.deltaTime = FixedStep;
                Broadcast("FixedUpdate");
                foreach (Coroutine co in coroutines.ToArray())
                {
                    if (!co.done && co.wait is WaitForFixedUpdate && co.fixedStep < fixedSteps)
                    {
                        Step(co);
                    }
                }
            }
            Time.deltaTime = deltaTime;
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (Ready(co))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
            if (FrameUpdate != null)
            {
                foreach (Action<float> handler in FrameUpdate.GetInvocationList())
                {
                    Call(() => { handler(deltaTime); return null; });
                }
            }
            Broadcast("LateUpdate");
            for (int i = delayed.Count - 1; i >= 0; i--)
            {
                if (delayed[i].Key <= Time.time + 1e-6f)
                {
                    Object.Destroy(delayed[i].Value);
                    delayed.RemoveAt(i);
                }
            }
            DestroyPending();
            if (pendingScene != null)
            {
                LoadPendingScene();
            }
        }

        // A single-mode load: everything not kept by DontDestroyOnLoad goes, then the new scene is built as a load.
        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in RootObjects())
            {
                if (!root.dontDestroy)
                {
                    root.DestroyNow();
                }
            }
            BeginLoad();
            try
            {
                if (SceneLoader != null)
                {
                    Call(() => { SceneLoader(name); return null; });
                }
            }
            finally
            {
                EndLoad();
            }
        }

        /// <summary>Destroys every object at once and clears all engine state (time, input, coroutines, FrameUpdate subscribers).</summary>
        public static void Reset()
        {
            loading = false;
            pendingScene = null;
            // OnDestroy may make new objects (a singleton's getter); those go too.
            for (int pass = 0; pass < 5 && objects.Count > 0; pass++)
            {
                foreach (GameObject root in RootObjects())
                {
                    root.DestroyNow();
                }
            }
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            delayed.Clear();
            frame = fixedSteps = 0;
            time = fixedTime = 0;
            Time.time = Time.deltaTime = 0f;
            Input.Clear();
            // Subscribers belonged to the objects just destroyed (tweens, animators).
            FrameUpdate = null;
        }

        /// <summary>While loading, AddComponent and SetActive defer Awake/OnEnable to EndLoad.</summary>
        public static void BeginLoad()
        {
            loading = true;
        }

        /// <summary>Awake then OnEnable (script by script) for everything on active objects, as a scene load does.</summary>
        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject root in RootObjects())
            {
                if (root.m_Active && !root.destroyed)
                {
                    GameObject.ActivateTree(root);
                }
            }
        }

        /// <summary>Makes the object (and its children) a prefab asset: out of the scene, never updated; Instantiate copies it.</summary>
        public static void MakeAsset(GameObject go)
        {
            if (go.transform.parentT != null)
            {
                go.transform.parentT.children.Remove(go.transform);
                go.transform.parentT = null;
            }
            foreach (GameObject g in GameObject.Tree(go))
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour)
                    {
                        StopCoroutines((MonoBehaviour)c, null);
                    }
                }
                g.isAsset = true;
                objects.Remove(g);
            }
        }

        /// <summary>The scene's root objects, active or not, in creation order.</summary>
        public static GameObject[] RootObjects()
        {
            var roots = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (go.transform.parentT == null && !go.destroyed)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        // Runs a script call; an exception is logged (as Unity does) and the frame goes on.
        internal static object Call(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                // Where it was thrown: the first frame of the stack, without the file.
                string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
                int file = where.IndexOf(" in ", StringComparison.Ordinal);
                where = file > 0 ? where.Substring(0, file) : where;
                Log("Error: " + e.GetType().Name + ": " + e.Message + (where.Length > 0 ? " (" + where + ")" : ""));
                return null;
            }
        }

        // Start for scripts that are active and enabled and have not started; repeated for scripts added meanwhile.
        static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour mb in Scripts())
                {
                    if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                    {
                        mb.started = again = true;
                        mb.Send("Start");
                    }
                }
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.Send(message);
                }
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.done || co.frame >= frame || co.wait is WaitForFixedUpdate)
            {
                return false;
            }
            if (co.wait is WaitForSeconds)
            {
                return time + 1e-6 >= co.until;
            }
            Coroutine child = co.wait as Coroutine;
            if (child != null)
            {
                return child.done;
            }
            CustomYieldInstruction custom = co.wait as CustomYieldInstruction;
            if (custom != null)
            {
                return !custom.keepWaiting;
            }
            return true;
        }

        // Runs the coroutine to its next yield and notes what it waits on.
        internal static void Step(Coroutine co)
        {
            co.frame = frame;
            object result = Call(() => co.routine.MoveNext() ? (object)true : null);
            if (co.done)
            {
                return;
            }
            if (result == null)
            {
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            co.wait = y;
            co.fixedStep = fixedSteps;
            if (y is WaitForSeconds)
            {
                co.until = time + ((WaitForSeconds)y).seconds;
            }
            Coroutine child = y as Coroutine;
            if (child != null && !child.done)
            {
                child.waiters.Add(co);
            }
        }

        // A finished coroutine resumes those that yielded it, in the same frame.
        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (Coroutine w in co.waiters)
            {
                if (!w.done && w.wait == co)
                {
                    Step(w);
                }
            }
            co.waiters.Clear();
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner && !co.done && (match == null || match(co)))
                {
                    co.done = true;
                }
            }
        }

        // End of frame: the objects Destroy named go now (OnDestroy may destroy more).
        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    o.DestroyNow();
                }
            }
        }
    }
}
