/*
 * Holds one set of report totals: two addon amounts, an item total and ItemTotalNoPwi. Other code
 * writes them through the internal fields, they are exposed read-only here, and
 * GetItemTotalWithAddons combines three of them.
 */
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	public class ReportTotalsInstance
	{
		internal double _addons1;
		internal double _addons2;
		internal double _itemTotal;
		internal double _itemTotalNoPwi;

		public double Addons1					{ get { return _addons1; } }
		public double Addons2					{ get { return _addons2; } }
		public double ItemTotal					{ get { return _itemTotal; } }
		public double ItemTotalNoPwi			{ get { return _itemTotalNoPwi; } }

		public double GetItemTotalWithAddons()	{ return Calculate.TotalWithAddons(_itemTotal, _addons1, _addons2); }
	}
}
