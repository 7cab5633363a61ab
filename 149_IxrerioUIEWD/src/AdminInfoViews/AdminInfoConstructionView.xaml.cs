/*
 * Binds a construction admin-info form to its presenter and turns two yes/no radio button pairs
 * into presenter calls. Initialize sets the presenter as DataContext and attaches one Checked
 * handler per radio button. Each handler passes Yes or No to the matching presenter setter.
 * CleanUpControl detaches the same four handlers, and Refresh reloads presenter data before
 * raising a change notification.
 */
#region

using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.MP.EWD.Presenter.AdminInfo;

#endregion

namespace Ixrerio.UI.EWD.AdminInfoViews
{
    /// <summary>
    ///     Interaction logic for AdminInfoConstructionView.xaml
    /// </summary>
    public partial class AdminInfoConstructionView : ControlBase, IInspectionView, IViewControl<AdminInfoConstructionPresenter, AdminInfoConstructionModel>, IRefresh
    {
        #region Fields

        /// <summary>
        /// Set only by Initialize. Refresh, SetFocus and every handler use it without a null check,
        /// so Initialize must run first.
        /// </summary>
        private AdminInfoConstructionPresenter _presenter;

        #endregion Fields

        #region Construction and Finalization

        public AdminInfoConstructionView()
        {
            InitializeComponent();
        }

        #endregion Construction and Finalization

        #region Public Methods

        public override void CleanUpControl()
        {
            // Removing a handler that was never attached does nothing, so this does not throw even
            // if Initialize did not run.
            _yes30.Checked -= OnMayLastOver30DaysChecked;
            _no30.Checked -= OnMayLastUnder30DaysChecked;

            _yes500.Checked -= OnMayInvolveOver500PersonDaysChecked;
            _no500.Checked -= OnMayInvolveUnder500PersonDaysChecked;

            base.CleanUpControl();
        }

        public void Initialize(AdminInfoConstructionPresenter presenter)
        {
            DataContext = _presenter = presenter;

            // Handlers are attached after DataContext is set, so a button checked by bindings
            // before this point does not reach the setters. Checked fires only when a button
            // becomes checked, so each button of a pair needs its own handler to report both
            // answers.
            _yes30.Checked += OnMayLastOver30DaysChecked;
            _no30.Checked += OnMayLastUnder30DaysChecked;

            _yes500.Checked += OnMayInvolveOver500PersonDaysChecked;
            _no500.Checked += OnMayInvolveUnder500PersonDaysChecked;
        }

        public void Refresh()
        {
            // Data is reloaded before the notification so that bindings read the new values.
            _presenter.ReloadData();
            _presenter.OnChange(string.Empty);
        }

        public bool SetFocus(object arg)
        {
            return _yes30.Focus();
        }

        #endregion Public Methods

        #region Private Methods

        private void OnMayLastOver30DaysChecked(object sender, RoutedEventArgs e)
        {
            _presenter.SetMayLastOver30Days(AdminInfoConstructionPresenter.RBChoicesState.Yes);
        }

        // OnMayLastUnder30DaysChecked
        private void OnMayLastUnder30DaysChecked(object sender, RoutedEventArgs e)
        {
            _presenter.SetMayLastOver30Days(AdminInfoConstructionPresenter.RBChoicesState.No);
        }

        // OnMayInvolveOver500PersonDaysChecked
        private void OnMayInvolveOver500PersonDaysChecked(object sender, RoutedEventArgs e)
        {
            _presenter.SetMayInvolveOver500PersonDays(AdminInfoConstructionPresenter.RBChoicesState.Yes);
        }

        // OnMayInvolveUnder500PersonDaysChecked
        private void OnMayInvolveUnder500PersonDaysChecked(object sender, RoutedEventArgs e)
        {
            _presenter.SetMayInvolveOver500PersonDays(AdminInfoConstructionPresenter.RBChoicesState.No);
        }

        #endregion Private Methods
    }
}
