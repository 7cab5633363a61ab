/*
 * Drives a dialog over a smart list of admin reports. It wraps a SmartListPresenter built on the
 * same model, relays the list's selection changes, and turns Open and View clicks on the current
 * row into actions. Open picks a child presenter by the row's Name and raises the matching Show
 * event. View fetches the report document through a model callback and raises ShowInfo with the
 * name, the culture-specific description and the notes. Handlers added in the constructor are
 * removed in OnClosing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Global;
using Ixrerio.MP.Print.Model;

namespace Ixrerio.MP.Print.Presenter
{
    public class AdmReportSmartListPresenter : Core.Sys.Windows.PresenterDialog<AdmReportSmartListModel>
    {
        public AdmReportSmartListPresenter(AdmReportSmartListModel model)
            : base(model)
        {
            // The list presenter shares _model, so CurrentItem and the selected rows read here
            // come from the list's state.
            SlPresenter = new SmartListPresenter(_model, false);
            SlPresenter.SelectionChanged += SlPresenterSelectionChanged;
            SlPresenter.OpenButtonClick += OpenButtonClicked;
            SlPresenter.ViewButtonClick += ViewButtonClicked;
        }

        private void ViewButtonClicked(object sender, SelectedRowEventArg selectedroweventarg)
        {
            // The cast yields null when nothing is current or the item is another type, and the
            // click is then ignored.
            var selectedDocRow = _model.CurrentItem as AdmReportSLRow;
            if (selectedDocRow == null)
                return;

            var reportName = selectedDocRow.Name;
            // US English passes an empty subset, and every other culture passes Cultures.Current
            // to pick the description.
            var subset = Cultures.IsEnglishUS ? string.Empty : Cultures.Current;
            var reportDescription = Report.GetReportDescription(subset, selectedDocRow.Desc);

            _model.GetReportDoc(reportName,
                (Core.Data.ReportDoc rptDoc) =>
                {
                    string notes = string.Empty;
                    // A null document or null notes leaves notes empty, so ShowInfo still fires
                    // with the name and description.
                    if (rptDoc != null)
                    {
                        var multiLangNote = rptDoc.GetNotes();
                        if (multiLangNote != null)
                            notes = Core.Rpt.Data.Report.GetDisplayString(multiLangNote, _model.Xm8State.Translator.Culture);
                    }
                    SysAction.RunAction(ShowInfo, reportName, reportDescription, notes);
                });
        }

        #region Events

        private void SlPresenterSelectionChanged(object sender, EventArgs e)
        {
            // Forwards the list presenter's own sender and arguments unchanged.
            SelectionChanged?.Invoke(sender, e);
        }

        public delegate void SelectionChangedHandler(object sender, EventArgs e);

        #endregion

        public List<AdmReportSLRow> GetSelectedRows()
        {
            // Cast throws if any selected item is not an AdmReportSLRow.
            return _model.GetSelectedRows().Cast<AdmReportSLRow>().ToList();
        }

        public SmartListPresenter SlPresenter { get; private set; }

        public event Action<Print48HrInspectionPresenter> Show48Inspection;
        public event Action<SFPurchaseOrderPresenter> ShowSFPurchaseOrder;
        public event Action<TagReportPresenter> ShowTagReport;
        public event Action<string, string, string> ShowInfo;
        #region UploadAdminReport

        internal event Func<string, EstData, string, bool> UploadAdmReport;

        #endregion

        #region SmartList Events

        public bool WaitingForData
        {
            get { return _model.WaitingForData; }
            set { _model.WaitingForData = value; }
        }

        public SelectionChangedHandler SelectionChanged;

        #endregion
        private void OpenButtonClicked(object sender, EventArgs eventArgs)
        {
            var selectedDocRow = _model.CurrentItem as AdmReportSLRow;
            if (selectedDocRow == null)
                return;

            // A name that matches none of the three cases does nothing.
            switch (selectedDocRow.Name)
            {
                case "TAG":
                    var presenter = new TagReportPresenter(_model.GetTagReportModel());
                    SysAction.RunAction(ShowTagReport, presenter);
                    break;
                case "SF_PURCHASE_ORDER":
                    var presenter1 = new SFPurchaseOrderPresenter(_model.GetSFPurchaseOrderModel());
                    SysAction.RunAction(ShowSFPurchaseOrder, presenter1);
                    break;
                case "48_HR_INSPECTION":
                    var presenter2 = new Print48HrInspectionPresenter(_model.Get48HrInspectionModel());
                    presenter2.UploadAdmReport += UploadAdminReport;

                    // The delegate is declared before it is assigned so the lambda can refer to
                    // itself and unsubscribe.
                    Core.Sys.Presenter<Print48HrInspectionModel>.ClosedAction closed = null;
                    closed = a =>
                    {
                        // Unhooking on close stops uploads from a closed inspection window from
                        // reaching this presenter, and lets each presenter drop its handler on the
                        // other.
                        presenter2.WindowClosedEvent -= closed;
                        presenter2.UploadAdmReport -= UploadAdminReport;

                    };
                    presenter2.WindowClosedEvent += closed;
                    
                    SysAction.RunAction(Show48Inspection, presenter2);
                    break;

                default:
                    return;
            }
        }
      
        private bool UploadAdminReport(string reportName, [NotNull]EstData estData, string currentUICulture)
        {
            // With no subscriber the upload counts as failed and returns false, and otherwise the
            // subscriber's result is returned.
            return UploadAdmReport != null && UploadAdmReport(reportName, estData, currentUICulture);
        }
        public override void Initialized()
        {

        }

        /// <summary>
        /// Called when the presenter is closing.  The presenter will do cleanup here.
        /// </summary>
        public override bool OnClosing()
        {
            // Removes exactly the three handlers added in the constructor so that the list
            // presenter no longer calls into this closed dialog.
            SlPresenter.SelectionChanged -= SlPresenterSelectionChanged;
            SlPresenter.OpenButtonClick -= OpenButtonClicked;
            SlPresenter.ViewButtonClick -= ViewButtonClicked;
            return base.OnClosing();
        }
    }
}
