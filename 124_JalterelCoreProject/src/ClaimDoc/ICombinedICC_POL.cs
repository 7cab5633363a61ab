/*
 * The ICC part of the combined proof of loss: a filing date, insurance, compliance and paid
 * amounts, mitigation text and comments.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICombinedICC_POL
    {
        string Comments { get; set; }
        DateTime FileDate { get; set; }
        double InsuranceAmount { get; set; }
        double ComplianceAmount { get; set; }
        double AmountPaidCovA { get; set; }
        double AmountPaidICC { get; set; }
        string Mitigation { get; set; }
    }
}
