/*
 * Seven camp actions, each of which opens one UI when executed: a popup chosen by id, the owner's
 * character sheet, crafting, forging, the map, the use-item popup, or water supplies. Each turns
 * off _ShowActorChoicePopup in Awake, after base.Awake has run. In Execute, each opens its UI
 * through a static CActionEffect call first, then passes the same actors on to base.Execute.
 */
using System.Collections.Generic;


public class CA_OpenCampEntityPopup : CAction
{
	/// <summary>
	/// Serialized, so the id can be set per instance in the Unity inspector; "FruitsHarvesting" is
	/// only the default.
	/// </summary>
	[UnityEngine.SerializeField]
	protected string _popupId = "FruitsHarvesting";


	public CA_OpenCampEntityPopup() {}


	//METHODS
	protected override void Awake()
	{
		base.Awake();
		// Assigned after base.Awake, so this value is the one left in place.
		_ShowActorChoicePopup = false;
	}

	public override void Execute(List<CharacterEntity> actors)
	{
		CActionEffect.OpenPopupById(_popupId);
		base.Execute(actors);
	}
}

public class CA_OpenCharacterSheet : CAction
{
	public CA_OpenCharacterSheet() {}


	//METHODS
	protected override void Awake()
	{
		base.Awake();
		_ShowActorChoicePopup = false;
	}

	public override void Execute(List<CharacterEntity> actors)
	{
		CharacterEntity characterEntity = _OwnerEntity as CharacterEntity;
		// When the owner is not a CharacterEntity, an error is logged and neither the sheet nor
		// base.Execute runs.
		if (characterEntity == null) {
			TPDebug.LogError($"This action is supposed to be used on CharacterEntities only, but owner ({_OwnerEntity}) isn't one! Aborting...", this);
			return;
		}

		CActionEffect.OpenCharacterSheet(characterEntity);
		base.Execute(actors);
	}
}

public class CA_OpenCraftingPopup : CAction
{
	public CA_OpenCraftingPopup() {}


	//METHODS
	protected override void Awake()
	{
		base.Awake();
		_ShowActorChoicePopup = false;
	}

	public override void Execute(List<CharacterEntity> actors)
	{
		CActionEffect.OpenCrafting();
		base.Execute(actors);
	}
}

public class CA_OpenForgingPopup : CAction
{
	public CA_OpenForgingPopup() {}


	//METHODS
	protected override void Awake()
	{
		base.Awake();
		_ShowActorChoicePopup = false;
	}

	public override void Execute(List<CharacterEntity> actors)
	{
		CActionEffect.OpenForging();
		base.Execute(actors);
	}
}

public class CA_OpenMapInExplorationMode : CAction
{
	public CA_OpenMapInExplorationMode() {}


	//METHODS
	protected override void Awake()
	{
		base.Awake();
		_ShowActorChoicePopup = false;
	}

	public override void Execute(List<CharacterEntity> actors)
	{
		CActionEffect.OpenMap();
		base.Execute(actors);
	}
}

public class CA_OpenUseItemPopup : CAction
{
	public CA_OpenUseItemPopup() {}


	//METHODS
	protected override void Awake()
	{
		base.Awake();
		_ShowActorChoicePopup = false;
	}

	public override void Execute(List<CharacterEntity> actors)
	{
		// The as cast gives null for an owner that is not a CharacterEntity, and that null is
		// passed on rather than aborting.
		CActionEffect.OpenUseItemPopup(_OwnerEntity as CharacterEntity);
		base.Execute(actors);
	}
}

public class CA_OpenWaterSupplies : CAction
{
	public CA_OpenWaterSupplies() {}


	//METHODS
	protected override void Awake()
	{
		base.Awake();
		_ShowActorChoicePopup = false;
	}

	public override void Execute(List<CharacterEntity> actors)
	{
		CActionEffect.OpenWaterSuppliesPopup();
		base.Execute(actors);
	}
}
