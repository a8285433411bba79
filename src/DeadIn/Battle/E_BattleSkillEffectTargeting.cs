namespace DeadIn.Battle
{
	/// <summary>
	/// Who a skill effect applies to: the skill's targets or its caster.
	/// </summary>
	public enum E_BattleSkillEffectTargeting
	{
		Targets,
		Caster,
	}
}
