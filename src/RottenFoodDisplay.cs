/*
 * Holds three ItemQuantityDisplay references for one row of the spoiled-food popup: the stored
 * food before spoiling, what is left of it, and what it turned into. RottenFoodPopup fills them
 * through the read-only accessors.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class RottenFoodDisplay : TPBehavior
{
    [SerializeField]
    protected ItemQuantityDisplay _initialFood;
    [SerializeField]
    protected ItemQuantityDisplay _resultFoodLeft;
    [SerializeField]
    protected ItemQuantityDisplay _resultFoodRight;

    [Space(10f)]
    public RotingFoodDebug DbgDataRotingFood;

    public ItemQuantityDisplay InitialFood { get { return _initialFood; } }
    public ItemQuantityDisplay ResultFoodLeft { get { return _resultFoodLeft; } }
    public ItemQuantityDisplay ResultFoodRight { get { return _resultFoodRight; } }

    [System.Serializable]
    public class RotingFoodDebug {
    }

    // Utils -------------
    protected override void DebugInputs() {
        base.DebugInputs();

    }
}
