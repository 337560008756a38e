// Stand-in of HighlightingSystem's demo class HighlighterSpectrum (global namespace): keeps the
// object highlighted in a colour that runs round the hue circle at velocity turns a second,
// from a random hue when random is set, until it is disabled or destroyed.
using UnityEngine;

public class HighlighterSpectrum : HighlighterInteractive
{
    public bool random = true;
    public float velocity = 0.13f;

    private float hue = -1f;

    protected virtual void Update()
    {
        if (hue < 0f)
        {
            hue = random ? (float)new System.Random().NextDouble() : 0f;
        }
        hue = (hue + velocity * Time.deltaTime) % 1f;
        h.seeThrough = seeThrough;
        h.ConstantOn(Color.HSVToRGB(hue, 1f, 1f));
    }

    // Disabled or destroyed: the highlight goes off.
    protected virtual void OnDisable()
    {
        h.Off();
    }
}
