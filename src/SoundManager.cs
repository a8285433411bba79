using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The Game scene's sound: the music (one playlist at a time, played clip after clip on the music
/// source, with an attenuation that fades), the mix (named snapshots that set the level of the
/// music, ambience and UI groups, reached with a transition) and the UI sounds (one-shots on the
/// UI source). The player's volume settings (SettingsManager) scale every group. Fades and
/// transitions run on the unscaled clock, so fast-forward does not speed them up.
/// </summary>
public class SoundManager : TPSingleton<SoundManager>
{
    #region Types

    /// <summary>
    /// The clips of one music playlist (0 day, 1 night, 3 battle, 4 dialogue, as the callers pick
    /// them).
    /// </summary>
    [Serializable]
    public class MusicPlaylist
    {
        public string Name;
        public AudioClip[] Clips;
    }

    /// <summary>
    /// A named state of the mix: the level (0..1) of each group.
    /// </summary>
    [Serializable]
    public class MixSnapshot
    {
        public string Name;
        [Range(0f, 1f)] public float Music = 1f;
        [Range(0f, 1f)] public float Ambient = 1f;
        [Range(0f, 1f)] public float Ui = 1f;

        public MixSnapshot(string name, float music, float ambient, float ui)
        {
            Name = name;
            Music = music;
            Ambient = ambient;
            Ui = ui;
        }
    }

    /// <summary>
    /// A value moving from one level to another over a duration.
    /// </summary>
    protected class Fade
    {
        public float From;
        public float To;
        public float Start;
        public float Duration;
        public int Id;

        public float ValueAt(float time)
        {
            if (Duration <= 0f || time >= Start + Duration)
            {
                return To;
            }
            return Mathf.Lerp(From, To, (time - Start) / Duration);
        }

        public bool IsDoneAt(float time)
        {
            return Duration <= 0f || time >= Start + Duration;
        }
    }

    #endregion

    #region Inspector

    [Header("Sources")]
    [SerializeField] protected AudioSource _musicSource;
    [SerializeField] protected AudioSource _uiSource;

    [Header("Music")]
    [SerializeField] protected MusicPlaylist[] _musicPlaylists = new MusicPlaylist[0];
    [SerializeField, Tooltip("Playlist playing when the scene starts (its attenuation starts at 0: the first room fades it in)")]
    protected int _startMusicPlaylistIndex;

    [Header("Mix")]
    [SerializeField] protected MixSnapshot[] _snapshots = new MixSnapshot[]
    {
        new MixSnapshot("Normal", 1f, 1f, 1f),
        new MixSnapshot("No Ambient", 1f, 0f, 1f),
        new MixSnapshot("ScreenSaverOnly", 0f, 0f, 0f),
    };
    [SerializeField] protected string _startSnapshot = "Normal";

    [Header("UI sounds")]
    [SerializeField] protected AudioClip _dragSound;
    [SerializeField] protected AudioClip _dropSound;
    [SerializeField] protected AudioClip _dropFailSound;
    [SerializeField] protected AudioClip _characterDeadSound;
    [SerializeField] protected AudioClip _entityKilledSound;
    [SerializeField] protected AudioClip _entityHoverSound;
    [SerializeField] protected AudioClip _gaugeTickSound;
    [SerializeField] protected AudioClip _skillcheckSuccessSound;
    [SerializeField] protected AudioClip _skillcheckFailSound;
    [SerializeField] protected AudioClip _skillcheckClickSound;
    [SerializeField] protected AudioClip _skillcheckSwipeSound;
    [SerializeField] protected AudioClip _camSwipeOutSound;
    [SerializeField] protected AudioClip _craftedEntityAppearSfxSound;

    #endregion

    #region Fields

    protected int _currentMusicPlaylistIndex = -1;
    protected int _currentClipIndex = -1;
    protected float _currentWantedMusicAttenuation;
    protected Fade _musicAttenuation = new Fade();
    protected Fade _musicLevel = new Fade { From = 1f, To = 1f };
    protected Fade _ambientLevel = new Fade { From = 1f, To = 1f };
    protected Fade _uiLevel = new Fade { From = 1f, To = 1f };
    protected int _lastFadeId;
    protected float _dleVolume = 1f;

    #endregion

    #region Accessors

    /// <summary>
    /// The playlist playing, or last asked for.
    /// </summary>
    public int _CurrentMusicPlaylistIndex
    {
        get { return _currentMusicPlaylistIndex; }
    }

    /// <summary>
    /// The attenuation the music is fading (or has faded) to.
    /// </summary>
    public float _CurrentWantedMusicAttenuation
    {
        get { return _currentWantedMusicAttenuation; }
    }

    /// <summary>
    /// Scale of the sounds played by the effects log entries (1 / count when several play at
    /// once).
    /// </summary>
    public float DLEVolume
    {
        get { return _dleVolume; }
        set { _dleVolume = Mathf.Clamp01(value); }
    }

    protected float _Now
    {
        get { return Time.unscaledTime; }
    }

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();

        if (_musicSource == null)
        {
            _musicSource = gameObject.AddComponent<AudioSource>();
        }
        if (_uiSource == null)
        {
            _uiSource = gameObject.AddComponent<AudioSource>();
        }
        _musicSource.loop = false;
        _uiSource.loop = false;
    }

    protected void Start()
    {
        TransitionToAudioMixerSnapshot(_startSnapshot, 0f);

        _currentWantedMusicAttenuation = 0f;
        SetFade(_musicAttenuation, 0f, 0f);
        PlayPlaylist(_startMusicPlaylistIndex);
    }

    protected override void Update()
    {
        base.Update();

        // The next clip of the playlist starts when the one playing ends.
        if (_currentMusicPlaylistIndex >= 0 && _musicSource != null && _musicSource.isActiveAndEnabled && !_musicSource.isPlaying)
        {
            PlayNextClip();
        }

        ApplyVolumes();
    }

    #endregion

    #region Music

    /// <summary>
    /// Fades the music's attenuation to the value over the duration (0: at once).
    /// </summary>
    public void FadeMusicAttenuation(float attenuation, float duration)
    {
        _currentWantedMusicAttenuation = Mathf.Clamp01(attenuation);
        SetFade(_musicAttenuation, _currentWantedMusicAttenuation, duration);

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Music attenuation -> {0} in {1}s", _currentWantedMusicAttenuation, duration), this);
        }
    }

    /// <summary>
    /// Coroutine: fades the music out, switches to the playlist and fades it in to the
    /// attenuation. Another fade asked for meanwhile takes over, and this one then ends.
    /// </summary>
    public IEnumerator ChangeMusicSourcePlaylistWithFades(int playlistIndex, float fadeOutDuration, float fadeInDuration, float attenuation)
    {
        _currentWantedMusicAttenuation = Mathf.Clamp01(attenuation);
        bool samePlaylist = playlistIndex == _currentMusicPlaylistIndex;
        _currentMusicPlaylistIndex = playlistIndex;

        if (!samePlaylist)
        {
            int fadeOutId = SetFade(_musicAttenuation, 0f, fadeOutDuration);
            while (_musicAttenuation.Id == fadeOutId && !_musicAttenuation.IsDoneAt(_Now))
            {
                yield return null;
            }
            if (_musicAttenuation.Id != fadeOutId)
            {
                yield break;
            }

            PlayPlaylist(playlistIndex);
        }

        int fadeInId = SetFade(_musicAttenuation, _currentWantedMusicAttenuation, fadeInDuration);
        while (_musicAttenuation.Id == fadeInId && !_musicAttenuation.IsDoneAt(_Now))
        {
            yield return null;
        }
    }

    protected void PlayPlaylist(int playlistIndex)
    {
        _currentMusicPlaylistIndex = playlistIndex;
        _currentClipIndex = -1;

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Music playlist {0}", playlistIndex), this);
        }

        if (_musicSource != null)
        {
            _musicSource.Stop();
        }
        PlayNextClip();
    }

    protected void PlayNextClip()
    {
        MusicPlaylist playlist = GetPlaylist(_currentMusicPlaylistIndex);
        if (playlist == null || playlist.Clips == null || playlist.Clips.Length == 0 || _musicSource == null || !_musicSource.isActiveAndEnabled)
        {
            return;
        }

        // Clips are played in turn, starting from a random one.
        _currentClipIndex = _currentClipIndex < 0 ? UnityEngine.Random.Range(0, playlist.Clips.Length) : (_currentClipIndex + 1) % playlist.Clips.Length;
        AudioClip clip = playlist.Clips[_currentClipIndex];
        if (clip == null)
        {
            return;
        }

        _musicSource.clip = clip;
        _musicSource.Play();
    }

    protected MusicPlaylist GetPlaylist(int index)
    {
        if (_musicPlaylists == null || index < 0 || index >= _musicPlaylists.Length)
        {
            return null;
        }
        return _musicPlaylists[index];
    }

    #endregion

    #region Mix

    /// <summary>
    /// Moves every group to the levels of the named snapshot over the duration.
    /// </summary>
    public void TransitionToAudioMixerSnapshot(string snapshotName, float duration)
    {
        MixSnapshot snapshot = null;
        for (int i = 0; _snapshots != null && i < _snapshots.Length; i++)
        {
            if (_snapshots[i] != null && _snapshots[i].Name == snapshotName)
            {
                snapshot = _snapshots[i];
                break;
            }
        }

        if (snapshot == null)
        {
            TPDebug.LogWarning(string.Format("SoundManager: no mix snapshot \"{0}\"", snapshotName), this);
            return;
        }

        SetFade(_musicLevel, snapshot.Music, duration);
        SetFade(_ambientLevel, snapshot.Ambient, duration);
        SetFade(_uiLevel, snapshot.Ui, duration);

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Mix snapshot \"{0}\" in {1}s", snapshotName, duration), this);
        }
    }

    public void TransitionToNormalMix(float duration)
    {
        TransitionToAudioMixerSnapshot("Normal", duration);
    }

    #endregion

    #region UI sounds

    public void PlayDragSound()
    {
        PlayUiSound(_dragSound, 1f);
    }

    public void PlayDropSound()
    {
        PlayUiSound(_dropSound, 1f);
    }

    public void PlayDropFailSound()
    {
        PlayUiSound(_dropFailSound, 1f);
    }

    public void PlayCharacterDeadSound()
    {
        PlayUiSound(_characterDeadSound, 1f);
    }

    public void PlayEntityKilledSound()
    {
        PlayUiSound(_entityKilledSound, 1f);
    }

    public void PlayEntityHoverSound()
    {
        PlayUiSound(_entityHoverSound, 1f);
    }

    public void PlayGaugeTickSound()
    {
        PlayUiSound(_gaugeTickSound, _dleVolume);
    }

    public void PlaySkillcheckSuccessSound()
    {
        PlayUiSound(_skillcheckSuccessSound, 1f);
    }

    public void PlaySkillcheckFailSound()
    {
        PlayUiSound(_skillcheckFailSound, 1f);
    }

    public void PlaySkillcheckClickSound()
    {
        PlayUiSound(_skillcheckClickSound, 1f);
    }

    public void PlaySkillcheckSwipeSound()
    {
        PlayUiSound(_skillcheckSwipeSound, 1f);
    }

    public void PlayCamSwipeOutSound()
    {
        PlayUiSound(_camSwipeOutSound, 1f);
    }

    public void PlayCraftedEntityAppearSfxSound()
    {
        PlayUiSound(_craftedEntityAppearSfxSound, 1f);
    }

    protected void PlayUiSound(AudioClip clip, float volumeScale)
    {
        if (clip == null || _uiSource == null)
        {
            return;
        }
        _uiSource.PlayOneShot(clip, volumeScale);
    }

    #endregion

    #region Internal

    /// <summary>
    /// Starts moving the value from where it is now to the target; returns the fade's id.
    /// </summary>
    protected int SetFade(Fade fade, float to, float duration)
    {
        float now = _Now;
        fade.From = fade.ValueAt(now);
        fade.To = to;
        fade.Start = now;
        fade.Duration = Mathf.Max(0f, duration);
        fade.Id = ++_lastFadeId;
        return fade.Id;
    }

    protected void ApplyVolumes()
    {
        float master = 1f, music = 1f, ui = 1f;
        SettingsManager settings = TPSingleton<SettingsManager>.Get(true);
        if (settings != null)
        {
            master = settings.MasterVolume;
            music = settings.MusicVolume;
            ui = settings.UiVolume;
        }

        float now = _Now;
        if (_musicSource != null)
        {
            _musicSource.volume = master * music * _musicLevel.ValueAt(now) * _musicAttenuation.ValueAt(now);
        }
        if (_uiSource != null)
        {
            _uiSource.volume = master * ui * _uiLevel.ValueAt(now);
        }
    }

    #endregion
}
