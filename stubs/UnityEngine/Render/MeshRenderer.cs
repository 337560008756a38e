// Stand-in of Unity's MeshRenderer (UnityEngine): a Renderer with no members of its own.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
