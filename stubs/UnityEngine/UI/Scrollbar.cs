// Stand-in of Unity's Scrollbar (UnityEngine.UI): the handle size, clamped to 0..1.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float m_Size = 0.2f;

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }
    }
}
