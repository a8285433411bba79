namespace DeadIn.Battle
{
	/// <summary>
	/// The Slaver fights with the same skills as the Slaver Elite (which only adds the elite
	/// trait), so it plays the Slaver Elite's table.
	/// </summary>
	public class DataStrategySlaver : DataStrategySlaverElite
	{
		public DataStrategySlaver()
		{
		}
	}
}
