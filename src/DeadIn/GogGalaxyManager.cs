/*
 * Initializes the GOG Galaxy SDK in Awake, calls GalaxyInstance.ProcessData every frame while
 * initialized, and shuts the SDK down when the active singleton is destroyed. HasDlc answers DLC
 * queries only after a successful start. _initialized is set right after Init returns and _awoken
 * only after the whole try block. A thrown Init error therefore leaves both false, and HasDlc then
 * warns and returns false.
 */
using UnityEngine;
using System;
using  Galaxy.Api;


namespace DeadIn{
	
	[AddComponentMenu("Custom Gog Galaxy Manager")]
	public class GogGalaxyManager : TPSingleton<GogGalaxyManager> {
		#region Variables
		[System.Serializable] 
		public class GogGalaxyManagerDebug
		{
			
		}
		#endregion
		#region Variables
		protected bool _awoken = false;
		protected bool _initialized = false;
		public static bool Initialized {
			get {
				// True only when Get(true) yields an instance and that instance's Init call
				// succeeded.
				return Get(true) && Get()._initialized;
			}
		}
		[Space(10f)]
		public GogGalaxyManagerDebug DbgDataGogGalaxyManager;
		#endregion

		#region Methods
		public static bool HasDlc(ulong productID)
		{
			// _awoken is only set after a successful Init, so this guard also blocks queries when
			// the SDK failed to start.
			if(!Get(true) || !Get()._awoken)
			{
				TPDebug.LogWarning("[GogGalaxyApi] GogGalaxyManager is not awoken", null);
				return false;
			}
			return GalaxyInstance.Apps().IsDlcInstalled(productID);
		}
		#region Unity Methods
		protected override void Awake()
		{
			base.Awake();
			try {
				//MUST initiate the SDK before we attempt to use it
				InitParams initParams = new InitParams("YOUR_GALAXY_CLIENT_ID", "YOUR_GALAXY_CLIENT_SECRET");
				GalaxyInstance.Init(initParams);
				_initialized = true;
				TPDebug.Log("Galaxy SDK was initialized", this);
			}
			catch (GalaxyInstance.Error e)
			{
				TPDebug.LogError("Failed to initialize GOG Galaxy: Error = " + e, this);
				return;
			}
			_awoken = true;
		}
			
		protected override void Update()
		{
			base.Update();
			//This makes sure callbacks are process periodically
			if(_initialized){
			GalaxyInstance.ProcessData();
			}
		}

	    protected void OnDestroy()
	    {
	        // Only the instance that Get(true) returns shuts the SDK down, so destroying any other
	        // copy leaves Galaxy running.
	        if (Get(true) == this)
	        {
	    		if(_initialized){
				GalaxyInstance.Shutdown(true);
				}
	        }
	    }
		#region Debug
		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
		#endregion
		#endregion
		#endregion
	}
}
