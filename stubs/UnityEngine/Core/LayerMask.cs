// Stand-in of Unity's LayerMask (UnityEngine): a bit mask of layers; layer names are fixed here (no project settings).
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers plus the project's two: "rps" (gizmo handles) and "wujian" (scene objects).
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "rps", "wujian" };

        int m_Mask;

        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : System.Array.IndexOf(names, layerName);
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }
}
