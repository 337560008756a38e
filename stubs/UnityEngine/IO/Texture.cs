// Stand-in of Unity's Texture (UnityEngine): a named image of a given size; no pixels are drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }
}
