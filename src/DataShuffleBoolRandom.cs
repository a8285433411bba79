/*
 * Asset holding a float-to-float probability table and a count of booleans per range, both exposed
 * read-only.
 */
using CydaRex;
using UnityEngine;

[CreateAssetMenu(fileName = "New ShuffleBoolRandom", menuName = "CalraBex/Random/Shuffle Bool Random")]
public class DataShuffleBoolRandom : ScriptableObject
{
#pragma warning disable 0649
  [SerializeField]
  private CydaRex.DataFloatToFloatTable _probabilityTable;
  [SerializeField]
  private int _nbBoolPerRange = 10;
#pragma warning restore 0649

  public int _NbBoolPerRange => _nbBoolPerRange;
  public CydaRex.DataFloatToFloatTable _ProbabilityTable => _probabilityTable;

}
