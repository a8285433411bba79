// The engine stand-in's heart (not a Unity type): the objects alive, the scenes, the life cycle
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) and the frame loop on a
// simulated clock. The host program (the Player) sets its paths and scene builder and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public sealed class SceneData
        {
            public string Name;
            public bool Loaded;
            public readonly List<GameObject> Roots = new List<GameObject>();
        }

        private sealed class SceneRequest
        {
            public string Name;
            public LoadSceneMode Mode;
            public Action Build;
            public AsyncOperation Operation;
            public SceneData Unload;
        }

        private struct PendingDestroy
        {
            public Object Target;
            public float Time;
        }

        private static readonly List<Component> s_Components = new List<Component>();
        private static readonly List<SceneRequest> s_SceneRequests = new List<SceneRequest>();
        private static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly List<char> s_Typed = new List<char>();
        private static SceneData s_LoadingScene;
        private static SceneData s_DontDestroyScene;
        private static int s_Deferring;

        internal static readonly List<SceneData> LoadedScenes = new List<SceneData>();
        internal static SceneData ActiveScene;
        internal static bool CreatingAsset;

        /// <summary>The folder of Application.persistentDataPath (saves, PlayerPrefs).</summary>
        public static string DataPath = "PlayerData";
        /// <summary>The folder Resources.Load reads.</summary>
        public static string ResourcesPath = "Resources";
        public static string StreamingAssetsPath = "StreamingAssets";
        public static string GameDataPath = ".";

        /// <summary>Returns the action that builds a scene's objects, or null for a scene not in the build.</summary>
        public static Func<string, Action> SceneBuilder;

        public static bool QuitRequested;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static event Action<LogType, string> Logged;
        public static event Action<string> SceneLoaded;
        /// <summary>Raised by Reset, for the plug-ins' own state of a play session.</summary>
        public static event Action Resetting;

        #region Frame loop

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            Input.NextFrame();
            ProcessSceneRequests();

            foreach (Component c in s_Components.ToArray())
            {
                if (!c.m_Destroyed && c.m_Awoken && !c.m_Started && c.m_EnabledCalled)
                {
                    c.m_Started = true;
                    IEnumerator routine = InvokeMethod(c, "Start", null, false) as IEnumerator;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (routine != null && mb != null && !mb.m_Destroyed)
                        Coroutines.Start(mb, routine, "Start");
                }
            }
            SendGuiInput();
            // Unlike Unity's player loop, no FixedUpdate or physics step runs in a frame; only
            // Update and LateUpdate reach the components.
            CallOnRunning("Update");
            Coroutines.Resume(false);
            CallOnRunning("LateUpdate");
            CallOnGui(new List<Event> { new Event { type = EventType.Repaint } });
            Coroutines.Resume(true);
            ProcessDestroys();
            s_Components.RemoveAll(c => c.m_Destroyed);
        }

        private static void CallOnRunning(string message)
        {
            Dictionary<Type, MethodInfo> methods = MessageMethods(message);
            foreach (Component c in s_Components.ToArray())
            {
                MethodInfo m;
                if (!c.m_Destroyed && c.m_Started && c.m_EnabledCalled && (m = MessageMethod(methods, c.GetType(), message)) != null)
                    Call(c, m);
            }
        }

        // A frame's messages, by type: a lookup by the type alone for each component.
        private static readonly Dictionary<string, Dictionary<Type, MethodInfo>> s_MessageMethods = new Dictionary<string, Dictionary<Type, MethodInfo>>();

        private static Dictionary<Type, MethodInfo> MessageMethods(string message)
        {
            Dictionary<Type, MethodInfo> methods;
            if (!s_MessageMethods.TryGetValue(message, out methods))
                s_MessageMethods[message] = methods = new Dictionary<Type, MethodInfo>();
            return methods;
        }

        private static MethodInfo MessageMethod(Dictionary<Type, MethodInfo> methods, Type type, string message)
        {
            MethodInfo m;
            if (!methods.TryGetValue(type, out m))
                methods[type] = m = FindMethod(type, message, 0);
            return m;
        }

        private static void Call(Component c, MethodInfo m)
        {
            try
            {
                m.Invoke(c, null);
            }
            catch (Exception e)
            {
                ReportException(e, c);
            }
        }

        // IMGUI, as Unity's player loop sends it. Before Update, the input events of the frame
        // (PreUpdate's IMGUISendQueuedEvents): the keys that Input reports down this frame as KeyDown
        // events (its code, then its character), the keys it reports up as KeyUp events, then the
        // characters typed since the last frame (see TypeText) the same way, then the host's click on
        // a GUI button (see GuiHost.Click) as a mouse press and release. After LateUpdate, the
        // Repaint pass. Each event comes after a Layout pass, as Unity sends them.
        private static void SendGuiInput()
        {
            List<Event> events = new List<Event>();
            bool control = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
            foreach (KeyCode key in new List<KeyCode>(Input.KeysDown))
            {
                events.Add(new Event { type = EventType.KeyDown, keyCode = key, control = control });
                // Only letters, digits and space give a character here, and letters are always
                // lowercase even with shift held, where Unity's event carries the shifted
                // character and the shift modifier.
                char character = CharacterOf(key);
                if (character != '\0')
                    events.Add(new Event { type = EventType.KeyDown, character = character, control = control });
            }
            foreach (KeyCode key in new List<KeyCode>(Input.KeysUp))
                events.Add(new Event { type = EventType.KeyUp, keyCode = key });
            foreach (char character in s_Typed)
            {
                KeyCode key = KeyOf(character);
                if (key != KeyCode.None)
                    events.Add(new Event { type = EventType.KeyDown, keyCode = key });
                events.Add(new Event { type = EventType.KeyDown, character = character });
                if (key != KeyCode.None)
                    events.Add(new Event { type = EventType.KeyUp, keyCode = key });
            }
            s_Typed.Clear();
            if (GuiHost.ClickQueued)
            {
                events.Add(new Event { type = EventType.MouseDown });
                events.Add(new Event { type = EventType.MouseUp });
            }
            if (events.Count > 0)
                CallOnGui(events);
            GuiHost.ForgetClicks();
        }

        private static void CallOnGui(List<Event> events)
        {
            Dictionary<Type, MethodInfo> methods = MessageMethods("OnGUI");
            List<Component> receivers = s_Components.FindAll(c => !c.m_Destroyed && c.m_Started && c.m_EnabledCalled && MessageMethod(methods, c.GetType(), "OnGUI") != null);
            foreach (Event e in events)
            {
                foreach (Event pass in new[] { new Event { type = EventType.Layout }, e })
                {
                    Event.current = pass;
                    foreach (Component c in receivers)
                    {
                        if (!c.m_Destroyed && c.m_EnabledCalled)
                            Call(c, methods[c.GetType()]);
                    }
                }
            }
        }

        private static char CharacterOf(KeyCode key)
        {
            if (key >= KeyCode.A && key <= KeyCode.Z)
                return (char)('a' + (key - KeyCode.A));
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
                return (char)('0' + (key - KeyCode.Alpha0));
            return key == KeyCode.Space ? ' ' : '\0';
        }

        // The key that types a character (its letter, digit or the space bar), None for others.
        private static KeyCode KeyOf(char character)
        {
            char c = char.ToLowerInvariant(character);
            if (c >= 'a' && c <= 'z')
                return KeyCode.A + (c - 'a');
            if (c >= '0' && c <= '9')
                return KeyCode.Alpha0 + (c - '0');
            return c == ' ' ? KeyCode.Space : KeyCode.None;
        }

        /// <summary>
        /// Text typed into the GUI (not through Input): the next frame's OnGUI gets each character
        /// as a KeyDown with its key code, a KeyDown with the character and a KeyUp, in order, so
        /// the focused text field takes it.
        /// </summary>
        public static void TypeText(string text)
        {
            if (!string.IsNullOrEmpty(text))
                s_Typed.AddRange(text);
        }

        /// <summary>Runs frames of dt seconds for the given time, or until the game quits.</summary>
        public static void Run(float seconds, float dt)
        {
            for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += dt)
                Frame(dt);
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        public static void PressMouse(int button)
        {
            Input.PressMouse(button);
        }

        /// <summary>What Unity does when the application quits: OnApplicationQuit, then every object destroyed.</summary>
        public static void Shutdown()
        {
            foreach (Component c in s_Components.ToArray())
            {
                if (!c.m_Destroyed && c.m_Awoken)
                    InvokeMethod(c, "OnApplicationQuit", null, false);
            }
            foreach (SceneData scene in AllScenes())
                UnloadNow(scene);
        }

        /// <summary>Forgets every object, scene, key, asset and the clock (between tests).</summary>
        public static void Reset()
        {
            foreach (SceneData scene in AllScenes())
                UnloadNow(scene);
            foreach (Component c in s_Components)
                c.m_Destroyed = true;
            s_Components.Clear();
            s_SceneRequests.Clear();
            s_Destroys.Clear();
            LoadedScenes.Clear();
            ActiveScene = null;
            s_DontDestroyScene = null;
            s_LoadingScene = null;
            s_Deferring = 0;
            Coroutines.Clear();
            s_Typed.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Screen.Reset();
            Random.Reset();
            GuiHost.Reset();
            QuitRequested = false;
            OpenedUrls.Clear();
            Exceptions.Clear();
            if (Resetting != null)
            {
                Action handlers = Resetting;
                Resetting = null;
                handlers();
            }
        }

        private static List<SceneData> AllScenes()
        {
            List<SceneData> all = new List<SceneData>(LoadedScenes);
            if (s_DontDestroyScene != null)
                all.Add(s_DontDestroyScene);
            return all;
        }

        /// <summary>The live objects of the loaded scenes, roots first.</summary>
        public static IEnumerable<GameObject> AllGameObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (SceneData scene in AllScenes())
            {
                foreach (GameObject root in scene.Roots.ToArray())
                    Collect(root, result);
            }
            return result;
        }

        /// <summary>The root objects of the loaded scenes.</summary>
        public static List<GameObject> RootGameObjects()
        {
            return AllScenes().SelectMany(scene => scene.Roots).Where(go => go).ToList();
        }

        private static void Collect(GameObject go, List<GameObject> result)
        {
            if (!go)
                return;
            result.Add(go);
            foreach (Transform child in go.transform.Children())
                Collect(child.gameObject, result);
        }

        #endregion

        #region Log

        internal static void Print(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Error || type == LogType.Exception ? "Error: " : type == LogType.Warning ? "Warning: " : string.Empty;
            Console.WriteLine(prefix + text);
            if (Logged != null)
                Logged(type, text);
        }

        internal static void ReportException(Exception e, Object context)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Exceptions.Add(e);
            string where = Object.IsNull(context) ? string.Empty : " (in " + context.name + ")";
            Print(LogType.Exception, e.GetType().Name + ": " + e.Message + where + "\n" + e.StackTrace);
        }

        #endregion

        #region Objects and the life cycle

        internal static void RegisterGameObject(GameObject go)
        {
            if (CreatingAsset)
            {
                go.m_IsAsset = true;
                return;
            }
            SceneData scene = s_LoadingScene ?? ActiveScene;
            if (scene == null)
            {
                scene = new SceneData { Name = "Untitled", Loaded = true };
                LoadedScenes.Add(scene);
                ActiveScene = scene;
            }
            go.m_Scene = scene;
            scene.Roots.Add(go);
        }

        /// <summary>Keeps the scenes' root lists right when an object's parent changes.</summary>
        internal static void Reparented(GameObject go, SceneData formerScene, bool wasRoot, bool isRoot)
        {
            if (go.m_IsAsset)
                return;
            if (wasRoot && formerScene != null)
                formerScene.Roots.Remove(go);
            if (isRoot)
            {
                go.m_Scene = formerScene ?? ActiveScene;
                if (go.m_Scene != null)
                    go.m_Scene.Roots.Add(go);
            }
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (!IsAsset(go))
                s_Components.Add(c);
            return c;
        }

        private static bool IsAsset(GameObject go)
        {
            return go.transform == null ? go.m_IsAsset : go.transform.root.gameObject.m_IsAsset;
        }

        internal static void Defer(bool on)
        {
            s_Deferring += on ? 1 : -1;
        }

        internal static void ComponentAdded(Component c)
        {
            if (s_Deferring == 0 && !IsAsset(c.m_GameObject) && c.m_GameObject.activeInHierarchy)
                AwakeAndEnable(c);
        }

        internal static void Activate(GameObject go)
        {
            if (s_Deferring > 0 || IsAsset(go) || !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (!c.m_Destroyed)
                    AwakeAndEnable(c);
            }
            foreach (Transform child in go.transform.Children())
                Activate(child.gameObject);
        }

        private static void AwakeAndEnable(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                InvokeMethod(c, "Awake", null, false);
            }
            if (!c.m_Destroyed && !c.m_EnabledCalled && c.IsEnabledForLifeCycle && c.m_GameObject.activeInHierarchy)
            {
                c.m_EnabledCalled = true;
                InvokeMethod(c, "OnEnable", null, false);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                Disable(c);
            Coroutines.StopAllOn(go);
            foreach (Transform child in go.transform.Children())
                Deactivate(child.gameObject);
        }

        private static void Disable(Component c)
        {
            if (!c.m_EnabledCalled)
                return;
            c.m_EnabledCalled = false;
            InvokeMethod(c, "OnDisable", null, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_GameObject == null || IsAsset(b.m_GameObject))
                return;
            if (b.enabled)
            {
                if (s_Deferring == 0 && b.m_GameObject.activeInHierarchy)
                    AwakeAndEnable(b);
            }
            else
            {
                Disable(b);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (Object.IsNull(obj))
                return;
            s_Destroys.Add(new PendingDestroy { Target = obj, Time = Time.time + delay });
        }

        private static void ProcessDestroys()
        {
            foreach (PendingDestroy d in s_Destroys.ToArray())
            {
                if (d.Time <= Time.time)
                {
                    s_Destroys.Remove(d);
                    DestroyNow(d.Target);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
                return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                DestroyTree(go);
                Transform parent = go.transform.parent;
                if (parent != null)
                    parent.RemoveChild(go.transform);
                else if (go.m_Scene != null)
                    go.m_Scene.Roots.Remove(go);
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (component != null)
            {
                Disable(component);
                MonoBehaviour mb = component as MonoBehaviour;
                if (mb != null)
                    Coroutines.StopAll(mb);
                if (component.m_Awoken)
                    InvokeMethod(component, "OnDestroy", null, false);
                component.m_Destroyed = true;
                component.m_GameObject.m_Components.Remove(component);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.Children())
                DestroyTree(child.gameObject);
            Coroutines.StopAllOn(go);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Awoken)
                    InvokeMethod(c, "OnDestroy", null, false);
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
        }

        internal static void MarkDontDestroyOnLoad(Object target)
        {
            Component c = target as Component;
            GameObject go = c != null ? c.gameObject : target as GameObject;
            if (Object.IsNull(go))
                return;
            Transform root = go.transform.root;
            if (s_DontDestroyScene == null)
                s_DontDestroyScene = new SceneData { Name = "DontDestroyOnLoad", Loaded = true };
            if (root.gameObject.m_Scene != null)
                root.gameObject.m_Scene.Roots.Remove(root.gameObject);
            root.gameObject.m_Scene = s_DontDestroyScene;
            s_DontDestroyScene.Roots.Add(root.gameObject);
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (Component c in s_Components.ToArray())
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy)
                    yield return c;
            }
        }

        #endregion

        #region Messages

        private static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsAbstract && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name (any visibility) as Unity does; exceptions are logged.</summary>
        public static object InvokeMethod(object target, string name, object argument, bool hasArgument)
        {
            MethodInfo m = hasArgument ? FindMethod(target.GetType(), name, 1) : null;
            object[] args = null;
            if (m != null)
            {
                args = new object[] { argument };
                if (argument != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(argument))
                    m = null;
            }
            if (m == null)
            {
                m = FindMethod(target.GetType(), name, 0);
                args = null;
            }
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (Exception e)
            {
                ReportException(e, target as Object);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!go.activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed)
                    continue;
                if (FindMethod(c.GetType(), name, 0) == null && FindMethod(c.GetType(), name, 1) == null)
                    continue;
                received = true;
                InvokeMethod(c, name, value, hasValue || FindMethod(c.GetType(), name, 0) == null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        #endregion

        #region Scenes

        internal static void RequestSceneLoad(string name, LoadSceneMode mode, AsyncOperation operation)
        {
            Action build = SceneBuilder == null ? null : SceneBuilder(name);
            if (build == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            SceneRequest request = new SceneRequest { Name = name, Mode = mode, Build = build, Operation = operation };
            if (operation != null)
                operation.m_Activate = () => LoadNow(request);
            s_SceneRequests.Add(request);
        }

        internal static void RequestSceneUnload(SceneData scene, AsyncOperation operation)
        {
            s_SceneRequests.Add(new SceneRequest { Unload = scene, Operation = operation });
        }

        private static void ProcessSceneRequests()
        {
            foreach (SceneRequest request in s_SceneRequests.ToArray())
            {
                if (request.Unload != null)
                {
                    s_SceneRequests.Remove(request);
                    UnloadNow(request.Unload);
                    request.Operation.isDone = true;
                    request.Operation.progress = 1f;
                }
                else if (request.Operation == null)
                {
                    s_SceneRequests.Remove(request);
                    LoadNow(request);
                }
                else
                {
                    request.Operation.Step();
                    if (request.Operation.isDone)
                        s_SceneRequests.Remove(request);
                }
            }
        }

        private static void LoadNow(SceneRequest request)
        {
            if (request.Mode == LoadSceneMode.Single)
            {
                foreach (SceneData loaded in LoadedScenes.ToArray())
                    UnloadNow(loaded);
            }
            SceneData scene = new SceneData { Name = request.Name, Loaded = true };
            LoadedScenes.Add(scene);
            if (request.Mode == LoadSceneMode.Single || ActiveScene == null)
                ActiveScene = scene;

            s_LoadingScene = scene;
            s_Deferring++;
            try
            {
                request.Build();
            }
            catch (Exception e)
            {
                ReportException(e, null);
            }
            finally
            {
                s_Deferring--;
                s_LoadingScene = null;
            }
            if (SceneLoaded != null)
                SceneLoaded(scene.Name);
            foreach (GameObject root in scene.Roots.ToArray())
            {
                if (root)
                    Activate(root);
            }
        }

        private static void UnloadNow(SceneData scene)
        {
            foreach (GameObject root in scene.Roots.ToArray())
                DestroyNow(root);
            scene.Roots.Clear();
            scene.Loaded = false;
            LoadedScenes.Remove(scene);
            if (ActiveScene == scene)
                ActiveScene = LoadedScenes.Count > 0 ? LoadedScenes[0] : null;
        }

        #endregion
    }
}
