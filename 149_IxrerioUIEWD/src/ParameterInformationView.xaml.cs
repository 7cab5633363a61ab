/*
 * An estimate child view that hosts three sub-views: pricing, add-ons and report text. Initialize
 * must run first; it stores the presenter, makes it the DataContext, and hands each sub-view its
 * own sub-presenter. Focus goes to the pricing section after loading. Refresh and CleanUpControl
 * fan out to the sub-views, and navigation to advance payments goes through the add-ons presenter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.Contact;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.UI.Contact;
using System.Windows.Interactivity;

namespace Ixrerio.UI.EWD
{
    public partial class ParameterInformationView : EstimateChild,
                                                    IViewControl<ParameterInformationPresenter,
                                                        Ixrerio.MP.EWD.Model.ParameterInfo.ParameterInformationModel>, IRefresh
    {
        /// <summary>
        /// Assigned only in Initialize; CleanUpControl and NavigateToDestination dereference it, so
        /// Initialize must come before them.
        /// </summary>
        private ParameterInformationPresenter _presenter;

        public ParameterInformationView()
        {
            InitializeComponent();

            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues SetFocus on the dispatcher, so focus is set after the current
            // loading work completes; the null is passed through as SetFocus's argument.
            Dispatcher.BeginInvoke(new Func<object, bool>(SetFocus), (object) null);
        }

        public override void CleanUpControl()
        {
            // Unsubscribes first, so a later Loaded event cannot queue a focus call on a view that
            // is being torn down.
            Loaded -= OnLoaded;

            _presenter.CleanUp();

            if (_pricing != null)
                _pricing.CleanUpControl();
            if (_addOns != null)
                _addOns.CleanUpControl();
            if (_reportText != null)
                _reportText.CleanUpControl();

            base.CleanUpControl();
        }

        public void Initialize([NotNull] ParameterInformationPresenter presenter)
        {
            DataContext = _presenter = presenter;
            // Sub-presenters are optional; when one is null, the matching sub-view is simply not
            // initialized.
            if (presenter.AddOnsPresenter != null)
                _addOns.Initialize(presenter.AddOnsPresenter);
            if (presenter.PricingPresenter != null)
                _pricing.Initialize(presenter.PricingPresenter);
            if (presenter.ReportTextPresenter != null)
                _reportText.Initialize(presenter.ReportTextPresenter);
        }

        public bool SetFocus(object arg)
        {
            // Focus handling is delegated entirely to the pricing sub-view, and its result is
            // returned unchanged.
            return _pricing.SetFocus(arg);
        }

        public override bool NavigateToDestination(EWDestination destination)
        {
            if (destination == EWDestination.AdvancePayment)
            {
                // Relies on AddOnsPresenter being set; the base navigation still runs afterwards
                // for every destination.
                _presenter.AddOnsPresenter.ShowAdvancePayments();
            }

            return base.NavigateToDestination(destination);
        }

        public void Refresh()
        {
            // Refreshes the sub-views in a fixed order: pricing, then add-ons, then report text.
            _pricing.Refresh();
            _addOns.Refresh();
            _reportText.Refresh();
        }
    }
}
