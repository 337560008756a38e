// Stand-in of HighlightingSystem's Highlighter: the highlight state of an object (on, colour,
// see-through); nothing is drawn.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public bool highlighted;
        public Color color;
        public bool seeThrough;

        // Highlights the object in that colour until Off.
        public void ConstantOn(Color color)
        {
            this.color = color;
            highlighted = true;
        }

        public void Off()
        {
            highlighted = false;
        }
    }
}
