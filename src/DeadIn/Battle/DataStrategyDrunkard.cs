using System.Collections.Generic;

namespace DeadIn.Battle
{
	/// <summary>
	/// Drunkard has no table of its own yet, so Strategy's default plays it: any class skill it can
	/// use, on a random target, and the end of its turn when there is none.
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
