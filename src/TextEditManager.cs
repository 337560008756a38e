using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor of the open content page: its texts and images sit in the container "Container", each an
/// EditObj whose position is kept as a fraction of the container size; the page is saved as a JSON
/// list of DataModel in the project's Data/ file named after the page.
/// </summary>
public class TextEditManager : MonoBehaviour
{
    public static TextEditManager Instance;

    public class TextContainer
    {
        public Vector2 containerSize;
    }

    public TextContainer opTextContainer = new TextContainer();

    private RectTransform container;
    private string pageName;
    private List<EditObj> objList = new List<EditObj>();

    void Awake()
    {
        Instance = GetComponent<TextEditManager>();
        container = transform.Find("Container").GetComponent<RectTransform>();
        opTextContainer.containerSize = container.sizeDelta;
    }

    /// <summary>
    /// Inserts an image: the picked one (TextAndTextureUI's url, relative to the project) or none.
    /// </summary>
    public void AddImage()
    {
        DataModel data = new DataModel();
        data.type = EditObjType.Image;
        if (TextAndTextureUI.Instance.url != null)
        {
            data.imageUrl = TextAndTextureUI.Instance.url;
        }
        data.width = 100;
        data.height = 100;
        Create(data);
        Save();
    }

    /// <summary>
    /// Inserts the text typed in the page panel, at its font size.
    /// </summary>
    public void AddText()
    {
        InputField field = TextAndTextureUI.Instance.contentInputField;
        DataModel data = new DataModel();
        data.type = EditObjType.Text;
        data.text = field.text;
        data.fontSize = field.transform.Find("Text").GetComponent<Text>().fontSize;
        data.width = 200;
        data.height = 30;
        Create(data);
        Save();
    }

    /// <summary>
    /// Opens the page whose data file is Data/name (a page with no file yet is empty).
    /// </summary>
    public void Load(string name)
    {
        foreach (EditObj obj in objList)
        {
            if (obj != null)
            {
                Destroy(obj.gameObject);
            }
        }
        objList.Clear();
        pageName = name;
        string file = EditProjectUI.btn_path + "Data/" + name;
        if (File.Exists(file))
        {
            foreach (DataModel data in JsonMapper.ToObject<List<DataModel>>(File.ReadAllText(file)))
            {
                Create(data);
            }
        }
    }

    /// <summary>
    /// Writes the open page's elements to its data file.
    /// </summary>
    public void Save()
    {
        if (pageName == null)
        {
            return;
        }
        List<DataModel> list = new List<DataModel>();
        foreach (EditObj obj in objList)
        {
            if (obj != null)
            {
                list.Add(obj.dataModel);
            }
        }
        Directory.CreateDirectory(EditProjectUI.btn_path + "Data");
        File.WriteAllText(EditProjectUI.btn_path + "Data/" + pageName, JsonMapper.ToJson(list));
    }

    // Anchored at the container's top centre with the pivot at its top left, as LayoutUI's edges
    // expect.
    void Create(DataModel data)
    {
        GameObject go = new GameObject(data.type.ToString(), typeof(RectTransform));
        go.transform.SetParent(container, false);
        RectTransform rect = go.GetComponent<RectTransform>();
        rect.anchorMin = new Vector2(0.5f, 1);
        rect.anchorMax = new Vector2(0.5f, 1);
        rect.pivot = new Vector2(0, 1);
        rect.sizeDelta = new Vector2((float)data.width, (float)data.height);
        go.transform.localPosition = new Vector3((float)(data.pos_x * opTextContainer.containerSize.x), (float)(data.pos_y * opTextContainer.containerSize.y), 0);
        Image image = go.AddComponent<Image>();
        if (data.type == EditObjType.Text)
        {
            image.color = new Color(1, 1, 1, 0);
            GameObject child = new GameObject("Text", typeof(RectTransform));
            child.transform.SetParent(go.transform, false);
            Text text = child.AddComponent<Text>();
            text.text = data.text;
            text.fontSize = (int)data.fontSize;
            text.color = new Color(data.color_r / 255f, data.color_g / 255f, data.color_b / 255f, data.color_a / 255f);
        }
        else if (data.imageUrl != string.Empty)
        {
            ARUI.Instance.SetImgae(image, data.imageUrl);
        }
        // A click selects the element for the layout panel.
        UIEventListener.Get(go).onPointerClick = LayoutUI.Instance.SetOBJ;
        EditObj obj = go.AddComponent<EditObj>();
        obj.dataModel = data;
        objList.Add(obj);
    }
}
