/*
 * Builds the game's whole trait catalogue once, as a string-keyed table of DataTrait definitions.
 * Each entry creates a DataTrait from a name, an E_TraitType category and a signed integer between
 * -4 and 4. Chained builder calls then attach skill modifiers, state and XP multipliers, night
 * state offsets, opinion factors, chained traits, durations, heal probabilities, stackability and
 * battle buffs. The static constructor fills a local dictionary and stores it in _traits only at
 * the end. Entries refer to one another only through strings: chained-trait targets,
 * OverrideIdForLoc targets and battle buff names.
 */
using System.Collections.Generic;
using DeadIn.Battle;
using UnityEngine;
using BuffStat = DeadIn.Battle.E_BuffEffectStat;

public static partial class DataTraitsList
{
    /// <summary>
    /// The runtime runs this static constructor once, before the first use of any static member of
    /// DataTraitsList, and serialises it across threads, so no caller can see a half-built table.
    /// There is no lazy building per key: every entry below is created in this single pass. If any
    /// line throws, the exception is wrapped in a TypeInitializationException, and every later
    /// access to the class throws again.
    /// </summary>
    static DataTraitsList()
    {
        // Built in a local rather than directly in _traits, so the field is assigned only after
        // every Add below has succeeded. The default string comparer is ordinal and
        // case-sensitive, so "Explorer" and "Explorer 1", or "Wise" and "Wise 1", are separate
        // entries. Any key repeated exactly makes Dictionary.Add throw ArgumentException, which
        // aborts the whole constructor.
        var traits = new Dictionary<string, DataTrait>();

        // Debug and difficulty
        traits.Add("Dbg_HP", new DataTrait("Dbg_HP", E_TraitType.Special, 3).SetBattleBuff(new DataBattleBuff("Dbg_HP").AddStatOffset(BuffStat.Hp, 100)));
        // Both AddStatOffset calls chain on one DataBattleBuff, so the Ap 1 and Init 15 offsets
        // belong to the same buff object that SetBattleBuff receives. The closing parentheses
        // decide which object each call applies to, so care is needed when adding offsets.
        traits.Add("Dbg_BadBattleInit", new DataTrait("Dbg_BadBattleInit", E_TraitType.Special, 3).SetBattleBuff(new DataBattleBuff("Dbg_BadBattleInit").AddStatOffset(BuffStat.Ap, 1).AddStatOffset(BuffStat.Init, 15)));
        // Uses the name "All" in place of a single state or skill name, for gain, loss and skill
        // XP multipliers alike. No other entry passes "All", so these factors are the only ones
        // here not tied to one named state. The next entry mirrors this one around 1: gain 0.9
        // against 1.1, loss 1.1 against 0.9, skill XP 1.2 against 0.8, third argument 4 against
        // -4.
        traits.Add("Difficulty Easy", new DataTrait("Difficulty Easy", E_TraitType.Special, 4).AddStateGainMultiplier("All", 0.9f).AddStateLossMultiplier("All", 1.1f).AddSkillXPGainMultiplier("All", 1.2f));
        traits.Add("Difficulty Hard", new DataTrait("Difficulty Hard", E_TraitType.Special, -4).AddStateGainMultiplier("All", 1.1f).AddStateLossMultiplier("All", 0.9f).AddSkillXPGainMultiplier("All", 0.8f));

        // Story and event traits
        traits.Add("Sword Saint", new DataTrait("Sword Saint", E_TraitType.Fight, 3).SetBattleBuff(new DataBattleBuff("Sword Saint").AddStatOffset(BuffStat.Crit, 5).AddStatOffset(BuffStat.Init, 1).AddStatOffset(BuffStat.HitResist, 5).AddStatOffset(BuffStat.EffectsResist, 15)));
        // Opinion factors are set with SetOpinionGainMultiplier and SetOpinionLossMultiplier,
        // which take a bare float with no state or skill name. Skill, state and XP effects use Add
        // methods that take a name string first.
        traits.Add("Gentleman", new DataTrait("Gentleman", E_TraitType.Special, 1).AddSkillModifier("Charisma", 5).SetOpinionGainMultiplier(1.1f));
        // The smallest kind of entry in this part of the table: one category, one signed integer
        // and one skill modifier, with no duration, buff or chained trait.
        traits.Add("Deceiver", new DataTrait("Deceiver", E_TraitType.Special, 1).AddSkillModifier("Stealth", 5));
        // Mirrors the Gentleman entry in sign: Charisma -5 instead of +5, an opinion gain factor
        // of 0.8 instead of 1.1, and a third argument of -1 instead of 1.
        traits.Add("Mean", new DataTrait("Mean", E_TraitType.Special, -1).AddSkillModifier("Charisma", -5).SetOpinionGainMultiplier(0.8f));
        // AddSkillCategoryXPGainMultiplier takes a category name, here "Concentration", rather
        // than a single skill. The category strings "Concentration" and "Endurance" recur
        // throughout the table and must be spelt identically, because the compiler cannot check
        // string arguments.
        traits.Add("Mildly Crazy", new DataTrait("Mildly Crazy", E_TraitType.Special, -1).AddSkillCategoryXPGainMultiplier("Concentration", 0.9f).AddStateGainMultiplier("Depression", 0.9f));
        // Two defensive offsets on one buff, with no SetDuration call on the trait chain.
        traits.Add("Battle Blessing", new DataTrait("Battle Blessing", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Battle Blessing").AddStatOffset(BuffStat.CritResist, 5).AddStatOffset(BuffStat.EffectsResist, 10)));
        // Three offsets on one DataBattleBuff; the buff's name repeats the trait key, as most
        // inline buffs here do.
        traits.Add("Knut Battle Training", new DataTrait("Knut Battle Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Knut Battle Training").AddStatOffset(BuffStat.Hp, 1).AddStatOffset(BuffStat.Hit, 5).AddStatOffset(BuffStat.HitResist, 5)));
        // Raises both Ap and DmgMax by 1. Together with the third argument of 3, that places it
        // among the stronger Fight entries in this group.
        traits.Add("Freyja Battle Blessing", new DataTrait("Freyja Battle Blessing", E_TraitType.Fight, 3).SetBattleBuff(new DataBattleBuff("Freyja Battle Blessing").AddStatOffset(BuffStat.Ap, 1).AddStatOffset(BuffStat.DmgMax, 1)));
        // This entry and the next are exact mirrors: Fatigue gain 0.75 against 1.25, Depression
        // night offset (-3, -6) against (3, 6), Endurance XP 0.5 against 1.5, and third argument 3
        // against -3. Across this table, both parts of every offset Vector2 share a sign or one
        // part is zero, and the first part never has the larger size.
        traits.Add("Eustache's Master", new DataTrait("Eustache's Master", E_TraitType.Special, 3).AddStateGainMultiplier("Fatigue", 0.75f).AddNightStateChangeOffset("Depression", new Vector2(-3f, -6f)).AddSkillCategoryXPGainMultiplier("Endurance", 0.5f));
        // A change to one side of this pair should be matched on the other if the two are meant to
        // stay symmetric; only the signs and factors differ between them.
        traits.Add("Parvaneh's Slave", new DataTrait("Parvaneh's Slave", E_TraitType.Special, -3).AddStateGainMultiplier("Fatigue", 1.25f).AddNightStateChangeOffset("Depression", new Vector2(3f, 6f)).AddSkillCategoryXPGainMultiplier("Endurance", 1.5f));
        // SetDuration follows the closing parenthesis of SetBattleBuff, so it is called on the
        // trait chain, not on the DataBattleBuff. The four Sharp Weapon tiers each change a
        // different single stat (Hit 10, Crit 10, DmgMax 1, DmgMin 1), raise their third argument
        // from 1 to 4, and share SetDuration(4, 8).
        traits.Add("Sharp Weapon 1", new DataTrait("Sharp Weapon 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Sharp Weapon 1").AddStatOffset(BuffStat.Hit, 10)).SetDuration(4, 8));
        // Tier 2 swaps Hit for Crit at the same +10; the duration pair (4, 8) is kept the same for
        // every tier.
        traits.Add("Sharp Weapon 2", new DataTrait("Sharp Weapon 2", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Sharp Weapon 2").AddStatOffset(BuffStat.Crit, 10)).SetDuration(4, 8));
        // Tiers 3 and 4 move from percentage-sized offsets of 10 to damage offsets of 1, and the
        // third argument keeps rising with the tier.
        traits.Add("Sharp Weapon 3", new DataTrait("Sharp Weapon 3", E_TraitType.Fight, 3).SetBattleBuff(new DataBattleBuff("Sharp Weapon 3").AddStatOffset(BuffStat.DmgMax, 1)).SetDuration(4, 8));
        traits.Add("Sharp Weapon 4", new DataTrait("Sharp Weapon 4", E_TraitType.Fight, 4).SetBattleBuff(new DataBattleBuff("Sharp Weapon 4").AddStatOffset(BuffStat.DmgMin, 1)).SetDuration(4, 8));
        // The Strong Armor tiers follow the Sharp Weapon pattern with defensive stats:
        // EffectsResist 20, HitResist 10, Hp 2 and DmgResist 1. Their third arguments run 1 to 4
        // and all share SetDuration(4, 8).
        traits.Add("Strong Armor 1", new DataTrait("Strong Armor 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Strong Armor 1").AddStatOffset(BuffStat.EffectsResist, 20)).SetDuration(4, 8));
        traits.Add("Strong Armor 2", new DataTrait("Strong Armor 2", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Strong Armor 2").AddStatOffset(BuffStat.HitResist, 10)).SetDuration(4, 8));
        // Hp offsets in the buffs of this table stay between -5 and 4, apart from the debug
        // entry's 100.
        traits.Add("Strong Armor 3", new DataTrait("Strong Armor 3", E_TraitType.Fight, 3).SetBattleBuff(new DataBattleBuff("Strong Armor 3").AddStatOffset(BuffStat.Hp, 2)).SetDuration(4, 8));
        // The top armour tier uses DmgResist, which appears elsewhere almost only as -1 on wound
        // and disease debuffs and as +1 on level-up and historic entries.
        traits.Add("Strong Armor 4", new DataTrait("Strong Armor 4", E_TraitType.Fight, 4).SetBattleBuff(new DataBattleBuff("Strong Armor 4").AddStatOffset(BuffStat.DmgResist, 1)).SetDuration(4, 8));
        // Nine training entries share a third argument of 2 and SetDuration(7, 7), whose two
        // values are equal, unlike the (4, 8) and (2, 3) pairs used by other timed entries. Each
        // changes exactly one stat, except the damage entry, which raises DmgMax and DmgMin
        // together.
        traits.Add("Thor's Accuracy Training", new DataTrait("Thor's Accuracy Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's Accuracy Training").AddStatOffset(BuffStat.Hit, 20)).SetDuration(7, 7));
        traits.Add("Thor's Critical Training", new DataTrait("Thor's Critical Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's Critical Training").AddStatOffset(BuffStat.Crit, 12)).SetDuration(7, 7));
        // The only training entry with two offsets: DmgMax 1 and DmgMin 1 on the same buff.
        traits.Add("Thor's Damage Training", new DataTrait("Thor's Damage Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's Damage Training").AddStatOffset(BuffStat.DmgMax, 1).AddStatOffset(BuffStat.DmgMin, 1)).SetDuration(7, 7));
        traits.Add("Thor's Dodge Training", new DataTrait("Thor's Dodge Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's Dodge Training").AddStatOffset(BuffStat.HitResist, 20)).SetDuration(7, 7));
        traits.Add("Thor's Crit Res Training", new DataTrait("Thor's Crit Res Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's Crit Res Training").AddStatOffset(BuffStat.CritResist, 20)).SetDuration(7, 7));
        // Effects resistance gets the largest training offset, 30, against 20 for Hit, HitResist
        // and CritResist and 12 for Crit.
        traits.Add("Thor's Effects Res Training", new DataTrait("Thor's Effects Res Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's Effects Res Training").AddStatOffset(BuffStat.EffectsResist, 30)).SetDuration(7, 7));
        traits.Add("Thor's Health Training", new DataTrait("Thor's Health Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's Health Training").AddStatOffset(BuffStat.Hp, 2)).SetDuration(7, 7));
        traits.Add("Thor's Initiative Training", new DataTrait("Thor's Initiative Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's Initiative Training").AddStatOffset(BuffStat.Init, 3)).SetDuration(7, 7));
        // Ap offsets in this table are only ever ±1 or ±2, so +1 here matches the common Ap step.
        traits.Add("Thor's AP Training", new DataTrait("Thor's AP Training", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("Thor's AP Training").AddStatOffset(BuffStat.Ap, 1)).SetDuration(7, 7));
        // AddXPGainMultiplier takes only a factor, with no skill or category name, so it is the
        // general XP factor. The two entries after it use the category form instead, each at 2.
        traits.Add("Freyja's Blessing 1", new DataTrait("Freyja's Blessing 1", E_TraitType.Special, 2).AddXPGainMultiplier(1.5f).SetDuration(7, 7));
        traits.Add("Freyja's Blessing 2", new DataTrait("Freyja's Blessing 2", E_TraitType.Special, 2).AddSkillCategoryXPGainMultiplier("Concentration", 2f).SetDuration(7, 7));
        traits.Add("Freyja's Blessing 3", new DataTrait("Freyja's Blessing 3", E_TraitType.Special, 2).AddSkillCategoryXPGainMultiplier("Endurance", 2f).SetDuration(7, 7));
        // AddChainedTrait takes an E_TraitEvent, the key of another entry and a probability.
        // "Diarrhea" is added later in this constructor, after this line has run, so the target is
        // held only as a string when this line executes. Renaming that key means updating every
        // chained reference to it. SetHealProbability here receives 0.66; every heal and chain
        // probability in this table lies between 0 and 1.
        traits.Add("Tapeworm", new DataTrait("Tapeworm", E_TraitType.Diseases, -2).AddNightStateChangeOffset("Hunger", new Vector2(3f, 5f)).AddChainedTrait(E_TraitEvent.DayFinished, "Diarrhea", 0.05f).SetHealProbability(0.66f));
        // This entry and the eight after it all call SetDuration(2, 3) with third argument 1, each
        // giving one small benefit: a +10 skill, a 0.95 or 0.9 factor, a night offset, or a small
        // battle buff.
        traits.Add("Lucky", new DataTrait("Lucky", E_TraitType.Special, 1).AddSkillModifier("Scavenging", 10).SetDuration(2, 3));
        traits.Add("Fortified", new DataTrait("Fortified", E_TraitType.Special, 1).AddSkillModifier("Constitution", 10).SetDuration(2, 3));
        // Two AddStateGainMultiplier calls with different state names on one trait. The state
        // names used throughout are "Fatigue", "Hunger", "Sickness", "Injury" and "Depression",
        // plus "All" in the difficulty entries.
        traits.Add("Healing Pouch", new DataTrait("Healing Pouch", E_TraitType.Special, 1).AddStateGainMultiplier("Sickness", 0.95f).AddStateGainMultiplier("Injury", 0.95f).SetDuration(2, 3));
        traits.Add("Inspired", new DataTrait("Inspired", E_TraitType.Special, 1).AddXPGainMultiplier(1.1f).SetDuration(2, 3));
        traits.Add("Refreshed", new DataTrait("Refreshed", E_TraitType.Special, 1).AddStateGainMultiplier("Fatigue", 0.95f).AddStateGainMultiplier("Depression", 0.95f).SetDuration(2, 3));
        // A negative night offset pair (-2, -4) on "Hunger", the mirror in sign of the positive
        // Hunger pairs carried by entries such as Tapeworm and Starving.
        traits.Add("Food Stash", new DataTrait("Food Stash", E_TraitType.Special, 1).AddNightStateChangeOffset("Hunger", new Vector2(-2f, -4f)).SetDuration(2, 3));
        traits.Add("Bird Bait", new DataTrait("Bird Bait", E_TraitType.Special, 1).AddSkillModifier("Hunting", 10).SetDuration(2, 3));
        // An entry with a positive third argument whose battle buff holds a negative Init offset.
        // SetIsDebuff is called inside the SetBattleBuff parentheses, so the flag belongs to the
        // DataBattleBuff, not to the trait; this is true of every SetIsDebuff call in the table.
        traits.Add("Relaxed", new DataTrait("Relaxed", E_TraitType.Special, 1).AddStateGainMultiplier("Depression", 0.9f).AddStateLossMultiplier("Depression", 1.1f).SetBattleBuff(new DataBattleBuff("Relaxed").AddStatOffset(BuffStat.Init, -1).SetIsDebuff()).SetDuration(2, 3));
        // A Special-category entry whose only effect is a battle buff, showing that battle buffs
        // are not limited to the Fight category.
        traits.Add("Scouting", new DataTrait("Scouting", E_TraitType.Special, 1).SetBattleBuff(new DataBattleBuff("Scouting").AddStatOffset(BuffStat.Init, 2)).SetDuration(2, 3));
        // Matches "Poisoned 1", added further down, in category, third argument, skill modifier,
        // night offset, duration and heal probability. Its only difference is that it has no
        // AddChainedTrait call referring to "Poisoned 2".
        traits.Add("Poisoned 0", new DataTrait("Poisoned 0", E_TraitType.Diseases, -1).AddSkillModifier("Constitution", -5).AddNightStateChangeOffset("Sickness", new Vector2(1f, 3f)).SetDuration(3, 6).SetHealProbability(0.8f));
        // The chained target "Chronic Disease" is defined in the Diseases section with its own
        // heal probability of 0.25. This entry has no SetDuration and no direct skill or state
        // effect.
        traits.Add("Tick Bite", new DataTrait("Tick Bite", E_TraitType.Diseases, -2).AddChainedTrait(E_TraitEvent.DayFinished, "Chronic Disease", 0.05f).SetHealProbability(0.85f));
        // The buff has two negative offsets, Hit -5 and Init -1, and is flagged with SetIsDebuff,
        // while the trait itself also raises Fatigue gain by the factor 1.05.
        traits.Add("Demotivated", new DataTrait("Demotivated", E_TraitType.Special, -1).AddStateGainMultiplier("Fatigue", 1.05f).SetBattleBuff(new DataBattleBuff("Demotivated").AddStatOffset(BuffStat.Hit, -5).AddStatOffset(BuffStat.Init, -1).SetIsDebuff()).SetDuration(2, 3));
        traits.Add("Bored", new DataTrait("Bored", E_TraitType.Special, -1).AddStateGainMultiplier("Depression", 1.05f).AddSkillCategoryXPGainMultiplier("Concentration", 0.9f).SetDuration(2, 3));
        // Third argument 2 with an Ap +1 buff and a 0.9 Fatigue factor, so this short-lived entry
        // is stronger than its SetDuration(2, 3) neighbours.
        traits.Add("Energized", new DataTrait("Energized", E_TraitType.Special, 2).AddStateGainMultiplier("Fatigue", 0.9f).SetBattleBuff(new DataBattleBuff("Energized").AddStatOffset(BuffStat.Ap, 1)).SetDuration(2, 3));
        // This entry and the next each pair a 0.9 state factor with an Hp +1 buff and differ only
        // in which state they affect, Hunger here and Fatigue next.
        traits.Add("Tasty Meal", new DataTrait("Tasty Meal", E_TraitType.Special, 1).AddStateGainMultiplier("Hunger", 0.9f).SetBattleBuff(new DataBattleBuff("Tasty Meal").AddStatOffset(BuffStat.Hp, 1)).SetDuration(2, 3));
        traits.Add("Healthy Meal", new DataTrait("Healthy Meal", E_TraitType.Special, 1).AddStateGainMultiplier("Fatigue", 0.9f).SetBattleBuff(new DataBattleBuff("Healthy Meal").AddStatOffset(BuffStat.Hp, 1)).SetDuration(2, 3));
        // Uses only the opinion loss setter, with 1.2, alongside a Charisma penalty; no gain
        // factor is set.
        traits.Add("Embezzler", new DataTrait("Embezzler", E_TraitType.Special, -2).AddSkillModifier("Charisma", -10).SetOpinionLossMultiplier(1.2f));
        // Combines a Charisma -20 penalty, an opinion gain factor of 0.5 and a Depression night
        // offset of (2, 5) under third argument -3.
        traits.Add("Oathbreaker", new DataTrait("Oathbreaker", E_TraitType.Special, -3).AddSkillModifier("Charisma", -20).SetOpinionGainMultiplier(0.5f).AddNightStateChangeOffset("Depression", new Vector2(2f, 5f)));
        traits.Add("Protective", new DataTrait("Protective", E_TraitType.Special, 2).AddSkillModifier("Charisma", 10).SetOpinionGainMultiplier(1.2f));
        // Mixes effects of opposite direction in one trait: a penalising Depression night offset
        // of (5, 10) and an opinion factor of 0.8, next to a helpful Hunger factor of 0.75 and
        // Courage +20.
        traits.Add("Husband Killer", new DataTrait("Husband Killer", E_TraitType.Special, -3).AddNightStateChangeOffset("Depression", new Vector2(5f, 10f)).AddStateGainMultiplier("Hunger", 0.75f).SetOpinionGainMultiplier(0.8f).AddSkillModifier("Courage", 20));
        traits.Add("Husband Banisher", new DataTrait("Husband Banisher", E_TraitType.Special, 2).AddStateGainMultiplier("Depression", 0.75f).AddSkillModifier("Exploration", -20));
        // Sets both opinion factors in one chain. The gain factor 0.2 is the lowest opinion gain
        // factor in the table, and 1.5 is one of the higher loss factors.
        traits.Add("Castoff", new DataTrait("Castoff", E_TraitType.Special, -3).SetOpinionGainMultiplier(0.2f).SetOpinionLossMultiplier(1.5f).AddSkillModifier("Charisma", -20));
        // The skill name is spelt "Medecine" here and in every other entry that refers to that
        // skill, so new entries must use the same spelling to match. The factor 0.1 is the lowest
        // skill XP multiplier in the table.
        traits.Add("Hates Healers", new DataTrait("Hates Healers", E_TraitType.Special, -2).AddSkillXPGainMultiplier("Medecine", 0.1f).AddStateLossMultiplier("Injury", 0.75f));
        // Chains to "Drunk" on DayFinished with probability 0.5. "Drunk" in turn chains to
        // "Hangover" and "Nausea" on Ended, so several entries can be linked in sequence through
        // these strings.
        traits.Add("Alcoholic", new DataTrait("Alcoholic", E_TraitType.Special, -3).AddNightStateChangeOffset("Sickness", new Vector2(2f, 5f)).AddStateGainMultiplier("Depression", 1.2f).AddStateLossMultiplier("Depression", 1.2f).AddSkillModifier("Courage", 10).AddSkillModifier("Wisdom", -10).AddChainedTrait(E_TraitEvent.DayFinished, "Drunk", 0.5f));
        traits.Add("Trusted Allies", new DataTrait("Trusted Allies", E_TraitType.Special, 2).SetOpinionGainMultiplier(1.25f).AddStateGainMultiplier("Depression", 0.9f));
        traits.Add("Untrusted Allies", new DataTrait("Untrusted Allies", E_TraitType.Special, -2).SetOpinionGainMultiplier(0.75f).AddStateGainMultiplier("Depression", 1.1f));
        // Only a timed entry, SetDuration(5, 10), with a Fatigue night offset of (5, 10) and
        // Stealth +10.
        traits.Add("Night Patrols", new DataTrait("Night Patrols", E_TraitType.Special, -2).AddNightStateChangeOffset("Fatigue", new Vector2(5f, 10f)).AddSkillModifier("Stealth", 10).SetDuration(5, 10));
        // Combines the general XP factor 1.15 with a Wisdom modifier and a slightly higher
        // Depression gain factor of 1.1.
        traits.Add("Volva Prophecy", new DataTrait("Volva Prophecy", E_TraitType.Special, 2).AddSkillModifier("Wisdom", 10).AddStateGainMultiplier("Depression", 1.1f).AddXPGainMultiplier(1.15f));
        // Each of the four apprentice tiers repeats the previous tier's calls and adds one more,
        // with the third argument rising 1 to 4. Tier II adds Concentration XP 1.1 and Wisdom
        // skill XP 1.1, tier III a Hunger factor of 0.9, and tier IV an Injury factor of 0.9.
        traits.Add("Volva Apprentice I", new DataTrait("Volva Apprentice I", E_TraitType.Special, 1).AddXPGainMultiplier(1.1f).AddStateGainMultiplier("Depression", 1.05f).AddStateGainMultiplier("Sickness", 0.95f));
        // AddSkillXPGainMultiplier takes a single skill name ("Wisdom"), while the call before it
        // takes a category name; both forms can appear on one trait.
        traits.Add("Volva Apprentice II", new DataTrait("Volva Apprentice II", E_TraitType.Special, 2).AddXPGainMultiplier(1.1f).AddSkillCategoryXPGainMultiplier("Concentration", 1.1f).AddSkillXPGainMultiplier("Wisdom", 1.1f).AddStateGainMultiplier("Depression", 1.05f).AddStateGainMultiplier("Sickness", 0.95f));
        traits.Add("Volva Apprentice III", new DataTrait("Volva Apprentice III", E_TraitType.Special, 3).AddXPGainMultiplier(1.1f).AddSkillCategoryXPGainMultiplier("Concentration", 1.1f).AddSkillXPGainMultiplier("Wisdom", 1.1f).AddStateGainMultiplier("Hunger", 0.9f).AddStateGainMultiplier("Sickness", 0.95f).AddStateGainMultiplier("Depression", 1.05f));
        // The calls of tier IV are the same as tier III's plus the Injury factor; the order of
        // calls differs between tiers but no call is dropped.
        traits.Add("Volva Apprentice IV", new DataTrait("Volva Apprentice IV", E_TraitType.Special, 4).AddXPGainMultiplier(1.1f).AddSkillCategoryXPGainMultiplier("Concentration", 1.1f).AddSkillXPGainMultiplier("Wisdom", 1.1f).AddStateGainMultiplier("Hunger", 0.9f).AddStateGainMultiplier("Injury", 0.9f).AddStateGainMultiplier("Sickness", 0.95f).AddStateGainMultiplier("Depression", 1.05f));
        // Three night offsets on one trait in opposite directions: Fatigue and Sickness at (-3,
        // -6), Depression at (4, 8). The next entry uses the same three states with smaller
        // values, (-1, -3) and (2, 4), under third argument 2 instead of 4.
        traits.Add("Human Sacrifice", new DataTrait("Human Sacrifice", E_TraitType.Special, 4).AddNightStateChangeOffset("Fatigue", new Vector2(-3f, -6f)).AddNightStateChangeOffset("Sickness", new Vector2(-3f, -6f)).AddNightStateChangeOffset("Depression", new Vector2(4f, 8f)));
        traits.Add("Beast Sacrifice", new DataTrait("Beast Sacrifice", E_TraitType.Special, 2).AddNightStateChangeOffset("Fatigue", new Vector2(-1f, -3f)).AddNightStateChangeOffset("Sickness", new Vector2(-1f, -3f)).AddNightStateChangeOffset("Depression", new Vector2(2f, 4f)));
        // Seven effects on one short-lived trait: Concentration XP 0.5, opinion gain 0.5, three
        // mental skills at -20 and three physical or gathering skills at +10, all ending with
        // SetDuration(2, 3).
        traits.Add("Angry", new DataTrait("Angry", E_TraitType.Special, -2).AddSkillCategoryXPGainMultiplier("Concentration", 0.5f).SetOpinionGainMultiplier(0.5f).AddSkillModifier("Charisma", -20).AddSkillModifier("Wisdom", -20).AddSkillModifier("Intelligence", -20).AddSkillModifier("Strength", 10).AddSkillModifier("Forestry", 10).AddSkillModifier("Mining", 10).SetDuration(2, 3));
        traits.Add("Vigilant", new DataTrait("Vigilant", E_TraitType.Special, 1).SetOpinionGainMultiplier(0.8f).AddSkillModifier("Stealth", 10).SetDuration(3, 7));
        // Three DayFinished chains, each at 0.1, to "Coughing", "Diarrhea" and "Sweating", all
        // defined in the Diseases section. The same event can appear in several AddChainedTrait
        // calls on one trait.
        traits.Add("Under Treatment", new DataTrait("Under Treatment", E_TraitType.Special, -4).AddStateGainMultiplier("Fatigue", 1.3f).AddSkillModifier("Strength", -10).AddSkillModifier("Constitution", -10).AddSkillModifier("Agility", -10).AddChainedTrait(E_TraitEvent.DayFinished, "Coughing", 0.1f).AddChainedTrait(E_TraitEvent.DayFinished, "Diarrhea", 0.1f).AddChainedTrait(E_TraitEvent.DayFinished, "Sweating", 0.1f).AddStateGainMultiplier("Hunger", 0.7f));
        traits.Add("Good Friends", new DataTrait("Good Friends", E_TraitType.Special, 3).AddStateGainMultiplier("Depression", 0.8f).AddStateLossMultiplier("Depression", 1.2f));
        // Has no direct effect at all: both calls are DayFinished chains, to "Depressed" at 0.1
        // and "Insomnia" at 0.05. There is no SetDuration.
        traits.Add("Friend Zoned", new DataTrait("Friend Zoned", E_TraitType.Special, -2).AddChainedTrait(E_TraitEvent.DayFinished, "Depressed", 0.1f).AddChainedTrait(E_TraitEvent.DayFinished, "Insomnia", 0.05f));
        // AddStateLossMultiplier receives 0f here, the only zero factor passed to a state
        // multiplier in the table, next to a Hunger gain factor of 0.33.
        traits.Add("Hunger Strike", new DataTrait("Hunger Strike", E_TraitType.Special, -4).AddStateGainMultiplier("Hunger", 0.33f).AddStateLossMultiplier("Hunger", 0f).AddSkillModifier("Strength", -10).AddSkillModifier("Constitution", -10));
        traits.Add("First Kiss", new DataTrait("First Kiss", E_TraitType.Special, 3).AddNightStateChangeOffset("Depression", new Vector2(-2f, -5f)).AddStateGainMultiplier("Depression", 0.75f).AddStateGainMultiplier("Fatigue", 0.85f).AddStateGainMultiplier("Hunger", 0.85f).SetDuration(3, 7));
        traits.Add("Love Confession", new DataTrait("Love Confession", E_TraitType.Special, 2).AddStateGainMultiplier("Depression", 0.85f).SetDuration(3, 7));
        traits.Add("Pessimist", new DataTrait("Pessimist", E_TraitType.Special, -2).AddStateGainMultiplier("Depression", 1.25f).SetOpinionGainMultiplier(0.75f));
        traits.Add("Works Hard", new DataTrait("Works Hard", E_TraitType.Special, 3).AddStateGainMultiplier("Fatigue", 0.75f).AddStateGainMultiplier("Fatigue", 1.25f).AddSkillModifier("Crafting", 10).AddSkillModifier("Forestry", 10).AddSkillModifier("Mining", 10).SetDuration(3, 10));
        traits.Add("Filthy Thief", new DataTrait("Filthy Thief", E_TraitType.Special, -3).AddSkillModifier("Stealth", 10).AddSkillModifier("Charisma", -10).SetOpinionGainMultiplier(0.5f).SetOpinionLossMultiplier(1.5f));
        // SetDuration(7, 14) here, against the shorter pairs of most timed entries, with an
        // Insomnia chain at 0.1 each day.
        traits.Add("Guilty Conscience", new DataTrait("Guilty Conscience", E_TraitType.Special, -3).AddNightStateChangeOffset("Depression", new Vector2(3f, 8f)).AddChainedTrait(E_TraitEvent.DayFinished, "Insomnia", 0.1f).SetDuration(7, 14));
        // Third argument 4 with three 0.85 gain factors and three +5 skill modifiers, none of them
        // timed.
        traits.Add("Hyper Motivated", new DataTrait("Hyper Motivated", E_TraitType.Special, 4).AddStateGainMultiplier("Fatigue", 0.85f).AddStateGainMultiplier("Hunger", 0.85f).AddStateGainMultiplier("Depression", 0.85f).AddSkillModifier("Constitution", 5).AddSkillModifier("Agility", 5).AddSkillModifier("Courage", 5));
        traits.Add("Blood Bond", new DataTrait("Blood Bond", E_TraitType.Special, 1).AddStateGainMultiplier("Depression", 0.9f).AddSkillModifier("Wisdom", -5));
        // The loss factor 1.5 on "Depression" is combined with an opinion gain factor of 1.25 and
        // SetDuration(3, 7).
        traits.Add("Cheerful", new DataTrait("Cheerful", E_TraitType.Special, 2).AddStateLossMultiplier("Depression", 1.5f).SetOpinionGainMultiplier(1.25f).SetDuration(3, 7));
        traits.Add("Careless", new DataTrait("Careless", E_TraitType.Special, -2).AddSkillCategoryXPGainMultiplier("Concentration", 0.75f).AddSkillModifier("Intelligence", -10).AddSkillModifier("Stealth", -10).SetDuration(3, 7));
        // The opinion loss factor 2 is the largest opinion loss factor in the table, and 0.25 is
        // among the lowest gain factors. An Injury night offset of (2, 5) sits beside a Crit +20
        // buff, which is not flagged as a debuff.
        traits.Add("Crazy Murderer", new DataTrait("Crazy Murderer", E_TraitType.Special, -4).AddNightStateChangeOffset("Injury", new Vector2(2f, 5f)).SetOpinionGainMultiplier(0.25f).SetOpinionLossMultiplier(2f).AddSkillModifier("Charisma", -20).AddSkillModifier("Wisdom", -20).SetBattleBuff(new DataBattleBuff("Crazy Murderer").AddStatOffset(BuffStat.Crit, 20)));
        traits.Add("Watched", new DataTrait("Watched", E_TraitType.Special, -2).AddStateLossMultiplier("Fatigue", 0.85f).AddSkillModifier("Stealth", -20).SetDuration(5, 10));
        traits.Add("Forgiving", new DataTrait("Forgiving", E_TraitType.Special, 3).AddStateLossMultiplier("Fatigue", 1.25f).AddStateLossMultiplier("Depression", 1.25f).SetOpinionGainMultiplier(1.25f).SetDuration(5, 10));
        // Two DayFinished chains, to "Insomnia" at 0.05 and "Headache" at 0.2, on top of an XP
        // factor of 0.75.
        traits.Add("Wary", new DataTrait("Wary", E_TraitType.Special, -2).AddXPGainMultiplier(0.75f).AddStateLossMultiplier("Fatigue", 0.85f).AddChainedTrait(E_TraitEvent.DayFinished, "Insomnia", 0.05f).AddChainedTrait(E_TraitEvent.DayFinished, "Headache", 0.2f).SetDuration(3, 7));
        traits.Add("Trusted Friends", new DataTrait("Trusted Friends", E_TraitType.Special, 2).AddSkillCategoryXPGainMultiplier("Concentration", 1.25f).AddStateLossMultiplier("Depression", 1.25f).SetOpinionGainMultiplier(1.25f).SetDuration(5, 10));
        // Raises the loss factor to 1.2 on all five state names, and also chains to "Insomnia"
        // with the small probability 0.03.
        traits.Add("Eirik's Mercy", new DataTrait("Eirik's Mercy", E_TraitType.Special, 4).AddStateLossMultiplier("Depression", 1.2f).AddStateLossMultiplier("Hunger", 1.2f).AddStateLossMultiplier("Injury", 1.2f).AddStateLossMultiplier("Sickness", 1.2f).AddStateLossMultiplier("Fatigue", 1.2f).AddChainedTrait(E_TraitEvent.DayFinished, "Insomnia", 0.03f));
        // Third argument 4, combining the general XP factor 1.2, an opinion gain factor of 1.2, a
        // Depression factor of 0.8 and two +5 skills.
        traits.Add("Virtuous", new DataTrait("Virtuous", E_TraitType.Special, 4).AddXPGainMultiplier(1.2f).SetOpinionGainMultiplier(1.2f).AddStateGainMultiplier("Depression", 0.8f).AddSkillModifier("Charisma", 5).AddSkillModifier("Wisdom", 5));
        // Chains to "Depressed 1", whose SetDuration call uses -1 as its second value, with
        // probability 0.5 each day.
        traits.Add("Heartbroken", new DataTrait("Heartbroken", E_TraitType.Special, -4).AddStateGainMultiplier("Depression", 1.2f).AddStateGainMultiplier("Fatigue", 1.2f).AddSkillCategoryXPGainMultiplier("Endurance", 1.5f).AddChainedTrait(E_TraitEvent.DayFinished, "Depressed 1", 0.5f));
        // Combines a general XP factor of 1.2 with a Concentration category factor of 0.5 on the
        // same trait, so the two XP multipliers point in opposite directions.
        traits.Add("In Love", new DataTrait("In Love", E_TraitType.Special, 4).AddXPGainMultiplier(1.2f).AddSkillCategoryXPGainMultiplier("Concentration", 0.5f).AddStateGainMultiplier("Depression", 0.8f).AddStateLossMultiplier("Fatigue", 1.2f).AddStateGainMultiplier("Hunger", 0.9f));
        // Two night offsets of equal size and opposite sign, (-5, -10) on Depression and (5, 10)
        // on Fatigue.
        traits.Add("Sex Friend", new DataTrait("Sex Friend", E_TraitType.Special, 2).AddNightStateChangeOffset("Depression", new Vector2(-5f, -10f)).AddNightStateChangeOffset("Fatigue", new Vector2(5f, 10f)));
        // The same two chain targets as the Wary entry, "Insomnia" at 0.05 and "Headache" at 0.1,
        // with a Depression loss factor of 0.8.
        traits.Add("Worried", new DataTrait("Worried", E_TraitType.Special, -2).AddStateLossMultiplier("Depression", 0.8f).AddChainedTrait(E_TraitEvent.DayFinished, "Insomnia", 0.05f).AddChainedTrait(E_TraitEvent.DayFinished, "Headache", 0.1f).SetDuration(3, 7));
        traits.Add("Boring", new DataTrait("Boring", E_TraitType.Special, -1).AddSkillModifier("Charisma", -10).SetOpinionGainMultiplier(0.5f).SetDuration(3, 7));
        traits.Add("Serious", new DataTrait("Serious", E_TraitType.Special, 1).AddSkillCategoryXPGainMultiplier("Concentration", 1.25f).AddSkillCategoryXPGainMultiplier("Endurance", 1.25f).SetDuration(3, 7));
        // This entry and the next two use identical calls and arguments under three keys, added in
        // descending tier order. Order of addition has no bearing on looking a key up, so the
        // three are told apart only by name.
        traits.Add("Gossip Girl III", new DataTrait("Gossip Girl III", E_TraitType.Special, -1).AddStateGainMultiplier("Depression", 0.9f).SetOpinionGainMultiplier(0.9f));
        traits.Add("Gossip Girl II", new DataTrait("Gossip Girl II", E_TraitType.Special, -1).AddStateGainMultiplier("Depression", 0.9f).SetOpinionGainMultiplier(0.9f));
        traits.Add("Gossip Girl I", new DataTrait("Gossip Girl I", E_TraitType.Special, -1).AddStateGainMultiplier("Depression", 0.9f).SetOpinionGainMultiplier(0.9f));
        // Three tiers added in descending order, whose numbers scale with the tier: XP factors
        // 0.8, 0.85 and 0.9; Depression offsets (6, 12), (4, 8) and (2, 4); durations (5, 10), (4,
        // 8) and (3, 7); third arguments -3, -2 and -1.
        traits.Add("Rejected III", new DataTrait("Rejected III", E_TraitType.Special, -3).AddXPGainMultiplier(0.8f).AddNightStateChangeOffset("Depression", new Vector2(6f, 12f)).SetDuration(5, 10));
        traits.Add("Rejected II", new DataTrait("Rejected II", E_TraitType.Special, -2).AddXPGainMultiplier(0.85f).AddNightStateChangeOffset("Depression", new Vector2(4f, 8f)).SetDuration(4, 8));
        traits.Add("Rejected I", new DataTrait("Rejected I", E_TraitType.Special, -1).AddXPGainMultiplier(0.9f).AddNightStateChangeOffset("Depression", new Vector2(2f, 4f)).SetDuration(3, 7));
        // This entry and the next are sign mirrors: XP 0.9 against 1.1, three skills at -5 against
        // +5, and third argument -2 against 2.
        traits.Add("Unfaithful Husband", new DataTrait("Unfaithful Husband", E_TraitType.Special, -2).AddXPGainMultiplier(0.9f).AddSkillModifier("Courage", -5).AddSkillModifier("Wisdom", -5).AddSkillModifier("Charisma", -5));
        traits.Add("Faithful Husband", new DataTrait("Faithful Husband", E_TraitType.Special, 2).AddXPGainMultiplier(1.1f).AddSkillModifier("Courage", 5).AddSkillModifier("Wisdom", 5).AddSkillModifier("Charisma", 5));
        traits.Add("Temptation Resisted", new DataTrait("Temptation Resisted", E_TraitType.Special, 1).AddNightStateChangeOffset("Depression", new Vector2(2f, 5f)).AddSkillModifier("Wisdom", 10).AddSkillModifier("Charisma", 10).SetDuration(3, 7));
        traits.Add("Cheater", new DataTrait("Cheater", E_TraitType.Special, -3).AddStateGainMultiplier("Fatigue", 1.15f).AddSkillCategoryXPGainMultiplier("Concentration", 0.75f).AddSkillModifier("Charisma", -10).AddChainedTrait(E_TraitEvent.DayFinished, "Headache", 0.05f));
        // Three +5 physical skills plus a Crit +5 buff, a mix of skill and battle effects on one
        // Special entry.
        traits.Add("Duelist", new DataTrait("Duelist", E_TraitType.Special, 2).AddSkillModifier("Strength", 5).AddSkillModifier("Constitution", 5).AddSkillModifier("Agility", 5).SetBattleBuff(new DataBattleBuff("Duelist").AddStatOffset(BuffStat.Crit, 5)));
        traits.Add("Daughter's Love", new DataTrait("Daughter's Love", E_TraitType.Special, 1).AddNightStateChangeOffset("Depression", new Vector2(-2f, -5f)).SetDuration(3, 7));
        // A skill XP factor of 2 on "Medecine", spelt the same as in the other Medecine entries.
        traits.Add("Sympathetic Healer", new DataTrait("Sympathetic Healer", E_TraitType.Special, 1).AddSkillXPGainMultiplier("Medecine", 2f).AddSkillModifier("Charisma", 5));
        // Chains to "Nausea" on DayFinished with a high probability, 0.5, while timed with
        // SetDuration(4, 8). "Nausea" itself chains onward to "Vomiting".
        traits.Add("Mud Eater", new DataTrait("Mud Eater", E_TraitType.Special, -1).AddChainedTrait(E_TraitEvent.DayFinished, "Nausea", 0.5f).AddSkillModifier("Charisma", -10).SetDuration(4, 8));
        // Two +5 skills and an opinion gain factor of 1.15.
        traits.Add("Persuasive", new DataTrait("Persuasive", E_TraitType.Special, 2).AddSkillModifier("Charisma", 5).AddSkillModifier("Intelligence", 5).SetOpinionGainMultiplier(1.15f));
        traits.Add("Seductress", new DataTrait("Seductress", E_TraitType.Special, 1).AddSkillModifier("Charisma", 5).SetOpinionLossMultiplier(1.15f));
        traits.Add("Brave", new DataTrait("Brave", E_TraitType.Special, 2).AddSkillModifier("Charisma", 5).AddSkillModifier("Courage", 5));
        // Uses the opinion loss setter with 1.5 alongside two +5 skills.
        traits.Add("Master Rebuker", new DataTrait("Master Rebuker", E_TraitType.Special, 1).AddSkillModifier("Courage", 5).AddSkillModifier("Intelligence", 5).SetOpinionLossMultiplier(1.5f));
        traits.Add("Vengeful", new DataTrait("Vengeful", E_TraitType.Special, 2).AddSkillModifier("Courage", 5).AddStateLossMultiplier("Fatigue", 1.25f));
        traits.Add("Trickster", new DataTrait("Trickster", E_TraitType.Special, 1).AddSkillModifier("Intelligence", 5).AddSkillModifier("Stealth", 5));
        // This entry and the next differ only in the Intelligence modifier, 5 against 10, and the
        // third argument, 1 against 2.
        traits.Add("Haggler", new DataTrait("Haggler", E_TraitType.Special, 1).AddSkillModifier("Intelligence", 5));
        traits.Add("Tough Haggler", new DataTrait("Tough Haggler", E_TraitType.Special, 2).AddSkillModifier("Intelligence", 10));
        // This entry and the next mirror each other: loss factors 0.85 against 1.15 on Fatigue and
        // Depression, third argument -2 against 2, and both SetDuration(5, 10).
        traits.Add("Renouncing", new DataTrait("Renouncing", E_TraitType.Special, -2).AddStateLossMultiplier("Fatigue", 0.85f).AddStateLossMultiplier("Depression", 0.85f).SetDuration(5, 10));
        traits.Add("Combative", new DataTrait("Combative", E_TraitType.Special, 2).AddStateLossMultiplier("Fatigue", 1.15f).AddStateLossMultiplier("Depression", 1.15f).SetDuration(5, 10));
        // Sets both a gain and a loss factor for the same two states, gain 2 and loss 0.5, and
        // uses SetDuration(2, 2), whose two values are equal.
        traits.Add("Beaten Up", new DataTrait("Beaten Up", E_TraitType.Special, -3).AddStateGainMultiplier("Fatigue", 2f).AddStateGainMultiplier("Depression", 2f).AddStateLossMultiplier("Fatigue", 0.5f).AddStateLossMultiplier("Depression", 0.5f).SetDuration(2, 2));
        traits.Add("Coward", new DataTrait("Coward", E_TraitType.Special, -2).AddSkillModifier("Courage", -10));
        traits.Add("Murderer", new DataTrait("Murderer", E_TraitType.Special, -2).AddSkillModifier("Charisma", -20).AddNightStateChangeOffset("Depression", new Vector2(2f, 5f)));
        // Sets the loss factor before the gain factor, and both at 1.5; the order of builder calls
        // varies between entries.
        traits.Add("Insults Master", new DataTrait("Insults Master", E_TraitType.Special, 3).SetOpinionLossMultiplier(1.5f).SetOpinionGainMultiplier(1.5f).AddStateGainMultiplier("Depression", 0.9f).SetBattleBuff(new DataBattleBuff("Insults Master").AddStatOffset(BuffStat.HitResist, 10)));
        traits.Add("Black Arts", new DataTrait("Black Arts", E_TraitType.Special, -2).AddStateGainMultiplier("Sickness", 1.25f).AddStateGainMultiplier("Injury", 0.75f).AddSkillModifier("Charisma", -10).AddSkillModifier("Wisdom", 10));
        traits.Add("Timid", new DataTrait("Timid", E_TraitType.Special, -1).AddSkillModifier("Charisma", -10).AddStateGainMultiplier("Depression", 1.25f).SetDuration(2, 5));
        traits.Add("Bad Memory", new DataTrait("Bad Memory", E_TraitType.Special, -1).AddSkillModifier("Intelligence", -10).AddSkillModifier("Wisdom", -10).SetDuration(2, 5));
        // The contest-winner entries each pass third argument 2 and pair one skill or XP effect
        // with either a battle buff or a state factor.
        traits.Add("Courage Contest Winner", new DataTrait("Courage Contest Winner", E_TraitType.Special, 2).AddSkillModifier("Courage", 10).SetBattleBuff(new DataBattleBuff("Courage Contest Winner").AddStatOffset(BuffStat.EffectsResist, 20)));
        traits.Add("Agility Contest Winner", new DataTrait("Agility Contest Winner", E_TraitType.Special, 2).AddSkillModifier("Agility", 10).SetBattleBuff(new DataBattleBuff("Agility Contest Winner").AddStatOffset(BuffStat.Init, 3)));
        traits.Add("Crafting Contest Winner", new DataTrait("Crafting Contest Winner", E_TraitType.Special, 2).AddSkillModifier("Crafting", 10).AddStateGainMultiplier("Fatigue", 0.85f));
        // Two skill XP factors of 2, for "Medecine" and "Gardening", plus a Hunger factor of 0.85.
        traits.Add("Cooking Contest Winner", new DataTrait("Cooking Contest Winner", E_TraitType.Special, 2).AddSkillXPGainMultiplier("Medecine", 2f).AddSkillXPGainMultiplier("Gardening", 2f).AddStateGainMultiplier("Hunger", 0.85f));
        // A category XP factor, an Injury factor of 0.85 and a Hit +5 buff on one trait.
        traits.Add("Hunting Contest Winner", new DataTrait("Hunting Contest Winner", E_TraitType.Special, 2).AddSkillCategoryXPGainMultiplier("Endurance", 1.5f).AddStateGainMultiplier("Injury", 0.85f).SetBattleBuff(new DataBattleBuff("Hunting Contest Winner").AddStatOffset(BuffStat.Hit, 5)));
        traits.Add("Fishing Contest Winner", new DataTrait("Fishing Contest Winner", E_TraitType.Special, 2).AddSkillCategoryXPGainMultiplier("Concentration", 1.5f).AddStateGainMultiplier("Depression", 0.85f));
        // Two skill XP factors of 2, for "Forestry" and "Mining", with a Fatigue factor of 0.85
        // and a DmgMax +1 buff.
        traits.Add("Strength Contest Winner", new DataTrait("Strength Contest Winner", E_TraitType.Special, 2).AddSkillXPGainMultiplier("Forestry", 2f).AddSkillXPGainMultiplier("Mining", 2f).AddStateGainMultiplier("Fatigue", 0.85f).SetBattleBuff(new DataBattleBuff("Strength Contest Winner").AddStatOffset(BuffStat.DmgMax, 1)));
        // A Fatigue night offset of (4, 8) together with a Depression loss factor of 0.85 and
        // Courage -10, timed with SetDuration(3, 5).
        traits.Add("Nightmares", new DataTrait("Nightmares", E_TraitType.Special, -2).AddNightStateChangeOffset("Fatigue", new Vector2(4f, 8f)).AddStateLossMultiplier("Depression", 0.85f).AddSkillModifier("Courage", -10).SetDuration(3, 5));
        // Repeats the next entry's Sickness and Fatigue offsets of (-1, -5), then adds an Injury
        // offset of the same size and a positive Depression offset of (3, 5).
        traits.Add("Freyja's Last Gift", new DataTrait("Freyja's Last Gift", E_TraitType.Special, 3).AddNightStateChangeOffset("Sickness", new Vector2(-1f, -5f)).AddNightStateChangeOffset("Fatigue", new Vector2(-1f, -5f)).AddNightStateChangeOffset("Injury", new Vector2(-1f, -5f)).AddNightStateChangeOffset("Depression", new Vector2(3f, 5f)));
        traits.Add("Freyja's Blessing", new DataTrait("Freyja's Blessing", E_TraitType.Special, 3).AddNightStateChangeOffset("Sickness", new Vector2(-1f, -5f)).AddNightStateChangeOffset("Fatigue", new Vector2(-1f, -5f)));
        // Trades Intelligence +10 against Charisma -10 under third argument -1.
        traits.Add("Greedy", new DataTrait("Greedy", E_TraitType.Special, -1).AddSkillModifier("Intelligence", 10).AddSkillModifier("Charisma", -10));
        traits.Add("Unbeliever", new DataTrait("Unbeliever", E_TraitType.Special, -1).AddSkillModifier("Wisdom", -10).AddStateGainMultiplier("Depression", 0.85f));
        // The opinion gain factor 2 is the largest opinion gain factor in the table, alongside
        // Charisma +20.
        traits.Add("Merciful", new DataTrait("Merciful", E_TraitType.Special, 3).AddSkillModifier("Charisma", 20).SetOpinionGainMultiplier(2f).AddStateGainMultiplier("Depression", 0.75f));
        traits.Add("Altruistic", new DataTrait("Altruistic", E_TraitType.Special, 2).AddSkillModifier("Charisma", 10).SetOpinionGainMultiplier(1.25f).AddStateGainMultiplier("Fatigue", 1.15f).AddStateGainMultiplier("Depression", 0.85f));
        traits.Add("Tricked By Loki", new DataTrait("Tricked By Loki", E_TraitType.Special, -3).AddSkillModifier("Intelligence", -20).AddSkillModifier("Wisdom", -20).AddStateGainMultiplier("Depression", 1.25f));
        // A Sickness factor of 0.9, Constitution +5 and an EffectsResist +20 buff.
        traits.Add("Beer Contest Winner", new DataTrait("Beer Contest Winner", E_TraitType.Special, 2).AddStateGainMultiplier("Sickness", 0.9f).AddSkillModifier("Constitution", 5).SetBattleBuff(new DataBattleBuff("Beer Contest Winner").AddStatOffset(BuffStat.EffectsResist, 20)));
        // One buff with three +5 offsets: Hit, HitResist and Crit.
        traits.Add("Avenger", new DataTrait("Avenger", E_TraitType.Special, 3).AddSkillModifier("Courage", 10).AddStateGainMultiplier("Depression", 0.75f).SetBattleBuff(new DataBattleBuff("Avenger").AddStatOffset(BuffStat.Hit, 5).AddStatOffset(BuffStat.HitResist, 5).AddStatOffset(BuffStat.Crit, 5)));
        traits.Add("Gullible", new DataTrait("Gullible", E_TraitType.Special, -2).AddSkillModifier("Intelligence", -10).AddSkillModifier("Wisdom", -10).AddStateGainMultiplier("Depression", 1.1f));
        traits.Add("Beast Killer", new DataTrait("Beast Killer", E_TraitType.Special, 3).AddSkillModifier("Strength", 5).AddSkillModifier("Constitution", 5).AddSkillModifier("Agility", 5).AddSkillModifier("Courage", 5).SetBattleBuff(new DataBattleBuff("Avenger").AddStatOffset(BuffStat.EffectsResist, 15)));
        // Uses E_TraitType.Special, unlike the numbered poisoned entries, which use Diseases. Its
        // Sickness offset (2, 12) has the widest gap between its two parts of any offset in the
        // table.
        traits.Add("Poisoned", new DataTrait("Poisoned", E_TraitType.Special, -2).AddNightStateChangeOffset("Sickness", new Vector2(2f, 12f)).AddStateGainMultiplier("Injury", 1.25f).SetDuration(5, 10));
        traits.Add("Clever", new DataTrait("Clever", E_TraitType.Special, 1).AddSkillModifier("Intelligence", 10));
        // An opinion gain factor of 0.9 with Charisma -5 and Stealth +10.
        traits.Add("Robber", new DataTrait("Robber", E_TraitType.Special, -1).SetOpinionGainMultiplier(0.9f).AddSkillModifier("Charisma", -5).AddSkillModifier("Stealth", 10));
        traits.Add("Determined", new DataTrait("Determined", E_TraitType.Special, 2).AddStateGainMultiplier("Fatigue", 0.85f).AddSkillModifier("Courage", 15).SetDuration(5, 10));
        // This curse and the two like it further down (the Cannibal and Horse curses) share third
        // argument -2, a 1.15 gain factor and SetDuration(5, 10); they differ in which states they
        // touch.
        traits.Add("Book Curse", new DataTrait("Book Curse", E_TraitType.Special, -2).AddStateGainMultiplier("Depression", 1.15f).AddNightStateChangeOffset("Injury", new Vector2(2f, 5f)).AddNightStateChangeOffset("Depression", new Vector2(2f, 5f)).SetDuration(5, 10));
        // Touches "Hunger" twice, once as a gain factor of 1.15 and once as a night offset of (5,
        // 10).
        traits.Add("Cannibal Curse", new DataTrait("Cannibal Curse", E_TraitType.Special, -2).AddStateGainMultiplier("Hunger", 1.15f).AddNightStateChangeOffset("Hunger", new Vector2(5f, 10f)).SetDuration(5, 10));
        traits.Add("Savior", new DataTrait("Savior", E_TraitType.Special, 2).AddSkillModifier("Courage", 10).AddSkillModifier("Charisma", 10).SetOpinionGainMultiplier(1.15f));
        // Two night offsets of (2, 5), on Sickness and Fatigue, and a Sickness gain factor of
        // 1.15.
        traits.Add("Horse Curse", new DataTrait("Horse Curse", E_TraitType.Special, -2).AddStateGainMultiplier("Sickness", 1.15f).AddNightStateChangeOffset("Sickness", new Vector2(2f, 5f)).AddNightStateChangeOffset("Fatigue", new Vector2(2f, 5f)).SetDuration(5, 10));
        // This entry and the next two each give +20 to one physical skill and a matching buff: Hp
        // 2, HitResist 10 and DmgMin 1 respectively.
        traits.Add("Constitution Master", new DataTrait("Constitution Master", E_TraitType.Special, 2).AddSkillModifier("Constitution", 20).SetBattleBuff(new DataBattleBuff("Constitution Master").AddStatOffset(BuffStat.Hp, 2)));
        traits.Add("Agility Master", new DataTrait("Agility Master", E_TraitType.Special, 2).AddSkillModifier("Agility", 20).SetBattleBuff(new DataBattleBuff("Agility Master").AddStatOffset(BuffStat.HitResist, 10)));
        traits.Add("Strength Master", new DataTrait("Strength Master", E_TraitType.Special, 2).AddSkillModifier("Strength", 20).SetBattleBuff(new DataBattleBuff("Strength Master").AddStatOffset(BuffStat.DmgMin, 1)));
        // This entry and the next share Courage +20 and third argument 4 but invert several
        // factors. Here Injury and Sickness get 0.75 and Depression 1.5; there Injury and Sickness
        // get 1.15 and Depression 0.5.
        traits.Add("Volcano Killer", new DataTrait("Volcano Killer", E_TraitType.Special, 4).AddSkillModifier("Courage", 20).AddStateGainMultiplier("Injury", 0.75f).AddStateGainMultiplier("Sickness", 0.75f).AddStateGainMultiplier("Hunger", 0.75f).AddStateGainMultiplier("Depression", 1.5f).AddStateGainMultiplier("Fatigue", 0.75f));
        traits.Add("Volcano Survivor", new DataTrait("Volcano Survivor", E_TraitType.Special, 4).AddSkillModifier("Courage", 20).AddStateGainMultiplier("Injury", 1.15f).AddStateGainMultiplier("Sickness", 1.15f).AddStateGainMultiplier("Hunger", 0.75f).AddStateGainMultiplier("Depression", 0.5f).AddStateGainMultiplier("Fatigue", 0.75f));
        // Raises loss factors to 1.1 on all five states. The next entry lowers gain factors to 0.9
        // on the same five. Both use SetDuration(10, 20), the longest duration pair in the table.
        traits.Add("Ancestor's Blessing", new DataTrait("Ancestor's Blessing", E_TraitType.Special, 3).AddStateLossMultiplier("Injury", 1.1f).AddStateLossMultiplier("Sickness", 1.1f).AddStateLossMultiplier("Hunger", 1.1f).AddStateLossMultiplier("Depression", 1.1f).AddStateLossMultiplier("Fatigue", 1.1f).SetDuration(10, 20));
        traits.Add("Dawn's Blessing", new DataTrait("Dawn's Blessing", E_TraitType.Special, 3).AddStateGainMultiplier("Injury", 0.9f).AddStateGainMultiplier("Sickness", 0.9f).AddStateGainMultiplier("Hunger", 0.9f).AddStateGainMultiplier("Depression", 0.9f).AddStateGainMultiplier("Fatigue", 0.9f).SetDuration(10, 20));
        traits.Add("Annoyed", new DataTrait("Annoyed", E_TraitType.Special, -1).SetOpinionGainMultiplier(0.75f).SetDuration(3, 7));
        // Skill XP factors of 3, the largest skill XP multipliers here, on two skills, plus a
        // general XP factor of 1.25. The next entry follows the same shape on two other skills.
        traits.Add("Mimir's Blessing", new DataTrait("Mimir's Blessing", E_TraitType.Special, 3).AddSkillXPGainMultiplier("Courage", 3f).AddSkillXPGainMultiplier("Exploration", 3f).AddXPGainMultiplier(1.25f));
        traits.Add("Awakened Mind", new DataTrait("Awakened Mind", E_TraitType.Special, 3).AddSkillXPGainMultiplier("Intelligence", 3f).AddSkillXPGainMultiplier("Wisdom", 3f).AddXPGainMultiplier(1.25f));
        traits.Add("Explorer", new DataTrait("Explorer", E_TraitType.Special, 1).AddSkillModifier("Exploration", 10));
        // Two negative night offsets of (-2, -5) with 0.75 gain factors on Injury and Fatigue,
        // against a Sickness gain factor of 1.25.
        traits.Add("Sowilo Blessing", new DataTrait("Sowilo Blessing", E_TraitType.Special, 3).AddNightStateChangeOffset("Injury", new Vector2(-2f, -5f)).AddNightStateChangeOffset("Fatigue", new Vector2(-2f, -5f)).AddStateGainMultiplier("Injury", 0.75f).AddStateGainMultiplier("Fatigue", 0.75f).AddStateGainMultiplier("Sickness", 1.25f).SetDuration(10, 20));
        traits.Add("Builder", new DataTrait("Builder", E_TraitType.Special, 1).AddSkillModifier("Crafting", 10));
        // The Depression offset (-8, -16) has the largest size of any night offset in the table;
        // it comes with an opinion gain factor of 1.5 and SetDuration(10, 20).
        traits.Add("Wunjo Blessing", new DataTrait("Wunjo Blessing", E_TraitType.Special, 3).AddNightStateChangeOffset("Depression", new Vector2(-8f, -16f)).SetOpinionGainMultiplier(1.5f).SetDuration(10, 20));
        // An Endurance category factor of 0.75, timed with SetDuration(3, 7).
        traits.Add("Weak", new DataTrait("Weak", E_TraitType.Special, -1).AddSkillCategoryXPGainMultiplier("Endurance", 0.75f).SetDuration(3, 7));
        traits.Add("Big Heart", new DataTrait("Big Heart", E_TraitType.Special, 1).SetOpinionLossMultiplier(0.85f));
        traits.Add("Unselfish", new DataTrait("Unselfish", E_TraitType.Special, 1).SetOpinionGainMultiplier(1.15f));
        traits.Add("Observant", new DataTrait("Observant", E_TraitType.Special, 2).AddSkillModifier("Scavenging", 10).AddSkillModifier("Exploration", 10));
        traits.Add("Respectful", new DataTrait("Respectful", E_TraitType.Special, 1).AddSkillModifier("Wisdom", 5).AddStateGainMultiplier("Depression", 0.9f));
        // Combines a 0.5 Hunger gain factor with penalties on Courage and Depression.
        traits.Add("Traumatized", new DataTrait("Traumatized", E_TraitType.Special, -2).AddSkillModifier("Courage", -15).AddStateGainMultiplier("Depression", 1.25f).AddStateGainMultiplier("Hunger", 0.5f).AddNightStateChangeOffset("Depression", new Vector2(2f, 5f)).SetDuration(5, 10));
        traits.Add("Treasure Hunter", new DataTrait("Treasure Hunter", E_TraitType.Special, 1).AddSkillXPGainMultiplier("Exploration", 2f).AddSkillXPGainMultiplier("Scavenging", 2f));
        traits.Add("Spirits Wisdom", new DataTrait("Spirits Wisdom", E_TraitType.Special, 1).AddSkillXPGainMultiplier("Intelligence", 1.2f).AddSkillXPGainMultiplier("Wisdom", 1.2f));
        // Two DayFinished chains at 0.1, to "Sneezing" and "Coughing", both defined in the
        // Diseases section.
        traits.Add("Cold", new DataTrait("Cold", E_TraitType.Special, -1).AddNightStateChangeOffset("Sickness", new Vector2(2f, 5f)).AddChainedTrait(E_TraitEvent.DayFinished, "Sneezing", 0.1f).AddChainedTrait(E_TraitEvent.DayFinished, "Coughing", 0.1f).SetDuration(3, 7));
        // Declared with E_TraitType.Wounds even though it sits outside the Wounds section. The
        // category comes from the constructor argument, not from where the entry appears, and the
        // section comments only group lines for reading.
        traits.Add("Chilblains", new DataTrait("Chilblains", E_TraitType.Wounds, -1).AddNightStateChangeOffset("Fatigue", new Vector2(2f, 5f)).SetDuration(3, 7));
        traits.Add("Terrified", new DataTrait("Terrified", E_TraitType.Special, -2).AddSkillModifier("Courage", -15).SetDuration(3, 7));
        traits.Add("Patient", new DataTrait("Patient", E_TraitType.Special, 1).AddSkillCategoryXPGainMultiplier("Concentration", 1.25f).SetDuration(3, 7));
        // SetDuration comes before SetBattleBuff here, the reverse of many other entries. Because
        // the two calls act on the trait chain at the same level, their order in the chain is not
        // tied to the buff.
        traits.Add("Berserk", new DataTrait("Berserk", E_TraitType.Special, 3).AddStateGainMultiplier("Fatigue", 0.75f).AddStateGainMultiplier("Depression", 0.75f).AddStateGainMultiplier("Injury", 1.5f).SetDuration(3, 7).SetBattleBuff(new DataBattleBuff("Berserk").AddStatOffset(BuffStat.DmgMax, 1)));
        // Another E_TraitType.Wounds entry outside the Wounds section, with Agility -10 and
        // SetDuration(5, 10).
        traits.Add("Cracked Limb", new DataTrait("Cracked Limb", E_TraitType.Wounds, -1).AddSkillModifier("Agility", -10).SetDuration(5, 10));
        traits.Add("Torturer", new DataTrait("Torturer", E_TraitType.Special, -1).SetOpinionGainMultiplier(0.75f).AddSkillModifier("Charisma", -5).AddNightStateChangeOffset("Depression", new Vector2(-2f, -5f)).SetDuration(5, 10));
        // Three burn tiers with Charisma -15, -10 and -5, Injury offsets (4, 8), (2, 5) and (1,
        // 3), and third arguments -3, -2 and -1; the lightest tier has the shorter SetDuration(3,
        // 7).
        traits.Add("Thick Burn", new DataTrait("Thick Burn", E_TraitType.Wounds, -3).AddSkillModifier("Charisma", -15).AddNightStateChangeOffset("Injury", new Vector2(4f, 8f)).SetDuration(5, 10));
        traits.Add("Deep Burn", new DataTrait("Deep Burn", E_TraitType.Wounds, -2).AddSkillModifier("Charisma", -10).AddNightStateChangeOffset("Injury", new Vector2(2f, 5f)).SetDuration(5, 10));
        traits.Add("Superficial Burn", new DataTrait("Superficial Burn", E_TraitType.Wounds, -1).AddSkillModifier("Charisma", -5).AddNightStateChangeOffset("Injury", new Vector2(1f, 3f)).SetDuration(3, 7));
        // A Wounds entry affecting "Hunger" through a night offset of (2, 5) rather than Injury.
        traits.Add("Broken Teeth", new DataTrait("Broken Teeth", E_TraitType.Wounds, -2).AddNightStateChangeOffset("Hunger", new Vector2(2f, 5f)).SetDuration(5, 10));
        traits.Add("Bruises", new DataTrait("Bruises", E_TraitType.Wounds, -1).AddNightStateChangeOffset("Injury", new Vector2(1f, 3f)).SetDuration(2, 5));
        traits.Add("Poet", new DataTrait("Poet", E_TraitType.Special, 1).AddSkillModifier("Wisdom", 5).AddSkillModifier("Charisma", 5));
        // A Charisma skill XP factor of 3 and a Depression offset of (-4, -8), timed with
        // SetDuration(6, 12).
        traits.Add("Bragi's Blessing", new DataTrait("Bragi's Blessing", E_TraitType.Special, 2).AddSkillXPGainMultiplier("Charisma", 3f).AddNightStateChangeOffset("Depression", new Vector2(-4f, -8f)).SetDuration(6, 12));
        traits.Add("Deaf", new DataTrait("Deaf", E_TraitType.Special, -1).AddSkillModifier("Stealth", -10).AddSkillModifier("Hunting", -10).SetDuration(5, 10));
        traits.Add("Smelly", new DataTrait("Smelly", E_TraitType.Special, -1).AddSkillModifier("Charisma", -10).SetDuration(2, 5));
        traits.Add("Supple", new DataTrait("Supple", E_TraitType.Special, 1).AddSkillModifier("Agility", 5));
        traits.Add("Limping", new DataTrait("Limping", E_TraitType.Special, -1).AddSkillModifier("Agility", -5));
        traits.Add("Knotmaster", new DataTrait("Knotmaster", E_TraitType.Special, 1).AddSkillModifier("Crafting", 5));
        traits.Add("Stoneskin", new DataTrait("Stoneskin", E_TraitType.Special, 1).AddSkillModifier("Constitution", 5));
        // Uses E_TraitType.Special while carrying an Injury night offset like the wound entries;
        // the category is simply the constructor argument.
        traits.Add("Lacerations", new DataTrait("Lacerations", E_TraitType.Special, -2).AddNightStateChangeOffset("Injury", new Vector2(2f, 5f)).SetDuration(3, 7));
        traits.Add("Afraid", new DataTrait("Afraid", E_TraitType.Special, -1).AddSkillModifier("Courage", -5).SetDuration(2, 5));
        traits.Add("Blessed", new DataTrait("Blessed", E_TraitType.Special, 1).AddXPGainMultiplier(1.25f));
        traits.Add("Cursed", new DataTrait("Cursed", E_TraitType.Special, -1).AddXPGainMultiplier(0.9f));
        traits.Add("Arachnophobia", new DataTrait("Arachnophobia", E_TraitType.Special, -1).AddSkillModifier("Courage", -5));
        // Two -5 skill modifiers under third argument -1, with no duration.
        traits.Add("Pyromaniac", new DataTrait("Pyromaniac", E_TraitType.Special, -1).AddSkillModifier("Forestry", -5).AddSkillModifier("Harvesting", -5));
        traits.Add("Grave Digger", new DataTrait("Grave Digger", E_TraitType.Special, 1).AddSkillModifier("Scavenging", 5));
        // Pairs a penalising Depression offset with Exploration +10 under third argument -1.
        traits.Add("Claustrophobia", new DataTrait("Claustrophobia", E_TraitType.Special, -1).AddNightStateChangeOffset("Depression", new Vector2(2f, 5f)).AddSkillModifier("Exploration", 10));
        traits.Add("Heartless", new DataTrait("Heartless", E_TraitType.Special, -1).SetOpinionGainMultiplier(0.85f));
        traits.Add("Allergies", new DataTrait("Allergies", E_TraitType.Special, -1).AddStateGainMultiplier("Fatigue", 1.05f).AddStateGainMultiplier("Depression", 1.05f).SetDuration(3, 8));
        // Charisma -20 for a short time, SetDuration(2, 5), twice the penalty of the earlier
        // Smelly entry with the same duration.
        traits.Add("Stinky", new DataTrait("Stinky", E_TraitType.Special, -1).AddSkillModifier("Charisma", -20).SetDuration(2, 5));
        // Two -20 skill modifiers, for "Exploration" and "Scavenging".
        traits.Add("Blinded", new DataTrait("Blinded", E_TraitType.Special, -1).AddSkillModifier("Exploration", -20).AddSkillModifier("Scavenging", -20).SetDuration(2, 5));
        traits.Add("Wise", new DataTrait("Wise", E_TraitType.Special, 1).AddSkillModifier("Wisdom", 10));
        traits.Add("Iron Will", new DataTrait("Iron Will", E_TraitType.Special, 1).AddStateGainMultiplier("Depression", 0.9f));
        traits.Add("Riddle Solver", new DataTrait("Riddle Solver", E_TraitType.Special, 1).AddStateGainMultiplier("Depression", 0.9f).AddSkillModifier("Wisdom", 5).AddSkillModifier("Intelligence", 5).SetDuration(2, 5));
        // Two +5 skills and an opinion gain factor of 0.85 under a negative third argument.
        traits.Add("Inquisitive", new DataTrait("Inquisitive", E_TraitType.Special, -1).AddSkillModifier("Exploration", 5).AddSkillModifier("Scavenging", 5).SetOpinionGainMultiplier(0.85f));
        traits.Add("Liar", new DataTrait("Liar", E_TraitType.Special, -1).AddSkillModifier("Courage", -5));
        traits.Add("Bastard", new DataTrait("Bastard", E_TraitType.Special, -1).SetOpinionGainMultiplier(0.85f));
        traits.Add("Scared", new DataTrait("Scared", E_TraitType.Special, -1).AddSkillModifier("Courage", -10).SetDuration(2, 5));
        // A separate key from "Daughter's Love" added earlier. Both carry the same Depression
        // offset of (-2, -5) but differ in duration, (2, 5) here against (3, 7) there.
        traits.Add("Daughter Love", new DataTrait("Daughter Love", E_TraitType.Special, 1).AddNightStateChangeOffset("Depression", new Vector2(-2f, -5f)).SetDuration(2, 5));
        traits.Add("Guilt", new DataTrait("Guilt", E_TraitType.Special, -1).AddNightStateChangeOffset("Depression", new Vector2(2f, 5f)).SetDuration(2, 5));
        traits.Add("Resolute", new DataTrait("Resolute", E_TraitType.Special, 1).AddSkillCategoryXPGainMultiplier("Concentration", 1.1f).SetDuration(2, 5));
        traits.Add("Upset", new DataTrait("Upset", E_TraitType.Special, -1).AddSkillCategoryXPGainMultiplier("Concentration", 0.9f).SetDuration(2, 5));
        traits.Add("Secretive", new DataTrait("Secretive", E_TraitType.Special, -1).SetOpinionGainMultiplier(0.8f).AddSkillModifier("Stealth", 10));
        // A Special entry whose only effect is a Crit +5 buff.
        traits.Add("Spirit of Revenge", new DataTrait("Spirit of Revenge", E_TraitType.Special, 2).SetBattleBuff(new DataBattleBuff("Spirit of Revenge").AddStatOffset(BuffStat.Crit, 5)));
        traits.Add("Nosy", new DataTrait("Nosy", E_TraitType.Special, 1).AddSkillModifier("Exploration", 10).SetDuration(2, 5));
        // The DataBattleBuff name need not equal the trait key: here the buff is named "Gi". The
        // entries after it use short buff names too. Keys are case-sensitive, so "Gi Training" and
        // "Yuuki training" must be looked up with exactly this casing.
        traits.Add("Gi Training", new DataTrait("Gi Training", E_TraitType.Special, 2).AddSkillXPGainMultiplier("Wisdom", 2f).SetBattleBuff(new DataBattleBuff("Gi").AddStatOffset(BuffStat.HitResist, 10)));
        // Pairs a Courage skill XP factor of 2 with an Hp 2 buff.
        traits.Add("Yuuki training", new DataTrait("Yuuki training", E_TraitType.Special, 2).AddSkillXPGainMultiplier("Courage", 2f).SetBattleBuff(new DataBattleBuff("Yuuki").AddStatOffset(BuffStat.Hp, 2)));
        traits.Add("Jin Training", new DataTrait("Jin Training", E_TraitType.Special, 2).AddSkillXPGainMultiplier("Charisma", 2f).SetBattleBuff(new DataBattleBuff("Jin").AddStatOffset(BuffStat.Hit, 5)));
        traits.Add("Rei training", new DataTrait("Rei training", E_TraitType.Special, 2).AddSkillXPGainMultiplier("Intelligence", 2f).SetBattleBuff(new DataBattleBuff("Rei").AddStatOffset(BuffStat.Crit, 5)));
        // The only entry of these trainings without a skill XP factor; it sets an opinion gain
        // factor of 1.25 and a DmgMax +1 buff instead.
        traits.Add("Makoto training", new DataTrait("Makoto training", E_TraitType.Special, 2).SetOpinionGainMultiplier(1.25f).SetBattleBuff(new DataBattleBuff("Makoto").AddStatOffset(BuffStat.DmgMax, 1)));
        // Its only effect is an Ap +1 buff.
        traits.Add("Bushido Apprentice", new DataTrait("Bushido Apprentice", E_TraitType.Special, 2).SetBattleBuff(new DataBattleBuff("Bushido").AddStatOffset(BuffStat.Ap, 1)));
        traits.Add("Flirty", new DataTrait("Flirty", E_TraitType.Special, 1).AddStateGainMultiplier("Depression", 0.85f).SetDuration(2, 5));
        traits.Add("Pampered", new DataTrait("Pampered", E_TraitType.Special, 1).AddStateGainMultiplier("Fatigue", 0.85f).SetDuration(3, 6));
        traits.Add("Lazy", new DataTrait("Lazy", E_TraitType.Special, -1).AddSkillCategoryXPGainMultiplier("Endurance", 0.75f));
        // A Fatigue gain factor of 1.1 together with an opinion gain factor of 1.25.
        traits.Add("Good Will", new DataTrait("Good Will", E_TraitType.Special, 1).AddStateGainMultiplier("Fatigue", 1.1f).SetOpinionGainMultiplier(1.25f));
        traits.Add("Tribe Mother", new DataTrait("Tribe Mother", E_TraitType.Special, 1).AddSkillModifier("Cooking", 10).SetOpinionGainMultiplier(1.25f));
        traits.Add("Spirit Ward", new DataTrait("Spirit Ward", E_TraitType.Special, 1).AddStateGainMultiplier("Depression", 0.85f).AddSkillModifier("Courage", 10).SetDuration(2, 5));
        // Builds its buff under the name "Excited 1", the same name and Init +2 offset that the
        // "Excited 1" entry in the Diseases section gives its own buff. The durations differ: (2,
        // 5) here against (2, -1) there.
        traits.Add("Excited", new DataTrait("Excited", E_TraitType.Special, 1).AddNightStateChangeOffset("Depression", new Vector2(-4f, -8f)).SetBattleBuff(new DataBattleBuff("Excited 1").AddStatOffset(BuffStat.Init, 2)).SetDuration(2, 5));
        traits.Add("Guilty Feeling", new DataTrait("Guilty Feeling", E_TraitType.Special, -1).AddNightStateChangeOffset("Depression", new Vector2(2f, 5f)).SetDuration(2, 5));
        traits.Add("Confused", new DataTrait("Confused", E_TraitType.Special, -1).AddXPGainMultiplier(0.75f).SetDuration(2, 5));
        traits.Add("Battle Training", new DataTrait("Battle Training", E_TraitType.Special, 1).SetBattleBuff(new DataBattleBuff("Battle Training").AddStatOffset(BuffStat.Hit, 10)));
        traits.Add("Tolerant", new DataTrait("Tolerant", E_TraitType.Special, 1).AddSkillModifier("Wisdom", 5).AddSkillModifier("Intelligence", 5));
        // A helpful Fatigue offset of (-2, -5) with an opinion gain factor of 0.5 under third
        // argument -1.
        traits.Add("Loud Snorer", new DataTrait("Loud Snorer", E_TraitType.Special, -1).AddNightStateChangeOffset("Fatigue", new Vector2(-2f, -5f)).SetOpinionGainMultiplier(0.5f).SetDuration(2, 5));
        traits.Add("Herbs Knowledge", new DataTrait("Herbs Knowledge", E_TraitType.Special, 1).AddSkillModifier("Harvesting", 5).AddSkillModifier("Medecine", 5));
        traits.Add("Strong Will", new DataTrait("Strong Will", E_TraitType.Special, 1).AddStateGainMultiplier("Fatigue", 0.85f).AddStateGainMultiplier("Depression", 0.85f).SetDuration(3, 8));
        traits.Add("Weak Will", new DataTrait("Weak Will", E_TraitType.Special, -1).AddStateGainMultiplier("Fatigue", 1.25f).AddStateGainMultiplier("Depression", 1.25f).SetDuration(3, 8));
        traits.Add("Dizzy", new DataTrait("Dizzy", E_TraitType.Special, -1).AddSkillCategoryXPGainMultiplier("Concentration", 0.75f).SetDuration(3, 8));
        // This entry and the next mirror each other on Hunger gain, 0.75 against 1.25, with
        // SetDuration(3, 8) on both.
        traits.Add("Bones Blessing", new DataTrait("Bones Blessing", E_TraitType.Special, 1).AddStateGainMultiplier("Hunger", 0.75f).SetDuration(3, 8));
        traits.Add("Bones Curse", new DataTrait("Bones Curse", E_TraitType.Special, -1).AddStateGainMultiplier("Hunger", 1.25f).SetDuration(3, 8));
        traits.Add("Cave Explorer", new DataTrait("Cave Explorer", E_TraitType.Special, 1).AddSkillModifier("Exploration", 10));
        // The last entry of the story section; the wound entries that follow are grouped by
        // E_TraitType.Wounds.
        traits.Add("Smooth Skin", new DataTrait("Smooth Skin", E_TraitType.Special, 1).AddSkillModifier("Charisma", 10));

        // Wounds
        traits.Add("Sprained Foot", new DataTrait("Sprained Foot", E_TraitType.Wounds, -1).AddSkillModifier("Agility", -10).AddSkillModifier("Exploration", -10).SetBattleBuff(new DataBattleBuff("Sprained Foot").AddStatOffset(BuffStat.HitResist, -5).AddStatOffset(BuffStat.Init, -1).SetIsDebuff()).SetHealProbability(0.75f).SetDuration(2, 3));
        // Constitution -20 with a DmgResist -1 debuff and a heal probability of 0.4, lower than
        // the 0.75 of the entry above.
        traits.Add("Broken Ribs", new DataTrait("Broken Ribs", E_TraitType.Wounds, -2).AddNightStateChangeOffset("Injury", new Vector2(1f, 2f)).AddSkillModifier("Constitution", -20).SetBattleBuff(new DataBattleBuff("Broken Ribs").AddStatOffset(BuffStat.DmgResist, -1).SetIsDebuff()).SetHealProbability(0.4f).SetDuration(2, 5));
        // Mixes a state factor, a Hunger loss factor of 0.9, with two resistance penalties on its
        // debuff buff.
        traits.Add("Broken Jaw", new DataTrait("Broken Jaw", E_TraitType.Wounds, -1).AddSkillModifier("Charisma", -10).AddStateLossMultiplier("Hunger", 0.9f).SetBattleBuff(new DataBattleBuff("Broken Jaw").AddStatOffset(BuffStat.CritResist, -5).AddStatOffset(BuffStat.EffectsResist, -15).SetIsDebuff()).SetHealProbability(0.6f).SetDuration(2, 5));
        // This entry and the next share third argument -2, an Injury offset of (1, 2), heal
        // probability 0.4 and SetDuration(3, 5), and differ in which skills and stats they lower.
        traits.Add("Fractured Leg", new DataTrait("Fractured Leg", E_TraitType.Wounds, -2).AddNightStateChangeOffset("Injury", new Vector2(1f, 2f)).AddSkillModifier("Agility", -20).AddSkillModifier("Exploration", -20).SetBattleBuff(new DataBattleBuff("Fractured Leg").AddStatOffset(BuffStat.HitResist, -15).AddStatOffset(BuffStat.Init, -2).SetIsDebuff()).SetHealProbability(0.4f).SetDuration(3, 5));
        traits.Add("Fractured Arm", new DataTrait("Fractured Arm", E_TraitType.Wounds, -2).AddNightStateChangeOffset("Injury", new Vector2(1f, 2f)).AddSkillModifier("Strength", -20).AddSkillModifier("Forestry", -10).AddSkillModifier("Mining", -10).SetBattleBuff(new DataBattleBuff("Fractured Arm").AddStatOffset(BuffStat.Hit, -15).AddStatOffset(BuffStat.DmgMin, -1).SetIsDebuff()).SetHealProbability(0.4f).SetDuration(3, 5));
        // Two debuff offsets, DmgMin -1 and Crit -5, with a heal probability of 0.5.
        traits.Add("Dislocated Shoulder", new DataTrait("Dislocated Shoulder", E_TraitType.Wounds, -1).AddSkillModifier("Strength", -10).SetBattleBuff(new DataBattleBuff("Dislocated Shoulder").AddStatOffset(BuffStat.DmgMin, -1).AddStatOffset(BuffStat.Crit, -5).SetIsDebuff()).SetHealProbability(0.5f).SetDuration(3, 5));
        traits.Add("Crushed Fingers", new DataTrait("Crushed Fingers", E_TraitType.Wounds, -1).AddSkillModifier("Cooking", -10).AddSkillModifier("Crafting", -10).SetBattleBuff(new DataBattleBuff("Crushed Fingers").AddStatOffset(BuffStat.DmgMax, -1).AddStatOffset(BuffStat.Hit, -5).SetIsDebuff()).SetHealProbability(0.5f).SetDuration(2, 5));
        traits.Add("Back Pain", new DataTrait("Back Pain", E_TraitType.Wounds, -1).AddNightStateChangeOffset("Injury", new Vector2(1f, 2f)).AddSkillModifier("Constitution", -10).SetBattleBuff(new DataBattleBuff("Back Pain").AddStatOffset(BuffStat.HitResist, -10).SetIsDebuff()).SetHealProbability(0.5f).SetDuration(2, 7));
        // Chains on E_TraitEvent.Ended rather than DayFinished, naming "Horrible Scars" with
        // probability 0.1. The other chained entries in this section use DayFinished. The chain
        // call sits between SetHealProbability and SetDuration on the trait chain.
        traits.Add("Head Injury", new DataTrait("Head Injury", E_TraitType.Wounds, -2).AddNightStateChangeOffset("Injury", new Vector2(2f, 3f)).AddSkillModifier("Intelligence", -10).AddXPGainMultiplier(0.75f).SetBattleBuff(new DataBattleBuff("Head Injury").AddStatOffset(BuffStat.EffectsResist, -20).AddStatOffset(BuffStat.Hp, -1).SetIsDebuff()).SetHealProbability(0.5f).AddChainedTrait(E_TraitEvent.Ended, "Horrible Scars", 0.1f).SetDuration(2, 7));
        // Uses both event kinds: "Horrible Scars" at 0.25 on Ended and "Insanity" at 0.05 on
        // DayFinished. The heal probability of 0.25 is the lowest among the timed wounds.
        traits.Add("Head Trauma", new DataTrait("Head Trauma", E_TraitType.Wounds, -3).AddNightStateChangeOffset("Injury", new Vector2(2f, 4f)).AddSkillModifier("Intelligence", -20).AddXPGainMultiplier(0.5f).SetBattleBuff(new DataBattleBuff("Head Trauma").AddStatOffset(BuffStat.Hit, -10).AddStatOffset(BuffStat.HitResist, -20).AddStatOffset(BuffStat.Hp, -2).SetIsDebuff()).SetHealProbability(0.25f).AddChainedTrait(E_TraitEvent.Ended, "Horrible Scars", 0.25f).AddChainedTrait(E_TraitEvent.DayFinished, "Insanity", 0.05f).SetDuration(3, 8));
        // SetBattleBuff comes last in this chain, after SetDuration; the buff still carries
        // SetIsDebuff inside its own parentheses.
        traits.Add("Black Eye", new DataTrait("Black Eye", E_TraitType.Wounds, -1).AddSkillModifier("Scavenging", -20).AddSkillModifier("Charisma", -10).SetHealProbability(0.5f).SetDuration(2, 7).SetBattleBuff(new DataBattleBuff("Black Eye").AddStatOffset(BuffStat.Hit, -5).SetIsDebuff()));
        traits.Add("Pierced Ear-Drum", new DataTrait("Pierced Ear-Drum", E_TraitType.Wounds, -1).AddSkillModifier("Hunting", -20).SetBattleBuff(new DataBattleBuff("Pierced Ear-Drum").AddStatOffset(BuffStat.Hit, -10).SetIsDebuff()).SetHealProbability(0.5f).SetDuration(2, 10));
        // The target of the Ended chains above. It has no duration, heal probability or buff, only
        // Charisma -20.
        traits.Add("Horrible Scars", new DataTrait("Horrible Scars", E_TraitType.Wounds, -1).AddSkillModifier("Charisma", -20));
        // Chains each day to "Purulent Wound" at 0.25. Bleeding is itself the DayFinished target
        // of the three wound tiers at the end of this section.
        traits.Add("Bleeding", new DataTrait("Bleeding", E_TraitType.Wounds, -2).AddNightStateChangeOffset("Injury", new Vector2(2f, 5f)).AddChainedTrait(E_TraitEvent.DayFinished, "Purulent Wound", 0.25f).SetBattleBuff(new DataBattleBuff("Bleeding").AddStatOffset(BuffStat.DmgResist, -1).AddStatOffset(BuffStat.CritResist, -10).SetIsDebuff()).SetHealProbability(0.75f).SetDuration(2, 7));
        // Two night offsets of (2, 4), on Injury and Sickness, so this wound also raises a
        // disease-type state.
        traits.Add("Purulent Wound", new DataTrait("Purulent Wound", E_TraitType.Wounds, -2).AddNightStateChangeOffset("Injury", new Vector2(2f, 4f)).AddNightStateChangeOffset("Sickness", new Vector2(2f, 4f)).SetBattleBuff(new DataBattleBuff("Purulent Wound").AddStatOffset(BuffStat.DmgResist, -1).SetIsDebuff()).SetHealProbability(0.5f).SetDuration(3, 10));
        // The three wound tiers scale together. Injury offsets are (2, 5), (4, 8) and (6, 12);
        // skill penalties -10, -20 and -30; Bleeding chances 0.1, 0.25 and 0.5; heal probabilities
        // 0.65, 0.45 and 0.25; Hp -2, -4 and -5. None of the three calls SetDuration.
        traits.Add("Small Wound", new DataTrait("Small Wound", E_TraitType.Wounds, -2).AddNightStateChangeOffset("Injury", new Vector2(2f, 5f)).AddSkillModifier("Strength", -10).AddSkillModifier("Agility", -10).AddSkillModifier("Constitution", -10).AddChainedTrait(E_TraitEvent.DayFinished, "Bleeding", 0.1f).SetHealProbability(0.65f).SetBattleBuff(new DataBattleBuff("Small Wound").AddStatOffset(BuffStat.Hp, -2).SetIsDebuff()));
        traits.Add("Bad Wound", new DataTrait("Bad Wound", E_TraitType.Wounds, -3).AddNightStateChangeOffset("Injury", new Vector2(4f, 8f)).AddSkillModifier("Strength", -20).AddSkillModifier("Agility", -20).AddSkillModifier("Constitution", -20).AddChainedTrait(E_TraitEvent.DayFinished, "Bleeding", 0.25f).SetBattleBuff(new DataBattleBuff("Bad Wound").AddStatOffset(BuffStat.Hp, -4).SetIsDebuff()).SetHealProbability(0.45f));
        // The top tier alone adds Ap -2 to its Hp -5 debuff, giving the table's largest Ap
        // penalty.
        traits.Add("Deadly Wound", new DataTrait("Deadly Wound", E_TraitType.Wounds, -4).AddNightStateChangeOffset("Injury", new Vector2(6f, 12f)).AddSkillModifier("Strength", -30).AddSkillModifier("Agility", -30).AddSkillModifier("Constitution", -30).AddChainedTrait(E_TraitEvent.DayFinished, "Bleeding", 0.5f).SetBattleBuff(new DataBattleBuff("Deadly Wound").AddStatOffset(BuffStat.Ap, -2).AddStatOffset(BuffStat.Hp, -5).SetIsDebuff()).SetHealProbability(0.25f));

        // Dehydration
        traits.Add("Dehydration 1", new DataTrait("Dehydration 1", E_TraitType.Dehydration, -1).AddStateGainMultiplier("Fatigue", 1.2f).AddNightStateChangeOffset("Sickness", new Vector2(0f, 2f)).SetHealProbability(0f).SetBattleBuff(new DataBattleBuff("Dehydration 1").AddStatOffset(BuffStat.Init, -2).SetIsDebuff()));
        traits.Add("Dehydration 2", new DataTrait("Dehydration 2", E_TraitType.Dehydration, -2).AddStateGainMultiplier("Fatigue", 1.3f).AddNightStateChangeOffset("Sickness", new Vector2(2f, 4f)).SetHealProbability(0f).SetBattleBuff(new DataBattleBuff("Dehydration 2").AddStatOffset(BuffStat.Init, -2).AddStatOffset(BuffStat.Hit, -10).SetIsDebuff()));
        // The call order differs here, with SetHealProbability after SetBattleBuff, but the same
        // heal probability of 0 is passed.
        traits.Add("Dehydration 3", new DataTrait("Dehydration 3", E_TraitType.Dehydration, -3).AddStateGainMultiplier("Fatigue", 1.4f).AddNightStateChangeOffset("Sickness", new Vector2(3f, 6f)).SetBattleBuff(new DataBattleBuff("Dehydration 3").AddStatOffset(BuffStat.Init, -3).AddStatOffset(BuffStat.Hit, -15).AddStatOffset(BuffStat.DmgMax, -1).SetIsDebuff()).SetHealProbability(0f));
        // The top tier consists of only its category, third argument -4 and a heal probability of
        // 0, with no skill, state or buff effect.
        traits.Add("Dehydration 4", new DataTrait("Dehydration 4", E_TraitType.Dehydration, -4).SetHealProbability(0f));

        // Diseases
        traits.Add("Coughing", new DataTrait("Coughing", E_TraitType.Diseases, -1).AddSkillModifier("Hunting", -20).AddSkillModifier("Stealth", -20).AddNightStateChangeOffset("Sickness", new Vector2(1f, 4f)).SetDuration(2, 5).SetHealProbability(0.85f).SetBattleBuff(new DataBattleBuff("Coughing").AddStatOffset(BuffStat.Hit, -5).SetIsDebuff()));
        // The Ended target of both vomiting entries. It has no SetHealProbability call, unlike
        // most disease entries.
        traits.Add("Starving", new DataTrait("Starving", E_TraitType.Diseases, -2).AddNightStateChangeOffset("Hunger", new Vector2(5f, 10f)).SetDuration(2, 3).SetBattleBuff(new DataBattleBuff("Starving").AddStatOffset(BuffStat.Hp, -1).SetIsDebuff()));
        // A Diseases entry whose buff is Hp +1 and carries no SetIsDebuff call, unlike the other
        // disease buffs around it. It is one of the chain targets of Insanity.
        traits.Add("Glutton", new DataTrait("Glutton", E_TraitType.Diseases, -1).AddStateGainMultiplier("Hunger", 1.25f).SetDuration(2, 5).SetBattleBuff(new DataBattleBuff("Glutton").AddStatOffset(BuffStat.Hp, 1)));
        // Two DayFinished chains at 0.1, to "Coughing" and "Fever", placed between SetDuration and
        // SetHealProbability.
        traits.Add("Sore Throat", new DataTrait("Sore Throat", E_TraitType.Diseases, -1).AddStateLossMultiplier("Hunger", 0.9f).AddNightStateChangeOffset("Sickness", new Vector2(1f, 2f)).SetDuration(2, 5).AddChainedTrait(E_TraitEvent.DayFinished, "Coughing", 0.1f).AddChainedTrait(E_TraitEvent.DayFinished, "Fever", 0.1f).SetHealProbability(0.75f).SetBattleBuff(new DataBattleBuff("Sore Throat").AddStatOffset(BuffStat.EffectsResist, -10).SetIsDebuff()));
        // Chains to "Vomiting" at 0.1 per day and lowers four skills by 10. SetDuration(1, 3)
        // gives the shortest first value among the diseases apart from the one-day entries.
        traits.Add("Nausea", new DataTrait("Nausea", E_TraitType.Diseases, -1).AddChainedTrait(E_TraitEvent.DayFinished, "Vomiting", 0.1f).AddStateGainMultiplier("Hunger", 0.85f).AddSkillModifier("Medecine", -10).AddSkillModifier("Cooking", -10).AddSkillModifier("Fishing", -10).AddSkillModifier("Beast Handling", -10).AddNightStateChangeOffset("Sickness", new Vector2(1f, 3f)).SetBattleBuff(new DataBattleBuff("Nausea").AddStatOffset(BuffStat.HitResist, -5).SetIsDebuff()).SetDuration(1, 3).SetHealProbability(0.75f));
        traits.Add("Rash", new DataTrait("Rash", E_TraitType.Diseases, -2).AddChainedTrait(E_TraitEvent.DayFinished, "Fever", 0.1f).AddNightStateChangeOffset("Sickness", new Vector2(2f, 5f)).AddSkillModifier("Charisma", -20).AddStateLossMultiplier("Fatigue", 0.85f).SetHealProbability(0.7f).SetBattleBuff(new DataBattleBuff("Rash").AddStatOffset(BuffStat.Crit, -10).SetIsDebuff()));
        // Chains to "Starving" on Ended with probability 0.5; "Vomiting 1", at the end of this
        // section, has the same effects but chains at 0.75 and uses SetDuration(1, 1).
        traits.Add("Vomiting", new DataTrait("Vomiting", E_TraitType.Diseases, -2).AddChainedTrait(E_TraitEvent.Ended, "Starving", 0.5f).AddNightStateChangeOffset("Sickness", new Vector2(1f, 4f)).AddStateGainMultiplier("Hunger", 0.85f).AddStateLossMultiplier("Hunger", 0.85f).AddSkillModifier("Cooking", -20).AddSkillModifier("Medecine", -20).AddSkillModifier("Fishing", -20).AddSkillModifier("Beast Handling", -20).SetBattleBuff(new DataBattleBuff("Vomiting").AddStatOffset(BuffStat.HitResist, -10).AddStatOffset(BuffStat.Hit, -10).SetIsDebuff()).SetDuration(2, 3).SetHealProbability(0.6f));
        // Two DayFinished chains at 0.1, to "Fever" and "Sweating"; Sweating in turn chains to
        // "Fever" too.
        traits.Add("Sneezing", new DataTrait("Sneezing", E_TraitType.Diseases, -1).AddChainedTrait(E_TraitEvent.DayFinished, "Fever", 0.1f).AddChainedTrait(E_TraitEvent.DayFinished, "Sweating", 0.1f).AddSkillModifier("Hunting", -20).AddSkillModifier("Stealth", -20).AddNightStateChangeOffset("Sickness", new Vector2(1f, 3f)).SetDuration(2, 5).SetHealProbability(0.85f).SetBattleBuff(new DataBattleBuff("Sneezing").AddStatOffset(BuffStat.HitResist, -5).AddStatOffset(BuffStat.Hit, -5).SetIsDebuff()));
        traits.Add("Sweating", new DataTrait("Sweating", E_TraitType.Diseases, -1).AddChainedTrait(E_TraitEvent.DayFinished, "Fever", 0.1f).AddSkillModifier("Forestry", -10).AddSkillModifier("Mining", -10).AddSkillModifier("Harvesting", -10).AddSkillModifier("Gardening", -10).AddNightStateChangeOffset("Sickness", new Vector2(1f, 4f)).SetDuration(2, 5).SetHealProbability(0.6f).SetBattleBuff(new DataBattleBuff("Sweating").AddStatOffset(BuffStat.Init, -2).SetIsDebuff()));
        // Chains to "Headache" at 0.1 per day, lowers four skills by 10 and carries an Ap -1
        // debuff.
        traits.Add("Fever", new DataTrait("Fever", E_TraitType.Diseases, -2).AddChainedTrait(E_TraitEvent.DayFinished, "Headache", 0.1f).AddSkillModifier("Strength", -10).AddSkillModifier("Agility", -10).AddSkillModifier("Intelligence", -10).AddSkillModifier("Wisdom", -10).AddNightStateChangeOffset("Sickness", new Vector2(2f, 4f)).SetDuration(3, 5).SetHealProbability(0.7f).SetBattleBuff(new DataBattleBuff("Fever").AddStatOffset(BuffStat.Ap, -1).SetIsDebuff()));
        // Calls SetBattleBuff twice: first an Init +2 buff, then a separately built buff with the
        // same name, HitResist -20 and SetIsDebuff. The same two-call pattern appears on Drunk,
        // Frenzied and the numbered LevelUp_BATTLE_SPECIAL entries.
        traits.Add("Diarrhea", new DataTrait("Diarrhea", E_TraitType.Diseases, -2).AddNightStateChangeOffset("Sickness", new Vector2(3f, 6f)).AddSkillModifier("Strength", -20).AddSkillModifier("Agility", -20).AddSkillModifier("Exploration", -20).AddSkillModifier("Scavenging", -20).SetBattleBuff(new DataBattleBuff("Diarrhea").AddStatOffset(BuffStat.Init, 2)).SetBattleBuff(new DataBattleBuff("Diarrhea").AddStatOffset(BuffStat.HitResist, -20).SetIsDebuff()).SetDuration(2, 5).SetHealProbability(0.6f));
        // Chains to "Diarrhea" at 0.1 per day and has the table's largest Constitution penalty,
        // -40, shared with Poisoned 4, under SetDuration(7, 14).
        traits.Add("Dysentery", new DataTrait("Dysentery", E_TraitType.Diseases, -3).AddChainedTrait(E_TraitEvent.DayFinished, "Diarrhea", 0.1f).AddSkillModifier("Constitution", -40).AddNightStateChangeOffset("Sickness", new Vector2(4f, 8f)).SetBattleBuff(new DataBattleBuff("Dysentery").AddStatOffset(BuffStat.DmgResist, -1).AddStatOffset(BuffStat.Ap, -1).SetIsDebuff()).SetDuration(7, 14).SetHealProbability(0.25f));
        // Four DayFinished chains, to "Masochistic", "Glutton" and "Suicidal" at 0.05 and
        // "Insomnia" at 0.2. All four keys are defined in this section. The Crit +15 buff is not
        // flagged as a debuff.
        traits.Add("Insanity", new DataTrait("Insanity", E_TraitType.Diseases, -3).AddChainedTrait(E_TraitEvent.DayFinished, "Masochistic", 0.05f).AddChainedTrait(E_TraitEvent.DayFinished, "Glutton", 0.05f).AddChainedTrait(E_TraitEvent.DayFinished, "Suicidal", 0.05f).AddChainedTrait(E_TraitEvent.DayFinished, "Insomnia", 0.2f).AddSkillModifier("Intelligence", -40).AddSkillModifier("Wisdom", -40).SetHealProbability(0.25f).SetBattleBuff(new DataBattleBuff("Insanity").AddStatOffset(BuffStat.Crit, 15)));
        // Has no direct effect: it only chains, at 0.25 each, to "Depressed 1" and "Excited 1",
        // both defined a few entries below.
        traits.Add("Bipolar", new DataTrait("Bipolar", E_TraitType.Diseases, -1).AddChainedTrait(E_TraitEvent.DayFinished, "Depressed 1", 0.25f).AddChainedTrait(E_TraitEvent.DayFinished, "Excited 1", 0.25f).SetHealProbability(0.25f));
        traits.Add("Masochistic", new DataTrait("Masochistic", E_TraitType.Diseases, -3).AddNightStateChangeOffset("Injury", new Vector2(4f, 8f)).SetBattleBuff(new DataBattleBuff("Masochistic").AddStatOffset(BuffStat.HitResist, -20).SetIsDebuff()).SetHealProbability(0.25f));
        traits.Add("Suicidal", new DataTrait("Suicidal", E_TraitType.Diseases, -3).AddNightStateChangeOffset("Depression", new Vector2(4f, 8f)).SetBattleBuff(new DataBattleBuff("Suicidal").AddStatOffset(BuffStat.CritResist, -10).AddStatOffset(BuffStat.DmgResist, -1).SetIsDebuff()).SetHealProbability(0.25f));
        // The DayFinished target of Tick Bite; Sickness offset (4, 8) and heal probability 0.25.
        traits.Add("Chronic Disease", new DataTrait("Chronic Disease", E_TraitType.Diseases, -3).AddNightStateChangeOffset("Sickness", new Vector2(4f, 8f)).SetHealProbability(0.25f).SetBattleBuff(new DataBattleBuff("Chronic Disease").AddStatOffset(BuffStat.DmgResist, -1).SetIsDebuff()));
        // Insomnia is the most common chain target in the table, named by at least seven other
        // entries, so its key is especially costly to rename.
        traits.Add("Insomnia", new DataTrait("Insomnia", E_TraitType.Diseases, -2).AddNightStateChangeOffset("Fatigue", new Vector2(4f, 8f)).SetBattleBuff(new DataBattleBuff("Insomnia").AddStatOffset(BuffStat.Init, -2).SetIsDebuff()).SetDuration(3, 7).SetHealProbability(0.6f));
        // Sets both opinion factors, 0.5 and 1.5, trades Intelligence -20 for Stealth +20, and
        // chains to "Insomnia" at 0.2.
        traits.Add("Paranoia", new DataTrait("Paranoia", E_TraitType.Diseases, -2).AddStateGainMultiplier("Depression", 1.25f).SetOpinionGainMultiplier(0.5f).SetOpinionLossMultiplier(1.5f).AddSkillModifier("Intelligence", -20).AddSkillModifier("Stealth", 20).AddChainedTrait(E_TraitEvent.DayFinished, "Insomnia", 0.2f).SetHealProbability(0.25f));
        // The only use of the category name "Mental" in the table; every other category call names
        // "Concentration" or "Endurance". It also halves the general XP factor.
        traits.Add("Headache", new DataTrait("Headache", E_TraitType.Diseases, -2).AddXPGainMultiplier(0.5f).AddSkillCategoryXPGainMultiplier("Concentration", 0.5f).AddSkillCategoryXPGainMultiplier("Mental", 0.5f).SetDuration(2, 5).SetHealProbability(0.75f).SetBattleBuff(new DataBattleBuff("Headache").AddStatOffset(BuffStat.Init, -2).AddStatOffset(BuffStat.Hit, -5).SetIsDebuff()));
        // Uses E_TraitType.Special despite sitting in the Diseases section, with SetDuration(2,
        // 5); its near-namesake "Depressed 1" two lines below uses (2, -1).
        traits.Add("Depressed", new DataTrait("Depressed", E_TraitType.Special, -1).AddNightStateChangeOffset("Depression", new Vector2(4f, 8f)).SetDuration(2, 5).SetBattleBuff(new DataBattleBuff("Depressed").AddStatOffset(BuffStat.Init, -1).SetIsDebuff()));
        // SetDuration here receives -1 as its second value, as do "Depressed 1", "Drunk",
        // "Hangover" and the Doggie, Guard Dog and Battle Dog entries; all other timed entries
        // pass two positive values.
        traits.Add("Excited 1", new DataTrait("Excited 1", E_TraitType.Special, 1).AddNightStateChangeOffset("Depression", new Vector2(-4f, -8f)).SetBattleBuff(new DataBattleBuff("Excited 1").AddStatOffset(BuffStat.Init, 2)).SetDuration(2, -1));
        traits.Add("Depressed 1", new DataTrait("Depressed 1", E_TraitType.Special, -1).AddNightStateChangeOffset("Depression", new Vector2(4f, 8f)).SetDuration(2, -1));
        // The four poisoned stages link through Ended chains: 1 to 2 at 0.9, 2 to 3 at 0.75, 3 to
        // 4 at 0.5. Across the stages heal probabilities fall 0.8, 0.6, 0.4, 0.2, Constitution
        // penalties grow -5, -10, -20, -40, and every stage calls SetDuration(3, 6).
        traits.Add("Poisoned 1", new DataTrait("Poisoned 1", E_TraitType.Diseases, -1).AddChainedTrait(E_TraitEvent.Ended, "Poisoned 2", 0.9f).AddSkillModifier("Constitution", -5).AddNightStateChangeOffset("Sickness", new Vector2(1f, 3f)).SetDuration(3, 6).SetHealProbability(0.8f));
        // From this stage on each poisoned entry carries a debuff buff; its DmgMax -1 is kept and
        // extended at stage 3.
        traits.Add("Poisoned 2", new DataTrait("Poisoned 2", E_TraitType.Diseases, -2).AddChainedTrait(E_TraitEvent.Ended, "Poisoned 3", 0.75f).AddSkillModifier("Constitution", -10).AddNightStateChangeOffset("Sickness", new Vector2(3f, 6f)).SetBattleBuff(new DataBattleBuff("Poisoned 2").AddStatOffset(BuffStat.DmgMax, -1).SetIsDebuff()).SetDuration(3, 6).SetHealProbability(0.6f));
        traits.Add("Poisoned 3", new DataTrait("Poisoned 3", E_TraitType.Diseases, -3).AddChainedTrait(E_TraitEvent.Ended, "Poisoned 4", 0.5f).AddSkillModifier("Constitution", -20).AddNightStateChangeOffset("Sickness", new Vector2(4f, 8f)).SetBattleBuff(new DataBattleBuff("Poisoned 3").AddStatOffset(BuffStat.DmgMax, -1).AddStatOffset(BuffStat.Hit, -10).SetIsDebuff()).SetDuration(3, 6).SetHealProbability(0.4f));
        // The last stage has no chain of its own, so the sequence stops here. Its debuff combines
        // four negative offsets.
        traits.Add("Poisoned 4", new DataTrait("Poisoned 4", E_TraitType.Diseases, -4).AddSkillModifier("Constitution", -40).AddNightStateChangeOffset("Sickness", new Vector2(5f, 10f)).SetBattleBuff(new DataBattleBuff("Poisoned 4").AddStatOffset(BuffStat.DmgMin, -1).AddStatOffset(BuffStat.DmgMax, -1).AddStatOffset(BuffStat.Hit, -10).AddStatOffset(BuffStat.HitResist, -10).SetIsDebuff()).SetHealProbability(0.2f).SetDuration(3, 6));
        // Two Ended chains at 0.5 each, to "Hangover" and "Nausea", both defined in this table.
        // Two SetBattleBuff calls: DmgMax +2, then a debuff with Hit -20. SetDuration(1, -1) ends
        // the chain.
        traits.Add("Drunk", new DataTrait("Drunk", E_TraitType.Special, -1).AddChainedTrait(E_TraitEvent.Ended, "Hangover", 0.5f).AddChainedTrait(E_TraitEvent.Ended, "Nausea", 0.5f).AddStateGainMultiplier("Depression", 0.5f).AddStateGainMultiplier("Fatigue", 0.75f).AddSkillModifier("Courage", 20).AddSkillModifier("Wisdom", -20).AddSkillModifier("Intelligence", -20).AddXPGainMultiplier(0.8f).AddNightStateChangeOffset("Sickness", new Vector2(1f, 3f)).SetBattleBuff(new DataBattleBuff("Drunk").AddStatOffset(BuffStat.DmgMax, 2)).SetBattleBuff(new DataBattleBuff("Drunk").AddStatOffset(BuffStat.Hit, -20).SetIsDebuff()).SetDuration(1, -1));
        // The general XP factor of 0.25 here is among the lowest in the table. It comes with a
        // Fatigue offset of (6, 12) and SetDuration(1, -1).
        traits.Add("Hangover", new DataTrait("Hangover", E_TraitType.Special, -1).AddStateGainMultiplier("Depression", 1.25f).AddStateGainMultiplier("Fatigue", 1.1f).AddSkillModifier("Wisdom", -20).AddSkillModifier("Intelligence", -20).AddXPGainMultiplier(0.25f).AddNightStateChangeOffset("Fatigue", new Vector2(6f, 12f)).SetDuration(1, -1).SetHealProbability(0.6f).SetBattleBuff(new DataBattleBuff("Hangover").AddStatOffset(BuffStat.Init, -2).SetIsDebuff()));
        // SetDuration(1, 1) is the shortest duration pair in the table; otherwise this repeats the
        // Vomiting entry's effects with a three-offset debuff and a Starving chain at 0.75.
        traits.Add("Vomiting 1", new DataTrait("Vomiting 1", E_TraitType.Diseases, -2).AddChainedTrait(E_TraitEvent.Ended, "Starving", 0.75f).AddNightStateChangeOffset("Sickness", new Vector2(1f, 4f)).AddStateGainMultiplier("Hunger", 0.85f).AddStateLossMultiplier("Hunger", 0.85f).AddSkillModifier("Cooking", -20).AddSkillModifier("Medecine", -20).AddSkillModifier("Fishing", -20).AddSkillModifier("Beast Handling", -20).SetBattleBuff(new DataBattleBuff("Vomiting 1").AddStatOffset(BuffStat.EffectsResist, -5).AddStatOffset(BuffStat.HitResist, -5).AddStatOffset(BuffStat.Hit, -5).SetIsDebuff()).SetDuration(1, 1).SetHealProbability(0.66f));

        // Historic (character background) traits
        traits.Add("EIRIK-1", new DataTrait("EIRIK-1", E_TraitType.Historic, 1).AddSkillCategoryXPGainMultiplier("Concentration", 1.5f).AddSkillCategoryXPGainMultiplier("Endurance", 1.5f));
        traits.Add("EIRIK-2", new DataTrait("EIRIK-2", E_TraitType.Historic, -1).AddStateLossMultiplier("Depression", 0.75f));
        // A single Sickness gain factor of 0.75 is the whole effect of this entry.
        traits.Add("BLOD-1", new DataTrait("BLOD-1", E_TraitType.Historic, 1).AddStateGainMultiplier("Sickness", 0.75f));
        // Four skill XP factors of 0.5 on one trait.
        traits.Add("BLOD-2", new DataTrait("BLOD-2", E_TraitType.Historic, -1).AddSkillXPGainMultiplier("Mining", 0.5f).AddSkillXPGainMultiplier("Forestry", 0.5f).AddSkillXPGainMultiplier("Exploration", 0.5f).AddSkillXPGainMultiplier("Hunting", 0.5f));
        traits.Add("KARI-1", new DataTrait("KARI-1", E_TraitType.Historic, 1).AddStateGainMultiplier("Fatigue", 0.75f));
        traits.Add("KARI-2", new DataTrait("KARI-2", E_TraitType.Historic, -1).AddSkillXPGainMultiplier("Medecine", 0.5f).AddSkillXPGainMultiplier("Cooking", 0.5f).AddSkillXPGainMultiplier("Fishing", 0.5f).AddSkillXPGainMultiplier("Gardening", 0.5f));
        // A general XP factor of 1.5. The -2 entry of another pair uses the mirror value 0.5
        // further down.
        traits.Add("MOIRA-1", new DataTrait("MOIRA-1", E_TraitType.Historic, 1).AddXPGainMultiplier(1.5f));
        traits.Add("MOIRA-2", new DataTrait("MOIRA-2", E_TraitType.Historic, -1).AddStateGainMultiplier("Sickness", 1.25f));
        traits.Add("TOMOE-1", new DataTrait("TOMOE-1", E_TraitType.Historic, 1).AddStateGainMultiplier("Hunger", 0.75f));
        // Sets both opinion factors, 0.75 and 1.25.
        traits.Add("TOMOE-2", new DataTrait("TOMOE-2", E_TraitType.Historic, -1).SetOpinionGainMultiplier(0.75f).SetOpinionLossMultiplier(1.25f));
        traits.Add("EUSTACHE-1", new DataTrait("EUSTACHE-1", E_TraitType.Historic, 1).AddSkillXPGainMultiplier("Fishing", 1.5f).AddSkillXPGainMultiplier("Exploration", 1.5f).AddSkillXPGainMultiplier("Scavenging", 1.5f).AddSkillXPGainMultiplier("Hunting", 1.5f));
        // A general XP factor of 0.5, the lowest general XP factor outside the hangover and
        // headache entries.
        traits.Add("EUSTACHE-2", new DataTrait("EUSTACHE-2", E_TraitType.Historic, -1).AddXPGainMultiplier(0.5f));
        traits.Add("CISSE-1", new DataTrait("CISSE-1", E_TraitType.Historic, 1).SetOpinionGainMultiplier(1.5f).AddStateGainMultiplier("Depression", 0.5f));
        traits.Add("CISSE-2", new DataTrait("CISSE-2", E_TraitType.Historic, -1).AddSkillXPGainMultiplier("Fishing", 0.5f).AddSkillXPGainMultiplier("Gardening", 0.5f).AddSkillXPGainMultiplier("Beast Handling", 0.5f).AddSkillXPGainMultiplier("Hunting", 0.5f));
        // Five night offsets of (-1, -3), one for each state name, on one trait.
        traits.Add("GUDRUN-1", new DataTrait("GUDRUN-1", E_TraitType.Historic, 1).AddNightStateChangeOffset("Sickness", new Vector2(-1f, -3f)).AddNightStateChangeOffset("Fatigue", new Vector2(-1f, -3f)).AddNightStateChangeOffset("Depression", new Vector2(-1f, -3f)).AddNightStateChangeOffset("Hunger", new Vector2(-1f, -3f)).AddNightStateChangeOffset("Injury", new Vector2(-1f, -3f)));
        // Halves both XP categories at once.
        traits.Add("GUDRUN-2", new DataTrait("GUDRUN-2", E_TraitType.Historic, -1).AddSkillCategoryXPGainMultiplier("Concentration", 0.5f).AddSkillCategoryXPGainMultiplier("Endurance", 0.5f));
        traits.Add("ANGELICO-1", new DataTrait("ANGELICO-1", E_TraitType.Historic, 1).AddNightStateChangeOffset("Depression", new Vector2(-2f, -4f)));
        traits.Add("ANGELICO-2", new DataTrait("ANGELICO-2", E_TraitType.Historic, -1).AddStateGainMultiplier("Fatigue", 1.25f));
        traits.Add("YAGHOUB-1", new DataTrait("YAGHOUB-1", E_TraitType.Historic, 1).AddSkillXPGainMultiplier("Scavenging", 1.5f).AddSkillXPGainMultiplier("Harvesting", 1.5f).AddSkillXPGainMultiplier("Forestry", 1.5f).AddSkillXPGainMultiplier("Mining", 1.5f));
        traits.Add("YAGHOUB-2", new DataTrait("YAGHOUB-2", E_TraitType.Historic, -1).AddNightStateChangeOffset("Hunger", new Vector2(2f, 4f)));
        // Loss factors of 1.5 on two states, the largest state loss factor in the table.
        traits.Add("PARVANEH-1", new DataTrait("PARVANEH-1", E_TraitType.Historic, 1).AddStateLossMultiplier("Fatigue", 1.5f).AddStateLossMultiplier("Depression", 1.5f));
        traits.Add("PARVANEH-2", new DataTrait("PARVANEH-2", E_TraitType.Historic, -1).AddNightStateChangeOffset("Depression", new Vector2(2f, 4f)));
        // The only historic entry besides its -2 partner with a battle buff: DmgMax +1 and
        // DmgResist +1.
        traits.Add("KNUT-1", new DataTrait("KNUT-1", E_TraitType.Historic, 1).AddStateGainMultiplier("Injury", 0.75f).SetBattleBuff(new DataBattleBuff("KNUT-1").AddStatOffset(BuffStat.DmgMax, 1).AddStatOffset(BuffStat.DmgResist, 1)));
        // SetIsDebuff is called before AddStatOffset on this buff, the reverse of every other
        // debuff in the table. Both calls chain on the same DataBattleBuff, so the buff still ends
        // up with the Ap -1 offset and the flag. The skill XP factors of 0.25 are among the lowest
        // in the table.
        traits.Add("KNUT-2", new DataTrait("KNUT-2", E_TraitType.Historic, -1).AddSkillXPGainMultiplier("Agility", 0.25f).AddSkillXPGainMultiplier("Exploration", 0.25f).SetBattleBuff(new DataBattleBuff("KNUT-2").SetIsDebuff().AddStatOffset(BuffStat.Ap, -1)));
        // Pairs a Hunger offset of (-1, -3) with a Cooking skill XP factor of 1.75.
        traits.Add("SOLVEIG-1", new DataTrait("SOLVEIG-1", E_TraitType.Historic, 1).AddNightStateChangeOffset("Hunger", new Vector2(-1f, -3f)).AddSkillXPGainMultiplier("Cooking", 1.75f));
        traits.Add("SOLVEIG-2", new DataTrait("SOLVEIG-2", E_TraitType.Historic, -1).AddNightStateChangeOffset("Fatigue", new Vector2(1f, 3f)).AddSkillXPGainMultiplier("Stealth", 0.25f));
        // Loss factors of 1.1 on all five states.
        traits.Add("SHANAW-1", new DataTrait("SHANAW-1", E_TraitType.Historic, 1).AddStateLossMultiplier("Injury", 1.1f).AddStateLossMultiplier("Sickness", 1.1f).AddStateLossMultiplier("Hunger", 1.1f).AddStateLossMultiplier("Fatigue", 1.1f).AddStateLossMultiplier("Depression", 1.1f));
        // The last historic pair ends with a single Injury offset of (1, 3).
        traits.Add("SHANAW-2", new DataTrait("SHANAW-2", E_TraitType.Historic, -1).AddNightStateChangeOffset("Injury", new Vector2(1f, 3f)));

        // Skill traits
        traits.Add("Strong 1", new DataTrait("Strong 1", E_TraitType.Skills, 1).AddSkillModifier("Strength", 5));
        traits.Add("Strong 2", new DataTrait("Strong 2", E_TraitType.Skills, 1).AddSkillModifier("Strength", 10));
        traits.Add("Strong 3", new DataTrait("Strong 3", E_TraitType.Skills, 1).AddSkillModifier("Strength", 15));
        traits.Add("Agile 1", new DataTrait("Agile 1", E_TraitType.Skills, 1).AddSkillModifier("Agility", 5));
        traits.Add("Agile 2", new DataTrait("Agile 2", E_TraitType.Skills, 1).AddSkillModifier("Agility", 10));
        traits.Add("Agile 3", new DataTrait("Agile 3", E_TraitType.Skills, 1).AddSkillModifier("Agility", 15));
        traits.Add("Thick Skin 1", new DataTrait("Thick Skin 1", E_TraitType.Skills, 1).AddSkillModifier("Constitution", 5));
        traits.Add("Thick Skin 2", new DataTrait("Thick Skin 2", E_TraitType.Skills, 1).AddSkillModifier("Constitution", 10));
        traits.Add("Thick Skin 3", new DataTrait("Thick Skin 3", E_TraitType.Skills, 1).AddSkillModifier("Constitution", 15));
        traits.Add("Discreet 1", new DataTrait("Discreet 1", E_TraitType.Skills, 1).AddSkillModifier("Stealth", 5));
        traits.Add("Discreet 2", new DataTrait("Discreet 2", E_TraitType.Skills, 1).AddSkillModifier("Stealth", 10));
        traits.Add("Discreet 3", new DataTrait("Discreet 3", E_TraitType.Skills, 1).AddSkillModifier("Stealth", 15));
        traits.Add("Clever 1", new DataTrait("Clever 1", E_TraitType.Skills, 1).AddSkillModifier("Intelligence", 5));
        traits.Add("Clever 2", new DataTrait("Clever 2", E_TraitType.Skills, 1).AddSkillModifier("Intelligence", 10));
        traits.Add("Clever 3", new DataTrait("Clever 3", E_TraitType.Skills, 1).AddSkillModifier("Intelligence", 15));
        traits.Add("Courageous 1", new DataTrait("Courageous 1", E_TraitType.Skills, 1).AddSkillModifier("Courage", 5));
        traits.Add("Courageous 2", new DataTrait("Courageous 2", E_TraitType.Skills, 1).AddSkillModifier("Courage", 10));
        traits.Add("Courageous 3", new DataTrait("Courageous 3", E_TraitType.Skills, 1).AddSkillModifier("Courage", 15));
        traits.Add("Charismatic 1", new DataTrait("Charismatic 1", E_TraitType.Skills, 1).AddSkillModifier("Charisma", 5));
        traits.Add("Charismatic 2", new DataTrait("Charismatic 2", E_TraitType.Skills, 1).AddSkillModifier("Charisma", 10));
        traits.Add("Charismatic 3", new DataTrait("Charismatic 3", E_TraitType.Skills, 1).AddSkillModifier("Charisma", 15));
        traits.Add("Wise 1", new DataTrait("Wise 1", E_TraitType.Skills, 1).AddSkillModifier("Wisdom", 5));
        traits.Add("Wise 2", new DataTrait("Wise 2", E_TraitType.Skills, 1).AddSkillModifier("Wisdom", 10));
        traits.Add("Wise 3", new DataTrait("Wise 3", E_TraitType.Skills, 1).AddSkillModifier("Wisdom", 15));
        // The Medic lines use the skill name "Medecine", matching the other Medecine entries.
        traits.Add("Medic 1", new DataTrait("Medic 1", E_TraitType.Skills, 1).AddSkillModifier("Medecine", 5));
        traits.Add("Medic 2", new DataTrait("Medic 2", E_TraitType.Skills, 1).AddSkillModifier("Medecine", 10));
        traits.Add("Medic 3", new DataTrait("Medic 3", E_TraitType.Skills, 1).AddSkillModifier("Medecine", 15));
        traits.Add("Crafter 1", new DataTrait("Crafter 1", E_TraitType.Skills, 1).AddSkillModifier("Crafting", 5));
        traits.Add("Crafter 2", new DataTrait("Crafter 2", E_TraitType.Skills, 1).AddSkillModifier("Crafting", 10));
        traits.Add("Crafter 3", new DataTrait("Crafter 3", E_TraitType.Skills, 1).AddSkillModifier("Crafting", 15));
        traits.Add("Cooking Mama 1", new DataTrait("Cooking Mama 1", E_TraitType.Skills, 1).AddSkillModifier("Cooking", 5));
        traits.Add("Cooking Mama 2", new DataTrait("Cooking Mama 2", E_TraitType.Skills, 1).AddSkillModifier("Cooking", 10));
        traits.Add("Cooking Mama 3", new DataTrait("Cooking Mama 3", E_TraitType.Skills, 1).AddSkillModifier("Cooking", 15));
        traits.Add("Fisherman 1", new DataTrait("Fisherman 1", E_TraitType.Skills, 1).AddSkillModifier("Fishing", 5));
        traits.Add("Fisherman 2", new DataTrait("Fisherman 2", E_TraitType.Skills, 1).AddSkillModifier("Fishing", 10));
        traits.Add("Fisherman 3", new DataTrait("Fisherman 3", E_TraitType.Skills, 1).AddSkillModifier("Fishing", 15));
        traits.Add("Hunter 1", new DataTrait("Hunter 1", E_TraitType.Skills, 1).AddSkillModifier("Hunting", 5));
        traits.Add("Hunter 2", new DataTrait("Hunter 2", E_TraitType.Skills, 1).AddSkillModifier("Hunting", 10));
        traits.Add("Hunter 3", new DataTrait("Hunter 3", E_TraitType.Skills, 1).AddSkillModifier("Hunting", 15));
        // The skill name "Beast Handling" contains a space and must be written exactly this way
        // wherever it is used.
        traits.Add("Animals Lover 1", new DataTrait("Animals Lover 1", E_TraitType.Skills, 1).AddSkillModifier("Beast Handling", 5));
        traits.Add("Animals Lover 2", new DataTrait("Animals Lover 2", E_TraitType.Skills, 1).AddSkillModifier("Beast Handling", 10));
        traits.Add("Animals Lover 3", new DataTrait("Animals Lover 3", E_TraitType.Skills, 1).AddSkillModifier("Beast Handling", 15));
        traits.Add("Explorer 1", new DataTrait("Explorer 1", E_TraitType.Skills, 1).AddSkillModifier("Exploration", 5));
        traits.Add("Explorer 2", new DataTrait("Explorer 2", E_TraitType.Skills, 1).AddSkillModifier("Exploration", 10));
        traits.Add("Explorer 3", new DataTrait("Explorer 3", E_TraitType.Skills, 1).AddSkillModifier("Exploration", 15));
        traits.Add("Scavenger 1", new DataTrait("Scavenger 1", E_TraitType.Skills, 1).AddSkillModifier("Scavenging", 5));
        traits.Add("Scavenger 2", new DataTrait("Scavenger 2", E_TraitType.Skills, 1).AddSkillModifier("Scavenging", 10));
        traits.Add("Scavenger 3", new DataTrait("Scavenger 3", E_TraitType.Skills, 1).AddSkillModifier("Scavenging", 15));
        traits.Add("Green Thumb 1", new DataTrait("Green Thumb 1", E_TraitType.Skills, 1).AddSkillModifier("Gardening", 5));
        traits.Add("Green Thumb 2", new DataTrait("Green Thumb 2", E_TraitType.Skills, 1).AddSkillModifier("Gardening", 10));
        traits.Add("Green Thumb 3", new DataTrait("Green Thumb 3", E_TraitType.Skills, 1).AddSkillModifier("Gardening", 15));
        traits.Add("Harvester 1", new DataTrait("Harvester 1", E_TraitType.Skills, 1).AddSkillModifier("Harvesting", 5));
        traits.Add("Harvester 2", new DataTrait("Harvester 2", E_TraitType.Skills, 1).AddSkillModifier("Harvesting", 10));
        traits.Add("Harvester 3", new DataTrait("Harvester 3", E_TraitType.Skills, 1).AddSkillModifier("Harvesting", 15));
        traits.Add("Lumberjack 1", new DataTrait("Lumberjack 1", E_TraitType.Skills, 1).AddSkillModifier("Forestry", 5));
        traits.Add("Lumberjack 2", new DataTrait("Lumberjack 2", E_TraitType.Skills, 1).AddSkillModifier("Forestry", 10));
        traits.Add("Lumberjack 3", new DataTrait("Lumberjack 3", E_TraitType.Skills, 1).AddSkillModifier("Forestry", 15));
        traits.Add("Miner 1", new DataTrait("Miner 1", E_TraitType.Skills, 1).AddSkillModifier("Mining", 5));
        traits.Add("Miner 2", new DataTrait("Miner 2", E_TraitType.Skills, 1).AddSkillModifier("Mining", 10));
        traits.Add("Miner 3", new DataTrait("Miner 3", E_TraitType.Skills, 1).AddSkillModifier("Mining", 15));
        // Only tier 1 of each negative skill line is defined here; tiers 2 and 3 are added after
        // the XP entries further down. Position in this constructor does not group entries for
        // lookup, which is by key only.
        traits.Add("Weak 1", new DataTrait("Weak 1", E_TraitType.Skills, -1).AddSkillModifier("Strength", -5));
        traits.Add("Stiff 1", new DataTrait("Stiff 1", E_TraitType.Skills, -1).AddSkillModifier("Agility", -5));
        traits.Add("Wimp 1", new DataTrait("Wimp 1", E_TraitType.Skills, -1).AddSkillModifier("Constitution", -5));
        traits.Add("Loud 1", new DataTrait("Loud 1", E_TraitType.Skills, -1).AddSkillModifier("Stealth", -5));
        traits.Add("Dumb 1", new DataTrait("Dumb 1", E_TraitType.Skills, -1).AddSkillModifier("Intelligence", -5));
        traits.Add("Coward 1", new DataTrait("Coward 1", E_TraitType.Skills, -1).AddSkillModifier("Courage", -5));
        traits.Add("Annoying 1", new DataTrait("Annoying 1", E_TraitType.Skills, -1).AddSkillModifier("Charisma", -5));
        traits.Add("Impulsive 1", new DataTrait("Impulsive 1", E_TraitType.Skills, -1).AddSkillModifier("Wisdom", -5));
        traits.Add("Blood Phobia 1", new DataTrait("Blood Phobia 1", E_TraitType.Skills, -1).AddSkillModifier("Medecine", -5));
        traits.Add("Gauche 1", new DataTrait("Gauche 1", E_TraitType.Skills, -1).AddSkillModifier("Crafting", -5));
        traits.Add("Aristocratic 1", new DataTrait("Aristocratic 1", E_TraitType.Skills, -1).AddSkillModifier("Cooking", -5));
        traits.Add("Impatient 1", new DataTrait("Impatient 1", E_TraitType.Skills, -1).AddSkillModifier("Fishing", -5));
        traits.Add("Clumsy 1", new DataTrait("Clumsy 1", E_TraitType.Skills, -1).AddSkillModifier("Hunting", -5));
        traits.Add("Bad With Beasts 1", new DataTrait("Bad With Beasts 1", E_TraitType.Skills, -1).AddSkillModifier("Beast Handling", -5));
        traits.Add("Blind 1", new DataTrait("Blind 1", E_TraitType.Skills, -1).AddSkillModifier("Exploration", -5));
        traits.Add("Unlucky 1", new DataTrait("Unlucky 1", E_TraitType.Skills, -1).AddSkillModifier("Scavenging", -5));
        traits.Add("Seeds Phobia 1", new DataTrait("Seeds Phobia 1", E_TraitType.Skills, -1).AddSkillModifier("Gardening", -5));
        // "Back Pain 1" is a separate key from the "Back Pain" wound, with a different category
        // (Skills) and effect (Harvesting -5).
        traits.Add("Back Pain 1", new DataTrait("Back Pain 1", E_TraitType.Skills, -1).AddSkillModifier("Harvesting", -5));
        traits.Add("Trees Lover 1", new DataTrait("Trees Lover 1", E_TraitType.Skills, -1).AddSkillModifier("Forestry", -5));
        // Last of the tier-1 negative skill entries; tier 2 and 3 of this line appear further
        // down.
        traits.Add("Feeble 1", new DataTrait("Feeble 1", E_TraitType.Skills, -1).AddSkillModifier("Mining", -5));

        // State and XP traits
        traits.Add("Apathetic", new DataTrait("Apathetic", E_TraitType.States, -1).AddStateGainMultiplier("Fatigue", 1.1f));
        traits.Add("Sluggish", new DataTrait("Sluggish", E_TraitType.States, -1).AddStateLossMultiplier("Fatigue", 0.9f));
        traits.Add("Gluttonous", new DataTrait("Gluttonous", E_TraitType.States, -1).AddStateGainMultiplier("Hunger", 1.1f));
        traits.Add("Bulimic", new DataTrait("Bulimic", E_TraitType.States, -1).AddStateLossMultiplier("Hunger", 0.9f));
        traits.Add("Sickly", new DataTrait("Sickly", E_TraitType.States, -1).AddStateGainMultiplier("Sickness", 1.1f));
        traits.Add("Bad Metabolism", new DataTrait("Bad Metabolism", E_TraitType.States, -1).AddStateLossMultiplier("Sickness", 0.9f));
        traits.Add("Frail", new DataTrait("Frail", E_TraitType.States, -1).AddStateGainMultiplier("Injury", 1.1f));
        traits.Add("Deep Wounds", new DataTrait("Deep Wounds", E_TraitType.States, -1).AddStateLossMultiplier("Injury", 0.9f));
        traits.Add("Weak Willed", new DataTrait("Weak Willed", E_TraitType.States, -1).AddStateGainMultiplier("Depression", 1.1f));
        traits.Add("Pessimistic", new DataTrait("Pessimistic", E_TraitType.States, -1).AddStateLossMultiplier("Depression", 0.9f));
        // E_TraitType.XP entries: general and category factors use 0.9, single-skill entries 0.75.
        // Their positive mirrors further down use 1.25 and 1.5.
        traits.Add("Stubborn", new DataTrait("Stubborn", E_TraitType.XP, -1).AddXPGainMultiplier(0.9f));
        traits.Add("Scatterbrain", new DataTrait("Scatterbrain", E_TraitType.XP, -1).AddSkillCategoryXPGainMultiplier("Concentration", 0.9f));
        traits.Add("Campy", new DataTrait("Campy", E_TraitType.XP, -1).AddSkillCategoryXPGainMultiplier("Endurance", 0.9f));
        // "Hates Medecine" is spelt like the skill it names, a separate key from the story entry
        // "Hates Healers".
        traits.Add("Hates Medecine", new DataTrait("Hates Medecine", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Medecine", 0.75f));
        traits.Add("Hates Crafting", new DataTrait("Hates Crafting", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Crafting", 0.75f));
        traits.Add("Hates Cooking", new DataTrait("Hates Cooking", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Cooking", 0.75f));
        traits.Add("Hates Fishing", new DataTrait("Hates Fishing", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Fishing", 0.75f));
        traits.Add("Hates Hunting", new DataTrait("Hates Hunting", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Hunting", 0.75f));
        traits.Add("Hates Animals", new DataTrait("Hates Animals", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Beast Handling", 0.75f));
        // The key names walking, but the skill passed is "Exploration"; what a trait changes comes
        // only from its builder calls.
        traits.Add("Hates Walking", new DataTrait("Hates Walking", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Exploration", 0.75f));
        traits.Add("Hates Scavenging", new DataTrait("Hates Scavenging", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Scavenging", 0.75f));
        traits.Add("Hates Gardening", new DataTrait("Hates Gardening", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Gardening", 0.75f));
        traits.Add("Hates Harvesting", new DataTrait("Hates Harvesting", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Harvesting", 0.75f));
        traits.Add("Hates Nature", new DataTrait("Hates Nature", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Forestry", 0.75f));
        traits.Add("Hates Stones", new DataTrait("Hates Stones", E_TraitType.XP, -1).AddSkillXPGainMultiplier("Mining", 0.75f));
        // Tiers 2 and 3 of the negative skill lines are added here, under E_TraitType.Skills even
        // though they follow the XP entries. Like tier 1, each keeps third argument -1 and uses
        // -10 or -15.
        traits.Add("Weak 2", new DataTrait("Weak 2", E_TraitType.Skills, -1).AddSkillModifier("Strength", -10));
        traits.Add("Weak 3", new DataTrait("Weak 3", E_TraitType.Skills, -1).AddSkillModifier("Strength", -15));
        traits.Add("Stiff 2", new DataTrait("Stiff 2", E_TraitType.Skills, -1).AddSkillModifier("Agility", -10));
        traits.Add("Stiff 3", new DataTrait("Stiff 3", E_TraitType.Skills, -1).AddSkillModifier("Agility", -15));
        traits.Add("Wimp 2", new DataTrait("Wimp 2", E_TraitType.Skills, -1).AddSkillModifier("Constitution", -10));
        traits.Add("Wimp 3", new DataTrait("Wimp 3", E_TraitType.Skills, -1).AddSkillModifier("Constitution", -15));
        traits.Add("Loud 2", new DataTrait("Loud 2", E_TraitType.Skills, -1).AddSkillModifier("Stealth", -10));
        traits.Add("Loud 3", new DataTrait("Loud 3", E_TraitType.Skills, -1).AddSkillModifier("Stealth", -15));
        traits.Add("Dumb 2", new DataTrait("Dumb 2", E_TraitType.Skills, -1).AddSkillModifier("Intelligence", -10));
        traits.Add("Dumb 3", new DataTrait("Dumb 3", E_TraitType.Skills, -1).AddSkillModifier("Intelligence", -15));
        traits.Add("Coward 2", new DataTrait("Coward 2", E_TraitType.Skills, -1).AddSkillModifier("Courage", -10));
        traits.Add("Coward 3", new DataTrait("Coward 3", E_TraitType.Skills, -1).AddSkillModifier("Courage", -15));
        traits.Add("Annoying 2", new DataTrait("Annoying 2", E_TraitType.Skills, -1).AddSkillModifier("Charisma", -10));
        traits.Add("Annoying 3", new DataTrait("Annoying 3", E_TraitType.Skills, -1).AddSkillModifier("Charisma", -15));
        traits.Add("Impulsive 2", new DataTrait("Impulsive 2", E_TraitType.Skills, -1).AddSkillModifier("Wisdom", -10));
        traits.Add("Impulsive 3", new DataTrait("Impulsive 3", E_TraitType.Skills, -1).AddSkillModifier("Wisdom", -15));
        traits.Add("Blood Phobia 2", new DataTrait("Blood Phobia 2", E_TraitType.Skills, -1).AddSkillModifier("Medecine", -10));
        traits.Add("Blood Phobia 3", new DataTrait("Blood Phobia 3", E_TraitType.Skills, -1).AddSkillModifier("Medecine", -15));
        traits.Add("Gauche 2", new DataTrait("Gauche 2", E_TraitType.Skills, -1).AddSkillModifier("Crafting", -10));
        traits.Add("Gauche 3", new DataTrait("Gauche 3", E_TraitType.Skills, -1).AddSkillModifier("Crafting", -15));
        traits.Add("Aristocratic 2", new DataTrait("Aristocratic 2", E_TraitType.Skills, -1).AddSkillModifier("Cooking", -10));
        traits.Add("Aristocratic 3", new DataTrait("Aristocratic 3", E_TraitType.Skills, -1).AddSkillModifier("Cooking", -15));
        traits.Add("Impatient 2", new DataTrait("Impatient 2", E_TraitType.Skills, -1).AddSkillModifier("Fishing", -10));
        traits.Add("Impatient 3", new DataTrait("Impatient 3", E_TraitType.Skills, -1).AddSkillModifier("Fishing", -15));
        traits.Add("Clumsy 2", new DataTrait("Clumsy 2", E_TraitType.Skills, -1).AddSkillModifier("Hunting", -10));
        traits.Add("Clumsy 3", new DataTrait("Clumsy 3", E_TraitType.Skills, -1).AddSkillModifier("Hunting", -15));
        traits.Add("Bad With Beasts 2", new DataTrait("Bad With Beasts 2", E_TraitType.Skills, -1).AddSkillModifier("Beast Handling", -10));
        traits.Add("Bad With Beasts 3", new DataTrait("Bad With Beasts 3", E_TraitType.Skills, -1).AddSkillModifier("Beast Handling", -15));
        traits.Add("Blind 2", new DataTrait("Blind 2", E_TraitType.Skills, -1).AddSkillModifier("Exploration", -10));
        traits.Add("Blind 3", new DataTrait("Blind 3", E_TraitType.Skills, -1).AddSkillModifier("Exploration", -15));
        traits.Add("Unlucky 2", new DataTrait("Unlucky 2", E_TraitType.Skills, -1).AddSkillModifier("Scavenging", -10));
        traits.Add("Unlucky 3", new DataTrait("Unlucky 3", E_TraitType.Skills, -1).AddSkillModifier("Scavenging", -15));
        traits.Add("Seeds Phobia 2", new DataTrait("Seeds Phobia 2", E_TraitType.Skills, -1).AddSkillModifier("Gardening", -10));
        traits.Add("Seeds Phobia 3", new DataTrait("Seeds Phobia 3", E_TraitType.Skills, -1).AddSkillModifier("Gardening", -15));
        traits.Add("Back Pain 2", new DataTrait("Back Pain 2", E_TraitType.Skills, -1).AddSkillModifier("Harvesting", -10));
        traits.Add("Back Pain 3", new DataTrait("Back Pain 3", E_TraitType.Skills, -1).AddSkillModifier("Harvesting", -15));
        traits.Add("Trees Lover 2", new DataTrait("Trees Lover 2", E_TraitType.Skills, -1).AddSkillModifier("Forestry", -10));
        traits.Add("Trees Lover 3", new DataTrait("Trees Lover 3", E_TraitType.Skills, -1).AddSkillModifier("Forestry", -15));
        traits.Add("Feeble 2", new DataTrait("Feeble 2", E_TraitType.Skills, -1).AddSkillModifier("Mining", -10));
        // Last of the negative skill tiers; the positive States mirrors begin on the next line.
        traits.Add("Feeble 3", new DataTrait("Feeble 3", E_TraitType.Skills, -1).AddSkillModifier("Mining", -15));
        // Positive state entries mirror the negative ones earlier: gain 0.9 and loss 1.1 per
        // state, third argument 1.
        traits.Add("Energetic", new DataTrait("Energetic", E_TraitType.States, 1).AddStateGainMultiplier("Fatigue", 0.9f));
        traits.Add("Vigorous", new DataTrait("Vigorous", E_TraitType.States, 1).AddStateLossMultiplier("Fatigue", 1.1f));
        traits.Add("Ascetic", new DataTrait("Ascetic", E_TraitType.States, 1).AddStateGainMultiplier("Hunger", 0.9f));
        traits.Add("Small Appetite", new DataTrait("Small Appetite", E_TraitType.States, 1).AddStateLossMultiplier("Hunger", 1.1f));
        traits.Add("Healthy", new DataTrait("Healthy", E_TraitType.States, 1).AddStateGainMultiplier("Sickness", 0.9f));
        traits.Add("Good Metabolism", new DataTrait("Good Metabolism", E_TraitType.States, 1).AddStateLossMultiplier("Sickness", 1.1f));
        traits.Add("Sturdy", new DataTrait("Sturdy", E_TraitType.States, 1).AddStateGainMultiplier("Injury", 0.9f));
        traits.Add("Fast Healer", new DataTrait("Fast Healer", E_TraitType.States, 1).AddStateLossMultiplier("Injury", 1.1f));
        traits.Add("Optimist", new DataTrait("Optimist", E_TraitType.States, 1).AddStateGainMultiplier("Depression", 0.9f));
        traits.Add("Resolve", new DataTrait("Resolve", E_TraitType.States, 1).AddStateLossMultiplier("Depression", 1.1f));
        // Positive XP entries: 1.25 for the general and category factors, 1.5 for each single
        // skill.
        traits.Add("Fast Learner", new DataTrait("Fast Learner", E_TraitType.XP, 1).AddXPGainMultiplier(1.25f));
        traits.Add("Focused", new DataTrait("Focused", E_TraitType.XP, 1).AddSkillCategoryXPGainMultiplier("Concentration", 1.25f));
        traits.Add("Hard Worker", new DataTrait("Hard Worker", E_TraitType.XP, 1).AddSkillCategoryXPGainMultiplier("Endurance", 1.25f));
        traits.Add("Loves Medecine", new DataTrait("Loves Medecine", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Medecine", 1.5f));
        traits.Add("Loves Crafting", new DataTrait("Loves Crafting", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Crafting", 1.5f));
        traits.Add("Loves Cooking", new DataTrait("Loves Cooking", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Cooking", 1.5f));
        traits.Add("Loves Fishing", new DataTrait("Loves Fishing", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Fishing", 1.5f));
        traits.Add("Loves Hunting", new DataTrait("Loves Hunting", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Hunting", 1.5f));
        // "Beast Handling" again must match the spelling used elsewhere.
        traits.Add("Loves Animals", new DataTrait("Loves Animals", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Beast Handling", 1.5f));
        traits.Add("Loves Walking", new DataTrait("Loves Walking", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Exploration", 1.5f));
        traits.Add("Loves Scavenging", new DataTrait("Loves Scavenging", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Scavenging", 1.5f));
        traits.Add("Loves Gardening", new DataTrait("Loves Gardening", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Gardening", 1.5f));
        traits.Add("Loves Harvesting", new DataTrait("Loves Harvesting", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Harvesting", 1.5f));
        traits.Add("Loves Nature", new DataTrait("Loves Nature", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Forestry", 1.5f));
        traits.Add("Loves Stones", new DataTrait("Loves Stones", E_TraitType.XP, 1).AddSkillXPGainMultiplier("Mining", 1.5f));

        // Level-up skill bonuses
        traits.Add("LevelUp_Skill_Bonus_STR", new DataTrait("LevelUp_Skill_Bonus_STR", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Strength", 10));
        traits.Add("LevelUp_Skill_Bonus_AGI", new DataTrait("LevelUp_Skill_Bonus_AGI", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Agility", 10));
        traits.Add("LevelUp_Skill_Bonus_CON", new DataTrait("LevelUp_Skill_Bonus_CON", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Constitution", 10));
        traits.Add("LevelUp_Skill_Bonus_STE", new DataTrait("LevelUp_Skill_Bonus_STE", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Stealth", 10));
        traits.Add("LevelUp_Skill_Bonus_INT", new DataTrait("LevelUp_Skill_Bonus_INT", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Intelligence", 10));
        traits.Add("LevelUp_Skill_Bonus_COU", new DataTrait("LevelUp_Skill_Bonus_COU", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Courage", 10));
        traits.Add("LevelUp_Skill_Bonus_CHA", new DataTrait("LevelUp_Skill_Bonus_CHA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Charisma", 10));
        traits.Add("LevelUp_Skill_Bonus_WIS", new DataTrait("LevelUp_Skill_Bonus_WIS", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Wisdom", 10));
        // The suffix HEA goes with the skill name "Medecine".
        traits.Add("LevelUp_Skill_Bonus_HEA", new DataTrait("LevelUp_Skill_Bonus_HEA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Medecine", 10));
        traits.Add("LevelUp_Skill_Bonus_CRA", new DataTrait("LevelUp_Skill_Bonus_CRA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Crafting", 10));
        traits.Add("LevelUp_Skill_Bonus_COO", new DataTrait("LevelUp_Skill_Bonus_COO", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Cooking", 10));
        traits.Add("LevelUp_Skill_Bonus_FIS", new DataTrait("LevelUp_Skill_Bonus_FIS", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Fishing", 10));
        traits.Add("LevelUp_Skill_Bonus_HUN", new DataTrait("LevelUp_Skill_Bonus_HUN", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Hunting", 10));
        // The suffix BEA goes with "Beast Handling".
        traits.Add("LevelUp_Skill_Bonus_BEA", new DataTrait("LevelUp_Skill_Bonus_BEA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Beast Handling", 10));
        traits.Add("LevelUp_Skill_Bonus_EXP", new DataTrait("LevelUp_Skill_Bonus_EXP", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Exploration", 10));
        traits.Add("LevelUp_Skill_Bonus_SCA", new DataTrait("LevelUp_Skill_Bonus_SCA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Scavenging", 10));
        traits.Add("LevelUp_Skill_Bonus_GAR", new DataTrait("LevelUp_Skill_Bonus_GAR", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Gardening", 10));
        traits.Add("LevelUp_Skill_Bonus_HAR", new DataTrait("LevelUp_Skill_Bonus_HAR", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Harvesting", 10));
        traits.Add("LevelUp_Skill_Bonus_FOR", new DataTrait("LevelUp_Skill_Bonus_FOR", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Forestry", 10));
        traits.Add("LevelUp_Skill_Bonus_MIN", new DataTrait("LevelUp_Skill_Bonus_MIN", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Mining", 10));

        // Level-up state bonuses
        traits.Add("LevelUp_State_Bonus_FAT_INC", new DataTrait("LevelUp_State_Bonus_FAT_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Fatigue", 0.9f));
        traits.Add("LevelUp_State_Bonus_FAT_DEC", new DataTrait("LevelUp_State_Bonus_FAT_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Fatigue", 1.1f));
        traits.Add("LevelUp_State_Bonus_HUN_INC", new DataTrait("LevelUp_State_Bonus_HUN_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Hunger", 0.9f));
        traits.Add("LevelUp_State_Bonus_HUN_DEC", new DataTrait("LevelUp_State_Bonus_HUN_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Hunger", 1.1f));
        traits.Add("LevelUp_State_Bonus_SIC_INC", new DataTrait("LevelUp_State_Bonus_SIC_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Sickness", 0.9f));
        traits.Add("LevelUp_State_Bonus_SIC_DEC", new DataTrait("LevelUp_State_Bonus_SIC_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Sickness", 1.1f));
        traits.Add("LevelUp_State_Bonus_INJ_INC", new DataTrait("LevelUp_State_Bonus_INJ_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Injury", 0.9f));
        traits.Add("LevelUp_State_Bonus_INJ_DEC", new DataTrait("LevelUp_State_Bonus_INJ_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Injury", 1.1f));
        traits.Add("LevelUp_State_Bonus_DEP_INC", new DataTrait("LevelUp_State_Bonus_DEP_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Depression", 0.9f));
        traits.Add("LevelUp_State_Bonus_DEP_DEC", new DataTrait("LevelUp_State_Bonus_DEP_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Depression", 1.1f));

        // Level-up XP bonuses
        traits.Add("LevelUp_XP_Bonus_GEN", new DataTrait("LevelUp_XP_Bonus_GEN", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(1.25f));
        traits.Add("LevelUp_XP_Bonus_CON", new DataTrait("LevelUp_XP_Bonus_CON", E_TraitType.XP, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Concentration", 1.25f));
        traits.Add("LevelUp_XP_Bonus_END", new DataTrait("LevelUp_XP_Bonus_END", E_TraitType.XP, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 1.25f));
        // Single-skill XP bonuses use 1.5, larger than the 1.25 of the general and category
        // bonuses above.
        traits.Add("LevelUp_XP_Bonus_HEA", new DataTrait("LevelUp_XP_Bonus_HEA", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Medecine", 1.5f));
        traits.Add("LevelUp_XP_Bonus_CRA", new DataTrait("LevelUp_XP_Bonus_CRA", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Crafting", 1.5f));
        traits.Add("LevelUp_XP_Bonus_COO", new DataTrait("LevelUp_XP_Bonus_COO", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Cooking", 1.5f));
        traits.Add("LevelUp_XP_Bonus_FIS", new DataTrait("LevelUp_XP_Bonus_FIS", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Fishing", 1.5f));
        traits.Add("LevelUp_XP_Bonus_HUN", new DataTrait("LevelUp_XP_Bonus_HUN", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Hunting", 1.5f));
        traits.Add("LevelUp_XP_Bonus_BEA", new DataTrait("LevelUp_XP_Bonus_BEA", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Beast Handling", 1.5f));
        traits.Add("LevelUp_XP_Bonus_EXP", new DataTrait("LevelUp_XP_Bonus_EXP", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Exploration", 1.5f));
        traits.Add("LevelUp_XP_Bonus_SCA", new DataTrait("LevelUp_XP_Bonus_SCA", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Scavenging", 1.5f));
        traits.Add("LevelUp_XP_Bonus_GAR", new DataTrait("LevelUp_XP_Bonus_GAR", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Gardening", 1.5f));
        traits.Add("LevelUp_XP_Bonus_HAR", new DataTrait("LevelUp_XP_Bonus_HAR", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Harvesting", 1.5f));
        traits.Add("LevelUp_XP_Bonus_FOR", new DataTrait("LevelUp_XP_Bonus_FOR", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Forestry", 1.5f));
        traits.Add("LevelUp_XP_Bonus_MIN", new DataTrait("LevelUp_XP_Bonus_MIN", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Mining", 1.5f));

        // Level-up skill bonuses with a drawback
        traits.Add("LevelUp_Skill_Drawback_STR", new DataTrait("LevelUp_Skill_Drawback_STR", E_TraitType.Skills, 1).SetStackable(true).AddStateGainMultiplier("Hunger", 1.05f).AddSkillModifier("Strength", 10));
        traits.Add("LevelUp_Skill_Drawback_AGI", new DataTrait("LevelUp_Skill_Drawback_AGI", E_TraitType.Skills, 1).SetStackable(true).AddStateGainMultiplier("Fatigue", 1.05f).AddSkillModifier("Agility", 10));
        traits.Add("LevelUp_Skill_Drawback_CON", new DataTrait("LevelUp_Skill_Drawback_CON", E_TraitType.Skills, 1).SetStackable(true).AddStateLossMultiplier("Hunger", 0.95f).AddSkillModifier("Constitution", 10));
        traits.Add("LevelUp_Skill_Drawback_STE", new DataTrait("LevelUp_Skill_Drawback_STE", E_TraitType.Skills, 1).SetStackable(true).AddStateGainMultiplier("Sickness", 1.05f).AddSkillModifier("Stealth", 10));
        traits.Add("LevelUp_Skill_Drawback_INT", new DataTrait("LevelUp_Skill_Drawback_INT", E_TraitType.Skills, 1).SetStackable(true).AddStateGainMultiplier("Depression", 1.05f).AddSkillModifier("Intelligence", 10));
        traits.Add("LevelUp_Skill_Drawback_COU", new DataTrait("LevelUp_Skill_Drawback_COU", E_TraitType.Skills, 1).SetStackable(true).AddStateGainMultiplier("Injury", 1.05f).AddSkillModifier("Courage", 10));
        traits.Add("LevelUp_Skill_Drawback_CHA", new DataTrait("LevelUp_Skill_Drawback_CHA", E_TraitType.Skills, 1).SetStackable(true).AddStateLossMultiplier("Fatigue", 0.95f).AddSkillModifier("Charisma", 10));
        traits.Add("LevelUp_Skill_Drawback_WIS", new DataTrait("LevelUp_Skill_Drawback_WIS", E_TraitType.Skills, 1).SetStackable(true).AddStateLossMultiplier("Depression", 0.95f).AddSkillModifier("Wisdom", 10));
        // From here on the drawback names the same skill twice, an XP factor of 0.5 and a modifier
        // of +10.
        traits.Add("LevelUp_Skill_Drawback_HEA", new DataTrait("LevelUp_Skill_Drawback_HEA", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Medecine", 0.5f).AddSkillModifier("Medecine", 10));
        traits.Add("LevelUp_Skill_Drawback_CRA", new DataTrait("LevelUp_Skill_Drawback_CRA", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Crafting", 0.5f).AddSkillModifier("Crafting", 10));
        traits.Add("LevelUp_Skill_Drawback_COO", new DataTrait("LevelUp_Skill_Drawback_COO", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Cooking", 0.5f).AddSkillModifier("Cooking", 10));
        traits.Add("LevelUp_Skill_Drawback_FIS", new DataTrait("LevelUp_Skill_Drawback_FIS", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Fishing", 0.5f).AddSkillModifier("Fishing", 10));
        traits.Add("LevelUp_Skill_Drawback_HUN", new DataTrait("LevelUp_Skill_Drawback_HUN", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Hunting", 0.5f).AddSkillModifier("Hunting", 10));
        traits.Add("LevelUp_Skill_Drawback_BEA", new DataTrait("LevelUp_Skill_Drawback_BEA", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Beast Handling", 0.5f).AddSkillModifier("Beast Handling", 10));
        traits.Add("LevelUp_Skill_Drawback_EXP", new DataTrait("LevelUp_Skill_Drawback_EXP", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Exploration", 0.5f).AddSkillModifier("Exploration", 10));
        traits.Add("LevelUp_Skill_Drawback_SCA", new DataTrait("LevelUp_Skill_Drawback_SCA", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Scavenging", 0.5f).AddSkillModifier("Scavenging", 10));
        traits.Add("LevelUp_Skill_Drawback_GAR", new DataTrait("LevelUp_Skill_Drawback_GAR", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Gardening", 0.5f).AddSkillModifier("Gardening", 10));
        traits.Add("LevelUp_Skill_Drawback_HAR", new DataTrait("LevelUp_Skill_Drawback_HAR", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Harvesting", 0.5f).AddSkillModifier("Harvesting", 10));
        traits.Add("LevelUp_Skill_Drawback_FOR", new DataTrait("LevelUp_Skill_Drawback_FOR", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Forestry", 0.5f).AddSkillModifier("Forestry", 10));
        traits.Add("LevelUp_Skill_Drawback_MIN", new DataTrait("LevelUp_Skill_Drawback_MIN", E_TraitType.Skills, 1).SetStackable(true).AddSkillXPGainMultiplier("Mining", 0.5f).AddSkillModifier("Mining", 10));

        // Level-up skill tradeoffs
        traits.Add("LevelUp_Skill_Tradeoff_STR", new DataTrait("LevelUp_Skill_Tradeoff_STR", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Constitution", -5).AddSkillModifier("Strength", 10));
        traits.Add("LevelUp_Skill_Tradeoff_AGI", new DataTrait("LevelUp_Skill_Tradeoff_AGI", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Stealth", -5).AddSkillModifier("Agility", 10));
        traits.Add("LevelUp_Skill_Tradeoff_CON", new DataTrait("LevelUp_Skill_Tradeoff_CON", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Strength", -5).AddSkillModifier("Constitution", 10));
        traits.Add("LevelUp_Skill_Tradeoff_STE", new DataTrait("LevelUp_Skill_Tradeoff_STE", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Agility", -5).AddSkillModifier("Stealth", 10));
        traits.Add("LevelUp_Skill_Tradeoff_INT", new DataTrait("LevelUp_Skill_Tradeoff_INT", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Wisdom", -5).AddSkillModifier("Intelligence", 10));
        traits.Add("LevelUp_Skill_Tradeoff_COU", new DataTrait("LevelUp_Skill_Tradeoff_COU", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Charisma", -5).AddSkillModifier("Courage", 10));
        traits.Add("LevelUp_Skill_Tradeoff_CHA", new DataTrait("LevelUp_Skill_Tradeoff_CHA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Courage", -5).AddSkillModifier("Charisma", 10));
        traits.Add("LevelUp_Skill_Tradeoff_WIS", new DataTrait("LevelUp_Skill_Tradeoff_WIS", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Intelligence", -5).AddSkillModifier("Wisdom", 10));
        // HEA raises "Medecine" and lowers Cooking; COO below does the reverse.
        traits.Add("LevelUp_Skill_Tradeoff_HEA", new DataTrait("LevelUp_Skill_Tradeoff_HEA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Cooking", -5).AddSkillModifier("Medecine", 10));
        traits.Add("LevelUp_Skill_Tradeoff_CRA", new DataTrait("LevelUp_Skill_Tradeoff_CRA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Exploration", -5).AddSkillModifier("Crafting", 10));
        traits.Add("LevelUp_Skill_Tradeoff_COO", new DataTrait("LevelUp_Skill_Tradeoff_COO", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Medecine", -5).AddSkillModifier("Cooking", 10));
        traits.Add("LevelUp_Skill_Tradeoff_FIS", new DataTrait("LevelUp_Skill_Tradeoff_FIS", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Hunting", -5).AddSkillModifier("Fishing", 10));
        traits.Add("LevelUp_Skill_Tradeoff_HUN", new DataTrait("LevelUp_Skill_Tradeoff_HUN", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Fishing", -5).AddSkillModifier("Hunting", 10));
        traits.Add("LevelUp_Skill_Tradeoff_BEA", new DataTrait("LevelUp_Skill_Tradeoff_BEA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Gardening", -5).AddSkillModifier("Beast Handling", 10));
        // EXP lowers Crafting while CRA above lowers Exploration, completing that pair.
        traits.Add("LevelUp_Skill_Tradeoff_EXP", new DataTrait("LevelUp_Skill_Tradeoff_EXP", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Crafting", -5).AddSkillModifier("Exploration", 10));
        traits.Add("LevelUp_Skill_Tradeoff_SCA", new DataTrait("LevelUp_Skill_Tradeoff_SCA", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Harvesting", -5).AddSkillModifier("Scavenging", 10));
        traits.Add("LevelUp_Skill_Tradeoff_GAR", new DataTrait("LevelUp_Skill_Tradeoff_GAR", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Beast Handling", -5).AddSkillModifier("Gardening", 10));
        traits.Add("LevelUp_Skill_Tradeoff_HAR", new DataTrait("LevelUp_Skill_Tradeoff_HAR", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Scavenging", -5).AddSkillModifier("Harvesting", 10));
        traits.Add("LevelUp_Skill_Tradeoff_FOR", new DataTrait("LevelUp_Skill_Tradeoff_FOR", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Mining", -5).AddSkillModifier("Forestry", 10));
        traits.Add("LevelUp_Skill_Tradeoff_MIN", new DataTrait("LevelUp_Skill_Tradeoff_MIN", E_TraitType.Skills, 1).SetStackable(true).AddSkillModifier("Forestry", -5).AddSkillModifier("Mining", 10));

        // Level-up state bonuses with a skill drawback
        traits.Add("LevelUp_State_DrawbackSkill_FAT_INC", new DataTrait("LevelUp_State_DrawbackSkill_FAT_INC", E_TraitType.States, 1).SetStackable(true).AddSkillModifier("Agility", -5).AddStateGainMultiplier("Fatigue", 0.85f));
        traits.Add("LevelUp_State_DrawbackSkill_FAT_DEC", new DataTrait("LevelUp_State_DrawbackSkill_FAT_DEC", E_TraitType.States, 1).SetStackable(true).AddSkillModifier("Charisma", -5).AddStateLossMultiplier("Fatigue", 1.15f));
        traits.Add("LevelUp_State_DrawbackSkill_HUN_INC", new DataTrait("LevelUp_State_DrawbackSkill_HUN_INC", E_TraitType.States, 1).SetStackable(true).AddSkillModifier("Strength", -5).AddStateGainMultiplier("Hunger", 0.85f));
        traits.Add("LevelUp_State_DrawbackSkill_HUN_DEC", new DataTrait("LevelUp_State_DrawbackSkill_HUN_DEC", E_TraitType.States, 1).SetStackable(true).AddSkillModifier("Constitution", -5).AddStateLossMultiplier("Hunger", 1.15f));
        traits.Add("LevelUp_State_DrawbackSkill_SIC_INC", new DataTrait("LevelUp_State_DrawbackSkill_SIC_INC", E_TraitType.States, 1).SetStackable(true).AddSkillModifier("Stealth", -5).AddStateGainMultiplier("Sickness", 0.85f));
        // Pays with an Injury loss factor of 0.95 rather than a skill modifier.
        traits.Add("LevelUp_State_DrawbackSkill_SIC_DEC", new DataTrait("LevelUp_State_DrawbackSkill_SIC_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Injury", 0.95f).AddStateLossMultiplier("Sickness", 1.15f));
        traits.Add("LevelUp_State_DrawbackSkill_INJ_INC", new DataTrait("LevelUp_State_DrawbackSkill_INJ_INC", E_TraitType.States, 1).SetStackable(true).AddSkillModifier("Courage", -5).AddStateGainMultiplier("Injury", 0.85f));
        // Pays with a Sickness loss factor of 0.95, the mirror of SIC_DEC above.
        traits.Add("LevelUp_State_DrawbackSkill_INJ_DEC", new DataTrait("LevelUp_State_DrawbackSkill_INJ_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Sickness", 0.95f).AddStateLossMultiplier("Injury", 1.15f));
        traits.Add("LevelUp_State_DrawbackSkill_DEP_INC", new DataTrait("LevelUp_State_DrawbackSkill_DEP_INC", E_TraitType.States, 1).SetStackable(true).AddSkillModifier("Intelligence", -5).AddStateGainMultiplier("Depression", 0.85f));
        traits.Add("LevelUp_State_DrawbackSkill_DEP_DEC", new DataTrait("LevelUp_State_DrawbackSkill_DEP_DEC", E_TraitType.States, 1).SetStackable(true).AddSkillModifier("Wisdom", -5).AddStateLossMultiplier("Depression", 1.15f));

        // Level-up state bonuses with an XP drawback
        traits.Add("LevelUp_State_DrawbackXP_FAT_INC", new DataTrait("LevelUp_State_DrawbackXP_FAT_INC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 0.95f).AddStateGainMultiplier("Fatigue", 0.85f));
        traits.Add("LevelUp_State_DrawbackXP_FAT_DEC", new DataTrait("LevelUp_State_DrawbackXP_FAT_DEC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 0.95f).AddStateLossMultiplier("Fatigue", 1.15f));
        traits.Add("LevelUp_State_DrawbackXP_HUN_INC", new DataTrait("LevelUp_State_DrawbackXP_HUN_INC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Concentration", 0.95f).AddStateGainMultiplier("Hunger", 0.85f));
        traits.Add("LevelUp_State_DrawbackXP_HUN_DEC", new DataTrait("LevelUp_State_DrawbackXP_HUN_DEC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 0.95f).AddStateLossMultiplier("Hunger", 1.15f));
        traits.Add("LevelUp_State_DrawbackXP_SIC_INC", new DataTrait("LevelUp_State_DrawbackXP_SIC_INC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Concentration", 0.95f).AddStateGainMultiplier("Sickness", 0.85f));
        traits.Add("LevelUp_State_DrawbackXP_SIC_DEC", new DataTrait("LevelUp_State_DrawbackXP_SIC_DEC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Concentration", 0.95f).AddStateLossMultiplier("Sickness", 1.15f));
        traits.Add("LevelUp_State_DrawbackXP_INJ_INC", new DataTrait("LevelUp_State_DrawbackXP_INJ_INC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 0.95f).AddStateGainMultiplier("Injury", 0.85f));
        traits.Add("LevelUp_State_DrawbackXP_INJ_DEC", new DataTrait("LevelUp_State_DrawbackXP_INJ_DEC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 0.95f).AddStateLossMultiplier("Injury", 1.15f));
        traits.Add("LevelUp_State_DrawbackXP_DEP_INC", new DataTrait("LevelUp_State_DrawbackXP_DEP_INC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Concentration", 0.95f).AddStateGainMultiplier("Depression", 0.85f));
        traits.Add("LevelUp_State_DrawbackXP_DEP_DEC", new DataTrait("LevelUp_State_DrawbackXP_DEP_DEC", E_TraitType.States, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Concentration", 0.95f).AddStateLossMultiplier("Depression", 1.15f));

        // Level-up state tradeoffs
        traits.Add("LevelUp_State_Tradeoff_FAT_INC", new DataTrait("LevelUp_State_Tradeoff_FAT_INC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Sickness", 0.95f).AddStateGainMultiplier("Fatigue", 0.85f));
        traits.Add("LevelUp_State_Tradeoff_FAT_DEC", new DataTrait("LevelUp_State_Tradeoff_FAT_DEC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Depression", 1.05f).AddStateLossMultiplier("Fatigue", 1.15f));
        traits.Add("LevelUp_State_Tradeoff_HUN_INC", new DataTrait("LevelUp_State_Tradeoff_HUN_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Fatigue", 1.05f).AddStateGainMultiplier("Hunger", 0.85f));
        traits.Add("LevelUp_State_Tradeoff_HUN_DEC", new DataTrait("LevelUp_State_Tradeoff_HUN_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Injury", 0.95f).AddStateLossMultiplier("Hunger", 1.15f));
        traits.Add("LevelUp_State_Tradeoff_SIC_INC", new DataTrait("LevelUp_State_Tradeoff_SIC_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Hunger", 1.05f).AddStateGainMultiplier("Sickness", 0.85f));
        traits.Add("LevelUp_State_Tradeoff_SIC_DEC", new DataTrait("LevelUp_State_Tradeoff_SIC_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Depression", 0.95f).AddStateLossMultiplier("Sickness", 1.15f));
        traits.Add("LevelUp_State_Tradeoff_INJ_INC", new DataTrait("LevelUp_State_Tradeoff_INJ_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Sickness", 1.05f).AddStateGainMultiplier("Injury", 0.85f));
        traits.Add("LevelUp_State_Tradeoff_INJ_DEC", new DataTrait("LevelUp_State_Tradeoff_INJ_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Hunger", 0.95f).AddStateLossMultiplier("Injury", 1.15f));
        traits.Add("LevelUp_State_Tradeoff_DEP_INC", new DataTrait("LevelUp_State_Tradeoff_DEP_INC", E_TraitType.States, 1).SetStackable(true).AddStateGainMultiplier("Injury", 1.05f).AddStateGainMultiplier("Depression", 0.85f));
        traits.Add("LevelUp_State_Tradeoff_DEP_DEC", new DataTrait("LevelUp_State_Tradeoff_DEP_DEC", E_TraitType.States, 1).SetStackable(true).AddStateLossMultiplier("Fatigue", 0.95f).AddStateLossMultiplier("Depression", 1.15f));

        // Level-up XP tradeoffs
        traits.Add("LevelUp_XP_Tradeoff_GEN", new DataTrait("LevelUp_XP_Tradeoff_GEN", E_TraitType.XP, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 0.95f).AddSkillCategoryXPGainMultiplier("Concentration", 0.95f).AddXPGainMultiplier(1.33f));
        traits.Add("LevelUp_XP_Tradeoff_CON", new DataTrait("LevelUp_XP_Tradeoff_CON", E_TraitType.XP, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 0.85f).AddSkillCategoryXPGainMultiplier("Concentration", 1.3f));
        traits.Add("LevelUp_XP_Tradeoff_END", new DataTrait("LevelUp_XP_Tradeoff_END", E_TraitType.XP, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Concentration", 0.85f).AddSkillCategoryXPGainMultiplier("Endurance", 1.3f));
        // Skill XP tradeoffs use 2 on the named skill and 0.5 on its partner, with the same
        // pairings as the skill tradeoffs above.
        traits.Add("LevelUp_XP_Tradeoff_HEA", new DataTrait("LevelUp_XP_Tradeoff_HEA", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Cooking", 0.5f).AddSkillXPGainMultiplier("Medecine", 2f));
        traits.Add("LevelUp_XP_Tradeoff_CRA", new DataTrait("LevelUp_XP_Tradeoff_CRA", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Exploration", 0.5f).AddSkillXPGainMultiplier("Crafting", 2f));
        traits.Add("LevelUp_XP_Tradeoff_COO", new DataTrait("LevelUp_XP_Tradeoff_COO", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Medecine", 0.5f).AddSkillXPGainMultiplier("Cooking", 2f));
        traits.Add("LevelUp_XP_Tradeoff_FIS", new DataTrait("LevelUp_XP_Tradeoff_FIS", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Hunting", 0.5f).AddSkillXPGainMultiplier("Fishing", 2f));
        traits.Add("LevelUp_XP_Tradeoff_HUN", new DataTrait("LevelUp_XP_Tradeoff_HUN", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Fishing", 0.5f).AddSkillXPGainMultiplier("Hunting", 2f));
        traits.Add("LevelUp_XP_Tradeoff_BEA", new DataTrait("LevelUp_XP_Tradeoff_BEA", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Gardening", 0.5f).AddSkillXPGainMultiplier("Beast Handling", 2f));
        traits.Add("LevelUp_XP_Tradeoff_EXP", new DataTrait("LevelUp_XP_Tradeoff_EXP", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Crafting", 0.5f).AddSkillXPGainMultiplier("Exploration", 2f));
        traits.Add("LevelUp_XP_Tradeoff_SCA", new DataTrait("LevelUp_XP_Tradeoff_SCA", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Harvesting", 0.5f).AddSkillXPGainMultiplier("Scavenging", 2f));
        traits.Add("LevelUp_XP_Tradeoff_GAR", new DataTrait("LevelUp_XP_Tradeoff_GAR", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Beast Handling", 0.5f).AddSkillXPGainMultiplier("Gardening", 2f));
        traits.Add("LevelUp_XP_Tradeoff_HAR", new DataTrait("LevelUp_XP_Tradeoff_HAR", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Scavenging", 0.5f).AddSkillXPGainMultiplier("Harvesting", 2f));
        traits.Add("LevelUp_XP_Tradeoff_FOR", new DataTrait("LevelUp_XP_Tradeoff_FOR", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Mining", 0.5f).AddSkillXPGainMultiplier("Forestry", 2f));
        traits.Add("LevelUp_XP_Tradeoff_MIN", new DataTrait("LevelUp_XP_Tradeoff_MIN", E_TraitType.XP, 1).SetStackable(true).AddSkillXPGainMultiplier("Forestry", 0.5f).AddSkillXPGainMultiplier("Mining", 2f));

        // Level-up XP bonuses with a drawback
        traits.Add("LevelUp_XP_Drawback_GEN", new DataTrait("LevelUp_XP_Drawback_GEN", E_TraitType.XP, 1).SetStackable(true).AddSkillCategoryXPGainMultiplier("Endurance", 0.95f).AddSkillCategoryXPGainMultiplier("Concentration", 0.95f).AddXPGainMultiplier(1.33f));
        // From CON onward each drawback lowers the general XP factor to 0.9 and raises one target:
        // the category to 1.25 or the single skill to 1.75.
        traits.Add("LevelUp_XP_Drawback_CON", new DataTrait("LevelUp_XP_Drawback_CON", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillCategoryXPGainMultiplier("Concentration", 1.25f));
        traits.Add("LevelUp_XP_Drawback_END", new DataTrait("LevelUp_XP_Drawback_END", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillCategoryXPGainMultiplier("Endurance", 1.25f));
        traits.Add("LevelUp_XP_Drawback_HEA", new DataTrait("LevelUp_XP_Drawback_HEA", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Medecine", 1.75f));
        traits.Add("LevelUp_XP_Drawback_CRA", new DataTrait("LevelUp_XP_Drawback_CRA", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Crafting", 1.75f));
        traits.Add("LevelUp_XP_Drawback_COO", new DataTrait("LevelUp_XP_Drawback_COO", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Cooking", 1.75f));
        traits.Add("LevelUp_XP_Drawback_FIS", new DataTrait("LevelUp_XP_Drawback_FIS", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Fishing", 1.75f));
        traits.Add("LevelUp_XP_Drawback_HUN", new DataTrait("LevelUp_XP_Drawback_HUN", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Hunting", 1.75f));
        traits.Add("LevelUp_XP_Drawback_BEA", new DataTrait("LevelUp_XP_Drawback_BEA", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Beast Handling", 1.75f));
        traits.Add("LevelUp_XP_Drawback_EXP", new DataTrait("LevelUp_XP_Drawback_EXP", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Exploration", 1.75f));
        traits.Add("LevelUp_XP_Drawback_SCA", new DataTrait("LevelUp_XP_Drawback_SCA", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Scavenging", 1.75f));
        traits.Add("LevelUp_XP_Drawback_GAR", new DataTrait("LevelUp_XP_Drawback_GAR", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Gardening", 1.75f));
        traits.Add("LevelUp_XP_Drawback_HAR", new DataTrait("LevelUp_XP_Drawback_HAR", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Harvesting", 1.75f));
        traits.Add("LevelUp_XP_Drawback_FOR", new DataTrait("LevelUp_XP_Drawback_FOR", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Forestry", 1.75f));
        traits.Add("LevelUp_XP_Drawback_MIN", new DataTrait("LevelUp_XP_Drawback_MIN", E_TraitType.XP, 1).SetStackable(true).AddXPGainMultiplier(0.9f).AddSkillXPGainMultiplier("Mining", 1.75f));

        // Level-up battle traits
        traits.Add("LevelUp_BATTLE_ACC", new DataTrait("LevelUp_BATTLE_ACC", E_TraitType.Fight, 1).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_ACC").AddStatOffset(BuffStat.Hit, 5)));
        traits.Add("LevelUp_BATTLE_CRIT", new DataTrait("LevelUp_BATTLE_CRIT", E_TraitType.Fight, 1).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_CRIT").AddStatOffset(BuffStat.Crit, 3)));
        traits.Add("LevelUp_BATTLE_AP", new DataTrait("LevelUp_BATTLE_AP", E_TraitType.Fight, 2).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_AP").AddStatOffset(BuffStat.Ap, 1)));
        traits.Add("LevelUp_BATTLE_INIT", new DataTrait("LevelUp_BATTLE_INIT", E_TraitType.Fight, 1).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_INIT").AddStatOffset(BuffStat.Init, 3)));
        traits.Add("LevelUp_BATTLE_MIN_DMG", new DataTrait("LevelUp_BATTLE_MIN_DMG", E_TraitType.Fight, 3).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_MIN_DMG").AddStatOffset(BuffStat.DmgMin, 1)));
        traits.Add("LevelUp_BATTLE_MAX_DMG", new DataTrait("LevelUp_BATTLE_MAX_DMG", E_TraitType.Fight, 2).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_MAX_DMG").AddStatOffset(BuffStat.DmgMax, 1)));
        traits.Add("LevelUp_BATTLE_DODGE", new DataTrait("LevelUp_BATTLE_DODGE", E_TraitType.Fight, 1).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_DODGE").AddStatOffset(BuffStat.HitResist, 5)));
        // CritResist +8, a step size used by no other entry.
        traits.Add("LevelUp_BATTLE_CRIT_RES", new DataTrait("LevelUp_BATTLE_CRIT_RES", E_TraitType.Fight, 1).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_CRIT_RES").AddStatOffset(BuffStat.CritResist, 8)));
        traits.Add("LevelUp_BATTLE_DMG_RES", new DataTrait("LevelUp_BATTLE_DMG_RES", E_TraitType.Fight, 3).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_DMG_RES").AddStatOffset(BuffStat.DmgResist, 1)));
        traits.Add("LevelUp_BATTLE_EFF_RES", new DataTrait("LevelUp_BATTLE_EFF_RES", E_TraitType.Fight, 1).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_EFF_RES").AddStatOffset(BuffStat.EffectsResist, 15)));
        traits.Add("LevelUp_BATTLE_HP", new DataTrait("LevelUp_BATTLE_HP", E_TraitType.Fight, 2).SetStackable(true).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_HP").AddStatOffset(BuffStat.Hp, 2)));
        // The numbered SPECIAL entries never call SetStackable, unlike the single-stat entries
        // above. Each calls SetBattleBuff twice with the same buff name, a plain buff first and a
        // SetIsDebuff buff second, and all pass third argument 2.
        traits.Add("LevelUp_BATTLE_SPECIAL_1", new DataTrait("LevelUp_BATTLE_SPECIAL_1", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_1").AddStatOffset(BuffStat.HitResist, 10).AddStatOffset(BuffStat.Crit, 3)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_1").AddStatOffset(BuffStat.CritResist, -10).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_2", new DataTrait("LevelUp_BATTLE_SPECIAL_2", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_2").AddStatOffset(BuffStat.DmgMax, 1).AddStatOffset(BuffStat.Crit, 3)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_2").AddStatOffset(BuffStat.EffectsResist, -10).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_3", new DataTrait("LevelUp_BATTLE_SPECIAL_3", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_3").AddStatOffset(BuffStat.Hit, 10).AddStatOffset(BuffStat.HitResist, 10)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_3").AddStatOffset(BuffStat.DmgMin, -1).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_4", new DataTrait("LevelUp_BATTLE_SPECIAL_4", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_4").AddStatOffset(BuffStat.DmgMax, 2)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_4").AddStatOffset(BuffStat.Hp, -2).SetIsDebuff()));
        // Crit -50 on the debuff is the largest single offset in the table apart from the debug Hp
        // 100.
        traits.Add("LevelUp_BATTLE_SPECIAL_5", new DataTrait("LevelUp_BATTLE_SPECIAL_5", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_5").AddStatOffset(BuffStat.DmgMax, 2)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_5").AddStatOffset(BuffStat.Crit, -50).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_6", new DataTrait("LevelUp_BATTLE_SPECIAL_6", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_6").AddStatOffset(BuffStat.Crit, 15)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_6").AddStatOffset(BuffStat.Hit, -5).SetIsDebuff()));
        // Ap +2 paid for with HitResist -20; entry 14 below pairs the same Ap +2 with Hit -15.
        traits.Add("LevelUp_BATTLE_SPECIAL_7", new DataTrait("LevelUp_BATTLE_SPECIAL_7", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_7").AddStatOffset(BuffStat.Ap, 2)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_7").AddStatOffset(BuffStat.HitResist, -20).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_8", new DataTrait("LevelUp_BATTLE_SPECIAL_8", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_8").AddStatOffset(BuffStat.Hit, 15)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_8").AddStatOffset(BuffStat.HitResist, -5).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_9", new DataTrait("LevelUp_BATTLE_SPECIAL_9", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_9").AddStatOffset(BuffStat.DmgMax, 1)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_9").AddStatOffset(BuffStat.DmgMin, -1).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_10", new DataTrait("LevelUp_BATTLE_SPECIAL_10", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_10").AddStatOffset(BuffStat.EffectsResist, 30)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_10").AddStatOffset(BuffStat.CritResist, -10).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_11", new DataTrait("LevelUp_BATTLE_SPECIAL_11", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_11").AddStatOffset(BuffStat.HitResist, 10)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_11").AddStatOffset(BuffStat.EffectsResist, -15).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_12", new DataTrait("LevelUp_BATTLE_SPECIAL_12", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_12").AddStatOffset(BuffStat.Hit, 10).AddStatOffset(BuffStat.Crit, 5)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_12").AddStatOffset(BuffStat.Hp, -1).AddStatOffset(BuffStat.Init, -2).SetIsDebuff()));
        // Same positive buff as entry 3, Hit 10 and HitResist 10, with DmgMax -1 as the penalty
        // instead of DmgMin -1.
        traits.Add("LevelUp_BATTLE_SPECIAL_13", new DataTrait("LevelUp_BATTLE_SPECIAL_13", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_13").AddStatOffset(BuffStat.Hit, 10).AddStatOffset(BuffStat.HitResist, 10)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_13").AddStatOffset(BuffStat.DmgMax, -1).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_14", new DataTrait("LevelUp_BATTLE_SPECIAL_14", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_14").AddStatOffset(BuffStat.Ap, 2)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_14").AddStatOffset(BuffStat.Hit, -15).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_15", new DataTrait("LevelUp_BATTLE_SPECIAL_15", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_15").AddStatOffset(BuffStat.HitResist, 5).AddStatOffset(BuffStat.Init, 2)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_15").AddStatOffset(BuffStat.Crit, -5).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_16", new DataTrait("LevelUp_BATTLE_SPECIAL_16", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_16").AddStatOffset(BuffStat.Hit, 5).AddStatOffset(BuffStat.HitResist, 5).AddStatOffset(BuffStat.Crit, 5)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_16").AddStatOffset(BuffStat.Init, -4).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_17", new DataTrait("LevelUp_BATTLE_SPECIAL_17", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_17").AddStatOffset(BuffStat.DmgMax, 1).AddStatOffset(BuffStat.Crit, 10)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_17").AddStatOffset(BuffStat.Hit, -10).AddStatOffset(BuffStat.HitResist, -5).SetIsDebuff()));
        // Hp +4 is the largest positive Hp offset in the table outside the debug entry, traded for
        // Ap -1.
        traits.Add("LevelUp_BATTLE_SPECIAL_18", new DataTrait("LevelUp_BATTLE_SPECIAL_18", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_18").AddStatOffset(BuffStat.Hp, 4)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_18").AddStatOffset(BuffStat.Ap, -1).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_19", new DataTrait("LevelUp_BATTLE_SPECIAL_19", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_19").AddStatOffset(BuffStat.Crit, 15)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_19").AddStatOffset(BuffStat.CritResist, -10).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_20", new DataTrait("LevelUp_BATTLE_SPECIAL_20", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_20").AddStatOffset(BuffStat.Ap, 1)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_20").AddStatOffset(BuffStat.DmgResist, -1).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_21", new DataTrait("LevelUp_BATTLE_SPECIAL_21", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_21").AddStatOffset(BuffStat.Hit, 10)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_21").AddStatOffset(BuffStat.Init, -3).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_22", new DataTrait("LevelUp_BATTLE_SPECIAL_22", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_22").AddStatOffset(BuffStat.HitResist, 5).AddStatOffset(BuffStat.Init, 1)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_22").AddStatOffset(BuffStat.EffectsResist, -15).SetIsDebuff()));
        // Three positive offsets (Init 2, Ap 2, Hit 5) against DmgMax -2 on the debuff.
        traits.Add("LevelUp_BATTLE_SPECIAL_23", new DataTrait("LevelUp_BATTLE_SPECIAL_23", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_23").AddStatOffset(BuffStat.Init, 2).AddStatOffset(BuffStat.Ap, 2).AddStatOffset(BuffStat.Hit, 5)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_23").AddStatOffset(BuffStat.DmgMax, -2).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_24", new DataTrait("LevelUp_BATTLE_SPECIAL_24", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_24").AddStatOffset(BuffStat.DmgMin, 1)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_24").AddStatOffset(BuffStat.DmgMax, -1).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_25", new DataTrait("LevelUp_BATTLE_SPECIAL_25", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_25").AddStatOffset(BuffStat.Hp, 2).AddStatOffset(BuffStat.HitResist, 10)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_25").AddStatOffset(BuffStat.DmgMax, -1).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_26", new DataTrait("LevelUp_BATTLE_SPECIAL_26", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_26").AddStatOffset(BuffStat.Init, 2).AddStatOffset(BuffStat.Hit, 5).AddStatOffset(BuffStat.Crit, 5)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_26").AddStatOffset(BuffStat.HitResist, -10).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_27", new DataTrait("LevelUp_BATTLE_SPECIAL_27", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_27").AddStatOffset(BuffStat.Init, 3).AddStatOffset(BuffStat.Ap, 1)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_27").AddStatOffset(BuffStat.EffectsResist, -20).AddStatOffset(BuffStat.Crit, -10).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_28", new DataTrait("LevelUp_BATTLE_SPECIAL_28", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_28").AddStatOffset(BuffStat.Hit, 8).AddStatOffset(BuffStat.HitResist, 8)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_28").AddStatOffset(BuffStat.Hp, -1).SetIsDebuff()));
        traits.Add("LevelUp_BATTLE_SPECIAL_29", new DataTrait("LevelUp_BATTLE_SPECIAL_29", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_29").AddStatOffset(BuffStat.DmgMin, 1).AddStatOffset(BuffStat.DmgMax, 1)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_29").AddStatOffset(BuffStat.EffectsResist, -15).AddStatOffset(BuffStat.Init, -3).SetIsDebuff()));
        // The last SPECIAL entry: Hp +2 against HitResist -5.
        traits.Add("LevelUp_BATTLE_SPECIAL_30", new DataTrait("LevelUp_BATTLE_SPECIAL_30", E_TraitType.Fight, 2).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_30").AddStatOffset(BuffStat.Hp, 2)).SetBattleBuff(new DataBattleBuff("LevelUp_BATTLE_SPECIAL_30").AddStatOffset(BuffStat.HitResist, -5).SetIsDebuff()));

        // Dog companion traits
        traits.Add("Kari's Doggie 1", new DataTrait("Kari's Doggie 1", E_TraitType.Special, 1).SetDuration(3, -1).AddStateGainMultiplier("Depression", 0.85f).AddSkillModifier("Scavenging", 10).AddSkillModifier("Exploration", 10).AddSkillModifier("Hunting", 10).SetBattleBuff("Kari's Doggie 1_Buff"));
        // Each _extendedDuration entry calls OverrideIdForLoc with its base entry's key right
        // after the constructor. It then repeats the base entry's calls, changing only SetDuration
        // from (3, -1) to (4, -1); edits to a base entry should be copied to its extended twin.
        traits.Add("Kari's Doggie 1_extendedDuration", new DataTrait("Kari's Doggie 1_extendedDuration", E_TraitType.Special, 1).OverrideIdForLoc("Kari's Doggie 1").SetDuration(4, -1).AddStateGainMultiplier("Depression", 0.85f).AddSkillModifier("Scavenging", 10).AddSkillModifier("Exploration", 10).AddSkillModifier("Hunting", 10).SetBattleBuff("Kari's Doggie 1_Buff"));
        // Tier 2 raises the three skills from 10 to 15 and the Depression factor from 0.85 to 0.8,
        // and names its own buff string.
        traits.Add("Kari's Doggie 2", new DataTrait("Kari's Doggie 2", E_TraitType.Special, 1).SetDuration(3, -1).AddStateGainMultiplier("Depression", 0.8f).AddSkillModifier("Scavenging", 15).AddSkillModifier("Exploration", 15).AddSkillModifier("Hunting", 15).SetBattleBuff("Kari's Doggie 2_Buff"));
        traits.Add("Kari's Doggie 2_extendedDuration", new DataTrait("Kari's Doggie 2_extendedDuration", E_TraitType.Special, 1).OverrideIdForLoc("Kari's Doggie 2").SetDuration(4, -1).AddStateGainMultiplier("Depression", 0.8f).AddSkillModifier("Scavenging", 15).AddSkillModifier("Exploration", 15).AddSkillModifier("Hunting", 15).SetBattleBuff("Kari's Doggie 2_Buff"));
        // The Guard Dog and Battle Dog entries have no effect of their own besides the named buff
        // and the duration; all they change comes through the buff string passed to SetBattleBuff.
        traits.Add("Guard Dog 1", new DataTrait("Guard Dog 1", E_TraitType.Fight, 1).SetDuration(3, -1).SetBattleBuff("Guard Dog 1_Buff"));
        // Same buff name as the base entry, so the extended twin and its base share the buff
        // referenced by that string.
        traits.Add("Guard Dog 1_extendedDuration", new DataTrait("Guard Dog 1_extendedDuration", E_TraitType.Fight, 1).OverrideIdForLoc("Guard Dog 1").SetDuration(4, -1).SetBattleBuff("Guard Dog 1_Buff"));
        traits.Add("Guard Dog 2", new DataTrait("Guard Dog 2", E_TraitType.Fight, 1).SetDuration(3, -1).SetBattleBuff("Guard Dog 2_Buff"));
        traits.Add("Guard Dog 2_extendedDuration", new DataTrait("Guard Dog 2_extendedDuration", E_TraitType.Fight, 1).OverrideIdForLoc("Guard Dog 2").SetDuration(4, -1).SetBattleBuff("Guard Dog 2_Buff"));
        traits.Add("Battle Dog 1", new DataTrait("Battle Dog 1", E_TraitType.Fight, 1).SetDuration(3, -1).SetBattleBuff("Battle Dog 1_Buff"));
        traits.Add("Battle Dog 1_extendedDuration", new DataTrait("Battle Dog 1_extendedDuration", E_TraitType.Fight, 1).OverrideIdForLoc("Battle Dog 1").SetDuration(4, -1).SetBattleBuff("Battle Dog 1_Buff"));
        traits.Add("Battle Dog 2", new DataTrait("Battle Dog 2", E_TraitType.Fight, 1).SetDuration(3, -1).SetBattleBuff("Battle Dog 2_Buff"));
        traits.Add("Battle Dog 2_extendedDuration", new DataTrait("Battle Dog 2_extendedDuration", E_TraitType.Fight, 1).OverrideIdForLoc("Battle Dog 2").SetDuration(4, -1).SetBattleBuff("Battle Dog 2_Buff"));
        // A Depression gain factor of 1.05 against a Concentration factor of 1.15.
        traits.Add("Dog Wisdom", new DataTrait("Dog Wisdom", E_TraitType.Special, 1).AddStateGainMultiplier("Depression", 1.05f).AddSkillCategoryXPGainMultiplier("Concentration", 1.15f));
        // Two SetBattleBuff calls under one name, DmgMax 2 and Crit 10, then a Hit -10 debuff,
        // followed by SetDuration(2, 4) on the trait chain.
        traits.Add("Frenzied", new DataTrait("Frenzied", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Frenzied").AddStatOffset(BuffStat.DmgMax, 2).AddStatOffset(BuffStat.Crit, 10)).SetBattleBuff(new DataBattleBuff("Frenzied").AddStatOffset(BuffStat.Hit, -10).SetIsDebuff()).SetDuration(2, 4));
        // Three skill XP factors of 1.25 with a Depression loss factor of 1.1.
        traits.Add("Doggie Special Bond", new DataTrait("Doggie Special Bond", E_TraitType.Special, 1).AddStateLossMultiplier("Depression", 1.1f).AddSkillXPGainMultiplier("Exploration", 1.25f).AddSkillXPGainMultiplier("Scavenging", 1.25f).AddSkillXPGainMultiplier("Hunting", 1.25f));
        // Uses only the opinion loss setter, at 0.5, the lowest opinion loss factor in the table.
        traits.Add("Faithful Friend", new DataTrait("Faithful Friend", E_TraitType.Special, 1).SetOpinionLossMultiplier(0.5f));
        // The only stackable entry outside the level-up groups. SetStackable is called last, after
        // SetDuration(5, 7), rather than first; it passes third argument -1 with a general XP
        // factor of 0.8.
        traits.Add("RerollBadTrait", new DataTrait("RerollBadTrait", E_TraitType.XP, -1).AddXPGainMultiplier(0.8f).SetDuration(5, 7).SetStackable(true));

        // Assigned only after every Add above has completed, so the field never refers to a partly
        // filled table. If an earlier Add had thrown, this line would never run and the class
        // would stay in its failed-initialisation state.
        _traits = traits;
    }
}
