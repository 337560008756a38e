/*
 * Static relay between the paging control and its users. CallOnClickBtnEvent raises
 * OnClickBtnEvent, which Turning handles by jumping to the clicked page; CallOnPageTurnEvent
 * raises PageTurnEvent, which Turning calls after every jump. A call does nothing when no handler
 * is attached. Because the events are static, every subscribed Turning receives every click.
 */
namespace TurningNamespace
{
    /// <summary>
    /// 翻页组件事件
    /// </summary>
    public class TurningEvent
    {
        /// <summary>
        /// 单击页码按钮委托
        /// </summary>
        public delegate void OnClickBtnDelegate(int index);
        /// <summary>
        /// 页码更改委托
        /// </summary>
        public delegate void PageTurnDelegate(int index);

        public static event OnClickBtnDelegate OnClickBtnEvent;
        public static event PageTurnDelegate PageTurnEvent;

        /// <summary>
        /// 触发单击页码按钮事件
        /// </summary>
        /// <param name="index"></param>
        public static void CallOnClickBtnEvent(int index)
        {
            if (OnClickBtnEvent != null)
            {
                OnClickBtnEvent(index);
            }
        }

        /// <summary>
        /// 触发页码更改事件
        /// </summary>
        /// <param name="index"></param>
        public static void CallOnPageTurnEvent(int index)
        {
            if (PageTurnEvent != null)
            {
                PageTurnEvent(index);
            }
        }
    }
}
