// Stand-in for NGUI's EventDelegate: a callback held in the List<EventDelegate> of a button, toggle,
// input, tween... Execute runs every valid callback of a list in order (a one-shot one is removed
// after it ran); a list may change while it runs. Two delegates for the same method of the same
// object are equal, so List.Contains and Add find an existing one.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    private bool isValid
    {
        get
        {
            if (mCallback == null)
                return false;
            // A callback on a destroyed object is no longer valid, as in Unity.
            UnityEngine.Object target = mCallback.Target as UnityEngine.Object;
            if (!ReferenceEquals(target, null) && target == null)
                return false;
            return true;
        }
    }

    private bool Execute()
    {
        if (!isValid)
            return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null)
            return false;
        if (mCallback == null || other.mCallback == null)
            return ReferenceEquals(this, other);
        return mCallback.Equals(other.mCallback);
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : 0;
    }

    public override string ToString()
    {
        if (mCallback == null)
            return "[delegate]";
        string type = mCallback.Target != null ? mCallback.Target.GetType().Name : mCallback.Method.DeclaringType.Name;
        return type + "/" + mCallback.Method.Name;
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
