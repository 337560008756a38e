using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hierarchy panel; tells the attribute panels when the selected entry is locked (true, grey
/// icon) or unlocked (false, white icon).
/// </summary>
public class HierarchyUI : MonoBehaviour
{
    public static HierarchyUI Instance;

    public delegate void ChangeAttributeDeletegate(bool info);
    public event ChangeAttributeDeletegate ChangeAttributeEvent;

    void Awake()
    {
        Instance = GetComponent<HierarchyUI>();
    }

    public void CallChangeAttributeEvent(bool info)
    {
        if (ChangeAttributeEvent != null)
        {
            ChangeAttributeEvent(info);
        }
    }

    // An entry's lock icon: each click turns white (unlocked) to grey (locked) and back.
    public void OnClickLock(Image image)
    {
        image.color = image.color == Color.white ? Color.grey : Color.white;
    }
}
