// Stand-in of DOTween Pro's DOTweenAnimationType: what a DOTweenAnimation animates (the kinds the
// scenes use).
namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType
    {
        Move,
        LocalMove,
        Scale
    }
}
