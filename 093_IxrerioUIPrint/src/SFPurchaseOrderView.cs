/*
 * Purchase order window that shows one Telerik tab per tab presenter and opens modal dialogs when
 * the items tab asks for them. OnInitialize hooks the print-options callback, runs the base setup,
 * and then calls AddTab for each presenter in Tabs. OnClosedCleanUp removes those same
 * subscriptions before the base cleanup runs.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Telerik.Windows.Controls;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Jalterel.Core.Report.Ixrerio.Rpt.DataParse;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for SFPurchaseOrderView.xaml
    /// </summary>
    public partial class SFPurchaseOrderView : SFPurchaseOrderViewWrapper
    {
        public SFPurchaseOrderView() : base()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(SFPurchaseOrderPresenter presenter)
        {
            _presenter.GetPrintLibOptions += GetPrintLibOptions;
            base.OnInitialize(presenter);

            foreach (var tab in presenter.Tabs)
            {
                AddTab(tab);
            }
        }

        /// <summary>
        /// The header comes from the presenter, and the content is the view that matches
        /// presenter.Tab. A null presenter keeps both the "Error" header and the fallback text. A
        /// Tab value with no matching case keeps only the fallback text. The tab is added in every
        /// case.
        /// </summary>
        public void AddTab(ISFPurchaseOrderTabPresenter presenter)
        {
            //Shown when no view matches the tab
            UIElement control = new TextBlock { Text = "Failed To Find Tab" };
            //RadTabItem is then assigned to this to be used by the control
            var tab = new RadTabItem
            {
                Header = "Error"
            };

            if (presenter != null)
            {
                tab.Header = presenter.HeaderContent;

                switch (presenter.Tab)
                {
                    case SFPurchaseOrderTab.AdminInfo:
                        var adminInfoView = new SFPurchaseOrderAdminInfoView();
                        adminInfoView.Initialize(presenter as SFPurchaseOrderAdminInfoPresenter);
                        control = adminInfoView;
                        break;

                    case SFPurchaseOrderTab.Items:
                        // The pattern match means the dialog events are hooked only on a real
                        // items presenter; otherwise the fallback text stays as the content.
                        if (presenter is SFPurchaseOrderItemsPresenter itemsPresenter)
                        {
                            var itemsView = new SFPurchaseOrderItemsView();
                            itemsView.Initialize(itemsPresenter);
                            // OnClosedCleanUp detaches these handlers by finding items presenters
                            // in _presenter.Tabs.
                            itemsPresenter.OpenSFPurchaseOrderItemEdit += OpenSFPurchaseOrderItemEdit;
                            itemsPresenter.OpenSFPurchaseOrderGatherItemsType += OpenSFPurchaseOrderGatherItemsType;
                            control = itemsView;
                        }
                        break;
                }
            }

            tab.Content = control;
            _tabs.Items.Add(tab);
        }

        #region Events
        /// <summary>
        /// ShowDialog blocks until the editor closes, so the presenter's raise of this event
        /// returns only after that.
        /// </summary>
        private void OpenSFPurchaseOrderItemEdit(SFPurchaseOrderItemEditPresenter itemEditPresenter)
        {
            var itemEditView = new SFPurchaseOrderItemEditView();
            itemEditView.Initialize(itemEditPresenter);
            itemEditView.ShowDialog();
        }

        private void OpenSFPurchaseOrderGatherItemsType(SFPurchaseOrderGatherItemsTypePresenter gatherItemsTypePresenter)
        {
            var gatherItemsTypeView = new SFPurchaseOrderGatherItemsTypeView();
            gatherItemsTypeView.Initialize(gatherItemsTypePresenter);
            gatherItemsTypeView.ShowDialog();
        }

        /// <summary>
        /// Called when the presenter asks for print settings. The single template is wrapped in an
        /// array, along with the estimate's Xm8State and the current culture. Preview, printing,
        /// errors and info messages are routed through PrintLibUI, with this window as owner.
        /// </summary>
        private PrintLibOptions GetPrintLibOptions(ParseTemplate template, PrintFormat format)
        {
            var options = new PrintLibOptions(new ParseTemplate[] { template }, _presenter.EstData.Xm8State, Cultures.Current);
            options.Format = format;
            options.WindowOwner = this;
            options.PreviewHandler = PrintLibUI.PrintPreview;
            options.PrinterHandler = PrintLibUI.PrintToPrinter;
            options.ErrorHandler = PrintLibUI.ErrorMessage;
            options.InfoHandler = PrintLibUI.InfoMessage;

            return options;
        }
        #endregion

        #region Cleaup
        /// <summary>
        /// OfType picks out only items presenters, which are the only tabs AddTab subscribed to.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            _presenter.GetPrintLibOptions -= GetPrintLibOptions;
            foreach (var tab in _presenter.Tabs.OfType<SFPurchaseOrderItemsPresenter>())
            {
                tab.OpenSFPurchaseOrderItemEdit -= OpenSFPurchaseOrderItemEdit;
                tab.OpenSFPurchaseOrderGatherItemsType -= OpenSFPurchaseOrderGatherItemsType;
            }
            base.OnClosedCleanUp();
        }
        #endregion
    }
}
