/*
 * Hosts a category/selector review grid driven by a CatSelReviewPresenter. Initialize hands the
 * presenter callbacks into this view, and the IsCurrentlyVisible setter attaches or detaches the
 * grid and warning handlers as the tab is shown or hidden. Selection and row changes recompute
 * whether the presenter's two approve commands are enabled. A static table keyed by the grid's
 * inner ScrollViewer lets a static property callback keep a separate header scroller aligned
 * horizontally with the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview
{
    /// <summary>
    /// Each property reads its RS string on every get. CatSelDescription joins three of them in the
    /// form cat/sel description.
    /// </summary>
    public class CatSelReviewTranslationHelper
    {
        public string GlobalCategorization => RS.GLOBAL_CATEGORIZATION;
        public string ApproveAllSelected => RS.APPROVE_ALL_SELECTED;

        public string Approve => RS.APPROVE;

        public string Approved => RS.APPROVED;

        public string Grouping => RS.GROUPING_COLUMN;

        public string ItemDescription => RS.EWD2_ITEM_DESCRIPTION;

        public string Category => RS.CATEGORY;

        public string Selector => RS.EWD2_SELECTOR;

        public string Approval => RS.APPROVAL;

        public string CatSelDescription => $"{RS.EWD2_CAT}/{RS.EWD2_SEL} {RS.DESCRIPTION}";
    }

    public partial class CatSelReviewView : ControlBase, IContentsSubTab, IViewControl<CatSelReviewPresenter, Ixrerio.MP.EWD.Model.XactContents.CatSelReview.CatSelReviewModel>, IInspectionView
    {
        [NotNull]
        private CatSelReviewPresenter _presenter;
        
        /// <summary>
        /// It is static so the static OnHorizontalOffsetChanged callback can find the header for
        /// whichever grid scrolled. The table is shared by all view instances, and CleanUpControl
        /// removes this view's entry.
        /// </summary>
        static Dictionary<DependencyObject,ScrollViewer> _scrollViewerToHeaderLookup = new Dictionary<DependencyObject, ScrollViewer>();
        
        public CatSelReviewView()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// The presenter callbacks and the grid's AutoSuggest are set before CatSelGrid.Initialize
        /// and presenter.Initialized run, so work those calls start can already reach this view.
        /// Event subscriptions wait for UnCleanup.
        /// </summary>
        public void Initialize([NotNull] CatSelReviewPresenter presenter)
        {
            myFilteringControl.Initialize(presenter);
            _presenter = presenter;
            this.DataContext = _presenter;
            _presenter.Dispatch = this.Dispatch;
            _presenter.ShowGlobalCategorizationWindow += ShowGlobalCategorizationWindow;
            _presenter.EnableDisableApproveSelected = EnableDisableApproveSelected;
            _presenter.EnableDisableApproveAllAutoSuggested = EnableDisableApproveAllAutoSuggested;
            CatSelGrid.AutoSuggest = _presenter.PlSuggest;
            CatSelGrid.Initialize(presenter);
            _presenter.Initialized();
        }

        public void UnCleanup()
        {
            CatSelGrid.SelectionChanged += CatSelGrid_SelectionChanged;
            _presenter.Warning += ShowWarning;
        }

        /// <summary>
        /// Removing handlers that were never added is harmless, so CleanUpControl can call this
        /// even when the tab is already hidden.
        /// </summary>
        public void CleanUp()
        {
            CatSelGrid.SelectionChanged -= CatSelGrid_SelectionChanged;
            _presenter.Warning -= ShowWarning;
        }

        /// <summary>
        /// Drops this grid's entry from the shared static table, then nulls each callback set on
        /// the presenter and the grid before releasing the presenter.
        /// </summary>
        public override void CleanUpControl()
        {
            var scrollViewer = GetScrollViewer();
            if (scrollViewer != null) { _scrollViewerToHeaderLookup.Remove(scrollViewer); }
            CleanUp();
            CatSelGrid.CleanUp();
            _presenter.Dispatch = null;
            _presenter.ShowGlobalCategorizationWindow = null;
            _presenter.EnableDisableApproveSelected = null;
            _presenter.EnableDisableApproveAllAutoSuggested = null;
            CatSelGrid.AutoSuggest = null;
            _presenter = null;
            base.CleanUpControl();
        }

        private void ShowGlobalCategorizationWindow([NotNull] GlobalCategorizationViewModel viewModel)
        {
            var win = new GlobalCategorizationWindow();
            win.Initialize(viewModel);
            win.SetOwnerControl(this);
            win.ShowDialog();
        }

        void ShowWarning(string message, Action callback)
        {
            this.Dispatch(() => MessageBoxNew.Info(this, message, (res, model) => { }));
        }

        /// <summary>
        /// On the UI thread the action runs at once through SysAction.RunAction. From another
        /// thread a non-null action is queued with BeginInvoke, and the caller does not wait for
        /// it.
        /// </summary>
        private void Dispatch(Action action)
        {
            if (this.Dispatcher.CheckAccess())
            {
                SysAction.RunAction(action);
            }
            else
            {
                if (action != null)
                {
                    this.Dispatcher.BeginInvoke(action);
                }
            }
        }

        private bool _isCurrentlyVisible;
        public bool IsCurrentlyVisible
        {
            get { return _isCurrentlyVisible; }
            // Only a real change acts. Becoming visible re-attaches the handlers and then
            // refreshes and reloads the presenter. Becoming hidden cleans up the presenter and
            // then detaches the handlers.
            set
            {
                if (_isCurrentlyVisible != value)
                {
                    _isCurrentlyVisible = value;
                    if (_isCurrentlyVisible)
                    {
                        UnCleanup();
                        _presenter.Refresh();
                        _presenter.ReloadData();
                    }
                    else
                    {
                        _presenter.CleanUp();
                        CleanUp();
                    }
                }
            }
        }

        public bool IsViewInitialized => true;

        public void RefreshData()
        {
            CatSelGrid.Refresh();
        }

        public bool SetFocus(object arg)
        {
            return false;
        }

        /// <summary>
        /// A right-click on an unselected list item makes it the grid's selected item and scrolls
        /// it into view, so the menu acts on that row.
        /// </summary>
        private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var menu = sender as RadContextMenu;
            if (menu != null)
            {
                var listBoxItem = menu.GetClickedElement<ListBoxItem>();
                if (listBoxItem != null && !listBoxItem.IsSelected)
                {
                    CatSelGrid.SelectedItem = listBoxItem.DataContext;
                    if (listBoxItem.DataContext != null)
                    {
                        CatSelGrid.ScrollIntoView(listBoxItem.DataContext);
                    }
                }
            }
        }

        public void SortGrid(object sender, [NotNull] GridSortEventArgs args)
        {
            CatSelGrid.SortGrid(sender, args);
        }

        private void CatSelGrid_SelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            EnableDisableApproveSelected(null);
        }

        /// <summary>
        /// If an item is passed and its IsSuggesting already equals the button's enabled state,
        /// nothing is recomputed. Otherwise the button is enabled only when a selected
        /// CatSelItemRow is suggesting. For example, three selected rows with one suggesting give
        /// true, and an empty selection gives false. The selection handler passes null to force the
        /// recompute.
        /// </summary>
        private void EnableDisableApproveSelected([CanBeNull] CatSelItemRow item)
        {
            if (item != null && item.IsSuggesting == _presenter.ApproveAllSelected.IsEnabled)
            {
                return;
            }
            _presenter.ApproveAllSelected.IsEnabled = CatSelGrid.SelectedItems != null
                && CatSelGrid.SelectedItems.Count > 0
                && (from it in CatSelGrid.SelectedItems.Cast<object>()
                    where it is CatSelItemRow
                    select it as CatSelItemRow).Any(it => it.IsSuggesting);
        }

        /// <summary>
        /// Scans every grid item, not just the selection, and skips anything that is not a
        /// CatSelItemRow.
        /// </summary>
        private void EnableDisableApproveAllAutoSuggested()
        {
           
            var enable = CatSelGrid.Items
                .Cast<object>()
                .Select(i => i as CatSelItemRow)
                .Any(item => item != null && item.IsSuggesting);
            _presenter.ApproveAllAutoSuggested.IsEnabled = enable;
        }

        /// <summary>
        /// Records the column whose filter was opened last, so that SetFilterImage, passed to the
        /// filtering control as its callback, knows which icon to update.
        /// </summary>
        private CatSelColumnName _currentFilteringColumn;

        public void OpenFilterControl(object sender, [NotNull] ActivateFilterDialogEventArgs args)
        {
            _currentFilteringColumn = args.ColumnName;
            myFilteringControl.Open(args, args.MouseArgs.GetPosition(this).X, SetFilterImage);
        }

        /// <summary>
        /// Any column other than the four listed leaves every filter icon unchanged.
        /// </summary>
        public void SetFilterImage(bool isFiltering)
        {
            switch (_currentFilteringColumn)
            {
                case CatSelColumnName.ItemNumber:
                    itemNumberFilter.SetFilterImage(isFiltering);
                    break;
                case CatSelColumnName.Room:
                    roomFilter.SetFilterImage(isFiltering);
                    break;  
                case CatSelColumnName.Description:
                    descriptionFilter.SetFilterImage(isFiltering);
                    break;
                case CatSelColumnName.CatSelDescription:
                    catSelDescriptionFilter.SetFilterImage(isFiltering);
                    break;          
                default:
                    break;
            }
        }

        /// <summary>
        /// Descends from the grid through the first child at each level until it meets a
        /// ScrollViewer. It returns null if a node with no children comes first.
        /// </summary>
        ScrollViewer GetScrollViewer()
        {
            DependencyObject reference = CatSelGrid;
            while (!(reference is ScrollViewer))
            {
                if (VisualTreeHelper.GetChildrenCount(reference) < 1)
                {
                    return null;
                }
                reference = VisualTreeHelper.GetChild(reference, 0);
            }
            return (ScrollViewer)reference;
        }

        private bool _scrollbarHooked = false;
        /// <summary>
        /// LayoutUpdated fires on every layout pass, so the flag limits the hookup to once. While
        /// no ScrollViewer exists yet, the flag stays false and the next pass tries again.
        /// </summary>
        private void CatSelGrid_OnLayoutUpdated(object sender, EventArgs e)
        {
            //Grid is loaded now our template will have been loaded also, lets get hooked into the scroll event
            if (!_scrollbarHooked)
            {
                var scrollViewer = GetScrollViewer();
                if (scrollViewer == null)
                    return;

                _scrollbarHooked = true;
                var headerScrollViewer = _headerScroller;
                _scrollViewerToHeaderLookup[scrollViewer] = headerScrollViewer;
                
                var binding = new Binding("HorizontalOffset") { Source = scrollViewer };
                scrollViewer.SetBinding(ListenAttachedHorizontalOffsetProperty, binding);
            }
        }

        /// <summary>
        /// This property only listens. Its value is bound to the grid's HorizontalOffset, so each
        /// horizontal scroll raises OnHorizontalOffsetChanged.
        /// </summary>
        public static readonly DependencyProperty ListenAttachedHorizontalOffsetProperty = DependencyProperty.RegisterAttached(
            "ListenAttachedHorizontalOffset",
            typeof(object),
            typeof(UserControl),
            new PropertyMetadata(OnHorizontalOffsetChanged));

        /// <summary>
        /// Scrolls the registered header to the grid's new offset, so a grid scrolled to 120 puts
        /// the header at 120 too.
        /// </summary>
        private static void OnHorizontalOffsetChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var headerScroller = _scrollViewerToHeaderLookup[dependencyObject];
            if(headerScroller!=null)
                headerScroller.ScrollToHorizontalOffset((double)dependencyPropertyChangedEventArgs.NewValue);
        }
    }
}
