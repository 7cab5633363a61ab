using System;
using System.Diagnostics;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.Windows.MVVM;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.DataTransfer;
using Jalterel.Core.Project;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.UI.Low;
using Ixrerio.UI.Low.Menu;
using Ixrerio.UI.Proj;
using Ixrerio.UI.WorkOrder;
using Ixrerio.MP.EW.Menu;
using Ixrerio.MP.EW.Menu.ClaimInfo;
using Ixrerio.MP.EW.Menu.Documents;
using Ixrerio.MP.EW.Menu.Estimate;
using Ixrerio.MP.EW.Menu.Estimate.EstimateItems;
using Ixrerio.MP.EW.Menu.Estimate.Sketch;
using Ixrerio.MP.EW.Menu.Estimate.XactContents;
using Ixrerio.MP.EW.Menu.Photos;
using Ixrerio.MP.EW.Menu.Required;
using Ixrerio.MP.EW.Menu.Tools;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EW.Presenter;
using System.Windows.Input;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Menu;
using System.Threading.Tasks;
using Ixrerio.UI.ClaimManager;
using Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems;
using Ixrerio.UI.Writer;
using System.Windows;

namespace Ixrerio.UI.EW.Menu.Creators
{
    /// <summary>
    /// Provides the setup navigation for the EstimateWriter
    /// </summary>
    internal class EstimateWriterMenuCreator : BaseMenuCreator
    {
        #region Variables

        /// <summary>
        /// Tracks the total of the save that is running, so the first save status it sets can be
        /// removed by the matching finish handler.
        /// </summary>
        private readonly EstimateWriterPresenter _writerPresenter;
        private SketchImagePopupViewManager _imagePopupView;
        private bool _isClosing;
        private readonly EstData _ed;
        private MainMenu _topMenu;
        private EstimateSideMenu _sideMenu;
        private RequiredMenuCreator _requiredMenuCreator;
        private ClaimInfoMenuCreator _claimInfoMenuCreator;
        private EstimateMenuCreator _estimateMenuCreator;
        private ToolsMenuCreator _toolsMenuCreator;
        private DocumentsMenuCreator _documentsMenuCreator;

        private EstimateDoc EstDoc => _ed.EstimateDoc;

        /// <summary>
        /// Minimum time in milliseconds the saving status is shown
        /// </summary>
        private readonly int MINIMUM_TIME_SAVING = 2000;
        /// <summary>
        /// Started when a save begins and stopped when it finishes. While it runs, the
        /// unsaved-changes status is suppressed. Stop does not reset it, so a later Start resumes
        /// from the elapsed time already counted.
        /// </summary>
        private readonly Stopwatch _minimumSavingTimer = new Stopwatch();

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sideBar">The side menu being used</param>
        /// <param name="estWriterPresenter">The estimate writer presenter</param>
        public EstimateWriterMenuCreator(ref SideBarControl sideBar, EstimateWriterPresenter estWriterPresenter)
            : base(sideBar)
        {
            _writerPresenter = estWriterPresenter;
            // Lets the presenter ask for a screen change. Requests that arrive before the menu
            // exists are ignored in NavigateToDestination.
            _writerPresenter.NavigateToDestination += NavigateToDestination;
            _ed = estWriterPresenter.EstData;
            // Resolved once at construction and reused as the owner window for every dialog opened
            // from the tools callbacks below.
            var parentWindow = Window.GetWindow(sideBar);

            // These three subscriptions are removed again in OnClosing.
            _ed.OnChangedPropertyModified += SaveStatusUnSavedHandler;
#if false // 197's EstimateWriterPresenter raises no save-started/finished events.
            _writerPresenter.SaveStarted += SaveStatusBeginHandler;
            _writerPresenter.SaveFinished += SaveStatusFinishedHandler;
#endif

            // All sub-creators must exist before CreateMenus runs, because CreateSideMenu asks
            // each of them for its parameters.
            _requiredMenuCreator = new RequiredMenuCreator(sideBar, _writerPresenter);
            _claimInfoMenuCreator = new ClaimInfoMenuCreator(sideBar, _writerPresenter);
            _estimateMenuCreator = new EstimateMenuCreator(sideBar, _writerPresenter);
            _toolsMenuCreator = new ToolsMenuCreator(sideBar, _writerPresenter,
                (WorkOrderMenuItem menuItem) =>
                {
                    var view = new WorkOrderSLView();
                    view.SetOwner(parentWindow);
                    view.Initialize(menuItem.GetDataContext() as WorkOrderSLPresenter);
                    // ShowDialog blocks until the dialog closes, so the opacity change only lasts
                    // while the dialog is open.
                    UIWindowBase.ApplyAndRemoveOpacity(parentWindow, () => view.ShowDialog());
                },
                (ReferralAssignmentMenuItem menuItem) =>
                {
                    var view = new ReferralAssignmentView();
                    view.SetOwner(parentWindow);
                    view.Initialize(menuItem.GetDataContext() as ReferralAssignmentPresenter);
                    UIWindowBase.ApplyAndRemoveOpacity(parentWindow, () => view.ShowDialog());
                },
                (GrandTotalAdjustmentMenuItem menuItem) =>
                {
#if false // 100's GrandTotalAdjustmentView stays out there.
                    var view = new GrandTotalAdjustmentView();
                    view.Initialize(menuItem.GetDataContext() as GrandTotalAdjustmentViewModel);
                    // Subscribed only while the dialog is open. The handler is removed once
                    // ShowDialog returns, so the view's event no longer holds a reference to this
                    // creator.
                    view.NavigateRequested += NavigateToDestination;
                    UIWindowBase.ApplyAndRemoveOpacity(parentWindow, () => view.ShowDialog());
                    view.NavigateRequested -= NavigateToDestination;
#endif
                });
            _documentsMenuCreator = new DocumentsMenuCreator(sideBar, _writerPresenter);

            // Runs last so every field it depends on is already assigned.
            CreateMenus();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Setup that takes place once the estimate has been loaded
        /// </summary>
        public void PostLoadSetup()
        {
            // Until this runs, _imagePopupView is null, and property views built earlier receive a
            // null popup view.
            _imagePopupView = new SketchImagePopupViewManager();
            _estimateMenuCreator.SetImagePopupView(_imagePopupView);
        }

        /// <summary>
        /// Called when the estimate writer is closing
        /// </summary>
        public void OnClosing()
        {
            // Set first so that grand total refreshes arriving during shutdown leave the header
            // alone.
            _isClosing = true;
            _imagePopupView?.Close();
            _estimateMenuCreator.OnClosing();
            _documentsMenuCreator.OnClosing();
            // Undoes the subscription made in HookUpTheGrandTotalRefresh and those made in the
            // constructor.
#if false // 041's EstimateStatusBarPresenter raises no grand-total event (it notifies the GrandTotal property).
            _writerPresenter.StatusBarPresenter.GrandTotalChanged -= RefreshSideMenuHeader;
#endif
            _ed.OnChangedPropertyModified -= SaveStatusUnSavedHandler;
#if false // 197's EstimateWriterPresenter raises no save-started/finished events.
            _writerPresenter.SaveStarted -= SaveStatusBeginHandler;
            _writerPresenter.SaveFinished -= SaveStatusFinishedHandler;
#endif
        }

        /// <summary>
        /// Returns the deepest selected menu item starting at the given item
        /// </summary>
        /// <param name="item">The item to start searching from</param>
        /// <returns>The selected item, or null if none is selected</returns>
        public MenuItem GetActuallySelectedItem(MenuItem item)
        {
            // Depth-first search in which a selected parent wins over its children, and the first
            // selected child in list order wins over later ones. Every child must be a MenuItem or
            // the cast throws.
            if (item.IsSelected)
                return item;

            foreach (MenuItemBase child in item.MenuItems)
            {
                var selected = GetActuallySelectedItem((MenuItem)child);
                if (selected != null)
                    return selected;
            }

            return null;
        }

        /// <summary>
        /// Forwards key presses to the sketch when it is the selected control
        /// </summary>
        /// <param name="e"></param>
        public void HandleKeyDown(KeyEventArgs e)
        {
            // Forwards only events no earlier handler consumed, and only while the sketch view is
            // the visible control.
            if (!e.Handled && SideBar.SelectedControl is SketchWrapperView)
                _estimateMenuCreator.HandlbrimeRelKeyDown(e);
        }

        /// <summary>
        /// Selects the menu item matching the requested destination
        /// </summary>
        /// <param name="ewDestination">The destination to navigate to</param>
        public void NavigateToDestination(EWDestination ewDestination)
        {
            // _topMenu is assigned in CreateMenus; any destination requested before that is
            // dropped.
            if (_topMenu == null)
                return;

            string path = null;
            switch (ewDestination)
            {
                // This case performs an action instead of navigating, so path stays null and the
                // selection does not change.
                case EWDestination.QuickBooks:
                    _writerPresenter.QuickBooksCommunicate();
                    break;
                case EWDestination.Sketch:
                    path = _topMenu.TryGetPath(typeof(SketchMenuItem));
                    break;
#if false // No version of 078's EWDestination names the sketch tools page.
                case EWDestination.SketchTools:
                    path = _topMenu.TryGetPath(typeof(SketchToolsMenuItem));
                    break;
#endif
                // Several destinations share one screen, so case labels are grouped onto the same
                // menu item type.
                case EWDestination.EstItems:
                    path = _topMenu.TryGetPath(typeof(EstItemsSubMenuItem));
                    break;
                case EWDestination.Components:
                    path = _topMenu.TryGetPath(typeof(ComponentsSubMenuItem));
                    break;
                case EWDestination.SupportingEvents:
                    path = _topMenu.TryGetPath(typeof(SupportingEventsMenuItem));
                    break;
                case EWDestination.BaseServiceCharge:
                    path = _topMenu.TryGetPath(typeof(BaseServiceChargeMenuItem));
                    break;
                case EWDestination.LaborSummary:
                    path = _topMenu.TryGetPath(typeof(LaborSummaryMenuItem));
                    break;
                case EWDestination.LaborMinimums:
                    path = _topMenu.TryGetPath(typeof(LaborMinimumsMenuItem));
                    break;
                case EWDestination.Inventory:
                    path = _topMenu.TryGetPath(typeof(InventoryMenuItem));
                    break;
                case EWDestination.Pricing:
                    path = _topMenu.TryGetPath(typeof(PricingMenuItem));
                    break;
                case EWDestination.Interview:
                    path = _topMenu.TryGetPath(typeof(InterviewMenuItem));
                    break;
                case EWDestination.CatSelReview:
                    path = _topMenu.TryGetPath(typeof(CatSelReviewMenuItem));
                    break;
                case EWDestination.Activity:
                    path = _topMenu.TryGetPath(typeof(ActivityReportMenuItem));
                    break;
                case EWDestination.Admin:
                case EWDestination.InsuredInformation:
                    path = _topMenu.TryGetPath(typeof(InsuredInfoMenuItem));
                    break;
                case EWDestination.CoverageLoss:
                    path = _topMenu.TryGetPath(typeof(CovLossMenuItem));
                    break;
                case EWDestination.ProjectParameterInformation:
                case EWDestination.Params:
                    path = _topMenu.TryGetPath(typeof(ParametersMenuItem));
                    break;
                case EWDestination.PrevLoss:
                    path = _topMenu.TryGetPath(typeof(PrevLossMenuItem));
                    break;
                case EWDestination.LossRecap:
                    path = _topMenu.TryGetPath(typeof(LossRecapMenuItem));
                    break;
                case EWDestination.AssignmentReferral:
                    path = _topMenu.TryGetPath(typeof(AssignmentReferralMenuItem));
                    break;
                // Required, Complete and Warnings all open the single required-steps screen.
#if false // No version of 078's EWDestination names the required or warnings pages; Complete leads there.
                case EWDestination.Required:
                case EWDestination.Warnings:
#endif
                case EWDestination.Complete:
                    path = _topMenu.TryGetPath(typeof(RequiredMenuItem));
                    break;
                case EWDestination.UWChecklist:
                    path = _topMenu.TryGetPath(typeof(UnderwritingChecklistMenuItem));
                    break;
                case EWDestination.PaymentTracker:
                    path = _topMenu.TryGetPath(typeof(PaymentTrackerMenuItem));
                    break;
                case EWDestination.ReportManagement:
                    path = _topMenu.TryGetPath(typeof(ReportsMenuItem));
                    break;
#if false // No version of 078's EWDestination names the photos page.
                case EWDestination.Photos:
                    path = _topMenu.TryGetPath(typeof(PhotosMenuItem));
                    break;
#endif
            }

            // Skips navigation when the target path is already selected at any depth of the
            // current selection chain. The async selection change is not awaited.
            if (path != null && !IsAlreadySelected(path, _topMenu.SelectedMenu))
                _topMenu.ChangeSelectionAsync(new NotifyControlData(path, null));
        }

        /// <summary>
        /// Base cleanup runs first, then each child creator, then the side menu and the sidebar
        /// control. Fields are nulled and accessed with ?. so repeated calls do not throw.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            _requiredMenuCreator?.Cleanup();
            _requiredMenuCreator = null;
            _claimInfoMenuCreator?.Cleanup();
            _claimInfoMenuCreator = null;
            _estimateMenuCreator?.Cleanup();
            _estimateMenuCreator = null;
            _toolsMenuCreator?.Cleanup();
            _toolsMenuCreator = null;
            _documentsMenuCreator?.Cleanup();
            _documentsMenuCreator = null;
            _sideMenu?.Dispose();
            _sideMenu = null;
            SideBar?.CleanUpControl();
        }

        #endregion Public Methods

        #region Private Methods

        private void CreateMenus()
        {
            // The side menu must be attached before SideBar.Menu is read into _topMenu.
            CreateSideMenu();
            _topMenu = SideBar.Menu;
            HookUpTheGrandTotalRefresh();
        }

        private void CreateSideMenu()
        {
            _sideMenu = new EstimateSideMenu(
                new MenuItemData(null, _ed.Xm8State, 0, string.Empty, string.Empty,
                    MenuItemType.EstimateSideMenu, MenuItemInitType.EstimateWriter, null, true, _writerPresenter.EstimateUIDoc),
                new EstimateSidebarParameters
                {
                    ClaimInfoParameters = _claimInfoMenuCreator.CreateClaimInfoParameters(),
                    ToolsParameters = _toolsMenuCreator.CreateToolsParameters(),
                    PhotosParameters = CreatePhotosParameters(),
                    EstimateParameters = _estimateMenuCreator.CreateEstimateParameters(),
                    RequiredParameters = _requiredMenuCreator.CreateRequiredParameters(),
                    SaveExitCommand = _writerPresenter.SaveAndExitCommand
                },
                true);

            AttachToSideBar(_sideMenu);
            // The initial refresh passes the title and summary handler. Later refreshes from the
            // grand total event pass only the total.
            RefreshSideMenuHeader(CurrentGrandTotal, MenuTitle, ShowViewSummary);
        }

        private void AttachToSideBar(EstimateSideMenu menu)
        {
            // Must be set before InitializeMenu and SelectDefaultItemAsync, so the default
            // selection can already resolve its control.
            SideBar.GetControlFunc = GetControl;
            SideBar.InitializeMenu(menu);
            menu.SelectDefaultItemAsync();
        }

        private void HookUpTheGrandTotalRefresh()
        {
#if false // 041's EstimateStatusBarPresenter raises no grand-total event (it notifies the GrandTotal property).
            _writerPresenter.StatusBarPresenter.GrandTotalChanged += RefreshSideMenuHeader;
#endif
        }

        private void RefreshSideMenuHeader()
        {
            // A cancelled task during a grand total change is swallowed so a cancelled update does
            // not surface as an error.
            try
            {
                RefreshSideMenuHeader(CurrentGrandTotal);
            }
            catch (TaskCanceledException)
            {
            }
        }

        /// <summary>
        /// Refreshes the side menu header
        /// </summary>
        /// <param name="grandTotal"></param>
        /// <param name="title"></param>
        /// <param name="viewSummary"></param>
        private void RefreshSideMenuHeader(double? grandTotal, string title = null, RoutedEventHandler viewSummary = null)
        {
            // Once closing has started, the header may be torn down, so refreshes are ignored.
            if (_isClosing)
                return;

            (SideBar.HeaderControl as EstimateSidebarHeader)?.RefreshControls(grandTotal, title, viewSummary);
        }

        private void ShowViewSummary(object sender, RoutedEventArgs e)
        {
#if false // 197's EstimateWriterPresenter has no SummaryTotalsCommand (its summary totals run through the private OnSummaryTotalsClick).
            _writerPresenter.SummaryTotalsCommand.Execute(null);
#endif
        }

        private double CurrentGrandTotal => EstDoc.LastCalculatedGrandTotal;

        private string MenuTitle => EstDoc.Info.ProjCode;

        private bool IsAlreadySelected(string path, MenuItemBase selected)
        {
            if (path == selected.Path)
                return true;

            var menuItem = selected as MenuItem;
            // Walks down the chain of selected submenus. A non-MenuItem or an item with no
            // selection ends the search as not selected.
            return menuItem != null && menuItem.SelectedMenu != null && IsAlreadySelected(path, menuItem.SelectedMenu);
        }

        private PhotosParameters CreatePhotosParameters()
        {
            return new PhotosParameters
            {
                EstData = _ed,
                DefaultFolderId = string.Empty,
                EstWriterPresenter = _writerPresenter
            };
        }

        private NotifyControl GetControl(MenuItemBase menuItem)
        {
            // These are base types checked before the name switch, so any subclass is handled
            // without listing its type name.
#if false // the side menu of another version: its sketch page is another SketchWrapperView (a NotifyControl with the side menu's members) and its contents sub-tab wrappers (149's XactContentsSubTabWrapper) are ControlBase pages.
            if (menuItem is SketchMenuItemBase sketchMenuItem)
                return _estimateMenuCreator.SetupSketchControl(sketchMenuItem);

            if (menuItem is XactContentsMenuItemBase contentsMenuItem)
                return _estimateMenuCreator.SetupXactContentsControl(contentsMenuItem);
#endif

            // Matches on the exact runtime type name. Renaming a menu item class makes it fall
            // through to the default case and get no control. A null item also yields null.
            switch (menuItem?.GetType().Name)
            {
                case "RequiredMenuItem":
                    return _requiredMenuCreator.GetControl(menuItem);
                case "ClaimInfoMenuItem":
                case "InsuredInfoMenuItem":
                case "AssignmentReferralMenuItem":
                case "CovLossMenuItem":
                case "ParametersMenuItem":
                case "LossRecapMenuItem":
                case "PrevLossMenuItem":
                case "ISOClaimSearchMenuItem":
                case "ActivityReportMenuItem":
                    return _claimInfoMenuCreator.GetControl(menuItem as EstimateMenuItemBase);
#if false // 058's PropertyInsightView stays out there.
                case "ValbenixPropertyMenuItem":
                {
                    // Only this view needs the sketch image popup. It is null if PostLoadSetup has
                    // not run yet.
                    var propertyView = _claimInfoMenuCreator.GetControl(menuItem as EstimateMenuItemBase) as PropertyInsightView;
                    propertyView?.SetImagePopupView(_imagePopupView);
                    return propertyView;
                }
#endif
                case "CopyFromProjectMenuItem":
                case "PaymentTrackerMenuItem":
                case "ContentsCollabMenuItem":
                case "VendorExchangeMenuItem":
                case "UnderwritingChecklistMenuItem":
                case "LanneraSubmitMenuItem":
                    return _toolsMenuCreator.GetControl(menuItem);
                case "EstimateItemsMenuItem":
                case "EstItemsSubMenuItem":
                case "ComponentsSubMenuItem":
                case "SupportingEventsMenuItem":
                case "BaseServiceChargeMenuItem":
                case "LaborMinimumsMenuItem":
                case "LaborSummaryMenuItem":
                case "PriceAdjustmentsMenuItem":
                    return _estimateMenuCreator.GetControl(menuItem);
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls; this DocumentsMenuCreator makes none (no GetControl).
                case "DocumentsMenuItem":
                case "ReportsMenuItem":
                case "ReportManagementMenuItem":
                case "FormsMenuItem":
                    return _documentsMenuCreator.GetControl(menuItem);
#endif
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls, 100's ImageViewerControlView a window; 197's presenter holds no NonLazyCustomFormsViewModel.
                case "PhotosMenuItem":
                    // Assigned on every request for this control, replacing any earlier Leave
                    // handler. On leaving the photos screen, other screens reload images;
                    // presenters not yet created are skipped by the ?. calls.
                    menuItem.Leave = (s, e) =>
                    {
                        _writerPresenter.NonLazySketchPresenter?.RefreshImages();
                        _writerPresenter.NonLazyReportManagementPresenter?.RefreshPhotosInMergeLists();
                        _writerPresenter.NonLazyCustomFormsViewModel?.UpdateOnImageBrowserClose();
                    };
                    return GetNavHeader(menuItem, _writerPresenter, new ImageViewerControlView());
#endif
                default:
                    return null;
            }
        }

        #endregion Private Methods

        #region Custom Events

        /// <summary>
        /// Forwards the Ref Search Window closing event.
        /// </summary>
        internal event EventHandler RefSearchWindowClosing
        {
            // Forwards directly to the estimate creator. After Cleanup that field is null, so
            // adding or removing a handler throws.
            add { _estimateMenuCreator.RefSearchWindowClosing += value; }
            remove { _estimateMenuCreator.RefSearchWindowClosing -= value; }
        }

        protected void SaveStatusBeginHandler()
        {
            var item = GetSelectedItem();
            if (item == null)
                return;

            // Starts the minimum display timer only when an item is selected to show the status.
            _minimumSavingTimer.Start();
            item.TitleStatus = RS.BUSY_SAVING;
        }

        protected async void SaveStatusFinishedHandler(string errorMessage)
        {
            // Pads the busy display to at least MINIMUM_TIME_SAVING. For example, if the save took
            // 500 ms, the handler waits 1500 ms before showing the result.
            var delayNeeded = (int)_minimumSavingTimer.Elapsed.TotalMilliseconds;
            _minimumSavingTimer.Stop();

            if (delayNeeded < MINIMUM_TIME_SAVING)
                await Task.Delay(MINIMUM_TIME_SAVING - delayNeeded);

            // Re-read after the delay, so the status lands on whatever item is selected then,
            // which may not be the one marked busy.
            var item = GetSelectedItem();
            if (item == null)
                return;

            // On an error the status is cleared instead of showing saved.
            item.TitleStatus = errorMessage.IsNullOrEmpty() ? RS.SAVED : string.Empty;
        }

        private void SaveStatusUnSavedHandler(bool changed)
        {
            // Ignores change notifications while the save timer runs, so the busy or saved status
            // is not overwritten mid-save.
            if (!changed || _minimumSavingTimer.IsRunning)
                return;

            var item = GetSelectedItem();
            if (item == null)
                return;

            item.TitleStatus = RS.YOU_HAVE_UNSAVED_CHANGES;
        }

        private MenuItem GetSelectedItem()
        {
            return SideBar?.Menu?.SelectedMenu as MenuItem;
        }
        #endregion
    }
}
