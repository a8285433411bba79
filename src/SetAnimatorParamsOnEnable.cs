/*
 * Remembers float Animator parameters and writes them back to the Animator each time the object is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (Animator))]
public class SetAnimatorParamsOnEnable : TPBehavior 
{
	private Animator _animator;
	private Dictionary<string, float> _floatParams = new Dictionary<string, float> ();

	#region Debug Data

	[Space(10)]
	public SetAnimatorParamsOnEnableDebug DbgDataSetAnimatorParamsOnEnable;
	#endregion
	#region Unity Methods
	protected override void Awake ()
	{		
		base.Awake ();
		_animator = GetComponent<Animator> ();
	}
	protected override void OnEnable ()
	{
		base.OnEnable ();

		// Awake runs before the first OnEnable, so the Animator is already cached when this check
		// runs.
		if (_animator != null) {

			RestoreParams ();			
		}
	}

	#endregion

	public void SaveParam(string id, float val)
    {
		// Indexer assignment, so saving the same id again replaces the earlier value.
		_floatParams [id] = val;
	}

	public void RestoreParams()
    {
		_floatParams.ForEach ((k, v) => _animator.SetFloat (k, v));
    }

    protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#region Custom Inspector Functions

    [System.Serializable]
    public class SetAnimatorParamsOnEnableDebug
    {

    }
    #endregion
}
