// Unity's Instantiate (not a Unity type): a copy of an object tree with its components' serialized
// field values; links to objects inside the copied tree point at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component component = original as Component;
            if (go == null && component == null)
                return CloneAsset(original);

            GameObject source = go ?? component.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            Engine.Defer(true);
            try
            {
                copy = CloneObject(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    Component from = pair.Key as Component;
                    if (from != null && !(from is Transform))
                        CopyFields(from, pair.Value, map, 0);
                }
                copy.name = source.name + "(Clone)";
                if (parent != null)
                    copy.transform.SetParent(parent, worldPositionStays);
            }
            finally
            {
                Engine.Defer(false);
            }
            Engine.Activate(copy);
            return go != null ? (Object)copy : map[component];
        }

        internal static Transform TransformOf(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null)
                return go.transform;
            Component c = o as Component;
            return c != null ? c.transform : null;
        }

        private static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component cc = Engine.CreateComponent(copy, c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null)
                    ((Behaviour)cc).m_Enabled = b.enabled;
                map[c] = cc;
            }
            foreach (Transform child in source.transform.Children())
            {
                GameObject childCopy = CloneObject(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            if (!Serializer.IsArt(original.GetType()))
                CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
            copy.name = original.name + "(Clone)";
            if (copy is ScriptableObject)
            {
                Engine.InvokeMethod(copy, "Awake", null, false);
                Engine.InvokeMethod(copy, "OnEnable", null, false);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Serializer.SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
                return null;
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string))
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                    copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            // Nested plain objects deeper than 7 levels come back null here, while Unity's
            // serializer allows 10 levels.
            if (depth >= 7)
                return null;
            object instance = Serializer.Create(t);
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }
    }
}
