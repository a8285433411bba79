/// <summary>
/// The store a build is sold on. It picks the store manager kept active (SteamChecker,
/// GogGalaxyManager, OriginManager), the store asked for DLC ownership and the StoreInfos entry
/// used for links. A StoreInfos entry for CatchAll serves any store that has no entry of its own.
/// </summary>
public enum E_Store
{
    Steam,
    GOG,
    Origin,
    CatchAll,
}
