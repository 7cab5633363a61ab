/*
 * Inspection rule that gathers previous loss dates from the Xm8 list and the ISO list and records
 * a violation when at least two distinct dates fall within the last year. Dates are cut to the
 * calendar day and merged with Union, so a day reported by both sources counts once. When both
 * sources are null, the rule returns before shouldRun is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Sys.Extensions;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Busi.Inspections {
	internal class ThreeClaimsOneYear : ViolationCreatorBase {
		private const string RULE_NAME = "INSPECT_THREE_CLAIMS_IN_ONE_YEAR";

		public ThreeClaimsOneYear(
			Func<string, bool> shouldRun,
			IDictionary<string, InspectionRuleCache> rulesCache,
			PrevLossesXm8Doc previousLossesIxrerio,
			PrevLossesISODoc previousLossesIso
		) {
			if (shouldRun == null) {
				throw new ArgumentNullException();
			}

			if (previousLossesIxrerio == null && previousLossesIso == null) {
				return;
			}

			if (shouldRun(RULE_NAME) && RuleValidationFails(GetAllUniqueLossDates(previousLossesIxrerio, previousLossesIso))) {
				Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
			}
		}

		private bool RuleValidationFails(IEnumerable<DateTime> lossDates) {
			return lossDates.Count(date => date.LessThanAYearAgo()) >= 2; // only two because assuming current claim makes three
		}

		/// <summary>
		/// A null source contributes an empty list, so the other source is still checked on its
		/// own.
		/// </summary>
		private static IEnumerable<DateTime> GetAllUniqueLossDates(IPrevLossesXm8Doc previousLossesIxrerio, IPrevLossesISODoc previousLossesIso) {
			var xm8LossDates = previousLossesIxrerio == null ? new List<DateTime>() : GetLossDates(previousLossesIxrerio);
			var isoLossDates = previousLossesIso == null ? new List<DateTime>() : GetLossDates(previousLossesIso);
			// Union drops repeats within and across sources: the same day in both lists plus a
			// second day in ISO yields two dates, not three.
			return xm8LossDates.Union(isoLossDates);
		}

		private static IEnumerable<DateTime> GetLossDates(IPrevLossesXm8Doc previousLossesIxrerio) {
			// .Date drops the time of day, so two losses on one day at different times merge.
			return previousLossesIxrerio.Items.Select(loss => loss.DateOfLoss.Date);
		}

		private static IEnumerable<DateTime> GetLossDates(IPrevLossesISODoc previousLossesIso) {
			return previousLossesIso.Items.Select(loss => loss.PreviousInfo.DateOfLoss.Date);
		}
	}
}
