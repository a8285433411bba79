/*
 * Holds a fixed, name-keyed catalog of fight traits and hands them out by name through GetTrait.
 * Each trait is built once with a battle buff that carries one or more stat offsets. Positive
 * entries add to stats such as Hit, Crit, Init, Hp and the resist stats. Entries with negative
 * offsets are also marked with SetIsDebuff. Nothing in this class adds to or removes from the
 * table after it is built, so every lookup for a name returns the same DataTrait instance. An
 * unknown or empty name yields null, with an optional warning.
 */
using System.Collections.Generic;

using UnityEngine;

using Sirenix.OdinInspector;

using DeadIn.Battle;

/// <summary>
/// Static, and it holds no state except the table, so lookups need no instance and no setup call
/// beforehand.
/// </summary>
public static class DataBattleTraitsList
{

	/// <summary>
	/// Filled in the static initializer through collection-initializer Add calls, so a repeated key
	/// throws while the type is being initialized and makes the whole class unusable. Each entry
	/// repeats its key as both the trait name and the buff name, and every entry passes
	/// E_TraitType.Fight with 1; keep these consistent when adding a trait. Numbered tiers grow by
	/// step: Precise gives Hit +5, +10 and +20, and Quick gives Init +1, +2 and +4. Mighty 3 adds
	/// DmgMin +1 on top of the DmgMax +2 that Mighty 2 gives. Keys match exactly, with case, spaces
	/// and hyphens counted.
	/// </summary>
	private static readonly Dictionary<string, DataTrait> _traits = new Dictionary<string, DataTrait>()
	{
		{ "Tactical Fighter", new DataTrait("Tactical Fighter", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Tactical Fighter").AddStatOffset(E_BuffEffectStat.Ap, 1)) },
		{ "KnivesGuy Elite", new DataTrait("KnivesGuy Elite", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("KnivesGuy Elite").AddStatOffset(E_BuffEffectStat.HitResist, 10)) },
		{ "Archer Elite", new DataTrait("Archer Elite", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Archer Elite").AddStatOffset(E_BuffEffectStat.HitResist, 15)) },
		{ "Drunkard Elite", new DataTrait("Drunkard Elite", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Drunkard Elite").AddStatOffset(E_BuffEffectStat.CritResist, 15).AddStatOffset(E_BuffEffectStat.DmgResist, 1).AddStatOffset(E_BuffEffectStat.HitResist, 10)) },
		{ "Shieldmaiden Elite", new DataTrait("Shieldmaiden Elite", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Shieldmaiden Elite").AddStatOffset(E_BuffEffectStat.CritResist, 15).AddStatOffset(E_BuffEffectStat.DmgResist, 1).AddStatOffset(E_BuffEffectStat.HitResist, 10)) },
		{ "Slaver Elite", new DataTrait("Slaver Elite", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Slaver Elite").AddStatOffset(E_BuffEffectStat.CritResist, 15).AddStatOffset(E_BuffEffectStat.HitResist, 5)) },
		{ "Precise 1", new DataTrait("Precise 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Precise 1").AddStatOffset(E_BuffEffectStat.Hit, 5)) },
		{ "Precise 2", new DataTrait("Precise 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Precise 2").AddStatOffset(E_BuffEffectStat.Hit, 10)) },
		{ "Precise 3", new DataTrait("Precise 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Precise 3").AddStatOffset(E_BuffEffectStat.Hit, 20)) },
		{ "Mighty 1", new DataTrait("Mighty 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Mighty 1").AddStatOffset(E_BuffEffectStat.DmgMax, 1)) },
		{ "Mighty 2", new DataTrait("Mighty 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Mighty 2").AddStatOffset(E_BuffEffectStat.DmgMax, 2)) },
		{ "Mighty 3", new DataTrait("Mighty 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Mighty 3").AddStatOffset(E_BuffEffectStat.DmgMin, 1).AddStatOffset(E_BuffEffectStat.DmgMax, 2)) },
		{ "Evasive 1", new DataTrait("Evasive 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Evasive 1").AddStatOffset(E_BuffEffectStat.HitResist, 5)) },
		{ "Evasive 2", new DataTrait("Evasive 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Evasive 2").AddStatOffset(E_BuffEffectStat.HitResist, 10)) },
		{ "Evasive 3", new DataTrait("Evasive 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Evasive 3").AddStatOffset(E_BuffEffectStat.HitResist, 20)) },
		{ "Quick 1", new DataTrait("Quick 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Quick 1").AddStatOffset(E_BuffEffectStat.Init, 1)) },
		{ "Quick 2", new DataTrait("Quick 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Quick 2").AddStatOffset(E_BuffEffectStat.Init, 2)) },
		{ "Quick 3", new DataTrait("Quick 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Quick 3").AddStatOffset(E_BuffEffectStat.Init, 4)) },
		{ "Vicious 1", new DataTrait("Vicious 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Vicious 1").AddStatOffset(E_BuffEffectStat.Crit, 3)) },
		{ "Vicious 2", new DataTrait("Vicious 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Vicious 2").AddStatOffset(E_BuffEffectStat.Crit, 6)) },
		{ "Vicious 3", new DataTrait("Vicious 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Vicious 3").AddStatOffset(E_BuffEffectStat.Crit, 12)) },
		{ "Blessed 1", new DataTrait("Blessed 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Blessed 1").AddStatOffset(E_BuffEffectStat.EffectsResist, 10)) },
		{ "Blessed 2", new DataTrait("Blessed 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Blessed 2").AddStatOffset(E_BuffEffectStat.EffectsResist, 20)) },
		{ "Blessed 3", new DataTrait("Blessed 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Blessed 3").AddStatOffset(E_BuffEffectStat.EffectsResist, 40)) },
		{ "Armored", new DataTrait("Armored", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Armored").AddStatOffset(E_BuffEffectStat.DmgResist, 1)) },
		{ "Tough 1", new DataTrait("Tough 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Tough 1").AddStatOffset(E_BuffEffectStat.Hp, 1)) },
		{ "Tough 2", new DataTrait("Tough 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Tough 2").AddStatOffset(E_BuffEffectStat.Hp, 2)) },
		{ "Tough 3", new DataTrait("Tough 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Tough 3").AddStatOffset(E_BuffEffectStat.Hp, 4)) },
		{ "Defensive 1", new DataTrait("Defensive 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Defensive 1").AddStatOffset(E_BuffEffectStat.CritResist, 3)) },
		{ "Defensive 2", new DataTrait("Defensive 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Defensive 2").AddStatOffset(E_BuffEffectStat.CritResist, 6)) },
		{ "Defensive 3", new DataTrait("Defensive 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Defensive 3").AddStatOffset(E_BuffEffectStat.CritResist, 12)) },
		{ "Short-sighted", new DataTrait("Short-sighted", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Short-sighted").AddStatOffset(E_BuffEffectStat.Hit, -10).SetIsDebuff()) },
		{ "Feeble", new DataTrait("Feeble", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Feeble").AddStatOffset(E_BuffEffectStat.DmgMax, -1).SetIsDebuff()) },
		{ "Easy Target", new DataTrait("Easy Target", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Easy Target").AddStatOffset(E_BuffEffectStat.HitResist, -10).SetIsDebuff()) },
		{ "Slow", new DataTrait("Slow", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Slow").AddStatOffset(E_BuffEffectStat.Init, -2).SetIsDebuff()) },
		{ "Hesitant", new DataTrait("Hesitant", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Hesitant").AddStatOffset(E_BuffEffectStat.Crit, -5).SetIsDebuff()) },
		{ "Dumb", new DataTrait("Dumb", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Dumb").AddStatOffset(E_BuffEffectStat.EffectsResist, -20).SetIsDebuff()) },
		{ "Frail 1", new DataTrait("Frail 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Frail 1").AddStatOffset(E_BuffEffectStat.Hp, -1).SetIsDebuff()) },
		{ "Frail 2", new DataTrait("Frail 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Frail 2").AddStatOffset(E_BuffEffectStat.Hp, -2).SetIsDebuff()) },
		{ "Off guard", new DataTrait("Off guard", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Off guard").AddStatOffset(E_BuffEffectStat.CritResist, -5).SetIsDebuff()) },
		{ "Rage 1", new DataTrait("Rage 1", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Rage 1").AddStatOffset(E_BuffEffectStat.Init, 1).AddStatOffset(E_BuffEffectStat.DmgMax, 1).AddStatOffset(E_BuffEffectStat.Hit,5)) },
		{ "Rage 2", new DataTrait("Rage 2", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Rage 2").AddStatOffset(E_BuffEffectStat.Init, 2).AddStatOffset(E_BuffEffectStat.DmgResist, 1).AddStatOffset(E_BuffEffectStat.Ap, 1).AddStatOffset(E_BuffEffectStat.DmgMin, 2).AddStatOffset(E_BuffEffectStat.Hit,10)) },
		{ "Rage 3", new DataTrait("Rage 3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Rage 3").AddStatOffset(E_BuffEffectStat.Init, 2).AddStatOffset(E_BuffEffectStat.DmgResist, 2).AddStatOffset(E_BuffEffectStat.CritResist, 12).AddStatOffset(E_BuffEffectStat.DmgMax, 2)) },
		{ "1v3", new DataTrait("1v3", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("1v3").AddStatOffset(E_BuffEffectStat.DmgResist, 2).AddStatOffset(E_BuffEffectStat.CritResist, 15).AddStatOffset(E_BuffEffectStat.Hit, 5)) },
		{ "Fleet Footed", new DataTrait("Fleet Footed", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Fleet Footed").AddStatOffset(E_BuffEffectStat.HitResist, 20).AddStatOffset(E_BuffEffectStat.DmgResist, 1).AddStatOffset(E_BuffEffectStat.CritResist, 5)) },
		{ "Njall Henchman", new DataTrait("Njall Henchman", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Njall Henchman").AddStatOffset(E_BuffEffectStat.HitResist, 13)) },
		{ "Ulls Favor", new DataTrait("Ulls Favor", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Ulls Favor").AddStatOffset(E_BuffEffectStat.Hit, 15).AddStatOffset(E_BuffEffectStat.HitResist,10)) },
		{ "Grim Henchman", new DataTrait("Grim Henchman", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Grim Henchman").AddStatOffset(E_BuffEffectStat.Hit,10)) },
		{ "Invincible", new DataTrait("Invincible", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Invincible").AddStatOffset(E_BuffEffectStat.DmgResist, 10).AddStatOffset(E_BuffEffectStat.CritResist, 100).AddStatOffset(E_BuffEffectStat.HitResist, 100)) },
		{ "Iron Man", new DataTrait("Iron Man", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Iron Man").AddStatOffset(E_BuffEffectStat.DmgResist, 4).AddStatOffset(E_BuffEffectStat.CritResist, 5).AddStatOffset(E_BuffEffectStat.HitResist, 25)) },
		{ "Bjorn-Poisoned", new DataTrait("Bjorn-Poisoned", E_TraitType.Fight, 1).SetBattleBuff(new DataBattleBuff("Bjorn-Poisoned").AddStatOffset(E_BuffEffectStat.DmgResist, -1).AddStatOffset(E_BuffEffectStat.DmgMin, -1).AddStatOffset(E_BuffEffectStat.Init, -2).SetIsDebuff()) },
	};

	/// <summary>
	/// Looks up a trait by its exact key. The result is the shared instance stored in the table,
	/// not a copy, so changing its state changes it for every later caller. With log set to false,
	/// a missing or empty name yields null without any output, which suits checking whether a trait
	/// exists.
	/// </summary>
	public static DataTrait GetTrait(string traitID, bool log = true)
	{
		// Starts as null so the miss path still returns null when the empty check skips
		// TryGetValue entirely.
		DataTrait trait = null;

		// The null-or-empty test runs first and short-circuits, so a null key never reaches
		// TryGetValue, which would throw ArgumentNullException. For example, GetTrait("Precise 2")
		// finds its entry and skips this block, while GetTrait("precise 2") misses because of case
		// and enters it.
		if (string.IsNullOrEmpty(traitID) || !_traits.TryGetValue(traitID, out trait))
		{
			// Only the warning depends on this flag; the returned value is null either way.
			if (log)
			{
				// A null key is interpolated as nothing, so the message then shows empty quotes.
				Debug.LogWarning($"traitID \"{traitID}\" doesn't exist");
			}
		}

		// Either the stored trait or null, so callers must check for null before reading its buff.
		return trait;

	}
}
