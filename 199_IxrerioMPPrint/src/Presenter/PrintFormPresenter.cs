/*
 * Runs the print dialog. It builds the tab presenters and gives each one the shared View, Print,
 * Export and Upload button controllers. Button and context-menu commands are sent to whichever tab
 * is selected. Before Print or View, it saves the estimate-report tab's settings and walks the
 * estimate's groups; if the print tag filter leaves no line item, it asks through
 * AllItemsAreFiltered before printing. A task started from the constructor attaches matching files
 * dropped into a polling folder. SaveAndRefresh stores the project's print options in the
 * profile's last-used document, and SelectDelayedTab applies the tab index passed to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using Ixrerio.Busi.Email;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Model;
using System.Windows;
using CoreRS = Core.Data.Res.RS;

namespace Ixrerio.MP.Print.Presenter
{
    public partial class PrintFormPresenter : Core.Sys.PresenterDialog<PrintFormModel>
    {
        /// <summary>
        /// Each label is both a key of the export dictionary in PopulateExportOptions and, prefixed
        /// with "_cc_", the automation id of its menu entry, so two labels in one dictionary must
        /// not be equal.
        /// </summary>
        private const string XML_EST_DATA = "Estimate Data XML";
        private const string XML_INSP_AUDIT = "Inspection Audit XML";
        private const string XML_JOB_COST = "Job Cost XML";
        private const string XML_LAB_MAT = "Labor && Material XML";
        private const string XML_RECAP_CAT = "Recap by Category XML";
        private const string XML_ROUGH_DRAFT = "Rough Draft XML";
        private const string XML_VARIATION = "Variation XML";
        private const string XML_CUSTOMER_EXPORT = "Customer Export XML";
        private const string TXT_RPT_TOTALS = "Report Totals Dump (text)";
        private const string TXT_VARIATION_AMTS = "Variation Amounts Dump (text)";

        /// <summary>
        /// Replaced each time GetAdmReportPresenter runs; null when the administrative tab is not
        /// built (valuations, or the feature unavailable).
        /// </summary>
        private AdmReportPresenter _admReportPresenter;
        /// <summary>
        /// Null when the documents tab is not built; RefreshAttachedDocs then passes null to
        /// RefreshAttDocs handlers, and CloseWindow skips its cleanup.
        /// </summary>
        private CustomDocumentsPresenter _customReportPresenter;
        /// <summary>
        /// Backing list for TabPages; SelectedTab, the Model's index, points into it.
        /// </summary>
        private ObservableCollection<IPrintPresenter> _tabPages;
        private UploadedDocumentsPresenter _uploadedDocumentPresenter;
        /// <summary>
        /// Subfolder of LocalApplicationData\Temp that GetPollingDirectory returns, creating it
        /// when missing.
        /// </summary>
        private const string POLLING_DIR = "ixrerio_polling";
        /// <summary>
        /// Polled file names are split on this delimiter into exactly three parts, read with the
        /// ELE_ indexes. For example "P1,,,J42,,,photo.jpg" gives profile "P1", project "J42" and
        /// attachment name "photo.jpg"; the extension stays on the last part because the whole file
        /// name is split.
        /// </summary>
        private const string DELIMITER = ",,,";
        private const int ELE_PROFILE_CODE = 0;
        private const int ELE_PROJ_NAME = 1;
        private const int ELE_FILENAME = 2;

        /// <summary>
        /// Tab index given to the constructor, held until SelectDelayedTab clamps and applies it,
        /// then cleared so later calls do nothing.
        /// </summary>
        private int? _delayedSelectedTab;

        /// <summary>The dialog's model, as the tab and button properties name it.</summary>
        private PrintFormModel Model { get { return _model; } }

        /// <summary>A delegate for a function with two inputs and an output parameter.</summary>
        /// <typeparam name="T">The type of the first input of the function.</typeparam>
        /// <typeparam name="T2">The type of the second input of the function.</typeparam>
        /// <typeparam name="TU">The type of the output parameter of the function.</typeparam>
        /// <typeparam name="TResult">The type of the result of the function.</typeparam>
        /// <param name="input">The first input of the function.</param>
        /// <param name="input2">The second input of the function.</param>
        /// <param name="output">The output parameter of the function.</param>
        /// <returns>The result of the function.</returns>
        public delegate TResult Func<in T, in T2, TU, out TResult>(T input, T2 input2, out TU output);

        /// <summary>
        /// Set by the host; GetEstReportPresenter asks it each time the snapshot option is checked
        /// and treats a null delegate as not allowed.
        /// </summary>
        public Func<bool> AllowSnapshot;

        /// <summary>
        /// Administrator-only memorialize entry of the Export drop-down; starts hidden and follows
        /// the print options' IsCCFD through PrintOptionsPresenter_CCFDChanged. Null for every
        /// other company type.
        /// </summary>
        private ContextMenuController _saveCustCopy;

        public PrintFormPresenter([NotNull] PrintFormModel model, int selectedTab, string selectedReport)
            : base(model)
        {
            // SetupButtons must run before SetupTabs: each tab presenter copies the button
            // controllers when it is created, so reversing the calls would give the tabs null
            // buttons.
            SetHelpId();
            SetupButtons();
            SetupTabs(model.FromReportDesigner, selectedReport);
            // True only when the system settings enable job cost XML export and the job cost
            // feature is available.
            if (EstData.Xm8State.SystemSettings.JobCostXMLExport && EstData.Xm8State.IsAvailable(AvailableEnum.WELVEDEX_XCTJOBCOST))
            {
                GenerateRoughDraftXML = true;
            }
            else
            {
                GenerateRoughDraftXML = false;
            }
            // Polling starts here, before the delayed tab is stored.
            GetAndProcessPolling();
            _delayedSelectedTab = selectedTab;
        }

        /// <summary>
        /// Starts ProcessPollingDirectory as a task only when the polling feature is available, the
        /// estimate is not read-only, the folder exists or can be created, and no earlier poll is
        /// still running. _polling is set before Start, so calls made while a poll runs start
        /// nothing.
        /// </summary>
        private void GetAndProcessPolling()
        {
            string pollingDir;
            // The && order means GetPollingDirectory, which may create the folder, is only reached
            // after the feature and status checks pass.
            if (EstData.Xm8State.IsAvailable(AvailableEnum.PNA_POLING) && !EstData.IsReadOnlyStatus()
             && GetPollingDirectory(out pollingDir) && !_polling)
            {
                _polling = true;
                Task task = new Task(ProcessPollingDirectory);
                task.Start();
            }
        }

        /// <summary>
        /// Builds the dialog's tabs as the Windows Forms print form (093's PrintForm.LoadControls) does: the estimate
        /// reports (the valuation reports for a valuation), the administrative reports where the user may print them,
        /// and, outside the report designer, the documents, the report macros (not for a valuation) and the
        /// uploaded reports.
        /// </summary>
        private void SetupTabs(bool fromReportDesigner, string selectedReport)
        {
            // A valuation changes which reports the estimate tab lists and leaves out the
            // administrative and report macro tabs.
            bool isValuation = EstData.EstimateDoc.Info.ProjType == ProjectType.Valuation;
            // The estimate reports tab is always created and always sits at index 0.
            var tabs = new ObservableCollection<IPrintPresenter> { GetEstReportPresenter(isValuation, selectedReport) };
            ReportMacroPresenter reportMacroPresenter = null;
            if (!isValuation && EstData.Xm8State.IsAvailable(AvailableEnum.AdminReports))
            {
                tabs.Add(GetAdmReportPresenter(true));
            }
            if (!fromReportDesigner)
            {
                if (EstData.Xm8State.IsAvailable(AvailableEnum.CustomDocs))
                {
                    tabs.Add(GetCustomDocPresenter());
                }
                if (!isValuation)
                {
                    // The assignment keeps a reference for the callback below; it stays null when
                    // no macros tab is built, and the callback then skips it.
                    tabs.Add(reportMacroPresenter = GetReportMacroPresenter());
                }
                tabs.Add(GetUploadDocPresenter());
            }
            // One load of the profile's templates lists the estimate-reports tab's (its own filter keeps the estimate's
            // reports) and the report macros tab's reports.
            Model.GetReportItemsForTabs(items =>
            {
                // Each template is shown with its Desc as the display text.
                EstReportPresenter.Reports = new ObservableCollection<KeyValuePair<ReportTemplateSelectionItem, string>>(
                    items.Select(item => new KeyValuePair<ReportTemplateSelectionItem, string>(item, item.Desc)));
                if (reportMacroPresenter != null)
                    reportMacroPresenter.Reports = new ObservableCollection<ReportTemplateSelectionItem>(items);
            });
            // Assigned once, after every tab is added, so the TabPages change notification fires
            // with the complete list.
            TabPages = tabs;
        }

        /// <summary>
        /// Attaches each polled file whose name ("profile,,,project,,,name") matches this project's profile and
        /// project code, then deletes it from the folder (093's PrintForm does the same). Files for other projects,
        /// with unaccepted extensions or with the wrong part count are left in place; a file that cannot be deleted
        /// has its attachment removed again, so the next poll does not attach it twice.
        /// </summary>
        private void ProcessPollingDirectory()
        {
            // The finally clears _polling even when listing the folder or attaching throws, so a
            // later GetAndProcessPolling can start again; the exception itself still leaves the
            // task.
            try
            {
                string pollingDir;
                if (!GetPollingDirectory(out pollingDir))
                {
                    return;
                }
                var delimiterArray = new[] { DELIMITER };
                foreach (string file in Directory.GetFiles(pollingDir))
                {
                    // _closing is set by SaveAndRefresh; the loop stops between files, never in
                    // the middle of one.
                    if (_closing)
                    {
                        break;
                    }
                    // RemoveEmptyEntries drops empty parts, so "P1,,,,,,x" yields only two parts
                    // and the file is skipped by the count check below.
                    string[] items = Path.GetFileName(file).Split(delimiterArray, StringSplitOptions.RemoveEmptyEntries);
                    // The file must have an accepted extension, exactly three parts, this
                    // estimate's profile and project codes, and a non-empty name; anything else
                    // stays in the folder for another estimate or is never picked up.
                    if (!CustomDocumentsPresenter.AcceptExtension(file) || items.Length != 3 ||
                        items[ELE_PROFILE_CODE] != EstData.EstimateDoc.Info.ProfileCode ||
                        items[ELE_PROJ_NAME] != EstData.EstimateDoc.Info.ProjCode || items[ELE_FILENAME].Length == 0)
                    {
                        continue;
                    }
                    int id;
                    string reason;
                    // When Add fails, the file is left in the folder and is tried again on the
                    // next poll.
                    if (!EstData.EstimateDoc.AttachedDocs.Add(file, items[ELE_FILENAME], false, out id, out reason))
                    {
                        continue;
                    }
                    try
                    {
                        // The file is deleted after it is attached, so the next poll does not
                        // attach it again.
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        Log.LogException(ex);
                    }
                    finally
                    {
                        // Checking for the file, rather than relying on the catch, covers every
                        // way the file can remain; the attachment is then removed by the id Add
                        // returned.
                        if (File.Exists(file))
                        {
                            EstData.EstimateDoc.AttachedDocs.Remove(id);
                        }
                    }
                    // Runs once per attached file, from the polling task, and raises
                    // RefreshAttDocs.
                    RefreshAttachedDocs();
                }
            }
            finally
            {
                // Always cleared, including after the early return and after a break caused by
                // _closing.
                _polling = false;
            }
        }

        /// <summary>
        /// RefreshAttDocs receives _customReportPresenter, which may be null. RefreshLineItems is
        /// raised from SaveAndRefresh only when lines were resequenced, and its handlers are then
        /// dropped.
        /// </summary>
        public event Action<CustomDocumentsPresenter> RefreshAttDocs;
        public event Action RefreshLineItems;
        public event Action SaveSnapshot;

        /// <summary>
        /// Receives the message and the print continuation. DoPrint has already set Printing to
        /// true and only the continuation clears it, so a handler that never calls the continuation
        /// leaves Printing true.
        /// </summary>
        public event Action<string, Action> AllItemsAreFiltered;

        
        /// <summary>
        /// Resolves LocalApplicationData\Temp\ixrerio_polling. It returns false when Temp does not
        /// exist, because Temp itself is never created, or when creating the subfolder throws. The
        /// out value is assigned on every path, including false.
        /// </summary>
        private static bool GetPollingDirectory(out string pollingDir)
        {
            pollingDir = Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp"));
            if (Directory.Exists(pollingDir))
            {
                pollingDir = Path.Combine(pollingDir, POLLING_DIR);
                if (Directory.Exists(pollingDir))
                {
                    return true;
                }
                try
                {
                    Directory.CreateDirectory(pollingDir);
                }
                catch
                {
                    // IOExceptions are not predictable so just catch the base one
                    return false;
                }
                return true;
            }
            return false;
        }

        [NotNull]
        private AdmReportPresenter GetAdmReportPresenter(bool isAdm)
        {
            _admReportPresenter = new AdmReportPresenter(new AdmReportModel(EstData, isAdm));
            _admReportPresenter.PrintButton = PrintButton;
            _admReportPresenter.ViewButton = ViewButton;
            return _admReportPresenter;
        }

        [NotNull]
        private CustomDocumentsPresenter GetCustomDocPresenter()
        {
            _customReportPresenter = new CustomDocumentsPresenter(new CustomDocumentsModel(EstData));
            _customReportPresenter.PrintButton = PrintButton;
            _customReportPresenter.ViewButton = ViewButton;
            _customReportPresenter.ExportButton = ExportButton;
            _customReportPresenter.UploadButton = UploadButton;
            _customReportPresenter.SelectedTabChanged += CustomReportTabChanged;
            return _customReportPresenter;
        }

        /// <summary>
        /// A change of the documents presenter's inner tab recomputes button visibility and
        /// notifies bindings to PrintButtonList.
        /// </summary>
        private void CustomReportTabChanged(ICustomDocumentsTabPresenter presenter)
        {
            SetPrintButtonVisibility();
            OnChange(() => PrintButtonList);
        }

        [NotNull]
        private EstReportPresenter GetEstReportPresenter(bool isValuationReport, string selectedReport)
        {
            // Unlike the other tabs, this presenter also gets the Export drop-down. Its print
            // options are wired so the snapshot command raises SaveSnapshot, and SnapshotAllowed
            // asks AllowSnapshot each time it is read.
            EstReportPresenter = new EstReportPresenter(new EstReportModel(EstData, isValuationReport, selectedReport));
            EstReportPresenter.ExportButtonList = ExportButtonList;
            EstReportPresenter.ExportButton = ExportButton;
            EstReportPresenter.ViewButton = ViewButton;
            EstReportPresenter.PrintButton = PrintButton;
            EstReportPresenter.UploadButton = UploadButton;
            EstReportPresenter.PrintOptionsPresenter.SnapshotCommand = new RelayCommand(() => { SaveSnapshot?.Invoke(); });
            EstReportPresenter.PrintOptionsPresenter.SnapshotAllowed = () => AllowSnapshot?.Invoke() ?? false;
            // Unhooked again in CloseWindow.
            EstReportPresenter.PrintOptionsPresenter.CCFDChanged += PrintOptionsPresenter_CCFDChanged;
            return EstReportPresenter;
        }

        [NotNull]
        private ReportMacroPresenter GetReportMacroPresenter()
        {
            // Not kept in a field, because CloseWindow has no handler to unhook from it.
            ReportMacroPresenter result = new ReportMacroPresenter(new ReportMacroModel(EstData));
            result.ViewButton = ViewButton;
            result.ExportButton = ExportButton;
            result.PrintButton = PrintButton;
            result.UploadButton = UploadButton;
            return result;
        }

        [NotNull]
        private UploadedDocumentsPresenter GetUploadDocPresenter()
        {
            // No buttons are assigned; when this tab is selected, SelectedTab hides the whole
            // print button list.
            _uploadedDocumentPresenter = new UploadedDocumentsPresenter(new UploadedDocumentsModel(EstData));
            return _uploadedDocumentPresenter;
        }

        /// <summary>
        /// View and Print differ only in the memorialize flag given to the estimate presenter and
        /// the format passed to DoPrint.
        /// </summary>
        private void OnView()
        {
            EstReportPresenter.UpdateMemorialize(false);
            DoPrint(PrintFormat.Preview);
        }

        private void OnPrint()
        {
            EstReportPresenter.UpdateMemorialize(true);
            DoPrint(PrintFormat.Print);
        }

        /// <summary>
        /// Export acts only on the administrative and report macro tabs; on any other tab it only
        /// saves the estimate settings. Estimate-tab exports go through the Export drop-down
        /// entries.
        /// </summary>
        private void OnExport()
        {
            SaveEstReportSettings();
            IPrintPresenter printPres = TabPages[SelectedTab];
            if (printPres is AdmReportPresenter)
            {
                ((AdmReportPresenter)(printPres)).OnExport();
                return;
            }
            if (printPres is ReportMacroPresenter)
            {
                ((ReportMacroPresenter)(printPres)).OnExport();
                return;
            }
        }

        /// <summary>
        /// Each estimate export handler does nothing on other tabs and saves the tab settings
        /// first, so the export uses the current selections.
        /// </summary>
        private void OnExportPdf()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportPdf();
        }

        private void OnSaveCustomerCopy()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnSaveCustomerCopy();
        }

        /// <summary>
        /// Acts only when the documents tab is selected. The mail parameters are built from a
        /// temporary estimate copy carrying the updated PT information, and the email is composed
        /// only when building them succeeds.
        /// </summary>
        private void OnEmailInsuredRpt()
        {
            //updates the PT info from the summary tab prior to generating the report, so it shows up correctly.
            CustomDocumentsPresenter estDataPres = TabPages[SelectedTab] as CustomDocumentsPresenter;
            if (estDataPres != null)
            {
                bool bSavePT = false;
                EstData estData = Ixrerio.Busi.ReportUtils.GetTempEstDataWithUpdatedPTInfo(EstData, ref bSavePT);
                estDataPres.MakeInsuredReportMailParams(estData).OnSuccess(AddWindowHandleAndComposeEmail);
            }
        }

        //creates a report showing all the final draft sep cov reports as ADM
        private void OnEmailSepCov()
        {
            // Acts only on the documents tab; the final-draft mail parameters are built without
            // the estimate copy the other two document emails use.
            CustomDocumentsPresenter estDataPres = TabPages[SelectedTab] as CustomDocumentsPresenter;
            if (estDataPres != null)
            {
                string adjuster;
                Ixrerio.Rpt.DataParse.ReportUtils.GetFinalDraftName(EstData.Xm8State, EstData.Xm8State.ProfileCode, out adjuster);
                estDataPres.MakeFinalDraftMailParams().OnSuccess(AddWindowHandleAndComposeEmail);
            }
        }

        //creates a report showing Supplement details for PMT
        private void OnEmailSplDets()
        {
            // Follows the same path as OnEmailInsuredRpt, but builds supplement details.
            CustomDocumentsPresenter estDataPres = TabPages[SelectedTab] as CustomDocumentsPresenter;
            if (estDataPres != null)
            {
                bool bSavePT = false;
                EstData estData = Ixrerio.Busi.ReportUtils.GetTempEstDataWithUpdatedPTInfo(EstData, ref bSavePT);
                estDataPres.MakeSupplementDetailsMailParams(estData).OnSuccess(AddWindowHandleAndComposeEmail);
            }
        }

        /// <summary>
        /// Works on any tab that can build mail parameters. After composing, each attachment path
        /// is deleted, and a failed delete is ignored.
        /// </summary>
        private void OnEmail()
        {
            IMailParamsFactory custDataPres = TabPages[SelectedTab] as IMailParamsFactory;
            if (custDataPres == null)
            {
                return;
            }

            custDataPres.MakeMailParams().OnSuccess(delegate (MailParams mailParams)
            {
                AddWindowHandleAndComposeEmail(mailParams);
                foreach (var attachment in mailParams.Attachments)
                {
                    try
                    {
                        File.Delete(attachment);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            });
        }

        /// <summary>
        /// Shared by the two recipient entries. Only the claim rep entry is offered when its
        /// address is non-empty; the insured entry passes the stored address as it is.
        /// </summary>
        private void OnEmailPdf(IEnumerable<string> recipients)
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.MakeMailParams(recipients).OnSuccess(AddWindowHandleAndComposeEmail);
        }

        private void OnEmailInsured()
        {
            OnEmailPdf(new[] { EstData.EstimateDoc.Contacts.Client.ContactMethods.Email.Address });
        }

        private void OnEmailClaimRep()
        {
            OnEmailPdf(new[] { EstData.EstimateDoc.Contacts.ClaimRep.ContactMethods.Email.Address });
        }

        public Func<IntPtr> GetWindowHandle { get; set; }

        /// <summary>
        /// A non-empty string from the composer means composing failed, and it is reported through
        /// FailedToComposeEmail.
        /// </summary>
        private void ComposeEmail(MailParams mailParams)
        {
            string error = new EmailComposerFactory().MakeEmailComposer().ComposeEmail(mailParams);
            if (!string.IsNullOrEmpty(error))
            {
                SysAction.RunAction(FailedToComposeEmail, error);
            }
        }

        /// <summary>
        /// Every compose path goes through here, so the window handle from GetWindowHandle is set
        /// on the parameters before composing.
        /// </summary>
        private void AddWindowHandleAndComposeEmail(MailParams mailParams)
        {
            mailParams.WinHandle = SysFunc.RunFunc(GetWindowHandle, default(IntPtr));
            ComposeEmail(mailParams);
        }

        public event Action<string> FailedToComposeEmail;

        private void OnExportEstDataXml()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportEstDataXml();
        }

        private void OnExportInspectAuditXml()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportInspectAuditXml();
        }

        private void OnExportJobCostXml()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportJobCostXml();
        }

        private void OnExportLaborAndMatXml()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportLaborAndMatXml();
        }

        private void OnRecapByCatXml()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnRecapByCatXml();
        }

        private void OnExportRoughDraftXml()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportRoughDraftXml();
        }

        private void OnExportVariationXml()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();

            // The variation export needs EstData.ChkPntPLCode. When it is empty, an information
            // message is shown and nothing is exported, after the settings have already been
            // saved.
            if (EstData.ChkPntPLCode.Length == 0)
            {
                ShowInfoWithNoParent(RS.YOU_NEED_TO_SET_UP_A);
                return;
            }

            estDataPres.OnExportVariationXml();
        }

        private void OnExportCustomerXml()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportCustomerXml();
        }

        private void OnExportRptTotsTxt()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportRptTotsTxt();
        }

        private void OnExportVariationTxt()
        {
            EstReportPresenter estDataPres = TabPages[SelectedTab] as EstReportPresenter;
            if (estDataPres == null)
            {
                return;
            }

            SaveEstReportSettings();
            estDataPres.OnExportVariationTxt();
        }

        /// <summary>
        /// Printing is true during the upload. The attachment cache is opened only when none is
        /// open, and only a cache opened here is closed again, so a cache the caller already had
        /// stays open.
        /// </summary>
        private void OnUpload()
        {
            Printing = true;
            SaveEstReportSettings();
            IPrintPresenter printPresenter = TabPages[SelectedTab];
            bool initedCache = false;
            if (EstData.AttachmentCache == null)
            {
                EstData.InitXSSCache(true);
                initedCache = true;
            }
            printPresenter.OnUpload();
            if (initedCache)
            {
                EstData.CloseXSSCache();
            }
            Printing = false;
        }

        /// <summary>
        /// Printing is set before the filter check and cleared only by the continuation, after the
        /// selected tab prints. ExtendedTimePrinting is reset on every print.
        /// </summary>
        private void DoPrint(PrintFormat format)
        {
            SaveEstReportSettings();
            Printing = true;
            ExtendedTimePrinting = false;
            IPrintPresenter selectedTab = TabPages[SelectedTab];
            CheckForUnfilteredLineItems(selectedTab as EstReportPresenter,
               () => { selectedTab.OnPrint(format); Printing = false; });
        }

        /// <summary>
        /// A null continuation only clears Printing, and a tab other than the estimate tab prints
        /// at once. Otherwise it builds accumulation settings with the project's print tag filters,
        /// turning tag filtering on only when at least one tag is set, and walks every group. It
        /// asks before printing only when something was excluded and nothing passed the filter.
        /// </summary>
        private void CheckForUnfilteredLineItems(EstReportPresenter estPres,Action onComplete)
        {
            if (onComplete == null)
            {
                Printing = false;
                return;
            }
            if (estPres == null)
            {
                onComplete();
                return;
            }
            EstData estData = EstData;

            Ixrerio.Busi.ProjAccum.Settings settings = new Ixrerio.Busi.ProjAccum.ProjAmounts(estData, ProjAmountsIgnore.IgnoreNone).Settings;
            settings.FilterByTags = estData.EstimateDoc.Setting.PrintFilters.TagFilters.NumTags > 0;
            settings.TagFilters = estData.EstimateDoc.Setting.PrintFilters.TagFilters;
            bool filterHasExcludedItems = false;
            bool itemHasEscapedFilter = false;
            AccumulateGroupForUnfilteredItems(estData.EstimateDoc.RootGroup, settings,ref filterHasExcludedItems,ref itemHasEscapedFilter);
            // With 3 items all excluded, excluded is true and escaped is false, so it asks. With 1
            // of 3 included, escaped is true and it prints. When settings.NoFilter is set, neither
            // flag changes and it prints.
            if (!filterHasExcludedItems ||  itemHasEscapedFilter)
            {
                onComplete();
                return;
            }
            
            // Without a subscriber, printing goes ahead even though every item is filtered out.
            if (AllItemsAreFiltered != null)
            {
                AllItemsAreFiltered(RS.EST_REPORT_ALL_ITEMS_FILTERED, onComplete);
                return;
            }
            onComplete();
        }

        /// <summary>
        /// Walks depth-first, subgroups before the group's own items. It stops as soon as one item
        /// passes the filter, since one is enough to print. Both flags change only when
        /// settings.NoFilter is false.
        /// </summary>
        private static void AccumulateGroupForUnfilteredItems([NotNull]GroupingDoc grp, Ixrerio.Busi.ProjAccum.Settings settings,
            ref bool filterHasExcludedItems,ref bool itemHasEscapedFilter)
        {
            GroupingDoc subGrp;
            // Provides the labor-minimum callbacks IsItemInFilter needs; a new one is made for
            // each group visited.
            LaborMinimumVirtualizor laborMinVirtualizor = new LaborMinimumVirtualizor(settings.EstData);
            // A null subgroup ends the loop the same way as GetFirst or GetNext returning false.
            if (grp.GetFirst(out subGrp) && subGrp!=null)
            {
                do
                {
                    AccumulateGroupForUnfilteredItems(subGrp, settings, ref filterHasExcludedItems, ref itemHasEscapedFilter);
                    if (itemHasEscapedFilter) return;

                } while (grp.GetNext(ref subGrp) && subGrp != null);

            }

            ItemsDoc items = grp.Items;
            ItemDoc itemDoc;
            // A group without items returns here, after its subgroups.
            if (!items.GetFirst(out itemDoc)) return;

            bool isMiscellaneousLine = false;
            bool onCondition = false;
            bool isLaborMinLine = false;
            do
            {
                if (Ixrerio.Busi.ProjAccum.ProjAmounts.IsItemInFilter(itemDoc, settings, laborMinVirtualizor.DoesItemAccumulate, laborMinVirtualizor.GetTransferItem,
                    out isMiscellaneousLine, out onCondition, out isLaborMinLine))
                {
                    if (!settings.NoFilter)
                    {
                        itemHasEscapedFilter = true;
                        return;
                    }
                }
                else
                {
                    if(!settings.NoFilter) filterHasExcludedItems = true;
                }

            } while (items.GetNext(ref itemDoc));
        }

        /// <summary>
        /// The CreateButton order sets the button order: View, Print, Upload when allowed, Email,
        /// Email list, Export, Export list. Upload exists only when the estimate can be uploaded
        /// and the profile code is not "2T"; otherwise UploadButton stays null. The drop-downs have
        /// a no-op main action, and their menu entries do the work.
        /// </summary>
        private void SetupButtons()
        {
            CloseHelpButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;
            PrintButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;
            ObservableCollection<ContextMenuController> exportOptions = PopulateExportOptions();
            ObservableCollection<ContextMenuController> emailOptions = new ObservableCollection<ContextMenuController>
                    {
                        GetContextController(RS.EMAIL_INCLUDE_INSURED_REPORT, OnEmailInsuredRpt, "_cc_emailIncludeInsuredReport"),               
                        GetContextController(RS.EMAIL_INCLUDE_FINAL_DRAFT_SEP_COVERAGE_TYPE, OnEmailSepCov, "_cc_emailFinalDraftSepCov")
                    };

            // The supplement-details email entry is added only when that report is available for
            // this estimate.
            if (Ixrerio.Busi.ReportUtils.IsPmtTrackerLMSupplementRptAvailable(EstData))
            {
                emailOptions.Add(GetContextController(RS.EMAIL_INCLUDE_SUPPLEMENT_DETAILS, OnEmailSplDets, "_cc_emailIncludeSup"));
            }

            ExportButtonList = new ButtonDropDownController(true, CoreRS.EXPORT, () => { }, exportOptions,
                "_btnExportList");
            EmailButtonList = new ButtonDropDownController(true, CoreRS.EMAIL, () => { }, emailOptions,
                "_btnEmailList");
            ExportButton = new ButtonController(true, CoreRS.EXPORT, OnExport, "_btn_export");
            EmailButton = new ButtonController(true, CoreRS.EMAIL, OnEmail,"_btn_email");
            PrintButton = new ButtonController(true, CoreRS.PRINT, OnPrint, "_btn_print");
            ViewButton = new ButtonController(true, CoreRS.VIEW, OnView, "_btn_view");
            Model.PrintButtonList.CreateButton(ViewButton);
            Model.PrintButtonList.CreateButton(PrintButton);
            if (EstData.CanBeUploaded() && EstData.Xm8State.ProfileCode != "2T")
            {
                UploadButton = new ButtonController(true, CoreRS.UPLOAD_STR, OnUpload, "_btn_upload");
                Model.PrintButtonList.CreateButton(UploadButton);
            }
            Model.PrintButtonList.CreateButton(EmailButton);
            Model.PrintButtonList.CreateButton(EmailButtonList);
            Model.PrintButtonList.CreateButton(ExportButton);
            Model.PrintButtonList.CreateButton(ExportButtonList);
        }

        /// <summary>
        /// Guards against EstReportPresenter not having been created yet; SetupTabs always creates
        /// it.
        /// </summary>
        private void SaveEstReportSettings()
        {
            if (EstReportPresenter != null)
            {
                EstReportPresenter.SaveSelectedTabSettings();
            }
        }

        /// <summary>
        /// PDF export is always offered. The insured email entry needs INSURED_PRINT, and the claim
        /// rep entry also needs a claim rep address. Administrators get the hidden memorialize
        /// entry. The XML and text exports are added only when DebugMode.GenerateRoughDraftXML is
        /// set.
        /// </summary>
        private ObservableCollection<ContextMenuController> PopulateExportOptions()
        {
            ObservableCollection<ContextMenuController> options = new ObservableCollection<ContextMenuController>();
            options.Add(GetContextController(RS.EXPORT_PDF, OnExportPdf, "_cc_exportPDF"));
            if (EstData.Xm8State.IsAvailable(AvailableEnum.INSURED_PRINT))
            {
                ////only offer to email to the customer or claim rep if the service is available
                options.Add(GetContextController(RS.EMAIL_PDF, OnEmailInsured, "_cc_emailPDF"));
                if (HasClaimRepEmail)
                {
                    options.Add(GetContextController(RS.EMAIL_CLAIM_REP, OnEmailClaimRep, "_cc_emailClaimRep"));
                }
            }
            ////Administrator always has CCFD option available
            if (EstData.Xm8State.CompanyType == CompanyTypeEnum.Administrator)
            {
                _saveCustCopy = GetContextController(RS.MEMORIALIZE, OnSaveCustomerCopy, "_cc_saveCustomerCopy");
                _saveCustCopy.IsVisible = false;
                options.Add(_saveCustCopy);
            }
            if (DebugMode.GenerateRoughDraftXML)
            {
                Dictionary<string, Action> exportXmlList;
                // Profile code "2T" gets the labor and material export but not the customer
                // export; other profiles get the reverse, nine entries each.
                if (EstData.EstimateDoc.Info.ProfileCode == "2T")
                {
                    exportXmlList = new Dictionary<string, Action>
					    {
						    {XML_EST_DATA, OnExportEstDataXml},
						    {XML_INSP_AUDIT, OnExportInspectAuditXml},
						    {XML_JOB_COST, OnExportJobCostXml},
						    {XML_LAB_MAT, OnExportLaborAndMatXml},
						    {XML_RECAP_CAT, OnRecapByCatXml},
						    {XML_ROUGH_DRAFT, OnExportRoughDraftXml},
						    {XML_VARIATION, OnExportVariationXml},
						    {TXT_RPT_TOTALS, OnExportRptTotsTxt},
						    {TXT_VARIATION_AMTS, OnExportVariationTxt}										
					    };
                }
                else
                {
                    exportXmlList = new Dictionary<string, Action>
					{
						{XML_EST_DATA, OnExportEstDataXml},
						{XML_INSP_AUDIT, OnExportInspectAuditXml},
						{XML_JOB_COST, OnExportJobCostXml},
						{XML_RECAP_CAT, OnRecapByCatXml},
						{XML_ROUGH_DRAFT, OnExportRoughDraftXml},
						{XML_VARIATION, OnExportVariationXml},
                        {XML_CUSTOMER_EXPORT, OnExportCustomerXml},
						{TXT_RPT_TOTALS, OnExportRptTotsTxt},
						{TXT_VARIATION_AMTS, OnExportVariationTxt}
					};
                }

                foreach (KeyValuePair<string, Action> item in exportXmlList)
                {
                    // For example, "Job Cost XML" gets the automation id "_cc_Job Cost XML".
                    options.Add(GetContextController(item.Key, item.Value, "_cc_" + item.Key));
                }
            }
            return options;
        }

        /// <summary>
        /// The memorialize entry follows IsCCFD; for non-administrators the entry is null and
        /// nothing changes.
        /// </summary>
        private void PrintOptionsPresenter_CCFDChanged(object sender, EventArgs e)
        {
            if (_saveCustCopy != null)
            {
                _saveCustCopy.IsVisible = EstReportPresenter.PrintOptionsPresenter.IsCCFD;
            }
        }

        private static ContextMenuController GetContextController(string header, Action onCommand, string automationID)
        {

            return new ContextMenuController(header, header, onCommand,automationID);
        }

        private void SetHelpId()
        { }

        /// <summary>
        /// _closing is true during the save, which stops a running poll at its next file. The four
        /// option sets are assigned to the profile's last-used document before the user state is
        /// saved.
        /// </summary>
        public void SaveAndRefresh()
        {
            _closing = true;
            LastUsedDoc lastUsed = Model.Xm8State.ProfileLastUsed;
            ProjectSetting projSettings = EstData.EstimateDoc.Setting;
            lastUsed.PrintOpts = projSettings.PrintOpts;
            lastUsed.LineItemPrefixSettings = projSettings.LinPrefixOpts;
            lastUsed.ImageOpts = projSettings.ImageOpts;
            lastUsed.SketchOpts = projSettings.SktOpts;

            // Ixrerio's user state saves the profile's last-used document with its other changed documents
            // (Xm8StateBase.Save); the user's project defaults are not part of this save.
            Action<bool, string> onSaved = delegate (bool result, string reason)
            {
                if (!result)
                {
                    // A failed save only shows a message; the tab settings are still saved and the
                    // line items still refreshed.
                    ShowInfoWithNoParent(RS.PRINT_SETTINGS_SAVE_ERROR);
                }
                if (EstReportPresenter != null)
                {
                    EstReportPresenter.SaveSelectedTabSettings();
                    if (EstReportPresenter.LineItemsResequenced)
                    {
                        // Fired at most once: the handlers are dropped afterwards, so a later
                        // SaveAndRefresh does not raise it again.
                        RefreshLineItems?.Invoke();
                        RefreshLineItems = null;
                    }
                }
                _closing = false;
            };
            // The save runs synchronously and its result goes straight to onSaved, so _closing is
            // false again when this method returns.
            onSaved(Model.Xm8State.Save(false, out string saveReason), saveReason);
        }

        public void SelectDelayedTab()
        {
            if (!_delayedSelectedTab.HasValue)
            {
                return;
            }
            // Clamps into the tab range: 7 with 5 tabs becomes 4, and -2 becomes 0.
            SelectedTab = Math.Max(Math.Min(TabPages.Count - 1, _delayedSelectedTab.Value), 0);
            _delayedSelectedTab = null;
        }

        /// <summary>
        /// Refreshes each tab, then raises RefreshAttDocs once.
        /// </summary>
        public void Refresh()
        {
            foreach (IPrintPresenter prPresenter in TabPages)
            {
                prPresenter.Refresh();
            }
            RefreshAttachedDocs();
        }

        public void RefreshAttachedDocs()
        {
            if (RefreshAttDocs != null)
            {
                RefreshAttDocs(_customReportPresenter);
            }
        }

        /// <summary>
        /// First shows and enables each existing button, with Upload only while the estimate can
        /// still be uploaded. It then hides the buttons the selected tab lists and lets the tab set
        /// the enabled states. Every button but Upload is always created in SetupButtons, which is
        /// why only Upload is null-checked below.
        /// </summary>
        public void SetPrintButtonVisibility()
        {
            if (ViewButton != null)
            {
                ViewButton.IsVisible = true;
                ViewButton.IsEnabled = true;
            }
            if (PrintButton != null)
            {
                PrintButton.IsVisible = true;
                PrintButton.IsEnabled = true;
            }
            if (EmailButton != null)
            {
                EmailButton.IsVisible = true;
                EmailButton.IsEnabled = true;
            }
            if (EmailButtonList != null)
            {
                EmailButtonList.IsVisible = true;
                EmailButtonList.IsEnabled = true;
            }
            if (ExportButton != null)
            {
                ExportButton.IsVisible = true;
                ExportButton.IsEnabled = true;
            }
            if (ExportButtonList != null)
            {
                ExportButtonList.IsVisible = true;
                ExportButtonList.IsEnabled = true;
            }
            if (UploadButton != null && EstData.CanBeUploaded())
            {
                UploadButton.IsVisible = true;
                UploadButton.IsEnabled = true;
            }
            // A null list means the tab hides nothing.
            List<PrintButtons> buttons = TabPages[SelectedTab].HiddenPrintButtons;
            if (buttons != null)
            {
                foreach (PrintButtons button in buttons)
                {
                    switch (button)
                {
                    case PrintButtons.Upload:
                        if(UploadButton != null)
                            UploadButton.IsVisible = false;
                        break;
                    case PrintButtons.Email:
                        EmailButton.IsVisible = false;
                        break;
                    case PrintButtons.EmailList:
                        EmailButtonList.IsVisible = false;
                        break;
                    case PrintButtons.Export:
                        ExportButton.IsVisible = false;
                        break;
                    case PrintButtons.Print:
                        PrintButton.IsVisible = false;
                        break;
                    case PrintButtons.View:
                        ViewButton.IsVisible = false;
                        break;
                    case PrintButtons.ExportList:
                        ExportButtonList.IsVisible = false;
                        break;
                    default:
                        break;
                }
            }
			}
            TabPages[SelectedTab].SetPrintButtonsEnabled();
        }

        public override void Initialized() { }

        /// <summary>
        /// Unhooks the handlers added in GetEstReportPresenter and GetCustomDocPresenter, clears
        /// ReportChanged, and cleans up the documents presenter before the base close.
        /// </summary>
        public override void CloseWindow()
        {
            if (EstReportPresenter != null)
            {
                if (EstReportPresenter.PrintOptionsPresenter != null)
                {
                    EstReportPresenter.PrintOptionsPresenter.CCFDChanged -= PrintOptionsPresenter_CCFDChanged;
                }
                EstReportPresenter.ReportChanged = null;
            }
            if (_customReportPresenter != null)
            {
                _customReportPresenter.SelectedTabChanged -= CustomReportTabChanged;
                _customReportPresenter.CleanUp();
            }

            base.CloseWindow();
        }

        /// <summary>
        /// Set by the constructor from the job cost settings.
        /// </summary>
        public bool GenerateRoughDraftXML { get; set; }
        public ButtonListModel CloseHelpButtonList => Model.CloseHelpButtonList;
        /// <summary>
        /// Raises the change notification only when the value actually changes.
        /// </summary>
        public bool Printing
        {
            get
            {
                return Model.Printing;
            }
            set
            {
                if (Model.Printing == value)
                {
                    return;
                }
                Model.Printing = value;
                OnChange(() => Printing);
            }
        }

        public bool ExtendedTimePrinting
        {
            get
            {
                return Model.ExtendedTimePrinting;
            }
            set
            {
                if (value == Model.ExtendedTimePrinting)
                {
                    return;
                }
                Model.ExtendedTimePrinting = value;
                OnChange(() => ExtendedTimePrinting);
            }
        }

        /// <summary>
        /// Out-of-range values are ignored with no notice. The setter reads TabPages at the model's
        /// current index to clear its selection, so that index must already be valid.
        /// </summary>
        public int SelectedTab
        {
            get
            {
                return Model.SelectedTab;
            }
            set
            {
                if (value < 0 || TabPages.Count <= value)
                    return;

                TabPages[Model.SelectedTab].IsSelected = false;
                Model.SelectedTab = value;
                IPrintPresenter tab = TabPages[value];

                tab.IsSelected = true;
                // The window title follows the selected tab's Name.
                Title = tab.Name;
                tab.SetPrintButtonsEnabled();

                // The uploaded documents tab hides the whole print button list.
                PrintButtonList.IsVisible = !(tab is UploadedDocumentsPresenter);

                SetPrintButtonVisibility();
                OnChange(() => TabButtonList);
                OnChange(() => PrintButtonList);
                OnChange(() => TabButtonAlignment);
                OnChange(() => SelectedTab);
            }
        }

        /// <summary>
        /// Left before the tabs are set; afterwards the selected tab decides.
        /// </summary>
        public HorizontalAlignment TabButtonAlignment
        {
            get
            {
                if (TabPages == null)
                    return HorizontalAlignment.Left;

                return TabPages[SelectedTab].TabButtonAlignment;
            }
        }

        /// <summary>
        /// Returns an empty list before the tabs are set. Otherwise it uses the selected tab's
        /// list, asking the tab to build one when it has none.
        /// </summary>
        public ButtonListModel TabButtonList
        {
            get
            {
                if (TabPages == null)
                    return new ButtonListModel();

                var baseModel = TabPages[SelectedTab].TabButtonList;

                if (baseModel != null)
                    return baseModel;

                return TabPages[SelectedTab].SetupButtons();
            }
        }

        /// <summary>
        /// Held by the Model, which SetupButtons fills in button order.
        /// </summary>
        public ButtonListModel PrintButtonList => Model.PrintButtonList;

        public ObservableCollection<IPrintPresenter> TabPages
        {
            get
            {
                return _tabPages;
            }
            set
            {
                _tabPages = value;
                OnChange(() => TabPages);
            }
        }

        public string Title
        {
            get
            {
                return Model.Title;
            }
            set
            {
                // A null title is stored as an empty string.
                Model.Title = value ?? string.Empty;
                OnChange(() => Title);
            }
        }

        /// <summary>
        /// Set by GetEstReportPresenter; the dialog's settings saves and the CCFD handler use it.
        /// </summary>
        public EstReportPresenter EstReportPresenter { get; private set; }
        /// <summary>
        /// Each button is stored on the Model so the view can bind to it there; only this presenter
        /// assigns them.
        /// </summary>
        private ButtonController PrintButton
        {
            get
            {
                return Model.PrintButton;
            }
            set
            {
                Model.PrintButton = value;
            }
        }

        private ButtonController ViewButton
        {
            get
            {
                return Model.ViewButton;
            }
            set
            {
                Model.ViewButton = value;
            }
        }

        private ButtonController EmailButton
        {
            get
            {
                return Model.EmailButton;
            }
            set
            {
                Model.EmailButton = value;
            }
        }

        private ButtonController EmailButtonList
        {
            get
            {
                return Model.EmailButtonList;
            }
            set
            {
                Model.EmailButtonList = value;
            }
        }
        
        private ButtonController ExportButton
        {
            get
            {
                return Model.ExportButton;
            }
            set
            {
                Model.ExportButton = value;
            }
        }

        private ButtonController ExportButtonList
        {
            get
            {
                return Model.ExportButtonList;
            }
            set
            {
                Model.ExportButtonList = value;
            }
        }

        private ButtonController UploadButton
        {
            get
            {
                return Model.UploadButton;
            }
            set
            {
                Model.UploadButton = value;
            }
        }

        private bool HasInsuredEmail
        {
            get
            {
                return !string.IsNullOrEmpty(EstData.EstimateDoc.Contacts.Client.ContactMethods.Email.Address);
            }
        }

        /// <summary>
        /// Checked by PopulateExportOptions before offering the claim rep email entry.
        /// </summary>
        private bool HasClaimRepEmail
        {
            get
            {
                return !string.IsNullOrEmpty(EstData.EstimateDoc.Contacts.ClaimRep.ContactMethods.Email.Address);
            }
        }

        /// <summary>
        /// Values a tab lists in HiddenPrintButtons; SetPrintButtonVisibility hides the matching
        /// controller for each one.
        /// </summary>
        public enum PrintButtons
        {
            View = 0,
            Print = 1,
            Email = 2, 
            EmailList = 3,
            Export = 4,
            ExportList = 5,
            Upload = 6
        }

        /// <summary>
        /// Every estimate access in this presenter goes through the Model's EstData.
        /// </summary>
        private Busi.EstimateData.EstData EstData
        {
            get
            {
                return Model.EstData;
            }
        }

        /// <summary>
        /// _polling stops a second poll from starting while one runs; _closing is true while
        /// SaveAndRefresh saves and makes the poll loop stop.
        /// </summary>
        private bool _polling, _closing;
    }
}
