/*
 * Shows downloaded and uploaded documents in two smart lists and opens a document whenever the
 * presenter raises OpenDocument. PDFs open in a modal preview and are then deleted from disk. Any
 * other file is started as a process. Failures are reported in message boxes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Reporting;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for UploadedDocumentsView.xaml
    /// </summary>
    public partial class UploadedDocumentsView : Core.UI.ControlBase, Core.Sys.Windows.IViewControl<UploadedDocumentsPresenter, MP.Print.Model.UploadedDocumentsModel>
    {
        internal EventHandler RefreshXactnet;

        private UploadedDocumentsPresenter _presenter;

        public UploadedDocumentsView() : base()
        {
            InitializeComponent();
        }

        public void Initialize(UploadedDocumentsPresenter presenter)
        {
            // The presenter is stored before the null check. With null, neither list is
            // initialized and no event is hooked.
            _presenter = presenter;
            if (_presenter == null)
                return;

            _presenter.OpenDocument += OpenDocument;
            _slDownloaded.Initialize(_presenter.DownloadedDocumentsSmartListPresenter);
            _slUploaded.Initialize(_presenter.UploadedDocumentsSmartListPresenter);
            _presenter.Initialized();
        }

        /// <summary>
        /// Reverses Initialize: the presenter cleans up first, and then the OpenDocument handler is
        /// detached.
        /// </summary>
        protected override void OnDetachEvents()
        {
            _presenter.CleanUp();
            _presenter.OpenDocument -= OpenDocument;
            base.OnDetachEvents();
        }

        private void OpenDocument(string filename)
        {
            // Names of four characters or fewer never preview; for example, "x.pdf" has length 5
            // and passes. Upper-casing the extension lets ".pdf" and ".PDF" both match.
            if (filename.Length > 4 && System.IO.Path.GetExtension(filename).ToUpper() == ".PDF")
            {
                using (FrmPreview frmPreview = new FrmPreview())
                {
                    frmPreview.Init(_presenter.EstData.Xm8State, filename, string.Empty, true, false);
                    // The preview is shown only when the document opened. Otherwise the
                    // exception's message selects the warning text. The file is removed afterwards
                    // in both cases.
                    if (frmPreview.SuccessfullyOpenedDocument)
                        frmPreview.ShowDialog(this.Win32Window);
                    else
                        ExplainFailureToOpen(frmPreview.OpenDocumentException.Message);
                }

                //Cleanup from memory
                if (System.IO.File.Exists(filename))
                    System.IO.File.Delete(filename);
            }
            else
            {
                try
                {
                    // Any exception from building or starting the process is shown as an error
                    // owned by this view.
                    System.Diagnostics.ProcessStartInfo psInfo = new System.Diagnostics.ProcessStartInfo(filename);
                    psInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    System.Diagnostics.Process.Start(psInfo);
                }
                catch (Exception ex)
                {
                    ShowMessage(MessageType.Error, ex.Message, new MessageBoxInfo { Owner = this });
                }
            }
        }

        /// <summary>
        /// Picks the message that explains why a PDF could not be opened, rather than
        /// creating different .resx entries
        /// </summary>
        /// <param name="exceptionMessage"></param>
        private void ExplainFailureToOpen(string exceptionMessage)
        {
            // The check is case-sensitive. For example, a message containing "corrupt" selects the
            // corrupt-PDF text, while "Corrupt" falls through to the general text.
            string message =
                   exceptionMessage.Contains("corrupt") ? RS.UNABLE_TO_OPEN_CORRUPT_PDF :
                   RS.UNABLE_TO_OPEN_PDF;
            ShowMessage(MessageType.Warning, message, relativeAutoIdOffset: (MessageBoxAutoId)47);
        }

        /// <summary>
        /// Passes a null sender and EventArgs.Empty to subscribers.
        /// </summary>
        private void RefreshXN() { RefreshXactnet?.Invoke(null, EventArgs.Empty); }
    }
}
