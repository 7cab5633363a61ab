/*
 * Preset filter rule for a date range: it shows the translated date-range label and clears both
 * the from and to dates on the model when removed.
 */
using Shared.Res;
using System;

namespace Shared.Models.Filter
{
    public class DateFilterRule : FilterRule
    {
        public override RuleType Type { get { return RuleType.Preset; } }
        public override string DisplayName { get { return RS.DATE_RANGE; } }

        private Core.Sys.XWDateTime _fromDate;
        private Core.Sys.XWDateTime _toDate;

        public DateFilterRule(Core.Sys.XWDateTime fromDate, Core.Sys.XWDateTime toDate)
        {
            this._fromDate = fromDate;
            this._toDate = toDate;
        }

        public override void RemoveFromModel(ProjectFilterModel model)
        {
            model.FromDate = null;
            model.ToDate = null;
        }

        /// <summary>
        /// Ignores the stored dates, so any DateFilterRule equals any other.
        /// </summary>
        public override bool Equals(FilterRule rule)
        {
            return rule is DateFilterRule;
        }
    }
}
