/*
 * The cause of loss section: read-only cause, insured and party sub-documents, plus three text
 * fields for investigation and statutes.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICauseOfLossDoc
    {
        ICOLCauseDoc Cause { get; }
        string FurtherInvestigation { get; set; }
        ICOLInsuredDoc Insured { get; }
        string LimitingStatutes { get; set; }
        ICOLPartyDoc Party { get; }
        string StateInvestigation { get; set; }
    }
}
