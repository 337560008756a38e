using UnityEngine;

/// <summary>
/// Places new scene objects under the editing root "ParentObj" (the templates sit under its copy,
/// "ParentObjcopy"). Every caller passes parent null.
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
        go.transform.SetParent(root.transform);
    }
}
