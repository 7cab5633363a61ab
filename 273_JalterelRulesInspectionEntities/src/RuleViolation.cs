/*
 * Holds one rule violation: the rule and its group, the message and category, a bypass flag,
 * related item ids and an evaluation-error flag, all as settable properties with no logic.
 */
using System.Collections.Generic;

namespace Jalterel.Rules.Inspection.Entities
{
    public class RuleViolation
    {
        public string RuleId { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public string RuleName { get; set; }
        public string RuleDescription { get; set; }
        public int RuleVersion { get; set; }
        public int XnRuleId { get; set; }
        public double MaxValue { get; set; }
        /// <summary>
        /// Starts as an empty list, so ids can be added without a null check.
        /// </summary>
        public List<int> ItemIds { get; set; } = new List<int>();
        public string RuleRelatedString { get; set; }

        public ViolationCategory ViolationCategory { get; set; }
        public string ViolationMessage { get; set; }
        public bool IsBypassable { get; set; }

        public bool ErrorOccuredDuringEvaluation { get; set; }
    }
}
