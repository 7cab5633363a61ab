/*
 * Drives the project center screen. The constructor subscribes to model changes, builds three
 * context menu entries with matching commands (data transfer, recycle bin, merge), and creates the
 * project smart list and preview presenter with their events wired. Selecting a project builds a
 * new ProjectPreviewInfo, and row selection changes decide whether merging is enabled. The preview
 * type is kept in step both ways: a change in the preview presenter toggles Xm8Layout, and a
 * layout change flips the presenter's note/sketch flag. The shell calls SaveLayout,
 * ResetProjectCenter and LoadSavedLayout, hears back through the events, and calls DoCleanUp on
 * close to detach the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Model;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using static Core.MP.Model.SmartListModel;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Core.Interface.ITables;
using Core.Data;
using Core.Data.Enums;
using Core.Busi;
using Ixrerio.Busi.DataTransfer;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.MP.Proj.Presenter.App
{   
    public partial class ProjectCenterPresenter : Core.Sys.Presenter<ProjectCenterModel>
    {
        /// <summary>
        /// Receives from Project Center presenter; sent back to the shell window presenter
        /// </summary>
        public event Action<string> ResetLayoutEvent;
        /// <summary>
        /// Raised by SaveLayout only after the smart list has saved its settings.
        /// </summary>
        public event VoidDelegate SaveLayoutEvent;
        /// <summary>
        /// Raised last in DoCleanUp, once every handler has been detached and the smart list
        /// cleaned up.
        /// </summary>
        public event VoidDelegate CleanUpEvent;
        /// <summary>
        /// Carries the recycle bin presenter that ShowRecycleBin has just built; the subscriber is
        /// what displays it.
        /// </summary>
        public event Action<RecycleBinSLPresenter> ShowRecycleBinEvent;
        public event Action<ItemUploadPresenter> OpenItemUploadView;
        public event Action<ConfirmationDialogPresenter> ConfirmUpload;
        public event Action<string, string> OnShowMessageBox;
        /// <summary>
        /// Raised by DataTransferDragDrop, with the dropped data tagged as project transfer data.
        /// </summary>
        public event Action<IDataObject, XfrDataType> DataTransferFileDropEvent;

        /// <summary>
        /// Keys passed as the first argument to each ContextMenuController built in InitMenus.
        /// </summary>
        private static string DATA_TRANSFER_MENU = "_dataTransferMenu";
        private static string RECYCLE_BIN_MENU = "_recycleBinMenu";
        private static string MERGE_PROJECTS_MENU = "_mergeProjectsMenu";

        /// <summary>
        /// Holds the three menu controllers in the order InitMenus adds them and is exposed as
        /// ProjectCenterMenus.
        /// </summary>
        private List<ContextMenuController> _pcMenu;
        private ContextMenuController _dataTransferMenu;
        private ContextMenuController _recycleBinMenu;
        /// <summary>
        /// Kept in its own field so SetMergeProjectsEnabledState can switch its IsEnabled.
        /// </summary>
        private ContextMenuController _mergeProjectsMenu;
        private ProjectPreviewChangeInfo _projectPreviewInfo;
        /// <summary>
        /// Replaced on each ShowRecycleBin call and read again when that window closes, so its
        /// handler can be removed.
        /// </summary>
        private RecycleBinSLPresenter _recycleBinSLPresenter;

        public ProjectCenterPresenter(ProjectCenterModel model)
            : base(model)
        {
            _model.PropertyChanged += OnChange;
            // Menus are built before the inner controls because SelectedRowsChanged leads to
            // SetMergeProjectsEnabledState, which reads _mergeProjectsMenu.
            InitMenus();
            InitInnerControls();
            HookUpJalterelMessages();
            // Removed again in DoCleanUp; until then the layout's event holds a reference to this
            // presenter.
            Xm8Layout.OnProjectPreviewTypeChanged += OnProjectPreviewTypeChanged;
            // Each command calls the same handler as its context menu entry, so both routes behave
            // alike.
            DataTransferCommand = new RelayCommand(OnDataTransfer);
            RecycleBinCommand = new RelayCommand(ShowRecycleBin);
            MergeProjectsCommand = new RelayCommand(OnMergeProjects);
        }

        public override void Initialized()
        {
        }

        private void InitMenus()
        {
            _pcMenu = new List<ContextMenuController>();

            _dataTransferMenu = new ContextMenuController(DATA_TRANSFER_MENU, RS.DATA_TRANS_DATA_TRANSFER, OnDataTransfer);
            _pcMenu.Add(_dataTransferMenu);

            _recycleBinMenu = new ContextMenuController(RECYCLE_BIN_MENU, RS.RECYCLE_BIN_TITLE, ShowRecycleBin);
            _pcMenu.Add(_recycleBinMenu);

            _mergeProjectsMenu = new ContextMenuController(MERGE_PROJECTS_MENU, RS.MERGE_PROJECTS, OnMergeProjects);
            _pcMenu.Add(_mergeProjectsMenu);
        }

        private void HookUpJalterelMessages()
        {
        }

        [NotNull]
        public ICommand DataTransferCommand { get; private set; }

        [NotNull]
        public ICommand RecycleBinCommand { get; private set; }

        [NotNull]
        public ICommand MergeProjectsCommand { get; private set; }

        private void InitInnerControls()
        {
            // The list is built for the projects tab over the model's Xm8State.
            ProjectSmartListViewModel = new Global.ViewModel.ProjectSmartListViewModel(Xm8State, Global.ViewModel.ProjectSmartListViewModel.ProjectSmartListViewType.ProjectsTab);
            ProjectSmartListViewModel.SelectionChanged += PeojectSelectionChanged;
            ProjectSmartListViewModel.SelectedRowsChanged += ProjectSelectionRowsChanged;
            // Dropped files go to DropFiles, which keeps only estimate files.
            ProjectSmartListViewModel.DropDraggedFile += DropFiles;

            // The preview gets its own DesktopProjectPreviewModel over the same Xm8State as the
            // list.
            ProjectPreviewPresenter = new ProjectPreviewPresenter(new DesktopProjectPreviewModel(_model.Xm8State));
            ProjectPreviewPresenter.PreviewTypeChanged += ProjectPreviewTypeChanged;
        }

        #region Properties
        public IEnumerable<ContextMenuController> ProjectCenterMenus { get { return _pcMenu; } }
        public JalterelUIDoc UIDoc { get { return _model.UIDoc; } }
        public Ixrerio.MP.Proj.Model.IXm8Layout Xm8Layout { get { return _model.Xm8Layout; } }
        private IXm8State Xm8State { get { return _model.Xm8State; } }

        public Global.ViewModel.ProjectSmartListViewModel ProjectSmartListViewModel
        {
            get;
            private set;
        }

        public ProjectPreviewPresenter ProjectPreviewPresenter
        {
            get;
            private set;
        }

        public ProjectPreviewChangeInfo ProjectPreviewInfo
        {
            get { return _projectPreviewInfo; }
            private set
            {
                // A change notification is raised only when the new value differs by !=; each
                // selection builds a new object.
                if (_projectPreviewInfo != value)
                {
                    _projectPreviewInfo = value;
                    OnChange("ProjectPreviewInfo");
                }
            }
        }

        #endregion //Properties

        #region ProjectSmartList
        private void PeojectSelectionChanged(object sender, Global.Model.ProjectSLSelectionChangedEventArgs e)
        {
            // Builds the preview info from the project code, profile and user carried by the
            // selection event.
            ProjectPreviewInfo = new ProjectPreviewChangeInfo(e.ProjCode, e.Profile, e.User);
        }

        private void ProjectSelectionRowsChanged()
        {
            // Any change in selected rows recomputes whether merging is enabled.
            SetMergeProjectsEnabledState();
        }

        private void OnMergeProjects()
        {
            // Shared by the merge menu entry and MergeProjectsCommand; the smart list view model
            // does the work.
            ProjectSmartListViewModel.MergeProjects();
        }
        #endregion //ProjectSmartList



        #region Button Functions

        private void ShowRecycleBin()
        {
            // Each call builds a fresh model and presenter and subscribes to its close before
            // handing it on.
            RecycleBinSLModel model = new RecycleBinSLModel(Xm8State);
            _recycleBinSLPresenter = new RecycleBinSLPresenter(model);
            _recycleBinSLPresenter.WindowClosedEvent += RecycleBinSLWindowClosed;

            if (ShowRecycleBinEvent != null)
                ShowRecycleBinEvent(_recycleBinSLPresenter);
        }

        private void RecycleBinSLWindowClosed(RecycleBinSLModel model)
        {
            // The handler detaches itself and then reloads the project list with the DataChanged
            // reason.
            _recycleBinSLPresenter.WindowClosedEvent -= RecycleBinSLWindowClosed;
            RefreshProjects();
        }
        #endregion //Button Functions

        private void OnDataTransfer()
        {
            ProjectSmartListViewModel.DataTransfer();
        }

        #region PropertyChange Handlers
        private void ProjectPreviewTypeChanged(ProjectPreviewType projectPreviewType)
        {
            // Direction from the preview presenter to the layout; OnProjectPreviewTypeChanged
            // covers the reverse.
            Xm8Layout.ToggleProjectPreviewType(projectPreviewType);
        }

        private void OnProjectPreviewTypeChanged(ProjectPreviewType projectPreviewType)
        {
            // Returns when the presenter already matches the layout. Example: Sketch arrives while
            // UseNotesInsteadOfSketch is false, so nothing changes; Note arrives while it is
            // false, so the flag flips to true.
            if ((projectPreviewType == ProjectPreviewType.Sketch && !ProjectPreviewPresenter.UseNotesInsteadOfSketch) || (projectPreviewType == ProjectPreviewType.Note && ProjectPreviewPresenter.UseNotesInsteadOfSketch))
                return;

            ProjectPreviewPresenter.UseNotesInsteadOfSketch = !ProjectPreviewPresenter.UseNotesInsteadOfSketch;
        }

        #endregion //PropertyChange Handlers

        #region Helper Methods
        private SLFlags GetSLFlags()
        {
            SLFlags flags = SLFlags.SL_NONE;

            // Hide Mobile Records
            if (!Xm8State.IsAvailable(AvailableEnum.Service))
                flags |= SLFlags.SL_NONE; // HideMobileRecords: SLFlags has no such flag and nothing reads it

            // Hide Contractor Records
            if (!Xm8State.IsAvailable(AvailableEnum.Contractor))
                flags |= SLFlags.SL_NONE; // HideContractorRecords: SLFlags has no such flag and nothing reads it

            // Hide Could Not Assign Records
            if (!Xm8State.IsAvailable(AvailableEnum.Estimating))
                flags |= SLFlags.SL_NONE; // HideCouldNotAssignRecords: SLFlags has no such flag and nothing reads it

            return flags;
        }


        private void SetMergeProjectsEnabledState()
        {
            // A null SelectedRows counts as no selection; the menu is enabled only when at least
            // one row is selected.
            _mergeProjectsMenu.IsEnabled = ProjectSmartListViewModel.SelectedRows != null ? (ProjectSmartListViewModel.SelectedRows.Count > 0) : false;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Alert shell window close
        /// </summary>
        internal void DoCleanUp()
        {
            // Detaches every handler attached in the constructor and InitInnerControls, then lets
            // the smart list clean up before CleanUpEvent is raised.
            Xm8Layout.OnProjectPreviewTypeChanged -= OnProjectPreviewTypeChanged;
            ProjectPreviewPresenter.PreviewTypeChanged -= ProjectPreviewTypeChanged;
            ProjectSmartListViewModel.SelectionChanged -= PeojectSelectionChanged;
            ProjectSmartListViewModel.SelectedRowsChanged -= ProjectSelectionRowsChanged;
            ProjectSmartListViewModel.DropDraggedFile -= DropFiles;
            ProjectSmartListViewModel.CleanUp();

            if (CleanUpEvent != null)
                CleanUpEvent();
        }

        internal void RefreshProjects()
        {
            // Reloads the smart list's local data with the DataChanged reason.
            ProjectSmartListViewModel.RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.DataChanged);
        }

        internal void SaveLayout()
        {
            // List settings are saved before subscribers hear SaveLayoutEvent.
            ProjectSmartListViewModel.SaveSettings();

            if (SaveLayoutEvent != null)
                SaveLayoutEvent();
        }

        internal void ResetProjectCenter()
        {
            // The preview is reset to Sketch and the saved original layout sent only when a
            // handler is attached; the column reset below runs either way.
            if (ResetLayoutEvent != null)
            {
                // Reset layout controls to original layout
                Xm8Layout.ToggleProjectPreviewType(ProjectPreviewType.Sketch);
                ResetLayoutEvent(_model.OriginalLayout);
            }

            ProjectSmartListViewModel.OnResetColumns();
        }

        #endregion //Internal Methods

        public void LoadSavedLayout()
        {
            // Restores the hidden flag and the preview type stored in UIDoc, casting the stored
            // value to ProjectPreviewType.
            Xm8Layout.IsProjectPreviewHidden = UIDoc.IsProjectPreviewHidden;
            Xm8Layout.ToggleProjectPreviewType((ProjectPreviewType)UIDoc.ProjectPreviewType);
        }

        public void ApplyLayoutConstriants()
        {
        }

        public void SaveOriginalLayout(string originalLayout)
        {
            // Stores the layout string that ResetProjectCenter later passes to ResetLayoutEvent.
            _model.OriginalLayout = originalLayout;
        }

        public void DataTransferDragDrop(IDataObject data)
        {
            if (DataTransferFileDropEvent != null)
                DataTransferFileDropEvent(data, XfrDataType.Project);
        }

        /// <summary>
        /// Handler of the project list's file drop: only estimate files are passed on to the
        /// transfer, as estimates; other dropped files are ignored.
        /// </summary>
        private void DropFiles(Array fileArray)
        {
            // A null array is ignored.
            if (fileArray == null)
                return;
            List<string> files = new List<string>();
            foreach (object entry in fileArray)
            {
                // Entries that are not strings become null and are skipped, like empty names.
                string fileName = entry as string;
                if (!string.IsNullOrEmpty(fileName) && IsEstimateFile(fileName))
                    files.Add(fileName);
            }
            // Forwards only when at least one file passed. Example: a drop of three files with one
            // project file sends a one-item list.
            if (files.Count > 0)
                ControlCenterSingleton.Instance.XnetCommunication.DropDraggedFiles(files, new List<XfrDataType> { XfrDataType.Project }, false);
        }

        private bool IsEstimateFile(string fileName)
        {
            // Only the Project type is accepted.
            List<XfrDataType> desktopTypes = new List<XfrDataType> { XfrDataType.Project };
            // The type is derived from the file name alone.
            XfrDataType estimateType = XfrData.GetXfrFileNameType(fileName);

            if (estimateType == XfrDataType.None)
                return false;

            if (desktopTypes.Contains(XfrDataType.Project) && estimateType == XfrDataType.None)
                return false;

            // Any type other than Project is rejected, so only names mapping to
            // XfrDataType.Project return true.
            if (!desktopTypes.Contains(estimateType))
                return false;

            return true;
        }
    }
}
