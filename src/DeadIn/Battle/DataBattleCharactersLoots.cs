/*
 * Holds a fixed table of possible loot for each battle character ID and hands it out by ID. The
 * static constructor builds every entry once with the Loot and Or helpers, which wrap item IDs and
 * quantity ranges in PossibleLoot_Unique and PossibleLoot_Or objects. Only after that does it
 * publish the dictionary to _loots. GetLoot is the only public way to read the table, and the item
 * ID constants name the items the entries refer to.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
    public static class DataBattleCharactersLoots
    {
        /// <summary>
        /// Returns the stored array itself, not a copy, so a change a caller makes shows up in
        /// every later call for that ID. A null ID returns null with no warning. An unknown ID
        /// returns null and logs a warning. A known ID with no loot returns an empty array.
        /// </summary>
        public static PossibleLoot[] GetLoot(string characterID)
        {
            // Guards against a dictionary that was never assigned; the static constructor assigns
            // it as its last step.
            if (_loots != null)
            {
                // Starts as null so that a null characterID, which skips the lookup, returns null.
                PossibleLoot[] loot = null;
                // The null check comes first because Dictionary.TryGetValue throws
                // ArgumentNullException on a null key. Keys are matched with the default
                // case-sensitive string comparer, so "archer" would not find "Archer".
                if (characterID != null && !_loots.TryGetValue(characterID, out loot))
                {
                    // A miss leaves loot at null through TryGetValue's out parameter. The warning
                    // is then the only thing that tells a mistyped ID apart from a character with
                    // no table entry.
                    Debug.LogWarning(string.Format("characterID \"{0}\" not found", characterID));
                }
                return loot;
            }
            return null;
        }

        /// <summary>
        /// Filled only in the static constructor, which is the only place a static readonly field
        /// can be assigned.
        /// </summary>
        static readonly Dictionary<string, PossibleLoot[]> _loots;

        /// <summary>
        /// The range is stored as a Vector2 with x as the minimum and y as the maximum, and both
        /// ints become floats.
        /// </summary>
        static PossibleLoot Loot(string itemID, int quantityMin, int quantityMax, bool looterOnly = false)
        {
            return new PossibleLoot_Unique(itemID, new Vector2(quantityMin, quantityMax), looterOnly);
        }

        /// <summary>
        /// Fixed-amount form: a quantity of 15 becomes the range (15, 15).
        /// </summary>
        static PossibleLoot Loot(string itemID, int quantity, bool looterOnly = false)
        {
            return new PossibleLoot_Unique(itemID, new Vector2(quantity, quantity), looterOnly);
        }

        /// <summary>
        /// Passes the params array of alternatives to PossibleLoot_Or as one entry. An element may
        /// itself be built by Or.
        /// </summary>
        static PossibleLoot Or(params PossibleLoot[] loots)
        {
            return new PossibleLoot_Or(loots);
        }

        /// <summary>
        /// Item IDs used by the entries below. Because they are const, their values are copied into
        /// any other assembly that reads them when that assembly is compiled, so changing a value
        /// means rebuilding those assemblies too.
        /// </summary>
        public const string __ITEM_STONE = "Stone";
        public const string __ITEM_RAW_MEAT = "Raw Meat";
        public const string __ITEM_HEMP = "Hemp";
        public const string __ITEM_WHEAT = "Wheat";
        public const string __ITEM_WOOL = "Wool";
        public const string __ITEM_ROTTEN_FOOD = "Rotten Food";
        public const string __ITEM_FABRIC = "Fabric";
        public const string __ITEM_ROPE = "Rope";
        public const string __ITEM_PELTS = "Pelts";
        public const string __ITEM_WORMWOOD_POWDER = "Wormwood Powder";
        public const string __ITEM_WOOD = "Wood";
        public const string __ITEM_ARROWS = "Arrows";
        public const string __ITEM_IRON = "Iron";
        public const string __ITEM_YARROW_POWDER = "Yarrow Powder";
        public const string __ITEM_BEER = "Beer";
        public const string __ITEM_MEAD = "Mead";
        public const string __ITEM_HEALING_PLANTS = "Healing Plants";
        public const string __ITEM_LEATHER_BOTTLE = "Leather Bottle";
        public const string __ITEM_BANDAGE = "Bandage";
        public const string __ITEM_SEEDS = "Seeds";
        public const string __ITEM_CELANDINE_POWDER = "Celandine Powder";
        public const string __ITEM_FRESH_FRUITS = "Fresh Fruits";
        public const string __ITEM_ANGELICA_POWDER = "Angelica Powder";
        public const string __ITEM_VERBENA_POWDER = "Verbena Powder";
        public const string __ITEM_CRAP_MEAL = "Crap Meal";
        public const string __ITEM_DRIED_MEAL = "Dried Meal";
        public const string __ITEM_CHEESE = "Cheese";
        public const string __ITEM_DRY_FRUITS = "Dry Fruits";
        public const string __ITEM_RAW_FISH = "Raw Fish";
        public const string __ITEM_RAW_VEGETABLES = "Raw Vegetables";
        public const string __ITEM_MILK = "Milk";

        /// <summary>
        /// Runs once, before the class is first used. Dictionary.Add throws on a repeated key, so a
        /// duplicate character ID makes this constructor fail, and every later use of the class
        /// then throws TypeInitializationException. Each "Elite" key is its own entry. Most repeat
        /// the regular entry, but Plunderer Elite allows up to 2 hemp, wheat or wool, and KnivesGuy
        /// Elite swaps the milk entry for the five-powder group.
        /// </summary>
        static DataBattleCharactersLoots()
        {
            // Built in a local variable so that _loots is set only once every entry has been
            // added.
            var loots = new Dictionary<string, PossibleLoot[]>();


            //PLUNDERER
            loots.Add("Plunderer", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_WORMWOOD_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(Loot(__ITEM_HEMP, 0, 1), Loot(__ITEM_WHEAT, 0, 1), Loot(__ITEM_WOOL, 0, 1)),
                Or(Loot(__ITEM_HEMP, 2, 3, true), Loot(__ITEM_WHEAT, 1, 1, true), Loot(__ITEM_WOOL, 2, 3, true))
            });

            //KNIVES_GUY
            loots.Add("KnivesGuy", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_YARROW_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Loot(__ITEM_MILK, 0, 1),
                Or(
                    Loot(__ITEM_WORMWOOD_POWDER, 1, 1, true),
                    Loot(__ITEM_YARROW_POWDER, 1, 1, true),
                    Loot(__ITEM_CELANDINE_POWDER, 1, 1, true),
                    Loot(__ITEM_ANGELICA_POWDER, 1, 1, true),
                    Loot(__ITEM_VERBENA_POWDER, 1, 1, true)
                )
            });

            //ARCHER
            loots.Add("Archer", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_CELANDINE_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Loot(__ITEM_ARROWS, 1, 3),
                Loot(__ITEM_ARROWS, 2, 4, true)
            });

            //SLAVER
            loots.Add("Slaver", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_ANGELICA_POWDER, 0,1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(
                    Loot(__ITEM_DRIED_MEAL, 0, 1),
                    Loot(__ITEM_CHEESE, 0, 1),
                    Loot(__ITEM_DRY_FRUITS, 0, 4),
                    Loot(__ITEM_RAW_VEGETABLES, 0, 3),
                    Loot(__ITEM_MILK, 0, 3)
                ),
                Or(
                    Loot(__ITEM_DRIED_MEAL, 1, 1, true),
                    Loot(__ITEM_CHEESE, 1, 1, true),
                    Loot(__ITEM_DRY_FRUITS, 2, 2, true),
                    Loot(__ITEM_RAW_VEGETABLES, 2, 2, true),
                    Loot(__ITEM_MILK, 2, 2, true)
                )
            }); 

            //DRUNKARD
            loots.Add("Drunkard", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_VERBENA_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(Loot(__ITEM_BEER, 1, 2), Loot(__ITEM_LEATHER_BOTTLE, 1, 2)),
                Or(Loot(__ITEM_BEER, 1, 3, true), Loot(__ITEM_LEATHER_BOTTLE, 1, 3, true))
            });

            //SHIELD_MAIDEN
            loots.Add("ShieldMaiden", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_PELTS, 0, 3)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(Loot(__ITEM_STONE, 0, 1), Loot(__ITEM_IRON, 0, 1)),
                Or(Loot(__ITEM_STONE, 1, 1, true), Loot(__ITEM_IRON, 1, 1, true))
            });

            //BERSERKER
            loots.Add("Berserker", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_PELTS, 0, 3)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(Loot(__ITEM_HEALING_PLANTS, 0, 1), Loot(__ITEM_BANDAGE, 0, 1)),
                Or(Loot(__ITEM_HEALING_PLANTS, 1, 1, true), Loot(__ITEM_BANDAGE, 1, 1, true))
            });


            //ELITE
            //PLUNDERER + ELITE
            loots.Add("Plunderer Elite", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_WORMWOOD_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(Loot(__ITEM_HEMP, 0, 2), Loot(__ITEM_WHEAT, 0, 2), Loot(__ITEM_WOOL, 0, 2)),
                Or(Loot(__ITEM_HEMP, 2, 3, true), Loot(__ITEM_WHEAT, 1, 1, true), Loot(__ITEM_WOOL, 2, 3, true))
            });

            //KNIVES_GUY + ELITE
            loots.Add("KnivesGuy Elite", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_YARROW_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(
                    Loot(__ITEM_WORMWOOD_POWDER, 1, 1),
                    Loot(__ITEM_YARROW_POWDER, 1, 1),
                    Loot(__ITEM_CELANDINE_POWDER, 1, 1),
                    Loot(__ITEM_ANGELICA_POWDER, 1, 1),
                    Loot(__ITEM_VERBENA_POWDER, 1, 1)
                ),
                Or(
                    Loot(__ITEM_WORMWOOD_POWDER, 1, 1, true),
                    Loot(__ITEM_YARROW_POWDER, 1, 1, true),
                    Loot(__ITEM_CELANDINE_POWDER, 1, 1, true),
                    Loot(__ITEM_ANGELICA_POWDER, 1, 1, true),
                    Loot(__ITEM_VERBENA_POWDER, 1, 1, true)
                )
            });

            //ARCHER + ELITE
            loots.Add("Archer Elite", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_CELANDINE_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Loot(__ITEM_ARROWS, 1, 3),
                Loot(__ITEM_ARROWS, 2, 4, true)
            });

            //SLAVER + ELITE
            loots.Add("Slaver Elite", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_ANGELICA_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(
                    Loot(__ITEM_DRIED_MEAL, 0, 1),
                    Loot(__ITEM_CHEESE, 0, 1),
                    Loot(__ITEM_DRY_FRUITS, 0, 4),
                    Loot(__ITEM_RAW_VEGETABLES, 0, 3),
                    Loot(__ITEM_MILK, 0, 3)
                ),
                Or(
                    Loot(__ITEM_DRIED_MEAL, 1, 1, true),
                    Loot(__ITEM_CHEESE, 1, 1, true),
                    Loot(__ITEM_DRY_FRUITS, 2, 2, true),
                    Loot(__ITEM_RAW_VEGETABLES, 2, 2, true),
                    Loot(__ITEM_MILK, 2, 2, true)
                )
            });

            //DRUNKARD + ELITE
            loots.Add("Drunkard Elite", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_VERBENA_POWDER, 0, 1)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(Loot(__ITEM_BEER, 1, 2), Loot(__ITEM_LEATHER_BOTTLE, 1, 2)),
                Or(Loot(__ITEM_BEER, 1, 3, true), Loot(__ITEM_LEATHER_BOTTLE, 1, 3, true))
            });

            //SHIELD_MAIDEN + ELITE
            loots.Add("ShieldMaiden Elite", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_PELTS, 0, 3)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0 , 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(Loot(__ITEM_STONE, 0, 1), Loot(__ITEM_IRON, 0, 1)),
                Or(Loot(__ITEM_STONE, 1, 1, true), Loot(__ITEM_IRON, 1, 1, true))
            });

            //BERSERKER + ELITE
            loots.Add("Berserker Elite", new PossibleLoot[]
            {
                Or(Loot(__ITEM_CRAP_MEAL, 0, 3), Loot(__ITEM_PELTS, 0, 3)),
                Or(Loot(__ITEM_FABRIC, 0, 3), Loot(__ITEM_ROPE, 0, 2), Loot(__ITEM_WOOD, 0, 3)),
                Or(Loot(__ITEM_HEALING_PLANTS, 0, 1), Loot(__ITEM_BANDAGE, 0, 1)),
                Or(Loot(__ITEM_HEALING_PLANTS, 1, 1, true), Loot(__ITEM_BANDAGE, 1, 1, true))
            });

            // The named entries differ from the regular ones: their plain items have equal minimum
            // and maximum, so the amount is fixed (15 raw meat here). Their Or group offers five
            // powders at 5 each, all looterOnly.
            loots.Add("Egill", new PossibleLoot[]
            {
                Loot(__ITEM_RAW_MEAT, 15, 15),
                Or(
                    Loot(__ITEM_WORMWOOD_POWDER, 5, 5, true),
                    Loot(__ITEM_YARROW_POWDER, 5, 5, true),
                    Loot(__ITEM_CELANDINE_POWDER, 5, 5, true),
                    Loot(__ITEM_ANGELICA_POWDER, 5, 5, true),
                    Loot(__ITEM_VERBENA_POWDER, 5, 5, true)
                )
            });
            // Same shape as the entry above, with 15 rope as the fixed item.
            loots.Add("Grim", new PossibleLoot[]
            {
                Loot(__ITEM_ROPE, 15, 15),
                Or(
                    Loot(__ITEM_WORMWOOD_POWDER, 5, 5, true),
                    Loot(__ITEM_YARROW_POWDER, 5, 5, true),
                    Loot(__ITEM_CELANDINE_POWDER, 5, 5, true),
                    Loot(__ITEM_ANGELICA_POWDER, 5, 5, true),
                    Loot(__ITEM_VERBENA_POWDER, 5, 5, true)
                )
            });
            // Two fixed items, 15 wood and 15 fabric, come before the shared powder group.
            loots.Add("Gwendolen", new PossibleLoot[]
            {
                Loot(__ITEM_WOOD, 15, 15),
                Loot(__ITEM_FABRIC, 15, 15),
                Or(
                    Loot(__ITEM_WORMWOOD_POWDER, 5, 5, true),
                    Loot(__ITEM_YARROW_POWDER, 5, 5, true),
                    Loot(__ITEM_CELANDINE_POWDER, 5, 5, true),
                    Loot(__ITEM_ANGELICA_POWDER, 5, 5, true),
                    Loot(__ITEM_VERBENA_POWDER, 5, 5, true)
                )
            });
            // A fixed 5 mead and 15 milk come before the shared powder group.
            loots.Add("Njall", new PossibleLoot[]
            {
                Loot(__ITEM_MEAD, 5, 5),
                Loot(__ITEM_MILK, 15, 15),
                Or(
                    Loot(__ITEM_WORMWOOD_POWDER, 5, 5, true),
                    Loot(__ITEM_YARROW_POWDER, 5, 5, true),
                    Loot(__ITEM_CELANDINE_POWDER, 5, 5, true),
                    Loot(__ITEM_ANGELICA_POWDER, 5, 5, true),
                    Loot(__ITEM_VERBENA_POWDER, 5, 5, true)
                )
            });

            // Empty arrays rather than no entry, so GetLoot returns them without a warning,
            // whereas a missing ID logs one and returns null.
            loots.Add("Bjorn", new PossibleLoot[0]);
            loots.Add("BjornImba", new PossibleLoot[0]);

            // The only assignment to _loots. It happens after every Add has succeeded.
            _loots = loots;
        }
    }
}
