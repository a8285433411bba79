/*
 * Drives the demo and convention builds from the flags read on BuildSettings. In convention mode
 * Awake wires the restart and newsletter buttons and places an instance of the screen saver prefab
 * from BuildSettings under the UI root. It hooks the screen saver's movie start so the pause popup
 * opens. The video button is shown only when that screen saver exists. The demo end day and time
 * of day are exposed for other code, and DisplayNewsletterPopup queues the newsletter popup behind
 * any popup already open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DemoManager : TPSingleton<DemoManager>
{
    [Header("Convention Mode")]
    [SerializeField] protected float _inactivityTimer;
    [SerializeField] protected string _sceneForReload;

    [SerializeField] protected UIButton _restartButton;

    [SerializeField] protected UIButton _playVideoButton;

    [SerializeField] protected UIButton _newsletterButton;
    [SerializeField] protected FadingPopup _newsletterPopup;

    protected ScreenSaver _screenSaver;

    [Header("Demo Mode")]
    [SerializeField] protected int _demoEndDay = 5;
    [SerializeField, Tooltip("0 = Morning, 1 = Afternoon, 2 = Evening, 3 = Night")] protected int _demoEndTimeOfDay = 1;

    // C E N T R A L I Z E D   D E B U G   C L A S S
    public DemoManagerDebug CustomDebug;
    [System.Serializable]
    public class DemoManagerDebug
    {
    }
    // C E N T R A L I Z E D   D E B U G   C L A S S


    public bool _Convention
	{
        // False when no BuildSettings instance is found, so convention and demo features stay off
        // without one.
        get
		{
            return TPSingleton<BuildSettings>.Get(true) && TPSingleton<BuildSettings>.Get().
                _Convention;
		}
    }

    public bool _Demo
    {
        get
        {
            return TPSingleton<BuildSettings>.Get(true) && TPSingleton<BuildSettings>.Get().
                _Demo;
        }
    }

    public int _DemoEndDay => _demoEndDay;
    public int _DemoEndTimeOfDay => _demoEndTimeOfDay;

    /// <summary>
    /// Returns the started coroutine so a caller can yield on it until the newsletter popup has
    /// been shown and closed.
    /// </summary>
    public Coroutine DisplayNewsletterPopup()
    {
        return StartCoroutine(DisplayNewsletterPopup_Coroutine());
    }

    protected IEnumerator DisplayNewsletterPopup_Coroutine()
    {
        if (_newsletterPopup != null)
        {
            // Waits until Logic reports no visible popup so the newsletter never opens over
            // another one; with no popup linked the coroutine ends at once.
            var wait = new WaitWhile(() => TPSingleton<Logic>.Get().IsAnyPopupVisible);
            yield return wait;

            _newsletterPopup.Display();
            yield return _newsletterPopup.WaitForClosure();
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Set in every mode, so the restart button is hidden outside convention builds.
        if (_restartButton != null)
            _restartButton.gameObject.SetActive(_Convention);

        if (_Convention)
        {
            if (_restartButton != null)
                EventDelegate.Add(_restartButton.onClick, OnRestartButtonClicked);

            if (_newsletterButton != null)
                EventDelegate.Add(_newsletterButton.onClick, OnNewsletterButtonClicked);

            if (TPSingleton<BuildSettings>.Get(true) && TPSingleton<BuildSettings>.Get()._ConventionScreenSaver)
            {
                // Cloned from the prefab referenced in BuildSettings and parented to Logic's UI
                // root; _screenSaver holds the instance, not the prefab.
                _screenSaver = NGUITools.AddChild(TPSingleton<Logic>.Get().UIRoot.gameObject, TPSingleton<BuildSettings>.Get()._ConventionScreenSaver.gameObject).
                    GetComponent<ScreenSaver>();

                if (_screenSaver != null)
                {
                    // The inactivity delay comes from this component, and the video button is
                    // wired only once a screen saver instance exists.
                    _screenSaver.InactivityTimer = _inactivityTimer;
                    _screenSaver.MovieStarted += OnScreenSaverMovieStarted;

                    if (_playVideoButton != null)
                        EventDelegate.Add(_playVideoButton.onClick, OnVideoButtonClicked);
                }
            }
        }

        // Hides the video button unless convention mode produced a screen saver, since its handler
        // needs one.
        if (_playVideoButton != null)
            _playVideoButton.gameObject.SetActive(_Convention && _screenSaver != null);
    }

    public void RestartGame()
    {
        // Nothing happens unless the named scene can be loaded from the build.
        if (Application.CanStreamedLevelBeLoaded(_sceneForReload))
            SceneManager.LoadScene(_sceneForReload);
    }

    protected void OnRestartButtonClicked()
    {
        RestartGame();
    }

    protected void OnVideoButtonClicked()
    {
        if (_screenSaver != null)
            _screenSaver.Play();
    }

    /// <summary>
    /// Opens the pause popup whenever the screen saver reports that its movie started.
    /// </summary>
    protected void OnScreenSaverMovieStarted()
	{
        if (TPSingleton<Logic>.Get().PopupsRef.PausePopup_GC != null)
            TPSingleton<Logic>.Get().PopupsRef.PausePopup_GC.Display();
    }

    protected void OnNewsletterButtonClicked()
    {
        // The pause popup is closed first so the newsletter popup is shown on its own.
        if (TPSingleton<Logic>.Get().PopupsRef.PausePopup_GC != null)
            TPSingleton<Logic>.Get().PopupsRef.PausePopup_GC.Hide();

        if (_newsletterPopup != null)
            _newsletterPopup.Display();
    }

    protected override void DebugInputs()
	{
        base.DebugInputs();

        // Debug shortcut: V opens the pause popup, in convention builds only.
        if (Input.GetKeyDown(KeyCode.V))
        {
            if (_Convention && TPSingleton<Logic>.Get().PopupsRef.PausePopup_GC != null)
                TPSingleton<Logic>.Get().PopupsRef.PausePopup_GC.Display();
        }
    }
}
