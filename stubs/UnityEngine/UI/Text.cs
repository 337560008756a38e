// Stand-in of Unity's Text (UnityEngine.UI): a label; its preferred size is estimated from the characters and font size.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string m_Text = string.Empty;
        private int m_FontSize = 14;
        private bool m_ResizeTextForBestFit;

        // Null is stored as "".
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public bool resizeTextForBestFit
        {
            get { return m_ResizeTextForBestFit; }
            set { m_ResizeTextForBestFit = value; }
        }

        // No font is rendered: a character is taken as half the font size wide, a line as 1.15 font sizes high.
        public float preferredWidth
        {
            get
            {
                var widest = 0;
                foreach (var line in m_Text.Split('\n'))
                {
                    widest = Mathf.Max(widest, line.Length);
                }
                return widest * m_FontSize * 0.5f;
            }
        }

        public float preferredHeight
        {
            get { return m_Text.Split('\n').Length * m_FontSize * 1.15f; }
        }
    }
}
