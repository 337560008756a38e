// Stand-in of Unity's LightType (UnityEngine): the light kinds, with Unity's int values.
namespace UnityEngine
{
    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }
}
