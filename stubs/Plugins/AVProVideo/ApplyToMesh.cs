// Stand-in of AVPro Video's ApplyToMesh: the renderer whose material shows the video (plain data).
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class ApplyToMesh : MonoBehaviour
    {
        public Renderer _mesh;
    }
}
