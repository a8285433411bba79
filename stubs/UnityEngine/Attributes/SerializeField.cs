// Stand-in for UnityEngine.SerializeField: marks a non-public field that the serializer saves and
// restores (the engine stand-in's serializer reads it).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class SerializeField : Attribute
    {
    }
}
