/*
 * Inspection rule that records one violation when the loss type code is "Mysterious" and the grand
 * total is above 5000.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Jalterel.Core.Calculations;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.Inspections {
	internal class MysteriousDisappearance : ViolationCreatorBase {
		private const string RULE_NAME = "INSPECT_MYSTERIOUS_DISAPPEARANCE_OVER_5K";

		public MysteriousDisappearance(
			Func<string, bool> shouldRun,
			IDictionary<string, InspectionRuleCache> rulesCache, 
			string tolCode, 
			double grandTotal
		) {
			if (shouldRun == null) {
				throw new ArgumentNullException();
			}

			if (shouldRun(RULE_NAME) && RuleValidationFails(tolCode, grandTotal)) {
				Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
			}	
		}

		private bool RuleValidationFails(string tolCode, double grandTotal) {
			// The code must equal "Mysterious" apart from letter case, so "MYSTERIOUS" matches but
			// "Mysterious loss" does not; the total must compare strictly greater, so 6000 is
			// flagged and exactly 5000 is not.
			return tolCode.Equals("Mysterious", StringComparison.InvariantCultureIgnoreCase) && SysMath.CompareDoubles(grandTotal, 5000) > 0;
		}
	}
}
