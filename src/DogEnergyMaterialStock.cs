/*
 * Shows an energy requirement as "energy/needed". Init hides the object for a zero requirement;
 * otherwise it stores the requirement as the red threshold and displays the object.
 * RefreshQuantityContent colours the text red when energy is short and sets both optional state
 * displays to Active or Unavailable.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class DogEnergyMaterialStock : DogEnergyStock
{
    #region Debug
    [Space(10)]
    public DogEnergyMaterialStockDebug DbgDataDogEnergyMaterialStock;
    [System.Serializable]
    public class DogEnergyMaterialStockDebug
    {
    }
    #endregion

    [SerializeField] private CraftingStateSquareDisplay _stateDisplay;
    [SerializeField] private CraftingPathDisplay _pathDisplay;

    #region Init

    public override void Init(int neededQuantity)
    {
        // A zero requirement hides the object and returns, leaving the previous threshold and text
        // as they were.
        if (neededQuantity == 0) { 
            DisplayContent(false);
            return;
        }
        // The base's red threshold is reused as the required amount; the old-quantity field is not
        // set here.
        _underThisAmountIsBad = neededQuantity;
        RefreshContent();
        DisplayContent(true);
    }

    protected void DisplayContent(bool display)
    {
        // SetActive is only called when the state actually changes.
        if (gameObject.activeSelf != display)
        {
            gameObject.SetActive(display);
        }
    }

    public override void RefreshQuantityContent()
    {        
        bool enoughEnergyToDecommission = false;
        int dogEnergy = Mathf.FloorToInt(TPSingleton<DogManager>.Get().Energy);
        enoughEnergyToDecommission = (dogEnergy >= _underThisAmountIsBad);
        // The colour tag comes first, then energy, then the requirement. Energy 3 with need 5
        // gives "[FF0000]3/5", and energy 5 gives "5/5".
        _quantityLbl.text = string.Format("{1}{0}/{2}", dogEnergy.ToString(), enoughEnergyToDecommission ? String.Empty : "[FF0000]", _underThisAmountIsBad.ToString());

        if (_stateDisplay != null) { 
            _stateDisplay.State = enoughEnergyToDecommission ? CraftingStateSquareDisplay.E_State.Active : CraftingStateSquareDisplay.E_State.Unavailable;
        }
        
        if (_pathDisplay != null)
        {
            _pathDisplay.State = enoughEnergyToDecommission ? CraftingStateSquareDisplay.E_State.Active : CraftingStateSquareDisplay.E_State.Unavailable;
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
