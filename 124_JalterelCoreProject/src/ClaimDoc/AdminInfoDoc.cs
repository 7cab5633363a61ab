/*
 * Declares several claim administration documents: admin info with read-only agency and client
 * parts and many settable strings, dates and flags, plus advance, agency, appraisal-report and
 * billing-arrangement records. All are plain property bags with no methods.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// AgencyDoc and ClientDoc are get-only and are changed through the objects returned;
    /// everything else can be assigned directly.
    /// </summary>
    public interface IAdminInfoDoc
    {
        IAgencyDoc AgencyDoc { get; }
        IClientInfoDoc ClientDoc { get; }
        string Coverage { get; set; }
        string Branch { get; set; }
        string AdjusterNumber { get; set; }
        string ThirdPartyClaimant { get; set; }
        string ThirdPartyPhone { get; set; }
        string ThirdPartyExt { get; set; }
        string Name { get; set; }
        string Reason { get; set; }
        string Origin { get; set; }
        string Type { get; set; }
        string OrigBranch { get; set; }
        string OrigFileNumber { get; set; }
        string AccessName { get; set; }
        string AccessPhone { get; set; }
        string AccessPhoneExt { get; set; }
        string BillingArrang { get; set; }
        bool TelephoneCharge { get; set; }
        bool CaseCreationHour { get; set; }
        /// <summary>
        /// ReferralDate and TimeOfLoss are non-nullable, so an unset date is a DateTime value,
        /// never null.
        /// </summary>
        DateTime ReferralDate { get; set; }
        DateTime TimeOfLoss { get; set; }
        double HourlyRate { get; set; }
    }

    /// <summary>
    /// Building and Contents are separate amounts; Requested is an independent flag.
    /// </summary>
    public interface IAdvanceDoc
    {
        double Building { get; set; }
        double Contents { get; set; }
        bool Requested { get; set; }
    }

    public interface IAgencyDoc
    {
        string CSZ { get; set; }
        string Name { get; set; }
        string Street { get; set; }
    }

    /// <summary>
    /// Each EnclosedOther flag has a matching description string; NoPhotos and ReportNumber are
    /// strings, not numbers.
    /// </summary>
    public interface IAgreedAppReportDoc
    {
        bool EnclosedEstimate { get; set; }
        bool EnclosedPhoto { get; set; }
        bool EnclosedOther1 { get; set; }
        bool EnclosedOther2 { get; set; }
        bool EnclosedOther3 { get; set; }
        string EnclosedOther1Desc { get; set; }
        string EnclosedOther2Desc { get; set; }
        string EnclosedOther3Desc { get; set; }
        string CauseOfLoss { get; set; }
        string AppraisalNote { get; set; }
        string ToBeDone { get; set; }
        string AdditionalComments { get; set; }
        bool AppraisalPerWkshtAttached { get; set; }
        DateTime NextReportDue { get; set; }
        string ReportNumber { get; set; }
        string NoPhotos { get; set; }
        bool AppraisalOther { get; set; }
    }

    /// <summary>
    /// Four independent bools; nothing in the type stops more than one being true.
    /// </summary>
    public interface IARBillingArrangementDoc
    {
        bool ClientSpecific { get; set; }
        bool TandE { get; set; }
        bool FeeScheduled { get; set; }
        bool LimitedAssignment { get; set; }
    }
}
