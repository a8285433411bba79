using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game's behaviours. It caches the components named in _cacheMask in Awake, runs
/// DebugInputs from Update while debug inputs are on (TPDebug's global switch or this object's
/// _extendedDebug.Inputs), and keeps per-type lists of child components (sub-components) that can
/// be walked with DoToAllSubComponents.
/// </summary>
public class TPBehavior : MonoBehaviour
{
    #region Debug

    /// <summary>
    /// Per-object debug switches: Logs for the object's own logs, Inputs for its debug keys even
    /// outside debug mode, Graphs for debug visuals.
    /// </summary>
    [Serializable]
    public class ExtendedDebug
    {
        public bool Logs;
        public bool Inputs;
        public bool Graphs;
    }

    public ExtendedDebug _extendedDebug = new ExtendedDebug();

    #endregion

    #region Sub-components

    /// <summary>
    /// The components of one type found under this object by RegisterSubComponents.
    /// __IterationIndex is the index of the component DoToAllSubComponents is handing to its
    /// action, and -1 outside that walk.
    /// </summary>
    public class SubComponentsList
    {
        public Component[] SubComponents;
        public int __IterationIndex = -1;

        public SubComponentsList(Component[] subComponents)
        {
            SubComponents = subComponents;
        }
    }

    private Dictionary<string, SubComponentsList> _allMySubComponents;

    /// <summary>
    /// Registered sub-components, keyed by the lower-case type name ("spriterenderer").
    /// </summary>
    public Dictionary<string, SubComponentsList> AllMySubComponents
    {
        get
        {
            if (_allMySubComponents == null)
            {
                _allMySubComponents = new Dictionary<string, SubComponentsList>();
            }
            return _allMySubComponents;
        }
    }

    #endregion

    #region Cached components

    /// <summary>
    /// Components fetched in Awake; set it before calling base.Awake.
    /// </summary>
    protected CachedComponents _cacheMask = CachedComponents.CTransform;

    private Transform _cachedTransform;
    protected Collider _collider;
    protected Renderer _renderer;

    public Transform _transform
    {
        get
        {
            if (_cachedTransform == null)
            {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    #endregion

    #region Unity methods

    protected virtual void Awake()
    {
        _cachedTransform = ((_cacheMask & CachedComponents.CTransform) != 0) ? transform : null;

        if ((_cacheMask & CachedComponents.CCollider) != 0)
        {
            _collider = GetComponent<Collider>();
        }

        if ((_cacheMask & CachedComponents.CRenderer) != 0)
        {
            _renderer = GetComponent<Renderer>();
        }
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Update()
    {
        if (TPDebug.__GlobalInputs || (_extendedDebug != null && _extendedDebug.Inputs))
        {
            DebugInputs();
        }
    }

    #endregion

    #region Init

    public virtual void Init()
    {
    }

    #endregion

    #region Sub-components methods

    /// <summary>
    /// Finds every T on this object and its children and registers them, replacing a previous
    /// registration of T.
    /// </summary>
    public void RegisterSubComponents<T>(bool includeInactive = true) where T : Component
    {
        AllMySubComponents[GetSubComponentsKey<T>()] = new SubComponentsList(GetComponentsInChildren<T>(includeInactive));
    }

    public bool AreSubComponentsRegistered<T>() where T : Component
    {
        return _allMySubComponents != null && _allMySubComponents.ContainsKey(GetSubComponentsKey<T>());
    }

    /// <summary>
    /// Calls action on each registered T still alive, in registration order, with
    /// __IterationIndex set to its index. Does nothing when T is not registered.
    /// </summary>
    public void DoToAllSubComponents<T>(Action<T> action) where T : Component
    {
        SubComponentsList list;
        if (_allMySubComponents == null || !_allMySubComponents.TryGetValue(GetSubComponentsKey<T>(), out list))
        {
            if (_extendedDebug.Logs)
            {
                TPDebug.LogWarning(string.Format("No {0} sub-components registered.", typeof(T).Name), this);
            }
            return;
        }

        for (int i = 0; i < list.SubComponents.Length; i++)
        {
            T component = list.SubComponents[i] as T;
            if (component == null)
            {
                continue;
            }

            list.__IterationIndex = i;
            action(component);
        }

        list.__IterationIndex = -1;
    }

    public void ClearSubComponents<T>() where T : Component
    {
        if (_allMySubComponents != null)
        {
            _allMySubComponents.Remove(GetSubComponentsKey<T>());
        }
    }

    private static string GetSubComponentsKey<T>()
    {
        return typeof(T).Name.ToLowerInvariant();
    }

    #endregion

    #region Inputs (Debug)

    /// <summary>
    /// The object's debug keys, called from Update while debug inputs are on.
    /// </summary>
    protected virtual void DebugInputs()
    {
    }

    #endregion
}
