/*
 * Lets a user mark a project change as a supplement or a correction, pick one reason from the
 * profile's matching list and optionally flag an on-site inspection, then sends the result to the
 * project service. The constructor reads both reason lists while temporarily switched to the
 * requested profile, turning each reason into an unchecked list item. The selection setters keep
 * the two modes mutually exclusive, and picking a row unchecks the other rows. SendReasonToCloud
 * builds an EstChangeDoc and starts an upload; on success it calls back through
 * RequestProjectHandler or ProjectActivityHandler, and failures are published as a
 * ProjectErrorMessage.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data.XactNet;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Messages;
using Shared.Util;
using TinyMessenger;
using Jalterel.Core.Project;
using Shared.Res;
using Ixrerio.Busi.ProjReprice;
using Shared.Data;
using Shared.Interfaces;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using System.Linq;
using Shared.Logging;
using Shared.Networking.Bridge;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Ixrerio.Busi;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
    public class SupplementModel : BaseNetworkModel
    {

        /// <summary>
        /// Display items for the supplement reasons, one per non-null entry of _supplements and in
        /// the same order; ReasonsCorr mirrors this for corrections.
        /// </summary>
        private readonly ObservableCollection<SupplementItemModel> ReasonsSupp;
        private readonly ObservableCollection<SupplementItemModel> ReasonsCorr;
        /// <summary>
        /// Both flags start false, so until a setter runs neither mode is selected and saving is
        /// refused.
        /// </summary>
        private bool _supplementSelected;
        private bool _correctionSelected;

        /// <summary>
        /// When set, a successful send releases the project status instead of requesting a new
        /// estimate; the flag is cleared after the first such release.
        /// </summary>
        private bool _isBreakStatus;

        public bool ShouldShowReasons { get; private set; }

        public bool ShouldShowOnsite { get; private set; }
        public bool OnSiteInspection { get; set; }

        /// <summary>
        /// Setting either mode flag forces the other to the opposite value, so setting this to
        /// false selects correction.
        /// </summary>
        public bool IsSupplementSelected
        {
            set
            {
                _supplementSelected = value;
                _correctionSelected = !_supplementSelected;
                if (ShouldShowReasons)
                {
                    // Passing -1 clears every check in the list of the mode not now selected:
                    // choosing supplement unchecks all corrections, and choosing correction
                    // unchecks all supplements and turns the on-site toggle off.
                    ToggleCheckedStateOff(-1);
                }
            }

            get { return _supplementSelected; }
        }
        public bool IsCorrectionSelected
        {
            set
            {
                _correctionSelected = value;
                _supplementSelected = !_correctionSelected;
                if (ShouldShowReasons)
                {
                    ToggleCheckedStateOff(-1);
                }
            }

            get { return _correctionSelected; }
        }

        public bool DataCanBeSaved { get => CanDataBeSaved(); }


        /// <summary>
        /// Counts only the current mode's list, not the on-site row, and gives 0 while neither mode
        /// is selected.
        /// </summary>
        public int GetReasonsCount
        {
            get
            {
                if (IsSupplementSelected)
                {
                    return ReasonsSupp.Count;
                }
                if (IsCorrectionSelected)
                {
                    return ReasonsCorr.Count;
                }
                return 0;
            }
        }

        private List<ProfileListsSelectionItem> _supplements;
        private List<ProfileListsSelectionItem> _corrections;
        public string ProfileCode { get; private set; }
        public string ProjectCode { get; private set; }
        public string ProjectGUID { get; private set; }
        public string PriceListCode { get; private set; }

        /// <summary>
        /// Raised only after a successful send: RequestProjectHandler gets project GUID, project
        /// code and profile code, ProjectActivityHandler gets the GUID and false; either may be
        /// left null.
        /// </summary>
        public System.Action<string, string, string> RequestProjectHandler;
        public System.Action<string, bool> ProjectActivityHandler;

        /// <summary>
        /// The reason lists are filled here from xm8State, which is not kept afterwards.
        /// </summary>
        public SupplementModel(IXm8State xm8State, IPreferences preferences, string projectCode, string profileCode, string projectID, string priceListCode = null, bool isbreakStatus = false) : base(preferences)
        {
            ProjectCode = projectCode;
            ProfileCode = profileCode;
            ProjectGUID = projectID;
            PriceListCode = priceListCode;
            _isBreakStatus = isbreakStatus;
            ReasonsSupp = new ObservableCollection<SupplementItemModel>();
            ReasonsCorr = new ObservableCollection<SupplementItemModel>();
            LoadData(xm8State, profileCode);
        }

        public SupplementItemModel GetSupplementItemModel(int section, int row)
        {
            if (IsSupplementSelected)
            {
                // With on-site shown, section 0 is the on-site toggle and reasons live in section
                // 1; a fresh toggle item is built on every call from the current OnSiteInspection
                // value.
                if (section == 0 && ShouldShowOnsite)
                {
                    return new SupplementItemModel(SupplementItemModelType.ToggleSwitch, string.Format("{0}:", RS.ONSITE_INSPECTION), OnSiteInspection);
                }
                // Rows index straight into the list whatever the section; a row past the end
                // yields null rather than throwing.
                if (row >= ReasonsSupp.Count)
                {
                    return null;
                }
                return ReasonsSupp[row];

            }
            if (IsCorrectionSelected)
            {
                if (row >= ReasonsCorr.Count)
                {
                    return null;
                }
                return ReasonsCorr[row];
            }
            return null;
        }

        /// <summary>
        /// Checks the picked item, then unchecks the rest of the current list so one reason stays
        /// chosen. Example: in supplement mode without on-site, picking row 2 of four checks row 2
        /// and clears rows 0, 1 and 3.
        /// </summary>
        public void UpdateSelectedSupplementItem(int section, int row)
        {
            var item = GetSupplementItemModel(section, row);
            if (item != null)
            {
                item.CheckedState = true;
            }
            ToggleItemsCheckedStateOff(section, row);
        }

        public string GetSupplementSectionTitle(int section)
        {
            var title = RS.LBL_REASONS;
            // Supplement mode puts the reasons header on section 1 when the on-site section comes
            // first, else on section 0; correction always uses section 0, and any other section
            // gets an empty title.
            if (IsSupplementSelected && ((!ShouldShowOnsite && section == 0) || ((ShouldShowOnsite && section == 1))))
            {
                return title;
            }
            if (IsCorrectionSelected && section == 0)
            {
                return title;
            }
            return string.Empty;
        }

        public bool SendReasonToCloud()
        {
            // Returns false without sending when no mode is chosen or, with reasons shown, no
            // reason in the current list is checked.
            if (!CanDataBeSaved())
            {
                return false;
            }
            EstChangeDoc data = GetSavedData();
            // The upload runs in an async void method, so true only means it was started; the
            // outcome arrives through the handlers or a published error message.
            SendSavedEstChangedDoc(data, ProjectGUID);
            return true;
        }

        private async void SendSavedEstChangedDoc(EstChangeDoc doc, string projectID)
        {
            try
            {
                INetworkErrorBridge<IProjectApi> networkErrorBridge = NetworkApi.Resolve<IProjectApi>();
                byte[] bytes = null;
                // Serializes the document into bytes; if that fails nothing is uploaded and the
                // completion step gets false, which raises no callback and no error message.
                bool success = doc.Save(ref bytes, false);
                if (success)
                {
                    var response = await networkErrorBridge.Execute(api => { return api.SupplementCorrection(projectID, bytes); });
                    // Any non-empty error message from the server counts as a failure; it stops
                    // the follow-up handlers and is published as the project's error message.
                    success = string.IsNullOrEmpty(response.ErrorMessage);
                    if (!success)
                    {
                        HandleProjectErrorMessage(projectID, response.ErrorMessage);
                    }
                }
                this.SupplementSendCompleted(success);
            }
            catch (NetworkTaskException e)
            {
                LogException("SupplementalModel NetworkTaskException: ", e);
                this.HandleDownloadError(e);
            }
            catch (System.Exception e)
            {
                var message = string.Format("SupplementalModel Exception, ERROR DISPLAYED TO USER: {0}", e.Message);
                LogException(message, e);
                HandleProjectErrorMessage(this.ProjectGUID, e.Message);
            }
        }

        private void LogException(string message, System.Exception e)
        {
            IoC.IoCContainer.Instance.Resolve<IMobileLogger>().LogException(e);
        }

        private void SupplementSendCompleted(bool success)
        {
            if (success)
            {
                // A pending status break takes priority over an estimate request; once
                // BreakProjectStatus clears the flag, a later successful send requests the
                // estimate instead.
                if (_isBreakStatus)
                {
                    BreakProjectStatus();
                }
                else
                {
                    RequestEstimate();

                }
            }
        }

        private void BreakProjectStatus()
        {
            _isBreakStatus = false;
            ProjectActivityHandler?.Invoke(ProjectGUID, false);
        }


        private void RequestEstimate()
        {
            this.RequestProjectHandler?.Invoke(ProjectGUID, ProjectCode, ProfileCode);
        }
        /// <summary>
        /// Unhandled, RegLimit and ServerError get the standard message for their type, UnknownHost
        /// keeps the exception's own message, and any other error type publishes nothing.
        /// </summary>
        private void HandleDownloadError(NetworkTaskException e)
        {
            switch (e.Error)
            {
                case NetworkTaskException.ErrorType.Unhandled:
                case NetworkTaskException.ErrorType.RegLimit:
                case NetworkTaskException.ErrorType.ServerError:
                    HandleProjectErrorMessage(this.ProjectGUID, NetworkTaskException.GetMessageForNetworkError(e.Error), e);
                    break;
                case NetworkTaskException.ErrorType.UnknownHost:
                    HandleProjectErrorMessage(this.ProjectGUID, e.Message, e);
                    break;
            }
        }
        protected void HandleProjectErrorMessage(string projectGuid, string message, NetworkTaskException exception = null)
        {
            // Makes sure the messenger hub is registered before resolving it; publishing is
            // asynchronous, so this may return before subscribers run.
            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            var messenger = IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            ProjectErrorMessage projectError = new ProjectErrorMessage(this, message)
            {
                ProjectGuid = projectGuid,
                ProcessException = exception
            };
            messenger.PublishAsync(projectError);
        }

        private void LoadData(IXm8State xm8State, string profileCode)
        {
            string errMsg;
            // Everything is read while switched to the requested profile, and the state is
            // switched back to its original profile afterwards; no switch happens when the two
            // already match.
            var currentProfile = xm8State.ProfileCode;
            if (currentProfile != profileCode)
            {
                xm8State.ChangeProfile(profileCode, out errMsg);
            }
            ShouldShowReasons = xm8State.IsAvailable(AvailableEnum.SuppCorReasons);
            ShouldShowOnsite = xm8State.IsAvailable(AvailableEnum.PricelistOnSite);

            ShouldShowReasons = true;
            ShouldShowOnsite = true;
            OnSiteInspection = false;

            LoadReasons(xm8State);
            if (currentProfile != profileCode)
            {
                xm8State.ChangeProfile(currentProfile, out errMsg);
            }
        }


        private void LoadReasons(IXm8State xm8State)
        {
            // Without core tables both display lists stay empty and the raw lists stay null.
            if (!ShouldShowReasons || xm8State.CoreTables == null)
            {
                return;
            }
            IProfileLists profileLists = xm8State.CoreTables.ProfileLists;
            _supplements = profileLists.GetSelectionItems(xm8State.ProfileCode, ProfileListType.Supps);
            TranslatedReasons(xm8State, _supplements);
            LoadSupplementItems(_supplements, ReasonsSupp);

            _corrections = profileLists.GetSelectionItems(xm8State.ProfileCode, ProfileListType.Corrs);
            TranslatedReasons(xm8State, _corrections);
            LoadSupplementItems(_corrections, ReasonsCorr);
        }

        private void TranslatedReasons(IXm8State xm8State, List<ProfileListsSelectionItem> reasons)
        {
            // Overwrites each reason's Desc in place: under en-US the code itself becomes the
            // description, otherwise the translator's display text for the code, using a
            // Translator built from the state when none is set.
            foreach (var reason in reasons)
            {
                if (reason != null)
                {
                    if (xm8State.CultureCode != "en-US")
                    {
                        reason.Desc = (xm8State.Translator ?? new Ixrerio.Interface.ITables.Translator(xm8State)).SuppReasonsDescToDisplay(reason.Code);
                    }
                    else
                    {
                        reason.Desc = reason.Code;
                    }
                }
            }
        }


        private void LoadSupplementItems(List<ProfileListsSelectionItem> reasons, ObservableCollection<SupplementItemModel> targetItems)
        {
            // Clearing first makes a reload replace rather than append. Null reasons are skipped,
            // so rows can differ from source positions, e.g. [A, null, B] gives rows A and B;
            // matching back to a code therefore goes by description, not index.
            targetItems.Clear();
            foreach (var reason in reasons)
            {
                if (reason != null)
                {
                    targetItems.Add(new SupplementItemModel(SupplementItemModelType.Check, reason.Desc, false));
                }
            }
        }

        /// <summary>
        /// Clears the other checks in the current list after a pick, except when the row is past
        /// the end or, in supplement mode with on-site shown, the pick was the section 0 toggle.
        /// </summary>
        private void ToggleItemsCheckedStateOff(int section, int row)
        {
            if (IsSupplementSelected)
            {
                if (row >= ReasonsSupp.Count)
                {
                    return;
                }
                if (section == 0 && ShouldShowOnsite)
                {
                    //Onsite switch was selected, no need to toggle off row 0 items in other list
                    return;
                }
            }
            else if (IsCorrectionSelected)
            {
                if (row >= ReasonsCorr.Count)
                {
                    return;
                }
            }

            ToggleCheckedStateOff(row);
        }

        /// <summary>
        /// With row -1 the list of the unselected mode is cleared entirely; with a real row the
        /// current list is cleared except that row, since x is never -1. Correction mode also turns
        /// the on-site toggle off in both cases.
        /// </summary>
        private void ToggleCheckedStateOff(int row = -1)
        {
            ObservableCollection<SupplementItemModel> ToggleOff = null;

            if (IsSupplementSelected)
            {
                ToggleOff = (row == -1) ? ReasonsCorr : ReasonsSupp;
            }
            else if (IsCorrectionSelected)
            {
                ToggleOff = (row == -1) ? ReasonsSupp : ReasonsCorr;
                if (ShouldShowOnsite)
                {
                    OnSiteInspection = false;
                }
            }

            if (ToggleOff == null)
            {
                return;
            }
            int count = ToggleOff.Count;
            for (int x = 0; x < count; x++)
            {
                if (x != row)
                {
                    if (ToggleOff[x] != null)
                    {
                        ToggleOff[x].CheckedState = false;
                    }
                }
            }
        }

        private string GetSelectedReasonCode()
        {
            if (!ShouldShowReasons)
            {
                return string.Empty;
            }
            string desc = GetSelectedReason();
            return GetMatchedSelectedCode(desc);
        }

        /// <summary>
        /// Maps the checked description to the code of the first raw entry with that exact Desc;
        /// with duplicate descriptions the first code wins, and with no match, such as an empty
        /// string, the description itself is returned.
        /// </summary>
        private string GetMatchedSelectedCode(string desc)
        {
            List<ProfileListsSelectionItem> selectionItems = IsSupplementSelected ? _supplements : _corrections;
            foreach (var profileListsSelectionItem in selectionItems)
            {
                if (profileListsSelectionItem != null && profileListsSelectionItem.Desc == desc)
                {
                    return profileListsSelectionItem.Code;
                }
            }
            return desc;
        }

        private string GetSelectedReason()
        {
            return GetSelectedReason(IsSupplementSelected ? ReasonsSupp : ReasonsCorr);
        }

        /// <summary>
        /// Returns the description of the first checked item, or an empty string when none is
        /// checked.
        /// </summary>
        private string GetSelectedReason(ObservableCollection<SupplementItemModel> reasons)
        {
            if (reasons == null)
            {
                return string.Empty;
            }
            foreach (SupplementItemModel suppItemMdl in reasons)
            {
                if (suppItemMdl != null && suppItemMdl.CheckedState)
                {
                    return suppItemMdl.Description;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reason and on-site flag are written only when reasons are shown, and the on-site flag
        /// only when that option is shown; Confirmed is set to false.
        /// </summary>
        private EstChangeDoc GetSavedData()
        {
            if (!CanDataBeSaved())
            {
                return null;
            }
            EstChangeDoc doc = new EstChangeDoc
            {
                ChangeType = IsSupplementSelected ? EstChangeType.Supplement : EstChangeType.Correction
            };
            if (ShouldShowReasons)
            {

                doc.Reason = GetSelectedReasonCode();

                if (ShouldShowOnsite)
                {
                    doc.IsOnsite = OnSiteInspection;
                }
            }
            doc.Confirmed = false;
            return doc;
        }

        /// <summary>
        /// Without reasons any chosen mode is enough; with reasons the current list needs a checked
        /// item, which also means LoadReasons got past its early return, so the raw list used for
        /// code matching is loaded.
        /// </summary>
        private bool CanDataBeSaved()
        {
            if (!ShouldShowReasons)
            {
                return IsSupplementSelected || IsCorrectionSelected;
            }
            if (IsSupplementSelected)
            {
                foreach (SupplementItemModel suppItemMdl in ReasonsSupp)
                {
                    if (suppItemMdl != null && suppItemMdl.CheckedState)
                    {
                        return true;
                    }
                }
            }
            else if (IsCorrectionSelected)
            {
                foreach (SupplementItemModel suppItemMdl in ReasonsCorr)
                {
                    if (suppItemMdl != null && suppItemMdl.CheckedState)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
