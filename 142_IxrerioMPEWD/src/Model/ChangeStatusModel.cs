/*
 * Holds the state behind a change-status view for one estimate: the EDPL it works on, a set of
 * visibility, enabled and text values that other code fills in, and a few properties that read and
 * write the estimate's Info directly. The constructor makes the estimate read-only when it is
 * exported, transmitted or progress-locked, and then records the resulting read-only flag.
 * GetReferralDataAsync sets ReferralsExist from an asynchronous referral lookup and then calls the
 * given callback.
 */
namespace Ixrerio.MP.EWD.Model
{
    using Ixrerio.Busi;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;
    using Core.Sys;
    using System;
    using System.Collections.Generic;

    public class ChangeStatusModel : IModel
    {       
        public ChangeStatusModel([NotNull]EDPL edpl, [CanBeNull]ReflectComponentChangesInPriceListAsyncDelegate reflectCompChangesInPL, bool isFieldEstimate)
        {
            EstDataPL = edpl;
            var status = edpl.ED.Info.Status;
            // Exported or transmitted projects, and any under a progress lock, are made read-only;
            // in every other case the current setting is left alone, never cleared.
            if (status == ProjectStatus.Exported
                || status == ProjectStatus.Transmitted
                || edpl.ED.Info.ProgressLock)
            {
                edpl.ED.SetReadOnly(true);
            }

            // Read back after the possible SetReadOnly call, so IsReadOnly is also true for an
            // estimate that was already read-only for other reasons; it is set only here and does
            // not follow later changes.
            IsReadOnly = edpl.ED.IsReadOnly();
            ReflectCompChangesInPL = reflectCompChangesInPL;
            IsFieldEstimate = isFieldEstimate;
        }

        /// <summary>
        /// Asynchronously determines whether matching referrals exist
        /// </summary>
        internal void GetReferralDataAsync(Action onComplete)
        {
            // Only the result list is used, not the success flag: a null or empty list leaves
            // ReferralsExist false, so a lookup that returns null counts as no referrals.
            Busi.ReferralUtils.GetMatchedReferralsAsync(EstDataPL.ED, (bool success, List<ReferralDoc> results) =>
            {
                ReferralsExist = results != null && results.Count > 0;
                // A null onComplete is allowed; ReferralsExist is still set, only the notification
                // is skipped.
                var handler = onComplete;
                if (handler != null)
                {
                    handler();
                }
            });
        }

        internal bool AdditionalActionsPanelIsVisible { get; set; }

        internal bool ChangeStatusIsVisible { get; set; }
        internal string ChangeStatusText { get; set; }

        public bool ChangeClaimStatusIsVisible { get; set; }
        public bool ClaimStatusTextIsVisible { get; set; }
        /// <summary>
        /// Reads and writes the estimate's Info, so setting it changes the estimate itself.
        /// </summary>
        public ClaimStatusEnum ClaimStatus
        {
            get
            {
                return EstDataPL.ED.Info.ClaimStatus;
            }

            set
            {
                EstDataPL.ED.Info.ClaimStatus = value;
            }
        }

        internal ProjectStatus ChangeToStatus { get; set; }
        internal string CompletionText { get; set; }
        internal bool CreateXactInfoSiteIsVisible { get; set; }

        [NotNull]
        internal EDPL EstDataPL { get; set; }

        internal bool InspectionIsEnabled { get; set; }
        internal bool InspectionIsVisible { get; set; }
        internal bool IsFieldEstimate { get; set; }
        internal bool IsReadOnly { get; private set; }
        internal bool PaymentTrackerIsVisible { get; set; }
        internal bool PendingStatusIsVisible { get; set; }
        internal string PendingStatusText { get; set; }
        internal ProjectStatus PendingToStatus { get; set; }
        internal bool PrintIsVisible { get; set; }
        internal string PrintOrEmail { get; set; }

        /// <summary>
        /// Record-only is the estimate's DoNotReport flag; checking the box sets DoNotReport to
        /// true.
        /// </summary>
        internal bool RecordOnlyIsChecked
        {
            get
            {
                return EstDataPL.ED.Info.DoNotReport;
            }

            set
            {
                EstDataPL.ED.Info.DoNotReport = value;
            }
        }

        internal bool RecordOnlyIsEnabled { get; set; }
        internal bool RecordOnlyIsVisible { get; set; }
        internal bool ReferralsExist { get; set; }

        /// <summary>
        /// May be null, as the constructor accepts a null delegate; test it before invoking.
        /// </summary>
        [CanBeNull]
        internal ReflectComponentChangesInPriceListAsyncDelegate ReflectCompChangesInPL { get; set; }
        
        internal string RequiredInfoDescription { get; set; }
        internal bool SendReferralIsVisible { get; set; }
        internal bool TotalLossIsChecked { get; set; }
        internal bool TotalLossIsEnabled { get; set; }
        internal bool TotalLossIsVisible { get; set; }
        internal bool WorkOrderIsVisible { get; set; }
        internal bool UploadIsVisible { get; set; }
  
        /// <summary>
        /// Shortcut to the Xm8State of the estimate data held by EstDataPL.
        /// </summary>
        internal IXm8State Xm8State
        {
            get
            {
                return this.EstDataPL.ED.Xm8State;
            }
        }
    }
}
