// Stand-in of Unity's Space (UnityEngine): the frame Transform.Rotate works in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
