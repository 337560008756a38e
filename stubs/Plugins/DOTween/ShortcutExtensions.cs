// Stand-in of DOTween's ShortcutExtensions: tweens of a Transform's scale, position and local
// position, started at once, and DOPlayForward on every tween of a target.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        // Plays forward the tweens whose target is this component; returns how many.
        public static int DOPlayForward(this Component target)
        {
            int n = 0;
            foreach (Tween t in Tween.Of(target))
            {
                t.Play(false);
                n++;
            }
            return n;
        }
    }
}
