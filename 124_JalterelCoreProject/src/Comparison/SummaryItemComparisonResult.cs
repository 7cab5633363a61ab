/*
 * Holds one row of a summary item comparison between two estimates: per-side IDs, activities,
 * quantities, labor hours and totals, plus flags for fields that differ. Setting either ID
 * recomputes ComparisonType, so a row with only an est1 ID is Removed, only an est2 ID is Added,
 * and anything else is Matched. The computed Differs properties treat every non-matched row as
 * differing.
 */
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
	/// <summary>
	/// Object that holds data about the differences between an item in est1 and est2
	/// </summary>
	public class SummaryItemComparisonResult
	{
		/// <summary>
		/// Nullable so that a side left unset marks the item as absent from that estimate.
		/// </summary>
		private int? _sumItemID1 = null;
		private int? _sumItemID2 = null;

		public ComparisonType ComparisonType { get; private set; }
		public bool UnitCodeDiffers { get; set; }
		public bool SelDiffers { get; set; }
		public bool DescDiffers { get; set; }
		public bool UnitPriceDiffers { get; set; }
		public double Quantity1 { get; set; }
		public double Quantity2 { get; set; }
		public double LaborHours1 { get; set; }
		public double LaborHours2 { get; set; }
		public double Total1 { get; set; }
		public double Total2 { get; set; }
		public string Act1 { get; set; }
		public string Act2 { get; set; }
		/// <summary>
		/// Rounded to two places, e.g. Total1 100.00 and Total2 112.50 give 12.5.
		/// </summary>
		public double NetChange { get { return SysMath.Round(Total2 - Total1, 2); } }
		public bool IDDiffers
		{
			get
			{
				if (ComparisonType == ComparisonType.Matched)
				{
					if (SumItemID1 != SumItemID2)
						return true;
				}
				else { return true; }
				return false;
			}
		}
		public bool ActDiffers
		{
			get
			{
				if (ComparisonType != ComparisonType.Matched || (Act1 != Act2))
					return true;
				else
					return false;
			}
		}
		public bool QuantityDiffers
		{
			get
			{
				if (ComparisonType != ComparisonType.Matched || SysMath.CompareDoubles(Quantity1, Quantity2) != 0)
					return true;
				else
					return false;
			}
		}
		public bool LaborHoursDiffer
		{
			get
			{
				if (ComparisonType != ComparisonType.Matched || SysMath.CompareDoubles(LaborHours1, LaborHours2) != 0)
					return true;
				else
					return false;
			}
		}

		public int? SumItemID1
		{
			get { return _sumItemID1; }
			set
			{
				_sumItemID1 = value;
				SetComparisonType();
			}
		}
		public int? SumItemID2
		{
			get { return _sumItemID2; }
			set
			{
				_sumItemID2 = value;
				SetComparisonType();
			}
		}

		/// <summary>
		/// Labor hours and net change are not part of this check; net change is tested by
		/// HasNetChangeDifference.
		/// </summary>
		public bool HasDifferences()
		{
			if (ComparisonType != ComparisonType.Matched || IDDiffers || UnitCodeDiffers || SelDiffers || ActDiffers || DescDiffers || UnitPriceDiffers || QuantityDiffers)
				return true;
			return false;
		}

		public bool HasNetChangeDifference()
		{
			if (SysMath.IsZero(NetChange))
				return false;
			return true;
		}

		public void SetComparisonType()
		{
			// When both IDs are null, the final else still yields Matched.
			if (SumItemID1 == null && SumItemID2 != null)
				ComparisonType = ComparisonType.Added;
			else if (SumItemID1 != null && SumItemID2 == null)
				ComparisonType = ComparisonType.Removed;
			else
				ComparisonType = ComparisonType.Matched;
		}
	}
}
