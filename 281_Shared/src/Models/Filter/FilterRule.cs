/*
 * Defines removable filter rules for a ProjectFilterModel, sorted by rule type and then by display
 * name. Each subclass clears its own part of the model when removed. Among the rules shown, only
 * ProfileFilterRule writes to the model in AddToModel. The date, claim-amount and assignments
 * rules treat any other instance of their own class as equal. Profile rules are equal only when
 * their codes match.
 */
using Core.Sys;
using Shared.Interfaces;
using Shared.Res;
using System;

namespace Shared.Models.Filter
{
    public abstract class FilterRule : IEquatable<FilterRule>, IComparable
    {
        public enum RuleType
        {
            Active = 0,
            Pending = 1,
            Completed = 2,
            Closed = 3,
            NoStatus = 4,
            Text = 5,
            Preset = 6,
            // Named by 275 (EldeRex's project-list chips), which no version of the enum held; added at the end, no number moved.
            Profile,
            /// <summary>
            /// With Profile implicitly 7, Date takes 8, ProjectType 9 and Office 10.
            /// </summary>
            Date,
            ProjectType,
            Office
        }

        public abstract RuleType Type { get; }
        public abstract string DisplayName { get; }

        public abstract void RemoveFromModel(ProjectFilterModel model);
        /// <summary>
        /// The base rule equals nothing, so subclasses must override this to be matched.
        /// </summary>
        public virtual bool Equals(FilterRule rule)
        {
            return false;
        }
        public int CompareTo(object obj)
        {
            var rule = obj as FilterRule;
            // Rule types compare by their numeric values, so Active (0) sorts before Text (5). A
            // null or non-FilterRule argument gives a null nullable, which sorts first, so cmp is
            // positive and rule.DisplayName is never reached.
            var cmp = Type.CompareTo(rule?.Type);
            if (cmp == 0)
            {
                // Ordinal comparison orders by character code, so "Z" comes before "a".
                return string.Compare(DisplayName, rule.DisplayName, StringComparison.Ordinal);
            }
            return cmp;
        }
        /// <summary>
        /// The left operand must not be null, since CompareTo is called on it. A null right operand
        /// makes &lt;= false and &gt;= true.
        /// </summary>
        public static bool operator <=(FilterRule a, FilterRule b) { return a.CompareTo(b) <= 0; }
        public static bool operator >=(FilterRule a, FilterRule b) { return a.CompareTo(b) >= 0; }

        /// <summary>
        /// Does nothing by default, so adding a rule changes the model only where a subclass
        /// overrides this.
        /// </summary>
        public virtual void AddToModel(ProjectFilterModel model) { }
    }

    public class DateFilterRule : FilterRule
    {
        public DateFilterRule(XWDateTime fromDate, XWDateTime toDate)
        {
            _fromDate = fromDate;
            _toDate = toDate;
        }

        XWDateTime _fromDate;
        XWDateTime _toDate;

        public override RuleType Type => RuleType.Preset;
        public override string DisplayName => RS.DATE_MODIFIED;

        /// <summary>
        /// Removal clears both bounds together, never only one.
        /// </summary>
        public override void RemoveFromModel(ProjectFilterModel model)
        {
            model.FromDate = null;
            model.ToDate = null;
        }

        /// <summary>
        /// Matches any DateFilterRule, whatever dates it holds.
        /// </summary>
        public override bool Equals(FilterRule rule) => rule is DateFilterRule;
    }

    public class ProfileFilterRule : FilterRule
    {
        public string ProfileCode { get; private set; }

        IProfileHelper _helper;

        public override RuleType Type => RuleType.Preset;
        /// <summary>
        /// Translated on every read, so the sort position follows the helper's current translation.
        /// </summary>
        public override string DisplayName => _helper.GetTranslatedProfileName(ProfileCode);

        public ProfileFilterRule(string code, IProfileHelper helper)
        {
            _helper = helper;
            ProfileCode = code;
        }

        public override bool Equals(FilterRule rule)
        {
            return ((rule as ProfileFilterRule)?.ProfileCode == ProfileCode);
        }

        public override void AddToModel(ProjectFilterModel model)
        {
            // Add and remove toggle the same per-code flag, true here and false in
            // RemoveFromModel.
            model.SetProfileFilteredState(ProfileCode, true);
        }

        public override void RemoveFromModel(ProjectFilterModel model)
        {
            model.SetProfileFilteredState(ProfileCode, false);
        }
    }

    public class ClaimAmountFilterRule : FilterRule
    {
        public override RuleType Type => RuleType.Preset;

        public override string DisplayName => RS.CLAIM_AMOUNT;

        public override void RemoveFromModel(ProjectFilterModel model)
        {
            // Clears both the lower and the upper total together.
            model.MinTotal = null;
            model.MaxTotal = null;            
        }

        public override bool Equals(FilterRule rule) => rule is ClaimAmountFilterRule;
    }

    public class AssignmentsFilterRule : FilterRule
    {
        public override RuleType Type => RuleType.Preset;

        public override string DisplayName => RS.ASSIGNMENTS;

        public override void RemoveFromModel(ProjectFilterModel model)
        {
            // Removal turns estimates back on rather than clearing a value.
            model.ShowEstimates = true;        
        }

        public override bool Equals(FilterRule rule) => rule is AssignmentsFilterRule;
    }
}
