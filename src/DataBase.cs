/*
 * Awake requests the goods tree from the store server with the session token appended, holding the
 * frame until the reply arrives. It then walks each top category's children and their labels to
 * fill typeStrDic and parentDict, both keyed by top category name. When done it raises the static
 * DataObjEvent with the first top category's name, and a handler added after this Awake runs does
 * not get that call.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The goods store's category tree (top categories with their subcategories and tags), on the store
/// panel: loaded from the store server when the panel wakes, before the store's Start reads it.
/// </summary>
public class DataBase : MonoBehaviour
{
    public static DataBase Instance;

    public delegate void DataEventHandler(string name);
    //分类加载完成（第一个大类的名称）
    public static event DataEventHandler DataObjEvent;

    //小类：名称、ID、标签
    public class LableContent
    {
        public string CategoryName;
        public string CategoryId;
        public List<string> LableList = new List<string>();
    }

    public Dictionary<string, List<LableContent>> typeStrDic = new Dictionary<string, List<LableContent>>(); //<大类名称,<小类>>
    public Dictionary<string, string> parentDict = new Dictionary<string, string>(); //<大类名称,大类ID>
    public string token = string.Empty;

    void Awake()
    {
        Instance = this;
        token = Token.Instance.GetToken();
        WWW www = new WWW(EditProjectUI.url_ip + GetTable.GetGame("url_goods_tree") + token);
        while (!www.isDone)
        {
        }
        // On a failed request both dictionaries stay empty and no event is raised.
        if (www.error != null)
        {
            Debug.Log(www.error);
            return;
        }
        // Only the reply's "data" array is read, after StartScript.SetSortJson has processed the
        // text.
        JsonData dataJD = JsonMapper.ToObject(StartScript.SetSortJson(www.text))["data"];
        for (int i = 0; i < dataJD.Count; i++)
        {
            List<LableContent> list = new List<LableContent>();
            for (int j = 0; j < dataJD[i]["children"].Count; j++)
            {
                JsonData child = dataJD[i]["children"][j];
                LableContent content = new LableContent();
                content.CategoryName = child["categoryName"].ToString();
                content.CategoryId = child["categoryId"].ToString();
                for (int k = 0; k < child["labels"].Count; k++)
                {
                    content.LableList.Add(child["labels"][k].ToString());
                }
                list.Add(content);
            }
            // A top category name that repeats replaces the earlier entry in both dictionaries, so
            // the last one wins.
            typeStrDic[dataJD[i]["categoryName"].ToString()] = list;
            parentDict[dataJD[i]["categoryName"].ToString()] = dataJD[i]["categoryId"].ToString();
        }
        // An empty "data" array raises no event.
        if (DataObjEvent != null && dataJD.Count > 0)
        {
            DataObjEvent(dataJD[0]["categoryName"].ToString());
        }
    }
}
