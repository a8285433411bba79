/*
 * Turns its own GameObject off half a second after Start, using scaled game time.
 */
using UnityEngine;
public class AnimatorCullingInitCam : TPBehavior
{

	#region Debug Data
	public AnimatorCullingInitCamDebug CustomDebug;
	[System.Serializable]
	public class AnimatorCullingInitCamDebug
	{
	}

    #endregion
    float _startTime = -1;
    const float _delayBeforeDeactivation = 0.5f;
    #region Unity Methods

    protected void Start()
    {
        _startTime = Time.time;
    }

    protected override void Update()
    {
        base.Update();

        // Start has not recorded a time yet.
        if(_startTime == -1)
        {
            return;
        }

        if (Time.time >= _startTime + _delayBeforeDeactivation)
        {
            // Start never runs again, so if the object is re-enabled later it turns off again on
            // its next Update.
            gameObject.SetActive(false);
        }
    }
    #endregion
    protected override void DebugInputs()
	{
		base.DebugInputs();
	}

}
