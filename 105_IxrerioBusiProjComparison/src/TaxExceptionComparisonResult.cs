/*
 * Describes how one tax exception compares across two sides. Setting either index recomputes
 * ComparisonType: only the second means Added, only the first Removed, both or neither Matched,
 * which is also the value before any index is set. Any unmatched result counts as differing; a
 * matched one differs when any of the four flags is set.
 */
using Core.Sys;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.ProjComparison {
	public class TaxExceptionComparisonResult {
		private int? _exceptionIdx1;
		private int? _exceptionIdx2;

		public ComparisonType ComparisonType { get; private set; }

		public bool NameDiffers { get; set; }
		public bool TaxableDiffers { get; set; }
		public bool TaxableThresholdAmountDiffers { get; set; }
		public bool TaxablePortionDiffers { get; set; }

		[CanBeNull]
		public int? ExceptionIndex1 {
			get { return _exceptionIdx1; }
			set {
				_exceptionIdx1 = value;
				SetComparisonType();
			}
		}
		[CanBeNull]
		public int? ExceptionIndex2 {
			get { return _exceptionIdx2; }
			set {
				_exceptionIdx2 = value;
				SetComparisonType();
			}
		}

		public bool HasDifferences() {
			if(ComparisonType != ComparisonType.Matched) {
				return true;
			}
			return NameDiffers || TaxableDiffers || TaxableThresholdAmountDiffers || TaxablePortionDiffers;
		}

		private void SetComparisonType() {
			if(!ExceptionIndex1.HasValue && ExceptionIndex2.HasValue) {
				ComparisonType = ComparisonType.Added;
			}
			else if(ExceptionIndex1.HasValue && !ExceptionIndex2.HasValue) {
				ComparisonType = ComparisonType.Removed;
			}
			else {
				ComparisonType = ComparisonType.Matched;
			}
		}
	}
}
