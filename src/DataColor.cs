/*
 * Stores a single color as an asset, white by default.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewDataColor", menuName = "TP Lib/Color", order = 0)]
public class DataColor : ScriptableObject
{
    [SerializeField] private Color _color = Color.white;

    public Color _Color => _color;
}
