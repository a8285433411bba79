/*
 * Creates one extra room when the scene loads and lets a button take the player into it. If no
 * room prefab is assigned, a template is loaded by a name built from a random compatible room type
 * and a random severity. If no template is found, the opener hides itself. Otherwise the room is
 * instantiated under the rooms container, initialised, and tagged with the entity ID, and a click
 * travels there and closes the map popup.
 */
using UnityEngine;

public class CustomRoomOpener : TPBehavior
{
	[Header("Refs")]
	[SerializeField] private UIButton _button;
	
	[SerializeField] private string _entityID;
	
	[SpaceAttribute]
	[SerializeField] private E_RoomType[] _compatibleRoomTypes;
	[SerializeField] private int[] _compatibleSeverities;
	
	[SpaceAttribute]
	[SerializeField] private Room _room;

	protected override void Awake()
	{
		base.Awake();
		
		if(_room == null)
		{
			// The name joins a random type and a random severity with underscores, so each Awake
			// may load a different template.
			string templateName = "Room_" + TPHelpers.RandomElement(_compatibleRoomTypes) + "_" + TPHelpers.RandomElement(_compatibleSeverities);
			
			_room = Resources.Load<Room>("Prefabs/Rooms/RoomsTemplates/" + templateName);
		}
		
		if(_room == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		//Prepare it
		_room = Instantiate(_room);
		_room.transform.parent = Logic.Get(false).RoomsContainerTR;
		_room.transform.localPosition = Vector3.zero;
		_room.name = "Room_Special_" + _entityID;
		_room.gameObject.SetActive(true);
		
		
		_room.Init(false);
		
		_room._EntitiesAsString.Add(_entityID);
		
		_room._SavedData.EntitiesNames.Add(_entityID);
		
		
		//Event subscription
		_button.onClick.Add(new EventDelegate(Button_Clicked));
	}

#region Callbacks
    private void Button_Clicked()
	{
		// Travel is skipped when the player is already in this room, but the map is hidden either
		// way.
		if(Logic.Get(false).CurrentRoom != _room)
		{
			LevelData.Get(false).GoToRoom(ref _room);
		}
		
		Logic.Get(false).PopupsRef.Map.Hide();
	}
	
	private void OnTooltip(bool show)
	{
		if(show)
		{
			UITooltip.Show(Localization.Get("CustomRoomOpener_Tooltip_" + _entityID));
		}
		else
		{
			UITooltip.Hide();
		}
	}
#endregion
}
