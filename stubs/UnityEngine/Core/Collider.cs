// Stand-in of Unity's Collider, BoxCollider and MeshCollider (UnityEngine): boxes in the object's local space that Physics.Raycast hits.
namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
    }

    // A unit box around the origin.
    public class BoxCollider : Collider
    {
    }

    // Hit as the box of its mesh's bounds (a unit cube without a mesh).
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override Bounds LocalBounds { get { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds; } }
    }
}
