/// <summary>
/// Menu entry for one DLC. It switches the locked and unlocked visuals and sets up the store button
/// to open the DLC's store page.
/// </summary>
public class DlcMenuDisplay : TPBehavior
{
    /// <summary>
    /// The DLC's internal ID.
    /// </summary>
    [UnityEngine.SerializeField]
    protected string _internalID;

    /// <summary>
    /// These GameObjects will be displayed ONLY when the DLC is LOCKED.
    /// </summary>
    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject[] _displayWhenLocked;

    /// <summary>
    /// These GameObjects will be displayed ONLY when the DLC is UNLOCKED.
    /// </summary>
    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject[] _displayWhenUnlocked;

    /// <summary>
    /// The toggle to activate when the DLC is toggled.
    /// </summary>
    [UnityEngine.SerializeField]
    protected UIToggle _checkBox;

    /// <summary>
    /// Clicking on this button will open the dlc's store page.
    /// </summary>
    [UnityEngine.SerializeField]
    protected UIButton _buyButton;

    /// <summary>
    /// Cached reference to the DLC.
    /// </summary>
    protected Dlc _dlc;

    /// <summary>
    /// Cached reference to the DLC store URL
    /// </summary>
    protected string _storeUrl;

    #region Debug --------------------

    [UnityEngine.Space(10)]
    public DlcMenuVisualDebug DbgDataDlcMenuVisual;
    [System.Serializable] public class DlcMenuVisualDebug {}

    #endregion ------------------------

    protected override void Awake()
    {
        base.Awake();

        // Without a DLC manager, the entry is hidden and the buy button is never hooked up.
        if (TPSingleton<DlcManager>.Get(true))
        {
            TPSingleton<DlcManager>.Get(false)._OnDlcsStatusInitialized.AddListener(SetContent);
            // SetContent is also called now, because the status may already have been initialised
            // before this listener was added.
            SetContent();
        }
        else
        {
            gameObject.SetActive(false);
            return;
        }

        if (_buyButton != null)
        {
            _buyButton.onClick.Add(new EventDelegate(OnBuyButtonClicked));
        }
    }

    protected void OnDestroy()
    {
        if (TPSingleton<DlcManager>.Get(true))
        {
            TPSingleton<DlcManager>.Get(false)._OnDlcsStatusInitialized.RemoveListener(SetContent);
        }
    }

    /// <summary>
    /// Fill the menu with the require informations.
    /// </summary>
    [UnityEngine.ContextMenu("Refresh Content")]
    public void SetContent()
    {
        _dlc = DlcManager.GetDlc(_internalID);
        StoreInfos storeInfos = null;
        if (TPSingleton<BuildSettings>.Get(true))
        {
            storeInfos = TPSingleton<BuildSettings>.Get(false).GetStoreInfos();
        }

        // Hidden or unknown DLCs deactivate the object and stop here, so nothing below runs for
        // them.
        if (_dlc == null || _dlc._Hidden)
        {
            gameObject.SetActive(false);
            return;
        }

        if (_dlc._Enabled)
        {
            // When the DLC is unlocked, hover uses the same sprite as normal, so the button shows
            // no hover change.
            _buyButton.normalSprite = _dlc._Data._IconUnlockedSpriteName;
            _buyButton.hoverSprite = _buyButton.normalSprite;
        }
        else
        {
            _buyButton.normalSprite = _dlc._Data._IconLockedSpriteName;
            _buyButton.hoverSprite = _dlc._Data._IconLockedHoveredSpriteName;
        }

        if (_displayWhenLocked != null)
        {
            foreach (UnityEngine.GameObject lockedGo in _displayWhenLocked)
            {
                // Null entries in the arrays are skipped, so empty slots in the inspector are
                // tolerated.
                if (lockedGo == null) { continue; }
                lockedGo.SetActive(!_dlc._Enabled);
            }
        }

        if (_displayWhenUnlocked != null)
        {
            foreach (UnityEngine.GameObject unlockedGo in _displayWhenUnlocked)
            {
                if (unlockedGo == null) { continue; }
                unlockedGo.SetActive(_dlc._Enabled);
            }
        }

        // storeInfos is dereferenced here without a check, so BuildSettings must exist and must
        // return store infos.
        _buyButton.isEnabled = DlcManager.StoreSupportsDlc(storeInfos.Store);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens a webbrowser on the store page.
    /// </summary>
    protected void OnBuyButtonClicked()
    {
        if(_dlc == null) { return; }

        if (TPSingleton<BuildSettings>.Get(true))
        {
            StoreInfos storeInfos = TPSingleton<BuildSettings>.Get(false).GetStoreInfos();
            if (storeInfos != null)
            {
                // Only Steam, GOG and Origin are handled. For any other store, the click does
                // nothing.
                if (storeInfos.Store == E_Store.Steam)
                {
                    UnityEngine.Application.OpenURL(_dlc._Data._SteamUrl);
                }
                else if (storeInfos.Store == E_Store.GOG)
                {
                    UnityEngine.Application.OpenURL(_dlc._Data._GogUrl);
                }
                else if (storeInfos.Store == E_Store.Origin)
                {
                    OriginManager.OpenOriginStorePage(_dlc._Data._OriginOfferID);
                }
            }
        }
    }


    protected void OnTooltip(bool show)
    {
        if (show)
        {
            if (_dlc != null)
            {
                // The DLC name is the format argument for the status text, which reads as
                // activated or locked.
                UITooltip.Show( Localization.Format(_dlc._Enabled ? "DlcStatus_Activated" : "DlcStatus_Locked", _dlc._Data._Name ) );
            }
        }
        else
        {
            UITooltip.Hide();
        }
    }

    /// <summary>
    /// Debug buttons and inputs
    /// </summary>
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
