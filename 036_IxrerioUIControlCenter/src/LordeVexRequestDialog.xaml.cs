/*
 * Code-behind for a request dialog that hands the window's Close method to its presenter and turns
 * user input into presenter commands. Return in one handler runs SearchCommand, while Return in
 * the other, or a double click on the grid, runs DownloadCommand. The presenter can close the
 * window from initialize until closed cleanup.
 */
using System.Windows;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Core.UI;
using System.Windows.Input;
using System.Windows.Controls;

namespace Ixrerio.UI.ControlCenter
{
    /// <summary>
    /// Non-generic subclass that fixes WindowBase to this presenter and model pair.
    /// </summary>
    public class LordeVexRequestDialogWrapper : WindowBase<LordeVexRequestPresenter, LordeVexRequestModel> { }

    public partial class LordeVexRequestDialog
    {
        public LordeVexRequestDialog()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(LordeVexRequestPresenter presenter)
        {
            base.OnInitialize(presenter);
            // Lets the presenter close this window; OnClosedCleanUp clears it again.
            presenter.Close = Close;
        }

        private void OnLordeVexClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void KeyDownPerformSearch(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The null-conditional call makes Return do nothing while the presenter exposes no
                // search command.
                _presenter.SearchCommand?.Execute(null);
            }
        }

        private void KeyDownDownload(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                _presenter.DownloadCommand?.Execute(null);
            }
        }

        protected override void OnClosedCleanUp()
        {
            base.OnClosedCleanUp();
            if (_presenter != null)
            {
                // Clearing the delegate stops the presenter from holding or calling the closed
                // window.
                _presenter.Close = null;
            }
        }

        private void DataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _presenter.DownloadCommand?.Execute(null);
        }

        private void LordeVexRequestDialogWrapper_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts the cursor in the claim number box once the window has loaded.
            _claimNumberTb?.Focus();
        }
    }
}
