/*
 * Records how one summary item compares across two sides. Setting either ID recomputes
 * ComparisonType: only the second set means Added, only the first means Removed, and both or
 * neither mean Matched. The computed *Differs properties report true for any unmatched result and
 * compare the two stored values for matched ones, while the settable flags are filled by the
 * caller.
 */
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.ProjAccum;

namespace Ixrerio.Busi.ProjComparison {
	public class SummaryItemComparisonResult {
		private int? _sumItemID1;
		private int? _sumItemID2;
		private string _act1;
		private string _act2;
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
		[CanBeNull]
		public string Act1 {
			get { return _act1; }
			[param: NotNull]
			set { _act1 = value; }
		}
		[CanBeNull]
		public string Act2 {
			get { return _act2; }
			[param: NotNull]
			set { _act2 = value; }
		}
		[CanBeNull]
		public int? SumItemID1 {
			get { return _sumItemID1; }
			set {
				_sumItemID1 = value;
				SetComparisonType();
			}
		}
		[CanBeNull]
		public int? SumItemID2 {
			get { return _sumItemID2; }
			set {
				_sumItemID2 = value;
				SetComparisonType();
			}
		}
		/// <summary>
		/// Rounds to two decimals so tiny floating differences read as no change, e.g. totals
		/// 100.004 and 100.001 give 0.
		/// </summary>
		public double NetChange { get { return SysMath.Round(Total2 - Total1, 2); } }
		public bool IDDiffers {
			get {
				if(ComparisonType == ComparisonType.Matched) {
					return SumItemID1 != SumItemID2;
				}
				return true;
			}
		}
		/// <summary>
		/// Act values are compared with ordinal, case-sensitive string equality.
		/// </summary>
		public bool ActDiffers { get { return ComparisonType != ComparisonType.Matched || Act1 != Act2; } }
		public bool QuantityDiffers { get { return ComparisonType != ComparisonType.Matched || SysMath.CompareDoubles(Quantity1, Quantity2) != 0; } }
		public bool LaborHoursDiffer { get { return ComparisonType != ComparisonType.Matched || SysMath.CompareDoubles(LaborHours1, LaborHours2) != 0; } }

		public bool HasDifferences() {
			if(ComparisonType != ComparisonType.Matched) {
				return true;
			}
			// LaborHoursDiffer and the net change are not part of this check;
			// HasNetChangeDifference covers the latter.
			return IDDiffers || UnitCodeDiffers || SelDiffers || ActDiffers || DescDiffers || UnitPriceDiffers || QuantityDiffers;
		}
		public bool HasNetChangeDifference() {
			return !SysMath.IsZero(NetChange);
		}
		public void SetComparisonType() {
			if(!SumItemID1.HasValue && SumItemID2.HasValue) {
				ComparisonType = ComparisonType.Added;
			}
			else if(SumItemID1.HasValue && !SumItemID2.HasValue) {
				ComparisonType = ComparisonType.Removed;
			}
			else {
				ComparisonType = ComparisonType.Matched;
			}
		}
	}
}
