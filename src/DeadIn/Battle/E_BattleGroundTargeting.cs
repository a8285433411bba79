namespace DeadIn.Battle
{
	/// <summary>
	/// Which side a skill targets, seen from its caster: its own side (Ally) or the other (Enemy).
	/// </summary>
	public enum E_BattleGroundTargeting
	{
		Ally,
		Enemy,
	}
}
