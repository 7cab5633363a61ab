using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.UI.EWD.XactContents.ItemComparison;
using Ixrerio.UI.Low;
using Telerik.Windows.Controls;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Telerik.Windows.Controls.Docking;
using Core.Sys;
using Ixrerio.UI.EWD.Search;

namespace Ixrerio.UI.EWD.XactContents
{
    public partial class PricingView : ControlBase, IContentsSubTab, ISaveLayout
    {
        [CanBeNull]
        private PricingViewModel _viewModel;
        [NotNull] private GalaSoft.MvvmLight.Messaging.Messenger _messenger;

        private bool _isCurrentlyVisible;
        private bool _resetView = true;

        private SearchPane _active;

        public PricingView()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Initializes the specified view model.
        /// </summary>
        public void Initialize([NotNull] PricingViewModel vm)
        {
            _viewModel = vm;
            DataContext = _viewModel;
            _viewModel.ChangePaneVisibility = ChangePaneHiddenProperty;

            // The messenger is chosen per estimate document. It must be set before registering,
            // and unregistering uses the same instance.
            _messenger = EstimateMessenger.GetMessenger(_viewModel.EdPl.ED);
            RegisterForMessages();

            // If any child control is missing, child initialization and the compare action are
            // skipped. The message registrations made above remain in place.
            if (_inventoryPane == null || _searchItemDescription == null || _vendorResults == null
                || _combinedResults == null || _generalQuoteResults == null || _externalItemSource == null)
            {
                return;
            }
            _inventoryPane.Initialize(_viewModel.PricingInventoryViewModel);
            _searchItemDescription.Initialize(_viewModel.SearchItemDescriptionViewModel);
            _vendorResults.Initialize(_viewModel.VendorItemsResultsViewModel);
            _combinedResults.Initialize(_viewModel.CombinedResultsViewModel);
            _generalQuoteResults.Initialize(_viewModel);
            _externalItemSource.Initialize(_viewModel.ExternalItemSourceViewModel);
            var refineVm = _viewModel.RefineSearchViewModel;
            _refineSearchPane.Initialize(refineVm);
            _viewModel.CompareItemsAction = CompareItemsAction;
        }

        public override void CleanUpControl()
        {
            UnRegisterForMessages();

            if (_searchItemDescription != null) 
                _searchItemDescription.CleanUpControl();
            if (_inventoryPane != null) 
                _inventoryPane.CleanUpControl();
            if (_vendorResults != null)
                _vendorResults.CleanUpControl();
            if (_combinedResults != null)
                _combinedResults.CleanUpControl();
            if (_generalQuoteResults != null)
                _generalQuoteResults.CleanUpControl();
            if (_externalItemSource != null)
                _externalItemSource.CleanUpControl();
            if (_refineSearchPane != null)
                _refineSearchPane.CleanUpControl();
            if (_refineSearchPane != null)
                _refineSearchPane.CleanUpControl();
            // The compare callback is cleared before the view model is cleaned up, so the view
            // model no longer calls back into this control.
            _viewModel.CompareItemsAction = null;
            _viewModel.CleanUpActions();
            _viewModel.Cleanup();
            base.CleanUpControl();
        }

        private void UnRegisterForMessages()
        {
           _messenger.Unregister<ScrollToTopMessage>(this, ScrollMessageHandler);
           _messenger.Unregister<NoSearchResultsChangeTabMessage>(this, NextTab);
           _messenger.Unregister<SwitchToTabMessage>(this, SwitchToTabMessageHandler);
            _messenger.Unregister<AllSearchesCompleteMessage>(this, SearchesCompleteHandle);
        }

        private void RegisterForMessages()
        {
           _messenger.Register<ScrollToTopMessage>(this, ScrollMessageHandler);
            _messenger.Register<NoSearchResultsChangeTabMessage>(this, NextTab);
           _messenger.Register<SwitchToTabMessage>(this, SwitchToTabMessageHandler);
            _messenger.Register<AllSearchesCompleteMessage>(this, SearchesCompleteHandle);
        }

        private void CompareItemsAction(ItemFeatureComparisonViewModel viewModel)
        {
            // The dialog is opened through the dispatcher. ShowDialog blocks until the dialog
            // closes.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var compareView = new ItemFeatureComparison();
                compareView.AddOrReplaceItem += ItemFeatureComparisonOnAddOrReplaceItem;
                // The comparison opens in Replace mode, so choosing an item replaces the current
                // one.
                viewModel.AddReplaceMode =
                    ItemComparisonAddReplaceLinkMode.Replace;
                compareView.Initialize(viewModel);
                compareView.SetOwnerControl(this);
                compareView.ShowDialog();
            }));
        }

        private void ItemFeatureComparisonOnAddOrReplaceItem(ItemFeatureComparison view, CompareItem compareItem)
        {
            // The handler is unsubscribed before the view closes, so the dialog keeps no reference
            // to this control. The chosen item is then handled the same way as a double-clicked
            // search result.
            view.AddOrReplaceItem -= ItemFeatureComparisonOnAddOrReplaceItem;
            view.Close();
            _viewModel.SearchResultItemDoubleClicked(compareItem.SearchResultItem);
        }

        #region IContentsSubTab Members

        public bool IsCurrentlyVisible
        {
            set
            {
                _isCurrentlyVisible = value;
                _inventoryPane.IsCurrentlyVisible = value;
                // The external source counts as visible only while this view is shown and its pane
                // is the active one.
                _externalItemSource.IsCurrentlyVisible = value && ActivePane == SearchPane.ExternalItemsSource;
                if (_viewModel == null)
                    return;
                // Feedback events stay attached only while the view is shown. Hiding the view also
                // clears the view model actions.
                if (value == true)
                {
                    _searchItemDescription.AttachFeedbackEvents();
                }
                else
                {
                    _viewModel.CleanUpActions();
                    _searchItemDescription.DetachFeedbackEvents();
                }
            }
            get { return _isCurrentlyVisible; }
        }

        public bool IsViewInitialized
        {
            get { return _viewModel != null; }
        }

        public void RefreshData()
        {
            if (_viewModel != null)
                _viewModel.Refresh();
        }

        #endregion

        /// <summary>
        ///     The docking panel
        /// </summary>
        /// <value>The docking.</value>
        [NotNull]
        protected Xm8Docking Docking
        {
            get { return _priceDocking; }
            set { _priceDocking = value; }
        }

        public void SaveLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            // With a null document nothing is saved. The stored value is the serialized Telerik
            // docking layout.
            if (uiDoc != null)
            {
                using (var stream = new MemoryStream())
                {
                    Docking.SaveLayout(stream);
                    uiDoc.PricingViewDockingState = stream.ToArray();
                }
            }
        }

        public void ResetLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            // The layout of a newly built view serves as the default layout. It is saved into the
            // document, and the work is deferred to the dispatcher so it runs after the current
            // call returns.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                //A fresh view supplies the default layout
                var pricingView = new PricingView();

                if (uiDoc != null)
                {
                    using (var stream = new MemoryStream())
                    {
                        pricingView.Docking.SaveLayout(stream);
                        uiDoc.PricingViewDockingState = stream.ToArray();
                    }
                    if (IsCurrentlyVisible)
                    {
                        Docking.SafeLoadLayout(uiDoc.PricingViewDockingState);
                    }
                    else
                    {
                        // A hidden view does not reload its layout now. Setting this flag makes
                        // the next Loaded event apply the stored layout.
                        _resetView = true;
                    }
                }
                AfterLayoutLoaded();
            }));
        }

        public void LoadLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            // When there is no document or no stored state, the current layout is kept.
            // AfterLayoutLoaded still runs so the panes and headers get set up.
            var layoutBytes = uiDoc == null ? null : uiDoc.PricingViewDockingState;
            if (layoutBytes != null)
            {
                // Loading is deferred to the dispatcher, and AfterLayoutLoaded runs only after the
                // loaded layout is applied.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    Docking.SafeLoadLayout(layoutBytes);
                    AfterLayoutLoaded();
                }));
            }
            else
            {
                AfterLayoutLoaded();
            }
        }

        internal SearchPane ActivePane
        {
            get { return _active; }
            private set
            {
                _active = value;
                _viewModel.ActivePane = _active;
                // The description is shown only while the external item source pane is active. The
                // refine pane tab follows the active pane.
                _viewModel.SearchItemDescriptionViewModel.IsDescriptionVisible = _active == SearchPane.ExternalItemsSource;
                _viewModel.RefineSearchViewModel.SelectedTab = _active;
                _externalItemSource.IsCurrentlyVisible = _active == SearchPane.ExternalItemsSource;
            }
        }

        /// <summary>
        /// Activating the no-search pane, or any pane not listed here, leaves ActivePane as it was.
        /// </summary>
        private void _priceDocking_ActivePaneChanged(object sender, ActivePangeChangedEventArgs e)
        {
            var newPane = e.NewPane;
            if (newPane != null)
            {
                if (newPane.Equals(_vendorResultsPane))
                {
                    ActivePane = SearchPane.VendorItems;
                }
                else if (newPane.Equals(_combinedResultsPane))
                {
                    ActivePane = SearchPane.CombinedItems;
                }
                else if (newPane.Equals(_generalResultsPane))
                {
                    ActivePane = SearchPane.GeneralItems;
                }
                else if (newPane.Equals(_externalItemSourcePane))
                {
                    ActivePane= SearchPane.ExternalItemsSource;
                }
            }
        }

        /// <summary>
        /// Hides and shows the panes in the <see cref="Docking"/> of this control.
        /// </summary>
        /// <param name="searchType">Type of search</param>
        ///  <param name="isVisible">true if the panes should be shown; false if the panes should be hidden.</param>
        private void ChangePaneHiddenProperty(SearchType searchType, bool isVisible)
        {
            switch (searchType)
            {
                // Both the combined and the vendor-and-combined search types toggle only the
                // combined pane.
                case SearchType.XactContentsCombined:
#if false // No version of Core.Data's SearchType names a vendor-and-combined search.
                case SearchType.VendorAndCombined:
#endif
                    _combinedResultsPane.IsHidden = !isVisible;
                    break;
                case SearchType.ExternalItemSource:
                    _externalItemSourcePane.IsHidden = !isVisible;
                    break;
                // 142's search filter (SearchUtilities) gives the general quote items PriceListItems and
                // the vendor items XactContents.
                case SearchType.PriceListItems:
                    _generalResultsPane.IsHidden = !isVisible;
                    break;
                case SearchType.XactContents:
                    _vendorResultsPane.IsHidden = !isVisible;
                    break;
            }

            // The active pane is worked out again first, because hiding a pane can change which
            // one is selected.
            SetActiveAsFirstSelectedPane();
            // The no-search pane appears only when a hide request leaves all four result panes
            // hidden. It is hidden again as soon as any pane is shown.
            if (!isVisible && _generalResultsPane.IsHidden && _vendorResultsPane.IsHidden && _combinedResultsPane.IsHidden
                && _externalItemSourcePane.IsHidden)
            {
                _noSearchSelectedPane.IsHidden = false;
            }
            else if (isVisible && !_noSearchSelectedPane.IsHidden)
            {
                _noSearchSelectedPane.IsHidden = true;
            }
        }

        /// <summary>
        /// Sets <see cref="ActivePane"/> to the first pane which is selected.
        /// </summary>
        /// <returns>
        /// The selected result pane, or null if none of them is selected.
        /// </returns>
        private RadPane SetActiveAsFirstSelectedPane()
        {
            // The panes are checked in the order vendor, combined, general, external, and the
            // first selected one wins.
            RadPane result = null;

            if (_vendorResultsPane.IsSelected)
            {
                ActivePane = SearchPane.VendorItems;
                result = _vendorResultsPane;
            }
            else if (_combinedResultsPane.IsSelected)
            {
                ActivePane = SearchPane.CombinedItems;
                result = _combinedResultsPane;
            }
            else if (_generalResultsPane.IsSelected)
            {
                ActivePane = SearchPane.GeneralItems;
                result = _generalResultsPane;
            }
            else if(_externalItemSourcePane.IsSelected)
            {
                ActivePane = SearchPane.ExternalItemsSource;
                result = _externalItemSourcePane;
            }
            else
            {
                ActivePane = SearchPane.None;
            }

            return result;
        }

        private void SearchesCompleteHandle(AllSearchesCompleteMessage message)
        {
            // This runs only while the view is shown. The work is posted to the dispatcher because
            // the message may arrive off the UI thread.
            if (IsCurrentlyVisible)
                Dispatcher.BeginInvoke(new Action(SearchesCompleteHandle));
        }

        /// <summary>
        /// If the active result pane is empty, the next visible, non-empty pane is activated in a
        /// fixed order: combined goes to general then vendor, vendor goes to combined then general,
        /// and general goes to vendor then combined. If every candidate is hidden or empty, the
        /// current pane stays active. External and no-search panes are never switched.
        /// </summary>
        private void SearchesCompleteHandle()
        {
            var paneToActivate = _priceDocking.ActivePane;

            switch (ActivePane)
            {
                case SearchPane.CombinedItems:
                    if (_viewModel.IsCombinedEmpty)
                    {
                        if (!_generalResultsPane.IsHidden && !_viewModel.IsGeneralEmpty)
                            paneToActivate = _generalResultsPane;
                        else if (!_vendorResultsPane.IsHidden && !_viewModel.IsVendorEmpty)
                            paneToActivate = _vendorResultsPane;
                    }
                    break;
                case SearchPane.VendorItems:
                    if (_viewModel.IsVendorEmpty)
                    {
                        if (!_combinedResultsPane.IsHidden && !_viewModel.IsCombinedEmpty)
                            paneToActivate = _combinedResultsPane;
                        else if (!_generalResultsPane.IsHidden && !_viewModel.IsGeneralEmpty)
                            paneToActivate = _generalResultsPane;
                    }
                    break;
                case SearchPane.GeneralItems:
                    if (_viewModel.IsGeneralEmpty)
                    {
                        if (!_vendorResultsPane.IsHidden && !_viewModel.IsVendorEmpty)
                            paneToActivate = _vendorResultsPane;
                        else if (!_combinedResultsPane.IsHidden && !_viewModel.IsCombinedEmpty)
                            paneToActivate = _combinedResultsPane;
                    }
                    break;
            }

            _priceDocking.ActivePane = paneToActivate;
        }

        private void NextTab(NoSearchResultsChangeTabMessage message)
        {
            if (IsCurrentlyVisible)
                Dispatcher.BeginInvoke(new Action(() => { NextTab(message.PaneWithNoResults); }));
        }

        /// <summary>
        /// This uses the same fallback order as SearchesCompleteHandle, but it checks only whether
        /// panes are hidden, not whether they hold results. It acts only when the pane reported as
        /// empty is the active one.
        /// </summary>
        private void NextTab(SearchPane type)
        {
            var paneToActivate = _priceDocking.ActivePane;

            switch (type)
            {
                case SearchPane.CombinedItems:
                    if (ActivePane == SearchPane.CombinedItems)
                    {
                        if (!_generalResultsPane.IsHidden)
                            paneToActivate = _generalResultsPane;
                        else if (!_vendorResultsPane.IsHidden)
                            paneToActivate = _vendorResultsPane;
                    }
                    break;
                case SearchPane.VendorItems:
                    if (ActivePane == SearchPane.VendorItems)
                    {
                        if (!_combinedResultsPane.IsHidden)
                            paneToActivate = _combinedResultsPane;
                        else if (!_generalResultsPane.IsHidden)
                            paneToActivate = _generalResultsPane;
                    }
                    break;
                case SearchPane.GeneralItems:
                    if (ActivePane == SearchPane.GeneralItems)
                    {
                        if (!_vendorResultsPane.IsHidden)
                            paneToActivate = _vendorResultsPane;
                        else if (!_combinedResultsPane.IsHidden)
                            paneToActivate = _combinedResultsPane;
                    }
                    break;
            }

            _priceDocking.ActivePane = paneToActivate;
        }

        private void ScrollMessageHandler([NotNull] ScrollToTopMessage message)
        {
            switch (message.PaneToScroll)
            {
                case SearchPane.CombinedItems:
                    if (_combinedResults != null)
                        _combinedResults.ScrollToTop();
                    break;
                case SearchPane.GeneralItems:
                    if (_generalQuoteResults != null)
                        _generalQuoteResults.ScrollToTop();
                    break;
                case SearchPane.VendorItems:
                    if (_vendorResults != null)
                        _vendorResults.ScrollToTop();
                    break;
            }
        }

        private void SwitchToTabMessageHandler([NotNull] SwitchToTabMessage message)
        {
            var paneToActivate = _priceDocking.ActivePane;
            switch (message.Tab)
            {
                case SearchPane.CombinedItems:
                    if (!ActivePane.Equals(_combinedResultsPane) && !_combinedResultsPane.IsHidden)
                        paneToActivate = _combinedResultsPane;
                    break;
                case SearchPane.VendorItems:
                    if (!ActivePane.Equals(_vendorResultsPane) && !_vendorResultsPane.IsHidden)
                        paneToActivate = _vendorResultsPane;
                    break;
                case SearchPane.GeneralItems:
                    if (!ActivePane.Equals(_generalResultsPane) && !_generalResultsPane.IsHidden)
                        paneToActivate = _generalResultsPane;
                    break;
                case SearchPane.ExternalItemsSource:
                    if (!ActivePane.Equals(_externalItemSourcePane) && !_externalItemSourcePane.IsHidden)
                        paneToActivate = _externalItemSourcePane;
                    break;
            }
            _priceDocking.ActivePane = paneToActivate;
        }

        private void _priceDocking_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag starts out true, so the first Loaded restores the saved layout. It is
            // cleared so that later Loaded events do not reload the layout unless ResetLayout sets
            // the flag again.
            if (_resetView)
            {
                LoadLayout(_viewModel.EdPl.ED.UI);
                _resetView = false;
            }
        }

        private void AfterLayoutLoaded()
        {
            if (_viewModel != null)
            {
                // The pane visibility callback is assigned again after every layout load.
                _viewModel.ChangePaneVisibility = ChangePaneHiddenProperty;
            }

            // This can be null when no result pane is selected; ActivePane then becomes
            // NoSearchSelected.
            Docking.ActivePane = SetActiveAsFirstSelectedPane();
            if (_searchItemDescription != null)
            {
                _searchItemDescription.AfterLayoutLoaded(_viewModel);

                var container = _searchItemDescription.ParentOfType<RadSplitContainer>();
                if (container != null)
                {
                    // Min and max are both set, which pins the split container holding the
                    // description pane to 85 units high.
                    container.MinHeight = 85d;
                    container.MaxHeight = 85d;
                }
            }
            // Pane headers bind one way to the DataContext of the docking control. They are bound
            // again after every layout load.
            _vendorResultsPane.SetBinding(HeaderedContentControl.HeaderProperty, GenerateBinding("DataContext"));
            _combinedResultsPane.SetBinding(HeaderedContentControl.HeaderProperty, GenerateBinding("DataContext"));
            _generalResultsPane.SetBinding(HeaderedContentControl.HeaderProperty, GenerateBinding("DataContext"));
            _externalItemSourcePane.SetBinding(HeaderedContentControl.HeaderProperty, GenerateBinding("DataContext"));
        }

        [NotNull]
        private Binding GenerateBinding(string path)
        {
            return new Binding
            {
                Source = Docking,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Path = new PropertyPath(path),
                Mode = BindingMode.OneWay
            };
        }
    }
}
