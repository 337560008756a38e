// Stand-in of Unity's Mesh (UnityEngine): no geometry, only a name and bounds (a unit cube at the origin unless set).
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Mesh()
        {
            name = string.Empty;
        }

        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }
}
