namespace DeadIn.Battle
{
	/// <summary>
	/// Where a move effect sends a character, within its own lane: to the Front row, to the Back
	/// row, or to the other row (Switch).
	/// </summary>
	public enum E_MoveTarget
	{
		Front,
		Back,
		Switch,
	}
}
