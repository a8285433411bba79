namespace DeadIn.Battle
{
	/// <summary>
	/// A row condition: the Front row, the Back row, or Current, the row the caster stands in. As
	/// a source condition (the row a skill or an effect is used from), Current means any row.
	/// </summary>
	public enum E_BattleRowTargeting
	{
		Front,
		Current,
		Back,
	}
}
