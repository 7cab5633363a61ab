/*
 * Presents print options for a work order: price rows, a choice of report templates, per-section
 * check boxes and View, Print and Export buttons, with the values kept in a PrintModel. The
 * constructor builds the price rows and the buttons, then loads the templates with IsBusy set
 * until a callback picks one. Picking a report loads its report document, rebuilds the section
 * check boxes from that document and stores the report name in the estimate's print options. Every
 * output path goes through Print, which parses the template against the work order and passes the
 * options to the PreviewPrint handler; email and PDF export also need handlers on their events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.ViewModel;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Data.Contact;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class PrintPresenter : Presenter<PrintModel>, IWorkOrderPresenter
    {
        public PrintPresenter([NotNull] PrintModel model)
            : base(model)
        {
            // SetupButtons must run before any report is selected, because selecting one ends in
            // UpdatePrintButtons, which reads the three button controllers created there.
            SetupPriceInfo();
            SetupButtons();
            IsBusy = true;

            // Runs as the completion of SetupReports, after Reports has been filled and sorted.
            // Assigning SelectedReport goes through its setter and so starts loading the report
            // document; if no template matches the stored report name, the first template in
            // sorted order is chosen.
            Action sortReports = () =>
            {
                IsBusy = false;
                this.SelectedReport = this.Reports.FirstOrDefault(item => item.Name == _model.Data.WorkOrderEDPL.ED.Setting.PrintOpts.ReportName) ?? this.Reports.FirstOrDefault();
            };

            SetupReports(sortReports);
        }

        #region Events
        /// <summary>
        /// Raised by OnEmailClicked with the system settings, the PDF path, the work order name and
        /// the client's email address, but only after the PDF was written.
        /// </summary>
        public event Action<SystemSettingsDoc, string, string, string> EmailFinish;

        /// <summary>
        /// Receives the work order name and returns the path that the PDF is written to.
        /// </summary>
        public event Func<string, string> EmailStart;

        /// <summary>
        /// Receives the selected report name and returns a file name; a null or empty result
        /// cancels the export.
        /// </summary>
        public event Func<string, string> ExportPdf;

        /// <summary>
        /// Receives the built options and the target file name, and returns whether the output
        /// succeeded; Print returns false without it.
        /// </summary>
        public event Func<PrintLibOptions, string, bool> PreviewPrint;
        #endregion

        #region Properties
        public bool ExcludeItemCategoryOrGroupingPricesIsChecked
        {
            get { return _model.ExcludeItemCategoryOrGroupingPricesIsChecked; }
            set
            {
                _model.ExcludeItemCategoryOrGroupingPricesIsChecked = value;
                OnChange("ExcludeItemCategoryOrGroupingPricesIsChecked");
            }
        }

        public bool IsBusy 
        {
            get { return _model.IsBusy; }
            set { _model.IsBusy = value; OnChange("IsBusy");}
        }

        public LetterHeadEnum PaperType 
        { 
            get { return _model.PaperType; } 
            set 
            {
                _model.PaperType = value; 
                OnChange("PaperType"); 
            }
        }
        
        [NotNull]
        public ObservableCollection<IPriceInfoRow> PriceInfoList { get; private set; }

        public ButtonListModel PrintButtonList { get { return _model.PrintButtonList; } }

        public bool PrintCategoryNotesIsChecked
        {
            get { return _model.PrintCategoryNotesIsChecked; }
            set
            {
                _model.PrintCategoryNotesIsChecked = value;
                OnChange("PrintCategoryNotesIsChecked");
            }
        }

        public bool PrintJobNameIsChecked
        {
            get { return _model.PrintJobNameIsChecked; }
            set
            {
                _model.PrintJobNameIsChecked = value;
                OnChange("PrintJobNameIsChecked");
            }
        }

        public bool PrintRoomNotesIsChecked
        {
            get { return _model.PrintRoomNotesIsChecked; }
            set
            {
                _model.PrintRoomNotesIsChecked = value;
                OnChange("PrintRoomNotesIsChecked");
            }
        }

        public ObservableCollection<CheckBoxController> PrintSelectionItems { get { return _model.PrintSelectionItems; } }

        public ObservableCollection<ReportTemplateSelectionItem> Reports { get { return _model.Reports; } }

        public ReportTemplateSelectionItem SelectedReport
        {
            get { return _model.SelectedReport; }
            set
            {
                // Reselecting the current report returns here, so its report document is not
                // loaded again.
                if (this.SelectedReport == value) { return; }
                _model.SelectedReport = value;

                var rptName = _model.SelectedReport.Name;
                this.IsBusy = true;
                // IsBusy is cleared only inside this callback. OnChange below is raised as soon as
                // the load has been requested, not after the document arrives.
                _model.LoadReportDoc(rptName, (rptdoc) =>
                    {
                    // Runs before SetupPrintSelections, which rebuilds the check boxes from the
                    // estimate's print options.
                    this._model.SaveRestrictedSelections();
                    this._model.ReportDocExt = new ReportDocExt(rptdoc);
                    this.SetupPrintSelections();
                    // Storing the name lets the constructor select this report again the next
                    // time.
                    _model.Data.WorkOrderEDPL.ED.Setting.PrintOpts.ReportName = rptName;
                    this.IsBusy = false;
                });
                OnChange("SelectedReport");
            }
        }

        public ButtonListModel SelectionButtonList { get { return _model.SelectionButtonList; } }
        #endregion

        #region IPresenter
        public override void Initialized()
        {
        }

        public void Save(Action onComplete)
        {
            // onComplete runs right after the model's save returns and is not skipped, so it must
            // not be null.
            _model.Save();
            onComplete();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the Export drop-down menu. The PDF entry is always present; the email entry is
        /// added only when the state makes PrintUIAttachToEmail available.
        /// </summary>
        private ObservableCollection<ContextMenuController> CreateExportContentMenu()
        {
            var result = new ObservableCollection<ContextMenuController>();

            var builtin = Ixrerio.Data.Res.RS.EXPORT_PDF;
            result.Add(new ContextMenuController(builtin, builtin, this.OnPdfClicked));

            if (_model.State.IsAvailable(AvailableEnum.PrintUIAttachToEmail))
            {
                builtin = Ixrerio.Data.Res.RS.EMAIL_PDF;
                result.Add(new ContextMenuController(builtin, builtin, this.OnEmailClicked));
            }
            return result;
        }

        private void OnExportClicked()
        {
        }

        private void OnEmailClicked()
        {
            // Both handlers are needed. No email is sent if the PDF at the path returned by
            // EmailStart could not be created.
            var emailStart = this.EmailStart;
            var emailFinish = this.EmailFinish;
            if (emailStart == null || emailFinish == null) { return; }

            var wo = _model.Data;

            var path = emailStart(wo.WorkOrderDoc.WorkOrderInfo.Name);
            var pdfCreated = Print(PrintFormat.PDF, path, null);
            if (!pdfCreated) { return; }

            emailFinish(_model.State.SystemSettings, path, wo.WorkOrderInfo.Name, wo.WorkOrderEDPL.ED.Client.ContactMethods.Email.Address);
        }

        private void OnPdfClicked()
        {
            // The selected report's name is offered to the handler, for example as a suggested
            // file name.
            var exportPdf = this.ExportPdf;
            if (exportPdf == null) { return; }

            var fileName = exportPdf(this.SelectedReport.Name);
            if (!string.IsNullOrEmpty(fileName))
            {
                this.Print(PrintFormat.PDF, fileName, null);
            }
        }

        private void OnPrintClicked()
        {
            this.Print(PrintFormat.Print, "", null);
        }

        private void OnViewClicked()
        {
            this.Print(PrintFormat.Preview, "", null);
        }

        /// <summary>
        /// Returns false before a report document has been loaded or when no PreviewPrint handler
        /// is attached. The template is parsed against the work order in the translator's culture,
        /// and the restricted selections are copied into a new list. A report transaction is
        /// recorded only when the handler reports success. View and Print pass an empty file name,
        /// and each caller shown passes a null UI culture.
        /// </summary>
        private bool Print(PrintFormat format, [CanBeNull] string fileName, [CanBeNull] string currentUICulture)
        {
            var previewPrint = this.PreviewPrint;
            if (_model.ReportDocExt == null || previewPrint == null) { return false; }

            var wo = (_model.Data);
            var culture = wo.ConnectedEDPL.Translator.Culture;
            var parseTemplate = new ParseTemplate(new WorkOrderAB(wo), _model.ReportDocExt, culture, currentUICulture);
            parseTemplate.RestrictedSelections = new List<string>(_model.GetRestrictedSelections());
            parseTemplate.Run();
            var options = new PrintLibOptions(new [] { parseTemplate }, wo.ConnectedEDPL.ED.Xm8State, currentUICulture)
            {
                    Culture = culture,
                    Format = format,
                    LetterHead = wo.WorkOrderDoc.WorkOrderInfo.PrintOptions.PaperTypeSetting
            };
            if (!previewPrint(options, fileName)) { return false; }

            TransactionalEstimateAdmin.AddReportTransaction(_model.Data.ConnectedEDPL.ED);
            return true;
        }

        /// <summary>
        /// Each item is set in turn, and the button state is then refreshed once for the final
        /// result.
        /// </summary>
        private void SetSelection(bool isChecked)
        {
            foreach (var item in this.PrintSelectionItems)
            {
                item.IsChecked = isChecked;
            }
            this.UpdatePrintButtons();
        }

        private void SetupButtons()
        {
            this.PrintButtonList.ListOrientation = Orientation.Horizontal;

            _model.ViewButton = new ButtonController(true, Core.Data.Res.RS.VIEW, this.OnViewClicked);
            _model.PrintButton = new ButtonController(true, Core.Data.Res.RS.PRINT, this.OnPrintClicked);
            _model.ExportButton = new ButtonDropDownController(true, Core.Data.Res.RS.EXPORT, this.OnExportClicked, CreateExportContentMenu()) { Width = 150 };
            this.PrintButtonList.CreateButton(_model.ViewButton);
            this.PrintButtonList.CreateButton(_model.PrintButton);
            this.PrintButtonList.CreateButton(_model.ExportButton);

            this.SelectionButtonList.CreateButton(new ButtonController(true, Core.Data.Res.RS.SELECT_ALL, () => this.SetSelection(true)) { Width = 120 });
            this.SelectionButtonList.CreateButton(new ButtonController(true, Core.Data.Res.RS.DESELECT_ALL, () => this.SetSelection(false)) { Width = 120 });
        }

        /// <summary>
        /// Fills the price rows in display order. Example: when overhead and profit are shown, the
        /// labor cost model is not MaterialBased and PrintSalesOrderWithProfit is unavailable, the
        /// rows are SubtotalNonOP, SubtotalOP, LaborMinimums, Overhead, Profit, the separator line
        /// and TotalData, seven in all. When overhead and profit are hidden and the model is
        /// MaterialBased, only the line and the total remain.
        /// </summary>
        private void SetupPriceInfo()
        {
            this.PriceInfoList = new ObservableCollection<IPriceInfoRow>();
            var HideOverheadAndProfit = _model.HideOverheadAndProfit;
            if (!HideOverheadAndProfit)
            {
                this.PriceInfoList.Add(_model.SubtotalNonOP);
                this.PriceInfoList.Add(_model.SubtotalOP);
            }

            if (_model.Data.WorkOrderEDPL.ED.GetEffectiveLaborCostModel() != LCMChoice.MaterialBased)
            {
                this.PriceInfoList.Add(_model.LaborMinimums);
            }

            if (!HideOverheadAndProfit)
            {
                this.PriceInfoList.Add(_model.Overhead);
            }

            // Profit gets its own row only when the PrintSalesOrderWithProfit feature is not
            // available.
            if (!_model.State.IsAvailable(AvailableEnum.PrintSalesOrderWithProfit) && !HideOverheadAndProfit)
            {
                this.PriceInfoList.Add(_model.Profit);
            }

            this.PriceInfoList.Add(new PriceInfoLine());
            this.PriceInfoList.Add(_model.TotalData);
        }

        private void SetupPrintSelections()
        {
            // Gathers the section descriptions stored in the estimate's print options. A stored
            // description marks a section that starts unchecked.
            var restrictedSelections = new List<string>();
            PrintOptionSelection selection;
            var printOpts = _model.Data.WorkOrderEDPL.ED.Setting.PrintOpts;
            if (printOpts.GetFirst(out selection))
            {
                do
                {
                    restrictedSelections.Add(selection.Desc);
                }
                while (printOpts.GetNext(ref selection));
            }

            var t = _model.Data.ConnectedEDPL.Translator;
            Element firstOfBody;
            string desc = null;
            // Only direct children of the first body element that are SECTION elements with a
            // description attribute become check boxes. If the body element or its first child is
            // missing, the old check boxes are not cleared.
            if (_model.ReportDocExt.GetReportBodyElement(out firstOfBody) && firstOfBody != null && firstOfBody.FirstChild != null)
            {
                var sect = firstOfBody.FirstChild;
                this.PrintSelectionItems.Clear();
                while (sect != null)
                {
                    if (sect.Tag == ReportDoc.ELE_SECTION && sect.GetStringAttribute(ReportDoc.ATTR_DESC, out desc))
                    {
                        var description = new MultiLangString(desc);

                        // The label is translated into the translator's culture; engDesc is the
                        // form read with an empty culture name, and stored selections are matched
                        // against it.
                        var buttonDesc = Report.GetDisplayString(description, t.Culture);
                        var engDesc = Report.GetDisplayString(description, string.Empty);
                        if (buttonDesc.Length == 0) { buttonDesc = engDesc; } // Init IT template corner case: SECTION has translation for default language "en"
                        if (restrictedSelections.Count != 0)
                        {
                            // The match ignores case in the current culture, so a stored "labor"
                            // unchecks a section whose engDesc is "Labor". Tag keeps the raw
                            // attribute string.
                            var found = restrictedSelections.Any(estSetting => string.Compare(estSetting, engDesc, StringComparison.CurrentCultureIgnoreCase) == 0);
                            this.PrintSelectionItems.Add(new CheckBoxController(buttonDesc, this.UpdatePrintButtons, null) { Tag = desc, IsChecked = !found });
                        }
                        else
                        {
                            // With no stored selections, every section starts checked.
                            this.PrintSelectionItems.Add(new CheckBoxController(buttonDesc, this.UpdatePrintButtons, null) { Tag = desc, IsChecked = true });
                        }
                    }
                    sect = sect.NextSib;
                }
            }
            // Runs even when no sections were found, so the buttons then end up disabled.
            this.UpdatePrintButtons();
        }

        private void SetupReports(Action onComplete)
        {
            _model.GetReportTemplateData(reports =>
            {
                this.Reports.Clear();
                // Sorted with ReportTemplateComparer before the observable collection is filled,
                // so the first report in the list follows that order.
                reports.Sort(new ReportTemplateComparer());
                foreach (var item in reports)
                {
                    this.Reports.Add(item);
                }
                SysAction.RunAction(onComplete);
            });
        }

        private void UpdatePrintButtons()
        {
            // Any returns false on an empty list, so with no sections, or none checked, View,
            // Print and Export are all disabled.
            var isAnyChecked = this.PrintSelectionItems.Any(item => item.IsChecked);

            _model.ExportButton.IsEnabled = isAnyChecked;
            _model.PrintButton.IsEnabled = isAnyChecked;
            _model.ViewButton.IsEnabled = isAnyChecked;
        }
        #endregion
    }
}
