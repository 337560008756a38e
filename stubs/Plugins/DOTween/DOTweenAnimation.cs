// Stand-in of DOTween Pro's DOTweenAnimation: a tween of its own transform set up in the inspector
// (the host sets endValueV3 and duration; it scales); DOPlayForward plays it from
// the start value to endValueV3, DOPlayBackwards back to the start value.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValueV3;
        public float duration = 1f;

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
                tween = transform.DOScale(endValueV3, duration);
                tween.autoKill = false;
                tween.isPlaying = false;
            }
            return tween;
        }
    }
}
