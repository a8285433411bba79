// Builds a scene as the Unity player loads it: one object for each root component of the scene
// list, then the links a scene holds: a reference to another root's type goes to that object (the
// scene's one instance); a reference to a piece of UI (a label, a button, a popup, a page) goes to
// a blank object of that type, as in a scene whose art is blank placeholders. Data assets, game
// state and singletons that the scene does not hold are never made up: those links stay empty.
// What the scene itself holds (its data assets, level files, prefabs, the pieces of its UI that no
// field names, its controls' wiring) stands in the game's src/Scenes/Common.json and src/Scenes/<Scene>/
// *.components.json (read in name order): entries by type name ("Type", or "Type@Other": a Type on an object that also holds
// an Other), applied to each object of that type the scene holds, its own type's entries last:
//   "$add": [types]      components such an object holds beside it
//   "$active": false     the object starts inactive (until the code activates it)
//   "$children": [...]   objects under it, in the prefab shape of the engine's Serializer; the
//                        game's components among them get their unset links as above; each
//                        child takes its types' entries, the objects below it only their own data
//   "field": value       a serialized field; a field given here is never linked to a blank (the
//                        fields that a given nested value leaves unset are)
// A link names a file of the scene's folder or of Scenes/Common ("<name>.asset.json",
// "<name>.prefab.json", "<name>.controller.json", a text file), "res:<Resources path>", or "@path":
// an object below the one the entry applies to ("@" itself, "@.." its parent); "@path:Type" is the
// component of that type on it (a callback's target that is not the object's first component).
// The game's components in a linked prefab get the links it doesn't give (a null is given) the
// same way, to blanks of the prefab's own (a prefab holds no link to the scene's objects).
// "{build}" in a link is the build the Player plays (Steam, or the one its --build option names:
// BuildSettings_Demo...).
using System;
using System.Collections;
using System.IO;
using System.Text.Json;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
    public static class SceneBuilder
    {
        private const int MaxDepth = 4;

        /// <summary>The build played: its settings are the asset BuildSettings_&lt;PlayedBuild&gt;.</summary>
        public static string PlayedBuild;
        private static readonly Assembly s_Game = Assembly.Load("Game");

        /// <summary>The engine's scene builder: null for a scene that is not in the build.</summary>
        public static Action For(string sceneName)
        {
            string[] roots;
            if (!Scenes.Roots.TryGetValue(sceneName, out roots))
                return null;
            return () => Build(sceneName, Scenes.Common.Concat(roots).ToArray());
        }

        private static Dictionary<string, List<string>> s_Data;
        private static readonly HashSet<string> s_Given = new HashSet<string>();
        private static readonly List<Component> s_Placed = new List<Component>();
        // The game's components of the prefabs the scene data links, each prefab with its own
        // pieces (a prefab holds no link to the scene's objects).
        private static readonly List<KeyValuePair<Component, Dictionary<Type, Component>>> s_PrefabParts = new List<KeyValuePair<Component, Dictionary<Type, Component>>>();
        private static string s_DataFolder;
        // The data assets the scene links, one object a file and type, as a scene's asset is one object.
        private static readonly Dictionary<string, UnityEngine.Object> s_Assets = new Dictionary<string, UnityEngine.Object>();

        private static void Build(string sceneName, string[] roots)
        {
            ReadSceneData(sceneName);
            List<Component> built = new List<Component>();
            List<string> missing = new List<string>();
            foreach (string typeName in roots)
            {
                Type type = s_Game.GetType(typeName, false) ?? Serializer.FindType(typeName);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    missing.Add(typeName);
                    continue;
                }
                GameObject go = new GameObject(type.Name);
                if (type == typeof(Camera))
                    go.tag = "MainCamera";
                built.Add(go.AddComponent(type));
            }
            // The scene's UI and managers stand under NGUI's root, as in the game's scenes.
            Component uiRoot = built.Find(c => c.GetType().Name == "UIRoot");
            foreach (Component c in built)
            {
                if (uiRoot != null && c.GetType().Assembly == s_Game)
                    c.transform.SetParent(uiRoot.transform, false);
            }
            // The roots' data, once every root stands in place: a link may name another root ("@../DayManager").
            foreach (Component c in built)
                ApplyData(c.gameObject);
            Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
            foreach (Component c in built)
                shared[c.GetType()] = c;
            foreach (Component c in built)
                Link(c, c, shared, 0);
            // The game's components that the data placed under them ("$children") are linked the
            // same way; linking may place more.
            for (int i = 0, j = 0; i < s_Placed.Count || j < s_PrefabParts.Count; )
            {
                if (i < s_Placed.Count)
                    Link(s_Placed[i], s_Placed[i++], shared, 1);
                else
                    Link(s_PrefabParts[j].Key, s_PrefabParts[j].Key, s_PrefabParts[j++].Value, 1);
            }
            Console.WriteLine("Player: scene " + sceneName + " loaded (" + built.Count + " objects"
                + (missing.Count > 0 ? "; not in the build: " + string.Join(", ", missing) : string.Empty) + ")");
        }

        private static void Link(object target, Component owner, Dictionary<Type, Component> shared, int depth)
        {
            foreach (FieldInfo f in Serializer.SerializedFields(target.GetType()))
            {
                UnityEngine.Object self = target as UnityEngine.Object;
                object value = f.GetValue(target);
                Type t = f.FieldType;
                // A given link stays as given; a given nested value still gets its unset links.
                if (self != null && s_Given.Contains(self.GetInstanceID() + "." + f.Name) && (typeof(UnityEngine.Object).IsAssignableFrom(t) || value == null))
                    continue;
                if (typeof(UnityEngine.Object).IsAssignableFrom(t))
                {
                    if ((UnityEngine.Object)value == null)
                    {
                        UnityEngine.Object linked = Blank(t, f.Name, owner.gameObject, shared, depth);
                        if (linked != null)
                        {
                            f.SetValue(target, linked);
                            Wire(linked as Component, f.Name, owner);
                        }
                    }
                }
                else if (value != null && !t.IsValueType && !(value is IEnumerable) && depth < MaxDepth && t.Assembly == s_Game)
                {
                    Link(value, owner, shared, depth + 1);
                }
            }
        }

        private static UnityEngine.Object Blank(Type t, string fieldName, GameObject owner, Dictionary<Type, Component> shared, int depth)
        {
            Component existing;
            if (shared.TryGetValue(t, out existing))
                return existing;
            foreach (KeyValuePair<Type, Component> root in shared)
            {
                if (t.IsAssignableFrom(root.Key) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform))
                    return root.Value;
            }
            if (t == typeof(GameObject))
                return Child(fieldName, owner);
            if (t == typeof(Transform))
                return Child(fieldName, owner).transform;
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.ContainsGenericParameters || IsSingleton(t) || depth >= MaxDepth)
                return null;

            Component blank = Child(fieldName, owner).AddComponent(t);
            ApplyData(blank.gameObject);
            if (t.Assembly == s_Game)
            {
                // The game's popups and pages stand once in a scene; its other pieces once a link.
                if (IsUnique(t))
                    shared[t] = blank;
                Link(blank, blank, shared, depth + 1);
            }
            return blank;
        }

        // The scene's wiring of a control to its owner, as the code names them: a field "_optionsBtn"
        // calls OnOptionsButtonClicked (or OnOptionsBtnClicked, OnOptionsClicked), a "_dogToggle"
        // OnDogToggleValueChanged (or OnDogValueChanged, OnDogToggleClicked, OnDogChanged)...
        private static readonly string[] s_Suffixes = { "Button", "Btn", "Toggle", "Slider", "ProgressBar", "Bar", "PopupList", "Popup", "Input", "List" };
        private static readonly string[] s_Handlers = { "On{0}ButtonClicked", "On{0}BtnClicked", "On{0}Clicked", "On{0}{1}ValueChanged", "On{0}ValueChanged",
            "On{0}{1}Clicked", "On{0}{1}Changed", "On{0}Changed", "On{0}Submit", "On{0}Submitted" };

        private static void Wire(Component control, string fieldName, Component owner)
        {
            List<EventDelegate> list = control is UIButton ? ((UIButton)control).onClick
                : control is UIToggle ? ((UIToggle)control).onChange
                : control is UIProgressBar ? ((UIProgressBar)control).onChange
                : control is UIPopupList ? ((UIPopupList)control).onChange
                : control is UIInput ? ((UIInput)control).onSubmit : null;
            if (list == null)
                return;
            string stem = fieldName.TrimStart('_');
            string suffix = string.Empty;
            foreach (string s in s_Suffixes)
            {
                if (stem.Length > s.Length && stem.EndsWith(s, StringComparison.OrdinalIgnoreCase))
                {
                    suffix = s;
                    stem = stem.Substring(0, stem.Length - s.Length);
                    break;
                }
            }
            foreach (string pattern in s_Handlers)
            {
                string name = string.Format(pattern, stem, suffix);
                MethodInfo m = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && x.GetParameters().Length == 0 && x.ReturnType == typeof(void));
                if (m != null)
                {
                    list.Add(new EventDelegate((EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), owner, m)));
                    return;
                }
            }
        }

        private static void ReadSceneData(string sceneName)
        {
            s_Given.Clear();
            s_Placed.Clear();
            s_PrefabParts.Clear();
            s_Assets.Clear();
            s_Data = new Dictionary<string, List<string>>();
            s_DataFolder = Path.Combine(AppContext.BaseDirectory, "Scenes", sceneName);
            List<string> files = new List<string> { Path.Combine(AppContext.BaseDirectory, "Scenes", "Common.json") };
            if (Directory.Exists(s_DataFolder))
                files.AddRange(Directory.GetFiles(s_DataFolder, "*.components.json").OrderBy(f => f, StringComparer.Ordinal));
            foreach (string file in files)
            {
                if (!File.Exists(file))
                    continue;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        if (!s_Data.ContainsKey(p.Name))
                            s_Data[p.Name] = new List<string>();
                        s_Data[p.Name].Add(p.Value.GetRawText());
                    }
                }
            }
        }

        // Applies the data of each type a component is (its own and its bases, most general first):
        // "$add" lists the components such an object holds beside it, the rest are field values; a
        // component that "$add" brings gets its own data in turn.
        private static void ApplyData(GameObject go)
        {
            List<Component> done = new List<Component>();
            for (Component[] all = go.GetComponents<Component>(); all.Any(x => !done.Contains(x)); all = go.GetComponents<Component>())
                ApplyData(all, done);
        }

        private static void ApplyData(Component[] all, List<Component> done)
        {
            foreach (Component c in all)
            {
                if (done.Contains(c))
                    continue;
                done.Add(c);
                List<string> names = TypeNames(c.GetType());
                foreach (string name in names)
                {
                    List<string> entries;
                    if (s_Data.TryGetValue(name, out entries))
                        entries.ForEach(json => Apply(c, json));
                    foreach (Component other in all)
                    {
                        if (other == c)
                            continue;
                        foreach (string otherName in TypeNames(other.GetType()))
                        {
                            if (s_Data.TryGetValue(name + "@" + otherName, out entries))
                                entries.ForEach(json => Apply(c, json));
                        }
                    }
                }
            }
        }

        // A type's name and its bases' names, the most general first.
        private static List<string> TypeNames(Type type)
        {
            List<string> names = new List<string>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                names.Insert(0, t.IsGenericType ? t.Name.Substring(0, t.Name.IndexOf('`')) : t.Name);
            return names;
        }

        private static void Apply(Component c, string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement add;
                if (doc.RootElement.TryGetProperty("$add", out add))
                {
                    foreach (JsonElement name in add.EnumerateArray())
                    {
                        Type added = Serializer.FindType(name.GetString());
                        if (c.gameObject.GetComponent(added) == null)
                            c.gameObject.AddComponent(added);
                    }
                }
                JsonElement active;
                if (doc.RootElement.TryGetProperty("$active", out active))
                    c.gameObject.SetActive(active.GetBoolean());
                Func<string, Type, UnityEngine.Object> resolve = (link, type) => link.StartsWith("@") ? BelowAs(c.gameObject, link.Substring(1)) : ResolveSceneLink(link, type);
                JsonElement children;
                if (doc.RootElement.TryGetProperty("$children", out children))
                {
                    foreach (JsonElement child in children.EnumerateArray())
                    {
                        GameObject placed = Serializer.BuildObject(child.GetRawText(), c.transform, resolve);
                        MarkGiven(child, placed);
                        ApplyData(placed);
                        s_Placed.AddRange(placed.GetComponentsInChildren<Component>(true).Where(p => p.GetType().Assembly == s_Game));
                    }
                }
                Dictionary<string, JsonElement> fields = doc.RootElement.EnumerateObject().Where(p => !p.Name.StartsWith("$")).ToDictionary(p => p.Name, p => p.Value);
                foreach (string field in fields.Keys)
                    s_Given.Add(c.GetInstanceID() + "." + field);
                // A nested value (a serializable class) that several entries give is merged: each
                // entry sets the fields it names and leaves the others as they are.
                foreach (string field in fields.Keys.ToList())
                {
                    FieldInfo f = Serializer.SerializedFields(c.GetType()).Find(x => x.Name == field);
                    object nested = f == null || f.FieldType.IsValueType ? null : f.GetValue(c);
                    JsonElement ignored;
                    if (nested != null && !(nested is UnityEngine.Object) && !(nested is IEnumerable) && !(nested is string)
                        && fields[field].ValueKind == JsonValueKind.Object && !fields[field].TryGetProperty("$type", out ignored))
                    {
                        Serializer.Populate(nested, fields[field].GetRawText(), resolve);
                        fields.Remove(field);
                    }
                }
                if (fields.Count == 0)
                    return;
                Serializer.Populate(c, JsonSerializer.Serialize(fields), resolve);
            }
        }

        // The fields that the data of a placed object gives (null too) are never linked to a blank.
        private static void MarkGiven(JsonElement e, GameObject go)
        {
            JsonElement p;
            if (e.TryGetProperty("components", out p))
            {
                foreach (JsonElement ce in p.EnumerateArray())
                {
                    JsonElement typeName;
                    Type type = ce.TryGetProperty("$type", out typeName) ? Serializer.FindType(typeName.GetString()) : null;
                    Component c = type == null ? null : go.GetComponents<Component>().FirstOrDefault(x => x.GetType() == type);
                    if (c == null)
                        continue;
                    foreach (JsonProperty field in ce.EnumerateObject())
                    {
                        if (field.Name != "$type")
                            s_Given.Add(c.GetInstanceID() + "." + field.Name);
                    }
                }
            }
            if (e.TryGetProperty("children", out p))
            {
                int i = 0;
                foreach (JsonElement child in p.EnumerateArray())
                    MarkGiven(child, go.transform.GetChild(i++).gameObject);
            }
        }

        // "path:Type" names the component of that type on the object at path.
        private static UnityEngine.Object BelowAs(GameObject from, string link)
        {
            int colon = link.IndexOf(':');
            GameObject go = Below(from, colon < 0 ? link : link.Substring(0, colon));
            if (colon < 0 || go == null)
                return go;
            Type type = s_Game.GetType(link.Substring(colon + 1), false) ?? Serializer.FindType(link.Substring(colon + 1));
            return type == null ? null : go.GetComponent(type);
        }

        private static GameObject Below(GameObject from, string path)
        {
            Transform t = from.transform;
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                t = t == null ? null : part == ".." ? t.parent : t.Find(part);
            return t == null ? null : t.gameObject;
        }

        private static UnityEngine.Object ResolveSceneLink(string link, Type type)
        {
            link = link.Replace("{build}", PlayedBuild);
            string stem = Path.Combine(s_DataFolder, link);
            string common = Path.Combine(AppContext.BaseDirectory, "Scenes", "Common", link);
            if (!Directory.Exists(s_DataFolder) || Directory.GetFiles(s_DataFolder, link + ".*").Length == 0)
                stem = common;
            if (File.Exists(stem + ".prefab.json"))
            {
                GameObject prefab = Serializer.LoadPrefabFile(stem + ".prefab.json", ResolveSceneLink);
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(stem + ".prefab.json")))
                    MarkGiven(doc.RootElement, prefab);
                Dictionary<Type, Component> pieces = new Dictionary<Type, Component>();
                foreach (Component part in prefab.GetComponentsInChildren<Component>(true).Where(p => p.GetType().Assembly == s_Game))
                    s_PrefabParts.Add(new KeyValuePair<Component, Dictionary<Type, Component>>(part, pieces));
                return prefab;
            }
            foreach (string kind in new[] { ".asset.json", ".controller.json" })
            {
                if (File.Exists(stem + kind))
                {
                    UnityEngine.Object asset;
                    if (!s_Assets.TryGetValue(stem + kind + "|" + type.FullName, out asset) || asset == null)
                        s_Assets[stem + kind + "|" + type.FullName] = asset = Serializer.LoadAssetFile(stem + kind, type, ResolveSceneLink);
                    return asset;
                }
            }
            string folder = Path.GetDirectoryName(stem);
            foreach (string candidate in Directory.Exists(folder) ? Directory.GetFiles(folder, link + ".*") : new string[0])
                return new TextAsset(File.ReadAllText(candidate)) { name = link };
            return null;
        }

        private static GameObject Child(string name, GameObject owner)
        {
            GameObject go = new GameObject(name.TrimStart('_'));
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        private static bool IsUnique(Type t)
        {
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (b.Name.StartsWith("TweeningPopup") || b.Name.EndsWith("Popup") || b.Name.EndsWith("Page"))
                    return true;
            }
            return false;
        }

        private static bool IsSingleton(Type t)
        {
            for (Type b = t.BaseType; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && b.GetGenericTypeDefinition().Name.StartsWith("TPSingleton"))
                    return true;
            }
            return false;
        }
    }
}
