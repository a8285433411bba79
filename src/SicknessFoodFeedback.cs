/*
 * Shows a localized tooltip looked up by the serialized key when the tooltip callback asks to
 * show, and hides it otherwise.
 */
using UnityEngine;

public class SicknessFoodFeedback : TPBehavior
{
    [SerializeField]
    private string _tooltipLocId = string.Empty;

    [System.Serializable]
    public class SicknessFoodFeedbackDebug
    {

    }
    public SicknessFoodFeedbackDebug CustomDebug;


    private void OnTooltip(bool show)
    {
        if(show)
        {
            UITooltip.Show(Localization.Get(_tooltipLocId));
        }
        else
        {
            UITooltip.Hide();
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
