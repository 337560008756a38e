/*
 * Watches the lock icon colour of one hierarchy row and reports lock changes through
 * HierarchyUI.CallChangeAttributeEvent: white sends false and grey sends true. The row is this
 * object's parent. A hierarchy click records the clicked object's instance ID, and Update acts
 * only while that ID matches the parent's, reporting once per colour change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListenLock : MonoBehaviour
{
    public int mTempParentInstanceID;

    public int mCurrentParentID;

    public Image image;

    public Color mColor;
    public Color mTempColor;

    /// <summary>
    /// Set by the first click on any object; after that, clicks on other rows return early.
    /// </summary>
    public bool mIsFirst;

    // Use this for initialization

    private void Awake()
    {
        if (image == null)
        {
            image = transform.Find("Image").gameObject.GetComponent<Image>();
        }
        if (image != null)
        {
            mColor = image.color;
            mTempColor = mColor;
        }

        // Read once, so later reparenting keeps the old ID.
        mCurrentParentID = transform.parent.gameObject.GetInstanceID();
    }
    private void Start()
    {
        contentButtonObj.SingleClickButtonObjEvent += new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);
    }

    public void SingleClickButtonObj(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        // Recorded before the checks, so a click on another row also makes Update return early.
        mTempParentInstanceID = go.GetInstanceID();
        if (mIsFirst)
        {
            if (mTempParentInstanceID != mCurrentParentID)
            {
                return;
            }
        }
        else
        {
            mIsFirst = true;
        }
        //锁上时为true 否则为false
        if (string.Equals(go.name, transform.parent.name))
        {
            //白色代表解锁
            if (image.color == Color.white)
            {
                HierarchyUI.Instance.CallChangeAttributeEvent(false);
            }//灰色代表锁上
            else if (image.color == Color.grey)
            {
                HierarchyUI.Instance.CallChangeAttributeEvent(true);
            }

            // Remembered so Update does not report the same colour again.
            mTempColor = image.color;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (mTempParentInstanceID != mCurrentParentID)
        {
            return;
        }
        mColor = image.color;

        // Equal colours mean nothing changed since the last report.
        if (mTempColor == mColor) { return; }

        if (mColor == Color.white)
        {
            HierarchyUI.Instance.CallChangeAttributeEvent(false);  //true锁上,变灰
        }
        else if (mColor == Color.grey)
        {
            HierarchyUI.Instance.CallChangeAttributeEvent(true);
        }
        else
        {

        }
        mTempColor = mColor;
    }


    private void OnDestroy()
    {
        contentButtonObj.SingleClickButtonObjEvent -= new contentButtonObj.SingleClickButtonObjDeletegate(SingleClickButtonObj);
    }
}
