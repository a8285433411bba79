namespace DeadIn.Battle
{
	/// <summary>
	/// The elite Drunkard fights with the same skills as the Drunkard (DataBattleTraitsList gives
	/// it an elite trait on top), so it plays the Drunkard's table.
	/// </summary>
	public class DataStrategyDrunkardElite : DataStrategyDrunkard
	{
		public DataStrategyDrunkardElite()
		{
		}
	}
}
