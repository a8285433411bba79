/*
 * Restarts the Animator's current layer-0 state at a random normalized time, on enable by default,
 * so instances fall out of step.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]
public class MecanimStartRandomFrame : MonoBehaviour
{
	private Animator	_animator;
	[SerializeField]	private bool	_executeOnEnable = true;

	void OnEnable ()
	{
		if(_executeOnEnable)
			Execute();
	}

	public
	void	Execute()
	{
		if(_animator == null)
			_animator = GetComponent<Animator>();
			
		_animator.Play(_animator.GetCurrentAnimatorStateInfo(0).fullPathHash,0,Random.value);
	}
}
