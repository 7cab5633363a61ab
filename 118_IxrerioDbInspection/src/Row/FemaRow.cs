/*
 * Standalone IFemaRow holder. FemaTable.GetInspectionRule is generic over IFemaRow, so it can fill
 * this instead of a whole InspectionRule.
 */
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Row
{
    public class FemaRow : IFemaRow
    {
        public string RuleId { get; set; }
        public string ProfileId { get; set; }
        public bool RunOnFemaFinalReportUpload { get; set; }
        public bool RunOnFemaPreliminaryReportUpload { get; set; }
        public bool RunOnFemaProofOfLossReportUpload { get; set; }
        public bool RunOnFemaAdvancePaymentRequest { get; set; }
    }
}
