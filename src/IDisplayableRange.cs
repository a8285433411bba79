using UnityEngine;

/// <summary>
/// Something whose effect is a range of values (min in x, max in y) that a display shows, e.g. a
/// dog action's affection, energy or item quantity (DogActionEffectRangeDisplay).
/// </summary>
public interface IDisplayableRange
{
    Vector2 GetRangeToDisplay();
}
