/*
 * Edits a link button in the AR compile view: its target URL and its button image. SetOBJ loads a
 * button's entry from ARCompileUI's linkButDic into the two fields, and the fields' change
 * handlers write edits back to that entry. SetData turns an entry into a UICreateXml record of
 * type "link" and updates it, or deletes the record when the entry has no object. GetData fills
 * the fields and the image from such a record. The open button passes the URL field's text to
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkUI : MonoBehaviour
{
    public static LinkUI Instance;
    public UICreateXml.xmlData uiXmlData;
    public GameObject textureObj;

    private GameObject parentGO;

    private Dropdown typeDropdown;
    private InputField linkInputField;
    private InputField buttonTextureInputField;

    private Button addButtonTexturePathButton;
    private Button openButton;

    private ARCompileUI.LinkAttribute linkAttribute;

    private void Awake()
    {
        parentGO = gameObject;
        Instance = GetComponent<LinkUI>();
        openButton = parentGO.transform.Find("OpenButton").GetComponent<Button>();
        addButtonTexturePathButton = parentGO.transform.Find("AddButtonTexturePathButton").GetComponent<Button>();
        typeDropdown = parentGO.transform.Find("ActionDropdown").GetComponent<Dropdown>();
        linkInputField = parentGO.transform.Find("LinkInputField").GetComponent<InputField>();
        buttonTextureInputField = parentGO.transform.Find("ButtonTextureInputField").GetComponent<InputField>();
    }
    // Use this for initialization
    private void Start()
    {
        addButtonTexturePathButton.onClick.AddListener(() =>
        {
            SelectSpritetUI.Instance.SetTexture(null, string.Empty, textureObj.GetComponent<Image>(), buttonTextureInputField, true);
        });

        openButton.onClick.AddListener(() =>
       {
           Application.OpenURL(linkInputField.text);
       });

        buttonTextureInputField.onValueChanged.AddListener(delegate (string var)
        {
            // Only a button already in linkButDic is written, so edits before SetOBJ change
            // nothing.
            if (textureObj != null && ARCompileUI.ARCompileUI.Instance.linkButDic.ContainsKey(textureObj))
            {
                // The default prompt means no image was picked, so BackName and BackPath are kept.
                // Otherwise the project root, passed through StartScript.WindowsToIOS, is stripped
                // from the placeholder to store a relative BackPath.
                if (buttonTextureInputField.transform.Find("Placeholder").GetComponent<Text>().text != "Enter text...")
                {
                    ARCompileUI.ARCompileUI.Instance.linkButDic[textureObj].BackName = var;
                    ARCompileUI.ARCompileUI.Instance.linkButDic[textureObj].BackPath = buttonTextureInputField.transform.Find("Placeholder").GetComponent<Text>().text.Replace(StartScript.WindowsToIOS(EditProjectUI.btn_path), string.Empty);
                }
            }
        });

        linkInputField.onValueChanged.AddListener(delegate (string var)
        {
            if (textureObj != null && ARCompileUI.ARCompileUI.Instance.linkButDic.ContainsKey(textureObj))
            {
                ARCompileUI.ARCompileUI.Instance.linkButDic[textureObj].Path = var;
            }
        });
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// 设置添加link信息、 
    /// </summary>
    public void SetData(GameObject go, ARCompileUI.LinkAttribute key)
    {
        // An entry whose object is gone removes its record by Type instead of saving one.
        if (key.ThisObj == null)
        {
            UICreateXml.CreateInstance().deleteXml(key.Type);
            return;
        }
        uiXmlData = new UICreateXml.xmlData();
        // The three toggle values are blanked in a link record.
        uiXmlData.PhotographToggle = string.Empty;
        uiXmlData.CameraToggle = string.Empty;
        uiXmlData.RestorationToggle = string.Empty;
        // ButtonPath keeps its default when BackPath is null or empty.
        if (key.BackPath != string.Empty && key.BackPath != null)
        {
            uiXmlData.ButtonPath = key.BackPath;
        }

        uiXmlData.Uuid = key.Uuid;
        uiXmlData.ChildCount = key.ThisObj.transform.childCount;
        uiXmlData.Name = key.Type;
        uiXmlData.ButtonName = StartScript.GetName(go);
        uiXmlData.Path = key.Path;
        // The object must have a parent and an Image component, since position, scale, sibling
        // index and size are read from them.
        uiXmlData.Parent = key.ThisObj.transform.parent.name;
        uiXmlData.PlayType = true;
        uiXmlData.Position = key.ThisObj.transform.localPosition;
        uiXmlData.Scale = key.ThisObj.transform.localScale;
        uiXmlData.SiblingIndex = key.ThisObj.transform.GetSiblingIndex();
        uiXmlData.Size = key.ThisObj.GetComponent<Image>().rectTransform.sizeDelta;
        uiXmlData.Type = "link";

        UICreateXml.CreateInstance().UpdateXml(key.Type, uiXmlData, false);
    }
    public void GetData(UICreateXml.xmlData _uiXmlData)
    {
        uiXmlData = _uiXmlData;
        linkInputField.text = uiXmlData.Path;
        // Reset first, as in SetOBJ, so the change handler stores no earlier image path.
        buttonTextureInputField.transform.Find("Placeholder").GetComponent<Text>().text = "Enter text...";
        buttonTextureInputField.text = uiXmlData.ButtonName;
        textureObj.gameObject.SetActive(true);
        if (uiXmlData.ButtonPath != string.Empty && uiXmlData.ButtonPath != null)
        {
            buttonTextureInputField.transform.Find("Placeholder").GetComponent<Text>().text = uiXmlData.ButtonPath;
            // Loads the stored image onto the button after the placeholder holds its path.
            ARUI.Instance.SetImgae(textureObj.GetComponent<Image>(), uiXmlData.ButtonPath);
        }
    }
    public void SetOBJ(GameObject _textureObj)
    {
        typeDropdown.value = 0;
        textureObj = _textureObj;
        // Setting the texts below fires the change handlers; with the prompt in place, the image
        // handler leaves BackName and BackPath unchanged.
        buttonTextureInputField.transform.Find("Placeholder").GetComponent<Text>().text = "Enter text...";
        // _textureObj must already be a key in linkButDic; a null name or path empties its field.
        if (ARCompileUI.ARCompileUI.Instance.linkButDic[_textureObj].BackName != null)
        {
            buttonTextureInputField.text = ARCompileUI.ARCompileUI.Instance.linkButDic[_textureObj].BackName;
        }
        else
        {
            buttonTextureInputField.text = string.Empty;
        }
        if (ARCompileUI.ARCompileUI.Instance.linkButDic[_textureObj].Path != null)
        {
            linkInputField.text = ARCompileUI.ARCompileUI.Instance.linkButDic[_textureObj].Path;
        }
        else
        {
            linkInputField.text = string.Empty;
        }
    }
}
