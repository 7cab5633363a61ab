/*
 * Hosts a docked set of search-result panes (vendor, general quote, combined, external item
 * source) next to an inventory grid, and keeps them in step with an InterviewViewModel. Initialize
 * must run first: it stores the view model, hands it the pane-visibility and compare callbacks,
 * passes child view models to the child controls and registers the messenger handlers that
 * CleanUpControl later removes. The docking layout is saved to and restored from the estimate UI
 * document as bytes, and AfterLayoutLoaded then re-derives the active pane and rebinds the pane
 * headers. Which pane is active flows from the docking control into ActivePane, whose setter
 * pushes it into the view model, while messages and visibility callbacks move the active pane the
 * other way.
 */
#region Using Directives
using System;
using System.IO;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.UI.EWD.Search;
using Ixrerio.UI.EWD.XactContents.InventoryGrid;
using Ixrerio.UI.EWD.XactContents.ItemComparison;
using Ixrerio.UI.EWD.XactContents.Search;
using Ixrerio.UI.Low;
using Core.UI;
using System.Windows.Controls;
using Core.Data;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls;
using System.Windows.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
#endregion

namespace Ixrerio.UI.EWD.XactContents
{
    /// <summary>
    /// Interaction logic for InterviewView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class InterviewView : IContentsSubTab, ISaveLayout
    #region Members

    {

        #region Protected Fields

        /// <summary>
        /// The view model.
        /// </summary>
        [CanBeNull]
        private InterviewViewModel _viewModel;

        /// <summary>
        /// The messenger.
        /// </summary>
        [NotNull]
        private GalaSoft.MvvmLight.Messaging.Messenger _messenger;

        /// <summary>
        /// Is the current view visible.
        /// </summary>
        private bool _isCurrentlyVisible;

        /// <summary>
        /// Whether the layout has to be loaded the next time the docking control is loaded.
        /// </summary>
        private bool _resetView = true;

        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InterviewView"/> class.
        /// </summary>
        public InterviewView()
        {
            // Builds the panes and child controls declared in XAML; _viewModel stays null until
            // Initialize runs, so IsViewInitialized reports false until then.
            InitializeComponent();
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Initializes the view with the specified view model.
        /// </summary>
        /// <param name="vm">
        /// The view model.
        /// </param>
        public void Initialize([NotNull] InterviewViewModel vm)
        {
            // The view model becomes both the stored reference used by every handler below and the
            // binding DataContext for the XAML.
            _viewModel = vm;
            DataContext = vm;
            // Lets the view model show or hide individual result panes by search type, through
            // ChangePaneHiddenProperty.
            vm.ChangePaneVisibility = ChangePaneHiddenProperty;
            // The messenger is looked up per estimate document, so messages only reach views of
            // the same estimate; it must be set before RegisterForMessages, which registers on it.
            _messenger = EstimateMessenger.GetMessenger(vm.EdPl.ED);
            RegisterForMessages();
            // The child controls are only wired when the five listed ones all exist; otherwise the
            // view model is set but the children keep no view models.
            if (Inventory != null && _searchItem != null && _vendorResults != null && _combinedResults != null && _generalQuoteResults != null)
            {
                Inventory.Initialize(_viewModel.InventoryGridViewModel);
                _searchItem.Initialize(_viewModel.SearchItemDescriptionViewModel);
                _vendorResults.Initialize(_viewModel.VendorItemsResultsViewModel);
                _combinedResults.Initialize(_viewModel.CombinedResultsViewModel);
                _generalQuoteResults.Initialize(_viewModel);
                _externalItemSource.Initialize(_viewModel.ExternalItemSourceViewModel);
                _refineSearch.Initialize(_viewModel.RefineSearchViewModel);
                // The view model calls this back to open the item comparison dialog hosted by this
                // view.
                _viewModel.CompareItemsAction = CompareItemsAction;
            }
        }

        /// <summary>
        /// Cleans up the control and unregisters.
        /// </summary>
        public override void CleanUpControl()
        {
            // Handlers are removed first so no message arrives while the child controls are being
            // torn down.
            UnRegisterForMessages();
            if (_searchItem != null)
            {
                _searchItem.CleanUpControl();
            }
            if (_vendorResults != null)
            {
                _vendorResults.CleanUpControl();
            }
            if (_combinedResults != null)
            {
                _combinedResults.CleanUpControl();
            }
            if (_generalQuoteResults != null)
            {
                _generalQuoteResults.CleanUpControl();
            }
            if (_externalItemSource != null)
            {
                _externalItemSource.CleanUpControl();
            }
            if (_refineSearch != null)
            {
                _refineSearch.CleanUpControl();
            }

            // Base cleanup runs last, after every child that exists has cleaned up.
            base.CleanUpControl();
        }

        #region IContentsSubTab Members

        /// <summary>
        /// Gets a value indicating whether this instance is view initialized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is view initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsViewInitialized
        {
            get
            {
                // True exactly when Initialize has stored a view model.
                if(_viewModel == null)
                    return false;
                return true;
            }
        }

        public void RefreshData()
        {
            // Before Initialize there is nothing to refresh, so the call does nothing.
            if (_viewModel != null)
            {
                _viewModel.Refresh();
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether this instance is currently visible.
        /// </summary>
        /// <value><c>true</c> if this instance is currently visible; otherwise, <c>false</c>.</value>
        public bool IsCurrentlyVisible
        {
            get
            {
                return _isCurrentlyVisible;
            }
            set
            {
                // Stored first so the getter already returns the new value while the steps below
                // run.
                _isCurrentlyVisible = value;
                if (_viewModel != null)
                {
                    // The remaining steps need the view model and the search control, so they are
                    // skipped before Initialize.
                    if (_isCurrentlyVisible)
                    {
                        if (_inventoryPane != null)
                        {
                            // The inventory grid is placed in its pane only while this tab is
                            // visible and is removed again below when it is hidden.
                            _inventoryPane.Content = Inventory;
                        }
                        // Search on the inventory grid is only enabled while the tab is shown.
                        _viewModel.InventoryGridViewModel.EnableSearch = true;
                        _searchItem.AttachFeedbackEvents();
                    }
                    else
                    {
                        // The view model's pending actions are cleaned up before search is
                        // disabled and the grid is detached.
                        _viewModel.CleanUpActions();
                        _viewModel.InventoryGridViewModel.EnableSearch = false;
                        if (_inventoryPane != null)
                        {
                            _inventoryPane.Content = null;
                        }
                        _searchItem.DetachFeedbackEvents();
                    }
                }

                // These two run even before Initialize; the external source control counts as
                // visible only when the tab is visible and its pane is the active one, for example
                // visible tab with VendorItems active gives false.
                Inventory.IsCurrentlyVisible = _isCurrentlyVisible;
                _externalItemSource.IsCurrentlyVisible = _isCurrentlyVisible && ActivePane == SearchPane.ExternalItemsSource;
            }
        }
        #endregion

        /// <summary>
        ///   Gets the inventory.
        /// </summary>
        /// <value>The inventory.</value>
        [NotNull]
        public InventoryGridView Inventory { get; set; }

        #region Implementation of ISaveLayout

        /// <summary>
        /// Wraps the named docking control so the layout code below reads it through one property.
        /// </summary>
        [NotNull]
        protected Xm8Docking Docking
        {
            get { return _interviewDocking; }
            set { _interviewDocking = value; }
        }
        /// <summary>
        ///   Saves the layout.
        /// </summary>
        /// <param name = "uiDoc">The uiDoc.</param>
        public void SaveLayout(Ixrerio.Data.ProjDoc.EstimateUIDoc uiDoc)
        {
            // With no document nothing is saved and the previous state in the document is left as
            // it was.
            if (uiDoc != null)
            {
                using (MemoryStream mem = new MemoryStream())
                {
                    // The docking control writes its layout into the stream, and the bytes are
                    // then stored on the document as the saved docking state.
                    Docking.SaveLayout(mem);
                    uiDoc.InterviewViewDockingState = mem.ToArray();
                }
            }
        }

        /// <summary>
        ///   Loads the layout.
        /// </summary>
        /// <param name = "uiDoc">The uiDoc.</param>
        public void LoadLayout(Ixrerio.Data.ProjDoc.EstimateUIDoc uiDoc)
        {
            // A missing document and a document with no saved state are treated the same: no
            // layout is loaded.
            byte[] layoutBytes = uiDoc == null ? null : uiDoc.InterviewViewDockingState;
            if (layoutBytes != null)
            {
                // The saved layout is applied later on the dispatcher, and AfterLayoutLoaded runs
                // only once it has been applied.
                Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                        {
                            Docking.SafeLoadLayout(layoutBytes);
                            AfterLayoutLoaded();
                        }));
            }
            else
            {
                // Without saved bytes the current layout is kept, and the follow-up steps run at
                // once instead of being deferred.
                AfterLayoutLoaded();
            }
        }


        /// <summary>
        /// Resets the layout.
        /// </summary>
        /// <param name="uiDoc"></param>
        public void ResetLayout(Ixrerio.Data.ProjDoc.EstimateUIDoc uiDoc)
        {
            // With no document, ResetLayout does nothing at all.
            if (uiDoc != null)
            {
                // The reset is deferred on the dispatcher, like the saved-layout load.
                Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Save the default layout to our uiDoc
                        InterviewView view = new InterviewView();
                        // A throwaway view is built so its docking control holds the layout
                        // declared in XAML; saving it gives the default layout, which overwrites
                        // the saved state in the document.
                        view.Inventory = new InventoryGridView();
                        using (MemoryStream mem = new MemoryStream())
                        {
                            view.Docking.SaveLayout(mem);
                            uiDoc.InterviewViewDockingState = mem.ToArray();
                        }
                        //If we are visible, then load. If not, a reset will happen when we are made visible
                        if (IsCurrentlyVisible)
                        {
                            // Applies the freshly stored default layout straight away.
                            Docking.SafeLoadLayout(uiDoc.InterviewViewDockingState);
                        }
                        else
                        {
                            _resetView = true;//we need to make sure that we reset the layout the next time this becomes visible
                        }
                        // Runs in both branches, so the active pane and header bindings are
                        // refreshed whether or not the layout was applied now.
                        AfterLayoutLoaded();
                    }));
            }
        }

        #endregion

        /// <summary>
        ///   Gets or sets the active search pane.
        /// </summary>
        /// <value>The active search pane.</value>
        internal SearchPane ActivePane
        {
            get
            {
                return _active;
            }
            private set
            {
                // Needs a view model: the setter pushes the pane into it, shows the item
                // description only for the external source pane, selects the matching
                // refine-search tab and marks the external source control visible only for that
                // pane.
                _active = value;
                _viewModel.ActivePane = _active;
                _viewModel.SearchItemDescriptionViewModel.IsDescriptionVisible = _active == SearchPane.ExternalItemsSource;
                _viewModel.RefineSearchViewModel.SelectedTab = _active;
                _externalItemSource.IsCurrentlyVisible = _active == SearchPane.ExternalItemsSource;
            }
        }
        /// <summary>
        /// Holds the value returned by ActivePane; until first set it is the enum's default value.
        /// </summary>
        private SearchPane _active;

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the Loaded event of the interview docking control.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void _interviewDocking_Loaded(object sender, RoutedEventArgs e)
        {
            // _resetView starts true and ResetLayout sets it again, so only the first Loaded after
            // either loads the layout stored on the estimate's UI document; clearing it stops
            // later Loaded events from reloading.
            if (_resetView)
            {
                LoadLayout(_viewModel.EdPl.ED.UI);
                _resetView = false;
            }
        }

        /// <summary>
        /// Actions to perform after layout has been loaded.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void AfterLayoutLoaded()
        {
            // Picks the first selected result pane and activates it; when none is selected the
            // active pane becomes null and ActivePane becomes None.
            Docking.ActivePane = SetActiveAsFirstSelectedPane();
            if (_viewModel != null)
                _viewModel.ChangePaneVisibility = ChangePaneHiddenProperty;

            if (_searchItem != null)
            {
                _searchItem.AfterLayoutLoaded(_viewModel);
                // The split container holding the search description gets equal minimum and
                // maximum heights, which fixes its height at 75.
                var parentSearchDescriptionSplit = _searchItem.ParentOfType<RadSplitContainer>();
                if (parentSearchDescriptionSplit != null)
                {
                    parentSearchDescriptionSplit.MinHeight = 75;
                    parentSearchDescriptionSplit.MaxHeight = 75;
                }
            }
            // Each result pane's header is bound one-way to the docking control's DataContext, so
            // headers follow that data context and not the pane's own.
            _vendorResultsPane.SetBinding(HeaderedContentControl.HeaderProperty, GenerateBinding("DataContext"));
            _combinedResultsPane.SetBinding(HeaderedContentControl.HeaderProperty, GenerateBinding("DataContext"));
            _generalResultsPane.SetBinding(HeaderedContentControl.HeaderProperty, GenerateBinding("DataContext"));
            _externalItemSourcePane.SetBinding(HeaderedContentControl.HeaderProperty, GenerateBinding("DataContext"));
        }


        /// <summary>
        /// Generates a binding with specified path.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The <see cref="Binding"/>.
        /// </returns>
        [NotNull]
        private Binding GenerateBinding(string path)
        {
            // The source is the docking control, so the path is resolved on Docking; with
            // PropertyChanged and OneWay, header updates flow only from Docking to the panes.
            return new Binding
            {
                Source = Docking,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Path = new System.Windows.PropertyPath(path),
                Mode = BindingMode.OneWay,
            };
        }

        /// <summary>
        /// Handles the ActivePaneChanged event of the _interviewDocking control.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void _interviewDocking_ActivePaneChanged(object sender, ActivePangeChangedEventArgs e)
        {
            // Maps the newly active docking pane to a SearchPane; any other pane, or no pane,
            // leaves ActivePane unchanged.
            RadPane focusedPane = e.NewPane;
            if (focusedPane != null)
            {
                if (focusedPane.Equals(_vendorResultsPane))
                {
                    ActivePane = SearchPane.VendorItems;
                }
                else if (focusedPane.Equals(_generalResultsPane))
                {
                    ActivePane = SearchPane.GeneralItems;
                }
                else if (focusedPane.Equals(_externalItemSourcePane))
                {
                    ActivePane = SearchPane.ExternalItemsSource;
                }
                else if (focusedPane.Equals(_combinedResultsPane))
                {
                    ActivePane = SearchPane.CombinedItems;
                }
            }
        }

        /// <summary>
        /// Handles the PaneVisibilityClicked event of the SearchItemDescriptionControl control.
        /// </summary>
        private void ChangePaneHiddenProperty(SearchType searchType, bool isVisible)
        {
            // Both combined search types drive the same combined pane; a search type not listed
            // changes no pane, but the steps after the switch still run.
            switch (searchType)
            {
                // 142's search filter (SearchUtilities) gives the vendor items XactContents and the
                // general quote items PriceListItems.
                case SearchType.XactContents:
                    _vendorResultsPane.IsHidden = !isVisible;
                    break;
                case SearchType.PriceListItems:
                    _generalResultsPane.IsHidden = !isVisible;
                    break;
                case SearchType.XactContentsCombined:
                case SearchType.COMBINED:
                    _combinedResultsPane.IsHidden = !isVisible;
                    break;
                case SearchType.ExternalItemSource:
                    _externalItemSourcePane.IsHidden = !isVisible;
                    break;
            }
            // The returned pane is not used here; the call only brings ActivePane back in line
            // with whichever pane is now selected.
            SetActiveAsFirstSelectedPane();

            if (isVisible)
            {
                // Showing any result pane hides the placeholder shown when no search is selected.
                if (!_noSearchSelectedPane.IsHidden)
                {
                    _noSearchSelectedPane.IsHidden = true;
                }
            }
            else
            {
                // The placeholder comes back only when all four result panes are hidden; hiding
                // one of several visible panes leaves it hidden.
                if (_generalResultsPane.IsHidden && _vendorResultsPane.IsHidden && _combinedResultsPane.IsHidden && _externalItemSourcePane.IsHidden)
                {
                    _noSearchSelectedPane.IsHidden = false;
                }
            }
        }
        #region MessageHandlers

        /// <summary>
        /// Registers for the messages handled by this view.
        /// </summary>
        private void RegisterForMessages()
        {
            // Each handler is registered with this view as recipient, which lets
            // UnRegisterForMessages remove exactly these three.
            _messenger.Register<ScrollToTopMessage>(this, ScrollMessageHandler);
            _messenger.Register<NoSearchResultsChangeTabMessage>(this, NextTab);
            _messenger.Register<SwitchToTabMessage>(this, SwitchToTabMessageHandler);
        }

        /// <summary>
        /// Unregisters from the messages handled by this view.
        /// </summary>
        private void UnRegisterForMessages()
        {
            _messenger.Unregister<ScrollToTopMessage>(this, ScrollMessageHandler);
            _messenger.Unregister<NoSearchResultsChangeTabMessage>(this, NextTab);
            _messenger.Unregister<SwitchToTabMessage>(this, SwitchToTabMessageHandler);
        }

        /// <summary>
        /// The next tab.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private void NextTab(NoSearchResultsChangeTabMessage message)
        {
            // Only a visible tab reacts; the pane switch is deferred on the dispatcher rather than
            // done inside the message delivery.
            if (IsCurrentlyVisible)
            {
                Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                        {
                            NextTab(message.PaneWithNoResults);
                        }));
            }
        }

        /// <summary>
        /// The next tab.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private void NextTab(SearchPane type)
        {
            // Starting from the current pane means the assignment at the end changes nothing when
            // no fallback applies.
            RadPane pane = _interviewDocking.ActivePane;

            Func<bool> isGeneralSearchSelected = () => !_generalResultsPane.IsHidden;
            Func<bool> isVendorSearchSelected = () => !_vendorResultsPane.IsHidden;
            Func<bool> isCombinedSearchSelected = () => !_combinedResultsPane.IsHidden;

            // The fallback applies only when the empty pane is also the active one. Order: vendor
            // tries combined then general, general tries vendor then combined, combined tries
            // general then vendor. Example: vendor is active and empty, combined hidden, general
            // shown, so general becomes active. Other panes are left as they are.
            switch (type)
            {
                case SearchPane.VendorItems:
                    if (ActivePane == SearchPane.VendorItems)
                    {
                        //combined results and general.
                        if (isCombinedSearchSelected())
                        {
                            pane = _combinedResultsPane;
                        }
                        else if (isGeneralSearchSelected())
                        {
                            pane = _generalResultsPane;
                        }
                    }
                    break;
                case SearchPane.GeneralItems:
                    if (ActivePane == SearchPane.GeneralItems)
                    {
                        //try vendor, then combined.
                        if (isVendorSearchSelected())
                        {
                            pane = _vendorResultsPane;
                        }
                        else if (isCombinedSearchSelected())
                        {
                            pane = _combinedResultsPane;
                        }
                    }
                    break;
                case SearchPane.CombinedItems:
                    if (ActivePane == SearchPane.CombinedItems)
                    {
                        //try general, then vendor.
                        if (isGeneralSearchSelected())
                        {
                            pane = _generalResultsPane;
                        }
                        else if (isVendorSearchSelected())
                        {
                            pane = _vendorResultsPane;
                        }
                    }
                    break;
            }
            _interviewDocking.ActivePane = pane;
        }

        /// <summary>
        /// Sets the active as first selected pane.
        /// </summary>
        /// <returns>
        /// the pane id.
        /// </returns>
        private RadPane SetActiveAsFirstSelectedPane()
        {
            // Selected panes are checked in fixed order (vendor, general, combined, external), so
            // the first match wins when several report selected; ActivePane is updated as a side
            // effect.
            RadPane activePane = null;
            if (_vendorResultsPane.IsSelected)
            {
                ActivePane = SearchPane.VendorItems;
                activePane = _vendorResultsPane;
            }
            else if (_generalResultsPane.IsSelected)
            {
                ActivePane = SearchPane.GeneralItems;
                activePane = _generalResultsPane;
            }
            else if (_combinedResultsPane.IsSelected)
            {
                ActivePane = SearchPane.CombinedItems;
                activePane = _combinedResultsPane;
            }
            else if (_externalItemSourcePane.IsSelected)
            {
                ActivePane = SearchPane.ExternalItemsSource;
                activePane = _externalItemSourcePane;
            }
            else
            {
                ActivePane = SearchPane.None;
            }
            // Null when no result pane is selected.
            return activePane;
        }

        /// <summary>
        /// Handles the ScrollToTopMessage
        /// </summary>
        /// <param name="message">The message.</param>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        private void ScrollMessageHandler(
            [NotNull] ScrollToTopMessage message)
        {
            // Only the three result lists can scroll; other panes, and controls that do not exist,
            // are ignored.
            switch (message.PaneToScroll)
            {
                case SearchPane.GeneralItems:
                    if (_generalQuoteResults != null)
                    {
                        _generalQuoteResults.ScrollToTop();
                    }
                    break;
                case SearchPane.CombinedItems:
                    if (_combinedResults != null)
                    {
                        _combinedResults.ScrollToTop();
                    }
                    break;
                case SearchPane.VendorItems:
                    if (_vendorResults != null)
                    {
                        _vendorResults.ScrollToTop();
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the SwitchToTabMessageHandler message.
        /// </summary>
        /// <param name="message">The message.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private void SwitchToTabMessageHandler(
            [NotNull] SwitchToTabMessage message)
        {
            // The current pane is kept unless the requested one is visible; a hidden target never
            // becomes active.
            RadPane pane = _interviewDocking.ActivePane;
            switch (message.Tab)
            {
                case SearchPane.CombinedItems:
                    //This if statement is added to protect against weird crashes when something closes.
                    if (!ActivePane.Equals(_combinedResultsPane))
                    {
                        if (!_combinedResultsPane.IsHidden)
                        {
                            pane = _combinedResultsPane;
                        }
                    }
                    break;
                case SearchPane.VendorItems:
                    //This if statement is added to protect against weird crashes when something closes.
                    if (!ActivePane.Equals(_vendorResultsPane))
                    {
                        if (!_vendorResultsPane.IsHidden)
                        {
                            pane = _vendorResultsPane;
                        }
                    }
                    break;
                case SearchPane.GeneralItems:
                    //This if statement is added to protect against weird crashes when something closes.
                    if (!ActivePane.Equals(_generalResultsPane))
                    {
                        if (!_generalResultsPane.IsHidden)
                        {
                            pane = _generalResultsPane;
                        }
                    }
                    break;
                case SearchPane.ExternalItemsSource:
                    //This if statement is added to protect against weird crashes when something closes.
                    if (!ActivePane.Equals(_externalItemSourcePane))
                    {
                        if (!_externalItemSourcePane.IsHidden)
                        {
                            pane = _externalItemSourcePane;
                        }
                    }
                    break;
            }
            _interviewDocking.ActivePane = pane;
        }

        /// <summary>
        /// Compares the items action.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private void CompareItemsAction(ItemFeatureComparisonViewModel viewModel)
        {
            // The comparison dialog is opened later on the dispatcher and shown modally, owned by
            // this view.
            Dispatcher.BeginInvoke(
                new Action(
                    () =>
                    {
                        ItemFeatureComparison itemFeatureComparison = new ItemFeatureComparison();
                        // The handler unsubscribes itself when it fires, so each dialog delivers
                        // at most one add or replace.
                        itemFeatureComparison.AddOrReplaceItem += ItemFeatureComparisonOnAddOrReplaceItem;
                        // Double-click behaviour in the view model decides whether the dialog's
                        // link replaces or adds the item.
                        viewModel.AddReplaceMode = _viewModel.ReplaceOnDoubleClick ? ItemComparisonAddReplaceLinkMode.Replace : ItemComparisonAddReplaceLinkMode.Add;
                        itemFeatureComparison.Initialize(viewModel);
                        itemFeatureComparison.SetOwnerControl(this);
                        itemFeatureComparison.ShowDialog();
                    }));
        }

        /// <summary>
        /// Items the feature comparison on add or replace item.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="compareItem">The compare item.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void ItemFeatureComparisonOnAddOrReplaceItem(
            ItemFeatureComparison view,
            CompareItem compareItem)
        {
            // Unsubscribed before the dialog closes, then the chosen item is passed to the view
            // model through the same method used when a search result is double-clicked.
            view.AddOrReplaceItem -= ItemFeatureComparisonOnAddOrReplaceItem;
            view.Close();
            _viewModel.SearchResultItemDoubleClicked(compareItem.SearchResultItem);
        }
        #endregion
        #endregion
    }
}
