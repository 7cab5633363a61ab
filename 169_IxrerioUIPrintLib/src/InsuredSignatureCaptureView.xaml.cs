/*
 * A WPF dialog that takes a signature either drawn on an ink canvas or imported from an image, and
 * hands the result to its presenter. Each button handler forwards to the presenter, and both OK
 * and a confirmed import call Save with the canvas. Drawing on the canvas and a confirmed import
 * both set DataChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Ink;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.UI.Low;
namespace Ixrerio.UI.PrintLib {
    /// <summary>
    /// Interaction logic for InsuredSignatureCaptureView.xaml
    /// </summary>
    public partial class InsuredSignatureCaptureView:SignatureCaptureViewWrapper {

        public InsuredSignatureCaptureView() {
            InitializeComponent();
        }
        private void Cleanup() {
            _presenter.ShowImageImportView -= ShowImageImportView;
        }
        private void ClearClicked(object sender, RoutedEventArgs e) {
            if (SignatureCaptureCanvas.Strokes != null) {
                SignatureCaptureCanvas.Strokes.Clear();
            }
            // Dropping the stored bytes along with the strokes leaves the presenter with no
            // signature data of either kind.
            _presenter.SignatureByteArray = null;
            _presenter.ClearClicked();
        }
        private void CancelClicked(object sender, RoutedEventArgs e) {
            Cleanup();
            _presenter.CancelClicked();
            Close();
        }
        private void OkClicked(object sender, RoutedEventArgs e) {
            _presenter.Save(SignatureCaptureCanvas);
            _presenter.ShowImageImportView -= ShowImageImportView;
            Close();
        }
        private void ImportClicked(object sender, RoutedEventArgs e) {
            // The handler is attached just before ImportClicked and removed right after, so the
            // import view can only open in response to this button.
            _presenter.ShowImageImportView += ShowImageImportView;
            _presenter.ImportClicked();
            _presenter.ShowImageImportView -= ShowImageImportView;
        }

        private void ShowImageImportView(ImageImportPresenter presenter) {
            var im_view = new ImageImportView();
            im_view.SetOwner(this);
            im_view.OnClose += ImageImportViewClosed;
            im_view.Initialize(presenter);
            // The import dialog is shown only when SetDefaults returns true; otherwise nothing
            // opens.
            if (im_view.SetDefaults()) {
                im_view.ShowDialog();
            }
        }
        private void ImageImportViewClosed(ImageImportPresenter presenter) {
            if (presenter.Save) {
                // Drawn strokes are cleared first so the imported image replaces them rather than
                // being saved alongside them.
                SignatureCaptureCanvas.Strokes.Clear();
                _presenter.SignatureByteArray = presenter.ImageImported;
                _presenter.Save(SignatureCaptureCanvas);
                _presenter.DataChanged = true;
            }
        }
        /// <summary>
        /// Drawing on the ink canvas captures the mouse; this marks the signature data as changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="mouseEventArgs"></param>
        private void OnCanvasChanged(object sender, MouseEventArgs mouseEventArgs) {
            _presenter.DataChanged = true;
        }
    }
}
