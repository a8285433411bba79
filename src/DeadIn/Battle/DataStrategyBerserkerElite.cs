namespace DeadIn.Battle
{
	/// <summary>
	/// The elite Berserker fights with the same skills as the Berserker (DataBattleTraitsList gives
	/// it an elite trait on top), so it plays the Berserker's table.
	/// </summary>
	public class DataStrategyBerserkerElite : DataStrategyBerserker
	{
		public DataStrategyBerserkerElite()
		{
		}
	}
}
