/*
 * Downloads one sheet of a Google Sheets document as CSV text, hands the text to an optional
 * callback and, if asked, writes it to disk. The asset form reads the document id, sheet gid and
 * file name from serialized fields set in the inspector or through Set. Its two context-menu
 * entries both call DownloadCsv, and the second passes a callback that reloads Localization from
 * the text. The static overload takes the same values as arguments, echoes progress to a
 * DevConsoleHolder when one is found, and reports failure as false instead of throwing.
 */
using System.IO;
using UnityEngine;

namespace CydaRex
{
    [CreateAssetMenu(fileName = "New DataDownloadGSheetCSV", menuName = "TP Lib/DownloadGSheetCsv Setting", order = 1000)]
    public class DataDownloadGSheetCsv : ScriptableObject
    {
        /// <summary>
        /// Empty by default, so DownloadCsv throws at the save step until a file name is set,
        /// unless saveAsset is false.
        /// </summary>
        [SerializeField] private string 
            _docId = null, 
            _sheetGid = null, 
            _assetFileName = null;

        public string _DocId => _docId;
        public string _SheetGid => _sheetGid;
        public string _AssetFileName => _assetFileName;

        [ContextMenu("Download CSV")]
        public void Download()
        {
            DownloadCsv();
        }
        
        [ContextMenu("Download CSV and refresh loc")]
        public void DownloadAndRefresh()
        {
            // Reloads localization from the downloaded text before the file is written.
            DownloadCsv(RefreshLocCallback);
        }

        public void DownloadCsv( System.Action<string> callback = null, bool saveAsset = true )
        {
            // An empty or null gid adds no gid parameter; with gid 123 the query ends in
            // format=csv&gid=123.
            var url = string.Format("https://docs.google.com/spreadsheets/d/{0}/export?format=csv{1}", 
                _DocId, 
                string.IsNullOrEmpty(_SheetGid) ? string.Empty : string.Format("&gid={0}", _SheetGid));
            
            TPDebug.Log("Downloading CSV @ " + url, this);
            WWW www = new WWW(url);
            // Spins until the request completes, so the call blocks the calling thread for the
            // whole download and returns only afterwards.
            while(!www.isDone) { }
 
            if (!string.IsNullOrEmpty(www.error))
            {
                TPDebug.LogError("Download failed: " + www.error, this);
                return;
            }
            
            // The callback sees the text before any file is written, so it still runs when the
            // save below throws for a missing file name.
            callback?.Invoke(www.text);
            
            if(saveAsset)
            {
                if (!string.IsNullOrEmpty(_AssetFileName))
                {
                    // The name is taken without extension and gets .csv appended, relative to the
                    // process working directory; loc becomes Assets/Resources/loc.csv.
                    var path = string.Format("Assets/Resources/{0}.csv", _AssetFileName);
                    File.WriteAllText(path, www.text);
                    TPDebug.Log("Success! Saved in " + path, this);
                }
                else throw new System.Exception("[DataDownloadGSheetCsv] assetName is null");
            }
        }

        /// <summary>
        /// Unlike the instance method, assetFilePath is used as given, extension included, and
        /// unityResource only decides whether Assets/Resources/ is prefixed. Returns false on a
        /// download error, an empty path or a write exception, and true otherwise.
        /// </summary>
        public static bool DownloadCsv(string docId, string sheetGid, string assetFilePath, 
            bool unityResource, System.Action<string> callback = null, bool saveAsset = true)
        {
            var url = string.Format("https://docs.google.com/spreadsheets/d/{0}/export?format=csv{1}", 
                docId, 
                string.IsNullOrEmpty(sheetGid) ? string.Empty : string.Format("&gid={0}", sheetGid));
            
            TPDebug.Log("Downloading CSV @ " + url, null);
            // Each console message is guarded this way: Get(true) is checked before Get(false)
            // appends the text.
            if( TPSingleton<DevConsoleHolder>.Get(true) )
            {
                TPSingleton<DevConsoleHolder>.Get(false).AppendText("Downloading CSV @ " + url + "\n");
            }

            WWW www = new WWW(url);
            while(!www.isDone) { }
 
            if (!string.IsNullOrEmpty(www.error))
            {
                TPDebug.LogError("Download failed: " + www.error, null);
                if( TPSingleton<DevConsoleHolder>.Get(true) )
                {
                    TPSingleton<DevConsoleHolder>.Get(false).AppendText("Download failed: " + www.error + "\n");
                }
                return false;
            }
            
            callback?.Invoke(www.text);
            
            if(saveAsset)
            {
                if (!string.IsNullOrEmpty(assetFilePath))
                {
                    string path;
                    if( unityResource )
                    {
                        path = string.Format("Assets/Resources/{0}", assetFilePath);
                    }
                    else
                    {
                        path = assetFilePath;
                    }
                    
                    // A failed write is caught and logged with the path, and the method returns
                    // false instead of propagating it.
                    try
                    {
                        File.WriteAllText(path, www.text);
                    }
                    catch( System.Exception e )
                    {
                        TPDebug.LogError(string.Format("Save failed - Couldn't save in {0} : {1}", path, e), null);
                        if( TPSingleton<DevConsoleHolder>.Get(true) )
                        {
                            TPSingleton<DevConsoleHolder>.Get(false).AppendText(string.Format("Save failed - Couldn't save in {0} : {1}\n", path, e));
                        }
                        return false;
                    }
                    
                    TPDebug.Log("Success! Saved in " + path, null);
                    if( TPSingleton<DevConsoleHolder>.Get(true) )
                    {
                        TPSingleton<DevConsoleHolder>.Get(false).AppendText("Success! Saved in " + path + "\n");
                    }
                    return true;
                }
                else
                {
                    TPDebug.LogError("[DataDownloadGSheetCsv] assetName is null", null);
                    if( TPSingleton<DevConsoleHolder>.Get(true) )
                    {
                        TPSingleton<DevConsoleHolder>.Get(false).AppendText("Save failed - assetName is null\n");
                    }
                    return false;
                }
            }

            // Reached only when saveAsset is false, after a successful download and callback.
            return true;
        }

        /// <summary>
        /// Asset name comes before the optional sheet id, and leaving sheetId null clears any
        /// stored gid.
        /// </summary>
        public void Set(string docId, string assetName, string sheetId = null)
        {
            _docId = docId;
            _sheetGid = sheetId;
            _assetFileName = assetName;
        }

        private void RefreshLocCallback(string text)
        {
            // Converts the downloaded text to UTF-8 bytes, the form Localization.LoadCSV takes.
            Localization.LoadCSV(System.Text.Encoding.UTF8.GetBytes(text), false);
        }
    }
}
