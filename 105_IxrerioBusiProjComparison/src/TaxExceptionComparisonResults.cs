/*
 * A list of exception results that differs when any entry does; an empty list does not.
 */
using System.Collections.Generic;

namespace Ixrerio.Busi.ProjComparison {
	public class TaxExceptionComparisonResults : List<TaxExceptionComparisonResult> {
		public bool HasDifferences() {
			foreach(TaxExceptionComparisonResult result in this) {
				if(result.HasDifferences()) {
					return true;
				}
			}
			return false;
		}
	}
}
