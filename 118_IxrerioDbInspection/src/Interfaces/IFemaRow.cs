/*
 * Columns of a Fema row: for each rule and profile, whether the rule runs on each FEMA upload or
 * on an advance payment request.
 */
namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IFemaRow
    {
        string RuleId { get; set; }
        string ProfileId { get; set; }
        bool RunOnFemaFinalReportUpload { get; set; }
        bool RunOnFemaPreliminaryReportUpload { get; set; }
        bool RunOnFemaProofOfLossReportUpload { get; set; }
        bool RunOnFemaAdvancePaymentRequest { get; set; }
    }
}
