// Stand-in for UnityEngine.EventSystems.PointerEventData: a pointer click, with the button pressed.
// Unity's event system creates it; here there is no event system, so whoever delivers a click
// creates it.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData()
        {
        }

        public InputButton button { get; set; }
    }
}
