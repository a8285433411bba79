/*
 * Places this object's renderer just in front of or just behind an NGUI widget. It does this with
 * a private material copy whose render queue is one more or one less than the widget draw call's
 * final queue. Update calls DoSetRenderQueue every frame until a draw call exists, then stops. The
 * copy is kept in mMat, reused by later calls and destroyed with the component.
 */
using UnityEngine;

public class SetRenderQueue : TPBehavior
{
#region Inspector
    public enum renderType
    {
        front,
        back
    }

    [SerializeField]
    protected UIWidget _target;
    [SerializeField]
    protected renderType type;

    private Material mMat;

    protected int _renderQueue;

    [System.Serializable]
    public class SetRenderQueueDebug
    { }

    public SetRenderQueueDebug	CustomDebug;

    #endregion

    private bool _needToBeDone = true;
    
    protected override void Update()
    {
        base.Update();
        
        if (_needToBeDone)
        {
            DoSetRenderQueue();
        }
    }

    /// <summary>
    /// mMat is a copy made by this component, so the component destroys it here.
    /// </summary>
    void OnDestroy()
    {
        if (mMat != null)
        {
            Destroy(mMat);
        }
    }

    public void DoSetRenderQueue()
    {
        // This returns without clearing _needToBeDone, so Update keeps retrying while no target is
        // set.
        if (null == _target)
            return;
        if (null == _target.drawCall)
        {
            if (_extendedDebug.Logs)
            {
                TPDebug.Log("_target.drawCall is null! We'll try again later", this);
            }

			_needToBeDone = true;
            return;
        }

        // For a draw call at queue 3000, front gives 3001 and back gives 2999.
        _renderQueue = _target.drawCall.finalRenderQueue + (type == renderType.front ? 1 : -1);
        if (null != mMat)
        {
            mMat.renderQueue = _renderQueue;
        }
        else
        {
            Renderer rend = GetComponent<Renderer>();
            if (null == rend)
            {
                ParticleSystem ps = GetComponent<ParticleSystem>();
                if (null != ps)
                {
                    rend = ps.GetComponent<Renderer>();
                }
            }
            if (null != rend)
            {
	            // Copying sharedMaterial and assigning the copy keeps the queue change off other
	            // renderers that share the original material.
	            mMat = new Material(rend.sharedMaterial) {renderQueue = _renderQueue};
	            rend.material = mMat; 
            }
        }

        // This is cleared even when no renderer was found, so Update stops searching; a direct
        // call to DoSetRenderQueue runs the search again.
        _needToBeDone = false;
    }

#region Debug enabler
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
#endregion
}
