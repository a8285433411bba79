/*
 * Shows the assigned seed's tooltip on hover, and hides it otherwise or when no seed is set.
 */
using UnityEngine;
using CydaRex;
using UnityEngine.Events;

public class GardenSeedTooltip : TPBehavior
{
    [SerializeField] protected GardenSeed _seed;

    public void OnTooltip(bool show)
    {
        if (show && _seed != null)
        {
            UITooltip.Show(_seed.GetTooltip());
        }
        else
        {
            UITooltip.Hide();
        }
    }
}
