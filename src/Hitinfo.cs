using UnityEngine;

/// <summary>
/// The selection: the object last picked in the scene or by a panel, shown in the transform
/// panel.
/// </summary>
public class Hitinfo : MonoBehaviour
{
    public static Hitinfo Instance;

    public GameObject hitObj;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Selects obj and refreshes the transform panel with it.
    /// </summary>
    public void GetTransform(GameObject obj, bool show)
    {
        hitObj = obj;
        if (TransformUI.Instance != null)
        {
            TransformUI.Instance.SetOBJ(obj, obj.name, show);
        }
    }
}
