/*
 * Holds a room's screen anchors, a room-type ambient AudioSource, a weather ambient AudioSource,
 * and per-weather visuals indexed by E_Weather. Both sources start silent. PlayAmbient fades their
 * volumes together with one DOTween tween, and the tween's completion stops playback once volume
 * has reached zero. SetRoomTypeAmbient and SetWeatherAmbient swap clips, falling back to the
 * default clip or to the clip for the current weather. The LUT, sky and ambient-loop lookups
 * return null for an out-of-range weather or an empty slot.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using Sirenix.OdinInspector;

public class RoomContent : TPBehavior
{
	#region Variables
	[System.Serializable] 
	public class RoomContentDebug
	{
		
	}
	#endregion

	#region Variables
	[SerializeField] 
	protected Transform[] _screensPositions;
	public Transform[] _ScreensPositions {
		get {
			return _screensPositions;
		}
	}
	public GameObject PropsGO;
	[SerializeField] 
	protected AudioClip AmbientSfxClip;
	[SerializeField] 
	protected AudioSource _ambientSource;
	[SerializeField] 
	protected AudioSource _weatherAmbientSource;
	[SerializeField] 
	protected DataWeatherVisuals[] _weatherVisuals = new DataWeatherVisuals[4];
	protected Tweener _ambientVolumeTween;
	public RoomContentDebug CustomDebug;
	#endregion
	#region Methods
	#region Unity Methods
	protected override void Awake()
	{
		base.Awake();
		if(_ambientSource == null){
			_ambientSource = GetComponent<AudioSource>();
		}
		// playAgain is false, so the default clip is only assigned here and nothing starts
		// playing.
		SetRoomTypeAmbient(AmbientSfxClip, false);
		if(_screensPositions == null || _screensPositions.Length == 0){
			// Falls back to this object's own transform so the array always has at least one
			// entry.
			_screensPositions = new Transform[]{_transform};
		}
		if (_ambientSource != null)
		{
			// Starting at zero lets the first PlayAmbient fade in from silence.
			_ambientSource.volume = 0.0f;
		}
		if (_weatherAmbientSource != null)
		{
			_weatherAmbientSource.volume = 0.0f;
		}
	}
	protected override void OnEnable()
	{
		base.OnEnable();
		// A null clip makes SetWeatherAmbient resolve the clip for the current weather through
		// DayManager, without starting playback.
		SetWeatherAmbient(null, false);
	}
	#endregion
	
	public Texture2D GetLutForWeatherAndDayTime(E_Weather weather, int dayTime)
	{
		int index = (int)weather;

		if (_weatherVisuals == null || index < 0 || index >= _weatherVisuals.Length)
		{
			return null;
		}

		DataWeatherVisuals visual = _weatherVisuals[index];

		if (visual == null)
		{
			return null;
		}

		return visual.GetLutForDayTime(dayTime);
	}

	public Sprite GetSkyForWeatherAndDayTime(E_Weather weather, int dayTime)
	{
		int index = (int)weather;

		if (_weatherVisuals == null || index < 0 || index >= _weatherVisuals.Length)
		{
			return null;
		}

		DataWeatherVisuals visual = _weatherVisuals[index];

		if (visual == null)
		{
			return null;
		}

		return visual.GetSkyForDayTime(dayTime);
	}

	public void PlayAmbient(bool play = true)
	{
		float targetVolume = play ? 1 : 0;
		float duration = 1.0f;

		// If a fade is running, it is retargeted from the current volume toward the new target
		// over a fresh 1 s rather than stacking a second tween.
		if (_ambientVolumeTween != null && _ambientVolumeTween.IsPlaying())
		{
			_ambientVolumeTween.ChangeEndValue(targetVolume, duration, true);
		}
		else
		{
			// The getter reads only _ambientSource's volume, while the setter writes both sources,
			// so the weather source mirrors the room source. For example, a stop call fades both
			// from 1 to 0 over 1 s with InSine easing.
			_ambientVolumeTween = DOTween.To(()=> _ambientSource.volume, (v) => { if (_ambientSource != null) {_ambientSource.volume = v;} if (_weatherAmbientSource != null) {_weatherAmbientSource.volume = v;} }, targetVolume, duration).
				SetId("Room Ambient Volume").SetEase(Ease.InSine).
				OnComplete(OnAmbientVolumeTweenComplete);
		}

		// Stopping is not done here; OnAmbientVolumeTweenComplete stops playback once the fade has
		// reached zero.
		if (play)
		{
			PlayRoomTypeAmbient(play);
			PlayWeatherAmbient(play);
		}
	}

	public void PlayRoomTypeAmbient(bool play = true)
	{
		// Returns early when the source is already in the requested state or has no clip to play.
		if (_ambientSource == null || _ambientSource.isPlaying == play || _ambientSource.clip == null)
		{
			return;
		}

		if (play)
		{
			_ambientSource.Play();
		}
		else
		{
			_ambientSource.Stop();
		}
	}

	public void SetRoomTypeAmbient(AudioClip clip = null, bool playAgain = true)
	{
		if (_ambientSource == null)
		{
			return;
		}

		if (clip == null)
		{
			clip = AmbientSfxClip;
		}

		// Reassigning the same clip would restart it, so an identical clip is ignored and neither
		// playback nor volume changes.
		if (clip == _ambientSource.clip)
		{
			return;
		}
		

		_ambientSource.clip = clip;

		if (playAgain)
		{
			// Volume is forced to 1 so the newly set clip is heard at once, bypassing any fade.
			_ambientSource.volume = 1.0f;

			PlayRoomTypeAmbient();
		}
	}

	public void PlayWeatherAmbient(bool play = true)
	{
		if (_weatherAmbientSource == null || _weatherAmbientSource.isPlaying == play || _weatherAmbientSource.clip == null)
		{
			return;
		}

		if (play)
		{
			_weatherAmbientSource.Play();
		}
		else
		{
			_weatherAmbientSource.Stop();
		}
	}

	public void SetWeatherAmbient(AudioClip clip = null, bool playAgain = true)
	{
		if (_weatherAmbientSource == null)
		{
			return;
		}

		if (clip == null)
		{
			// Reads the weather from DayManager's weather manager, so that manager must exist
			// whenever no clip is given.
			clip = GetWeatherAmbientClip(DayManager.Get()._WeatherManager.Weather);
		}

		if (clip == _weatherAmbientSource.clip)
		{
			return;
		}
		

		_weatherAmbientSource.clip = clip;

		if (playAgain)
		{
			_weatherAmbientSource.volume = 1.0f;

			PlayWeatherAmbient();
		}
	}

	public AudioClip GetWeatherAmbientClip(E_Weather weather)
	{
		int index = (int)weather;

		if (_weatherVisuals == null || index < 0 || index >= _weatherVisuals.Length)
		{
			return null;
		}

		DataWeatherVisuals visual = _weatherVisuals[index];

		if (visual == null)
		{
			return null;
		}

		return visual._AmbientLoop;
	}

	void OnAmbientVolumeTweenComplete()
	{
		// Only a fade that ended at zero stops the sources; a completed fade-in leaves them
		// playing.
		if (_ambientSource.volume == 0.0f)
		{
			//Disable the audiosource *after* the fade
			PlayRoomTypeAmbient(false);
			PlayWeatherAmbient(false);
		}
	}
	#region Debug
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
	#endregion
}
