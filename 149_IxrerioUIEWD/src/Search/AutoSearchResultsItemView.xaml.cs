/*
 * Displays one search result item. A view model arrives either through Initialize or through the
 * ViewModel dependency property, whose change callback forwards to Initialize. Either way it
 * becomes the DataContext and is remembered in _viewModel.
 */
using System;
using Ixrerio.MP.EWD.ViewModel.Search;
using Core.Sys;
using System.Windows;
using Core.UI;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Ixrerio.UI.EWD.Search
{
    public partial class AutoSearchResultsItemView : ControlBase
    {
        [NotNull]
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(AutoSearchResultsItemViewModel), typeof(AutoSearchResultsItemView), new PropertyMetadata(ViewModelChanged));

        public AutoSearchResultsItemViewModel ViewModel
        {
            get { return (AutoSearchResultsItemViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        /// <summary>
        /// Holds the view model last applied, which ViewModelChanged compares against so the same
        /// instance is not applied twice.
        /// </summary>
        private AutoSearchResultsItemViewModel _viewModel;

        public AutoSearchResultsItemView()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull] AutoSearchResultsItemViewModel viewModel)
        {
            if (viewModel == null)
            {
                // The property callback never passes null, so this exception is reached only by
                // direct callers.
                throw new ArgumentNullException("viewModel");
            }

            CleanUpViewModel();
            SetUpViewModel(viewModel);
        }

        private void SetUpViewModel([NotNull] AutoSearchResultsItemViewModel viewModel)
        {
            // Clearing the DataContext first forces a change even when the same instance is set
            // again, so the bindings re-evaluate.
            DataContext = null;
            DataContext = viewModel;
            _viewModel = viewModel;
        }

        private void CleanUpViewModel()
        {
            if (_viewModel != null)
            {
                _viewModel = null;
            }
        }

        private static void ViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoSearchResultsItemView control = d as AutoSearchResultsItemView;
            if (control != null)
            {
                AutoSearchResultsItemViewModel newVM = e.NewValue as AutoSearchResultsItemViewModel;
                // A null new value is ignored, so clearing the ViewModel property leaves the
                // previous DataContext in place.
                if (newVM != null && control._viewModel != newVM)
                {
                    control.Initialize(newVM);
                }
            }
        }
    }
}
