/*
 * Applies a configured sorting layer name, and optionally a sorting order, to the cached Renderer
 * every time the component is enabled.
 */
using UnityEngine;

/// <summary>
/// deals with sorting orders
/// </summary>
public class SetSortingLayer : TPBehavior
{
    //The values in sorting layer
    [SerializeField]
    protected int _sortingOrder;
    
    // The name of the sorting layer
    [SerializeField]
    protected string _sortingLayer = "Default"; 
    
    /// <summary>
    /// When false, only the layer name changes and the renderer keeps its existing sorting order.
    /// </summary>
    [SerializeField]
    protected bool _ChangeSortingOrder = true; 

    [System.Serializable]
    public class SetSortingLayerDebug
    {}
    public SetSortingLayerDebug	CustomDebug;

    protected override void Awake()
    {
        // The renderer flag is added to _cacheMask before base.Awake runs. OnEnable later reads
        // _renderer.
        TPFlagsHelper.Set(ref _cacheMask, CachedComponents.CRenderer);
        
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        SetForRenderer(_renderer);
    }

    /// <summary>
    /// This method is public, so other code can apply the same layer and order to any renderer. A
    /// null renderer logs an error and changes nothing.
    /// </summary>
    public void SetForRenderer(Renderer r)
    {
        if (r != null)
        {
            r.sortingLayerName = _sortingLayer;
            if (_ChangeSortingOrder)
            {
                r.sortingOrder = _sortingOrder;
            }
        }
        else
        {
            TPDebug.LogError("renderer is null. Aborting...", this);
        }
    }
    
#region Debug enabler
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
#endregion
}
