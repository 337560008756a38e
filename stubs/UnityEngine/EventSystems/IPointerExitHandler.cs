// Stand-in of Unity's IPointerExitHandler (UnityEngine.EventSystems): told when the pointer leaves the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
