// Stand-in of DOTween's TweenExtensions: control of a single tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void PlayForward(this Tween t)
        {
            t.Play(false);
        }
    }
}
