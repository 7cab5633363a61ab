/*
 * Connects the dates section of the admin-info form to its presenter. Initialize gives the
 * presenter a warning callback and lets it finish initialization. It then binds the dates card to
 * the presenter and attaches Checked handlers to four yes/no radio button pairs, each forwarding
 * Yes or No to one presenter setter. The No handler for on-site inspection carries a re-entry
 * guard, and CleanUpControl detaches all eight handlers before base cleanup.
 */
#region using

using System.Windows;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.MP.EWD.Presenter.AdminInfo;

#endregion

namespace Ixrerio.UI.EWD.AdminInfoViews
{
    public partial class AdminInfoDatesView : ControlBase, IInspectionView, IViewControl<AdminInfoDatesPresenter, AdminInfoDatesModel>, IRefresh
    {
        #region Fields

        /// <summary>
        /// Assigned only in Initialize and used without null checks by the handlers and Refresh, so
        /// those must not run before it.
        /// </summary>
        private AdminInfoDatesPresenter _presenter;
        /// <summary>
        /// True while OnsiteInspectionNoChecked is inside its presenter call, so a Checked event
        /// raised again during that call is ignored.
        /// </summary>
        private bool _inOnsiteInspectionNoCheckedMethod;

        #endregion Fields

        #region Private Methods

        public void Initialize([NotNull] AdminInfoDatesPresenter presenter)
        {
            _presenter = presenter;
            // The presenter shows its warnings through Telerik's RadWindow.Alert dialog.
            _presenter.ShowWarning = RadWindow.Alert;
            // Initialized runs before the card is bound, so the bindings first read the state it
            // sets up.
            _presenter.Initialized();
            // Only the dates card gets the presenter as DataContext, not the whole control.
            _datesCard.DataContext = _presenter;

            // Hook up RadioButton click events to presenter changing state
            _rbYesOnsiteInspection.Checked += OnsiteInspectionYesChecked;
            _rbNoOnsiteInspection.Checked += OnsiteInspectionNoChecked;
            _rbYesPrintOnsite.Checked += PrintedOnsiteYesChecked;
            _rbNoPrintOnsite.Checked += PrintedOnsiteNoChecked;
            _rbYesOnsitePmt.Checked += PaymentOnsiteYesChecked;
            _rbNoOnsitePmt.Checked += PaymentOnsiteNoChecked;
            _rbYesEstOnsite.Checked += EstimatedOnsiteYesChecked;
            _rbNoEstOnsite.Checked += EstimatedOnsiteNoChecked;
        }

        private void OnsiteInspectionYesChecked(object obj, RoutedEventArgs args)
        {
            _presenter.SetOnsiteInspection(AdminInfoDatesModel.RBChoicesState.Yes);
        }

        private void OnsiteInspectionNoChecked(object obj, RoutedEventArgs args)
        {
            // Suppose SetOnsiteInspection(No) leads, through bindings, to this button being
            // checked again. The nested event then sees the flag and returns instead of calling
            // the setter a second time. The Yes handler has no such guard.
            if (!_inOnsiteInspectionNoCheckedMethod)
            {
                _inOnsiteInspectionNoCheckedMethod = true;
                _presenter.SetOnsiteInspection(AdminInfoDatesModel.RBChoicesState.No);
                _inOnsiteInspectionNoCheckedMethod = false;
            }
        }

        private void PrintedOnsiteYesChecked(object obj, RoutedEventArgs args)
        {
            _presenter.SetPrintedOnsite(AdminInfoDatesModel.RBChoicesState.Yes);
        }

        private void PrintedOnsiteNoChecked(object obj, RoutedEventArgs args)
        {
            _presenter.SetPrintedOnsite(AdminInfoDatesModel.RBChoicesState.No);
        }

        private void PaymentOnsiteYesChecked(object obj, RoutedEventArgs args)
        {
            _presenter.SetOnsitePayment(AdminInfoDatesModel.RBChoicesState.Yes);
        }

        private void PaymentOnsiteNoChecked(object obj, RoutedEventArgs args)
        {
            _presenter.SetOnsitePayment(AdminInfoDatesModel.RBChoicesState.No);
        }

        private void EstimatedOnsiteYesChecked(object obj, RoutedEventArgs args)
        {
            _presenter.SetEstimatedOnsite(AdminInfoDatesModel.RBChoicesState.Yes);
        }

        private void EstimatedOnsiteNoChecked(object obj, RoutedEventArgs args)
        {
            _presenter.SetEstimatedOnsite(AdminInfoDatesModel.RBChoicesState.No);
        }

        #endregion Private Methods

        #region Clean Up Resources

        public override void CleanUpControl()
        {
            _rbYesOnsiteInspection.Checked -= OnsiteInspectionYesChecked;
            _rbNoOnsiteInspection.Checked -= OnsiteInspectionNoChecked;

            _rbYesPrintOnsite.Checked -= PrintedOnsiteYesChecked;
            _rbNoPrintOnsite.Checked -= PrintedOnsiteNoChecked;

            _rbYesOnsitePmt.Checked -= PaymentOnsiteYesChecked;
            _rbNoOnsitePmt.Checked -= PaymentOnsiteNoChecked;

            _rbYesEstOnsite.Checked -= EstimatedOnsiteYesChecked;
            _rbNoEstOnsite.Checked -= EstimatedOnsiteNoChecked;

            base.CleanUpControl();
        }

        #endregion Clean Up Resources

        #region Members

        #region IInspectionView

        public bool SetFocus([CanBeNull] object arg)
        {
            // Returns whether the inspection checkbox accepted keyboard focus. The argument is
            // ignored.
            return _inspectionCheckbox.Focus();
        }

        #endregion IInspectionView

        #region IRefresh

        public void Refresh()
        {
            // Only reloads. No change notification is raised from this view afterwards.
            _presenter.ReloadData();
        }

        #endregion IRefresh

        #endregion Members

        #region Constructors

        public AdminInfoDatesView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
