// Stand-in of Unity's SkinnedMeshRenderer (UnityEngine): a Renderer with no members of its own.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
