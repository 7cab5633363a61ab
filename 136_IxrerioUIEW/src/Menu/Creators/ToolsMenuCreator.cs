namespace Ixrerio.UI.EW.Menu.Creators
{
    using System;
    using Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems;
    using Ixrerio.MP.EW.Presenter;
    using Ixrerio.MP.Low.Menu.MenuItemBases;
    using Ixrerio.MP.Low.Menu.MenuItemParams;
    using Ixrerio.UI.EW.Menu.Tools;
    using Ixrerio.UI.EWD;
    using Ixrerio.UI.EWD.XactContents.Collaboration;
    using Ixrerio.UI.Low;
    using Ixrerio.UI.Low.Menu;
    using Ixrerio.UI.PaymentTracker;
    using Ixrerio.UI.Proj;
    using Ixrerio.UI.Proj.VendorExport;

    internal class ToolsMenuCreator : BaseMenuCreator
    {
        #region Ctor
#nullable enable
        internal ToolsMenuCreator(SideBarControl sideBar, EstimateWriterPresenter estWriterPres, Action<WorkOrderMenuItem>? workOrderLauncher, Action<ReferralAssignmentMenuItem>? referralAssignmentLauncher, Action<GrandTotalAdjustmentMenuItem>? grandTotalAdjustmentLauncher) : base(sideBar) 
        {
            _workOrderLauncher = workOrderLauncher;
            _referralAssignmentLauncher = referralAssignmentLauncher;
            _grandTotalAdjustmentLauncher = grandTotalAdjustmentLauncher;
            _writerPresenter = estWriterPres; 
        }
#nullable disable
        #endregion //Ctor

        #region Privates
        private EstimateWriterPresenter _writerPresenter;
        private Action<WorkOrderMenuItem> _workOrderLauncher;
        private Action<ReferralAssignmentMenuItem> _referralAssignmentLauncher;
        private Action<GrandTotalAdjustmentMenuItem> _grandTotalAdjustmentLauncher;
        private DashboardNavHeader _ptHeader;
        private PaymentTrackerFormView _ptFormView;
        private DateTime _ptLastVisited;
        #endregion //Privates

        #region Methods
        internal ToolsParameters CreateToolsParameters() 
        {
            // The launchers are wrapped and read when they are invoked, so after Cleanup clears
            // them, launching does nothing. An item of the wrong type is passed as null.
            return new ToolsParameters
            {
                EstWriterPresenter = _writerPresenter,
                LaunchWorkOrder = (menuItem) => { _workOrderLauncher?.Invoke(menuItem as WorkOrderMenuItem); },
                LaunchGrandTotalAdjustment = (menuItem) => { _grandTotalAdjustmentLauncher?.Invoke(menuItem as GrandTotalAdjustmentMenuItem); },
                LaunchReferralAssignment = (menuItem) => { _referralAssignmentLauncher?.Invoke(menuItem as ReferralAssignmentMenuItem); },
            };
        }
 
#nullable enable
        internal NotifyControl? GetControl(MenuItemBase? menuItem) 
        {
            // Check the cache first, return it if we have it.
            if (_menuControls.TryGetValue(menuItem, out NotifyControl? control))
            {
                return control;
            }

            // We haven't already cached one, prepare for potential caching.
            switch (menuItem?.GetType().Name)
            {
                case "CopyFromProjectMenuItem":
                    var navHeaderCopyFromProject = GetNavHeader(menuItem, _writerPresenter, new CopyFromProjectToolsView());                    
                    _menuControls.Add(menuItem, navHeaderCopyFromProject);
                    return navHeaderCopyFromProject;
#if false // The payment tracker page is written against another version of 070's PaymentTrackerFormView (a presenter constructor, CleanUpControl) and of 197's presenter (SetupPaymentTrackerStuff, OnLeavePaymentTracker).
                case "PaymentTrackerMenuItem":
                    // The payment tracker is never put in _menuControls, so it skips the cache
                    // check above and is checked for staleness on every visit.
                    if (_ptHeader is null)
                    {
                        // Wired only on the first build, so the handler is attached once; later
                        // rebuilds reuse the same menu item and keep it. On each entry it reloads
                        // data for the current coverage.
                        menuItem.Enter = (object? sender, EventArgs args) => { _writerPresenter.PaymentTrackerFormToolsPresenter.SetDataForCurrentCoverage(); };
                        // Subscribed once for the lifetime of this creator; a second subscription
                        // would call OnLeavePaymentTracker twice per exit.
                        _writerPresenter.Exit += (pres) => pres.OnLeavePaymentTracker();                     
                        SetupPaymentTracker(menuItem);
                    }
                    else if (GetPaymentTrackerNeedsRefresh()) 
                    {
                        // The old view is cleaned up before it is replaced, so it does not stay
                        // attached to the presenter next to the new one.
                        _ptFormView.CleanUpControl();
                        SetupPaymentTracker(menuItem);
                    }
                    // Set after any rebuild, so a status change that happens after this visit
                    // marks the view as stale next time.
                    _ptLastVisited = DateTime.Now;
                    return _ptHeader;
#endif
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls, 149's CollaborationView a window.
                case "ContentsCollabMenuItem":
                    var headerCollab = GetNavHeader(menuItem, _writerPresenter, new CollaborationView());
                    _menuControls.Add(menuItem, headerCollab);
                    return headerCollab;
#endif
                case "VendorExchangeMenuItem":
                    var headerVendorExchange = GetNavHeader(menuItem, _writerPresenter, new VendorExportView());
                    _menuControls.Add(menuItem, headerVendorExchange);
                    return headerVendorExchange;
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls, 149's/100's views are ControlBase tab pages.
                case "UnderwritingChecklistMenuItem":
                    // Saves the checklist whenever the user leaves its view, and tolerates a
                    // presenter that has already been cleared.
                    menuItem.Leave = (object? sender, EventArgs args) => { _writerPresenter?.UnderwritingChecklistToolsPresenter?.Save(); };
                    var navHeaderUnderwritingChecklist = GetNavHeader(menuItem, _writerPresenter, new UnderwritingChecklistFormView());
                    _menuControls.Add(menuItem, navHeaderUnderwritingChecklist);
                    return navHeaderUnderwritingChecklist;
                case "LanneraSubmitMenuItem":
                    var navHeaderLanneraSubmit = GetNavHeader(menuItem, _writerPresenter, new LanneraSubmitView());
                    _menuControls.Add(menuItem, navHeaderLanneraSubmit);
                    return navHeaderLanneraSubmit;
#endif
                default:
                    return null;                
            }
        }
#nullable disable
#if false // The payment tracker page is written against another version of 070's PaymentTrackerFormView (a presenter constructor, CleanUpControl) and of 197's presenter (SetupPaymentTrackerStuff, OnLeavePaymentTracker).
        private void SetupPaymentTracker(MenuItemBase menuItem) 
        {
            // This must run before the presenter is read below, since the form view and the menu
            // item are bound to the presenter it prepares.
            _writerPresenter.SetupPaymentTrackerStuff();
            _writerPresenter.PaymentTrackerFormToolsPresenter.PaymentTrackerMenuItem = menuItem;
            _ptFormView = new PaymentTrackerFormView(_writerPresenter.PaymentTrackerFormToolsPresenter);
            _ptHeader = GetNavHeader(menuItem, _writerPresenter, _ptFormView);
        }

        private bool GetPaymentTrackerNeedsRefresh()
        {
            // A missing presenter, info or data counts as not current, because the null chain
            // gives null and null == true is false.
            var current = _writerPresenter.EstData.IsCompleteStatus() && _writerPresenter.PaymentTrackerFormToolsPresenter?.PTInfo?.PTInfoData?.IsDataCurrent == true;
            // Stale when the estimate is not complete, the data is not current, or the status
            // changed after the last visit. For example, last visited 10:00 and status changed
            // 10:05 means a rebuild.
            return current == false || _ptLastVisited < _writerPresenter.EstData.Estimate.Info.DateTimeStatusChanged;
        }
#endif

        #endregion //Methods

        #region Cleanup
        public override void Cleanup() 
        {
            base.Cleanup();

            _writerPresenter = null;

            _workOrderLauncher = null;
            _referralAssignmentLauncher = null;
            _grandTotalAdjustmentLauncher = null;

            _ptHeader = null;
            // Called before the field is cleared; _ptHeader was cleared first, but it is not
            // cleaned up here.
#if false // The payment tracker page is written against another version of 070's PaymentTrackerFormView (a presenter constructor, CleanUpControl) and of 197's presenter (SetupPaymentTrackerStuff, OnLeavePaymentTracker).
            _ptFormView?.CleanUpControl();
#endif
            _ptFormView = null;
        }
        #endregion //Cleanup

    }
}
