namespace DeadIn.Battle
{
	/// <summary>
	/// The effect icons a character's HUD and the selected character panel show.
	/// </summary>
	public enum E_HudEffectType
	{
		Buff,
		Debuff,
		Guard,
		PermanentBuff,
	}
}
