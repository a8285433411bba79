// Stand-in for NGUI's UILocalize: keeps its label's text in the selected language. When enabled
// and on the OnLocalize message it sets the label's text to Localization.Get(key) (the key being
// the label's starting text when none is set).
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UILocalize : MonoBehaviour
{
    public string key;

    private bool mStarted;

    protected virtual void OnEnable()
    {
        if (mStarted)
            OnLocalize();
    }

    protected virtual void Start()
    {
        mStarted = true;
        OnLocalize();
    }

    private void OnLocalize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null)
            return;
        if (string.IsNullOrEmpty(key))
            key = label.text;
        if (!string.IsNullOrEmpty(key))
            label.text = Localization.Get(key);
    }
}
