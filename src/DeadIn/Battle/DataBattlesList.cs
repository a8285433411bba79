/*
 * Holds a static registry that maps battle IDs to factories producing DataBattle objects, and
 * lists the NPC ID strings used by battles. Lookups run the stored factory on each call and return
 * null when the registry or the ID is absent. Other lookups copy the registry's keys into new
 * lists. The private Loot and Or helpers build loot entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
    public static partial class DataBattlesList
    {
        public const string __NPC_KNIVESGUY     = "KnivesGuy";
        public const string __NPC_PLUNDERER     = "Plunderer";
        public const string __NPC_ARCHER        = "Archer";
        public const string __NPC_SLAVER        = "Slaver";
        public const string __NPC_DRUNKARD      = "Drunkard";
        public const string __NPC_BERSERKER     = "Berserker";
        public const string __NPC_SHIELDMAIDEN  = "ShieldMaiden";
        public const string __NPC_EGILL         = "Egill";
        public const string __NPC_GWENDOLEN     = "Gwendolen";
        public const string __NPC_NJALL         = "Njall";
        public const string __NPC_GRIM          = "Grim";
        public const string __NPC_BJORN         = "Bjorn";
        public const string __NPC_BJORN_IMBA    = "BjornImba";

        // elites
        public const string __NPC_KNIVESGUY_ELITE = "KnivesGuy Elite";
        public const string __NPC_PLUNDERER_ELITE = "Plunderer Elite";
        public const string __NPC_ARCHER_ELITE = "Archer Elite";
        public const string __NPC_SLAVER_ELITE = "Slaver Elite";
        public const string __NPC_DRUNKARD_ELITE = "Drunkard Elite";
        public const string __NPC_BERSERKER_ELITE = "Berserker Elite";
        public const string __NPC_SHIELDMAIDEN_ELITE = "ShieldMaiden Elite";


        /// <summary>
        /// returns null if the battle doesn't exist.
        /// </summary>
        public static DataBattle GetDataBattle(string battleID)
        {
            // When the registry is null, every lookup returns null, including lookups for
            // valid-looking IDs.
            if ( _battles == null ) return null;
            
            
            Func<DataBattle> dataFunc = null;

            // The null check comes first because Dictionary.TryGetValue throws on a null key. A
            // null ID therefore skips the warning, leaves dataFunc null and yields null.
            if ( battleID != null && !_battles.TryGetValue(battleID, out dataFunc) )
            {
                Debug.LogWarning($"battleID \"{battleID}\" doesn't exist");
            }
                
            // The stored factory is invoked again on every call rather than a stored DataBattle
            // being returned.
            return dataFunc?.Invoke();
        }

        public static string GetRandomBattleID()
        {
            if ( _battles != null && _battles.Count > 0 )
            {
                // The keys are copied into a list so that one can be picked at random.
                List<string> battlesIDs = new List<string>(_battles.Keys);
                
                return battlesIDs.RandomElement();
            }

            // Returns null both when the registry is null and when it holds no entries.
            return null;
        }

        public static List<string> GetAllBattleIDs()
        {
            if ( _battles != null )
            {
                // Returns a copy, so callers can change the list without altering the registry.
                return new List<string>(_battles.Keys);
            }

            // Returns an empty list rather than null so callers can iterate without checking.
            return new List<string>();
        }

        public static List<string> GetAllNpcIDs()
        {
            // Built from the constants on each call and unrelated to the registry's contents. It
            // holds the seven base types, each followed by its elite variant, then the named NPCs,
            // which have no elite variant, for 20 entries.
            var list = new List<string>();
            
            list.Add(__NPC_PLUNDERER);
            list.Add(__NPC_PLUNDERER_ELITE);
            
            list.Add(__NPC_KNIVESGUY);
            list.Add(__NPC_KNIVESGUY_ELITE);
            
            list.Add(__NPC_ARCHER);
            list.Add(__NPC_ARCHER_ELITE);
            
            list.Add(__NPC_DRUNKARD);
            list.Add(__NPC_DRUNKARD_ELITE);
            
            list.Add(__NPC_SLAVER);
            list.Add(__NPC_SLAVER_ELITE);
            
            list.Add(__NPC_BERSERKER);
            list.Add(__NPC_BERSERKER_ELITE);
            
            list.Add(__NPC_SHIELDMAIDEN);
            list.Add(__NPC_SHIELDMAIDEN_ELITE);
            
            list.Add(__NPC_EGILL);
            list.Add(__NPC_GWENDOLEN);
            list.Add(__NPC_NJALL);
            list.Add(__NPC_GRIM);
            
            list.Add(__NPC_BJORN);
            
            list.Add(__NPC_BJORN_IMBA);

            return list;
        }
        
        /// <summary>
        /// Maps each battle ID to a factory that builds its DataBattle.
        /// </summary>
        private static readonly Dictionary<string, Func<DataBattle>> _battles;

        private static PossibleLoot Loot(string itemID, Vector2 quantityRange, bool looterOnly = false)
        {
            // The looterOnly flag defaults to false and is passed through unchanged.
            return new PossibleLoot_Unique(itemID, quantityRange, looterOnly);
        }

        private static PossibleLoot Or(params PossibleLoot[] loots)
        {
            // The params array lets any number of alternatives be grouped into one
            // PossibleLoot_Or.
            return new PossibleLoot_Or(loots);
        }
    }
}
