using UnityEngine;

namespace ARCompileUI
{
    /// <summary>
    /// A content page of the AR page: its object (null once deleted; its name is the page's data
    /// file), entry name and the opacity of its image.
    /// </summary>
    public class ContentTextAttribute
    {
        public GameObject ThisObj;
        public string Type;
        public string Uuid;
        public float Volume;
    }
}
