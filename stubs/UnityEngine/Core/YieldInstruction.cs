// Stand-in of Unity's yield instructions (UnityEngine): YieldInstruction, CustomYieldInstruction, WaitForSeconds, WaitForFixedUpdate.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Waits while keepWaiting is true (checked once a frame).
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    // Resumes once that many seconds of Time.time have passed.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Resumes after the next FixedUpdate.
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
