/*
 * Inspection rule that records a single violation, carrying the cached rule's settings, when it is
 * enabled and the summary has no items at all; otherwise the instance enumerates empty.
 */
using System;
using Core.Data;
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.Inspections {
	public class LackOfItemsViolation : ViolationCreatorBase {
		private const string RULE_NAME = "INSPECT_LACK_OF_ITEMS";
		
		public LackOfItemsViolation(
			Func<string, bool> shouldRun, 
			IDictionary<string, InspectionRuleCache> rulesCache, 
			SumItemsDoc sumItems
		) {
			if (shouldRun == null) {
				throw new ArgumentNullException();
			}

			if (shouldRun(RULE_NAME) && sumItems.Items.Count == 0) {
				Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
			}
		}
	}
}
