// Stand-in of Unity's InputField (UnityEngine.UI): setting text fires onValueChanged on a change (never onEndEdit); a click focuses it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        private string m_Text = string.Empty;
        private UnityEvent<string> m_OnValueChanged = new UnityEvent<string>();
        private UnityEvent<string> m_OnEndEdit = new UnityEvent<string>();

        public UnityEvent<string> onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // Fired when editing ends (the host's `set` does that after typing).
        public UnityEvent<string> onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        // Null is stored as "".
        public string text
        {
            get { return m_Text; }
            set
            {
                var v = value ?? string.Empty;
                if (v == m_Text)
                {
                    return;
                }
                m_Text = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        // True while this field is the selected control and can take typing.
        public bool isFocused
        {
            get { return IsUsable() && EventSystem.current != null && EventSystem.current.selected == gameObject; }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsUsable())
            {
                Select();
            }
        }
    }
}
