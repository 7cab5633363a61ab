/*
 * Edits one item of the container's list: a component selector plus an amount calc box and a
 * percent calc box, both shown without their calc buttons. Initialize subscribes to the
 * presenter's FocusCmp, ShowComponentSmartList and FocusAmount events and initializes the two calc
 * boxes with the presenter's calc-box presenters. It then sets DataContext and calls Initialized.
 * The remove link and the component picker dialog both report back to this presenter.
 */
using System.Windows;
using Core.MP;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
    public partial class MaxCmpControlView : ControlBase, IViewControl<MaxCmpControlPresenter, MaxCmpControlModel>
    {
        private MaxCmpControlPresenter _presenter;

        public MaxCmpControlView()
        {

            InitializeComponent();
        }

        public void Initialize(MaxCmpControlPresenter presenter)
        {
            if (presenter != null)
            {
                _presenter = presenter;
                _presenter.FocusCmp += FocusCmp;
                _presenter.ShowComponentSmartList += ShowComponentSmartListEvent;
                _presenter.FocusAmount += FocusAmount;

                _presenter.CalcBoxAmountPresenter.ShowCalcButton = false;
                _presenter.CalcBoxPercentPresenter.ShowCalcButton = false;

                _clbAmount.Initialize(_presenter.CalcBoxAmountPresenter);
                _clbPercent.Initialize(_presenter.CalcBoxPercentPresenter);

                DataContext = _presenter;
                _presenter.Initialized();
            }            
        }

        /// <summary>
        /// There is no null check here, so this handler depends on Initialize having run with a
        /// non-null presenter.
        /// </summary>
        private void LblRemoveLinkClicked(object sender, RoutedEventArgs e)
        {
                _presenter.RemoveLinkClicked();           
        }

        private void FocusCmp()
        {               
                _cmp.Focus();          
        }

        private void FocusAmount()
        {
                _clbAmount.Focus();
        }

        private void ShowComponentSmartListEvent(ComponentSelectPresenter presenter)
        {
            var view = new ComponentSelectView();
            // The presenter's ComponentSmartListClosed is subscribed to WindowClosedEvent before
            // the picker opens, and ShowDialog blocks until the modal picker closes.
            presenter.WindowClosedEvent += _presenter.ComponentSmartListClosed;
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

    }
}
