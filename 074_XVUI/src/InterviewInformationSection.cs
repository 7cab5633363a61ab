/*
 * Edits the interview part of an estimate: an interviewer code, an agency code, a reference code
 * and five dates, each with its own error icon. After construction, Initialize must be called once
 * with the data and writer objects, since it wires the handlers and tags the date editors that
 * every later handler relies on. LoadData copies the document into the editors while _onLoad is
 * set, so that filling them does not mark the estimate changed. SaveData writes the agency and,
 * for authorized estimates only, the dates back. Leaving a code field looks up the typed quick
 * code; when nothing matches, a modal smart list opens, and the handlers it attaches are detached
 * again when it closes. Date edits recheck future and out-of-sequence dates (earlier than the date
 * of loss), and ValidatePage gathers all errors into one PageErrorInfo chain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Core.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.Win32;

using Core.UI.WinForms;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.UI.Contact;

namespace XV.UI
{
	/// <summary>
	/// Summary description for InterviewInformationSection.
	/// </summary>
	public class InterviewInformationSection : UserControl
	{
		#region Events
		/// <summary>
		/// Raised from OnInterviewInformationSectionGotFocus each time one of the eight editors
		/// gets focus, after the writer's focus section has been updated.
		/// </summary>
		public event EventHandler InterviewInformationSectionGotFocus;
		/// <summary>
		/// One cleanup event per smart list kind. Each dialog adds a lambda that detaches its own
		/// presenter handlers, and the matching Closed handler invokes it and then sets the event
		/// to null, so each cleanup runs once.
		/// </summary>
		private event ClosedEventHandler InterviewerPresenterClosed;
		private event ClosedEventHandler ReferencePresenterClosed;
		private event ClosedEventHandler AgencyPresenterClosed;
		/// <summary>
		/// Parameterless signature for the three cleanup events above, which capture everything
		/// they need in their lambdas.
		/// </summary>
		private delegate void ClosedEventHandler();
		#endregion

		#region Constants

		// The high-order bit GetKeyState sets when a key is down
		private const int DOWN = 0x8000;

		#endregion

		#region Controls
		/// <summary>
		/// SetFocusControl takes the first entry of this control's Controls as the container to
		/// search, and InitializeComponent adds only this card there.
		/// </summary>
		protected Card _crdInterviewInfo;
		protected Label _lblInterviewer;
		protected Label _lblAgentCode;
		protected Label _lblReference;
		protected Label _lblDateAssigned;
		protected Label _lblDateEntered;
		protected Label _lblDateInspected;
		/// <summary>
		/// Code editors are read through UnmaskedText for lookups and comparisons, while Text is
		/// used for display and to seed the smart list search.
		/// </summary>
		private SmartEditor _txtInterviewer;
		private SmartEditor _txtReference;
		protected Label _lblDateContacted;
		/// <summary>
		/// Each provider serves exactly one editor; InitErrorIcons places its icon to the left of
		/// that editor.
		/// </summary>
		public ErrorProvider _epInterviewer;
		public ErrorProvider _epDateContacted;
		public ErrorProvider _epDateEntered;
		public ErrorProvider _epDateAssigned;
		public ErrorProvider _epDateInspected;
		private SmartEditor _txtAgentCode;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Each date editor carries a DateType in Tag, set by TagDateCtrls. The handlers cast Tag
		/// straight to DateType, so the tags must be set before any handler runs.
		/// </summary>
		private DropDownDateEditor _dteDateInspected2;
		private DropDownDateEditor _dteDateAssigned2;
		private DropDownDateEditor _dteDateEntered2;
		private DropDownDateEditor _dteDateContacted2;
		private DropDownDateEditor _dteDateOfLoss2;
		protected Label _lblDateOfLoss;
		public ErrorProvider _epDateOfLoss;
		#endregion

		#region Fields
		/// <summary>
		/// Both references are null until Initialize runs; nearly every handler dereferences them.
		/// </summary>
		private XVData _pXVData;
		private XVWriter _pXVWrit;
		/// <summary>
		/// True only while LoadData fills the editors, so that the TextChanged handlers do not
		/// report a user change.
		/// </summary>
		private bool _onLoad;
		/// <summary>
		/// Captured on Leave of the code fields. ReferenceOkNoneClicked reads it to choose the next
		/// focus and then resets it.
		/// </summary>
		private bool _shiftTabPressed;
		/// <summary>
		/// Raised only while a cancel handler refocuses its own editor, so that _txtAgentCode_Leave
		/// skips validation and cannot open a company list during that focus move.
		/// </summary>
		private bool _suspendAgentCodeSmartList;
		/// <summary>
		/// True from Initialize until the first SaveData. While it is true and the results page has
		/// not been seen, error icons stay hidden, although errors are still collected by
		/// ValidatePage.
		/// </summary>
		private bool _firstTime;
		/// <summary>
		/// Becomes true only after the first LoadData. The date TextChanged handlers need both this
		/// and !_onLoad before they mark a change, whereas the three code fields only check
		/// _onLoad.
		/// </summary>
		private bool _dataLoaded;
		/// <summary>
		/// Each message property reads XVRS on every access rather than caching the text.
		/// </summary>
		private static string ERROR_MESSAGE_DATE_CONTACTED
		{
			get
			{
				return XVRS.ERROR_MESSAGE_DATE_CONTACTED;
			}
		}
		private static string ERROR_MESSAGE_DATE_ENTERED
		{
			get
			{
				return XVRS.ERROR_MESSAGE_DATE_ENTERED;
			}
		}
		private static string ERROR_MESSAGE_DATE_ASSIGNED
		{
			get
			{
				return XVRS.ERROR_MESSAGE_DATE_ASSIGNED;
			}
		}
		private static string ERROR_MESSAGE_DATE_INSPECTED
		{
			get
			{
				return XVRS.ERROR_MESSAGE_DATE_INSPECTED;
			}
		}
		private static string ERROR_MESSAGE_INTERVIEWER
		{
			get
			{
				return XVRS.ERROR_MESSAGE_INTERVIEWER;
			}
		}
		private static string ERROR_MESSAGE_INTERVIEWER_EMPTY
		{
			get
			{
				return XVRS.ERROR_MESSAGE_INTERVIEWER_EMPTY;
			}
		}
		private static string ERROR_MESSAGE_DATE_ASSIGNED_EMPTY
		{
			get
			{
				return XVRS.ERROR_MESSAGE_DATE_ASSIGNED_EMPTY;
			}
		}
		private static string ERROR_MESSAGE_DATE_INSPECTED_EMPTY
		{
			get
			{
				return XVRS.ERROR_MESSAGE_DATE_INSPECTED_EMPTY;
			}
		}
		/// <summary>
		/// Date types already warned about in a message box by DateEditorLeave. A type is removed
		/// whenever its editor's text changes, so a newly typed future date warns again.
		/// </summary>
		private readonly List<DateType> _futureWarnings = new List<DateType>();
		#endregion

		#region Initialization
		/// <summary>
		/// Double buffering is set before the controls are built. LanguageReplacer runs after
		/// InitializeComponent because it needs the finished control tree.
		/// </summary>
		public InterviewInformationSection()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Call this once before LoadData. Every call adds the event handlers again, and _firstTime
		/// is reset to true, which hides error icons again.
		/// </summary>
		public void Initialize(XVData xvData, XVWriter xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_firstTime = true;

			WireUpEvents();
			InitErrorIcons();
			TagDateCtrls();
			_txtAgentCode.Mask = "15C";
		}

		/// <summary>
		/// Only the eight editors change state; labels and the card are left as they are.
		/// </summary>
		public void SetEnabled(Boolean enabled)
		{
			_txtInterviewer.Enabled = enabled;
			_txtAgentCode.Enabled = enabled;
			_txtReference.Enabled = enabled;
			_dteDateAssigned2.Enabled = enabled;
			_dteDateContacted2.Enabled = enabled;
			_dteDateEntered2.Enabled = enabled;
			_dteDateInspected2.Enabled = enabled;
			_dteDateOfLoss2.Enabled = enabled;
		}

		/// <summary>
		/// Routes focus from all eight editors to one handler. It adds TextChanged handlers for
		/// change tracking and revalidation, and Leave handlers for the dates only. The code fields
		/// get their Leave and SmartListButtonClick handlers in InitializeComponent.
		/// </summary>
		private void WireUpEvents()
		{
			_dteDateAssigned2.GotFocus += DateAssignedGotFocus;
			_dteDateContacted2.GotFocus += DateContactedGotFocus;
			_dteDateEntered2.GotFocus += DateEnteredGotFocus;
			_dteDateInspected2.GotFocus += DateInspectedGotFocus;
			_dteDateOfLoss2.GotFocus += DateOfLossGotFocus;
			_txtAgentCode.GotFocus += AgentGotFocus;
			_txtInterviewer.GotFocus += InterviewerGotFocus;
			_txtReference.GotFocus += ReferenceGotFocus;

			// wire up the event for the dates
			_txtInterviewer.TextChanged += _txtInterviewer_TextChanged;
			_txtAgentCode.TextChanged += _txtAgentCode_TextChanged;
			_txtReference.TextChanged += _txtReference_TextChanged;
			_dteDateAssigned2.TextChanged += _dteDateAssigned_TextChanged;
			_dteDateContacted2.TextChanged += _dteDateContacted_TextChanged;
			_dteDateEntered2.TextChanged += _dteDateEntered_TextChanged;
			_dteDateInspected2.TextChanged += _dteDateInspected_TextChanged;
			_dteDateOfLoss2.TextChanged += _dteDateOfLoss_TextChanged;

			// wire up leave event
			_dteDateAssigned2.Leave += DateEditorLeave;
			_dteDateContacted2.Leave += DateEditorLeave;
			_dteDateEntered2.Leave += DateEditorLeave;
			_dteDateInspected2.Leave += DateEditorLeave;
			_dteDateOfLoss2.Leave += DateEditorLeave;
		}

		private void InitErrorIcons()
		{
			_epInterviewer.SetIconAlignment(_txtInterviewer, ErrorIconAlignment.MiddleLeft);
			_epDateContacted.SetIconAlignment(_dteDateContacted2, ErrorIconAlignment.MiddleLeft);
			_epDateEntered.SetIconAlignment(_dteDateEntered2, ErrorIconAlignment.MiddleLeft);
			_epDateAssigned.SetIconAlignment(_dteDateAssigned2, ErrorIconAlignment.MiddleLeft);
			_epDateInspected.SetIconAlignment(_dteDateInspected2, ErrorIconAlignment.MiddleLeft);
			_epDateOfLoss.SetIconAlignment(_dteDateOfLoss2, ErrorIconAlignment.MiddleLeft);
		}

		/// <summary>
		/// Assign each control's Tag property so event handlers
		/// can realize which control invoked it.
		/// </summary>
		private void TagDateCtrls()
		{
			_dteDateOfLoss2.Tag = DateType.DateOfLoss;
			_dteDateAssigned2.Tag = DateType.DateAssigned;
			_dteDateContacted2.Tag = DateType.DateContacted;
			_dteDateEntered2.Tag = DateType.DateEntered;
			_dteDateInspected2.Tag = DateType.DateInspected;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Is the given date in the future?
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		private static bool IsFutureDate(DateTime dateTime)
		{
			// Compares the full date and time with the current local time, so the result can
			// change during a session for a date entered as later today.
			return (dateTime > DateTime.Now);
		}

		/// <summary>
		/// Remove the given type from the future warnings cache.
		/// </summary>
		/// <param name="type"></param>
		private void UpdateFutureWarnings(DateType type)
		{
			// The list holds each type at most once because DateEditorLeave adds a type only when
			// it is absent.
			if (_futureWarnings.Contains(type))
			{
				_futureWarnings.Remove(type);
			}
		}

		/// <summary>
		/// Get the error message corresponding to the given date type
		/// based on whether it's a future date or goes out of sequence.
		/// </summary>
		/// <param name="dateType"></param>
		/// <param name="isFutureDate"></param>
		/// <param name="isOutOfSequence"></param>
		/// <returns></returns>
		private static string GetErrorMessage(DateType dateType, bool isFutureDate, bool isOutOfSequence)
		{
			// Precedence is future date first, then out of sequence, then the generic message per
			// type. Example: a date that is both in the future and before the date of loss gets
			// the future message. DateOfLoss, or any other type, falls to the empty string in the
			// generic case.
			string message;
			if (isFutureDate)
			{
				message = GetFutureDateErrorMessage(dateType);
			}
			else if (isOutOfSequence)
			{
				message = GetOutOfSequenceErrorMessage(dateType);
			}
			else
			{
				switch (dateType)
				{
					case DateType.DateAssigned:
						message = ERROR_MESSAGE_DATE_ASSIGNED;
						break;
					case DateType.DateContacted:
						message = ERROR_MESSAGE_DATE_CONTACTED;
						break;
					case DateType.DateEntered:
						message = ERROR_MESSAGE_DATE_ENTERED;
						break;
					case DateType.DateInspected:
						message = ERROR_MESSAGE_DATE_INSPECTED;
						break;
					default:
						message = string.Empty;
						break;
				}
			}

			return message;
		}

		/// <summary>
		/// Get the future date error message for the given type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private static string GetFutureDateErrorMessage(DateType type)
		{
			// Builds the message from the editor's label text, from GetDateEditorString, and the
			// future-date status text.
			return RS.IDS_REQ_DATE(GetDateEditorString(type), RS.IDS_INPUT_STATUS_FUTURE_DATE);
		}

		/// <summary>
		/// Get the out of sequence error message for the given type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private static string GetOutOfSequenceErrorMessage(DateType type)
		{
			return RS.IDS_REQ_DATE(GetDateEditorString(type), RS.IDS_INPUT_STATUS_OUT_OF_SEQ);
		}

		/// <summary>
		/// Is the date for the given type invalid because
		/// it occurred before the date of loss?
		/// </summary>
		/// <param name="dateType"></param>
		/// <param name="dateToTest"></param>
		/// <returns></returns>
		private bool IsDateOutOfSequence(DateType dateType, [NotNull]XWDateTime dateToTest)
		{
			// The date of loss is read from its editor rather than the document, so a freshly
			// typed loss date takes effect at once. An empty or minimum loss date means nothing
			// counts as out of sequence.
			XWDateTime dateOfLoss = _dteDateOfLoss2.Date;
			if (dateOfLoss.IsEmpty || dateOfLoss.CompareToIgnoreTimeIfNotEntered(XWDateTime.MinValue) == 0)
			{
				return false;
			}

			bool outOfSequence;
			switch (dateType)
			{
				case DateType.DateAssigned:
				case DateType.DateContacted:
				case DateType.DateEntered:
				case DateType.DateInspected:
					// Strictly earlier only. Example: loss on the 10th and assigned on the 9th
					// gives a negative result and is out of sequence, while assigned on the 10th
					// is accepted. DateOfLoss itself never is.
					outOfSequence = dateToTest.CompareToIgnoreTimeIfNotEntered(dateOfLoss) < 0;
					break;
				default:
					outOfSequence = false;
					break;
			}

			return outOfSequence;
		}

		/// <summary>
		/// Used after the date of loss changes. This path passes isFutureDate as false and uses the
		/// out-of-sequence message, so an earlier future-date icon on this editor is either
		/// replaced or cleared.
		/// </summary>
		private void CheckForOutOfSequenceDate(DropDownDateEditor dte, ErrorProvider ep)
		{
			// it is possible for this method to get called before the UI is built
			if ((dte != null) && (ep != null))
			{
				DateType type = (DateType)dte.Tag;
				if (dte.Date != null)
				{
					bool outOfSequence = IsDateOutOfSequence(type, dte.Date);
					string errorMsg = GetOutOfSequenceErrorMessage(type);
					ShowHideDateErrorIcon(dte, errorMsg, ep, outOfSequence);
				}
			}
		}

		/// <summary>
		/// Compares against the agency in _pXVData's estimate but writes through the writer's
		/// GetEDPL().ED document.
		/// </summary>
		private bool ValidateAgentCodeField()
		{
			string unmaskedAgency = _txtAgentCode.UnmaskedText;
			string agencyString = _pXVData.EstData.Contacts.Agency.QuickCode;

			// An unchanged code needs no lookup. An empty code clears the agency; a code that is
			// not found opens the company list and returns false unless a company was picked
			// there, so the caller blanks the field only when nothing was picked.
			if (unmaskedAgency == agencyString)
			{
				return true;
			}

			if (unmaskedAgency.Length == 0)
			{
				EstAgencyDoc agency = _pXVWrit.GetEDPL().ED.Contacts.Agency;
				agency.Assign(new CompanyDoc());
				_pXVWrit.SetChanged(true);
				return true;
			}

			ICompany company = _pXVWrit.GetEDPL().ED.Xm8Tables.Company;
			company.Type = "Company";
			CompanyDoc doc = new CompanyDoc();
			if (company.SelectDoc(_txtAgentCode.UnmaskedText, ref doc))
			{
				_pXVWrit.GetEDPL().ED.Contacts.Agency.Assign(doc);
				_pXVWrit.SetChanged(true);
				return true;
			}

			// Company not found, show a smartList
			AgencySmartList();
			// AgencySmartList is modal, so this runs after the dialog has closed. SetAgencyCode
			// puts the same code in both the field and the agency, so a pick makes this comparison
			// true.
			return _pXVWrit.GetEDPL().ED.Contacts.Agency.QuickCode == _txtAgentCode.UnmaskedText;
		}

		/// <summary>
		/// The three code fields mark the estimate changed on any text change outside LoadData,
		/// including text set by the smart lists and by ImportInfoFromEstimate.
		/// </summary>
		private void _txtInterviewer_TextChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
			}
		}

		private void _txtAgentCode_TextChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
			}
		}

		private void _txtReference_TextChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
			}
		}

		/// <summary>
		/// Besides change tracking, this recomputes the icon on every edit. The future-warning
		/// entry for the type is dropped so a new future date warns again on Leave. blankIsValid is
		/// true, so an empty editor alone shows no icon.
		/// </summary>
		private void _dteDateAssigned_TextChanged(object sender, EventArgs e)
		{
			if (!_onLoad && _dataLoaded)
			{
				SetChanged();
			}

			if (_dteDateAssigned2.Date != null)
			{
				DateType type = (DateType)_dteDateAssigned2.Tag;
				UpdateFutureWarnings(type);

				bool isFutureDate = IsFutureDate(_dteDateAssigned2.Date.DateTime);
				bool isOutOfSequence = IsDateOutOfSequence(type, _dteDateAssigned2.Date);
				string errorMsg = GetErrorMessage(type, isFutureDate, isOutOfSequence);
				ShowHideDateErrorIcon(_dteDateAssigned2, errorMsg, _epDateAssigned, true, isFutureDate, isOutOfSequence);
			}
		}

		private void _dteDateContacted_TextChanged(object sender, EventArgs e)
		{
			if (!_onLoad && _dataLoaded)
			{
				SetChanged();
			}

			if (_dteDateContacted2.Date != null)
			{
				DateType type = (DateType)_dteDateContacted2.Tag;
				UpdateFutureWarnings(type);

				bool isFutureDate = IsFutureDate(_dteDateContacted2.Date.DateTime);
				bool isOutOfSequence = IsDateOutOfSequence(type, _dteDateContacted2.Date);
				string errorMsg = GetErrorMessage(type, isFutureDate, isOutOfSequence);
				ShowHideDateErrorIcon(_dteDateContacted2, errorMsg, _epDateContacted, true, isFutureDate, isOutOfSequence);
			}
		}

		private void _dteDateEntered_TextChanged(object sender, EventArgs e)
		{
			if (!_onLoad && _dataLoaded)
			{
				SetChanged();
			}

			if (_dteDateEntered2.Date != null)
			{
				DateType type = (DateType)_dteDateEntered2.Tag;
				UpdateFutureWarnings(type);

				bool isFutureDate = IsFutureDate(_dteDateEntered2.Date.DateTime);
				bool isOutOfSequence = IsDateOutOfSequence(type, _dteDateEntered2.Date);
				string errorMsg = GetErrorMessage(type, isFutureDate, isOutOfSequence);
				ShowHideDateErrorIcon(_dteDateEntered2, errorMsg, _epDateEntered, true, isFutureDate, isOutOfSequence);
			}
		}

		private void _dteDateInspected_TextChanged(object sender, EventArgs e)
		{
			if (!_onLoad && _dataLoaded)
			{
				SetChanged();
			}

			if (_dteDateInspected2.Date != null)
			{
				DateType type = (DateType)_dteDateInspected2.Tag;
				UpdateFutureWarnings(type);

				bool isFutureDate = IsFutureDate(_dteDateInspected2.Date.DateTime);
				bool isOutOfSequence = IsDateOutOfSequence(type, _dteDateInspected2.Date);
				string errorMsg = GetErrorMessage(type, isFutureDate, isOutOfSequence);
				ShowHideDateErrorIcon(_dteDateInspected2, errorMsg, _epDateInspected, true, isFutureDate, isOutOfSequence);
			}
		}

		/// <summary>
		/// The date of loss is only checked for being in the future, since it is the reference
		/// point. Its change then rechecks the four other dates, whose sequence depends on it.
		/// </summary>
		private void _dteDateOfLoss_TextChanged(object sender, EventArgs e)
		{
			if (!_onLoad && _dataLoaded)
			{
				SetChanged();
			}

			UpdateFutureWarnings((DateType)_dteDateOfLoss2.Tag);
			bool isFutureDate = IsFutureDate(_dteDateOfLoss2.Date.DateTime);
			string errorMsg = GetFutureDateErrorMessage((DateType)_dteDateOfLoss2.Tag);
			ShowHideDateErrorIcon(_dteDateOfLoss2, errorMsg, _epDateOfLoss, true, isFutureDate);

			CheckForOutOfSequenceDate(_dteDateAssigned2, _epDateAssigned);
			CheckForOutOfSequenceDate(_dteDateContacted2, _epDateContacted);
			CheckForOutOfSequenceDate(_dteDateEntered2, _epDateEntered);
			CheckForOutOfSequenceDate(_dteDateInspected2, _epDateInspected);
		}

		/// <summary>
		/// The suspend flag skips one update of the writer's focus section and is reset every time.
		/// The sender's Name is stored so that SetFocusControl can later return focus to the same
		/// editor.
		/// </summary>
		private void OnInterviewInformationSectionGotFocus(object sender, EventArgs e)
		{
			if (!(_pXVWrit.GetSuspendSettingFocusSection()))
			{
				_pXVWrit.FocusSection = this;
			}
			_pXVWrit.PutSuspendSettingFocusSection(false);

			InterviewInformationSectionGotFocus?.Invoke(sender, e);

			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		/// <summary>
		/// Guarded again by _onLoad, so callers outside the TextChanged handlers also respect
		/// loading.
		/// </summary>
		private void SetChanged()
		{
			if (!_onLoad)
			{
				_pXVWrit.SetChanged(true);
			}
		}

		/// <summary>
		/// Overload for sequence checks: blank is valid and the date is not treated as future.
		/// </summary>
		private void ShowHideDateErrorIcon(DropDownDateEditor dateField, string errorMsg, ErrorProvider errorProvider, bool isOutOfSequence)
		{
			ShowHideDateErrorIcon(dateField, errorMsg, errorProvider, true, false, isOutOfSequence);
		}

		/// <summary>
		/// Overload for future checks only: out of sequence is passed as false.
		/// </summary>
		private void ShowHideDateErrorIcon(DropDownDateEditor dateField, string errorMsg, ErrorProvider errorProvider, bool blankIsValid, bool isFutureDate)
		{
			ShowHideDateErrorIcon(dateField, errorMsg, errorProvider, blankIsValid, isFutureDate, false);
		}

		/// <summary>
		/// Icons are shown only once the results page has been seen or after the first save;
		/// otherwise every branch ends in clearing the icon. The order is future, then invalid text
		/// or a disallowed blank, then out of sequence, and the caller's errorMsg is used in all
		/// three. Example: a valid, non-future date that is out of sequence with printErrors true
		/// reaches the third branch.
		/// </summary>
		private void ShowHideDateErrorIcon(DropDownDateEditor dateField, string errorMsg, ErrorProvider errorProvider, bool blankIsValid, bool isFutureDate, bool isOutofSequence)
		{
			bool isValid = dateField.IsValid;
			bool printErrors = (_pXVWrit.GetResultsPageSeen() || !(_firstTime));

			if (isFutureDate && (printErrors == true))
			{
				errorProvider.SetError(dateField, errorMsg);
			}
			else if ((isValid == false || (dateField.UnmaskedText.Length == 0 && blankIsValid == false))
				&& (printErrors == true))
			{
				errorProvider.SetError(dateField, errorMsg);
			}
			else if ((isOutofSequence == true) && (printErrors == true))
			{
				errorProvider.SetError(dateField, errorMsg);
			}
			else
			{
				errorProvider.SetError(dateField, "");
			}
		}

		/// <summary>
		/// An unchanged code does nothing. An empty code replaces the Reference object with a new
		/// ReferenceDoc, where the agency and estimator paths call Assign instead. A found code is
		/// assigned, and a code not found opens the reference list. All of these go through
		/// _pXVData.
		/// </summary>
		private void ValidateReferenceField()
		{
			string unmaskedRef = _txtReference.UnmaskedText;
			string refString = _pXVData.EstData.Contacts.Reference.QuickCode;

			if (unmaskedRef == refString)
			{
				return;
			}

			if (unmaskedRef.Length == 0)
			{
				ReferenceDoc doc1 = new ReferenceDoc();
				_pXVData.EstData.Contacts.Reference = doc1;
				_pXVWrit.SetChanged(true);
				return;
			}

			IXm8Tables tables = _pXVData.Xm8Tables as IXm8Tables;
			ICompany company = tables.Company;
			// Type is set on the company table before every lookup and is not assumed from an
			// earlier one; agency lookups set it to "Company".
			company.Type = "Reference";
			ReferenceDoc doc = new ReferenceDoc();
			if (company.SelectDoc(unmaskedRef, ref doc))
			{
				_pXVData.EstData.Contacts.Reference.Assign(doc);
				_pXVWrit.SetChanged(true);
				return;
			}

			// doc not found, show the reference smart list
			ReferenceSmartList();
		}

		private void _txtReference_SmartListButtonClick(object sender, EventArgs e)
		{
			ReferenceSmartList();
		}

		/// <summary>
		/// Does nothing while the parent is disposing. The model is seeded with the current text
		/// and opened with SL_NO_ADD. The three handlers are kept in locals so the cleanup lambda
		/// can detach the very same delegate instances. ShowDialog blocks until the dialog closes,
		/// and ReferenceClosed then runs that cleanup.
		/// </summary>
		private void ReferenceSmartList()
		{
			// we're closing, just ignore
			if (Parent != null && Parent.Disposing)
			{
				return;
			}

			// in case we were called by the button... shouldn't have to deal with this case.
			_txtReference.Focus();

			ICompany compTables = _pXVData.Xm8State.Xm8Tables.Company;
			compTables.Type = "Reference";

			AdministrativeSmartlistModel model = new AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum.XM8ReferenceSmartListID);
			model.Initialize(compTables, _pXVData.Xm8State, _pXVData.EstData.Translator, new string[] { _txtReference.Text }, Core.MP.Model.SmartListModel.SLFlags.SL_NO_ADD);

			ContactSmartListPresenter presenter = new ContactSmartListPresenter(model);
			// OK and None share one handler and pass SelectedType, which may be null.
			var okHandler = new EventHandler((o, e) => ReferenceOkNoneClicked(presenter.SelectedType));
			presenter.SlPresenter.OkButtonClick += okHandler;
			var noneHandler = new EventHandler((o, e) => ReferenceOkNoneClicked(presenter.SelectedType));
			presenter.SlPresenter.NoneLinkClick += noneHandler;
			var cancelHandler = new EventHandler((o, e) => ReferenceCancelClicked());
			presenter.SlPresenter.CancelButtonClick += cancelHandler;
			ReferencePresenterClosed += () => CleanUpSmartListPresenter(presenter, okHandler, noneHandler, cancelHandler);

			ContactSmartListView view = new ContactSmartListView();
			view.Initialize(presenter);
			view.Closed += ReferenceClosed;
			view.SetOwner(this);
			view.ShowDialog();
		}

		/// <summary>
		/// Unlike the interviewer path, there is no null check here, and the estimate is marked
		/// changed first. ValidateReferenceField can open another reference list if the chosen code
		/// still finds no match. Focus then moves forward to the date of loss, or back to the agent
		/// code after Shift+Tab.
		/// </summary>
		private void ReferenceOkNoneClicked([CanBeNull] string text)
		{
			_pXVWrit.SetChanged(true);

			//Set the Reference text
			_txtReference.Text = text;

			// update the Reference object
			ValidateReferenceField();

			//Set focus back to the form
			if (!(GetShiftTabPressed()))
			{
				_dteDateOfLoss2.Focus();
			}
			else
			{
				_txtAgentCode.Focus();
			}

			SetShiftTabPressed(false);
		}

		/// <summary>
		/// The flag is cleared right after the Focus call, so it covers only this one focus move.
		/// </summary>
		private void ReferenceCancelClicked()
		{
			// we don't want to launch a company smart list in response to losing focus
			_suspendAgentCodeSmartList = true;
			_txtReference.Focus();
			_suspendAgentCodeSmartList = false;
		}

		/// <summary>
		/// Clearing the event after invoking it leaves it empty for the next dialog, so earlier
		/// presenters are not cleaned up twice.
		/// </summary>
		private void ReferenceClosed(object sender, EventArgs e)
		{
			ReferencePresenterClosed?.Invoke();
			ReferencePresenterClosed = null;
			CleanUpSmartListView(sender as ContactSmartListView, ReferenceClosed);
		}
		#endregion

		#region Interviewer SmartList
		/// <summary>
		/// An unchanged code only clears the icon when it is non-empty and icons may show. An empty
		/// code clears the estimator and shows ERROR_MESSAGE_INTERVIEWER, not the EMPTY message
		/// that ValidatePage uses. A found code assigns the contact and clears the icon, and a code
		/// not found opens the interviewer list.
		/// </summary>
		private void ValidateInterviewerField()
		{
			string unmaskedInterviewer = _txtInterviewer.UnmaskedText;
			string interviewerString = _pXVData.EstData.Contacts.Estimator.QuickCode;

			// No need to revalidate an unchanged control
			if (unmaskedInterviewer == interviewerString)
			{
				if (unmaskedInterviewer.Length > 0)
				{
					if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
					{
						_epInterviewer.SetError(_txtInterviewer, "");
					}
				}
				return;
			}

			if (unmaskedInterviewer.Length == 0)
			{
				EstimatorDoc doc1 = new EstimatorDoc();
				_pXVData.EstData.Contacts.Estimator.Assign(doc1);
				_pXVWrit.SetChanged(true);

				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					string error = ERROR_MESSAGE_INTERVIEWER;
					_epInterviewer.SetError(_txtInterviewer, error);
				}

				return;
			}

			ContactDoc doc;
			// The lookup is limited to estimator contacts and uses the unmasked text.
			bool found = _pXVData.Xm8Tables.Contact.SelectDoc(ContactTypeEnum.Estimator, _txtInterviewer.UnmaskedText, out doc);
			if (found)
			{
				_pXVData.EstData.Contacts.Estimator.Assign(doc);
				_pXVWrit.SetChanged(true);

				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					_epInterviewer.SetError(_txtInterviewer, "");
				}

				return;
			}
			// doc not found, show the interviewer smart list
			InterviewerSmartList();
		}

		private void _txtInterviewer_SmartListButtonClick(object sender, EventArgs e)
		{
			InterviewerSmartList();
		}

		/// <summary>
		/// Same dialog pattern as ReferenceSmartList, but the model is built from the estimator
		/// contact type rather than a company table, and this editor is not focused first.
		/// </summary>
		private void InterviewerSmartList()
		{
			// we're closing, just ignore
			if (Parent != null && Parent.Disposing)
			{
				return;
			}

			AdministrativeSmartlistModel model = new AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum.XM8ClaimRepSmartListID);
			model.Initialize(ContactTypeEnum.Estimator, _pXVData.Xm8State, _pXVData.EstData.Translator, new string[] { _txtInterviewer.Text }, Core.MP.Model.SmartListModel.SLFlags.SL_NO_ADD);

			ContactSmartListPresenter presenter = new ContactSmartListPresenter(model);
			var okHandler = new EventHandler((o, e) => InterviewerOkNoneClicked(presenter.SelectedType));
			presenter.SlPresenter.OkButtonClick += okHandler;
			var noneHandler = new EventHandler((o, e) => InterviewerOkNoneClicked(presenter.SelectedType));
			presenter.SlPresenter.NoneLinkClick += noneHandler;
			var cancelHandler = new EventHandler((o, e) => InterviewerCancelClicked());
			presenter.SlPresenter.CancelButtonClick += cancelHandler;
			InterviewerPresenterClosed += () => CleanUpSmartListPresenter(presenter, okHandler, noneHandler, cancelHandler);

			ContactSmartListView view = new ContactSmartListView();
			view.Initialize(presenter);
			view.Closed += InterviewerClosed;
			view.SetOwner(this);
			view.ShowDialog();
		}

		/// <summary>
		/// A null selection changes nothing. Otherwise the text is set and revalidated, and focus
		/// always moves on to the agent code, whatever Shift+Tab state was recorded.
		/// </summary>
		private void InterviewerOkNoneClicked([CanBeNull] string text)
		{
			if (text != null)
			{
				//Set the InterviewerName text
				_txtInterviewer.Text = text;

				// update the Interviewer object
				ValidateInterviewerField();

				//Set focus back to the form
				_txtAgentCode.Focus();
				SetShiftTabPressed(false);
			}
		}

		/// <summary>
		/// Cancel leaves the estimator as it is. The current text is looked up again only to decide
		/// whether the icon is cleared or set.
		/// </summary>
		private void InterviewerCancelClicked()
		{
			IContact contactTables = _pXVData.Xm8Tables.Contact;
			ContactDoc dummy;
			bool found = contactTables.SelectDoc(ContactTypeEnum.Estimator, _txtInterviewer.UnmaskedText, out dummy);

			if (found)
			{
				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					_epInterviewer.SetError(_txtInterviewer, "");
				}
			}
			else
			{
				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					string error = ERROR_MESSAGE_INTERVIEWER;
					_epInterviewer.SetError(_txtInterviewer, error);
				}
			}

			// we don't want to launch a company smart list in response to losing focus
			_suspendAgentCodeSmartList = true;
			_txtInterviewer.Focus();
			_suspendAgentCodeSmartList = false;
		}

		/// <summary>
		/// Same cleanup sequence as ReferenceClosed, for the interviewer dialog.
		/// </summary>
		private void InterviewerClosed(object sender, EventArgs e)
		{
			InterviewerPresenterClosed?.Invoke();
			InterviewerPresenterClosed = null;
			CleanUpSmartListView(sender as ContactSmartListView, InterviewerClosed);
		}
		#endregion

		#region LoadData/SaveData
		/// <summary>
		/// _onLoad is raised for the whole fill and is lowered after the wait indicator is
		/// disposed. The section is marked as seen in the data. Editors are enabled unless the
		/// writer is read-only.
		/// </summary>
		public void LoadData()
		{
			_onLoad = true;

			using (new WaitIndicator())
			{
				_txtInterviewer.Text = _pXVData.EstData.Contacts.Estimator.QuickCode;
				_txtAgentCode.Text = _pXVData.EstData.Contacts.Agency.QuickCode;
				_txtReference.Text = _pXVData.EstData.Contacts.Reference.QuickCode;

				LoadDates();

				// We DO want to set the UI seen array here because it loaded by the controls
				_pXVData.PutUISectionSeen(_pXVData.InterviewInfoSectID, true);

				if (_pXVWrit.IsReadOnly)
				{
					SetEnabled(false);
				}
				else
				{
					SetEnabled(true);
				}
			}
			_onLoad = false;
			_dataLoaded = true;
		}

		/// <summary>
		/// When LoadDateEnteredDefault is set, a new XWDateTime(true) is stored in the document
		/// once and the flag is cleared, so later loads show whatever the document then holds.
		/// </summary>
		public void LoadDates()
		{
			if (_pXVData.LoadDateEnteredDefault)
			{
				XWDateTime enteredDate = new XWDateTime(true);
				// The default is stored in the document, so the assignment below shows it.
				_pXVData.EstData.Adm.DateEntered = enteredDate;
				_pXVData.LoadDateEnteredDefault = false;
			}

			_dteDateAssigned2.Date = _pXVData.EstData.Adm.DateAssigned;
			_dteDateContacted2.Date = _pXVData.EstData.Adm.DateContacted;
			_dteDateEntered2.Date = _pXVData.EstData.Adm.DateEntered;
			_dteDateInspected2.Date = _pXVData.EstData.Adm.DateInspected;
			_dteDateOfLoss2.Date = _pXVData.EstData.Adm.DateOfLoss;
		}

		/// <summary>
		/// The agency is saved before the dates. After the first call, _firstTime is false for
		/// good, and error icons may show from then on.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			using (new WaitIndicator())
			{
				SaveAgency();
				SaveDates(clearPicklists);
				if (_firstTime)
				{
					_firstTime = false;
				}
			}
		}

		/// <summary>
		/// Dates are written only for authorized estimates. In every other status the editor values
		/// are not stored.
		/// </summary>
		public void SaveDates(bool clearPicklists)
		{
			if (_pXVData.EstData.Info.Status == ProjectStatus.Authorized)
			{
				_pXVData.EstData.Adm.DateAssigned = _dteDateAssigned2.Date;
				_pXVData.EstData.Adm.DateContacted = _dteDateContacted2.Date;
				_pXVData.EstData.Adm.DateEntered = _dteDateEntered2.Date;
				_pXVData.EstData.Adm.DateInspected = _dteDateInspected2.Date;
				_pXVData.EstData.Adm.DateOfLoss = _dteDateOfLoss2.Date;
			}
		}
		#endregion

		#region ValidatePage
		/// <summary>
		/// Editors are first refilled from the document and written back, so the checks below read
		/// the document's dates. Each check appends to info, which stays null when no error is
		/// found.
		/// </summary>
		public PageErrorInfo ValidatePage(int pageID)
		{
			// Be sure to reload the fields from the doc then save them back to the doc
			// before validating the data entered by the user.
			LoadDates();
			SaveDates(false);

			// return object so we can harvest the errors on each controls
			PageErrorInfo info = null;

			EstimatorDoc contacts = _pXVData.EstData.Contacts.Estimator;
			AdmDoc doc = _pXVData.EstData.Adm;
			string error;

			if (contacts.QuickCode.Length == 0)
			{
				error = ERROR_MESSAGE_INTERVIEWER_EMPTY;
				info = AddPageErrorInfo(info, pageID, _txtInterviewer, error);
				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					_epInterviewer.SetError(_txtInterviewer, error);
				}
			}

			// With checkXWDateTime false, the last argument is not read, so the date of loss is
			// not required to be filled in.
			info = ValidateDate(_dteDateOfLoss2, XVRS.DATE_OF_LOSS, info, pageID, _epDateOfLoss, false, doc.DateContacted);
			info = ValidateDate(_dteDateContacted2, XVRS.DATE_CONTACTED, info, pageID, _epDateContacted, false, doc.DateContacted);
			// Date entered is the only date required here: checkXWDateTime is true, so an empty
			// document value is an error.
			info = ValidateDate(_dteDateEntered2, XVRS.DATE_ENTERED, info, pageID, _epDateEntered, true, doc.DateEntered);

			PageErrorInfo assignedDateInfo = null;
			// Validated first into a separate null chain, only to learn whether this field has an
			// error of its own. If it does, it is validated again into info, so the error is added
			// once. The mission-only empty check below runs only when this first pass found
			// nothing.
			assignedDateInfo = ValidateDate(_dteDateAssigned2, XVRS.DATE_ASSIGNED, assignedDateInfo, pageID, _epDateAssigned, false, doc.DateAssigned);
			if (assignedDateInfo != null)
			{
				info = ValidateDate(_dteDateAssigned2, XVRS.DATE_ASSIGNED, info, pageID, _epDateAssigned, false, doc.DateAssigned);
			}

			PageErrorInfo inspectedDateInfo = null;
			inspectedDateInfo = ValidateDate(_dteDateInspected2, XVRS.DATE_INSPECTED, inspectedDateInfo, pageID, _epDateInspected, false, doc.DateInspected);
			if (inspectedDateInfo != null)
			{
				info = ValidateDate(_dteDateInspected2, XVRS.DATE_INSPECTED, info, pageID, _epDateInspected, false, doc.DateInspected);
			}

			CompanyTypeEnum type = _pXVData.EstData.Xm8State.CompanyType;
			// Example: for a mission estimate with a valid but empty date assigned,
			// assignedDateInfo stays null and DateAssigned.IsEmpty holds, so
			// ERROR_MESSAGE_DATE_ASSIGNED_EMPTY is added.
			if (type == CompanyTypeEnum.Mission)
			{
				if (assignedDateInfo == null)
				{
					// date assigned and date inspected are required for mission estimates.
					if (doc.DateAssigned.IsEmpty)
					{
						error = ERROR_MESSAGE_DATE_ASSIGNED_EMPTY;
						info = AddPageErrorInfo(info, pageID, _dteDateAssigned2, error);

						if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
						{
							_epDateAssigned.SetError(_dteDateAssigned2, error);
						}
					}
				}

				if (inspectedDateInfo == null)
				{
					if (doc.DateInspected.IsEmpty)
					{
						error = ERROR_MESSAGE_DATE_INSPECTED_EMPTY;
						info = AddPageErrorInfo(info, pageID, _dteDateInspected2, error);
						if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
						{
							_epDateInspected.SetError(_dteDateInspected2, error);
						}
					}
				}
			}
			return info;
		}

		/// <summary>
		/// Checks run in order: invalid text, then an empty document date when required, then a
		/// future date, then a date out of sequence. The first match adds its error and, when icons
		/// may show, sets it. Only the all-clear branch clears the icon unconditionally. The caller
		/// must keep the returned chain.
		/// </summary>
		private PageErrorInfo ValidateDate([NotNull]DropDownDateEditor dateField, string dateFieldDescription, PageErrorInfo info, int pageID, ErrorProvider errorProvider, bool checkXWDateTime, XWDateTime xwDateTime)
		{
			string message;
			DateType type = (DateType)dateField.Tag;
			if (!dateField.IsValid)
			{
				message = dateFieldDescription + " " + XVRS._IS_INVALIDDOT;
				info = AddPageErrorInfo(info, pageID, dateField, message);
				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					errorProvider.SetError(dateField, message);
				}
			}
			else if (checkXWDateTime && xwDateTime.IsEmpty)
			{
				message = dateFieldDescription + " " + XVRS._IS_INVALIDDOT;
				info = AddPageErrorInfo(info, pageID, dateField, message);
				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					errorProvider.SetError(dateField, message);
				}
			}
			else if (IsFutureDate(dateField.Date.DateTime))
			{
				message = GetFutureDateErrorMessage(type);
				info = AddPageErrorInfo(info, pageID, dateField, message);
				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					errorProvider.SetError(dateField, message);
				}
			}
			else if (IsDateOutOfSequence(type, dateField.Date))
			{
				message = GetOutOfSequenceErrorMessage(type);
				info = AddPageErrorInfo(info, pageID, dateField, message);
				if ((_pXVWrit.GetResultsPageSeen() || !(_firstTime)))
				{
					errorProvider.SetError(dateField, message);
				}
			}
			else
			{
				errorProvider.SetError(dateField, "");
			}
			return info;
		}
		#endregion

		#region Tabbing
		/// <summary>
		/// Reads the live key state during a Leave handler using the virtual-key codes for Shift
		/// and Tab. The high bit of each result is set while that key is down.
		/// </summary>
		private void TestForShiftTabPressed()
		{
			int shift = User32.GetKeyState(0x10);  // Take the short if it is a positive value
			int tab = User32.GetKeyState(0x09);

			if (((shift & DOWN) != 0) && ((tab & DOWN) != 0))
			{
				SetShiftTabPressed(true);
			}
			else
			{
				SetShiftTabPressed(false);
			}
		}

		/// <summary>
		/// Plain accessors for _shiftTabPressed.
		/// </summary>
		private void SetShiftTabPressed(bool pressed)
		{
			_shiftTabPressed = pressed;
		}

		private bool GetShiftTabPressed()
		{
			return _shiftTabPressed;
		}
		#endregion

		#region PageErrorInfo
		/// <summary>
		/// The first error creates the chain, with its control as the focus target, and later
		/// errors are appended. Callers must assign the result back.
		/// </summary>
		private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
		{
			if (info == null)
			{
				PageErrorInfo new_info = new PageErrorInfo(pageID, focusControl, message);
				info = new_info;
			}
			else
			{
				info.AddToList(pageID, focusControl, message);
			}
			return info;
		}
		#endregion

		#region SetFocusControl
		/// <summary>
		/// This is where we're putting the logic to rollback to the last UI user focus.
		/// </summary>
		public void SetFocusControl()
		{
			// the name of the control we want to return focus to
			string focus = _pXVWrit.GetFocusControlName();

			// need to test against the child controls of _crdInterviewInfo
			Control[] topControlArray = new Control[1];
			// Takes the first top-level control, the card, and searches only its direct children.
			// A name that matches none of them leaves focus unchanged.
			Controls.CopyTo(topControlArray, 0);
			Control topControl = topControlArray[0];
			int childCount = topControl.Controls.Count;
			Control[] childControlArray = new Control[childCount];
			topControl.Controls.CopyTo(childControlArray, 0);

			for (int i = 0; i < childCount; i++)
			{
				Control child = childControlArray[i];
				if (child.Name == focus)
				{
					child.Focus();
					return;
				}
			}
		}
		#endregion

		/// <summary>
		/// Codes come from the given estimate, with the interviewer taken from ClaimRep, but the
		/// dates are reloaded from _pXVData's own document, and date entered is not reloaded. Only
		/// the interviewer is validated here; the agency and reference are handled on their next
		/// Leave or save.
		/// </summary>
		public void ImportInfoFromEstimate(EstimateDoc doc)
		{
			_txtInterviewer.Text = doc.Contacts.ClaimRep.QuickCode;
			_txtAgentCode.Text = doc.Contacts.Agency.QuickCode;
			_txtReference.Text = doc.Contacts.Reference.QuickCode;

			_dteDateOfLoss2.Date = _pXVData.EstData.Adm.DateOfLoss;
			_dteDateAssigned2.Date = _pXVData.EstData.Adm.DateAssigned;
			_dteDateContacted2.Date = _pXVData.EstData.Adm.DateContacted;
			_dteDateInspected2.Date = _pXVData.EstData.Adm.DateInspected;

			ValidateInterviewerField();
		}

		/// <summary>
		/// Maps each date type to its label text. Any other value gives an empty string.
		/// </summary>
		private static string GetDateEditorString(DateType type)
		{
			string editorString = "";
			switch (type)
			{
				case DateType.DateAssigned:
					editorString = RS.IDS_ADM_DATE_EST_ASSIGNED;
					break;
				case DateType.DateContacted:
					editorString = RS.IDS_ADM_DATE_CONTACTED;
					break;
				case DateType.DateEntered:
					editorString = RS.IDS_ADM_DATE_ENTERED;
					break;
				case DateType.DateInspected:
					editorString = RS.IDS_ADM_DATE_INSPECTED;
					break;
				case DateType.DateOfLoss:
					editorString = RS.IDS_ADM_DATE_OF_LOSS;
					break;
			}
			return editorString;
		}

		/// <summary>
		/// Disposes the designer container, which owns the six error providers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The tab order runs across the labels and editors, from the interviewer
		/// (1) to date inspected (15). The code fields' SmartListButtonClick and Leave handlers are
		/// wired here rather than in WireUpEvents.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._crdInterviewInfo = new Core.UI.Card();
			this._dteDateOfLoss2 = new Core.UI.Extended.DropDownDateEditor();
			this._lblDateOfLoss = new System.Windows.Forms.Label();
			this._dteDateInspected2 = new Core.UI.Extended.DropDownDateEditor();
			this._dteDateAssigned2 = new Core.UI.Extended.DropDownDateEditor();
			this._dteDateEntered2 = new Core.UI.Extended.DropDownDateEditor();
			this._dteDateContacted2 = new Core.UI.Extended.DropDownDateEditor();
			this._txtAgentCode = new Core.UI.SmartEditor();
			this._lblDateContacted = new System.Windows.Forms.Label();
			this._txtReference = new Core.UI.SmartEditor();
			this._txtInterviewer = new Core.UI.SmartEditor();
			this._lblInterviewer = new System.Windows.Forms.Label();
			this._lblAgentCode = new System.Windows.Forms.Label();
			this._lblReference = new System.Windows.Forms.Label();
			this._lblDateAssigned = new System.Windows.Forms.Label();
			this._lblDateEntered = new System.Windows.Forms.Label();
			this._lblDateInspected = new System.Windows.Forms.Label();
			this._epInterviewer = new System.Windows.Forms.ErrorProvider(this.components);
			this._epDateContacted = new System.Windows.Forms.ErrorProvider(this.components);
			this._epDateEntered = new System.Windows.Forms.ErrorProvider(this.components);
			this._epDateAssigned = new System.Windows.Forms.ErrorProvider(this.components);
			this._epDateInspected = new System.Windows.Forms.ErrorProvider(this.components);
			this._epDateOfLoss = new System.Windows.Forms.ErrorProvider(this.components);
			this._crdInterviewInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._epInterviewer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateContacted)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateEntered)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateAssigned)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateInspected)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateOfLoss)).BeginInit();
			this.SuspendLayout();
			// 
			// _crdInterviewInfo
			// 
			this._crdInterviewInfo.CardBackColor = System.Drawing.Color.White;
			this._crdInterviewInfo.CardForeColor = System.Drawing.Color.Empty;
			this._crdInterviewInfo.Collapsible = false;
			this._crdInterviewInfo.Controls.Add(this._dteDateOfLoss2);
			this._crdInterviewInfo.Controls.Add(this._lblDateOfLoss);
			this._crdInterviewInfo.Controls.Add(this._dteDateInspected2);
			this._crdInterviewInfo.Controls.Add(this._dteDateAssigned2);
			this._crdInterviewInfo.Controls.Add(this._dteDateEntered2);
			this._crdInterviewInfo.Controls.Add(this._dteDateContacted2);
			this._crdInterviewInfo.Controls.Add(this._txtAgentCode);
			this._crdInterviewInfo.Controls.Add(this._lblDateContacted);
			this._crdInterviewInfo.Controls.Add(this._txtReference);
			this._crdInterviewInfo.Controls.Add(this._txtInterviewer);
			this._crdInterviewInfo.Controls.Add(this._lblInterviewer);
			this._crdInterviewInfo.Controls.Add(this._lblAgentCode);
			this._crdInterviewInfo.Controls.Add(this._lblReference);
			this._crdInterviewInfo.Controls.Add(this._lblDateAssigned);
			this._crdInterviewInfo.Controls.Add(this._lblDateEntered);
			this._crdInterviewInfo.Controls.Add(this._lblDateInspected);
			this._crdInterviewInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this._crdInterviewInfo.Location = new System.Drawing.Point(0, 0);
			this._crdInterviewInfo.Name = "_crdInterviewInfo";
			this._crdInterviewInfo.Size = new System.Drawing.Size(799, 165);
			this._crdInterviewInfo.TabIndex = 0;
			this._crdInterviewInfo.TabStop = false;
			this._crdInterviewInfo.Text = "Interview Information";
			// 
			// _dteDateOfLoss2
			// 
			this._dteDateOfLoss2.BackGroundImageBegin = null;
			this._dteDateOfLoss2.BackGroundImageEnd = null;
			this._dteDateOfLoss2.BorderAdjustX = 1;
			this._dteDateOfLoss2.BorderAdjustY = 1;
			this._dteDateOfLoss2.Location = new System.Drawing.Point(504, 32);
			this._dteDateOfLoss2.Name = "_dteDateOfLoss2";
			this._dteDateOfLoss2.SearchRight = true;
			this._dteDateOfLoss2.Size = new System.Drawing.Size(100, 20);
			this._dteDateOfLoss2.TabIndex = 7;
			this._dteDateOfLoss2.TreatSpacesAsSpecial = true;
			// 
			// _lblDateOfLoss
			// 
			this._lblDateOfLoss.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateOfLoss.Location = new System.Drawing.Point(398, 36);
			this._lblDateOfLoss.Name = "_lblDateOfLoss";
			this._lblDateOfLoss.Size = new System.Drawing.Size(101, 13);
			this._lblDateOfLoss.TabIndex = 6;
			this._lblDateOfLoss.Text = "Date of loss:";
			this._lblDateOfLoss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _dteDateInspected2
			// 
			this._dteDateInspected2.BackGroundImageBegin = null;
			this._dteDateInspected2.BackGroundImageEnd = null;
			this._dteDateInspected2.BorderAdjustX = 1;
			this._dteDateInspected2.BorderAdjustY = 1;
			this._dteDateInspected2.Location = new System.Drawing.Point(504, 128);
			this._dteDateInspected2.Name = "_dteDateInspected2";
			this._dteDateInspected2.SearchRight = true;
			this._dteDateInspected2.Size = new System.Drawing.Size(100, 20);
			this._dteDateInspected2.TabIndex = 15;
			this._dteDateInspected2.TreatSpacesAsSpecial = true;
			// 
			// _dteDateAssigned2
			// 
			this._dteDateAssigned2.BackGroundImageBegin = null;
			this._dteDateAssigned2.BackGroundImageEnd = null;
			this._dteDateAssigned2.BorderAdjustX = 1;
			this._dteDateAssigned2.BorderAdjustY = 1;
			this._dteDateAssigned2.Location = new System.Drawing.Point(504, 104);
			this._dteDateAssigned2.Name = "_dteDateAssigned2";
			this._dteDateAssigned2.SearchRight = true;
			this._dteDateAssigned2.Size = new System.Drawing.Size(100, 20);
			this._dteDateAssigned2.TabIndex = 13;
			this._dteDateAssigned2.TreatSpacesAsSpecial = true;
			// 
			// _dteDateEntered2
			// 
			this._dteDateEntered2.BackGroundImageBegin = null;
			this._dteDateEntered2.BackGroundImageEnd = null;
			this._dteDateEntered2.BorderAdjustX = 1;
			this._dteDateEntered2.BorderAdjustY = 1;
			this._dteDateEntered2.Location = new System.Drawing.Point(504, 80);
			this._dteDateEntered2.Name = "_dteDateEntered2";
			this._dteDateEntered2.SearchRight = true;
			this._dteDateEntered2.Size = new System.Drawing.Size(100, 20);
			this._dteDateEntered2.TabIndex = 11;
			this._dteDateEntered2.TreatSpacesAsSpecial = true;
			// 
			// _dteDateContacted2
			// 
			this._dteDateContacted2.BackGroundImageBegin = null;
			this._dteDateContacted2.BackGroundImageEnd = null;
			this._dteDateContacted2.BorderAdjustX = 1;
			this._dteDateContacted2.BorderAdjustY = 1;
			this._dteDateContacted2.Location = new System.Drawing.Point(504, 56);
			this._dteDateContacted2.Name = "_dteDateContacted2";
			this._dteDateContacted2.SearchRight = true;
			this._dteDateContacted2.Size = new System.Drawing.Size(100, 20);
			this._dteDateContacted2.TabIndex = 9;
			this._dteDateContacted2.TreatSpacesAsSpecial = true;
			// 
			// _txtAgentCode
			// 
			this._txtAgentCode.BackGroundImageBegin = null;
			this._txtAgentCode.BackGroundImageEnd = null;
			this._txtAgentCode.BorderAdjustX = 1;
			this._txtAgentCode.BorderAdjustY = 1;
			this._txtAgentCode.IgnoreAutoCompleteCase = false;
			this._txtAgentCode.Location = new System.Drawing.Point(184, 56);
			this._txtAgentCode.MaskType = Core.Data.MaskType.Default;
			this._txtAgentCode.Name = "_txtAgentCode";
			this._txtAgentCode.Size = new System.Drawing.Size(96, 21);
			this._txtAgentCode.TabIndex = 3;
			this._txtAgentCode.SmartListButtonClick += new System.EventHandler(this._txtAgentCode_SmartListButtonClick);
			this._txtAgentCode.Leave += new System.EventHandler(this._txtAgentCode_Leave);
			// 
			// _lblDateContacted
			// 
			this._lblDateContacted.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateContacted.Location = new System.Drawing.Point(398, 60);
			this._lblDateContacted.Name = "_lblDateContacted";
			this._lblDateContacted.Size = new System.Drawing.Size(101, 13);
			this._lblDateContacted.TabIndex = 8;
			this._lblDateContacted.Text = "Date contacted:";
			this._lblDateContacted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _txtReference
			// 
			this._txtReference.BackGroundImageBegin = null;
			this._txtReference.BackGroundImageEnd = null;
			this._txtReference.BorderAdjustX = 1;
			this._txtReference.BorderAdjustY = 1;
			this._txtReference.IgnoreAutoCompleteCase = false;
			this._txtReference.Location = new System.Drawing.Point(184, 80);
			this._txtReference.Name = "_txtReference";
			this._txtReference.Size = new System.Drawing.Size(96, 21);
			this._txtReference.TabIndex = 5;
			this._txtReference.SmartListButtonClick += new System.EventHandler(this._txtReference_SmartListButtonClick);
			this._txtReference.Leave += new System.EventHandler(this._txtReference_Leave);
			// 
			// _txtInterviewer
			// 
			this._txtInterviewer.BackGroundImageBegin = null;
			this._txtInterviewer.BackGroundImageEnd = null;
			this._txtInterviewer.BorderAdjustX = 1;
			this._txtInterviewer.BorderAdjustY = 1;
			this._txtInterviewer.IgnoreAutoCompleteCase = false;
			this._txtInterviewer.Location = new System.Drawing.Point(184, 32);
			this._txtInterviewer.Name = "_txtInterviewer";
			this._txtInterviewer.Size = new System.Drawing.Size(96, 21);
			this._txtInterviewer.TabIndex = 1;
			this._txtInterviewer.SmartListButtonClick += new System.EventHandler(this._txtInterviewer_SmartListButtonClick);
			this._txtInterviewer.Leave += new System.EventHandler(this._txtInterviewer_Leave);
			// 
			// _lblInterviewer
			// 
			this._lblInterviewer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblInterviewer.Location = new System.Drawing.Point(16, 36);
			this._lblInterviewer.Name = "_lblInterviewer";
			this._lblInterviewer.Size = new System.Drawing.Size(157, 13);
			this._lblInterviewer.TabIndex = 0;
			this._lblInterviewer.Text = "Interviewer/Estimator:";
			this._lblInterviewer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblAgentCode
			// 
			this._lblAgentCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblAgentCode.Location = new System.Drawing.Point(16, 60);
			this._lblAgentCode.Name = "_lblAgentCode";
			this._lblAgentCode.Size = new System.Drawing.Size(157, 13);
			this._lblAgentCode.TabIndex = 2;
			this._lblAgentCode.Text = "Agent code/Company:";
			this._lblAgentCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblReference
			// 
			this._lblReference.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblReference.Location = new System.Drawing.Point(16, 84);
			this._lblReference.Name = "_lblReference";
			this._lblReference.Size = new System.Drawing.Size(157, 13);
			this._lblReference.TabIndex = 4;
			this._lblReference.Text = "Reference:";
			this._lblReference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblDateAssigned
			// 
			this._lblDateAssigned.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateAssigned.Location = new System.Drawing.Point(398, 108);
			this._lblDateAssigned.Name = "_lblDateAssigned";
			this._lblDateAssigned.Size = new System.Drawing.Size(101, 13);
			this._lblDateAssigned.TabIndex = 12;
			this._lblDateAssigned.Text = "Date assigned:";
			this._lblDateAssigned.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblDateEntered
			// 
			this._lblDateEntered.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateEntered.Location = new System.Drawing.Point(398, 84);
			this._lblDateEntered.Name = "_lblDateEntered";
			this._lblDateEntered.Size = new System.Drawing.Size(101, 13);
			this._lblDateEntered.TabIndex = 10;
			this._lblDateEntered.Text = "Date entered:";
			this._lblDateEntered.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblDateInspected
			// 
			this._lblDateInspected.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblDateInspected.Location = new System.Drawing.Point(398, 132);
			this._lblDateInspected.Name = "_lblDateInspected";
			this._lblDateInspected.Size = new System.Drawing.Size(101, 13);
			this._lblDateInspected.TabIndex = 14;
			this._lblDateInspected.Text = "Date inspected:";
			this._lblDateInspected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _epInterviewer
			// 
			this._epInterviewer.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epInterviewer.ContainerControl = this;
			// 
			// _epDateContacted
			// 
			this._epDateContacted.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epDateContacted.ContainerControl = this;
			// 
			// _epDateEntered
			// 
			this._epDateEntered.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epDateEntered.ContainerControl = this;
			// 
			// _epDateAssigned
			// 
			this._epDateAssigned.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epDateAssigned.ContainerControl = this;
			// 
			// _epDateInspected
			// 
			this._epDateInspected.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epDateInspected.ContainerControl = this;
			// 
			// _epDateOfLoss
			// 
			this._epDateOfLoss.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epDateOfLoss.ContainerControl = this;
			// 
			// InterviewInformationSection
			// 
			this.Controls.Add(this._crdInterviewInfo);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "InterviewInformationSection";
			this.Size = new System.Drawing.Size(799, 165);
			this._crdInterviewInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._epInterviewer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateContacted)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateEntered)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateAssigned)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateInspected)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epDateOfLoss)).EndInit();
			this.ResumeLayout(false);

		}

		private void _txtAgentCode_SmartListButtonClick(object sender, EventArgs e)
		{
			AgencySmartList();
		}

		/// <summary>
		/// OK and None go through SetAgencyCode. Cancel calls SaveAgency, which stores whatever the
		/// field still holds, and clears the agency if that text matches no company.
		/// </summary>
		private void AgencySmartList()
		{
			// we're closing, just ignore
			if (Parent != null && Parent.Disposing)
			{
				return;
			}

			ICompany tables = _pXVData.Xm8State.Xm8Tables.Company;
			tables.Type = "Company";

			AdministrativeSmartlistModel model = new AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum.XM8CompanySmartListID);
			model.Initialize(tables, _pXVData.Xm8State, _pXVData.EstData.Translator, new string[] { _txtAgentCode.Text }, Core.MP.Model.SmartListModel.SLFlags.SL_NO_ADD);

			ContactSmartListPresenter presenter = new ContactSmartListPresenter(model);
			var okHandler = new EventHandler((o, e) => SetAgencyCode(presenter.SelectedType));
			presenter.SlPresenter.OkButtonClick += okHandler;
			var noneHandler = new EventHandler((o, e) => SetAgencyCode(presenter.SelectedType));
			presenter.SlPresenter.NoneLinkClick += noneHandler;
			var cancelHandler = new EventHandler((o, e) => SaveAgency());
			presenter.SlPresenter.CancelButtonClick += cancelHandler;
			AgencyPresenterClosed += () => CleanUpSmartListPresenter(presenter, okHandler, noneHandler, cancelHandler);

			ContactSmartListView view = new ContactSmartListView();
			view.Initialize(presenter);
			view.Closed += AgencyClosed;
			view.SetOwner(this);
			view.ShowDialog();
		}

		/// <summary>
		/// A null selection is ignored. Otherwise the field is filled and selected, and the agency
		/// is saved with the quick-code check skipped, so the lookup always runs.
		/// </summary>
		private void SetAgencyCode([CanBeNull] string code)
		{
			if (code != null)
			{
				_txtAgentCode.Text = code;
				_txtAgentCode.SelectAll();
				SaveAgency(code, true);
			}
		}

		private void AgencyClosed(object sender, EventArgs e)
		{
			AgencyPresenterClosed?.Invoke();
			AgencyPresenterClosed = null;
			CleanUpSmartListView(sender as ContactSmartListView, AgencyClosed);
		}

		/// <summary>
		/// Lets the view release its resources, then detaches the Closed handler so the view holds
		/// no reference back to this control.
		/// </summary>
		private void CleanUpSmartListView([CanBeNull] ContactSmartListView slv, [CanBeNull] EventHandler closedEvent)
		{
			if (slv != null)
			{
				slv.CleanUpView(this, new EventArgs());
				if (closedEvent != null)
				{
#pragma warning disable CC0022
					slv.Closed -= closedEvent;
#pragma warning restore CC0022
				}
			}
		}

		/// <summary>
		/// Removes the exact delegates added when the dialog was opened, then lets the presenter
		/// clean up after itself.
		/// </summary>
		private void CleanUpSmartListPresenter([CanBeNull] ContactSmartListPresenter presenter, [CanBeNull] EventHandler okHandler, [CanBeNull] EventHandler noneHandler, [CanBeNull] EventHandler cancelHandler)
		{
			if (presenter != null)
			{
				if (okHandler != null)
				{
#pragma warning disable CC0022
					presenter.SlPresenter.OkButtonClick -= okHandler;
#pragma warning restore CC0022
				}

				if (noneHandler != null)
				{
#pragma warning disable CC0022
					presenter.SlPresenter.NoneLinkClick -= noneHandler;
#pragma warning restore CC0022
				}

				if (cancelHandler != null)
				{
#pragma warning disable CC0022
					presenter.SlPresenter.CancelButtonClick -= cancelHandler;
#pragma warning restore CC0022
				}

				presenter.CleanUpPresenter();
			}
		}

		/// <summary>
		/// Returns false only when the check is not skipped and the code equals the agency's
		/// current quick code. An empty code, or a code with no match, assigns a blank CompanyDoc,
		/// and this path never opens a list. Every other case returns true, even when the resulting
		/// agency is unchanged.
		/// </summary>
		private bool SaveAgency(string code, bool skipQuickCodeCheck)
		{
			EstAgencyDoc agency = _pXVWrit.GetEDPL().ED.Contacts.Agency;

			if (!skipQuickCodeCheck && agency.QuickCode == code)
			{
				return false;
			}

			if (code.Length == 0)
			{
				agency.Assign(new CompanyDoc());
			}
			else
			{
				ICompany company = _pXVWrit.GetEDPL().ED.Xm8Tables.Company;
				company.Type = "Company";
				CompanyDoc doc = new CompanyDoc();
				if (company.SelectDoc(code, ref doc))
				{
					agency.Assign(doc);
				}
				else
				{
					agency.Assign(new CompanyDoc());
				}
			}

			return true;
		}

		private void _txtReference_Leave(object sender, EventArgs e)
		{
			TestForShiftTabPressed();
			ValidateReferenceField();
		}

		private void _txtInterviewer_Leave(object sender, EventArgs e)
		{
			TestForShiftTabPressed();
			ValidateInterviewerField();
		}

		/// <summary>
		/// Skipped entirely while a cancel handler refocuses an editor. If validation fails, the
		/// field is cleared and refocused, so the next Leave sees an empty code and clears the
		/// agency.
		/// </summary>
		private void _txtAgentCode_Leave(object sender, EventArgs e)
		{
			if (!_suspendAgentCodeSmartList)
			{
				TestForShiftTabPressed();

				bool ok = ValidateAgentCodeField();

				if (ok)
				{
					SaveAgency();
				}
				else
				{
					_txtAgentCode.Text = "";
					_txtAgentCode.Focus();
				}
			}
		}

		/// <summary>
		/// Does nothing when the writer is read-only or has no EDPL. The estimate document is
		/// marked changed only when SaveAgency reports a modification.
		/// </summary>
		private void SaveAgency()
		{
			if (_pXVWrit.IsReadOnly || _pXVWrit.GetEDPL() == null)
			{
				return;
			}

			string unmaskedAgency = _txtAgentCode.UnmaskedText;

			bool modified = SaveAgency(unmaskedAgency, false);

			if (modified)
			{
				_pXVWrit.GetEDPL().ED.Changed = true;
			}
		}

		/// <summary>
		/// All eight GotFocus handlers forward to the shared section focus handler with the editor
		/// as sender.
		/// </summary>
		private void DateAssignedGotFocus(object sender, EventArgs e)
		{
			OnInterviewInformationSectionGotFocus(sender, e);
		}

		private void DateContactedGotFocus(object sender, EventArgs e)
		{
			OnInterviewInformationSectionGotFocus(sender, e);
		}

		private void DateEnteredGotFocus(object sender, EventArgs e)
		{
			OnInterviewInformationSectionGotFocus(sender, e);
		}

		private void DateInspectedGotFocus(object sender, EventArgs e)
		{
			OnInterviewInformationSectionGotFocus(sender, e);
		}

		private void DateOfLossGotFocus(object sender, EventArgs e)
		{
			OnInterviewInformationSectionGotFocus(sender, e);
		}

		private void AgentGotFocus(object sender, EventArgs e)
		{
			OnInterviewInformationSectionGotFocus(sender, e);
		}

		private void InterviewerGotFocus(object sender, EventArgs e)
		{
			OnInterviewInformationSectionGotFocus(sender, e);
		}

		private void ReferenceGotFocus(object sender, EventArgs e)
		{
			OnInterviewInformationSectionGotFocus(sender, e);
		}

		/// <summary>
		/// Warn the user if the control loses focus with a future date in it.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DateEditorLeave(object sender, EventArgs e)
		{
			// No warnings are shown in read-only mode.
			if (_pXVWrit.IsReadOnly)
			{
				return;
			}

			DropDownDateEditor dataportalDate = sender as DropDownDateEditor;
			if (dataportalDate != null)
			{
				DateType type = (DateType)dataportalDate.Tag;

				// Warns once per date type. The type stays in _futureWarnings, so leaving again
				// does not repeat the message until an edit to that editor removes it.
				if (IsFutureDate(dataportalDate.Date.DateTime) && !_futureWarnings.Contains(type))
				{
					string errorMsg = GetFutureDateErrorMessage(type);
					MessageBoxOld.WarningNoParent(errorMsg);
					_futureWarnings.Add(type);
				}
			}
		}
	}
}
