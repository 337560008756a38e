using UnityEngine;

/// <summary>
/// One editable element of the text/content-page editor, carrying its save record.
/// </summary>
public class EditObj : MonoBehaviour
{
    public DataModel dataModel;
}
