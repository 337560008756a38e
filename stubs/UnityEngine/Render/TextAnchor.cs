// Stand-in of Unity's TextAnchor (UnityEngine): where text sits in its box, with Unity's int values.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0
    }
}
