/*
 * Drives an editing panel for one 3D text object, a TextMesh. Awake finds the child controls and
 * the scene template, and Start wires listeners that write content, size and colour to the bound
 * `textObj`. `Update` applies the dropdown's font style each frame. `SetOBJ` loads an object's
 * values into the controls, and `Create` clones the template, attaches key/value entries, parents
 * and binds the clone, then records its path. The lock-and-restore handling for the "AR模板" object
 * works like the sound panel's, over three controls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Text3DUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to this component, so a later Awake on another instance replaces it.
    /// </summary>
    public static Text3DUI Instance;//实例化当前对象
    private GameObject parentGO;
    private InputField contentInputField;//内容输入框
    private InputField sizeInputField;//字体大小
    private Dropdown fontStyleDropdown;//字体样式
    private Button colorButton;//颜色按钮
    private Button colseButton;//关闭按钮
    private Image colorAImage;//颜色透明
    private GameObject createObj;//克隆物体
    private GameObject textObj;//当前物体
    /// <summary>
    /// Receives the parsed font size from `TryParse` in the size listener.
    /// </summary>
    private int sizeint;//大小变量
    private bool colorButtonshow;  //选择颜色按钮 
    private bool contentInputFieldShow; //内容输入框
    private bool fontStyleDropdownShow; //字体样式
    private bool isTemplate;        // the template was selected last, so its lock is not saved again
    void Awake()
    {
        parentGO = this.gameObject;
        Instance = this.GetComponent<Text3DUI>();
        colseButton = parentGO.transform.Find("ColseButton").GetComponent<Button>();
        contentInputField = parentGO.transform.Find("ContentInputField").GetComponent<InputField>();
        fontStyleDropdown = parentGO.transform.Find("FontStyleDropdown").GetComponent<Dropdown>();
        sizeInputField = parentGO.transform.Find("SizeInputField").GetComponent<InputField>();
        colorButton = parentGO.transform.Find("ColorButton").GetComponent<Button>();
        // A template missing at this scene path makes Awake fail.
        createObj = GameObject.Find("ParentObjcopy/3dtext.txt").gameObject;
        colorAImage = parentGO.transform.Find("ColorButton/Image").GetComponent<Image>();

        Relest();
    }

    private static int sum = 1;
    void Start()
    {
        colseButton.onClick.AddListener(() =>
        {
            parentGO.SetActive(false);
        });
        //修改输入框
        contentInputField.onValueChanged.AddListener(delegate
       {
           // Edits made before any object is bound are ignored rather than failing.
           if (textObj != null)
           {
               textObj.GetComponent<TextMesh>().text = contentInputField.text;
           }
       });
        //修改大小
        sizeInputField.onValueChanged.AddListener(delegate
        {
            if (textObj != null)
            {
                if (sizeInputField.text == string.Empty)
                {
                    // Resetting to "1" refires this listener from inside itself. Either way an
                    // empty field ends with `fontSize` 1.
                    sizeInputField.text = "1";
                }
                // Non-numeric text fails `TryParse` and leaves the current `fontSize` unchanged.
                if (Int32.TryParse(sizeInputField.text, out sizeint))///如果大小转换成功
                {
                    textObj.GetComponent<TextMesh>().fontSize = sizeint;
                }
            }
        });
        //修改颜色
        colorButton.onClick.AddListener(() =>
        {
            test_global._a("nzq.ColorWindow_op", "active", null);
            // The colour button's own Image and the alpha image are passed so the chosen colour is
            // shown on the panel as well as applied to `textObj`.
            ColorWindow.Instance.SetColor(colorButton.GetComponent<Image>(), colorAImage, textObj, "text", null, 1);
        });

        //添加开关其他UI
        HierarchyUI.Instance.ChangeAttributeEvent += new HierarchyUI.ChangeAttributeDeletegate(SetSate);
        //检测是否复制AR模板按钮
        contentButtonObj.SingleClickButtonObjEvent += new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);

        //记录按钮上次状态
        colorButtonshow = colorButton.GetComponent<Button>().interactable;
        // These initial values are the restore baseline until `SetSate` or a template click saves
        // new ones.
        contentInputFieldShow = contentInputField.interactable;
        fontStyleDropdownShow = fontStyleDropdown.interactable;
    }
    private void OnDestroy()
    {
        //添加开关其他UI
        HierarchyUI.Instance.ChangeAttributeEvent -= new HierarchyUI.ChangeAttributeDeletegate(SetSate);
        //检测是否复制AR模板按钮
        contentButtonObj.SingleClickButtonObjEvent -= new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);
    }

    //开关
    private void SetSate(bool info)
    {
        colorButton.GetComponent<Button>().interactable = info;
        colorButtonshow = colorButton.GetComponent<Button>().interactable;

        contentInputField.interactable = info;
        contentInputFieldShow = contentInputField.interactable;

        fontStyleDropdown.interactable = info;
        fontStyleDropdownShow = fontStyleDropdown.interactable;
    }
    //检测是否点击AR模板按钮
    private void SingleClickButtonObj(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (go.name == "AR模板")/// ar控制台按钮
        {
            // Only the first template click in a row saves the flags, so the locked false values
            // never overwrite them.
            if (!isTemplate)
            {
                colorButtonshow = colorButton.GetComponent<Button>().interactable;
                contentInputFieldShow = contentInputField.interactable;
                fontStyleDropdownShow = fontStyleDropdown.interactable;
            }
            isTemplate = true;

            colorButton.GetComponent<Button>().interactable = false;

            contentInputField.interactable = false;

            fontStyleDropdown.interactable = false;
        }
        else
        {
            isTemplate = false;
            colorButton.GetComponent<Button>().interactable = colorButtonshow;
            contentInputField.interactable = contentInputFieldShow;
            fontStyleDropdown.interactable = fontStyleDropdownShow;
        }
    }

    void Update()
    {
        if (textObj != null)
        {
            // `int.GetHashCode` returns the int itself, so the dropdown index is used as the
            // FontStyle value. Because this runs every frame, it overrides any style set elsewhere
            // on the bound object.
            textObj.GetComponent<TextMesh>().fontStyle = (FontStyle)fontStyleDropdown.value.GetHashCode();//修改字体样式
        }
    }
    #region 重置ChatUI
    /// <summary>
    /// 重置ChatUI
    /// </summary>
    public void Relest()
    {

    }
    #endregion
    #region 当前界面对象
    /// <summary>
    /// 当前界面对象
    /// </summary>
    public void SetOBJ(GameObject _text)
    {
        parentGO.SetActive(true);

        textObj = _text;
        // Each assignment below fires its control's listener when the value changes, which writes
        // the same value back to the TextMesh.
        contentInputField.text = textObj.GetComponent<TextMesh>().text;
        // The reverse of the per-frame mapping in `Update`: the FontStyle value becomes the
        // dropdown index.
        fontStyleDropdown.value = (int)textObj.GetComponent<TextMesh>().fontStyle;
        sizeInputField.text = textObj.GetComponent<TextMesh>().fontSize.ToString();
        colorButton.GetComponent<Image>().color = textObj.GetComponent<TextMesh>().color;
    }
    #endregion
    #region 创建对象
    /// <summary>
    /// 创建对象
    /// </summary>
    public GameObject Create()
    {
        GameObject go = GameObject.Instantiate(createObj);
        // The numbering is static and shared by all panels, starting at 1, with a prefix from
        // `GetTable.GetAttribute("3dtext")`.
        go.name = GetTable.GetAttribute("3dtext") + (sum++);

        StartScript.insert_value(go, "model", "3dtext.txt");
        //是否需要保存
        StartScript.insert_value(go, "needsave", "true");
        //name属性
        StartScript.insert_value(go, "name", go.name);
        //UUID
        StartScript.insert_value(go, "uuid", System.Guid.NewGuid().ToString());
        //是否接受服务器
        StartScript.insert_value(go, "synchro", "false");

        go.SetActive(true);
        go.GetComponent<MeshRenderer>().enabled = true;//开启2D背景
        go.GetComponent<BoxCollider>().enabled = true;//开启碰撞体

        // Position and scale are applied after reparenting, so they are local to the new parent.
        ParentObj.Instance.SetParent(null, go);
        go.transform.localPosition = Vector3.one;
        //缩放为1
        go.transform.localScale = Vector3.one;

        SetOBJ(go);
        // Called after the uuid entry has been inserted and the object bound. The recorded path is
        // the object's name.
        NeedJson.Instance.SetPathList(StartScript.GetUUID(go), go.name);
        return go;
    }
    #endregion
}
