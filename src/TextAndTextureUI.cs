/*
 * Drives an editing panel for a content image that carries text. Awake looks up child controls by
 * name and Start wires their listeners. Callers then bind a target through SetOBJ and SetButtonObj
 * before the slider and buttons act on it. The volume slider sets the content image's alpha and
 * copies it into the matching textContentDic entries. SetData writes that object's layout and
 * volume to XML through UICreateXml, or deletes its XML and data file once the object is gone.
 * GetData restores the alpha and hands the saved path to TextEditManager.Load.
 */
using UnityEngine;
using UnityEngine.UI;
using ARCompileUI;
using System.IO;
using UnityEngine.Events;
using System;

public class TextAndTextureUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to this component; if several instances exist, the last one to wake is the
    /// one reachable here.
    /// </summary>
    public static TextAndTextureUI Instance;

    /// <summary>
    /// Stays null when the Canvas has no child named ColorWindow.
    /// </summary>
    private ColorWindow colorWindow;

    private GameObject parentGO;

    /// <summary>
    /// contentObj is assigned only by SetOBJ; the slider listener checks it for null, but GetData
    /// uses it directly, so SetOBJ must run before GetData.
    /// </summary>
    private GameObject contentObj, backObj, photographObj, cameraObj, returnObj, restorationObj, createObj;

    private Text volumeText;

    /// <summary>
    /// Hidden in Awake and later passed to the sprite picker as the image to fill.
    /// </summary>
    public Image ima;

    /// <summary>
    /// Holds the chosen image path with the project root removed, or null when no path was picked;
    /// it is set each time the insertion button is clicked.
    /// </summary>
    public string url;

    private Button addBackPathButton, insertionButton, insertionTextButton, colorButton, boldButton, deleteButton,
                    italicButton, underlineButton;

    private Slider volumeSlider;

    private Dropdown fontDropdown, fontSizeDropdown;

    private InputField backPathInputField;

    public InputField contentInputField;

    /// <summary>
    /// Rebuilt from scratch by each SetData call and replaced by whatever GetData receives.
    /// </summary>
    private UICreateXml.xmlData uiXmlData;

    void Awake()
    {
        parentGO = gameObject;

        Instance = GetComponent<TextAndTextureUI>();

        // transform.Find returns null for a missing or renamed child, so each of these lookups
        // throws a NullReferenceException if the hierarchy names differ.
        volumeText = parentGO.transform.Find("VolumeText").GetComponent<Text>();

        addBackPathButton = parentGO.transform.Find("AddBackPathButton").GetComponent<Button>();

        insertionButton = parentGO.transform.Find("InsertionButton").GetComponent<Button>();

        insertionTextButton = parentGO.transform.Find("InsertionTextButton").GetComponent<Button>();

        colorButton = parentGO.transform.Find("ColorButton").GetComponent<Button>();

        boldButton = parentGO.transform.Find("BoldButton").GetComponent<Button>();

        italicButton = parentGO.transform.Find("ItalicButton").GetComponent<Button>();

        underlineButton = parentGO.transform.Find("UnderlineButton").GetComponent<Button>();

        deleteButton = parentGO.transform.Find("DeleteButton").GetComponent<Button>();

        fontDropdown = parentGO.transform.Find("FontDropdown").GetComponent<Dropdown>();

        fontSizeDropdown = parentGO.transform.Find("FontSizeDropdown").GetComponent<Dropdown>();

        volumeSlider = parentGO.transform.Find("VolumeSlider").GetComponent<Slider>();

        backPathInputField = parentGO.transform.Find("BackPathInputField").GetComponent<InputField>();

        contentInputField = parentGO.transform.Find("ContentInputField").GetComponent<InputField>();

        ima = parentGO.transform.Find("Image").GetComponent<Image>();

        ima.enabled = false;

        // GameObject.Find only sees active objects, so an inactive or absent "Canvas" makes this
        // line throw before the null check is reached.
        if (null != GameObject.Find("Canvas").transform.Find("ColorWindow"))
        {
            colorWindow = GameObject.Find("Canvas").transform.Find("ColorWindow").GetComponent<ColorWindow>();
        }
    }

    void Start()
    {
        fontDropdown.onValueChanged.AddListener(delegate (int var)
        {
        });

        contentInputField.onValueChanged.AddListener(delegate (string var)
        {
            contentInputField.transform.Find("Text").GetComponent<Text>().text = var;
        });
        fontSizeDropdown.onValueChanged.AddListener(delegate (int var)
        {
            // The option label itself is parsed as the size, so a label "24" gives fontSize 24; a
            // non-numeric label throws a FormatException.
            contentInputField.transform.Find("Text").GetComponent<Text>().fontSize = int.Parse(fontSizeDropdown.options[var].text);
        });

        addBackPathButton.onClick.AddListener(delegate ()
        {
            // Opens the sprite picker with ima as the target image and backPathInputField as the
            // field that receives the choice.
            SelectSpritetUI.Instance.SetTexture(null, string.Empty, ima, backPathInputField, true);
        });

        volumeSlider.onValueChanged.AddListener(delegate (float var)
        {
            if (contentObj != null)
            {
                // Only the alpha changes; red, green and blue are copied from the current colour.
                contentObj.GetComponent<Image>().color = new Color(contentObj.GetComponent<Image>().color.r,
                                                                contentObj.GetComponent<Image>().color.g, contentObj.GetComponent<Image>().color.b,
                                                                volumeSlider.value);
                // The "#0" format rounds to a whole number, so a value of 0.456 is shown as "46%".
                volumeText.text = (volumeSlider.value * 100).ToString("#0") + "%";
                 // Every entry whose ThisObj is contentObj gets the new alpha, which SetData later
                 // saves as VolumeValue.
                 foreach (var item in ARCompileUI.ARCompileUI.Instance.textContentDic)
                {
                    if (item.Value.ThisObj == contentObj)
                    {
                        item.Value.Volume = contentObj.GetComponent<Image>().color.a;
                    }
                }
            }
        });
        insertionButton.onClick.AddListener(delegate ()
        {
            // The placeholder, not the typed text, carries the picked file path; the default
            // "Enter text..." means no file was picked.
            if (backPathInputField.transform.Find("Placeholder").GetComponent<Text>().text != "Enter text...")
            {
                // Removes the project root from the path: with a root of "/proj" and a placeholder
                // of "/proj/a.png", url becomes "/a.png", which is then registered with NeedJson.
                url = backPathInputField.transform.Find("Placeholder").GetComponent<Text>().text.Replace(StartScript.WindowsToIOS(EditProjectUI.btn_path), string.Empty);
                NeedJson.Instance.SetPathList(url, url);
            }
            else
            {
                url = null;
            }
            // url is assigned in both branches before AddImage runs.
            TextEditManager.Instance.AddImage();
        });
        insertionTextButton.onClick.AddListener(delegate ()
        {
            TextEditManager.Instance.AddText();
        });
    }

    public void SetInsertionText()
    {

    }

    void Update()
    {

    }


    public void SetData(GameObject go, ARCompileUI.ContentTextAttribute key)
    {
        // A null ThisObj marks the entry as removed: its XML record is deleted, along with the
        // file btn_path/Data/<Type>.
        if (key.ThisObj == null)
        {
            UICreateXml.CreateInstance().deleteXml(key.Type);
            File.Delete(EditProjectUI.btn_path + "/" + "Data" + "/" + key.Type);
            return;
        }

        // Each save builds a new record, with the three toggle fields left empty.
        uiXmlData = new UICreateXml.xmlData();
        uiXmlData.PhotographToggle = string.Empty;
        uiXmlData.CameraToggle = string.Empty;
        uiXmlData.RestorationToggle = string.Empty;
        uiXmlData.ButtonName = StartScript.GetName(go);
        // The object's name is used both as the XML Path and as the NeedJson key for
        // "/Data/<name>".
        uiXmlData.Path = key.ThisObj.name;
        uiXmlData.Name = key.Type;
        uiXmlData.Uuid = key.Uuid;
        uiXmlData.Position = key.ThisObj.transform.localPosition;
        uiXmlData.Scale = key.ThisObj.transform.localScale;
        uiXmlData.SiblingIndex = key.ThisObj.transform.GetSiblingIndex();
        uiXmlData.Size = key.ThisObj.GetComponent<Image>().rectTransform.sizeDelta;
        uiXmlData.Type = "Contenttext";
        uiXmlData.VolumeValue = key.Volume;
        UICreateXml.CreateInstance().UpdateXml(parentGO.name, uiXmlData, false);
        NeedJson.Instance.SetPathList(key.ThisObj.name, "/Data/" + key.ThisObj.name);
    }

    public void GetData(UICreateXml.xmlData _uiXmlData)
    {
        uiXmlData = _uiXmlData;
        // The RGB is reset to white and only the saved alpha is kept.
        contentObj.GetComponent<Image>().color = new Color(1, 1, 1, uiXmlData.VolumeValue);
        NeedJson.Instance.SetPathList(uiXmlData.Path, "/Data/" + uiXmlData.Path);
        TextEditManager.Instance.Load(uiXmlData.Path);
    }

    public void Init()
    {
    }

    /// <summary>
    /// Remembers the panel's button objects and shows the back object's sprite name in the path
    /// field, clearing the field when there is no sprite.
    /// </summary>
    public void SetButtonObj(GameObject _backObj, GameObject _photographObj, GameObject _cameraObj, GameObject _returnObj, GameObject _restorationObj)
    {
        backObj = _backObj;

        if (_backObj.GetComponent<Image>().sprite != null)
        {
            backPathInputField.text = _backObj.GetComponent<Image>().sprite.name;
        }
        else
        {
            backPathInputField.text = string.Empty;
        }
        photographObj = _photographObj;

        cameraObj = _cameraObj;

        returnObj = _returnObj;

        restorationObj = _restorationObj;
    }

    public void Relest()
    {
    }

    public void SetOBJ(GameObject _contentObj)
    {
        contentObj = _contentObj;
        // Setting the value fires the slider listener whenever the value actually changes, which
        // updates the percentage label and the dictionary entries.
        volumeSlider.value = contentObj.GetComponent<Image>().color.a;
    }
}
