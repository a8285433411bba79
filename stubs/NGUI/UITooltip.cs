// Stand-in for NGUI's UITooltip: the one tooltip of the UI. Show puts a text in it (empty or null
// hides it) and Hide hides it; the shown text is held (NGUIStandIn.Tooltip reads it), and the
// scene's tooltip, if it has one, shows it on its label.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
    private static UITooltip mInstance;
    private static string mText;

    /// <summary>The label the tooltip writes its text on.</summary>
    [SerializeField] private UILabel text;

    /// <summary>The text shown now; null when hidden.</summary>
    internal static string shownText
    {
        get { return mText; }
    }

    internal static void Reset()
    {
        mInstance = null;
        mText = null;
    }

    public static void Show(string tooltipText)
    {
        mText = string.IsNullOrEmpty(tooltipText) ? null : tooltipText;
        if (mInstance != null)
            mInstance.Refresh();
    }

    public static void Hide()
    {
        Show(null);
    }

    protected virtual void Awake()
    {
        mInstance = this;
    }

    protected virtual void OnDestroy()
    {
        if (mInstance == this)
            mInstance = null;
    }

    private void Refresh()
    {
        if (text == null)
            return;
        text.text = mText ?? string.Empty;
        text.alpha = mText != null ? 1f : 0f;
    }
}
