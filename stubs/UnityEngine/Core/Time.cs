// Stand-in of Unity's Time (UnityEngine): frame delta and time since the start, set by Engine.Tick.
namespace UnityEngine
{
    public static class Time
    {
        // FixedStep while FixedUpdate runs.
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }
}
