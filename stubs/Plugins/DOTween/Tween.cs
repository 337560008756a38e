// Stand-in of DOTween's Tween: a value animated from its start to its end value over a duration,
// after a delay, with an easing curve; advanced by Engine.FrameUpdate, killed when its target is
// destroyed or (unless kept) when it completes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// This class has no loop count and no callbacks, so each Play runs the span at most once,
    /// whereas DOTween tweens can repeat through SetLoops.
    /// </summary>
    public class Tween
    {
        private static readonly List<Tween> running = new List<Tween>();

        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.Linear;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool isBackwards;
        internal float elapsed;
        internal float delayElapsed;
        private bool started;

        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private Vector3 startValue;
        private readonly Vector3 endValue;

        internal Tween(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            // Re-subscribing keeps exactly one subscription, even after Engine.Reset cleared the event.
            Engine.FrameUpdate -= Advance;
            Engine.FrameUpdate += Advance;
            running.Add(this);
        }

        internal bool IsComplete { get { return started && (isBackwards ? elapsed <= 0f : elapsed >= duration); } }

        internal static List<Tween> Of(object target)
        {
            return running.FindAll(t => ReferenceEquals(t.target, target));
        }

        // Plays from where it is towards the end (forward) or back to the start value (backwards);
        // a killed tween stays killed.
        internal void Play(bool backwards)
        {
            isBackwards = backwards;
            isPlaying = running.Contains(this);
        }

        /// <summary>
        /// A destroyed target is only dropped here, at the next frame update, without any kill
        /// being reported.
        /// </summary>
        private static void Advance(float deltaTime)
        {
            foreach (Tween t in running.ToArray())
            {
                if (t.target == null)
                {
                    running.Remove(t);
                }
                else if (t.isPlaying)
                {
                    t.Step(deltaTime);
                }
            }
        }

        private void Step(float dt)
        {
            if (!started)
            {
                if (delayElapsed < delay)
                {
                    delayElapsed += dt;
                    if (delayElapsed < delay)
                    {
                        return;
                    }
                    dt = delayElapsed - delay;
                }
                // The start value is taken when the tween first starts, after its delay.
                startValue = getter();
                started = true;
            }
            elapsed = Math.Max(0f, Math.Min(duration, elapsed + (isBackwards ? -dt : dt)));
            if (duration <= 0f)
            {
                elapsed = isBackwards ? 0f : duration;
            }
            Apply();
            if (IsComplete)
            {
                isPlaying = false;
                if (autoKill)
                {
                    running.Remove(this);
                }
            }
        }

        private void Apply()
        {
            if (!isBackwards && elapsed >= duration)
            {
                // Ends exactly on the end value.
                setter(endValue);
                return;
            }
            if (elapsed <= 0f)
            {
                setter(startValue);
                return;
            }
            float k = Evaluate(ease, elapsed / duration);
            setter(new Vector3(
                startValue.x + (endValue.x - startValue.x) * k,
                startValue.y + (endValue.y - startValue.y) * k,
                startValue.z + (endValue.z - startValue.z) * k));
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                default:
                    return t;
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
            : base(target, getter, setter, endValue, duration)
        {
        }
    }
}
