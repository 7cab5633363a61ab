/*
 * Inspection rule that runs only when it is enabled and FormsRequireFactoring accepts the cached
 * rule and forms document. It then asks the supplied callback for items that can be factored and
 * keeps those in category RFG whose factor state is not factored. One violation listing them is
 * recorded, or none if the list is empty. The callback is stored before the check so the public
 * FindOffendingItems can reuse it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.Inspections {
	public partial class UnfactoredRoofingItems : ViolationCreatorBase {
		internal const string RULE_NAME = "INSPECT_UNFACTORED_RFG_ITEMS";

		private Func<IEnumerable<IInspectFactoring>> FindItemsThatCanBeFactored { get; }

		public UnfactoredRoofingItems(
			Func<string, bool> shouldRun,
			IDictionary<string, InspectionRuleCache> rulesCache,
			FormsDoc formsDoc,
			Func<IEnumerable<IInspectFactoring>> findItemsThatCanBeFactored
		) {
			if (shouldRun == null) {
				throw new ArgumentNullException();
			}

			// The rule is fetched before shouldRun is consulted because FormsRequireFactoring
			// takes it as input.
			var cachedRule = GetRuleFromCacheOrDefault(RULE_NAME, rulesCache);
			FindItemsThatCanBeFactored = findItemsThatCanBeFactored;

			if (shouldRun(RULE_NAME) && FormsRequireFactoring(cachedRule, formsDoc)) {
				var offendingItems = FindOffendingItems().ToArray();
				if (offendingItems.Length != 0) {
					Violations.Add(MakeViolation(cachedRule, offendingItems));
				}
			}
		}

		public IEnumerable<IInspectFactoring> FindOffendingItems() {
			// The category match is exact and case-sensitive, so "rfg" is not picked up here.
			return FindItemsThatCanBeFactored().Where(item => item.Cat == "RFG" && item.FactorState.NotFactored);
		}

		private Violation MakeViolation(InspectionRuleCache cachedRule, IEnumerable<Identifiable> offendingItems) {
			var violation = MakeViolation(RULE_NAME, cachedRule);
			violation.ViolationEditor = ViolationEditor.LinPad;
			// Only item ids are attached to the violation.
			violation.AddOffendingItems(offendingItems.Select(item => item.Id));

			return violation;
		}
	}
}
