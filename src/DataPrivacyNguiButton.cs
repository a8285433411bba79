/// <summary>
/// Opens the Unity Analytics data privacy page when this NGUI button is clicked. A click disables
/// the collider and requests the URL, and OpenUrl or OnFailure then re-enables it. Once a URL has
/// been opened, the opt-out status is fetched again the next time the application regains focus.
/// </summary>
public class DataPrivacyNguiButton : TPBehavior
{
    protected bool _urlOpened;

    [UnityEngine.Space(10)]
    public DataPrivacyNguiButtonDebug DbgDataDataPrivacyNguiButton;
    [System.Serializable] public class DataPrivacyNguiButtonDebug {}

    protected override void Awake()
    {
        base.Awake();
        _collider = GetComponent<UnityEngine.Collider>();
    }

    protected void OnClick()
    {
        // Clicks with NGUI touch IDs -2 and -3, the right and middle mouse buttons, are ignored.
        if (enabled && UICamera.currentTouchID != -2 && UICamera.currentTouchID != -3)
        {
            if (_collider != null)
                _collider.enabled = false;
            UnityEngine.Analytics.DataPrivacy.FetchPrivacyUrl(OpenUrl, OnFailure);
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if(hasFocus && _urlOpened)
        {
            _urlOpened = false;
            UnityEngine.Analytics.DataPrivacy.FetchOptOutStatus(null);
        }
    }

    void OnFailure(string reason)
    {
        if (_collider != null)
            _collider.enabled = true;
        TPDebug.LogWarning(string.Format("Failed to get data privacy url: {0}", reason), this);
    }

    void OpenUrl(string url)
    {
        TPDebug.Log(string.Format("Received data privacy URL: {0}", url), this);
        if (_collider != null)
            _collider.enabled = true;

        _urlOpened = true;
        UnityEngine.Application.OpenURL(url);
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
