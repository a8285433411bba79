/*
 * Decides for each configured Dlc whether it is enabled and whether it is hidden, then notifies
 * listeners. DlcManager runs Init on every entry during Awake, or on demand from the context menu,
 * and fires _OnDlcsStatusInitialized afterwards. Each Dlc follows its inspector status. Demo
 * builds force everything off and hidden; otherwise the Dlc asks DlcManager to run the current
 * store's ownership check. The static HasDlc and GetDlc look entries up by internal ID through the
 * singleton.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Dlc
{
    /// <summary>
    /// AccordingToStore is handled by the default branch of Init, so any value other than
    /// ForceEnable and Hidden queries the store.
    /// </summary>
    public enum E_InitStatus { AccordingToStore, Hidden, ForceEnable }

    [SerializeField] protected E_InitStatus _initStatus;
    [SerializeField] protected DataDlc _data;

    public Dlc()
    {
        _Enabled = false;
        _Hidden = false;
    }

    public bool _Enabled { get; protected set; }
    public bool _Hidden { get; protected set; }

    public DataDlc _Data => _data;

    public void Init()
	{
        // Demo builds override _initStatus, even ForceEnable.
        if (TPSingleton<BuildSettings>.Get(true) && TPSingleton<BuildSettings>.Get()._Demo)
		{
            _Enabled = false;
            _Hidden = true;

            return;
        }

        switch (_initStatus)
        {
            case E_InitStatus.ForceEnable:
                _Enabled = true;
                _Hidden = false;
                break;
            case E_InitStatus.Hidden:
                _Enabled = false;
                _Hidden = true;
                break;
            default:
                _Enabled = TPSingleton<DlcManager>.Get().QueryStoreForDlcOwnership(this);
                // An unowned DLC stays visible but disabled on Steam, GOG and Origin and is hidden
                // on any other store; for example, not owned on Steam gives enabled false and
                // hidden false.
                _Hidden = !_Enabled && !DlcManager.StoreSupportsDlc(TPSingleton<BuildSettings>.Get().GetStoreInfos().Store);
                break;
        }
    }
}

public class DlcManager : TPSingleton<DlcManager>
{
    [SerializeField, Tooltip("ticking enabled for a DLC will forcefully enable it")] protected Dlc[] _dlcs;

    private UnityEvent _onDlcsStatusInitialized;

    // C E N T R A L I Z E D   D E B U G   C L A S S
    [Space(10f)]
    public DlcManagerDebug DbgDataDlcManager;
    [System.Serializable]
    public class DlcManagerDebug
    {
    }
    // C E N T R A L I Z E D   D E B U G   C L A S S


    protected override void Awake()
    {
        base.Awake();

        if (!_IsValid)
            return;

        InitDlcsStatus();
    }

    [ContextMenu("Init DLCs Status")]
    public void InitDlcsStatus()
	{
        for (int i = 0; i < _dlcs.Length; i++)
        {
            _dlcs[i].Init();
        }

        // Listeners that subscribe after Awake miss this first invocation unless InitDlcsStatus
        // runs again.
        _OnDlcsStatusInitialized.Invoke();
    }

    public UnityEvent _OnDlcsStatusInitialized
	{
        get
		{
			// Created on first access so code can subscribe before Awake has run.
			if (_onDlcsStatusInitialized == null)
				_onDlcsStatusInitialized = new UnityEvent();

			return _onDlcsStatusInitialized;
		}
    }

    /// <summary>
    /// Returns the enabled state of the first entry whose internal ID matches; false when no
    /// manager exists or no ID matches.
    /// </summary>
    public static bool HasDlc(string internalID)
    {
        if (TPSingleton<DlcManager>.Get(true))
        {
            for (int i = 0; i < TPSingleton<DlcManager>.Get()._dlcs.Length; i++)
            {
                if (TPSingleton<DlcManager>.Get()._dlcs[i]._Data._InternalID == internalID)
                    return TPSingleton<DlcManager>.Get()._dlcs[i]._Enabled;
            }
        }

        return false;
    }

    public bool QueryStoreForDlcOwnership(Dlc dlc)
    {
        if (dlc == null)
		{
            TPDebug.LogError("Can't QueryStoreForDlcOwnership() if the given Dlc is null!", this);
            return false;
		}

        // Dispatches on the store from BuildSettings.GetStoreInfos to that store's ownership
        // check, passing the matching ID from the DLC data; any other store, or no BuildSettings,
        // counts as not owned.
        if (TPSingleton<BuildSettings>.Get(true))
        {
            switch (TPSingleton<BuildSettings>.Get().GetStoreInfos().Store)
            {
                case E_Store.Steam:
                    return SteamManager.HasDlc(dlc._Data._SteamAppID);
                case E_Store.GOG:
                    return DeadIn.GogGalaxyManager.HasDlc(dlc._Data._GogProductID);
                case E_Store.Origin:
                    return OriginManager.QueryEntitlements(dlc._Data._OriginOfferID, dlc._Data._OriginEntitlementTag);
            }
        }

        return false;
    }

    /// <summary>
    /// Same lookup as HasDlc, but returns the first matching entry itself, or null.
    /// </summary>
    public static Dlc GetDlc(string internalID)
    {
        if (TPSingleton<DlcManager>.Get(true))
        {
            for (int i = 0; i < TPSingleton<DlcManager>.Get()._dlcs.Length; i++)
            {
                if (TPSingleton<DlcManager>.Get()._dlcs[i]._Data._InternalID == internalID)
                    return TPSingleton<DlcManager>.Get()._dlcs[i];
            }
        }

        return null;
    }

    public static bool StoreSupportsDlc(E_Store store)
	{
        // Matches the three stores handled in QueryStoreForDlcOwnership.
        return store == E_Store.Steam || store == E_Store.GOG || store == E_Store.Origin;
    }

    protected override void DebugInputs()
	{
        base.DebugInputs();
    }
}
