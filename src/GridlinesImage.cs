using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Outlines the selected UI Image. The selection is static, so every instance of this script shares
/// it.
/// </summary>
public class GridlinesImage : MonoBehaviour
{
    static GameObject obj;
    GameObject arUI;
    public static GridlinesImage Instance;
    // Use this for initialization
    void Awake()
    {
        Instance = GetComponent<GridlinesImage>();
    }

    void Start()
    {
        if (GameObject.Find("Canvas/ARUI") != null)
        {
            arUI = GameObject.Find("Canvas/ARUI").gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (arUI==null)
        {
            return;
        }
        // When the ARUI panel is hidden the selection is dropped, so the outline doesn't stay over
        // a hidden element.
        if (!arUI.activeSelf)
        {
            obj = null;
        }
        if (obj != null)
        {
            transform.localScale = Vector2.one;
            gameObject.GetComponent<RectTransform>().anchorMax = obj.GetComponent<RectTransform>().anchorMax;
            gameObject.GetComponent<RectTransform>().anchorMin = obj.GetComponent<RectTransform>().anchorMin;
            gameObject.GetComponent<RectTransform>().pivot = obj.GetComponent<RectTransform>().pivot;
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = obj.GetComponent<RectTransform>().anchoredPosition3D;
            // The outline is the target's rect plus 3 units on each axis, e.g. 100×40 becomes
            // 103×43, so it shows around the target's edge; with the same anchors that is the
            // target's sizeDelta plus 3.
            gameObject.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(obj.GetComponent<Image>().rectTransform.sizeDelta.x + 3, obj.GetComponent<Image>().rectTransform.sizeDelta.y + 3);
        }
        else
        {
            // With nothing selected, the outline is moved far away and shrunk to zero size and
            // scale.
            transform.position = new Vector3(1000, 1000, 1000);
            gameObject.GetComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            transform.localScale = Vector2.zero;
        }
    }

    public void SetObj(GameObject go)
    {
        // Only objects with an Image can be outlined. Anything else clears the selection.
        if (null != go && null != go.GetComponent<Image>())
        {
            obj = go;
            transform.SetParent(go.transform.parent.transform);
            // The outline goes under the same parent, one sibling after the target, so it is drawn
            // on top of it.
            transform.SetSiblingIndex(go.transform.GetSiblingIndex() + 1);
        }
        else
        {
            obj = null;
        }
    }
}
