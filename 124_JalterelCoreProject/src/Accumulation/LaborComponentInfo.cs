/*
 * Holds one labor component's ID, code and hours. Hours change only through AddHours and
 * SubtractHours, and both the copy constructor and Assign take all three values from another
 * instance.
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

		public LaborComponentInfo(LaborComponentInfo peer)
		{
			Assign(peer);
		}

		public void Assign(LaborComponentInfo peer)
		{
			ID = peer.ID;
			Code = peer.Code;
			Hours = peer.Hours;
		}

		public void AddHours(double hours)
		{
			Hours += hours;
		}

		public void SubtractHours(double hours)
		{
			Hours -= hours;
		}

		public int ID { get; private set; }

		public string Code { get; private set; }

		public double Hours { get; private set; }
	}
}
