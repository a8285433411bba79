/*
 * Shows the localized text for Key as a tooltip on OnTooltip(true) and hides it on false. A null
 * Key ignores both messages.
 */
using UnityEngine;

public class UILocalizeTooltip : TPBehavior 
{
    public string Key;

    #region Debug
	[Space(10)]
	public UILocalizeTooltipDebug DbgDataUILocalizeTooltip;

	[System.Serializable]
	public class UILocalizeTooltipDebug {}
	#endregion

    void OnTooltip(bool show)
    {
        if (Key == null)
            return;

        if (show)
            UITooltip.Show(Localization.Get(Key));
        else
            UITooltip.Hide();
    }

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
