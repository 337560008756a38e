using UnityEngine;
using UnityEngine.UI;

namespace TurningNamespace
{
    /// <summary>
    /// 页码按钮: one button of the pager bar. Its label shows Index; an ellipsis item (mIsSt) shows
    /// "..." and does nothing when clicked.
    /// </summary>
    public class PageItem : MonoBehaviour
    {
        public Button mPageItemBtn;  //按钮，子物体Text显示页码
        public bool mIsSt = false;   //是否为省略号
        private int mIndex = 0;

        /// <summary>
        /// 页码 (the button's label follows it)
        /// </summary>
        public int Index
        {
            get { return mIndex; }
            set
            {
                mIndex = value;
                // Set on clones before they wake, so the label is looked up here, not in Awake.
                mPageItemBtn.transform.Find("Text").GetComponent<Text>().text = mIndex.ToString();
            }
        }

        void Start()
        {
            mPageItemBtn.onClick.AddListener(OnClickItem);
        }

        /// <summary>
        /// 单击页码: tells the pager which page was chosen
        /// </summary>
        void OnClickItem()
        {
            if (!mIsSt)
            {
                TurningEvent.CallOnClickBtnEvent(Index);
            }
        }
    }
}
