namespace DeadIn.Battle
{
	/// <summary>
	/// The battle stats a buff (or a trait's battle buff) can offset. Hp, Ap, Init and
	/// EffectsResist are the character's own stats; Hit, Crit, DmgMin and DmgMax offset the attacks
	/// the character makes; HitResist, CritResist and DmgResist offset the attacks made on it.
	/// </summary>
	public enum E_BuffEffectStat
	{
		Hp,
		Ap,
		Init,
		EffectsResist,
		Hit,
		Crit,
		DmgMin,
		DmgMax,
		HitResist,
		CritResist,
		DmgResist,
	}
}
