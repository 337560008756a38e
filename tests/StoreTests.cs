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
    public readonly StoreServer.Server Server;

    public StoreServerFixture()
    {
        // Another test run may hold the port for a while.
        for (int i = 0; Server == null; i++)
        {
            try { Server = StoreServer.Server.Start(8765, Path.Combine(AppContext.BaseDirectory, "catalog")); }
            catch (HttpListenerException) when (i < 200) { Thread.Sleep(250); }
        }
    }

    public void Dispose()
    {
        Server.Dispose();
    }
}

[Collection("host")]
public class StoreTests : IClassFixture<StoreServerFixture>
{
    const string Store = "Canvas/AssetStoreUI/";
    const string Grid = Store + "AddressUI/PageGrid/Grid/";
    const string Slots = Store + "Scroll View/Viewport/Content/Button(Clone)#";
    static readonly HttpClient http = new HttpClient();

    static GameObject Find(string path)
    {
        return HostApp.Find(path);
    }

    [Fact]
    public void Start_UnloadsOldBundlesBuildsHiddenLoadingScreenShowsLogin()
    {
        AssetBundleManager.assetBundleDic["ui"] = AssetBundle.LoadFromFile(Path.Combine(AppContext.BaseDirectory, "data/Assets/StreamingAssets/Assetbundles/ui/logo.assetbundle"));
        Assert.Contains("logo.assetbundle", HostApp.Start());
        Assert.Empty(AssetBundleManager.assetBundleDic);
        HostApp.Run("frames 10");
        GameObject loading = Find("Canvas/AssetBundleManager/Loading");
        Assert.NotNull(loading);
        Assert.False(loading.activeSelf);
        Assert.True(Find("Canvas/LoginAccountUI/LoginAccountObj").activeSelf);
        Assert.True(LoginAccountUI.Instance.enabled);
        Assert.Same(Find("Canvas/LoginAccountUI/LoginAccountObj/AccountInputField").GetComponent<InputField>(), LoginAccountUI.accountInputField);
        Assert.False(LoginAccountUI.IsVIP);

        HostApp.Run("call AssetBundleManager.GetName loading");
        HostApp.Run("call AssetBundleManager.GetObjName loading");
        Assert.NotNull(Find("Canvas/loading"));
        Assert.NotNull(Find("loading"));
    }

    static JsonData List(string form)
    {
        HttpResponseMessage r = http.PostAsync("http://127.0.0.1:8765/sample/list", new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
        Assert.Equal(HttpStatusCode.OK, r.StatusCode);
        return JsonMapper.ToObject(r.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void Server_PagesAndFiltersTheCatalog()
    {
        JsonData last = List("showCount=15&currentPage=10&categoryId=1002");
        Assert.Equal(10, (int)last["page"]["totalPage"]);
        Assert.Equal(14, last["data"].Count);
        Assert.Null(last["data"][13]["url"]);
        Assert.Equal(0, List("showCount=15&currentPage=11&categoryId=1002")["data"].Count);
        Assert.Equal(2, (int)List("showCount=15&currentPage=1&categoryId=1001")["page"]["totalPage"]);
        Assert.Equal(0, (int)List("showCount=15&currentPage=1&categoryId=9")["page"]["totalPage"]);
        JsonData all = List("showCount=50&currentPage=4");
        Assert.Equal(4, (int)all["page"]["totalPage"]);
        Assert.Equal("MR展厅20", (string)all["data"][18]["sampleName"]);
    }

    [Fact]
    public void Server_RefusesBadFieldsUnknownSamplesAndPathsOutsideTheCatalog()
    {
        Func<HttpResponseMessage, HttpStatusCode> s = r => r.StatusCode;
        Assert.Equal(HttpStatusCode.BadRequest, s(http.PostAsync("http://127.0.0.1:8765/sample/list", new StringContent("currentPage=1")).Result));
        Assert.Equal(HttpStatusCode.BadRequest, s(http.PostAsync("http://127.0.0.1:8765/sample/list", new StringContent("showCount=0&currentPage=1")).Result));
        Assert.Equal(HttpStatusCode.NotFound, s(http.GetAsync("http://127.0.0.1:8765/sample/zip/nosuch.zip").Result));
        Assert.Equal(HttpStatusCode.NotFound, s(http.GetAsync("http://127.0.0.1:8765/..%2fStoreServer.dll").Result));
        using (ZipArchive zip = new ZipArchive(http.GetStreamAsync("http://127.0.0.1:8765/sample/zip/card007.zip").Result))
        {
            Assert.Contains("card007/card007.xml", zip.Entries.Select(e => e.FullName));
        }
    }
}
