/*
 * Manages window mode, resolution and letterboxing for the camera on this GameObject and the
 * cameras listed in _camerasToLetterbox. Awake restores the resolution and display mode from
 * PlayerPrefs. The DisplayMode and _ChosenResolution setters apply changes through
 * Screen.SetResolution, save them to PlayerPrefs, and schedule work on later frames: letterboxing
 * one frame later and a UI draw-call rebuild two frames later. Letterboxing shrinks each camera's
 * viewport rect so the picture keeps _letterboxAspectRatio, measured against the aspect of the
 * attached camera. The resolution index wraps around the list Unity reports as supported.
 */
using System.Collections;
using System.Collections.Generic;
using CydaRex;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class DisplayManager : TPSingleton<DisplayManager>
{
#pragma warning disable CS0414
    /// <summary>
    /// Error is the starting value of _displayMode, so the mode loaded in Awake differs from it and
    /// gets applied by the setter.
    /// </summary>
    public enum E_DisplayMode { Error = -1, Windowed, FullscreenLetterboxed, FullscreenStretched }
    /// <summary>
    /// With this cap, NextDisplayMode goes from index 0 to 1 and from 1 or above back to Windowed.
    /// </summary>
    protected const int __MAX_DISPLAY_MODE = 1;

    [SerializeField] protected float _letterboxAspectRatio = 16f / 9f;

    protected E_DisplayMode _displayMode = E_DisplayMode.Error;

    protected Resolution _chosenResolution;
    protected Resolution _nativeResolution;
    protected int _currentResolutionIndexField;

    protected Resolution[] _supportedResolutions;

    // C E N T R A L I Z E D   D E B U G   C L A S S
    public TestLetterBoxingDebug CustomDebug;
    [System.Serializable]
    public class TestLetterBoxingDebug
    {
        public E_DisplayMode DisplayMode;  
    }
    // C E N T R A L I Z E D   D E B U G   C L A S S

    [SerializeField] private Camera[] _camerasToLetterbox;
    /// <summary>
    /// When true, entering FullscreenLetterboxed skips the automatic delayed letterboxing; calling
    /// the parameterless SetLetterBoxing applies it and clears the flag.
    /// </summary>
    public bool DontLetterboxUntilToldTo;
    private Camera _letterboxingCam;


    // L I F E   C Y C L E

    protected override void Awake()
    {
        base.Awake();

        _letterboxingCam = GetComponent<Camera>();

        _nativeResolution = Screen.currentResolution;

        // Defaults to 1920x1080 when no size has been saved yet.
        _chosenResolution.width = PlayerPrefs.GetInt("Resolution Width", 1920);
        _chosenResolution.height = PlayerPrefs.GetInt("Resolution Height", 1080);

        _supportedResolutions = Screen.resolutions;

        // Assigning the index runs its wrapping setter and then _ChosenResolution. A saved size
        // found in the list equals _chosenResolution, so that setter returns early. A size that
        // isn't found gives -1, which wraps to the last supported resolution and is applied while
        // DisplayMode is still Error, so the window mode is used.
        _currentResolutionIndex = System.Array.FindIndex(_supportedResolutions, res => (res.width == _chosenResolution.width) && (res.height == _chosenResolution.height));

        // Loaded after the resolution so the mode switch uses the restored size; the default is
        // FullscreenLetterboxed.
        DisplayMode = (E_DisplayMode)PlayerPrefs.GetInt("DisplayMode", (int)E_DisplayMode.FullscreenLetterboxed);
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Defers action by nbFrames frames on this component; a null action is skipped.
    /// </summary>
    IEnumerator ExecuteAfterSomeFramesCoroutine(System.Action action, int nbFrames)
	{
        yield return new WaitForFrames(nbFrames);

        action?.Invoke();
	}

    void ExecuteAfterSomeFrames(System.Action action, int nbFrames)
	{
        StartCoroutine(ExecuteAfterSomeFramesCoroutine(action, nbFrames));
    }


    // R E S O L U T I O N

    public E_DisplayMode DisplayMode
    {
        get => _displayMode;

        set
        {
            if (_displayMode == value)
                return;

			if (value == E_DisplayMode.Windowed)
            {
                // Leaving FullscreenLetterboxed restores full camera rects; switching between the
                // other modes leaves the rects untouched.
                if (_displayMode == E_DisplayMode.FullscreenLetterboxed)
                    SetLetterBoxing(false);

                Screen.SetResolution(_chosenResolution.width, _chosenResolution.height, false);
            }
            else if (value == E_DisplayMode.FullscreenLetterboxed)
            {
                Screen.SetResolution(_chosenResolution.width, _chosenResolution.height, true);

                // during the first frame after applying fullscreen, letterboxing does not work.
                if (DontLetterboxUntilToldTo)
                {
                    Debug.Log("Letterboxing is delayed!");
                }
                else
                {
                    // The parameterless overload is used so the delayed call also clears
                    // DontLetterboxUntilToldTo.
                    ExecuteAfterSomeFrames(SetLetterBoxing, 1);
                }
            }
            else if (value == E_DisplayMode.FullscreenStretched)
            {
                if (_displayMode == E_DisplayMode.FullscreenLetterboxed)
                    SetLetterBoxing(false);

                Screen.SetResolution(_chosenResolution.width, _chosenResolution.height, true);
            }

            if (_extendedDebug.Logs)
                PrintResolutionAndAspect();

            // Saved on every change, so Awake restores the last chosen mode.
            _displayMode = value;
            PlayerPrefs.SetInt("DisplayMode", (int)_displayMode);

            if (_extendedDebug.Logs)
                TPDebug.Log("Setting display to " + _displayMode.ToString(), this);

            // Two frames, one after the letterboxing step, so the UI rebuild runs against the
            // final viewport.
            ExecuteAfterSomeFrames(OnDisplaySettingsChanged, 2);
        }
    }

    public void NextDisplayMode()
    {
        if (DisplayMode.EnumAsIndex() >= __MAX_DISPLAY_MODE)
            DisplayMode = E_DisplayMode.Windowed;
        else
            DisplayMode = (E_DisplayMode)(DisplayMode.EnumAsIndex() + 1);
    }

    public void PreviousDisplayMode()
    {
        // Going back from index 0 wraps to FullscreenLetterboxed, matching the cap used by
        // NextDisplayMode.
        if (DisplayMode.EnumAsIndex() == 0)
            DisplayMode = E_DisplayMode.FullscreenLetterboxed;
        else
            DisplayMode = (E_DisplayMode)(DisplayMode.EnumAsIndex() - 1);
    }

    // works with windowed and fullscreen. Those markers need to be set first.
    public void SetLetterBoxing()
    {
        SetLetterBoxing(true);
        DontLetterboxUntilToldTo = false;
    }
    public void SetLetterBoxing(bool enable, Camera[] overrideTargetCameras = null)
    {
        if (_extendedDebug.Logs)
            TPDebug.Log("Setting up the letterboxing to " + enable, this);

        // Example with a target of 16:9 (1.778): a 21:9 screen (2.333) gives variance 0.762, so
        // each camera keeps full height with width 0.762 at x 0.119, leaving side bars. A 4:3
        // screen (1.333) gives variance 1.333, so 1/variance = 0.75 becomes the height at y 0.125,
        // leaving bars above and below.
        if (enable)
        {
            // determine variance between set ratio and monitor ratio
            var variance = _letterboxAspectRatio / _letterboxingCam.aspect;

            // calculate the rect based on the type of letterboxing (horizontal/vertical) and the percentage of variance
            if (variance < 1)
            {
                SetCamerasRects(variance, true, overrideTargetCameras);
            }
            else
            {
                // when the display aspect ratio is wider, we want to keep the camera's
                // viewport height to 1.0f and have its width be less than 1.0f,  thus
                // "scaling" down the viewport's width
                SetCamerasRects(1f / variance, false, overrideTargetCameras);
            }
        }
        else
        {
            ResetCamerasRects();
        }
    }

    /// <summary>
    /// Lets cameras created later take the current letterbox rects; outside FullscreenLetterboxed
    /// it does nothing, and ResetCamerasRects later touches only _camerasToLetterbox, not these
    /// cameras.
    /// </summary>
    public void SetupAdditionalCameras(Camera[] cameras)
	{
        if (DisplayMode == E_DisplayMode.FullscreenLetterboxed)
            SetLetterBoxing(true, cameras);
    }

    /// <summary>
    /// The shrunk dimension is centered: variance 0.75 with varianceWasSmaller false gives the rect
    /// (0, 0.125, 1, 0.75). Null entries are skipped, and a null override falls back to the
    /// serialized list.
    /// </summary>
    private void SetCamerasRects(float variance, bool varianceWasSmaller, Camera[] overrideTargetCameras = null)
    {
        if (overrideTargetCameras == null)
            overrideTargetCameras = _camerasToLetterbox;

        if (overrideTargetCameras == null)
            return;

        for (int i = 0; i < overrideTargetCameras.Length; i++)
        {
            if (overrideTargetCameras[i] == null)
                continue;

            if (varianceWasSmaller)
            {
                overrideTargetCameras[i].rect = new Rect((1f - variance) / 2f, 0, variance, 1f);
            }
            else
            {
                overrideTargetCameras[i].rect = new Rect(0, (1f - variance) / 2f, 1f, variance);
            }
        }
    }

    private void ResetCamerasRects()
    {
        if (_camerasToLetterbox == null)
            return;

        for (int i = 0; i < _camerasToLetterbox.Length; i++)
        {
            if (_camerasToLetterbox[i] == null)
                continue;

            _camerasToLetterbox[i].rect = new Rect(0, 0, 1f, 1f);
        }
    }

    /// <summary>
    /// The setter ignores a value with the same width and height, so a different refresh rate alone
    /// changes nothing. Otherwise it saves the size, reapplies it as fullscreen for any mode above
    /// Windowed, and letterboxes again a frame later when that mode is active.
    /// </summary>
    public Resolution _ChosenResolution
    {
        get => _chosenResolution;

        protected set
        {
            if (_chosenResolution.width == value.width && _chosenResolution.height == value.height)
                return;

            _chosenResolution = value;

            PlayerPrefs.SetInt("Resolution Width", _chosenResolution.width);
            PlayerPrefs.SetInt("Resolution Height", _chosenResolution.height);

            Screen.SetResolution(_chosenResolution.width, _chosenResolution.height, DisplayMode > E_DisplayMode.Windowed);

            if (DisplayMode == E_DisplayMode.FullscreenLetterboxed)
                ExecuteAfterSomeFrames(SetLetterBoxing, 1);

            if (_extendedDebug.Logs)
            {
                TPDebug.Log("__Setting new resolution__", this);
                PrintResolutionAndAspect();
            }

            ExecuteAfterSomeFrames(OnDisplaySettingsChanged, 2);
        }
    }

    protected int _currentResolutionIndex
    {
        get => _currentResolutionIndexField;

        set
        {
            _currentResolutionIndexField = value;

            // Wraps both ways: with 5 supported resolutions, 5 becomes 0 and -1 becomes 4, so
            // NextResolution and PreviousResolution cycle without end.
            if (_currentResolutionIndexField >= _supportedResolutions.Length)
                _currentResolutionIndexField = 0;
            else if (_currentResolutionIndexField < 0)
                _currentResolutionIndexField = _supportedResolutions.Length - 1;

            _ChosenResolution = _supportedResolutions[_currentResolutionIndexField];
        }
    }

    public void PreviousResolution()
    {
        _currentResolutionIndex--;
    }

    public void NextResolution()
    {
        _currentResolutionIndex++;
    }

    private void PrintResolutionAndAspect()
    {
        TPDebug.Log($"Current resolution is {Screen.currentResolution.width}x{Screen.currentResolution.height}, cam aspect is {(_letterboxingCam ? _letterboxingCam.aspect.ToString() : "(_letterboxingCam is null)")}", this);
    }

    private void PrintAllResolutions()
    {
        TPDebug.Log("__Supported resolutions__", this);
        foreach (Resolution res in _supportedResolutions)
        {
            TPDebug.Log(res.ToString(), this);
        }
        TPDebug.Log("____", this);
    }

    /// <summary>
    /// Overwrites the keys the Unity standalone player reads for its startup window, so the next
    /// launch opens windowed at 1280x720 before Awake applies the game's own saved settings.
    /// </summary>
    protected void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
        PlayerPrefs.SetInt("Screenmanager Resolution Width", 1280);
        PlayerPrefs.SetInt("Screenmanager Resolution Height", 720);
    }

    protected void OnDisplaySettingsChanged()
    {
        // Sent through NGUI's UIRoot so widgets rebuild their draw calls after the viewport or
        // resolution changed.
        UIRoot.Broadcast("RebuildAllDrawCalls");
    }

    protected override void DebugInputs()
	{
        base.DebugInputs();

        // letterboxing stuff
        if (Input.GetKeyDown(KeyCode.Home))
            PrintAllResolutions();
    }
}
