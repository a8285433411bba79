/*
 * Abstract base for the effect panel shown inside a dog action entry. InitWithAction stores the
 * action, then calls InitStaticElements once and RefreshEffect. Subclasses override those two
 * hooks to fill their widgets. RefreshSelectedAppearance swaps the background sprite from
 * _backgroundSprtnames: index 1 when selected, 0 when not.
 */
using System;

using CydaRex;

public abstract class DogActionEffectDisplay : TPBehavior {
    //==================================================================================================================
    // INSPECTOR

    [UnityEngine.SerializeField]
    protected CydaRex.DataFloatToStringTable _backgroundSprtnames;
    [UnityEngine.SerializeField]
    protected UISprite _backgroundSprt;

    protected DogAction _action;

    //==================================================================================================================
    // METHODS

    #region VIRTUAL
    public virtual void InitWithAction(DogAction action) {
        // The action is stored before the hooks run, because the overrides read it.
        _action = action;

        InitStaticElements();
        RefreshEffect();
    }
    #endregion

    public virtual void InitStaticElements() { /* Virtual */ } // Should be called once, when Action is assigned.
    public virtual void RefreshEffect() { /* Virtual */ }       // Should be called each time energy/selection changes.
    public virtual void RefreshSelectedAppearance(bool select) {
        if (_backgroundSprt != null && _backgroundSprtnames != null)
            _backgroundSprt.spriteName = _backgroundSprtnames.GetValue(select ? 1 : 0);
    }
    #region DEBUG

    [Serializable]
    public class DogActionEffectDisplayDebug { }

    [UnityEngine.Space(10)]
    public DogActionEffectDisplayDebug DbgDataDogActionEffectDisplay;

    protected override void DebugInputs() {
        base.DebugInputs();
    }
    #endregion

}
