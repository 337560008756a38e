using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Engine rules issue 2's jobs rest on: deferred Destroy, Instantiate, Find, UI change events.
[Collection("host")]
public class EngineRuleTests
{
    [Fact]
    public void DestroyWaitsForTheFrameEndWhileChildrenAreWalked()
    {
        HostApp.Start();
        Transform models = HostApp.Find("ARModels").transform;
        foreach (Transform child in models)
        {
            Object.Destroy(child.gameObject);
        }
        Assert.Equal(2, models.childCount);
        Assert.False(models.GetChild(0).gameObject == null);
        HostApp.Run("frames 1");
        Assert.Equal(0, models.childCount);
    }

    [Fact]
    public void InstantiateNamesTheCloneAndPointsItsReferencesAtTheCopies()
    {
        HostApp.Start();
        GameObject area = HostApp.Find("Canvas/DragArea");
        GameObject copy = Object.Instantiate(area);
        Assert.Equal("DragArea(Clone)", copy.name);
        Assert.Same(copy.transform.Find("DragImage").GetComponent<Image>(), copy.GetComponent<OnDrag>().dragImage);
        Assert.Same(area.transform.Find("DragImage").GetComponent<Image>(), area.GetComponent<OnDrag>().dragImage);
    }

    [Fact]
    public void GameObjectFindSeesActiveObjectsAndTransformFindInactiveOnes()
    {
        HostApp.Start();
        Assert.Null(GameObject.Find("Canvas/FbxUI/Mask/Grid/PrefabObj"));
        Assert.NotNull(GameObject.Find("Canvas/FbxUI/Mask/Grid"));
        Assert.NotNull(HostApp.Find("Canvas/FbxUI").transform.Find("Mask/Grid/PrefabObj"));
        Assert.Null(HostApp.Find("Canvas/FbxUI").transform.Find("Grid"));
    }

    [Fact]
    public void UiValueSettersFireOnlyOnChange()
    {
        HostApp.Start();
        var seen = new List<string>();
        Slider slider = HostApp.Find("Canvas/LoopSlider").GetComponent<Slider>();
        HostApp.Find("LoopUpdate").SetActive(false);
        slider.onValueChanged.AddListener(v => seen.Add("slider " + v));
        slider.value = 5;
        slider.value = 1;
        Toggle toggle = Scene.Add<Toggle>("Canvas/Toggle");
        toggle.onValueChanged.AddListener(v => seen.Add("toggle " + v));
        HostApp.Run("set Canvas/Toggle on");
        toggle.isOn = true;
        InputField field = Scene.Add<InputField>("Canvas/Field");
        field.onValueChanged.AddListener(v => seen.Add("changed " + v));
        field.onEndEdit.AddListener(v => seen.Add("end " + v));
        field.text = "a";
        field.text = "a";
        HostApp.Run("set Canvas/Field b c");
        field.text = null;
        Assert.Equal(new[] { "slider 1", "toggle True", "changed a", "changed b c", "end b c", "changed " }, seen);
    }
}
