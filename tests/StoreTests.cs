/*
 * Runs an in-process store server on port 8765 that serves a catalog folder, and drives the host
 * app's asset store UI against it. The fixture starts the server once per test class, retrying
 * while the port is busy, and disposes it when the class finishes. Each test logs in through the
 * host's fields and opens the store, then pumps frames with Until or UntilLog, because the store's
 * requests finish off the frame loop. The tests then check slot names, page buttons, the files a
 * download writes under streaming assets, and the project state left by opening a template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Runs the store server stand-in in-process on the game table's port (8765).</summary>
public sealed class StoreServerFixture : IDisposable
{
    /// <summary>
    /// Set once by the constructor and shared by every StoreTests test through IClassFixture.
    /// </summary>
    public readonly StoreServer.Server Server;

    public StoreServerFixture()
    {
        // Another test run may hold the port for a while.
        for (int i = 0; Server == null; i++)
        {
            // Binds the port and serves files from the catalog folder beside the test binaries; on
            // HttpListenerException, Server stays null and the loop tries again, while any other
            // exception escapes at once.
            try { Server = StoreServer.Server.Start(8765, Path.Combine(AppContext.BaseDirectory, "catalog")); }
            catch (HttpListenerException e)
            {
                // The 121st failure (i == 120) gives up after 120 sleeps of 250 ms, about 30
                // seconds, and wraps the listener error.
                if (i == 120)
                {
                    throw new InvalidOperationException("port 8765 stays busy: is a store server still running?", e);
                }
                Thread.Sleep(250);
            }
        }
    }

    /// <summary>
    /// Runs once after all tests of the class, stopping the listener so the next run can bind the
    /// port.
    /// </summary>
    public void Dispose()
    {
        Server.Dispose();
    }
}

/// <summary>
/// Shares the "host" collection with PagerTests, so xUnit never runs these tests in parallel with
/// them against the one HostApp scene.
/// </summary>
[Collection("host")]
public class StoreTests : IClassFixture<StoreServerFixture>
{
    const string Store = "Canvas/AssetStoreUI/";
    const string Grid = Store + "AddressUI/PageGrid/Grid/";
    /// <summary>
    /// The trailing "#" takes a one-based clone index, the same form PagerTests builds with i + 1.
    /// </summary>
    const string Slots = Store + "Scroll View/Viewport/Content/Button(Clone)#";

    static AssetStoreUI Ui
    {
        // Looked up again on each access rather than cached, so it always reads the scene HostApp
        // currently holds.
        get { return Find("Canvas/AssetStoreUI").GetComponent<AssetStoreUI>(); }
    }

    static GameObject Find(string path)
    {
        return HostApp.Find(path);
    }

    /// <summary>Runs frames until done() holds (the store's requests finish off the frame loop).</summary>
    static void Until(Func<bool> done)
    {
        // Polls for at most 20 seconds of wall time, one frame and a 2 ms sleep per pass; the
        // final assert checks done again, so a timeout fails the test instead of returning
        // quietly.
        for (DateTime end = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < end; )
        {
            HostApp.Run("frames 1");
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    /// <summary>Runs the command, then frames until the log shows text.</summary>
    internal static string UntilLog(string command, string text)
    {
        // The command's own output and every later frame's output are collected, so the text
        // counts whichever frame logs it; on failure the whole log is the assert message.
        string log = HostApp.Run(command);
        for (DateTime end = DateTime.Now.AddSeconds(20); !log.Contains(text) && DateTime.Now < end; )
        {
            log += HostApp.Run("frames 1");
            Thread.Sleep(2);
        }
        Assert.True(log.Contains(text), log);
        return log;
    }

    static string Label(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    static List<string> Names()
    {
        // Only active slots count, so the 14-item last page reports 14 names even though the slot
        // list still holds 15 objects.
        return Ui.assetStorePrefabObjList.Where(s => s.activeSelf)
            .Select(s => s.transform.Find("NameText").GetComponent<Text>().text).ToList();
    }

    static string PageButtons()
    {
        // Reads PageButton1 to PageButton7 in order and skips hidden ones; at page 1 of 10 this
        // gives "1,2,3,4,5,6,10".
        return string.Join(",", Enumerable.Range(1, 7).Where(i => Find(Grid + "PageButton" + i).activeSelf).Select(i => Label(Grid + "PageButton" + i + "/Text")));
    }

    /// <summary>Opens the store (the host's menu button) and waits for its first page.</summary>
    static void OpenStore()
    {
        HostApp.Start();
        // The account and password must be filled before the menu button is clicked; the download
        // tests later find the account, but not the password, in the written Account file.
        HostApp.Run("set Canvas/LoginAccountUI/LoginAccountObj/AccountInputField tester");
        HostApp.Run("set Canvas/LoginAccountUI/LoginAccountObj/PasswordInputField secret");
        HostApp.Run("click Canvas/AssetStoreButton");
        WaitPage("AR名片模板001");
    }

    static void WaitPage(string first)
    {
        // Counts all 15 slot objects, not just the active ones, so it also holds on the short last
        // page; a hidden LoginTween means loading has finished.
        Until(() => Ui.assetStorePrefabObjList.Count == 15 && Names().FirstOrDefault() == first && !Find(Store + "LoginTween").activeSelf);
    }

    static string Sa(string rel)
    {
        return Path.Combine(Application.streamingAssetsPath, rel);
    }

    static void Download(int slot)
    {
        HostApp.Run("click " + Slots + slot + "/DownlondButton");
    }

    static void WaitBox()
    {
        // Waits until the box is both active and scaled fully to one, so assertions run only after
        // its show animation is done.
        Until(() => Find(Store + "DownloadCompleteImage").activeSelf && Find(Store + "DownloadCompleteImage").transform.localScale == Vector3.one);
    }

    [Fact]
    public void Browse_FillsSlotsPagesAndLoadsOtherPages()
    {
        OpenStore();
        Assert.Equal(Enumerable.Range(1, 15).Select(i => "AR名片模板" + i.ToString("000")), Names());
        Assert.NotNull(Find(Slots + "1/IconImage").GetComponent<RawImage>().texture);
        Assert.True(File.Exists(Path.Combine(Application.dataPath, "Video", "card001.png")));
        Assert.Equal("共10页", Label(Store + "AddressUI/PageGrid/Text"));
        Assert.Equal("1,2,3,4,5,6,10", PageButtons());
        Assert.True(Find(Grid + "Text").activeSelf);
        Assert.False(Find(Grid + "PageButton1").GetComponent<Button>().interactable);

        HostApp.Run("click " + Store + "AddressUI/PageGrid/PageDownButton");
        // With 15 templates a page, page 2 starts at 016 (15 + 1).
        WaitPage("AR名片模板016");
        HostApp.Run("click " + Store + "AddressUI/PageGrid/PageUpButton");
        WaitPage("AR名片模板001");
        HostApp.Run("click " + Grid + "PageButton7");
        // Page 10 starts at 9 × 15 + 1 = 136 and holds only 14 templates, the last named AR展板.
        WaitPage("AR名片模板136");
        Assert.Equal(14, Names().Count);
        Assert.Equal("AR展板", Names().Last());
        // Typing 0 lands on page 1, and typing 99 later lands on page 10, so typed pages are
        // clamped to 1..10.
        HostApp.Run("set " + Store + "AddressUI/PageGrid/GoToInputField 0");
        HostApp.Run("click " + Store + "AddressUI/PageGrid/GoToInputField/GoButton");
        WaitPage("AR名片模板001");
        HostApp.Run("set " + Store + "AddressUI/PageGrid/GoToInputField 99");
        HostApp.Run("click " + Store + "AddressUI/PageGrid/GoToInputField/GoButton");
        WaitPage("AR名片模板136");
    }

    [Fact]
    public void PageButtons_ShowARunAroundTheCurrentPageWithEllipses()
    {
        OpenStore();
        HostApp.Run("set " + Store + "AddressUI/PageGrid/GoToInputField 5");
        HostApp.Run("click " + Store + "AddressUI/PageGrid/GoToInputField/GoButton");
        // Page 5 starts at 4 × 15 + 1 = 061; the run 4 to 8 sits between 1 and 10 with an ellipsis
        // on each side.
        WaitPage("AR名片模板061");
        Assert.Equal("1,4,5,6,7,8,10", PageButtons());
        Assert.True(Find(Grid + "Text").activeSelf && Find(Grid + "Text1").activeSelf);
        Assert.Equal("5", Find(Store + "AddressUI/PageGrid/GoToInputField").GetComponent<InputField>().text);

        // The button now reading 8 loads page 8.
        HostApp.Run("click " + Grid + "PageButton6");
        WaitPage("AR名片模板106");
        // At page 8 the run 5 to 9 reaches the last page's neighbour, so only the left ellipsis
        // stays.
        Assert.Equal("1,5,6,7,8,9,10", PageButtons());
        Assert.True(Find(Grid + "Text1").activeSelf);
        Assert.False(Find(Grid + "Text").activeSelf);
    }

    [Fact]
    public void Download_WritesTemplateRecordsAccountAndShowsTheBox()
    {
        OpenStore();
        Download(1);
        // While one download runs, the other slots' buttons are disabled.
        Assert.Equal("下载中", Label(Slots + "1/DownlondButton/DownlondText"));
        Assert.False(Find(Slots + "2/DownlondButton").GetComponent<Button>().interactable);
        WaitBox();

        Assert.True(File.Exists(Sa("card001/card001.zip")));
        Assert.True(File.Exists(Sa("card001/card001.jpg")));
        string account = File.ReadAllText(Sa("card001/Account"));
        Assert.Contains("tester", account);
        Assert.DoesNotContain("secret", account);
        // down.txt ends up with the zip name followed by False.
        Assert.Equal("card001.zip False", File.ReadAllText(Sa("down.txt")).Trim());
        Assert.Equal("已下载", Label(Slots + "1/DownlondButton/DownlondText"));
        Assert.Equal(1f, Find(Store + "DownloadProgressImage/Scrollbar").GetComponent<Scrollbar>().size);

        HostApp.Run("set " + Store + "DownloadCompleteImage/IfToggle on");
        HostApp.Run("click " + Store + "DownloadCompleteImage/CloseButton");
        Assert.True(Find(Slots + "2/DownlondButton").GetComponent<Button>().interactable);
        // The checked toggle is stored as the string "true" under IfToggle when the box closes.
        Assert.Equal("true", PlayerPrefs.GetString("IfToggle"));

        // Closing a later download's progress box leaves the downloaded slot disabled.
        Download(2);
        HostApp.Run("click " + Store + "DownloadProgressImage/CloseButton");
        Assert.False(Find(Slots + "1/DownlondButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Download_TemplateOnDiskGoesStraightToTheBox()
    {
        OpenStore();
        // A template folder already on disk skips fetching the zip, but the account file is still
        // written.
        Directory.CreateDirectory(Sa("card002"));
        Download(2);
        WaitBox();
        Assert.False(File.Exists(Sa("card002/card002.zip")));
        Assert.Contains("tester", File.ReadAllText(Sa("card002/Account")));
    }

    [Fact]
    public void Download_CloseStopsItAndFreesTheSlot()
    {
        OpenStore();
        Download(3);
        HostApp.Run("click " + Store + "DownloadProgressImage/CloseButton");
        // 150 frames give the stopped download time to write anything, and nothing appears.
        HostApp.Run("frames 150");
        Assert.False(Directory.Exists(Sa("card003")));
        Assert.Equal("下载", Label(Slots + "3/DownlondButton/DownlondText"));
        Assert.True(Find(Slots + "3/DownlondButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Download_RefusesPathNamesAndStopsOnServerErrors()
    {
        OpenStore();
        // Slot 5's button is handed a URL the server does not have; clicking the slot then logs
        // the 404.
        Ui.OnClickDownlond(Find(Slots + "5/DownlondButton"), "http://127.0.0.1:8765/sample/zip/nosuch.zip", "nosuch.zip", new byte[0]);
        UntilLog("click " + Slots + "5/DownlondButton", "404 Not Found");
        HostApp.Run("click " + Store + "DownloadProgressImage/CloseButton");
        // A file name that contains ".." is refused by name; no folder or down.txt is left by
        // either failed attempt.
        Ui.OnClickDownlond(Find(Slots + "4/DownlondButton"), "http://127.0.0.1:8765/sample/zip/card004.zip", "../card004.zip", new byte[0]);
        UntilLog("click " + Slots + "4/DownlondButton", "Invalid template file name: ../card004.zip");
        Assert.False(Directory.Exists(Sa("nosuch")));
        Assert.False(File.Exists(Sa("down.txt")));
    }

    [Fact]
    public void Open_ConfirmOpensTheTemplateAsProjectAndWebsiteButtonOpensItsUrl()
    {
        OpenStore();
        Download(1);
        WaitBox();
        HostApp.Run("click " + Store + "DownloadCompleteImage/ConfirmButton");
        // Confirming opens the template as a TemplateProject rooted at its folder, with its xml
        // and identify image selected.
        Assert.Equal("TemplateProject", CommonMethod.Singleton<VersionCompatibility>.Instance.mProjectType);
        Assert.Equal(EditProjectUI.filePath + "card001/", EditProjectUI.btn_path);
        Assert.Equal(EditProjectUI.filePath + "card001/card001.xml", EditProjectUI.btn_pathorname);
        Assert.Equal("card001.png", UICreateXml.CreateInstance()._identifyData.IdentifyTexture_name);

        // Carriage returns are removed so the newline check holds whatever line ending the log
        // uses.
        Assert.Contains("OpenURL: http://127.0.0.1:8765/site/card001\n", HostApp.Run("click " + Slots + "1/ParticularsButton").Replace("\r", ""));
    }

    [Fact]
    public void Start_UnloadsOldBundlesBuildsHiddenLoadingScreenShowsLogin()
    {
        // A bundle is preloaded under "ui" so Start has one to unload; the start log names the
        // file, and the dictionary is empty afterwards.
        AssetBundleManager.assetBundleDic["ui"] = AssetBundle.LoadFromFile(Path.Combine(AppContext.BaseDirectory, "data/Assets/StreamingAssets/Assetbundles/ui/logo.assetbundle"));
        Assert.Contains("logo.assetbundle", HostApp.Start());
        Assert.Empty(AssetBundleManager.assetBundleDic);
        HostApp.Run("frames 10");
        GameObject loading = Find("Canvas/AssetBundleManager/Loading");
        Assert.NotNull(loading);
        Assert.False(loading.activeSelf);
        // The loading screen is built at a width of 1920.
        Assert.Equal(1920f, ((RectTransform)loading.transform).rect.width);
        Assert.True(Find("Canvas/LoginAccountUI/LoginAccountObj").activeSelf);
        Assert.True(LoginAccountUI.Instance.enabled);
        Assert.Same(Find("Canvas/LoginAccountUI/LoginAccountObj/AccountInputField").GetComponent<InputField>(), LoginAccountUI.accountInputField);
        Assert.False(LoginAccountUI.IsVIP);

        // After both calls, a loading object exists under Canvas and one is found by the bare
        // name.
        HostApp.Run("call AssetBundleManager.GetName loading");
        HostApp.Run("call AssetBundleManager.GetObjName loading");
        Assert.NotNull(Find("Canvas/loading"));
        Assert.NotNull(Find("loading"));
    }

    [Fact]
    public void CardTemplate_ZipsTheFolderAndImportsItBack()
    {
        HostApp.Start();
        // The sample template folder that the Jieya buttons zip and import.
        string card = EditProjectUI.filePath + "AR名片模板";
        HostApp.Run("click Canvas/Jieya/ZipButton");
        string zip = Path.Combine(Application.dataPath, "AR名片模板.zip");
        using (ZipArchive a = ZipFile.OpenRead(zip))
        {
            Assert.Contains(a.Entries, e => e.FullName == "AR名片模板/AR名片模板.xml");
        }

        // The folder is deleted so that import must rebuild it, with its sub-folders, from the
        // zip.
        Directory.Delete(card, true);
        HostApp.Run("click Canvas/Jieya/ImportButton");
        Assert.True(File.Exists(card + "/AR名片模板.xml"));
        foreach (string d in new[] { "Texture", "Source", "ABModel", "Model", "Avi", "Data" })
        {
            Assert.True(Directory.Exists(card + "/" + d), d);
        }
        Assert.NotEmpty(Directory.GetFiles(card + "/Texture"));
        Assert.NotEmpty(Directory.GetFiles(card + "/Source"));
        Assert.NotEmpty(Directory.GetFiles(card + "/Model"));
        Assert.NotEmpty(Directory.GetFiles(card + "/Avi"));
        Assert.Equal(card + "/", EditProjectUI.btn_path);
        Assert.Equal(card + "/AR名片模板.xml", EditProjectUI.btn_pathorname);
    }
}
