using UnityEngine;

/// <summary>
/// Uses the AudioSource of a GameObject and defines which data table of audio clips
/// to select from. Useful for loading random ambiant sounds on a GameObject.
/// </summary>
public class RandomAudioSourceClip : TPBehavior
{
    #region Object Data

	[SerializeField]
	private AudioSource _audioSource;
	[SerializeField]
	private DataAudioClipTable	_audioClips;

	#endregion

	#region Debug Data

	[Space(10)]
	public RandomPlaySoundClipOnPressDebug		DbgDataRandomPlaySoundClipOnPress;
	#endregion
	#region Unity Methods
	protected override void Awake()
	{
		base.Awake();

		if (_audioSource == null) {
			_audioSource = GetComponent<AudioSource>();
		}

		// Without an AudioSource the component disables itself, though RandomClip still checks for
		// null since it can be called directly.
		if(_audioSource == null)
        {
			enabled = false;
		}
	}

    #endregion

    public void RandomClip()
    {
        if (_audioSource != null && _audioClips != null)
        {
            // Only assigns the clip; playback is left to the caller.
            _audioSource.clip = _audioClips._RandomClip;
        }
    }

    protected override void DebugInputs()
	{
		base.DebugInputs();
	}

    [System.Serializable]
    public class RandomPlaySoundClipOnPressDebug
    {

    }
}
