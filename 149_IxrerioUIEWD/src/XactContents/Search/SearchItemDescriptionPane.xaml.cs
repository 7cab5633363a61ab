/*
 * Hosts a search combo box and a result tree for an item-description view model, and passes items
 * picked in the combo box to a parent view model that is supplied later. Initialize sets the data
 * context and binds a feedback link's visibility to the docking ancestor. AfterLayoutLoaded
 * supplies the parent that receives chosen suggestions. AttachFeedbackEvents and
 * DetachFeedbackEvents pair the view model's feedback events with the dialogs shown here.
 * Initialize must run before CleanUpControl or either feedback method, since they all read
 * _viewModel.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Core.Data.Res;
using static Core.MP.Model.MessageBoxModel;
using Core.Sys;
using Core.UI;
using Core.UI.Converters;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.UI.EWD.Search;

namespace Ixrerio.UI.EWD.XactContents.Search
{
	/// <summary>
    /// Interaction logic for SearchItemDescriptionPane.xaml
    /// </summary>
    public partial class SearchItemDescriptionPane : ControlBase
    {
        /// <summary>
        /// True only while RadTreeView_Loaded runs ExpandAll, so the preview-expanded handler lets
        /// those expansions through and marks every other one handled.
        /// </summary>
        private bool _autoExpanding;
        [NotNull]
        private SearchItemDescriptionViewModel _viewModel;
        /// <summary>
        /// Set by AfterLayoutLoaded; while it is null, selections made in the combo box are not
        /// acted on.
        /// </summary>
        [CanBeNull] private SearchableViewModelBase _parentVM;

        #region Constructor

        public SearchItemDescriptionPane()
        {
            InitializeComponent();
            cboSearch.EmptyText = Ixrerio.Data.Res.RS.XC_SEARCH_BEGIN_A_SEARCH;
        }


        /// <summary>
        /// The ancestor binding is made here, so this has to be called once the pane sits under its
        /// Xm8Docking parent; otherwise the feedback link keeps the visibility set in XAML.
        /// </summary>
        public void Initialize([NotNull] SearchItemDescriptionViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;

            SetUpBindingToAncestor();
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Detaching the handlers lets the view model stop calling into this pane after clean-up;
        /// it needs Initialize to have run, because DetachFeedbackEvents reads _viewModel.
        /// </summary>
        public override void CleanUpControl()
        {
            if (cboSearch != null)
                cboSearch.CleanUp();
            DetachFeedbackEvents();
            base.CleanUpControl();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Binding.Source is the docking parent's DataContext as it stands at this call, so a
        /// DataContext that is later swapped on that parent is not followed; IsFeedbackVisible true
        /// shows the link and false collapses it.
        /// </summary>
        private void SetUpBindingToAncestor()
        {
            Xm8Docking xm8Docking = this.ParentOfType<Xm8Docking>();
            if (xm8Docking != null)
            {
                var binding = new Binding("IsFeedbackVisible");
                binding.Converter = new System.Windows.Controls.BooleanToVisibilityConverter();
                binding.Source = xm8Docking.DataContext;
                _lnkSearchFeedback.SetBinding(VisibilityProperty, binding);
            }
        }

        #endregion

        #region Search Feedback

        private void ViewModelShowFeedbackThanks()
        {
            MessageBoxNew.Info(this, Core.Data.Res.RS.XC_FEEDBACK_THANKYOU);
        }

        private void _viewModel_ShowSearchFeedback(SearchFeedbackViewModel obj)
        {
            SearchFeedbackDialog.ShowDialog(obj, this);
        }

        /// <summary>
        /// Removes the same two handlers that AttachFeedbackEvents adds, so the two calls are meant
        /// to be made in pairs.
        /// </summary>
        public void DetachFeedbackEvents()
        {
            _viewModel.ShowSearchFeedback -= _viewModel_ShowSearchFeedback;
            _viewModel.ShowSearchFeedbackThankyou -= ViewModelShowFeedbackThanks;
        }

        /// <summary>
        /// Each call adds one more subscription, so calling it twice without a detach would show
        /// each dialog twice per event.
        /// </summary>
        public void AttachFeedbackEvents()
        {
            _viewModel.ShowSearchFeedback += _viewModel_ShowSearchFeedback;
            _viewModel.ShowSearchFeedbackThankyou += ViewModelShowFeedbackThanks;
        }

        #endregion

        #region Events

        private void RadTreeView_PreviewCollapsed(object sender, RadRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Lets an expansion through only during the automatic ExpandAll on load; any other expand
        /// request is marked handled, as every collapse request is.
        /// </summary>
        private void RadTreeView_PreviewExpanded(object sender, RadRoutedEventArgs e)
        {
            if (!_autoExpanding)
            {
                e.Handled = true;
            }
        }

        private void RadTreeView_Loaded(object sender, RoutedEventArgs e)
        {
            // To retain the expand/Collpase feature. We can expand/collpase level by level through clicking the '+'
            _autoExpanding = true;
            RadTreeView radTreeView = sender as RadTreeView;
            if (radTreeView != null)
                radTreeView.ExpandAll();
            _autoExpanding = false;
        }

        /// <summary>
        /// Wraps the typed text in a single CatSelDescription and runs the search; null, empty or
        /// whitespace-only text runs nothing.
        /// </summary>
        private void cboSearch_KeyDown(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_viewModel.SearchText))
            {
                _viewModel.RunSearch(new List<CatSelDescription>() {new CatSelDescription(_viewModel.SearchText)}, false);
            }
        }

        /// <summary>
        /// The did-you-mean control is visible only while its text is non-empty; null or empty text
        /// collapses it.
        /// </summary>
        private void _didYouMean_TextChanged(string newText, string oldText)
        {
            if (string.IsNullOrEmpty(newText))
            {
                _didYouMean.Visibility = Visibility.Collapsed;
            }
            else
            {
                _didYouMean.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #region Parent View Model

        /// <summary>
        /// The PricingViewModel is stored through its SearchableViewModelBase type; passing null
        /// clears the parent, which stops selections from being routed.
        /// </summary>
        public void AfterLayoutLoaded([CanBeNull] PricingViewModel vm)
        {
            _parentVM = vm;
        }

        #endregion

        /// <summary>
        /// Acts only when exactly one item is added and a parent is set. A PlSuggestResult sends
        /// Category + Selector to the parent, a MILSuggestResult sends its SearchResultItem, and an
        /// item that is not an ISuggestResult runs the view model's SearchCommand; any other
        /// ISuggestResult type is ignored.
        /// </summary>
        private void cboSearch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 1 && _parentVM != null)
            {
                object obj = e.AddedItems[0];
                ISuggestResult suggestResult = obj as ISuggestResult;
                if (suggestResult != null)
                {
                    if (suggestResult is PlSuggestResult)
                    {
                        _parentVM.PLSearchResultItemDoubleClicked(suggestResult.Category + suggestResult.Selector);
                    }
                    else
                    {
                        MILSuggestResult milSuggestResult = suggestResult as MILSuggestResult;
                        if (milSuggestResult != null)
                        {
                            _parentVM.SearchResultItemDoubleClicked(milSuggestResult.SearchResultItem);
                        }
                    }
                }
                else
                {
                    _viewModel.SearchCommand.Execute(null);
                }
            }
        }
    }
}
