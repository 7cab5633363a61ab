/*
 * Pairs violations with evaluated rule strings; both lists are null until assigned.
 */
using System.Collections.Generic;

namespace Jalterel.Rules.Inspection.Entities
{
    public class RuleViolationResults
    {
        public List<RuleViolation> Violations { get; set; }
        public List<string> EvaluatedRules { get; set; }
    }
}
