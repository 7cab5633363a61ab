/*
 * Holds one summed line for items priced without a component breakdown: description, unit, unit
 * cost, quantity, category, selector, and amounts split into PWI and non-PWI parts. Lines with the
 * same description, unit and unit cost are meant to be merged; Add grows the quantity and the
 * amounts. Matching uses static find fields that SetFindMembers sets and IsSummable reads, so the
 * two must run as a pair. Every instance and every search shares that state. Compare orders lines
 * by description, with nulls first.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	// For items using non-item-broken-down amounts
	public class NonComponentInfo : IComparer<NonComponentInfo>
	{
		private NonPwiAndPwiAmts _amounts;
		/// <summary>
		/// Static, so it is shared by all instances. It is written by SetFindMembers and read by
		/// IsSummable.
		/// </summary>
		private static double _findUnitCost;
		private string _desc = "";
		private string _unit = "";
		private string _cat = "";
		private string _sel = "";
		public NonComponentInfo(string desc, double qty, string unit, double unitCost, string cat, string sel, double ExtAmt, bool isPwi)
		{
			_desc = desc;
			Quantity = qty;
			_unit = unit;
			UnitCost = unitCost;
			_cat = cat;
			_sel = sel;
			// The Amounts getter creates the holder. ExtAmt goes to the PWI or non-PWI part
			// depending on isPwi.
			Amounts.Add(ExtAmt, isPwi);
		}

		public string Description
		{
			get { return _desc; }
		}

		public double Quantity { get; private set; }

		public string Unit
		{
			get { return _unit; }
		}

		public double UnitCost { get; private set; }

		/// <summary>
		/// Recomputed on each read from UnitCost and Quantity. It is independent of Amounts, which
		/// holds the summed extended amounts.
		/// </summary>
		public double ExtendedCost
		{
			get
			{
				return Calculate.ExtendedCost(UnitCost, Quantity, null);
			}
		}

		public string Category
		{
			get { return _cat; }
		}

		public string Selector
		{
			get { return _sel; }
		}

		/// <summary>
		/// True when the extended cost rounded to 2 places differs from the one computed from the
		/// unit cost rounded to 3 places and the quantity rounded to 2. That is, the shown rounded
		/// figures would not multiply out to the shown total.
		/// </summary>
		public bool RoundingIssue
		{
			get
			{
				double unitCostRounded = SysMath.Round(UnitCost, 3);
				double qtyRounded = SysMath.Round(Quantity, 2);
				double extendedCostFromRounded = Calculate.ExtendedCost(unitCostRounded, qtyRounded, 2);
				double extCostRounded = SysMath.Round(ExtendedCost, 2);
				return SysMath.CompareDoubles(extCostRounded, extendedCostFromRounded) != 0;
			}
		}

		public NonPwiAndPwiAmts Amounts
		{
			get { return _amounts ?? (_amounts = new NonPwiAndPwiAmts()); }
		}

		private static string _findDesc = "";
		private static string _findUnit = "";
		/// <summary>
		/// The unit cost is unchanged; callers merge only lines whose unit cost already matches.
		/// </summary>
		public void Add(double qty, double extAmt, bool isPwi)
		{
			Quantity += qty;
			Amounts.Add(extAmt, isPwi);
		}

		/// <summary>
		/// Nulls sort before any line. Descriptions are compared with the culture-sensitive
		/// String.Compare.
		/// </summary>
		public int Compare(NonComponentInfo a, NonComponentInfo b)
		{
			if (a == null && b == null)
			{
				return 0;
			}
			if (a == null)
			{
				return -1;
			}
			if (b == null)
			{
				return 1;
			}
			return String.Compare(a.Description, b.Description);
		}

		/// <summary>
		/// Overwrites the shared static find fields as a side effect.
		/// </summary>
		public bool Summable(NonComponentInfo info)
		{
			SetFindMembers(Description, Unit, UnitCost);
			return IsSummable(info);
		}

		public static void SetFindMembers(string desc, string unit, double unitCost)
		{
			_findDesc = desc;
			_findUnit = unit;
			_findUnitCost = unitCost;
		}

		public static bool IsSummable(NonComponentInfo info)
		{
			// Description and unit must match exactly, case-sensitive. Unit cost is compared
			// through SysMath.CompareDoubles.
			return info != null && info.Description == _findDesc && info.Unit == _findUnit && SysMath.CompareDoubles(info.UnitCost, _findUnitCost) == 0;
		}
	}
}
