/*
 * Hosts the signature capture box and wires it to a SignatureCaptureMaterialPresenter, which
 * becomes the DataContext. Initialize must run before the view loads, because the Loaded handler
 * sets the presenter's AcceptEnabled. Import requests from the box go to presenter commands; the
 * presenter then raises ShowImageImportView, and this view opens an image import dialog. When that
 * dialog closes with Save set, the imported bytes replace the signature and the drawn strokes are
 * cleared.
 */
using System.Linq;
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Proj
{
    public partial class SignatureCaptureMaterialView
    {
        private SignatureCaptureMaterialPresenter _presenter;

        public SignatureCaptureMaterialView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The presenter is used both as DataContext and as the target of the box's commands and
        /// events.
        /// </summary>
        public void Initialize(SignatureCaptureMaterialPresenter presenter)
        {
            DataContext = _presenter = presenter;
            _signatureCaptureBox.ImportCommand = _presenter.ImportClickedCommand;
            _signatureCaptureBox.DragCompletedCommand = _presenter.ImportDraggedCommand;
            _signatureCaptureBox.DataChanged += _presenter.BoxChanged;
            _signatureCaptureBox.DisableAcceptButton += () => _presenter.AcceptEnabled = false;
            _presenter.ShowImageImportView += ShowImportImageView;
        }

        private void SignatureCaptureMaterialView_OnLoaded(object sender, RoutedEventArgs e)
        {
            _presenter.AcceptEnabled = false;
        }

        /// <summary>
        /// An empty file name opens the dialog with defaults; otherwise the file is loaded first,
        /// and the dialog only opens if SetDefaults or SetImage returns true.
        /// </summary>
        private void ShowImportImageView(Ixrerio.MP.Low.Presenter.ImageImportPresenter presenter, string file)
        {
            var view = CreateView(presenter);
            UIWindowBase.ApplyAndRemoveOpacity(this, () =>
            {
                if (file.IsNullOrEmpty())
                {
                    if (view.SetDefaults())
                    {
                        view.ShowDialog();
                    }
                }
                else if (view.SetImage(file))
                {
                    view.ShowDialog();
                }
            });

        }

        private ImageImportView CreateView(Ixrerio.MP.Low.Presenter.ImageImportPresenter presenter)
        {
            var retVal = new ImageImportView();
            // Owner is set before Initialize so the dialog is modal to this view's window.
            retVal.SetOwner(this);
            retVal.OnClose += ImageImportViewClosed;
            retVal.Initialize(presenter);
            return retVal;
        }

        private void ImageImportViewClosed(Ixrerio.MP.Low.Presenter.ImageImportPresenter presenter)
        {
            if (presenter.Save)
            {
                _signatureCaptureBox.ClearStrokes();
                // A null ImageImported becomes a null SignatureBytes rather than an empty list.
                _presenter.SignatureBytes = presenter.ImageImported?.ToList();
                _presenter.UseSignature = true;
            }
        }

        /// <summary>
        /// Detaches the presenter handlers added in Initialize and clears the box commands before
        /// base cleanup.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                _presenter.ShowImageImportView -= ShowImportImageView;
                _signatureCaptureBox.DataChanged -= _presenter.BoxChanged;
            }
            _signatureCaptureBox.ImportCommand = null;
            _signatureCaptureBox.DragCompletedCommand = null;
            base.CleanUpControl();
        }
    }
}
