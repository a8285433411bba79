// The Player's host part: it sets up the engine stand-in (data folder, resources, scenes), starts a
// scene, and carries out the commands a user types: click, key, text, wait, show, quit.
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

        public static void Setup(string dataFolder)
        {
            Engine.Reset();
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
                    KeyCode key;
                    if (words.Length < 2 || !Enum.TryParse(words[1], true, out key))
                        Console.WriteLine("Player: no such key: " + (words.Length > 1 ? words[1] : string.Empty));
                    else
                        Press(key);
                    break;
                case "click":
                    Click(words.Length > 1 ? string.Join(" ", words.Skip(1)) : string.Empty);
                    break;
                case "text":
                    Text(words.Length > 1 ? words[1] : string.Empty, words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                default:
                    Console.WriteLine("Player: unknown command '" + words[0] + "' (click <object>, key <KeyCode>, text <object> <text>, wait <seconds>, show, quit)");
                    break;
            }
            return !Engine.QuitRequested;
        }

        public static void Press(KeyCode key)
        {
            Engine.PressKey(key);
            Engine.Run(SettleTime, FrameTime);
        }

        /// <summary>Finds an active object by its name or by the end of its path ("Popup/OkButton").</summary>
        public static GameObject Find(string name)
        {
            List<GameObject> found = Engine.AllGameObjects().Where(go => go.activeInHierarchy && (go.name == name || PathOf(go).EndsWith("/" + name))).ToList();
            if (found.Count == 0)
                Console.WriteLine("Player: no active object named '" + name + "'");
            else if (found.Count > 1)
                Console.WriteLine("Player: '" + name + "' names " + found.Count + " objects; the first is used: " + PathOf(found[0]));
            return found.FirstOrDefault();
        }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                path = t.gameObject.name + "/" + path;
            return path;
        }

        private static void Click(string name)
        {
            GameObject go = Find(name);
            if (go == null)
                return;
            if (!CallUiEntry("Click", go))
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Engine.Run(SettleTime, FrameTime);
        }

        private static void Text(string name, string text)
        {
            GameObject go = Find(name);
            if (go == null)
                return;
            if (!CallUiEntry("Submit", go, text))
                Console.WriteLine("Player: '" + name + "' takes no text");
            Engine.Run(SettleTime, FrameTime);
        }

        // The UI plug-in's own input entry (NGUI's stand-in), where it is in the build.
        private static bool CallUiEntry(string method, params object[] args)
        {
            Type ui = Type.GetType("NGUIStandIn, Stubs", false);
            MethodInfo m = ui == null ? null : ui.GetMethod(method, BindingFlags.Public | BindingFlags.Static);
            if (m == null)
                return false;
            m.Invoke(null, args);
            return true;
        }

        /// <summary>What the screen shows: the active objects that carry text, by path.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.GetComponents<Component>())
                {
                    string text = TextOf(c);
                    if (text != null)
                        sb.AppendLine("[" + c.GetType().Name + "] " + PathOf(go) + (text.Length > 0 ? ": " + text : string.Empty));
                }
            }
            return sb.ToString();
        }

        private static string TextOf(Component c)
        {
            string kind = c.GetType().Name;
            if (kind == "UILabel" || kind == "UIInput")
            {
                PropertyInfo p = c.GetType().GetProperty(kind == "UILabel" ? "text" : "value");
                object v = p == null ? null : p.GetValue(c);
                return v == null ? string.Empty : v.ToString().Replace("\n", " / ");
            }
            if (kind == "UIButton" || kind == "UIToggle")
                return string.Empty;
            return null;
        }

        public static int Main(string[] args)
        {
            string scene = Scenes.First;
            string data = "PlayerData";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                    data = args[++i];
                else
                    scene = args[i];
            }
            Setup(data);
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
