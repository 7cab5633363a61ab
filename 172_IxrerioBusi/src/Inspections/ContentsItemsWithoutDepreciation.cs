/*
 * Inspection rule that, when enabled, records one violation listing every contents item that is
 * not depreciated, to be opened in the line-item editor. All work happens in the constructor, and
 * callers read the result by enumerating the instance through the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.Inspections {
	public class ContentsItemsWithoutDepreciation : ViolationCreatorBase {
		private const string RULE_NAME = "INSPECT_CONTENTS_ITEMS_WITHOUT_DEPRECIATION";

		public ContentsItemsWithoutDepreciation(
			Func<string, bool> shouldRun,
			IDictionary<string, InspectionRuleCache> rulesCache,
			List<IEstItem> items
		) {
			if (shouldRun == null) {
				throw new ArgumentNullException();
			}

			if (shouldRun(RULE_NAME) && RuleValidationFails(items)) {
				// Where is lazy here; the overload below materializes it with ToList when the
				// items are attached.
				var offendingItems = items.Where(ItemShouldBeFlagged);
				Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache), offendingItems));
			}
		}

		private bool ItemShouldBeFlagged(IEstItem item) {
			return item.IsContents && !item.IsDepreciated;
		}

		private bool RuleValidationFails(List<IEstItem> items) {
			return items.Any(ItemShouldBeFlagged);
		}

		/// <summary>
		/// Builds the base violation from the cached rule, then switches the editor to LinPad and
		/// attaches the offending items.
		/// </summary>
		protected Violation MakeViolation(string ruleName, InspectionRuleCache cachedRule, IEnumerable<IEstItem> offendingItems) {
			var violation = MakeViolation(ruleName, cachedRule);
			violation.ViolationEditor = ViolationEditor.LinPad;
			violation.AddOffendingItems(offendingItems.ToList());
			return violation;
		}
	}
}
