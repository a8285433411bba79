namespace DeadIn.Battle
{
	/// <summary>
	/// The strengthened Bjorn plays Bjorn's table.
	/// </summary>
	public class DataStrategyBjornImba : DataStrategyBjorn
	{
		public DataStrategyBjornImba()
		{
		}
	}
}
