/*
 * Subscribes on Start to HideEventManger.HideEvent and sets this object's active state to the
 * event's bool, staying subscribed while inactive until destroyed.
 */
using UnityEngine;

public class ShowGameobj : MonoBehaviour
{
    public int layer;
    public bool mShow = true;
    /// <summary>
    /// 是否是AR中的模型
    /// </summary>
    public bool mIsAR = false;

    // Use this for initialization
    void Start()
    {
        HideEventManger.HideEvent += new HideEventManger.HideDeletegate(Hide);
    }

    public void Hide(bool info)
    {
        gameObject.SetActive(info);

    }
    private void OnDestroy()
    {
        HideEventManger.HideEvent -= new HideEventManger.HideDeletegate(Hide);
    }
}
