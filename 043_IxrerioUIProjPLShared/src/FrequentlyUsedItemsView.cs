/*
 * Window that builds a frequently-used item list from a chosen source price list and creates a
 * target price list from it. Button clicks pass the source picker's current value to the
 * presenter, and typing in the target box pushes the name into TargetPLText. The presenter answers
 * through four events: warning and info message boxes, printing the item list, and opening a modal
 * price-list selection dialog. InitEvents attaches those handlers during OnInitialize, and
 * OnClosedCleanUp detaches the same four. Any new presenter event handler needs matching lines in
 * both places.
 */
using Core.UI;
using Core.MP.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.ProjPLShared
{
    public partial class FrequentlyUsedItemsView : FrequentlyUsedItemsViewWrapper
    {
        public FrequentlyUsedItemsView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(FrequentlyUsedItemsPresenter presenter)
        {
            _freqUsedItemsSL.Initialize(_presenter.SlPresenter);
            // Caps typed input at 20 characters, so TargetPLText never receives a longer name from
            // this box.
            _targetPriceListTB.MaxLength = 20;
            InitEvents();

            base.OnInitialize(presenter);
        }

        /// <summary>
        /// Removes exactly the handlers InitEvents attached, so a closed window no longer reacts to
        /// presenter events.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            _presenter.WarningMessage -= _presenter_WarningMessage;
            _presenter.SuccessMessage -= _presenter_SuccessMessage;
            _presenter.DisplayReport  -= _presenter_DisplayReport;
            _presenter.OpenSelectPL   -= _presenter_OpenSelectPL;
            base.OnClosedCleanUp();
        }
        
        private void InitEvents()
        {
            _presenter.WarningMessage += _presenter_WarningMessage;
            _presenter.SuccessMessage += _presenter_SuccessMessage;
            _presenter.DisplayReport  += _presenter_DisplayReport;
            _presenter.OpenSelectPL   += _presenter_OpenSelectPL;
        }

        private void _presenter_DisplayReport(object sender, System.EventArgs e)
        {
            _freqUsedItemsSL.DoPrint(true);
        }

        private void _presenter_WarningMessage(string message)
        {
            // Both message boxes are owned by this window.
            MessageBoxNew.Warning(this, message);
        }

        private void _presenter_SuccessMessage(string message)
        {
            MessageBoxNew.Info(this, message);
        }

        private void _presenter_OpenSelectPL(SelectPLViewModel selectPLViewModel)
        {
            var view = new SelectPLView();
            // Owner is set before Initialize and the modal ShowDialog call, which blocks until the
            // selection dialog closes.
            view.SetOwner(this);
            view.Initialize(selectPLViewModel);
            view.ShowDialog();
        }

        private void _srcPriceListSB_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _presenter.PriceListSBClicked(_srcPriceListSB.Value);
        }

        private void _generateListBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _presenter.GenerateFreqUsed(_srcPriceListSB.Value);
        }

        private void _targetPriceListTB_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Reads the text from the event's original source, which has to be a TextBox or the
            // cast throws.
            _presenter.TargetPLText = ((System.Windows.Controls.TextBox)e.OriginalSource).Text;
        }

        private void _createPriceListBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _presenter.CreatePriceList();
        }

        private void _closeBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only closes the window; creating or generating anything happens through the other
            // buttons.
            base.Close();
        }

        private void _createReportBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Like generate and source-picker clicks, the report uses whatever value the source
            // picker currently holds.
            _presenter.CreateReport(_srcPriceListSB.Value);
        }
    }
}
