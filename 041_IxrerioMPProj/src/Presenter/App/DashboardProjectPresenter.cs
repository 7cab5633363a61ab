/*
 * Drives the dashboard's recent-projects list and its open-project control, and keeps the two in
 * step. The constructor first builds the smart list view model on the model's Xm8State and
 * subscribes to its file drops, its selection changes and the global refresh event. It then builds
 * the open-project control's model and presenter and listens for their text, busy and search
 * events. Selection changes are re-raised as SelectedProjectChanged, and rows added or removed by
 * global refreshes are forwarded to the open-project presenter, whose search results flow back
 * into the smart list. CleanUpPresenter reverses all of these subscriptions, and only its first
 * call has any effect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.XactNet;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Search;
using Ixrerio.Data;
using Ixrerio.Data.InspRes;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Proj.Model.App;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.Presenter.App
{
    public partial class DashboardProjectPresenter : Presenter<DashboardProjectModel>
    {
        #region Delegates and Events

        /// <summary>
        /// Raised by DashboardSelectionChanged with the smart list's own sender and arguments,
        /// passed through unchanged.
        /// </summary>
        public event ProjectSmartListModel.ProjectSLSelectionChangedEventHandler SelectedProjectChanged;

        public event Action<ItemUploadPresenter> OpenItemUploadView;

        public event Action<ConfirmationDialogPresenter> ConfirmUpload;

        public event Action<string, string> OnShowMessageBox;

        /// <summary>
        /// Raised by HandleRegister, which forwards its sender and arguments as they are.
        /// </summary>
        public event EventHandler RegisterHandle;

        #endregion

        #region Constructor(s)

        public DashboardProjectPresenter(DashboardProjectModel model)
            : base(model)
        {
            InitializeRecentProjectSL();
            // Must run before the next line, because OpenProjectsCntrlPresenter is built from the
            // OpenProjectsCntrlModel created here.
            InitializeOpenProject();
            OpenProjectsCntrlPresenter = new OpenProjectsCntrlPresenter(OpenProjectsCntrlModel);
            OpenProjectsCntrlPresenter.ProjectTextBoxChanged += HandleProjectNameTextChanged;
            OpenProjectsCntrlPresenter.SetRecentProjectsBusy += OnSetSmartlistBusy;
            OpenProjectsCntrlPresenter.DoRecentProjectsSearch += OnDoRecentProjectSearch;
            // Starting at false lets the first CleanUpPresenter call do its work.
            Cleaned = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The refresh event lives on the JalterelMessage singleton, which holds a reference to
        /// this presenter until CleanUpPresenter unsubscribes.
        /// </summary>
        private void InitializeRecentProjectSL()
        {
            ProjectSmartListViewModel = new ProjectSmartListViewModel(_model.Xm8State,
                                                                      ProjectSmartListViewModel.
                                                                          ProjectSmartListViewType.RecentProjects);
            ProjectSmartListViewModel.DropDraggedFile += DropFiles;
            ProjectSmartListViewModel.SelectionChanged += DashboardSelectionChanged;
            JalterelMessage.Instance().RefreshProjectSLEvent += OnProjectSmartListsRefreshing;
        }



        private void InitializeOpenProject()
        {
            OpenProjectsCntrlModel = new OpenProjectsCntrlModel(_model.Xm8State);
        }

        public void CleanUpPresenter()
        {
            // Repeated calls do nothing once Cleaned is true. The properties are not cleared, so
            // they still refer to the cleaned-up objects afterwards.
            if (!Cleaned)
            {
                if (ProjectSmartListViewModel != null)
                {
                    ProjectSmartListViewModel.SelectionChanged -= DashboardSelectionChanged;
                    JalterelMessage.Instance().RefreshProjectSLEvent -= OnProjectSmartListsRefreshing;
                    ProjectSmartListViewModel.CleanUp();
                    ProjectSmartListViewModel.DropDraggedFile -= DropFiles;
                }
                if (OpenProjectsCntrlPresenter != null)
                {
                    OpenProjectsCntrlPresenter.CleanUp();
                    OpenProjectsCntrlPresenter.ProjectTextBoxChanged -= HandleProjectNameTextChanged;
                    OpenProjectsCntrlPresenter.SetRecentProjectsBusy -= OnSetSmartlistBusy;
                    OpenProjectsCntrlPresenter.DoRecentProjectsSearch -= OnDoRecentProjectSearch;
                }
                if (OpenProjectsCntrlModel != null)
                {
                    OpenProjectsCntrlModel.CleanUpModel();
                }
                Cleaned = true;
            }
        }

        /// <summary>
        /// Handler of the project list's file drop: only estimate files are passed on to the
        /// transfer, as estimates; other dropped files are ignored.
        /// </summary>
        private void DropFiles(Array fileArray)
        {
            // A null drop is ignored. Entries that are not strings become null through the as cast
            // and are skipped by the emptiness check below.
            if (fileArray == null)
                return;
            List<string> files = new List<string>();
            foreach (object entry in fileArray)
            {
                string fileName = entry as string;
                if (!string.IsNullOrEmpty(fileName) && IsEstimateFile(fileName))
                    files.Add(fileName);
            }
            // The transfer runs only when at least one estimate file survives the filter. For
            // example, dropping one estimate and one unrecognized file sends a list of one.
            if (files.Count > 0)
                ControlCenterSingleton.Instance.XnetCommunication.DropDraggedFiles(files, new List<XfrDataType> { XfrDataType.Project }, true);
        }

        /// <summary>
        /// Returns true only for estimate (Project) file names. Unrecognized names and ContractorXREst files are
        /// rejected.
        /// </summary>
        private bool IsEstimateFile(string fileName)
        {
            // The checks run in order: names XfrData cannot classify are rejected, then
            // ContractorXREst is rejected explicitly, then any type other than Project.
            List<XfrDataType> allowableTypes = new List<XfrDataType> { XfrDataType.Project };
            XfrDataType fileType = XfrData.GetXfrFileNameType(fileName);
            if (fileType == XfrDataType.None)
            {
                return false;
            }
            if ((allowableTypes.Contains(XfrDataType.Project) && fileType == XfrDataType.ContractorXREst))
            {
                return false;
            }
            if (!allowableTypes.Contains(fileType))
            {
                return false;
            }
            return true;
        }

        #region Event Handlers

        private void DashboardSelectionChanged(object sender, ProjectSLSelectionChangedEventArgs e)
        {
            // With no subscriber the selection change is dropped.
            if (SelectedProjectChanged != null)
            {
                SelectedProjectChanged(sender, e);
            }
        }

        private void OnProjectSmartListsRefreshing(RefreshPagedDataEventArgs.RefreshReason reason,
                                                   [CanBeNull] List<IPagedSmartListRow> relevantRowData)
        {
            // Only ItemsRemoved and ItemsAdded with a non-empty row list reach the open-project
            // presenter. Any other reason, or a null or empty list, is ignored.
            if (reason == RefreshPagedDataEventArgs.RefreshReason.ItemsRemoved && relevantRowData != null &&
                relevantRowData.Count > 0)
            {
                OpenProjectsCntrlPresenter.ItemsDeleted(relevantRowData);
            }
            else
            {
                if (reason == RefreshPagedDataEventArgs.RefreshReason.ItemsAdded && relevantRowData != null &&
                    relevantRowData.Count > 0)
                    OpenProjectsCntrlPresenter.ItemsAdded(relevantRowData);
            }
        }

        #endregion

        #region Event Helper functions

        private void HandleRegister([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (RegisterHandle != null)
            {
                RegisterHandle(sender, e);
            }
        }

        #endregion

        #endregion

        #region Properties

        public ProjectSmartListViewModel ProjectSmartListViewModel
        {
            get;
            private set;
        }

        internal OpenProjectsCntrlModel OpenProjectsCntrlModel
        {
            get;
            private set;
        }

        public OpenProjectsCntrlPresenter OpenProjectsCntrlPresenter { get; private set; }

        public bool Cleaned { get; private set; }

        #endregion

        #region ItemUploadHandlers

        /// <summary>
        /// Triggers a refresh when at least one result's status equals the success resource string;
        /// an empty dictionary causes no refresh.
        /// </summary>
        private void ItemsDownloaded(Dictionary<string, string> results)
        {
            bool allSucceeded = false;
            foreach (KeyValuePair<string, string> kvp in results)
            {
                string status = kvp.Value;
                if (status.CompareTo(RS.ADMDL_DOWNLOAD_SUCCEEDED) == 0)
                {
                    allSucceeded = true;
                }
            }
            if (allSucceeded && ProjectSmartListViewModel != null)
            {
                // Uses the ItemsAdded reason, unlike RefreshRecentProjectsSL, which uses
                // UserInterfaceRequested.
                ProjectSmartListViewModel.RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded);
            }
        }
        #endregion

        #region RecentProjectPresenterStuff

        /// <summary>
        /// Receives search results from the open-project control and pushes the items and paging
        /// parameters into the smart list.
        /// </summary>
        private void HandleProjectNameTextChanged(IEnumerable<EstimateSelectionItem> allSelectionItems, PagedQueryParams totalRows)
        {
            ProjectSmartListViewModel.SetResultsInSmartlist(allSelectionItems, totalRows);
        }

        /// <summary>
        /// Called by the open-project control before a search, so the list shows as busy until
        /// results arrive.
        /// </summary>
        private void OnSetSmartlistBusy()
        {
            ProjectSmartListViewModel.SetSmartlistBusy(true);
        }

        private void OnDoRecentProjectSearch()
        {
            ProjectSmartListViewModel.FilterProjectsInSmartList(null);
        }

        #endregion

        #region AB restore profile handling.

        private void RestoreProfile(string profileCode)
        {
            ChangeProfile(profileCode);
        }

        /// <summary>
        /// The Xm8State profile switch happens only when the requested code differs from the
        /// current one, and the text it returns is discarded.
        /// </summary>
        private void ChangeProfile(string profileCode)
        {
            IXm8State xm8State = _model.Xm8State;
            if (profileCode != xm8State.ProfileCode)
            {
                string ignoreText;
                xm8State.ChangeProfile(profileCode, out ignoreText);
            }
        }

        #endregion

        public void RefreshRecentProjectsSL()
        {
            // Assumes the view model set in the constructor. It is still present after
            // CleanUpPresenter, which does not null it.
            ProjectSmartListViewModel.RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.UserInterfaceRequested);
        }

        public void SetFocus()
        {
            if (OpenProjectsCntrlPresenter != null)
            {
                OpenProjectsCntrlPresenter.SetFocus();
            }
        }

        public override void Initialized()
        {
        }

        public void SaveSettings()
        {
            // Unlike GetSelectedRows and GetSelectedProjInfo, this guards against a null view
            // model.
            if (ProjectSmartListViewModel != null)
            {
                ProjectSmartListViewModel.SaveSettings();
            }
        }

        public ObservableCollection<IPagedSmartListRow> GetSelectedRows()
        {
            return ProjectSmartListViewModel.SelectedRows;
        }

        /// <summary>
        /// All three out values are filled by the smart list view model from its current selection.
        /// </summary>
        public void GetSelectedProjInfo(out string projCode, out string profile, out string user)
        {
            ProjectSmartListViewModel.GetSelectedProjInfo(out projCode, out profile, out user);
        }
    }

}
