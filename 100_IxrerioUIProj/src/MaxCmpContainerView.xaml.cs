/*
 * Hosts a list of item views under a job-total calc box, and adds or removes those views when the
 * presenter raises events. Initialize attaches the presenter's AddChildItem, RemoveChildItem and
 * ShowWarningMessage events to handlers here. It then sets DataContext and calls Initialized, so
 * the handlers are in place before the presenter starts. Both the add-link click and the removal
 * of the last item go back to the presenter through AddLinkClicked.
 */
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
    public partial class MaxCmpContainerView : ControlBase, IViewControl<MaxCmpContainerPresenter, MaxCmpContainerModel>
    {
        private MaxCmpContainerPresenter _presenter;

        public MaxCmpContainerView()
        {
            InitializeComponent();
        }

        public void Initialize(MaxCmpContainerPresenter presenter)
        {
            if (presenter != null)
            {
                _presenter = presenter;
                // This flag is set before _clbJobTotal.Initialize, so the box is set up with its
                // calc button already hidden.
                _presenter.CalcBoxPresenterJobTotal.ShowCalcButton = false;

                _clbJobTotal.Initialize(_presenter.CalcBoxPresenterJobTotal);
                _presenter.AddChildItem += AddChildItemView;
                _presenter.RemoveChildItem += RemoveChildItemView;
                _presenter.ShowWarningMessage += ShowWarningMessage;

                DataContext = _presenter;
                // This is called last, after all three events are attached, so events raised from
                // it reach the handlers in this view.
                _presenter.Initialized();
            }

        }

        private void LblAddLinkClicked(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.AddLinkClicked();
            }
        }

        private void _rbJobMax_Checked(object sender, RoutedEventArgs e)
        {
            _clbJobTotal.Focus();
        }

        /// <summary>
        /// Each item gets its own MaxCmpControlView, built from the presenter the event carries and
        /// appended to the end of _pnlItems, so the panel keeps the order of the AddChildItem
        /// events.
        /// </summary>
        private void AddChildItemView(MaxCmpControlPresenter presenter)
        {
            if (presenter != null)
            {
                var newChildView = new MaxCmpControlView();
                newChildView.Initialize(presenter);

                _pnlItems.Children.Add(newChildView);

                presenter.FocusOn();
            }
        }

        private void RemoveChildItemView(int index)
        {
            // The index is a position in _pnlItems, and the child there is removed only if it is a
            // MaxCmpControlView.
            var itemToRemove = _pnlItems.Children[index] as MaxCmpControlView;

            // Remove the corresponding item from the items panel.
            if (index < _pnlItems.Children.Count && itemToRemove != null)
            {   _pnlItems.Children.RemoveAt(index);  }

            // if no items are left, revert to job maximum
            if (_pnlItems.Children.Count == 0)
            {   _presenter.AddLinkClicked();        }
        }

        private void ShowWarningMessage(string message)
        {   MessageBoxNew.Warning(this, message, null);        }
    }
}
