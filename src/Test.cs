/*
 * Demo driver for the paging control. Each of three handlers loads a page count of 1000, 10 or 6,
 * starting on page 1, then builds a six-button row. Every page change is logged.
 */
using UnityEngine;
using UnityEngine.UI;

public class test : MonoBehaviour
{
    public Button btn1;
    public Button btn2;
    public Button btn3;
    public TurningNamespace.Turning mTurning;
    void Start()
    {
        TurningNamespace.TurningEvent.PageTurnEvent += PageTurnEvent;
    }

    public void OnClickbtn1()
    {
        // Init comes first, because SetButtonCount sizes the row against mCount.
        mTurning.Init(1, 1000);
        mTurning.SetButtonCount(6);
    }
    public void OnClickbtn2()
    {
        mTurning.Init(1, 10);
        mTurning.SetButtonCount(6);
    }
    public void OnClickbtn3()
    {
        mTurning.Init(1, 6);
        mTurning.SetButtonCount(6);
    }
    /// <summary>
    /// 页码更改事件
    /// </summary>
    /// <param name="index"></param>
    private void PageTurnEvent(int index)
    {
        Debug.Log("当前页码：\t\t" + index);
    }

    void OnDestroy()
    {
        TurningNamespace.TurningEvent.PageTurnEvent -= PageTurnEvent;
    }
}
