// Stand-in of HighlightingSystem's demo class HighlighterInteractive (global namespace): the base of
// HighlighterSpectrum; the mouse-over flashing of the demo is not rebuilt.
public class HighlighterInteractive : HighlighterBase
{
}
