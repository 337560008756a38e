using UnityEngine;

namespace ARCompileUI
{
    /// <summary>
    /// A text button of the AR page: its object (null once deleted), entry name, image, opacity and
    /// the content page it opens.
    /// </summary>
    public class TextAttribute
    {
        public GameObject ThisObj;
        public string Type;
        public string Uuid;
        // The background image: file name, and path relative to the project.
        public string BackName;
        public string BackPath;
        public float Volume;
        // The linked content page, its data file name and the name shown for it.
        public GameObject ContentObj;
        public string ContentName;
        public string TextAttributeName;
    }
}
