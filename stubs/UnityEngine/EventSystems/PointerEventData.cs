// Stand-in of Unity's PointerEventData (UnityEngine.EventSystems): the argument of the pointer handlers; no members are read.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
