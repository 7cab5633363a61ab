/*
 * Hosts the payment tracker's group-by dialog. The wrapper class ties the window base to its
 * presenter and model types. The view translates its text when it is built and subscribes to the
 * presenter's CloseDialog event on initialize. It sends Enter and Escape to the presenter's OK and
 * cancel handlers, and it closes itself when the presenter raises CloseDialog.
 */
using System.Windows;
using System.Windows.Input;
using Core.UI;
using Core.Sys;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.Model.PaymentTracker;     

namespace Ixrerio.UI.PaymentTracker
{
    public class PaymentTrackerGroupByViewWrapper : WindowBase<PaymentTrackerGroupByPresenter, PaymentTrackerGroupByModel>
    {
    }

    public partial class GroupByView
    {
        public GroupByView()
        {
            InitializeComponent();

            LanguageReplacer.Replace(this);
        }

        protected override void OnInitialize(PaymentTrackerGroupByPresenter presenter)
        {
            _presenter.CloseDialog += _presenter_CloseDialog;
        }

        private void _presenter_CloseDialog()
        {
            // Unsubscribes before closing so the handler does not stay attached to the presenter.
            _presenter.CloseDialog -= _presenter_CloseDialog;

            Close();
        }

        private void PaymentTrackerGroupByViewWrapper_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                _presenter.OnOK();
            }
            else
            {
                if (e.Key == Key.Escape)
                {
                    _presenter.OnCancel();
                }
            }
        }

        private void PaymentTrackerGroupByViewWrapper_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts keyboard focus on the grouping control when the window opens.
            GroupingRooms.Focus();
        }
    }
}
