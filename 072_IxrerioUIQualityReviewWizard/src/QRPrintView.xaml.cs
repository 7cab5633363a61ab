/*
 * Dialog that turns the quality review report chosen in QRPrintViewModel into a preview, a
 * printout, a PDF export or an emailed PDF. OnInitialize subscribes to the view model's four
 * report events and sets the DataContext. Each event passes an EstData to a handler that calls
 * PrintLibUI.GenerateReport with the selected report name and the view model's restricted
 * selections. OnClosedCleanUp unsubscribes the same four handlers.
 */
using System;
using System.IO;
using System.Windows.Controls;
using Core.Data;
using Core.MP;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.QualityReviewWizard.ViewModel;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.QualityReviewWizard
{  
    /// <summary>
    /// Adds no members; it only fixes WindowBaseVM's generic arguments to the print view model
    /// type.
    /// </summary>
    public class QRPrintViewWrapper
        : WindowBaseVM<ViewModelBaseEventArgs, Ixrerio.MP.QualityReviewWizard.ViewModel.QRPrintViewModel>
    {
    }

    // view to be used when showing a quality review report
    public partial class QRPrintView
    {
        /// <summary>
        /// Set in OnInitialize. Every handler reads SelectedReport and GetRestrictedSelections from
        /// it, so no report event can be handled before OnInitialize has run.
        /// </summary>
        private Ixrerio.MP.QualityReviewWizard.ViewModel.QRPrintViewModel _qrPrintViewModel;

        #region Construction

        public QRPrintView()
        {
            this.InitializeComponent();
        }

        public override void OnInitialize(Ixrerio.MP.QualityReviewWizard.ViewModel.QRPrintViewModel viewModel)
        {
            // cache our view model
            _qrPrintViewModel = viewModel;

            // wireup events on our view model
            _qrPrintViewModel.ViewReport += new Action<EstData>(ViewReport);
            _qrPrintViewModel.PrintReport += new Action<EstData>(PrintReport);
            _qrPrintViewModel.ExportReport += new Action<EstData>(ExportReport);
            _qrPrintViewModel.EmailReport += new Action<EstData>(EmailReport);

            // set our data context
            DataContext = _qrPrintViewModel;

            // let base initialize any pieces it needs to
            base.OnInitialize(viewModel);
        }

        /// <summary>
        /// Relies on OnInitialize having stored the view model, because it unsubscribes through
        /// _qrPrintViewModel.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            // detach events
            _qrPrintViewModel.ViewReport -= ViewReport;
            _qrPrintViewModel.PrintReport -= PrintReport;
            _qrPrintViewModel.ExportReport -= ExportReport;
            _qrPrintViewModel.EmailReport -= EmailReport;

            base.OnClosedCleanUp();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Preview and print share GenerateReport and differ only in the PrintFormat passed.
        /// </summary>
        private void ViewReport(EstData estData)
        {
            GenerateReport(estData, PrintFormat.Preview);
        }

        private void PrintReport(EstData estData)
        {
            GenerateReport(estData, PrintFormat.Print);
        }

        /// <summary>
        /// Any exception from report generation is caught and shown as a warning, so the dialog
        /// stays open. Export and email have no such catch.
        /// </summary>
        private void GenerateReport(EstData estData, PrintFormat printFormat)
        {
            try
            {
                PrintLibUI.GenerateReport(
                    estData,
                    _qrPrintViewModel.SelectedReport.Name,
                    null,
                    true,
                    true,
                    printFormat,
                    this,
                    null,
                    true,
                    null,
                    _qrPrintViewModel.GetRestrictedSelections());
            }
            catch
            {
                MessageBoxOld.Warning(this, RS.PMT_TRACKER_CANT_DISP_RPT);
            }
        }

        private void ExportReport(EstData estData)
        {
            // fileName is used only when GetFileNameForExport returns true, so cancelling the file
            // dialog writes nothing.
            string fileName;
            // The report description, looked up for the current report culture, is offered
            // together with the project code to build the suggested export file name.
            string reportDesc = Report.GetReportDescription(Report.GetReportCultureName(), _qrPrintViewModel.SelectedReport.Name);

            // Get the .pdf file name selected by the user.  
            if (true == PrintLibUI.GetFileNameForExport(PrintFormat.PDF,
              estData.Info.ProjCode, reportDesc, this, out fileName))
            {
                // Generate the PDF file. 
                PrintLibUI.GenerateReport(estData, _qrPrintViewModel.SelectedReport.Name, null,
                    true, true, PrintFormat.PDF, this, fileName, true, null,
                    _qrPrintViewModel.GetRestrictedSelections());
            }
        }

        private void EmailReport(EstData estData)
        {
            // Create the report file holder name
            string reportDesc = Report.GetReportDescription(Report.GetReportCultureName(), _qrPrintViewModel.SelectedReport.Name);
            // The PDF goes to the temp folder under the report description plus ".pdf", made legal
            // as a file name. The same report therefore always maps to the same path.
            string fileName = Path.Combine(Paths.TempPath, SysFile.MakeFileNameLegal(reportDesc + ".pdf"));            

            // Generate the report saved as PDF
            if (PrintLibUI.GenerateReport(estData, _qrPrintViewModel.SelectedReport.Name, null,
                true, true, PrintFormat.PDF, this, fileName, true, null, _qrPrintViewModel.GetRestrictedSelections()))
            {
                // Email is prepared only when GenerateReport returned true for the PDF.
                SystemSettingsDoc settings = estData.Xm8State.SystemSettings;
                // The configured default title is used as the subject. Only when it is empty is
                // the subject built as "RS.JALTEREL text: project code".
                string subject = settings.EmailDefaultTitle.Length == 0 ?
                    string.Format("{0}: {1}", RS.JALTEREL, estData.Info.ProjCode) :
                    settings.EmailDefaultTitle;

                // UseOutlook is the inverse of the NoEmailSignature setting.
                MailParams mailParams = new MailParams
                {
                    Subject = subject,
                    WinHandle = this.Handle,
                    EmailText = settings.EmailDefaultText,
                    UseOutlook = !settings.NoEmailSignature
                };

                //  If the user has the "Add Insured Email" check box checked     
                if (settings.UseInsuredEmail)
                {                   
                    // When the setting is on, the To list holds just the client's email address.
                    // Otherwise ToAddresses stays unset.
                    mailParams.ToAddresses = new string[] { estData.Client.ContactMethods.Email.Address };
                }

                //  Attempt to attach the PDF file to the e-mail app associated with MAPI.
                if (Ixrerio.Rpt.DataParse.PrintLib.AttachReportToEmail(fileName, mailParams) == false)
                {
                    // A failed attach only shows an info message; the generated PDF is not removed
                    // here.
                    MessageBoxOld.Info(this, RS.EMAIL_FAILED_CHECK_HOST);
                }
            }
        }
        #endregion
    }
}
