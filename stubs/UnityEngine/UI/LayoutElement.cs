// Stand-in of Unity's LayoutElement (UnityEngine.UI): minimum size overrides for layout (-1 = not set); no layout is run.
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
        private float m_MinWidth = -1f;
        private float m_MinHeight = -1f;

        public float minWidth
        {
            get { return m_MinWidth; }
            set { m_MinWidth = value; }
        }

        public float minHeight
        {
            get { return m_MinHeight; }
            set { m_MinHeight = value; }
        }
    }
}
