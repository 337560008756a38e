/*
 * Exercises framework pieces through the shared host: the resource manager loading text, XML,
 * textures, sprites, audio, fonts, prefabs and scenes from local files, WWW and asset bundles,
 * then the three singleton bases, then a set of UI and scene behaviours judged by their effect on
 * objects after commands and frames. The resource tests switch the manager's load mode by
 * assigning its public fields, so later calls in the same test follow the new mode. Bundle writes
 * small zip archives into the manager's Assetbundles folder, so a test can add, delete or corrupt
 * bundle files and see how loading reacts.
 */
using System;
using ResourcesNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The resource loader, singletons, show/hide, IdentifyScript, GridlinesImage, OnDrag(3),
// FbxUI, com_messagebox, myloopupdate_ui and transfromControl, driven through the host.
[Collection("host")]
public class FoundationTests
{
    /// <summary>
    /// Empty subclasses give each singleton base a concrete type: Counter for the plain base and
    /// Keeper for the MonoBehaviour base.
    /// </summary>
    class Counter : CommonMethod.Singleton<Counter> { }
    class Keeper : Singletonnamespace.MonoSingleton<Keeper> { }
    /// <summary>
    /// Counts Init calls so the test can see that Init ran once for the single instance.
    /// </summary>
    class Plain : Singletonnamespace.NotMonoSingleton<Plain>
    {
        public int inits;
        public override void Init() { inits++; }
    }

    /// <summary>
    /// Read from Instance each time; tests change this manager's mode fields in place.
    /// </summary>
    static ResourcesManger Res { get { return ResourcesManger.Instance; } }

    [Fact]
    public void ResourcesMangerReadsTextResourcesAndPrefabs()
    {
        HostApp.Start();
        // The host's call output puts => before the return value, so Contains checks the text
        // loaded from Data/hello.
        Assert.Contains("=> Hello from the local path", HostApp.Run("call ResourcesManger.GetTxt Data hello"));
        Assert.Contains("<root>", Res.GetXml("Data", "layout"));
        // The TextAsset text keeps its trailing newline and differs from the local-path text, so
        // each loader reads its own source.
        Assert.Equal("Hello from Resources\n", Res.GetTxtFromTextAsset("Config", "hello"));
        Assert.Equal(256, Res.GetTexture("Textures", "logo").width);
        Assert.Equal(128, Res.GetSprite("Textures", "logo").texture.height);
        Assert.Equal(0.25f, Res.GetAudioClip("Sounds", "beep").length, 3);
        Assert.Equal("hei", Res.GetFont("Fonts", "hei").name);
        // A missing local file surfaces as FileNotFoundException, while a null folder yields null
        // instead of throwing.
        Assert.Throws<System.IO.FileNotFoundException>(() => Res.GetTxt("Data", "missing"));
        Assert.Null(Res.GetTxt(null, "hello"));
    }

    [Fact]
    public void ResourcesMangerReadsThroughWwwAndAssetBundles()
    {
        HostApp.Start();
        Assert.Equal("Hello from the local path\n", Res.GetTxtFromWWW("Data", "hello"));
        Assert.Null(Res.GetTxtFromWWW("Data", "missing"));
        Assert.Equal(256, Res.GetTextureWWW("Textures", "logo").width);
        Assert.Equal(128, Res.GetSpriteWWW("Textures", "logo").texture.height);
        // Audio through WWW yields null, even though the earlier Resources load gave a 0.25 second
        // clip.
        Assert.Null(Res.GetAudioClipWWW("Sounds", "beep"));
        // From here the loads go through asset bundles.
        Res.mResourcesType = ResourcesType.Assetbundles;
        HostApp.Run("call ResourcesManger.OpenSceen Main");
        Assert.Contains("=> Logo", HostApp.Run("call ResourcesManger.GetTexture UI Logo"));
        // The bundle texture is 512 wide against the 256-wide local logo, which shows the source
        // changed.
        Assert.Equal(512, Res.GetTexture("UI", "Logo").width);
        // A mixed-case prefab loads its dependency (kept cached: its file can go); an unreadable bundle is null.
        string ab = Res.mLocalPath + "/Assetbundles/";
        // The manifest text lists the cube bundle's dependency on the font bundle, so loading the
        // Cube prefab also loads hei.
        Bundle(ab + "Assetbundles", "manifest", "prefabs/cube.assetbundle: fonts/hei.assetbundle");
        Bundle(ab + "prefabs/cube.assetbundle", "Cube.prefab", "Prefabs/Cube");
        Bundle(ab + "fonts/hei.assetbundle", "hei.ttf", "");
        Assert.Equal("Cube", Res.GetPrefab("Prefabs", "Cube").name);
        System.IO.File.Delete(ab + "fonts/hei.assetbundle");
        Assert.Equal("hei", Res.GetFont("Fonts", "hei").name);
        // Plain text at a .assetbundle path is not a zip archive, so loading the Bad prefab gives
        // null.
        System.IO.File.WriteAllText(ab + "prefabs/bad.assetbundle", "not a bundle");
        Assert.Null(Res.GetPrefab("Prefabs", "Bad"));
        Res.CleanCache();
        Res.mAssetbundlesLoadType = AssetbundlesLoadType.AssetBundleLoadFromFile;
        Assert.Null(Res.GetTexture("UI", "Logo"));
        Assert.Null(Res.GetTextureWWW("Textures", "logo"));
    }

    /// <summary>
    /// Writes a zip archive holding one named entry with the given text. The directory is created
    /// first because ZipFile.Open in Create mode does not create missing folders.
    /// </summary>
    static void Bundle(string path, string entry, string text)
    {
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        // The usings dispose in reverse order, so the entry stream is flushed before the archive
        // is finalised.
        using (var zip = System.IO.Compression.ZipFile.Open(path, System.IO.Compression.ZipArchiveMode.Create))
        using (var w = new System.IO.StreamWriter(zip.CreateEntry(entry).Open()))
        {
            w.Write(text);
        }
    }

    [Fact]
    public void ResourcesMangerInstantiatesDestroysAndOpensScenes()
    {
        HostApp.Start();
        GameObject prefab = Res.GetPrefab("Prefabs", "Cube");
        // The copy's name must equal the prefab's, without Unity's usual (Clone) suffix, and it
        // keeps the Top child.
        GameObject cube = Res.Instantiate(prefab);
        Assert.Equal("Cube", cube.name);
        Assert.NotNull(cube.transform.Find("Top"));
        Assert.Same(cube, GameObject.Find("Cube"));
        // A second Destroy must not throw; after one frame, Unity's null check reports the object
        // gone.
        Res.Destroy(cube);
        Res.Destroy(cube);
        HostApp.Run("frames 1");
        Assert.True(cube == null);

        GameObject kept = Res.Instantiate<GameObject>(prefab);
        // Marked to survive, the copy must still exist after OpenSceen and one frame, with the
        // Main scene's Canvas/ARUI loaded.
        Res.DontDestroyOnLoad(kept);
        Res.OpenSceen("Main");
        HostApp.Run("frames 1");
        Assert.False(kept == null);
        Assert.NotNull(GameObject.Find("Canvas/ARUI"));
    }

    [Fact]
    public void SingletonsKeepOneInstance()
    {
        // These checks run before HostApp.Start because the plain bases need no scene.
        Assert.Same(Counter.Instance, Counter.Instance);
        // A second construction throws, so Instance is the only way to get a Counter.
        Assert.Throws<Exception>(() => new Counter());
        Assert.Same(Plain.Instance, Plain.Instance);
        // Init ran once although Instance was read several times.
        Assert.Equal(1, Plain.Instance.inits);

        HostApp.Start();
        Keeper keeper = Keeper.Instance;
        Assert.Same(keeper, Keeper.Instance);
        // The MonoBehaviour singleton lives on a GameObject named after its type.
        Assert.Equal("Keeper", keeper.name);
        // It survives the scene load and keeps its identity as Instance.
        ResourcesManger.Instance.OpenSceen("Main");
        HostApp.Run("frames 1");
        Assert.False(keeper == null);
        Assert.Same(keeper, Keeper.Instance);
        // Adding a second Keeper destroys the new GameObject within a frame and leaves the first
        // as Instance.
        GameObject twin = new GameObject("Twin", typeof(Keeper));
        HostApp.Run("frames 1");
        Assert.True(twin == null);
        Assert.Same(keeper, Keeper.Instance);
    }

    [Fact]
    public void HideEventHidesAndShowsStartedModels()
    {
        HostApp.Start();
        // Hide false deactivates both models and Hide true reactivates them; the show command's
        // output reports the active flag.
        HostApp.Run("call HideEventManger.Hide false");
        Assert.Contains("active False", HostApp.Run("show ARModels/Model1"));
        Assert.False(HostApp.Find("ARModels/Model2").activeSelf);
        HostApp.Run("call HideEventManger.Hide true");
        Assert.True(HostApp.Find("ARModels/Model1").activeSelf);
        Assert.True(HostApp.Find("ARModels/Model2").activeSelf);
    }

    [Fact]
    public void IdentifyScriptScalesThePlaneToItsTexture()
    {
        HostApp.Start();
        // The x and z scales follow the texture's width and height at one unit per thousand
        // pixels: 256 by 128 gives 0.256 by 0.128, and y stays 0.1.
        Assert.Contains("scale: (0.256, 0.1, 0.128)", HostApp.Run("show ImageTarget/Wide"));
        Assert.Contains("scale: (0.128, 0.1, 0.256)", HostApp.Run("show ImageTarget/Tall"));
    }

    [Fact]
    public void GridlinesOutlineTheSelectedImage()
    {
        HostApp.Start();
        RectTransform lines = (RectTransform)HostApp.Find("Canvas/Gridlines").transform;
        // SetObj places the lines as the image's next sibling at its position, 3 larger on each
        // axis: sizeDelta (103, 43) means an image of (100, 40).
        HostApp.Run("call GridlinesImage.SetObj Canvas/ARUI/Image");
        RectTransform image = (RectTransform)HostApp.Find("Canvas/ARUI/Image").transform;
        Assert.Same(image.parent, lines.parent);
        Assert.Equal(image.GetSiblingIndex() + 1, lines.GetSiblingIndex());
        Assert.Equal(new Vector2(103, 43), lines.sizeDelta);
        Assert.Equal(image.anchoredPosition3D, lines.anchoredPosition3D);
        Assert.Equal(new Vector3(1, 1, 0), lines.localScale);
        // Stretched anchors: the outline is still 3 larger than the image.
        image.anchorMin = Vector2.zero;
        image.anchorMax = Vector2.one;
        // A frame passes so the layout applies the new anchors before the rect sizes are compared.
        HostApp.Run("frames 1");
        Assert.Equal(image.rect.size + new Vector2(3, 3), lines.rect.size);

        // Null parks the lines with zero size at (1000, 1000, 1000), still under Canvas/ARUI.
        HostApp.Run("call GridlinesImage.SetObj null");
        Assert.Contains("size: (0, 0)", HostApp.Run("show Canvas/ARUI/Gridlines"));
        Assert.Equal(new Vector3(1000, 1000, 1000), lines.position);

        // DragArea gives 203, so its size is 200 under the same plus-3 rule.
        HostApp.Run("call GridlinesImage.SetObj Canvas/DragArea");
        Assert.Equal(new Vector2(203, 203), lines.sizeDelta);
        // Deactivating Canvas/ARUI drops the lines' scale to zero even though the selected object
        // is DragArea.
        HostApp.Run("call GameObject.SetActive @Canvas/ARUI false");
        Assert.Equal(Vector3.zero, lines.localScale);
    }

    [Fact]
    public void OnDragTakesRaycastsOnlyWhileScrolledOver()
    {
        HostApp.Start();
        Image drag = HostApp.Find("Canvas/DragArea/DragImage").GetComponent<Image>();
        // With the pointer over the drag area at (1560, 840) but no scroll, the image ignores
        // raycasts.
        HostApp.Run("mouse 1560 840");
        Assert.False(drag.raycastTarget);
        // A scroll over the area turns raycasts on, and the next full frame turns them off again.
        HostApp.Run("call Input.SetAxis \"Mouse ScrollWheel\" 0.1");
        Assert.True(drag.raycastTarget);
        HostApp.Run("frames 1");
        Assert.False(drag.raycastTarget);
        // A frame shorter than the physics step sees the scroll too.
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        Engine.Tick(0.01f);
        Assert.True(drag.raycastTarget);
        // Scrolling with the pointer elsewhere leaves raycasts off.
        HostApp.Run("mouse 100 100");
        HostApp.Run("call Input.SetAxis \"Mouse ScrollWheel\" 0.1");
        Assert.False(drag.raycastTarget);

        // isInput follows the pointer position alone: true over the hover area and false away from
        // it.
        OnDrag3 hover = HostApp.Find("Canvas/HoverArea").GetComponent<OnDrag3>();
        HostApp.Run("mouse 1560 240");
        Assert.True(hover.isInput);
        HostApp.Run("mouse 100 100");
        Assert.False(hover.isInput);
    }

    [Fact]
    public void FbxUIListsParametersAndPlaysOrPauses()
    {
        HostApp.Start();
        // Three frames let the panel fill its grid; the #2 suffix addresses one of several
        // same-named PrefabObj(Clone) rows.
        HostApp.Run("call FbxUI.SetOBJ Robot");
        HostApp.Run("frames 3");
        Assert.Contains("text: 2", HostApp.Run("show Canvas/FbxUI/Mask/Grid/PrefabObj(Clone)#2/Text"));
        Assert.Contains("text: Jump", HostApp.Run("show Canvas/FbxUI/Mask/Grid/PrefabObj(Clone)#2/NameText"));
        Animator animator = HostApp.Find("Robot").GetComponent<Animator>();
        // Play both moves the animator to the Jump state and sets the Jump bool, which is cleared
        // again after one frame.
        HostApp.Run("click Canvas/FbxUI/Mask/Grid/PrefabObj(Clone)#2/PlayButton");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Jump"));
        Assert.True(animator.GetBool("Jump"));
        HostApp.Run("frames 1");
        Assert.False(animator.GetBool("Jump"));
        // Pause on another row stops the animator by setting its speed to zero.
        HostApp.Run("click Canvas/FbxUI/Mask/Grid/PrefabObj(Clone)#1/PauseButton");
        Assert.Equal(0f, animator.speed);
    }

    [Fact]
    public void MessageBoxCallsBackAndHides()
    {
        HostApp.Start();
        // The callback is given by name; the click output reports it as answer(confirm).
        HostApp.Run("call com_messagebox.show \"Delete it?\" answer");
        HostApp.Run("frames 60");
        // After sixty frames the box has its text, full scale and the RawImage shown.
        Assert.Contains("text: Delete it?", HostApp.Run("show Canvas/MessageBox/com_messagebox/Text"));
        Assert.Contains("scale: (1, 1, 1)", HostApp.Run("show Canvas/MessageBox/com_messagebox"));
        Assert.True(HostApp.Find("Canvas/MessageBox/RawImage").activeSelf);
        // Confirm passes confirm to the callback and hides the RawImage.
        Assert.Contains("answer(confirm)", HostApp.Run("click Canvas/MessageBox/com_messagebox/confirm"));
        Assert.False(HostApp.Find("Canvas/MessageBox/RawImage").activeSelf);

        string got = null;
        // Called directly, show takes a delegate, and cancel passes the string cancel.
        com_messagebox.instance.show("Again?", s => got = s);
        HostApp.Run("click Canvas/MessageBox/com_messagebox/cancel");
        Assert.Equal("cancel", got);
    }

    [Fact]
    public void LoopSliderFillsOverAHundredFrames()
    {
        HostApp.Start();
        Slider slider = HostApp.Find("Canvas/LoopSlider").GetComponent<Slider>();
        // After 49 frames the slider is about half full, and within 55 more it reaches 1 and the
        // host reports done, which is roughly one hundredth per frame.
        HostApp.Run("frames 49");
        Assert.InRange(slider.value, 0.45f, 0.55f);
        Assert.Contains("done", HostApp.Run("frames 55"));
        Assert.InRange(slider.value, 0.999f, 1f);
    }

    [Fact]
    public void RightClickHidesTheGizmoAndLeftReleaseFreesTheCamera()
    {
        HostApp.Start();
        Assert.False(HostApp.Find("MoveGizmo").activeSelf);
        HostApp.Run("call GameObject.SetActive @MoveGizmo true");
        // The gizmo and is_obj are set by hand so the right click has something to clear.
        HostApp.Run("call transfromControl.is_obj true");
        // Button 1 is the right button, and pressing it hides the gizmo and clears is_obj.
        HostApp.Run("mouse 500 500 down 1");
        Assert.False(HostApp.Find("MoveGizmo").activeSelf);
        Assert.False(transfromControl.is_obj);
        HostApp.Run("mouse 500 500 up 1");

        // A left press leaves is_Cameracontrol false; only the release sets it back to true.
        transfromControl.is_Cameracontrol = false;
        HostApp.Run("mouse 500 500 down");
        Assert.False(transfromControl.is_Cameracontrol);
        HostApp.Run("mouse 500 500 up");
        Assert.Contains("=> True", HostApp.Run("call transfromControl.is_Cameracontrol"));
    }
}
