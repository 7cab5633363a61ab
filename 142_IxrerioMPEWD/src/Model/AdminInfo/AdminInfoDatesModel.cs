/*
 * Backs the estimate admin dates screen: it loads the onsite-inspection answers, the time zone and
 * the admin dates from the estimate's admin doc into bindable state, writes edited dates back, and
 * shows required-input warnings. The constructor captures the EDPL, its estimate data, its state
 * and its read-only status. Initialized must run next to load the answers and build
 * DateTimeCollection, and CheckRequiredInputAsync should be assigned before that because each new
 * DateTimeItem copies the delegate. Each row calls back into SaveDate, which stores the composed
 * value, marks the estimate changed and re-runs validation through CheckReqInput, whose results
 * UpdateFields spreads over the warning texts and the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using Core.Interface.ITables;
using Core.Sys;
using Telerik.Windows.Controls;

using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.AdminInfo
{
	/// <summary>
	/// This call allows saving and reloading of the info input from the estimate
	/// admin section.  It also performs validation on the inputs.
	/// </summary>
	/// <NoCodeGenLookup/>
	public partial class AdminInfoDatesModel : IInspectionModel
	{
	    /// <summary>
	    /// Three-way answer behind each onsite Yes/No radio pair; Unanswered leaves both buttons
	    /// unchecked, and it is the default value because it is 0.
	    /// </summary>
	    public enum RBChoicesState
        {
            Unanswered=0,
            Yes=1,
            No=2,
        }
		#region Data and Properties here
	    /// <summary>
	    /// Set once in the constructor; when false, every RequiredVisible getter returns false and
	    /// neither CheckReqInput nor CheckReqDateInput starts validation.
	    /// </summary>
	    private bool ShowValidationErrors;
		private EstData _estData;
		private bool _readOnly;
		private bool _onsiteInspectionRequiredVisible;
        private bool _printedOnsiteRequiredVisible;
        private bool _onsitePaymentRequiredVisible;
        private bool _estimatedOnsiteRequiredVisible;
        public Action<string> ShowWarningModel;
        
        /// <summary>
        /// Function that starts a validation and performs an action after the validation is complete.
        /// </summary>
        public Func<List<string>, Action<List<Busi.Violation>>, bool> CheckRequiredInputAsync { get; set; }
		/// <summary>
		/// Constructor copies the estimate data, state and read-only status from the EDPL into the model.
		/// </summary>
		/// <param name="edpl">EDPL associated with this Admin Info.</param>
		public AdminInfoDatesModel([NotNull] EDPL edpl, bool displayValidationErrors)
		{
			// EstimateData must be assigned before State and ReadOnly, because both are read from
			// it.
			EdPl = edpl;
			EstimateData = edpl.ED;
			State = EstimateData.Xm8State;
		    ShowValidationErrors = displayValidationErrors;
			ReadOnly = EstimateData.IsReadOnlyStatus();
		}
		/// <summary>
		/// Loads the answers and time zone first, then builds the date rows; both steps read
		/// EstimateData.Adm and State, and the rows copy CheckRequiredInputAsync as it stands at
		/// this call.
		/// </summary>
		public void Initialized()
		{
            CheckBoxesAndTimeZone();
            SetDateItems();
		}
        #endregion

        /// <summary>
        /// Filled by CheckBoxesAndTimeZone only when the onsite section is available; otherwise
        /// they stay Unanswered.
        /// </summary>
        public RBChoicesState OnsiteInspection { get; set; }
        public RBChoicesState PrintedOnsite { get; set; }
        public RBChoicesState OnsitePayment { get; set; }
        public RBChoicesState EstimatedOnsite { get; set; }


		/// <summary>
		/// State object for table lookup
		/// </summary>
		public IXm8State State { get; set; }

        #region Bindable Properties

		public string TimeZone { get; set; }
	    public bool NoInspectionChecked { get; set; }
		/// <summary>
		/// Each Yes/No pair derives from one three-way state, so Unanswered makes both false; for
		/// example OnsiteInspection == No gives Yes false and No true.
		/// </summary>
		public bool OnsiteInspectionYesChecked { get { return OnsiteInspection == RBChoicesState.Yes; } }
		public bool OnsiteInspectionNoChecked { get { return OnsiteInspection == RBChoicesState.No; } }
		public bool PrintedOnsiteYesChecked { get { return PrintedOnsite == RBChoicesState.Yes; } }
        public bool PrintedOnsiteNoChecked { get { return PrintedOnsite == RBChoicesState.No; } }
        public bool OnsitePaymentYesChecked { get { return OnsitePayment == RBChoicesState.Yes; } }
        public bool OnsitePaymentNoChecked { get { return OnsitePayment == RBChoicesState.No; } }        
        public bool EstimatedOnsiteYesChecked { get { return EstimatedOnsite == RBChoicesState.Yes; } }
        public bool EstimatedOnsiteNoChecked { get { return EstimatedOnsite == RBChoicesState.No; } }
        /// <summary>
        /// Warning texts taken from the validator's status description in UpdateFields and emptied
        /// by CheckReqInput before each new check.
        /// </summary>
        public string OnsiteInspectionRequiredText { get; set; }
		public string EstimatedOnsiteRequiredText { get; set; }
        public string PrintedOnsiteRequiredText { get; set; }
        public string OnsitePaymentRequiredText { get; set; }
        public bool OnsiteInspectionRequiredVisible
        {
            // Hidden while the no-inspection box is checked, even when validation flagged the
            // onsite answer.
            get { return ShowValidationErrors && _onsiteInspectionRequiredVisible && !NoInspectionChecked; }
            set { _onsiteInspectionRequiredVisible = value; }
        }
        public bool PrintedOnsiteRequiredVisible
        {
            get { return ShowValidationErrors && _printedOnsiteRequiredVisible; }
            set { _printedOnsiteRequiredVisible = value; }
        }
        public bool OnsitePaymentRequiredVisible
        {
            get { return ShowValidationErrors && _onsitePaymentRequiredVisible; }
            set { _onsitePaymentRequiredVisible = value; }
        }
        public bool EstimatedOnsiteRequiredVisible
        {
            get { return ShowValidationErrors && _estimatedOnsiteRequiredVisible; }
            set { _estimatedOnsiteRequiredVisible = value; }
        }

        /// <summary>
        /// Onsite answers can be edited only when the section is available and no-inspection is not
        /// checked.
        /// </summary>
        public bool OnsiteEnabled { get { return OnsiteVisible && !NoInspectionChecked; } }
        public bool OnsiteVisible { get; set; }
        public bool EstimatedOnsiteVisible{ get; set; }

        /// <summary>
        /// Replaced by a new collection instance on each SetDateItems call rather than updated in
        /// place.
        /// </summary>
        public ObservableCollection<DateTimeItem> DateTimeCollection { get; set; }

		/// <summary>
		/// Taken from the estimate's read-only status in the constructor; when true, new date rows
		/// start disabled and CheckReqInput stops after clearing its warnings.
		/// </summary>
		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}
		
		public EstData EstimateData
		{
			get { return _estData; }
			set { _estData = value; }
		}

        public EDPL EdPl { get; set; }

        public string InspectionCheckedLabel { get; set; }
        public bool InspectionVisible { get; set; }
        #endregion

        #region Methods

        public void CheckBoxesAndTimeZone()
        {
            // These availability flags decide whether the onsite answers are loaded at all.
            OnsiteVisible = State.IsAvailable(AvailableEnum.XWLINKIspector_Section_Onsite) ;
            EstimatedOnsiteVisible = State.IsAvailable(AvailableEnum.EstimatedOnsiteAvailable);
			var admDoc = EstimateData.Adm;

			if(OnsiteVisible)
		  	{
				// Each answer maps two admin-doc flags onto three states: if the question was not
				// answered the result is Unanswered whatever the value flag says, otherwise the
				// value flag picks Yes or No.
				OnsiteInspection = !admDoc.OnsiteAnswered ? RBChoicesState.Unanswered : admDoc.IsOnsite ? RBChoicesState.Yes : RBChoicesState.No;
				PrintedOnsite = !admDoc.PrintOnsiteAnswered ? RBChoicesState.Unanswered : admDoc.IsPrintedOnsite ? RBChoicesState.Yes : RBChoicesState.No;
				OnsitePayment = !admDoc.OnsitePaymentAnswered ? RBChoicesState.Unanswered : admDoc.IsOnsitePayment ? RBChoicesState.Yes : RBChoicesState.No;
				EstimatedOnsite = !admDoc.EstimatedOnsiteAnswered ? RBChoicesState.Unanswered : admDoc.EstimatedOnsite ? RBChoicesState.Yes : RBChoicesState.No;
			}
			// Runs whether or not the onsite section is shown.
			TimeZone = EstimateData.GetZipStandardTimeDesc();

        }

        /// <summary>
        /// Fills DateTimeCollection with one row for each of the nine admin dates the Rules list
        /// validates, read from the estimate's admin doc.
        /// </summary>
        private void SetDateItems()
        {
            var adm = EstimateData.Adm;
            // One availability check is shared by all nine rows; it lets a row fill in the current
            // time when today's date is picked, and it keeps date-only time values from being
            // skipped during initialization.
            bool autoFill = State.IsAvailable(AvailableEnum.AutoFillTimeForAdminDate);
            // Only the DateInspected row is marked as the inspection row, so it alone is disabled
            // when no-inspection is checked.
            DateTimeCollection = new ObservableCollection<DateTimeItem>
            {
                NewDateItem(DateType.DateAssigned, RequiredField.ADM_DATE_ASSIGNED, RS.IDS_ADM_DATE_EST_ASSIGNED, adm.DateAssigned, autoFill, false),
                NewDateItem(DateType.DateContacted, RequiredField.ADM_DATE_CONTACTED, RS.IDS_ADM_DATE_CONTACTED, adm.DateContacted, autoFill, false),
                NewDateItem(DateType.DateContentsCompleted, RequiredField.ADM_DATE_CONTENTS_COMPLETED, RS.IDS_ADM_DATE_CONTENTS_COMPLETED, adm.DateContentsCompleted, autoFill, false),
                NewDateItem(DateType.DateEntered, RequiredField.ADM_DATE_ENTERED, RS.IDS_ADM_DATE_ENTERED, adm.DateEntered, autoFill, false),
                NewDateItem(DateType.DateInspected, RequiredField.ADM_DATE_INSPECTED, RS.IDS_ADM_DATE_INSPECTED, adm.DateInspected, autoFill, true),
                NewDateItem(DateType.DateOfLoss, RequiredField.ADM_DATE_OF_LOSS, RS.IDS_ADM_DATE_OF_LOSS, adm.DateOfLoss, autoFill, false),
                NewDateItem(DateType.DateProjectedComplete, RequiredField.ADM_DATE_PROJECTED_COMPLETE, RS.IDS_ADM_DATE_PROJECTED_COMPLETE, adm.DateProjectedComplete, autoFill, false),
                NewDateItem(DateType.DateProjectedStart, RequiredField.ADM_DATE_PROJECTED_START, RS.IDS_ADM_DATE_PROJECTED_START, adm.DateProjectedStart, autoFill, false),
                NewDateItem(DateType.DateReceived, RequiredField.ADM_DATE_RECEIVED, RS.IDS_ADM_DATE_RECEIVED, adm.DateReceived, autoFill, false),
            };
        }

        private DateTimeItem NewDateItem(DateType dateType, RequiredField field, string label, XWDateTime value, bool autoFill, bool isInspection)
        {
            // Initializing comes first so the TimeSelection setter sees it true. Object
            // initializer assignments run in the order written, so SelectedDate and TimeSelection
            // are set before SaveDate and CheckRequiredInputAsync are attached. ShowErrors is
            // still false at that point, so those setters start no validation.
            var item = new DateTimeItem(autoFill, State)
            {
                Initializing = true,
                AssociatedDateType = dateType,
                ReqField = field,
                DateLabel = label,
                IsInspection = isInspection,
                SelectedDate = value,
                TimeSelection = value,
                SaveDate = SaveDate,
                CheckRequiredInputAsync = CheckRequiredInputAsync,
                ShowErrors = ShowValidationErrors,
                DateEnabled = !ReadOnly && !(isInspection && NoInspectionChecked)
            };
            // Runs after the initializer, so a row loaded without a date starts with an empty,
            // disabled time.
            EnableDisableTimeCtrl(item);
            // Cleared last so that later edits from the view go through the normal setter checks.
            item.Initializing = false;
            return item;
        }

        /// <summary>
        /// Enables the time control when a date is selected; otherwise clears the time and disables it.
        /// </summary>
        /// <param name="item">The associated DateItem object.</param>
        public void EnableDisableTimeCtrl(DateTimeItem item)
        {
            if (item == null) return;
            // A missing date and the MinValue placeholder both count as no date.
            if (item.SelectedDate == null || item.SelectedDate == XWDateTime.MinValue)
            {
                item.TimeSelection = null;
                item.TimeEnabled = false;
                return;
            }
            item.TimeEnabled = true;
        }
       
		/// <summary>
		/// This method sorts out which time was selected by the timepicker and the associated calendar and returns the associated datetime value.
		/// </summary>
		/// <param name="dateItem">Associated DataItem object from the Collection of DateTimes that go with Admin Dates.</param>
		/// <returns></returns>
		private XWDateTime XWDateTimeFromDateItem([NotNull] DateTimeItem dateItem)
		{
			// There are four outcomes. No date gives MinValue. A date with no time gives the date
			// alone in Date format. A date plus a real time combines the date's year, month and
			// day with the time's hour, minute and second in DateTime format, so a picked day with
			// time 14:30:05 yields that day at 14:30:05. A time equal to MinValue falls through to
			// MinValue.
			if (dateItem.SelectedDate != null)
		    {
                if (dateItem.TimeSelection == null)
                {
                    return dateItem.SelectedDate.WithSaveFormat(SaveFormat.Date);
                }
		        if (dateItem.TimeSelection != XWDateTime.MinValue)
		        {
		            return new XWDateTime(dateItem.SelectedDate.Year, dateItem.SelectedDate.Month, dateItem.SelectedDate.Day,
		                                  dateItem.TimeSelection.Hour, dateItem.TimeSelection.Minute, dateItem.TimeSelection.Second,
                                          SaveFormat.DateTime);
		        }	
		    }
		    return XWDateTime.MinValue;
		}

        /// <summary>
        /// This method checks if the respective requirement status has a warning and if so sets the warning message in the appropriate field.
        /// </summary>
        /// <param name="date">The associated DateItem object from the Collection of DateTimes that go with Admin Dates</param>
        public void CheckReqDateInput(DateTimeItem date)
        {
            // The result arrives later through the callback, not on return.
            if (ShowValidationErrors && CheckRequiredInputAsync!= null)
			{
				// Runs the whole rule list but uses only the first violation whose status targets
				// this row's field.
				CheckRequiredInputAsync(Rules, (violations)=>
                {
					foreach (var violation in violations)
					{
                        var reqStatus = violation.RequiredFieldStatus;
					    // When the state is missing, every violation is skipped, because the
					    // warning text is looked up through the state.
					    if (reqStatus == null || reqStatus.Field != date.ReqField || EstimateData.Xm8State == null) continue;
					    if (reqStatus.InputStatus != RequiredInputStatus.OK)
					    {
                            // Builds a fresh status from the row's own field and label, with a
                            // generic date label when the label is null, so the message names this
                            // row.
                            date.WarningMessage = RequiredFieldStatus.GetDesc(new RequiredFieldStatus(date.ReqField, reqStatus.InputStatus, date.DateLabel ?? RS.IXRERIO_DATE), EstimateData.Xm8State);
					        date.ShowErrors = true; 
					    }
					    else
					    {
					        date.WarningMessage = string.Empty;
                            date.ShowErrors = false;
					    }
					    break;
					}
				});
			}
        }

        /// <summary>
        /// Invoked by each DateTimeItem through its SaveDate delegate. It composes the value from
        /// the row's date and time and copies it to the matching admin-doc field only when it
        /// differs, then flags the estimate as changed; a cleared date arrives as MinValue and is
        /// written like any other value.
        /// </summary>
        public void SaveDate([NotNull] DateTimeItem dateItem)
        {
            var admDocDate = EstimateData.Adm;
            var dt = XWDateTimeFromDateItem(dateItem);
            // A date type with no case here is not stored, but the row check and the full re-check
            // below still run.
            switch (dateItem.AssociatedDateType)
            {
                case DateType.DateContacted:
                    if (admDocDate.DateContacted != dt)
                    {
                        if (dt != null)
                            admDocDate.DateContacted = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateEntered:
                    if (admDocDate.DateEntered != dt)
                    {
                        if (dt != null)
                            admDocDate.DateEntered = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateOfLoss:
                    if (admDocDate.DateOfLoss != dt)
                    {
                        if (dt != null)
                            admDocDate.DateOfLoss = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateAssigned:
                    if (admDocDate.DateAssigned != dt)
                    {
                        if (dt != null)
                            admDocDate.DateAssigned = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateReceived :
                    if (admDocDate.DateReceived != dt)
                    {
                        if (dt != null)
                            admDocDate.DateReceived = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateProjectCompleted :
                    if (admDocDate.DateProjectCompleted != dt)
                    {
                        if (dt != null)
                            admDocDate.DateProjectCompleted = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateInspected:
                    if (admDocDate.DateInspected != dt)
                    {
                        if (dt != null)
                            admDocDate.DateInspected = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateJobCompleted:
                    if (admDocDate.DateJobCompleted != dt)
                    {
                        if (dt != null)
                            admDocDate.DateJobCompleted = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateContentsCompleted:
                    if (admDocDate.DateContentsCompleted != dt)
                    {
                        if (dt != null)
                            admDocDate.DateContentsCompleted = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateProjectedComplete:
                    if (admDocDate.DateProjectedComplete != dt)
                    {
                        if (dt != null)
                            admDocDate.DateProjectedComplete = dt;
                        EstimateData.Changed = true;
                    }
                    break;
                case DateType.DateProjectedStart :
                    if (admDocDate.DateProjectedStart != dt)
                    {
                        if (dt != null)
                            admDocDate.DateProjectedStart = dt;
                        EstimateData.Changed = true;
                    }
                    break;
            }
            // The row's own rule is checked first and then all admin rules, so both this row's
            // warning and the onsite warnings refresh after each save.
            dateItem.CheckDate();
            CheckReqInput();
        }

	    /// <summary>
	    /// Rule names sent to the validator: the four onsite answers followed by the nine admin
	    /// dates, each formed as "INSPECT_" plus a RequiredField name, which is the same shape
	    /// DateTimeItem.CheckDate builds for a single field.
	    /// </summary>
	    private static readonly List<string> Rules = new List<string>
		{
            "INSPECT_ADM_ONSITE",
            "INSPECT_ADM_PRINTED_ONSITE",
            "INSPECT_ADM_ONSITE_PAYMENT",
            "INSPECT_ADM_ESTIMATED_ONSITE",
            "INSPECT_ADM_DATE_ASSIGNED",
            "INSPECT_ADM_DATE_CONTACTED",
            "INSPECT_ADM_DATE_CONTENTS_COMPLETED",
            "INSPECT_ADM_DATE_ENTERED",
            "INSPECT_ADM_DATE_INSPECTED",
            "INSPECT_ADM_DATE_OF_LOSS",
            "INSPECT_ADM_DATE_PROJECTED_COMPLETE",
            "INSPECT_ADM_DATE_PROJECTED_START",
            "INSPECT_ADM_DATE_RECEIVED",
		};
        
        /// <summary>
        /// This method checks the respective validation rules and if any fail displays the newly created warnings in the visible fields.
        /// </summary>
        public void CheckReqInput()
		{
            // Clears every onsite warning and hides every row's error before asking for new
            // results, so a field that no longer fails ends up hidden; a read-only estimate, a
            // missing state or a missing validator stops the method right after this clearing.
            if (ShowValidationErrors)
            {
                OnsiteInspectionRequiredVisible = false; OnsiteInspectionRequiredText = "";
                PrintedOnsiteRequiredVisible = false; PrintedOnsiteRequiredText = "";
                OnsitePaymentRequiredVisible = false; OnsitePaymentRequiredText = "";
                EstimatedOnsiteRequiredVisible = false; EstimatedOnsiteRequiredText = "";

                if (DateTimeCollection != null)
                    foreach (DateTimeItem date in DateTimeCollection)
                    {
                        date.ShowErrors = false;
                    }

                if (ReadOnly || EstimateData.Xm8State == null || CheckRequiredInputAsync == null) return;
                CheckRequiredInputAsync(Rules, UpdateFields);
            }
		}

        /// <summary>
        /// Callback for CheckReqInput. Each violation that has a status sets the text of its onsite
        /// field, and the three follow-up answers show as required only when onsite inspection is
        /// answered Yes. Date fields fall through the switch because each row reads the same list
        /// itself through CheckTheDate.
        /// </summary>
        private void UpdateFields(List<Busi.Violation> violations)
        {
            foreach (var violation in violations)
            {
                var status = violation.RequiredFieldStatus;
                if (status == null) continue;
                var txt = RequiredFieldStatus.GetDesc(status, EstimateData.Xm8State);
                switch (status.Field)
                {
                    case RequiredField.ADM_ONSITE:
                        OnsiteInspectionRequiredText = txt;
                        OnsiteInspectionRequiredVisible = status.InputStatus != RequiredInputStatus.OK;
                        break;
                    case RequiredField.ADM_PRINTED_ONSITE:
                        PrintedOnsiteRequiredText = txt;
                        PrintedOnsiteRequiredVisible = status.InputStatus != RequiredInputStatus.OK && OnsiteInspectionYesChecked;
                        break;
                    case RequiredField.ADM_ONSITE_PAYMENT:
                        OnsitePaymentRequiredText = txt;
                        OnsitePaymentRequiredVisible = status.InputStatus != RequiredInputStatus.OK && OnsiteInspectionYesChecked;
                        break;
                    case RequiredField.ADM_ESTIMATED_ONSITE:
                        EstimatedOnsiteRequiredText = txt;
                        EstimatedOnsiteRequiredVisible = status.InputStatus != RequiredInputStatus.OK && OnsiteInspectionYesChecked;
                        break;
                    case RequiredField.ADM_DATE_ASSIGNED:
                    case RequiredField.ADM_DATE_CONTACTED:
                    case RequiredField.ADM_DATE_CONTENTS_COMPLETED:
                    case RequiredField.ADM_DATE_ENTERED:
                    case RequiredField.ADM_DATE_INSPECTED:
                    case RequiredField.ADM_DATE_OF_LOSS:
                    case RequiredField.ADM_DATE_PROJECTED_COMPLETE:
                    case RequiredField.ADM_DATE_PROJECTED_START:
                    case RequiredField.ADM_DATE_RECEIVED:
                        
                        break;
                }
                if (DateTimeCollection != null)
                    foreach (DateTimeItem date in DateTimeCollection)
                    {
                        // Each row resets its error flag and re-applies the statuses that match
                        // its field, so the outcome is the same whichever violation triggers it.
                        date.CheckTheDate(violations);
                    }
            }
        }
        #endregion
    }
}
