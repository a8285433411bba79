/*
 * Plays looping background music from a clip array set in the inspector, either by index, at
 * random or as the next entry with wraparound. Init fetches the AudioSource and turns looping on.
 * Start and Play both call Init if it has not run yet, so Play works even before Start. The
 * current index drives PlayNext. Clear stops playback and drops the clip list, so later play calls
 * return early.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BgMusicPicker : TPBehavior
{
    public AudioClip[]		MusicClips;
    [SerializeField] private AudioSource	_source;
    private int _currentClipIndex;

	bool inited = false;

    #region Debug Data
    public BgMusicPickerDebug CustomDebug;
	[System.Serializable]
	public class BgMusicPickerDebug
	{
    }
    #endregion

    #region Unity Methods

    protected override void Awake()
    {
		base.Awake();	
	}

	protected void Start()
	{
		if(!inited) { Init(); }
	}

	#endregion

	#region Public Methods
	public override void Init()
    {
		base.Init();

		// A serialized reference wins; otherwise the required AudioSource on this object is used.
		if(_source == null) { _source = GetComponent<AudioSource>(); }
        _source.loop	= true;
		_currentClipIndex = 0;
		inited			= true;
    }

    public void Stop()
    {
        if (_source == null)
        {
            return;
        }

        _source.Stop();
    }

    public void PlayRandom()
    {
        if (_source == null || MusicClips == null || MusicClips.Length == 0)
        {
            return;
        }

		int randomIndex = Random.Range(0, MusicClips.Length);
		Play(randomIndex);
    }

	/// <summary> -1 for a random index </summary>
    public void Play(int index = -1)
    {
		if(!inited) { Init(); }

		if (_source == null || MusicClips == null || MusicClips.Length == 0)
        {
            return;
        }

        if(index == -1)
		{
			PlayRandom();
			return;
		}

		if (MusicClips[index] == null)
		{
			return;
		}

		_currentClipIndex = index;
		if (_source.isPlaying)
        {
            _source.Stop();
        }

        _source.clip = MusicClips[_currentClipIndex];
        _source.Play();
    }

	public void PlayNext()
	{
		if (MusicClips == null || MusicClips.Length == 0)
		{
			return;
		}

		// Wraps around: with three clips and current index 2, this plays (2 + 1) % 3 = 0.
		Play((_currentClipIndex + 1) % MusicClips.Length);
	}

	public void Clear()
	{
		Stop();
		_source.clip = null;
		MusicClips = null;
	}
    #endregion Public Methods
    protected override void DebugInputs()
	{
		base.DebugInputs();
	}
}
