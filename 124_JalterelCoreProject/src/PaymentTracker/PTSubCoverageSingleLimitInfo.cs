/*
 * Describes one item that exceeds a subcoverage single limit, with its ID, description and cost
 * per unit set through public fields and read through properties.
 */
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTSubCoverageSingleLimitInfo
    {

		public int _itemID;
		public string _desc;
		public double _costPerUnit;

		#region Properties

		public int ItemID
		{
			get
			{
				return _itemID;
			}
		}

		public string Desc
		{
			get
			{
				return _desc;
			}
		}

		public double CostPerUnit
		{
			get
			{
				return _costPerUnit;
			}
		}
		#endregion
	}
}
