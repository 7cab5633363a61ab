/*
 * Plain IProfileRow holder. ProfileTable.GetInspectionRule is generic over IProfileRow, so it can
 * fill this with a rule's per-profile run flags and ErrorType without building a whole
 * InspectionRule.
 */
using System;
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Row
{
    public class ProfileRow : IProfileRow
    {
        public string RuleId { get; set; }
        public string ProfileId { get; set; }
        public bool RunOnComplete { get; set; }
        public bool RunOnPrint { get; set; }
        public bool RunOnCalculation { get; set; }
        public bool RunOnAdvancePayment { get; set; }
        public bool RunSilent { get; set; }
        public bool RunAuto { get; set; }
        public ErrorType Type { get; set; }
        public bool RunOnMenuClick { get; set; }
    }
}
