/*
 * Window that hosts the work order smart list and answers its presenter's requests. It opens the
 * name entry dialog or a full work order as owned modal windows, shows warning and error message
 * boxes, and prints a parsed template through the print library. OnInitialize wires these handlers
 * before the base initialization runs. OnContentRendered tells the presenter the view is ready
 * once the content is drawn. CleanUP detaches the message and print handlers, then lets the
 * presenter clean up.
 */
using System;
using System.Windows;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.UI;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.PrintLib;
using Core.Data.Res;

namespace Ixrerio.UI.WorkOrder
{
    /// <summary>
    /// A non-generic subclass that closes WindowBase, so the XAML partial class can derive from it.
    /// </summary>
    public class WorkOrderSLViewWrapper : WindowBase<WorkOrderSLPresenter, WorkOrderSLModel> { }
    /// <summary>
    /// Interaction logic for WorkOrderSLView.xaml
    /// </summary>
    public partial class WorkOrderSLView : WorkOrderSLViewWrapper
    {
        #region Constructors

        public WorkOrderSLView()
        {
            InitializeComponent();
            Title = Ixrerio.Data.Res.RS.WO_UI_WOSL_WORKORDERS;
            // Manual sizing keeps the window size from following the size of the list's content.
            SizeToContent = SizeToContent.Manual;
        }

        #endregion

        #region Event Handlers

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Runs after the first render, so the presenter is told the view is ready only once
            // the window is drawn.
            _presenter.ViewReady();
        }

        protected override void OnInitialize(WorkOrderSLPresenter presenter)
        {
            // A null presenter skips all wiring, but it is still passed on to the base
            // initialization.
            if(presenter != null)
            {
                // The embedded smart list gets its own sub-presenter, separate from this window's
                // presenter.
                _smartListView.Initialize(presenter.SlPresenter);
                presenter.WorkOrderNameAction += ShowWorkOrderNameView;
                presenter.ShowWorkOrder += ShowWorkOrder;
                presenter.ShowWarningMessage += OnShowWarningMessage;
                presenter.ShowErrorMessage += OnShowErrorMessage;
                presenter.PrintTemplate += OnPrintTemplate;
            }
            base.OnInitialize(presenter);
        }

        private void ShowWorkOrderNameView(WorkOrderNameAddPresenter presenter)
        {
            var view = new WorkOrderNameAddView();

            view.Initialize(presenter);
            view.Owner = this;
            view.ShowDialog();
        }

        private void ShowWorkOrder(WorkOrderShellPresenter presenter)
        {
            var view = new WorkOrderShellView();
            view.Initialize(presenter);
            view.Owner = this;
            view.ShowDialog();
        }

        private void OnPrintTemplate(ParseTemplate pt, string culture)
        {
            // The options wrap the single template in an array. The culture goes both to the
            // constructor and to the Culture property. The paper format is always Letter, and the
            // preview, print, error and info handlers come from PrintLibUI.
            var options = new PrintLibOptions(new [] {pt}, _presenter.Xm8State, culture)
                              {
                                  Culture = culture,
                                  WindowOwner = this,
                                  Format = PrintFormat.Letter,
                                  PreviewHandler = PrintLibUI.PrintPreview,
                                  PrinterHandler = PrintLibUI.PrintToPrinter,
                                  ErrorHandler = PrintLibUI.ErrorMessage,
                                  InfoHandler = PrintLibUI.InfoMessage
                              };

            // Everything the report needs, including the owner window for any dialogs, travels in
            // the options object.
            Ixrerio.Rpt.DataParse.PrintLib.CreateSingleReportFile(options);
        }

        private void OnShowWarningMessage(string message)
        {
            // The empty callback means the result of the message box is ignored.
            MessageBoxNew.Warning(this, message, (result, model) => { });
        }

        private void OnShowErrorMessage(string message)
        {
            MessageBoxNew.SeriousError(this, message, (result, model) => { });
        }

        #endregion

        #region IWindowBaseView Members

        public void CleanUP()
        {
            // The null check lets CleanUP run safely even when no presenter was ever set.
            if (_presenter != null)
            {
                // Handlers are removed before the presenter's own CleanUP runs.
                _presenter.ShowWarningMessage -= OnShowWarningMessage;
                _presenter.ShowErrorMessage -= OnShowErrorMessage;
                _presenter.PrintTemplate -= OnPrintTemplate;
                _presenter.CleanUP();
            }
        }

        #endregion
    }
}
