// Stand-in of DOTween's Ease: the five easing curves the scripts name (PositionNode.type), and only
// those, since the names are parsed with Enum.Parse.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutBack,
        InQuad,
        InOutQuad,
        InOutCubic
    }
}
