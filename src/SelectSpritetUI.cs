using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The file picker: lists the open project's Texture/, Source/, Avi/ or Data/ files whose names
/// contain the search text, one button each; clicking one applies the file to what opened the
/// picker and closes it.
/// </summary>
public class SelectSpritetUI : MonoBehaviour
{
    public static SelectSpritetUI Instance;

    public InputField findInputField;

    private GameObject parentGO, itemObj;
    private Transform listParent;
    private Button closeButton;
    private List<GameObject> itemList = new List<GameObject>();

    // The folder listed, and where the picked file goes.
    private string folder;
    private GameObject targetObj, buttonObj;
    private Image targetImage;
    private InputField targetField;
    private bool isPath;

    void Awake()
    {
        Instance = GetComponent<SelectSpritetUI>();
        parentGO = gameObject;
        findInputField = parentGO.transform.Find("FindInputField").GetComponent<InputField>();
        closeButton = parentGO.transform.Find("CloseButton").GetComponent<Button>();
        listParent = parentGO.transform.Find("List");
        // Inactive template of one list button, with a child Text.
        itemObj = parentGO.transform.Find("Item").gameObject;
    }

    void Start()
    {
        findInputField.onValueChanged.AddListener(delegate (string var)
        {
            SetList();
        });
        closeButton.onClick.AddListener(delegate ()
        {
            parentGO.SetActive(false);
        });
        parentGO.SetActive(false);
    }

    /// <summary>
    /// Images: onto obj's material (3D) or image (UI); the name into field, and with isPathField
    /// the full path into the field's Placeholder.
    /// </summary>
    public void SetTexture(GameObject obj, string name, Image image, InputField field, bool isPathField)
    {
        targetObj = obj;
        targetImage = image;
        targetField = field;
        isPath = isPathField;
        Open("Texture/");
    }

    // Sounds: the file name into field.
    public void SetSound(InputField field)
    {
        targetField = field;
        Open("Source/");
    }

    public void SetAvi(InputField field)
    {
        targetField = field;
        Open("Avi/");
    }

    // Content pages: the page file's name into field, for the text button.
    public void SetTextAndTexture(InputField field, GameObject button)
    {
        targetField = field;
        buttonObj = button;
        Open("Data/");
    }

    void Open(string _folder)
    {
        folder = _folder;
        parentGO.SetActive(true);
        SetList();
    }

    void SetList()
    {
        foreach (GameObject go in itemList)
        {
            go.SetActive(false);
            Destroy(go);
        }
        itemList.Clear();
        string dir = EditProjectUI.btn_path + folder;
        if (folder == null || !Directory.Exists(dir))
        {
            return;
        }
        string[] files = Directory.GetFiles(dir);
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            string name = Path.GetFileName(file);
            if (name.EndsWith(".meta") || (!string.IsNullOrEmpty(findInputField.text) &&
                name.IndexOf(findInputField.text, StringComparison.OrdinalIgnoreCase) < 0))
            {
                continue;
            }
            GameObject item = Instantiate(itemObj);
            item.name = name;
            item.transform.SetParent(listParent, false);
            item.SetActive(true);
            item.transform.Find("Text").GetComponent<Text>().text = name;
            string path = StartScript.WindowsToIOS(file);
            item.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Select(path);
            });
            itemList.Add(item);
        }
    }

    void Select(string path)
    {
        string name = Path.GetFileName(path);
        if (folder == "Texture/")
        {
            // Read like ResResource reads local files: the frame waits for the file.
            WWW www = new WWW(path);
            while (!www.isDone)
            { }
            Texture2D tex = www.texture;
            www.Dispose();
            tex.name = name;
            if (targetObj != null)
            {
                targetObj.GetComponent<MeshRenderer>().materials[0].mainTexture = tex;
            }
            if (targetImage != null)
            {
                targetImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                targetImage.enabled = true;
            }
            // Opened with no field: the material editor's texture.
            if (targetField == null)
            {
                CompileUI.Instance.SetReplace(tex);
            }
            if (targetField != null && isPath)
            {
                targetField.transform.Find("Placeholder").GetComponent<Text>().text = path;
            }
        }
        // A text button's page: the content page of that data file is linked to the button.
        if (folder == "Data/" && buttonObj != null)
        {
            ARCompileUI.ARCompileUI.Instance.SetContent(buttonObj, name);
        }
        // A video goes to the video panel, whole path (it opens and records it as given).
        if (folder == "Avi/")
        {
            VideoEditPanel.Instance.SetUrl(path);
        }
        // Set last: the fields' listeners read the texture and the Placeholder set above.
        if (targetField != null)
        {
            targetField.text = name;
        }
        parentGO.SetActive(false);
    }
}
