// Stand-in of Unity's IPointerEnterHandler (UnityEngine.EventSystems): told when the pointer reaches the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
