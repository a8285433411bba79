// Stand-ins for UnityEngine.Event and EventType: the GUI event OnGUI is handling. There is no
// window system: Event.current is set by the host when it delivers a key (a KeyDown with its
// keyCode, then a KeyDown carrying the typed character, then a KeyUp, as Unity sends them) or a
// click (MouseDown, MouseUp), and is a Repaint otherwise. Use() marks the event as consumed.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7,
        Layout = 8,
        Used = 12
    }

    public class Event
    {
        private static Event s_Current = new Event();

        public Event()
        {
            type = EventType.Repaint;
        }

        public static Event current
        {
            get { return s_Current; }
            set { s_Current = value ?? new Event(); }
        }

        public EventType type { get; set; }

        public KeyCode keyCode { get; set; }

        public char character { get; set; }

        // Whether Control was held.
        public bool control { get; set; }

        public void Use()
        {
            type = EventType.Used;
        }
    }
}
