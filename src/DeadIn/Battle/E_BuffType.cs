namespace DeadIn.Battle
{
	/// <summary>
	/// A kind of temporary buff, used by purge effects: None purges nothing, Buffs and Debuffs
	/// remove that kind, All removes both.
	/// </summary>
	public enum E_BuffType
	{
		None,
		Buffs,
		Debuffs,
		All,
	}
}
