/*
 * Drives the editor scene through HostApp, which runs text commands such as click, set, call and
 * frames and finds objects by slash-separated path, and each test here starts with HostApp.Start.
 * The hierarchy tests record two streams, entry clicks and the bool raised from lock state, and
 * then check the interactable flag of panel controls after each click. The other tests create
 * image planes and read their hidden marker children, and they walk the sprite picker from its
 * open button to a chosen file. Sharing the host collection with the other host-driven class keeps
 * xUnit from running the two classes in parallel.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Hierarchy click and lock, the image plane panel, the recognition image panel, and the
// rules they rest on (lock colour polling, marker children, picker list, project XML and path list).
[Collection("host")]
public class EditorCoreTests
{
    /// <summary>
    /// Path prefix of the hierarchy's entry objects; appending an entry name, and optionally
    /// /Lock/Image, addresses an entry or its lock icon.
    /// </summary>
    const string Entries = "Canvas/HierarchyUI/Content/";

    /// <summary>
    /// A missing Selectable makes this throw instead of returning false, so a wrong path fails the
    /// assertion loudly.
    /// </summary>
    static bool Interactable(string path)
    {
        return HostApp.Find(path).GetComponent<Selectable>().interactable;
    }

    [Fact]
    public void HierarchyClickBroadcastsAndLockColourDrivesThePanels()
    {
        HostApp.Start();
        var clicked = new List<string>();
        // Kept in a variable so the finally block removes this same delegate; the event is reached
        // through its type, so a handler left on it would keep recording clicks in later tests.
        contentButtonObj.SingleClickButtonObjDeletegate seen = go => clicked.Add(go.name);
        contentButtonObj.SingleClickButtonObjEvent += seen;
        try
        {
            // An unlocked (white) entry raises false: the controls follow it.
            HostApp.Run("click " + Entries + "图片");
            Assert.Equal(new[] { "图片" }, clicked);
            Assert.False(Interactable("Canvas/TextureUI/SelectButton"));
            Assert.False(Interactable("Canvas/IdentifyTheFigureUI/AddButton"));
            // Grey raises true on the next frame.
            HostApp.Run("click " + Entries + "图片/Lock/Image");
            // One lock change switches controls on both the texture panel and the recognition
            // panel.
            Assert.True(Interactable("Canvas/TextureUI/SelectButton"));
            Assert.True(Interactable("Canvas/TextureUI/NameInputField"));
            Assert.True(Interactable("Canvas/IdentifyTheFigureUI/AddButton"));
            // The template entry disables them; another entry restores them.
            HostApp.Run("click " + Entries + "AR模板");
            Assert.False(Interactable("Canvas/TextureUI/SelectButton"));
            Assert.False(Interactable("Canvas/IdentifyTheFigureUI/AddButton"));
            HostApp.Run("click " + Entries + "图片");
            Assert.True(Interactable("Canvas/TextureUI/SelectButton"));
            Assert.True(Interactable("Canvas/IdentifyTheFigureUI/AddButton"));
            // Only entry clicks are recorded; the lock-icon click earlier adds no name.
            Assert.Equal(new[] { "图片", "AR模板", "图片" }, clicked);
            // Entry clicks alone (lock icons taken out): two template clicks in a row still restore.
            foreach (GameObject go in HostApp.AllObjects())
            {
                // After this, every later assertion depends on entry clicks alone, with no lock
                // component left to raise changes.
                Object.Destroy(go.GetComponent<ListenLock>());
            }
            // Unity's Destroy takes effect at the end of the frame, so one frame runs before the
            // clicks.
            HostApp.Run("frames 1");
            HostApp.Run("click " + Entries + "AR模板");
            HostApp.Run("click " + Entries + "AR模板");
            HostApp.Run("click " + Entries + "图片");
            // Video and sound controls are checked as well, so the restore after AR模板 reaches
            // those panels too.
            foreach (string c in new[] { "TextureUI/SelectButton", "VideoEditPanel/AddVideoButton", "SoundUI/SelectButton" })
            {
                Assert.True(Interactable("Canvas/" + c), c);
            }
        }
        finally
        {
            contentButtonObj.SingleClickButtonObjEvent -= seen;
        }
    }

    [Fact]
    public void OnlyTheLastClickedEntryPollsItsLockAndOnlyOnAChange()
    {
        HostApp.Start();
        var events = new List<bool>();
        HierarchyUI.Instance.ChangeAttributeEvent += events.Add;
        HostApp.Run("click " + Entries + "图片");
        // Clicking the entry raises false at once, before any frames run.
        Assert.Equal(new[] { false }, events);
        // Another entry's icon is not watched.
        HostApp.Run("click " + Entries + "AR模板/Lock/Image");
        // Three frames give the AR模板 icon change time to be noticed; the list stays the same
        // because that entry is not the last one clicked.
        HostApp.Run("frames 3");
        Assert.Equal(new[] { false }, events);
        HostApp.Run("click " + Entries + "图片/Lock/Image");
        HostApp.Run("frames 3");
        HostApp.Run("click " + Entries + "图片/Lock/Image");
        // Three frames between the two icon clicks produce a single true, so a steady colour is
        // not raised again on every frame, and toggling back adds one false.
        Assert.Equal(new[] { false, true, false }, events);
    }

    [Fact]
    public void ImagePlaneIsCreatedAndTakesAPickedImage()
    {
        HostApp.Start();
        HostApp.Run("call TextureUI.Create");
        GameObject plane = HostApp.Find("ParentObj/图片");
        Assert.Equal("Texture", plane.tag);
        Assert.Equal(8, plane.layer);
        Assert.Equal(Vector3.zero, plane.transform.localPosition);
        Assert.True(plane.GetComponent<MeshRenderer>().enabled);
        // Before any pick, the name field shows 1x1mian, the same string that the next test finds
        // in the model marker.
        Assert.Equal("1x1mian", HostApp.Find("Canvas/TextureUI/NameInputField").GetComponent<InputField>().text);

        // Picking takes two steps: the select button opens SelectSpritetUI, and clicking a file in
        // its list closes the panel and applies that file.
        HostApp.Run("click Canvas/TextureUI/SelectButton");
        Assert.True(HostApp.Find("Canvas/SelectSpritetUI").activeSelf);
        HostApp.Run("click Canvas/SelectSpritetUI/List/logo.png");
        Assert.False(HostApp.Find("Canvas/SelectSpritetUI").activeSelf);
        Texture tex = plane.GetComponent<MeshRenderer>().materials[0].mainTexture;
        Assert.Equal("logo.png", tex.name);
        // The texture carries both the file's name and its pixel width, so the file's image data
        // was loaded rather than only its name set.
        Assert.Equal(8, tex.width);
        Assert.Equal("logo.png", HostApp.Find("Canvas/TextureUI/NameInputField").GetComponent<InputField>().text);
        // The template keeps its own texture.
        Assert.Equal("1x1mian_textured", HostApp.Find("ParentObjcopy/1x1mian.obj").GetComponent<MeshRenderer>().materials[0].mainTexture.name);
    }

    [Fact]
    public void EachPlaneGetsItsInactiveMarkersAndItsOwnUuid()
    {
        HostApp.Start();
        GameObject a = TextureUI.Instance.Create();
        GameObject b = TextureUI.Instance.Create();
        // Children are read in sibling order, which fixes the layout checked below: model,
        // needsave, uuid, synchro.
        string[] names = a.transform.Cast<Transform>().Select(t => t.name).ToArray();
        Assert.Equal(4, names.Length);
        Assert.Equal(new[] { "model:1x1mian.obj", "needsave:true" }, names.Take(2));
        Assert.Equal("synchro:false", names[3]);
        Assert.All(a.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
        // GetUUID must return the same value that is written after the uuid: prefix in the third
        // marker's name.
        Assert.Equal("uuid:" + StartScript.GetUUID(a), names[2]);
        // Two creations in a row must get different identifiers.
        Assert.NotEqual(StartScript.GetUUID(a), StartScript.GetUUID(b));
        // insert_value writes the same kind of marker that GetName reads; without one it is the object's name.
        Assert.Equal("图片", StartScript.GetName(a));
        StartScript.insert_value(a, "name", "Card");
        Assert.Equal("Card", StartScript.GetName(a));
    }

    [Fact]
    public void RecognitionImageShowsSavedDataAndSendsThePickToTheCamera()
    {
        HostApp.Start();
        InputField field = HostApp.Find("Canvas/IdentifyTheFigureUI/PathInputField").GetComponent<InputField>();
        // The call command takes an object path as its argument and hands that plane to SetOBJ.
        HostApp.Run("call IdentifyTheFigureUI.SetOBJ ARCamera/IdentifyPlane");
        // The plane's texture has no name: the project's saved recognition image is shown.
        Assert.Equal("card.png", field.text);
        // The placeholder holds the full path under the project folder, ending in the relative
        // path joined with a backslash.
        Assert.EndsWith("DemoProject/Texture\\card.png", field.transform.Find("Placeholder").GetComponent<Text>().text);
        // pathStr stays relative, with the Texture\ folder prefix, while the field shows only the
        // file name.
        Assert.Equal("Texture\\card.png", ARCameraInit.Instance.pathStr);

        // AddButton opens the same SelectSpritetUI picker that the image plane panel uses.
        HostApp.Run("click Canvas/IdentifyTheFigureUI/AddButton");
        HostApp.Run("click Canvas/SelectSpritetUI/List/a.png");
        Assert.Equal("a.png", field.text);
        Assert.Equal("a.png", HostApp.Find("Canvas/IdentifyTheFigureUI/IdentifyRawImage").GetComponent<RawImage>().texture.name);
        // One pick updates four places: the field text, the preview RawImage, and the camera's
        // path and name.
        Assert.Equal("Texture\\a.png", ARCameraInit.Instance.pathStr);
        Assert.Equal("a.png", ARCameraInit.Instance.nameStr);
        // A named texture is shown by its name.
        HostApp.Run("call IdentifyTheFigureUI.SetOBJ ARCamera/IdentifyPlane");
        Assert.Equal("a.png", field.text);
        // A typed path that starts with Texture\ is kept.
        HostApp.Run("set Canvas/IdentifyTheFigureUI/PathInputField Texture\\card.png");
        Assert.Equal("Texture\\card.png", ARCameraInit.Instance.pathStr);
    }

    [Fact]
    public void PickerListsTheFolderFilteredBySearchText()
    {
        HostApp.Start();
        HostApp.Run("click Canvas/TextureUI/SelectButton");
        Transform list = HostApp.Find("Canvas/SelectSpritetUI/List").transform;
        // Only active children count, so entries hidden by the search filter drop out of the list.
        string Names() => string.Join(" ", list.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.Equal("a.png card.png logo.png", Names());
        // Uppercase CA still matches card.png and excludes a.png and logo.png, so the filter
        // ignores case.
        HostApp.Run("set Canvas/SelectSpritetUI/FindInputField CA");
        Assert.Equal("card.png", Names());
        HostApp.Run("click Canvas/SelectSpritetUI/CloseButton");
        Assert.False(HostApp.Find("Canvas/SelectSpritetUI").activeSelf);
    }
}
