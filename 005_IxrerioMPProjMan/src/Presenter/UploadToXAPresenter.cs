/*
 * Drives a dialog that sends schedule output to LordeVexUploading.UploadToLordeVex. The caller
 * wires the action fields and calls Initialized to preselect an assignment; the send command then
 * optionally builds schedule detail presenters and a Gantt chart PDF before uploading. Selection
 * state lives in the model's UploadToXAData, which the selection properties read and write
 * through. Changing the assignment or either include flag recomputes IsSendAllowed, which becomes
 * true only when an assignment is chosen and at least one output is included. Estimate lookups and
 * profile switches are asynchronous and report back through callbacks that update IsBusy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using System.Windows;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Data.Res;
using Core.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class UploadToXAPresenter : PresenterDialog<UploadToXAModel>
    {
        /// <summary>
        /// Set by the view to show the assignment picker; when null, the picker presenter is built
        /// but not shown.
        /// </summary>
        public Action<UploadAssignmentSLManagerPresenter> ShowUploadAssignmentDialog;
        /// <summary>
        /// Receives one presenter per schedule when schedule details are included; when null, the
        /// built list is dropped.
        /// </summary>
        public Action<List<ScheduleListPresenter>> CreateScheduleDetails;
        /// <summary>
        /// Receives an error flag and the message to show after an upload attempt.
        /// </summary>
        public Action<bool, string> ShowInfo;

        private bool _isBusy;
        private string _busyContent;
        private bool _isSendAllowed;

        [NotNull]
        public ICommand SendCommand { get; set; }
        [NotNull]
        public ICommand CancelCommand { get; set; }
        [NotNull]
        public ICommand ShowUploadAssignment { get; set; }

        public UploadToXAPresenter([NotNull] UploadToXAModel model)
            : base(model)
        {
            SendCommand = new RelayCommand(OnSendCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
            ShowUploadAssignment = new RelayCommand(OnShowUploadAssignment);
        }
        public override void Initialized()
        {
            SetDefaultAssignment();
        }

        /// <summary>
        /// Builds the outputs before uploading, because the upload takes the Gantt PDF's file name;
        /// fileName stays empty when no chart is requested. A non-empty reason from the upload
        /// means failure and leaves the dialog open, while success closes it with DialogResult
        /// true.
        /// </summary>
        void OnSendCommand()
        {
            if (IncludeScheduleDetails)
            {
                List<ScheduleListPresenter> scheduleDetails = new List<ScheduleListPresenter>();
                foreach (ScheduleDoc details in _model.Schedules)
                {
                    scheduleDetails.Add(new ScheduleListPresenter(new ScheduleListModel(_model.Xm8State, details, _model.ResourceDoc, _model.DaysDoc,ScheduleMode.Schedule, false)));
                }

                if (CreateScheduleDetails != null)
                    CreateScheduleDetails(scheduleDetails);
            }

            string fileName = string.Empty;
            if (IncludeGanttChart)
            {
                GanttChartPrinting ganttChartPrinting = new GanttChartPrinting();
                GanttChartHelper chart;
                fileName = ganttChartPrinting.CreateGanttChartAndPDF(_model.Xm8State, UploadToXAData, out chart);
            }


            string reason = LordeVexUploading.UploadToLordeVex(UploadToXAData, fileName, _model.Xm8State);

            bool isError = !string.IsNullOrEmpty(reason);

            if (ShowInfo != null)
                ShowInfo(isError, isError ? reason : RS.PRINT_UI_UPLOAD_COMPLETE);

            if (!isError)
            {
                DialogResult = true;
                CloseWindow();
            }
        }
        void OnCancelCommand()
        {
            DialogResult = false;
            CloseWindow();
        }

        /// <summary>
        /// Collects every imported estimate across the schedules and queries each one
        /// asynchronously. The first callback whose result has an assignment name switches the
        /// profile and selects that estimate. IsBusy clears when the callback count reaches the
        /// number of queries, or at once when there is nothing to query.
        /// </summary>
        void SetDefaultAssignment()
        {
            if (_model.Schedules == null) return;

            bool assignmentFound = false;

            var importedEstDocs = new List<ImportedEstDoc>();
            IsBusy = true;

            foreach (ScheduleDoc doc in _model.Schedules)
            {
                // A null schedule ends the method before any query is issued.
                if (doc == null) return;
                foreach (ImportedEstDoc item in doc.ImportedEstimates)
                   importedEstDocs.Add(item);   
            }

            int totalCallsReturned = 0;


            foreach (ImportedEstDoc doc in importedEstDocs)
            {
                _model.Xm8State.Xm8Tables.Estimate.GetAsync(doc.Name, doc.Profile,
                 (worked, result) =>
                 {
                     // The counter and the found flag are shared by all callbacks, so the first
                     // match to return wins whatever the query order. With three estimates, IsBusy
                     // clears when whichever callback comes third raises the counter to 3.
                     totalCallsReturned++;
                   
                     if (result != null && !string.IsNullOrEmpty(result.AssignmentName))
                         if (!assignmentFound)
                         {
                             ChangeProfile(doc.Profile);
                             SelectedAssignment = doc.Name;
                             SelectedProfileCode = doc.Profile; 
                             assignmentFound = true;
                         }

                     if (totalCallsReturned == importedEstDocs.Count)
                         IsBusy = false;
                 }
                 );
            }
            if (importedEstDocs.Count == 0)
                IsBusy = false;

        }
        /// <summary>
        /// Switches the active profile only when it differs from the current one; the completion
        /// message is ignored and nothing waits for the switch.
        /// </summary>
        void ChangeProfile([NotNull]string profileCode)
        {
            if (profileCode != _model.Xm8State.ProfileCode)
            {
                _model.Xm8State.ChangeProfileAsync(profileCode,
                    (message) =>
                    {
                    }
                    );
            }
        }


        /// <summary>
        /// Turns off the estimate table's filter to fetch all selection items. It builds one row,
        /// with the profile's display name, for each item that has an assignment name, then hands
        /// an initialized picker presenter to the view. The previous filter setting is restored
        /// inside the callback, and only when a result arrived.
        /// </summary>
        [NotNull]
        public void OnShowUploadAssignment()
        {
            var rows = new List<AssignmentRow>();
            var xactEstTable = _model.Xm8State.Xm8Tables.Estimate;


            bool previousTableFilterValue = xactEstTable.Filter;

            IsBusy = true;
            xactEstTable.Filter = false;

            xactEstTable.GetFilterSelectionItemsAsync(result =>
            {
                IsBusy = false;
                // The result is copied into a list before it is iterated; a null result builds no
                // rows and shows no picker.
                List<EstimateSelectionItem> workWith = (result == null) ? null : new List<EstimateSelectionItem>(result);

                if (workWith != null)
                {

                    foreach (EstimateSelectionItem aEstSelItem in workWith)
                    {
                        if (!string.IsNullOrEmpty(aEstSelItem.AssignmentName))
                            rows.Add(new AssignmentRow(aEstSelItem.Name,
                                _model.Xm8State.CoreTables.ProfileMethods.GetProfileName(aEstSelItem.Profile)));
                    }

                    UploadAssignmentSLManagerModel aUASLMModel = new UploadAssignmentSLManagerModel(rows);
                    UploadAssignmentSLManagerPresenter uasm = new UploadAssignmentSLManagerPresenter(aUASLMModel);
                    uasm.Initialized();

                    if (ShowUploadAssignmentDialog != null)
                        ShowUploadAssignmentDialog(uasm);

                    //reset the filtering on the Est Table
                    xactEstTable.Filter = previousTableFilterValue;
                }
            });
        }
        /// <summary>
        /// Applies the picker's choice only when its DialogResult is true. The chosen profile's
        /// display name is mapped back to a profile code, reversing the name lookup made when the
        /// rows were built.
        /// </summary>
        public void UploadAssignmentResult([NotNull]UploadAssignmentSLManagerPresenter presenter)
        {
            var ret = presenter.DialogResult;
            if (ret.HasValue)
            {
                if (presenter.DialogResult.Value)
                {
                    SelectedAssignment = presenter.SelectedAssignment;
                    SelectedProfileCode = (_model.Xm8State.CoreTables as ICoreTables).ProfileMethods.GetProfileCode(presenter.SelectedProfile);
                }
            }
        }

        /// <summary>
        /// Recomputes IsSendAllowed before raising the change for the property itself. For example,
        /// IncludeGanttChart true with an empty SelectedAssignment gives false, and choosing an
        /// assignment then gives true.
        /// </summary>
        void OnChangeProperty([NotNull]string propertyName)
        {
            if ((IncludeScheduleDetails || IncludeGanttChart) && !string.IsNullOrEmpty(SelectedAssignment))
                IsSendAllowed = true;
            else
                IsSendAllowed = false;

            OnChange(propertyName);
        }
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }
        /// <summary>
        /// Replacing this object also replaces the store behind the selection properties below, but
        /// only this property's change is raised.
        /// </summary>
        [NotNull]
        public UploadToXAData UploadToXAData
        {
            get { return _model.UploadToXAData; }
            set
            {
                _model.UploadToXAData = value;
                OnChange("UploadToXAData");
            }
        }
        [NotNull]
        public string SelectedProfileCode
        {
            get { return _model.UploadToXAData.SelectedProfileCode; }
            set
            {
                _model.UploadToXAData.SelectedProfileCode = value;
                OnChange("SelectedProfileCode");
            }
        }
        [NotNull]
        public string SelectedAssignment
        {
            get { return _model.UploadToXAData.SelectedAssignment; }
            set
            {
                _model.UploadToXAData.SelectedAssignment = value;
                OnChangeProperty("SelectedAssignment");
            }
        }
        [NotNull]
        public bool IncludeGanttChart
        {
            get { return _model.UploadToXAData.IncludeGanttChart; }
            set
            {
                _model.UploadToXAData.IncludeGanttChart = value;
                OnChangeProperty("IncludeGanttChart");
            }
        }
        [NotNull]
        public bool IncludeScheduleDetails
        {
            get { return _model.UploadToXAData.IncludeScheduleDetails; }
            set
            {
                _model.UploadToXAData.IncludeScheduleDetails = value;
                OnChangeProperty("IncludeScheduleDetails");
            }
        }
        /// <summary>
        /// Goes through OnChangeProperty, so setting the busy text also re-evaluates IsSendAllowed.
        /// </summary>
        public string BusyContent
        {
            get { return _busyContent; }
            set
            {
                _busyContent = value;
                OnChangeProperty("BusyContent");
            }
        }
        public bool IsSendAllowed
        {
            get { return _isSendAllowed; }
            set
            {
                _isSendAllowed = value;
                OnChange("IsSendAllowed");
            }
        }

        /// <summary>
        /// PDF bytes held on the upload data; may be null.
        /// </summary>
        [CanBeNull]
        public byte[] ScheduleDetailPDF
        {
            get { return _model.UploadToXAData.ScheduleDetailPDF; }
            set
            {
                _model.UploadToXAData.ScheduleDetailPDF = value;
                OnChange("ScheduleDetailPDF");
            }
        }
    }
}
