// Stand-in of Unity's Toggle (UnityEngine.UI): isOn fires onValueChanged on a change, keeps its ToggleGroup's rule; a click flips it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool m_IsOn;
        private ToggleGroup m_Group;
        private UnityEvent<bool> m_OnValueChanged = new UnityEvent<bool>();

        public UnityEvent<bool> onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        private void Set(bool value)
        {
            if (m_IsOn == value)
            {
                return;
            }
            // The group counts only active, enabled toggles.
            var grouped = m_Group != null && enabled && gameObject.activeInHierarchy;
            if (grouped && !value && !m_Group.AnyOtherOn(this))
            {
                // The last one on in a group stays on.
                return;
            }
            m_IsOn = value;
            if (grouped && value)
            {
                m_Group.SwitchOthersOff(this);
            }
            m_OnValueChanged.Invoke(m_IsOn);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsUsable())
            {
                isOn = !m_IsOn;
            }
        }
    }
}
