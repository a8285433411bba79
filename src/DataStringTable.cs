/*
 * An asset holding a string array: _RandomString returns null for a null or empty array, and
 * GetStringAt clamps its index, so -1 gives the first string and any index past the end gives the
 * last.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "NewDataStringTable", menuName = "TP Lib/String Table", order = 100)]
public class DataStringTable : ScriptableObject
{
    [SerializeField]    private string[]    _strings;


    public string[] _Strings                {   get { return _strings; } }
    public string _RandomString             {   get { return ( (_strings == null || _strings.Length == 0 ) ? null : _strings.RandomElement()); } }

    public string GetStringAt(int index)    {   index = Mathf.Clamp(index, 0 , _strings.Length - 1);    return _strings[index]; }
}
