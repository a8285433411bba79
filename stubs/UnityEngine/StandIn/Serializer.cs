// Unity's serializer, as far as the game relies on it (not a Unity type): which fields are
// serialized, the values a new component or asset gets (strings "", empty arrays and lists, and
// [Serializable] class fields created), and the reading of the data files that stand for assets:
//   "<path>.asset.json":  { "$type": "DataX", "field": value, ... }
//   "<path>.prefab.json": { "name": "...", "active": true, "position": {"x":0,"y":0,"z":0},
//                           "scale": {...}, "components": [ { "$type": "X", "field": value } ],
//                           "children": [ ...same shape... ] }
// A field that links an object holds "res:Path/In/Resources" (an asset), "@Child/Path" (an object
// of the same prefab, "@" alone for its root), or a name that the reader's resolver knows (the
// Player: a file of the scene's data folder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.StandIn
{
    public static class Serializer
    {
        /// <summary>
        /// New nested [Serializable] class values are created only down to seven levels here,
        /// whereas Unity's serializer goes down to its depth limit of ten levels.
        /// </summary>
        private const int MaxDepth = 7;
        private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        public static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            // A private field marked only with [SerializeReference] is left out here, unlike
            // Unity, which serializes it.
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                return false;
            return IsSerializableType(f.FieldType);
        }

        public static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (s_Fields.TryGetValue(type, out fields))
                return fields;
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerializedField(f))
                        fields.Add(f);
                }
            }
            s_Fields[type] = fields;
            return fields;
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            // An array or List whose element is itself an array or List counts as serializable
            // here (with int[][] the element int[] passes), unlike Unity, which does not serialize
            // nested containers such as jagged arrays or lists of lists.
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsValueType)
                return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            return IsSerializableClass(t);
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !t.ContainsGenericParameters
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        // Unity's serializer runs the parameterless constructor where there is one; otherwise it
        // makes the object without running any.
        internal static object Create(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>Gives the null serialized fields the values Unity's serializer gives them.</summary>
        public static void InitSerializedFields(object target)
        {
            InitSerializedFields(target, 0);
        }

        private static void InitSerializedFields(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || f.FieldType.IsValueType)
                    continue;
                object value = NewValue(f.FieldType, depth);
                if (value != null)
                    f.SetValue(target, value);
            }
        }

        private static object NewValue(Type t, int depth)
        {
            if (t == typeof(string))
                return string.Empty;
            if (t.IsArray)
                return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(t);
            if (depth < MaxDepth && IsSerializableClass(t))
            {
                object instance = Create(t);
                InitSerializedFields(instance, depth + 1);
                return instance;
            }
            return null;
        }

        internal static bool IsArt(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly == typeof(Object).Assembly
                && !typeof(Component).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t)
                && t != typeof(GameObject) && t != typeof(TextAsset) && t != typeof(Object);
        }

        #region Data files

        /// <summary>Reads an asset file ("<name>.asset.json", or another data file of that shape).</summary>
        public static Object LoadAssetFile(string file, Type requested, Func<string, Type, Object> resolve = null)
        {
            string name = Path.GetFileName(file);
            name = name.Substring(0, name.IndexOf('.'));
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement root = doc.RootElement;
                Object asset = (Object)Activator.CreateInstance(TypeOf(root, requested), true);
                asset.name = name;
                InitSerializedFields(asset);
                // "$base" names another asset file of the folder: its values first, then this file's.
                JsonElement baseName;
                if (root.TryGetProperty("$base", out baseName))
                {
                    using (JsonDocument b = JsonDocument.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(file), baseName.GetString() + ".asset.json"))))
                        Populate(asset, b.RootElement, resolve);
                }
                Populate(asset, root, resolve);
                if (asset is ScriptableObject)
                {
                    Engine.InvokeMethod(asset, "Awake", null, false);
                    Engine.InvokeMethod(asset, "OnEnable", null, false);
                }
                return asset;
            }
        }

        /// <summary>Sets an object's serialized fields from JSON; `resolve` finds the objects that other links name.</summary>
        public static void Populate(object target, string json, Func<string, Type, Object> resolve)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                Populate(target, doc.RootElement, resolve);
        }

        /// <summary>Reads a prefab file ("<name>.prefab.json"); other links than "@..." go to `resolve`.</summary>
        public static GameObject LoadPrefabFile(string file, Func<string, Type, Object> resolve = null)
        {
            string name = Path.GetFileName(file);
            name = name.Substring(0, name.IndexOf('.'));
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root;
                Engine.CreatingAsset = true;
                try
                {
                    root = BuildObject(doc.RootElement, name, null, pending);
                }
                finally
                {
                    Engine.CreatingAsset = false;
                }
                Func<string, Type, Object> inPrefab = (link, type) => !link.StartsWith("@") ? (resolve == null ? null : resolve(link, type))
                    : link.Length == 1 ? root : FindPath(root.transform, link.Substring(1));
                foreach (KeyValuePair<Component, JsonElement> entry in pending)
                    Populate(entry.Key, entry.Value, inPrefab);
                return root;
            }
        }

        /// <summary>Builds scene objects of the prefab shape under a parent; every link goes to `resolve`.</summary>
        public static GameObject BuildObject(string json, Transform parent, Func<string, Type, Object> resolve)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
                GameObject go = BuildObject(doc.RootElement, "GameObject", parent, pending);
                foreach (KeyValuePair<Component, JsonElement> entry in pending)
                    Populate(entry.Key, entry.Value, resolve);
                return go;
            }
        }

        private static GameObject FindPath(Transform root, string path)
        {
            Transform t = root.Find(path);
            return t == null ? null : t.gameObject;
        }

        private static GameObject BuildObject(JsonElement e, string defaultName, Transform parent, List<KeyValuePair<Component, JsonElement>> pending)
        {
            JsonElement p;
            GameObject go = new GameObject(e.TryGetProperty("name", out p) ? p.GetString() : defaultName);
            if (e.TryGetProperty("active", out p))
                go.m_ActiveSelf = p.GetBoolean();
            if (e.TryGetProperty("position", out p))
                go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
            if (e.TryGetProperty("scale", out p))
                go.transform.localScale = (Vector3)Convert(p, typeof(Vector3), null);
            if (parent != null)
                go.transform.SetParent(parent, false);
            if (e.TryGetProperty("components", out p))
            {
                // An entry takes a component of its type that the object already holds (one a
                // [RequireComponent] brought) and no earlier entry took; a second entry of a type
                // is a second component.
                List<Component> taken = new List<Component>();
                foreach (JsonElement ce in p.EnumerateArray())
                {
                    Type type = TypeOf(ce, null);
                    Component c = Array.Find(go.GetComponents<Component>(), x => x.GetType() == type && !taken.Contains(x));
                    if (c == null)
                    {
                        c = Engine.CreateComponent(go, type);
                        InitSerializedFields(c);
                    }
                    taken.Add(c);
                    pending.Add(new KeyValuePair<Component, JsonElement>(c, ce.Clone()));
                }
            }
            if (e.TryGetProperty("children", out p))
            {
                foreach (JsonElement child in p.EnumerateArray())
                    BuildObject(child, "GameObject", go.transform, pending);
            }
            return go;
        }

        private static Type TypeOf(JsonElement e, Type requested)
        {
            JsonElement p;
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out p))
            {
                Type found = FindType(p.GetString());
                if (found == null)
                    throw new InvalidDataException("Unknown type in data file: " + p.GetString());
                return found;
            }
            return requested;
        }

        public static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(name, false);
                if (t != null)
                    return t;
            }
            return null;
        }

        internal static object FromJson(string json, Type type)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return Convert(doc.RootElement, type, null);
        }

        private static void Populate(object target, JsonElement e, Func<string, Type, Object> resolve)
        {
            List<FieldInfo> fields = target.GetType().IsValueType ? null : SerializedFields(target.GetType());
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "$type" || p.Name == "$base")
                    continue;
                FieldInfo field = fields == null
                    ? target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    : fields.Find(f => f.Name == p.Name);
                if (field == null)
                    throw new InvalidDataException("No serialized field '" + p.Name + "' in " + target.GetType().Name);
                // A nested serializable object that the data gives in parts (several entries or
                // files) takes each part in turn: its other fields keep their values.
                object current = field.GetValue(target);
                JsonElement typeName;
                if (current != null && p.Value.ValueKind == JsonValueKind.Object && IsSerializableClass(field.FieldType)
                    && (!p.Value.TryGetProperty("$type", out typeName) || FindType(typeName.GetString()) == current.GetType()))
                {
                    Populate(current, p.Value, resolve);
                    continue;
                }
                field.SetValue(target, Convert(p.Value, field.FieldType, resolve));
            }
        }

        private static object Convert(JsonElement e, Type t, Func<string, Type, Object> resolve)
        {
            if (e.ValueKind == JsonValueKind.Null)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string))
                return e.GetString();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t == typeof(bool))
                return e.GetBoolean();
            if (t.IsPrimitive)
                return System.Convert.ChangeType(e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t))
                return ConvertReference(e.GetString(), t, resolve);
            if (t.IsArray)
            {
                Type element = t.GetElementType();
                Array array = Array.CreateInstance(element, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                    array.SetValue(Convert(item, element, resolve), i++);
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in e.EnumerateArray())
                    list.Add(Convert(item, t.GetGenericArguments()[0], resolve));
                return list;
            }
            object instance = Create(TypeOf(e, t));
            if (!t.IsValueType)
                InitSerializedFields(instance);
            Populate(instance, e, resolve);
            return instance;
        }

        private static object ConvertReference(string link, Type t, Func<string, Type, Object> resolve)
        {
            if (string.IsNullOrEmpty(link))
                return null;
            Object found;
            if (link.StartsWith("res:"))
            {
                found = Resources.Load(link.Substring(4), typeof(Component).IsAssignableFrom(t) ? typeof(GameObject) : t);
            }
            else
            {
                found = resolve == null ? null : resolve(link, t);
                if (found == null)
                    throw new InvalidDataException("Unknown object link in data file: " + link);
            }
            GameObject go = found as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(t))
                return go.GetComponent(t);
            return found;
        }

        #endregion
    }
}
