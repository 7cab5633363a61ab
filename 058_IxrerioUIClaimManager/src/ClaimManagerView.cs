using System;
using System.Linq;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.UI.Print;
using Ixrerio.UI.PrintLib;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.UI.ClaimManager {
    using PrintLib = Ixrerio.Rpt.DataParse.PrintLib;

    public abstract class ClaimManagerView<TPresenter, TModel, TType> : ControlBase, IViewControl<TPresenter, TModel>
        where TPresenter : ClaimManagerPresenter<TModel, TType> where TModel : ClaimManagerModel where TType : struct {
        private string _rptName;

        private PrintLibOptions _printLibOptions;
        public TPresenter Presenter { get; private set; }

        private string[] Templates { get; set; }

        public override void CleanUpControl() {
            Deinitialize();
            base.CleanUpControl();
        }

        public void Initialize(TPresenter presenter) {
            Presenter = presenter;
            DataContext = presenter;
            InitializeImpl();
        }

        public void Deinitialize() {
            if (Presenter != null) {
                DeinitializeImpl();
                Presenter.Deinitialized();
                Presenter = default(TPresenter);
            }
        }

        protected virtual void DeinitializeImpl() {
            Presenter.PrintClaimReport -= OnPrintClaimReport;
        }

        protected virtual void InitializeImpl() {
            Presenter.PrintClaimReport += OnPrintClaimReport;
        }

        protected void OnPrintClaimReport(
            [NotNull] string templatesString, [NotNull] string rptName,
            PrintActionSelection selection, FloodReportXmlToUpload xmlToUpload,
            SysDictionary<string> filterIDs) {
            // Entries are '|'-separated; each entry is itself ':'-separated, e.g. "SR:name:desc"
            // or "AD:doc", so "SR:A:x|AD:b" gives two entries and goes down the merge path.
            var templates = templatesString.Split('|');
            if (templates.Length == 1) {
                string name;
                // A single entry is a stock report only when it splits into exactly three ':'
                // parts led by "SR"; any other single entry falls through and nothing is printed.
                if (GetPackagedStockReportName(templates[0], out name)) {
                    if (selection == PrintActionSelection.Upload) {
                        var estData = Presenter.EstData;
                        UploadClaimReport(estData, name, xmlToUpload);
                    }
                    else {
                        PrintOrExportTemplate(name, selection, null);
                    }
                    // return as soon as we have handled single stock reports
                    return;
                }
            }
            else {
                // Stored on the instance because OnExpandFinished runs later, after the
                // asynchronous expansion, and reads it for the activity-report flags.
                Templates = templates;
                MergeDocuments(rptName, selection, xmlToUpload, filterIDs);
            }
        }

        private void MergeDocuments(
            string rptName, PrintActionSelection selection,
            FloodReportXmlToUpload xmlToUpload, SysDictionary<string> filterIDs) {
            var estData = Presenter.EstData;
            var macro = new ReportMacroExpander(rptName, estData, true, true);
            macro.SetHideImagesAndSketch(true, true);

            // Keeps only "AD" entries with two parts and any entry with three parts; a three-part
            // entry led by neither "TD" nor "SR" passes this filter but the loop below ignores it.
            var templates =
                Templates.Select(template => template.Split(':')).
                    Where(parts =>
                              (parts.Length == 2 && parts[0].Equals("AD")) ||
                              parts.Length == 3);
            foreach (var parts in templates) {
                if (parts[0].Equals("AD")) {
                    macro.AddAttachedDocument(parts[1]);
                }
                else if (parts[0].Equals("TD")) {
                    macro.AddTemplateDocument(parts[1], parts[2], "TD");
                }
                else if (parts[0].Equals("SR")) {
                    macro.AddStockReport(parts[1], parts[2]);
                }
            }
            var asyncProgressHandler = new ReportMacroExpandProgressHandler();
            // Expansion runs asynchronously, so selection and xmlToUpload are captured in the
            // callback; nothing after this call may assume the merged file exists yet.
            asyncProgressHandler.DoAsyncExpansion(this, macro, filterIDs, false,
                (returnMacro, success, cancelled) =>
                OnExpandFinished(returnMacro, success, cancelled, selection, xmlToUpload));
        }

        private void UploadClaimReport(EstData estData, string template, FloodReportXmlToUpload xmlToUpload) {
            var attachmentsDoc = new AttachmentsDoc();
#if false // 093's PrintClaim (the claims document upload to XactNet) stays out of 093: written against other smart-object and XactNet names.
            PrintClaim.UploadTemplate(
                estData, template, Win32Window, xmlToUpload, attachmentsDoc);
#endif
            // The presenter is refreshed with whatever UploadTemplate recorded in attachmentsDoc.
            Presenter.UpdateUploadedAttachments(attachmentsDoc);
        }

        /// <summary>
        /// For a single report
        /// </summary>
        private void PrintOrExportTemplate([NotNull] string template, PrintActionSelection selection, [CanBeNull] string currentUICulture) {
            try {
                // Presenter becomes null after Deinitialize, so a print request arriving after
                // cleanup does nothing.
                if (Presenter == null) {
                    return;
                }
                var progressBar = new PrintUIProgressHandler();
                ParseTemplate parseTemplate;
                var presenter = Presenter;
                // A false result ends the request silently; cancelling the progress bar instead
                // throws PrintProgressCanceledException, caught below.
                if (!PrintLib.RunDataEngine(
                    presenter.EstData, progressBar.PrintUIProgressBarInit, progressBar.PrintUIProgressBarStep,
                    progressBar.PrintUIProgressBarClose, false, null, template, null, false, out parseTemplate, currentUICulture, null)) {
                    return;
                }
                var format = GetPrintFormatFromActionSelection(selection);
                SignatureHandler signatureHandler = null;
                // Signature capture is offered only for on-screen preview; _rptName is remembered
                // so CaptureSignature can look up the template record later.
                if (format == PrintFormat.Preview) {
                    if (Presenter.SignatureCaptureAvailable()) {
                        signatureHandler = CaptureSignature;
                        _rptName = template;
                    }
                }

                // ReSharper disable once UseObjectOrCollectionInitializer
                if (_printLibOptions == null) {
                    _printLibOptions = new PrintLibOptions(currentUICulture) {
                        LetterHead = LetterHeadEnum.None,
                        WindowOwner = Win32Window,
                        ErrorHandler = PrintLibUI.ErrorMessage,
                        InfoHandler = PrintLibUI.InfoMessage,
                        PreviewHandler = PrintLibUI.PrintPreview,
                        PrinterHandler = PrintLibUI.PrintToPrinter,
                        SaveAsOption = true,
                        PLType = false,
                    };
                }
                _printLibOptions.SignatureHandler = signatureHandler;
                if (_printLibOptions.ResultTemplates != null) {
                    _printLibOptions.ResultTemplates.Clear();
                    _printLibOptions.ResultTemplates.Add(parseTemplate);
                }
                // Cleared first so sketch handlers from an earlier template are not reused when
                // parseTemplate is null.
                _printLibOptions.SketchImageHandler1 = null;
                _printLibOptions.SketchImageHandler2 = null;
                {
                    {
                        if (parseTemplate != null) {
                            SketchImageHandler sketchImageHandler2;
                            SketchImageHandler sketchImageHandler =
                                parseTemplate.GetSketchImageHandler(out sketchImageHandler2);
                            _printLibOptions.SketchImageHandler1 = sketchImageHandler;
                            _printLibOptions.SketchImageHandler2 = sketchImageHandler2;
                        }
                        _printLibOptions.Format = format;
                        // Passed by ref, so the presenter may replace the options object, not only
                        // change it.
                        Presenter.SetPrintLibXm8StateOptions(ref _printLibOptions);
                        switch (selection) {
                            case PrintActionSelection.Print:
                            case PrintActionSelection.Preview:
                                PrintLib.CreateSingleReportFile(_printLibOptions);
                                break;
                            case PrintActionSelection.Export:
                                ExportTempate(template, _printLibOptions);
                                break;
                            case PrintActionSelection.Email:
                                EmailTemplate(template, _printLibOptions);
                                break;

                        }
                    }

                }
            }
            catch (PrintProgressCanceledException) {
                // nothing todo
            }
        }

        private void ExportTempate(string template, PrintLibOptions options) {
            string fileName;
            if (!PrintLibUI.GetFileNameForExport(PrintFormat.PDF,
                    Presenter.EstData.Info.ProjCode, template, Win32Window, out fileName)) {
                return;
            }
            PrintLib.RunPrintEngine(options, fileName);
        }

        private void EmailTemplate(string template, PrintLibOptions options) {
            // Written to the temp folder under the template name with illegal file-name characters
            // removed, then handed to the mail client.
            string fileName = System.IO.Path.Combine(Core.Data.Paths.TempPath, SysFile.MakeFileNameLegal(template + ".pdf"));
            PrintLib.RunPrintEngine(options, fileName);
            AttachFileToEmail(fileName);
        }

        private void AttachFileToEmail(string fileName) {
            var mailParams = Presenter.GetEmailParams();
            mailParams.WinHandle = Win32Window.Handle;
            // On a false result the user is told to check the mail host; the PDF stays in the temp
            // folder.
            if (!PrintLib.AttachReportToEmail(fileName, mailParams)) {
                MessageBoxOld.Info(Win32Window, RS.EMAIL_FAILED_CHECK_HOST);
            }
        }

        /// <summary>
        /// Preview maps to Screen, both PDF actions to PDF, and everything else, including Print
        /// and UploadClaimDocument, to Print.
        /// </summary>
        private static PrintFormat GetPrintFormatFromActionSelection(PrintActionSelection selection) {
            PrintFormat format;
            switch (selection) {
                case PrintActionSelection.Preview:
                    format = PrintFormat.Preview;
                    break;
                case PrintActionSelection.Export:
                case PrintActionSelection.Email:
                    format = PrintFormat.PDF;
                    break;
                default:
                    format = PrintFormat.Print;
                    break;
            }
            return format;
        }

        /// <summary>
        /// Matches the callback shape PrintLibUI.CaptureSignature expects for re-running the data
        /// engine on a report after signing.
        /// </summary>
        private bool RunDataEngine(
            [NotNull] ReportDocExt rptDocExt, [CanBeNull] out ParseTemplate resultTemplate) {
            var progressBar = new PrintUIProgressHandler();
            if (Presenter == null) {
                resultTemplate = null;
                return false;
            }
            return PrintLib.RunDataEngine(
                Presenter.EstData, progressBar.PrintUIProgressBarInit, progressBar.PrintUIProgressBarStep,
                progressBar.PrintUIProgressBarClose, false, null, rptDocExt.ReportName, null, false, out resultTemplate, null, null);
        }

        private void CaptureSignature(
            [NotNull] object frmPreview, [NotNull] object projAB) {
            // Nothing to sign unless a preview registered a report name and the view is still
            // initialized.
            if (string.IsNullOrEmpty(_rptName) || Presenter == null) {
                return;
            }
            object rtRec;
            if (!Presenter.GetReportTemplateRecord(_rptName, out rtRec)) {
                return;
            }
            PrintLibUI.CaptureSignature(
                Presenter.EstData, frmPreview as FrmPreview, projAB as ProjAB, rtRec, null,
                RunDataEngine, null, false);
        }

        #region Merge
        private void OnExpandFinished(ReportMacroExpander macro, bool success,
            bool cancelled, PrintActionSelection selection, FloodReportXmlToUpload xmlToUpload) {
            if (macro == null) return;
            if (success && !cancelled) {
                // File names and descriptions are built from the same sequence, so index i of each
                // refers to the same expanded file.
                var fileNames = macro.Expanded.Select(file => file.FileName).ToList();
                var headers = macro.Expanded.Select(file => file.Desc).ToList();
                if (fileNames.Count > 0) {
                    // The first expanded file is treated as the merged result for upload, export
                    // and e-mail; preview and print use the whole list.
                    var mergeFName = fileNames[0];
                    if (selection == PrintActionSelection.Upload) {
                        // Upload claim documents to claims document management
                        var estData = Presenter.EstData;
                        bool hasReg, hasEvvezo;
                        GetActRepBools(Templates, out hasReg, out hasEvvezo);
#if false // 093's PrintClaim (the claims document upload to XactNet) stays out of 093: written against other smart-object and XactNet names.
                        PrintClaim.UploadMergedDocuments(
                            estData, mergeFName, headers[0], Win32Window,
                            new AttachmentsDoc(), hasReg, hasEvvezo, xmlToUpload);
#endif
                    }
                    else if (selection == PrintActionSelection.Export) {
                        string fileName;
                        if (!PrintLibUI.GetFileNameForExport(PrintFormat.PDF, Presenter.EstData.Info.ProjCode,
                                macro.Name, Win32Window, out fileName)) {
                            return;
                        }
                        var srcFile = mergeFName;
                        if (System.IO.File.Exists(srcFile)) {
                            // File.Move fails when the target exists, so an existing export file
                            // is removed first to allow overwrite.
                            if (System.IO.File.Exists(fileName)) {
                                System.IO.File.Delete(fileName);
                            }
                            System.IO.File.Move(srcFile, fileName);
                            System.IO.File.Delete(srcFile);
                        }
                    }
                    else if (selection == PrintActionSelection.Email) {
                        AttachFileToEmail(mergeFName);
                    }
                    else {
                        using (var dlgPreview = new FrmPreview()) {
                            // fill and show file & header list
                            dlgPreview.Init(Presenter.EstData.Xm8State, fileNames, headers, true);
                            if (selection == PrintActionSelection.Preview) {
                                dlgPreview.ShowDialog();
                            }
                            else {
                                dlgPreview.PrintAll(true, false);
                            }
                        }
                    }
                }
            }
            else if (!success) {
                Core.Data.Log.WriteLog(LogLevel.Error, "Failed to expand macro {0}", macro.Name);
            }
            // Runs on every non-null result, including failure and cancel, so the macro's expanded
            // state is released.
            macro.Clear();
        }

        private static bool GetPackagedStockReportName(string packagedString, out string name) {
            var parts = packagedString.Split(':');
            if (parts.Length != 3 || !parts[0].Equals("SR")) {
                name = string.Empty;
                return false;
            }
            name = parts[1];
            return true;
        }

        private static void GetActRepBools(string[] templates, out bool hasReg, out bool hasEvvezo) {
            hasReg = ContainsActivityReport(templates);
            hasEvvezo = ContainsGaltavexActivityReport(templates);
        }

        private static bool ContainsActivityReport(string[] templates) {
            // Matches whole entries only; a packaged entry like "SR:ACTIVITY_REPORT:x" does not
            // count.
            return templates.Any(template => template == "ACTIVITY_REPORT");
        }

        private static bool ContainsGaltavexActivityReport(string[] templates) {
            return templates.Any(template => template == "ACTIVITY_REPORT_EVVEZO");
        }
        #endregion
    }
}
