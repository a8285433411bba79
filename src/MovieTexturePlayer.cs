/*
 * Plays a MovieTexture shown on a UITexture, along with the holder's AudioSource and optional
 * subtitles. Awake reads the texture and the audio from the holder, keeps the holder hidden and
 * stops the movie. PlayMovie runs a coroutine that waits until the texture is ready, shows and
 * plays everything, waits for the video to end and then calls StopMovie. A premature stop, from
 * Escape in Update or from a caller, goes through a second coroutine that can wait a delay before
 * calling StopMovie, which clears both coroutine handles that the properties read.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A video player.
/// </summary>

[RequireComponent(typeof(AudioSource))]
public class MovieTexturePlayer : TPBehavior
{
	#region Inspector Fields

	[Header("Data")]
    [SerializeField]
	protected bool _playOnStart = true;
	[SerializeField]
	protected bool _loop;
	[SerializeField]
	protected bool _stopOnEscapeKey;
	[SerializeField]
	protected float _delayIfEndedPrematurely;

	[Header("Refs")]
	[SerializeField]
	protected UITexture _movieTextureHolder;
	[SerializeField]
	protected SubtitlesPlayer _subtitlesPlayer;

	#endregion Inspector Fields

	#region Fields

	protected MovieTexture _movieTexture;
	protected AudioSource _audioSource;
	protected Coroutine _playCoroutine;
	protected Coroutine _stopPrematurelyCoroutine;

	#endregion Fields

	#region Debug
	public MovieTexturePlayerDebug CustomDebug;
	[System.Serializable]
	public class MovieTexturePlayerDebug
	{
		// put debug vars here

	} /* end of debug vars */
	#endregion Debug

	#region Properties

	public bool _VideoPlayingOrLoading { get { return _playCoroutine != null; } }
	public bool _VideoPlaying { get { return _movieTexture.isPlaying; } }
	/// <summary>
	/// This turns false as soon as a premature stop is pending, even while frames still play during
	/// its delay.
	/// </summary>
	public bool _Playing { get { return _VideoPlaying && _stopPrematurelyCoroutine == null; } }

	public bool Loop
	{
		get { return _movieTexture.loop; }
		// Looping is set on both the texture and the audio so they stay in step. While looping,
		// the video keeps playing, so the play coroutine ends only through a stop.
		set
		{
			_movieTexture.loop = value;
            _audioSource.loop = value;
		}
	}
    public float DelayIfEndedPrematurely { get { return _delayIfEndedPrematurely; } set { _delayIfEndedPrematurely = value; } }

    #endregion Properties

    #region Initialization

    protected override void Awake()
	{
		base.Awake();

		// first get the ui texture holder and disable it
		_movieTextureHolder.enabled = false;

		_movieTexture = (MovieTexture)_movieTextureHolder.mainTexture;
		_audioSource = _movieTextureHolder.GetComponent<AudioSource>();

		_movieTexture.Stop();

		Loop = _loop;

		// The yield instructions are built once here and reused by every play.
		_WaitWhileVideoPlaying = new WaitWhile(() => _VideoPlaying);
		_WaitWhilePlaying = new WaitWhile(() => _Playing);
	}
	protected void Start()
	{
		if (_playOnStart)
			PlayMovie();
	}
	#endregion Initialization

	#region LateUpdate
	public CustomYieldInstruction _WaitWhileVideoPlaying { get; protected set; }
	public CustomYieldInstruction _WaitWhilePlaying { get; protected set; }

	protected override void Update()
    {
        base.Update();

		if (_Playing && Input.GetKeyDown(KeyCode.Escape))
			StopMoviePrematurely();
	}
	#endregion LateUpdate

	#region Behaviour
	public void PlayMovie()
	{
		_playCoroutine = StartCoroutine(PlayMovie_Coroutine());
	}
	protected IEnumerator PlayMovie_Coroutine()
	{
        if (!_movieTexture.isReadyToPlay)
        {
            Debug.Log("Movie not loaded", this);
            yield return new WaitUntil(() => _movieTexture.isReadyToPlay);
        }

        Debug.Log("Start playing movie", this);

        // Play the movie and audio
        _movieTextureHolder.enabled = true;
		_movieTexture.Play();
		_audioSource.Play();

		// Start the subtitles
        if (_subtitlesPlayer != null)
        {
            _subtitlesPlayer.Duration = _movieTexture.duration;
            _subtitlesPlayer.Play();
        }

		// stop playing when the video has completed
		yield return _WaitWhileVideoPlaying;

		// This line is reached only when the video ends by itself. StopMovie also stops this same
		// coroutine and nulls its handle.
		StopMovie();
	}
	protected void StopMovie()
	{
		Debug.Log("Stop playing movie", this);

		_movieTexture.Stop();
		_audioSource.Stop();
		if (_subtitlesPlayer != null)
			_subtitlesPlayer.Stop();
		_movieTextureHolder.enabled = false;

		if (_playCoroutine != null)
		{
			StopCoroutine(_playCoroutine);
			_playCoroutine = null;
		}
		if (_stopPrematurelyCoroutine != null)
		{
			StopCoroutine(_stopPrematurelyCoroutine);
			_stopPrematurelyCoroutine = null;
		}
	}
	public void StopMoviePrematurely(float delay = -1)
	{
		if (_stopPrematurelyCoroutine != null)
			return;

		_stopPrematurelyCoroutine = StartCoroutine(StopMoviePrematurelyCoroutine(delay));
	}
	protected IEnumerator StopMoviePrematurelyCoroutine(float delay = -1)
	{
		// -1 means the configured delay. For example, with _delayIfEndedPrematurely at 2, a call
		// with no argument waits 2 seconds, while an explicit 0 stops at once.
		if (delay == -1)
			delay = _delayIfEndedPrematurely;

		if (delay > 0)
			yield return new WaitForSeconds(delay);

		StopMovie();
	}
	#endregion Behaviour

	#region Input Functions
	/// <summary>
	/// Called by Update through TPInput. Insert any contextual inputs here
	/// </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	[ContextMenu("playvideo")]
	public void PlayVideoDbg()
	{
		if (_movieTexture.isPlaying)
			StopMovie();
		else
			PlayMovie();
	}

	#endregion Input Functions
}
