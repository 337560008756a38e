// Stand-in of HighlightingSystem's HighlightingRenderer: the camera component that draws the
// highlights; its settings live in HighlightingBase.
namespace HighlightingSystem
{
    public class HighlightingRenderer : HighlightingBase
    {
    }
}
