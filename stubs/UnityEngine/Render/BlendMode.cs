// Stand-in of Unity's UnityEngine.Rendering.BlendMode: the blend factors the scripts use, with Unity's int values.
namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        OneMinusSrcAlpha = 10
    }
}
