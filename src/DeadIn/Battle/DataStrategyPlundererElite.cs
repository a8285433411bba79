namespace DeadIn.Battle
{
	/// <summary>
	/// The elite Plunderer fights with the same skills as the Plunderer (DataBattleTraitsList gives
	/// it an elite trait on top), so it plays the Plunderer's table.
	/// </summary>
	public class DataStrategyPlundererElite : DataStrategyPlunderer
	{
		public DataStrategyPlundererElite()
		{
		}
	}
}
