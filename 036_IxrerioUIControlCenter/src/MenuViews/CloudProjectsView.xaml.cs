/*
 * Code-behind for a WPF view that shows cloud projects in a grid and connects a
 * CloudProjectsPresenter to that grid and to dialogs. The constructor subscribes to the grid's row
 * updates, and each DataContext change attaches presenter callbacks and sets the grid page size.
 * Init hands the grid the presenter's progress banner and then builds the columns, copying the
 * grid's sort state and save action back to the presenter. Navigation requested before the first
 * Loaded event is queued and replayed on load. CleanUpControl detaches the callbacks and disposes
 * the presenter.
 */
using Core.Sys.Windows;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Ixrerio.Db.Windows.Records.Types;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.UI.ControlCenter.Columns;
using Ixrerio.UI.ControlCenter.Grids;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ControlCenter.MenuViews
{
    /// <summary>
    /// Interaction logic for CloudProjectsView.xaml
    /// </summary>
    public partial class CloudProjectsView : NotifyControl
    {
        /// <summary>
        /// Holds data, notify and focus in that order while the view has not loaded; OnLoaded
        /// checks the count and each item's type before replaying them.
        /// </summary>
        private List<object> DelayedNavigationData;
        /// <summary>
        /// Set only in OnLoaded; until it is true, NavigateTo queues the request instead of acting
        /// on it.
        /// </summary>
        private bool hasLoadedFirstTime = false;
        public CloudProjectsView()
        {
            InitializeComponent();
            // The grid reports row-count or sort changes here, and UpdateRows forwards them to the
            // presenter; CleanUpControl removes this handler.
            this._projectsGrid.UpdateRows += UpdateRows;
            this.DataContextChanged += (sender, args) =>
            {
                // A NewValue that is not a ProjectsPresenter becomes null, and AttachEvents then
                // falls back to the current DataContext.
                AttachEvents(args.NewValue as ProjectsPresenter);
                this._projectsGrid.SetDefaultPageSize(args.NewValue as ProjectsPresenter);
            };
            this.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the replay run on the first load only.
            this.Loaded -= OnLoaded;
            // This flag must be set before NavigateTo is called, or the replayed request would be
            // queued again instead of handled.
            this.hasLoadedFirstTime = true;
            // For example, a queued [data, true, false] replays as NavigateTo(data, true, false),
            // while a list with fewer than three items or wrong types is ignored.
            if (this.DelayedNavigationData?.Count >= 3 &&
                this.DelayedNavigationData[0] is NotifyControlData data &&
                this.DelayedNavigationData[1] is bool notify &&
                this.DelayedNavigationData[2] is bool focus)
            {
                this.NavigateTo(data, notify, focus);
            }
        }

        /// <summary>
        /// creates all columns
        /// </summary>
        /// <param name="presenter"></param>
        private void InitializeColumns(CloudProjectsPresenter presenter)
        {
            // The numeric arguments run from 1 to 10 across the columns, and 5 is reserved for the
            // optional profile column; each column carries the EstimateOrderByEnum value it sorts
            // by.
            var columns = new List<BaseDataGridColumn>()
            {
                this._projectsGrid.CreateModifiedColumn(9, order: EstimateOrderByEnum.EstimateLMD),
                this._projectsGrid.CreateTotalColumn(8, order: EstimateOrderByEnum.TotalAmount),
                this._projectsGrid.CreateStatusColumn(6, order: EstimateOrderByEnum.Status),
                this._projectsGrid.CreateHybridColumn(1,
                    showByDefault: () => presenter.ShowHybridName,
                    order: EstimateOrderByEnum.Hybrid),
                this._projectsGrid.CreateClaimNumberColumn(4, order: EstimateOrderByEnum.ClaimNumber),
                this._projectsGrid.CreateOwnerColumn(7, order: EstimateOrderByEnum.Owner),
                this._projectsGrid.CreateProjectTypeColumn(10, order: EstimateOrderByEnum.ProjectType),
                this._projectsGrid.CreateProjectColumn(2,
                    showByDefault: () => presenter.ShowProjectName,
                    order: EstimateOrderByEnum.Project),
                this._projectsGrid.CreateInsuredNameColumn(3,
                    showByDefault: () => presenter.ShowInsuredName,
                    order: EstimateOrderByEnum.InsuredName)
            };

            // The profile column is added when there is no presenter or when the presenter reports
            // multiple profiles.
            if (presenter == null || presenter.MultipleProfiles)
            {
                columns.Add(this._projectsGrid.CreateProfileColumn(5, order: EstimateOrderByEnum.Profile));
            }

            // Without a presenter, the column list is built but never handed to the grid.
            if (presenter != null)
            {
                // IsAllProjects chooses between the all-grid and recent-grid layout types, so the
                // two project lists keep separate layouts.
                var user = presenter.IsAllProjects ? UserLayoutType.UserAllGrid : UserLayoutType.UserRecentGrid;
                this._projectsGrid.InitializeColumns(user, columns);
                // The grid's current sort column and direction are copied after grid
                // initialization, so the presenter queries in the same order the grid displays.
                presenter.OrderBy = this._projectsGrid.OrderColumn;
                presenter.SortAscending = this._projectsGrid.SortAscending;
                presenter.SaveAction = this._projectsGrid.SaveLayout;
            }
        }

        public override void Init(object dataContext, string parentPath, int id)
        {
            base.Init(dataContext: dataContext, parentPath: parentPath, id: id);
            var presenter = dataContext as CloudProjectsPresenter;
            if (presenter?.ProgressBannerPresenter != null)
            {
                this._projectsGrid.Initialize(presenter.ProgressBannerPresenter);
            }
            // RefreshColumns is assigned before the columns are built, so the presenter can
            // trigger a column refresh on the grid.
            if (presenter != null) presenter.RefreshColumns = this._projectsGrid.RefreshColumns;
            this.InitializeColumns(presenter: presenter);
        }
        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            // Before the first load, the request is stored and true is reported as though it was
            // handled.
            if (this.hasLoadedFirstTime == false)
            {
                this.DelayNavigateTo(data: data, notify: notify, focus: focus);
                return true;
            }
            // Only a next string equal to "_dashboardHeader" is routed, to the dashboard header;
            // any other target returns false.
            if (data.TryGetNextString(out var target) && target == nameof(this._dashboardHeader))
            {
                return this._dashboardHeader.NavigateTo(data: data, notify: notify, focus: focus);
            }
            return false;
        }
        private void DelayNavigateTo(NotifyControlData data, bool notify, bool focus)
        {
            if (this.DelayedNavigationData == null)
            {
                this.DelayedNavigationData = new List<object>();
            }
            // Clearing keeps only the latest request, so a second early call replaces the first.
            this.DelayedNavigationData.Clear();
            this.DelayedNavigationData.AddRange(new object[] { data, notify, focus });
        }

        #region Key User Control
        public override bool ProcessKey(KeyPressedData data)
        {
            // Delete is declined unless keyboard focus is inside the grid; other keys go to the
            // presenter, and the result is false when the DataContext is not a
            // CloudProjectsPresenter.
            if (data.Key == Key.Delete && !this._projectsGrid.IsKeyboardFocusWithin) return false;
            return this.DataContext is CloudProjectsPresenter presenter && presenter.ProcessKey(data);   
        }

        #endregion

        #region Events Show Dialog

        private void ShowProjectFilterDialog(ProjectFilterPresenter pres)
        {
            base.OpenDialogWithOpaqueParent<ProjectFilterView, ProjectFilterPresenter, ProjectFilterModel>(pres);
        }

        #endregion

        #region Grid events & helpers

        /// <summary>
        /// Gets invoked when the number of rows change
        /// </summary>
        /// <param name="num"></param>
        private void UpdateRows(int num, EstimateOrderByEnum orderBy, bool isAscend)
        {
            if (!(this.DataContext is CloudProjectsPresenter presenter)) return;

            // The load runs on the thread pool and is not awaited, so UpdateRows returns at once.
            Task.Run(async () =>
            {
                await presenter.UpdateRowsAsync(rows: num, orderBy: orderBy, isAscend: isAscend);
            });
        }

        #endregion
        /// <summary>
        /// Attach events
        /// </summary>
        /// <param name="projectsPresenter"></param>
        private void AttachEvents(ProjectsPresenter projectsPresenter = null)
        {
            // The method returns without attaching anything unless the resolved object is a
            // CloudProjectsPresenter.
            if(!((projectsPresenter ?? this.DataContext) is CloudProjectsPresenter presenter)) return;
            presenter.ShowMessage += this.ShowMessage;
            // Events are added with += while dialog hooks are single delegate assignments;
            // CleanUpControl reverses each kind in the same way.
            presenter.ShowProjectFilterDialog = this.ShowProjectFilterDialog;
            presenter.ShowSmartObjectInfoView +=  OnShowSmartObjectInfoView; 
            presenter.ShowSnackbarWithActionEvent += this.ShowSnackbarWithAction; 
            presenter.ShowSnackbarEvent += ShowSnackbar;
            presenter.SupplementCorrectionDialog = this.ShowSupplementCorrectionDialog;
            presenter.ShowRequestXa = ShowRequestXaDialog;
        }

        private void OnShowSmartObjectInfoView(SmartObjectInfoPresenter smartObjectInfoPresenter)
        {
            new SmartObjectInfoView().ShowDialog(smartObjectInfoPresenter);
        }

        private void ShowSupplementCorrectionDialog(SupplementCorrectionPresenter presenter)
        {
            base.OpenDialogWithOpaqueParent<SupplementCorrectionDialog, SupplementCorrectionPresenter, Ixrerio.MP.Proj.Model.PaymentTracker.SupplementCorrectionModel>(presenter);
        }
        
        private void ShowRequestXaDialog(LordeVexRequestPresenter presenter)
        {
            // Snackbars raised by the request dialog's presenter are shown through this view.
            presenter.ShowSnackbarEvent += ShowSnackbar;
            this.OpenDialogWithOpaqueParent<LordeVexRequestDialog, LordeVexRequestPresenter, LordeVexRequestModel>(presenter);
        }

        public override void CleanUpControl()
        {
            // Teardown order: the grid handler is removed first, then the presenter hooks are
            // cleared, then the presenter is disposed, and base cleanup runs last.
            this._projectsGrid.UpdateRows -= UpdateRows;
            var presenter = this.DataContext as CloudProjectsPresenter;
            if (presenter != null)
            {
                // UpdateLayout, ShowNotes and ShowMergeWizardView are cleared here even though
                // nothing in this view assigns them.
                presenter.UpdateLayout = null;
                presenter.ShowProjectFilterDialog = null;
                presenter.ShowMessage -= this.ShowMessage;
                presenter.RefreshColumns = null;
                presenter.ShowNotes = null;
                presenter.ShowMergeWizardView = null;
                presenter.ShowSmartObjectInfoView -= OnShowSmartObjectInfoView;
                presenter.ShowSnackbarWithActionEvent -= this.ShowSnackbarWithAction;
                presenter.ShowSnackbarEvent -= ShowSnackbar;
                presenter.SupplementCorrectionDialog = null;
                presenter.ShowRequestXa = null;
                presenter.SaveAction = null;
                // Disposal follows the detaching, so the presenter holds no callbacks into this
                // view when it is disposed.
                presenter.Dispose();
            }
            base.CleanUpControl();
            
        }
    }
}
