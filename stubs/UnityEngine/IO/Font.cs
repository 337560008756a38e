// Stand-in of Unity's Font (UnityEngine): a named font; glyphs are not rendered.
namespace UnityEngine
{
    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }
}
