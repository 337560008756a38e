// Stand-in of HighlightingSystem's demo base HighlighterBase (global namespace): gets or adds the
// object's Highlighter in Awake and keeps it in h.
using HighlightingSystem;
using UnityEngine;

public class HighlighterBase : MonoBehaviour
{
    public bool seeThrough = true;

    protected Highlighter h;

    protected virtual void Awake()
    {
        h = GetComponent<Highlighter>();
        if (h == null)
        {
            h = gameObject.AddComponent<Highlighter>();
        }
    }
}
