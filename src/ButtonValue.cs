using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A subcategory button (on its Text child): shows its name in the third breadcrumb, marks itself
/// as the current one, fills the tag buttons and loads its goods.
/// </summary>
public class ButtonValue : MonoBehaviour
{
    public GameObject Location3Obj;
    public string Value;
    public string CategoryId;
    public List<GameObject> ContainerList;
    public List<GameObject> LabelObjList;
    public List<string> LabelStrList;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        Location3Obj.SetActive(true);
        Text text = Location3Obj.transform.Find("Text").GetComponent<Text>();
        text.text = Value;
        Location3Obj.GetComponent<LayoutElement>().minWidth = text.preferredWidth * 0.23f;
        Location3Obj.GetComponent<LayoutElement>().minHeight = text.preferredHeight * 0.23f;
        foreach (var item in ContainerList)
        {
            item.transform.Find("Text").GetComponent<Button>().interactable = item.transform.Find("Text").gameObject != gameObject;
        }
        //标签
        for (int i = 0; i < LabelObjList.Count; i++)
        {
            LabelObjList[i].SetActive(i < LabelStrList.Count);
            if (i < LabelStrList.Count)
            {
                LabelObjList[i].transform.Find("Text").GetComponent<Text>().text = LabelStrList[i];
            }
        }
        EnvironmentObjUI.Instance.GetGoodsCategory(CategoryId);
    }
}
