/*
 * Drives report output from the UI. It obtains a parsed report template, either by running a named
 * template directly or through RunDataEngine, and wraps the result in PrintLibOptions together
 * with preview, printer, error and info callbacks. It then hands those options to the shared print
 * engine, with PrintPreview and PrintToPrinter supplied as handlers the engine can call back.
 * Signature capture reruns the data engine with the signature set on the estimate, optionally
 * under the project's print culture, renders a PDF and attaches it to the project. Culture changes
 * are written both to the state object and to the process-wide current culture, so finally blocks
 * restore them along with the signature.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.Windows.Documents;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.PLAB;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.UI.PrintLib
{
    /// <summary>
    /// Every member is static; any state lives in the estimate, the options object or the culture
    /// globals passed around.
    /// </summary>
    public static class PrintLibUI
    {
        /// <summary>
        /// Used as the engine's ErrorHandler; parents the error box to WindowOwner when it is a
        /// window and otherwise shows it without a parent.
        /// </summary>
        public static void ErrorMessage(string message, PrintLibOptions options)
        {
            var owner = options.WindowOwner as IWin32Window;

            if (owner != null)
            {
                MessageBoxOld.SeriousError(options.WindowOwner as IWin32Window, message);
            }
            else
            {
                MessageBoxOld.SeriousErrorNoParent(message);
            }
        }

        /// <summary>
        /// Used as the engine's InfoHandler; shows an information box using WindowOwner cast to a
        /// window.
        /// </summary>
        public static void InfoMessage(string message, PrintLibOptions options)
        {
            var owner = options.WindowOwner as IWin32Window;

            if (owner != null)
            {
                MessageBoxOld.Info(owner, message);
            }
            else
            {
                MessageBoxOld.Info(owner, message);
            }
        }

        /// <summary>
        /// Renders a named template against the answer object ab. It returns the engine's result
        /// when printing runs, and returns false with a print-failed warning when the template name
        /// is not found or when parsing or printing throws, a user cancel included.
        /// </summary>
        public static bool GenerateReport(IXm8State xm8State, string reportName, AnswerBase ab, PrintFormat format, IWin32Window owner, string fileName, bool showProgressForm, bool isPriceListRpt, string currentUICulture)
        {
            // The using declaration keeps the wait indicator alive until the method returns and
            // disposes it on every exit path.
            using var WaitInd = new WaitIndicator();
            ReportTemplateRec tmp;
            if (xm8State.CoreTables.ReportTemplate.Get(reportName, out tmp))
            {
                var doc = tmp.DocRec.Doc;
                var rpt = new ReportDocExt(doc);
                // Price-list reports are tagged on the definition before parsing and again on the
                // result document after Run, so both input and output carry the PriceList type.
                if (isPriceListRpt)
                {
                    rpt.DefinitionDocType = DefinitionTypeEnum.PriceList;
                }
                var template = new ParseTemplate(ab, rpt, xm8State.CultureCode, currentUICulture);

                // Progress callbacks are wired only when a progress form is wanted, and NoUI is
                // set to the inverse of that flag.
                if (showProgressForm)
                {
                    InitProgressHandler(new PrintUIProgressHandler(), template);
                }

                template.NoUI = !showProgressForm;

                try
                {
                    template.Run();
                    if (isPriceListRpt)
                    {
                        template.ResultDocExt.DefinitionDocType = DefinitionTypeEnum.PriceList;
                    }

                    var options = new PrintLibOptions(new[] { template }, xm8State, currentUICulture)
                    {
                        Format = format,
                        WindowOwner = owner,
                        PreviewHandler = PrintPreview,
                        PrinterHandler = PrintToPrinter,
                        ErrorHandler = ErrorMessage,
                        InfoHandler = InfoMessage,
                    };

                    if (isPriceListRpt)
                    {
                        // Price-list reports turn off the save-as choice offered by the engine.
                        options.SaveAsOption = false;

                    }

                    // The engine's own result is returned directly, so a false result here does
                    // not reach the warning below.
                    return Ixrerio.Rpt.DataParse.PrintLib.RunPrintEngine(options, fileName);
                }
                catch (PrintProgressCanceledException)
                {
                    // Do nothing, its ok...
                }
                catch (Exception ex)
                {
                    // Other failures are only logged, then fall through to the generic warning
                    // shown to the user.
                    Log.LogException(ex);
                    // do not give this information to end users, its just not useful information

                }
            }
            // Reached when the template is missing or any exception was caught, a cancel included.
            MessageBoxOld.Warning(owner, RS.PRINT_UI_PRINT_FAILED);
            return false;
        }

        /// <summary>
        /// Pulls estimates one at a time from getNext until it yields null. It runs the data engine
        /// on each one and prints all resulting templates as a single job.
        /// </summary>
        public static bool GenerateReportMultipleEstimates(GetNextEstimateDelegate getNext, string reportName, PaperOrientation? orientation, bool accumulate, bool showProgressBar, PrintFormat format, IWin32Window win, string printFileName, bool clearPrintFilters, string currentUICulture)
        {
            IXm8State xm8State = null;

            ParseTemplate pt = null;
            List<ParseTemplate> ptList = new List<ParseTemplate>();
            EstData estData = null;
            bool initProgress = true;
            // With a null getNext, estData stays null, the loop is skipped and the method returns
            // false.
            getNext?.Invoke(out estData);

            while (estData != null)
            {
                xm8State = estData.Xm8State;
                var reportOk = true;
                // initProgress is cleared after the first pass, so with three estimates only the
                // first run gets the progress form.
                if (showProgressBar && initProgress)
                {
                    reportOk = RunDataEngine(estData, reportName, orientation, accumulate, true, out pt, currentUICulture, null!);
                }
                else
                {
                    reportOk = RunDataEngine(estData, reportName, orientation, accumulate, false, out pt, currentUICulture, null!);
                }

                if (reportOk && pt != null)
                {
                    ptList.Add(pt);
                }
                else
                {
                    // The first failing estimate ends the whole job; templates already built for
                    // earlier estimates are discarded and nothing is printed.
                    return false;
                }

                getNext?.Invoke(out estData);
                initProgress = false;
            }

            // xm8State holds the state of the last estimate processed, and the combined job is
            // printed under it.
            if (ptList.Count > 0 && xm8State != null)
            {
                var options = new PrintLibOptions(ptList, xm8State, currentUICulture)
                {
                    Format = format,
                    LetterHead = LetterHeadEnum.LetterHead,
                    WindowOwner = win,
                    PreviewHandler = PrintPreview,
                    PrinterHandler = PrintToPrinter,
                    ErrorHandler = ErrorMessage,
                    InfoHandler = InfoMessage
                };

                return Ixrerio.Rpt.DataParse.PrintLib.RunPrintEngine(options, printFileName);
            }

            return false;
        }

        /// <summary>
        /// With clearPrintFilters the estimate's selection, note and line number settings are
        /// forced to print everything and restored afterwards, including when the data engine
        /// fails.
        /// </summary>
        public static bool GenerateReport(EstData estData, string reportName, PaperOrientation? orientation, bool accumulate, bool showProgressBar, PrintFormat format, IWin32Window win, string printFileName, bool clearPrintFilters, string currentUICulture, List<string> restrictedSelections)
        {
            // The snapshot is taken before any flag is touched; the finally block copies the eight
            // changed flags back from it.
            var project_current_settings = new ProjectSetting(estData.Setting);
            if (clearPrintFilters)
            {
                estData.Setting.PrintActivities.Select = false;
                estData.Setting.PrintCategories.CategorySelect = false;
                estData.Setting.CoverageTypes.CoverageSelect = false;
                estData.Setting.PrintFilters.FilterSelected = false;
                estData.Setting.PrintOpts.PTIncludeLINotes = false;
                estData.Setting.PrintOpts.PTIncludeSystemNotes = false;
                estData.Setting.PrintOpts.PTIncludeInternalNotes = false;
                // Every kind of note is switched off while line numbers are switched on.
                estData.Setting.PrintOpts.PTIncludeLineNumbers = true;
            }

            try
            {
                // restrictedSelections are passed to the data engine unchanged.
                var result = RunDataEngine(estData, reportName, orientation, accumulate, showProgressBar, out var pt, currentUICulture, restrictedSelections);

                if (!result || pt == null)
                {
                    // The finally block still runs on this early return, so the settings are
                    // restored.
                    return false;
                }

                // GetSketchImageHandler yields two handlers, one as its return value and one
                // through the out parameter.
                var sketchHandler2 = pt.GetSketchImageHandler(out SketchImageHandler sketchHandler1);

                var options = new PrintLibOptions(new[] { pt }, estData.Xm8State, currentUICulture)
                {
                    Format = format,
                    LetterHead = LetterHeadEnum.LetterHead,
                    WindowOwner = win,
                    PreviewHandler = PrintPreview,
                    PrinterHandler = PrintToPrinter,
                    ErrorHandler = ErrorMessage,
                    InfoHandler = InfoMessage,
                    SketchImageHandler1 = sketchHandler2, // switch them so that sketch handler one is for the primary sketch
                    SketchImageHandler2 = sketchHandler1
                };

                return Ixrerio.Rpt.DataParse.PrintLib.RunPrintEngine(options, printFileName);
            }
            finally
            {
                //Reset print filters if changed
                if (clearPrintFilters)
                {
                    estData.Setting.PrintActivities.Select = project_current_settings.PrintActivities.Select;
                    estData.Setting.PrintCategories.CategorySelect = project_current_settings.PrintCategories.CategorySelect;
                    estData.Setting.CoverageTypes.CoverageSelect = project_current_settings.CoverageTypes.CoverageSelect;
                    estData.Setting.PrintFilters.FilterSelected = project_current_settings.PrintFilters.FilterSelected;
                    estData.Setting.PrintOpts.PTIncludeLINotes = project_current_settings.PrintOpts.PTIncludeLINotes;
                    estData.Setting.PrintOpts.PTIncludeSystemNotes = project_current_settings.PrintOpts.PTIncludeSystemNotes;
                    estData.Setting.PrintOpts.PTIncludeInternalNotes = project_current_settings.PrintOpts.PTIncludeInternalNotes;
                    estData.Setting.PrintOpts.PTIncludeLineNumbers = project_current_settings.PrintOpts.PTIncludeLineNumbers;
                }
            }
        }

        /// <summary>
        /// Does NOT run print engine, exists to reduce dependencies initial call to PrintLib level function
        /// </summary>
        /// <param name="estData"></param>
        /// <param name="reportName"></param>
        /// <param name="orientation"></param>
        /// <param name="accumulate"></param>
        /// <param name="showProgessForm"></param>
        /// <param name="resultTemplate"></param>
        /// <param name="currentUICulture"></param>
        /// <param name="restrictedSelections"></param>
        /// <returns></returns>
        public static bool RunDataEngine(EstData estData, string reportName, PaperOrientation? orientation,
            bool accumulate, bool showProgessForm, out ParseTemplate resultTemplate, string currentUICulture, List<string> restrictedSelections)
        {
            // The two calls differ only in the progress callbacks and in the boolean before
            // accumulate, which is false when callbacks are passed and true when they are null.
            using var WaitInd = new WaitIndicator();
            if (showProgessForm)
            {
                var printProgressBar = new PrintUIProgressHandler();

                return Ixrerio.Rpt.DataParse.PrintLib.RunDataEngine(estData, printProgressBar.PrintUIProgressBarInit,
                    printProgressBar.PrintUIProgressBarStep, printProgressBar.PrintUIProgressBarClose,
                    false, accumulate, reportName, orientation, false, out resultTemplate, 
                    currentUICulture, restrictedSelections);
            }
            return Ixrerio.Rpt.DataParse.PrintLib.RunDataEngine(estData, null!, null!, null!, true, accumulate, reportName, 
                orientation, false, out resultTemplate, currentUICulture, restrictedSelections);
        }

        /// <summary>
        /// Returns null when there is no template or no result document; otherwise it cleans the
        /// result document without progress callbacks and returns the cleaned report.
        /// </summary>
        public static Core.Rpt.Data.Report GetMainResultDoc(ParseTemplate resultTemplate, string cultureCode)
        {
            if (resultTemplate == null || resultTemplate.ResultDocExt == null)
            {
                return null;
            }

            var dataCleaner = new DataCleanerProgressBar(resultTemplate.ResultDocExt, null, null, cultureCode);
            dataCleaner.Clean();
            return dataCleaner.GetReport();
        }

        /// <summary>
        /// The init and step handlers are stored on the template and subscribed to its events,
        /// while the close handler is only stored. A second call on the same template adds the
        /// subscriptions again.
        /// </summary>
        public static void InitProgressHandler(PrintUIProgressHandler progHandle, ParseTemplate pt)
        {
            pt.ProgressInitHandler = progHandle.PrintUIProgressBarInit;
            pt.ProgressInit += pt.ProgressInitHandler;

            pt.ProgressStepHandler = progHandle.PrintUIProgressBarStep;
            pt.ProgressStep += pt.ProgressStepHandler;

            pt.ProgressCloseHandler = progHandle.PrintUIProgressBarClose;
        }

        /// <summary>
        /// Always proposes a PDF name and filter, changing the dialog in place; for example,
        /// reportName "Summary" gives "Summary.pdf".
        /// </summary>
        public static void GetExportFileAttr(string reportName, PrintFormat format, ref SaveFileDialog saveFileDlg)
        {
            string filter;
            string filename = reportName + ".";

            filename += "pdf";
            filter = RS.PRINT_UI_PDF;

            saveFileDlg.FileName = filename;
            saveFileDlg.Filter = filter;
        }

        /// <summary>
        /// Proposes a legalised name from the project code, description and extension, then shows
        /// the save dialog. The extension is appended with no separator: "P1", "Est" and ".pdf"
        /// give "P1_Est.pdf". Cancelling gives false and a null name.
        /// </summary>
        public static bool GetFileNameForExport(PrintFormat format, string projCode, string rptDesc, IWin32Window parent, out string fileName)
        {
            string filter; //Needed for print library call
            string fileExt; //Needed for print library call

            Ixrerio.Rpt.DataParse.PrintLib.GetFormatInformation(format, out filter, out fileExt);

            SaveFileDialog dlg = new()
            {
                //TFS issue #17846, inserted MakeFileNameLegal function.
                FileName = SysFile.MakeFileNameLegal(string.Format("{0}_{1}{2}", projCode, rptDesc, fileExt)),
                Filter = filter
            };

            if (WrappedFileDialog.ShowModal(parent, dlg) == DialogResult.OK)
            {
                fileName = dlg.FileName;
                // Any existing file at the chosen path is deleted up front; if that delete fails,
                // the file is reported as in use and false is returned.
                if (SysFile.SafeDeleteFile(fileName) == SysFile.SafeDeleteFileStatus.Failed)
                {
                    MessageBoxOld.Info(parent, RS.DATA_TRANS_ITEM_IN_USE(fileName));
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                fileName = null;
                return false;
            }
        }

        public static void DirectPrintFromString(string str, IXm8State xm8State, string currentUICulture)
        {
            // The report name defaults to "Document".
            DirectPrintFromString(str, xm8State, "Document", currentUICulture);
        }

        /// <summary>
        /// Builds an in-memory portrait template with margins of 0.25 and a single BODY section.
        /// The section holds one text token of width 7.0 whose current value is the given string.
        /// The template is cleaned into a report and sent straight to the printer handler without a
        /// preview.
        /// </summary>
        public static void DirectPrintFromString(string str, IXm8State xm8State, string reportName, string currentUICulture)
        {
            var doc = new ReportDocExt();

            doc.CreateTemplateDoc(reportName, reportName, false, false, false, 0.25f, 0.25f, 0.25f, 0.25f,
                PaperOrientation.Portrait, Core.Data.LetterHeadEnum.LetterHead, 0, XWDateTime.MinValue);

            var head = doc.Doc.HeadElement;

            var sec = new Section { Name = "BODY" };

            var node = doc.FillNodeFromSection(sec);
            head.AppendChild(node);

            var tokenNode = doc.Doc.CreateElement(ReportDoc.ELE_TOKEN);
            var textToken = new TextToken { Width = 7.0f };

            doc.FillNodeFromToken(tokenNode, textToken);
            tokenNode.WriteAttribute(ReportDoc.ATTR_CURRENT_VALUE, str);
            node.AppendChild(tokenNode);
            var rec = new DataCleaner(doc, "");

            var report = rec.GetReport();
            var options = new PrintLibOptions(currentUICulture)
            {
                Format = PrintFormat.Print,
                Culture = xm8State.Translator.Culture,
                ProfileCode = xm8State.ProfileCode,
                Xm8State = xm8State,
                PrinterHandler = PrintToPrinter
            };

            // A finished report is supplied through CompleteReports and rendered with
            // RenderReports rather than RunPrintEngine, so no ParseTemplate is involved.
            options.CompleteReports.Add(report);
            Ixrerio.Rpt.DataParse.PrintLib.RenderReports(options);
        }

        /// <summary>
        /// Used to generate print Preview of PrintOptions-class
        /// </summary>
        /// <param name="options"></param>
        public static void PrintPreview(PrintLibOptions options)
        {
            // The signature button is wired only when state, a signature handler, a profile code
            // and the signature-capture feature are all present and at least one complete report
            // has a signature. The first template's answer object, if it is a ProjAB, scopes the
            // signature.
            IWin32Window? parent = options.WindowOwner as IWin32Window;
            using (var frmPreview1 = new FrmPreview())
            {
                //check if the viewer supports adding Signature Button
                if (options.Xm8State != null && options.SignatureHandler != null && !string.IsNullOrEmpty(options.Xm8State.ProfileCode)
                    && options.Xm8State.IsAvailable(AvailableEnum.SignatureCapture))
                {
                    // is there a template that requires signing?
                    var reports = options.CompleteReports;
                    foreach (var report in reports)
                    {
                        if (report.HasSignature)
                        {
                            // we need the agent's signature so set the projab that will let us filter
                            // first assume that all the reports in the packet are from the same report definition
                            // even if they're not they should get an agent from the same office 
                            if (options.ResultTemplates.Count > 0)
                            {
                                frmPreview1.ProjAbForSignature = options.ResultTemplates[0].AB as ProjAB;
                            }
                            // The break means the handler is subscribed once, even when several
                            // reports carry signatures.
                            frmPreview1.SignatureClick += options.SignatureHandler;
                            break;
                        }
                    }
                }

                frmPreview1.Init(options.Xm8State, options.PrintFile, options.ReportDesc, options.SaveAsOption);
                if (options.SentToPrinterHandler != null)
                {
                    frmPreview1.SentToPrinter += options.SentToPrinterHandler;
                }
                // The preview is modal; PrintFile is deleted only after the form is closed and
                // disposed.
                frmPreview1.ShowDialog(parent);
            }
            SysFile.SafeDeleteFile(options.PrintFile);
        }

        /// <summary>
        /// Prints the PDF at PrintFile. When options already hold settings, it prints without a
        /// dialog; otherwise it shows the print dialog, stores the chosen settings back into
        /// options for later calls, prints and notifies SentToPrinterHandler. The PDF is closed and
        /// the file deleted in every case.
        /// </summary>
        public static bool PrintToPrinter(PrintLibOptions options)
        {
            var pdfDocument1 = new TallComponents.PDF.Document();
            try
            {
                //open the pdf document
                pdfDocument1.Open(options.PrintFile);

                //use this PrintSettings object(printing settings and page to print)
                var printSettings = options.PrintSettings as PrintSettingsWrapper;
                // The existing controller is wrapped in a status dialog only if it is not one
                // already, so repeated calls do not nest wrappers.
                if (printSettings != null && printSettings.PrintSettings != null)
                {
                    // always need a status dialog
                    if (!(printSettings.PrintSettings.PrintController is PrintControllerWithStatusDialog))
                        printSettings.PrintSettings.PrintController = new PrintControllerWithStatusDialog(printSettings.PrintSettings.PrintController);
                    if (printSettings.DisablePageRange)
                    {
                        MiscPrint.ForceAllPagesToPrint(printSettings.PrintSettings, pdfDocument1);
                    }
                    pdfDocument1.Print(printSettings.PrintSettings);
                }
                else
                {
                    // Cancelling the dialog returns false, and the finally block still deletes the
                    // file.
                    if (MiscPrint.LaunchPrintDialog(options.Xm8State, pdfDocument1, -1, ref printSettings) == false)
                    {
                        return false;
                    }
                    // On the dialog path the controller is wrapped unconditionally.
                    printSettings.PrintSettings.PrintController = new PrintControllerWithStatusDialog(printSettings.PrintSettings.PrintController);
                    options.PrintSettings = printSettings;

                    if (printSettings.DisablePageRange)
                    {
                        MiscPrint.ForceAllPagesToPrint(printSettings.PrintSettings, pdfDocument1);
                    }

                    pdfDocument1.Print(printSettings.PrintSettings);
                    // The sent-to-printer callback fires only on this dialog path, never when
                    // stored settings are reused.
                    options.SentToPrinterHandler?.Invoke(new List<string> { options.PrintFile });
                }
                return true;
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                // Only Win32 errors are reported through ErrorHandler; other exceptions propagate
                // after the finally block runs.
                options.ErrorHandler(Core.Data.Res.RS.WIN_PRINT_ERROR(e.Message), options);
                return false;
            }
            finally
            {
                //Close this document
                pdfDocument1.Close();
                SysFile.SafeDeleteFile(options.PrintFile);
            }
        }

        /// <summary>
        /// Accepts an untyped record and acts only when it is a ReportTemplateRec with a document;
        /// anything else is ignored without a message.
        /// </summary>
        public static void CaptureSignature([NotNull] EstData estData, FrmPreview? frmPreview, ProjAB? projAB,
            [CanBeNull] object templateRec, IWin32Window owner, [NotNull] RunDataEngineHandler runDataEngine,
            [CanBeNull] RefreshAttachedDocsEventHandler refreshAttachedDocs, bool usePrintCulture)
        {
            if (templateRec != null)
            {
                if (templateRec is ReportTemplateRec templateRec_ && templateRec_.DocRec != null)
                {
                    CaptureSignature(estData, frmPreview!, projAB, new ReportDocExt(templateRec_.DocRec.Doc),
                        owner, runDataEngine, refreshAttachedDocs, usePrintCulture);
                }
            }
        }

        public static void CaptureSignature([NotNull] EstData estData, FrmPreview? frmPreview, ProjAB? projAB,
            [NotNull] ReportDocExt rptDocExt, IWin32Window owner, [NotNull] RunDataEngineHandler runDataEngine,
            [CanBeNull] RefreshAttachedDocsEventHandler refreshAttachedDocs, bool usePrintCulture)
        {
            // The dialog works through the presenter, and the signature is applied only when the
            // presenter reports changed data, so cancelling leaves the estimate untouched.
            var model = new InsuredSignatureCaptureModel(estData);
            var presenter = new InsuredSignatureCaptureDialogPresenter(model);
            var dialog = new InsuredSignatureCaptureView();
            dialog.ShowDialog(presenter);
            if (presenter.DataChanged)
            {
                HandleSignatureCaptured(estData, model.SignatureData, frmPreview!, rptDocExt, owner, runDataEngine, refreshAttachedDocs, usePrintCulture);
            }
        }

        /// <summary>
        /// Puts the signature on the estimate, rebuilds the report, renders a temporary PDF, shows
        /// it in the preview if there is one, attaches it to the project, and otherwise deletes it
        /// afterwards. The signature is always cleared at the end.
        /// </summary>
        private static void HandleSignatureCaptured([NotNull] EstData estData, SignatureData signatureData,
            FrmPreview? frmPreview, [NotNull] ReportDocExt rptDocExt, IWin32Window owner,
            [NotNull] RunDataEngineHandler runDataEngine,
            [CanBeNull] RefreshAttachedDocsEventHandler refreshAttachedDocs, bool usePrintCulture)
        {
            // The signature is set before the data engine runs so the rebuilt report can include
            // it; the finally block clears it again.
            estData.SignatureData = signatureData;
            // Captures the UI culture before any switch to the print culture, so it can be
            // restored at the end.
            var currentUICulture = Cultures.Current;

            try
            {
                if (usePrintCulture)
                {
                    SetPrintCulture(estData);
                }

                ParseTemplate resultTemplate;

                // runDataEngine is the caller's callback. A false result just returns, and the
                // finally block still clears the signature and restores the culture.
                if (!runDataEngine(rptDocExt, out resultTemplate))
                {
                    return;
                }

                //TFS issue #10883, make sure that the sig report is not added to audit log, this flag
                //lets the datacleaner know it should not audit it.
                ApplicationData.Collect = true;

                // currentUICulture is the culture from before the print-culture switch, not the
                // print culture.
                var options = new PrintLibOptions(new[] { resultTemplate }, estData.Xm8State, currentUICulture)
                {
                    Format = PrintFormat.PDF,
                    WindowOwner = owner,
                    LetterHead = rptDocExt.GetLetterHead(),
                    PreviewHandler = PrintPreview,
                    PrinterHandler = PrintToPrinter,
                    ErrorHandler = ErrorMessage,
                    InfoHandler = InfoMessage
                };
                // The PDF is rendered to a fresh temp file given a .pdf extension.
                var fileName = System.IO.Path.ChangeExtension(Paths.GetTempFilename(), ".pdf");
                const string AttachFormatStr = "SIGNED_RPT_NAME";

                // The looked-up format gets the report description as {0}, then ".pdf" is
                // appended; for a format such as "Signed {0}" and description "Estimate", the name
                // becomes "Signed Estimate.pdf".
                var attachFormat = RC.GetStr(AttachFormatStr);

                if (Ixrerio.Rpt.DataParse.PrintLib.RunPrintEngine(options, fileName))
                {
                    // The audit entry is written only when rendering succeeds.
                    estData.ProjectAuditTrail(AuditType.SignatureCaptured, options.ReportDesc, "", "", "");

                    if (frmPreview != null)
                    {
                        frmPreview.CloseCurrentPdfAndLoadNewPdf(fileName, options.ReportDesc);
                    }

                    var pdfFileName = string.Concat(string.Format(attachFormat, options.ReportDesc), ".pdf");
                    if (pdfFileName != null)
                    {
                        //TFS issue #17846, inserted MakeFileNameLegal function.
                        var tempFilename = SysFile.MakeFileNameLegal(pdfFileName);

                        // handling signatures Issue#9809
                        if (estData.AttachedDocs.Add(fileName, tempFilename, false, out var ai, out var msg))
                        {
                            if (refreshAttachedDocs != null)
                            {
                                refreshAttachedDocs();
                            }
                        }
                    }

                    // The temp PDF is kept when a preview form has loaded it and is deleted
                    // otherwise.
                    if (frmPreview == null && fileName != null)
                    {
                        SysFile.SafeDeleteFile(fileName);
                    }
                }
            }

            catch (ApplicationException ex)
            {
                // this might get really messy, what if the current report was okay???
                // hopefully the best thing to do is restore whatever culture we had when we entered this function, and then all will be okay
                HandleReportError(ex, currentUICulture, estData, owner);
            }
            finally
            {
                // This runs after success, after an early return and after a handled
                // ApplicationException; other exception types pass through but still clear the
                // signature and restore the culture.
                estData.SignatureData = null;
                if (usePrintCulture)
                {
                    SetCulture(estData, currentUICulture);
                }
            }
        }

        /// <summary>
        /// set the culture for printing,
        /// </summary>
        /// <param name="estData"></param>
        /// <returns>the culture that we are setting if the project's default print culture does not match, other wise the culture we are already using</returns>
        public static string SetPrintCulture([NotNull] EstData estData)
        {
            // Reads the project's print culture and normalises any English-US variant to "en-US"
            // before applying it.
            var newCulture = estData.Setting.PrintOpts.PrintCulture;

            if (SysLang.IsEnglishUS(newCulture))
            {
                newCulture = "en-US"; //must be in this format for time and dates printing
            }
            SetCulture(estData, newCulture);

            return newCulture;
        }

        public static void SetCulture([NotNull] EstData estData, string culture)
        {
            // The state's culture code and the process-wide culture are changed together; callers
            // undo a switch by calling this again with the saved culture.
            estData.Xm8State.CultureCode = culture;
            Cultures.Current = culture;
        }

        public static void HandleReportError(ApplicationException ex, string uiCulture, [NotNull] EstData estData, IWin32Window owner)
        {
            // The culture is restored first, then the failure box is shown unless the exception is
            // a user cancel.
            SetCulture(estData, uiCulture);

            if (!(ex is PrintProgressCanceledException))
            {
                MessageBoxOld.SeriousError(owner, RS.PRINT_UI_PRINT_FAILED);
            }
        }

        /// <summary>
        /// Called repeatedly; setting estData to null ends the multi-estimate loop.
        /// </summary>
        public delegate void GetNextEstimateDelegate(out EstData estData);

        /// <summary>
        /// Supplied by callers of CaptureSignature to rebuild the report from a template document;
        /// a false result stops the signed-PDF step.
        /// </summary>
        public delegate bool RunDataEngineHandler(ReportDocExt rptDocExt, out ParseTemplate resultTemplate);

        /// <summary>
        /// Invoked after a signed PDF has been attached to the project.
        /// </summary>
        public delegate void RefreshAttachedDocsEventHandler();

    }
}
