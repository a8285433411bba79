/*
 * Shows what a give-trait action does. InitWithAction keeps the action cast to DogAction_GiveTrait
 * and then hands it to the base. RefreshEffect later fills the trait display and the target's
 * portrait sprite from that cast. If the action is some other type, the cast gives null and only
 * the base refresh runs.
 */
using UnityEngine;
using System;

public class DogActionGiveTraitDisplay : DogActionEffectDisplay
{
    #region Display Content

    [HeaderAttribute("SUBCLASS: DogActionGiveTraitDisplay", order = -1)]
    [SerializeField] protected TraitDisplay _traitDisplay;
    [SerializeField] protected UISprite _targetSprt;

    #endregion

    #region Other

    #region References

    protected DogAction_GiveTrait _actionAsGiveTrait;

    #endregion

    #endregion

    #region Debug
    [Space(10)]
    public DogActionGiveTraitDisplayDebug DbgDataDogActionGiveTraitDisplay;
    [System.Serializable]
    public class DogActionGiveTraitDisplayDebug
    {  
    }
    #endregion

    #region Init

    public override void InitWithAction(DogAction action)
    {
        // The cast is stored before the base call, so the field is already set if RefreshEffect
        // runs during base initialisation.
        _actionAsGiveTrait = action as DogAction_GiveTrait;

        base.InitWithAction(action);        
    }

    public override void RefreshEffect()
    {      
        base.RefreshEffect();
        
        if (_actionAsGiveTrait != null)
        {
            _traitDisplay.TraitData = DataLookup.GetTrait(_actionAsGiveTrait._TraitId, true);
            if (_targetSprt != null) {
                string charName;
                // The target id "All" picks the "Everyone" portrait. Any other id goes into the
                // sprite name as it is, so id X gives "UI_CharacterPortrait_VerySmall_X".
                if (_actionAsGiveTrait._TargetCharacterId == "All")
                {
                    charName = "Everyone";
                }
                else { 
                    charName = _actionAsGiveTrait._TargetCharacterId;
                }
                _targetSprt.spriteName = string.Format("UI_CharacterPortrait_VerySmall_{0}", charName);
            }
        }
    }
    #endregion

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
