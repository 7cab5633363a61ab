/*
 * Runs the coverage-loss screen by binding it to a CoverageLossPresenter and handing each child
 * presenter to its matching child control, linking the all-coverages presenter to the loss-info
 * presenter's events. The all-coverages control is taken out of the layout panel at construction
 * and goes back in only while this view is visible; it is added at application-idle priority and
 * removed again when the view is hidden. Refresh reloads the presenter's data before refreshing
 * the children. CleanUpControl undoes the event link that Initialize made.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Interaction logic for CoverageLossView.xaml
	/// </summary>
	public partial class CoverageLossView : EstimateChild, IViewControl<CoverageLossPresenter, CoverageLossModel>, IInspectionView, IRefresh
    {
        private CoverageLossPresenter _presenter;

        public CoverageLossView()
        {
            InitializeComponent();
            _tbDenial.MaxLength = 10240; //10KB
            _theLayoutPanel.Children.Remove(_allCoverages);
            IsVisibleChanged += OnIsVisibleChanged;
            Loaded += OnLoaded;
        }

        public void Initialize(CoverageLossPresenter presenter)
        {
            if (presenter != null)
            {
                DataContext = _presenter = presenter;

				// The coverage presenter that must exist depends on AllCoveragesVisible:
				// AllCoveragesPresenter when it is true, FloodCoveragePresenter when it is false.
				if (presenter.LossInfoControlPresenter == null
					|| (presenter.AllCoveragesVisible ? presenter.AllCoveragesPresenter == null : presenter.FloodCoveragePresenter == null)
					|| presenter.LossReportingPresenter == null)
                {
                    throw new InvalidOperationException("The child presenters must be created previously");
                }

                _lossReportingCard.Visibility = presenter.IsLossReportingVisisble
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                _lossInfo.Initialize(presenter.LossInfoControlPresenter);
                if (presenter.AllCoveragesVisible)
                {
                    _allCoverages.Initialize(presenter.AllCoveragesPresenter);
                    // This hookup is undone by UnHookLossInfoEvents in CleanUpControl, under the
                    // same AllCoveragesVisible condition.
                    presenter.AllCoveragesPresenter.HookUpLossInfoEvents(presenter.LossInfoControlPresenter);
                    presenter.AllCoveragesPresenter.SetItvColumnHeaderText();
                }
                if (presenter.FloodCoverageVisible)
                {
                    _floodCoverage.Initialize(presenter.FloodCoveragePresenter);
                }
                _lossReportingCard.Initialize(presenter.LossReportingPresenter);
            }
        }

        public override void CleanUpControl()
        {
            Loaded -= OnLoaded;

            if (_allCoverages != null)
            {
                _allCoverages.CleanUpControl();
            }

            if (_presenter.AllCoveragesVisible)
            {
                _presenter.AllCoveragesPresenter.UnHookLossInfoEvents(_presenter.LossInfoControlPresenter);
            }

            base.CleanUpControl();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Initial focus goes to the loss-info control.
            SetFocus(null);
        }

        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender != this) return;

            if (e.Property.Name.Equals("IsVisible"))
            {
                var value = (bool)e.NewValue;
                if (value)
                {
                    if (!_theLayoutPanel.Children.Contains(_allCoverages))
                    {
                        // The add waits until the dispatcher is idle. Several visibility changes
                        // can queue several adds before any of them runs, so the check is repeated
                        // inside the callback, because adding an element that is already in the
                        // panel throws.
                        Dispatcher.BeginInvoke(new Action(
                            () =>
                            {
                                if (!_theLayoutPanel.Children.Contains(_allCoverages))
                                    _theLayoutPanel.Children.Add(_allCoverages);
                            }
                                   ), DispatcherPriority.ApplicationIdle);
                    }
                }
                else
                    _theLayoutPanel.Children.Remove(_allCoverages);
            }
        }

        public bool SetFocus(object arg)
        {
            return _lossInfo.SetFocus(arg);
        }

        public void Refresh()
        {
			// Presenter data is reloaded first so the child controls refresh against the new
			// values.
			_presenter.ReloadData();
            _lossInfo.Refresh();
            _lossReportingCard.Refresh();
            _allCoverages.Refresh();
            _floodCoverage.Refresh();
        }

        private void SaveData(object sender, RoutedEventArgs e)
        {
            _presenter.SaveData();
        }
    }
}
