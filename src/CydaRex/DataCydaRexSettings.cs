/*
 * A ScriptableObject settings asset that holds one serialized DataDownloadGSheetCsv reference and
 * exposes it read-only through _CurrentDownloadGSheetCsv.
 */
using UnityEngine;


namespace CydaRex
{
    [CreateAssetMenu(fileName = "New CydaRex Settings", menuName = "TP Lib/Settings", order = 10000)]
    public class DataCydaRexSettings : ScriptableObject
    {
        [SerializeField]    private DataDownloadGSheetCsv    _currentDownloadGSheetCsv;


        public DataDownloadGSheetCsv _CurrentDownloadGSheetCsv                  {   get { return _currentDownloadGSheetCsv; } }
    }
}
