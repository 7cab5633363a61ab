/*
 * Opens a maximized window that displays a PDF passed in by its presenter. The presenter raises
 * OnShowPDF with a stream, and ShowPDF imports it into the viewer. The page-number box commits its
 * value when Enter is pressed.
 */
using System.IO;
using Core.MP.Presenter;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed.FormatProviders;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Fixed.UI;
using Telerik.Windows.Controls.FixedDocumentViewers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Core.UI.Extended
{
    public class PrintPreviewViewWrapper : WindowBase<PrintPreviewPresenter, Core.MP.Model.PrintPreviewModel>
    {
    }

    public partial class PrintPreviewView
    {
        /// <summary>
        /// Replaced on every ShowPDF call; only the latest document's provider is kept.
        /// </summary>
        PdfFormatProvider provider;
        public PrintPreviewView()
        {
            InitializeComponent();
            WindowState = WindowState.Maximized;
            pdfViewer.Mode = FixedDocumentViewerMode.Pan;
        }

        protected override void OnInitialize(PrintPreviewPresenter presenter)
        {
            // Subscribes before the base initialization runs.
            presenter.OnShowPDF += ShowPDF;
            base.OnInitialize(presenter);
        }

        public void ShowPDF(Stream stream)
        {
            // ReadAllAtOnce reads the whole stream during import rather than loading pages as they
            // are viewed.
            provider = new PdfFormatProvider(stream, FormatProviderSettings.ReadAllAtOnce);
            pdfViewer.Document = provider.Import();
        }

        private void tbCurrentPage_KeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            // Only Enter commits the typed page number. Without this, a TextBox binding with the
            // default trigger would update only when the box loses focus.
            if (textBox != null && e.Key == Key.Return)
            {
                textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }
    }
}
