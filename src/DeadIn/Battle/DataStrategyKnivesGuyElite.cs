namespace DeadIn.Battle
{
	/// <summary>
	/// The elite KnivesGuy fights with the same skills as the KnivesGuy (DataBattleTraitsList gives
	/// it an elite trait on top), so it plays the KnivesGuy's table.
	/// </summary>
	public class DataStrategyKnivesGuyElite : DataStrategyKnivesGuy
	{
		public DataStrategyKnivesGuyElite()
		{
		}
	}
}
