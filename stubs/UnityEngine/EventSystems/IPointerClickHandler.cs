// Stand-in of Unity's IPointerClickHandler (UnityEngine.EventSystems): the host's `click` calls it on every such component.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
