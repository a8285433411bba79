/// <summary>
/// Where the localisation files that BuildSettings hands to LocalizationLoader are read from:
/// the Resources folder (loaded as a TextAsset), the streaming assets folder, or the persistent
/// data folder.
/// </summary>
public enum E_RootFolder
{
    Resources,
    StreamingAssets,
    PersistentData,
}
