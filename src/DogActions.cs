/*
 * Builds the fixed registry of ten dog actions. Each is keyed by the id it is constructed with and
 * configured through fluent builder chains. Construction only records upgrade ids, so InitUpgrades
 * must run afterwards, once DogManager's upgrade table can answer lookups. GetDogAction returns
 * the action for an id, or null when none matches.
 */
using System.Collections.Generic;
using CydaRex;
using UnityEngine;

public class DogActions {
    // Class implementation
    private Dictionary<string, DogAction> _dogActions;

    public DogActions() {

        // Unlock thresholds rise by 10 per action, from 0 for "01" to 90 for "10". Keys must stay
        // unique, because Dictionary.Add throws on a duplicate key.
        Dictionary<string, DogAction> dict = new Dictionary<string, DogAction>();
        // Upgrade ids are a separate set from action ids: upgrade "06" here is not action "06".
        // Every action shares "06" and "06B" as energy cost upgrades. This action costs (0, 0), so
        // it never spends energy and those two upgrades change nothing.
        dict.Add("01", new DogAction_GiveEnergy("01", 0, Vector2.zero)
            .SetEnergyQuantityRange(new Vector2(10, 15))
            .AddEnergyQuantityUpgrade("02")
            .AddEnergyQuantityUpgrade("02B")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

        // There is only one possible item, so the tooltip uses the "_Single" key and the weight of
        // 100 is the whole total.
        dict.Add("02", new DogAction_GiveItem("02", 10, new Vector2(4, 8))
            .SetItemQuantityRange(new Vector2(0, 1))
            .AddPossibleItem("Bones", 100)
            .AddItemQuantityUpgrade("01")
            .AddItemQuantityUpgrade("01B")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

        dict.Add("03", new DogAction_GiveItem("03", 20, new Vector2(8, 16))
            .SetItemQuantityRange(new Vector2(1, 2))
            .AddPossibleItem("Rope", 33)
            .AddPossibleItem("Wood", 33)
            .AddPossibleItem("Fabric", 33)
            .AddItemQuantityUpgrade("01")
            .AddItemQuantityUpgrade("01B")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

        // Weights 40, 40 and 20 out of 100 give 40%, 40% and 20% chances.
        dict.Add("04", new DogAction_GiveItem("04", 30, new Vector2(12, 23))
            .SetItemQuantityRange(new Vector2(1, 2))
            .AddPossibleItem("Raw Meat", 40)
            .AddPossibleItem("Raw Fish", 40)
            .AddPossibleItem("Crap Meal", 20)
            .AddItemQuantityUpgrade("01")
            .AddItemQuantityUpgrade("01B")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

        // The state range is negative, so the drawn offset is added to the Injury state as a
        // negative amount.
        dict.Add("05", new DogAction_GiveAffectionAndStateOffset("05", 40, new Vector2(15, 30))
            .SetAffectionQuantityRange(new Vector2(6, 10))
            .AddAffectionQuantityUpgrade("08")
            .AddAffectionQuantityUpgrade("08B")
            .SetStateOffset("Injury", new Vector2(-6, -3))
            .AddStateOffsetUpgrade("03")
            .AddStateOffsetUpgrade("03B")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

        dict.Add("06", new DogAction_GiveAffectionAndStateOffset("06", 50, new Vector2(18, 36))
            .SetAffectionQuantityRange(new Vector2(8, 12))
            .AddAffectionQuantityUpgrade("08")
            .AddAffectionQuantityUpgrade("08B")
            .SetStateOffset("Depression", new Vector2(-8, -4))
            .AddStateOffsetUpgrade("03")
            .AddStateOffsetUpgrade("03B")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

        // Targets a single character, so the action stays locked while that character is absent,
        // even with enough energy.
        dict.Add("07", new DogAction_GiveTrait("07", 60, new Vector2(22, 44))
            .SetTrait("Kari's Doggie 1")
            .SetTargetCharacter("Kari")
            .SetTraitContentUpgrade("09", "Kari's Doggie 2")
            .SetTraitDurationUpgrade("05", "_extendedDuration")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

        // All three trait actions share duration upgrade "05", so crafting it changes the trait id
        // of each of them.
        dict.Add("08", new DogAction_GiveTrait("08", 70, new Vector2(26, 52))
            .SetTrait("Guard Dog 1")
            .SetTargetIsEveryone()
            .SetTraitContentUpgrade("10", "Guard Dog 2")
            .SetTraitDurationUpgrade("05", "_extendedDuration")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

        dict.Add("09", new DogAction_GiveTrait("09", 80, new Vector2(30, 60))
            .SetTrait("Battle Dog 1")
            .SetTargetIsEveryone()
            .SetTraitContentUpgrade("11", "Battle Dog 2")
            .SetTraitDurationUpgrade("05", "_extendedDuration")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );

		// Twenty items at weight 1 each give every item a one-in-twenty chance. Quantity is fixed
		// at (1, 1) and can change only through upgrade "12" or the affection bonus.
		dict.Add("10", new DogAction_GiveItem("10", 90, new Vector2(34, 66))
            .SetItemQuantityRange(new Vector2(1, 1))
            .AddPossibleItem("Tyr Gauntlets", 1)
            .AddPossibleItem("Vidar Shoes", 1)
            .AddPossibleItem("Hoder Armor", 1)
            .AddPossibleItem("Loki Cape", 1)
            .AddPossibleItem("Runic Tablets", 1)
            .AddPossibleItem("Heimdall Necklace", 1)
            .AddPossibleItem("Baldr Crown", 1)
            .AddPossibleItem("Mimir Bracelet", 1)
            .AddPossibleItem("Sif Golden Arrow", 1)
            .AddPossibleItem("Njord Nest", 1)
			.AddPossibleItem("Aromatic Salts", 1)
			.AddPossibleItem("Shepherd Crook", 1)
			.AddPossibleItem("Smelly Fertilizer", 1)
			.AddPossibleItem("Healing Dust", 1)
			.AddPossibleItem("Weird Zooming Device", 1)
			.AddPossibleItem("Saga Axe", 1)
			.AddPossibleItem("Dwarven Pickaxe", 1)
			.AddPossibleItem("Luck Stone", 1)
			.AddPossibleItem("Magic Pouch", 1)
			.AddPossibleItem("Elven Hammer", 1)
            .AddItemQuantityUpgrade("12")
            .AddEnergyCostUpgrade("06")
            .AddEnergyCostUpgrade("06B")
        );
        
        _dogActions = dict;
    }

    public DogAction GetDogAction(string id) {
        DogAction action;
        // For an id with no entry, TryGetValue leaves action null, and that null is returned.
        _dogActions.TryGetValue(id, out action);
        return action;
    }


    public void InitUpgrades() {
        // Calls InitUpgrades on the actions; like each action's own method, it should run once.
        TPHelpers.ForEach(_dogActions, (string id, DogAction action) => { action.InitUpgrades(); });
    }

}
