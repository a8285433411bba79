namespace DeadIn.Battle
{
	/// <summary>
	/// Which lanes a skill can target: only the lane of the caster (Self) or any lane.
	/// </summary>
	public enum E_BattleLaneTargeting
	{
		Self,
		Any,
	}
}
