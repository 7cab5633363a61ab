/*
 * Inspection rule that records one violation when the loss description marks an off-premises theft
 * and at least one contents item is jewelry or electronics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.Inspections {
	internal class OffsiteTheftJewelryElectronics : ViolationCreatorBase {
		private const string RULE_NAME = "INSPECT_OFFSITE_THEFT_ELECTRONICS_JEWELRY";

		private static readonly List<string> TARGET_CATEGORIES = new List<string>() { "JWL", "ELC" };

		public OffsiteTheftJewelryElectronics(
			Func<string, bool> shouldRun,
			IDictionary<string, InspectionRuleCache> rulesCache, 
			List<IEstItem> items,
			string tolDesc
		) {
			if (shouldRun == null) {
				throw new ArgumentNullException();
			}

			if (shouldRun(RULE_NAME) && RuleValidationFails(items, tolDesc)) {
				Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
			}
		}

		private static bool RuleValidationFails(List<IEstItem> items, string tolDesc) {
			// "Theft" must begin the description and "off premises" appear anywhere in it, both
			// without regard to case; "Theft - Off Premises" qualifies, "Off premises theft" does
			// not.
			return tolDesc.StartsWith("Theft", StringComparison.InvariantCultureIgnoreCase) && tolDesc.ToLower().Contains("off premises") && items.Any(IsJewelryOrElectronics);
		}

		private static bool IsJewelryOrElectronics(IEstItem item) {
			// The category is uppercased before lookup, so "jwl" matches; items that are not
			// contents never count.
			return item.IsContents && TARGET_CATEGORIES.Contains(item.Cat.ToUpper());
		}
	}
}
