/*
 * Edits one text button entry in ARCompileUI.textButDic. SetOBJ selects the button object and
 * fills the fields from its entry. The Start listeners write the picked texture name and relative
 * path back into that entry. SetData serialises an entry to XML, and GetData applies a saved
 * record to the selected object. textureObj must be set by SetOBJ before the texture button, the
 * field listener's write or GetData can act on it.
 */
using UnityEngine;
using UnityEngine.UI;
using ARCompileUI;
using System;

public class TextUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to this component.
    /// </summary>
    public static TextUI Instance;

    private GameObject parentGO;

    /// <summary>
    /// The selected button object; it doubles as the key into textButDic.
    /// </summary>
    private GameObject textureObj;

    private Button addButtonTextButton, addButtonTexturePathButton;

    private Dropdown typeDropdown;

    private InputField textInputField, buttonTextureInputField;

    private UICreateXml.xmlData uiXmlData;
    void Awake()
    {
        Instance = GetComponent<TextUI>();

        parentGO = gameObject;

        addButtonTextButton = parentGO.transform.Find("AddButtonTextButton").GetComponent<Button>();

        addButtonTexturePathButton = parentGO.transform.Find("AddButtonTexturePathButton").GetComponent<Button>();

        textInputField = parentGO.transform.Find("TextInputField").GetComponent<InputField>();

        buttonTextureInputField = parentGO.transform.Find("ButtonTextureInputField").GetComponent<InputField>();

        // The dropdown is found under the child name "ActionDropdown".
        typeDropdown = parentGO.transform.Find("ActionDropdown").GetComponent<Dropdown>();

    }

    void Start()
    {
        addButtonTextButton.onClick.AddListener(delegate ()
        {
            // Hands the picker both the text field and the selected button object.
            SelectSpritetUI.Instance.SetTextAndTexture(textInputField, textureObj);
        });

        addButtonTexturePathButton.onClick.AddListener(delegate ()
        {
            // Dereferences textureObj directly, so it needs SetOBJ to have run first.
            SelectSpritetUI.Instance.SetTexture(null, string.Empty, textureObj.GetComponent<Image>(), buttonTextureInputField, true);
        });

        buttonTextureInputField.onValueChanged.AddListener(delegate (string var)
        {
            // SetOBJ resets the placeholder to "Enter text..." before it assigns the field's text,
            // so the change fired by that assignment is not written back; only a changed
            // placeholder, meaning a picked path, passes this check.
            if (textureObj != null && ARCompileUI.ARCompileUI.Instance.textButDic.ContainsKey(textureObj) &&
                buttonTextureInputField.transform.Find("Placeholder").GetComponent<Text>().text != "Enter text...")
            {
                ARCompileUI.ARCompileUI.Instance.textButDic[textureObj].BackName = var;
                // BackPath is stored relative to the project root, for the same reason as the url
                // in TextAndTextureUI.
                ARCompileUI.ARCompileUI.Instance.textButDic[textureObj].BackPath = buttonTextureInputField.transform.Find("Placeholder").
                                                                                   GetComponent<Text>().text.Replace(StartScript.WindowsToIOS(EditProjectUI.btn_path), string.Empty);
            }
        });
    }

    void Update()
    {

    }

    public void SetData(GameObject go, ARCompileUI.TextAttribute key)
    {
        // For a removed object, only the XML record is deleted; no data file is touched.
        if (key.ThisObj == null)
        {
            UICreateXml.CreateInstance().deleteXml(key.Type);
            return;
        }

        uiXmlData = new UICreateXml.xmlData();
        uiXmlData.PhotographToggle = string.Empty;
        uiXmlData.CameraToggle = string.Empty;
        uiXmlData.RestorationToggle = string.Empty;

        uiXmlData.Name = key.Type;
        uiXmlData.Uuid = key.Uuid;
        uiXmlData.ButtonName = StartScript.GetName(go);
        // ButtonPath is filled only when BackPath holds text; otherwise it keeps the record's
        // default value.
        if (key.BackPath != string.Empty && key.BackPath != null)
        {
            uiXmlData.ButtonPath = key.BackPath;
        }
        uiXmlData.Position = key.ThisObj.transform.localPosition;
        uiXmlData.Scale = key.ThisObj.transform.localScale;
        uiXmlData.SiblingIndex = key.ThisObj.transform.GetSiblingIndex();
        uiXmlData.Size = key.ThisObj.GetComponent<Image>().rectTransform.sizeDelta;
        uiXmlData.Type = "text";
        uiXmlData.VolumeValue = key.Volume;
        // Path and the NeedJson "/Data/<name>" mapping are recorded only when a content object is
        // attached.
        if (key.ContentObj != null)
        {
            uiXmlData.Path = key.ContentName;
            NeedJson.Instance.SetPathList(key.ContentName, "/Data/" + key.ContentName);
        }
        UICreateXml.CreateInstance().UpdateXml(parentGO.name, uiXmlData, false);
    }

    public void GetData(UICreateXml.xmlData _uiXmlData)
    {
        uiXmlData = _uiXmlData;
        buttonTextureInputField.text = uiXmlData.ButtonName;
        // Position, scale and sibling order are restored before the object is activated at the
        // end.
        textureObj.transform.localPosition = uiXmlData.Position;
        textureObj.transform.localScale = uiXmlData.Scale;
        textureObj.transform.SetSiblingIndex(uiXmlData.SiblingIndex);
        // A non-empty ButtonPath goes into the placeholder, where the field listener reads it, and
        // is also loaded onto the button's image through ARUI.
        if (uiXmlData.ButtonPath != string.Empty && uiXmlData.ButtonPath != null)
        {
            buttonTextureInputField.transform.Find("Placeholder").GetComponent<Text>().text = uiXmlData.ButtonPath;
            ARUI.Instance.SetImgae(textureObj.GetComponent<Image>(), uiXmlData.ButtonPath);
        }
        textureObj.gameObject.SetActive(true);
    }

    public void SetOBJ( GameObject _textureObj)
    {
        // Forces the action dropdown to its third option whenever a button is selected.
        typeDropdown.value = 2;
        textureObj = _textureObj;
        buttonTextureInputField.transform.Find("Placeholder").GetComponent<Text>().text = "Enter text...";
        // The textButDic indexer throws a KeyNotFoundException if _textureObj was never added.
        if (ARCompileUI.ARCompileUI.Instance.textButDic[_textureObj].BackName != null)
        {
            buttonTextureInputField.text = ARCompileUI.ARCompileUI.Instance.textButDic[_textureObj].BackName;
        }
        else
        {
            buttonTextureInputField.text = string.Empty;
        }
        if (ARCompileUI.ARCompileUI.Instance.textButDic[_textureObj].ContentObj != null)
        {
            // Shows the entry's TextAttributeName, not the content object's name, which is only
            // logged.
            textInputField.text = ARCompileUI.ARCompileUI.Instance.textButDic[_textureObj].TextAttributeName;
            Debug.Log(ARCompileUI.ARCompileUI.Instance.textButDic[_textureObj].ContentObj.name);
        }
        else
        {
            textInputField.text = string.Empty;
        }
    }
}
