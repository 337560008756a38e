// Stand-in of Unity's RenderTexture (UnityEngine): a texture a camera would draw into; only its size.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }
}
