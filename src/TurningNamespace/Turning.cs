/*
 * Paging control that keeps the current page mIndex and the page count mCount. It builds a row of
 * page-number items from prefabObj under fatherobj, and when there are more pages than buttons it
 * adds two "..." objects. The arrows, the go-to field and the static OnClickBtnEvent all lead to
 * JumpPageNumber, which clamps the page, sets the arrow states, writes the input field, relabels
 * and marks the items through ShowPageObj, and raises PageTurnEvent. Init must set the page count
 * before SetButtonCount builds the row. Update keeps the typed page inside range every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace TurningNamespace
{
    public class Turning : MonoBehaviour
    {
        public Button leftButton; //上翻按钮
        public Button rightButton; //下翻按钮
        public int mIndex = 0; //当前页面从1 到Count    
        public InputField shuru;  //输入跳转页码 
        public Button Gotobtn;  //跳转按钮
        public Text totalpage;  //总页数
        public GameObject prefabObj;  //克隆的按钮
        public Transform fatherobj;  //父对象，所有物体克隆在这里
        public int mCount = 0;  //总共按钮数目


        /// <summary>
        /// Kept in left-to-right order. ShowPageObj compares neighbouring Index values to place the
        /// ellipses, and rewrites those values when the window of shown pages moves.
        /// </summary>
        public List<PageItem> mPageItemsList;//动态创建的按钮，也就是要显示的按钮
        /// <summary>
        /// Null until SetButtonCount builds a row with fewer buttons than pages, and set back to
        /// null by Rest. ShowPageObj shows an ellipsis only where the labels on either side of it
        /// are not consecutive.
        /// </summary>
        private GameObject mLeftEllipsis; //左边省略号
        private GameObject mRightEllipsis;//右边省略号
        /// <summary>
        /// Children of fatherobj found in this list are spared by the destroy loops in Rest and
        /// SetButtonCount; every other child is treated as a generated item.
        /// </summary>
        public List<Transform> contentmap;//克隆父对象容器

        /// <summary>
        /// 一次显示多少个按钮
        /// </summary>
        public int mButtonCount = 6;

        /// <summary>
        /// 初始化
        /// </summary>
        void Start()
        {
            leftButton.onClick.AddListener(() => PageUp());
            rightButton.onClick.AddListener(() => PageDown());
            Gotobtn.onClick.AddListener(() => GotoIndex());
            // Matched by the removal in OnDestroy.
            TurningEvent.OnClickBtnEvent += ThisOnClickBtnEvent;
        }

        /// <summary>
        /// 限制输入
        /// </summary>
        void ThisXianzhi()
        {
            // A half-typed or non-numeric entry makes int.Parse throw; the catch leaves the text
            // as typed until it parses. A number beyond int range is clamped like any other.
            try
            {
                if (!String.IsNullOrEmpty(shuru.text))
                {
                    // With no pages no entry is valid, so the field is pinned to "0".
                    if (mCount == 0)
                    {
                        if (shuru.GetComponent<InputField>() != null)
                        {
                            shuru.GetComponent<InputField>().text = "0";
                        }
                        return;
                    }
                    int CurCount = int.Parse(shuru.text);
                    // Returning here leaves a valid entry untouched instead of rewriting the text
                    // every frame.
                    if (CurCount >= 1 && CurCount <= mCount)
                    {
                        return;
                    }
                    // Out-of-range values are clamped. With mCount 10, typing 25 becomes 10, and
                    // typing -3 or 0 becomes 1.
                    if (CurCount <= 0)
                    {
                        CurCount = 1;
                    }
                    else if (CurCount >= mCount)
                    {
                        CurCount = mCount;
                    }
                    if (shuru.GetComponent<InputField>() != null)
                    {
                        shuru.GetComponent<InputField>().text = CurCount.ToString();
                    }
                }
            }
            catch (OverflowException)
            {
                shuru.text = shuru.text.StartsWith("-") ? "1" : mCount.ToString();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 持续更新
        /// </summary>
        void Update()
        {
            // Because the clamp runs every frame, the field is corrected while the user types,
            // before GotoIndex reads it.
            ThisXianzhi();
        }


        /// <summary>
        /// 重置
        /// </summary>
        public void Rest()
        {
            // Returns the control to its empty state: both arrows disabled, zero pages, and the
            // field showing 0.
            leftButton.interactable = false;
            rightButton.interactable = false;
            mIndex = 0;
            mCount = 0;
            if (totalpage != null)
            {
                totalpage.text = "共" + mCount + "页，跳转至:";
            }
            if (shuru != null)
            {
                if (shuru.GetComponent<InputField>() != null)
                {
                    shuru.GetComponent<InputField>().text = mIndex.ToString();
                }
            }
            //删除父对象下动态创建的游戏物体
            foreach (Transform child in fatherobj)
            {
                if (!contentmap.Contains(child))
                {
                    Destroy(child.gameObject);
                }
            }
            mPageItemsList.Clear();
            // mIndex was just set to 0, so mButtonCount becomes 0 here.
            mButtonCount = mIndex;
            mLeftEllipsis = null;
            mRightEllipsis = null;
        }
        /// <summary>
        /// 初始化 (当前页和总页数)
        /// </summary>
        /// <param name="currentIndex"></param>
        /// <param name="count"></param>
        public void Init(int currentIndex, int count)
        {
            // An out-of-range start page still records the count but falls back to page 1 and
            // returns without refreshing. For example, Init(5, 3) leaves mIndex 1 and mCount 3,
            // and the display changes on the next jump or SetButtonCount.
            if (currentIndex > count)
            {
                mIndex = 1;
                mCount = count;
                return;
            }
            if (currentIndex < 0)
            {
                mIndex = 1;
                mCount = count;
                return;
            }
            if (count < 0)
            {
                return;
            }
            // Both values are stored before JumpPageNumber, which clamps against mCount. A start
            // of 0 gets this far and is raised to 1 there.
            mIndex = currentIndex;
            mCount = count;
            JumpPageNumber(mIndex);
        }
        /// <summary>
        /// 上翻页
        /// </summary>
        void PageUp()
        {
            Debug.Log("上一页");
            // Steps back one page. With mCount 10, page 3 becomes 2, page 1 stays 1, and a value
            // above mCount is pulled down to mCount.
            if (mIndex >= 2 && mIndex <= mCount)
            {
                mIndex = mIndex - 1;
            }
            else if (mIndex <= 1)
            {
                mIndex = 1;
            }
            else if (mIndex >= mCount)
            {
                mIndex = mCount;
            }
            // JumpPageNumber runs even when the page did not change, so the display refreshes and
            // PageTurnEvent fires on every press.
            JumpPageNumber(mIndex);
        }

        /// <summary>
        /// 下翻页
        /// </summary>
        void PageDown()
        {
            Debug.Log("下一页");
            // Steps forward one page. With mCount 10, page 4 becomes 5, page 10 stays 10, and a
            // value below 1 becomes 1.
            if (mIndex >= 1 && mIndex <= mCount - 1)
            {
                mIndex = mIndex + 1;
            }
            else if (mIndex < 1)
            {
                mIndex = 1;
            }
            else if (mIndex >= mCount)
            {
                mIndex = mCount;
            }
            JumpPageNumber(mIndex);
        }


        /// <summary>
        /// 跳转
        /// </summary>
        /// <param name="index"></param>
        public void JumpPageNumber(int index)
        {
            if (index <= 0)
            {
                mIndex = 1;
            }
            mIndex = index;
            // Clamps into 1..mCount. With mCount 10, 0 gives 1, 15 gives 10, and 4 stays 4.
            if (mIndex <= 1)
            {
                mIndex = 1;
            }
            else if (mIndex >= mCount)
            {
                mIndex = mCount;
            }
            else
            {
                mIndex = index;
            }
            // When mCount is 0, the clamp leaves mIndex at 1, this check fails, and the arrow
            // states stay as they were.
            if (mIndex >= 1 && mIndex <= mCount)
            {
                // A single page disables both arrows. The last page allows only going back, the
                // first page only going forward, and any page between allows both.
                if (mCount == 1)
                {
                    if (leftButton != null)
                    {
                        leftButton.interactable = false;
                    }
                    if (rightButton != null)
                    {
                        rightButton.interactable = false;
                    }
                }
                else if (mIndex == mCount)
                {
                    if (leftButton != null)
                    {
                        leftButton.interactable = true;
                    }
                    if (rightButton != null)
                    {
                        rightButton.interactable = false;
                    }
                }
                else if (mIndex == 1)
                {
                    if (leftButton != null)
                    {
                        leftButton.interactable = false;
                    }
                    if (rightButton != null)
                    {
                        rightButton.interactable = true;
                    }
                }
                else
                {
                    if (leftButton != null)
                    {
                        leftButton.interactable = true;
                    }
                    if (rightButton != null)
                    {
                        rightButton.interactable = true;
                    }
                }
            }
            // The field and items are updated before PageTurnEvent is raised, so listeners see the
            // final page.
            show(mIndex);
            ShowPageObj(mIndex);
            TurningEvent.CallOnPageTurnEvent(mIndex);
        }
        /// <summary>
        /// 主动单击外部按钮事件的响应
        /// </summary>
        /// <param name="index">单击的按钮的索引</param>
        private void ThisOnClickBtnEvent(int index)
        {
            Debug.Log("单击按钮事件");
            mIndex = index;
            // Marks the clicked page by making its button non-interactable and every other item
            // interactable. JumpPageNumber then clamps the index and redoes the layout.
            // SetButtonCount also calls this method with page 1.
            if (mPageItemsList != null)
            {
                foreach (PageItem item in mPageItemsList)
                {
                    if (item.Index == mIndex)
                    {
                        item.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        item.GetComponent<Button>().interactable = true;
                    }
                }
            }
            JumpPageNumber(mIndex);
        }
        /// <summary>
        /// 跳转某一页
        /// </summary>
        public void GotoIndex()
        {
            Debug.Log("跳转按钮");
            // Empty or non-numeric text gives 0, which JumpPageNumber turns into page 1. Update
            // normally keeps the text numeric and in range.
            int index = 0;
            int.TryParse(shuru.text, out index);
            JumpPageNumber(index);
        }

        /// <summary>
        /// 显示当前页和总共页数
        /// </summary>
        /// <param name="index"></param>
        void show(int index)
        {
            // Rewrites the total-pages label from mCount and puts the given page into the input
            // field, which Update then keeps in range.
            if (totalpage != null)
            {
                totalpage.text = "共" + mCount + "页，跳转至:";
            }
            if (shuru != null)
            {
                if (shuru.GetComponent<InputField>() != null)
                {
                    shuru.GetComponent<InputField>().text = index.ToString();
                }
            }
        }
        /// <summary>
        /// 显示页码和 “...”（省略号）
        /// </summary>
        void ShowPageObj(int index)
        {
            try
            {
                // Throughout this method, a non-interactable item marks the current page.
                if (mPageItemsList == null)
                {
                    return;
                }
                if (mPageItemsList.Count == 0)
                {
                    return;
                }
                // A single item can only be the current page.
                if (mPageItemsList.Count == 1)
                {
                    mPageItemsList[0].GetComponent<Button>().interactable = false;
                    return;
                }
                #region 一次显示多少个按钮跳转数目等点总页数
                // SetButtonCount sets mButtonCount equal to mCount whenever every page fits. So
                // this branch covers layouts built without ellipses, where only the marking needs
                // updating.
                if (mButtonCount == mCount)
                {
                    Debug.Log("一次显示多少个按钮跳转数目等于总页数");
                    if (mPageItemsList != null)
                    {
                        foreach (PageItem item in mPageItemsList)
                        {
                            if (item.Index == index)
                            {
                                item.GetComponent<Button>().interactable = false;
                            }
                            else
                            {
                                item.GetComponent<Button>().interactable = true;
                            }
                        }
                    }
                    return;
                }
                #endregion

                #region 按跳转
                //当前编号在第一个
                if (index == 1)
                {
                    Debug.Log("编号在第一个");
                    // If the first two labels are consecutive, the row already starts at page 1
                    // and only the marking changes.
                    if (mPageItemsList[1].Index - mPageItemsList[0].Index == 1)
                    {
                        for (int i = 0; i < mPageItemsList.Count; i++)
                        {
                            if (mPageItemsList[i].Index == index)
                            {
                                mPageItemsList[i].GetComponent<Button>().interactable = false;
                            }
                            else
                            {
                                mPageItemsList[i].GetComponent<Button>().interactable = true;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the labels reset to 1..n-1, with the last slot showing mCount.
                        // With 6 items and 1000 pages they become 1, 2, 3, 4, 5, 1000.
                        for (int i = 0; i < mPageItemsList.Count; i++)
                        {
                            if (i == mPageItemsList.Count - 1)
                            {
                                mPageItemsList[i].Index = mCount;
                            }
                            else
                            {
                                mPageItemsList[i].Index = i + 1;
                            }
                        }
                        foreach (PageItem item in mPageItemsList)
                        {
                            if (item.Index == index)
                            {
                                item.GetComponent<Button>().interactable = false;
                            }
                            else
                            {
                                item.GetComponent<Button>().interactable = true;
                            }
                        }
                        // Each ellipsis is shown only where its neighbouring labels jump. In the
                        // example above, 5 to 1000 shows the right one, and 1 to 2 hides the left
                        // one.
                        if (mPageItemsList[mPageItemsList.Count - 1].Index - mPageItemsList[mPageItemsList.Count - 2].Index == 1)
                        {
                            mRightEllipsis.SetActive(false);
                        }
                        else
                        {
                            mRightEllipsis.SetActive(true);
                        }
                        if (mPageItemsList[1].Index - mPageItemsList[0].Index == 1)
                        {
                            mLeftEllipsis.SetActive(false);
                        }
                        else
                        {
                            mLeftEllipsis.SetActive(true);
                        }
                    }
                }
                //当前编号在最后一个
                else if (index == mCount)
                {
                    Debug.Log("编号在最后一个");
                    if (mPageItemsList[mPageItemsList.Count - 1].Index - mPageItemsList[mPageItemsList.Count - 1].Index == 1)
                    {
                        for (int i = 0; i < mPageItemsList.Count; i++)
                        {
                            if (mPageItemsList[i].Index == index)
                            {
                                mPageItemsList[i].GetComponent<Button>().interactable = false;
                            }
                            else
                            {
                                mPageItemsList[i].GetComponent<Button>().interactable = true;
                            }
                        }
                    }
                    else
                    {
                        // Builds labels for the end of the range: the last slot gets mCount, the
                        // first gets 1, and slot i gets mCount - i. With 6 items and 1000 pages
                        // that gives 1000, 996, 997, 998, 999, 1 before sorting.
                        List<int> temp = new List<int>();
                        for (int i = mPageItemsList.Count - 1; i >= 0; i--)
                        {
                            if (i == mPageItemsList.Count - 1)
                            {
                                temp.Add(mCount);
                            }
                            else if (i == 0)
                            {
                                temp.Add(1);
                            }
                            else
                            {
                                temp.Add(mCount - i);
                            }
                        }
                        // Sorting gives 1, 996, 997, 998, 999, 1000, assigned slot by slot, so the
                        // left ellipsis shows and the right one hides.
                        temp.Sort();
                        for (int i = mPageItemsList.Count - 1; i >= 0; i--)
                        {
                            mPageItemsList[i].Index = temp[i];
                        }
                        foreach (PageItem item in mPageItemsList)
                        {
                            if (item.Index == index)
                            {
                                item.GetComponent<Button>().interactable = false;
                            }
                            else
                            {
                                item.GetComponent<Button>().interactable = true;
                            }
                        }
                        if (mPageItemsList[mPageItemsList.Count - 1].Index - mPageItemsList[mPageItemsList.Count - 2].Index == 1)
                        {
                            mRightEllipsis.SetActive(false);
                        }
                        else
                        {
                            mRightEllipsis.SetActive(true);
                        }
                        if (mPageItemsList[1].Index - mPageItemsList[0].Index == 1)
                        {
                            mLeftEllipsis.SetActive(false);
                        }
                        else
                        {
                            mLeftEllipsis.SetActive(true);
                        }
                    }
                }
                else
                {
                    bool isContain = false; int indexTemp = 0;
                    // Finds the slot that currently shows the target page, if there is one.
                    for (int i = 0; i < mPageItemsList.Count; i++)
                    {
                        if (mPageItemsList[i].Index == index)
                        {
                            indexTemp = i;
                            isContain = true;
                            break;
                        }
                    }
                    //中间编号
                    if (isContain && (indexTemp + 1) <= (mPageItemsList.Count - 1) && (indexTemp - 1) >= 0 && mPageItemsList[indexTemp + 1].Index - mPageItemsList[indexTemp].Index == 1
                        && mPageItemsList[indexTemp].Index - mPageItemsList[indexTemp - 1].Index == 1)
                    {
                        Debug.Log("中间");
                        foreach (PageItem item in mPageItemsList)
                        {
                            if (item.Index == index)
                            {
                                item.GetComponent<Button>().interactable = false;
                            }
                            else
                            {
                                item.GetComponent<Button>().interactable = true;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("其他");
                        //点击省略号后的按钮编号
                        List<int> temp = new List<int>();
                        temp.Clear();
                        temp.Add(1);
                        temp.Add(index);
                        temp.Add(mCount);
                        int startIndex = 0;
                        bool info = true;
                        SetEllipsis(ref temp, index, ref startIndex, ref info);
                        // Example with 6 items, 1000 pages and target 5: SetEllipsis adds 6, 4 and
                        // 7, sorting gives 1, 4, 5, 6, 7, 1000, and both ellipses show.
                        temp.Sort();
                        for (int i = 0; i < mPageItemsList.Count; i++)
                        {
                            mPageItemsList[i].Index = temp[i];
                        }

                        //点击页码
                        foreach (PageItem item in mPageItemsList)
                        {
                            if (item.Index == index)
                            {

                                item.GetComponent<Button>().interactable = false;
                            }
                            else
                            {
                                item.GetComponent<Button>().interactable = true;
                            }
                        }
                        if (mPageItemsList[mPageItemsList.Count - 1].Index - mPageItemsList[mPageItemsList.Count - 2].Index == 1)
                        {
                            mRightEllipsis.SetActive(false);
                        }
                        else
                        {
                            mRightEllipsis.SetActive(true);
                        }
                        if (mPageItemsList[1].Index - mPageItemsList[0].Index == 1)
                        {
                            mLeftEllipsis.SetActive(false);
                        }
                        else
                        {
                            mLeftEllipsis.SetActive(true);
                        }
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                // Any failure during layout is logged, and the items keep whatever state they had
                // reached.
                Debug.LogError("显示页码和省略号错误\t" + e.Message);
            }
        }

        /// <summary>
        /// 重设页码顺序
        /// </summary>
        /// <param name="temp">储存页码用的集合</param>
        /// <param name="index">当前编号</param>
        /// <param name="startIndex">起始偏移量</param>
        /// <param name="info">（true:向右偏移 false:向左偏移）</param>
        private void SetEllipsis(ref List<int> temp, int index, ref int startIndex, ref bool info)
        {
            // Recurses until temp holds mButtonCount pages, stepping alternately right and left by
            // an offset that grows by one per call. Because index carries the previous position,
            // the candidates run target+1, target-1, target+2, target-2 and so on; for target 5
            // that is 6, 4, 7, 3.
            if (temp.Count < mButtonCount)
            {
                startIndex = startIndex + 1;
                if (info)
                {
                    info = false;
                    index = index + startIndex;
                    // The last page is already seeded, so rightward candidates stop at mCount - 1.
                    // Out-of-range or duplicate candidates are skipped, but the offset still
                    // grows, so the search carries on outward.
                    if (index <= mCount - 1 && !temp.Contains(index))
                    {
                        temp.Add(index);
                    }
                    SetEllipsis(ref temp, index, ref startIndex, ref info);
                }
                else
                {
                    info = true;
                    index = index - startIndex;
                    if (index >= 1 && !temp.Contains(index))
                    {
                        temp.Add(index);
                    }
                    SetEllipsis(ref temp, index, ref startIndex, ref info);
                }
            }
        }

        /// <summary>
        /// 生成页码和“...”
        /// </summary>
        /// <param name="countitem">页码数目</param>
        public void SetButtonCount(int countitem)
        {
            // Negative counts are ignored. The row is sized against mCount, so Init must already
            // have set the page count.
            if (countitem < 0)
            {
                return;
            }
            if (mPageItemsList == null)
            {
                mPageItemsList = new List<PageItem>();
            }

            //删除父对象下动态创建的游戏物体
            foreach (Transform child in fatherobj)
            {
                if (!contentmap.Contains(child))
                {
                    Destroy(child.gameObject);
                }
            }
            mPageItemsList.Clear();


            #region 生成页码和"..."
            mButtonCount = countitem;
            //当页面按钮数目大于或等于总页数
            if (mButtonCount >= mCount)
            {
                mButtonCount = mCount;
                for (int i = 0; i < mButtonCount; i++)
                {
                    GameObject go = GameObject.Instantiate(prefabObj);
                    go.SetActive(true);
                    if (go != null)
                    {
                        PageItem item = go.GetComponent<PageItem>();
                        if (item != null)
                        {
                            item.Index = i + 1;
                            item.mIsSt = false;
                            mPageItemsList.Add(item);
                            go.transform.SetParent(fatherobj);
                            go.transform.SetSiblingIndex(i + 2);
                            go.transform.localScale = Vector3.one;
                        }
                    }
                }
            }
            //当页面按钮数目小于总页数
            else
            {
                // Otherwise the row holds mButtonCount items labelled 1..mButtonCount-1, plus
                // mCount in the last slot. With 6 buttons and 10 pages that is 1, 2, 3, 4, 5, 10.
                for (int i = 1; i <= mButtonCount; i++)
                {
                    GameObject go = GameObject.Instantiate(prefabObj);
                    PageItem item = go.GetComponent<PageItem>();
                    go.SetActive(true);
                    if (i == mButtonCount)
                    {
                        if (go != null && item != null)
                        {
                            item.Index = mCount;
                            item.mIsSt = false;
                            mPageItemsList.Add(item);
                            go.transform.SetParent(fatherobj);
                            go.transform.SetSiblingIndex(i + 1);
                            go.transform.localScale = Vector3.one;
                        }
                    }
                    else
                    {
                        if (go != null && item != null)
                        {
                            item.Index = i;
                            item.mIsSt = false;
                            mPageItemsList.Add(item);
                            go.transform.SetParent(fatherobj);
                            go.transform.SetSiblingIndex(i + 1);
                            go.transform.localScale = Vector3.one;
                        }
                    }
                }
                // The ellipses are made from the same prefab, labelled "..." and given negative
                // indices so they never equal a page number. They are not added to mPageItemsList,
                // so only ShowPageObj's SetActive calls touch them.
                mLeftEllipsis = GameObject.Instantiate(prefabObj);
                PageItem Leftitem = mLeftEllipsis.GetComponent<PageItem>();
                if (mLeftEllipsis != null && Leftitem != null)
                {
                    Leftitem.Index = -2;
                    Leftitem.mPageItemBtn.transform.Find("Text").GetComponent<Text>().text = "...";
                    Leftitem.mIsSt = true;
                    mLeftEllipsis.transform.SetParent(fatherobj);
                    // Placed just after the first page item, so it sits between pages 1 and 2.
                    int Siblingindex = mPageItemsList[0].transform.GetSiblingIndex();
                    mLeftEllipsis.transform.SetSiblingIndex(Siblingindex + 1);
                    mLeftEllipsis.transform.localScale = Vector3.one;
                }
                mRightEllipsis = GameObject.Instantiate(prefabObj);
                PageItem Rightitem = mRightEllipsis.GetComponent<PageItem>();
                mRightEllipsis.SetActive(true);
                if (mRightEllipsis != null && Rightitem != null)
                {
                    Rightitem.Index = -1;
                    Rightitem.mPageItemBtn.transform.Find("Text").GetComponent<Text>().text = "...";
                    Rightitem.mIsSt = true;
                    mRightEllipsis.transform.SetParent(fatherobj);
                    // Inserting at the last item's position pushes that item one place on, leaving
                    // the right ellipsis just before the final page.
                    int Siblingindex = mPageItemsList[mPageItemsList.Count - 1].transform.GetSiblingIndex();
                    mRightEllipsis.transform.SetSiblingIndex(Siblingindex);
                    mRightEllipsis.transform.localScale = Vector3.one;
                }
            }
            #endregion

            // The new row starts on page 1. ThisOnClickBtnEvent marks it, and JumpPageNumber
            // refreshes the arrows, the field and the item marking, then raises PageTurnEvent.
            mIndex = 1;
            ThisOnClickBtnEvent(mIndex);
        }

        /// <summary>
        /// 交互事件
        /// </summary>
        private void OnDestroy()
        {
            // Removing the handler from the static event stops it from calling into a destroyed
            // component.
            TurningEvent.OnClickBtnEvent -= ThisOnClickBtnEvent;
        }
    }
}
