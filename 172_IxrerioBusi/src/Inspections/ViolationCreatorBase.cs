/*
 * Base for inspection rules: each subclass fills the protected Violations list in its constructor,
 * and callers enumerate the instance to read them. MakeViolation copies the cached rule's id, help
 * and description overrides and display flags, and fills the remaining fields with fixed -1, empty
 * and zero values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core.Data;

namespace Ixrerio.Busi.Inspections {
	public abstract class ViolationCreatorBase : IEnumerable<Violation> {
		protected readonly List<Violation> Violations = new List<Violation>();

		public IEnumerator<Violation> GetEnumerator() {
			return Violations.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return Violations.GetEnumerator();
		}

		protected virtual Violation MakeViolation(string ruleName, InspectionRuleCache cachedRule) {
			return new Violation(
				-1,
				"",
				ruleName,
				cachedRule.RuleId,
				-1,
				"",
				ViolationEditor.None,
				0,
				0,
				cachedRule.HelpStringOverride,
				cachedRule.DescStringOverride,
				false,
				cachedRule.HideBypassField,
				cachedRule.TreatAsWarning,
				cachedRule.DoNotSaveViolationInXml,
				null
			);
		}

		protected static InspectionRuleCache GetRuleFromCacheOrDefault(string ruleName, IDictionary<string, InspectionRuleCache> rulesCache) {
			// A rule name that is absent, or that maps to null, yields a default-constructed
			// InspectionRuleCache, so MakeViolation always receives a non-null rule.
			return rulesCache.FirstOrDefault(pair => pair.Key == ruleName).Value ?? new InspectionRuleCache();
		}
	}
}
