namespace DeadIn.Battle
{
	/// <summary>
	/// The elite ShieldMaiden fights with the same skills as the ShieldMaiden (DataBattleTraitsList
	/// gives it an elite trait on top), so it plays the ShieldMaiden's table.
	/// </summary>
	public class DataStrategyShieldMaidenElite : DataStrategyShieldMaiden
	{
		public DataStrategyShieldMaidenElite()
		{
		}
	}
}
