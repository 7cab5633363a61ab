/*
 * Base for rule-evaluation objects: it holds message values that a rule can fill, a Violations
 * list that actions append to, and the cat/sel pattern matching that subclasses use to select
 * items. A query is split on commas, and each part is compared character by character with an
 * item's upper-cased Category plus Selector. Diff reports the state that rules produced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CodeEffects.Rule.Attributes;
using Newtonsoft.Json;
using Fendanex.RulesEngine.Interfaces.EvaluationObject;
using Fendanex.GuardClauses;

namespace Jalterel.Rules.EvaluationObjects
{
    public abstract class InspectableEvaluationObject : IEvaluationObject
    {
        [Field(DisplayName = "[MESSAGE_NUMBER]", Group = "Message")]
        public double MaxValue { get; set; }
        [Field(DisplayName = "[MESSAGE_STRING]", Group = "Message")]
        public string RuleRelatedString { get; set; }        
        [Field(DisplayName = "Is XactContents Instance", Settable = false, Group = "Instance")]
        public bool IsXactContentsInstance { get; set; }
        [JsonIgnore]
        public ResourceStrings ResourceStrings { get; } = new ResourceStrings();
        /// <summary>
        /// Both actions below append here in call order, duplicates included; Diff serializes the
        /// whole list.
        /// </summary>
        public List<(string violation, ViolationSeverity severity)> Violations { get; private set; } = new List<(string, ViolationSeverity)>();

        [Method("Number", Group = "Number")]
        public double Number(double number)
        {
            return number;
        }

        [Action("Set a violation with message")]
        public void SetViolation([Parameter(Filter = "localized string")] string message)
        {
            Guard.Against.NullOrEmpty(message, nameof(message));
            Violations.Add((message, ViolationSeverity.RequireResolution));
        }

        [Action("Set an advisory with message")]
        public void RequireNote([Parameter(Filter = "localized string")] string message)
        {            
            Guard.Against.NullOrEmpty(message, nameof(message));
            // Same as SetViolation except that the entry is tagged RequireNote instead of
            // RequireResolution.
            Violations.Add((message, ViolationSeverity.RequireNote));
        }        

        protected bool ItemMatchesQuery(InspectableItem item, string catSelQuery)
        {
            // Upper-casing here makes matching case-insensitive against the upper-cased key in
            // ItemMatchesFilter; a null query throws NullReferenceException.
            catSelQuery = catSelQuery.ToUpperInvariant();
            var catSelFilterCollection = catSelQuery.Split(',');

            var match = false;

            foreach (var filter in catSelFilterCollection)
            {
                // Entries left by stray or trailing commas, as in "A,,B", are skipped, so an empty
                // or all-comma query matches nothing.
                if (string.IsNullOrWhiteSpace(filter))
                {
                    continue;
                }
                
                // Any one filter suffices; once match is true, short-circuiting skips the
                // remaining filters.
                match = match || ItemMatchesFilter(item, filter.Trim());
            }

            return match;
        }
        
        /// <summary>
        /// Expects catSelFilter already upper-cased. A '*' at the last position accepts any
        /// remainder, a '*' elsewhere matches any single character, and other characters must equal
        /// the key at the same index. A null Category or Selector concatenates as empty; for "DRY"
        /// and "1/2" the key is "DRY1/2", and both "DRY*" and "D*Y1/2" match.
        /// </summary>
        protected bool ItemMatchesFilter(InspectableItem item, string catSelFilter)
        {
            var filterArray = catSelFilter.ToCharArray();
            var catSel = (item.Category + item.Selector).ToUpperInvariant();

            for (var i = 0; i < filterArray.Length; i++)
            {
                var filter = filterArray[i];
                if (filter == '*' && i == filterArray.Length - 1)
                {
                    return true;
                }

                if (filter != '*')
                {
                    if (!(i < catSel.Length) || !(catSel[i] == filter)) return false;
                }
            }

            // Reached only without a trailing '*', so the filter must span the whole key: "DRY"
            // against "DRY1/2" fails here, 3 versus 6.
            return (catSelFilter.Length == catSel.Length);
        }
        
        /// <summary>
        /// Reports values that differ from their defaults: MaxValue beyond a 1e-6 tolerance, a
        /// non-empty RuleRelatedString, and any violations as a JSON array; an untouched object
        /// yields an empty dictionary.
        /// </summary>
        public IDictionary<string, string> Diff()
        {
            var diff = new Dictionary<string, string>();
            
            if (Math.Abs(MaxValue) > 0.000001)
                diff["MaxValue"] = MaxValue.ToString(CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(RuleRelatedString))
                diff["RuleRelatedString"] = RuleRelatedString;
            if (Violations.Any())
            {
                var serializeVolations = JsonConvert.SerializeObject(Violations);
                diff["Violations"] = serializeVolations;
            }
            return diff;
        }

        public IDictionary<string, string> Diff(IEvaluationObject otherEvaluationObject)
        {
            var other = otherEvaluationObject as InspectableEvaluationObject;
            // A cast with as yields null for another IEvaluationObject type, so the guard sees
            // that case the same way as a null argument.
            Guard.Against.Null(other, nameof(otherEvaluationObject));
            
            var diff = new Dictionary<string, string>();

            if (Math.Abs(MaxValue - other.MaxValue) > 0.000001)
                diff["MaxValue"] = MaxValue.ToString(CultureInfo.InvariantCulture);
            if (RuleRelatedString != other.RuleRelatedString)
                diff["RuleRelatedString"] = RuleRelatedString;
            // Unlike the two fields above, violations are added whenever this object has any,
            // regardless of the other object's list.
            if (Violations.Any())
            {
                var serializeVolations = JsonConvert.SerializeObject(Violations);
                diff["Violations"] = serializeVolations;
            }

            return diff;
        }
    }
}
