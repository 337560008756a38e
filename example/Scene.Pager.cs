using System.Collections.Generic;
using TurningNamespace;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pager bar (arrows, page items, jump box, Go, total) and the three test buttons.
/// </summary>
public static partial class Scene
{
    static void Build_03_Pager()
    {
        // The bar's row: left arrow, the inactive page item template, right arrow (fixed children);
        // page items go in after the first two.
        const string bar = "Canvas/Pager/Content/";
        Turning turning = Add<Turning>("Canvas/Pager");
        turning.leftButton = Add<Button>(bar + "LeftButton");
        Text(bar + "LeftButton/Text", "<");
        Button item = Add<Button>(bar + "PageItem");
        Text(bar + "PageItem/Text", "1");
        Add<PageItem>(bar + "PageItem").mPageItemBtn = item;
        item.gameObject.SetActive(false);
        turning.rightButton = Add<Button>(bar + "RightButton");
        Text(bar + "RightButton/Text", ">");
        turning.prefabObj = item.gameObject;
        turning.fatherobj = Make("Canvas/Pager/Content").transform;
        turning.contentmap = new List<Transform> { turning.leftButton.transform, item.transform, turning.rightButton.transform };
        turning.mPageItemsList = new List<PageItem>();
        turning.totalpage = Text("Canvas/Pager/TotalText", "共0页，跳转至:");
        turning.shuru = EditorField("Canvas/Pager/InputField");
        turning.Gotobtn = Add<Button>("Canvas/Pager/GoButton");
        Text("Canvas/Pager/GoButton/Text", "Go");

        // Three buttons that fill the bar with 1000, 10 and 6 pages.
        test t = Add<test>("PagerTest");
        t.mTurning = turning;
        t.btn1 = Add<Button>("Canvas/PagerTest/Btn1");
        t.btn2 = Add<Button>("Canvas/PagerTest/Btn2");
        t.btn3 = Add<Button>("Canvas/PagerTest/Btn3");
        t.btn1.onClick.AddPersistentListener(t.OnClickbtn1);
        t.btn2.onClick.AddPersistentListener(t.OnClickbtn2);
        t.btn3.onClick.AddPersistentListener(t.OnClickbtn3);
    }
}
