// Stand-in of HighlightingSystem's HighlightingBase: the camera component's highlight rendering
// settings (plain data; nothing is rendered).
using UnityEngine;

namespace HighlightingSystem
{
    public class HighlightingBase : MonoBehaviour
    {
        public int downsampleFactor;
        public float blurMinSpread;
        public float blurSpread;
        public float blurIntensity;
        public int iterations;
    }
}
