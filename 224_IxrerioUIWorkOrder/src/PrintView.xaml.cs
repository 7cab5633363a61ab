/*
 * Serves as the print dialog side of PrintPresenter. The presenter raises ExportPdf, PreviewPrint,
 * EmailStart and EmailFinish, and the handlers here answer with, in turn, a chosen file name, a
 * print engine run, a temporary PDF path, or an email with the report attached. The constructor
 * binds the three paper type radio buttons to one PaperType property, which resolves once
 * Initialize sets the presenter as DataContext. Emailing takes two steps: EmailStart yields a PDF
 * path in the temp folder, and EmailFinish attaches a given file to a new mail.
 */
using System;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Converters;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.WorkOrder
{
    /// <summary>
    /// Interaction logic for PrintView.xaml
    /// </summary>
    public partial class PrintView : IViewControl<PrintPresenter, PrintModel>
    {
        #region Members

        private PrintPresenter _presenter;

        #endregion Members

        #region Constructor

        public PrintView()
        {
            InitializeComponent();

            // Set 3-state bind for paper type options
            var converter = new EnumToBoolConverter<LetterHeadEnum>();
            // Each button gets a two-way binding through the same converter with its own enum
            // value, so checking one sets PaperType to that value and only the matching button
            // shows checked.
            _plainRadioButton.SetBinding(ToggleButton.IsCheckedProperty,
                converter.CreateTwoWayBinding("PaperType", LetterHeadEnum.Plain));

            _letterheadRadioButton.SetBinding(ToggleButton.IsCheckedProperty,
                converter.CreateTwoWayBinding("PaperType", LetterHeadEnum.LetterHead));

            _pageOneLetterheadRadioButton.SetBinding(ToggleButton.IsCheckedProperty,
                converter.CreateTwoWayBinding("PaperType", LetterHeadEnum.PageOneLetterHead));
        }

        #endregion Constructor

        #region Properties

        public IntPtr Handle
        {
            get { return Win32Window.Handle; }
        }

        #endregion Properties

        #region Methods
        
        public void Initialize([NotNull] PrintPresenter presenter)
        {
            _presenter = presenter;
            _presenter.EmailFinish += EmailFinish;
            _presenter.EmailStart += EmailStart;
            _presenter.ExportPdf += ExportPdf;
            _presenter.PreviewPrint += Print;

            DataContext = _presenter; 
        }
        
        protected override void OnDetatchEvents()
        {
            // Initialize must have run before this, since _presenter is used here without a check.
            _presenter.EmailFinish -= EmailFinish;
            _presenter.EmailStart -= EmailStart;
            _presenter.ExportPdf -= ExportPdf;
            _presenter.PreviewPrint -= Print;

            base.OnDetatchEvents();
        }

        #region Print Methods

        internal string ExportPdf(string selectedReport)
        {
            // The result stays an empty string when the dialog is not confirmed with OK.
            string fileName = "";
            var saveFile = new SaveFileDialog();

            // get the format to use in the export
            PrintLibUI.GetExportFileAttr(selectedReport, PrintFormat.PDF, ref saveFile);

            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                fileName = saveFile.FileName;
            }

            return fileName;
        }

        internal bool Print([NotNull] PrintLibOptions options, [CanBeNull] string fileName)
        {
            // The presenter-supplied options are completed with this window and the PrintLibUI
            // handlers, so the engine's preview, printing and messages appear in this UI. The
            // engine's result is returned unchanged.
            options.WindowOwner = Win32Window;
            options.PreviewHandler = PrintLibUI.PrintPreview;
            options.PrinterHandler = PrintLibUI.PrintToPrinter;
            options.ErrorHandler = PrintLibUI.ErrorMessage;
            options.InfoHandler = PrintLibUI.InfoMessage;
            return Ixrerio.Rpt.DataParse.PrintLib.RunPrintEngine(options, fileName);
        }

        internal string EmailStart(string workOrderName)
        {
            var fileName = "";

            // fileName is filled by ref with a work order transfer file name under the temp path.
            // The extension is then swapped, so a name like WO1.abc becomes WO1.pdf.
            XfrData.CreateXfrFileName(XfrDataType.WorkOrder,
                Core.Data.Paths.TempPath, workOrderName, ref fileName);

            fileName = Path.ChangeExtension(fileName, "pdf");
            return fileName;
        }

        internal void EmailFinish(SystemSettingsDoc sysDoc, string fileName, string name, string email)
        {
            // If the title is blank, use a default title
            var emailTitle = sysDoc.EmailDefaultTitle.Length == 0
                                 ? string.Format("{0}: {1}", RS.DATA_TRANS_WORK_ORDER, name)
                                 : sysDoc.EmailDefaultTitle;

            MailParams mailParams = new MailParams
                                         {
                                             Subject = emailTitle,
                                             EmailText = sysDoc.EmailDefaultText,
                                             UseOutlook = !sysDoc.NoEmailSignature,
                                         };
            // A recipient is pre-filled only when UseInsuredEmail is set; otherwise ToAddresses is
            // left unset.
            if (sysDoc.UseInsuredEmail)
            {
                mailParams.ToAddresses = new[] {email};
            }

            var attachSuccess = Ixrerio.Rpt.DataParse.PrintLib.AttachReportToEmail(fileName, mailParams);
            // A failed attach is reported only as an info message; nothing is returned to the
            // presenter.
            if (attachSuccess == false)
            {
                MessageBoxNew.Info(null, RS.EMAIL_FAILED_CHECK_HOST);
            }
        }
        #endregion Print Methods

        #endregion Methods
    }
}
