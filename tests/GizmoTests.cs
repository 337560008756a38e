using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 10: rotate and scale gizmos with undo, the motion node editor, the title drop-down.
[Collection("host")]
public class GizmoTests
{
    const string P = "Canvas/NodeEditor/Panels/PositionNode/";

    static string Field(string name)
    {
        return HostApp.Find(P + name).GetComponent<InputField>().text;
    }

    static VectorData Saved()
    {
        return HostApp.Find("Canvas/NodeEditor/Nodes/Node1").GetComponent<Node>().data.vectorData;
    }

    static void Open()
    {
        HostApp.Run("call PositionNode.Open NodeScene/Box Canvas/NodeEditor/Nodes/Node1");
    }

    [Fact]
    public void MotionNodeOpenClonesTheObjectTwiceAndShowsFreeDefaults()
    {
        HostApp.Start();
        Open();
        Transform parent = GameObject.Find("NodeParentObj").transform;
        Assert.Equal(new[] { "Box(Clone)", "Box(Clone)" }, HostApp.Children(parent).Select(t => t.name));
        Assert.Equal(new Vector3(1.5f, 0.5f, -2), parent.GetChild(1).localPosition);
        Assert.Equal(16, parent.GetChild(1).gameObject.layer);
        Assert.Equal("1.5000", Field("InitialXInputField"));
        Assert.Equal("-2.0000", Field("InitialZInputField"));
        Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { "PositionText/PositionXInputField",
            "PositionText/PositionYInputField", "PositionText/PositionZInputField", "TimeInputField" }.Select(Field));
        Assert.Equal("自由移动", HostApp.Find(P + "PositionTypeDropdown").GetComponent<Dropdown>().captionText.text);
        Assert.True(HostApp.Find(P + "PositionText/PositionXInputField").GetComponent<InputField>().interactable);
        GameObject manager = HostApp.Find("Canvas/NodeEditor/Manager");
        Assert.False(manager.GetComponent<MouseManager>().enabled);
        Assert.False(manager.GetComponent<MouseManager>().isThis);
        Assert.True(HostApp.Find("ForwardCamera/Camera_node").activeSelf);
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
        HostApp.Run("set " + P + "EaseDropdown InQuad");
        HostApp.Run("click " + P + "PreviewButton");
        Transform copy = HostApp.Find("NodeParentObj/Box(Clone)#2").transform;
        Assert.NotEqual(new Vector3(2, 0, 1), copy.position);
        HostApp.Run("frames 30");
        Assert.True(Vector3.Distance(new Vector3(2, 0, 1), copy.position) < 1e-4f);
        Assert.Equal(new Vector3(1.5f, 0.5f, -2), HostApp.Find("NodeParentObj/Box(Clone)").transform.localPosition);
    }

    [Fact]
    public void MotionNodeFollowListsSceneObjectsAndTakesTheChosenOnesPositionAndUuid()
    {
        HostApp.Start();
        Open();
        HostApp.Run("set " + P + "PositionTypeDropdown follow");
        Dropdown objs = HostApp.Find(P + "PositionObjDropdown").GetComponent<Dropdown>();
        Assert.Equal(new[] { "Box", "Ball", "图片" }, objs.options.Select(o => o.text));
        Assert.Equal(new[] { "-1.5", "0.5", "2" }, new[] { "X", "Y", "Z" }.Select(a => Field("PositionText/Position" + a + "InputField")));
        Assert.False(HostApp.Find(P + "PositionText/PositionXInputField").GetComponent<InputField>().interactable);
        HostApp.Run("set " + P + "PositionObjDropdown Ball");
        Assert.Equal("1", Field("PositionText/PositionXInputField"));
        Assert.Equal(1, HostApp.Children(GameObject.Find("NodeParentObj").transform).Count(t => t.name == "Ball(Clone)"));
        HostApp.Run("click " + P + "CloseButton");
        Assert.Equal("ball-1", Saved().rotation_uuid);
        Assert.Equal("2", Saved().rotation_Type);

        // Reopened, the node selects the followed object again.
        Open();
        Assert.Equal("Ball", objs.captionText.text);
        Assert.True(objs.gameObject.activeSelf);
        Assert.Equal("follow", HostApp.Find(P + "PositionTypeDropdown").GetComponent<Dropdown>().captionText.text);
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
        Assert.Equal(new[] { -2.0, 3.0, 0.0, 0.5 }, new[] { v.vector_x_Value, v.vector_y_Value, v.vector_z_Value, v.time_Value }
            .Select(d => System.Math.Round(d, 4)));
        Assert.Equal("InOutCubic", v.ease_Value);
        Assert.Null(GameObject.Find("NodeParentObj"));
        Assert.False(HostApp.Find("Canvas/NodeEditor/Panels/PositionNode").activeSelf);
        GameObject manager = HostApp.Find("Canvas/NodeEditor/Manager");
        Assert.True(manager.GetComponent<MouseManager>().enabled);
        Assert.True(manager.GetComponent<MouseManager>().isThis);

        // Reopened, the fields show the saved values in world terms.
        Open();
        Assert.Equal(new[] { "2", "3", "0", "0.5" }, new[] { "PositionText/PositionXInputField",
            "PositionText/PositionYInputField", "PositionText/PositionZInputField", "TimeInputField" }.Select(Field));
        Assert.Equal("InOutCubic", HostApp.Find(P + "EaseDropdown").GetComponent<Dropdown>().captionText.text);
    }

    [Fact]
    public void MotionNodeBadNumbersFallBackToZero()
    {
        HostApp.Start();
        Open();
        HostApp.Run("set " + P + "TimeInputField 2");
        HostApp.Run("set " + P + "TimeInputField soon");
        HostApp.Run("set " + P + "PositionText/PositionXInputField far");
        Assert.Equal("0", Field("TimeInputField"));
        Assert.Equal("0", Field("PositionText/PositionXInputField"));
        HostApp.Run("click " + P + "CloseButton");
        Assert.Equal(2.0, Saved().time_Value);
        Assert.Equal(0.0, Saved().vector_x_Value);
    }

    [Fact]
    public void TitleDropDownHidesOnAPressElsewhereUnlessItsTitleKeepsIt()
    {
        HostApp.Start();
        GameObject list = HostApp.Find("Canvas/Menu/Title/List");
        HostApp.Run("mouse 100 940");
        HostApp.Run("mouse 100 940 down");
        HostApp.Run("mouse 100 940 up");
        Assert.True(list.activeSelf);
        list.transform.parent.GetComponent<TitleTest>()._isActive = true;
        HostApp.Run("mouse 1000 300");
        HostApp.Run("mouse 1000 300 down");
        HostApp.Run("mouse 1000 300 up");
        Assert.True(list.activeSelf);
        list.transform.parent.GetComponent<TitleTest>()._isActive = false;
        HostApp.Run("mouse 1000 300 down");
        Assert.False(list.activeSelf);
    }
}
