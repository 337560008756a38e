// Stand-in of Unity's RawImage (UnityEngine.UI): shows a texture (Texture2D, RenderTexture or none).
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }
}
