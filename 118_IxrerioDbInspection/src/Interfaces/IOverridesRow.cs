/*
 * Per-profile override values for a rule: a numeric maximum and a related string.
 */
using System;

namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IOverridesRow
    {
        string RuleId { get; set; }
        string ProfileId { get; set; }
        Double? Maximum { get; set; }
        String RuleRelatedString { get; set; }
    }
}
