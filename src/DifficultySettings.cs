/*
 * Asset wrapping one DataDifficultySettings; Unity's OnValidate clamps and rounds its ruled values
 * when the asset is edited.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DifficultySettings", menuName = "CalraBex/Difficulty Settings")]
public class DifficultySettings : ScriptableObject
{
  #pragma warning disable 0649
  [SerializeField]
  public DataDifficultySettings _Data;
  #pragma warning restore 0649

  void OnValidate()
  {
    _Data.Validate();
  }
}
