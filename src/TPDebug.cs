using CydaRex;
using UnityEngine;

/// <summary>
/// The game's debug switches and log front. Logs go to UnityEngine.Debug; plain logs and warnings
/// can be muted all at once (ToggleAllLogs), errors always go through. The global inputs switch is
/// the debug mode: while it is on, every TPBehavior runs its DebugInputs each frame.
/// </summary>
public static class TPDebug
{
    #region Fields

    private static bool _logsEnabled = true;

    #endregion

    #region Properties

    /// <summary>
    /// Debug mode: while true, every TPBehavior's Update calls its DebugInputs.
    /// </summary>
    public static bool __GlobalInputs { get; private set; }

    /// <summary>
    /// Raised with the new value each time the debug mode is set, even to its current value.
    /// </summary>
    public static readonly BoolEvent _OnDebugModeEnabled = new BoolEvent();

    #endregion

    #region Logs

    public static void Log(string message, Object context = null)
    {
        if (_logsEnabled)
        {
            Debug.Log(message, context);
        }
    }

    public static void LogWarning(string message, Object context = null)
    {
        if (_logsEnabled)
        {
            Debug.LogWarning(message, context);
        }
    }

    public static void LogError(string message, Object context = null)
    {
        Debug.LogError(message, context);
    }

    /// <summary>
    /// Mutes or unmutes Log and LogWarning; LogError is never muted.
    /// </summary>
    public static void ToggleAllLogs()
    {
        _logsEnabled = !_logsEnabled;
        Debug.Log("[TPDebug] Logs " + (_logsEnabled ? "enabled" : "disabled"));
    }

    #endregion

    #region Inputs

    public static void EnableAllInputs(bool enable)
    {
        __GlobalInputs = enable;
        _OnDebugModeEnabled.Invoke(enable);
    }

    public static void ToggleAllInputs()
    {
        EnableAllInputs(!__GlobalInputs);
    }

    #endregion

    #region FPS

    private static bool _fpsDisplayed;
    private static FPSCounter _fpsCounter;

    /// <summary>
    /// Shows or hides the frame-rate counter, drawn while debug mode is on; the object drawing it
    /// is made in the current scene when it is shown and there is none.
    /// </summary>
    public static void EnableFPS(bool enable)
    {
        _fpsDisplayed = enable;
        if (enable && _fpsCounter == null)
        {
            _fpsCounter = new GameObject("TPDebug FPS").AddComponent<FPSCounter>();
        }
    }

    public static void ToggleFPS()
    {
        EnableFPS(!_fpsDisplayed);
    }

    /// <summary>
    /// Draws the frames per second of the last frame as an IMGUI label.
    /// </summary>
    private class FPSCounter : MonoBehaviour
    {
        private void OnGUI()
        {
            if (__GlobalInputs && _fpsDisplayed)
            {
                GUILayout.Label(string.Format("{0:0} FPS", 1f / Time.unscaledDeltaTime));
            }
        }
    }

    #endregion
}
