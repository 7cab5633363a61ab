using System;

namespace Shared.Models.Filter
{
    /// <summary>
    /// This abstract base class is used by the filter bar to transfer nice readable text into queries and out queries into readable text on the filter bar.
    /// </summary>
    public abstract class FilterRule : IEquatable<FilterRule>, IComparable
    {
        /// <summary>
        /// The declared order sets the sort order of rules: CompareTo compares Type first, so
        /// status groups come before text, and presets sort last.
        /// </summary>
        public enum RuleType
        {
            Active,
            Pending,
            Completed,
            Closed,
            NoStatus,
            Text,
            //Programmatically defined. This is for rules that don't map back to a FilterRule. So things like date ranges, or profile codes.
            Preset
        }
        public abstract RuleType Type { get; }
        //Display name should always be translated.
        public abstract string DisplayName { get; }
        public abstract void RemoveFromModel(ProjectFilterModel model);

        /// <summary>
        /// The base returns false for every rule; subclasses decide what counts as the same rule.
        /// </summary>
        public virtual bool Equals(FilterRule rule)
        {
            return false;
        }

        /// <summary>
        /// Rules sort by Type, then by translated display name in the current culture. A null or
        /// non-rule argument makes the type comparison non-zero, so the null other is never
        /// dereferenced.
        /// </summary>
        public int CompareTo(object obj)
        {
            FilterRule other = obj as FilterRule;
            int typeCompare = Type.CompareTo(other?.Type);
            if (typeCompare == 0)
            {
                return string.Compare(DisplayName, other.DisplayName, StringComparison.CurrentCulture);
            }

            return typeCompare;
        }

        public static bool operator <=(FilterRule a, FilterRule b)
        {
            return a.CompareTo(b) <= 0;
        }

        public static bool operator >=(FilterRule a, FilterRule b)
        {
            return a.CompareTo(b) >= 0;
        }

        /// <summary>
        /// Does nothing by default; DateFilterRule relies on this, so adding it never sets dates on
        /// the model.
        /// </summary>
        public virtual void AddToModel(ProjectFilterModel model)
        {
        }
    }
}
