/*
 * Presents the purchase order dialog, building an admin-info tab and an items tab over the same
 * estimate data. View and Print share one path: the SF_PURCHASE_ORDER report template is parsed
 * against the estimate data, then the GetPrintLibOptions handler supplies print options, and the
 * print engine runs. Printing is true while a report is being generated and false once it finishes
 * or is cancelled. Close shuts the window without setting a dialog result.
 */
using Core.Sys;
using Core.Sys.Windows;
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;
using Jalterel.Core.Project;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Ixrerio.Busi.CustomForms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Print.Model;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Print.Presenter
{
    public class SFPurchaseOrderPresenter : Core.Sys.PresenterDialog<SFPurchaseOrderModel>
    {
        #region (Constants)

        /// <summary>
        /// Key used to fetch the purchase order report template from the estimate's report tables.
        /// </summary>
        public const string SF_PO_RPT = "SF_PURCHASE_ORDER";

        #endregion (Constants)

        /// <summary>
        /// The handler receives the parsed template and the requested format; returning null, or
        /// having no handler, cancels the print.
        /// </summary>
        public event Func<ParseTemplate, PrintFormat, PrintLibOptions> GetPrintLibOptions;

        public bool Printing
        {
            get { return _model.Printing; }
            set
            {
                _model.Printing = value;
                OnChange(() => Printing);
            }
        }

        public ObservableCollection<ISFPurchaseOrderTabPresenter> Tabs
        {
            get { return _model.Tabs; }
        }

        public int SelectedTabIndex
        {
            get { return _model.SelectedTabIndex; }
            set
            {
                _model.SelectedTabIndex = value;
                OnChange(() => SelectedTabIndex);
            }
        }

        public EstData EstData
        {
            get { return _model.EstData; }
        }

        /// <summary>
        /// Tabs are added admin info first and items second, so tab index 0 is admin info and 1 is
        /// items.
        /// </summary>
        public SFPurchaseOrderPresenter(SFPurchaseOrderModel model)
            : base(model)
        {
            ViewCommand = new RelayCommand(OnViewCommand);
            PrintCommand = new RelayCommand(OnPrintCommand);
            CloseCommand = new RelayCommand(OnCloseCommand);
            SetUpTabs();
        }

        #region (Commands)

        public ICommand ViewCommand { get; private set; }

        public ICommand PrintCommand { get; private set; }

        public ICommand CloseCommand { get; private set; }

        #endregion (Commands)

        #region (Command Implementation)

        private void OnViewCommand()
        {
            GenerateReport(PrintFormat.Preview);
        }

        private void OnPrintCommand()
        {
            GenerateReport(PrintFormat.Print);
        }

        private void OnCloseCommand()
        {
            Close();
        }

        private void GenerateReport(PrintFormat format)
        {
            // Printing is reset to false on each of the three normal exits below.
            Printing = true;
            ParseTemplate template;
            // The template is parsed before the handler check, so parsing happens even when no
            // handler is attached.
            RunDataEngine(out template);
            var printLibOptionsFunc = GetPrintLibOptions;
            if (printLibOptionsFunc == null)
            {
                Printing = false;
                return;
            }

            var printLibOptions = printLibOptionsFunc(template, format);
            if (printLibOptions == null)
            {
                Printing = false;
                return;
            }

            PrintLib.RunPrintEngine(printLibOptions, string.Empty);
            Printing = false;
        }

        /// <summary>
        /// currentUICulture defaults to null, and GenerateReport never passes a value.
        /// </summary>
        private void RunDataEngine(out ParseTemplate template, string currentUICulture = null)
        {
            // The report document looked up by SF_PO_RPT is wrapped in ReportDocExt before
            // parsing.
            var reportDef = new ReportDocExt(EstData.Xm8Tables.Core.ReportTemplate.GetReportDoc(SF_PO_RPT));
            template = new ParseTemplate(EstData, reportDef, true, currentUICulture);
            template.Run(false, false);
        }

        #endregion (Command Implementation)

        public override void Initialized()
        {
        }

        private void SetUpTabs()
        {
            SetUpAdminInfoTab();
            SetUpItemsTab();
        }

        private void SetUpAdminInfoTab()
        {
            var presenter = new SFPurchaseOrderAdminInfoPresenter(new SFPurchaseOrderAdminInfoModel(_model.EstData));
            Tabs.Add(presenter);
        }

        private void SetUpItemsTab()
        {
            var presenter = new SFPurchaseOrderItemsPresenter(new SFPurchaseOrderItemsModel(_model.EstData));
            Tabs.Add(presenter);
        }

        #region Close

        /// <summary>
        /// Unlike the item edit dialog, this closes without setting DialogResult.
        /// </summary>
        public void Close()
        {
            CloseWindow();
        }

        #endregion Close
    }
}
