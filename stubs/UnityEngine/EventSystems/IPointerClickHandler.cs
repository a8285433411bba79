// Stand-in for UnityEngine.EventSystems.IPointerClickHandler: a component that takes pointer clicks.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
