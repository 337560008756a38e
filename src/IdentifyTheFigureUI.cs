/*
 * Edits the recognition image of an AR target object and keeps ARCameraInit's pathStr and nameStr
 * in step with the path field. Awake caches the child controls and the identify data from
 * UICreateXml. SetOBJ stores the target and fills the field from its first material's texture. The
 * add button hands the target and field to SelectSpritetUI, and both the field's change handler
 * and Update write pathStr and nameStr. HierarchyUI's lock event sets whether the add button is
 * interactable. A hierarchy click on the object named "AR模板" disables the button, and the earlier
 * state is restored when another object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class IdentifyTheFigureUI : MonoBehaviour
{
    public static IdentifyTheFigureUI Instance;

    public GameObject identifyObj;
    public UICreateXml.IdentifyData _identifyData;

    private GameObject parentGO;
    private InputField pathInputField;
    private Button addButton;
    private RawImage identifyRawImage;

    /// <summary>
    /// Last interactable state of the add button, restored when a non-template item is clicked.
    /// </summary>
    private bool addButtonshow;
    // The template item is the one selected last, so its lock is not saved again.
    private bool isTemplate;
    private void Awake()
    {
        Instance = GetComponent<IdentifyTheFigureUI>();
        parentGO = gameObject;
        pathInputField = parentGO.transform.Find("PathInputField").GetComponent<InputField>();
        addButton = parentGO.transform.Find("AddButton").GetComponent<Button>();
        identifyRawImage = parentGO.transform.Find("IdentifyRawImage").GetComponent<RawImage>();
        _identifyData = UICreateXml.CreateInstance()._identifyData;
    }
    // Use this for initialization
    private void Start()
    {
        addButton.onClick.AddListener(() =>
        {
            SelectSpritetUI.Instance.SetTexture(identifyObj, identifyObj.name, null, pathInputField, true);
        });
        pathInputField.onValueChanged.AddListener(delegate (string var)
        {
            identifyRawImage.texture = identifyObj.GetComponent<MeshRenderer>().materials[0].mainTexture;
            // While the placeholder still shows the default prompt, pathStr is left alone;
            // otherwise the project root, with / turned to \, is stripped to leave a relative
            // path.
            if (pathInputField.transform.Find("Placeholder").GetComponent<Text>().text != "Enter text...")
            {
                ARCameraInit.Instance.pathStr = pathInputField.transform.Find("Placeholder").GetComponent<Text>().text.Replace(EditProjectUI.btn_path.Replace("/", "\\"), string.Empty);
            }

            if (identifyRawImage.texture != null)
            {
                // A texture named "card_textured" gives nameStr "card".
                ARCameraInit.Instance.nameStr = identifyRawImage.texture.name.Replace("_textured", string.Empty);
            }

        });
        // Both handlers are removed again in OnDestroy.
        HierarchyUI.Instance.ChangeAttributeEvent += new HierarchyUI.ChangeAttributeDeletegate(SetSate);
        contentButtonObj.SingleClickButtonObjEvent += new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);

        addButtonshow = addButton.GetComponent<Button>().interactable;
    }

    private void SetSate(bool info)
    {
        addButton.interactable = info;
        addButtonshow = addButton.GetComponent<Button>().interactable;
    }

    private void SingleClickButtonObj(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (go.name == "AR模板")
        {
            // Only the first of several template clicks saves the state; a repeat would save the
            // false set just below.
            if (!isTemplate)
            {
                addButtonshow = addButton.GetComponent<Button>().interactable;
            }
            isTemplate = true;
            addButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            isTemplate = false;
            addButton.GetComponent<Button>().interactable = addButtonshow;
        }
    }

    private void OnDestroy()
    {
        HierarchyUI.Instance.ChangeAttributeEvent -= new HierarchyUI.ChangeAttributeDeletegate(SetSate);
        contentButtonObj.SingleClickButtonObjEvent -= new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);
    }

    // Update is called once per frame
    private void Update()
    {
        // Runs every frame while the field has text and overwrites both values, so the field text
        // wins over what the change handler set. Text "card" gives pathStr "Texture\card" and
        // nameStr "card"; text already holding "Texture\" is used as the path unchanged.
        if (pathInputField.text != string.Empty)
        {
            if (pathInputField.text.IndexOf("Texture\\") >= 0)
            {
                ARCameraInit.Instance.pathStr = pathInputField.text;
                ARCameraInit.Instance.nameStr = ARCameraInit.Instance.pathStr.Replace("Texture\\", string.Empty);
            }
            else
            {
                ARCameraInit.Instance.pathStr = @"Texture\" + pathInputField.text;
                ARCameraInit.Instance.nameStr = ARCameraInit.Instance.pathStr.Replace("Texture\\", string.Empty);
            }
        }
    }

    public void SetInitValue(GameObject obj)
    {
        identifyRawImage.texture = obj.GetComponent<MeshRenderer>().materials[0].mainTexture;
        //点击默认值
        if (identifyRawImage.texture != null)
        {
            // A texture whose name is empty or only "_textured" falls back to the stored identify
            // data, with its path shown under the project root in the placeholder.
            if (identifyRawImage.texture.name.Replace("_textured", string.Empty) == string.Empty)
            {
                pathInputField.text = _identifyData.IdentifyTexture_name;
                pathInputField.transform.Find("Placeholder").GetComponent<Text>().text = EditProjectUI.btn_path + _identifyData.IdentifyTexture_path;
            }
            else
            {
                pathInputField.text = identifyRawImage.texture.name.Replace("_textured", string.Empty);
            }
        }
    }

    public void Relest()
    {

    }

    public void SetOBJ(GameObject obj)
    {
        identifyObj = obj;
        SetInitValue(obj);
    }

    public GameObject Create()
    {
        // Returns this panel's own GameObject.
        return gameObject;
    }


}
