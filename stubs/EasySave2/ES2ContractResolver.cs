// Part of the Easy Save 2 stand-in: tells Json.NET to see a value as Unity's serializer sees it:
// its public fields and its non-public [SerializeField] fields, base class ones included, not its
// properties; no static, const or [NonSerialized] field, nor delegates, nor references to engine
// objects (UnityEngine.Object), nor fields typed as an interface or abstract class. Unlike Unity's
// serializer it also keeps public readonly fields, which the game's saved structures
// (TributeManager.Tribute, DataCraftingRecipe) hold their data in. An object is built with its
// parameterless constructor (public or not), or left unconstructed, as Unity does, when there is
// none.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

internal sealed class ES2ContractResolver : DefaultContractResolver
{
    private const BindingFlags DeclaredInstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    protected override List<MemberInfo> GetSerializableMembers(Type objectType)
    {
        List<Type> hierarchy = new List<Type>();
        for (Type type = objectType; type != null && type != typeof(object) && type != typeof(ValueType); type = type.BaseType)
        {
            hierarchy.Insert(0, type);
        }

        List<MemberInfo> members = new List<MemberInfo>();
        HashSet<string> names = new HashSet<string>();
        // The most derived field wins when a field hides a base class field of the same name.
        for (int i = hierarchy.Count - 1; i >= 0; i--)
        {
            FieldInfo[] fields = hierarchy[i].GetFields(DeclaredInstanceFields);
            List<MemberInfo> declared = new List<MemberInfo>();
            for (int j = 0; j < fields.Length; j++)
            {
                if (IsSerialized(fields[j]) && names.Add(fields[j].Name))
                {
                    declared.Add(fields[j]);
                }
            }
            members.InsertRange(0, declared);
        }
        return members;
    }

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        JsonProperty property = base.CreateProperty(member, memberSerialization);
        property.PropertyName = member.Name;
        property.Readable = true;
        property.Writable = true;
        return property;
    }

    protected override IValueProvider CreateMemberValueProvider(MemberInfo member)
    {
        // Reflection sets readonly fields too.
        return new ReflectionValueProvider(member);
    }

    protected override JsonObjectContract CreateObjectContract(Type objectType)
    {
        JsonObjectContract contract = base.CreateObjectContract(objectType);
        if (!objectType.IsValueType && !objectType.IsAbstract && !objectType.IsInterface
            && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
        {
            contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
            contract.DefaultCreatorNonPublic = false;
        }
        return contract;
    }

    private static bool IsSerialized(FieldInfo field)
    {
        if (field.IsStatic || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
        {
            return false;
        }

        if (!field.IsPublic && !field.IsDefined(typeof(UnityEngine.SerializeField), false))
        {
            return false;
        }

        Type type = field.FieldType;
        if (typeof(Delegate).IsAssignableFrom(type) || typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            return false;
        }

        return !type.IsInterface && !type.IsAbstract;
    }
}
