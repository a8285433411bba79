// Stand-in for UnityEngine.ScriptableObject: a data asset; CreateInstance fills its serialized
// fields as Unity's serializer does and calls Awake and OnEnable.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.InitSerializedFields(so);
            Engine.InvokeMethod(so, "Awake", null, false);
            Engine.InvokeMethod(so, "OnEnable", null, false);
            return so;
        }
    }
}
