using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Shared.Res;
using System.Globalization;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Xm8Operations;

namespace Shared.Project
{
    /// <summary>
    /// Class responsible for managing Dates for Info section.
    /// The class ensures that all rules for addressing dates are maintained.
    /// </summary>
	public class DatesModel : IDatesModel
	{
	    /// <summary>
	    /// Receives the list indices of the boolean feature fields that were rebuilt, so a view can
	    /// refresh only those rows.
	    /// </summary>
	    public Action<List<int>> FeatureFieldsChanged;
		/// <summary>
		/// Receives indices into AvailableDateTypes of dates whose value or editability changed.
		/// </summary>
		public Action<List<int>> DatesFieldsChanged;

        private readonly ProjInfoDoc _projInfoDoc;
        private readonly AdmDoc _admDoc;
        private readonly IXm8EstimateOperations _xm8Operations;
        private List<DateIdent> _availableDateTypes = null;
        /// <summary>
        /// Despite its name, each value is true when that date is read-only. A date type is present
        /// as a key only if it is in AvailableDateTypes.
        /// </summary>
        private Dictionary<DateType, bool> _datesEditable;
		private List<DatesBooleanDataFieldModel> _booleanFeatureFields;

        public bool IsOnsiteInspectionAnswered
        {
            get { return _admDoc.OnsiteAnswered; }
        }

        public bool IsEstimatedOnsiteAnswered
        {
            get { return _admDoc.EstimatedOnsiteAnswered; }
        }

        public bool IsPrintedOnsiteAnswered
        {
            get { return _admDoc.PrintOnsiteAnswered; }
        }

        public bool IsOnsitePaymentAnswered
        {
            get { return _admDoc.OnsitePaymentAnswered; }
        }

        public bool IsOnsiteInspectionEnabled { get; private set; }
        public bool IsEstimatedOnsiteEnabled { get; private set; }
        public bool IsOnsitePaymentEnabled { get; private set; }
        public bool IsPrintedOnsiteEnabled { get; private set; }
        public bool IsDateInspectedEnabled { get; private set; }

        public List<DateIdent> AvailableDateTypes => _availableDateTypes;

		public bool IsInspectionPerformedVisible => _xm8Operations.IsAvailable(AvailableEnum.InspectionNotPerformedCB);
		public bool IsOnsiteInspectionVisible => _xm8Operations.IsAvailable(AvailableEnum.OnsiteCheckbox);
		public bool IsEstimatedOnsiteVisible => _xm8Operations.IsAvailable(AvailableEnum.EstimatedOnsiteCheckbox);
		/// <summary>
		/// Printed on-site and on-site payment have no switch of their own and follow the on-site
		/// inspection switch.
		/// </summary>
		public bool IsPrintedOnsiteVisible => this.IsOnsiteInspectionVisible;
		public bool IsOnsitePaymentVisible => this.IsOnsiteInspectionVisible;
		public bool IsJobContractedAvailable => _xm8Operations.IsAvailable(AvailableEnum.DateJobContracted);
		public bool IsDateReceivedAvailable => _xm8Operations.IsAvailable(AvailableEnum.DateReceived);


        public bool IsInspectionPerformed
        {
            // The document keeps the negative flag, so this inverts it both ways.
            get => !_admDoc.InspectionNotPerformed;
            set => _admDoc.InspectionNotPerformed = !value;
        }
        
        public bool IsOnsiteInspection
        {
            get => _admDoc.IsOnsite;
            set => _admDoc.IsOnsite = value;
        }

        public bool IsEstimatedOnsite
        {
            get => _admDoc.EstimatedOnsite;
            set
            {
                // Writes the value when it is still unanswered, even if it equals the false
                // default, so that a "No" is recorded as answered and not left null.
                if (!IsEstimatedOnsiteAnswered || _admDoc.EstimatedOnsite != value)
                {
                    _admDoc.EstimatedOnsite = value;
                }
            }
        }

        public bool IsOnsitePayment
        {
            get => _admDoc.IsOnsitePayment;
            set
            {
                if (!IsOnsitePaymentAnswered || _admDoc.IsOnsitePayment != value)
                {
                    _admDoc.IsOnsitePayment = value;
                }
            }
        }

        public bool IsPrintedOnsite
        {
            get => _admDoc.IsPrintedOnsite;
            set
            {
                if (!IsPrintedOnsiteAnswered || _admDoc.IsPrintedOnsite != value)
                {
                    _admDoc.IsPrintedOnsite = value;
                }
            }
        }

        public bool DateContactedModifiable => true;

        /// <summary>
        /// A date of loss is locked on child projects. It is also locked on assignments that have a
        /// date of loss filled in, when the date of loss field is not enabled for editing but
        /// entered-labor dates are.
        /// </summary>
        public bool DateOfLossModifiable
        {
            get
            {
                if (_projInfoDoc.HasParent)
                {
                    return false;
                }

                if (_projInfoDoc.IsAsgn &&
                    !_xm8Operations.IsAvailable(AvailableEnum.DateOfLoss) &&
                    _xm8Operations.IsAvailable(AvailableEnum.DatesEnteredLabor) &&
                    !_admDoc.DateOfLoss.IsEmpty)
                {
                    return false;
                }

                return true;
            }
        }

		/// <summary>
		/// A date received is locked on child projects. On an assignment where the date received
		/// field is not enabled, it is also locked when earliest-outstanding is available or a date
		/// is already filled in.
		/// </summary>
		public bool DateReceivedModifiable
		{
			get
			{
				if (_projInfoDoc.HasParent)
				{
					return false;
				}

				if (_projInfoDoc.IsAsgn &&
				    !_xm8Operations.IsAvailable(AvailableEnum.DateReceived) &&
				    (_xm8Operations.IsAvailable(AvailableEnum.DatesEarliestOutstanding) ||
				     !_admDoc.DateReceived.IsEmpty))
				{
					return false;
				}

				return true;
			}
		}

        /// <summary>
        /// After a correction (CorrectedCnt &gt; 0), a projected date stays editable only while its
        /// year still equals that of a default XWDateTime, which is treated here as an unset date.
        /// </summary>
        public bool DateProjectedCompleteModifiable
        {
            get
            {
                XWDateTime invalDate = new XWDateTime();

                if (_projInfoDoc.CorrectedCnt > 0)
                {
                    if (!_admDoc.DateProjectedComplete.Year.Equals(invalDate.Year))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool DateProjectedStartModifiable
        {
            get
            {
                XWDateTime invalDate = new XWDateTime();

                if (_projInfoDoc.CorrectedCnt > 0)
                {
                    if (!_admDoc.DateProjectedStart.Year.Equals(invalDate.Year))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

		public List<DatesBooleanDataFieldModel> AvailableBooleanFeatureFields=>_booleanFeatureFields;

        /// <summary>
        /// These indices are -1 when the field was not created because it is not visible. Handlers
        /// pass them along as they are.
        /// </summary>
        private int IndexOfOnsiteInspection => GetIndexOfFeatureFieldType(DateBooleanFieldType.OnSiteInspection);

        private int IndexOfEstimatedOnsite => GetIndexOfFeatureFieldType(DateBooleanFieldType.EstimatedOnsight);

        private int IndexOfDateInspected => GetIndexOfDateOfType(DateType.DateInspected);

        private int IndexOfPrintedOnsite => GetIndexOfFeatureFieldType(DateBooleanFieldType.PrintedOnsight);

        private int IndexOfOnsitePayment => GetIndexOfFeatureFieldType(DateBooleanFieldType.OnsightPayment);

		public DatesModel(ProjInfoDoc projInfoDoc, AdmDoc admDoc, IXm8EstimateOperations xm8Operations)
		{
            _projInfoDoc = projInfoDoc;
            _admDoc = admDoc;
            _xm8Operations = xm8Operations;

            _datesEditable = new Dictionary<DateType, bool>();
            
		    // Order matters here: the date types must exist before editability is computed, and
		    // the enabled flags must be set before the feature fields copy them.
		    SetupDateTypesAndDependencies();
        }

        /// <summary>
        /// Rebuilds the read-only map from the current AvailableDateTypes. Types with no rule
        /// below, such as DateEntered, stay editable.
        /// </summary>
        private void UpdateReadOnlyOnDates()
        {
            _datesEditable.Clear();
            
            foreach (DateIdent dateIdent in AvailableDateTypes)
            {
                bool readOnly = false;
                switch (dateIdent.Type)
                {
#if false // No version of the date types or AdmDoc holds an appointment date.
                    case DateType.Appointment:
                        readOnly = true;
                        break;
#endif
                    case DateType.DateOfLoss:
                        readOnly = !DateOfLossModifiable;
                        break;
					case DateType.DateReceived:
						readOnly = !DateReceivedModifiable;
						break;
                    case DateType.DateContacted:
                        readOnly = !DateContactedModifiable;
                        break;
                    case DateType.DateProjectedComplete:
                        readOnly = !DateProjectedCompleteModifiable;
                        break;
                    case DateType.DateProjectedStart:
                        readOnly = !DateProjectedStartModifiable;
                        break;
					case DateType.DateInspected:
                        readOnly = !IsInspectionPerformed;
                        break;
                }
                // The stored value is the read-only flag, not an editable flag.
                _datesEditable[dateIdent.Type] = readOnly;
            }
        }

        /// <summary>
        /// The time zone wins over the time: a date stored with its zone is converted to UTC first.
        /// With neither flag set, only the date part is kept.
        /// </summary>
        public static XWDateTime GetDateForSaving(DateTime dateTime,
            bool timeMatters, bool timeZoneMatters)
        {
            if (timeZoneMatters)
            {
                return new XWDateTime(dateTime.ToUniversalTime(), SaveFormat.TimeZone);
            }
            if (timeMatters)
            {
                return new XWDateTime(dateTime, SaveFormat.DateTime);
            }
            return new XWDateTime(dateTime, SaveFormat.Date);
        }

        public static string GetDateTextForDisplay(XWDateTime dateTime, bool showYear = true)
        {
            DateTime date = dateTime.DateTime;
            // "d" with the UI culture gives the short date pattern, so the output still contains a
            // year. The two branches differ only in which culture is used.
            string text = showYear
                ? date.ToShortDateString()
                : date.ToString("d", CultureInfo.CurrentUICulture);
            if (!dateTime.SavesTime)
            {
                return text;
            }
            return text + " " + date.ToShortTimeString();
        }

        public void UpdateAvailableDatesKeeping(List<object> keptDates)
        {
            // keptDates holds boxed DateType values. Contains compares them by value, so it has to
            // hold DateType and not ints. The read-only map is not rebuilt here.
            _availableDateTypes = _availableDateTypes.Where(arg => keptDates.Contains(arg.Type)).ToList();
        }

        private void GetAvailableDateTypes()
        {
            // An assignment, a field assignment, or the XCORESTX assignment code all count as
            // field damage assessment for choosing the date list.
            bool isFieldDamageAssessment = _projInfoDoc.IsAsgn ||
                                           _projInfoDoc.IsFieldAsgn ||
                                           _projInfoDoc.AsgnCode == "XCORESTX";

            _availableDateTypes = _xm8Operations.GetAvailableDateIdents(isFieldDamageAssessment);
        }

        private int GetIndexOfDateOfType(DateType type)
        {
            return _availableDateTypes.FindIndex(dateType => dateType.Type == type);
        }

        private int GetIndexOfFeatureFieldType(DateBooleanFieldType type)
        {
            return _booleanFeatureFields.FindIndex(booleanType => booleanType.DateBooleanType == type);
        }

        private void CreateInspectionPerformedFeatureField()
        {
            DatesBooleanDataFieldModel isInspectionPerformedField = new DatesBooleanDataFieldModel()
            {
                BooleanValue = IsInspectionPerformed,
                Label = RS.INSPECTION_PERFORMED,
                Enabled = true,
                CanHaveNullValue = false,
                DateBooleanType = DateBooleanFieldType.InspectionPerformed,
                ValueChanged = InspectionPerformedValueChanged
            };

            _booleanFeatureFields.Add(isInspectionPerformedField);
        }

        /// <summary>
        /// Order matters: the document is updated and the enabled flags recomputed before the
        /// fields are rebuilt, so the new fields pick up the new state. This field never allows
        /// null, so .Value is always set.
        /// </summary>
        private void InspectionPerformedValueChanged(bool? inspectionPerformed)
        {
            IsInspectionPerformed = inspectionPerformed.Value;
            HandleInspectionPerformedChanged(inspectionPerformed.Value);
            CreateAndUpdateBooleanFeatureFields();

            // Clearing the inspected date goes through SaveDate, which does nothing if
            // DateInspected is not an available date.
            if (!IsInspectionPerformed)
            {
                XWDateTime empty = new XWDateTime();
                SaveDate(DateType.DateInspected, empty);
            }

            FeatureFieldsChanged?.Invoke(new List<int>
            {
                IndexOfOnsiteInspection,
                IndexOfEstimatedOnsite,
                IndexOfPrintedOnsite,
                IndexOfOnsitePayment
            });

            DatesFieldsChanged?.Invoke(new List<int>
            {
                IndexOfDateInspected	
            });
        }

        /// <summary>
        /// A null BooleanValue shows the question as unanswered. Choosing an answer always passes a
        /// value, so .Value is used directly.
        /// </summary>
        private void CreateOnsiteInspectedFeatureField()
        {	
            DatesBooleanDataFieldModel isOnsiteInspectedField = new DatesBooleanDataFieldModel()
            {
                BooleanValue = IsOnsiteInspectionAnswered ? IsOnsiteInspection : default(bool?),
                Label = RS.ONSITE_INSPECTION,
                Enabled = IsOnsiteInspectionEnabled,
                CanHaveNullValue = true,
                DateBooleanType = DateBooleanFieldType.OnSiteInspection,
                ValueChanged = value =>
                {
                    IsOnsiteInspection = value.Value;
                    HandleOnsiteInspectionChanged(value.Value);
                    CreateAndUpdateBooleanFeatureFields();
                    // The inspection-performed row is left out because only the rows that depend
                    // on it change.
                    FeatureFieldsChanged?.Invoke(new List<int>
                    {
                        IndexOfEstimatedOnsite,
                        IndexOfPrintedOnsite,
                        IndexOfOnsitePayment
                    });
                }
            };
            _booleanFeatureFields.Add(isOnsiteInspectedField);
        }
		private void CreateEstimateOnsiteFeatureField()
        {	
            DatesBooleanDataFieldModel isEstimateOnsiteField = new DatesBooleanDataFieldModel()
            {
                BooleanValue = IsEstimatedOnsiteAnswered ? IsEstimatedOnsite : default(bool?),
                Label = RS.ESTIMATED_ONSITE,
                Enabled = IsEstimatedOnsiteEnabled,
                CanHaveNullValue = true,
                DateBooleanType = DateBooleanFieldType.EstimatedOnsight,
                ValueChanged = value =>
                {
                    IsEstimatedOnsite = value.Value;
                    CreateAndUpdateBooleanFeatureFields();
                }
            };
            _booleanFeatureFields.Add(isEstimateOnsiteField);
        }
		private void CreatePrintedOnsiteFeatureField()
        {
            DatesBooleanDataFieldModel isPrintedOnsiteField = new DatesBooleanDataFieldModel()
            {
                BooleanValue = IsPrintedOnsiteAnswered ? IsPrintedOnsite : default(bool?),
                Label = RS.PRINTED_ONSITE,
                Enabled = IsPrintedOnsiteEnabled,
                CanHaveNullValue = true,
                DateBooleanType = DateBooleanFieldType.PrintedOnsight,
                ValueChanged = value =>
                {
                    IsPrintedOnsite = value.Value;
                    CreateAndUpdateBooleanFeatureFields();
                }
            };
            _booleanFeatureFields.Add(isPrintedOnsiteField);
        }
		private void CreateOnsitePaymentFeatureField()
        {	
            DatesBooleanDataFieldModel isOnsitePaymentField = new DatesBooleanDataFieldModel()
            {
                BooleanValue = IsOnsitePaymentAnswered ? IsOnsitePayment : default(bool?),
                Label = RS.ONSITE_PAYMENT,
                Enabled = IsOnsitePaymentEnabled,
                CanHaveNullValue = true,
                DateBooleanType = DateBooleanFieldType.OnsightPayment,
                ValueChanged = value =>
                {
                    IsOnsitePayment = value.Value;
                    CreateAndUpdateBooleanFeatureFields();
                }
            };
            _booleanFeatureFields.Add(isOnsitePaymentField);
        }

        /// <summary>
        /// Rebuilds every field from scratch, so the index lookups shift whenever visibility
        /// changes. Callers must look up indices after calling this.
        /// </summary>
        private void CreateAndUpdateBooleanFeatureFields()
        {
			if (_booleanFeatureFields == null)
			{
				_booleanFeatureFields = new List<DatesBooleanDataFieldModel>();
			}
			else
			{
				_booleanFeatureFields.Clear();
			}

			if (IsInspectionPerformedVisible)
            {
			    CreateInspectionPerformedFeatureField();
            }
            if(IsOnsiteInspectionVisible)
            {
                CreateOnsiteInspectedFeatureField();
                // Estimated on-site is nested under on-site visibility, so it never appears on its
                // own.
                if (IsEstimatedOnsiteVisible)
                    CreateEstimateOnsiteFeatureField();

                if(IsPrintedOnsiteVisible)
                {	
                    CreatePrintedOnsiteFeatureField();
                }

                if (IsOnsitePaymentVisible)
                {
                    CreateOnsitePaymentFeatureField();
                }
            }
        }

        /// <summary>
        /// The dependent switches are enabled only when an inspection was performed and on-site is
        /// answered yes. Turning the inspection off forces all four answers to an answered false,
        /// not to null.
        /// </summary>
        public void HandleInspectionPerformedChanged(bool inspectionPerformed)
        {
            IsOnsiteInspectionEnabled = inspectionPerformed;
            IsDateInspectedEnabled = inspectionPerformed;

            bool enableOtherFields = IsOnsiteInspectionEnabled && IsOnsiteInspection;
            IsPrintedOnsiteEnabled = enableOtherFields;
            IsOnsitePaymentEnabled = enableOtherFields;
            IsEstimatedOnsiteEnabled = enableOtherFields;

            // Constructor calls also go through here. A project loaded with the inspection not
            // performed is therefore rewritten with false answers.
            if (!inspectionPerformed)
            {
                _admDoc.IsOnsite = false;
                _admDoc.IsPrintedOnsite = false;
                _admDoc.IsOnsitePayment = false;
                _admDoc.EstimatedOnsite = false;
            }
        }

        /// <summary>
        /// Reads the value already stored in the document, not the state argument, so the caller
        /// must set IsOnsiteInspection first.
        /// </summary>
        public void HandleOnsiteInspectionChanged(bool state)
        {
            if (IsOnsiteInspection)
            {
				if (IsEstimatedOnsiteVisible)
				{
                	IsEstimatedOnsiteEnabled = true;
				}

                IsPrintedOnsiteEnabled = true;
                IsOnsitePaymentEnabled = true;
            }
            else
            {
				// Estimated on-site is reset only when it is visible, so a hidden answer keeps its
				// stored value.
				if (IsEstimatedOnsiteVisible)
				{
                	_admDoc.EstimatedOnsite = false;
                	IsEstimatedOnsiteEnabled = false;
				}
                _admDoc.IsPrintedOnsite = false;
                IsPrintedOnsiteEnabled = false;
                _admDoc.IsOnsitePayment = false;
                IsOnsitePaymentEnabled = false;
            }
        }

        public bool IsDateAvailable(DateType type)
        {
            // The map is built lazily, only when it is empty. An empty list of date types
            // therefore causes a rebuild on every call.
            if (_datesEditable.Count == 0)
            {
                UpdateReadOnlyOnDates();
            }

            return _datesEditable.ContainsKey(type);
        }

        public bool IsReadOnly(DateType type)
        {
            // Always rebuilt here, because editability depends on the inspection flag and on dates
            // that may have changed since the last call.
            UpdateReadOnlyOnDates();
            if (!_datesEditable.ContainsKey(type))
            {
                // A date type that is not available reports as editable.
                return false;
            }

            return _datesEditable[type];
        }

        public void SaveDate(DateType type, XWDateTime date)
        {
            if (_datesEditable.Count == 0)
            {
                UpdateReadOnlyOnDates();
            }

            // Saves to date types that are not available are silently ignored. Appointment has no
            // case and is never saved.
            if (!_datesEditable.ContainsKey(type))
            {
                return;
            }

            switch (type)
            {
                case DateType.DateContacted:
                    _admDoc.DateContacted = date;
                    break;
                case DateType.DateEntered:
                    _admDoc.DateEntered = date;
                    break;
                case DateType.DateOfLoss:
                    _admDoc.DateOfLoss = date;
                    break;
                case DateType.DateAssigned:
                    _admDoc.DateAssigned = date;
                    break;
                case DateType.DateReceived:
                    _admDoc.DateReceived = date;
                    break;
                case DateType.DateProjectCompleted:
                    _admDoc.DateProjectCompleted = date;
                    break;
                case DateType.DateInspected:
                    _admDoc.DateInspected = date;
                    break; 
                case DateType.DateJobCompleted:
                    _admDoc.DateJobCompleted = date;
                    break;
                case DateType.DateContentsCompleted:
                    _admDoc.DateContentsCompleted = date;
                    break;
                case DateType.DateProjectedComplete:
                    _admDoc.DateProjectedComplete = date;
                    break;
                case DateType.DateProjectedStart:
                    _admDoc.DateProjectedStart = date;
                    break;
            }
        }

        public XWDateTime GetDate(DateType type)
        {
            if (_datesEditable.Count == 0)
            {
                UpdateReadOnlyOnDates();
            }

            // A date type that is not available, or that has no case below, returns a default
            // XWDateTime.
            XWDateTime date = new XWDateTime();

            if (!_datesEditable.ContainsKey(type))
            {
                return date;
            }

            switch (type)
            {
#if false // No version of the date types or AdmDoc holds an appointment date.
                case DateType.Appointment:
                    date = _admDoc.DateAppointment;
                    break;
#endif
                case DateType.DateContacted:
                    date = _admDoc.DateContacted;
                    break;
                case DateType.DateEntered:
                    date = _admDoc.DateEntered;
                    break;
                case DateType.DateOfLoss:
                    date = _admDoc.DateOfLoss;
                    break;
                case DateType.DateAssigned:
                    date = _admDoc.DateAssigned;
                    break;
                case DateType.DateReceived:
                    date = _admDoc.DateReceived;
                    break;
                case DateType.DateProjectCompleted:
                    date = _admDoc.DateProjectCompleted;
                    break;
                case DateType.DateInspected:
                    date = _admDoc.DateInspected;
                    break; 
                case DateType.DateJobCompleted:
                    date = _admDoc.DateJobCompleted;
                    break;
                case DateType.DateContentsCompleted:
                    date = _admDoc.DateContentsCompleted;
                    break;
                case DateType.DateProjectedComplete:
                    date = _admDoc.DateProjectedComplete;
                    break;
                case DateType.DateProjectedStart:
                    date = _admDoc.DateProjectedStart;
                    break;
            }

            return date;
        }

#if false // The built AdmDoc holds no appointment status; only the Android app (275) would ask.
        public AppointmentStatusEnum GetAppointmentStatus()
        {
            return _admDoc.AppointmentStatus;
        }
#endif

		public void SetupDateTypesAndDependencies()
		{
            GetAvailableDateTypes();
			UpdateReadOnlyOnDates();
			HandleInspectionPerformedChanged(IsInspectionPerformed);
			CreateAndUpdateBooleanFeatureFields();
        }

        /// <summary>
        /// Only date of loss and date received can hide their time. Every other date shows its
        /// time.
        /// </summary>
        public bool ShouldShowTime(DateType type)
        {
            if (type == DateType.DateOfLoss)
            {
                return _xm8Operations.IsAvailable(AvailableEnum.DateOfLossTime);
            }
            if (type == DateType.DateReceived)
            {
                return _xm8Operations.IsAvailable(AvailableEnum.DateReceivedTime);
            }
            return true;
        }

        public bool IsTimeRequired(DateType type)
        {
            if (type == DateType.DateOfLoss)
            {
                return _xm8Operations.IsAvailable(AvailableEnum.DateOfLossTimeRequired);
            }
            if (type == DateType.DateReceived)
            {
                return _xm8Operations.IsAvailable(AvailableEnum.DateReceivedTimeRequired);
            }
            return true;
        }
	}
}
