using System.Collections.Generic;
using System.Linq;
using TurningNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pager bar driven by the three test buttons, its arrows, page items, jump box and
// Rest, and the windowing rules (ellipses at the start, middle and end; clamping).
[Collection("host")]
public class PagerTests
{
    const string Bar = "Canvas/Pager/Content/";

    // The bar's page items in order: label, "*" when not interactable, "(…)" when hidden.
    static string Row()
    {
        var parts = new List<string>();
        foreach (Transform c in HostApp.Find(Bar).transform)
        {
            if (c.name == "PageItem(Clone)")
            {
                string s = c.Find("Text").GetComponent<Text>().text + (c.GetComponent<Button>().interactable ? "" : "*");
                parts.Add(c.gameObject.activeSelf ? s : "(" + s + ")");
            }
        }
        return string.Join(" ", parts);
    }

    // Clicks the shown item labelled so (a page number or "...").
    static string Click(string label, int nth = 1)
    {
        List<Transform> items = HostApp.Children(HostApp.Find(Bar).transform).Where(c => c.name == "PageItem(Clone)").ToList();
        int i = items.FindIndex(c => c.gameObject.activeSelf && c.Find("Text").GetComponent<Text>().text == label && --nth == 0);
        Assert.True(i >= 0, "no item " + label);
        return HostApp.Run("click " + Bar + "PageItem(Clone)#" + (i + 1));
    }

    static string Text(string path)
    {
        GameObject go = HostApp.Find(path);
        InputField field = go.GetComponent<InputField>();
        return field != null ? field.text : go.GetComponent<Text>().text;
    }

    static bool Arrow(string name)
    {
        return HostApp.Find(Bar + name).GetComponent<Button>().interactable;
    }

    static List<int> Pages()
    {
        var pages = new List<int>();
        TurningEvent.PageTurnEvent += pages.Add;
        return pages;
    }

    [Theory]
    [InlineData("Btn1", 1000, "1* (...) 2 3 4 5 ... 1000")]
    [InlineData("Btn2", 10, "1* (...) 2 3 4 5 ... 10")]
    [InlineData("Btn3", 6, "1* 2 3 4 5 6")]
    public void TestButtonsFillTheBarAtPageOne(string button, int count, string row)
    {
        HostApp.Start();
        string log = HostApp.Run("click Canvas/PagerTest/" + button);
        Assert.Equal(row, Row());
        Assert.Equal("共" + count + "页，跳转至:", Text("Canvas/Pager/TotalText"));
        Assert.Equal("1", Text("Canvas/Pager/InputField"));
        Assert.False(Arrow("LeftButton"));
        Assert.True(Arrow("RightButton"));
        // Init and the rebuild each announce page 1; test logs both.
        Assert.Equal(2, log.Split('\n').Count(l => l.StartsWith("当前页码：\t\t1")));
    }

    [Fact]
    public void ArrowsItemsAndGoMoveThePageAndTheWindowFollows()
    {
        HostApp.Start();
        HostApp.Run("click Canvas/PagerTest/Btn1");
        List<int> pages = Pages();
        try
        {
            Assert.Contains("当前页码：\t\t2", HostApp.Run("click " + Bar + "RightButton"));
            Assert.Equal("1 (...) 2* 3 4 5 ... 1000", Row());
            Assert.True(Arrow("LeftButton"));
            Click("5");
            Assert.Equal("1 ... 4 5* 6 7 ... 1000", Row());
            HostApp.Run("set Canvas/Pager/InputField 500");
            HostApp.Run("click Canvas/Pager/GoButton");
            Assert.Equal("1 ... 499 500* 501 502 ... 1000", Row());
            HostApp.Run("click " + Bar + "LeftButton");
            Assert.Equal("1 ... 498 499* 500 501 ... 1000", Row());
            Assert.Equal("499", Text("Canvas/Pager/InputField"));
            Click("1000");
            Assert.Equal("1 ... 996 997 998 999 (...) 1000*", Row());
            Assert.True(Arrow("LeftButton"));
            Assert.False(Arrow("RightButton"));
            Assert.Equal(new[] { 2, 5, 500, 499, 1000 }, pages);
        }
        finally
        {
            TurningEvent.PageTurnEvent -= pages.Add;
        }
    }

    [Fact]
    public void TypedPageIsCorrectedAsTypedAndRestClearsTheBar()
    {
        HostApp.Start();
        HostApp.Run("click Canvas/PagerTest/Btn2");
        HostApp.Run("set Canvas/Pager/InputField 25");
        Assert.Equal("10", Text("Canvas/Pager/InputField"));
        HostApp.Run("set Canvas/Pager/InputField -3");
        Assert.Equal("1", Text("Canvas/Pager/InputField"));
        HostApp.Run("set Canvas/Pager/InputField 7");
        Assert.Equal("7", Text("Canvas/Pager/InputField"));
        HostApp.Run("set Canvas/Pager/InputField 25");
        Assert.Contains("当前页码：\t\t10", HostApp.Run("click Canvas/Pager/GoButton"));
        Assert.Equal("1 ... 6 7 8 9 (...) 10*", Row());

        HostApp.Run("call TurningNamespace.Turning.Rest");
        Assert.Equal("", Row());
        Assert.Equal("共0页，跳转至:", Text("Canvas/Pager/TotalText"));
        Assert.False(Arrow("LeftButton"));
        Assert.False(Arrow("RightButton"));
        // With no pages the box holds 0 whatever is typed.
        HostApp.Run("set Canvas/Pager/InputField 5");
        Assert.Equal("0", Text("Canvas/Pager/InputField"));
        // The bar fills again afterwards.
        HostApp.Run("click Canvas/PagerTest/Btn3");
        Assert.Equal("1* 2 3 4 5 6", Row());
    }

    [Theory]
    // Start: page 2 from the middle brings the window back to 1,2,3,4,5 (1 is not repeated).
    [InlineData("500", "2", "1 (...) 2* 3 4 5 ... 1000")]
    // Middle: a number between two consecutive neighbours only moves the highlight.
    [InlineData("5", "6", "1 ... 4 5 6* 7 ... 1000")]
    // A number at the edge of the window re-centres it: +1, -2, +3 around it.
    [InlineData("5", "7", "1 ... 6 7* 8 9 ... 1000")]
    // End: numbers past the last page are skipped, so 999 is filled from below.
    [InlineData("500", "999", "1 ... 996 997 998 999* (...) 1000")]
    // The end window re-centres from its left edge, and the right ellipsis shows again.
    [InlineData("997", "996", "1 ... 995 996* 997 998 ... 1000")]
    public void WindowAndEllipsesFollowTheCurrentPage(string from, string to, string row)
    {
        HostApp.Start();
        HostApp.Run("click Canvas/PagerTest/Btn1");
        HostApp.Run("call TurningNamespace.Turning.JumpPageNumber " + from);
        HostApp.Run("call TurningNamespace.Turning.JumpPageNumber " + to);
        Assert.Equal(row, Row());
    }

    [Fact]
    public void PagesClampToOneAndCountAndArrowsStopAtTheEnds()
    {
        HostApp.Start();
        HostApp.Run("click Canvas/PagerTest/Btn3");
        List<int> pages = Pages();
        try
        {
            // A disabled arrow does nothing.
            Assert.Equal("", HostApp.Run("click " + Bar + "LeftButton"));
            HostApp.Run("call TurningNamespace.Turning.JumpPageNumber 0");
            HostApp.Run("call TurningNamespace.Turning.JumpPageNumber 9");
            Assert.Equal("1 2 3 4 5 6*", Row());
            Assert.False(Arrow("RightButton"));
            HostApp.Run("click " + Bar + "LeftButton");
            Assert.True(Arrow("RightButton"));
            Assert.Equal(new[] { 1, 6, 5 }, pages);
        }
        finally
        {
            TurningEvent.PageTurnEvent -= pages.Add;
        }
    }

    [Fact]
    public void EllipsisClickDoesNothingAndTestStopsLoggingWhenDestroyed()
    {
        HostApp.Start();
        HostApp.Run("click Canvas/PagerTest/Btn1");
        Click("5");
        Assert.Equal("", Click("..."));
        Assert.Equal("", Click("...", 2));
        Assert.Equal("1 ... 4 5* 6 7 ... 1000", Row());
        Object.Destroy(HostApp.Find("PagerTest"));
        HostApp.Run("frames 1");
        string log = Click("6");
        Assert.Contains("单击按钮事件", log);
        Assert.DoesNotContain("当前页码", log);
    }
}
