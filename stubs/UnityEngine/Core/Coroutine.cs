// Stand-in of Unity's Coroutine (UnityEngine): a running coroutine, also something another coroutine can yield on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string method;
        internal bool done;
        // What it waits on (the last value yielded) and when it was last stepped.
        internal object wait;
        internal int frame;
        internal int fixedStep;
        internal double until;
        // Coroutines waiting for this one to finish.
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.routine = routine;
            this.method = method;
        }
    }
}
