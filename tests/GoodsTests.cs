/*
 * Drives the goods store UI inside the host against the server that StoreServerFixture runs,
 * checking categories, paging, price labels, downloads into the project folders, the buy dialog,
 * audio audition, VIP expiry and the view switch buttons. Until pumps single frames until a
 * condition holds or 20 seconds pass, and Page builds on it to wait for a loaded page by its first
 * name and slot count. Open starts the host, sets the user id and clicks the store button, so most
 * tests start from the first model page of 15 goods. Slot addresses the i-th cloned goods entry
 * under the content grid.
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
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The goods store against the store server stand-in (categories, pages, prices, download,
// buy, audition, VIP expiry) and the view switch.
[Collection("host")]
public class GoodsTests : IClassFixture<StoreServerFixture>
{
    /// <summary>
    /// Root of the store grid; T is the category area under it.
    /// </summary>
    const string G = "Canvas/EnvironmentObjUI/Mask/Grid/";
    const string T = G + "TypeContentGrid/";

    static GameObject Find(string path)
    {
        return HostApp.Find(path);
    }

    static string Slot(int i, string child)
    {
        // The #i suffix picks the i-th clone, counted from 1 as these tests use it.
        return G + "ContentMask/ContentGrid/ContentParent(Clone)#" + i + "/" + child;
    }

    static string Label(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    static void Until(Func<bool> done)
    {
        // A 20 s deadline: the loop stops as soon as done holds, and the final assert turns a
        // timeout into a failed test.
        for (DateTime end = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < end; )
        {
            HostApp.Run("frames 1");
            // The short sleep gives the server and any loading work time between frames.
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    static string[] Names()
    {
        // Only active slots count, so a short last page yields fewer names.
        return EnvironmentObjUI.Instance.goodsObjList.Where(s => s.activeSelf).Select(s => s.transform.Find("Image/NameText").GetComponent<Text>().text).ToArray();
    }

    // Waits for a page of count slots whose first one is named first, every slot filled.
    static void Page(string first, int count)
    {
        // Non-empty names wait out slots that are active but not yet filled, and the first name
        // guards against a previous page with the same count.
        Until(() => Names().Length == count && Names()[0] == first && Names().All(n => n.Length > 0));
    }

    /// <summary>Opens the store with the menu button, as the given user, and waits for its first page.</summary>
    static void Open(string user = "")
    {
        HostApp.Start();
        // Set before the click so the first request is made as this user; with buyer one item
        // shows 已购买.
        LoginAccountUI.userId = user;
        HostApp.Run("click Canvas/GoodsStoreButton");
        Page("人物01", 15);
    }

    static string Project(string rel)
    {
        // Joins a path onto the project folder that downloads unpack into.
        return EditProjectUI.btn_path + rel;
    }

    [Fact]
    public void Categories_FirstOpensTenShownUnfoldAndASubcategoryLoadsItsGoods()
    {
        Open();
        // The top categories arrive in exactly this order.
        Assert.Equal(new[] { "模型", "特效", "图片", "视频", "音效" }, DataBase.Instance.typeStrDic.Keys);
        // The current top category's button is disabled.
        Assert.False(Find(T + "TypeAGrid/模型").GetComponent<Button>().enabled);
        Assert.Equal("模型", Label(G + "LocationPathGrid/Location2/Text"));
        // Counts the 模型 subcategories whose buttons are shown.
        Func<int> shown = () => DataBase.Instance.typeStrDic["模型"].Count(c => Find(T + "TypeBGrid/" + c.CategoryName).activeSelf);
        Assert.Equal(10, shown());
        HostApp.Run("click " + T + "TypeBGrid/UnfoldButton");
        // Folded shows 10 of 12; unfolding shows all 12 and doubles the back image height from 22
        // to 44.
        Assert.Equal(12, shown());
        Assert.Equal(44f, Find(T + "TypeBBackImage").GetComponent<RectTransform>().sizeDelta.y);
        HostApp.Run("click " + T + "TypeBGrid/UnfoldButton");
        Assert.Equal(10, shown());
        Assert.Equal(22f, Find(T + "TypeBBackImage").GetComponent<RectTransform>().sizeDelta.y);

        HostApp.Run("click " + T + "TypeBGrid/动物/Text");
        // Subcategory 动物 holds two goods.
        Page("小猫1", 2);
        Assert.Equal("动物", Label(G + "LocationPathGrid/Location3/Text"));
        // Only the chosen subcategory's button is disabled.
        Assert.False(Find(T + "TypeBGrid/动物/Text").GetComponent<Button>().interactable);
        Assert.True(Find(T + "TypeBGrid/人物/Text").GetComponent<Button>().interactable);
        Assert.Equal("宠物", Label(T + "TagGrid/TagButton(Clone)#1/Text"));
        Assert.Equal("野生", Label(T + "TagGrid/TagButton(Clone)#2/Text"));
        // Its two tags fill two tag buttons and the third stays hidden.
        Assert.False(Find(T + "TagGrid/TagButton(Clone)#3").activeSelf);
    }

    [Fact]
    public void Goods_SlotsShowIconsAndPricesPagerAndEffectsLoadOtherPages()
    {
        Open("buyer");
        Assert.NotNull(Find(Slot(1, "Button")).GetComponent<Image>().sprite);
        // The slot icon is cached under Video with the server's host and port folded into the file
        // name.
        Assert.True(File.Exists(Application.dataPath + "/Video/127.0.0.1:8765_goods_image_101001.png"));
        // Slots 2 to 8: free items show 免费, paid ones a ￥ price with two decimals, and the bought
        // item 已购买.
        Assert.Equal(new[] { "免费", "免费", "￥12.50", "￥12.50", "￥16.00", "￥9.90", "已购买" }, Enumerable.Range(2, 7).Select(i => Label(Slot(i, "InfoText"))));
        // Slot 6 is discounted: ￥16.00 from ￥20.00 at 8折; slot 4 has no discount line.
        Assert.Equal("原价￥20.00 8折", Label(Slot(6, "DiscountText")));
        Assert.False(Find(Slot(4, "DiscountText")).activeSelf);
        Assert.Equal("购买", Label(Slot(4, "DownLoadButton/Text")));
        // Paid items offer 购买, bought ones 下载.
        Assert.Equal("下载", Label(Slot(8, "DownLoadButton/Text")));
        // 15 goods a page over 3 pages.
        Assert.Equal("共3页，跳转至:", Label(G + "PageGrid/TotalText"));

        HostApp.Run("click " + G + "PageGrid/Content/PageItem(Clone)#3");
        // Page 3 holds the last 8 models, so there are 15 + 15 + 8 = 38 in all.
        Page("模型23", 8);
        HostApp.Run("click " + T + "EffectGrid/EffectToggle3");
        // Effect toggle 3 narrows the list to 3 goods on one page; toggle 2 brings the full list
        // back, with 折扣人物 third.
        Page("动作人物", 3);
        Assert.Equal("共1页，跳转至:", Label(G + "PageGrid/TotalText"));
        HostApp.Run("click " + T + "EffectGrid/EffectToggle2");
        Page("人物01", 15);
        Assert.Equal("折扣人物", Names()[2]);
    }

    [Fact]
    public void Download_UnpacksIntoTheFolderOfItsTypeAndShowsDoneOrAlreadyThere()
    {
        Open();
        // A folder already present for the first effect makes its slot report 已下载 later on.
        Directory.CreateDirectory(Project("Particle/fire1"));
        foreach (int i in new[] { 1, 3 })
        {
            HostApp.Run("click " + Slot(i, "DownLoadButton"));
            // The button hides as soon as its download starts.
            Assert.False(Find(Slot(i, "DownLoadButton")).activeSelf);
        }
        // The two downloads may finish in either order.
        Until(() => Find(Slot(3, "CompleteImage")).activeSelf && Find(Slot(1, "CompleteImage")).activeSelf);
        Assert.Equal("下载完成", Label(Slot(1, "CompleteImage/Text")));
        // Models unpack under Model, the action item under ABModel.
        Assert.True(File.Exists(Project("Model/renwu01/renwu01.fbx")));
        Assert.True(File.Exists(Project("ABModel/dongzuo/dongzuo.assetbundle")));

        HostApp.Run("click " + T + "TypeAGrid/特效");
        Page("篝火1", 2);
        Assert.Equal("已下载", Label(Slot(1, "CompleteImage/Text")));
        // The second effect, with no folder yet, still offers download.
        Assert.True(Find(Slot(2, "DownLoadButton")).activeSelf);
        HostApp.Run("click " + T + "TypeAGrid/图片");
        Page("风景1", 2);
        HostApp.Run("click " + Slot(2, "DownLoadButton"));
        Until(() => Find(Slot(2, "CompleteImage")).activeSelf);
        // The picture is stored byte-for-byte as the server's file, named view2.png under Texture.
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "catalog/images/board.png")), File.ReadAllBytes(Project("Texture/view2.png")));
        HostApp.Run("click " + T + "TypeAGrid/视频");
        Page("宣传片", 1);
        HostApp.Run("click " + Slot(1, "DownLoadButton"));
        // Videos go to Avi; only the file's appearance is awaited.
        Until(() => File.Exists(Project("Avi/promo.mp4")));
    }

    [Fact]
    public void Buy_ShowsTheItemInTheDialogAndNothingBecomesBought()
    {
        Open();
        HostApp.Run("click " + Slot(6, "DownLoadButton"));
        GameObject dialog = Find("Canvas/PayCOnfirmUI");
        Assert.Equal("折扣人物", Label("Canvas/PayCOnfirmUI/NameText"));
        Assert.Equal("￥16.00", Label("Canvas/PayCOnfirmUI/PriceText"));
        Assert.Equal("原价￥20.00 8折", Label("Canvas/PayCOnfirmUI/DiscountText"));
        // The dialog scales in and loads its picture over later frames.
        Until(() => dialog.transform.localScale == Vector3.one && Find("Canvas/PayCOnfirmUI/Image").GetComponent<RawImage>().texture != null);

        HostApp.Run("click Canvas/PayCOnfirmUI/PayButton");
        // Pay opens a second confirmation, and confirm hides it again.
        Assert.Equal(Vector3.one, Find("Canvas/payconfirm").transform.localScale);
        HostApp.Run("click Canvas/payconfirm/s/confirm");
        Assert.Equal(Vector3.zero, Find("Canvas/payconfirm").transform.localScale);
        // The page reloads unchanged: still priced, still 购买, and nothing was unpacked for it.
        Page("人物01", 15);
        Assert.Equal("￥16.00", Label(Slot(6, "InfoText")));
        Assert.Equal("购买", Label(Slot(6, "DownLoadButton/Text")));
        Assert.False(Directory.Exists(Project("Model/zhekou")));
    }

    [Fact]
    public void Audition_FetchesEachMp3OnceRecordsItAndPlaysIt()
    {
        Open();
        string audio = Application.streamingAssetsPath + "/Audio/";
        HostApp.Run("click " + T + "TypeAGrid/音效");
        Page("轻音乐1", 3);
        // Counts the entries in the record's SoundEffectList, or 0 before the record exists.
        Func<int> recorded = () => File.Exists(audio + "Recod.txt") ? JsonMapper.ToObject(File.ReadAllText(audio + "Recod.txt"))["SoundEffectList"].Count : 0;
        // The three audio goods are fetched and recorded without any click.
        Until(() => recorded() == 3);
        MediaPlayer player = Find(Slot(1, "AuditionButton/Media")).GetComponent<MediaPlayer>();
        string path = player.m_VideoPath;
        // The player points at the local audio folder, with the clip lasting 3000 ms.
        Assert.StartsWith(audio, path);
        Assert.Equal(3000f, player.GetallTime());
        HostApp.Run("click " + Slot(1, "AuditionButton"));
        Assert.True(player.Control.IsPlaying());

        HostApp.Run("click " + T + "TypeAGrid/模型");
        Page("人物01", 15);
        HostApp.Run("click " + T + "TypeAGrid/音效");
        Page("轻音乐1", 3);
        HostApp.Run("frames 60");
        // Leaving and coming back must not fetch again: same path, still three records.
        Assert.Equal(path, player.m_VideoPath);
        Assert.Equal(3, recorded());
        Assert.Equal(7, Directory.GetFiles(audio).Length);   // three zips, three clips, the record
    }

    [Fact]
    public void VipExpiry_TurnsVipOffAndReloadsWithPaidPrices()
    {
        HostApp.Start();
        // VIP is set before the store is opened.
        LoginAccountUI.IsVIP = true;
        HostApp.Run("click Canvas/GoodsStoreButton");
        Page("人物01", 15);
        Assert.Equal("免费", Label(Slot(7, "InfoText")));
        // VIP prices: slot 7 free, slot 6 at ￥10.00.
        Assert.Equal("￥10.00", Label(Slot(6, "InfoText")));
        // An expiry one tick in the past; a single frame is enough for VIP to turn off.
        LoginAccountUI.mVipOverTime = DateTime.Now.Ticks - 1;
        HostApp.Run("frames 1");
        Assert.False(LoginAccountUI.IsVIP);
        // The page reloads with regular prices: ￥9.90 and ￥16.00.
        Page("人物01", 15);
        Assert.Equal("￥9.90", Label(Slot(7, "InfoText")));
        Assert.Equal("￥16.00", Label(Slot(6, "InfoText")));
    }

    [Fact]
    public void ViewSwitch_ReleasesAndInitsTheStoreAndDisablesOnlyTheCurrentButton()
    {
        Open();
        const string U = "Canvas/UIScene/";
        Func<string, bool> on = b => Find(U + b).GetComponent<Button>().interactable;
        Func<Rect> view = () => lightCamera.fc.GetComponent<Camera>().rect;
        Assert.True(Find(U + "EnvironmentButton").activeSelf);
        Assert.False(on("EnvironmentButton"));
        Assert.True(on("SceneButton"));
        Assert.False(Find(U + "BackImage2").activeSelf);
        // With the store shown, the fc camera's viewport has zero width.
        Assert.Equal(0f, view().width);

        HostApp.Run("click " + U + "SceneButton");
        // The scene button hides the store by scale and gives the camera the full width.
        Assert.Equal(Vector3.zero, Find("Canvas/EnvironmentObjUI").transform.localScale);
        Assert.Equal(1f, view().width);
        Assert.True(Find(U + "BackImage2").activeSelf && on("EnvironmentButton") && !on("SceneButton"));
        HostApp.Run("click " + U + "EnvironmentButton");
        Assert.Equal(Vector3.one, Find("Canvas/EnvironmentObjUI").transform.localScale);
        Assert.Equal(0f, view().width);
        // Only the button of the current view is disabled.
        Assert.True(!on("EnvironmentButton") && on("SceneButton") && on("VideoWarehouseButton"));
        HostApp.Run("call UIScene.VideosClicked");   // its button stays hidden: only Init shows one
        Assert.True(on("EnvironmentButton") && on("SceneButton") && !on("VideoWarehouseButton"));

        // A new category tree rebuilds the category buttons when the store is shown again.
        DataBase.Instance.typeStrDic = new Dictionary<string, List<DataBase.LableContent>> { { "风光", new List<DataBase.LableContent> { new DataBase.LableContent { CategoryName = "风景", CategoryId = "301" } } } };
        // Showing the store again rebuilds from the replaced dictionary: 风光 appears and 模型 is
        // gone.
        HostApp.Run("click " + U + "EnvironmentButton");
        Assert.NotNull(Find(T + "TypeAGrid/风光"));
        Assert.Null(Find(T + "TypeAGrid/模型"));
    }
}
