/*
 * Whenever the component is enabled, it copies the inspector's transparency sort mode to the
 * attached camera. ExecuteInEditMode makes this run in edit mode as well as in play mode.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class TPChangeCameraSortMode : TPBehavior
{
#region Inspector
	[SerializeField]
	private TransparencySortMode _transparencySortMode;

	[System.Serializable]
	public class TPChangeCameraSortModeDebug
	{}
	public TPChangeCameraSortModeDebug CustomDebug;
#endregion

	protected override void OnEnable()
	{
		base.OnEnable();

		Camera cam = GetComponent<Camera>();
		if (cam != null)
		{
			cam.transparencySortMode = _transparencySortMode;
		}
	}
	
#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
