/*
 * Builds the contents main tab with four sub-pages (inventory, pricing, interview, CatSel review)
 * plus a shared toolbar and command controls. Views, the toolbar and page wrappers are all created
 * on demand: each page's lazy-init callback builds a wrapper and hands it to LoadView, and the
 * page's refresh callback reloads the same wrapper through LoadView. LoadView cleans the
 * previously shown page, switches command and grouping state when entering or leaving CatSel
 * review, then records the new current page. The last active page is stored in the estimate's UI
 * document as a WindowID and mapped to a page index through a fixed list. CleanUpControl tears
 * down every view and wrapper created so far.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.UI.Low;
using ContentsItemView = Ixrerio.MP.EWD.ViewModel.XactContents.ContentsItemView;

namespace Ixrerio.UI.EWD.XactContents
{
    public class XactContentsTab : TabStripMainTab
    {
        /// <summary>
        /// Single view model for the whole tab; each view and the toolbar are initialized with the
        /// sub view model they need from it.
        /// </summary>
        [NotNull]
        private readonly XactContentsViewModel _viewModel;
        /// <summary>
        /// Each view field stays null until its property getter first runs, and CleanUpControl
        /// resets it to null, so an access after cleanup builds a fresh view.
        /// </summary>
        [CanBeNull]
        private InventoryGrid.InventoryGridView _inventoryGridView;
        [CanBeNull]
        private CatSelReview.CatSelReviewView _catSelReviewView;
        [CanBeNull]
        private PricingView _pricingView;
        [CanBeNull]
        private InterviewView _interviewView;
        [CanBeNull]
        private Toolbar _toolbar;
        /// <summary>
        /// Wrapper most recently passed to LoadView; null before the first page load, and read by
        /// CleanCurrentTabUI and TabDeactivated.
        /// </summary>
        [CanBeNull]
        private XactContentsSubTabWrapper _currentTab;
        /// <summary>
        /// Wrappers loaded at least once, each listed once; CleanUpControl cleans each of them and
        /// then empties the list.
        /// </summary>
        [CanBeNull]
        private System.Collections.Generic.List<XactContentsSubTabWrapper> _InitializedTabs;
        /// <summary>
        /// Maps page index to WindowID, so its order must match the Pages array: index 0 Inventory,
        /// 1 Pricing, 2 Interview, 3 CatSelReview.
        /// </summary>
        [NotNull]
        private readonly System.Collections.Generic.List<WindowID> _currentSubTab;

        /// <summary>
        /// One toolbar is shared by every page; LoadView passes it to each wrapper it loads.
        /// </summary>
        [NotNull]
        private Toolbar Toolbar
        {
            get
            {
                if (_toolbar == null)
                {
                    _toolbar = new Toolbar {GetStatusIndicatorMenu = GetStatusIndicatorMenu};
                    _toolbar.Initialize(_viewModel);
                }
                return _toolbar;
            }
        }
        [NotNull]
        private InventoryGrid.InventoryGridView InventoryGridView
        {
            get
            {
                if (_inventoryGridView == null)
                {
                    _inventoryGridView = new InventoryGrid.InventoryGridView();
                    _inventoryGridView.Initialize(_viewModel.InventoryGridViewModel);
                }
                return _inventoryGridView;
            }
        }
        [NotNull]
        private CatSelReview.CatSelReviewView CatSelReviewView
        {
            get
            {
                if (_catSelReviewView == null)
                {
                    _catSelReviewView = new CatSelReview.CatSelReviewView();
                    _catSelReviewView.Initialize(_viewModel.CatSelPresenter);
                }
                return _catSelReviewView;
            }
        }
        [NotNull]
        private PricingView PricingView
        {
            get
            {
                if (_pricingView == null)
                {
                    _pricingView = new PricingView();
                    _pricingView.Initialize(_viewModel.PricingViewModel);
                }
                return _pricingView;
            }
        }
        /// <summary>
        /// Building the interview view reads InventoryGridView, so it also creates the inventory
        /// grid view if that does not exist yet.
        /// </summary>
        [NotNull]
        private InterviewView InterviewView
        {
            get
            {
                if (_interviewView == null)
                {
                    _interviewView = new InterviewView { Inventory = InventoryGridView };
                    _interviewView.Initialize(_viewModel.InterviewViewModel);
                }
                return _interviewView;
            }
        }

        /// <summary>
        /// The constructor only wires page buttons and callbacks; no view or wrapper is built until
        /// a page's lazy-init callback runs.
        /// </summary>
        public XactContentsTab([NotNull] XactContentsViewModel viewModel)
        {
            _viewModel = viewModel;
            Text = RS.XACTCONTENTS;
            InitType = TabStripInitType.DataContext;

            // this method gets invoked only once since the tab controls remains persisted
            // when the tab is deactivated simply insure default UI effects are reset
            Leave = TabDeactivated;

            // Each page supplies a LazyInit that builds its wrapper and a Refresh that reloads an
            // existing wrapper; only Inventory starts in the selected state.
            Pages = new[]
                        {
                new TabStripPageButton
                    {
                        Text = RS.INVENTORY,
                        State = TabStripButtonState.Selected,
                        InitType = TabStripInitType.LazyDataContext,
                        LazyInit = LazyInitInventoryDataContext,
                        Refresh = RefreshInventoryGridView
                    },
                new TabStripPageButton
                    {
                        Text = RS.PRICING,
                        InitType = TabStripInitType.LazyDataContext,
                        LazyInit = LazyInitPricingDataContext,
                        Refresh = RefreshPricingView
                    },
                new TabStripPageButton
                    {
                        Text = RS.INTERVIEW,
                        InitType = TabStripInitType.LazyDataContext,
                        LazyInit = LazyInitInterviewDataContext,
                        Refresh = RefreshInterviewView
                        
                    },
                    new TabStripPageButton
                    {
                        Text = RS.CAT_SEL_REVIEW,
                        InitType = TabStripInitType.LazyDataContext,
                        LazyInit = LazyInitCatSelReviewDataContext,
                        Refresh = RefreshCatSelReviewView

                    }
            };


            // initially display the last display item
            _currentSubTab = new System.Collections.Generic.List<WindowID> { WindowID.Inventory, WindowID.Pricing, WindowID.Interview, WindowID.CatSelReview };
            _InitializedTabs = new System.Collections.Generic.List<XactContentsSubTabWrapper>();

            // These callbacks let the tab strip read and store the persisted default page index in
            // the estimate's UI document.
            SetDefaultSubTabIndex = SetXactContentsDefaultSubTabIndex;
            GetDefaultSubTabIndex = GetXactContentsDefaultSubTabIndex;

            var controls = new System.Collections.Generic.List<TabStripControl>();

            // The collaboration button is added only when the view model allows it, while the
            // go-to-line control is always added, so there are one or two command controls.
            if (_viewModel.ShowCollaborationButton)
                controls.Add(new TabStripCommandButton { Text = RS.XACTCONTENTS_COLLABORATION, Command = _viewModel.CollaborationDialogCommand });

            var goToLineView = new GoToLineView();
            goToLineView.InitializeMessenger(viewModel.EstDataPriceList);
            controls.Add(new TabStripControl { UiComponent = goToLineView });
            
            CommandControls = controls.ToArray();
        }

        /// <summary>
        /// Runs on Leave: tells the view model the tab is inactive and marks the current wrapper
        /// hidden, while the views and wrappers themselves are kept.
        /// </summary>
        private void TabDeactivated(object sender, EventArgs eventArgs)
        {
            _viewModel.DeactivateTab();
            if (_currentTab != null)
            {
                _currentTab.IsCurrentlyVisible = false;
            }
        }

        /// <summary>
        /// Maps the stored LastActiveContentsWin to a page index, for example a stored
        /// WindowID.Pricing gives 1; a value not in the list makes IndexOf return -1, which falls
        /// back to 0 (Inventory). ED must be an EstimateDoc or the cast throws.
        /// </summary>
        private int? GetXactContentsDefaultSubTabIndex()
        {
            var lastActiveSubTab = -1;
            if (_currentSubTab != null)
            {
                lastActiveSubTab = _currentSubTab.IndexOf((WindowID)((EstimateDoc)_viewModel.EstDataPriceList.ED).UI.LastActiveContentsWin);
            }
            return lastActiveSubTab >= 0 ? lastActiveSubTab : 0;
        }

        /// <summary>
        /// Stores the WindowID for page i as an int, for example i = 2 stores WindowID.Interview;
        /// an index at or past the four entries is ignored.
        /// </summary>
        private void SetXactContentsDefaultSubTabIndex(int i)
        {
            if (_currentSubTab != null && i < _currentSubTab.Count)
            {
                ((EstimateDoc)_viewModel.EstDataPriceList.ED).UI.LastActiveContentsWin = (int)_currentSubTab[i];
            }
        }

        /// <summary>
        /// Delegated to the toolbar; reading InventoryGridView here builds the inventory grid view
        /// if it was not created yet.
        /// </summary>
        private System.Collections.Generic.List<Telerik.Windows.Controls.RadMenuItem> GetStatusIndicatorMenu()
        {
            return InventoryGridView.GetStatusIndicatorSubMenu();
        }


        /// <summary>
        /// A null sender returns null and builds nothing; otherwise a new wrapper gets the whole
        /// view model, is handed to the strip through LazyInitPage and is then filled by LoadView.
        /// The other three lazy-init methods follow the same steps for their pages.
        /// </summary>
        private Control LazyInitInventoryDataContext(TabStrip sender)
        {
            InventoryGridViewSubTab control=null;
            if (sender != null)
            {
                control = new InventoryGridViewSubTab();
                control.Initialize(_viewModel);
                sender.LazyInitPage(control, _viewModel);
                LoadView(control, InventoryGridView);
            }
            return control;
        }
        private Control LazyInitPricingDataContext(TabStrip sender)
        {
            PricingViewSubTab control = null;
            if (sender != null)
            {
                control = new PricingViewSubTab();
                control.Initialize(_viewModel);
                sender.LazyInitPage(control, _viewModel);
                LoadView(control, PricingView);
            }
            return control;
        }
        private Control LazyInitInterviewDataContext(TabStrip sender)
        {
            InterviewViewSubTab control = null;
            if (sender != null)
            {
                control = new InterviewViewSubTab();
                control.Initialize(_viewModel);
                sender.LazyInitPage(control, _viewModel);
                LoadView(control, InterviewView);
            }
            return control;
        }

        private Control LazyInitCatSelReviewDataContext(TabStrip sender)
        {
            CatSelReviewViewSubTab control = null;
            if (sender != null)
            {
                control = new CatSelReviewViewSubTab();
                control.Initialize(_viewModel);
                sender.LazyInitPage(control, _viewModel);
                LoadView(control, CatSelReviewView);
            }
            return control;
        }


        /// <summary>
        /// The sender must be the wrapper of this page type, or the cast throws
        /// InvalidCastException; the other refresh handlers follow the same pattern with their own
        /// types.
        /// </summary>
        private void RefreshInventoryGridView([NotNull] object sender, EventArgs eventArgs)
        {
            var control = (InventoryGridViewSubTab) sender;
            LoadView(control, InventoryGridView);
        }

        private void RefreshPricingView([NotNull] object sender, EventArgs e)
        {
            var control = (PricingViewSubTab)sender;
            LoadView(control, PricingView);
        }

        private void RefreshInterviewView([NotNull] object sender, EventArgs e)
        {
            var control = (InterviewViewSubTab)sender;
            LoadView(control, InterviewView);
        }

        private void RefreshCatSelReviewView([NotNull] object sender, EventArgs e)
        {
            var control = (CatSelReviewViewSubTab)sender;
            LoadView(control, CatSelReviewView);
        }

        /// <summary>
        /// Order matters here: the old page is cleaned and its kind read before _currentTab is
        /// replaced. Leaving CatSel review for another page re-enables commands and the grouping
        /// dropdown, entering CatSel review disables them and deactivates the view model, and a
        /// move such as Inventory to Pricing touches neither.
        /// </summary>
        private void LoadView([NotNull] XactContentsSubTabWrapper wrapper, [NotNull] IContentsSubTab subTab)
        {
            _viewModel.Refresh();
            CleanCurrentTabUI();
            var newTab = ToContentsItemView(wrapper);
            // Before the first load _currentTab is null, which ToContentsItemView maps to
            // Inventory, so the first load never takes the re-enable branch.
            var prevTab = ToContentsItemView(_currentTab);
            if (prevTab == ContentsItemView.CatSelReview && newTab != ContentsItemView.CatSelReview)
            {
                _viewModel.EnableOrDisableCommands();
                Toolbar._groupingDDB.IsEnabled = true;
            }
            else if (newTab == ContentsItemView.CatSelReview)
            {
                _viewModel.DisableCommands();
                _viewModel.DeactivateTab();
                Toolbar._groupingDDB.IsEnabled = false;
            }
            // The wrapper receives the view and the shared toolbar before the view is marked
            // visible and asked to refresh its data.
            wrapper.LoadView(subTab, Toolbar);
            subTab.IsCurrentlyVisible = true;
            subTab.RefreshData();
            _currentTab = wrapper;
            _viewModel.CurrentTab = ToContentsItemView(_currentTab);
            // Refreshing reloads the same wrapper, so the Contains check keeps each wrapper listed
            // once.
            if (!_InitializedTabs.Contains(wrapper))
            {
                _InitializedTabs.Add(wrapper);
            }
        }

        /// <summary>
        /// Does nothing before the first load; otherwise it asks the current wrapper to clean its
        /// UI and marks its view hidden. Only the inventory page passes true for saving its data
        /// context, and the property lookups build the view if it does not exist.
        /// </summary>
        private void CleanCurrentTabUI()
        {
            if (_currentTab == null)
            {
                return;
            }
            IContentsSubTab subTab = null;
            bool saveDataContext = false;
            ContentsItemView tabIndex = ToContentsItemView(_currentTab);
            switch (tabIndex)
            {
                case ContentsItemView.Inventory:    
                    saveDataContext = true;
                    subTab = InventoryGridView;
                    break;
                case ContentsItemView.Pricing:
                    subTab = PricingView;
                    break;
                case ContentsItemView.Interview:
                    subTab = InterviewView;
                    break;
                case ContentsItemView.CatSelReview:
                    subTab = CatSelReviewView;
                    break;
            }
            _currentTab.CleanUI(saveDataContext);
            if (subTab != null)
            {
                subTab.IsCurrentlyVisible = false;
            }
        }

        /// <summary>
        /// Any wrapper of another type, or null, falls back to Inventory.
        /// </summary>
        private static ContentsItemView ToContentsItemView(XactContentsSubTabWrapper wrapper)
        {
            if (wrapper is InventoryGridViewSubTab)
            {
                return ContentsItemView.Inventory;
            }
            if (wrapper is PricingViewSubTab)
            {
                return ContentsItemView.Pricing;
            }
            if (wrapper is InterviewViewSubTab)
            {
                return ContentsItemView.Interview;
            }
            if (wrapper is CatSelReviewViewSubTab)
            {
                return ContentsItemView.CatSelReview;
            }
            return ContentsItemView.Inventory;
        }

        /// <summary>
        /// The toolbar and each created view are cleaned and set to null so later property access
        /// rebuilds them; then every loaded wrapper is cleaned and the list emptied, and the base
        /// cleanup runs last.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_toolbar != null)
            {
                _toolbar.CleanUpControl();
                _toolbar = null;
            }
            if (_inventoryGridView != null)
            {
                _inventoryGridView.CleanUpControl();
                _inventoryGridView = null;
            }
            if (_catSelReviewView != null)
            {
                _catSelReviewView.CleanUpControl();
                _catSelReviewView = null;
            }
            if (_pricingView != null)
            {
                _pricingView.CleanUpControl();
                _pricingView = null;
            }
            if (_interviewView != null)
            {
                _interviewView.CleanUpControl();
                _interviewView = null;
            }
            foreach (var viewInitialized in _InitializedTabs)
            {
                if (viewInitialized != null)
                    viewInitialized.CleanUpControl();
            }
            _InitializedTabs.Clear();
            base.CleanUpControl();
        }

        /// <summary>
        /// Uses the same cast as the default-page methods, so ED must be an EstimateDoc or the
        /// getter throws.
        /// </summary>
        [CanBeNull]
        public EstimateUIDoc EstimateUIDoc
        {
            get{return ((EstimateDoc)_viewModel.EstDataPriceList.ED).UI;}
        }
    }
}
