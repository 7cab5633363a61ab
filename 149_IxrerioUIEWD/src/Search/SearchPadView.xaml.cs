/*
 * Hosts the search pad. It wires the pad view model and its child controls, then swaps the central
 * content area to a view chosen by the search path the view model asks to present. Content views
 * are created lazily and cached per path in _views, so returning to a path reuses the same control
 * and re-initializes it with the new view model. Initialize must run first, since it stores the
 * view model and hooks the callbacks that PresentContent and the row-span handler rely on.
 * CleanUpControl tears down the view model, every cached view and the subscriptions collected in
 * CleanUpEvent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ixrerio.MP.EWD.Model.Search;
using Core.Sys;
using Ixrerio.UI.EWD.Search;
using Ixrerio.MP.EWD.ViewModel.Search;
using System.ComponentModel;
using Core.UI;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchPadView : ControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Cache of content views keyed by search path. It is filled only by GetView and is not
        /// emptied by CleanUpControl.
        /// </summary>
        private IDictionary<SearchPath, ControlBase> _views = new Dictionary<SearchPath, ControlBase>();
        private SearchPadViewModel _viewModel;

        public SearchPadView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The callbacks are attached and the child controls initialized before the home path is
        /// shown at the end, so the first presentation finds everything wired. Setting
        /// _contentControl's DataContext to this control lets it bind to SearchContent rather than
        /// to the view model.
        /// </summary>
        public void Initialize([NotNull] SearchPadViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;

            // hook up events
            _viewModel.PresentContent = PresentContent;
            _viewModel.VendorItemsResultsVisibilityChanged += VendorItemsResultsVisibilityChanged;
            _viewModel.ShowWebBrowser = ContentsSearchResultsView.OnShowWebBrowser;
            
            // initialize child view models
            _searchBreadCrumb.Initialize(_viewModel.SearchBreadCrumbControlViewModel);
            _searchHomeControl.Initialize(_viewModel.SearchHomeControlViewModel);
            _searchPricelist.Initialize(_viewModel.SearchPriceListControlViewModel);
            _searchSR.Initialize(_viewModel.SearchSRControlViewModel);
            _searchContents.Initialize(_viewModel.ContentsSearchResultsViewModel);
            _searchVendorItems.Initialize(_viewModel.VendorItemsViewModel);
            _contentControl.DataContext = this;

            _viewModel.Show(new Link { SearchPath = SearchPath.Home });
        }

        /// <summary>
        /// Collects unsubscribe actions added each time a reference view is presented;
        /// CleanUpControl runs them once and then drops them.
        /// </summary>
        public event Action CleanUpEvent;

        /// <summary>
        /// Cleans up in three stages: the view model, each cached view (null entries skipped), then
        /// the collected unsubscribe actions. The event is read into a local and set to null after
        /// firing, so a second call does not run the same actions again. The content field is
        /// cleared directly, so no SearchContent change notification is raised.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_viewModel != null)
            {
                _viewModel.CleanUpViewModel();
            }

            if (_views != null)
            {
                foreach (var view in _views.Values)
                {
                    if (view != null)
                    {
                        view.CleanUpControl();
                    }
                }
            }

            var cleanUpEvent = CleanUpEvent;

            if (cleanUpEvent != null)
            {
                cleanUpEvent();
                CleanUpEvent = null;
            }

            _content = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the handler to a local before the null check means a subscriber removed between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler local = this.PropertyChanged;
            if (local != null)
            {
                local.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// With Cycle mode, pressing Tab on the last focusable element inside _root moves focus
        /// back to the first one instead of leaving the pad.
        /// </summary>
        public void SetTabNavigationToCycle()
        {
            System.Windows.Input.KeyboardNavigation.SetTabNavigation(_root, System.Windows.Input.KeyboardNavigationMode.Cycle);
        }

        private UIElement _content;
        /// <summary>
        /// Bound by _contentControl through the DataContext set in Initialize; each assignment
        /// raises PropertyChanged so the displayed view changes.
        /// </summary>
        public UIElement SearchContent
        {
            get { return _content; }
            set { _content = value; OnPropertyChanged("SearchContent"); }
        }

        /// <summary>
        /// Called by the view model through its PresentContent delegate, possibly off the UI
        /// thread. In that case the call is queued on the dispatcher with the same arguments and
        /// the current call returns at once, so the work below runs only on the UI thread.
        /// </summary>
        private void PresentContent(SearchPath type, object viewModel)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    PresentContent(type, viewModel);
                }));

                return;
            }

            var content = default(UIElement);

            // Fallback kept when the path matches none of the cases below, so an unhandled path
            // replaces the old view with this text.
            content = new System.Windows.Controls.TextBlock() { Text = "ERROR: no content available" };

            // The paths are 142's (SearchPadViewModel.Show): each case takes the paths whose view model
            // it shows.
            switch (type)
            {
                case SearchPath.Home:
                    content = GetSearchPadHomeView(type, viewModel as SearchPadHomeViewModel);
                    break;

                case SearchPath.PL:
                case SearchPath.Division:
                case SearchPath.ZENLELIX:
                    content = GetSearchCategoryView(type, viewModel as SearchCategoryViewViewModel);
                    break;

                case SearchPath.Category:
                case SearchPath.Phase:
                case SearchPath.PLResultGrouping:
                case SearchPath.Related:
                case SearchPath.Similar:
                    content = GetSearchPriceListItemsView(type, viewModel as SearchPriceListItemsViewModel);
                    break;

                case SearchPath.Reference:
                    content = GetSearchReferenceListControlView(type, viewModel as SearchReferenceListControlViewModel);
                    break;

                case SearchPath.MIL:
                case SearchPath.Dept:
                case SearchPath.Group:
                case SearchPath.Type:
                    content = GetSearchListViewDrill(type, viewModel as SearchListViewDrillViewModel);
                    break;

                // These paths and the web result paths below all use ContentsSearchResultsView,
                // but because GetView caches by path each path gets its own instance: showing
                // Brand and then Model creates two controls, and showing Brand again reuses the
                // first.
                case SearchPath.Brand:
                case SearchPath.Model:
                case SearchPath.Replacements:
                    content = GetContentsSearchResultsView(type, viewModel as ContentsSearchResultsViewModel);
                    break;

                case SearchPath.MiscItem:
                case SearchPath.MiscMILItem:
                    content = GetSearchMiscItemListView(type, viewModel as MiscSearchResultsViewModel);
                    break;

                case SearchPath.MILWebSearchResults:
                case SearchPath.AutoSearchWebResultsSet:
                case SearchPath.PLContentsResults:
                case SearchPath.PLTAMResults:
                case SearchPath.PLNoAutoTAMResults:
                case SearchPath.MILWebSearchReplacements:
                case SearchPath.MILWebSearchRefineResults:
                case SearchPath.AutoSearchWebResultsPriceRange:
                case SearchPath.AutoSearchWebResultsRefineSet:
                case SearchPath.PLContentsRefineResults:
                case SearchPath.PLTAMRefineResults:
                case SearchPath.MILWebSearchRefineReplacements:
                case SearchPath.AutoSearchWebResultsRefinePriceRange:
                    content = GetContentsSearchResultsView(type, viewModel as ContentsSearchResultsViewModel);
                    break;

                case SearchPath.AutoSearchResults:
                case SearchPath.AutoSearchRefineResults:
                    content = GetAutoSearchResultsView(type, viewModel as AutoSearchResultsViewModel);
                    break;

                case SearchPath.LANNERA:
                    content = GetSearchLANNERAResultsView(type, viewModel as LANNERASearchResultsViewModel);
                    break;
            }

            // The waiting flag is cleared only after the new content is assigned, so it stays set
            // until the view is in place.
            SearchContent = content;

            _viewModel.WaitingForData = false;
        }

        private SearchPadHomeView GetSearchPadHomeView(SearchPath type, SearchPadHomeViewModel viewModel)
        {
            SearchPadHomeView view;
            GetView(type, out view);
            view.Initialize(viewModel);
            return view;
        }

        /// <summary>
        /// The cached view may be handed out many times, so the handler is removed before being
        /// added; that keeps a single subscription however often the Reference path is shown. Each
        /// call also adds another unsubscribe action to CleanUpEvent for CleanUpControl to run.
        /// </summary>
        private SearchReferenceListControlView GetSearchReferenceListControlView(SearchPath type, [NotNull] SearchReferenceListControlViewModel viewModel)
        {
            SearchReferenceListControlView view;
            GetView(type, out view);
            view.Initialize(viewModel);
            view.RefSearchWindowClosing -= OnRefSearchWindowClosing;
            view.RefSearchWindowClosing += OnRefSearchWindowClosing;

            CleanUpEvent += () =>
            {
                view.RefSearchWindowClosing -= OnRefSearchWindowClosing;
            };

            return view;
        }

        public event EventHandler RefSearchWindowClosing;

        /// <summary>
        /// Forwards the reference view's closing event to this control's subscribers, passing the
        /// original sender and arguments unchanged.
        /// </summary>
        public void OnRefSearchWindowClosing(object sender, EventArgs e)
        {
            EventHandler local = this.RefSearchWindowClosing;
            if (local != null)
            {
                local(sender, e);
            }
        }

        private SearchListViewDrill GetSearchListViewDrill(SearchPath type, [NotNull] SearchListViewDrillViewModel viewModel)
        {
            SearchListViewDrill view;
            GetView(type, out view);
            view.Initialize(viewModel);
            return view;
        }

        private MiscSearchResultsView GetSearchMiscItemListView(SearchPath type, [NotNull] MiscSearchResultsViewModel viewModel)
        {
            MiscSearchResultsView view;
            GetView(type, out view);
            view.Initialize(viewModel);
            return view;
        }

        private SearchPriceListItemsView GetSearchPriceListItemsView(SearchPath type, [NotNull] SearchPriceListItemsViewModel viewModel)
        {
            SearchPriceListItemsView view;
            GetView(type, out view);
            view.Initialize(viewModel);
            return view;
        }

        private SearchCategoryView GetSearchCategoryView(SearchPath type, [NotNull] SearchCategoryViewViewModel viewModel)
        {
            SearchCategoryView view;
            GetView(type, out view);
            view.Initialize(viewModel);
            return view;
        }

        private AutoSearchResultsView GetAutoSearchResultsView(SearchPath type, [NotNull] AutoSearchResultsViewModel viewModel)
        {
            AutoSearchResultsView view;
            GetView(type, out view);
            view.Initialize(viewModel);
            return view;
        }

        private ContentsSearchResultsView GetContentsSearchResultsView(SearchPath type, [NotNull] ContentsSearchResultsViewModel viewModel)
        {
            ContentsSearchResultsView view;
            GetView(type, out view);
            view.Initialize(viewModel);
            return view;
        }

        private LANNERASearchResultsView GetSearchLANNERAResultsView(SearchPath type, [NotNull] LANNERASearchResultsViewModel viewModel)
        {
            LANNERASearchResultsView view;
            GetView(type, out view);
            view.Initialize(viewModel);
            return view;
        }

        /// <summary>
        /// Returns the control cached for this path or, on first use, creates one with the
        /// parameterless constructor and stores it under that path. The result is cast with as, so
        /// a cached control of another type would come back as null; each path in PresentContent
        /// asks for one type only.
        /// </summary>
        private void GetView<T>(SearchPath type, out T theView)
            where T : ControlBase, new()
        {
            ControlBase view;
            if (!_views.TryGetValue(type, out view))
            {
                view = new T();
                _views.Add(type, view);
                theView = view as T;
            }
            else
            {
                theView = view as T;
            }
        }

        /// <summary>
        /// Raised by the view model when the vendor items results change visibility: true shrinks
        /// the content control to a grid row span of 1, false spreads it over 2 rows. Off the UI
        /// thread the change is queued through the dispatcher instead.
        /// </summary>
        private void VendorItemsResultsVisibilityChanged(bool value)
        {
            Action action = null;
            if (_contentControl != null)
            {
                if (Dispatcher.CheckAccess())
                {
                    System.Windows.Controls.Grid.SetRowSpan(_contentControl, value ? 1 : 2);
                }
                else
                {
                    Dispatcher.BeginInvoke(action ?? (action = delegate
                    {
                        System.Windows.Controls.Grid.SetRowSpan(_contentControl, value ? 1 : 2);
                    }));
                }
            }
        }

    }
}
