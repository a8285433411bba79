/*
 * Hands a root object and the integer Offset to TPHelpers.NguiOffsetAllChildrenDepth. This happens
 * once during Awake when ExecuteOnAwake is set, or on demand through DoOffset, which the Inspector
 * context menu exposes as Execute.
 */
using UnityEngine;
using UnityEngine.Serialization;


public class TPDebug_NGUI_OffsetChildrenDepth : TPBehavior
{
    [SerializeField][Tooltip("All NGUI Widgets children of this game object will have their depth offset by the given amount.\nIf left empty, will default to self.")]
    private GameObject  _targetRoot;
    /// <summary>
    /// Lets data saved under the old name _offset load into Offset.
    /// </summary>
    [FormerlySerializedAs("_offset")]
    public int          Offset;


    public bool ExecuteOnAwake = true;

    public TPDebug_NGUI_OffsetChildrenDepthDebug    DbgDataTPDebug_NGUI_OffsetChildrenDepth;


    protected override void Awake()
    {
        base.Awake();

        if(ExecuteOnAwake)
            DoOffset();
    }

    [ContextMenu("Execute")]
    public void DoOffset()
    {
        // An unset root falls back to this object and is stored, so later calls reuse it.
        if(_targetRoot == null)
            _targetRoot = gameObject;

        TPHelpers.NguiOffsetAllChildrenDepth(_targetRoot, Offset);
    }

    protected override void DebugInputs()   {   base.DebugInputs(); }

    [System.Serializable]
    public class TPDebug_NGUI_OffsetChildrenDepthDebug
    {
    }
}
