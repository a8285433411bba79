namespace DeadIn.Battle
{
	/// <summary>
	/// The outcome of an attack roll on one target.
	/// </summary>
	public enum E_AttackResultType
	{
		Miss,
		Hit,
		Crit,
	}
}
