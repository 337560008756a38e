// Stand-in of DOTween Pro's DOTweenAnimation: a tween of its own transform set up in the inspector
// (the host sets animationType, endValueV3, duration, delay, easeType); DOPlayForward plays it from
// the start value to endValueV3, DOPlayBackwards back to the start value.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType = DOTweenAnimationType.Scale;
        public Vector3 endValueV3;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.Linear;

        private Tween tween;

        public void DOPlayForward()
        {
            Get().Play(false);
        }

        public void DOPlayBackwards()
        {
            Get().Play(true);
        }

        // A copy makes its own tween of its own transform.
        protected internal override void OnInstantiated(Component source)
        {
            tween = null;
        }

        // Made on first use and kept after it completes; its start value is the one the transform
        // has when it first plays.
        private Tween Get()
        {
            if (tween == null || tween.target == null)
            {
                Transform t = transform;
                switch (animationType)
                {
                    case DOTweenAnimationType.Move:
                        tween = t.DOMove(endValueV3, duration);
                        break;
                    case DOTweenAnimationType.LocalMove:
                        tween = t.DOLocalMove(endValueV3, duration);
                        break;
                    default:
                        tween = t.DOScale(endValueV3, duration);
                        break;
                }
                tween.SetDelay(delay).SetEase(easeType);
                tween.autoKill = false;
                tween.isPlaying = false;
            }
            return tween;
        }
    }
}
