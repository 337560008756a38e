/*
 * Manages the panel for image planes. Create clones the scene object "ParentObjcopy/1x1mian.obj",
 * tags it and attaches inactive marker children. SetOBJ binds the panel to a plane and shows its
 * texture name. Events from HierarchyUI and contentButtonObj switch the select button and name
 * field on and off. selectButtonshow and inputshow keep the state to restore once "AR模板" is
 * deselected. Start subscribes to the events and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TextureUI : MonoBehaviour
{
    public static TextureUI Instance;

    private GameObject parentGO, createObj, textureObj;

    private string path;

    private InputField input;

    private Button selectButton;

    /// <summary>
    /// Cached interactable states, restored when a non-template object is clicked.
    /// </summary>
    private bool selectButtonshow, inputshow;

    // The "AR模板" object is the one selected last, so its lock is not saved again.
    private bool isTemplate;

    void Awake()
    {
        parentGO = gameObject;
        Instance = GetComponent<TextureUI>();

        // GameObject.Find only returns active objects, so the template must be active when Awake
        // runs.
        createObj = GameObject.Find("ParentObjcopy/1x1mian.obj").gameObject;

        selectButton = parentGO.transform.Find("SelectButton").GetComponent<Button>();
        input = parentGO.transform.Find("NameInputField").GetComponent<InputField>();
    }

    void Start()
    {
        selectButton.onClick.AddListener(delegate()
        {
            SelectSpritetUI.Instance.SetTexture(textureObj, string.Empty, null, input, false);
            // Clears the picker's search field each time it opens.
            SelectSpritetUI.Instance.findInputField.text = null;
        });

        HierarchyUI.Instance.ChangeAttributeEvent += new HierarchyUI.ChangeAttributeDeletegate(SetSate);

        contentButtonObj.SingleClickButtonObjEvent += new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);

        selectButtonshow = selectButton.GetComponent<Button>().interactable;

        inputshow = input.interactable;
    }
    void OnDestroy()
    {
        // Removing a new delegate works because delegates compare equal when their target and
        // method match.
        HierarchyUI.Instance.ChangeAttributeEvent -= new HierarchyUI.ChangeAttributeDeletegate(SetSate);

        contentButtonObj.SingleClickButtonObjEvent -= new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);
    }

    /// <summary>
    /// Applies the hierarchy's state and records it as the state to restore.
    /// </summary>
    void SetSate(bool info)
    {
        selectButton.GetComponent<Button>().interactable = info;
        selectButtonshow = selectButton.GetComponent<Button>().interactable;
        input.interactable = info;
        inputshow = input.interactable;
    }

    void SingleClickButtonObj(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        if (go.name == "AR模板")
        {
            // The states are saved only on the first template click, so repeated clicks do not
            // overwrite them with the disabled values set below.
            if (!isTemplate)
            {
                selectButtonshow = selectButton.GetComponent<Button>().interactable;

                inputshow = input.interactable;
            }
            isTemplate = true;

            selectButton.GetComponent<Button>().interactable = false;

            input.interactable = false;
        }
        else
        {
            // Any other object restores the cached states.
            isTemplate = false;
            selectButton.GetComponent<Button>().interactable = selectButtonshow;
            input.interactable = inputshow;
        }
    }

    void Update()
    {

    }


    public GameObject Create()
    {
        GameObject go = Instantiate(createObj);
        go.name = "图片";
        go.tag = "Texture";
        go.layer = 8;
        // Each marker child is an inactive object whose name holds a key:value pair, for example
        // "uuid:" plus a new GUID in its default 36-character form.
        GameObject mesh = new GameObject();
        mesh.name = "model:1x1mian.obj";
        mesh.transform.SetParent(go.transform);
        mesh.SetActive(false);

        GameObject save = new GameObject();
        save.name = "needsave:true";
        save.transform.SetParent(go.transform);
        save.SetActive(false);

        GameObject uuid = new GameObject();
        uuid.name = "uuid:" + System.Guid.NewGuid();
        uuid.transform.SetParent(go.transform);
        uuid.SetActive(false);

        GameObject syn = new GameObject();
        syn.name = "synchro:false";
        syn.transform.SetParent(go.transform);
        syn.SetActive(false);

        go.SetActive(true);
        go.GetComponent<MeshRenderer>().enabled = true;
        go.GetComponent<BoxCollider>().enabled = true;
        // The new plane is reparented first, so the zero position is relative to its new parent.
        ParentObj.Instance.SetParent(null, go);
        go.transform.localPosition = Vector3.zero;
        SetOBJ(go);
        return go;
    }

    public void SetOBJ(GameObject _texture)
    {
        parentGO.SetActive(true);
        textureObj = _texture;
        // Strips "_textured" from the first material's texture name, so "wall_textured" is shown
        // as "wall"; a material with no texture throws here.
        input.text = _texture.GetComponent<MeshRenderer>().materials[0].mainTexture.name.Replace("_textured", string.Empty);
    }
}
