using UnityEngine;

namespace ARCompileUI
{
    /// <summary>
    /// A link button of the AR page: its object (null once deleted), entry name, URL and image.
    /// </summary>
    public class LinkAttribute
    {
        public GameObject ThisObj;
        public string Type;
        public string Uuid;
        // The URL opened by the button.
        public string Path;
        // The background image: file name, and path relative to the project.
        public string BackName;
        public string BackPath;
    }
}
