using UnityEngine;

/// <summary>
/// A node of the motion editor; data holds what its editor saved.
/// </summary>
public class Node : MonoBehaviour
{
    public class NodeData
    {
        // null until the motion panel is closed on this node
        public VectorData vectorData;
    }

    public NodeData data = new NodeData();
}
