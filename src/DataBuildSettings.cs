/*
 * Holds per-build configuration as a Unity ScriptableObject asset made from the asset menu: store,
 * demo and convention flags, optional systems, debug access, localization root and version text.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewDataBuildSettings", menuName = "CalraBex/BuildSettings Data")]
public class DataBuildSettings : ScriptableObject
{
#pragma warning disable 0649
  public E_Store Store;
  public bool Demo;
  public bool Convention;
  [Space]
  [Tooltip("Unlink it if you don't want it in your build")]
  public ScreenSaver ConventionScrenSaver;
  [Header("Systems")]
  public bool UnityAnalytics;
  public bool Achievements;
  [Header("Debug")]
  public string DebugModePassword;
  public int DebugModePasswordTimer;
  public string SaveFolderPath;
  [Header("Localization")]
  public E_RootFolder RootFolder;
  [Header("Version")]
  public string VersionFormat = "{0}";
  public string LocalizationPath = "Loc_DiV - Loc.csv";
  public string GSheetDownloadInfosPath = "GSheetCsvDownloaderInfos.json";
#pragma warning restore 0649
}
