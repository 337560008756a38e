/*
 * Drives the host app through text commands (mouse, key, frames, set, click, call) and checks the
 * scale and rotate gizmos, the motion node editor and the title drop-down by reading scene objects
 * back. At, Mouse and Drag build every pointer gesture: At projects a scene object through the
 * camera lightCamera marks as current, Mouse sends one pointer step at that point, and Drag chains
 * a hover, a press, one hold per offset and a release. Each test first calls HostApp.Start, and
 * the gizmo numbers assume a target that starts at scale (1, 2, 3) with no rotation. The motion
 * node tests share Open, Field and Saved, which address the node panel and Node1 by path.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Rotate and scale gizmos with undo, the motion node editor, the title drop-down.
[Collection("host")]
public class GizmoTests
{
    /// <summary>
    /// Path prefix of the motion node panel; Field and every set or click command in the motion
    /// node tests append a child path to it.
    /// </summary>
    const string P = "Canvas/NodeEditor/Panels/PositionNode/";
    /// <summary>
    /// The x-axis scale handle, used both for the colour checks and as the drag start in most scale
    /// tests.
    /// </summary>
    const string ScaleX = "ScaleGizmo/scale/scale_x";

    // Screen point of an object through the camera the gizmos use.
    static Vector3 At(string path)
    {
        // lightCamera.tc is used when IsTopCamera is set and lightCamera.fc otherwise, so screen
        // points match whichever view is current; GizmosFollowTheTopCamera flips this before
        // dragging.
        GameObject cam = lightCamera.IsTopCamera ? lightCamera.tc : lightCamera.fc;
        Vector3 p = cam.GetComponent<Camera>().WorldToScreenPoint(HostApp.Find(path).transform.position);
        // Depth is dropped so the difference of two At results is a pure screen offset, as Out and
        // the rotate tests need.
        p.z = 0;
        return p;
    }

    /// <summary>
    /// An empty action sends a plain pointer move; the other actions used here are down, hold and
    /// up.
    /// </summary>
    static void Mouse(Vector3 p, string action = "")
    {
        // Invariant culture keeps the decimal point a dot, so a coordinate such as 12.5 is never
        // sent as 12,5 on another locale.
        HostApp.Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1} {2}", p.x, p.y, action));
    }

    // Presses on a handle, drags by the given screen offsets (one frame each), releases.
    static void Drag(string handle, params Vector3[] moves)
    {
        Vector3 p = At(handle);
        Mouse(p);
        // Checked after the hover and before the press, and the message names the handle, so a
        // handle covered by UI is told apart from a gizmo that ignores input.
        Assert.False(UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(), "UI over " + handle);
        Mouse(p, "down");
        foreach (Vector3 m in moves)
        {
            // Offsets accumulate: moves (5, 0, 0) then (0, 3, 0) hold at p + (5, 0, 0) and then at
            // p + (5, 3, 0).
            p += m;
            Mouse(p, "hold");
        }
        // The release is sent at the last held point, so it adds no movement of its own.
        Mouse(p, "up");
    }

    // Offset of length d from the target's centre towards a handle, on screen.
    static Vector3 Out(string handle, float d)
    {
        // Normalizing makes the step independent of how far the handle sits from the centre on
        // screen; d = 50 gives a 50 px step straight outward along the axis as drawn.
        return (At(handle) - At("GizmoTarget")).normalized * d;
    }

    static Transform Target
    {
        // Looked up on every access, so it always reads the object created by the latest
        // HostApp.Start.
        get { return HostApp.Find("GizmoTarget").transform; }
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Drag results come from pixel offsets and frame timing, so a total distance under 0.01 is
        // accepted instead of exact equality.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void ScaleHandleDragGrowsOrShrinksItsAxisAndEscapeRestores()
    {
        HostApp.Start();
        Vector3 p = At(ScaleX);
        Mouse(p);
        Mouse(p, "down");
        // The material is taken once, while the handle is pressed, so the same instance can be
        // checked for red after the release.
        Material m = HostApp.Find(ScaleX).GetComponent<Renderer>().material;
        Assert.Equal(Color.yellow, m.color);
        // 50 px outwards at 0.02 s a frame adds 1; 25 px back takes 0.5 off.
        Mouse(p + Out(ScaleX, 50), "hold");
        // Only x grows: 1 + 1 = 2, while y and z keep 2 and 3.
        Near(new Vector3(2, 2, 3), Target.localScale);
        Mouse(p + Out(ScaleX, 25), "hold");
        // The up comes at the same 25 px point as the last hold, so x settles at 2 - 0.5 = 1.5.
        Mouse(p + Out(ScaleX, 25), "up");
        Near(new Vector3(1.5f, 2, 3), Target.localScale);
        Assert.Equal(Color.red, m.color);
        // The transform panel mirrors the new x with two decimals.
        Assert.Equal("1.50", HostApp.Find("Canvas/TransformUI/Scale/XInputField").GetComponent<InputField>().text);
        // A whole drag makes exactly one undo entry, holding the scale from before it began, (1,
        // 2, 3), as a Vector3 string.
        opBack.entry e = opBack.instance.entries.Single();
        Assert.Equal(new[] { "scale", new Vector3(1, 2, 3).ToString() }, new[] { e.type, e.value });
        HostApp.Run("key Escape");
        // Escape applies that entry, and the value comes back exactly, without the Near tolerance.
        Assert.Equal(new Vector3(1, 2, 3), Target.localScale);
    }

    [Fact]
    public void ScaleCentreScalesAllAxesKeepingTheirRatios()
    {
        HostApp.Start();
        // 0.1 a pixel: 5 right and 3 up add 0.8 to x, twice and three times that to y and z.
        Drag("ScaleGizmo/scale/scale_center", new Vector3(5, 0, 0), new Vector3(0, 3, 0));
        // Worked: x 1 + 0.8 = 1.8, y 2 + 1.6 = 3.6, z 3 + 2.4 = 5.4.
        Near(new Vector3(1.8f, 3.6f, 5.4f), Target.localScale);
    }

    [Fact]
    public void RotateRingSweepTurnsTheTargetAboutThatAxisAndEscapeRestores()
    {
        HostApp.Start();
        Vector3 c = At("GizmoTarget");
        // start is the handle's offset from the target centre; rotating it about the screen normal
        // and subtracting start gives one move that carries the cursor along the ring.
        Vector3 start = At("RotateGizmo/rotation/rot_z") - c;
        // 30° counter-clockwise on screen, with the ring facing the camera.
        Drag("RotateGizmo/rotation/rot_z", Quaternion.Euler(0, 0, 30) * start - start);
        // A 30° counter-clockwise sweep on screen gives +30 about z.
        Near(new Vector3(0, 0, 30), Target.localEulerAngles);
        // The gizmo itself turns with the target.
        Assert.Equal(Target.rotation, HostApp.Find("RotateGizmo").transform.rotation);
        // The z ring shows blue after release.
        Assert.Equal(Color.blue, HostApp.Find("RotateGizmo/rotation/rot_z").GetComponent<Renderer>().material.color);
        // One rotation entry per drag, as with scale.
        Assert.Equal("rotation", opBack.instance.entries.Single().type);
        HostApp.Run("key Escape");
        Near(Vector3.zero, Target.localEulerAngles);
    }

    [Fact]
    public void RotateDirectionFollowsTheCursorWhicheverWayTheRingFaces()
    {
        HostApp.Start();
        // The camera looks down the x axis's way (x ring) and against the y axis (y ring from above).
        Vector3 c = At("GizmoTarget");
        Vector3 sx = At("RotateGizmo/rotation/rot_x") - c;
        // The same 20° counter-clockwise sweep is used for both rings, so only the ring's facing
        // differs.
        Drag("RotateGizmo/rotation/rot_x", Quaternion.Euler(0, 0, 20) * sx - sx);
        // Looking along +x, the sweep gives +20 about x.
        Near(new Vector3(20, 0, 0), Target.localEulerAngles);
        // Escape restores identity before the second drag so the y result is not mixed with the x
        // one.
        HostApp.Run("key Escape");
        Vector3 sy = At("RotateGizmo/rotation/rot_y") - c;
        Drag("RotateGizmo/rotation/rot_y", Quaternion.Euler(0, 0, 20) * sy - sy);
        // Looking against +y the same sweep turns the other way: -20 about y, which
        // localEulerAngles reports as 340.
        Near(new Vector3(0, 340, 0), Target.localEulerAngles);
    }

    [Fact]
    public void EscapeUndoesDragsOneAtATimeNewestFirst()
    {
        HostApp.Start();
        // Two separate drags take x from 1 to 2 to 3, each with its own undo entry.
        Drag(ScaleX, Out(ScaleX, 50));
        Drag(ScaleX, Out(ScaleX, 50));
        // A click off the handles commits nothing new.
        Mouse(new Vector3(300, 700), "down");
        Mouse(new Vector3(300, 700), "up");
        // Exactly two entries: one per drag, none from the click.
        Assert.Equal(2, opBack.instance.entries.Count);
        // Held for three frames, Escape still undoes one drag.
        Input.SetKey(KeyCode.Escape, true);
        HostApp.Run("frames 3");
        Input.SetKey(KeyCode.Escape, false);
        // One step undone: x back from 3 to 2.
        Near(new Vector3(2, 2, 3), Target.localScale);
        HostApp.Run("key Escape");
        // The first press restores (1, 2, 3); the second finds no entry left and must leave the
        // scale there.
        HostApp.Run("key Escape");
        Near(new Vector3(1, 2, 3), Target.localScale);
    }

    [Fact]
    public void GizmosSkipInputWhileTheHierarchyHidesTheTarget()
    {
        HostApp.Start();
        // With the event raised with false, both drags below must leave scale and rotation
        // untouched.
        HierarchyUI.Instance.CallChangeAttributeEvent(false);
        Drag(ScaleX, Out(ScaleX, 50));
        Drag("RotateGizmo/rotation/rot_z", new Vector3(-40, 60, 0));
        // Exact equality: ignored input must not even nudge the values.
        Assert.Equal(new Vector3(1, 2, 3), Target.localScale);
        Assert.Equal(Quaternion.identity, Target.rotation);
        // Raising the event with true gives input back, and one 50 px drag then adds 1 to x.
        HierarchyUI.Instance.CallChangeAttributeEvent(true);
        Drag(ScaleX, Out(ScaleX, 50));
        Near(new Vector3(2, 2, 3), Target.localScale);
    }

    [Fact]
    public void GizmosFollowTheTopCamera()
    {
        HostApp.Start();
        lightCamera.IsTopCamera = true;
        // One frame lets the gizmos resize for the switched camera before they are read.
        HostApp.Run("frames 1");
        // Orthographic size 4: the handles are 40 times their own size.
        Assert.Equal(Vector3.one * 40, HostApp.Find("ScaleGizmo/scale").transform.localScale);
        Assert.Equal(Vector3.one * 40, HostApp.Find("RotateGizmo/rotation").transform.localScale);
        // At now projects through tc, so the drag still lands on the handle and adds 1 to x as in
        // the other view.
        Drag(ScaleX, Out(ScaleX, 50));
        Near(new Vector3(2, 2, 3), Target.localScale);
    }

    [Fact]
    public void MultiSelectedObjectsTurnWithTheTargetAndGoBackToTheirParent()
    {
        HostApp.Start();
        GameObject other = Scene.Make("Others/Other");
        // other sits 1 unit along +x from the gizmo point, under a parent named Others, and both
        // objects are selected.
        other.transform.position = Scene.GizmoAt + new Vector3(1, 0, 0);
        Test_Pon.Instance.mSelectObjects = new Test_Pon.SelectObjects(Target.gameObject, other);
        Vector3 start = At("RotateGizmo/rotation/rot_z") - At("GizmoTarget");
        // A 90° counter-clockwise sweep on the z ring.
        Drag("RotateGizmo/rotation/rot_z", Quaternion.Euler(0, 0, 90) * start - start);
        // After the drag the selected object is back under Others rather than left under the
        // target.
        Assert.Equal("Others", other.transform.parent.name);
        // Turned 90° about z around the gizmo point, the +x offset (1, 0, 0) becomes (0, 1, 0).
        Near(Scene.GizmoAt + new Vector3(0, 1, 0), other.transform.position);
        // A scale drag alone puts it back too when the transform panel is absent.
        HostApp.Find("RotateGizmo").SetActive(false);
        TransformUI.Instance = null;
        // With the rotate gizmo inactive and no transform panel, only the scale drag can restore
        // the parent.
        Drag(ScaleX, Out(ScaleX, 50));
        Assert.Equal("Others", other.transform.parent.name);
    }

    static string Field(string name)
    {
        // Reads the text of an input field under the motion node panel.
        return HostApp.Find(P + name).GetComponent<InputField>().text;
    }

    static VectorData Saved()
    {
        // The saved values live on Node1's data, so they can be read after the panel closes.
        return HostApp.Find("Canvas/NodeEditor/Nodes/Node1").GetComponent<Node>().data.vectorData;
    }

    static void Open()
    {
        // Opens the panel for NodeScene/Box as edited by Node1.
        HostApp.Run("call PositionNode.Open NodeScene/Box Canvas/NodeEditor/Nodes/Node1");
    }

    [Fact]
    public void MotionNodeOpenClonesTheObjectTwiceAndShowsFreeDefaults()
    {
        HostApp.Start();
        Open();
        Transform parent = GameObject.Find("NodeParentObj").transform;
        // Two clones of Box under NodeParentObj, both with the same name.
        Assert.Equal(new[] { "Box(Clone)", "Box(Clone)" }, HostApp.Children(parent).Select(t => t.name));
        Assert.Equal(new Vector3(1.5f, 0.5f, -2), parent.GetChild(1).localPosition);
        Assert.Equal(16, parent.GetChild(1).gameObject.layer);
        // The initial fields use four decimals and match the second clone's position.
        Assert.Equal("1.5000", Field("InitialXInputField"));
        Assert.Equal("-2.0000", Field("InitialZInputField"));
        // Target and time fields start at 0 for a node with nothing saved.
        Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { "PositionText/PositionXInputField",
            "PositionText/PositionYInputField", "PositionText/PositionZInputField", "TimeInputField" }.Select(Field));
        Assert.Equal("自由移动", HostApp.Find(P + "PositionTypeDropdown").GetComponent<Dropdown>().captionText.text);
        // Under the 自由移动 type the X target stays editable.
        Assert.True(HostApp.Find(P + "PositionText/PositionXInputField").GetComponent<InputField>().interactable);
        GameObject manager = HostApp.Find("Canvas/NodeEditor/Manager");
        // While the panel is open the node editor's MouseManager is off; the close test checks it
        // comes back on.
        Assert.False(manager.GetComponent<MouseManager>().enabled);
        Assert.False(manager.GetComponent<MouseManager>().isThis);
        Assert.True(HostApp.Find("ForwardCamera/Camera_node").activeSelf);
        // The RawImage's TestCube centres on the clone parent.
        Assert.Same(parent.gameObject, HostApp.Find(P + "RawImage").GetComponent<TestCube>().center);
    }

    [Fact]
    public void MotionNodePreviewTweensTheCopyToTheTypedTarget()
    {
        HostApp.Start();
        Open();
        HostApp.Run("set " + P + "PositionText/PositionXInputField 2");
        HostApp.Run("set " + P + "PositionText/PositionZInputField 1");
        HostApp.Run("set " + P + "TimeInputField 0.5");
        // Target (2, 0, 1) over 0.5 s with InQuad easing.
        HostApp.Run("set " + P + "EaseDropdown InQuad");
        HostApp.Run("click " + P + "PreviewButton");
        Transform copy = HostApp.Find("NodeParentObj/Box(Clone)#2").transform;
        // Right after the click the copy has not arrived, so the move is not instant.
        Assert.NotEqual(new Vector3(2, 0, 1), copy.position);
        // At the 0.02 s frame step of the scale test, 30 frames are 0.6 s, past the 0.5 s
        // duration.
        HostApp.Run("frames 30");
        Assert.True(Vector3.Distance(new Vector3(2, 0, 1), copy.position) < 1e-4f);
        // Only the #2 copy moves; the first clone stays where it started.
        Assert.Equal(new Vector3(1.5f, 0.5f, -2), HostApp.Find("NodeParentObj/Box(Clone)").transform.localPosition);
    }

    [Fact]
    public void MotionNodeFollowListsPlacedObjectsAndTakesTheChosenOnesPositionAndUuid()
    {
        HostApp.Start();
        HostApp.Run("call TextureUI.Create");
        // Two placed objects: a picture made through TextureUI and a 3D text whose generated name
        // is read back.
        GameObject text = Text3DUI.Instance.Create();
        Open();
        HostApp.Run("set " + P + "PositionTypeDropdown follow");
        Dropdown objs = HostApp.Find(P + "PositionObjDropdown").GetComponent<Dropdown>();
        // Follow lists the placed objects in creation order: the picture as 图片, then the text by
        // its name.
        Assert.Equal(new[] { "图片", text.name }, objs.options.Select(o => o.text));
        // In follow mode the target fields are read-only.
        Assert.False(HostApp.Find(P + "PositionText/PositionXInputField").GetComponent<InputField>().interactable);
        HostApp.Run("set " + P + "PositionObjDropdown " + text.name);
        // The x field shows the object's x negated, as the 1.234567 case further down confirms.
        Assert.Equal(new[] { "-1", "1", "-1" }, new[] { "X", "Y", "Z" }.Select(a => Field("PositionText/Position" + a + "InputField")));
        // Choosing the object clones it once into NodeParentObj.
        Assert.Equal(1, HostApp.Children(GameObject.Find("NodeParentObj").transform).Count(t => t.name == text.name + "(Clone)"));
        HostApp.Run("click " + P + "CloseButton");
        // Closing stores the followed object's uuid and the type "2" on Node1.
        Assert.Equal(StartScript.GetUUID(text), Saved().rotation_uuid);
        Assert.Equal("2", Saved().rotation_Type);

        // Reopened, the node selects the followed object again.
        Open();
        Assert.Equal(text.name, objs.captionText.text);
        Assert.True(objs.gameObject.activeSelf);
        Assert.Equal("follow", HostApp.Find(P + "PositionTypeDropdown").GetComponent<Dropdown>().captionText.text);

        // An object at Y 0 with a long X: the field shows that X.
        text.transform.localPosition = new Vector3(1.234567f, 0, 2);
        HostApp.Run("set " + P + "PositionObjDropdown 图片");
        // Switching to 图片 and back makes the node read the object's moved position again.
        HostApp.Run("set " + P + "PositionObjDropdown " + text.name);
        // No rounding: all six decimals survive, with the sign flipped.
        Assert.Equal("-1.234567", Field("PositionText/PositionXInputField"));

        // Saved in free movement, the reopened node previews the typed target, not the object.
        HostApp.Run("set " + P + "PositionTypeDropdown 自由移动");
        HostApp.Run("set " + P + "PositionText/PositionXInputField 2");
        HostApp.Run("click " + P + "CloseButton");
        Open();
        HostApp.Run("click " + P + "PreviewButton");
        // Time was never set here, so it stays 0 and two frames are enough for the copy to reach
        // (2, 0, 0).
        HostApp.Run("frames 2");
        Assert.True(Vector3.Distance(new Vector3(2, 0, 0), HostApp.Find("NodeParentObj/Box(Clone)#2").transform.position) < 1e-4f);
    }

    [Fact]
    public void MotionNodeCloseSavesLocalValuesAndGivesTheMouseBack()
    {
        HostApp.Start();
        Open();
        HostApp.Run("set " + P + "PositionText/PositionXInputField 2");
        HostApp.Run("set " + P + "PositionText/PositionYInputField 3");
        HostApp.Run("set " + P + "TimeInputField 0.5");
        HostApp.Run("set " + P + "EaseDropdown InOutCubic");
        HostApp.Run("click " + P + "CloseButton");
        VectorData v = Saved();
        // Typed x 2 is saved as -2 while y and z are saved as typed; rounding to four places
        // absorbs float-to-double drift.
        Assert.Equal(new[] { -2.0, 3.0, 0.0, 0.5 }, new[] { v.vector_x_Value, v.vector_y_Value, v.vector_z_Value, v.time_Value }
            .Select(d => System.Math.Round(d, 4)));
        Assert.Equal("InOutCubic", v.ease_Value);
        // Closing destroys the clone parent and hides the panel.
        Assert.Null(GameObject.Find("NodeParentObj"));
        Assert.False(HostApp.Find("Canvas/NodeEditor/Panels/PositionNode").activeSelf);
        GameObject manager = HostApp.Find("Canvas/NodeEditor/Manager");
        // The mouse handling turned off by Open is on again.
        Assert.True(manager.GetComponent<MouseManager>().enabled);
        Assert.True(manager.GetComponent<MouseManager>().isThis);

        // Reopened, the fields show the saved values in world terms.
        Open();
        // The saved -2 shows as 2 again, and 0.5 shows without trailing zeros.
        Assert.Equal(new[] { "2", "3", "0", "0.5" }, new[] { "PositionText/PositionXInputField",
            "PositionText/PositionYInputField", "PositionText/PositionZInputField", "TimeInputField" }.Select(Field));
        Assert.Equal("InOutCubic", HostApp.Find(P + "EaseDropdown").GetComponent<Dropdown>().captionText.text);

        // A long X with Y 0 comes back as saved; a node with nothing saved leaves this one's ease.
        HostApp.Run("set " + P + "PositionText/PositionYInputField 0");
        HostApp.Run("set " + P + "PositionText/PositionZInputField 1");
        HostApp.Run("set " + P + "PositionText/PositionXInputField 2.123456");
        HostApp.Run("click " + P + "CloseButton");
        Open();
        Assert.Equal("2.123456", Field("PositionText/PositionXInputField"));
        HostApp.Run("click " + P + "CloseButton");
        // Saved still reads Node1, so this checks that opening Node2 does not overwrite Node1's
        // ease.
        HostApp.Run("call PositionNode.Open NodeScene/Box Canvas/NodeEditor/Nodes/Node2");
        Assert.Equal("InOutCubic", Saved().ease_Value);
    }

    [Fact]
    public void MotionNodeBadNumbersFallBackToZero()
    {
        HostApp.Start();
        Open();
        HostApp.Run("set " + P + "TimeInputField 2");
        HostApp.Run("set " + P + "TimeInputField soon");
        HostApp.Run("set " + P + "PositionText/PositionXInputField far");
        // Both fields show 0 once they get text that is not a number.
        Assert.Equal("0", Field("TimeInputField"));
        Assert.Equal("0", Field("PositionText/PositionXInputField"));
        HostApp.Run("click " + P + "CloseButton");
        // The saved time keeps the earlier valid 2, not the 0 on screen.
        Assert.Equal(2.0, Saved().time_Value);
        // An x that never held a valid number saves as 0.
        Assert.Equal(0.0, Saved().vector_x_Value);
    }

    [Fact]
    public void TitleDropDownHidesOnAPressElsewhereUnlessItsTitleKeepsIt()
    {
        HostApp.Start();
        GameObject list = HostApp.Find("Canvas/Menu/Title/List");
        HostApp.Run("mouse 100 940");
        HostApp.Run("mouse 100 940 down");
        // A full click at (100, 940) leaves the list shown.
        HostApp.Run("mouse 100 940 up");
        Assert.True(list.activeSelf);
        // With _isActive set, a click far away at (1000, 300) leaves the list open.
        list.transform.parent.GetComponent<TitleTest>()._isActive = true;
        HostApp.Run("mouse 1000 300");
        HostApp.Run("mouse 1000 300 down");
        HostApp.Run("mouse 1000 300 up");
        Assert.True(list.activeSelf);
        list.transform.parent.GetComponent<TitleTest>()._isActive = false;
        // Once it is cleared, a press alone hides the list; no up is needed.
        HostApp.Run("mouse 1000 300 down");
        Assert.False(list.activeSelf);
    }
}
