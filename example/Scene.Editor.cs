using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The open project, the hierarchy entries with their locks, the editing root and the
/// template plane, the picker, the image plane and recognition image panels.
/// </summary>
public static partial class Scene
{
    static void Build_04_EditorCore()
    {
        // The project the user has opened (shipped in data/).
        Add<EditProjectUI>("EditProjectUI");
        EditProjectUI.btn_path = Application.streamingAssetsPath + "/DemoProject/";
        EditProjectUI.btn_pathorname = EditProjectUI.btn_path + "DemoProject.xml";

        // Hierarchy: one entry per scene object, each with a lock icon the user toggles white/grey.
        HierarchyUI hierarchy = Add<HierarchyUI>("Canvas/HierarchyUI");
        foreach (string entry in new[] { "AR模板", "图片" })
        {
            string path = "Canvas/HierarchyUI/Content/" + entry;
            Text(path + "/Text", entry);
            Add<contentButtonObj>(path);
            Image icon = Add<Image>(path + "/Lock/Image");
            icon.color = Color.white;
            Add<Button>(path + "/Lock/Image").onClick.AddPersistentListener(() => hierarchy.OnClickLock(icon));
            Add<ListenLock>(path + "/Lock");
        }

        // Editing root, and the hidden template plane that TextureUI clones.
        Add<ParentObj>("ParentObj");
        GameObject plane = Make("ParentObjcopy/1x1mian.obj", typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
        plane.GetComponent<MeshRenderer>().material.mainTexture = new Texture2D(2, 2) { name = "1x1mian_textured" };
        plane.GetComponent<MeshRenderer>().enabled = false;
        plane.GetComponent<BoxCollider>().enabled = false;

        // The AR camera and the plane showing its recognition image (no image of its own yet).
        Add<ARCameraInit>("ARCamera");
        Add<MeshRenderer>("ARCamera/IdentifyPlane").material.mainTexture = new Texture2D(2, 2) { name = "_textured" };

        // The picker: search field, close button, the list and its (inactive) button template.
        EditorField("Canvas/SelectSpritetUI/FindInputField");
        Add<Button>("Canvas/SelectSpritetUI/CloseButton");
        Make("Canvas/SelectSpritetUI/List");
        Add<Button>("Canvas/SelectSpritetUI/Item");
        Text("Canvas/SelectSpritetUI/Item/Text", "");
        Make("Canvas/SelectSpritetUI/Item").SetActive(false);
        Add<SelectSpritetUI>("Canvas/SelectSpritetUI");

        Add<Button>("Canvas/TextureUI/SelectButton");
        EditorField("Canvas/TextureUI/NameInputField");
        Add<TextureUI>("Canvas/TextureUI");

        EditorField("Canvas/IdentifyTheFigureUI/PathInputField");
        Add<Button>("Canvas/IdentifyTheFigureUI/AddButton");
        Add<RawImage>("Canvas/IdentifyTheFigureUI/IdentifyRawImage");
        Add<IdentifyTheFigureUI>("Canvas/IdentifyTheFigureUI");
    }

    // An InputField with Unity's default Placeholder ("Enter text...") and Text children.
    static InputField EditorField(string path)
    {
        Text(path + "/Placeholder", "Enter text...");
        Text(path + "/Text", "");
        return Add<InputField>(path);
    }
}
