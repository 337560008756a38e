using UnityEngine;

/// <summary>
/// One element (text or image) of a content page, with the record it is saved as.
/// </summary>
public class EditObj : MonoBehaviour
{
    public DataModel dataModel = new DataModel();
}
