/*
 * Inspection rule whose constructor only rejects a null shouldRun; it adds nothing to the
 * violations list, so an instance enumerates no violations.
 */
using System;
using System.Collections.Generic;
using Core.Data;

namespace Ixrerio.Busi.Inspections {
	internal class OnsiteTheftWithoutBuildingUnit : ViolationCreatorBase {
		private const string RULE_NAME = "INSPECT_ONSITE_CONTENTS_CLAIM_WITHOUT_BUILDING_UNIT";

		public OnsiteTheftWithoutBuildingUnit(
			Func<string, bool> shouldRun,
			IDictionary<string, InspectionRuleCache> rulesCache,
			string tolCode
		) {
			if (shouldRun == null) {
				throw new ArgumentNullException();
			}
		}

		static private bool RuleValidationFails(string tolCode) {
			return tolCode.Equals("Theft - On", StringComparison.InvariantCultureIgnoreCase) && false;
		}
	}
}
