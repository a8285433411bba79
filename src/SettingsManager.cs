/*
 * Holds the player's audio, speed, camera, battle and dialogue options, saves each change to
 * PlayerPrefs and raises a matching FloatEvent or BoolEvent. Awake runs Init, which reads each
 * saved value, falls back to the serialized inspector value, and assigns it through the public
 * setter, so loading also writes the value back and fires its event. Volumes and toggles are
 * stored as they are. Speed settings are held as a 0-1 factor inside a configured min/max range
 * but saved as the resulting multiplier, then mapped back to a factor on load. The scroll and
 * sequence speed setters save but raise no event.
 */
using System;
using UnityEngine;

using CydaRex;

/// <summary>
/// Manages the settings saving and propagation
/// </summary>
public class SettingsManager : TPSingleton<SettingsManager>
{
	#region Data
#pragma warning disable 414

	[HeaderAttribute("Sound")]
	[SerializeField][Range(0, 1)] private float _masterVolume = 1;
	[SerializeField][Range(0, 1)] private float _uiVolume = 1;
	[SerializeField][Range(0, 1)] private float _musicVolume = 1;
	[SerializeField][Range(0, 1)] private float _ambientVolume = 1;

	[HeaderAttribute("DLEs Speed")]
	[SerializeField] protected Vector2 _dleSpeedMultRange = Vector2.one;
	/// <summary>
	/// Fallback multiplier when nothing is saved; it is clamped into _dleSpeedMultRange during
	/// init.
	/// </summary>
	[SerializeField] protected float _dleSpeedMultDefaultVal = 1;
	/// <summary>
	/// 0-1 position within _dleSpeedMultRange. It is not serialized and is set in Init from the
	/// saved multiplier.
	/// </summary>
	protected float _dleSpeedLerpFactor;
	[SerializeField] protected bool _dleSkipAnims;

	[HeaderAttribute("Battle Feedbacks Speed")]
	[SerializeField] protected Vector2 _battleFeedbacksSpeedMultRange = Vector2.one;
	[SerializeField] protected float _battleFeedbacksSpeedMultDefaultVal = 1;
	protected float _battleFeedbacksSpeedLerpFactor;

	[HeaderAttribute("Cam Scrolling - User Input")]
	[SerializeField] protected Vector2 _scrollSpeedMultRange = Vector2.one;
	/// <summary>
	/// With the default range of (1, 1), this 0.3 is clamped to 1 at init unless the range is
	/// widened in the inspector.
	/// </summary>
	[SerializeField] private float _scrollSpeedMultDefaultVal = 0.3f;
	protected float _scrollSpeedLerpFactor;

	[HeaderAttribute("AdvanceTime Cam Speed")]
	[SerializeField] protected Vector2 _sequenceSpeedMultRange = Vector2.one;
	/// <summary>
	/// Same as the scroll default: with range (1, 1) this 0.3 is clamped to 1 at init.
	/// </summary>
	[SerializeField] protected float _sequenceSpeedMultDefaultVal = 0.3f;
	protected float _sequenceSpeedLerpFactor;

	[HeaderAttribute("Battle Misc")]
	[SerializeField] protected bool _battleCamHandheld = true;
	[SerializeField] protected bool _battleStickyCharInfo = true;

	[HeaderAttribute("Cam Misc")]
	[SerializeField] protected bool _camParallax = true;

	[HeaderAttribute("Dialogue")]
	[SerializeField] protected bool _instantDialogueSubtitle;

#pragma warning restore 414
	#endregion // Data

	#region Events
	private FloatEvent _onMasterVolumeSettingChanged;
	/// <summary>
	/// The event is created on first access, so the setters can invoke it and listeners can
	/// subscribe without a null check.
	/// </summary>
	public FloatEvent _OnMasterVolumeSettingChanged { get { if (_onMasterVolumeSettingChanged == null) { _onMasterVolumeSettingChanged = new FloatEvent(); } return _onMasterVolumeSettingChanged; } }
	private FloatEvent _onUiVolumeSettingChanged;
	public FloatEvent _OnUiVolumeSettingChanged { get { if (_onUiVolumeSettingChanged == null) { _onUiVolumeSettingChanged = new FloatEvent(); } return _onUiVolumeSettingChanged; } }
	private FloatEvent _onMusicVolumeSettingChanged;
	public FloatEvent _OnMusicVolumeSettingChanged { get { if (_onMusicVolumeSettingChanged == null) { _onMusicVolumeSettingChanged = new FloatEvent(); } return _onMusicVolumeSettingChanged; } }
	private FloatEvent _onAmbientVolumeSettingChanged;
	public FloatEvent _OnAmbientVolumeSettingChanged { get { if (_onAmbientVolumeSettingChanged == null) { _onAmbientVolumeSettingChanged = new FloatEvent(); } return _onAmbientVolumeSettingChanged; } }

	private FloatEvent _onDleSpeedSettingChanged;
	public FloatEvent _OnDleSpeedSettingChanged { get { if (_onDleSpeedSettingChanged == null) { _onDleSpeedSettingChanged = new FloatEvent(); } return _onDleSpeedSettingChanged; } }
	private BoolEvent _onDleSkipAnimsSettingChanged;
	public BoolEvent _OnDleSkipAnimsSettingChanged { get { if (_onDleSkipAnimsSettingChanged == null) { _onDleSkipAnimsSettingChanged = new BoolEvent(); } return _onDleSkipAnimsSettingChanged; } }

	private FloatEvent _onBattleFeedbacksSpeedSettingChanged;
	public FloatEvent _OnBattleFeedbacksSpeedSettingChanged { get { if (_onBattleFeedbacksSpeedSettingChanged == null) { _onBattleFeedbacksSpeedSettingChanged = new FloatEvent(); } return _onBattleFeedbacksSpeedSettingChanged; } }
	private BoolEvent _onBattleCamHandheldSettingChanged;
	public BoolEvent _OnBattleCamHandheldSettingnChanged { get { if (_onBattleCamHandheldSettingChanged == null) { _onBattleCamHandheldSettingChanged = new BoolEvent(); } return _onBattleCamHandheldSettingChanged; } }
	private BoolEvent _onBattleStickyCharInfoSettingChanged;
	public BoolEvent _OnBattleStickyCharInfoSettingChanged { get { if (_onBattleStickyCharInfoSettingChanged == null) { _onBattleStickyCharInfoSettingChanged = new BoolEvent(); } return _onBattleStickyCharInfoSettingChanged; } }

	private BoolEvent _onCamParallaxSettingChanged;
	public BoolEvent _OnCamParallaxSettingChanged { get { if (_onCamParallaxSettingChanged == null) { _onCamParallaxSettingChanged = new BoolEvent(); } return _onCamParallaxSettingChanged; } }

	private BoolEvent _onInstantDialogueSubtitleSettingChanged;
	public BoolEvent _OnInstantDialogueSubtitleSettingChanged { get { if (_onInstantDialogueSubtitleSettingChanged == null) { _onInstantDialogueSubtitleSettingChanged = new BoolEvent(); } return _onInstantDialogueSubtitleSettingChanged; } }
	#endregion // Events

	#region Accessors
	#region Sound Settings
	public float MasterVolume
	{
		get { return _masterVolume; }
		set
		{
			// Out-of-range input is clamped before saving; for example, 1.3 is stored and
			// broadcast as 1, and -0.2 as 0.
			_masterVolume = Mathf.Clamp01(value);
			// Saving happens on every set, including the initial load in InitSoundsSettings.
			PlayerPrefs.SetFloat("MasterVolume", _masterVolume);
			_OnMasterVolumeSettingChanged.Invoke(_masterVolume);
		}
	}
	public float UiVolume
	{
		get { return _uiVolume; }
		set
		{
			_uiVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("UiVolume", _uiVolume);
			_OnUiVolumeSettingChanged.Invoke(_uiVolume);
		}
	}
	public float MusicVolume
	{
		get { return _musicVolume; }
		set
		{
			_musicVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("MusicVolume", _musicVolume);
			_OnMusicVolumeSettingChanged.Invoke(_musicVolume);
		}
	}
	public float AmbientVolume
	{
		get { return _ambientVolume; }
		set
		{
			_ambientVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("AmbientVolume", _ambientVolume);
			_OnAmbientVolumeSettingChanged.Invoke(_ambientVolume);
		}
	}
	#endregion // Sound Settings

	#region Battle Skip Settings
	/// <summary>
	/// Upper end of the range, which is the multiplier at factor 1.
	/// </summary>
	public float _DLE_SpeedMultMax { get { return _dleSpeedMultRange.y; } }
	/// <summary>
	/// Example: range (0.5, 2) with factor 0.5 gives Mathf.Lerp(0.5, 2, 0.5) = 1.25.
	/// </summary>
	public float _DLE_SpeedMult { get { return Mathf.Lerp( _dleSpeedMultRange.x, _dleSpeedMultRange.y, _dleSpeedLerpFactor ); } }
	public float DLE_SpeedLerpFactor
	{
		get { return _dleSpeedLerpFactor; }
		set
		{
			_dleSpeedLerpFactor = Mathf.Clamp01(value);
			// PlayerPrefs holds the factor remapped into the range, not the factor itself.
			// InitDLEsSpeedSettings maps it back with source and target swapped, so if the range
			// changes between runs, the same saved multiplier yields a different factor.
			PlayerPrefs.SetFloat("DleSpeed", TPHelpers.Remap(_dleSpeedLerpFactor, 0, 1, _dleSpeedMultRange.x, _dleSpeedMultRange.y));
			// Listeners receive the resulting multiplier, not the 0-1 factor.
			_OnDleSpeedSettingChanged.Invoke(_DLE_SpeedMult);
		}
	}
	public bool DLE_SkipAnims
	{
		get { return _dleSkipAnims; }
		set
		{
			_dleSkipAnims = value;
			// Booleans are saved as 1 or 0 and read back by comparing with 1.
			PlayerPrefs.SetInt("DleSkipAnims", (_dleSkipAnims) ? 1 : 0);
			_OnDleSkipAnimsSettingChanged.Invoke(_dleSkipAnims);
		}
	}
	#endregion // Battle Skip Settings

	#region Battle Feedbacks Speed Settings
	public float _BattleFeedbacksSpeedMult { get { return Mathf.Lerp( _battleFeedbacksSpeedMultRange.x, _battleFeedbacksSpeedMultRange.y, _battleFeedbacksSpeedLerpFactor ); } }
	public float _BattleFeedbacksSpeedLerpFactor
	{
		get { return _battleFeedbacksSpeedLerpFactor; }
		set
		{
			_battleFeedbacksSpeedLerpFactor = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("BattleFeedbacksSpeed", TPHelpers.Remap(_battleFeedbacksSpeedLerpFactor, 0, 1, _battleFeedbacksSpeedMultRange.x, _battleFeedbacksSpeedMultRange.y));
			_OnBattleFeedbacksSpeedSettingChanged.Invoke(_BattleFeedbacksSpeedMult);
		}
	}
	#endregion // Battle Feedbacks Speed Settings

	#region Cam Settings
	#region Advance Time
	public float _SequenceSpeedMultMax { get { return _sequenceSpeedMultRange.y; } }
	/// <summary>
	/// Reads through SequenceSpeedLerpFactor, whose getter returns the same field as
	/// _sequenceSpeedLerpFactor.
	/// </summary>
	public float _SequenceSpeedMult { get { return Mathf.Lerp( _sequenceSpeedMultRange.x, _sequenceSpeedMultRange.y, SequenceSpeedLerpFactor ); } }
	public float SequenceSpeedLerpFactor
	{
		get { return _sequenceSpeedLerpFactor; }
		set
		{
			_sequenceSpeedLerpFactor = Mathf.Clamp01(value);
			// Unlike most setters, this one raises no event, so a change is only seen by code that
			// reads _SequenceSpeedMult.
			PlayerPrefs.SetFloat("CamSequenceSpeed", TPHelpers.Remap(_sequenceSpeedLerpFactor, 0, 1, _sequenceSpeedMultRange.x, _sequenceSpeedMultRange.y));
		}
	}
	#endregion // Advance Time

	#region User Input Scrolling
	public float _ScrollSpeedMult { get { return Mathf.Lerp( _scrollSpeedMultRange.x, _scrollSpeedMultRange.y, _scrollSpeedLerpFactor ); } }
	public float ScrollSpeedLerpFactor
	{
		get { return _scrollSpeedLerpFactor; }
		set
		{
			_scrollSpeedLerpFactor = Mathf.Clamp01(value);
			// Also raises no event; readers must query _ScrollSpeedMult.
			PlayerPrefs.SetFloat("CamInputScrollSpeed", TPHelpers.Remap(_scrollSpeedLerpFactor, 0, 1, _scrollSpeedMultRange.x, _scrollSpeedMultRange.y));
		}
	}
	#endregion // User Input Scrolling

	#region Misc
	public bool _CamParallax
	{
		get { return _camParallax; }
		set
		{
			_camParallax = value;
			PlayerPrefs.SetInt("ParallaxEnabled", (_camParallax) ? 1 : 0);
			_OnCamParallaxSettingChanged.Invoke(_camParallax);
		}
	}
	#endregion // Misc
	#endregion // Cam Settings

	#region Battle Misc
	public bool _BattleCamHandheld
	{
		get { return _battleCamHandheld; }
		set
		{
			_battleCamHandheld = value;
			PlayerPrefs.SetInt("HandheldEnabled", (_battleCamHandheld) ? 1 : 0);
			_OnBattleCamHandheldSettingnChanged.Invoke(_battleCamHandheld);
		}
	}
	public bool _BattleStickyCharInfo
	{
		get { return _battleStickyCharInfo; }
		set
		{
			_battleStickyCharInfo = value;
			PlayerPrefs.SetInt("StickyBattleCharInfo", (_battleStickyCharInfo) ? 1 : 0);
			_OnBattleStickyCharInfoSettingChanged.Invoke(_battleStickyCharInfo);
		}
	}
	#endregion // Battle Misc

	#region Dialogue
	public bool InstantDialogueSubtitle
	{
		get { return _instantDialogueSubtitle; }
		set
		{
			_instantDialogueSubtitle = value;
			PlayerPrefs.SetInt("InstantDialogueSubtitle", (_instantDialogueSubtitle) ? 1 : 0);
			_OnInstantDialogueSubtitleSettingChanged.Invoke(_instantDialogueSubtitle);
		}
	}
	#endregion // Dialogue
	#endregion // Accessors

	#region Comportement
	protected override void Awake()
	{
		base.Awake();
		// Loads every setting from PlayerPrefs when the singleton wakes.
		Init();
	}

	/// <summary>
	/// Each step assigns through the public setters, so calling Init again re-reads PlayerPrefs,
	/// writes each value back and fires every setting event that exists.
	/// </summary>
	public override void Init()
	{
		base.Init();
		InitSoundsSettings();
		InitDLEsSpeedSettings();
		InitBattleFeedbacksSpeedSettings();
		InitCamScrollingUserInputSettings();
		InitCamScrollingAdvanceTimeSettings();
		InitBattleMiscSettings();
		InitCamMiscSettings();
		InitDialogueSettings();
	}
	#region Sound Settings
	private void InitSoundsSettings()
	{
		// The serialized field is the fallback when the key has never been saved. The order of
		// these calls is the order in which the four volume events fire.
		MasterVolume = PlayerPrefs.GetFloat("MasterVolume", _masterVolume);
		MusicVolume = PlayerPrefs.GetFloat("MusicVolume", _musicVolume);
		AmbientVolume = PlayerPrefs.GetFloat("AmbientVolume", _ambientVolume);
		UiVolume = PlayerPrefs.GetFloat("UiVolume", _uiVolume);
	}
	#endregion // Sound Settings

	#region Battle Skip Settings
	private void InitDLEsSpeedSettings()
	{
		// The range goes through TPHelpers.EnsureVectorIsMinMax first, because the Clamp and both
		// remaps below take x as the low bound and y as the high bound.
		_dleSpeedMultRange = TPHelpers.EnsureVectorIsMinMax(_dleSpeedMultRange);
		// Clamping the default keeps the fallback multiplier inside the range, so its remapped
		// factor starts within 0-1.
		_dleSpeedMultDefaultVal = Mathf.Clamp(_dleSpeedMultDefaultVal, _dleSpeedMultRange.x, _dleSpeedMultRange.y);
		// Maps the saved multiplier from the range back into 0-1. The setter then clamps the
		// factor and saves it mapped forward again.
		DLE_SpeedLerpFactor = TPHelpers.Remap(PlayerPrefs.GetFloat("DleSpeed", _dleSpeedMultDefaultVal), _dleSpeedMultRange.x, _dleSpeedMultRange.y, 0, 1);
		// Any stored integer other than 1 reads as false.
		DLE_SkipAnims = PlayerPrefs.GetInt("DleSkipAnims", (_dleSkipAnims) ? 1 : 0) == 1;
	}
	#endregion // Battle Skip Settings

	#region Battle Feedbacks Speed Settings
	private void InitBattleFeedbacksSpeedSettings()
	{
		_battleFeedbacksSpeedMultRange = TPHelpers.EnsureVectorIsMinMax(_battleFeedbacksSpeedMultRange);
		_battleFeedbacksSpeedMultDefaultVal = Mathf.Clamp(_battleFeedbacksSpeedMultDefaultVal, _battleFeedbacksSpeedMultRange.x, _battleFeedbacksSpeedMultRange.y);
		// Follows the same order as the DLE speed load: fix the range, clamp the default, then
		// remap the saved multiplier to a factor.
		_BattleFeedbacksSpeedLerpFactor = TPHelpers.Remap(PlayerPrefs.GetFloat("BattleFeedbacksSpeed", _battleFeedbacksSpeedMultDefaultVal), _battleFeedbacksSpeedMultRange.x, _battleFeedbacksSpeedMultRange.y, 0, 1);
	}
	#endregion // Battle Feedbacks Speed Settings

	#region Cam Settings
	#region Cam Scrolling User Input Settings
	private void InitCamScrollingUserInputSettings()
	{
		_scrollSpeedMultRange = TPHelpers.EnsureVectorIsMinMax(_scrollSpeedMultRange);
		_scrollSpeedMultDefaultVal = Mathf.Clamp(_scrollSpeedMultDefaultVal, _scrollSpeedMultRange.x, _scrollSpeedMultRange.y);
		// Same pattern. Because of the clamp above, with the default (1, 1) range the fallback is
		// 1, not 0.3.
		ScrollSpeedLerpFactor = TPHelpers.Remap(PlayerPrefs.GetFloat("CamInputScrollSpeed", _scrollSpeedMultDefaultVal), _scrollSpeedMultRange.x, _scrollSpeedMultRange.y, 0, 1);
	}
	#endregion // Cam Scrolling User Input Settings

	#region Cam Scrolling Advance Time Settings
	private void InitCamScrollingAdvanceTimeSettings()
	{
		_sequenceSpeedMultRange = TPHelpers.EnsureVectorIsMinMax(_sequenceSpeedMultRange);
		_sequenceSpeedMultDefaultVal = Mathf.Clamp(_sequenceSpeedMultDefaultVal, _sequenceSpeedMultRange.x, _sequenceSpeedMultRange.y);
		// Same range, default and remap order as the scroll speed.
		SequenceSpeedLerpFactor = TPHelpers.Remap(PlayerPrefs.GetFloat("CamSequenceSpeed", _sequenceSpeedMultDefaultVal), _sequenceSpeedMultRange.x, _sequenceSpeedMultRange.y, 0, 1);
	}
	#endregion // Cam Scrolling Advance Time Settings

	#region Misc
	private void InitCamMiscSettings()
	{
		_CamParallax = PlayerPrefs.GetInt("ParallaxEnabled", (_camParallax) ? 1 : 0) == 1;
	}
	#endregion // Misc
	#endregion // Cam Settings

	#region Battle Misc
	private void InitBattleMiscSettings()
	{
		// Both battle toggles use the 1/0 integer scheme, and the serialized value is the
		// fallback.
		_BattleCamHandheld = PlayerPrefs.GetInt("HandheldEnabled", (_battleCamHandheld) ? 1 : 0) == 1;
		_BattleStickyCharInfo = PlayerPrefs.GetInt("StickyBattleCharInfo", (_battleStickyCharInfo) ? 1 : 0) == 1;
	}
	#endregion // Battle Misc

	#region Dialogue
	private void InitDialogueSettings()
	{
		InstantDialogueSubtitle = PlayerPrefs.GetInt("InstantDialogueSubtitle", (_instantDialogueSubtitle) ? 1 : 0) == 1;
	}
	#endregion // Dialogue
	#endregion // Comportement

	#region Debug
	[Space(10)]
	public SettingsManagerDebug DbgDataSettingsManager;
	#region Debug Data
	[Serializable]
	public class SettingsManagerDebug
	{

	}
	#endregion // Debug Data

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion // Debug
}
