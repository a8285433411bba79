/*
 * Logs the game version constant as a warning in Awake and writes it into the attached UILabel at
 * Start. Color reads and writes that label's color.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TPGameVersion : TPBehavior
{
	private UILabel	_lbl;
	
	protected override void Awake()
	{
		// Clears every flag in the cache mask before base.Awake runs.
		TPFlagsHelper.SetToZero(ref _cacheMask);
		
		base.Awake();
		
		TPDebug.LogWarning(Constants.__GAME_VERSION, this);
		
		if (_lbl == null)
		{
			_lbl = GetComponent<UILabel>();
		}
	}

	protected void Start()
	{
		_lbl.text = Constants.__GAME_VERSION;
	}

	/// <summary>
	/// This can be used only after Awake has filled _lbl.
	/// </summary>
	public Color Color
	{
		get
		{
			return _lbl.color;
		}
		set
		{
			_lbl.color = value;
		}
	}
}
