/*
 * Plays a list of clips one after another, in order or at random, and moves on whenever the
 * AudioSource finishes a clip. _isPlaying records that playback was requested. This lets Update
 * tell a finished clip from an explicit Stop and start the next one through PlayNext. PlayNext
 * picks PlayRandom or PlayNextOneInList from the _random setting.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BgMusicRotation : TPBehavior
{
    [SerializeField]
    protected AudioClip[]		MusicClips;
    [SerializeField] protected bool	_random;

    private int _currentClipIndex;
    private AudioSource _source;
    private bool _isPlaying;
    private int _rdmNbTries;
    private const int __RDM_MAX_RETRIES = 5;

    #region Debug Data
    public BgMusicRotationDebug CustomDebug;
	[System.Serializable]
	public class BgMusicRotationDebug
	{
    }
    #endregion

    #region Unity Methods
    protected void Start()
    {
        if (_source == null)
        {
            Init();
        }
    }

    protected override void Update()
    {
        base.Update();

        // A clip that has ended leaves the source idle while _isPlaying is still true. Stop clears
        // the flag first, so a stopped source does not land here.
        if (_isPlaying && !_source.isPlaying)
        {
            PlayNext();
        }
    }
    #endregion

    #region Public Methods
    public override void Init()
    {
        base.Init();

        _source = GetComponent<AudioSource>();
        _currentClipIndex = 0;
        _isPlaying = false;
    }

    public void Stop()
    {
        if (_source == null)
        {
            return;
        }

        _source.Stop();
        _isPlaying = false;
    }

    public void PlayRandom()
    {
        if (_source == null || MusicClips == null || MusicClips.Length == 0)
        {
            return;
        }

        int randomIndex = Random.Range(0, MusicClips.Length);

        // Redraws when the draw hits the current clip, up to five times in a row. For example,
        // with three clips and current index 1, drawing 1 recurses; after five such repeats, the
        // repeat is accepted. Play resets the counter.
        if (MusicClips.Length > 1 && _rdmNbTries < __RDM_MAX_RETRIES && randomIndex == _currentClipIndex)
        {
            _rdmNbTries++;
            PlayRandom();
            return;
        }

        Play(randomIndex);
    }

    public void Play(int index)
    {
        if (_source == null)
        {
            Init();
        }

        if (_source == null || MusicClips == null || MusicClips.Length == 0)
        {
            return;
        }

        if (index == -1)
        {
            PlayRandom();
            return;
        }

        // A null slot still moves the index. If playback was already on, Update calls PlayNext
        // again on the next frame, stepping past the empty slot.
        if (MusicClips[index] == null)
        {
            _currentClipIndex = index;
            return;
        }

        _currentClipIndex = index;
        _rdmNbTries = 0;
        if (_source.isPlaying)
        {
            _source.Stop();
        }

        _source.clip = MusicClips[_currentClipIndex];
        _source.Play();
        _isPlaying = true;
    }

    public void PlayNextOneInList()
    {
        Play((_currentClipIndex + 1) % MusicClips.Length);
    }
    #endregion

    #region ContextMenu
    [ContextMenu("Play Next")]
    public void PlayNext()
    {
        if (_random)
        {
            PlayRandom();
        }
        else
        {
            PlayNextOneInList();
        }
    }
    #endregion ContextMenu
    #region Debug
    protected override void DebugInputs()
	{
		base.DebugInputs();
	}
    #endregion
}
