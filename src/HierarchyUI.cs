using UnityEngine;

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
}
