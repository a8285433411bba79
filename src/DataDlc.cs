/*
 * ScriptableObject asset holding one DLC's store identifiers for Steam, GoG and Origin. It exposes
 * them read-only and derives the localized name, Steam store URL and three menu icon sprite names
 * from the internal ID.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "NewDataDlc", menuName = "DeadInGames/DLC Data")]
public class DataDlc : ScriptableObject
{
	[SerializeField] protected string _internalID;
	[SerializeField, BoxGroup("Steam")] protected uint _steamAppID;
	[SerializeField, BoxGroup("GoG")] protected ulong _gogProductID;
	[SerializeField, BoxGroup("GoG")] protected string _gogUrl;
	[SerializeField, BoxGroup("Origin")] protected string _originOfferID;
	[SerializeField, BoxGroup("Origin")] protected string _originEntitlementTag;

	public string _InternalID => _internalID;
	public uint _SteamAppID => _steamAppID;
	public ulong _GogProductID => _gogProductID;
	public string _OriginOfferID => _originOfferID;
	public string _OriginEntitlementTag => _originEntitlementTag;

	/// <summary>
	/// The localization key is "DlcName_" followed by the internal ID. An empty ID would look up
	/// the bare prefix.
	/// </summary>
	public string _Name => Localization.Get($"DlcName_{_internalID}");
	public string _SteamUrl => $"https://store.steampowered.com/app/{_steamAppID}";
	public string _GogUrl => _gogUrl;
	/// <summary>
	/// The three icon names share the "UI_MainMenu_{id}_" prefix and differ only in the state
	/// suffix, so sprite assets must follow that naming to be found.
	/// </summary>
	public string _IconLockedSpriteName => $"UI_MainMenu_{_internalID}_Locked_Off";
	public string _IconLockedHoveredSpriteName => $"UI_MainMenu_{_internalID}_Locked_MouseOver";
	public string _IconUnlockedSpriteName => $"UI_MainMenu_{_internalID}_Unlocked_Activated";
}
