using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Top frame: the scene's objects by type (tag). Each list starts with two entries that are not scene
/// objects (the frame's header and item template).
/// </summary>
public class TopFrameUI : MonoBehaviour
{
    public static TopFrameUI Instance;

    public Dictionary<string, List<GameObject>> typeDic = new Dictionary<string, List<GameObject>>();

    private GameObject titleObj;
    private GameObject itemObj;

    void Awake()
    {
        Instance = this;
        titleObj = transform.Find("Title").gameObject;
        itemObj = transform.Find("Item").gameObject;
    }

    // Lists a placed object under its type.
    public void AddObj(GameObject go)
    {
        if (!typeDic.ContainsKey(go.tag))
        {
            typeDic[go.tag] = new List<GameObject> { titleObj, itemObj };
        }
        typeDic[go.tag].Add(go);
    }
}
