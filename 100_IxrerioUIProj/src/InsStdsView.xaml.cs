/*
 * Code-behind for the overhead and profit view. Initialize makes the presenter the data context
 * and initializes the overhead and profit child controls from it. Each UI event is forwarded to a
 * matching presenter method. Both radio handlers enable or disable the overhead, profit and
 * cumulative controls together. The handlers use _presenter without a check, so Initialize must
 * receive a presenter before any event fires.
 */
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.MP.Proj.Model.BestPractices;
using Ixrerio.MP.Proj.Presenter.BestPractices;

namespace Ixrerio.UI.Proj
{
    public partial class InsStdsView : IViewControl<InsStdsPresenter, InsStdsModel>, IInspectionView
    {
        private InsStdsPresenter _presenter;

        public InsStdsView()
        {
            InitializeComponent();
        }

        public void Initialize(InsStdsPresenter presenter)
        {
            _presenter = presenter;
            DataContext = _presenter;
            if(_presenter != null)
            {
                _overhead.Initialize(_presenter.GetOverheadPresenter());
                _profit.Initialize(_presenter.GetProfitPresenter());       
            }
        }

        private void YesRadioCheckedChanged(object sender, System.Windows.RoutedEventArgs routedEventArgs)
        {
            // Enables the controls only when the checked option matches ApplyOP. For example, Yes
            // checked with ApplyOP true enables them, while Yes checked with ApplyOP false
            // disables them.
            bool enable = (_optionNo.IsChecked == true && _presenter.ApplyOP == false) ||
                    (_optionYes.IsChecked == true && _presenter.ApplyOP);
            _overhead.IsEnabled = enable;
            _profit.IsEnabled = enable;
            _CumOP.IsEnabled = enable;
            // The presenter is notified after the controls are updated, so ApplyOP is read before
            // the presenter handles the change.
            _presenter.YesRadioCheckedChanged();
            
        }

        private void NoRadioCheckedChanged(object sender, System.Windows.RoutedEventArgs routedEventArgs)
        {
            bool enable = (_optionNo.IsChecked == true && _presenter.ApplyOP == false) ||
                    (_optionYes.IsChecked == true && _presenter.ApplyOP);
            _overhead.IsEnabled = enable;
            _profit.IsEnabled = enable;
            _CumOP.IsEnabled = enable;
            _presenter.NoRadioCheckedChanged();
        }

        private void NoteTextChanged(object sender, TextChangedEventArgs e)
        {
            _presenter.NoteTextChanged();
        }

        private void _overhead_Leave(object sender, System.EventArgs e)
        {
            _presenter.OverheadLeave();
        }

        private void _profit_Leave(object sender, System.EventArgs e)
        {
            _presenter.ProfitLeave();
        }

        private void _cumOP_CheckedChanged(object sender, System.EventArgs e)
        {
       
            // The checkbox change is reported to the presenter as CumOPLeave.
            _presenter.CumOPLeave();
        }

        private void GeneralLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            _presenter.GeneralLostFocus();
        }

        public bool SetFocus(object arg)
        {
            // Focus goes to the trade items control. The argument is ignored, and the result says
            // whether focus was taken.
            return _tradeItems.Focus();
        }
        
    }
}
