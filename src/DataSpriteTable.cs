/*
 * An asset holding a sprite array: _RandomSprite returns null for a null or empty array, and
 * GetSpriteAt clamps its index, so -3 gives the first sprite and any index past the end gives the
 * last.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "NewDataSpriteTable", menuName = "TP Lib/Sprite Table", order = 100)]
public class DataSpriteTable : ScriptableObject
{
    [SerializeField]    private Sprite[]    _sprites;


    public Sprite[] _Sprites                {   get { return _sprites; } }
    public Sprite _RandomSprite             {   get { return ( (_sprites == null || _sprites.Length == 0 ) ? null : _sprites.RandomElement()); } }

    public Sprite GetSpriteAt(int index)    {   index = Mathf.Clamp(index, 0 , _sprites.Length - 1);    return _sprites[index]; }
}
