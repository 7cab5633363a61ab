using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Core.Data;
using Core.Data.Res;
using Core.Sys;

namespace Core.UI.Extended
{
	public class DropDownDateEditor : DropDownBaseEditor
	{
		public EventHandler DropDownChanged;

		#region Variables

		const int MONTH_LENGTH = 2;
		const int DAY_LENGTH = 2;
		const int YEAR_LENGTH = 4;

		CalendarControl _calendar = null;

		// Positions of month, day, and year in the masked edit string
		int _monthPos;
		int _dayPos;
		int _yearPos;

		// Error/validity criteria
		bool _futureIsError;
		bool _blankIsError;

		// Minimum and maximum date range for coverage
		XWDateTime _minDate = null;
		XWDateTime _maxDate = null;

		protected bool _hideDropDown = false;
		protected bool _dropDownVisibleOnMouseLeave = false;

		#endregion Variables

		/// <summary>
		/// The positions must be set before the mask is built, since GetCultureSpecificDateMask
		/// places each part at those indexes.
		/// </summary>
		public DropDownDateEditor()
			: base()
		{
			// Determine the mask position and type for dates based on the standard date
			// format for the current cultural settings.
			SetDatePositions(CultureInfo.CurrentUICulture);
			_maskType = MaskType.Custom;
			_mask = GetCultureSpecificDateMask(CultureInfo.CurrentUICulture);

			// Create buffer for the mask
			SetupMask();

			// Force the buffer to be composed entirely of the prompt character.
			_text = new string('\0', this.MaxLength);

			_searchRight = true; //put our caret at the end on in
			NotEditable = false; //Allow them to pick (repick) from the calendar
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_calendar != null)
				{
					_calendar.DateChanged -= new DateRangeEventHandler(_calendar_DateChanged);
					_calendar.DateSelected -= new DateRangeEventHandler(_calendar_DateSelected);
					_calendar.Dispose();
					_calendar = null;
				}
			}

			base.Dispose(disposing);
		}
		/// <summary>
		/// Setting a date updates the mask.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public XWDateTime Date
		{
			get { return GetDateFromField(); }
			set { SetFieldFromDate(value); }
		}

		public bool IsValid
		{
			// Valid when a date parses or nothing has been typed; partial or unparsable input is
			// invalid.
			get { return (!Date.IsEmpty || this.UnmaskedText.Length <= 0); }
		}

		/// <summary>
		/// Controls whether a future date is considered a valid date for the editor.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowFutureDate
		{
			get { return !_futureIsError; }
			set { _futureIsError = !value; }
		}

		[DefaultValue(true)]
		public bool BlankIsValid
		{
			get { return !_blankIsError; }
			set { _blankIsError = !value; }
		}

		/// <summary>
		/// Minimum date to allow in this editor (will be maintained if set and date
		/// is entered that is above this date.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public XWDateTime MinDate
		{
			get
			{
				if (_minDate == null)
					_minDate = XWDateTime.MinValue;

				return _minDate;
			}
			set { _minDate = value; }
		}

		/// <summary>
		/// Maximum date allowed in this editor (will be maintained if set and date
		/// is entered that is below this date.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public XWDateTime MaxDate
		{
			get
			{
				if (_maxDate == null)
					_maxDate = new XWDateTime(DateTime.MaxValue, SaveFormat.Date);

				return _maxDate;
			}
			set { _maxDate = value; }
		}
		#region Hide and disable base public properties
		[DefaultValue(MaskType.Custom)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override MaskType MaskType
		{
			// The mask is fixed by the culture in the constructor, so outside changes are ignored.
			set { } // Do nothing
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override String Mask
		{
			set { } // Do nothing
		}

		[DefaultValue(true)]
		public override bool SearchRight
		{
			set { } // Do nothing
		}

		#endregion Hide and disable base public properties

		#region Private Methods

		protected override Core.UI.Extended.Popup GetPopup()
		{
			_calendar = new CalendarControl();
			// Starts at the calendar minimum; PrepareDropDownForShowing sets the real start date
			// before showing.
			_calendar.SetDate(_calendar.MinDate);
			_calendar.DateChanged += new DateRangeEventHandler(_calendar_DateChanged);
			_calendar.DateSelected += new DateRangeEventHandler(_calendar_DateSelected);
			Popup ret = new Popup(_calendar);
			ret.AcceptAlt = false;
			ret.Resizable = false;

			return ret;
		}

		protected override System.Drawing.Rectangle GetAdjustedRect()
		{
			int border3DX = 0;
			int border3DY = 0;
			switch (this.BorderStyle)
			{
				case BorderStyle.Fixed3D:
					border3DX = SystemInformation.Border3DSize.Width;
					border3DY = SystemInformation.Border3DSize.Height;
					break;

				case BorderStyle.FixedSingle:
					border3DX = SystemInformation.BorderSize.Width;
					border3DY = SystemInformation.BorderSize.Height;
					break;
			}

			// Shifts the rectangle up and left by the border width so the popup lines up with the
			// outer edge of the control.
			return new Rectangle(0 - border3DX, 0 - border3DY, this.Width - border3DX, this.Height - border3DY);
		}

		private XWDateTime ChangeDate(DateTime date, XWDateTime time)
		{
			// Keeps the time and save format from the second argument and takes only the date part
			// from the first.
			return new XWDateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, time.SaveFormat);
		}

		protected override void PrepareDropDownForShowing()
		{
			if (_calendar != null)
			{
				//First grab the current date field
				XWDateTime date = GetDateFromField();
				// A blank field opens on today, and a date outside the calendar range is clamped
				// to its nearest end.
				if (date.IsEmpty)
					date = ChangeDate(DateTime.Today, date);
				if (date.DateTime < _calendar.MinDate)
					date = ChangeDate(_calendar.MinDate, date);
				if (date.DateTime > _calendar.MaxDate)
					date = ChangeDate(_calendar.MaxDate, date);

				_calendar.StartDate = date.DateTime;

				//apply our date which includes a true time back to the field
				SetFieldFromDate(date);
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			FormatDate();
			base.OnLeave(e);
		}

		protected virtual void OnDroppedDownChanged(EventArgs e)
		{
			if (DropDownChanged != null)
				DropDownChanged(this, e);
		}

		/// <summary>
		/// Format the date to conform to typical formatting (leading zeros for day and month).  Returns true if the date was changed
		/// by formatting.
		/// </summary>
		public bool FormatDate()
		{
			bool ret = false;
			XWDateTime date = Date;
			if (!this.ReadOnly)
				if (!date.IsEmpty && !IsDateComplete())
				{
					SetFieldFromDate(date);
					ret = true;
				}
			return ret;
		}

		/// <summary>
		/// Tests the editor to determine if the date entered meets all validation criteria.  Displays a message box if the date
		/// is not valid and message is true.  Use dateDesc to customize the type of date that would be displayed in a 
		/// message box if invalid.
		/// </summary>
		public bool ValidateDate(bool showMessage, string dateDesc)
		{
			string message;
			if (!ValidateDate(dateDesc, out message))
			{
				if (showMessage)
					MessageBox.Warning(this.FindForm(), message, null);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Tests the editor to determine if the date entered meets all validation criteria.  Returns the message as an "out" parameter if
		/// the date does not validate.  Use dateDesc to customize the type of date that that is inserted into the message so that statements
		/// like "The effective date is blank" are internally supported.
		/// </summary>
		public bool ValidateDate(string dateDesc, out string message)
		{
			// Verify that the date is valid by:
			//	1. It is not completely blank
			//	2. Does not occur after today (no future dates)
			//	3. Is a valid date (handled by masking)
			XWDateTime date = this.Date;
			// The checks run in this order and only the first failure is reported; the future
			// check compares against the current time, not today's date.
			if (_blankIsError && this.UnmaskedText.Length == 0)
			{
				message = RS.THE_DATEDESC_MESSAGE(dateDesc, RS.IS_BLANK);
				return false;
			}
			else if (_futureIsError && date.DateTime > DateTime.Now)
			{
				message = RS.THE_DATEDESC_MESSAGE(dateDesc, RS.IS_IN_THE_FUTURE);
				return false;
			}
			else if (this.UnmaskedText.Length > 0)
			{
				if (date.IsEmpty)
				{
					message = RS.THE_DATEDESC_MESSAGE(dateDesc, RS.DOES_NOT_HAVE_A_VALID_FORMAT);
					return false;
				}
				else if (_minDate != null && date < _minDate)
				{
					message = RS.THE_DATEDESC_MESSAGE(dateDesc, RS.IS_LESS_THAN_THE_MINIMUM_DATE_ALLOWED);
					return false;
				}
				else if (_maxDate != null && date > _maxDate)
				{
					message = RS.THE_DATEDESC_MESSAGE(dateDesc, RS.IS_GREATER_THAN_THE_MAXIMUM_DATE_ALLOWED);
					return false;
				}
			}

			message = string.Empty;
			return true;
		}

		private bool IsDateComplete()
		{
			return (this.UnmaskedText.Length == MaxEnterableChars);
		}

		private XWDateTime GetDateFromField()
		{
			// Failure and blank both return this MinValue date, which callers treat as empty.
			XWDateTime date = new XWDateTime(DateTime.MinValue, SaveFormat.Date);

			if (this.UnmaskedText.Length == 0)
				return date;

			try
			{
				//DateTime.Parse does not pickup the / from the culture
				//we need to overload the date separator to use only what is 
				//set in the ShortDatePattern

				DateTimeFormatInfo dtfi = new DateTimeFormatInfo()
				{
					ShortDatePattern = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern
				};

				// Parse errors are swallowed so incomplete input gives an empty date rather than
				// an exception.
				date = ChangeDate(DateTime.Parse(this.Text, dtfi), date);
			}
			catch { }

			return date;
		}

		private void SetFieldFromDate(XWDateTime date)
		{
			if (date.IsEmpty)
				this.Text = string.Empty;
			else
			{
				DateTime dt = date.Date;
				string[] dateStr = new string[3];
				// Fixed widths of 2, 2 and 4 digits match the mask lengths, so the unseparated
				// string fills the mask exactly.
				dateStr[_monthPos] = dt.ToString("MM");
				dateStr[_dayPos] = dt.ToString("dd");
				dateStr[_yearPos] = dt.ToString("yyyy");
				string str = string.Join("", dateStr);
				this.Text = str;
			}
		}

		private void SetDatePositions(CultureInfo ci)
		{
			DateTimeFormatInfo dtf = ci.DateTimeFormat;
			string separator = dtf.DateSeparator;
			// Each part's first letter decides its slot, e.g. "d/M/yyyy" gives day 0, month 1,
			// year 2.
			string[] parts = dtf.ShortDatePattern.Split(separator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			int len = parts.Length;
			for (int i = 0; i < len; ++i)
			{
				switch (parts[i][0])
				{
					case 'M':
						_monthPos = i;
						break;
					case 'd':
						_dayPos = i;
						break;
					case 'y':
						_yearPos = i;
						break;
				}
			}
		}

		private string GetCultureSpecificDateMask(CultureInfo ci)
		{
			string separator = ci.DateTimeFormat.DateSeparator;
			string[] maskParts = new string[3];
			maskParts[_monthPos] = new string('n', MONTH_LENGTH);
			maskParts[_dayPos] = new string('n', DAY_LENGTH);
			maskParts[_yearPos] = new string('n', YEAR_LENGTH);
			return string.Join(":" + separator + ":", maskParts);
		}

		private void _calendar_DateChanged(object sender, DateRangeEventArgs e)
		{
			//Our date changed so update the field and select our string
			//when the drop down is not showing

			if (_calendar != null)
			{
				_hideDropDown = false;
				SetFieldFromDate(new XWDateTime(e.Start, SaveFormat.Date));
				if (!_calendar.Visible)
					SelectAll();
			}
		}

		private void _calendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			//We've selected a date so close the drop-down and select our date

			_dropDownVisibleOnMouseLeave = false;
			SetFieldFromDate(new XWDateTime(e.Start, SaveFormat.Date));
			SelectAll();
			_hideDropDown = false;
			if (_dropDown != null)
				_dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
			this.Focus();
			Select();
		}
		#endregion Private Methods

		#region Overridden Methods

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// An empty field also goes through AddDays here, starting from its MinValue date.
			XWDateTime d = this.GetDateFromField();
			switch (e.KeyChar)
			{
				case '+':
					d = d.AddDays(1);
					break;
				case '-':
					d = d.AddDays(-1);
					break;
				default:
					base.OnKeyPress(e);
					return;
			}

			this.SetFieldFromDate(d);
			e.Handled = true;
		}

		/// <summary>
		/// Show the calendar when the button is clicked.
		/// </summary>
		protected override void OnButtonClick(EventArgs e)
		{
			//The mouse is no longer over this (DateTime editor)
			_dropDownVisibleOnMouseLeave = false;

			if (EditState == EditState.Normal)
			{
				// _hideDropDown toggles so a second click on the button closes rather than reopens
				// the calendar.
				if (false == _hideDropDown)
				{
					this.ShowDropDown(e);

					_hideDropDown = true;
				}
				else
					_hideDropDown = false;
			}
		}

		protected override void OnMouseHover(EventArgs ea)
		{
			if (EditState == EditState.Normal)
			{
				if (_dropDown != null && _dropDownVisibleOnMouseLeave)
				{
					_hideDropDown = true;
					_dropDownVisibleOnMouseLeave = false;
				}
				else if (_dropDown != null)
					_hideDropDown = false;
			}
		}

		protected override void OnMouseLeave(EventArgs ea)
		{
			if (EditState == EditState.Normal)
			{
				if (_dropDown != null && _dropDown.Visible)
				{
					// Remembers the calendar was open when the pointer left, so the next hover
					// keeps the open state from flipping.
					_dropDownVisibleOnMouseLeave = _hideDropDown = true;
				}
				else if (_dropDown != null)
				{
					_dropDownVisibleOnMouseLeave = _hideDropDown = false;
				}
			}
		}

		public const int WM_NCHITTEST = 0x0084;

		protected override void WndProc(ref Message m)
		{
			//Need this so that the mouse leave drop down logic also mirrors 
			//hover over the left half of the window regardless of where the mouse is
			//otherwise the main control may flip back (and forth) and the dropdown
			//won't stay open or close properly
			if (m.Msg == WM_NCHITTEST)
			{
				if (_dropDown != null && _dropDown.Visible)
					_dropDownVisibleOnMouseLeave = true;
				else if (_dropDown != null)
					_dropDownVisibleOnMouseLeave = false;
			}
			base.WndProc(ref m);
		}

		protected override void OnMouseUpOutsideButton(MouseEventArgs e)
		{
			_hideDropDown = false;

			if (EditState == EditState.Normal)
				base.OnMouseUpOutsideButton(e);
		}

		#endregion Overridden Methods
	}
}
