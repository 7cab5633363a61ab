/*
 * Adapts an IDatesModel for a dates screen. FetchDatesData builds one DateDisplayData per field
 * from the model, and the Save methods write edited dates back by DateType. Each field is first
 * looked up in the model's AvailableDateTypes, and a type that is not listed becomes a hidden,
 * disabled entry with an empty title. The inspected date follows separate rules: the project
 * read-only flag passed to the constructor sets its enabled state, and whether an inspection was
 * performed sets its visibility. The onsite properties pass straight through to the model.
 */
using Core.Sys;
using Shared.Project;
using System;
using Ixrerio.Busi;

namespace Ixdalor.Helpers
{
    public class DatesHelper : IDatesHelper
    {
        IDatesModel _model;
        /// <summary>
        /// Used only for the inspected date's Enabled; every other field asks the model's per-type
        /// IsReadOnly.
        /// </summary>
        bool _isProjectReadOnly;

        public DatesHelper(IDatesModel datesModel, bool isProjectReadOnly)
        {
            _model = datesModel;
            _isProjectReadOnly = isProjectReadOnly;
        }

        /// <summary>
        /// For a listed type every field comes from the model, and the title prefers
        /// InspectionName, falling back to Label when it is null.
        /// </summary>
        private DateDisplayData GetDateDisplayDate(DateType type)
        {
            var dateIdent = _model.AvailableDateTypes.Find(ident => ident.Type == type);

            if (dateIdent == null) {
                // The placeholder leaves ShowTime and IsTimeRequired at false.
                return new DateDisplayData
                {
                    Date = new XWDateTime(true),
                    Title = "",
                    Enabled = false,
                    Visible = false
                };
            }

            var data = new DateDisplayData { Date = _model.GetDate(type) };
            data.Title = dateIdent?.InspectionName ?? dateIdent?.Label;
            data.Enabled = !_model.IsReadOnly(type);
            data.Visible = _model.IsDateAvailable(type);
            data.ShowTime = _model.ShouldShowTime(type);
            data.IsTimeRequired = _model.IsTimeRequired(type);
            return data;
        }

        private DateDisplayData GetDateInspected()
        {
            var dateType = DateType.DateInspected;
            var dateIdent = _model.AvailableDateTypes.Find(ident => ident.Type == dateType);

            if (dateIdent == null) {
                return new DateDisplayData
                {
                    Date = new XWDateTime(true),
                    Title = "",
                    Enabled = false,
                    Visible = false
                };
            }

            // Unlike GetDateDisplayDate, this leaves ShowTime and IsTimeRequired false and skips
            // the model's per-type read-only check.
            return new DateDisplayData
            {
                Date = _model.GetDate(dateType),
                Title = dateIdent.InspectionName ?? dateIdent.Label,
                Enabled = !_isProjectReadOnly,
                Visible = _model.IsInspectionPerformed
            };
        }

        public DatesData FetchDatesData()
        {
            var datesData = new DatesData();

            datesData.DateLoss = GetDateDisplayDate(DateType.DateOfLoss);
            datesData.DateReceived = GetDateDisplayDate(DateType.DateReceived);
            datesData.DateAssigned = GetDateDisplayDate(DateType.DateAssigned);
            datesData.DateEntered = GetDateDisplayDate(DateType.DateEntered);
            datesData.DateContacted = GetDateDisplayDate(DateType.DateContacted);
            // No version of the date types holds an appointment date: None gives the hidden field.
            datesData.DateAppointment = GetDateDisplayDate(DateType.None);
            datesData.DateProjectCompleted = GetDateDisplayDate(DateType.DateProjectCompleted);
            datesData.DateJobCompleted = GetDateDisplayDate(DateType.DateJobCompleted);
            datesData.DateContentsCompleted = GetDateDisplayDate(DateType.DateContentsCompleted);
            datesData.DateProjectedStart = GetDateDisplayDate(DateType.DateProjectedStart);
            datesData.DateProjectedComplete = GetDateDisplayDate(DateType.DateProjectedComplete);
            datesData.DateInspected = GetDateInspected();
            // This is separate from DateInspected.Visible, which follows IsInspectionPerformed, so
            // the section can show while the date inside it stays hidden.
            datesData.DisplayInspectionSection = _model.IsDateAvailable(DateType.DateInspected);
            return datesData;
        }

        /// <summary>
        /// Per-type check from the model; the inspected date's displayed Enabled uses the project
        /// flag instead.
        /// </summary>
        public bool IsEnabled(DateType type) {
            return !_model.IsReadOnly(type);
        }

        /// <summary>
        /// The flag is set before the handler runs, so the model already holds the new value when
        /// the handler is called.
        /// </summary>
        public void SaveIsInspectionOnsite(bool isInspectionOnsite)
        {
            _model.IsOnsiteInspection = isInspectionOnsite;
            _model.HandleOnsiteInspectionChanged(isInspectionOnsite);
        }

        public void SaveInspectionPerformed(bool inspectionPerformed)
        {
            _model.IsInspectionPerformed = inspectionPerformed;
            _model.HandleInspectionPerformedChanged(inspectionPerformed);
        }

        /// <summary>
        /// A date with SavesTime is rebuilt from its DateTime in SaveFormat.DateTime, so
        /// time-bearing dates always reach the model in that format. Other dates are passed on
        /// unchanged.
        /// </summary>
        void SaveDate(DateType type, XWDateTime date)
        {
            if (date.SavesTime)
            {
                SaveDate(type, date.DateTime);
            }
            else
            {
                _model.SaveDate(type, date);
            }
        }

        /// <summary>
        /// Chosen by overload resolution because date.DateTime is a DateTime.
        /// </summary>
        void SaveDate(DateType type, DateTime date)
        {
            _model.SaveDate(type, new XWDateTime(date, SaveFormat.DateTime));
        }

        public void SaveDateLoss(XWDateTime date)
        {
            SaveDate(DateType.DateOfLoss, date);
        }

        public void SaveDateReceived(XWDateTime date)
        {
            SaveDate(DateType.DateReceived, date);
        }

        public void SaveDateAssigned(XWDateTime date)
        {
            SaveDate(DateType.DateAssigned, date);
        }

        public void SaveDateEntered(XWDateTime date)
        {
            SaveDate(DateType.DateEntered, date);
        }

        public void SaveDateContacted(XWDateTime date)
        {
            SaveDate(DateType.DateContacted, date);
        }

        public void SaveDateAppointment(XWDateTime date)
        {
            // No appointment date type (see FetchDatesData); the model ignores None.
            SaveDate(DateType.None, date);
        }

        /// <summary>
        /// Writes DateProjectCompleted, the same type that FetchDatesData shows as
        /// DateProjectCompleted.
        /// </summary>
        public void SaveDateCompleted(XWDateTime date)
        {
            SaveDate(DateType.DateProjectCompleted, date);
        }

        public void SaveDateJobCompleted(XWDateTime date)
        {
            SaveDate(DateType.DateJobCompleted, date);
        }

        public void SaveDateContentsCompleted(XWDateTime date)
        {
            SaveDate(DateType.DateContentsCompleted, date);
        }

        public void SaveDateProjectedComplete(XWDateTime date)
        {
            SaveDate(DateType.DateProjectedComplete, date);
        }

        public void SaveDateProjectedStart(XWDateTime date)
        {
            SaveDate(DateType.DateProjectedStart, date);
        }

        public void SaveDateInspection(XWDateTime date)
        {
            SaveDate(DateType.DateInspected, date);
        }

        /// <summary>
        /// These getters read the model on every access, so they reflect changes made through the
        /// Save methods.
        /// </summary>
        public bool IsOnsiteInspectionAnswered { get => _model.IsOnsiteInspectionAnswered; }

        public bool IsInspectionOnsite { get => _model.IsOnsiteInspection; }

        public bool IsOnsiteInspectionEnabled { get => _model.IsOnsiteInspectionEnabled; }

        public bool IsOnsiteInspectionVisible { get => _model.IsOnsiteInspectionVisible; }

        public bool IsEstimatedOnsiteAnswered { get => _model.IsEstimatedOnsiteAnswered; }

        public bool IsEstimatedOnsiteEnabled { get => _model.IsEstimatedOnsiteEnabled; }

        public bool IsEstimatedOnsiteVisible { get => _model.IsEstimatedOnsiteVisible; }

        public bool IsOnsitePaymentAnswered { get => _model.IsOnsitePaymentAnswered; }

        public bool IsOnsitePaymentEnabled { get => _model.IsOnsitePaymentEnabled; }

        public bool IsOnsitePaymentVisible { get => _model.IsOnsitePaymentVisible; }

        public bool IsPrintedOnsiteAnswered { get => _model.IsPrintedOnsiteAnswered; }

        public bool IsPrintedOnsiteEnabled { get => _model.IsPrintedOnsiteEnabled; }

        public bool IsPrintedOnsiteVisible { get => _model.IsPrintedOnsiteVisible; }

        /// <summary>
        /// Setting these three calls no change handler, unlike SaveIsInspectionOnsite and
        /// SaveInspectionPerformed.
        /// </summary>
        public bool IsEstimatedOnsite { get => _model.IsEstimatedOnsite; set => _model.IsEstimatedOnsite = value; }

        public bool IsOnsitePayment { get => _model.IsOnsitePayment; set => _model.IsOnsitePayment = value; }

        public bool IsPrintedOnsite { get => _model.IsPrintedOnsite; set => _model.IsPrintedOnsite = value; }
    }
}
