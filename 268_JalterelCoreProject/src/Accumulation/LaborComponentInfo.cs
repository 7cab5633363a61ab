/*
 * Holds one labor component's ID, code and running hour total, which only AddHours and
 * SubtractHours change after construction.
 */
namespace Jalterel.Core.Project.Accumulation
{
	public class LaborComponentInfo
	{
		public LaborComponentInfo(int ID, string code, double hours)
		{
			this.ID = ID;
			Code = code;
			Hours = hours;
		}

		public void AddHours(double hours) { Hours += hours; }
		public void SubtractHours(double hours) { Hours -= hours; }

		#region Properties

		public int ID { get; private set; }
		public string Code { get; private set; }
		public double Hours { get; private set; }

		#endregion
	}
}
