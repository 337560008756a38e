// Stand-in of Unity's Space (UnityEngine): the frame Transform.Rotate works in.
namespace UnityEngine
{
    public enum Space
    {
        Self = 1
    }
}
