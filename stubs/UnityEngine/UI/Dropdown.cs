// Stand-in of Unity's Dropdown (UnityEngine.UI): options, a value that fires onValueChanged and shows the chosen option in captionText.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            private string m_Text;

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }
        }

        private Text m_CaptionText;
        private List<OptionData> m_Options = new List<OptionData>();
        private int m_Value;
        private UnityEvent<int> m_OnValueChanged = new UnityEvent<int>();

        public UnityEvent<int> onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public Text captionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value; RefreshShownValue(); }
        }

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; RefreshShownValue(); }
        }

        // Unchanged or no options: nothing. Otherwise clamped, shown in the caption, then fired.
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || m_Options.Count == 0)
                {
                    return;
                }
                m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
                RefreshShownValue();
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        // Empties the list and puts the value back to 0 without firing.
        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public void AddOptions(List<string> options)
        {
            foreach (var option in options)
            {
                m_Options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        /// <summary>
        /// Caption text only. Unity's RefreshShownValue also sets captionImage from the chosen
        /// option's image.
        /// </summary>
        private void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                m_CaptionText.text = m_Options.Count > 0 ? m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)].text : string.Empty;
            }
        }

        // A clone gets its own option list.
        protected internal override void OnInstantiated(Component source)
        {
            base.OnInstantiated(source);
            var copies = new List<OptionData>();
            foreach (var option in m_Options)
            {
                copies.Add(new OptionData(option.text));
            }
            m_Options = copies;
        }
    }
}
