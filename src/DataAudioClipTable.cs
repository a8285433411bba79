/*
 * Holds an array of clips; indices passed to GetClipAt are clamped, so 5 with three clips returns
 * the last.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewDataAudioClipTable", menuName = "TP Lib/AudioClip Table", order = 100)]
public class DataAudioClipTable : ScriptableObject
{
    [SerializeField] private AudioClip[] _clips = null;
    
    public AudioClip[] _Clips => _clips;

    /// <summary>
    /// Null for a null or empty array.
    /// </summary>
    public AudioClip _RandomClip =>
        ( _clips == null || _clips.Length == 0 ) ? null : TPHelpers.RandomElement(_clips);

    public AudioClip GetClipAt(int index)
    {
        index = Mathf.Clamp(index, 0, _clips.Length - 1);
        return _clips[index];
    }
}
