/*
 * Helpers for a project's info document: a default for unit-price decimal places, a full copy
 * between two info documents, and tests on the assignment code and project type. CopyTo carries
 * identity, ownership, checkout and timestamp values across unchanged, so dest describes the same
 * project as source. The assignment tests compare AsgnCode with fixed strings.
 * ClearCodeEvenIfUploaded relies on IsFieldAsgn so that it blanks only the field assignment code.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using AerialImageDoc;
    using ABSymbolTree3Doc;
    using Project.ProjDoc;

    public static class ProjInfoDocExtensions
    {
        /// <summary>
        /// A null UnitPriceDecPlaces reads as 2; any stored value, including 0, is returned as it
        /// is.
        /// </summary>
        public static int GetUnitPriceDecPlaces(this IProjInfoDoc doc)
        {
            return doc.UnitPriceDecPlaces ?? 2;
        }

        /// <summary>
        /// Copies scalar fields by assignment. Nested parts such as XpertVars, the satellite image,
        /// aerial images, referral notes and LANNERA types are copied into dest's existing objects
        /// instead, so dest keeps its own instances. A field added to IProjInfoDoc is not copied
        /// until it is listed here.
        /// </summary>
        public static void CopyTo(this IProjInfoDoc source, IProjInfoDoc dest)
        {
            dest.ValuationType = source.ValuationType;
            dest.ValuationId = source.ValuationId;
            dest.ValuationIsSquareFootageUse = source.ValuationIsSquareFootageUse;
            dest.Status = source.Status;
            dest.ProjCode = source.ProjCode;
            dest.QuickBooksID = source.QuickBooksID;
            dest.Version = source.Version;
            dest.AppType = source.AppType;
            dest.BuildType = source.BuildType;
            dest.InstanceProduct = source.InstanceProduct;
            dest.TestFlag = source.TestFlag;
            dest.IsMetric = source.IsMetric;
            dest.IncludeAssnNotes = source.IncludeAssnNotes;
            dest.CCNotes = source.CCNotes;
            dest.OrigDoc = source.OrigDoc;
            dest.CanResetQR = source.CanResetQR;
            dest.OrigAttachedFilesName = source.OrigAttachedFilesName;
            dest.ValuationAddedItems = source.ValuationAddedItems;
            // User, XID and the last-modified user fields come from source, so dest shows the same
            // owner and last editor rather than whoever runs the copy.
            dest.User = source.User;
            dest.XID = source.XID;
            dest.UserName = source.UserName;
            dest.LastModifiedUser = source.LastModifiedUser;
            dest.LastModifiedXID = source.LastModifiedXID;
            dest.Notes = source.Notes;
            dest.RoofMsrReqNotes = source.RoofMsrReqNotes;
            dest.CorrectedCnt = source.CorrectedCnt;
            dest.XactnetAddr = source.XactnetAddr;
            dest.AsgnCode = source.AsgnCode;
            dest.Collaborate = source.Collaborate;
            dest.ProgressLock = source.ProgressLock;
            dest.Stamp = source.Stamp;
            dest.SmartObjFilename = source.SmartObjFilename;
            dest.SmartObjFilenameUpdate = source.SmartObjFilenameUpdate;
            dest.SmartObjFilenameMiniUpdate = source.SmartObjFilenameMiniUpdate;
            dest.AssociatedXactInfoCode = source.AssociatedXactInfoCode;
            dest.AssociatedValuationCode = source.AssociatedValuationCode;
            dest.AssociatedEstimateCode = source.AssociatedEstimateCode;
            dest.DataForChangesThatAffectEstimateTotal = source.DataForChangesThatAffectEstimateTotal;
            // The creation, modification, archive, feedback, download, upload, reassignment and
            // status-change times keep source's values; none of them is set to the current time
            // here.
            dest.DateTimeCreated = source.DateTimeCreated;
            dest.DateTimeLastModified = source.DateTimeLastModified;
            dest.DateTimeLastArchived = source.DateTimeLastArchived;
            dest.DateTimeLastFeedback = source.DateTimeLastFeedback;
            dest.DateTimeLastAttemptedFeedback = source.DateTimeLastAttemptedFeedback;
            dest.DateTimeDownload = source.DateTimeDownload;
            dest.DateTimeUpload = source.DateTimeUpload;
            dest.DateTimeReassigned = source.DateTimeReassigned;
            dest.DateTimeStatusChanged = source.DateTimeStatusChanged;
            dest.LinImageChangedFlag = source.LinImageChangedFlag;
            dest.IsClaimManager = source.IsClaimManager;
            dest.CompanyType = source.CompanyType;
            dest.ProfileCode = source.ProfileCode;
            dest.SystemID = source.SystemID;
            dest.LastLinID = source.LastLinID;
            dest.LastSumID = source.LastSumID;
            dest.LastGrpID = source.LastGrpID;
            dest.LastLineNumber = source.LastLineNumber;
            dest.HasBeenPackaged = source.HasBeenPackaged;
            dest.DateTimeLastSynced = source.DateTimeLastSynced;

            source.XpertVars.CopyTo(dest.XpertVars);
            source.SatelliteImage.CopyTo(dest.SatelliteImage);
            source.AerialImages.CopyTo(dest.AerialImages);

            dest.LabelColor = source.LabelColor;
            source.ReferralNotes.CopyTo(dest.ReferralNotes);
            source.LANNERATypes.CopyTo(dest.LANNERATypes);
            dest.Referral = source.Referral;
            dest.ReturnCompletedReferral = source.ReturnCompletedReferral;
            dest.DoNotReport = source.DoNotReport;
            dest.Currency = source.Currency;
            dest.RoofMsrVersion = source.RoofMsrVersion;
            dest.RoofKey = source.RoofKey;
            dest.RoofXid = source.RoofXid;
            dest.ParentGUID = source.ParentGUID;
            // The project GUID and the related parent, original and copied-from GUIDs are copied
            // as well. Source and dest therefore share one project identity unless the caller
            // assigns new GUIDs afterwards.
            dest.ProjectGUID = source.ProjectGUID;
            dest.OrigProjectGUID = source.OrigProjectGUID;
            dest.CopyFromProjectGUID = source.CopyFromProjectGUID;
            dest.AutoComplete = source.AutoComplete;
            dest.OldClaimStatus = source.OldClaimStatus;
            dest.JobNotSoldReasonID = source.JobNotSoldReasonID;
            dest.ProjectSnapshotName = source.ProjectSnapshotName;
            dest.ProjectSnapshotChangeNum = source.ProjectSnapshotChangeNum;
            dest.ProjType = source.ProjType;
            dest.ScopeCopiedFromAnotherProject = source.ScopeCopiedFromAnotherProject;
            // The checkout owner, device, platform and the status saved before checkout move with
            // the copy, so dest appears checked out exactly as source does.
            dest.CheckedOutBy = source.CheckedOutBy;
            dest.CheckedOutDevice = source.CheckedOutDevice;
            dest.CheckedOutPlatform = source.CheckedOutPlatform;
            dest.StatusBeforeCheckedOut = source.StatusBeforeCheckedOut;
            dest.PTBenefitsWithinCoverage = source.PTBenefitsWithinCoverage;

            dest.Partial = source.Partial;
            dest.MobileProjectPath = source.MobileProjectPath;
            dest.SUVersion = source.SUVersion;
            dest.LatestSUWithEdits = source.LatestSUWithEdits;
            dest.MobileVersion = source.MobileVersion;
            dest.XSSVersion = source.XSSVersion;
            dest.RepriceOnOpen = source.RepriceOnOpen;
            // The nullable value is copied raw, so an unset source stays unset in dest and
            // GetUnitPriceDecPlaces returns 2 for both.
            dest.UnitPriceDecPlaces = source.UnitPriceDecPlaces;
            dest.Unopened = source.Unopened;
            dest.RoofVendor = source.RoofVendor;
            dest.SentToAltaBex = source.SentToAltaBex;
            dest.InspectionInProgress = source.InspectionInProgress;
            dest.InspectionViolation = source.InspectionViolation;
            dest.GMTOffset = source.GMTOffset;
        }

        /// <summary>
        /// Returns true for any non-empty AsgnCode, so "XFLDESTX" and "QR" codes also count.
        /// AsgnCode must not be null, because reading Length on null throws.
        /// </summary>
        public static bool IsAsgn(this IProjInfoDoc source)
        {
            return source.AsgnCode.Length > 0;
        }

        /// <summary>
        /// Uses an exact, case-sensitive comparison, so a code that differs only in case or has
        /// extra spaces is not a field assignment.
        /// </summary>
        public static bool IsFieldAsgn(this IProjInfoDoc source)
        {
            return source.AsgnCode == "XFLDESTX";
        }

        public static bool IsFemaFlood(this IProjInfoDoc source)
        {
            return source.ProjType == ProjectType.FemaFlood;
        }

        /// <summary>
        /// Uses the same exact comparison, so "qr" or "QR " return false.
        /// </summary>
        public static bool IsQRAsgn(this IProjInfoDoc source)
        {
            return source.AsgnCode == "QR";
        }

        /// <summary>
        /// Blanks AsgnCode only when it is the field assignment code; any other code, "QR"
        /// included, stays as it is. After a blank, IsAsgn and IsFieldAsgn both return false.
        /// </summary>
        public static void ClearCodeEvenIfUploaded(this IProjInfoDoc source)
        {
            if (source.IsFieldAsgn())
            {
                source.AsgnCode = string.Empty;
            }
        }
    }
}
