/// <summary>
/// Popup for water supplies built on FadingPopup. Its display, hide and debug-input overrides only
/// call the base versions, and it holds an empty serializable debug data object.
/// </summary>
public class WaterSuppliesPopup : FadingPopup 
{
    #region Debug
    public WaterSuppliesPopupDebug CustomDebug;
    #endregion

    #region Class Methods
    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();
    }

    public override void OnPopupHide()
    {
        base.OnPopupHide();
    }

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    [System.Serializable]
    public class WaterSuppliesPopupDebug {}
    #endregion
    #endregion //Class Methods
}
