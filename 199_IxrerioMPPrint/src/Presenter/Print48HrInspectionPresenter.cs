/*
 * Backs a dialog for the 48-hour inspection details of an estimate. It wraps a
 * Print48HrInspectionModel, exposing read-only fields and editable fields that raise change
 * notifications. OK asks the host to validate through an event, saves the model and closes. View,
 * Print and Upload each clone the estimate data, copy the dialog's values into the clone's
 * inspection document, and then either parse the report template and run the print engine or hand
 * the clone to an upload event. Printing and uploading depend on the host subscribing to
 * GetPrintLibOptions and UploadAdmReport.
 */
using System;
using System.Linq.Expressions;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Report;
using Ixrerio.Busi.CustomForms;
using Ixrerio.MP.Print.Model;
using Ixrerio.Rpt.DataParse;
using System.Windows.Controls;
using Jalterel.Core.Project.Report;
using Ixrerio.Rpt.DataReports;
using Core.Data.Res;
using Ixrerio.MP.Global.Presenter;
using DataRS = Jalterel.Core.ResourceStrings.Data.RS;
using NodaTime;

namespace Ixrerio.MP.Print.Presenter
{
    public class Print48HrInspectionPresenter
        : Core.Sys.PresenterDialog<Print48HrInspectionModel>
    {
        /// <summary>
        /// Handlers get ShowDateError so they can report a bad date, and return false to block OK.
        /// With no subscriber the invocation yields null, which counts as valid.
        /// </summary>
        public event Func<Action<string>, bool> ValidateDate;

        /// <summary>
        /// The host builds print options from the parsed template and format. A null result or no
        /// subscriber cancels printing.
        /// </summary>
        public event Func<ParseTemplate, PrintFormat, PrintLibOptions> GetPrintLibOptions;

        /// <summary>
        /// Takes report name, estimate data and UI culture, and returns whether the upload worked.
        /// With no subscriber UploadAdminReport returns false.
        /// </summary>
        internal event Func<string, EstData, string, bool> UploadAdmReport;

        #region Constructors

        /// <summary>
        /// Key used to look up this dialog's report document among the report templates.
        /// </summary>
        private const string RPT_48_HR_INSPECTION = "48_HR_INSPECTION";
        /// <summary>
        /// Loaded once in the constructor and reused for every view, print and upload, including
        /// its ReportName.
        /// </summary>
        private readonly ReportDocExt _rptDocExt;


        public Print48HrInspectionPresenter(Print48HrInspectionModel model)
            : base(model)
        {
            // Binds each button to its handler before the report template is loaded.
            SetupButtons();

            _rptDocExt = new ReportDocExt(EstData.Xm8Tables.Core.ReportTemplate.GetReportDoc(RPT_48_HR_INSPECTION));
        }

        private void OkButtonClicked()
        {
            // Comparing with != false lets both true and a missing handler pass.
            if (ValidateDate?.Invoke(ShowDateError) != false)
            {
                // Only the model is saved here; Save(EstData) writes the values into cloned
                // estimate data for reports.
                _model.Save();
                CloseWindow();
            }
        }

        private void SetupButtons()
        {
            RightButtonList.CreateButton(new ButtonController(true, RS.CANCEL, CloseWindow, "_btnCancel"));
            RightButtonList.CreateButton(new ButtonController(true, RS.OK, OkButtonClicked, "_btnOk"));
            RightButtonList.ListOrientation = Orientation.Horizontal;

            LeftButtonList.CreateButton(new ButtonController(true, RS.UPLOAD_STR, UploadClicked, "_btnUpload"));
            LeftButtonList.CreateButton(new ButtonController(true, RS.PRINT, PrintClicked, "_btnPrint"));
            LeftButtonList.CreateButton(new ButtonController(true, RS.VIEW, ViewClicked, "_btnView"));
            LeftButtonList.ListOrientation = Orientation.Horizontal;
        }

        private void ViewClicked()
        {
            GenerateReport(PrintFormat.Preview);
        }

        private void PrintClicked()
        {
            GenerateReport(PrintFormat.Print);
        }

        private void UploadClicked()
        {
            var reportName = _rptDocExt.Doc.ReportName;

            // A failed clone or a null clone ends the upload silently. The dialog values go into
            // the clone, not into the model's EstData.
            if (!EstData.Clone(out var estData, out _)
                || estData == null)
                return;

            Save(estData);
            // The culture is passed as null. A false result from the host, or no host, shows a
            // print-failed warning.
            if (!UploadAdminReport(reportName, estData, null))
                SendWarning(DataRS.PRINT_UI_PRINT_FAILED, null);
        }

        private void GenerateReport(PrintFormat format)
        {
            // Printing is reset to false only after the print engine runs. The early returns below
            // leave it true.
            Printing = true;

            if (!EstData.Clone(out var estData, out _))
                return;

            // The inspection values must be in the clone before parsing, because the template
            // reads from estData.
            Save(estData);

            var pt = new ParseTemplate(estData, _rptDocExt, true, null);

            pt.Run(false, false);

            // The same parsed template serves both Preview and Print; only the format passed to
            // the host differs.
            var options = GetPrintLibOptions?.Invoke(pt, format);
            if (options == null)
                return;

            PrintLib.RunPrintEngine(options, string.Empty);
            Printing = false;
        }

        private void Save(EstData estData)
        {
            // The cast throws if the estimate document is not a ProjectDoc.
            Forty8HrInspection forty8Hr = ((ProjectDoc)estData.EstimateDoc).Forty8HrInspectionDoc;

            // A null or empty dispatch date clears the stored value to a new default XWDateTime.
            if(DateEmergencyCrewDispatched != null && !DateEmergencyCrewDispatched.IsEmpty)
            {
                // If the time control does not save a time, the date is stored as is. Otherwise
                // year, month and day come from the date and hour, minute, second and format come
                // from the time. For example, a date with a time of 14:30:00 becomes one value at
                // 14:30:00 on that day.
                if (!TimeEmergencyCrewDispatched.SavesTime)
                {
                    forty8Hr.DateTimeEmCrewDispatched = DateEmergencyCrewDispatched;
                }
                else
                {
                    forty8Hr.DateTimeEmCrewDispatched = new XWDateTime(DateEmergencyCrewDispatched.Year, DateEmergencyCrewDispatched.Month, DateEmergencyCrewDispatched.Day,
                        TimeEmergencyCrewDispatched.Hour, TimeEmergencyCrewDispatched.Minute, TimeEmergencyCrewDispatched.Second, TimeEmergencyCrewDispatched.SaveFormat);
                }
            }else
            {
                forty8Hr.DateTimeEmCrewDispatched = new XWDateTime();
            }
            
            // The text fields are copied unchanged, with no trimming or checks.
            forty8Hr.EmergencyServices = EmergencyServices;
            forty8Hr.CauseOfDamage = CauseOfDamage;
            forty8Hr.StructuralDamage = ResultingStructural;
            forty8Hr.ContentsDamage = ResultingContents;
            forty8Hr.PreExistingDamage = PreExistingDamage;
            forty8Hr.Quantum = Quantum;
            forty8Hr.AdditionalComments = AdditionalComments;
        }

        private bool UploadAdminReport(string reportName, [NotNull] EstData estData, string currentUICulture)
        {
            // Comparing with == true turns a missing handler's null into false.
            return UploadAdmReport?.Invoke(reportName, estData, currentUICulture) == true;
        }

        /// <summary>
        /// Nothing to initialise: the buttons and the report document are set up in the
        /// constructor.
        /// </summary>
        public override void Initialized()
        {
        }

        #endregion Constructors

        /// <summary>
        /// Read-only properties such as this one just pass values through from the model and raise
        /// no notifications.
        /// </summary>
        public EstData EstData
        {
            get { return _model.EstData; }
        }

        /// <summary>
        /// Editable properties write to the model first, then call OnChange with an expression
        /// naming the property so the view refreshes.
        /// </summary>
        public string AdditionalComments
        {
            get { return _model.AdditionalComments; }
            set
            {
                _model.AdditionalComments = value;
                OnChange(() => AdditionalComments);
            }
        }

        public string Adjuster
        {
            get { return _model.Adjuster; }
        }

        public string CauseOfDamage
        {
            get { return _model.CauseOfDamage; }
            set
            {
                _model.CauseOfDamage = value;
                OnChange(() => CauseOfDamage);
            }
        }

        public string ClaimNumber
        {
            get { return _model.ClaimNumber; }
        }

        public string DamageType
        {
            get { return _model.DamageType; }
        }

        public string DateAssngRec
        {
            get { return _model.DateAssngRec; }
        }

        public XWDateTime DateEmergencyCrewDispatched
        {
            get { return _model.DateEmergencyCrewDispatched; }
            set
            {
                _model.DateEmergencyCrewDispatched = value;
                OnChange(() => DateEmergencyCrewDispatched);
            }
        }

        public string DateEntered
        {
            get { return _model.DateEntered; }
        }

        public string DateInspected
        {
            get { return _model.DateInspected; }
        }

        public string DateInsuredContacted
        {
            get { return _model.DateInsuredContacted; }
        }

        public string DateOfLoss
        {
            get { return _model.DateOfLoss; }
        }

        public string EmergencyServices
        {
            get { return _model.EmergencyServices; }
            set
            {
                _model.EmergencyServices = value;
                OnChange(() => EmergencyServices);
            }
        }

        public string Estimator
        {
            get { return _model.Estimator; }
        }

        public ButtonListModel LeftButtonList
        {
            get { return _model.LeftButtonList; }
        }

        public string Insured
        {
            get { return _model.Insured; }
        }

        public string PhoneNumber
        {
            get { return _model.PhoneNumber; }
        }

        public string PreExistingDamage
        {
            get { return _model.PreExistingDamage; }
            set
            {
                _model.PreExistingDamage = value;
                OnChange(() => PreExistingDamage);
            }
        }

        /// <summary>
        /// Bound by the view to show that a report is being generated. It is set and cleared by
        /// GenerateReport.
        /// </summary>
        public Boolean Printing
        {
            get { return _model.Printing; }
            set
            {
                _model.Printing = value;
                OnChange(() => Printing);
            }
        }

        public string Quantum
        {
            get { return _model.Quantum; }
            set
            {
                _model.Quantum = value;
                OnChange(() => Quantum);
            }
        }

        public string ResultingContents
        {
            get { return _model.ResultingContents; }
            set
            {
                _model.ResultingContents = value;
                OnChange(() => ResultingContents);
            }
        }

        public string ResultingStructural
        {
            get { return _model.ResultingStructural; }
            set
            {
                _model.ResultingStructural = value;
                OnChange(() => ResultingStructural);
            }
        }

        public ButtonListModel RightButtonList
        {
            get { return _model.RightButtonList; }
        }

        public XWDateTime TimeEmergencyCrewDispatched
        {
            get { return _model.TimeEmergencyCrewDispatched; }
            set
            {
                // A null value is ignored, so the model keeps its previous time and no change is
                // raised. Save reads SavesTime from this value whenever a date is set.
                if (value != null)
                {
                    _model.TimeEmergencyCrewDispatched = value;
                    OnChange(() => TimeEmergencyCrewDispatched);
                }
            }
        }

        /// <summary>
        /// Adapter handed to ValidateDate handlers so they can show an error through this dialog.
        /// </summary>
        private void ShowDateError(string message)
        {
            ShowError(message);
        }
    }
}
