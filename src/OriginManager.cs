/*
 * Starts the Origin SDK in Awake, then checks the base-game entitlement, and quits the application
 * if startup or that check fails. Update pumps SDK callbacks each frame, and OnDestroy shuts the
 * SDK down and clears Instance. QueryEntitlements and OpenOriginStorePage turn the SDK's callback
 * calls into blocking calls. Each spins sdk.Update() on the calling thread until its callback sets
 * a nullable flag or the timeout passes.
 */
using System.Diagnostics;
using Origin;
using Origin.Data;
using UnityEngine;

public class OriginManager : TPSingleton<OriginManager>
{
    [System.NonSerialized ]
    public SDK Instance;
    /// <summary>
    /// 15 * 1000 = 15000 ms. It is passed to the SDK as the request timeout and also caps the local
    /// wait loops.
    /// </summary>
    private const int __QUERY_TIMEOUT = 15*1000;

    protected override void Awake()
    {
        base.Awake();
        // When _IsValid is false no SDK is created and Instance stays null, so Update and
        // OnDestroy do nothing.
        if(!_IsValid){
            return;
        }
        Instance = new SDK();
        Instance.Disconnected += Client_Disconnected;
        SDK.StartupInputT startIn = new SDK.StartupInputT();
        startIn.ContentId = "YOUR_ORIGIN_CONTENT_ID";
        startIn.MultiplayerId = null;
        startIn.Language = "en_US";
        startIn.Title = "Dead In Vinland";
        SDK.StartupOutputT startOut;
        OriginErrorT result = Instance.Startup(SDK.OriginSDKFlags.None, 0, "{YOUR-ORIGIN-GAME-ID}", startIn, out startOut);
        
        if (result == OriginErrorT.Success)
        {
            UnityEngine.Debug.Log("[OriginSDK] SDK started", this);
            // This check blocks inside Awake, so startup can stall for up to 15 s before the game
            // continues or quits.
            if (!QueryEntitlements("YOUR_ORIGIN_OFFER_ID", "DEAD_IN_VINLAND"))
            {
                UnityEngine.Debug.LogError("[OriginSDK] Base game query failed", this);
                Application.Quit();
            }
        }
        else
        {
            UnityEngine.Debug.LogError("[OriginSDK] Startup failed:" + result, this);
            Application.Quit();
        }
    }

    protected override void Update()
    {
        if (Instance != null)
        {
            Instance.Update();
        }
    }

    void OnDestroy()
    {
        if (Instance != null)
        {
            UnityEngine.Debug.Log("Origin SDK Shutting Down.");
            Instance.Shutdown();
            Instance = null;
        }
    }

    void Client_Disconnected()
    {
        UnityEngine.Debug.Log("Origin Disconnected");
    }

    public static bool QueryEntitlements(string offerID, string entitlementTag)
    {
		if(!Get(true)) {
			return false;
		}
        var sdk = Get().Instance;
        // Null means the callback has not run yet. The callback sets true only when it reports
        // Success and returns at least one entitlement.
        bool? entitlementQueryResult = null;
        var err = sdk.QueryEntitlements(sdk.DefaultUser, string.Empty, false, null,
            new System.Collections.Generic.List<string> { offerID },
            new System.Collections.Generic.List<string> { entitlementTag},
            new System.Collections.Generic.List<string> { "OPP" },
            __QUERY_TIMEOUT,
            (entitlements, error) =>
            {
            entitlementQueryResult = error == OriginErrorT.Success && entitlements.Entitlements.Count > 0;
            });
        Stopwatch sw = Stopwatch.StartNew();

        // Busy-waits on the calling thread, and sdk.Update() is what delivers the callback. If the
        // callback never fires, the loop exits after about 15000 ms with the flag still null.
        while (entitlementQueryResult == null && sw.ElapsedMilliseconds < __QUERY_TIMEOUT)
        {
            sdk.Update();
        }
        if (entitlementQueryResult == null)
        {
            // err is the immediate return value of the request call, not the callback's error, and
            // is logged to help diagnose the timeout.
            UnityEngine.Debug.LogError("[OriginSDK] query result has no value (request timeout). Query error: " + err, Get());
            return false;
        }

        return entitlementQueryResult.Value;
    }

    public static void OpenOriginStorePage(string offerID)
    {
		if(!Get(true)) {
			return;
		}
        var sdk = Get().Instance;
        bool? showStoreUIQueryResult = null;
        // A failure reported through the callback is logged inside it using result.Description.
        var err = sdk.ShowStoreUI(sdk.DefaultUser, null, null, new System.Collections.Generic.List<string> { offerID }, __QUERY_TIMEOUT,
            (result, error) =>
            {
                showStoreUIQueryResult = error == OriginErrorT.Success;
                if (!showStoreUIQueryResult.Value)
                {
                    TPDebug.LogError("[OriginSDK] Store page opening query failed: " + result.Description, null);
                }
            });
        Stopwatch sw = Stopwatch.StartNew();

        while (showStoreUIQueryResult == null && sw.ElapsedMilliseconds < __QUERY_TIMEOUT)
        {
            sdk.Update();
        }
        // A timeout is only logged, and the method gives the caller no result either way.
        if (!showStoreUIQueryResult.HasValue)
        {
            UnityEngine.Debug.LogError("[OriginSDK] query result has no value (request timeout). Query error: " + err, Get());
        }
    }
}
