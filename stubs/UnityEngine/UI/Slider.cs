// Stand-in of Unity's Slider (UnityEngine.UI): value clamped to 0..1; onValueChanged only on a change.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float m_Value;
        private UnityEvent<float> m_OnValueChanged = new UnityEvent<float>();

        public UnityEvent<float> onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            // The range is fixed at 0..1. Unity clamps to minValue..maxValue, which is 0..1 by
            // default.
            var v = Mathf.Clamp01(input);
            if (v == m_Value)
            {
                return;
            }
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }
}
