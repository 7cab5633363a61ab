/*
 * Hosts a search combo box, a result tree and two radio buttons, _replace and _add, for an
 * item-description view model, and passes picked suggestions to an InterviewViewModel supplied
 * after layout. Initialize sets the data context and binds the feedback link to the docking
 * ancestor. AfterLayoutLoaded binds each button's IsEnabled to a view model flag and attaches a
 * Checked trigger that runs a view model command. The two IsEnabledChanged handlers then move the
 * check between the buttons as those flags change. Initialize must run before clean-up or either
 * feedback method, as they read _viewModel.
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
    /// Interaction logic for SearchItemPane.xaml
    /// </summary>
    public partial class SearchItemPane : ControlBase
    {
        [NotNull] private SearchItemDescriptionViewModel _viewModel { get; set; }
        /// <summary>
        /// Set only by a non-null call to AfterLayoutLoaded; suggestion picks are dropped while it
        /// is null, but plain searches still run.
        /// </summary>
        [CanBeNull] private SearchableViewModelBase _parentVM;
        /// <summary>
        /// True only during ExpandAll in RadTreeView_Loaded, which is the one time the
        /// preview-expanded handler lets expansion through.
        /// </summary>
        private bool _autoExpanding;

        #region Constructor

        public SearchItemPane()
        {
            InitializeComponent();
            _searchComboBox.EmptyText = Ixrerio.Data.Res.RS.XC_SEARCH_BEGIN_A_SEARCH;
        }

        /// <summary>
        /// Binding to the Xm8Docking ancestor happens here, so the pane should already be in the
        /// visual tree when this is called.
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
        /// Needs Initialize to have run, because DetachFeedbackEvents dereferences _viewModel.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_searchComboBox != null)
                _searchComboBox.CleanUp();
            DetachFeedbackEvents();
            base.CleanUpControl();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Binds the feedback link's Visibility to IsFeedbackVisible on the docking parent's
        /// DataContext as it is now; true shows the link, false collapses it, and with no docking
        /// ancestor the link keeps its XAML visibility.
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

        #region Feedback

        public void DetachFeedbackEvents()
        {
            _viewModel.ShowSearchFeedback -= _viewModel_ShowSearchFeedback;
            _viewModel.ShowSearchFeedbackThankyou -= ViewModelShowFeedbackThanks;
        }

        /// <summary>
        /// Pair each call with DetachFeedbackEvents, since every call adds another subscription and
        /// would make the dialogs appear once per subscription.
        /// </summary>
        public void AttachFeedbackEvents()
        {
            _viewModel.ShowSearchFeedback += _viewModel_ShowSearchFeedback;
            _viewModel.ShowSearchFeedbackThankyou += ViewModelShowFeedbackThanks;
        }

        private void ViewModelShowFeedbackThanks()
        {
            MessageBoxNew.Info(this, Core.Data.Res.RS.XC_FEEDBACK_THANKYOU);
        }

        private void _viewModel_ShowSearchFeedback(SearchFeedbackViewModel obj)
        {
            SearchFeedbackDialog.ShowDialog(obj, this);
        }

        #endregion

        #region Events

        private void RadTreeView_PreviewCollapsed(object sender, RadRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Expansion passes only while _autoExpanding is set; otherwise it is marked handled, just
        /// as collapse always is.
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
        /// Fires for changes made through the ReplaceEnabled binding as well as direct ones. When
        /// _replace becomes enabled it is checked; when it becomes disabled the check moves to _add
        /// if _add is enabled, and otherwise both are cleared. For example, with ReplaceEnabled
        /// turning false and AddEnabled true, _add ends up checked, which fires its Checked trigger
        /// once AfterLayoutLoaded has attached it.
        /// </summary>
        private void _replace_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Just in case changed back to enabled. MvvM should not support this change anyway, but just in case
            if ((bool) e.NewValue)
            {
                _replace.IsChecked = true;
            }
            else if (_add.IsEnabled)
            {
                _add.IsChecked = true;
            }
            else
            {
                _replace.IsChecked = false;
                _add.IsChecked = false;
            }
        }

        /// <summary>
        /// When _add becomes enabled it is checked only if _replace is explicitly false, so a null
        /// or true state on _replace is left alone. When _add becomes disabled the check moves to
        /// _replace if it is enabled, and otherwise both are cleared. For example, AddEnabled
        /// turning true while _replace is checked changes nothing.
        /// </summary>
        private void _add_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Just in case changed back to enabled. MvvM should not support this change anyway, but just in case
            if ((bool)e.NewValue)
            {
                if (_replace.IsChecked != null && !_replace.IsChecked.Value)
                    _add.IsChecked = true;
            }
            else
            {
                if (_replace.IsEnabled)
                {
                    _replace.IsChecked = true;
                }
                else
                {
                    _replace.IsChecked = false;
                    _add.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Sends the typed text as a single CatSelDescription to RunSearch; null, empty or
        /// whitespace-only text runs no search.
        /// </summary>
        private void _searchComboBox_KeyDown(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_viewModel.SearchText))
            {
                _viewModel.RunSearch(new List<CatSelDescription>() {new CatSelDescription(_viewModel.SearchText)}, false);
            }
        }
        #endregion

        #region Parent View Model

        /// <summary>
        /// A null view model returns at once and keeps any parent stored earlier. Null checks on
        /// _replace and _add cover buttons that are absent from the loaded layout.
        /// </summary>
        public void AfterLayoutLoaded([CanBeNull] InterviewViewModel vm)
        {
            if (vm == null)
                return;

            _parentVM = vm;
            if (_replace != null)
            {
                SetInteractivityBinding(vm, "ReplaceChecked", _replace);
                SetEnabledBinding(vm, "ReplaceEnabled", _replace);
            }

            if (_add != null)
            {
                SetInteractivityBinding(vm, "AddChecked", _add);
                SetEnabledBinding(vm, "AddEnabled", _add);
            }
        }

        /// <summary>
        /// Builds an EventToCommand whose Command is bound to the named view model property, and
        /// adds it to an EventTrigger on the button's Checked event, so checking the button runs
        /// that command. Each call attaches one new trigger to the button.
        /// </summary>
        private void SetInteractivityBinding([NotNull] InterviewViewModel vm, [NotNull] string path, [NotNull] RadioButton button)
        {
            var cmd = new GalaSoft.MvvmLight.Command.EventToCommand();
            var binding = new Binding(path);
            binding.Source = vm;
            if (GalaSoft.MvvmLight.Command.EventToCommand.CommandProperty != null)
                BindingOperations.SetBinding(cmd, GalaSoft.MvvmLight.Command.EventToCommand.CommandProperty, binding);

            var trigger = new System.Windows.Interactivity.EventTrigger("Checked");
            if (trigger.Actions != null)
                trigger.Actions.Add(cmd);
            trigger.Attach(button);
        }

        /// <summary>
        /// The binding updates IsEnabled, and each change raises the matching IsEnabledChanged
        /// handler above, which then adjusts the check state.
        /// </summary>
        private void SetEnabledBinding([NotNull] InterviewViewModel vm, [NotNull] string path, [NotNull] RadioButton button)
        {
            var binding = new Binding(path);
            binding.Source = vm;
            button.SetBinding(IsEnabledProperty, binding);
        }

        #endregion

        /// <summary>
        /// Acts on a single added item. A PlSuggestResult sends Category + Selector and a
        /// MILSuggestResult sends its SearchResultItem to the parent if one is set. An item that is
        /// not an ISuggestResult runs SearchCommand even when no parent is set, and any other
        /// ISuggestResult type is ignored.
        /// </summary>
        private void _searchComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 1)
            {
                object obj = e.AddedItems[0];
                ISuggestResult suggestResult = obj as ISuggestResult;
                if (suggestResult != null)
                {
                    if (suggestResult is PlSuggestResult)
                    {
                        if (_parentVM != null)
                        {
                            _parentVM.PLSearchResultItemDoubleClicked(suggestResult.Category + suggestResult.Selector);
                        }
                    }
                    else
                    {
                        MILSuggestResult milSuggestResult = suggestResult as MILSuggestResult;
                        if (milSuggestResult != null && _parentVM != null)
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
