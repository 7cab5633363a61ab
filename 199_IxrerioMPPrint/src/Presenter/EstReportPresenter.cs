using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Core.Analytics.Windows;
using Core.Analytics.Windows.AnalyticsString;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using Core.Sys.XactDocs;
using Microsoft.Win32;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Jalterel.Core.ResourceStrings;
using Ixrerio.Busi.CustomForms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.CustomForms;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Print.Model;
using Ixrerio.Rpt.DataReports;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Print.Presenter
{
    public class EstReportPresenter : Core.Sys.Windows.Presenter<EstReportModel>, 
        IPrintPresenter
    {
        #region Private Fields

        private IEstimateTabPresenter _selectedTab;

        private const string TEMPLATE_SF_CUSTOMER_COPY_FINAL_DRAFT = "CUSTOMER_COPY_FINAL_DRAFT_2T";
        private const string TEMPLATE_CHANGE_REPORT = "CHANGE";

        private ReportDocExt _selectedReportDocExt;

        private IList<IEstimateTabPresenter> _presenters;
        private bool _isEBRCBPrintable;

        public delegate bool PTDelegate(string templateName, PrintFormat format, out string reportFile);
        public event Action<ParseTemplate> AttachProgressHandlers;
        public event Action<ParseTemplate> DetachProgressHandlers;
        public event Action<System.ApplicationException, string> HandleReportError;
        public event Action<List<string>, List<string>, PrintFormat, bool> ProcessReportFiles;
        public event Func<PrintFormat, bool, bool, ParseTemplate, string, PrintLibOptions> GetPrintLibOptions;
        public event Action RefreshXactnet;
        public event Action<string> ExportPdf;
        public event PTDelegate ProcessPaymentTrackerReport;
        public event Action SaveCustomerCopy;
        private bool _isCallingApplyFilterAllowed = true;
        private bool _isOverlayVisible;
        private string _overlayText;
        public Action<ReportDocExt> ReportChanged;

        #endregion

        #region Constructors

        public EstReportPresenter(EstReportModel model) :
            base(model)
        {
            SetUpPresenters();
            SetIsEBRCBPrintableAsync(_model.EstData, () =>
            {
                if (PrintOptionsPresenter != null)
                {
                    PrintOptionsPresenter.IsEBRCBPrintable = _isEBRCBPrintable;
                }
                CheckSetupEBRCB();
            });

            HiddenPrintButtons = new List<PrintFormPresenter.PrintButtons> { PrintFormPresenter.PrintButtons.Export, PrintFormPresenter.PrintButtons.Email, PrintFormPresenter.PrintButtons.EmailList };
        }

        #endregion

        #region Event Handlers

        private void ApplyFilter()
        {
            // Re-entry guard: setting Reports from inside the filter callback calls ApplyFilter
            // again, so the flag must be cleared before _model.ApplyFilter runs, or the callback
            // would recurse without end.
            if (!_isCallingApplyFilterAllowed)
            {
                return;
            }
            _isCallingApplyFilterAllowed = false;
            _model.ApplyFilter(filter =>
            {
                // The visible entries are rebuilt from the current Reports keys, so filtering
                // works on whatever list the model holds right now.
                ObservableCollection<ReportTemplateSelectionItem> selectionItems = new ObservableCollection<ReportTemplateSelectionItem>();
                foreach (KeyValuePair<ReportTemplateSelectionItem, string> item in Reports)
                {
                    selectionItems.Add(item.Key);
                }
                List<ReportTemplateSelectionItem> reports = PrintLib.GetFilteredItems(new List<ReportTemplateSelectionItem>(selectionItems), filter);
                // Memorialized claim documents never appear in the picker. When none is present,
                // Remove is handed null and nothing is removed.
                reports.Remove(reports.FirstOrDefault(selectionItem => selectionItem.Type == TemplateTypeEnum.MemorializedClaimDocument));
                // Entries are sorted by the localized description the user sees, not by the
                // template name, so the order shifts with the UI culture.
                reports.Sort((x, y) => GetVisibleText(x).CompareTo(GetVisibleText(y)));
                // Reports is reassigned here, which runs its setter and so ApplyFilter again. The
                // guard above makes that inner call return at once.
                Reports = new ObservableCollection<KeyValuePair<ReportTemplateSelectionItem, string>>();
                foreach (KeyValuePair<ReportTemplateSelectionItem, string> reportTemplateSelectionItem in reports.Select(reportTemplateSelectionItem => new KeyValuePair<ReportTemplateSelectionItem, string>(reportTemplateSelectionItem, GetVisibleText(reportTemplateSelectionItem))))
                {
                    Reports.Add(reportTemplateSelectionItem);
                }
                // The default item is picked only when something survived the filter. An empty
                // list leaves SelectedReport as it was.
                if (Reports.Count > 0)
                {
                    SelectedReport = _model.GetDefaultItem();
                }
            });
            // The flag is set back to true here, so every later assignment to Reports is
            // filtered again.
            _isCallingApplyFilterAllowed = true;
        }

        /// <summary>
        /// True for the customer-copy final draft template, or for the change and contents-age
        /// templates, but those two only under profile "2T" with contents online. Returns false
        /// when no report is selected, detected by comparing against the default pair.
        /// </summary>
        private bool CustomerCopyFinalOrChangeReportIsSelected()
        {
            return
                !SelectedReport.Equals(default(KeyValuePair<ReportTemplateSelectionItem, string>)) &&
                (string.Equals(SelectedReport.Key.Name, TEMPLATE_SF_CUSTOMER_COPY_FINAL_DRAFT) ||
                 (_model.EstData.Xm8State.ProfileCode == "2T" && _model.EstData.Xm8State.IsXactContentsOnline &&
                  (string.Equals(SelectedReport.Key.Name, TEMPLATE_CHANGE_REPORT) || string.Equals(SelectedReport.Key.Name, "CONTENTS_AGE"))));
        }

        /// <summary>
        /// Memorialize only turns on for a real print action on one of those templates. Any other
        /// call clears it.
        /// </summary>
        public void UpdateMemorialize(bool printButtonPressed)
        {
            Memorialize = printButtonPressed && CustomerCopyFinalOrChangeReportIsSelected();
        }

        /// <summary>
        /// For US English an empty culture is passed, so the report description comes back in its
        /// base form. A null item gives an empty string, which sorts first.
        /// </summary>
        private static string GetVisibleText(ReportTemplateSelectionItem item)
        {
            return item != null ? Report.GetReportDescription(Cultures.IsEnglishUS ? String.Empty : Cultures.Current, item.Desc) : String.Empty;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The order of the setup calls decides the order of the navigation tabs. Print options
        /// must come first because the other setups and CheckSetupEBRCB read PrintOptionsPresenter.
        /// The EBRCB tab is not built here. CheckSetupEBRCB adds it later, once printability is
        /// known.
        /// </summary>
        private void SetUpPresenters()
        {
            NavigationMenuBarPresenter navigationMenuBarPresenter = new NavigationMenuBarPresenter(new NavigationMenuBarModel());
            navigationMenuBarPresenter.ItemClicked += NavigationManuBarItemClicked;
            navigationMenuBarPresenter.SelectedItemChanged += NavigationManuBarSelectedItemChanged;
            NavigationMenuBarPresenter = navigationMenuBarPresenter;
            _presenters = new List<IEstimateTabPresenter>();
            SetUpPrintOptionsPresenter();
            SetUpLIDOptionsPresenter();
            SetUpImageOptionsPresenter();
            SetUpSketchOptionsPresenter();
            SetUpReportInfoPresenter();
        }

        private void NavigationManuBarItemClicked(INavigationMenuBarItem item)
        {
            NavigationMenuBarPresenter.SelectedItem = item;
        }

        private void NavigationManuBarSelectedItemChanged(INavigationMenuBarItem item)
        {
            SelectedTab = item as IEstimateTabPresenter;
        }

        private void SetUpPrintOptionsPresenter()
        {
            // Fire projects get their own print option set. RunDataEngine also skips the line-item
            // exclusion options for them.
            bool isFireEst = _model.EstData.EstimateDoc.Info.ProjType == ProjectType.Fire;
            var model = new PrintOptionsModel(_model.EstData, isFireEst, new ReportDoc2(), TemplateTypeEnum.Estimate);
            var presenter = new PrintOptionsPresenter(model);
            // This call is asynchronous. _isEBRCBPrintable may still hold its old value, false by
            // default, when it is copied on the next line. The constructor callback updates the
            // tab again when the call finishes.
            SetIsEBRCBPrintableAsync(_model.EstData, null);
            presenter.IsEBRCBPrintable = _isEBRCBPrintable;
            _presenters.Add(presenter);
            NavigationMenuBarPresenter.Items.Add(presenter);
            PrintOptionsPresenter = presenter;

        }

        private void SetUpLIDOptionsPresenter()
        {
            var presenter = new LIDOptionsPresenter(new LIDOptionsModel(_model.EstData));
            _presenters.Add(presenter);
            NavigationMenuBarPresenter.Items.Add(presenter);
            LidOptionsPresenter = presenter;
        }

        private void SetUpImageOptionsPresenter()
        {
            var presenter = new ImageOptionsPresenter(new ImageOptionsModel(_model.EstData));
            _presenters.Add(presenter);
            NavigationMenuBarPresenter.Items.Add(presenter);
            ImageOptionsPresenter = presenter;
        }

        /// <summary>
        /// Only CheckSetupEBRCB calls this, and only when the EBRCB section is printable. It reads
        /// PrintOptionsPresenter, so that tab must already exist.
        /// </summary>
        private void SetUpEBRCBOptionsPresenter()
        {
            var presenter = new EBRCBOptionsPresenter(new EBRCBOptionsModel(_model.EstData, PrintOptionsPresenter.PrintEBRCB));
            EBRCBOptionsPresenter = presenter;
            _presenters.Add(presenter);
            NavigationMenuBarPresenter.Items.Add(presenter);
        }

        private void SetUpSketchOptionsPresenter()
        {
            var presenter = new SketchOptionsPresenter(new SketchOptionsModel(_model.EstData));
            _presenters.Add(presenter);
            NavigationMenuBarPresenter.Items.Add(presenter);
            SketchOptionsPresenter = presenter;
        }

        private void SetUpReportInfoPresenter()
        {
            var presenter = new ReportInfoPresenter(new ReportInfoModel(_model.EstData));
            _presenters.Add(presenter);
            NavigationMenuBarPresenter.Items.Add(presenter);
            ReportInfoPresenter = presenter;
        }

        /// <summary>
        /// Does nothing when no report is selected. The payment tracker template is not stored as a
        /// report doc, so an empty portrait template doc is built in memory and the variation
        /// checks are skipped.
        /// </summary>
        private void LoadReportDocExt()
        {
            if (SelectedReport.Equals(default(KeyValuePair<ReportTemplateSelectionItem, string>)))
            {
                return;
            }
            string templateName = SelectedReport.Key.Name;
            if ("PT_PAYMENT_REPORT".Equals(templateName))
            {
                ReportDocExt reportDocExt = new ReportDocExt();
                reportDocExt.CreateTemplateDoc(templateName, SelectedReport.Key.Desc, false, false, false, 0.0f, 0.0f, 0.0f, 0.0f, PaperOrientation.Portrait, LetterHeadEnum.Plain, 0, new XWDateTime(DateTime.Now, SaveFormat.DateTime));
                SelectedReportDoc = reportDocExt;
                return;
            }
            _model.LoadReportDoc(templateName, reportDoc =>
            {
                SelectedReportDoc = reportDoc != null ? new ReportDocExt(reportDoc) : null;
                // A report with variation sections needs a checkpoint price list. With no code
                // set, the overlay blocks every output button straight away.
                if (SelectedReportDoc != null && SelectedReportDoc.HasVariation && _model.EstData.ChkPntPLCode.Length == 0)
                {
                    IsOverlayVisible = true;
                    OverlayText = RS.NEED_CHKPNT_PL_FOR_VARIATION_RPT;
                    SetButtonsEnabled(false);
                }
                else if (SelectedReportDoc != null && SelectedReportDoc.HasVariation)
                {
                    // A code is set, but the price list it points to may not resolve. The lookup
                    // is asynchronous, so the overlay and buttons are updated when it returns.
                    _model.EstData.ChkPntPLKeyObj.GetKeyAsync(chkPntPLKey =>
                    {
                        bool isChkPntPLFound = chkPntPLKey != null;
                        IsOverlayVisible = !isChkPntPLFound;
                        OverlayText = RS.NEED_CHKPNT_PL_FOR_VARIATION_RPT;
                        SetButtonsEnabled(isChkPntPLFound);
                    });
                }

                // EBRCB printability is checked again for every loaded report, because
                // CheckSetupEBRCB also depends on whether the new doc has an EBRCB section.
                SetIsEBRCBPrintableAsync(_model.EstData, () =>
                {
                    foreach (PrintOptionsPresenter presenter in _presenters.OfType<PrintOptionsPresenter>())
                    {
                        presenter.IsEBRCBPrintable = _isEBRCBPrintable;
                    }
                    CheckSetupEBRCB();
                });
            });
        }

        /// <summary>
        /// Sets _isEBRCBPrintable, then always runs onComplete, which may be null. An empty policy
        /// type gives false at once. Otherwise the flag is false only when both the policy-type
        /// document and the "Fraud Language" document are empty. If either one exists, the flag
        /// follows whether the project has recoverable depreciation.
        /// </summary>
        private void SetIsEBRCBPrintableAsync(EstData estData, Action onComplete)
        {
            if (estData.EstimateDoc.Prm.PolicyType.Length < 1)
            {
                _isEBRCBPrintable = false;
                SysAction.RunAction(onComplete);
                return;
            }

            estData.GetPCADocAsync(estData.EstimateDoc.Prm.PolicyType, (string pcaDoc) =>
            {
                bool noPcaDoc = string.IsNullOrEmpty(pcaDoc);
                estData.GetPCADocAsync("Fraud Language", (string fraudDoc) =>
                {
                    if (string.IsNullOrEmpty(fraudDoc) && noPcaDoc)
                    {
                        _isEBRCBPrintable = false;
                        SysAction.RunAction(onComplete);
                    }
                    else
                    {
                        _isEBRCBPrintable = estData.ProjectContainsRecoverableDepreciation();
                        SysAction.RunAction(onComplete);
                    }
                });
            });
        }

        /// <summary>
        /// Adds or removes the EBRCB tab. It is removed when the selected doc has no EBRCB section
        /// or EBRCB is not printable. Removing it moves the selection to the first tab so the
        /// removed tab does not stay selected. When no doc is loaded yet, only the printable flag
        /// decides.
        /// </summary>
        private void CheckSetupEBRCB()
        {
            if ((_selectedReportDocExt != null && !_selectedReportDocExt.HasEBRCBSection()) || !_isEBRCBPrintable)
            {
                if (EBRCBOptionsPresenter != null && NavigationMenuBarPresenter != null &&
                    NavigationMenuBarPresenter.Items != null && NavigationMenuBarPresenter.Items.Contains(EBRCBOptionsPresenter))
                {
                    NavigationMenuBarPresenter.Items.Remove(EBRCBOptionsPresenter);
                    if (NavigationMenuBarPresenter.Items.Count > 0)
                    {
                        NavigationMenuBarPresenter.SelectedItem = NavigationMenuBarPresenter.Items[0];
                    }
                }
            }
            else
            {
                if (EBRCBOptionsPresenter == null)
                {
                    SetUpEBRCBOptionsPresenter();
                }
                else
                {
                    if (NavigationMenuBarPresenter != null && NavigationMenuBarPresenter.Items != null &&
                        !NavigationMenuBarPresenter.Items.Contains(EBRCBOptionsPresenter))
                    {
                        NavigationMenuBarPresenter.Items.Add(EBRCBOptionsPresenter);
                    }

                    if (PrintOptionsPresenter != null)
                    {
                        // This runs only for a tab that already existed. A newly created one gets
                        // PrintEBRCB through its model constructor instead.
                        EBRCBOptionsPresenter.IsEBRCBAvailable = PrintOptionsPresenter.PrintEBRCB;
                        EBRCBOptionsPresenter.Update();
                    }

                }
            }
        }

        private void SetPrintOptionsPresenterSelection()
        {
            if (SelectedReportDoc != null)
            {
                PrintOptionsPresenter.SetSelection(PrintOptionsPresenter.GetSectionTree(SelectedReportDoc.Doc), SelectedReportDoc.Doc.ReportName);
            }
        }

        public void SaveSelectedTabSettings()
        {
            if (_selectedTab != null)
            {
                _selectedTab.SaveSettings();
            }
        }

        public bool OnPrint(PrintFormat format)
        {
            return OnPrint(format, "");
        }

        /// <summary>
        /// The template row is locked for write while the report is produced. The finally block
        /// always unlocks it and puts back the UI culture, even when an early return or an
        /// ApplicationException ends the run. If the lock fails, the method returns before the try,
        /// so nothing needs to be undone.
        /// </summary>
        public bool OnPrint(PrintFormat format, string fileName)
        {
            string templateName = SelectedReport.Key.Name;
            var tableManager = EstData.Xm8State.CoreTables.ReportTemplate;
            string[] failedTables;
            bool done = tableManager.Lock(templateName, LockTypeEnum.Write, null, out failedTables);
            if (!done)
            {
                string errMsg = RS.PRINT_UI_LOCKING_ERROR(templateName);
                ShowMessageBox(MessageType.Error, errMsg);
                return false;
            }

            // Get status and filter info
            bool currCoverageStatus = SetFilterForContents();
            string currentUICult = Core.Sys.Cultures.Current;
            // Preview and printer output count as a customer-copy draft. PDF output, used by email
            // and upload, does not, so it skips the culture audit, the dual-language report and
            // the job cost export.
            bool isCustomerCopyDraft = format == PrintFormat.Preview || format == PrintFormat.Print;
            bool isCustomerCopyFinalDraft = (EstData.Xm8State.ProfileCode == "2T")
                                           && isCustomerCopyDraft && templateName == TEMPLATE_SF_CUSTOMER_COPY_FINAL_DRAFT
                                           && !EstData.IsReadOnlyStatus();

            try
            {
                string englishCode = EstData.Xm8State.LanguageMethods.DefaultEnglishRec.Code;
                // This switches the global culture to the print culture before the template is
                // parsed. The finally block switches it back to currentUICult.
                string printCulture = SetPrintCulture();
                SetPrintOptionsPresenterSelection();

                // User choose different language code from English (US) for print culture, audit trail the change.
                if (printCulture != englishCode && isCustomerCopyDraft)
                {
                    EstData.ProjectAuditTrailFromTo(AuditType.PrintCultureChanged, printCulture, templateName, "", "", "");
                }

                ParseTemplate resultTemplate;
                bool result = RunDataEngine(SelectedReportDoc, false, out resultTemplate, currentUICult);
                ApplicationData.Collect = true;

                if (!result)
                {
                    return ReportError(new System.ApplicationException(), currentUICult);
                }

                ProjAB ab = resultTemplate.AB as ProjAB;
                if (ab != null && ab.ProjAmounts.AllItemsHaveBeenFiltered)
                {
                    // The warning is shown in the user's UI culture, not the print culture, and
                    // the print culture is restored right after.
                    string savedCulture = Cultures.Current;
                    Cultures.Current = currentUICult;
                    ShowMessageBox(MessageType.Warning, RS.EST_REPORT_ALL_ITEMS_FILTERED);
                    Cultures.Current = savedCulture;
                }

                // A non-English draft, when this feature is available, is produced as two PDFs,
                // localized and English, instead of going through the normal print engine.
                if (isCustomerCopyDraft && EstData.Xm8State.IsAvailable(AvailableEnum.XN8DFT_DualisLProjPrtNonEng) &&
                    printCulture != englishCode)
                {
                    result = GenerateEnglishWithNonEnglishRpt(format, resultTemplate, isCustomerCopyFinalDraft,
                                                              currentUICult);
                }
                else
                {
                    // Get the print options.
                    bool getSignature = (format == PrintFormat.Preview) && EstData.Xm8State.IsAvailable(AvailableEnum.SignatureCapture);
                    PrintLibOptions options = GetOptions(format, getSignature, isCustomerCopyFinalDraft, resultTemplate, currentUICult);
                    // The payment tracker report does not go through RunPrintEngine. Its file
                    // comes from the ProcessPaymentTrackerReport handler, and result stays at the
                    // data engine's true.
                    if ("PT_PAYMENT_REPORT".Equals(templateName))
                    {
                        ProcessPTPaymentReport(options);
                    }
                    else
                    {
                        result = options != null &&
                                 PrintLib.RunPrintEngine(options, fileName, GetLongAngledWaterMark(), GetShortAngledWaterMark());

                        DesktopAnalytics.LogFeatureUsed(Core.Analytics.Windows.AnalyticsString.Estimate.ReportDescription.Report,
                            new BaseDescription(Core.Analytics.Windows.AnalyticsString.Estimate.ReportDescription.Culture, printCulture));

                        DesktopAnalytics.LogFeatureUsed(Core.Analytics.Windows.AnalyticsString.Estimate.ReportDescription.Report,
                            new BaseDescription(Core.Analytics.Windows.AnalyticsString.Estimate.ReportDescription.Name, templateName));
                    }
                }
                return result;
            }
            catch (System.ApplicationException ex)
            {
                return ReportError(ex, currentUICult);
            }
            finally
            {
                if (TemplateType.IsContentsReport(SelectedReport.Key.Type))
                {
                    EstData.EstimateDoc.Setting.CoverageTypes.CoverageSelect = currCoverageStatus;
                    PrintOptionsPresenter.SaveCoverageSettings();
                }
                if (isCustomerCopyDraft)
                {
                    TriggerExtXmlExport();
                }
                SetLastUsedSettings();
                // unlock, its done.
                tableManager.Unlock(templateName);
                SetCulture(currentUICult);
            }
        }


        /// <summary>
        /// Hands the file produced by the payment tracker handler to preview or printer output.
        /// Other formats, and a false or null result from the handler, produce no output.
        /// </summary>
        private void ProcessPTPaymentReport(PrintLibOptions options)
        {
            PTDelegate del = ProcessPaymentTrackerReport;
            if (del != null)
            {
                string customerCopyPDF;
                //If we have already generated the report so we can e-mail it, move the file to the correct destination
                if (del(SelectedReport.Key.Name, PrintFormat.PDF, out customerCopyPDF))
                {
                    if (customerCopyPDF != null && options != null)
                    {
                        options.PrintFile = customerCopyPDF;
                        switch (options.Format)
                        {
                            case PrintFormat.Preview:
                                options.PreviewHandler?.Invoke(options);
                                break;
                            case PrintFormat.Print:
                            case PrintFormat.PrintNoUI:
                                options.PrinterHandler?.Invoke(options);
                                break;
                        }
                    }
                }
            }
        }



        public void OnUpload()
        {
            if (EstData.EstimateDoc.XNetInfo.TransactionID.Length == 0 && !EstData.EstimateDoc.Info.IsAsgn)
            {
                ShowMessageBox(MessageType.Error, RS.PRINT_UI_CD_NO_ASSIGNMENT);
                return;
            }

            string errorResponse;
            if (!UploadEstReport(SelectedReport.Value, out errorResponse))
            {
                ShowMessageBox(MessageType.Error, errorResponse);
                ApplicationData.Collect = true;
            }
            else
            {
                RefreshXactnet?.Invoke();
                ApplicationData.Collect = true;
            }
        }

        internal void OnExportPdf()
        {
            ExportPdf?.Invoke(SelectedReport.Key.Name);
        }

        internal void OnSaveCustomerCopy()
        {
            SysAction.RunAction(SaveCustomerCopy);
        }

        /// <summary>
        /// Make the parameters used by an email.
        /// </summary>
        /// <param name="recipients">The email list.</param>
        /// <returns>The mail params.</returns>
        internal Result<MailParams> MakeMailParams(IEnumerable<string> recipients)
        {
            string extension, audit;
            PrintLib.GetFormatInformation(PrintFormat.PDF, out audit, out extension);

            string reportName = SelectedReportDoc.Doc.ReportName;
            string attachmentPath = Path.Combine(Paths.TempPath, SysFile.MakeFileNameLegal(SelectedReport.Key.Name + extension));
            PTDelegate del;
            if ((del = ProcessPaymentTrackerReport) == null)
            {
                return Result<MailParams>.Fail("Null Payment Tracker delegate");
            }

            string customerCopyPDF;
            //If we have already generated the report so we can e-mail it, move the file to the correct destination
            if (del(SelectedReport.Key.Name, PrintFormat.PDF, out customerCopyPDF) && customerCopyPDF != null)
            {
                File.Move(customerCopyPDF, attachmentPath);
            }
            else if (!OnPrint(PrintFormat.PDF, attachmentPath))
            {
                ApplicationData.Collect = true;
                return Result<MailParams>.Fail("Failed to process Payment Tracker report.");
            }

            var systemSettings = EstData.Xm8State.SystemSettings;
            // An empty default title falls back to the product name plus the project code, for
            // example "<product>: <ProjCode>".
            string subject = systemSettings.EmailDefaultTitle.Length == 0 ?
                $"{(BuildType.IsRemodeler(EstData.Xm8State.InstanceProduct) ? RS.XACTREMODEL : RS.JALTEREL)}: {EstData.EstimateDoc.Info.ProjCode}" :
                systemSettings.EmailDefaultTitle;

            MailParams results = new MailParams
                {
                    Subject = subject,
                    EmailText = systemSettings.EmailDefaultText,
                    UseOutlook = !systemSettings.NoEmailSignature,
                    ToAddresses = recipients.ToArray(),
                    Attachments = new[] {attachmentPath}
                };

            ApplicationData.Collect = true;
            return Result<MailParams>.OK(results);
        }

        internal void OnExportEstDataXml()
        {
            GetSaveFilename(filename => EstimateDataTxt.Run(EstData, GetCheckPointPL(), filename));
        }

        internal void OnExportInspectAuditXml()
        {
            GetSaveFilename(filename => new InspectAuditDoc(EstData.EstimateDoc.InspectionAudit).Save(filename, false));
        }

        internal void OnExportJobCostXml()
        {
            GetSaveFilename(filename =>
                {
                    ProjAB ab = new ProjAB(EstData, ProjAmountsIgnore.IgnoreNone);
                    ParseTemplate.SetUpProjAB(ref ab, true, true, false, false);
                    JobCostXML.Run(filename, ab, EstData, true, EstData.Xm8State.SystemSettings);
                });
        }

        internal void OnExportLaborAndMatXml()
        {
            GetSaveFilename(filename => new LaborMaterialsXml(EstData).ExportXml(filename));
        }

        internal void OnRecapByCatXml()
        {
            GetSaveFilename(filename => UploadRCATXml.Run(EstData, filename));
        }

        internal void OnExportRoughDraftXml()
        {
            GetSaveFilename(filename =>
            {
                if (EstData.EstimateDoc.Info.ProfileCode == "2T")
                {
                    new SFRoughDraftXml(EstData).Run(filename);
                }
                else
                {
                    new GenRoughDraftXml(EstData, false, false, EstData.Xm8State.SystemSettings).Run(filename, false);
                }
            });
        }

        internal void OnExportVariationXml()
        {
            GetSaveFilename(filename => VariationXml.Run(EstData, filename));
        }

        internal void OnExportCustomerXml()
        {
            GetSaveFilename(filename => new CustomerExportXml(EstData).Run(filename));
        }

        internal void OnExportRptTotsTxt()
        {
            GetSaveFilename("txt", "TXT files (*.txt)|*.txt", filename =>
                {
                    ProjAB ab = new ProjAB(EstData, ProjAmountsIgnore.IgnoreNone);
                    ParseTemplate.SetUpProjAB(ref ab, true, true, false, false);
                    File.WriteAllText(filename, ab.ProjAmounts.ReportTots.DumpValues());
                });
        }

        internal void OnExportVariationTxt()
        {
            GetSaveFilename("txt", "TXT files (*.txt)|*.txt", filename =>
                {
                    Ixrerio.Busi.ProjAccum.VariationAmounts accumulator = new Ixrerio.Busi.ProjAccum.VariationAmounts(EstData);
                    accumulator.Accumulate();
                    File.WriteAllText(filename, accumulator.DumpValues());
                });
        }

        private void GetSaveFilename(Action<string> onComplete)
        {
            GetSaveFilename("xml", "XML files (*.xml)|*.xml", onComplete);
        }

        /// <summary>
        /// Cancelling the dialog, an empty file name or a null callback means nothing is written.
        /// </summary>
        private void GetSaveFilename(string defaultExt, string filter, Action<string> onComplete)
        {
            SaveFileDialog fileDlg = new SaveFileDialog {DefaultExt = defaultExt, Filter = filter};
            bool? dlgResult = fileDlg.ShowDialog();
            if (!dlgResult.HasValue || !dlgResult.Value || onComplete == null || fileDlg.FileName.IsNullOrEmpty())
            {
                return;
            }
            onComplete(fileDlg.FileName);
        }

        private string SetPrintCulture()
        {
            string printCulture = EstData.EstimateDoc.Setting.PrintOpts.PrintCulture;
            // Every US English variant is normalized to "en-US" before the culture is applied.
            if (SysLang.IsEnglishUS(printCulture))
            {
                printCulture = "en-US";
            }
            
            SetCulture(printCulture);
            return printCulture;
        }

        private bool ReportError(System.ApplicationException ex, string uiCulture)
        {
            Action<System.ApplicationException, string> handler = HandleReportError;
            handler?.Invoke(ex, uiCulture);
            return false;
        }

        /// <summary>
        /// For contents reports, turns coverage filtering on and, if it was off, replaces the
        /// filters with the contents coverages only. Returns the previous CoverageSelect value so
        /// OnPrint can restore it. When filtering was already on, the user's existing filters are
        /// kept.
        /// </summary>
        private bool SetFilterForContents()
        {
            CoverageTypeSetting setting = _model.EstData.EstimateDoc.Setting.CoverageTypes;

            bool currCoverageStatus = setting.CoverageSelect;
            if (TemplateType.IsContentsReport(SelectedReport.Key.Type))
            {
                if (!currCoverageStatus) //if we have to set the filter
                {
                    setting.CoveragePrintFilters.RemoveAll();

                    CoveragePrintFilters coverages = GetCoverages();
                    foreach (CoveragePrintFilter cov in coverages)
                    {
                        if (cov.CovType == CovBaseType.Contents)
                        {
                            setting.CoveragePrintFilters.Add(cov.CovName, cov.CovType, cov.AdditionalCoverageType);
                        }
                    }
                }
                setting.CoverageSelect = true;
            }
            return currCoverageStatus;
        }

        /// <summary>
        /// Lists every used coverage, plus one entry for each sub-limit, with the sub-limit named
        /// through GetSubCovName. Sub-limits take the parent's type and additional-coverage type.
        /// </summary>
        private CoveragePrintFilters GetCoverages()
        {
            CoveragePrintFilters coverages = new CoveragePrintFilters();
            CoverageDoc cov;
            bool isCoverageAddCoverage;
            string covName;
            foreach (int id in EstData.GetCoveragesUsed(true))
            {
                if (EstData.EstimateDoc.Get(id, out cov))
                {
                    isCoverageAddCoverage = cov.IsAdditionalCoverage();
                    covName = cov.Name;
                    coverages.Add(
                        covName,
                        cov.Type,
                        isCoverageAddCoverage ? cov.AdditionalCoverageType : AdditionalCovType.None);

                    foreach(var subLimit in cov.SubLimits.Items)
                        coverages.Add(
                            EstData.GetSubCovName(cov.ID, subLimit.ID),
                            cov.Type,
                            isCoverageAddCoverage ? cov.AdditionalCoverageType : AdditionalCovType.None);
                }
            }
            return coverages;
        }

        /// <summary>
        /// Scenario, storage invoice and tag sorting all work on a temporary copy of the estimate
        /// data, taken at most once through isTempEstData, so the real estimate is never changed.
        /// Returns false only when a snapshot comparison is missing one of its two snapshots, and
        /// then template is null.
        /// </summary>
        private bool RunDataEngine(ReportDocExt rptDocExt, bool printSFLangDisclaimer, 
            out ParseTemplate template, string currentUICult)
        {
            EstData estData = EstData;

            bool isTempEstData = false;

            PrintOptionsPresenter printOptsTab = PrintOptionsPresenter;

            string selectedScenario = printOptsTab.SelectedScenario;
            if (selectedScenario.Length > 0 && selectedScenario != Strings.NoneString &&
                estData.QuickLookup.QlScenario.Values.Contains(selectedScenario))
            {
                estData = Ixrerio.Busi.ReportUtils.GetTempEstData(estData, ref isTempEstData);
                estData.MakeScenarioPermanent(selectedScenario);
            }


            TemplateTypeEnum templateType = SelectedReport.Key.Type;
            if (templateType == TemplateTypeEnum.APPStorageInvoice)
            {
                estData = Ixrerio.Busi.ReportUtils.GetTempEstDataWithUpdatedPTInfo(estData, ref isTempEstData);
            }

            if (estData.EstimateDoc.Setting.PrintFilters.FilterSelected && estData.EstimateDoc.Setting.PrintFilters.SortByTagName.Length > 0)
            {
                estData = Ixrerio.Busi.ReportUtils.GetTempEstData(estData, ref isTempEstData);
                SortLineItems.SortAllChildItemsByTag(estData, estData.EstimateDoc.Setting.PrintFilters.SortByTagName);
            }

            if (templateType == TemplateTypeEnum.SnapshotTotalsComparisonReport ||
                templateType == TemplateTypeEnum.SnapshotCategoryComparisonReport)
            {
                EstData topEstData, bottomEstData;

                if (printOptsTab.GetSnapshotEstData(true, out topEstData) && topEstData != null &&
                    printOptsTab.GetSnapshotEstData(false, out bottomEstData) && bottomEstData != null)
                {
                    ProjComparisonAB ab = new ProjComparisonAB(topEstData, bottomEstData);
                    ab.Accumulate();
                    // The comparison template is built on the bottom snapshot's data.
                    template = new ParseTemplate(bottomEstData, rptDocExt, ab, currentUICult);
                }
                else
                {
                    template = null;
                    return false;
                }
            }
            else
            {
                template = new ParseTemplate(estData, rptDocExt, false, currentUICult);
            }

            SetSelections(template, printOptsTab.PrintSelections);


            template.PrintSFLangDisclaimer = printSFLangDisclaimer;
            template.IsContents = TemplateType.IsContentsReport(templateType);
            template.Orientation = printOptsTab.GetOrientation(template.Orientation);
            // The exclusion options here check EstData, the real estimate, not a temporary copy.
            // Fire projects keep the template defaults.
            if (EstData.EstimateDoc.Info.ProjType != ProjectType.Fire)
            {
                template.ExcludeLineItemSystemNotes = printOptsTab.CheckAdditionalOptionSet(printOptsTab.EXCLUDE_LINE_ITEM_NOTE_DESC);
                template.ExcludeLineNumbers = printOptsTab.CheckAdditionalOptionSet(printOptsTab.EXCLUDE_LINE_NUMBERS);
                template.ExcludeInternalNotes = printOptsTab.CheckAdditionalOptionSet(printOptsTab.EXCLUDE_INTERNAL_NOTES);
                template.ExcludeRecDeprec = printOptsTab.CheckAdditionalOptionSet(printOptsTab.EXCLUDE_REC_DEPREC);
                template.SplitRemoveAndReplaceItems = printOptsTab.CheckAdditionalOptionSet(printOptsTab.SPLIT_RR_ITEMS);
            }

            template.ImageSelected = printOptsTab.PrintImages;
            var reportManager = EstData.Xm8State.CoreTables.ReportTemplate;
            if (printOptsTab.PrintImages)
            {
                template.FromImagesDocExt =
                    new ReportDocExt(reportManager.GetReportDoc(PrintLib.GetImageTemplate(EstData)));
            }

            if (SketchOptionsPresenter != null)
            {
                bool roofAnno = SketchOptionsPresenter.PrintRoofAnnotations.IsChecked;
                bool takeoffSelected = SketchOptionsPresenter.PrintTakeoff;

                // The takeoff and roof annotation templates are attached only when the sketch is
                // printed at the end. The selected flags below are still set from the sketch tab.
                if (printOptsTab.PrintSketchAtTheEnd)
                {
                    string sketch = "SKETCH";
                    if (sketch == "SKETCH")
                    {
                        if (takeoffSelected)
                        {
                            template.FromTakeoffDocExt =
                                new ReportDocExt(reportManager.GetReportDoc("TAKEOFFS"));
                        }

                        if (roofAnno)
                        {
                            template.FromSketchRoofAnnotationsDocExt =
                                new ReportDocExt(reportManager.GetReportDoc("ROOF_ANNOTATIONS"));
                        }
                    }

                    template.FromSketchDocExt =
                        new ReportDocExt(reportManager.GetReportDoc(sketch));
                }

                template.SketchSelected = printOptsTab.PrintSketchAtTheEnd && SketchOptionsPresenter.PrintSketch;
                template.TakeOffSelected = takeoffSelected;
                template.SketchRoofAnnotationsSelected = roofAnno;
            }

            // Progress handlers are attached only for the duration of Run. If Run throws, they are
            // not detached.
            var handlers = AttachProgressHandlers;
            handlers?.Invoke(template);

            template.Run();
            handlers = DetachProgressHandlers;
            handlers?.Invoke(template);

            return true;
        }

        private static void SetSelections(ParseTemplate template, List<string> selections)
        {
            template.RestrictedSelections = selections;
#if false // The custom forms are Jalterel.Core.Project's ProjAB.CustomForms; Ixrerio.Rpt.ProjAB's ProjAB holds none.
            // Choosing the custom forms section forces every custom form to print.
            if (template.RestrictedSelections.Any(sectionPath => sectionPath.Contains("SD_CUSTOM_FORMS")))
            {
                ((ProjAB)template.AB).CustomForms.ForEach(f => { f.PrintMe = true; });
            }
#endif
        }

        /// <summary>
        /// Produces the localized PDF first, then switches the print culture to English and
        /// produces a second PDF from a fresh data run. Both go to ProcessReportFiles and are then
        /// deleted. The saved print culture is restored at the end, but the global UI culture is
        /// left to OnPrint's finally block. Returns false only when neither file was produced.
        /// </summary>
        private bool GenerateEnglishWithNonEnglishRpt(PrintFormat format, ParseTemplate resultTemplate, bool custCopy, string uiCulture)
        {
            bool result = true;
            List<string> files = new List<string>(2);
            List<string> descs = new List<string>(2);

            GenerateReportFile(resultTemplate, files, descs, uiCulture, format, custCopy);

            string currCulture = EstData.EstimateDoc.Setting.PrintOpts.PrintCulture;
            string englishCode = EstData.Xm8State.LanguageMethods.DefaultEnglishRec.Code;
            EstData.EstimateDoc.Setting.PrintOpts.PrintCulture = englishCode;
            SetCulture(englishCode);

            ParseTemplate engResultTemplate;
            RunDataEngine(SelectedReportDoc, true, out engResultTemplate, uiCulture);
            GenerateReportFile(engResultTemplate, files, descs, uiCulture, format, custCopy);

            if (files.Count > 0)
            {
                Action<List<string>, List<string>, PrintFormat, bool> callback = ProcessReportFiles;
                callback?.Invoke(files, descs, format, custCopy);
                foreach (string file in files)
                {
                    SysFile.SafeDeleteFile(file);
                }
            }
            else
            {
                result = false;
            }
            EstData.EstimateDoc.Setting.PrintOpts.PrintCulture = currCulture;
            return result;
        }

        /// <summary>
        /// A failed print engine run adds nothing, so files and descs stay aligned index by index.
        /// </summary>
        private void GenerateReportFile(ParseTemplate resultTemplate, List<string> files, List<string> descs, string uiCulture, PrintFormat format, bool custCopy)
        {
            // The output format is always PDF, whatever format was asked for. The format is only
            // used to decide the signature.
            string filename = Path.ChangeExtension(Paths.GetTempFilename(), ".pdf");

            bool getSignature = format == PrintFormat.Preview && EstData.Xm8State.IsAvailable(AvailableEnum.SignatureCapture);
            PrintLibOptions options = GetOptions(PrintFormat.PDF, getSignature, custCopy, resultTemplate, uiCulture);

            if (options == null || !PrintLib.RunPrintEngine(options, filename))
            {
                return;
            }

            files.Add(filename);
            descs.Add(options.ReportDesc);
        }

        private PrintLibOptions GetOptions(PrintFormat format, bool getSignature, bool custCopy, ParseTemplate resultTemplate, string uiCulture)
        {
            PrintLibOptions options = null;
            Func<PrintFormat, bool, bool, ParseTemplate, string, PrintLibOptions> handler = GetPrintLibOptions;
            if (handler != null)
            {
                options = handler(format, getSignature, custCopy, resultTemplate, uiCulture);
            }

            if (options == null)
            {
                return null;
            }

            // The letterhead chosen in print options overrides the one supplied by the handler.
            if (PrintOptionsPresenter.PaperType.HasValue)
            {
                options.LetterHead = PrintOptionsPresenter.PaperType.Value;
            }

            return options;
        }

        private void SetCulture(string culture)
        {
            EstData.Xm8State.CultureCode = culture;
            Core.Sys.Cultures.Current = culture;
        }

        private string GetLongAngledWaterMark()
        {
            if (EstData.Xm8State.CompanyType == CompanyTypeEnum.IntIns &&
                EstData.EstimateDoc.Info.DoNotReport)
            {
                return RS.RECORD_ONLY;
            }
            return null;
        }

        private string GetShortAngledWaterMark()
        {
            if (EstData.Xm8State.CompanyType == CompanyTypeEnum.IntIns &&
                EstData.EstimateDoc.Info.TestFlag)
            {
                return RS.TEST;
            }
            return null;
        }

        /// <summary>
        /// Runs after every customer-copy draft print. The file name is the project code with an
        /// XML extension, so each run overwrites the previous export.
        /// </summary>
        private void TriggerExtXmlExport()
        {
            SystemSettingsDoc systemSettingsDoc = GetSystemSettingsDoc();
            if (systemSettingsDoc.JobCostXMLExport &&
                EstData.Xm8State.IsAvailable(AvailableEnum.JobCostXML))
            {
                ProjAB ab = new ProjAB(EstData, ProjAmountsIgnore.IgnoreNone);
                ParseTemplate.SetUpProjAB(ref ab, true, true, false, false);

                if (!Directory.Exists(systemSettingsDoc.JobCostXMLExportPath))
                {
                    string errorMsg = RS.EXPORT_PATH_NOT_FOUND(systemSettingsDoc.JobCostXMLExportPath);
                    ShowMessageBox(MessageType.Warning, errorMsg);
                    return;
                }

                string filename = Path.ChangeExtension(
                        Path.Combine(systemSettingsDoc.JobCostXMLExportPath, EstData.EstimateDoc.Info.ProjCode), "XML");
                JobCostXML.Run(filename, ab, EstData, false, systemSettingsDoc);
            }
        }

        private SystemSettingsDoc GetSystemSettingsDoc()
        {
            return EstData.Xm8State.SystemSettings;
        }

        /// <summary>
        /// The last-used profile shares these setting objects, and sketch items are cleared on the
        /// shared SktOpts. That also clears them from the estimate's own sketch settings.
        /// </summary>
        private void SetLastUsedSettings()
        {
            LastUsedDoc lastUsedDoc = EstData.Xm8State.ProfileLastUsed;
            lastUsedDoc.PrintOpts = EstData.EstimateDoc.Setting.PrintOpts;
            lastUsedDoc.LineItemPrefixSettings = EstData.EstimateDoc.Setting.LinPrefixOpts;
            lastUsedDoc.ImageOpts = EstData.EstimateDoc.Setting.ImageOpts;
            lastUsedDoc.SketchOpts = EstData.EstimateDoc.Setting.SktOpts;
            lastUsedDoc.SketchOpts.ClearSketchViews();
        }

        public void SetButtonsEnabled()
        {
            PrintOptionsPresenter.SetButtonsEnabled();
        }

        /// <summary>
        /// The temporary PDF is deleted on every path. A failed print is reported as the upload
        /// being unavailable for the named report.
        /// </summary>
        private bool UploadEstReport(string selectedReport, out string result)
        {
            const string proposedDocumentType = "Estimate Report";
            const string proposedDocCode = "ER";
            string customerCopyPDF = Paths.GetTempFilename();

            if (!OnPrint(PrintFormat.PDF, customerCopyPDF))
            {
                SysFile.SafeDeleteFile(customerCopyPDF);
                result = RS.PMT_TRACKER_CANT_UPLOAD_RPT(selectedReport);
                return false; //The user canceled the Report generation
            }

            string errResponse;
            if (!EstData.UploadDocument(customerCopyPDF, selectedReport, (string)null, ".pdf", true, "",
                                        proposedDocCode, proposedDocumentType, out errResponse))
            {
                //Error with uploading document.  Display error in error box
                SysFile.SafeDeleteFile(customerCopyPDF);
                result = errResponse;
                return false;
            }
            SysFile.SafeDeleteFile(customerCopyPDF);
            result = "";
            return true;
        }

        private PriceList GetCheckPointPL()
        {
            PLDoc plDoc = EstData.ChkPntPLKeyObj.GetRec()?.Doc;
            if (plDoc != null)
            {
                return new PriceList(plDoc);
            }
            return null;
        }

        #endregion

        private void SetButtonsEnabled(bool isEnabled)
        {
            if (ExportButton != null)
            {
                ExportButton.IsEnabled = isEnabled;
            }
            if (ExportButtonList != null)
            {
                ExportButtonList.IsEnabled = isEnabled;
            }
            if (ViewButton != null)
            {
                ViewButton.IsEnabled = isEnabled;
            }
            if (UploadButton != null)
            {
                UploadButton.IsEnabled = isEnabled;
            }
            if (PrintButton != null)
            {
                PrintButton.IsEnabled = isEnabled;
            }
        }

        #region IEstimateTabPresenter Methods

        public ButtonListModel SetupButtons()
        {
            return new ButtonListModel();
        }

        /// <summary>
        /// The overlay wins. Buttons that print options enabled are turned off again while it is
        /// visible.
        /// </summary>
        public void SetPrintButtonsEnabled()
        {
            if (PrintOptionsPresenter.IsSelected)
            {
                PrintOptionsPresenter.SetButtonsEnabled();
            }
            if (IsOverlayVisible)
            {
                SetButtonsEnabled(false);
            }
            ReportChanged?.Invoke(_selectedReportDocExt);
        }

        public void CleanUp()
        {
            NavigationMenuBarPresenter navigationBar = NavigationMenuBarPresenter;
            if (navigationBar != null)
            {
                navigationBar.ItemClicked -= NavigationManuBarItemClicked;
                navigationBar.SelectedItemChanged -= NavigationManuBarSelectedItemChanged;
            }
            PrintOptionsPresenter?.CleanUp();
        }

        public override void Initialized()
        {
            NavigationMenuBarPresenter navigationBar = NavigationMenuBarPresenter;
            if (navigationBar != null)
            {
                navigationBar.SelectedItem = navigationBar.Items.Count > 0 ? navigationBar.Items[0] : null;
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            ImageOptionsPresenter?.Refresh();
            SketchOptionsPresenter?.Refresh();
            ReportInfoPresenter?.Refresh();
        }

        #endregion

        #region Public Properties

        public bool IsSelected { get; set; }

        public EstData EstData
        {
            get { return _model.EstData; }
        }

        public List<PrintFormPresenter.PrintButtons> HiddenPrintButtons { get; private set; }

        internal ButtonController ViewButton
        {
            get { return _viewButton; }
            set
            {
                _viewButton = value;
                PrintOptionsPresenter.ViewButton = value;
            }
        }
        private ButtonController _viewButton;

        internal ButtonController PrintButton
        {
            get { return _printButton; }
            set
            {
                _printButton = value;
                PrintOptionsPresenter.PrintButton = value;
            }
        }
        private ButtonController _printButton;

        internal ButtonController ExportButton
        {
            get { return _exportButton; }
            set
            {
                _exportButton = value;
                PrintOptionsPresenter.ExportButton = value;
            }
        }
        private ButtonController _exportButton;

        internal ButtonController ExportButtonList
        {
            get { return _exportButtonList; }
            set
            {
                _exportButtonList = value;
                PrintOptionsPresenter.ExportButtonList = value;
            }
        }
        private ButtonController _exportButtonList;

        internal ButtonController UploadButton
        {
            get { return _uploadButton; }
            set
            {
                _uploadButton = value;
                PrintOptionsPresenter.UploadButton = value;
            }
        }
        private ButtonController _uploadButton;

        public PrintOptionsPresenter PrintOptionsPresenter
        {
            get;
            private set;
        }

        public LIDOptionsPresenter LidOptionsPresenter
        {
            get;
            private set;
        }

        public ImageOptionsPresenter ImageOptionsPresenter
        {
            get;
            private set;
        }

        public SketchOptionsPresenter SketchOptionsPresenter
        {
            get;
            private set;
        }

        public ReportInfoPresenter ReportInfoPresenter
        {
            get;
            private set;
        }

        public EBRCBOptionsPresenter EBRCBOptionsPresenter
        {
            get;
            private set;
        }

        public bool EbrcbOptionsVisible => EBRCBOptionsPresenter != null && EBRCBOptionsPresenter.IsSelected;
        public bool Memorialize { get; set; }

        public NavigationMenuBarPresenter NavigationMenuBarPresenter
        {
            get;
            private set;
        }

        public string Name => _model.Name;

        public PrintControl PrintType => _model.PrintType;

        /// <summary>
        /// The setter runs ApplyFilter. ApplyFilter assigns this property again, and the re-entry
        /// guard in ApplyFilter stops the recursion.
        /// </summary>
        public ObservableCollection<KeyValuePair<ReportTemplateSelectionItem, string>> Reports
        {
            get { return _model.Reports; }
            set
            {
                _model.Reports = value;
                ApplyFilter();
                OnChange(() => Reports);
            }
        }

        public KeyValuePair<ReportTemplateSelectionItem, string> SelectedReport
        {
            get { return _model.SelectedReport; }
            set
            {
                _model.SelectedReport = value;
                OnChange(() => SelectedReport);

                // A cleared selection skips every check below and leaves the previous doc loaded.
                if (SelectedReport.Key == null)
                {
                    return;
                }
                TemplateTypeEnum type = SelectedReport.Key.Type;
                string templateName = SelectedReport.Key.Name;

                bool isPtPaymentReport = "PT_PAYMENT_REPORT".Equals(templateName);
                EstData.EstimateDoc.Setting.PrintOpts.ReportName = templateName;

                // The buttons are enabled and the overlay hidden first, so a block from the
                // previous report does not carry over. The checks below can block again.
                SetButtonsEnabled(true);
                IsOverlayVisible = false;
                if (!isPtPaymentReport && type == TemplateTypeEnum.SnapshotTotalsComparisonReport &&
                    EstData.EstimateDoc.ProjectSnapshots.Count == 0)
                {
                    OverlayText = RS.NO_SNAPSHOTS_TO_COMPARE;
                    IsOverlayVisible = true;
                    SetButtonsEnabled(false);
                }
                else if (!isPtPaymentReport &&
                         type == TemplateTypeEnum.SnapshotCategoryComparisonReport)
                {
                    EstData.GetEstimatesAsync(_model.State ,new string[] { EstData.EstimateDoc.Info.ProfileCode },
                                                        items =>
                                                        {
                                                            // Category comparison needs at least two estimates
                                                            // in the same profile. The doc is loaded only when
                                                            // there are enough.
                                                            if (items.Count < 2)
                                                            {
                                                                ViewButton.IsEnabled = false;
                                                                OverlayText = RS.NO_ESTIMATES_TO_COMPARE;
                                                                IsOverlayVisible = true;
                                                                SetButtonsEnabled(false);
                                                            }
                                                            else
                                                            {
                                                                LoadReportDocExt();
                                                            }
                                                        });
                }
                else
                {
                    LoadReportDocExt();
                }

            }
        }

        public bool IsOverlayVisible
        {
            get { return _isOverlayVisible; }
            set 
            {
                _isOverlayVisible = value;
                if (PrintOptionsPresenter != null)
                {
                    PrintOptionsPresenter.IsOverlayVisible = value;
                }
                OnChange(() => IsOverlayVisible);
            }
        }

        public string OverlayText
        {
            get { return _overlayText; }
            set
            {
                _overlayText = value;
                OnChange(() => OverlayText);
            }
        }

        /// <summary>
        /// Setting null is stored but tells no tab. Otherwise print options are updated first,
        /// because the image and sketch tabs read PrintImages and PrintSketchAtTheEnd from it.
        /// </summary>
        private ReportDocExt SelectedReportDoc
        {
            get { return _selectedReportDocExt; }
            set
            {
                _selectedReportDocExt = value;
                if (_selectedReportDocExt == null)
                {
                    return;
                }

                PrintOptionsPresenter.IsCCFD = CustomerCopyFinalOrChangeReportIsSelected();
                PrintOptionsPresenter.ReportTemplateType = SelectedReport.Key.Type;
                PrintOptionsPresenter.ReportChanged(_selectedReportDocExt);

                foreach (IEstimateTabPresenter presenter in _presenters)
                {
                    if (presenter is ImageOptionsPresenter)
                    {
                        (presenter as ImageOptionsPresenter).CanPrint = PrintOptionsPresenter.PrintImages;
                        presenter.ReportChanged(_selectedReportDocExt);
                    }
                    else if (presenter is SketchOptionsPresenter)
                    {
                        (presenter as SketchOptionsPresenter).CanPrint = PrintOptionsPresenter.PrintSketchAtTheEnd;
                        presenter.ReportChanged(_selectedReportDocExt);
                    }
                    else if (!(presenter is PrintOptionsPresenter))
                    {
                        presenter.ReportChanged(_selectedReportDocExt);
                    }
                }
#if false // A report's own image template (ReportDoc2.ImagesTemplate kept in the image options' ImageTemplateID) is
          // Jalterel.Core.Report's engine; Ixrerio's ImageOptsSetting has no template id and Ixrerio.Rpt.DataParse's
          // PrintLib picks the image template from the image options (PrintLib.GetImageTemplate), so the tab stays.
                MaybeChangeOptionsImageTemplate(_selectedReportDocExt.Doc, EstData.EstimateDoc.Setting.ImageOpts);
                
                // A report that names its own image template hides the image tab and forces
                // annotations on.
                ImageOptionsPresenter.Visibility = !EstData.EstimateDoc.Setting.ImageOpts.HasDesignatedImageTemplate;
                if (!ImageOptionsPresenter.Visibility)
                {
                    EstData.EstimateDoc.Setting.ImageOpts.PrintAnnotations = true;
                }
#endif
                if (ReportChanged != null)
                {
                    ReportChanged(_selectedReportDocExt);
                }
            }
        }

#if false // See ReportChanged: Ixrerio's image options hold no designated template.
        private static void MaybeChangeOptionsImageTemplate(ReportDoc2 doc, Ixrerio.Data.ImageOptsSetting imageOpts)
        {

            imageOpts.ImageTemplateID = !string.IsNullOrWhiteSpace(doc.ImagesTemplate) ? doc.ImagesTemplate : null;            
        }
#endif
        #endregion

        #region IPrintPresenter Properties

        public IEstimateTabPresenter SelectedTab
        {
            get { return _selectedTab; }
            // The outgoing tab's settings are saved before the switch. Clearing the selection
            // saves but does nothing more.
            set
            {
                SaveSelectedTabSettings();
                _selectedTab = value;
                if (value == null)
                {
                    return;
                }
                if (_selectedTab is ImageOptionsPresenter)
                {
                    ((ImageOptionsPresenter) _selectedTab).CanPrint = PrintOptionsPresenter.PrintImages;
                }
                if (_selectedTab is SketchOptionsPresenter)
                {
                    ((SketchOptionsPresenter) _selectedTab).CanPrint = PrintOptionsPresenter.PrintSketchAtTheEnd;
                }
                SetPrintOptionsPresenterSelection();
                _selectedTab.Refresh();
                OnChange(() => SelectedTab);
                OnChange(() => EbrcbOptionsVisible);
            }
        }
        public HorizontalAlignment TabButtonAlignment { get { return HorizontalAlignment.Left; } }
        public ButtonListModel TabButtonList { get; set; }

        #endregion

        public bool LineItemsResequenced
        {
            get { return PrintOptionsPresenter.LIResequenced; }
        }
    }
}
