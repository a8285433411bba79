namespace DeadIn.Battle
{
	/// <summary>
	/// The elite Archer fights with the same skills as the Archer (DataBattleTraitsList gives it an
	/// elite trait on top), so it plays the Archer's table.
	/// </summary>
	public class DataStrategyArcherElite : DataStrategyArcher
	{
		public DataStrategyArcherElite()
		{
		}
	}
}
