using UnityEngine;

/// <summary>
/// Places new scene objects: under the given parent, or under the editing root "ParentObj" (the
/// templates sit under its copy, "ParentObjcopy"), and lists them in the top frame.
/// </summary>
public class ParentObj : MonoBehaviour
{
    public static ParentObj Instance;

    private GameObject root;

    void Awake()
    {
        Instance = GetComponent<ParentObj>();
        root = GameObject.Find("ParentObj");
    }

    public void SetParent(GameObject parent, GameObject go)
    {
        go.transform.SetParent(parent != null ? parent.transform : root.transform);
        TopFrameUI.Instance.AddObj(go);
    }
}
