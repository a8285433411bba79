/*
 * Maps camp action and sub-action ids to prebuilt effect lists and hands those lists out by id.
 * Each value is a DataUIEList_And built with chained DataUIE calls, whose Vector2 ranges use
 * positive numbers for gains and negative numbers for costs. The scavenge entry refers to the ten
 * CAMP_ShipWreck entries only by their string keys, and each of those entries sets flags named
 * after its own step and the next one. The table is built once and never written afterwards, and
 * GetEffectsList only reads it.
 */
using System.Collections.Generic;

/// <summary>
/// Static holder with no instances: all data sits in one private table, and GetEffectsList is the
/// only way out of the class, so callers can neither add entries nor replace them.
/// </summary>
public static class DataCampActionsEffects
{
	/// <summary>
	/// Built once, when the type is first used; the collection initializer calls Add for each pair,
	/// so two entries with the same key would throw during type initialization and make the whole
	/// class unusable, not just that entry. The CAMP_ScavengeShipWreck entry lists ten
	/// FlaggedDataUIEList items from step 10 down to 1, and each third argument, such as
	/// "CAMP_ShipWreck10", matches a key further down, so renaming a ShipWreck key means renaming
	/// that string too. Each CAMP_ShipWreckN list sets its own flag and then, with forceValue true,
	/// the flag for N+1; the list for step 10 sets the Empty flag instead.
	/// </summary>
	private static readonly Dictionary<string, DataUsableItemEffectList> _effectsLists = new Dictionary<string, DataUsableItemEffectList>
	{
		{
			"CAMP_ScavengeShipWreck",
			new DataUIEList_And(DataUIE.ExecuteListsOnFlagsValues(new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList[10]
			{
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge10", true, "CAMP_ShipWreck10"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge9", true, "CAMP_ShipWreck9"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge8", true, "CAMP_ShipWreck8"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge7", true, "CAMP_ShipWreck7"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge6", true, "CAMP_ShipWreck6"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge5", true, "CAMP_ShipWreck5"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge4", true, "CAMP_ShipWreck4"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge3", true, "CAMP_ShipWreck3"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge2", true, "CAMP_ShipWreck2"),
				new DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList("CAMP_ENTITY_ACTION_ShipWreckScavenge1", true, "CAMP_ShipWreck1")
			}))
		},
		{
			"CAMP_ShipWreck1",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(4f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(3f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Fabric", new UnityEngine.Vector2(2f, 3f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Raw Fish", new UnityEngine.Vector2(5f, 7f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Fish Bait", new UnityEngine.Vector2(8f, 12f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Angelica Ointment"), DataUIE.GiveItem("Celandine Ointment", new UnityEngine.Vector2(2f, 4f)), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge1"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge2", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck2",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(4f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(3f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Fabric", new UnityEngine.Vector2(2f, 3f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Raw Fish", new UnityEngine.Vector2(4f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Arrows", new UnityEngine.Vector2(8f, 12f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge2"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge3", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck3",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(4f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(3f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Fabric", new UnityEngine.Vector2(2f, 3f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Raw Meat", new UnityEngine.Vector2(4f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Healing Plants", new UnityEngine.Vector2(4f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge3"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge4", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck4",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(4f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(3f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Fabric", new UnityEngine.Vector2(2f, 3f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Cheese", new UnityEngine.Vector2(5f, 7f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Bandage", new UnityEngine.Vector2(2f, 4f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge4"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge5", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck5",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(4f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(3f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Fabric", new UnityEngine.Vector2(2f, 3f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Dried Meal", new UnityEngine.Vector2(4f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Cure Potion", new UnityEngine.Vector2(4f, 4f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge5"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge6", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck6",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(3f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(2f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Fabric", new UnityEngine.Vector2(1f, 3f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Raw Vegetables", new UnityEngine.Vector2(6f, 8f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Leather Bottle", new UnityEngine.Vector2(1f, 3f)), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge6"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge7", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck7",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(3f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(2f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Crap Meal", new UnityEngine.Vector2(5f, 10f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Kola Nuts", new UnityEngine.Vector2(1f, 3f)), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge7"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge8", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck8",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(3f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(2f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Milk", new UnityEngine.Vector2(4f, 8f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge8"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge9", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck9",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(3f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(2f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Beer", new UnityEngine.Vector2(3f, 5f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge9"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge10", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_ShipWreck10",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(3f, 8f)).SetSkillMultiplier("Scavenging"), DataUIE.GiveItem("Rope", new UnityEngine.Vector2(2f, 6f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Stone", new UnityEngine.Vector2(2f, 2f)), DataUIE.GiveItem("Rotten Food", new UnityEngine.Vector2(8f, 12f)).SetSkillMultiplier("Scavenging").SetDontAddXpToSkill(forceValue: true), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavenge10"), DataUIE.SetFlag("CAMP_ENTITY_ACTION_ShipWreckScavengeEmpty", forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Depressed 1"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Constitution"), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage"))
		},
		{
			"CAMP_Sleep",
			new DataUIEList_And(DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(-30f, -20f)).SetUseCampEntityCondition(value: true).AddFlaggedMultiplier("CAMP_ENTITY_RestArea_Comfort1", 0.25f, forceValue: true).AddFlaggedMultiplier("CAMP_ENTITY_RestArea_Comfort2", 0.25f, forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.25f, DataUIE.AddTraits("Energized")).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_HealMedicPart",
			new DataUIEList_And(DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(5f, 10f)).SetSkillMultiplier("Wisdom").SetUseCampEntityCondition(value: true), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 11f)).SetSkillMultiplier("Courage").SetUseCampEntityCondition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Depressed"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Headache"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Fortified"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_HealAmmoPart",
			new DataUIEList_And(DataUIE.GiveAmmoItem("Healing Plants", new UnityEngine.Vector2(-1f, -1f)))
		},
		{
			"CAMP_HealDefaultPatientPart",
			new DataUIEList_And(DataUIE.HealState("Injury", new UnityEngine.Vector2(-8f, -14f)).SetSkillMultiplier("Medecine").AddFlaggedValueRangeOffset("CAMP_ENTITY_MedicalTent_MedicalTent3", new UnityEngine.Vector2(-5f, -5f), forceValue: true).SetUseCampEntityCondition(value: true), DataUIE.HealState("Sickness", new UnityEngine.Vector2(-8f, -14f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_MedicalTent_MedicalTent3", new UnityEngine.Vector2(-5f, -5f), forceValue: true).SetDontAddXpToSkill(forceValue: true).SetSkillMultiplier("Medecine")
				.SetUseCampEntityCondition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Bored")).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_HealDiseasePatientPart",
			new DataUIEList_And(DataUIE.HealState("Sickness", new UnityEngine.Vector2(-16f, -28f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_MedicalTent_MedicalTent3", new UnityEngine.Vector2(-5f, -5f), forceValue: true).SetSkillMultiplier("Medecine").SetUseCampEntityCondition(value: true), DataUIE.HealRandomTrait(E_TraitType.Diseases).AddFlaggedValueRangeOffset("CAMP_ENTITY_MedicalTent_BeerPotions", new UnityEngine.Vector2(15f, 15f), forceValue: true).SetDontAddXpToSkill(forceValue: true).SetSkillMultiplier("Medecine")
				.SetUseCampEntityCondition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Bored")).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_HealInjuryPatientPart",
			new DataUIEList_And(DataUIE.HealState("Injury", new UnityEngine.Vector2(-16f, -28f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_MedicalTent_MedicalTent3", new UnityEngine.Vector2(-5f, -5f), forceValue: true).SetSkillMultiplier("Medecine").SetUseCampEntityCondition(value: true), DataUIE.HealRandomTrait(E_TraitType.Wounds).AddFlaggedValueRangeOffset("CAMP_ENTITY_MedicalTent_Poultices", new UnityEngine.Vector2(15f, 15f), forceValue: true).SetDontAddXpToSkill(forceValue: true).SetSkillMultiplier("Medecine")
				.SetUseCampEntityCondition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Bored")).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_CA_MakeBandage",
			new DataUIEList_And(DataUIE.GiveItem("Healing Plants", new UnityEngine.Vector2(-3f, -3f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_MedicalTent_BandagesWisdom", new UnityEngine.Vector2(1f, 1f), forceValue: true), DataUIE.GiveItem("Fabric", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveItem("Bandage"))
		},
		{
			"CAMP_CA_MakeCurePotion",
			new DataUIEList_And(DataUIE.GiveItem("Healing Plants", new UnityEngine.Vector2(-3f, -3f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_MedicalTent_PotionsWisdom", new UnityEngine.Vector2(1f, 1f), forceValue: true), DataUIE.GiveWater(E_WaterType.PotableWater), DataUIE.GiveItem("Cure Potion"))
		},
		{
			"CAMP_Craft",
			new DataUIEList_And(DataUIE.AddToCrafting(new UnityEngine.Vector2(40f, 60f)).SetSkillMultiplier("Crafting").SetUseCampEntityCondition(value: true).AddFlaggedMultiplier("CAMP_ENTITY_Workshop_Workshop3", 0.25f, forceValue: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Strength").AddFlaggedMultiplier("CAMP_ENTITY_Workshop_BetterTools", -0.25f, forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Crushed Fingers"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Inspired"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_Forge",
			new DataUIEList_And(DataUIE.AddToForging(new UnityEngine.Vector2(40f, 60f)).SetSkillMultiplier("Crafting").SetUseCampEntityCondition(value: true).AddFlaggedMultiplier("CAMP_ENTITY_Forge_Forge3", 0.25f, forceValue: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Strength").AddFlaggedMultiplier("CAMP_ENTITY_Forge_StoneForge", -0.25f, forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Crushed Fingers"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Inspired"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_DrinkParty",
			new DataUIEList_And(DataUIE.GiveAmmoItem("Beer", new UnityEngine.Vector2(-1f, -1f)), DataUIE.AddToState("Depression", new UnityEngine.Vector2(-60f, -40f)).SetSkillMultiplier("Charisma").SetUseCampEntityCondition(value: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_Tavern_Music", new UnityEngine.Vector2(-20f, -20f), forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.5f, DataUIE.AddTraits("Excited"), true), DataUIE.ExecuteEffectWithSuccessChance(0.5f, DataUIE.AddTraits("Drunk"), true).AddFlaggedValueRangeOffset("CAMP_ENTITY_Tavern_Fermentation", new UnityEngine.Vector2(-0.15f, -0.15f), forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_Tavern_Filtering", new UnityEngine.Vector2(-0.15f, -0.15f), forceValue: true))
		},
		{
			"CAMP_DrinkRelax",
			new DataUIEList_And(DataUIE.AddToState("Depression", new UnityEngine.Vector2(-35f, -15f)).SetSkillMultiplier("Charisma").SetUseCampEntityCondition(value: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_Tavern_Seats", new UnityEngine.Vector2(-10f, -10f), forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.1f, DataUIE.AddTraits("Demotivated"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.1f, DataUIE.AddTraits("Bored"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_CA_MakeBeer",
			new DataUIEList_And(DataUIE.GiveWater(E_WaterType.NonPotableWater).AddFlaggedValueRangeOffset("CAMP_ENTITY_Tavern_Brewery2", new UnityEngine.Vector2(0.5f, 0.5f), forceValue: true), DataUIE.GiveItem("Wheat", new UnityEngine.Vector2(-2f, -2f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_Tavern_Brewery1", new UnityEngine.Vector2(1f, 1f), forceValue: true), DataUIE.GiveItem("Leather Bottle", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveItem("Beer"))
		},
		{
			"CAMP_StayInShelter",
			new DataUIEList_And(DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(-5f, -5f)).SetUseCampEntityCondition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Bored"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Refreshed"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_FetchWater",
			new DataUIEList_And(DataUIE.GiveWater(E_WaterType.NonPotableWater, new UnityEngine.Vector2(4f, 6f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Scavenging").AddFlaggedValueRangeOffset("CAMP_ENTITY_WaterSupplies_Buckets2", new UnityEngine.Vector2(2f, 3f), forceValue: true).SetUseCampEntityCondition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Strength"), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Back Pain"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_CA_PurifyWater",
			new DataUIEList_And(DataUIE.GiveWater(E_WaterType.NonPotableWater), DataUIE.AddToFireIntensity(new UnityEngine.Vector2(-10f, -5f), forceValue: false).AddFlaggedValueRangeOffset("CAMP_ENTITY_WaterSupplies_Boiling2", new UnityEngine.Vector2(3f, 3f), forceValue: true), DataUIE.GiveWater(E_WaterType.PotableWater, new UnityEngine.Vector2(0.5f, 0.5f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_WaterSupplies_Boiling1", new UnityEngine.Vector2(0.25f, 0.25f), forceValue: true))
		},
		{
			"CAMP_CookRecipe_RoastedMeat",
			new DataUIEList_And(DataUIE.GiveItem("Raw Meat", new UnityEngine.Vector2(-1f, -1f)))
		},
		{
			"CAMP_CookRecipe_RoastedMeat_Reversed",
			new DataUIEList_And(DataUIE.GiveItem("Raw Meat"))
		},
		{
			"CAMP_CookRecipe_FriedFish",
			new DataUIEList_And(DataUIE.GiveItem("Raw Fish", new UnityEngine.Vector2(-1f, -1f)))
		},
		{
			"CAMP_CookRecipe_FriedFish_Reversed",
			new DataUIEList_And(DataUIE.GiveItem("Raw Fish"))
		},
		{
			"CAMP_CookRecipe_CookedMeal1",
			new DataUIEList_And(DataUIE.GiveItem("Raw Vegetables", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveItem("Raw Meat", new UnityEngine.Vector2(-1f, -1f)))
		},
		{
			"CAMP_CookRecipe_CookedMeal1_Reversed",
			new DataUIEList_And(DataUIE.GiveItem("Raw Vegetables"), DataUIE.GiveItem("Raw Meat"))
		},
		{
			"CAMP_CookRecipe_CookedMeal2",
			new DataUIEList_And(DataUIE.GiveItem("Raw Vegetables", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveItem("Raw Fish", new UnityEngine.Vector2(-1f, -1f)))
		},
		{
			"CAMP_CookRecipe_CookedMeal2_Reversed",
			new DataUIEList_And(DataUIE.GiveItem("Raw Vegetables"), DataUIE.GiveItem("Raw Fish"))
		},
		{
			"CAMP_CookRecipe_VegetableSoup",
			new DataUIEList_And(DataUIE.GiveItem("Raw Vegetables", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveWater(E_WaterType.NonPotableWater, new UnityEngine.Vector2(-0.5f, -0.5f)))
		},
		{
			"CAMP_CookRecipe_VegetableSoup_Reversed",
			new DataUIEList_And(DataUIE.GiveItem("Raw Vegetables"), DataUIE.GiveWater(E_WaterType.NonPotableWater, new UnityEngine.Vector2(0.5f, 0.5f)))
		},
		{
			"CAMP_CA_FeedFire",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(-1f, -1f)), DataUIE.AddToFireIntensity(new UnityEngine.Vector2(15f, 25f), forceValue: false).AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_FireConservation1", new UnityEngine.Vector2(5f, 5f), forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_FireConservation2", new UnityEngine.Vector2(5f, 5f), forceValue: true))
		},
		{
			"CAMP_CA_LightFire",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(-5f, -5f)), DataUIE.GiveItem("Tinder", new UnityEngine.Vector2(-1f, -1f)), DataUIE.AddToFireIntensity(new UnityEngine.Vector2(100f, 100f), forceValue: true))
		},
		{
			"CAMP_CA_MakeSalt",
			new DataUIEList_And(DataUIE.GiveWater(E_WaterType.NonPotableWater, new UnityEngine.Vector2(-0.25f, -0.25f)), DataUIE.AddToFireIntensity(new UnityEngine.Vector2(-5f, -5f), forceValue: false), DataUIE.GiveItem("Salt", new UnityEngine.Vector2(2f, 4f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_Filtering1", new UnityEngine.Vector2(1f, 2f), forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_Filtering2", new UnityEngine.Vector2(1f, 2f), forceValue: true))
		},
		{
			"CAMP_CA_DryMeat",
			new DataUIEList_And(DataUIE.GiveItem("Raw Meat", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveItem("Salt", new UnityEngine.Vector2(-4f, -4f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_MeatDryer_SaltWisdom", new UnityEngine.Vector2(1f, 1f), forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_MeatDryer_DryingDevice", new UnityEngine.Vector2(1f, 1f), forceValue: true))
		},
		{
			"CAMP_CA_DryFish",
			new DataUIEList_And(DataUIE.GiveItem("Raw Fish", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveItem("Salt", new UnityEngine.Vector2(-4f, -4f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_MeatDryer_SaltWisdom", new UnityEngine.Vector2(1f, 1f), forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_MeatDryer_DryingDevice", new UnityEngine.Vector2(1f, 1f), forceValue: true))
		},
		{
			"CAMP_CA_DryFruit",
			new DataUIEList_And(DataUIE.GiveItem("Fresh Fruits", new UnityEngine.Vector2(-1f, -1f)))
		},
		{
			"CAMP_CA_CollectDriedMeal",
			new DataUIEList_And(DataUIE.GiveItem("Dried Meal"))
		},
		{
			"CAMP_CA_CollectDriedFruit",
			new DataUIEList_And(DataUIE.GiveItem("Dry Fruits"))
		},
		{
			"CAMP_CA_CollectRottenFood",
			new DataUIEList_And(DataUIE.GiveItem("Rotten Food"))
		},
		{
			"CAMP_CA_DogFeedMeat",
			new DataUIEList_And(DataUIE.GiveItem("Raw Meat", -1), DataUIE.AddToDogAffection(new UnityEngine.Vector2(6f, 10f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_Dog_GoodBoy", new UnityEngine.Vector2(1f, 1f), forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_Dog_GoodBoy2", new UnityEngine.Vector2(1f, 1f), forceValue: true))
		},
		{
			"CAMP_CA_DogFeedFish",
			new DataUIEList_And(DataUIE.GiveItem("Raw Fish", -1), DataUIE.AddToDogAffection(8f).AddFlaggedValueRangeOffset("CAMP_ENTITY_Dog_GoodBoy", new UnityEngine.Vector2(1f, 1f), forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_Dog_GoodBoy2", new UnityEngine.Vector2(1f, 1f), forceValue: true))
		},
		{
			"CAMP_CA_DogFeedCrapMeal",
			new DataUIEList_And(DataUIE.GiveItem("Crap Meal", -1), DataUIE.AddToDogAffection(new UnityEngine.Vector2(2f, 4f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_Dog_GoodBoy", new UnityEngine.Vector2(1f, 1f), forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_Dog_GoodBoy2", new UnityEngine.Vector2(1f, 1f), forceValue: true))
		},
		{
			"CAMP_Harvest",
			new DataUIEList_And(DataUIE.GiveItem("Fresh Fruits", new UnityEngine.Vector2(5f, 10f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Harvesting")
				.AddFlaggedMultiplier("CAMP_ENTITY_FruitsHarvesting_FruitsHarvesting3", 0.25f, forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(6f, 12f)).SetSkillMultiplier("Constitution").AddFlaggedMultiplier("CAMP_ENTITY_FruitsHarvesting_GoodShoes", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Bruises"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Tick Bite"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Food Stash"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_CA_ConvertFruitToWater",
			new DataUIEList_And(DataUIE.GiveItem("Fresh Fruits", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveWater(E_WaterType.PotableWater, new UnityEngine.Vector2(0.25f, 0.25f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_FruitsHarvesting_JuiceFilter", new UnityEngine.Vector2(0.25f, 0.25f), forceValue: true))
		},
		{
			"CAMP_FetchHerbsDefault",
			new DataUIEList_And(DataUIE.GiveItem("Healing Plants", new UnityEngine.Vector2(0f, 2f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Harvesting").AddFlaggedValueRangeOffset("CAMP_ENTITY_Herbalist_GeneralWisdom", new UnityEngine.Vector2(1f, 2f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.GiveItem("Hemp", new UnityEngine.Vector2(2f, 6f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Harvesting").AddFlaggedValueRangeOffset("CAMP_ENTITY_Herbalist_GeneralWisdom", new UnityEngine.Vector2(1f, 2f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true)
				.SetDontAddXpToSkill(forceValue: true), DataUIE.GiveItem("Seeds", new UnityEngine.Vector2(1f, 4f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Harvesting").AddFlaggedValueRangeOffset("CAMP_ENTITY_Herbalist_GeneralWisdom", new UnityEngine.Vector2(1f, 2f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true)
				.SetDontAddXpToSkill(forceValue: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(6f, 12f)).SetSkillMultiplier("Agility").AddFlaggedMultiplier("CAMP_ENTITY_Herbalist_Herbalist3", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true))
		},
		{
			"CAMP_FetchHealingPlants",
			new DataUIEList_And(DataUIE.GiveItem("Healing Plants", new UnityEngine.Vector2(2f, 6f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Harvesting").AddFlaggedValueRangeOffset("CAMP_ENTITY_Herbalist_HealingWisdom", new UnityEngine.Vector2(2f, 6f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(6f, 12f)).SetSkillMultiplier("Agility").AddFlaggedMultiplier("CAMP_ENTITY_Herbalist_Herbalist3", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Poisoned 0"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Healing Pouch"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_FetchHemp",
			new DataUIEList_And(DataUIE.GiveItem("Hemp", new UnityEngine.Vector2(6f, 10f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Harvesting").AddFlaggedValueRangeOffset("CAMP_ENTITY_Herbalist_HempWisdom", new UnityEngine.Vector2(6f, 10f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(6f, 12f)).SetSkillMultiplier("Agility").AddFlaggedMultiplier("CAMP_ENTITY_Herbalist_Herbalist3", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Allergies"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Relaxed"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_FetchSeeds",
			new DataUIEList_And(DataUIE.GiveItem("Seeds", new UnityEngine.Vector2(5f, 10f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Harvesting").AddFlaggedValueRangeOffset("CAMP_ENTITY_Herbalist_SeedsWisdom", new UnityEngine.Vector2(5f, 10f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(6f, 12f)).SetSkillMultiplier("Agility").AddFlaggedMultiplier("CAMP_ENTITY_Herbalist_Herbalist3", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Rash"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Bird Bait"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_TendToGarden",
			new DataUIEList_And(DataUIE.TendToGarden().SetSkillMultiplier("Gardening").SetUseCampEntityCondition(value: true).AddFlaggedMultiplier("CAMP_ENTITY_Crops_BetterTools2", 0.15f, forceValue: true).AddFlaggedMultiplier("CAMP_ENTITY_Crops_Fertilizer2", 0.15f, forceValue: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 15f)).SetSkillMultiplier("Constitution").AddFlaggedMultiplier("CAMP_ENTITY_Crops_BetterTools1", -0.25f, forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Back Pain"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_CA_Garden_UseWater",
			new DataUIEList_And(DataUIE.GiveWater(E_WaterType.NonPotableWater, -UnityEngine.Vector2.one).AddFlaggedValueRangeOffset("CAMP_ENTITY_Crops_WateringCan1", 0.25f * UnityEngine.Vector2.one, forceValue: true).AddFlaggedValueRangeOffset("CAMP_ENTITY_Crops_WateringCan2", 0.25f * UnityEngine.Vector2.one, forceValue: true))
		},
		{
			"CAMP_CA_Garden_UseSeeds",
			new DataUIEList_And(DataUIE.GiveItem("Seeds", -10f * UnityEngine.Vector2.one))
		},
		{
			"CAMP_CareForTheSheeps",
			new DataUIEList_And(DataUIE.CareForTheSheeps().SetSkillMultiplier("Beast Handling").SetUseCampEntityCondition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 15f)).SetSkillMultiplier("Constitution").AddFlaggedMultiplier("CAMP_ENTITY_Pens_GoodTools", -0.25f, forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Smelly"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_CA_Pens_UseWildSheep",
			new DataUIEList_And(DataUIE.GiveItem("Wild Sheep", -UnityEngine.Vector2.one))
		},
		{
			"CAMP_CA_Pens_UseIngredientsForSheepFood",
			new DataUIEList_And(DataUIE.GiveItem("Wheat", -UnityEngine.Vector2.one), DataUIE.GiveWater(E_WaterType.NonPotableWater, -UnityEngine.Vector2.one))
		},
		{
			"CAMP_CA_Pens_MakeCheese",
			new DataUIEList_And(DataUIE.GiveItem("Milk", -3f * UnityEngine.Vector2.one).AddFlaggedValueRangeOffset("CAMP_ENTITY_Pens_CheeseWisdom", UnityEngine.Vector2.one, forceValue: true), DataUIE.GiveItem("Cheese"))
		},
		{
			"CAMP_Hunt",
			new DataUIEList_And(DataUIE.GiveAmmoItem("Arrows", new UnityEngine.Vector2(-3f, -3f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_Hunting_ArrowHeads", new UnityEngine.Vector2(1f, 1f), forceValue: true), DataUIE.GiveItem("Raw Meat", new UnityEngine.Vector2(4f, 8f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Hunting")
				.AddFlaggedMultiplier("CAMP_ENTITY_Hunting_Butchering", 0.25f, forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.5f, DataUIE.GiveItem("Pelts", new UnityEngine.Vector2(2f, 4f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Hunting")
				.AddFlaggedMultiplier("CAMP_ENTITY_Hunting_Skinning", 0.25f, forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true)
				.SetDontAddXpToSkill(forceValue: true)), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(7f, 13f)).SetSkillMultiplier("Agility").SetUseCampEntityAttrition(value: true), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Fractured Arm"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Small Wound"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Food Stash"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.5f, DataUIE.AddToState("Injury", new UnityEngine.Vector2(6f, 10f)).AddFlaggedMultiplier("CAMP_ENTITY_Hunting_RunningBoots", -0.25f, forceValue: true).SetSkillMultiplier("Stealth")).AddFlaggedValueRangeOffset("CAMP_ENTITY_Hunting_CamoClothes", new UnityEngine.Vector2(-0.25f, -0.25f), forceValue: true))
		},
		{
			"CAMP_CA_PlaceTrap",
			new DataUIEList_And(DataUIE.GiveItem("Traps", new UnityEngine.Vector2(-1f, -1f)), DataUIE.GiveItem("Raw Meat", new UnityEngine.Vector2(-1f, -1f)))
		},
		{
			"CAMP_CA_TrapAnimalCaught",
			new DataUIEList_And(DataUIE.GiveItem("Raw Meat", new UnityEngine.Vector2(3f, 5f)))
		},
		{
			"CAMP_CA_TrapReusable",
			new DataUIEList_And(DataUIE.GiveItem("Traps"))
		},
		{
			"CAMP_Fishing",
			new DataUIEList_And(DataUIE.GiveAmmoItem("Fish Bait", new UnityEngine.Vector2(-3f, -3f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_Fishing_Lures", new UnityEngine.Vector2(1f, 1f), forceValue: true), DataUIE.GiveItem("Raw Fish", new UnityEngine.Vector2(2f, 10f)).SetCrit(true, true).SetCrit(false, false).SetSkillMultiplier("Fishing")
				.AddFlaggedMultiplier("CAMP_ENTITY_Fishing_Fishing3", 0.25f, forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Depression", new UnityEngine.Vector2(5f, 10f)).SetSkillMultiplier("Wisdom"), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Bored"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Relaxed"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_CA_MakeBait",
			new DataUIEList_And(DataUIE.GiveItem("Rotten Food", new UnityEngine.Vector2(-2f, -2f)), DataUIE.GiveItem("Fish Bait", new UnityEngine.Vector2(2f, 2f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_Fishing_Baits", new UnityEngine.Vector2(2f, 2f), forceValue: true))
		},
		{
			"CAMP_Explore",
			new DataUIEList_And(DataUIE.GiveAmmoWater(E_WaterType.PotableWater, new UnityEngine.Vector2(-0.5f, -0.5f)).AddFlaggedValueRangeOffset("CAMP_ENTITY_Exploration_WaterBottles", new UnityEngine.Vector2(0.25f, 0.25f), forceValue: true), DataUIE.AddToExploration(new UnityEngine.Vector2(13f, 17f)).SetSkillMultiplier("Exploration").SetUseCampEntityCondition(value: true)
				.AddFlaggedMultiplier("CAMP_ENTITY_Exploration_StealthMode", -0.33f, forceValue: true)
				.AddFlaggedMultiplier("CAMP_ENTITY_Exploration_HuntMode", -0.66f, forceValue: true)
				.AddFlaggedMultiplier("CAMP_ENTITY_Exploration_Maps1", 0.25f, forceValue: true)
				.AddFlaggedMultiplier("CAMP_ENTITY_Exploration_Maps2", 0.25f, forceValue: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(8f, 16f)).SetSkillMultiplier("Agility").AddFlaggedMultiplier("CAMP_ENTITY_Exploration_SturdyShoes", -0.25f, forceValue: true)
				.AddFlaggedMultiplier("CAMP_ENTITY_Exploration_WalkingStick", -0.25f, forceValue: true), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Sprained Foot"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Fractured Leg"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Scouting"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_CutWood",
			new DataUIEList_And(DataUIE.GiveItem("Wood", new UnityEngine.Vector2(5f, 9f)).SetSkillMultiplier("Forestry").AddFlaggedMultiplier("CAMP_ENTITY_Sawmill_Axe1", 0.25f, forceValue: true).AddFlaggedMultiplier("CAMP_ENTITY_Sawmill_Axe2", 0.25f, forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(8f, 16f)).SetSkillMultiplier("Strength").AddFlaggedMultiplier("CAMP_ENTITY_Sawmill_Sawmill3", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Depression", new UnityEngine.Vector2(2f, 5f)).SetSkillMultiplier("Constitution"), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Dislocated Shoulder"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Bleeding"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Fortified"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_MineDefault",
			new DataUIEList_And(DataUIE.GiveItem("Stone", new UnityEngine.Vector2(1f, 3f)).SetSkillMultiplier("Mining").AddFlaggedValueRangeOffset("CAMP_ENTITY_Quarry_GeneralWisdom", new UnityEngine.Vector2(0f, 1f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.GiveItem("Iron", new UnityEngine.Vector2(0f, 2f)).SetSkillMultiplier("Mining").AddFlaggedValueRangeOffset("CAMP_ENTITY_Quarry_GeneralWisdom", new UnityEngine.Vector2(0f, 1f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true)
				.SetDontAddXpToSkill(forceValue: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(12f, 16f)).SetSkillMultiplier("Strength").AddFlaggedMultiplier("CAMP_ENTITY_Quarry_Quarry3", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Depression", new UnityEngine.Vector2(2f, 5f)).SetSkillMultiplier("Constitution"), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Dislocated Shoulder"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Back Pain"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_MineStone",
			new DataUIEList_And(DataUIE.GiveItem("Stone", new UnityEngine.Vector2(2f, 4f)).SetSkillMultiplier("Mining").AddFlaggedValueRangeOffset("CAMP_ENTITY_Quarry_StoneWisdom", new UnityEngine.Vector2(1f, 1f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(12f, 16f)).SetSkillMultiplier("Strength").AddFlaggedMultiplier("CAMP_ENTITY_Quarry_Quarry3", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Depression", new UnityEngine.Vector2(2f, 5f)).SetSkillMultiplier("Constitution"), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Dislocated Shoulder"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Back Pain"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		},
		{
			"CAMP_MineIron",
			new DataUIEList_And(DataUIE.GiveItem("Iron", new UnityEngine.Vector2(1f, 3f)).SetSkillMultiplier("Mining").AddFlaggedValueRangeOffset("CAMP_ENTITY_Quarry_IronWisdom", new UnityEngine.Vector2(1f, 1f), forceValue: true)
				.SetUseCampEntityCondition(value: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Fatigue", new UnityEngine.Vector2(12f, 16f)).SetSkillMultiplier("Strength").AddFlaggedMultiplier("CAMP_ENTITY_Quarry_Quarry3", -0.25f, forceValue: true)
				.SetUseCampEntityAttrition(value: true), DataUIE.AddToState("Depression", new UnityEngine.Vector2(2f, 5f)).SetSkillMultiplier("Constitution"), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Dislocated Shoulder"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.025f, DataUIE.AddTraits("Back Pain"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier), DataUIE.ExecuteEffectWithSuccessChance(0.05f, DataUIE.AddTraits("Lucky"), true).SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier))
		}
	};

	/// <summary>
	/// Returns the effect list registered under listId, or null when no entry has that exact,
	/// case-sensitive key. For example, "CAMP_Sleep" gets the fatigue and trait list, and
	/// "CAMP_sleep" gets null. The ids a list such as CAMP_ScavengeShipWreck names, like
	/// "CAMP_ShipWreck3", are ordinary keys here and are looked up the same way. A null listId is
	/// not caught: Dictionary.TryGetValue throws ArgumentNullException for a null key.
	/// </summary>
	public static DataUsableItemEffectList GetEffectsList(string listId)
	{
		// Out target for TryGetValue; on a miss it holds the type's default, but the ternary below
		// returns the null literal, not this variable.
		DataUsableItemEffectList value;
		// Returns the stored instance, not a copy, so every caller asking for the same id gets the
		// same object. Any change a caller makes to it is seen by all later lookups of that id.
		return (!_effectsLists.TryGetValue(listId, out value)) ? null : value;
	}
}
