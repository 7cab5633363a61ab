/*
 * Hosts the estimate report printing screen, with the presenter deciding what to print and calling
 * back into this view through events. Initialize hands each options sub-view its presenter and
 * subscribes the view's handlers to those events; CleanUpControl removes the same subscriptions.
 * The callbacks show messages, preview or print rendered report files, build print options with
 * signature and customer-copy handlers, export PDFs and render the payment tracker report.
 * Customer copies are printed PDFs added to the estimate's attached documents, with a second
 * English print when that feature is available. The three payment-tracker report lists are fetched
 * on first use and then kept in fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Print;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Core.UI;
using Core.UI.Reporting;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Jalterel.Core.Report.PaymentTracker;
using Jalterel.Core.Report.Print;
using Ixrerio.Busi.CustomForms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.Print
{
    public partial class EstimateReportView : ControlBase,
        Core.Sys.Windows.IViewControl<EstReportPresenter, Ixrerio.MP.Print.Model.EstReportModel>
    {
        #region declare
        /// <summary>
        /// Raised by RefreshXN with a null sender and empty args; with no subscriber nothing
        /// happens.
        /// </summary>
        internal EventHandler RefreshXactnet;
        /// <summary>
        /// Invoked by SaveCustomerCopy only when at least one file was actually added to the
        /// attached documents.
        /// </summary>
        internal Action RefreshAttachedDocs;
        private EstReportPresenter _presenter;
        /// <summary>
        /// Caches for the properties below: null means not fetched yet, and once set a list is not
        /// fetched again for this view.
        /// </summary>
        private List<string> _ptRptsWithAddlOpts;
        private List<string> _ptRptsWithFilterOpts;
        private List<string> _ptRptsWithNoOpts;

        #region PTReports with options

        /// <summary>
        /// Report names, for the estimate's profile code, that ProcessPaymentTrackerReport tests by
        /// membership; the first read dereferences _presenter, so it must come after Initialize.
        /// </summary>
        private List<string> PTReportsWithAdditionalOpts
        {
            get
            {
                // The assignment inside ?? stores the fetched list, so the library call runs only
                // while the field is null.
                return _ptRptsWithAddlOpts ??
                       (_ptRptsWithAddlOpts =
                           Ixrerio.Rpt.DataParse.PrintLib.GetPTReportsWithAdditionalOpts(
                               _presenter.EstData.EstimateDoc.Info.ProfileCode));
            }
        }

        private List<string> PTReportsWithFilterOpts
        {
            get
            {
                return _ptRptsWithFilterOpts ??
                       (_ptRptsWithFilterOpts =
                           Ixrerio.Rpt.DataParse.PrintLib.GetPTReportsWithFilterOpts(
                               _presenter.EstData.EstimateDoc.Info.ProfileCode));
            }
        }

        private List<string> PTReportsWithNoOpts
        {
            get
            {
                return _ptRptsWithNoOpts ??
                       (_ptRptsWithNoOpts =
                           Ixrerio.Rpt.DataParse.PrintLib.GetPTReportsWithNoOpts(_presenter.EstData.EstimateDoc.Info.ProfileCode));
            }
        }

        #endregion

        #endregion declare

        public EstimateReportView()
        {
            InitializeComponent();
        }

        #region IssueInterface

        /// <summary>
        /// The Result passed to ClosedEvent is ignored, so onComplete runs when the box closes
        /// whether the user answers yes or no.
        /// </summary>
        public void ShowFilteredItemsMessage(string msg, Action onComplete)
        {
            ShowMessage(MessageType.YesNo, msg, new MessageBoxInfo()
            {
                ClosedEvent = delegate (Result r, object m) { onComplete.RunAction(); }
            });
        }

        #endregion

        #region NavMenu

        /// <summary>
        /// Called last in Initialize, after the presenter's events have handlers.
        /// </summary>
        private void InitializeNavigationMenuBar()
        {
            _navigationMenuBar.Initialize(_presenter.NavigationMenuBarPresenter);
        }

        #endregion

        #region Sketch Sig

        /// <summary>
        /// Signature callback handed to the library through GetPrintLibOptions; both arguments are
        /// cast with as, so a value of another type arrives at PrintLibUI.CaptureSignature as null.
        /// </summary>
        private void CaptureSignature([NotNull] object frmPreview, [NotNull] object projAB)
        {
            if (_presenter == null)
            {
                return;
            }
            // The selected report's key name is the template name looked up below; an empty name
            // ends without capturing anything.
            string selectedRpt = _presenter.SelectedReport.Key.Name;
            if (String.IsNullOrEmpty(selectedRpt))
            {
                return;
            }
            object templateRec;
            // Capture runs only when the template record exists, passing RunDataEngine as the
            // callback that builds and runs a ParseTemplate.
            if (GetReportTemplateRecord(selectedRpt, out templateRec))
            {
                PrintLibUI.CaptureSignature(_presenter.EstData, frmPreview as FrmPreview, projAB as ProjAB, templateRec,
                    null, RunDataEngine, null, false);
            }
        }

        /// <summary>
        /// Returns false with a null record when the core tables, the ReportTemplate table or the
        /// named entry is missing; true only when Get finds the entry.
        /// </summary>
        private bool GetReportTemplateRecord([NotNull] string templateName, [CanBeNull] out object templateRec)
        {
            ICoreTables tbls = _presenter.EstData.Xm8State.CoreTables;
            if (tbls != null)
            {
                IReportTemplate report = tbls.ReportTemplate;
                ReportTemplateRec rec;
                if (report != null && report.Get(templateName, out rec))
                {
                    templateRec = rec;
                    return true;
                }
            }
            templateRec = null;
            return false;
        }

        /// <summary>
        /// With no presenter returns false and a null template; otherwise the template is always
        /// run and true is returned.
        /// </summary>
        private bool RunDataEngine([NotNull] ReportDocExt rptDocExt, [CanBeNull] out ParseTemplate resultTemplate)
        {
            if (_presenter != null)
            {
                // Ixrerio.Rpt.DataParse's own template run (it makes the XVAB itself), with the progress bar.
                resultTemplate = new ParseTemplate(_presenter.EstData, rptDocExt, true, Cultures.Current);
                // The progress handler is attached before Run so that it receives progress while
                // the template runs.
                PrintLibUI.InitProgressHandler(new PrintUIProgressHandler(), resultTemplate);
                resultTemplate.Run();
                return true;
            }
            resultTemplate = null;

            return false;
        }

        #endregion Sketch Sig

        /// <summary>
        /// Forwards to the shared error handler with the estimate data and this control's window as
        /// owner.
        /// </summary>
        private void HandleReportError(ApplicationException ex, string uiCulture)
        {
            PrintLibUI.HandleReportError(ex, uiCulture, _presenter.EstData, Win32Window);
        }

        #region New Printing

        /// <summary>
        /// The files are deleted after the preview form is disposed whether or not they were
        /// printed, so callers must pass files that are only needed for this call.
        /// </summary>
        private void ProcessReportFiles(List<string> files, List<string> descs, PrintFormat format, bool custCopy)
        {
            using (FrmPreview frmPreview = new FrmPreview())
            {
                frmPreview.Init(_presenter.EstData.Xm8State, files, descs, true, false);

                // In preview the user may print from the form, so saving is hooked to its
                // SentToPrinter event; otherwise PrintAll prints at once and the copy is saved
                // right after.
                if (format == PrintFormat.Preview)
                {
                    //This happens because the FrmPreview print to custom printer will call this handler
                    //before the custCopy flag is set
                    if (custCopy)
                    {
                        frmPreview.SentToPrinter += SaveCustomerCopy;
                    }

                    frmPreview.ShowDialog();
                }
                else
                {
                    frmPreview.PrintAll(true, false);
                    if (custCopy)
                    {
                        SaveCustomerCopy(files);
                    }
                }

                // The handler is removed before the form is disposed, under the same
                // preview-and-copy condition that added it.
                if (format == PrintFormat.Preview && custCopy)
                {
                    frmPreview.SentToPrinter -= SaveCustomerCopy;
                }
            }
            //Deleting temp pdf files
            foreach (var f in files)
            {
                // Runs after the using block, so the form has been disposed before its files are
                // deleted.
                SysFile.SafeDeleteFile(f);
            }
        }

        /// <summary>
        /// Handler for the presenter's SaveCustomerCopy event. The estimate is printed to a
        /// temporary PDF; only if that succeeds, and the PrintEnWithNonEnCulture feature is
        /// available and the print culture differs from the default English code, is it printed
        /// again in English to a second file. For example, a non-English print culture with the
        /// feature on yields two files, an English culture yields one, and a failed first print
        /// yields none and saves nothing.
        /// </summary>
        private void Memorialize()
        {
            var reports = new List<string>();

            var ean = Paths.GetTempFilename();
            if (_presenter.OnPrint(PrintFormat.PDF, ean))
            {
                reports.Add(ean);

                var currentRptCulture = _presenter.EstData.Xm8State.CultureCode;
                var currentPrtCulture = _presenter.EstData.EstimateDoc.Setting.PrintOpts.PrintCulture;
                var engRec = _presenter.EstData.Xm8State.LanguageMethods.DefaultEnglishRec;
                var engCode = engRec.Code;
                // Both the print-options culture and the report culture are switched for the
                // second print, because OnPrint reads the current settings.
                if (_presenter.EstData.Xm8State.IsAvailable(AvailableEnum.PrintEnWithNonEnCulture) &&
                    currentPrtCulture != engCode)
                {
                    // The finally block restores both cultures even if OnPrint throws, so later
                    // prints keep the user's language.
                    try
                    {
                        _presenter.EstData.EstimateDoc.Setting.PrintOpts.PrintCulture = engCode;
                        PrintLibUI.SetCulture(_presenter.EstData, engCode);

                        var age = Paths.GetTempFilename();
                        if (_presenter.OnPrint(PrintFormat.PDF, age))
                        {
                            reports.Add(age);
                        }
                    }
                    finally
                    {
                        _presenter.EstData.EstimateDoc.Setting.PrintOpts.PrintCulture = currentPrtCulture;
                        PrintLibUI.SetCulture(_presenter.EstData, currentRptCulture);
                    }
                }
            }

            // Skips saving when the first print failed and the list is empty.
            if (reports.Count>0){
                SaveCustomerCopy(reports);
            }
        }

        /// <summary>
        /// Files each printed report as the estimate's customer copy (a file unchanged from the last customer copy is
        /// not added again) and refreshes the attached documents when one was added.
        /// </summary>
        private void SaveCustomerCopy(List<string> fileNames)
        {
            // The cast requires EstimateDoc to be a ProjectDoc; another type throws
            // InvalidCastException here.
            var attachedDocs = ((ProjectDoc)_presenter.EstData.EstimateDoc).AttachedDocs;
            bool added = false;
            foreach (var fileName in fileNames)
            {
                // |= is used instead of || so AddCustomerCopy is still called for every file after
                // one has been added; short-circuiting would skip the rest.
                added |= attachedDocs.AddCustomerCopy(fileName);
            }
            if (added)
            {
                RefreshAttachedDocs?.Invoke();
            }
        }

        /// <summary>
        /// Builds one warning from the two lists, a header followed by each file name on its own
        /// line; when both lists are empty nothing is logged.
        /// </summary>
        private static void LogCustomerCopyErrors(List<string> filesNotDecrypted, List<string> nonExistentFiles)
        {
            var output = String.Empty;
            if (filesNotDecrypted.Count > 0)
            {
                output += "The following files could not be decrypted when combining Harborline Customer Copy reports: \n";
                // Aggregate starts from the header text and appends "\n" plus each name, so one
                // file "a" gives the header followed by "\na".
                output = filesNotDecrypted.Aggregate(output, (current, file) => current + ("\n" + file));
            }

            if (nonExistentFiles.Count > 0)
            {
                output += "\n\nThe following files did not exist when combining Harborline Customer Copy reports: \n";
                output = nonExistentFiles.Aggregate(output, (current, file) => current + ("\n" + file));
            }

            if (output.Length > 0)
            {
                Log.WriteLog(LogLevel.Warning, output);
            }
        }

        #endregion

        /// <summary>
        /// Builds the options for a single ParseTemplate; the signature and sent-to-printer
        /// callbacks stay null unless getSig or custCopy asks for them, so the library only gets
        /// callbacks for the features requested.
        /// </summary>
        private PrintLibOptions GetPrintLibOptions(PrintFormat format, bool getSig, bool custCopy, ParseTemplate template, string uiCulture)
        {
            SignatureHandler sVender = null;
            if (getSig)
            {
                sVender = CaptureSignature;
            }

            SentToPrinterHandler ptpVender = null;
            if (custCopy)
            {
                ptpVender = SaveCustomerCopy;
            }

            SketchImageHandler sketchImageSmall;
            // GetSketchImageHandler returns the large-image handler and gives the small one
            // through its out parameter.
            var sketchImageLarge = template.GetSketchImageHandler(out sketchImageSmall);

            return new PrintLibOptions(new[] { template }, _presenter.EstData.Xm8State, uiCulture)
                   {
                       Format = format,
                       WindowOwner = this,
                       PreviewHandler = PrintLibUI.PrintPreview,
                       PrinterHandler = PrintLibUI.PrintToPrinter,
                       ErrorHandler = PrintLibUI.ErrorMessage,
                       InfoHandler = PrintLibUI.InfoMessage,
                       SentToPrinterHandler = ptpVender,
                       SignatureHandler = sVender,
                       SketchImageHandler1 = sketchImageLarge,
                       SketchImageHandler2 = sketchImageSmall
                   };
        }

        private void RefreshXN()
        {
            // Copying the delegate to a local first means the null check and the call use the same
            // handler even if subscribers change in between.
            EventHandler handler = RefreshXactnet;
            if (handler == null)
            {
                return;
            }
            handler(null, EventArgs.Empty);
        }

        #region PaymentTracker reports

        /// <summary>
        /// An empty name shows an error and a cancelled file dialog stops. The payment tracker path
        /// is tried first and its PDF is moved to the chosen file; otherwise the presenter prints
        /// straight into destFile. For example, PT_PAYMENT_REPORT with no payment selected returns
        /// true but a null file, so OnPrint is used.
        /// </summary>
        private void ExportPdf(string rptName)
        {
            if (rptName.Length == 0)
            {
                ShowMessage(MessageType.Error, RS.PRINT_UI_ER_NO_REPORT_SELECT, new MessageBoxInfo { Owner = this });
                return;
            }

            string destFile;
            if (!PrintLibUI.GetFileNameForExport(PrintFormat.PDF, _presenter.EstData.EstimateDoc.Info.ProjCode, rptName, Win32Window, out destFile))
            {
                return;
            }

            //Payment Tracker reports have a different way to export the reports to pdf
            string pdfFile;
            bool success = ProcessPaymentTrackerReport(rptName, PrintFormat.PDF, out pdfFile);
            if (success && pdfFile != null)
            {
                File.Move(pdfFile, destFile);
            }
            else
            {
                _presenter.OnPrint(PrintFormat.PDF, destFile);
            }

            ApplicationData.Collect = true;
        }

        /// <summary>
        /// Only PT_PAYMENT_REPORT is handled; any other name returns false with a null pdfFile so
        /// callers fall back to the regular print. For that report, no selected payment gives true
        /// with no file, a missing stored PDF is regenerated and rendered, and a stored PDF is
        /// fetched and shown, printed or handed back.
        /// </summary>
        private bool ProcessPaymentTrackerReport(string rptName, PrintFormat format, out string pdfFile)
        {
            PaperOrientation orientation = default(PaperOrientation);
            var ptpprpd = PTReportsWithAdditionalOpts.Contains(rptName);
            var pptrpd = PTReportsWithFilterOpts.Contains(rptName);
            var ptrpdt = PTReportsWithNoOpts.Contains(rptName);
            var ptpprp = "PT_PAYMENT_REPORT" == rptName;
            var showPaperOrientation = ptpprpd || ptrpdt || ptpprp || pptrpd;

            pdfFile = null;
            // ptpprp already makes showPaperOrientation true for this name, so the name comparison
            // alone decides entry.
            if (showPaperOrientation && rptName == "PT_PAYMENT_REPORT")
            {
                var payDoc = _presenter.PrintOptionsPresenter.SelectedPayment;
                if (payDoc == null)
                {
                    // Returns true with pdfFile still null; ExportPdf treats that as not produced
                    // and prints through the presenter.
                    return true;
                }

                var estData = _presenter.EstData;
                // An empty name means no stored PDF exists for the payment, which leads to
                // regeneration below.
                string buri = payDoc.GetPDFReportFilename(false,
                    new CreateAttachmentOptions(estData.EstimateDoc.Info.ProjectGUID) { Extension = "pdf" });
                if (string.IsNullOrEmpty(buri))
                {
                    //Regenerate to pdf
                    var ptInfo = new PTInfo(estData);
                    string file;
                    // GetPaymentRpt may set orientation, and that value is passed on to the data
                    // engine. An empty returned path ends with false. (The payment rows hold
                    // Ixrerio.Data.ProjDoc's PTPaymentDoc, the type PTReport takes.)
                    if ((file = Ixrerio.Rpt.DataParse.PaymentTracker.PTReport.GetPaymentRpt((Ixrerio.Data.ProjDoc.PTPaymentDoc)payDoc, ptInfo, out orientation)).Length > 0)
                    {
                        ParseTemplate template;
                        // If the data engine fails or no main result document is found, execution
                        // falls through to return false.
                        if (Ixrerio.Rpt.DataParse.PrintLib.RunDataEngine(
                            estData, null, null, null, true, false, file, orientation, false, out template, null, null))
                        {
                            Core.Rpt.Data.Report printDoc = PrintLibUI.GetMainResultDoc(template, estData.Xm8State.CultureCode);
                            if (printDoc != null)
                            {
                                PrintUIProgressHandler ui = new PrintUIProgressHandler();
                                // The requested format is passed on, and the rendered file path is
                                // returned through pdfFile.
                                Core.Rpt.Print.Print.RenderReports(
                                        estData.Xm8State,
                                        printDoc,
                                        format,
                                        estData.EstimateDoc.Setting.PrintOpts.PrintCulture,
                                        false,
                                        null,
                                        null,
                                        ui.PrintUIProgressBarClose,
                                        null,
                                        null,
                                        null,
                                        null,
                                        null,
                                        out pdfFile);


                                return true;
                            }
                        }
                    }
                }
                else
                {

                    // The stored attachment is fetched synchronously and turned into a local PDF
                    // file path.
                    var blob = estData.GetAttachmentSync(buri);


                    pdfFile = PDFReport.GetPDFFileFromPDFReport(blob);


                    //Open or PrintToPrinter
                    if (format == PrintFormat.Preview || format == PrintFormat.Print)
                    {

                        // For preview or print the stored PDF is shown or printed here, titled as
                        // the payment detail report, and true is returned.
                        PrintLibOptions printObject = new PrintLibOptions(Cultures.Current);
                        printObject.PrintFile = pdfFile;
                        printObject.WindowOwner = this;
                        printObject.Xm8State = estData.Xm8State;
                        printObject.ReportDesc = Jalterel.Core.ResourceStrings.Data.RS.PMT_TRACKER_PMNT_DETAIL_REPORT;
                        if (format == PrintFormat.Print)
                        {
                            PrintLibUI.PrintToPrinter(printObject);
                        }
                        else
                        {
                            PrintLibUI.PrintPreview(printObject);
                        }
                        return true;
                    }
                    // For PDF the file is returned for ExportPdf to move; any other format ends
                    // with false.
                    if (format == PrintFormat.PDF)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion


        #region IViewControl<EstReportPresenter, EstReportModel> Members

        /// <summary>
        /// The presenter is stored and made the DataContext before the sub-views are initialized;
        /// the EBRCB options view is initialized only when its presenter exists. The presenter's
        /// SaveCustomerCopy event is wired to Memorialize, not to the SaveCustomerCopy method.
        /// </summary>
        public void Initialize(EstReportPresenter presenter)
        {
            _presenter = presenter;

            DataContext = _presenter;
            _printOptions.Initialize(_presenter.PrintOptionsPresenter);
            _lidOptions.Initialize(_presenter.LidOptionsPresenter);
            _imageOptions.Initialize(_presenter.ImageOptionsPresenter);
            _sketchOptions.Initialize(_presenter.SketchOptionsPresenter);
            _infoOptions.Initialize(_presenter.ReportInfoPresenter);
            if (_presenter.EBRCBOptionsPresenter != null)
            {
                _ebrcbOptions.Initialize(_presenter.EBRCBOptionsPresenter);
            }

            if (_presenter != null)
            {
                _presenter.ShowMessage += ShowMessage;
                _presenter.AttachProgressHandlers += PrintFormView.AttachProgressHandlers;
                _presenter.DetachProgressHandlers += PrintFormView.DetachProgressHandlers;
                _presenter.HandleReportError += HandleReportError;
                _presenter.ProcessReportFiles += ProcessReportFiles;
                _presenter.GetPrintLibOptions += GetPrintLibOptions;
                _presenter.RefreshXactnet += RefreshXN;
                _presenter.ExportPdf += ExportPdf;
                _presenter.ProcessPaymentTrackerReport += ProcessPaymentTrackerReport;
                _presenter.SaveCustomerCopy += Memorialize;
                // Initialized is called only after every handler is attached, so events it raises
                // already reach this view.
                _presenter.Initialized();
                InitializeNavigationMenuBar();
            }
        }

        #endregion

        /// <summary>
        /// The presenter's CleanUp runs while the handlers are still attached; then each
        /// subscription made in Initialize is removed so the presenter keeps no references to this
        /// view, and base cleanup runs last.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                _presenter.CleanUp();
                _presenter.ShowMessage -= ShowMessage;
                _presenter.AttachProgressHandlers -= PrintFormView.AttachProgressHandlers;
                _presenter.DetachProgressHandlers -= PrintFormView.DetachProgressHandlers;
                _presenter.HandleReportError -= HandleReportError;
                _presenter.ProcessReportFiles -= ProcessReportFiles;
                _presenter.GetPrintLibOptions -= GetPrintLibOptions;
                _presenter.RefreshXactnet -= RefreshXN;
                _presenter.ExportPdf -= ExportPdf;
                _presenter.ProcessPaymentTrackerReport -= ProcessPaymentTrackerReport;
                _presenter.SaveCustomerCopy -= Memorialize;
            }

            base.CleanUpControl();
        }
    }
}
