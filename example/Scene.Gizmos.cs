using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Issue 10: the motion node editor (PositionNode) with the scene's objects by type, and a title
/// with its drop-down.
/// </summary>
public static partial class Scene
{
    static void Build_10_Gizmos()
    {
        // Motion node editor: the manager beside the panel's parent, the panel, a node.
        Add<MainManager>("Canvas/NodeEditor/Manager");
        Add<MouseManager>("Canvas/NodeEditor/Manager");
        string p = "Canvas/NodeEditor/Panels/PositionNode";
        Rect(p, 600, 0, 400, 600);
        foreach (string f in new[] { "InitialXInputField", "InitialYInputField", "InitialZInputField", "TimeInputField",
            "PositionText/PositionXInputField", "PositionText/PositionYInputField", "PositionText/PositionZInputField" })
        {
            Add<InputField>(p + "/" + f);
        }
        Add<Button>(p + "/PreviewButton");
        Add<Button>(p + "/CloseButton");
        Add<TestCube>(p + "/RawImage").gameObject.AddComponent<RawImage>();
        NodeDropdown(p + "/EaseDropdown", "Linear", "OutBack", "InQuad", "InOutQuad", "InOutCubic");
        NodeDropdown(p + "/PositionTypeDropdown", "自由移动", "follow");
        NodeDropdown(p + "/PositionObjDropdown");
        Add<PositionNode>(p);
        Make("ForwardCamera/Camera_node", typeof(Camera)).SetActive(false);
        Add<Node>("Canvas/NodeEditor/Nodes/Node1");

        // The scene's objects by type; each list starts with its header and template.
        TopFrameUI top = Add<TopFrameUI>("Canvas/TopFrame");
        top.typeDic["model"] = new List<GameObject>
        {
            Make("Canvas/TopFrame/ModelTitle"), Make("Canvas/TopFrame/ModelItem"),
            NodeObj("NodeScene/Box", new Vector3(1.5f, 0.5f, -2), "box-1"), Make("NodeScene/识别图"),
            Make("NodeScene/LinkButton1"), NodeObj("NodeScene/Ball", new Vector3(-1, 2, 3), "ball-1")
        };
        top.typeDic["image"] = new List<GameObject>
        {
            Make("Canvas/TopFrame/ImageTitle"), Make("Canvas/TopFrame/ImageItem"),
            NodeObj("NodeScene/图片", new Vector3(0, 1, 4), "img-1")
        };

        // A title whose drop-down hides on a press elsewhere (top left of the screen).
        Add<Image>("Canvas/Menu/Title").gameObject.AddComponent<TitleTest>();
        Rect("Canvas/Menu/Title", -860, 500, 160, 40);
        Add<Image>("Canvas/Menu/Title/List").gameObject.AddComponent<OnDrag1>();
        Rect("Canvas/Menu/Title/List", 0, -100, 160, 160);
    }

    static Dropdown NodeDropdown(string path, params string[] options)
    {
        Dropdown d = Add<Dropdown>(path);
        d.captionText = Text(path + "/Label", "");
        d.AddOptions(new List<string>(options));
        return d;
    }

    // A scene object with its uuid marker child.
    static GameObject NodeObj(string path, Vector3 position, string uuid)
    {
        GameObject go = Make(path, typeof(MeshFilter), typeof(MeshRenderer));
        go.transform.position = position;
        Make(path + "/uuid:" + uuid).SetActive(false);
        return go;
    }
}
