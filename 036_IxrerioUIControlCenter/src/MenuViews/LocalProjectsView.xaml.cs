/*
 * Hosts the local projects grid and acts as the WPF side of LocalProjectsPresenter: the presenter
 * raises events and calls delegates, and this control answers them by opening dialogs, report
 * printing, folder browsers and data transfers. The presenter is picked up in two places: Init
 * stores it, hands the grid the progress banner and builds the columns, while the
 * DataContextChanged handler stores it again, sets up the transfer configuration, refreshes and
 * attaches the event handlers. Sort and row-count requests flow from the grid through UpdateRows
 * back to the presenter. CleanUpControl removes most of this wiring and disposes the presenter and
 * the transfer results object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.MP.Extensions;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Core.UI;
using Core.UI.Extended.Controls;
using TinyMessenger;
using Jalterel.Core.Project.Report;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.Global.Model.MergeWizard;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.MergeWizard;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.UI.ControlCenter.Columns;
using Ixrerio.UI.ControlCenter.Dialogs;
using Ixrerio.UI.ControlCenter.Grids;
using Ixrerio.UI.ControlCenter.Messages;
using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.Print;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.ProjMergeWizard;
using Shared.IoC;
using XfrData = Ixrerio.UI.DataTransfer.XfrData;
using XfrEngine = Ixrerio.UI.DataTransfer.XfrEngine;

namespace Ixrerio.UI.ControlCenter.MenuViews
{
    /// <summary>
    ///  View class for LocalProjectsView
    /// </summary>
    public partial class LocalProjectsView : NotifyControl
    {
        /// <summary>
        /// Built on demand by DataTransferConfigViewSetup and set back to null when that view
        /// closes, so a new view is only created after the previous one has closed.
        /// </summary>
        private DataTransferConfigView _dataTransferConfig;
        /// <summary>
        /// Rows and cursor that GetNextEstData walks while a multi-estimate report pulls estimates
        /// one at a time; the ShowNotes handler sets both before each report.
        /// </summary>
        private ObservableCollection<ProjectGridRow> _projects;
        private int _nextProjIndex;
        private LocalProjectsPresenter _presenter;
        /// <summary>
        /// Created in Init with the messenger hub and disposed in CleanUpControl.
        /// </summary>
        private DataTransferResults _dataTransferResults;

        /// <summary>
        ///  Constructor for LocalProjectsView
        /// </summary>
        public LocalProjectsView()
        {
            InitializeComponent();

            // The grid's sort and row-count requests go to whichever presenter is the current
            // DataContext at the time of the call.
            _projectsGrid.UpdateRows += UpdateRows;
            _projectsGrid.ShowSnackbar = (message) => ShowSnackbar(message);


            // Runs on every DataContext change; a value that is not a LocalProjectsPresenter
            // leaves _presenter null, and AttachEvents then returns without wiring anything.
            DataContextChanged += (sender, args) =>
            {
                _presenter = args.NewValue as LocalProjectsPresenter;

                if (_presenter != null)
                {
                    _presenter.DataTransferConfigViewSetup = DataTransferConfigViewSetup;
                    // A config view that is already open is re-initialized with the new
                    // presenter's configuration instead of being rebuilt.
                    _dataTransferConfig?.Initialize(_presenter.DataTransferConfig);
                    _presenter.SaveAction = _projectsGrid.SaveLayout;

                    _presenter.Refresh();
                }

                AttachEvents();

            };

        }

        private void InitializeColumns()
        {
            // The Show* lambdas read _presenter when the grid evaluates them, not when the column
            // is built, so they follow later presenter changes.
            List<BaseDataGridColumn> Columns = new List<BaseDataGridColumn>()
            {
                _projectsGrid.CreateModifiedColumn(9, null, EstimateOrderByEnum.LastModifiedDateTime),
                _projectsGrid.CreateTotalColumn(8, null, EstimateOrderByEnum.EstimateTotal),
                _projectsGrid.CreateStatusColumn(6, null, EstimateOrderByEnum.Status),
                _projectsGrid.CreateHybridColumn(1, null, EstimateOrderByEnum.Hybrid, null, ()=> _presenter.ShowHybridName),
                _projectsGrid.CreateClaimNumberColumn(4, null, EstimateOrderByEnum.ClaimNumber, null),
                _projectsGrid.CreateProjectTypeColumn(10, null, EstimateOrderByEnum.ProjType),
                _projectsGrid.CreateProjectColumn(2, null, EstimateOrderByEnum.Project, null, ()=> _presenter.ShowProjectName),
                _projectsGrid.CreateInsuredNameColumn(3, null, EstimateOrderByEnum.Insured, null, ()=> _presenter.ShowInsuredName)
            };

            // With no presenter yet, the profile column is included by default; otherwise it
            // appears only when the presenter reports multiple profiles.
            if (_presenter == null || _presenter.MultipleProfiles)
            {
                Columns.Add(_projectsGrid.CreateProfileColumn(5, null, EstimateOrderByEnum.Profile));
            }

            _projectsGrid.InitializeColumns(Db.Windows.Records.Types.UserLayoutType.LocalProjects, Columns);
        }

        /// <summary>
        /// Called by the presenter through its DataTransferConfigViewSetup delegate; does nothing
        /// while a config view is already open or when there is no presenter.
        /// </summary>
        private void DataTransferConfigViewSetup()
        {
            if (_dataTransferConfig == null && _presenter != null)
            {
                _dataTransferConfig = new DataTransferConfigView { OwnerOfChildrenViews = ParentWindow as UIWindowBase };
                // Clearing the field on close lets the next setup call build a fresh view.
                _dataTransferConfig.ClosedCommand = new RelayCommand(() => _dataTransferConfig = null);
                _dataTransferConfig.Initialize(_presenter.DataTransferConfig);
            }
        }
        #region NotifyControl Methods
        public override void Init(object dataContext, string parentPath, int id)
        {
            base.Init(dataContext, parentPath, id);
            _presenter = dataContext as LocalProjectsPresenter;

            // The grid only gets the progress banner when the presenter supplies one.
            if (_presenter?.ProgressBannerPresenter != null)
            {
                _projectsGrid.Initialize(_presenter.ProgressBannerPresenter);
            }

            if (_presenter != null)
            {
                _presenter.RefreshColumns = _projectsGrid.RefreshColumns;
            }

            InitializeColumns();
            // The hub comes from the IoC container and is shared with the results object created
            // next.
            var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _dataTransferResults = new DataTransferResults(this, hub);
        }

        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            // Navigation requests are never handled by this control.
            return false;
        }


        public override bool ProcessKey(KeyPressedData data)
        {
            // Delete is refused while the grid lacks keyboard focus, so deletions only start from
            // the grid itself; every other key goes to the presenter, and the result is false when
            // there is none.
            if (data.Key == Key.Delete && !_projectsGrid.IsKeyboardFocusWithin)
            {
                return false;
            }
            return _presenter != null && _presenter.ProcessKey(data);
        }


        
        #endregion

        #region Event Handlers
        /// <summary>
        /// Owner must be assigned on the UI thread; when called from another thread the assignment
        /// is queued with BeginInvoke while Initialize runs at once, so Initialize may run before
        /// Owner is set.
        /// </summary>
        private void OnSetupEngineViewLogic(XfrEngineViewModel viewModel)
        {
            var logic = new XfrEngineUILogic();
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke((System.Action)(() => logic.Owner = this));
            }
            else
            {
                logic.Owner = this;
            }
            logic.Initialize(viewModel);
        }

        /// <summary>
        ///  Updates the rows shown in the main grid.
        /// </summary>
        /// <param name="num">Row count</param>
        /// <param name="orderBy"> OrderBy </param>
        /// <param name="isAscend"> Sort order </param>
        private void UpdateRows(int num, EstimateOrderByEnum orderBy, bool isAscend)
        {
            (DataContext as LocalProjectsPresenter)?.UpdateRows(num, orderBy, isAscend);
        }
        private void AttachEvents()
        {
            if (_presenter == null) { return; }
            _presenter.ShowMessage += ShowMessage;

            // The report generator calls GetNextEstData back repeatedly, so the rows and a zeroed
            // cursor are stored before the report starts.
            _presenter.ShowNotes += 
                (ObservableCollection<ProjectGridRow> projects, string reportName) =>
                {
                    _projects = projects;
                    _nextProjIndex = 0;

                    PrintLibUI.GenerateReportMultipleEstimates(GetNextEstData, reportName, null, true, true, 
                                                               PrintFormat.PrintEstimate, Win32Window, "", false, null);
                };

            _presenter.ShowMergeWizardView += (MergeWizardPresenter mergeWizardPresenter) =>
            {
                // Handlers attached when the wizard opens are removed again in MergeWizardClosed.
                OpenDialog<MergeWizardModel, MergeWizardView, MergeWizardPresenter>(mergeWizardPresenter, (MergeWizardView wiz) =>
                {
                    wiz.ShowProjectSmartList += ShowProjectSmartListFromMergeWizard;
                    wiz.Closed += MergeWizardClosed;
                });

            };

            _presenter.ShowSnackbarEvent += ShowSnackbar;
            _presenter.ShowSnackbarWithActionEvent += ShowSnackbarWithAction;

            _presenter.ShowSmartObjectInfoView += OnShowSmartObjectInfoView;

            _presenter.ShowProjectFilterDialog = ShowProjectFilterDialog;

            _presenter.OpenPrintFormView = OpenPrintForm;
            _presenter.SetupEngineViewLogic = OnSetupEngineViewLogic;            
            _presenter.OpenDirectoryBrowser = ShowDirectoryBrowser;
            _presenter.ShowExportDialog = ShowExportDialog;
            _presenter.OnShowRoofRequestNote = OnShowRoofRequestNote;
            _presenter.OnShowRoofRequestResult = OnShowRoofRequestResult;

            // Drag and drop onto the grid reuses the tracker closing and transfer logic below.
            _presenter.ProjectDragDrop.CloseTrackerEvent += CloseTracker;
            _presenter.ProjectDragDrop.DoTransferEvent += DoTransfer;
        }

        private void CloseTracker(ProfileMethods profileMethods, string retrieveDesc, bool silent)
        {
            TrackerHelper.CloseTracker(null, profileMethods, silent, true, retrieveDesc);
        }

        /// <summary>
        /// Builds one copy-to-profile transfer item and appends it to the tracker's list; the
        /// engine only runs when ProgressHelpers.CurrentItem returns true. Example: step 3 comes
        /// in, the transfer runs, progress is set to 4 and 4 is returned; with a null tracker or a
        /// false CurrentItem, 3 is returned unchanged.
        /// </summary>
        private int DoTransfer(XfrDataType type, XfrTracker tracker, [NotNull] IXm8State xm8State, DynamicProgressDelegates dynamicProgressDelegates, string sourcePath, XfrItems xfrItems, int step)
        {
            ConflictActions conflictActions = new ConflictActions();
            if (tracker != null)
            {
                var item = new XfrData(type, xm8State, null, xm8State, conflictActions, dynamicProgressDelegates)
                {
                    Prog = tracker.Prog,
                    LogFunction = tracker.WriteLog,
                    Action = XfrAction.Copy,
                    Path = sourcePath,                    
                    DestType = XfrDestinationType.Profile,
                    Items = xfrItems
                };
                // The item is added to the tracker list before the progress check, so it is listed
                // even if the transfer does not run.
                tracker.List.Add(item);
                if (ProgressHelpers.CurrentItem(item.Prog, item.DisplayName))
                {
                    (new XfrEngine((System.Windows.Forms.IWin32Window)UIWindowBase.GetTopParent(Parent), null, xm8State, item.ConflictActions)).DoTransfer(item);
                    // The finished item is published on the messenger hub; the null-conditional
                    // calls skip publishing when the container or hub is missing.
                    IoCContainer.Instance?.Resolve<ITinyMessengerHub>()
                        ?.Publish(new DataTransferMessage(this, new[] { item }, string.Empty, xm8State));
                    // Pre-increment, so the progress value and the returned step are the same
                    // advanced value.
                    ProgressHelpers.SetValue(item.Prog, ++step);
                }
            }
            return step;
        }

        private void OnShowSmartObjectInfoView(SmartObjectInfoPresenter smartObjectInfoPresenter)
        {
            OpenDialogWithOpaqueParent<SmartObjectInfoView, SmartObjectInfoPresenter, SmartObjectInfoModel>(smartObjectInfoPresenter);
        }

        /// <summary>
        /// Detaching both handlers stops the closed wizard from holding references back to this
        /// control.
        /// </summary>
        private void MergeWizardClosed(object sender, EventArgs e)
        {
            MergeWizardView wiz = sender as MergeWizardView;
            if (wiz != null)
            {
                wiz.Closed -= MergeWizardClosed;
                wiz.ShowProjectSmartList -= ShowProjectSmartListFromMergeWizard;
            }
        }
        /// <summary>
        /// Hands out the stored rows' estimates in order and yields null once the cursor reaches
        /// the end or there is no presenter. Example: with two rows, three calls give the first
        /// estimate, the second, then null.
        /// </summary>
        private void GetNextEstData(out Busi.EstimateData.EstData estData)
        {
            var presenter = DataContext as LocalProjectsPresenter;
            if (presenter == null)
            {
                estData = null;
                return;
            }
            Busi.EstimateData.EstData estData2 = null;
            // _projects must already have been set by the ShowNotes handler, since it is read here
            // without a null check.
            if (_nextProjIndex < _projects.Count)
            {
                // Get the next EST in the list.  When this callback returns,
                // the result is available in estData.
                presenter.GetEstimate(_projects[_nextProjIndex++], 
                    (Busi.EstimateData.EstData ed) => { estData2 = ed; });
            }
            estData = estData2;
        }

        //
        // Show the project's smart list inside the merge wizard.  We need to reference
        // the merge wizard view here because we are using a dialog view with the mergeWizard
        // as the owner.
        //
        private void ShowProjectSmartListFromMergeWizard(MergeWizardView ownerWindow, ProjectSmartListDialogPresenter presenter)
        {
            // The owner is set in the setup callback so the smart list dialog sits over the
            // wizard, not over this control's window.
            OpenDialog<ProjectSmartListDialogModel, ProjectSmartListDialogView, ProjectSmartListDialogPresenter>(presenter, (ProjectSmartListDialogView view) =>
            {
                view.Owner = ownerWindow;
            });
        }

        private void ShowProjectFilterDialog(ProjectFilterPresenter pres)
        {
            OpenDialogWithOpaqueParent<ProjectFilterView, ProjectFilterPresenter, ProjectFilterModel>(pres);
            return;
        }
        /// <summary>
        /// Clears the delegates and event subscriptions this control placed on the presenter before
        /// disposing it.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                _presenter.OpenPrintFormView = null;
                _presenter.SetupEngineViewLogic = null;
                _presenter.OpenDirectoryBrowser = null;
                _presenter.ShowProjectFilterDialog = null;
                
                _presenter.ShowMessage -= ShowMessage;
                _presenter.RefreshColumns = null;
                _presenter.ShowNotes = null;
                _presenter.ShowMergeWizardView = null;
                _presenter.ShowSmartObjectInfoView -= OnShowSmartObjectInfoView;
                _presenter.ShowSnackbarWithActionEvent -= ShowSnackbarWithAction;
                _presenter.ShowSnackbarEvent -= ShowSnackbar;
                _presenter.SaveLayout = null;
                _presenter.Dispose();
            }
            if (_projectsGrid != null)
            {
                // Detached from the grid so it no longer calls into a cleaned-up presenter.
                _projectsGrid.UpdateRows -= UpdateRows;
            }

            // Null-conditional because Init may never have run.
            _dataTransferResults?.Dispose();
            
            base.CleanUpControl();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Opens the print form modally, owned by this control, with the report buttons enabled
        /// before it shows.
        /// </summary>
        private void OpenPrintForm(PrintFormPresenter presenter)
        {
            PrintFormView view = new PrintFormView();

            view.SetOwnerControl(this);
            view.Initialize(presenter);
            presenter.EstReportPresenter?.SetButtonsEnabled();
            // present the view to the user
            view.ShowDialog();
        }

        private string ShowDirectoryBrowser()
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            // The dialog result is ignored, so SelectedPath is returned whether or not the user
            // confirmed.
            folderBrowserDialog.ShowDialog();

            return folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Maps the dialog to three outcomes: cancel gives None, confirming with the Excel option
        /// checked gives Spreadsheet, and confirming without it gives Data.
        /// </summary>
        private ExportOptionsEnum ShowExportDialog()
        {
            var dialog = new ExportProjectSelectionDialog();
            dialog.SetOwnerControl(this);
            dialog.ShowDialog();
            if (!dialog.WasCanceled)
            {
                if (!dialog.ExportToExcelChecked)
                {
                    return ExportOptionsEnum.Data;
                }
                return ExportOptionsEnum.Spreadsheet;
            }
            return ExportOptionsEnum.None;
        }


        // NB: These two OnShowRoofRequest static methods cannot be combined because at some
        // points, the note is displayed and not the result and vice versa. They both show
        // separate messages with different logic so they need to have separate methods.
        public static void OnShowRoofRequestResult(MultResultsLogPresenter presenter)
        {
            // Static, so it uses no instance state; unlike the note dialog, no owner or startup
            // location is set here.
            var view = new MultResultsLogView();
            view.Initialize(presenter);

            view.ShowDialog();
        }

        public static void OnShowRoofRequestNote(RoofRequestNotePresenter presenter)
        {
            var view = new RoofRequestNoteDialog();
            view.Initialize(presenter);
            view.InitializeCtrl();

            // Centered on the application's main window rather than on this control, since a
            // static method has no instance to use as owner.
            view.Owner = Application.Current.MainWindow;
            view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            view.ShowDialog();
        }
        #endregion
    }
}
