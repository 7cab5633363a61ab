/*
 * Code-behind for the topmost transfer results window, plus a non-generic window base tied to the
 * results view model. The constructor uses manual sizing, hides one button, and makes the splitter
 * resize the columns on either side of it. Once the window loads, it selects the first transfer
 * item, and OnClosed detaches its load and close handlers.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Core.Data.ApplicationData;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.DataTransfer.ViewModel;

namespace Ixrerio.UI.DataTransfer
{
    public class DataTransferResultsWrapper : WindowBaseVM<ViewModelBaseEventArgs, DataTransferResultsViewModel>
    {
    }
    
	/// <summary>
	/// Interaction logic for DataTransferResults.xaml
	/// </summary>
	public partial class DataTransferResultsView
    {
		public DataTransferResultsView()
		{
			this.InitializeComponent();
            Topmost = true;
            _lordeVexResultsButton.Visibility = Visibility.Hidden;
            SizeToContent = SizeToContent.Manual;
            _gridSplitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
            _gridSplitter.ResizeDirection = GridResizeDirection.Columns;
            Loaded += OnLoaded;
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Index 0 selects the first item, while -1 leaves an empty list with no selection.
            _listBox.SelectedIndex = _viewModel.TransferItems.Any() ? 0 : -1;
        }

        protected override void OnClosed(System.EventArgs e)
        {
            Loaded -= OnLoaded;
            _closeButton.Click -= OnCloseClicked;
            base.OnClosed(e);
        }

        /// <summary>
        /// Header text for the renamed column.
        /// </summary>
        public string RenamedOrXactNetColumnHeader => RS.DATA_XFR_SL_RENAMED;
    }
}
