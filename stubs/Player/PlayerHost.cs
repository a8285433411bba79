// The Player's host part: it sets up the engine stand-in (data folder, resources, scenes), starts a
// scene, and carries out the commands a user types: click, rightclick, key, text, drag, select,
// hover, slide, wait, show, quit;
// any other line goes to the GUI text field that has the keyboard focus (the game's console).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace Player
{
    public static class PlayerHost
    {
        /// <summary>Seconds of one simulated frame.</summary>
        public const float FrameTime = 0.05f;
        /// <summary>Seconds the game runs after each command, so that its effects show.</summary>
        public const float SettleTime = 0.5f;

        /// <summary>Sets up a run: its data folder, and the build played (its settings BuildSettings_&lt;build&gt;).</summary>
        public static void Setup(string dataFolder, string build = "Steam")
        {
            SceneBuilder.PlayedBuild = build;
            Engine.Reset();
            NGUIStandIn.Reset();
            Engine.DataPath = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(Engine.DataPath);
            Engine.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
            Engine.StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            Engine.GameDataPath = AppContext.BaseDirectory;
            Engine.SceneBuilder = SceneBuilder.For;
        }

        /// <summary>Loads a scene as pressing Play on it does, and runs until it settles.</summary>
        public static void Start(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
            Engine.Run(SettleTime, FrameTime);
        }

        /// <summary>Carries out one command line; returns false once the run is over.</summary>
        public static bool Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return !Engine.QuitRequested;
            switch (words[0])
            {
                case "quit":
                    Engine.QuitRequested = true;
                    break;
                case "wait":
                    Engine.Run(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : SettleTime, FrameTime);
                    break;
                case "key":
                    Keys(words.Length > 1 ? words[1] : string.Empty);
                    break;
                case "click":
                case "rightclick":
                    Click(words.Length > 1 ? string.Join(" ", words.Skip(1)) : string.Empty, words[0] == "rightclick");
                    break;
                case "select":
                    Select(words.Length > 1 ? words[1] : string.Empty, words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "hover":
                    Hover(words.Length > 1 ? string.Join(" ", words.Skip(1)) : string.Empty);
                    break;
                case "text":
                    Text(words.Length > 1 ? words[1] : string.Empty, words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "drag":
                    Drag(words.Length > 1 ? words[1] : string.Empty, words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "slide":
                    Slide(words.Length > 1 ? words[1] : string.Empty, words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                default:
                    if (FocusedGuiTextField() != null)
                        TypeLine(line.Trim());
                    else
                        Console.WriteLine("Player: unknown command '" + words[0] + "' (click [<object>], rightclick [<object>], key <KeyCode>[+<KeyCode>...], text <object> <text>, drag <object> <object>, select <object> <item>, hover <object>, slide <object> <0..1>, wait <seconds>, show, quit; any other line is typed into the GUI text field that has the keyboard focus, such as the game's console)");
                    break;
            }
            return !Engine.QuitRequested;
        }

        /// <summary>Presses the keys together for one frame (a key held with Shift: LeftShift, B).</summary>
        public static void Press(params KeyCode[] keys)
        {
            foreach (KeyCode key in keys)
                Engine.PressKey(key);
            Engine.Run(SettleTime, FrameTime);
        }

        // "F2", or keys held together: "LeftShift+B".
        private static void Keys(string names)
        {
            List<KeyCode> keys = new List<KeyCode>();
            foreach (string name in names.Split('+'))
            {
                KeyCode key;
                if (!Enum.TryParse(name, true, out key))
                {
                    Console.WriteLine("Player: no such key: " + name);
                    return;
                }
                keys.Add(key);
            }
            Press(keys.ToArray());
        }

        /// <summary>
        /// The name of the immediate-mode GUI text field that has the keyboard focus and was drawn
        /// in the last frame (the game's console while it is shown), or null.
        /// </summary>
        public static string FocusedGuiTextField()
        {
            string focused = GUI.GetNameOfFocusedControl();
            if (string.IsNullOrEmpty(focused))
                return null;
            return GuiHost.Controls.Any(c => c.Key == "textfield " + focused) ? focused : null;
        }

        // The immediate-mode GUI's control drawn in the last frame that the name stands for when no
        // object on screen bears it: "textfield <name>" for a text field of that control name,
        // "button" for a button showing that text; null for none.
        private static string GuiControl(string name)
        {
            if (name.Length == 0 || Named(name).Any(IsShown))
                return null;
            foreach (KeyValuePair<string, string> control in GuiHost.Controls)
            {
                if (control.Key == "textfield " + name || (control.Key == "button" && control.Value == name))
                    return control.Key;
            }
            return null;
        }

        /// <summary>Types the line into the focused GUI text field, then presses Return.</summary>
        public static void TypeLine(string line)
        {
            Engine.TypeText(line);
            Engine.Run(FrameTime, FrameTime);
            Press(KeyCode.Return);
        }

        /// <summary>
        /// Finds an object on screen by its name or by the end of its path ("Popup/OkButton"); a name
        /// that active siblings share takes "#n" for the n-th of them ("ItemSlot(Clone)#2"), as show
        /// names it.
        /// </summary>
        public static GameObject Find(string name)
        {
            List<GameObject> found = Named(name).Where(IsShown).ToList();
            if (found.Count == 0)
                Console.WriteLine("Player: no object named '" + name + "' on screen");
            else if (found.Count > 1)
                Console.WriteLine("Player: '" + name + "' names " + found.Count + " objects (" + string.Join(", ", found.Select(go => PathOf(go))) + "); the first is used");
            return found.FirstOrDefault();
        }

        // The live objects the name (a path's last parts, each "name" or "name#n") stands for.
        private static List<GameObject> Named(string name)
        {
            string[] parts = name.Split('/');
            List<GameObject> roots = Engine.RootGameObjects();
            return Engine.AllGameObjects().Where(go => Matches(go, parts, roots)).ToList();
        }

        private static bool Matches(GameObject go, string[] parts, List<GameObject> roots)
        {
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null)
                    return false;
                string part = parts[i];
                if (part == t.gameObject.name)
                    continue;
                if (!part.StartsWith(t.gameObject.name + "#") || Segment(t.gameObject, roots) != part)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The name show gives the object, which click and drag take for it alone: its path from its
        /// root, where a name that active siblings share ends in "#n" for the n-th of them, counting
        /// from 1 in their parent's order (for a root, the loaded scenes' roots).
        /// </summary>
        public static string PathOf(GameObject go)
        {
            return PathOf(go, null);
        }

        private static string PathOf(GameObject go, List<GameObject> roots)
        {
            string path = null;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.parent == null && roots == null)
                    roots = Engine.RootGameObjects();
                string segment = Segment(t.gameObject, roots);
                path = path == null ? segment : segment + "/" + path;
            }
            return path;
        }

        // The object's name, with "#n" when active siblings share it (an inactive one counts itself).
        private static string Segment(GameObject go, List<GameObject> roots)
        {
            IEnumerable<GameObject> siblings = go.transform.parent == null ? roots : go.transform.parent.Cast<Transform>().Select(t => t.gameObject);
            int count = 0;
            int index = 0;
            foreach (GameObject sibling in siblings)
            {
                if (sibling.name != go.name || (!sibling.activeSelf && sibling != go))
                    continue;
                count++;
                if (sibling == go)
                    index = count;
            }
            return count > 1 ? go.name + "#" + index : go.name;
        }

        /// <summary>
        /// Whether the object is on screen: active, not faded out, not scaled to nothing, and not
        /// under an animated display whose animator is hidden or hiding (its clip hides it in Unity).
        /// </summary>
        public static bool IsShown(GameObject go)
        {
            if (!go.activeInHierarchy || go.transform.lossyScale.x == 0f || go.transform.lossyScale.y == 0f)
                return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (UIRect rect in t.gameObject.GetComponents<UIRect>())
                {
                    if (rect.enabled && rect.alpha <= 0f)
                        return false;
                }
                TPAnimatedDisplay display = t.gameObject.GetComponent<TPAnimatedDisplay>();
                if (display != null && (display._IsHidden || display._IsHiding))
                    return false;
            }
            return true;
        }

        // A click of the left or right mouse button: on the named object, which NGUI's UICamera
        // tells, or, without a name, where no object is (the camp's background); Input reports the
        // button down either way.
        private static void Click(string name, bool right)
        {
            string control = right ? null : GuiControl(name);
            if (control != null)
            {
                // The immediate-mode GUI's button takes the click; its text field, the keyboard focus.
                Engine.PressMouse(0);
                if (control == "button")
                    GuiHost.Click(name);
                else
                    GUI.FocusControl(name);
                Engine.Run(SettleTime, FrameTime);
                return;
            }
            GameObject go = null;
            if (name.Length > 0 && (go = Find(name)) == null)
                return;
            Engine.PressMouse(right ? 1 : 0);
            if (go != null && right)
                NGUIStandIn.RightClick(go);
            else if (go != null)
                NGUIStandIn.Click(go);
            Engine.Run(SettleTime, FrameTime);
        }

        // Chooses an item of a drop-down list.
        private static void Select(string name, string item)
        {
            GameObject go = Find(name);
            if (go == null)
                return;
            UIPopupList list = go.GetComponent<UIPopupList>();
            if (list == null)
                Console.WriteLine("Player: '" + name + "' is no list");
            else if (!NGUIStandIn.Select(go, item))
                Console.WriteLine("Player: '" + name + "' has no item '" + item + "' (" + string.Join(", ", list.items) + ")");
            Engine.Run(SettleTime, FrameTime);
        }

        // The pointer rests over the object: its tooltip shows.
        private static void Hover(string name)
        {
            GameObject go = Find(name);
            if (go == null)
                return;
            NGUIStandIn.Hover(go);
            Engine.Run(SettleTime, FrameTime);
        }

        private static void Text(string name, string text)
        {
            if (GuiControl(name) == "textfield " + name)
            {
                GUI.FocusControl(name);
                TypeLine(text);
                return;
            }
            GameObject go = Find(name);
            if (go == null)
                return;
            if (!NGUIStandIn.Submit(go, text))
                Console.WriteLine("Player: '" + name + "' takes no text");
            Engine.Run(SettleTime, FrameTime);
        }

        // Drags an object with the left mouse button and drops it on another (names without spaces).
        private static void Drag(string fromName, string toName)
        {
            if (fromName.Length == 0 || toName.Length == 0)
            {
                Console.WriteLine("Player: drag takes two objects: drag <object> <object>");
                return;
            }
            GameObject from = Find(fromName);
            if (from == null)
                return;
            // The drop zone may show only once the drag starts (a camp slot): a hidden one counts.
            List<GameObject> named = Named(toName);
            GameObject to = named.FirstOrDefault(IsShown) ?? named.FirstOrDefault();
            if (to == null)
            {
                Console.WriteLine("Player: no object named '" + toName + "'");
                return;
            }
            if (!IsShown(to) && named.Count > 1)
                Console.WriteLine("Player: '" + toName + "' names " + named.Count + " hidden objects (" + string.Join(", ", named.Select(go => PathOf(go))) + "); the first is used");
            if (!NGUIStandIn.Drag(from, to))
                Console.WriteLine("Player: '" + toName + "' didn't show during the drag; nothing was dropped on it");
            Engine.Run(SettleTime, FrameTime);
        }

        // Drags a slider's thumb to the value (0 to 1).
        private static void Slide(string name, string value)
        {
            float v;
            if (!float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
            {
                Console.WriteLine("Player: slide takes a value from 0 to 1");
                return;
            }
            GameObject go = Find(name);
            if (go == null)
                return;
            if (!NGUIStandIn.Slide(go, v))
                Console.WriteLine("Player: '" + name + "' is no slider");
            Engine.Run(SettleTime, FrameTime);
        }

        /// <summary>
        /// What the screen shows: the objects on screen that carry text and those that take a click
        /// or a drop without any (characters, camp slots, entities), each under the name that click
        /// and drag take for it (see PathOf); the tooltip; the immediate-mode GUI's controls.
        /// </summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            List<GameObject> all = Engine.AllGameObjects().ToList();
            List<GameObject> roots = Engine.RootGameObjects();
            foreach (GameObject go in all)
            {
                if (!IsShown(go))
                    continue;
                bool shown = false;
                foreach (Component c in go.GetComponents<Component>())
                {
                    string text = TextOf(c);
                    if (text != null)
                        sb.AppendLine("[" + c.GetType().Name + "] " + PathOf(go, roots) + (text.Length > 0 ? ": " + text : string.Empty));
                    shown |= text != null;
                }
                // A disabled collider lets the pointer through (an overlay that blocks nothing now).
                Collider collider = go.GetComponent<Collider>();
                Component target = shown || (collider != null && !collider.enabled) ? null : go.GetComponents<Component>().FirstOrDefault(TakesPointer);
                if (target != null)
                    sb.AppendLine("[" + target.GetType().Name + "] " + PathOf(go, roots));
            }
            if (NGUIStandIn.Tooltip != null)
                sb.AppendLine("[UITooltip] " + NGUIStandIn.Tooltip.Replace("\n", " / "));
            // The immediate-mode GUI drawn in the last frame (the game's console), a line each line.
            foreach (KeyValuePair<string, string> control in GuiHost.Controls)
            {
                string text = (control.Value ?? string.Empty).TrimEnd('\n', '\r').Replace("\r", string.Empty);
                sb.AppendLine("[GUI " + control.Key + "]" + (text.Length > 0 ? " " + text.Replace("\n", "\n    ") : string.Empty));
            }
            return sb.ToString();
        }

        private static readonly Dictionary<Type, bool> s_TakesPointer = new Dictionary<Type, bool>();

        // Whether NGUI's click or drop reaches the component: it answers OnClick or OnDrop.
        private static bool TakesPointer(Component c)
        {
            bool takes;
            if (!s_TakesPointer.TryGetValue(c.GetType(), out takes))
            {
                for (Type t = c.GetType(); t != null && !takes; t = t.BaseType)
                    takes = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == "OnClick" || m.Name == "OnDrop");
                s_TakesPointer[c.GetType()] = takes;
            }
            return takes;
        }

        private static string TextOf(Component c)
        {
            UILabel label = c as UILabel;
            if (label != null)
                return (label.text ?? string.Empty).Replace("\n", " / ");
            UIInput input = c as UIInput;
            if (input != null)
                return input.value;
            UIToggle toggle = c as UIToggle;
            if (toggle != null)
                return toggle.value ? "on" : "off";
            UIPopupList list = c as UIPopupList;
            if (list != null)
                return list.value + " (" + string.Join(", ", list.items) + ")";
            UIButton button = c as UIButton;
            if (button != null)
                return button.isEnabled ? string.Empty : "disabled";
            // A sprite the code names shows that image (a state's icon): its name stands for it.
            UISprite sprite = c as UISprite;
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
                return sprite.spriteName;
            return null;
        }

        public static int Main(string[] args)
        {
            string scene = Scenes.First;
            string data = "PlayerData";
            string build = "Steam";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                    data = args[++i];
                else if (args[i] == "--build" && i + 1 < args.Length)
                    build = args[++i];
                else
                    scene = args[i];
            }
            Setup(data, build);
            Console.WriteLine("Player: data folder " + Engine.DataPath);
            Start(scene);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
                Execute(line);
            Engine.Shutdown();
            Console.WriteLine(Engine.QuitRequested ? "Player: the game quit" : "Player: end of input");
            return 0;
        }
    }
}
