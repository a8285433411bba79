// Stand-in for NGUI's EventDelegate: a callback held in the List<EventDelegate> of a button, toggle,
// input, tween... Execute runs every valid callback of a list in order (a one-shot one is removed
// after it ran); a list may change while it runs. A callback on a method of a MonoBehaviour is kept
// as that object and the method's name, the serialized form Unity copies (Instantiate points it at
// the copy's component) and prefab data holds; another callback (a lambda) is kept as is. Two
// delegates for the same method of the same object are equal, so List.Contains and Add find an
// existing one. A delegate the data names with parameters (mParameters: each an object, or a field or
// property of it) calls the target's method that takes that many arguments.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] private MonoBehaviour mTarget;
    [SerializeField] private string mMethodName;
    [SerializeField] private Parameter[] mParameters;

    public bool oneShot;

    [NonSerialized] private Callback mCallback;

    private EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        if (call != null)
        {
            MonoBehaviour target = call.Target as MonoBehaviour;
            if (!ReferenceEquals(target, null))
            {
                mTarget = target;
                mMethodName = call.Method.Name;
            }
        }
    }

    private bool isValid
    {
        get
        {
            if (!ReferenceEquals(mTarget, null))
                return mTarget != null && GetCallback() != null;
            if (mCallback == null)
                return false;
            // A callback on a destroyed object is no longer valid, as in Unity.
            UnityEngine.Object target = mCallback.Target as UnityEngine.Object;
            return ReferenceEquals(target, null) || target != null;
        }
    }

    /// <summary>The callback; for a copied delegate, the named method of the target found again.</summary>
    private Callback GetCallback()
    {
        if (mCallback != null || ReferenceEquals(mTarget, null) || string.IsNullOrEmpty(mMethodName))
            return mCallback;
        int count = mParameters != null ? mParameters.Length : 0;
        for (Type t = mTarget.GetType(); t != null && mCallback == null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != mMethodName || m.ReturnType != typeof(void) || m.GetParameters().Length != count)
                    continue;
                if (count == 0)
                {
                    mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
                }
                else
                {
                    MonoBehaviour target = mTarget;
                    Parameter[] parameters = mParameters;
                    mCallback = () => m.Invoke(target, Array.ConvertAll(parameters, p => p.value));
                }
                break;
            }
        }
        return mCallback;
    }

    /// <summary>An argument of a delegate the data names: the object, or its field or property named `field`.</summary>
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public object value
        {
            get
            {
                if (obj == null || string.IsNullOrEmpty(field))
                    return obj;
                FieldInfo f = obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                    return f.GetValue(obj);
                PropertyInfo p = obj.GetType().GetProperty(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                return p != null ? p.GetValue(obj, null) : null;
            }
        }
    }

    private bool Execute()
    {
        if (!isValid)
            return false;
        GetCallback()();
        return true;
    }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null)
            return false;
        if (!ReferenceEquals(mTarget, null) || !ReferenceEquals(other.mTarget, null))
            return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
        if (mCallback == null || other.mCallback == null)
            return ReferenceEquals(this, other);
        return mCallback.Equals(other.mCallback);
    }

    public override int GetHashCode()
    {
        if (!ReferenceEquals(mTarget, null))
            return mTarget.GetHashCode() ^ (mMethodName != null ? mMethodName.GetHashCode() : 0);
        return mCallback != null ? mCallback.GetHashCode() : 0;
    }

    public override string ToString()
    {
        if (!ReferenceEquals(mTarget, null))
            return mTarget.GetType().Name + "/" + mMethodName;
        if (mCallback == null)
            return "[delegate]";
        return mCallback.Method.DeclaringType.Name + "/" + mCallback.Method.Name;
    }

    /// <summary>
    /// Runs the list's delegates in order. A delegate that throws is logged and the rest still run;
    /// one-shot delegates are removed after running. Delegates added or removed by a callback are
    /// taken into account.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try
                {
                    del.Execute();
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
                if (i >= list.Count)
                    break;
                if (list[i] != del)
                    continue;
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null)
            return false;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null && del.isValid)
                return true;
        }
        return false;
    }

    /// <summary>Replaces the list's content with this one delegate.</summary>
    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null)
            return;
        list.Clear();
        list.Add(del);
    }

    /// <summary>Adds the callback unless the list already holds it; returns the list's delegate.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return null;
        EventDelegate del = new EventDelegate(callback);
        for (int i = 0; i < list.Count; i++)
        {
            if (del.Equals(list[i]))
                return list[i];
        }
        list.Add(del);
        return del;
    }
}
