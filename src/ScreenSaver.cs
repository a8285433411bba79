/*
 * Starts a looping movie after a set time without input and stops it when any key is pressed.
 * Update counts idle time only while no key is held and the mouse has not moved since the previous
 * frame, and calls Play once the count reaches _inactivityTimer. While the movie plays, any key
 * stops it, hides the prompt and restores the normal audio mix.
 */
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using System;

/// <summary>
/// A screensaver! For the Windows build. can't see it ingame.
/// </summary>
public class ScreenSaver : TPBehavior
{
    #region Inspector Fields
    [SerializeField]
    protected MovieTexturePlayer _movieTexturePlayer;
    [SerializeField]
    protected GameObject _pressAnyKeyLbl;

    [SerializeField, Tooltip("the time without action to wait before launching screensaver")]
    protected float _inactivityTimer = 300;

    [Space(10)]
    public ScreenSaverDebug DbgDataScreenSaver = new ScreenSaverDebug();
    [Serializable]
    public class ScreenSaverDebug
    {
        // put debug vars here

        } /* end of debug vars */
    #endregion Inspector Fields

    #region Fields
    protected float _timer;
	protected Vector3 _oldMousePosition;
    #endregion

    #region Callbacks
    public event UnityAction MovieStarted;
    #endregion Callbacks

    #region Initialization
    protected void Start()
    {
        _movieTexturePlayer.Loop = true;
        _pressAnyKeyLbl.SetActive(false);
        _timer = 0;
    }
    #endregion Initialization
    protected override void Update()
    {
        base.Update();
        if(_movieTexturePlayer._VideoPlaying)
        {
            if (Input.anyKey)
            {
                // Called with no argument, so the player's own premature-stop delay applies.
                _movieTexturePlayer.StopMoviePrematurely();
                _pressAnyKeyLbl.SetActive(false);
                _timer = 0;
                SoundManager.Get().TransitionToNormalMix(1f);
            }
        }
        else if (_inactivityTimer > 0)
        {
            if (!Input.anyKey && Input.mousePosition == _oldMousePosition)
            {
                _timer += Time.deltaTime;

                if(_inactivityTimer <= _timer)
                {
                    Play();
                }
            }
            else
            {
                // Any key or mouse movement restarts the idle count from zero.
                if (_timer > 0)
                {
                    _timer = 0;
                }

            }
        }

		// Stored every frame so the next frame can tell whether the mouse moved.
		_oldMousePosition = Input.mousePosition;
    }

    #region API
    public void Play()
    {
        if (!_movieTexturePlayer._VideoPlaying)
        {
            _movieTexturePlayer.PlayMovie();
            _pressAnyKeyLbl.SetActive(true);
            // Switches the audio to the screensaver snapshot over half a second, and Update
            // returns it to the normal mix over one second when a key stops the movie.
            SoundManager.Get().TransitionToAudioMixerSnapshot("ScreenSaverOnly", 0.5f);

            if (MovieStarted != null)
                MovieStarted();
        }
    }

    public float InactivityTimer
    {
        get { return _inactivityTimer; }
        set
        {
            // Negative values become 0, and 0 turns off the idle countdown in Update. The count
            // restarts either way.
            _inactivityTimer = Mathf.Max(0, value);
            _timer = 0;
        }
    }
    #endregion API

    #region Input Functions
    /// <summary>
    /// Called by Update through TPInput. Insert any contextual inputs here
    /// </summary>
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion Input Functions
}
