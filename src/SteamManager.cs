using Steamworks;
using System.Text;
using UnityEngine;

//
// The SteamManager provides a base implementation of Steamworks.NET on which you can build upon.
// It handles the basics of starting up and shutting down the SteamAPI for use.
//
internal class SteamManager : MonoBehaviour
{
	private static SteamManager _instance;
	private static SteamManager _Instance {
		get {
			return _instance;
		}
	}
	
	private bool _initialized;
	public static bool Initialized {
		get {
			return _Instance ? _Instance._initialized : false;
		}
	}
	
	private SteamAPIWarningMessageHook_t _steamAPIWarningMessageHook;
	
	#region Monobehaviour

	void Awake()
	{
		// Only the first instance stays; later copies destroy their whole GameObject before
		// touching the SteamAPI.
		if(_instance != null) {
			Destroy(gameObject);
			return;
		}
		_instance = this;

		// These checks only log; startup carries on even if they fail.
		if(!Packsize.Test())
		{
			Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
		}

		if(!DllCheck.Test())
		{
			Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);
		}
		
		try {
			// If Steam is not running or the game wasn't started through Steam, SteamAPI_RestartAppIfNecessary starts the 
			// Steam client and also launches this game again if the User owns it. This can act as a rudimentary form of DRM.
			// See the Valve documentation for more information: https://partner.steamgames.com/documentation/drm_distribution#testing_ownership
            if (SteamAPI.RestartAppIfNecessary((AppId_t)573120))
            {
                Debug.LogError("[Steamworks.NET] RestartAppIfNecessary() returned true", this);
                // Returning true means Steam will relaunch the game itself, so this copy quits and
                // never calls Init.
                Application.Quit();
                return;
            }
            else
            {
                Debug.Log("[Steamworks.NET] RestartAppIfNecessary() returned false, COOOL!", this);
            }
		}
		catch (System.DllNotFoundException e) { 	// We catch this exception here, as it will be the first occurrence of it.
			Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);

			Application.Quit();
			return;
		}
		
		// Initializes the Steamworks API.
		// If this returns false then this indicates one of the following conditions:
		// [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
		// [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a [code-inline language="plaintext"]steam_appid.txt[/code-inline] in your game directory next to the executable, with your app ID in it and nothing else. Steam will look for this file in the current working directory. If you are running your executable from a different directory you may need to relocate the [code-inline language="plaintext"]steam_appid.txt[/code-inline] file.
		// [*] Your application is not running under the same user context as the Steam client, such as a different user or administration access level.
		// [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
		// [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
		// Valve's documentation for this is located here:
		// https://partner.steamgames.com/documentation/bootstrap_error#SteamAPI_Init__failure_causes
		// To diagnose other failure cases you can use the [url]https://developer.valvesoftware.com/wiki/SteamPipe/Tutorial#test[/url] tool.
		_initialized = SteamAPI.Init();
		if(!_initialized) {
			Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);
			
			return;
		}
	}
	
	void OnEnable()
	{
		// Restores the static reference if OnEnable runs after OnDestroy cleared it, or before
		// Awake on another instance.
		if(_instance == null) {
			_instance = this;
		}
		
		if(!_initialized) {
			return;
		}
		
		//
		// Dispatch the hook to the native library, set this hook if it hasn't been set already.
		// 
		if(_steamAPIWarningMessageHook == null)
		{
			// Set up our callback to receive warning messages from Steam.
			// You must launch with "-debug_steamapi" in the launch args to receive warnings.
			_steamAPIWarningMessageHook = SteamAPIDebugTextHook;
			SteamClient.SetWarningMessageHook(_steamAPIWarningMessageHook);
		}
	}

	// OnApplicationQuit gets called too early to shutdown the SteamAPI.
	// Because the SteamManager should be persistent and never disabled or destroyed we can shutdown the SteamAPI here.
	// Thus it is not recommended to perform any Steamworks work in other OnDestroy functions as the order of execution can not be guarenteed upon Shutdown. Prefer OnDisable().
	void OnDestroy()
	{
        Debug.Log("Steam Shutdown called" ,this);
		if(_instance == this) {
			_instance = null;
			
			
			if(!_initialized) {
				return;
			}

            Debug.Log("Steam Shutting down", this);
			SteamAPI.Shutdown();
		}
	}

	void Update()
	{
        if(_initialized)
        {
            SteamAPI.RunCallbacks();
        }
	}
	#endregion
	
	private static void SteamAPIDebugTextHook(int nSeverity, System.Text.StringBuilder pchDebugText)
	{
		Debug.LogWarning(pchDebugText);
	}

	/// <summary>
	/// Reports no DLC whenever Init failed or no instance exists, so Steam problems make DLC
	/// content unavailable, not an error.
	/// </summary>
	static public bool HasDlc(uint steamAppID){
		if(!Initialized){
			TPDebug.LogWarning("[Steamworks.NET] SteamManager is not Initialized", null);
			return false;
		}
		return SteamApps.BIsDlcInstalled((AppId_t)steamAppID);
	}
}
