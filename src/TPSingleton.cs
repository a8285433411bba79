using System;
using UnityEngine;

/// <summary>
/// A TPBehavior of which the loaded scenes hold one instance, reached through Get(). The instance
/// is the first one to wake up (or the one Get finds with FindObjectOfType when it runs before any
/// Awake). Another T waking up while that instance lives is a duplicate: its _IsValid is false and
/// the component is destroyed. A destroyed instance reads as null (the engine's null rule), so the
/// next Get looks for a new one.
/// </summary>
public class TPSingleton<T> : TPBehavior where T : TPSingleton<T>
{
    #region Fields

    private static T _instance;

    #endregion

    #region Properties

    /// <summary>
    /// True if this is the registered instance. Also registers this object when no live instance
    /// is registered yet, so it holds even for subclasses that skip base.Awake.
    /// </summary>
    public bool _IsValid
    {
        get
        {
            if (_instance == null)
            {
                _instance = this as T;
            }
            return _instance == this;
        }
    }

    #endregion

    #region Access

    /// <summary>
    /// The scene's instance of T. When there is none: returns null without a word if canBeNull;
    /// otherwise logs an error (unless log is false) and, if throwIfNull, throws.
    /// </summary>
    public static T Get(bool canBeNull = false, bool log = true, bool throwIfNull = false)
    {
        if (_instance == null)
        {
            // Also drops a destroyed instance, which compares equal to null.
            _instance = FindObjectOfType<T>();
        }

        if (_instance == null)
        {
            _instance = null;

            if (!canBeNull)
            {
                string message = string.Format("TPSingleton<{0}>: no instance in the loaded scenes.", typeof(T).Name);
                if (log)
                {
                    TPDebug.LogError(message);
                }
                if (throwIfNull)
                {
                    throw new InvalidOperationException(message);
                }
            }
            return null;
        }

        return _instance;
    }

    public static bool Exist()
    {
        return Get(true) != null;
    }

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();

        if (!_IsValid)
        {
            TPDebug.LogWarning(string.Format("TPSingleton<{0}>: duplicate on \"{1}\", the instance on \"{2}\" is kept; destroying this one.", typeof(T).Name, name, _instance.name), this);
            Destroy(this);
        }
    }

    #endregion
}
