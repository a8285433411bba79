using System.Collections.Generic;

namespace DeadIn.Battle
{
	/// <summary>
	/// Drunkard has no table of its own yet, so Strategy's default plays it
	/// (Strategy.ChooseDefaultAction): any class skill it can use, on a random target; else the
	/// move to the other row when its skills can be used from there; else the end of its turn.
	/// </summary>
	public class DataStrategyDrunkard : Strategy
	{
		public DataStrategyDrunkard()
		{
			DataStrategyDrunkard that = this;
			List<StrategyAction> actions = new List<StrategyAction>();

			that._actions = actions;
		}
	}
}
