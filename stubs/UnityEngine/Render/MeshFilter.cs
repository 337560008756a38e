// Stand-in of Unity's MeshFilter (UnityEngine): holds the mesh; mesh and sharedMesh are the same plain reference.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
