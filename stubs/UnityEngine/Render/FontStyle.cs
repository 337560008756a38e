// Stand-in of Unity's FontStyle (UnityEngine): text styles with Unity's int values.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }
}
