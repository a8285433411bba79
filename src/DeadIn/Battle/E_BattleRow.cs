namespace DeadIn.Battle
{
	/// <summary>
	/// The row a character stands in on its side of the battlefield: Front faces the other side,
	/// Back stands behind it.
	/// </summary>
	public enum E_BattleRow
	{
		Front,
		Back,
	}
}
