/*
 * Shows or hides its GameObject according to the given room's type, using one inspector flag per
 * room type. A null room always hides it.
 */
using UnityEngine;

public class RoomTypeAffectedContent : RoomAffectedContent
{
	#region Variables
	[System.Serializable] 
	public class RoomTypeAffectedContentDebug
	{
		
	}
	#endregion

	#region Variables
	[SerializeField] 
	protected bool _camp;
	[SerializeField] 
	protected bool _beach;
	[SerializeField] 
	protected bool _forest;
	[SerializeField] 
	protected bool _volcano;
	[SerializeField] 
	protected bool _lake;
	[SerializeField] 
	protected bool _meadow;
	[Space(10f)]
	public RoomTypeAffectedContentDebug DbgDataRoomTypeAffectedContent;
	#endregion
	#region Methods
	#region Unity Methods
	public override void UpdateRoomAffectedContent(Room room)
	{
		if(room == null){
			gameObject.SetActive(false);
			return;
		}

		bool init;

		// Camp and any room type not listed below fall to the default branch and use _camp. For
		// example, a Lake room with _lake false deactivates the object.
		switch (room.RoomType)
		{
			case E_RoomType.Beach:
				init = _beach;
				break;
			case E_RoomType.Forest:
				init = _forest;
				break;
			case E_RoomType.Volcano:
				init = _volcano;
				break;
			case E_RoomType.Lake:
				init = _lake;
				break;
			case E_RoomType.Meadow:
				init = _meadow;
				break;
			default:
				init = _camp;//Camp as default
				break;
		}
		gameObject.SetActive(init);
	}
	#region Debug
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
	#endregion
	#endregion
}
