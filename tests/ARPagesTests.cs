/*
 * These tests drive the AR page editor end to end through HostApp. Each test starts a session,
 * works the UI with "click", "set" and "call" command lines, and then checks three things: the
 * editor's dictionaries (linkButDic, textButDic, textContentDic), the panel fields, and the
 * project XML. ARCompileUI.SetData writes that XML and EditProjectUI.OpenXml reads it. Round trips
 * go through Reopen, which copies the session's data directory and starts a new session on the
 * copy. The Collection attribute puts the class in xUnit's shared "host" collection, so its tests
 * do not run in parallel with the other classes of that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Link buttons, text buttons and content pages of the AR page, the layout panel, the
// project XML read back by EditProjectUI.OpenXml, and the rules they rest on.
[Collection("host")]
public class ARPagesTests
{
    /// <summary>
    /// The page object's name ends in its data file's name. That is why Entry("page1.json") finds
    /// the page's XML item.
    /// </summary>
    const string Link = "Canvas/ARUI/LinkButton", TextBtn = "Canvas/ARUI/TextButton", Page = "Canvas/ARUI/page1.json";

    /// <summary>
    /// The editor singleton. Its dictionaries map scene objects to their attribute records.
    /// </summary>
    static ARCompileUI.ARCompileUI Editor
    {
        get { return ARCompileUI.ARCompileUI.Instance; }
    }

    static T Get<T>(string path) where T : Component
    {
        return HostApp.Find(path).GetComponent<T>();
    }

    static string Field(string path)
    {
        return Get<InputField>(path).text;
    }

    // Picks a file of the open project in the picker.
    static void Pick(string opener, string file)
    {
        HostApp.Run("click " + opener);
        // The picker's list rows are found by file name, so the file must be among the open
        // project's images.
        HostApp.Run("click Canvas/SelectSpritetUI/List/" + file);
    }

    static XElement Entry(string name)
    {
        // The XML is loaded from disk on every call. The result is the single Item whose Name
        // attribute matches, or null when none does. SingleOrDefault throws if two items share the
        // name, so a duplicate entry fails the test.
        return XDocument.Load(EditProjectUI.btn_pathorname).Root.Elements("Item").SingleOrDefault(e => (string)e.Attribute("Name") == name);
    }

    // A new session on a copy of this session's data, as when the project is opened again.
    static void Reopen()
    {
        // A new Guid per call gives each reopen its own temp folder.
        string copy = Path.Combine(Path.GetTempPath(), "i5-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(HostApp.DataDir, "*", SearchOption.AllDirectories))
        {
            // The path stays relative to DataDir, so the copy keeps the same tree. CreateDirectory
            // comes first because File.Copy does not create missing folders.
            string dst = copy + file.Substring(HostApp.DataDir.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.Copy(file, dst);
        }
        // Every Find after this in the test looks at the session started on the copy.
        HostApp.Start(copy);
    }

    static string PageFile()
    {
        return File.ReadAllText(EditProjectUI.btn_path + "Data/page1.json");
    }

    [Fact]
    public void LinkButtonStoresUrlAndImageOpensAndSavesItsEntry()
    {
        HostApp.Start();
        GameObject go = HostApp.Find(Link);
        // The click opens LinkUI on go. The set and the pick that follow write into the record
        // that linkButDic holds for go.
        HostApp.Run("click " + Link);
        HostApp.Run("set Canvas/LinkUI/LinkInputField http://127.0.0.1/card");
        Pick("Canvas/LinkUI/AddButtonTexturePathButton", "a.png");
        // Path holds the URL. BackName is the picked file's name, and BackPath is its path under
        // Texture/.
        ARCompileUI.LinkAttribute key = Editor.linkButDic[go];
        Assert.Equal("http://127.0.0.1/card", key.Path);
        Assert.Equal("a.png", key.BackName);
        Assert.Equal("Texture/a.png", key.BackPath);
        Assert.Equal("a.png", Get<Image>(Link).sprite.texture.name);
        // Run returns the host's log for the command, and that log must name the URL given to
        // OpenURL.
        Assert.Contains("OpenURL: http://127.0.0.1/card", HostApp.Run("click Canvas/LinkUI/OpenButton"));

        // Another element and back: the panel shows this button's URL and image name.
        HostApp.Run("click " + TextBtn);
        HostApp.Run("click " + Link);
        Assert.Equal("http://127.0.0.1/card", Field("Canvas/LinkUI/LinkInputField"));
        Assert.Equal("a.png", Field("Canvas/LinkUI/ButtonTextureInputField"));

        // SetData writes the XML at btn_pathorname, and Entry then reads it back from disk.
        HostApp.Run("call ARCompileUI.SetData");
        XElement e = Entry("LinkButton");
        Assert.Equal("link", (string)e.Attribute("Type"));
        Assert.Equal("Texture/a.png", (string)e.Attribute("ButtonPath"));
        // Position, Scale and Size are comma-joined components. The sample button sits at
        // (-600,300,0) with a 160×60 rect.
        Assert.Equal("-600,300,0", (string)e.Attribute("Position"));
        Assert.Equal("1,1,1", (string)e.Attribute("Scale"));
        Assert.Equal("160,60", (string)e.Attribute("Size"));
        // The sibling index is saved as decimal text. The uuid equals the one in the record.
        Assert.Equal(go.transform.GetSiblingIndex().ToString(), (string)e.Attribute("SiblingIndex"));
        Assert.Equal(key.Uuid, (string)e.Attribute("Uuid"));

        // Read back: typed-over fields and the image come back from the XML.
        HostApp.Run("set Canvas/LinkUI/LinkInputField http://other");
        // The sprite is cleared so the next check shows that OpenXml loads the image again.
        Get<Image>(Link).sprite = null;
        // With false the XML is read. The test further down shows that true reads nothing.
        HostApp.Run("call EditProjectUI.OpenXml false");
        Assert.Equal("http://127.0.0.1/card", Field("Canvas/LinkUI/LinkInputField"));
        // After the read, the saved ButtonPath shows as the field's placeholder text.
        Assert.Equal("Texture/a.png", Get<Text>("Canvas/LinkUI/ButtonTextureInputField/Placeholder").text);
        Assert.Equal("a.png", Get<Image>(Link).sprite.texture.name);

        // Deleted, then opened again before a save: the button is made anew and keeps its entry.
        HostApp.Run("call ARCompileUI.DeleteObj " + Link);
        // The read rebuilds the deleted button from its still-saved entry, so the next save keeps
        // that entry.
        HostApp.Run("call EditProjectUI.OpenXml false");
        HostApp.Run("call ARCompileUI.SetData");
        Assert.NotNull(Entry("LinkButton"));
        // The path now finds a new GameObject, not the one deleted.
        Assert.NotSame(go, HostApp.Find(Link));
        // Deleted and saved: its entry and its key are gone.
        HostApp.Run("call ARCompileUI.DeleteObj " + Link);
        // Nothing rebuilds the button before this save, so both its XML item and its dictionary
        // record go.
        HostApp.Run("call ARCompileUI.SetData");
        Assert.Null(Entry("LinkButton"));
        Assert.Empty(Editor.linkButDic);
    }

    [Fact]
    public void TextButtonLinksItsPageAndSavesOpacityAndDataFile()
    {
        HostApp.Start();
        GameObject go = HostApp.Find(TextBtn);
        HostApp.Run("click " + TextBtn);
        // Picking page1.json sets the record's ContentObj to the content page object at Page.
        Pick("Canvas/TextUI/AddButtonTextButton", "page1.json");
        Pick("Canvas/TextUI/AddButtonTexturePathButton", "logo.png");
        ARCompileUI.TextAttribute key = Editor.textButDic[go];
        Assert.Equal("page1.json", Field("Canvas/TextUI/TextInputField"));
        Assert.Same(HostApp.Find(Page), key.ContentObj);
        Assert.Equal("Texture/logo.png", key.BackPath);

        HostApp.Run("call ARCompileUI.SetData");
        XElement e = Entry("TextButton");
        Assert.Equal("text", (string)e.Attribute("Type"));
        Assert.Equal("page1.json", (string)e.Attribute("Path"));
        // An opacity that was never changed saves as 1.
        Assert.Equal("1", (string)e.Attribute("VolumeValue"));
        Assert.Equal("Texture/logo.png", (string)e.Attribute("ButtonPath"));
        // need.json gains an entry mapping the page's file name to its data path in the project.
        Assert.Contains("\"page1.json\":\"/Data/page1.json\"", File.ReadAllText(EditProjectUI.btn_path + "need.json"));
        // The uuid is kept here so the test can show that the reopened session saves the same
        // uuid.
        string uuid = key.Uuid;

        Reopen();
        go = HostApp.Find(TextBtn);
        // The button is moved off its place so that the read must restore Position from the XML,
        // which is (-600,200,0).
        go.transform.localPosition = Vector3.zero;
        // The log of the read names the page file it loads.
        string log = HostApp.Run("call EditProjectUI.OpenXml false");
        Assert.Contains("page1.json", log);
        Assert.Equal("page1.json", Field("Canvas/TextUI/TextInputField"));
        Assert.Equal(new Vector3(-600, 200, 0), go.transform.localPosition);
        Assert.Equal("logo.png", Get<Image>(TextBtn).sprite.texture.name);
        Assert.Same(HostApp.Find(Page), Editor.textButDic[go].ContentObj);
        // Saved again: the saved uuid stays, in the marker and in the entry.
        HostApp.Run("call ARCompileUI.SetData");
        // GetUUID reads the uuid marker on the object.
        Assert.Equal(uuid, StartScript.GetUUID(go));
        Assert.Equal(uuid, (string)Entry("TextButton").Attribute("Uuid"));
    }

    [Fact]
    public void ContentPageOpacityFontSizeInsertionsSaveAndRestore()
    {
        HostApp.Start();
        GameObject page = HostApp.Find(Page);
        const string P = "Canvas/TextAndTextureUI/";
        HostApp.Run("click " + Page);
        // Slider 0.35 changes three things together: the page image's alpha, the percent label
        // (0.35 shows as 35%) and the record's Volume.
        HostApp.Run("set " + P + "VolumeSlider 0.35");
        Assert.Equal(0.35f, Get<Image>(Page).color.a, 3);
        Assert.Equal("35%", Get<Text>(P + "VolumeText").text);
        Assert.Equal(0.35f, Editor.textContentDic[page].Volume, 3);

        // Dropdown index 2 gives the content field font size 24. Text inserted later keeps that
        // size.
        HostApp.Run("set " + P + "FontSizeDropdown 2");
        Assert.Equal(24, Get<Text>(P + "ContentInputField/Text").fontSize);
        HostApp.Run("set " + P + "ContentInputField Hello page");
        HostApp.Run("click " + P + "InsertionTextButton");

        Pick(P + "AddBackPathButton", "logo.png");
        Assert.Equal("logo.png", Get<Image>(P + "Image").sprite.texture.name);
        // InsertionButton adds an Image item whose imageUrl is the picked path. The same path is
        // also kept in TextAndTextureUI.Instance.url.
        HostApp.Run("click " + P + "InsertionButton");
        Assert.Equal("Texture/logo.png", TextAndTextureUI.Instance.url);
        EditObj image = HostApp.Find("Canvas/TextEditManager/Container/Image").GetComponent<EditObj>();
        Assert.Equal("Texture/logo.png", image.dataModel.imageUrl);
        Assert.Equal("logo.png", image.GetComponent<Image>().sprite.texture.name);
        DataModel text = HostApp.Find("Canvas/TextEditManager/Container/Text#2").GetComponent<EditObj>().dataModel;
        Assert.Equal("Hello page", text.text);
        Assert.Equal(24, text.fontSize);
        // Both insertions are already in the page's data file before any SetData.
        Assert.Contains("\"text\":\"Hello page\"", PageFile());
        Assert.Contains("\"imageUrl\":\"Texture/logo.png\"", PageFile());

        HostApp.Run("call ARCompileUI.SetData");
        XElement e = Entry("page1.json");
        Assert.Equal("Contenttext", (string)e.Attribute("Type"));
        // VolumeValue holds the slider value as set. Size holds the page's 480×640 rect.
        Assert.Equal("0.35", (string)e.Attribute("VolumeValue"));
        Assert.Equal("480,640", (string)e.Attribute("Size"));

        Reopen();
        HostApp.Run("call EditProjectUI.OpenXml false");
        Assert.Equal(0.35f, Get<Image>(Page).color.a, 3);
        Assert.Equal("35%", Get<Text>(P + "VolumeText").text);
        Assert.Equal(0.35f, Editor.textContentDic[HostApp.Find(Page)].Volume, 3);
        // After reopening, the container's texts come back in order: the shipped Welcome first,
        // then the inserted text.
        Assert.Equal(new[] { "Welcome", "Hello page" }, HostApp.Find("Canvas/TextEditManager/Container").GetComponentsInChildren<Text>().Select(t => t.text));

        // A deleted page loses its entry and its data file.
        HostApp.Run("call ARCompileUI.DeleteObj " + Page);
        HostApp.Run("call ARCompileUI.SetData");
        Assert.Null(Entry("page1.json"));
        // Deleting and saving removes the page's data file as well as its XML item.
        Assert.False(File.Exists(EditProjectUI.btn_path + "Data/page1.json"));
    }

    [Fact]
    public void LayoutSnapsToEachEdgeAndStoresFractionsOfTheContainer()
    {
        HostApp.Start();
        HostApp.Run("click " + Page);
        GameObject text = HostApp.Find("Canvas/TextEditManager/Container/Text");
        DataModel data = text.GetComponent<EditObj>().dataModel;
        // The shipped page places it at fractions of the 240×400 container.
        Assert.Equal(new Vector3(-60, 180, 0), text.transform.localPosition);
        HostApp.Run("click Canvas/TextEditManager/Container/Text");
        // The text is moved by hand to x = 60. UpButton then stores pos_x = 60/240 = 0.25 and
        // pos_y = 195/400 = 0.4875.
        text.transform.localPosition = new Vector3(60, 0, 0);
        HostApp.Run("click Canvas/LayoutUI/UpButton");
        Assert.Equal(0.25, data.pos_x, 4);
        Assert.Equal(195 / 400.0, data.pos_y, 4);
        // Down stores (-200+5+30)/400 = -165/400 = -0.4125.
        HostApp.Run("click Canvas/LayoutUI/DownButton");
        Assert.Equal((-200 + 5 + 30) / 400.0, data.pos_y, 4);
        // Right stores (120-2-200)/240 = -82/240 ≈ -0.3417.
        HostApp.Run("click Canvas/LayoutUI/RightButton");
        Assert.Equal((120 - 2 - 200) / 240.0, data.pos_x, 4);
        // Left stores (-120-2)/240 = -122/240 ≈ -0.5083.
        HostApp.Run("click Canvas/LayoutUI/LeftButton");
        Assert.Equal((-120 - 2) / 240.0, data.pos_x, 4);
        // Saved and opened again, it lands where it was snapped.
        HostApp.Run("call ARCompileUI.SetData");
        // Clicking another element and then the page reloads the page editor from the saved data.
        HostApp.Run("click " + Link);
        HostApp.Run("click " + Page);
        text = HostApp.Find("Canvas/TextEditManager/Container/Text");
        // The stored fractions times the container sizes give the position: -0.5083×240 = -122 and
        // -0.4125×400 = -165.
        Assert.Equal(new Vector3(-122, -165, 0), text.transform.localPosition);
    }

    [Fact]
    public void OpenXmlMakesAndRegistersElementsTheSceneLacks()
    {
        HostApp.Start();
        // The items go straight into the XML without touching the scene, so OpenXml must build
        // Shop and About itself.
        UICreateXml xml = UICreateXml.CreateInstance();
        // ButtonPath uses a backslash here, and the read still loads card.png.
        xml.UpdateXml("Shop", new UICreateXml.xmlData { Name = "Shop", Type = "link", Path = "http://127.0.0.1/shop", ButtonPath = "Texture\\card.png",
            Uuid = "u-shop", Position = new Vector3(10, 20, 0), Scale = Vector3.one, Size = new Vector2(80, 40), SiblingIndex = 1 }, false);
        xml.UpdateXml("TextUI", new UICreateXml.xmlData { Name = "About", Type = "text", Path = "page2.json", SiblingIndex = 2, Scale = Vector3.one, Size = new Vector2(80, 40) }, false);
        // A vacancy (blank project) reads nothing.
        HostApp.Run("call EditProjectUI.OpenXml true");
        Assert.Null(HostApp.Find("Canvas/ARUI/Shop"));

        // Shop is created at sibling index 1 with its saved size and uuid. It is registered in
        // linkButDic under the image's file name.
        HostApp.Run("call EditProjectUI.OpenXml false");
        GameObject shop = HostApp.Find("Canvas/ARUI/Shop");
        Assert.Equal(1, shop.transform.GetSiblingIndex());
        Assert.Equal(new Vector2(80, 40), shop.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal("u-shop", StartScript.GetUUID(shop));
        Assert.Equal("card.png", Get<Image>("Canvas/ARUI/Shop").sprite.texture.name);
        Assert.Equal("card.png", Editor.linkButDic[shop].BackName);
        // The text button's page is made too; a click opens each in its panel.
        GameObject page2 = HostApp.Find("Canvas/ARUI/page2.json");
        // page2.json is named only as the About button's Path, yet the read creates the page and
        // registers it in textContentDic.
        Assert.True(Editor.textContentDic.ContainsKey(page2));
        HostApp.Run("click Canvas/ARUI/Shop");
        Assert.Equal("http://127.0.0.1/shop", Field("Canvas/LinkUI/LinkInputField"));
        HostApp.Run("click Canvas/ARUI/About");
        Assert.Equal("page2.json", Field("Canvas/TextUI/TextInputField"));
    }

    [Fact]
    public void EditsReachOnlyRegisteredElementsAndOnlyPickedImages()
    {
        HostApp.Start();
        // Typing an image name by hand (nothing picked) stores no image.
        HostApp.Run("click " + Link);
        // Setting the field's text is not a pick, so BackName stays null.
        HostApp.Run("set Canvas/LinkUI/ButtonTextureInputField a.png");
        Assert.Null(Editor.linkButDic[HostApp.Find(Link)].BackName);
        // An unregistered object cannot be opened in the panel.
        Assert.Contains("KeyNotFoundException", HostApp.Run("call LinkUI.SetOBJ Canvas/ARUI/Image"));
        // The slider writes only to the page being edited.
        ARCompileUI.ContentTextAttribute other = new ARCompileUI.ContentTextAttribute { ThisObj = HostApp.Find("Canvas/ARUI/Image"), Volume = 1 };
        // A second record, for an object that is not the page, shows that the slider writes only
        // through the page's own record.
        Editor.textContentDic.Add(other.ThisObj, other);
        HostApp.Run("click " + Page);
        HostApp.Run("set Canvas/TextAndTextureUI/VolumeSlider 0.5");
        Assert.Equal(1, other.Volume);
        Assert.Equal(0.5f, Editor.textContentDic[HostApp.Find(Page)].Volume);
    }
}
