using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sheep pens of the camp. For each pen (by its index in the pens popup) it holds the places
/// where that pen's sheep can be drawn (the children of the pen's positions container, one of them
/// shown at a time) and the point the dynamic log entries of that pen's sheep fly from.
/// </summary>
public class PensCampEntity : CampEntity
{
    #region Inspector

    [HeaderAttribute("Pens")]
    [SerializeField, Tooltip("One per pen: the children are the possible positions of the pen's sheep.")]
    protected Transform[] _sheepPositionsContainers;
    [SerializeField, Tooltip("One per pen: where the dynamic log entries of the pen's sheep appear.")]
    protected Transform[] _pensDleTargets;

    #endregion

    #region Pens

    /// <summary>
    /// The possible positions of the sheep of pen penIndex; null when the pen has none.
    /// </summary>
    public Transform[] GetSheepPossiblePositions(int penIndex)
    {
        if (_sheepPositionsContainers == null || penIndex < 0 || penIndex >= _sheepPositionsContainers.Length || _sheepPositionsContainers[penIndex] == null)
        {
            return null;
        }

        List<Transform> positions = new List<Transform>();
        foreach (Transform child in _sheepPositionsContainers[penIndex])
        {
            positions.Add(child);
        }
        return positions.Count > 0 ? positions.ToArray() : null;
    }

    /// <summary>
    /// Where the dynamic log entries of pen penIndex appear: its own target, or the entity's.
    /// </summary>
    public Transform GetPensDleTargetOverride(int penIndex)
    {
        if (_pensDleTargets != null && penIndex >= 0 && penIndex < _pensDleTargets.Length && _pensDleTargets[penIndex] != null)
        {
            return _pensDleTargets[penIndex];
        }
        return _DleTarget;
    }

    #endregion

    #region TPBehavior

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
