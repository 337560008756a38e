// Stand-in of Unity's ScrollRect (UnityEngine.UI): a scroll view; only its wheel sensitivity is held.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        private float m_ScrollSensitivity = 1f;

        public float scrollSensitivity
        {
            get { return m_ScrollSensitivity; }
            set { m_ScrollSensitivity = value; }
        }
    }
}
