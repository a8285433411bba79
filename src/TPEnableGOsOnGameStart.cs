/*
 * Activates the ToEnable objects in Awake and deactivates the ToDisable objects in Start, or in
 * Awake when _disableInAwake is set. Null entries in either array are skipped.
 */
using UnityEngine;

public class TPEnableGOsOnGameStart : TPBehavior
{
#region Inspector
	[Tooltip("These will be enabled during Awake()")]
	public GameObject[] ToEnable;
	
	[Tooltip("These will be disabled during Start(), or Awake() if _disableInAwake is set to true")]
	public GameObject[] ToDisable;
	
	[Tooltip("Usually we let this to false, to let the ToDisable targets be initialized (Start) before disabling them.\nOnly set to true if you specifically want them not to be initialized.")]
	[SerializeField]
	private bool _disableInAwake;
	
	/// <summary>
	/// When set, both steps are skipped while this component is disabled.
	/// </summary>
	[SerializeField]
	[Tooltip("little hack, maybe make it by default if it doesn't break the game")]
	private bool _dontDoItIfDisabled;

	[System.Serializable]
	public class TPEnableGOsOnGameStartDebug
	{}
	
	public TPEnableGOsOnGameStartDebug	CustomDebug;
#endregion

	protected override void Awake()
	{
		base.Awake();
		
		// Awake runs even when this component is disabled, so this check is what skips the work
		// then.
		if (!_dontDoItIfDisabled || enabled)
		{
			for (int i = 0; i < ToEnable.Length; ++i)
			{
				if (ToEnable[i] != null)
				{
					ToEnable[i].SetActive(true);
				}
			}
			
			if (_disableInAwake)
			{
				for (int i = 0; i < ToDisable.Length; ++i)
				{
					if (ToDisable[i] != null)
					{
						ToDisable[i].SetActive(false);
					}
				}
			}
		}
	}
	
	protected void Start()
	{
		// Unity does not call Start on a disabled component, so in that case ToDisable objects are
		// never turned off here.
		if (!_dontDoItIfDisabled || enabled)
		{
			if (!_disableInAwake)
			{
				for (int i = 0; i < ToDisable.Length; ++i)
				{
					if (ToDisable[i] != null)
					{
						ToDisable[i].SetActive(false);
					}
				}
			}
		}
	}
	
#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
