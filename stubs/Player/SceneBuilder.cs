// Builds a scene as the Unity player loads it: one object for each root component of the scene
// list, then the links a scene holds: a reference to another root's type goes to that object (the
// scene's one instance); a reference to a piece of UI (a label, a button, a popup, a page) goes to
// a blank object of that type, as in a scene whose art is blank placeholders. Data assets, game
// state and singletons that the scene does not hold are never made up: those links stay empty.
// What the scene itself links (its data assets, level files, prefabs, lists of its pieces) stands
// in SceneData/<Scene>/Components.json: field values by component type, applied to each object of
// that type the scene holds; a link there names a file of that folder ("<name>.asset.json",
// "<name>.prefab.json", "<name>.controller.json" or a text file) or "res:<Resources path>".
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
        private static readonly Assembly s_Game = Assembly.Load("Game");

        /// <summary>The engine's scene builder: null for a scene that is not in the build.</summary>
        public static Action For(string sceneName)
        {
            string[] roots;
            if (!Scenes.Roots.TryGetValue(sceneName, out roots))
                return null;
            return () => Build(sceneName, Scenes.Common.Concat(roots).ToArray());
        }

        private static Dictionary<string, string> s_Data;
        private static string s_DataFolder;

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
                ApplyData(go);
            }
            // The scene's UI and managers stand under NGUI's root, as in the game's scenes.
            Component uiRoot = built.Find(c => c.GetType().Name == "UIRoot");
            foreach (Component c in built)
            {
                if (uiRoot != null && c.GetType().Assembly == s_Game)
                    c.transform.SetParent(uiRoot.transform, false);
            }
            Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
            foreach (Component c in built)
                shared[c.GetType()] = c;
            foreach (Component c in built)
                Link(c, c.gameObject, shared, 0);
            Console.WriteLine("Player: scene " + sceneName + " loaded (" + built.Count + " objects"
                + (missing.Count > 0 ? "; not in the build: " + string.Join(", ", missing) : string.Empty) + ")");
        }

        private static void Link(object target, GameObject owner, Dictionary<Type, Component> shared, int depth)
        {
            foreach (FieldInfo f in Serializer.SerializedFields(target.GetType()))
            {
                object value = f.GetValue(target);
                Type t = f.FieldType;
                if (typeof(UnityEngine.Object).IsAssignableFrom(t))
                {
                    if ((UnityEngine.Object)value == null)
                    {
                        UnityEngine.Object linked = Blank(t, f.Name, owner, shared, depth);
                        if (linked != null)
                            f.SetValue(target, linked);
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
                // The game's own UI pieces (popups, pages, panels) stand once in a scene.
                shared[t] = blank;
                Link(blank, blank.gameObject, shared, depth + 1);
            }
            return blank;
        }

        private static void ReadSceneData(string sceneName)
        {
            s_Data = new Dictionary<string, string>();
            s_DataFolder = Path.Combine(AppContext.BaseDirectory, "SceneData", sceneName);
            string file = Path.Combine(s_DataFolder, "Components.json");
            if (!File.Exists(file))
                return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    s_Data[p.Name] = p.Value.GetRawText();
            }
        }

        private static void ApplyData(GameObject go)
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                string json;
                if (s_Data.TryGetValue(c.GetType().Name, out json) || s_Data.TryGetValue(c.GetType().FullName, out json))
                    Serializer.Populate(c, json, ResolveSceneLink);
            }
        }

        private static UnityEngine.Object ResolveSceneLink(string link, Type type)
        {
            string stem = Path.Combine(s_DataFolder, link);
            if (File.Exists(stem + ".prefab.json"))
                return Serializer.LoadPrefabFile(stem + ".prefab.json", ResolveSceneLink);
            foreach (string kind in new[] { ".asset.json", ".controller.json" })
            {
                if (File.Exists(stem + kind))
                    return Serializer.LoadAssetFile(stem + kind, type, ResolveSceneLink);
            }
            foreach (string candidate in Directory.GetFiles(s_DataFolder, link + ".*"))
                return new TextAsset(File.ReadAllText(candidate)) { name = link };
            return null;
        }

        private static GameObject Child(string name, GameObject owner)
        {
            GameObject go = new GameObject(name.TrimStart('_'));
            go.transform.SetParent(owner.transform, false);
            return go;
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
