/*
 * Code-behind for the filter dialog: Filter runs the view model's filter and Cancel does not, then
 * both tell the view model's closing handler the outcome, save the window size to the view model's
 * dialogs document and close. The saved size is restored once the scroll viewer has loaded.
 */
using System.Windows;
using Core.Data;
using Core.Sys.MVVM;
using Telerik.Windows.Controls;
using Core.UI;
using Ixrerio.MP.QualityReviewWizard.ViewModel;

namespace Ixrerio.UI.QualityReviewWizard
{
    public class QRFilterWrapper : WindowBaseVM<ViewModelBaseEventArgs, QRFilterViewModel>
    {
    }

    public partial class QRFilter
    {
        public QRFilter()
        {
            InitializeComponent();
            CanClose = false;
        }

        void FilterClick(object sender, RoutedEventArgs e)
        {
            _viewModel.RunFilter();

           _viewModel.OnClosing(true);
            SaveWindowSize();
            Close();
        }
        void CancelClick(object sender, RoutedEventArgs e)
        {
            _viewModel.OnClosing(false);
            SaveWindowSize();
            Close();
        }

        private void ScrollViewerLoaded(object sender, RoutedEventArgs e)
        {
            RestoreWindowSize();

            MaxWidth = 1234;
        }

        private void SaveWindowSize()
        {
            this.SaveWindowSizeToDoc(DialogIDEnum.QrFilterID,
                _viewModel.GetDialogsDoc());
        }

        private void RestoreWindowSize()
        {
            bool restoreresult = this.RestoreWindowInfoFromDoc(DialogIDEnum.QrFilterID, _viewModel.GetDialogsDoc());

            // With no saved size to restore, sizing switches to manual and the window opens
            // centred on its owner.
            if (restoreresult == false)
            {
                SizeToContent = SizeToContent.Manual;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
    }
}
