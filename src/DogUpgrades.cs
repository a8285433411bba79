/*
 * Builds the fixed catalogue of dog upgrades once, in the constructor, and serves lookups by id.
 * Each entry chains DogUpgrade setters to attach an affection threshold, resource costs,
 * prerequisite ids and effects. The entries form prerequisite chains that DogUpgrade reads back
 * through GetDogUpgrade when it checks whether an upgrade is unlocked. Crafted states are not part
 * of the table: InitStates overwrites every entry's state from a saved map, and Craft on the
 * individual upgrades changes it afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class DogUpgrades
{
    /// <summary>
    /// These effect ids are the keys of the upgrades' effect maps; the table below writes the same
    /// strings as literals, so changing a constant does not change the keys stored there.
    /// </summary>
    public const string __EFFECTID_GIVEITEM_OFFSET = "GiveItem_Offset";

    public const string __EFFECTID_GIVEENERGY_OFFSET = "GiveEnergy_Offset";

    public const string __EFFECTID_GIVESTATE_OFFSET = "GiveState_Offset";

    public const string __EFFECTID_GIVEAFFECTION_OFFSET = "GiveAffection_Offset";

    public const string __EFFECTID_ENERGYCOST_ADDITIVEMULTIPLIER = "EnergyCost_Mult";

    public const string __EFFECTID_FLAG = "Flag";

    /// <summary>
    /// The map is keyed by the same id each DogUpgrade is given; the constructor passes both
    /// separately, so they stay equal only by hand.
    /// </summary>
    private Dictionary<string, DogUpgrade> _dogUpgrades;

    public DogUpgrades()
    {
        Dictionary<string, DogUpgrade> dictionary = new Dictionary<string, DogUpgrade>();
        // Costs rise with the affection threshold. Tier 21 asks 20 energy and 4 Bones; 41 asks 30
        // energy, 6 Bones and 2 Raw Meat; 61 asks 40 energy, 8 Bones and 2 Raw Fish; 81 asks 50
        // energy, 10 Bones and 4 Raw Meat. Dictionary.Add throws on a repeated id.
        dictionary.Add("01", new DogUpgrade("01").SetAffectionThreshold(21).AddRequiredResource(new ResourceRequirement_Energy(20f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 4))
            .AddEffect("GiveItem_Offset", new Vector2(0f, 1f)));
        // The order of builder calls does not matter, since each call fills its own collection;
        // 01B needs 01 crafted and affection of at least 41.
        dictionary.Add("01B", new DogUpgrade("01B").SetAffectionThreshold(41).AddRequiredResource(new ResourceRequirement_Energy(30f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 6))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Meat", 2))
            .AddEffect("GiveItem_Offset", new Vector2(0f, 1f))
            .AddRequiredUpgrade("01"));
        dictionary.Add("02", new DogUpgrade("02").SetAffectionThreshold(21).AddRequiredResource(new ResourceRequirement_Energy(20f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 4))
            .AddEffect("GiveEnergy_Offset", new Vector2(1f, 1f)));
        dictionary.Add("02B", new DogUpgrade("02B").SetAffectionThreshold(41).AddRequiredResource(new ResourceRequirement_Energy(30f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 6))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Meat", 2))
            .AddEffect("GiveEnergy_Offset", new Vector2(1f, 1f))
            .AddRequiredUpgrade("02"));
        dictionary.Add("03", new DogUpgrade("03").SetAffectionThreshold(21).AddRequiredResource(new ResourceRequirement_Energy(20f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 4))
            .AddEffect("GiveState_Offset", new Vector2(-1f, -1f)));
        dictionary.Add("03B", new DogUpgrade("03B").SetAffectionThreshold(41).AddRequiredResource(new ResourceRequirement_Energy(30f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 6))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Meat", 2))
            .AddEffect("GiveState_Offset", new Vector2(-1f, -1f))
            .AddRequiredUpgrade("03"));
        // Flag effects name GameFlags entries that Craft sets to true; each upgrade can hold one,
        // under the single Flag key.
        dictionary.Add("04", new DogUpgrade("04").SetAffectionThreshold(21).AddRequiredResource(new ResourceRequirement_Energy(20f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 4))
            .AddEffect("Flag", "CAMP_ENTITY_Dog_DevotedCompanion"));
        dictionary.Add("04B", new DogUpgrade("04B").SetAffectionThreshold(41).AddRequiredResource(new ResourceRequirement_Energy(30f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 6))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Meat", 2))
            .AddEffect("Flag", "CAMP_ENTITY_Dog_DevotedCompanion2")
            .AddRequiredUpgrade("04"));
        // 05 has costs but no effects; 09, 10 and 11 all require it and likewise add none here.
        dictionary.Add("05", new DogUpgrade("05").SetAffectionThreshold(21).AddRequiredResource(new ResourceRequirement_Energy(20f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 4)));
        // Two branches start from 02B: 06 with an EnergyCost_Mult value of -0.15, followed by 06B
        // with -0.1, and 07 with a flag, followed by 07B.
        dictionary.Add("06", new DogUpgrade("06").SetAffectionThreshold(61).AddRequiredResource(new ResourceRequirement_Energy(40f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 8))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Fish", 2))
            .AddRequiredUpgrade("02B")
            .AddEffect("EnergyCost_Mult", -0.15f));
        dictionary.Add("06B", new DogUpgrade("06B").SetAffectionThreshold(81).AddRequiredResource(new ResourceRequirement_Energy(50f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 10))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Meat", 4))
            .AddEffect("EnergyCost_Mult", -0.1f)
            .AddRequiredUpgrade("06"));
        dictionary.Add("07", new DogUpgrade("07").SetAffectionThreshold(61).AddRequiredResource(new ResourceRequirement_Energy(40f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 8))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Fish", 2))
            .AddRequiredUpgrade("02B")
            .AddEffect("Flag", "CAMP_ENTITY_Dog_RestorativeSleep"));
        dictionary.Add("07B", new DogUpgrade("07B").SetAffectionThreshold(81).AddRequiredResource(new ResourceRequirement_Energy(50f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 10))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Meat", 4))
            .AddEffect("Flag", "CAMP_ENTITY_Dog_RestorativeSleep2")
            .AddRequiredUpgrade("07"));
        // 08 requires 04B and holds both a Vector2 and a flag effect; these sit in separate maps,
        // so neither replaces the other.
        dictionary.Add("08", new DogUpgrade("08").SetAffectionThreshold(61).AddRequiredResource(new ResourceRequirement_Energy(40f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 8))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Fish", 2))
            .AddRequiredUpgrade("04B")
            .AddEffect("GiveAffection_Offset", new Vector2(1f, 1f))
            .AddEffect("Flag", "CAMP_ENTITY_Dog_GoodBoy"));
        dictionary.Add("08B", new DogUpgrade("08B").SetAffectionThreshold(81).AddRequiredResource(new ResourceRequirement_Energy(50f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 10))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Meat", 4))
            .AddEffect("GiveAffection_Offset", new Vector2(1f, 1f))
            .AddEffect("Flag", "CAMP_ENTITY_Dog_GoodBoy2")
            .AddRequiredUpgrade("08"));
        dictionary.Add("09", new DogUpgrade("09").SetAffectionThreshold(61).AddRequiredResource(new ResourceRequirement_Energy(40f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 8))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Fish", 2))
            .AddRequiredUpgrade("05"));
        dictionary.Add("10", new DogUpgrade("10").SetAffectionThreshold(61).AddRequiredResource(new ResourceRequirement_Energy(40f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 8))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Fish", 2))
            .AddRequiredUpgrade("05"));
        dictionary.Add("11", new DogUpgrade("11").SetAffectionThreshold(61).AddRequiredResource(new ResourceRequirement_Energy(40f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 8))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Fish", 2))
            .AddRequiredUpgrade("05"));
        // 12 is the step after 01 and 01B and repeats their GiveItem_Offset value of (0, 1).
        dictionary.Add("12", new DogUpgrade("12").SetAffectionThreshold(81).AddRequiredResource(new ResourceRequirement_Energy(50f))
            .AddRequiredResource(new ResourceRequirement_Item("Bones", 10))
            .AddRequiredResource(new ResourceRequirement_Item("Raw Meat", 4))
            .AddRequiredUpgrade("01B")
            .AddEffect("GiveItem_Offset", new Vector2(0f, 1f)));
        _dogUpgrades = dictionary;
    }

    /// <summary>
    /// Returns null for a null or empty id and for any id not in the table; DogUpgrade treats such
    /// a null prerequisite as met.
    /// </summary>
    public DogUpgrade GetDogUpgrade(string id)
    {
        DogUpgrade value = null;
        if (!string.IsNullOrEmpty(id))
        {
            _dogUpgrades.TryGetValue(id, out value);
        }
        return value;
    }

    /// <summary>
    /// Every upgrade is reset: ids present in stateValues take the saved value, all others become
    /// uncrafted, and keys that name no upgrade are ignored. No change event is raised, and
    /// stateValues must not be null.
    /// </summary>
    public void InitStates(Dictionary<string, bool> stateValues)
    {
        foreach (KeyValuePair<string, DogUpgrade> dogUpgrade in _dogUpgrades)
        {
            if (stateValues.ContainsKey(dogUpgrade.Key))
            {
                dogUpgrade.Value.InitCraftState(stateValues[dogUpgrade.Key]);
            }
            else
            {
                dogUpgrade.Value.InitCraftState(crafted: false);
            }
        }
    }
}
