/*
 * Accumulates quantity and PWI and non-PWI extended amounts for one description, unit and unit
 * cost, and supplies the static match predicate that lists use to find an entry to sum into.
 */
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	public class NonComponentInfo : IComparer<NonComponentInfo>
	{
		private NonPwiAndPwiAmts _amounts;
		/// <summary>
		/// These statics are shared by every instance and every list; SetFindMembers must run
		/// before IsSummable, and each call replaces the criteria for all callers.
		/// </summary>
		private static string _findDesc = string.Empty;
		private static string _findUnit = string.Empty;
		private static double _findUnitCost;

		public NonComponentInfo(string desc, double qty, string unit, double unitCost, string cat, string sel, double ExtAmt, bool isPwi)
		{
			_desc = desc;
			Quantity = qty;
			_unit = unit;
			UnitCost = unitCost;
			_cat = cat;
			_sel = sel;
			// The starting extended amount goes to the PWI or non-PWI part according to isPwi.
			Amounts.Add(ExtAmt, isPwi);
		}

		#region Properties

		private string _desc = string.Empty;
		public string Description
		{
			get { return _desc; }
		}

		public double Quantity { get; private set; }

		private string _unit = string.Empty;
		public string Unit
		{
			get { return _unit; }
		}

		public double UnitCost { get; private set; }

		private string _cat = string.Empty;
		private string _sel = string.Empty;

		public NonPwiAndPwiAmts Amounts
		{
			get { return _amounts ?? (_amounts = new NonPwiAndPwiAmts()); }
		}

		#endregion

		#region Methods

		public void Add(double qty, double extAmt, bool isPwi)
		{
			Quantity += qty;
			Amounts.Add(extAmt, isPwi);
		}

		/// <summary>
		/// Nulls sort first; other entries order by description through culture-sensitive
		/// string.Compare.
		/// </summary>
		public int Compare(NonComponentInfo a, NonComponentInfo b)
		{
			if (a == null && b == null)
			    return 0;
			if (a == null)
			    return -1;
			if (b == null)
			    return 1;
			return string.Compare(a.Description, b.Description);
		}

		public static void SetFindMembers(string desc, string unit, double unitCost)
		{
			_findDesc = desc;
			_findUnit = unit;
			_findUnitCost = unitCost;
		}

		public static bool IsSummable(NonComponentInfo info)
		{
			// Description and unit must match exactly, while unit cost is compared through
			// SysMath.CompareDoubles.
			return info != null && info.Description == _findDesc && info.Unit == _findUnit && SysMath.CompareDoubles(info.UnitCost, _findUnitCost) == 0;
		}

		#endregion
	}
}
