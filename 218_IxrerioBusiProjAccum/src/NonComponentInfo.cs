using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi.ProjAccum
{
	/// <summary>
	/// Non component activity info class.
	/// </summary>
	public class NonComponentInfo : IComparer<NonComponentInfo>
	{
		#region members

		private NonPwiAndPwiAmts _amounts;
		private string _desc = "";
		private string _unit = "";
		private string _cat = "";
		private string _sel = "";
		/// <summary>
		/// These find keys are static and shared by all instances. Every lookup must call
		/// SetFindMembers right before IsSummable, since another lookup overwrites them.
		/// </summary>
		private static string _findDesc = "";
		private static string _findUnit = "";
		private static double _findUnitCost;
		
		public NonComponentInfo(string desc, double qty, string unit, double unitCost, string cat, string sel, double ExtAmt, bool isPwi)
		{
			_desc = desc;
			Quantity = qty;
			_unit = unit;
			UnitCost = unitCost;
			_cat = cat;
			_sel = sel;

			Amounts.Add(ExtAmt, isPwi);
		}

		#endregion members

		#region public properties

		/// <summary>
		/// Item description.
		/// </summary>
		public string Description { get { return _desc; } }

		/// <summary>
		/// Quantity for the material.
		/// </summary>
		public double Quantity { get; private set; }

		/// <summary>
		/// Vendor full measure unit for the material.
		/// </summary>
		public string Unit { get { return _unit; } }

		/// <summary>
		/// Unit cost of the material.
		/// </summary>
		public double UnitCost { get; private set; }

		public double ExtendedCost { get { return Calculate.ExtendedCost(UnitCost, Quantity, null); } }

		public string Category { get { return _cat; } }

		public string Selector { get { return _sel; } }

		/// <summary>
		/// Current unit price * qty is no longer equal to the extended value, 
		/// possibly due to multiple extended value calculations added together.
		/// </summary>
		public bool RoundingIssue
		{
			get
			{
				// Rebuilds the cost from a unit cost rounded to 3 places and a quantity rounded to
				// 2. Example: unit cost 1.2345 and qty 3 give 1.235 × 3 = 3.705. A mismatch with
				// the stored extended cost shows the unit price no longer reproduces the total.
				var rcost = Calculate.ExtendedCost(SysMath.Round(UnitCost, 3), SysMath.Round(Quantity, 2), 2);
				return SysMath.CompareDoubles(SysMath.Round(ExtendedCost, 2), rcost) != 0;
			}
		}

		public NonPwiAndPwiAmts Amounts { get { return _amounts ?? (_amounts = new NonPwiAndPwiAmts()); } }

		#endregion public properties

		#region public methods

		/// <summary>
		/// Add the quantity and activity amount for this material.
		/// </summary>
		public void Add(double qty, double extAmt, bool isPwi)
		{
			// Merging adds quantity and amount but keeps the first item's unit cost, category and
			// selector.
			Quantity += qty;
			Amounts.Add(extAmt, isPwi);
		}

		public int Compare(NonComponentInfo a, NonComponentInfo b)
		{
			if (a == null && b == null) return 0;
			if (a == null) return -1;
			if (b == null) return 1;

			// Orders by description only. Null sorts before non-null.
			return string.Compare(a.Description, b.Description);
		}

		/// <summary>
		/// See if the item is to be sumed together with this one.
		/// </summary>
		public bool Summable(NonComponentInfo info)
		{
			// Sets the shared find keys from this item, replacing any keys set earlier.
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
			// Items match only when description and unit are exactly equal and the unit costs
			// compare equal through SysMath.CompareDoubles.
			return (info != null && info.Description == _findDesc && info.Unit == _findUnit && SysMath.CompareDoubles(info.UnitCost, _findUnitCost) == 0);
		}
	
		#endregion public methods
	}
}
