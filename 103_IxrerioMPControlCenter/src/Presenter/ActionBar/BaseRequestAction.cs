/*
 * Sends roof-measurement or property-data requests to providers for the selected projects.
 * DoRequest chains callbacks: it checks the XactNet address, copies the state for the first row's
 * profile, fetches the providers, and then ShowRoofMeasureNote opens the note dialog on the first
 * project's estimate. When the dialog closes with a positive result, CreateRoofRequestsAsync sends
 * one request per selected row and merges the responses. FinishedCreatingRoofRequest then turns
 * those responses into a results dialog. The dialog presenter is kept in a field so the close
 * handler can unsubscribe from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Models;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    public abstract class BaseRequestAction : BaseActionBarAction
    {
        /// <summary>
        /// This holds the dialog opened by ShowRoofMeasureNote, so OnNotePresenterClosedAsync can
        /// detach its handler from the same instance.
        /// </summary>
        private RoofRequestNotePresenter _notePresenter;

        // Passed In:
        public Action<RoofRequestNotePresenter> ShowRequestView;
        public Action<MultResultsLogPresenter> ShowRequestResultDialog;

        // Created:
        protected RoofMeasurementCommand RoofingMeasurementCommand;
        protected RoofMeasurementCommand PropertyDataCommand;

        /// <summary>
        /// The whole request runs on one profile-specific state copy, so every selected row must
        /// share the first row's profile code. A missing or empty selection returns false.
        /// </summary>
        protected override bool IsAllowed()
        {
            List<ProjectGridRow> selectedProjects = GetSelectedItems?.Invoke();
            if (selectedProjects == null || selectedProjects.Count == 0)
            {
                return false; // Hide 
            }

            string code = selectedProjects[0].ProfileCode;
            return selectedProjects.All(i => i.ProfileCode == code);
        }

        /// <summary>
        /// property picks property-data instead of roof-measurement titles and providers. Each
        /// failed step shows an error and ends the chain, so the dialog opens only after every
        /// earlier step succeeds.
        /// </summary>
        protected void DoRequest(bool property)
        {
            List<ProjectGridRow> selectedProjects = GetSelectedItems?.Invoke();
            if (selectedProjects == null || selectedProjects.Count == 0)
            {
                return;
            }

            // A read failure and an empty address both stop the request before any profile switch
            // starts.
            string xnetAddress = IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out bool readFailed);
            if (readFailed || string.IsNullOrEmpty(xnetAddress))
            {
                ShowMessage?.Invoke(MessageType.Error, RS.EW2_NO_XNET_ADDR, null, MessageBoxAutoId.Request_Data_Results);
                return;
            }

            ProjectGridRow selectedProject = selectedProjects[0];
            // Only the first row's profile is used, which matches IsAllowed keeping all rows on
            // one profile. A non-empty reason means the copy failed.
            Xm8State.ChangeProfileAsCopyAsync(selectedProject.ProfileCode, (stateCopy, reason) =>
            {
                if (!string.IsNullOrEmpty(reason))
                {
                    ShowMessage?.Invoke(MessageType.Error, reason, null, MessageBoxAutoId.Request_Data_Results);
                    return;
                }

                stateCopy.GetRoofProviderCodesAsync(property, (roofCodes, defaultProvider) =>
                {
                    // An empty provider list stops here with a message, so the dialog never opens
                    // with no provider to pick.
                    if (roofCodes.Count < 1)
                    {
                        ShowMessage?.Invoke(MessageType.Error, RS.PROJ_UI_AERIAL_PROVIDERS_NOT_AVAILABLE,
                            null, MessageBoxAutoId.ControlCenter_LocalProjectsView_ProviderNotAvailable);
                        return;
                    }

                    IXm8State profileSpecificState = stateCopy as IXm8State;
                    ShowRoofMeasureNote(property, roofCodes, profileSpecificState);
                });
            });
        }

        /// <summary>
        /// The selection is read again when this callback runs, so it uses the rows selected at
        /// that moment. A null selection, an empty one or a null first row exits without a message.
        /// </summary>
        private void ShowRoofMeasureNote(bool isProperty, List<MsrProviderDoc> providers,
            IXm8State profileSpecificState)
        {
            List<ProjectGridRow> selectedProjects = GetSelectedItems?.Invoke();
            ProjectGridRow selectedProject = null;

            if (selectedProjects == null)
            {
                return;
            }

            int projCount = selectedProjects.Count;
            if (projCount > 0)
            {
                selectedProject = selectedProjects[0];
            }

            if (selectedProject == null)
            {
                return;
            }

            string projCode = selectedProject.ProjectCode;
            string profileCode = selectedProject.ProfileCode;
            EstData estData = new EstData(profileSpecificState);
            // Only the first project's estimate supplies the dialog's address and contact. When
            // the load fails, no dialog appears and reason is not shown.
            Xm8State.Xm8Tables.Estimate.SelectDocAsync(projCode, estData.EstimateDoc, profileCode, true,
                (result, doc, reason) =>
                {
                    if (result)
                    {
                        RoofRequestNoteModel roofModel = new RoofRequestNoteModel(profileSpecificState)
                        {
                            Title = isProperty ? RS.PROPERTY_DATA_REQUEST_TITLE : RS.ROOF_MEASUREMENT_REQUEST_TITLE,
                            SubHeader = RS.ROOF_MEASUREMENT_REQUEST,
                            NoteLabel = RS.NOTE_INSTRUCTION_FOR_ROOF_MSR_REQ,
                            Providers = providers,
                            IsProperty = isProperty
                        };
                        // This passes whether more than one project is selected, along with the
                        // loaded estimate.
                        roofModel.LoadAddressAndContact(projCount > 1, estData);
                        _notePresenter = new RoofRequestNotePresenter(roofModel);
                        // The handler is attached before the view is shown, and
                        // OnNotePresenterClosedAsync detaches it once the dialog closes with a
                        // positive result.
                        _notePresenter.WindowClosedEvent += OnNotePresenterClosedAsync;
                        ShowRequestView?.RunAction(_notePresenter);
                    }

                    return;
                });
        }

        /// <summary>
        /// This is async void because it serves as an event handler. A dialog closed with
        /// DialogResult false returns before any request is built.
        /// </summary>
        private async void OnNotePresenterClosedAsync(RoofRequestNoteModel model)
        {
            if (!model.DialogResult)
            {
                return;
            }

            _notePresenter.WindowClosedEvent -= OnNotePresenterClosedAsync;
            await CreateRoofRequestsAsync(model.IsProperty, model.Note, model.SelectedProvider.ProviderCode,
                model.SelectedProvider.AllowNonAssignment, model.Address, model.GetContactDoc(), model.Xm8State,
                model.ClaimNumber);
        }

        /// <summary>
        /// The selected rows are processed in turn, and each request is awaited before the next
        /// starts. Every response is folded into one MeasurementRequestResponse, which starts from
        /// zero.
        /// </summary>
        private async Task CreateRoofRequestsAsync(bool isProperty, string note, string providerCode, bool allowNonAsgn,
            AddressDoc address, ContactDoc contact, IXm8State state, string claimNumberBackup)
        {
            List<ProjectGridRow> selectedProjects = GetSelectedItems?.Invoke();
            // Non-assignment is allowed only when the chosen provider permits it and the state
            // also grants AM_MSR_REQ_ASSGN.
            allowNonAsgn = allowNonAsgn && state.IsAvailable(AvailableEnum.AM_MSR_REQ_ASSGN);
            MeasurementRequestResponse response = new MeasurementRequestResponse(0);
            if (selectedProjects != null)
            {
                foreach (var selectedProject in selectedProjects)
                {
                    string projCode = selectedProject.ProjectCode;
                    // GetEstData reads through the base Xm8State, not through the profile copy
                    // passed in as state.
                    EstData estData = GetEstData(selectedProject.ProfileCode, projCode);
                    string claimNum = selectedProject.ClaimNumber;
                    // A row with a blank or whitespace claim number falls back to the claim number
                    // entered in the dialog.
                    if (string.IsNullOrWhiteSpace(claimNum))
                    {
                        claimNum = claimNumberBackup;
                    }

                    MeasurementRequestModel request = new MeasurementRequestModel(estData, isProperty, providerCode,
                        allowNonAsgn,
                        claimNum, note, this);

                    string transId = estData.EstimateDoc.XNetInfo.TransactionID;
                    MeasurementRequestResponse resp =
                        await request.CreateRoofRequestAsync(projCode, transId, selectedProject.ProjectType, address,
                            contact);
                    response.CombineResponses(resp);
                }
            }

            // This is reached even when the selection is null, with the empty starting response.
            FinishedCreatingRoofRequest(response);
        }

        /// <summary>
        /// When there are no result strings, no dialog is shown at all.
        /// </summary>
        private void FinishedCreatingRoofRequest(MeasurementRequestResponse response)
        {
            if (response.ResultStrings.Count > 0)
            {
                string log = string.Empty;

                // This will be a combination of 
                //     (projCode-notAgreed / projCode-orderedByOther / projCode-orderFailed / projCode-addrEmpty) on the left
                // And one of the valid return from the provider on the right
                // Could be a length of 0 if failed from the beginning for not having free credits or the request fails
                List<TaskResult> results = new List<TaskResult>();

                foreach (string result in response.ResultStrings)
                {
                    // A string such as "P1:done" becomes TaskResult("P1", "done"). A string with
                    // no colon, or with more than one, keeps the whole text on the left and an
                    // empty right side.
                    string[] parts = result.Split(':');
                    if (parts.Length == 2)
                    {
                        results.Add(new TaskResult(parts[0], parts[1]));
                    }
                    else
                    {
                        results.Add(new TaskResult(result, string.Empty));
                    }
                }

                // XactNet is refreshed and the outbox count is logged only when at least one
                // request counted as good. Otherwise the log stays empty.
                if (response.TotalGoodItems > 0)
                {
                    JalterelMessage.Instance().RefreshXactNet();
                    log = RS.ROOF_MEASUREMENT_OUTBOX(response.TotalGoodItems);
                }

                ShowResult(RS.GLOBAL_ROOF_MEASUREMENT_REQUEST, string.Empty, results, log);
            }
        }

        /// <summary>
        /// msg is placed in the model's Log. Without a ShowRequestResultDialog delegate, the
        /// presenter is built but never shown.
        /// </summary>
        private void ShowResult(string title, string subTitle, List<TaskResult> results, string msg)
        {
            MultResultsLogPresenter presenter =
                new MultResultsLogPresenter(new MultResultsLogModel(title, subTitle, Xm8State)
                {
                    Results = results,
                    Log = msg
                });
            ShowRequestResultDialog?.Invoke(presenter);
        }
    }
}
