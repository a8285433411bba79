using UnityEngine;

/// <summary>
/// Toggles an ngui toggle on start
/// </summary>
public class OnStartToggler : TPBehavior
{
    #region Inspector Fields
    [SerializeField]
    private Transform _toggleHolder;

    [SerializeField]
    private bool _toggleOnStart = true;

    #endregion Inspector Fields

    #region Initialization
    protected void Start()
    {
        if (_toggleOnStart)
            Toggle(true);
    }
    #endregion Initialization

    #region API
    /// <summary>
    /// Sets the toggle.
    /// </summary>
    /// <param name="toggled">If set to <c>true</c> toggled.</param>
    /// <param name="toggleHolderOverride">Toggle holder override if used for a different transform element than the one first in the hierarchy.</param>
    public void Toggle(bool toggled, Transform toggleHolderOverride = null)
    {
        // The override takes priority. Only the first UIToggle found under the holder is set.
        Transform holder = toggleHolderOverride != null ? toggleHolderOverride : _toggleHolder;
        if (holder != null)
        {
            var uiTog = holder.GetComponentInChildren<UIToggle>();
            if (uiTog != null)
            {
                uiTog.value = toggled;
            }
        }
    }
    #endregion API
}
