// Stand-in of Unity's TextMesh (UnityEngine): 3D text settings as plain data.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "Hello World";
        // 0 means the font's own size.
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; } = FontStyle.Normal;
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }
}
