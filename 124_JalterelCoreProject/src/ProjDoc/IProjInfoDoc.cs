/*
 * Defines the data a project record exposes. It is a flat set of read-write scalars (identifiers,
 * statuses, flags, counters, names and timestamps) plus get-only child documents for symbol
 * variables, images, referral notes and types. The getters hand out the nested documents, and
 * callers change them only through their own members; they cannot replace them. The interface
 * fixes no call order and ties no field to another. Consistency between related fields, such as
 * the Last*ID counters and the records they number, is not enforced by this contract.
 */
using System;

using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IProjInfoDoc
    {
        ValuationType ValuationType { get; set; }
        string ValuationId { get; set; }
        //Indicates if the Valuation total should be based on the square footage of the loss. This depends somewhat on the prices and recon localizations being used.
        bool ValuationIsSquareFootageUse { get; set; }
        ProjectType ProjType { get; set; }
        ProjectStatus Status { get; set; }
        //Estimate Name
        string ProjCode { get; set; }
        string QuickBooksID { get; set; }
        string Version { get; set; }
        ApplicationType AppType { get; set; }
        Jalterel.Core.Pricelist.BuildProductEnum BuildType { get; set; }
        Jalterel.Core.Pricelist.BuildProductEnum InstanceProduct { get; set; }
        bool TestFlag { get; set; }
        bool IsMetric { get; set; }
        bool IncludeAssnNotes { get; set; }
        string CCNotes { get; set; }
        /// <summary>
        /// Raw bytes with no format or length fixed by the interface. The type does not rule out an
        /// empty or null array, so readers should handle both.
        /// </summary>
        byte[] OrigDoc { get; set; }
        bool CanResetQR { get; set; }
        string OrigAttachedFilesName { get; set; }
        bool ValuationAddedItems { get; set; }
        string User { get; set; }
        string XID { get; set; }
        string UserName { get; set; }
        string LastModifiedUser { get; set; }
        string LastModifiedXID { get; set; }
        string Notes { get; set; }
        string RoofMsrReqNotes { get; set; }
        /// <summary>
        /// Plain int with no range rule here; nothing in the type stops it from going negative.
        /// </summary>
        int CorrectedCnt { get; set; }
        string XactnetAddr { get; set; }
        string AsgnCode { get; set; }
        bool Collaborate { get; set; }
        bool ProgressLock { get; set; }
        string Stamp { get; set; }
        string SmartObjFilename { get; set; }
        string SmartObjFilenameUpdate { get; set; }
        string SmartObjFilenameMiniUpdate { get; set; }
        string AssociatedXactInfoCode { get; set; }
        //The Valuation Estimate associated with this Estimate.
        string AssociatedValuationCode { get; set; }
        //The Detail Estimate associated with this Valuation.
        string AssociatedEstimateCode { get; set; }
        string DataForChangesThatAffectEstimateTotal { get; set; }
        /// <summary>
        /// These DateTime members are non-nullable, so an unset time cannot be null and has to show
        /// up as some DateTime value.
        /// </summary>
        DateTime DateTimeCreated { get; set; }
        DateTime DateTimeLastModified { get; set; }
        DateTime DateTimeLastArchived { get; set; }
        DateTime DateTimeLastFeedback { get; set; }
        DateTime DateTimeLastAttemptedFeedback { get; set; }
        DateTime DateTimeDownload { get; set; }
        DateTime DateTimeUpload { get; set; }
        DateTime DateTimeReassigned { get; set; }
        DateTime DateTimeStatusChanged { get; set; }
        bool LinImageChangedFlag { get; set; }
        bool IsClaimManager { get; set; }
        int CompanyType { get; set; }
        string ProfileCode { get; set; }
        string SystemID { get; set; }
        /// <summary>
        /// The four Last* counters are independent ints; the interface attaches no increment or
        /// uniqueness rule to them.
        /// </summary>
        int LastLinID { get; set; }
        int LastSumID { get; set; }
        int LastGrpID { get; set; }
        int LastLineNumber { get; set; }
        bool HasBeenPackaged { get; set; }
        DateTime DateTimeLastSynced { get; set; }
        /// <summary>
        /// Get-only: the child document belongs to the implementation and can be changed only
        /// through its own members, not swapped out.
        /// </summary>
        IABSymbolTree3Doc XpertVars { get; }
        IProjImageDoc SatelliteImage { get; }
        IAerialImagesDoc AerialImages { get; }
        ColorEnum LabelColor { get; set; }
        IReferralNotesDoc ReferralNotes { get; }
        IITELTypes LANNERATypes { get; }
        bool Referral { get; set; }
        bool ReturnCompletedReferral { get; set; }
        bool DoNotReport { get; set; }
        string GMTOffset { get; set; }
        int Currency { get; set; }
        string RoofMsrVersion { get; set; }
        string RoofKey { get; set; }
        /// <summary>
        /// Held as a 64-bit integer, unlike the string XID fields above.
        /// </summary>
        long RoofXid { get; set; }
        string ParentGUID { get; set; }
        //XMCopy
        string ProjectGUID { get; set; }
        string OrigProjectGUID { get; set; }
        //XMCopy
        string CopyFromProjectGUID { get; set; }
        bool AutoComplete { get; set; }
        int OldClaimStatus { get; set; }
        int JobNotSoldReasonID { get; set; }
        string ProjectSnapshotName { get; set; }
        int ProjectSnapshotChangeNum { get; set; }
        bool ScopeCopiedFromAnotherProject { get; set; }
        string CheckedOutBy { get; set; }
        string CheckedOutDevice { get; set; }
        /// <summary>
        /// CheckedOutBy, CheckedOutDevice, CheckedOutPlatform and StatusBeforeCheckedOut are
        /// separate setters, and nothing here updates them together.
        /// </summary>
        Platform CheckedOutPlatform { get; set; }
        ProjectStatus StatusBeforeCheckedOut { get; set; }
        bool PTBenefitsWithinCoverage { get; set; }
        bool Partial { get; set; }
        string MobileProjectPath { get; set; }
        int SUVersion { get; set; }
        int LatestSUWithEdits { get; set; }
        string MobileVersion { get; set; }
        int XSSVersion { get; set; }
        bool RepriceOnOpen { get; set; }
        /// <summary>
        /// Nullable, so null is a separate state from every count, zero included.
        /// </summary>
        int? UnitPriceDecPlaces { get; set; }
        //SUBUCKETS
        bool Unopened { get; set; }
        //SUBUCKETS
        bool RoofVendor { get; set; }
        bool SentToAltaBex { get; set; }
        bool InspectionInProgress { get; set; }
        bool InspectionViolation { get; set; }
        ApplicationRegionEnum ApplicationRegion { get; set; }
        ApplicationEnvironmentEnum ApplicationEnvironment { get; set; }
        /// <summary>
        /// Nullable, so null is kept apart from any instance number, including zero.
        /// </summary>
        int? Instance { get; set; }
    }
}
