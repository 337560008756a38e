using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rotate and scale gizmos on a target seen by the forward and top cameras, the
/// motion node editor (PositionNode) with the scene's objects by type, and a title with its drop-down.
/// </summary>
public static partial class Scene
{
    static void Build_10_Gizmos()
    {
        // Forward camera 10 units from the origin (pitch 30, yaw 30); top camera looking down.
        GameObject fc = Make("ForwardCamera");
        if (fc.GetComponent<Camera>() == null) fc.AddComponent<Camera>();
        fc.transform.position = new Vector3(-4.33f, 5, -7.5f);
        fc.transform.rotation = Quaternion.Euler(30, 30, 0);
        Camera tc = Add<Camera>("TopCamera");
        tc.orthographic = true;
        tc.orthographicSize = 4;
        tc.transform.position = new Vector3(-1.33f, 10, 2.58f);
        tc.transform.rotation = Quaternion.Euler(90, 0, 0);
        lightCamera.IsTopCamera = false;

        // The target and the two gizmos on it; the handles sit on the "rps" layer.
        GameObject target = Make("GizmoTarget", typeof(MeshFilter), typeof(MeshRenderer));
        target.transform.position = GizmoAt;
        target.transform.localScale = new Vector3(1, 2, 3);
        Add<opBack>("GizmoManager");
        Add<Test_Pon>("GizmoManager");
        rotationControl rc = Add<rotationControl>("RotateGizmo");
        rc.transform.position = GizmoAt;
        rc.target_obj = target;
        rc.rotation = Make("RotateGizmo/rotation");
        // rot_x, rot_y, rot_z grab their rings; x1 and y1 mark a second point of the rings (the
        // gizmo is scaled by 5 × camera distance, so 0.04 is 2 units out).
        Handle("RotateGizmo/rotation/rot_x", 0, 0, 0.04f, Color.red);
        Handle("RotateGizmo/rotation/rot_y", -0.04f, 0, 0, Color.green);
        Handle("RotateGizmo/rotation/rot_z", 0.04f, 0, 0, Color.blue);
        Make("RotateGizmo/rotation/rot_x1").transform.localPosition = new Vector3(0, 0.04f, 0);
        Make("RotateGizmo/rotation/rot_y1").transform.localPosition = new Vector3(0, 0, -0.04f);
        Make("RotateGizmo/rotation/rot_center");
        foreach (string ring in new[] { "x", "y", "z" })
        {
            Make("RotateGizmo/rotation/" + ring, typeof(MeshCollider)).layer = LayerMask.NameToLayer("rps");
        }
        scaleControl sc = Add<scaleControl>("ScaleGizmo");
        sc.transform.position = GizmoAt;
        sc.target_obj = target;
        sc.scale = Make("ScaleGizmo/scale");
        Handle("ScaleGizmo/scale/scale_x", 0.016f, 0, 0, Color.red);
        Handle("ScaleGizmo/scale/scale_y", 0, 0.016f, 0, Color.green);
        Handle("ScaleGizmo/scale/scale_z", 0, 0, 0.016f, Color.blue);
        Handle("ScaleGizmo/scale/scale_center", 0, 0, 0, Color.gray);

        // The transform panel (top right).
        Rect("Canvas/TransformUI", 760, 400, 300, 200);
        Text("Canvas/TransformUI/NameText", "");
        foreach (string row in new[] { "Position", "Rotation", "Scale" })
        {
            foreach (string axis in new[] { "X", "Y", "Z" })
            {
                Add<InputField>("Canvas/TransformUI/" + row + "/" + axis + "InputField");
            }
        }
        Add<TransformUI>("Canvas/TransformUI");

        // Motion node editor: the manager beside the panel's parent, the panel, two nodes, an object.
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
        Add<Node>("Canvas/NodeEditor/Nodes/Node2");
        Make("NodeScene/Box", typeof(MeshFilter), typeof(MeshRenderer)).transform.position = new Vector3(1.5f, 0.5f, -2);
        Make("NodeScene/Box/uuid:box-1").SetActive(false);

        // The scene's objects by type; each list starts with the frame's header and item template.
        Make("Canvas/TopFrame/Title");
        Make("Canvas/TopFrame/Item");
        Add<TopFrameUI>("Canvas/TopFrame");

        // A title whose drop-down hides on a press elsewhere (top left of the screen).
        Add<Image>("Canvas/Menu/Title").gameObject.AddComponent<TitleTest>();
        Rect("Canvas/Menu/Title", -860, 500, 160, 40);
        Add<Image>("Canvas/Menu/Title/List").gameObject.AddComponent<OnDrag1>();
        Rect("Canvas/Menu/Title/List", 0, -100, 160, 160);
    }

    public static readonly Vector3 GizmoAt = new Vector3(-4, -2.2f, 0.8f);

    // A gizmo handle: a small box collider on the "rps" layer with its colour.
    static void Handle(string path, float x, float y, float z, Color color)
    {
        GameObject go = Make(path, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
        go.layer = LayerMask.NameToLayer("rps");
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localScale = Vector3.one * 0.006f;
        go.GetComponent<Renderer>().material.color = color;
    }

    static Dropdown NodeDropdown(string path, params string[] options)
    {
        Dropdown d = Add<Dropdown>(path);
        d.captionText = Text(path + "/Label", "");
        d.AddOptions(new List<string>(options));
        return d;
    }
}
