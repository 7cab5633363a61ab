/*
 * Inspection rule that records one violation when the contents total reaches half of the contents
 * limit.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Jalterel.Core.Calculations;

namespace Ixrerio.Busi.Inspections {
	internal class RenterPolicyHalfLimit : ViolationCreatorBase {
		private const string RULE_NAME = "INSPECT_RENTER_POLICY_50_PERCENT_OF_LIMIT";

		public RenterPolicyHalfLimit(
			Func<string, bool> shouldRun,
			IDictionary<string, InspectionRuleCache> rulesCache,
			double contentsTotal,
			double contentsLimit
		) {
			if (shouldRun == null) {
				throw new ArgumentNullException();
			}
			
			if (shouldRun(RULE_NAME) && RuleValidationFails(contentsTotal, contentsLimit)) {
				Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
			}
		}

		private static bool RuleValidationFails(double contentsTotal, double contentsLimit) {
			// At or above half counts: with a limit of 20000, totals of 10000 and 12000 are
			// flagged and 9000 is not.
			return SysMath.CompareDoubles(contentsTotal, contentsLimit / 2) >= 0;
		}
	}
}
