using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Rpt.Print;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi.CustomForms;
using Ixrerio.Busi.Email;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ThirdParty;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Print.Model;
using Ixrerio.Rpt.DataParse;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Jalterel.Core.Report.Print;
using Jalterel.Core.ThirdParty;

namespace Ixrerio.MP.Print.Presenter
{
    /// <summary>
    /// Presenter for the admin reports print page.
    /// </summary>
    public class AdmReportPresenter : Core.Sys.Windows.Presenter<AdmReportModel>, IPrintPresenter, IMailParamsFactory
    {
        #region Private Fields

        private bool _isMergeEnabled;
        private MergeOptions _mergeOption;

        #endregion Private Fields

        public AdmReportPresenter(AdmReportModel model)
            : base(model)
        {
            ReportSmartListPresenter = new AdmReportSmartListPresenter(_model.ReportSmartListModel)
            {
                SelectionChanged = SmartListSelectionChanged
            };
            ReportSmartListPresenter.UploadAdmReport += UploadAdmReport;
            HiddenPrintButtons = new List<PrintFormPresenter.PrintButtons> { PrintFormPresenter.PrintButtons.EmailList, PrintFormPresenter.PrintButtons.ExportList };
            // Attach each is the default merge option; _mergeOption already starts as AttachEach,
            // so this only raises the change notifications.
            AttachEach = true;
        }

        private void SmartListSelectionChanged(object sender, EventArgs eventArgs)
        {
            List<AdmReportSLRow> selectedRows = ReportSmartListPresenter.GetSelectedRows();
            bool singleRow;
            // The Open button is enabled only for one selected row of TAG, SF_PURCHASE_ORDER or
            // 48_HR_INSPECTION.
            if (selectedRows.Count > 0 && selectedRows.Count == 1)
            {
                string rptName = selectedRows[0].Name;
                singleRow = rptName == "TAG"
                    || rptName == "SF_PURCHASE_ORDER"
                    || rptName == "48_HR_INSPECTION";
            }
            else
            {
                singleRow = false;
            }

            bool multipleRows = selectedRows.Count > 1;

            // Merge options apply only with more than one row; View is allowed only for zero or
            // one row.
            IsMergeEnabled = multipleRows;
            ViewButton.IsEnabled = !multipleRows;
            ReportSmartListPresenter.SlPresenter.OpenButton.IsEnabled = singleRow;
        }

        #region Events

        /// <summary>
        /// Occurs when a warning is encountered.
        /// </summary>
        public event Action<string> ShowWarning;

        /// <summary>
        /// Occurs when tag report is ready to print
        /// </summary>
        public event Action<PrintFormat, string> PrintTagReport;

        /// <summary>
        /// Occurs when SetupPrintSettings() should be run.
        /// </summary>
        public event Action<PrintFormat, int> SetupPrintSettingsWrapper;

        /// <summary>
        /// Occurs when CleanUpPrintSettings() should be run.
        /// </summary>
        public event Action CleanUpPrintSettingsWrapper;

        /// <summary>
        /// Occurs when print procedure should be attached to progress eventHandler
        /// </summary>
        public event Action<ParseTemplate> AttachProgressHandlers;

        /// <summary>
        /// Occurs when print procedure should be detached to progress eventHandler
        /// </summary>
        public event Action<ParseTemplate> DetachProgressHandlers;

        /// <summary>
        /// Occurs when the print library options should be obtained.
        /// </summary>
        public event Func<PrintFormat, bool, ParseTemplate, string, string, bool, PrintLibOptions> GetPrintLibOptions;

        /// <summary>
        /// Occurs when GetFileNames should be obtained.
        /// </summary>
        public event Func<string[], Dictionary<string, string>, string[]> GetFileNames;

        /// <summary>
        /// Occurs when the extracted files should be exported.
        /// </summary>
        public event Action<string[]> ExportFiles;

        /// <summary>
        /// Refresh XN Console
        /// </summary>
        public event Action RefreshXactnet;

        #endregion Events

        #region Public Methods

        public void SetPrintButtonsEnabled()
        {
        }

        #region Galtavex specific

        /// <summary>
        /// Galtavex group needs to have their pdfs sorted in a specific order.
        /// In some cases not all eligible reports will be selected.
        /// So we want to put all the selected reports in the correct order.
        /// Example, if FINAL_REPORT, BILLING_SHEET (fake name), PROPOSAL are selected out of FINAL_REPORT, FINAL_DRAFT,"BILLING_SHEET, PROPOSAL, INVOICE
        /// The resulting report array should be BILLING_SHEET, FINAL_REPORT, PROPOSAL.
        /// It does not matter where the other reports are listed, as long as we put the items in there intended order.
        /// </summary>
        /// <param name="reportTemplates">reports to sort in order. values are report names not desc</param>
        private void SortGaltavexPDF(string[] reportTemplates)
        {
            string finalDraftName;
            // The final draft entry comes from the estimate's profile, so its position in this
            // order follows whatever name that profile yields.
            string[] orderedIncludedPDFs =
            {
                "BILLING_SHEET_EVVEZO","TE_ITEM_EVVEZO","APPRAISAL_PLUS_EVVEZO","APPRAISAL_RECAP_EVVEZO",
                "NARRATIVE","PROGRESS_REPORT_EVVEZO","PROPERTY_TRANS_EVVEZO",
                "NOTICE_OF_LOSS_PDFM","PRELIMINARY_REPORT_PDFM","CAUSE_OF_LOSS","BUILDING_WORKSHEET_PDFM","CONTENTS_WORKSHEET_PDFM",
                "FINAL_REPORT", "STATEMENT_OF_LOSS",
                 //to get the dynamic FINAL_DRAFT statement for each state to order correctly
                Ixrerio.Rpt.DataParse.ReportUtils.GetFinalDraftName(EstData.Xm8State, EstData.EstimateDoc.Info.ProfileCode, out finalDraftName),
                "PHOTO_SHEET","ADDL_LIVING_EXP_EVVEZO","CONTACT_LETTER_EVVEZO", //these are specifically a PDF in the orderd list but doesn't exist in the employee settings list, need to sort manually
                "ACV_PROOF_OF_LOSS_EVVEZO","RCV_PROOF_OF_LOSS_EVVEZO"
            };

            int placeToInsert = 0;
            // Selection sort into the fixed order: each known name found at or after placeToInsert
            // is swapped into that slot, so matched reports form a prefix in list order. Example:
            // selected {FINAL_REPORT, X, BILLING_SHEET_EVVEZO} becomes {BILLING_SHEET_EVVEZO,
            // FINAL_REPORT, X}. Names not in the ordered list keep no particular order.
            for (int ord = 0, lenOrd = orderedIncludedPDFs.Length; ord < lenOrd; ord++)
            {
                // Scanning starts at placeToInsert so slots already fixed are never revisited;
                // only the first match per ordered name is moved, so a duplicate name stays in the
                // unordered tail.
                for (int report = placeToInsert, lenRep = reportTemplates.Length; report < lenRep; report++)
                {
                    if (reportTemplates[report] == orderedIncludedPDFs[ord])
                    {
                        SwapValues(reportTemplates, report, placeToInsert);
                        placeToInsert++;
                        break;
                    }
                }
            }
        }

        private static void SwapValues(string[] list, int a, int b)
        {
            string temp = list[a];
            list[a] = list[b];
            list[b] = temp;
        }

        #endregion Galtavex specific

        /// <summary>
        /// Runs report logic for each item in the smart list
        /// </summary>
        public bool OnPrint(PrintFormat format)
        {
            var reports = ReportSmartListPresenter.GetSelectedRows();
          
            if (reports.Count < 1)
                return false;

            Action<PrintFormat, int> setupPrintSettings = SetupPrintSettingsWrapper;

            if (setupPrintSettings == null)
                return false;

            setupPrintSettings(format, reports.Count);

            foreach (var adm in reports)
            {
                //get report name
                var report = adm.Name;
                //get report description
                var desc = adm.Desc;

                //Logic for appraisal PDF. Make sure this report is Not for 3rd party losses
                if (report == "APPRAISAL_PLUS_EVVEZO" || report == "APPRAISAL_RECAP_EVVEZO")
                {
                    // A claimant name marks a third-party loss, which the appraisal reports do not
                    // support; the report is skipped and the rest continue.
                    if (EstData.EstimateDoc.Contacts.Claimant.Name.Length > 0)
                    {
                        ShowMessageBox(MessageType.Info, RS.APPRAISAL_RPT_NOT_FOR_3RD_PARTY_LOSSES(desc));
                        continue;
                    }

                    //Ensure this report is not for commercial policies with multiple buildings
                    var covLoss = EstData.EstimateDoc.Adm.CoverageLossInfo;

                    if (covLoss.IsCommercialTypePolicy() && covLoss.Coverages.MoreThanOneStructuralType())
                    {
                        ShowMessageBox(MessageType.Info, RS.APPRAISAL_RPT_NOT_FOR_MULT_BUILDINGS(desc));
                        continue;
                    }

                    string causeOfLoss, exclusions, salvage, otherInsurance;
                    //Check if appraisal report requirements are satisfied
                    if (report == "APPRAISAL_PLUS_EVVEZO")
                    {
                        AppraisalPlusDoc appraisalPlus = EstData.EstimateDoc.ClaimInfo.AppraisalPlus;
                        causeOfLoss = appraisalPlus.CauseOfLoss;
                        exclusions = appraisalPlus.Exclusions;
                        salvage = appraisalPlus.Salvage;
                        otherInsurance = appraisalPlus.OtherInsurance;
                    }
                    else
                    {
                        AppraisalRecapDoc appraisalRecap = EstData.EstimateDoc.ClaimInfo.AppraisalRecap;
                        causeOfLoss = appraisalRecap.CauseOfLoss;
                        exclusions = appraisalRecap.Exclusions;
                        salvage = appraisalRecap.Salvage;
                        // Appraisal Recap has no other-insurance field, so a non-empty placeholder
                        // keeps AppraisalHelper from listing it as missing.
                        otherInsurance = " ";
                    }

                    string reason;
                    if (!AppraisalHelper(causeOfLoss, exclusions, salvage, otherInsurance, out reason))
                    {
                        var showWarning = ShowWarning;
                        if (showWarning != null) showWarning(reason);
                        continue;
                    }
                }

                if (report == "TAG")
                {
                    // TAG is printed by the view through this event instead of the print engine; a
                    // null path means print, not save to file.
                    PrintTagReport?.Invoke(format, null);
                    continue;
                }

                #region std print

                try
                {
                    var onLibOptions = GetPrintLibOptions;
                    if ( onLibOptions == null )
                        continue;

                    ParseTemplate template;
                    if (!RunDataEngine(report, out template))
                        continue;

                    //Check if this is a multi-page payment invoice and use landscape format if so
                    var addPaymentInvoiceRec = 
                        (format == PrintFormat.PDF)
                        && EstData.Xm8State.IsAvailable(AvailableEnum.PaymentInvoice);

                    PrintLib.RunPrintEngine(
                                onLibOptions(
                                    format, 
                                    addPaymentInvoiceRec, 
                                    template, 
                                    null, 
                                    report, 
                                    true
                                ), 
                                string.Empty
                         );
                }
                catch (ApplicationException failedEx)
                {
                    // A user cancel is silent; any other ApplicationException shows a failure
                    // message and the loop continues with the next report.
                    if (!(failedEx is PrintProgressCanceledException))
                    {
                        ShowMessageBox(MessageType.Info, Jalterel.Core.ResourceStrings.Data.RS.PRINT_UI_PRINT_FAILED);
                    }
                }
                #endregion std print
            }

            // Runs only when the loop finishes; an exception other than ApplicationException skips
            // this cleanup.
            CleanUpPrintSettingsWrapper?.Invoke();
            return true;
        }

        public Result<MailParams> MakeMailParams()
        {
            // Preset to failure so that if the extraction never calls back synchronously, the
            // caller sees a failed result rather than null.
            Result<MailParams> mailParamsResult = Result<MailParams>.Fail("Something failed in the async.");
            ExtractSelectedReports(exportedFiles =>
            {
                SystemSettingsDoc settings = EstData.Xm8State.SystemSettings;
                // An empty default title falls back to "Jalterel: " plus the project code.
                string emailTitle = settings.EmailDefaultTitle.Length == 0
                                    ? ("Jalterel: " + EstData.EstimateDoc.Info.ProjCode)
                                    : settings.EmailDefaultTitle;

                var mailParams = new MailParams
                {
                    Attachments = exportedFiles,
                    Subject = emailTitle,
                    EmailText = settings.EmailDefaultText,
                    UseOutlook = !settings.NoEmailSignature
                };

                if (settings.UseInsuredEmail)
                    mailParams.ToAddresses = new[] { EstData.EstimateDoc.Contacts.Client.ContactMethods.Email.Address };

                mailParamsResult = Result<MailParams>.OK(mailParams);
            });
            return mailParamsResult;
        }

        public void OnExport()
        {
            ExtractSelectedReports(DoExportFiles);
        }

        /// <summary>
        /// Handler for upload button click 
        /// </summary>
        public void OnUpload()
        {
            var reportList = ReportSmartListPresenter.GetSelectedRows();

            if (reportList.Count == 0)
                return;

            // Uploading requires an XactNet transaction ID unless the estimate is an assignment.
            if (EstData.EstimateDoc.XNetInfo.TransactionID.Length == 0 && !EstData.EstimateDoc.Info.IsAsgn)
            {
                ShowMessageBox(
                    MessageType.Error,
                    RS.PRINT_UI_UPLOAD_ERR_MSG,
                    null);
                return;
            }
            // Count is used only to force every row through UploadAdmReport; the results are
            // ignored, and each failure shows its own message.
            reportList.Count(row => UploadAdmReport(row.Name, EstData, null));

            //Put this in because when uploading reports in the console, I needed to refresh the console for them to show
            Action refreshXactnet = RefreshXactnet;
            if (refreshXactnet != null) refreshXactnet();
        }

        /// <summary>
        /// Just uploads a report based on report Name and EstData passed into method
        /// </summary>
        private bool UploadAdmReport(string reportName, [NotNull]EstData estData, string currentUICulture)
        {
            IReportTemplate tempTable = EstData.Xm8Tables.Core.ReportTemplate;
            string[] processes;
            // The template row is locked for the whole render; every exit path below unlocks it
            // before returning, and the unlock comes before uploading the temp file.
            if (tempTable.Lock(reportName, LockTypeEnum.Normal, null, out processes))
            {
                string tempFileReport = Paths.GetTempFilename();
                if (reportName == "TAG")
                {
                    PrintTagReport?.Invoke(PrintFormat.File, tempFileReport);
                }
                else
                {
                    try
                    {
                        ParseTemplate template;
                        if (!RunDataEngine(reportName, out template))
                        {
                            tempTable.Unlock(reportName);
                            return false;
                        }

                        var onLibOptions = GetPrintLibOptions;
                        if (onLibOptions == null)
                        {
                            tempTable.Unlock(reportName);
                            return false;
                        }

                        if (!PrintLib.RunPrintEngine(
                                    onLibOptions(
                                        PrintFormat.File, 
                                        false, 
                                        template, 
                                        currentUICulture, 
                                        null, 
                                        false
                                    ),
                                    tempFileReport
                             ))
                        {
                            tempTable.Unlock(reportName);
                            return false;
                        }
                    }
                    catch (ApplicationException failedEx)
                    {
                        if (!(failedEx is PrintProgressCanceledException))
                        {
                            ShowMessageBox(MessageType.Warning, Jalterel.Core.ResourceStrings.Data.RS.PRINT_UI_PRINT_FAILED, null);
                        }
                        tempTable.Unlock(reportName);
                        return false;
                    }
                }

                tempTable.Unlock(reportName);

                string resultMessage;
                // Only .pdf is passed as the extension, including for the TAG report written by
                // the PrintTagReport handler.
                if (estData.UploadDocument(tempFileReport, reportName, null, ".pdf", true, null, "AR", "Admin Report", out resultMessage))
                {
                    return true;
                }

                ShowMessageBox(MessageType.Info, resultMessage);
                return false;
            }
            // A lock failure reports the report name; processes holding the lock are not shown.
            ShowMessageBox(MessageType.Error, RS.PRINT_UI_LOCKING_ERROR(reportName));
            return false;
        }

        public void CleanUp()
        {
            // Unsubscribes the handler added in the constructor, so the list presenter no longer
            // keeps this presenter alive.
            if (ReportSmartListPresenter != null)
                ReportSmartListPresenter.UploadAdmReport -= UploadAdmReport;
        }

        #endregion Public Methods

        #region Private Methods

        private void UpdateMergeOptions()
        {
            OnChange(() => AttachEach);
            OnChange(() => MergeToPdf);
            OnChange(() => ZipReports);
        }

        public bool GetReportTemplateRec( string report, out ReportTemplateRec rec )
        {
            return EstData.Xm8State.CoreTables.ReportTemplate.Get(report, out rec);
        }

        /// <summary>
        /// Checks if the appraisal reports can be printed yet (they need extra fields filled in)
        /// </summary>
        private bool AppraisalHelper(string causeOfLoss, string exclusions, string salvage, string otherInsurance, out string reason)
        {
            reason = null;

            bool result = true;

            List<string> missingItems = new List<string>();
            if (string.IsNullOrEmpty(causeOfLoss))
            {
                missingItems.Add(RS.XC_CM_APP_PLUS_APPARENT_COL);
                result = false;
            }

            if (string.IsNullOrEmpty(exclusions))
            {
                missingItems.Add(RS.XC_CM_APP_PLUS_ITEMS_EXCLUDE);
                result = false;
            }

            if (string.IsNullOrEmpty(salvage))
            {
                missingItems.Add(RS.XC_CM_APP_PLUS_SALVAGE_SUBROG);
                result = false;
            }

            if (string.IsNullOrEmpty(otherInsurance))
            {
                missingItems.Add(RS.XC_CM_APP_PLUS_OTHER_INS);
                result = false;
            }

            if (!result)
            {
                StringBuilder stringBuilder = new StringBuilder(RS.XC_CM_PRINT_REQ_FIELDS_MISSING + " (");
                foreach (string s in missingItems)
                {
                    stringBuilder.Append(s);
                    stringBuilder.Append(", ");
                }
                // Trims the trailing ", " left by the loop. Example: two missing items give "...
                // (A, B)".
                reason = stringBuilder.ToString().TrimEnd(',', ' ') + ")";
            }

            return result;
        }

        #region Run Data Engine

        public bool RunDataEngine(string report, out ParseTemplate template)
        {
            template = null;

            ReportTemplateRec rec;

            return GetReportTemplateRec(report, out rec) && RunDataEngine(rec, out template);
        }

        public bool RunDataEngine(ReportTemplateRec rec, out ParseTemplate template)
        {
            template = null;

            // Made from the estimate data in the estimate's culture, as the estimate-report tab makes its templates.
            return RunTemplateDataEngine(rec.Name, EstData, () => new ParseTemplate(EstData, new ReportDocExt(rec.DocRec.Doc), true, null), out template) && template != null;
        }
        
        public bool RunTemplateDataEngine(string reportName, EstData estData, Func<ParseTemplate> getParser, out ParseTemplate template)
        {
            if (estData == null)
            {
                // ShowWarning is invoked without a null check here, unlike in OnPrint.
                ShowWarning(RS.PRINT_UI_ERROR_LOADING_EST_DATA);
                template = null;
                return false;
            }

            template = getParser();
            // The parser is built before the appraisal check, so a refused report still returns a
            // non-null template with false.
            if (!CanPrintReport(reportName, estData))
                return false;

            AttachProgressHandlers?.Invoke(template);

            template.Run();

            DetachProgressHandlers?.Invoke(template);            

            return true;
        }

        /// <summary>
        /// This function checks to see if an appraisal is missing any info. If it is, we notify the user.
        /// </summary>
        private bool CanPrintReport(string report, EstData estData)
        {
            //Check if appraisal report requirements are satisfied
            if (report == "APPRAISAL_PLUS_EVVEZO" || report == "APPRAISAL_RECAP_EVVEZO")
            {
                string reportName;
                bool emptyField;
                if (report == "APPRAISAL_PLUS_EVVEZO")
                {
                    AppraisalPlusDoc appraisalPlus = estData.EstimateDoc.ClaimInfo.AppraisalPlus;
                    reportName = RS.XC_CM_PRINT_APP_PLUS;
                    emptyField = appraisalPlus.CauseOfLoss.Length == 0 
                                || appraisalPlus.Exclusions.Length == 0
                                || appraisalPlus.Salvage.Length == 0 
                                || appraisalPlus.OtherInsurance.Length == 0;
                }
                else
                {
                    AppraisalRecapDoc appraisalRecap = estData.EstimateDoc.ClaimInfo.AppraisalRecap;
                    reportName = RS.XC_CM_PRINT_APP_RECAP;
                    emptyField = appraisalRecap.CauseOfLoss.Length == 0 
                                || appraisalRecap.Exclusions.Length == 0
                                || appraisalRecap.Salvage.Length == 0;
                }

                var covLoss = estData.EstimateDoc.Adm.CoverageLossInfo;

                if (covLoss.IsCommercialTypePolicy() && covLoss.Coverages.MoreThanOneStructuralType())
                {
                    ShowWarning(RS.APPRAISAL_RPT_NOT_FOR_MULT_BUILDINGS(reportName));
                    return false;
                }

                if (emptyField)
                {
                    ShowWarning(RS.XC_CM_PRINT_REQ_FIELDS_MISSING);
                    return false;
                }
            }
            return true;
        }

        #endregion Run Data Engine

        private void ExtractSelectedReports(Action<string[]> onComplete)
        {
            string[] reports;
            Dictionary<string, string> fileNames = GetPrintFiles(out reports);

            //If Galtavex Group, sort report files to their specific order
            if (IsGaltavex)
                SortGaltavexPDF(reports);
            else
                SysString.SortStringArrayWithTrim(reports);
            var getFileNames = GetFileNames;
            // With no GetFileNames handler onComplete is never called; MakeMailParams then returns
            // its preset failure result.
            if (getFileNames == null)
                return;
            string[] exportedFiles = getFileNames(reports, fileNames);
            //if the user wants to merge the reports.  Not available when they
            //select to 'send as one file' or 'send as separate files'

            if (MergeToPdf)
            {
                string combinedReportPath = Path.Combine(Paths.TempPath, "Claim_Reports.pdf");
                bool mergeSucceeded = PDFCombine.CombinePDFs(exportedFiles, combinedReportPath);

                // Source files are deleted whether or not the merge succeeded; on failure the
                // caller gets an empty list.
                foreach (var xFile in exportedFiles)
                    SysFile.SafeDeleteFile(xFile);

                // when this flag is on and there are word/excel docs in the list of reports we cannot include 
                // them into the merged PDF so we're handling this here by converting them into PDF
                // and then merge within this function.

                //We will handle the adding of the zip files back in the Email Docs to keep consistency
                //in reports adding in the order we want them to be.
                if (mergeSucceeded)
                {
                    if (AttachTemplateDocs)
                    {
                        // Templates are appended after the merged PDF as separate files rather
                        // than merged into it; onComplete then runs from the async callback and
                        // this method returns without calling it again.
                        AddCustomDocsToArray(new[] { combinedReportPath }, templates =>
                        {
                            exportedFiles = templates;
                            SysAction.RunAction(onComplete, exportedFiles);
                        });
                        return;
                    }

                    //let's calculate list of exported files after merge
                    exportedFiles = new[] { combinedReportPath };
                    SysAction.RunAction(onComplete, exportedFiles);
                    return;
                }

                ShowMessageBox(
                    MessageType.Info,
                    RS.XC_CM_PRINT_MERGE_FAIL,
                    null);

                // An empty array, not null, signals the failed merge so callers can still iterate
                // the result.
                SysAction.RunAction(onComplete, new string[] { });
                return;
            }
            else if (ZipReports)
            {
                Action zipAndComplete = () =>
                {
                    // The zip and merged PDF use fixed names in the temp folder, so each run
                    // overwrites the previous output.
                    string zipFile = Path.Combine(Paths.TempPath, "Claim_Reports.zip");
                    ZipFile zip = new ZipFile(zipFile);

                    // Zip branch: when AttachTemplateDocs is on, the zip is built from the
                    // template callback, so onComplete is invoked once with the zip file.
                    foreach (var f in exportedFiles.Where(File.Exists))
                        zip.AddFile(f);

                    string errorMsg;
                    zip.Save(out errorMsg);

                    // The source files are deleted after zipping, even for files skipped because they
                    // did not exist.
                    foreach (var f in exportedFiles)
                        SysFile.SafeDeleteFile(f);

                    //let's calculate list of exported files after zipping
                    exportedFiles = new[] { zipFile };
                    SysAction.RunAction(onComplete, exportedFiles);
                };

                //Add the Temp/Word to the exported files list
                if (AttachTemplateDocs)
                {
                    AddCustomDocsToArray(exportedFiles, templates =>
                    {
                        exportedFiles = templates;
                        zipAndComplete();
                    });
                    return;
                }
                zipAndComplete();
                return;
            }
            else
            {
                if (AttachTemplateDocs)
                {
                    AddCustomDocsToArray(exportedFiles, templates =>
                    {
                        //we just need to merge our templates/Word into PDFs
                        exportedFiles = templates;
                        SysAction.RunAction(onComplete, exportedFiles);
                    });
                    return;
                }
            }

            //let's calculate list of exported files directly here only if flags are off as above
            //and we dont have to wait for reports merging (into PDF) or templates merging.
            SysAction.RunAction(onComplete, exportedFiles);
        }

        private Dictionary<string, string> GetPrintFiles(out string[] reports)
        {
            var fileNames = new Dictionary<string, string>();
            var reportList = ReportSmartListPresenter.GetSelectedRows();
            int arraySize = reportList.Count;

            // We need to know if the Final Est Rpt should be added to the list
            // and if so we want its name to be the first position
            if (IncludeEstRpt)
                arraySize++;

            // One extra slot is reserved so the final estimate report goes last before sorting;
            // the sort afterwards decides its final position.
            reports = new string [arraySize];

            for (int i = 0; i < reportList.Count; i++)
            {
                var row = reportList[i];
                // Dictionary.Add throws on a duplicate name, including a selected report that
                // matches the final draft name.
                fileNames.Add(row.Name, row.Desc);
                reports[i] = row.Name;
            }

            if (IncludeEstRpt)
            {
                string esiti;
                string fileName = Ixrerio.Rpt.DataParse.ReportUtils.GetFinalDraftName(EstData.Xm8State, EstData.EstimateDoc.Info.ProfileCode, out esiti);
                fileNames.Add(fileName, esiti);
                reports[arraySize - 1] = fileName;
            }

            return fileNames;
        }

        /// <summary>
        /// Copy templates to report array.
        /// Documents are converted and merged into full path to their converted documents.
        /// Templates will be placed within the same array as the reports.
        /// </summary>
        private void AddCustomDocsToArray(string[] rptFiles, [NotNull] Action<string[]> onTemplateItemsRetrieved)
        {
            using (new WaitIndicator())
            {
                GetTokenizedTemplatePathAsync(
                    templatePath =>
                    {
                        //to see if we need to add word docs in UI to be uploaded and emailed with the report
                        if (Directory.Exists(templatePath))
                        {
                            //loop through each of the template files and convert them to PDF if its a docx
                            DirectoryInfo info = new DirectoryInfo(templatePath);
                            var files = info.GetFiles();
                            if (files.Length > 0)
                            {
                                //since we are going to merge the templates with the reports copies 
                                //lets add them to the report array files
                                var rptFilesWithTemplates = new List<string>(rptFiles);
                                bool success = true;
                                string errMsg = string.Empty;

                                foreach (var f in files)
                                {
                                    string fullFilePath = f.FullName;

                                    // Ixrerio.Rpt.ProjAB's Word and Excel final drafts fill the file's tokens from the
                                    // estimate; the file may change its extension.
                                    if (SysFile.IsWordFileExt(f.Extension))
                                    {
                                        // success is ANDed across files so one failure is logged
                                        // once; the file path is still added even when conversion
                                        // failed.
                                        var done = Ixrerio.Rpt.ProjAB.WordBusi.CreateFinalDraftOfFile(ref fullFilePath, true, EstData.EstimateDoc, EstData.Xm8State, out string displayError, out string logError);
                                        if (!done)
                                            errMsg = logError;
                                        success &= done;
                                    }
                                    else if (SysFile.IsExcelFileExt(f.Extension))
                                    {
                                        var done = Ixrerio.Rpt.ProjAB.ExcelBusi.CreateFinalDraftOfFile(ref fullFilePath, true, EstData.EstimateDoc, EstData.Xm8State, out string displayError, out string logError);
                                        if (!done)
                                            errMsg = logError;
                                        success &= done;
                                    }
                                    rptFilesWithTemplates.Add(fullFilePath);
                                }

                                if (!success)
                                {
                                    Log.WriteLog(string.Format("Admin Email Report send including Word/Excel documents, but Word/Excel failed with error: {0}", errMsg));
                                }
                                // Returns after the first directory with files; otherwise the
                                // original report list is passed on unchanged.
                                onTemplateItemsRetrieved(rptFilesWithTemplates.ToArray());
                                return;
                            }
                        }
                        onTemplateItemsRetrieved(rptFiles);
                    });
            }
        }

        private void GetTokenizedTemplatePathAsync([NotNull] Action<string> onTemplateItemsPrepared)
        {
            IXm8State xm8State = EstData.Xm8State;
            OfficeTemplate officeTemplate = new OfficeTemplate();
            officeTemplate.Initialize(xm8State);
            officeTemplate.GetTemplateListAsync(GetStateFilter(),
                templateItems =>
                {
                    if (templateItems != null)
                    {
                        List<ProfileDataKey> profKeys;
                        List<GlobalProfileDataKey> globProfKeys;
                        OfficeTemplateBase.GetKeyLists(templateItems, out profKeys, out globProfKeys);
                        IXm8Tables tables = xm8State.Xm8Tables;
                        Ixrerio.Rpt.ProjAB.TemplateCollectionReplacer replacer = new Ixrerio.Rpt.ProjAB.TemplateCollectionReplacer(EstData, tables.ProfileData, tables.GlobalProfileData);
                        replacer.PrepareTokenizedTemplateInfoAsync(profKeys, globProfKeys,
                            templateInfoPath =>
                            {
                                // Null and empty template paths are both passed on as empty, which
                                // Directory.Exists treats as absent.
                                onTemplateItemsPrepared(string.IsNullOrEmpty(templateInfoPath) ? string.Empty : templateInfoPath);
                            });
                    }
                    else
                        onTemplateItemsPrepared(string.Empty);
                });
        }

        private string GetStateFilter()
        {
            // client address
            IAddressDoc clientPrimaryAddrDoc;
            if (EstData.EstimateDoc.Contacts.Client.Addresses.GetPrimary(out clientPrimaryAddrDoc))
            {
                // A primary address that is reported found but null yields an empty filter; no
                // primary address yields null, and the two are passed on as different values.
                if (clientPrimaryAddrDoc == null)
                    return string.Empty;

                // The filter is country then state concatenated with no separator.
                return clientPrimaryAddrDoc.Country + clientPrimaryAddrDoc.State;
            }

            return null;
        }

        private void DoExportFiles(string[] extractedFiles)
        {
            Action<string[]> exportFiles = ExportFiles;
            if ( exportFiles != null )
                exportFiles(extractedFiles);
        }

        #endregion Private Methods

        #region Presenter Methods

        public override void Initialized()
        {
        }

        public override void Refresh()
        {
            base.Refresh();
            if (_model != null && _model.ReportSmartListModel != null)
                _model.ReportSmartListModel.RefreshData();
            OnChange(null);
        }

        public ButtonListModel SetupButtons()
        {
            TabButtonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
            return TabButtonList;
        }

        #endregion Presenter Methods

        #region Properties

        public EstData EstData
        {
            get { return _model.EstData; }
        }

        public List<PrintFormPresenter.PrintButtons> HiddenPrintButtons
        {
            get;
            private set;
        }

        public AdmReportSmartListPresenter ReportSmartListPresenter { get; set; }

        public bool IsSelected { get; set; }

        public ButtonListModel TabButtonList { get; set; }

        public HorizontalAlignment TabButtonAlignment
        {
            get { return HorizontalAlignment.Center; }
        }

        public string Name
        {
            get { return _model.Name; }
        }

        public ButtonController PrintButton { get; set; }
        public ButtonController ViewButton { get; set; }

        public PrintControl PrintType
        {
            get { return _model.PrintType; }
        }

        public bool IsMergeEnabled
        {
            get { return _isMergeEnabled; }
            set
            {
                _isMergeEnabled = value;
                OnChange(() => IsMergeEnabled);

                // When merging is turned on, the three option flags are re-notified, because their
                // getters depend on IsMergeEnabled.
                if (value)
                    UpdateMergeOptions();
            }
        }

        public bool IncludeEstRpt
        {
            get { return _model.IncludeEstRpt; }
            set
            {
                _model.IncludeEstRpt = value;
                OnChange(() => IncludeEstRpt);
            }
        }

        public bool AttachTemplateDocs
        {
            get { return _model.AttachTemplateDocs; }
            set
            {
                _model.AttachTemplateDocs = value;
                // Printing is disabled while templates are attached, because templates are only
                // added on the email, export and upload paths.
                PrintButton.IsEnabled = value ? false : true;}
        }

        public bool AttachEach
        {
            get
            {
                // The merge flags read false whenever merging is disabled, so with one row
                // ExtractSelectedReports falls through to separate files regardless of the stored
                // option.
                return _mergeOption == MergeOptions.AttachEach && IsMergeEnabled;
            }
            set
            {
                // Setting false is ignored; a radio group clears an option by selecting another
                // one, and _mergeOption always holds exactly one choice.
                if (!value)
                    return;

                _mergeOption = MergeOptions.AttachEach;
                UpdateMergeOptions();
            }
        }

        public bool MergeToPdf
        {
            get
            {
                return _mergeOption == MergeOptions.MergeTogether && IsMergeEnabled;
            }
            set
            {
                if (!value)
                    return;

                _mergeOption = MergeOptions.MergeTogether;
                UpdateMergeOptions();
            }
        }

        public bool ZipReports
        {
            get
            {
                return _mergeOption == MergeOptions.ZipTogether && IsMergeEnabled;
            }
            set
            {
                if (!value)
                    return;

                _mergeOption = MergeOptions.ZipTogether;
                UpdateMergeOptions();
            }
        }

        public ObservableCollection<ReportTemplateSelectionItem> Reports
        {
            get { return _model.Reports; }
            set
            {
                _model.Reports = value;
                OnChange(() => Reports);
            }
        }

        public bool IsGaltavex
        {
            get { return CoreStateBase.IsGaltavexCompanyType((ICoreState)EstData.Xm8State); }
        }

        private enum MergeOptions
        {
            AttachEach,
            MergeTogether,
            ZipTogether
        }

        #endregion Properties
    }
}
