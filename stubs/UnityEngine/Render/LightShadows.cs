// Stand-in of Unity's LightShadows (UnityEngine): shadow kinds of a light.
namespace UnityEngine
{
    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }
}
