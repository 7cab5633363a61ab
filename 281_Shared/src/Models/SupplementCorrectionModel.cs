using Core.Interface.ITables;
using Core.Sys;
using Shared.Data;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Res;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using System.Linq;
using System.Collections.Generic;

namespace Shared.Models
{
    /// <summary>
    /// Holds the supplement and correction choices for an estimate in an IXm8State. Derived flags
    /// decide which reason lists and which onsite option are enabled. SetReasons fills the two
    /// reason collections from profile lists through callbacks, translating each distinct code for
    /// display. A static method asks the project API whether a supplement or correction is needed.
    /// GetSupplementInfo packs the current choices into a result object.
    /// </summary>
    public class SupplementCorrectionModel
    {
        public IXm8State Xm8State { get { return _xm8State; } }
        Ixrerio.Interface.ITables.IXm8State _xm8State;
        Ixrerio.Interface.ITables.Translator _translator;

        public bool Supplement { get; set; }
        public bool Corrected { get; set; }
        public bool InProgress { get; set; }
        public bool Completed { get; set; }
        public bool OnSiteInspection { get; set; }
        public string SuppReason { get; set; }
        public string CorrReason { get; set; }
        public bool ShowReasons { get; set; }
        public bool ShowOnsite { get; set; }
        public bool ShowSuppCorr { get; set; }

        public ObservableCollection<string> ReasonsSupp { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> ReasonsCorr { get; } = new ObservableCollection<string>();

        /// <summary>
        /// The enablement flags build on each other. ShowSupp needs ShowSuppCorr and Supplement.
        /// SuppReasonsEnabled also needs ShowReasons and a non-empty reason list. OnSiteEnabled
        /// then also needs ShowOnsite.
        /// </summary>
        public bool ShowSupp { get { return ShowSuppCorr && this.Supplement; } }
        public bool ShowCorr { get { return ShowSuppCorr && this.Corrected; } }
        public bool SuppReasonsEnabled { get { return ShowReasons && ShowSupp && ReasonsSupp?.Count > 0; } }
        public bool CorrReasonsEnabled { get { return ShowReasons && ShowCorr && ReasonsCorr?.Count > 0; } }
        public bool OnSiteEnabled { get { return ShowOnsite && ShowSupp && SuppReasonsEnabled; } }
        /// <summary>
        /// True when either reason is set, without regard to which of Supplement or Corrected is
        /// chosen.
        /// </summary>
        public bool ReasonSet { get { return (!String.IsNullOrEmpty(CorrReason) || !String.IsNullOrEmpty(SuppReason)); } }

        public SupplementCorrectionModel(IXm8State xm8State)
        {
            _xm8State = xm8State;
            // Uses the state's own Translator when it has one, otherwise builds a new one over the
            // same state.
            _translator = _xm8State.Translator ?? new Ixrerio.Interface.ITables.Translator(_xm8State);
        }

        /// <summary>
        /// When the state has no profile-list table, the callback still runs, with an empty list.
        /// </summary>
        void GetListAsync(ProfileListType type, Action<IEnumerable<ProfileListsSelectionItem>> onComplete)
        {
            var table = _xm8State.CoreTables?.ProfileLists;
            if (table != null)
            {
                table.GetSelectionItemsAsync(type, onComplete);
            }
            else
            {
                SysAction.RunAction(onComplete, new List<ProfileListsSelectionItem>());
            }
        }

        /// <summary>
        /// Does nothing unless ShowReasons is set. The collections are not cleared first, so each
        /// call appends entries again. Duplicate codes within one list are added once.
        /// </summary>
        public void SetReasons()
        {
            if (ShowReasons)
            {
                GetListAsync(ProfileListType.SupplementReasonList, (suppList) =>
                suppList.Select(x => x.Code).Distinct().ForEach((code) => ReasonsSupp.Add(_translator.SuppReasonsDescToDisplay(code))));

                GetListAsync(ProfileListType.CorrectionReasonList, (corrList) =>
                corrList.Select(x => x.Code).Distinct().ForEach((code) => {

                    // Correction codes are also translated through SuppReasonsDescToDisplay.
                    ReasonsCorr.Add(_translator.SuppReasonsDescToDisplay(code));
                }));
            }
        }

        /// <summary>
        /// Never throws for request failures. A NetworkTaskException gets its own mapped message,
        /// and any other exception gets a fixed message. Both are returned with the exception
        /// inside the result.
        /// </summary>
        public static async Task<SupplementCorrectionNeededResult> IsSupplementCorrectionNeededAsync(EstimatePrimaryKey estKey)
        {
            var api = NetworkApi.Resolve<IProjectApi>();
            var result = new SupplementCorrectionNeededResult();
            try
            {
                result.IsSupplementCorrectionNeeded = await api.Execute(x => x.IsSupplementCorrectionNeeded(estKey.ProjectID));
            }
            catch (NetworkTaskException ex)
            {
                result.ErrorMessage = NetworkTaskException.GetMessageForNetworkError(ex.Error);
                result.Exception = ex;
            }
            catch (Exception ex)
            {
                result.ErrorMessage = RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_SUPPLEMENT_CORRECTION_NEEDED;
                result.Exception = ex;
            }

            return result;
        }

        /// <summary>
        /// Reason is SuppReason when Supplement is set and CorrReason otherwise, but only if
        /// ReasonSet is true. Example: Supplement false, SuppReason "X" and CorrReason null gives a
        /// null reason. Confirmed always starts as false.
        /// </summary>
        public SupplementCorrectionInfo GetSupplementInfo()
        {
            return new SupplementCorrectionInfo
            {
                IsSupplement = Supplement,
                Reason = (ReasonSet) ? (Supplement) ? SuppReason : CorrReason : string.Empty,
                IsOnsite = OnSiteInspection,
                IsPrintedOnsite = OnSiteInspection,
                Confirmed = false
            };
        }
    }
}
