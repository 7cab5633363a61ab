namespace Core.UI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using Core.Data.Res;

	/// <summary>
	/// Summary description for CalendarControl.
	/// </summary>
	public class CalendarControl:System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 
		/// </summary>
		public event System.Windows.Forms.DateRangeEventHandler DateChanged;

		/// <summary>
		/// 
		/// </summary>
		public event System.Windows.Forms.DateRangeEventHandler DateSelected;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _lblSun;
		private System.Windows.Forms.Label _lblMon;
		private System.Windows.Forms.Label _lblTue;
		private System.Windows.Forms.Label _lblWed;
		private System.Windows.Forms.Label _lblThu;
		private System.Windows.Forms.Label _lblFri;
		private System.Windows.Forms.Label _lblSat;
		private System.Windows.Forms.Label _lblColorToday;
		private System.Windows.Forms.Label _lblToday;
		private System.Windows.Forms.Label _lblDateToday;

		private Day _selectedDay;
		private Day _currentDay;
		private Day[] _daysOnCalendar;
		private DateTime _minDate;
		private DateTime _maxDate;
		private DateTime _selectionStart;
		private DateTime _selectionEnd;
		private int _maxSelectionCount;
		private Header _header;
		private System.Windows.Forms.ContextMenu _calendarMenu;
		private DateTime _startDate;

		/// <summary>
		/// 
		/// </summary>
		public CalendarControl()
		{
			// Six rows of seven cells. The leading offset is at most 7 and a month has at most 31
			// days, so the last used index is 37 and the grid never overflows.
			_daysOnCalendar = new Day[42];
			// The defaults stay one month inside the DateTime range so the AddMonths(-1) in
			// EditLabels and the month buttons can move one month without leaving the range.
			_minDate = DateTime.MinValue.AddMonths(1);
			_maxDate = DateTime.MaxValue.AddMonths(-1);
			// The selection starts as a single day, today.
			_selectionStart = DateTime.Now;
			_selectionEnd = DateTime.Now;

			_header = new Header();
			// The designer labels must exist before Setup, which hooks their MouseDown events and
			// positions _lblDateToday relative to _lblToday.
			InitializeComponent();
			LanguageReplacer.Replace(this);
			Setup();
		}
		/// <summary>
		/// 
		/// </summary>
		public Header Header
		{
			get{return _header;}
		}
		/// <summary>
		/// 
		/// </summary>
		public int MaxSelectionCount
		{
			get
			{
				return _maxSelectionCount;
			}
			set
			{
				_maxSelectionCount = value;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public DateTime SelectionStart 
		{
			get{return _selectionStart; }
			set
			{

				// A value outside MinDate..MaxDate is ignored silently, with no exception and no
				// redraw.
				if(value>=this._minDate && value<=this._maxDate)
				{
					_selectionStart = value;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public DateTime SelectionEnd 
		{
			get{return _selectionEnd; }
			set 
			{
				// Like SelectionStart, an out-of-range value leaves the old end unchanged.
				if(value >= _minDate && value <= this._maxDate)
				{
					_selectionEnd = value;					
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public Day CurrentDay
		{
			get{return _currentDay;}
		}

		/// <summary>
		/// 
		/// </summary>
		public Day SelectedDay
		{
			get{return _selectedDay;}
		}

		/// <summary>
		/// 
		/// </summary>
		public DateTime MinDate
		{
			get{return this._minDate;}
			set{this._minDate = value;}
		}

		/// <summary>
		/// 
		/// </summary>
		public DateTime MaxDate
		{
			get{return this._maxDate;}
			set{this._maxDate = value;}
		}

		/// <summary>
		/// 
		/// </summary>
		public DateTime StartDate
		{
			get{return _startDate;}
			set
			{
				_startDate = value;
				// SetDate raises DateChanged, so setting StartDate notifies listeners and redraws
				// the grid. Escape later reports this value back as the selection.
				SetDate(_startDate);
			}
		}

		/// <summary>
		/// Returns the grid index of day 1 of the selected month. Sunday maps to 7, not 0, so the
		/// first row always holds at least one day of the previous month. For example, a month
		/// starting on Sunday shows a full grey week first, and day 1 sits at index 7.
		/// </summary>
		private int GetFirstDayOfMonth()
		{
			// Steps back Day-1 days to reach the 1st. For example, the 14th minus 13 days gives
			// the 1st.
			DateTime date = _selectionStart.AddDays(0-(_selectionStart.Day - 1));
			switch(date.DayOfWeek)
			{
				case(DayOfWeek.Monday):
					return 1;
				case(DayOfWeek.Tuesday):
					return 2;
				case(DayOfWeek.Wednesday):
					return 3;
				case(DayOfWeek.Thursday):
					return 4;
				case(DayOfWeek.Friday):
					return 5;
				case(DayOfWeek.Saturday):
					return 6;
				case(DayOfWeek.Sunday):
					return 7;
				default:
					return 1;
			}
		}

		private void Setup()
		{
			Controls.Add(_header);
			// The cells are created only once, here. Later date changes only rewrite their text
			// and colours through EditLabels.
			SetUpLabels(GetFirstDayOfMonth());
			PerformLayout();
			_header.NextMonthButtonClick+=new EventHandler(_header_NextMonthButtonClick);
			_header.PrevMonthButtonClick+=new EventHandler(_header_PrevMonthButtonClick);
			_header.MouseDown+=new MouseEventHandler(OnMouseDown);
			_header.Month.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblColorToday.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblToday.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblDateToday.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblSun.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblMon.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblTue.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblWed.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblThu.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblFri.MouseDown+=new MouseEventHandler(OnMouseDown);
			_lblSat.MouseDown+=new MouseEventHandler(OnMouseDown);	
			MenuItem item = new MenuItem("Go to today");
			item.Click+=new EventHandler(item_Click);
			// The same menu item works from anywhere on the control because it is the control's
			// ContextMenu.
			_calendarMenu = new ContextMenu(new MenuItem[1]{item});
			ContextMenu = _calendarMenu;
		}

		private void item_Click(object sender, EventArgs e)
		{
			// Closing the year editor keeps the header showing the year that SetDate just wrote.
			SetDate((DateTime.Now));
			_header.YearUpDown.Visible=false;
			_header.Year.Visible=true;
			Focus();
		}

		private void _header_PrevMonthButtonClick(object sender, EventArgs e)
		{
			
			// AddMonths throws when stepping past DateTime.MinValue, so both the throw and a
			// result below MinDate collapse the selection to MinDate.
			try
			{
				_selectionEnd = _selectionEnd.AddMonths(-1);
				_selectionStart = _selectionStart.AddMonths(-1);
				if (_selectionStart < _minDate)
				{
					this._selectionStart = this._minDate;
					this._selectionEnd = this._minDate;
				}
			}
			catch(ArgumentOutOfRangeException)
			{
				_selectionEnd = _minDate;
				_selectionStart = _minDate;
			}	
			// Listeners are called here with the full range and then again through OnDateChanged
			// with the start only. OnDateChanged is also what redraws the grid.
			if(DateChanged != null) { DateChanged(this, new System.Windows.Forms.DateRangeEventArgs(_selectionStart, _selectionEnd)); }
			this.OnDateChanged(new System.Windows.Forms.DateRangeEventArgs(_selectionStart, _selectionStart));;			
		}

		private void _header_NextMonthButtonClick(object sender, EventArgs e)
		{
			// This mirrors the previous-month handler. The bound check uses the end date, and both
			// the throw and the bound collapse to MaxDate.
			try
			{
				_selectionEnd = _selectionEnd.AddMonths(1);
				_selectionStart = _selectionStart.AddMonths(1);
				if(this._selectionEnd > this._maxDate)
				{
					_selectionStart = _maxDate;
					_selectionEnd = _maxDate;
				}
			}
			catch(ArgumentOutOfRangeException)
			{
				_selectionEnd = _maxDate;
				_selectionStart = _maxDate;
			}	
			
			if(DateChanged != null) { DateChanged(this, new DateRangeEventArgs(_selectionStart, _selectionEnd)); }
			this.OnDateChanged(new DateRangeEventArgs(_selectionStart, _selectionStart));
		}

		private void SetUpLabels(int firstDay)
		{
			for(int i = 0; i < _daysOnCalendar.Length; i++)
			{
				_daysOnCalendar[i] = new Day(i); 
				_daysOnCalendar[i].Size = new Size(26,15);
				// Each cell is 26x15 starting at (2,46), just below the heading line drawn at
				// y=45. For example, index 8 (row 1, column 1) lands at (28,61). HitTest relies on
				// these bands.
				_daysOnCalendar[i].Location = new Point(((i % 7) * 26) + 2, ((i / 7) * 15) + 46);
				_daysOnCalendar[i].TextAlign = ContentAlignment.MiddleCenter;
				_daysOnCalendar[i].Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				Controls.Add(_daysOnCalendar[i]);
			}
			EditLabels(firstDay);
			PaintSelectedDay();
			_lblDateToday.Text = DateTime.Now.ToShortDateString();
			// _lblDateToday is placed against the auto-sized "Today:" label, overlapping it by 2
			// pixels.
			_lblDateToday.Left = _lblToday.Right - 2;			
		}

		private void EditLabels(int firstDay)
		{
			// The cell for a date is firstDay + Day - 1. For example, the 10th in a month whose
			// 1st is on Tuesday (index 2) is cell 11.
			_selectedDay = _daysOnCalendar[(firstDay) + (_selectionStart.Day - 1)];
			if((this._selectionStart.Month == DateTime.Now.Month) && (_selectionStart.Year == DateTime.Now.Year))
			{
				_currentDay = _daysOnCalendar[(firstDay) + (DateTime.Now.Day - 1)];
			}
			else
			{
				_currentDay = null;
			}
			// This fills cells firstDay-1 down to 0 by counting back from the last day of the
			// previous month. For example, with firstDay 3 and a 30-day previous month, cells 2, 1
			// and 0 show 30, 29 and 28.
			SetPreviousMonth(firstDay - 1, _selectionStart.AddMonths(-1));
			for(int i = 1; i <= System.DateTime.DaysInMonth(_selectionStart.Year, _selectionStart.Month); i++)
			{
				// Every cell is recoloured on each call, which clears the highlight left on the
				// previously selected day.
				_daysOnCalendar[firstDay].ForeColor = SystemColors.ControlText;
				_daysOnCalendar[firstDay].BackColor = SystemColors.ControlLightLight;		
				_daysOnCalendar[firstDay++].Text = i.ToString();
			}
			// firstDay now points just past the last day of the month. The remaining cells up to
			// 41 are numbered 1, 2, … for the next month.
			SetNextMonth(firstDay);	
			// This must come after the loops, because they reset every cell's colours.
			PaintSelectedDay();	
			SetTodaysDate();	
		}

		private void SetPreviousMonth(int day, DateTime previousMonth)
		{
			int count = DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month);
			for(;day>=0;day--)
			{
				this._daysOnCalendar[day].ForeColor = SystemColors.GrayText;
				_daysOnCalendar[day].Text = count.ToString();
				_daysOnCalendar[day].BackColor = SystemColors.ControlLightLight;
				count--;
			}
		}

		private void SetNextMonth(int day)
		{
			int count = 1;
			for(;day<42;day++)
			{
				_daysOnCalendar[day].Text = count.ToString();
				_daysOnCalendar[day].ForeColor = SystemColors.GrayText;
				_daysOnCalendar[day].BackColor = SystemColors.ControlLightLight;
				count++;
			}
		}
		
		private void PaintSelectedDay()
		{		
			_selectedDay.BackColor = SystemColors.ActiveCaption;
			_selectedDay.ForeColor = SystemColors.ActiveCaptionText;
		}

		private void SetTodaysDate()
		{
			// The trailing comma that GetMonth adds separates the month name from the year in the
			// header.
			_header.SetMonth(GetMonth(_selectionStart.Month));
			_header.SetYear(_selectionStart.Year.ToString());
		}

		private static string GetMonth(int month)
		{
			switch(month)
			{
				case(1):
					return RS.MONTH_JANUARY + ",";
				case(2):
					return RS.MONTH_FEBRUARY + ",";
				case(3):
					return RS.MONTH_MARCH + ",";
				case(4):
					return RS.MONTH_APRIL + ",";
				case(5):
					return RS.MONTH_MAY + ",";
				case(6):
					return RS.MONTH_JUNE + ",";
				case(7):
					return RS.MONTH_JULY + ",";
				case(8):
					return RS.MONTH_AUGUST + ",";
				case(9):
					return RS.MONTH_SEPTEMBER + ",";
				case(10):
					return RS.MONTH_OCTOBER + ",";
				case(11):
					return RS.MONTH_NOVEMBER + ",";
				case(12):
					return RS.MONTH_DECEMBER + ",";
				default:
					return "";
			}
		}

		private void _lblToday_Paint(object sender, PaintEventArgs e)
		{
			using(Pen pen = new Pen(Color.Red))
			{
				Graphics gr = e.Graphics;
				// This is one pixel short of the label's 26x15 size, because DrawRectangle
				// includes the right and bottom edges.
				gr.DrawRectangle(pen,new Rectangle(0,0,25,14));
			}
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Only a single left click closes the year editor. Double clicks and other buttons
			// leave it as it is.
			if (e.Button != MouseButtons.Left) 
			{ 
				return; 
			}
			
			if(e.Clicks>1)
			{
				return;
			}
			
			if(this._header.YearUpDown.Visible)
			{
				_header.Year.Visible=true;
				_header.YearUpDown.Visible=false;
				this.Focus();
			}
		}

		private void CalendarControl_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void _lblColorToday_MouseDown(object sender, MouseEventArgs e)
		{
			SetDate(DateTime.Now);
			OnDateSelected(new System.Windows.Forms.DateRangeEventArgs(this.SelectionStart, SelectionEnd));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="time"></param>
		public void SetDate(System.DateTime time)
		{
			if(time>=_minDate && time <= this._maxDate)
			{
				this._selectionStart = time;
				this._selectionEnd = time;
				this.OnDateChanged(new System.Windows.Forms.DateRangeEventArgs(_selectionStart, _selectionStart));
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public System.Windows.Forms.MonthCalendar.HitArea HitTest(System.Drawing.Point point)
		{
			// The bands follow the layout: the header down to y=30, the weekday headings at
			// 32..45, six 15-pixel rows from 46 to 135, and the today row below that.
			if(point.X>=0 && point.Y>=0)
			{
				if(point.X<this.Width && point.Y<this.Height)
				{
					if(point.Y<=30)
					{
						return System.Windows.Forms.MonthCalendar.HitArea.TitleBackground;
					}
					if(point.Y<=32)
					{
						return System.Windows.Forms.MonthCalendar.HitArea.CalendarBackground;
					}
					if(point.Y<=45)
					{
						return System.Windows.Forms.MonthCalendar.HitArea.DayOfWeek;
					}
					if(point.Y<=135)
					{
						return System.Windows.Forms.MonthCalendar.HitArea.Date;
					}
					return System.Windows.Forms.MonthCalendar.HitArea.TodayLink;
				}
			}
			return System.Windows.Forms.MonthCalendar.HitArea.Nowhere;
		}

		/// <summary>
		/// 
		/// </summary>
		public void DateWasSelected()
		{
			OnDateSelected(new System.Windows.Forms.DateRangeEventArgs(_selectionStart, _selectionEnd));
		}

		#region Overriden Events
		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			_header.Year.Visible=true;
			_header.YearUpDown.Visible=false;
			this.Focus();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			using(Pen pen = new Pen(Color.Black))
			{
				e.Graphics.DrawLine(pen, new Point(5, 45), new Point(178, 45));
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool IsInputKey(Keys keyData)
		{
			// Escape, Return and Tab count as input keys only while the control is visible, so
			// OnKeyDown receives them instead of the form's dialog handling.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Escape:
				case Keys.Return:
				case Keys.Tab:
					return this.Visible;
				case Keys.Left: 
				case Keys.Up: 
				case Keys.Right: 
				case Keys.Down: 
				case Keys.Delete:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// 
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return this.Size;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			DateTime d;
			switch (e.KeyCode)
			{
				case Keys.Right:
					d = this.SelectionStart.AddDays(1);
					break;
				case Keys.Left:
					d = this.SelectionStart.AddDays(-1);
					break;
				case Keys.Up:
					d = this.SelectionStart.AddDays(-7);
					break;
				case Keys.Down:
					d = this.SelectionStart.AddDays(7);
					break;
				case Keys.Home:
					// Subtracting Day-1 days reaches the 1st. For example, the 20th minus 19 days
					// gives the 1st.
					d = this.SelectionStart.Subtract(
						new System.TimeSpan((this.SelectionStart.Day - 1), 0, 0, 0));
					break;
				case Keys.End:
					// This adds the remaining days of the month. For example, the 10th of a 31-day
					// month plus 21 days gives the 31st.
					d = this.SelectionStart.AddDays(
						System.DateTime.DaysInMonth(this.SelectionStart.Year, this.SelectionStart.Month) - this.SelectionStart.Day);
					break;
				case Keys.PageUp:
					d = this.SelectionStart.AddMonths(-1);
					break;
				case Keys.PageDown:
					d = this.SelectionStart.AddMonths(1);
					break;
				case Keys.Enter:
					this.OnDateSelected(new System.Windows.Forms.DateRangeEventArgs(this.SelectionStart, this.SelectionEnd));
					return;
				case Keys.Escape:
					// Escape reports StartDate, not the date being browsed.
					this.OnDateSelected(new System.Windows.Forms.DateRangeEventArgs(StartDate, StartDate));
					return;
				// do not process this.
				case Keys.Space:
					return;
				default:
					return;
			}
			// The result is clamped here because SetDate would otherwise ignore an out-of-range
			// date, and the key would then have no effect.
			if (d < this.MinDate)
			{
				d = this.MinDate;
			}
			if (d > this.MaxDate)
			{
				d = this.MaxDate;
			}
			this.SetDate(d);
		}

#if false // Needs Core.UI.Extended.Popup, a class of 028 (above this part, and 028's has no ProcessResizing); without it the
		// calendar leaves resizing to its popup.
		/// <summary>
		/// 
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// The parent must be a Popup. Any other parent makes this cast throw on every message.
			// When the popup handles a message as resizing, the control does not process it.
			if(((Popup)Parent).ProcessResizing(ref m))
			{
				return;
			}
			base.WndProc (ref m);
		}
#endif

		#endregion

		#region Custom Events

		/// <summary>
		/// 
		/// </summary>
		/// <param name="drevent"></param>
		protected virtual void OnDateChanged(DateRangeEventArgs drevent)
		{
			if (this.DateChanged != null)
			{
				this.DateChanged(this, drevent);
			}

			// The grid is rebuilt after the handlers run, so it reflects any change a handler
			// makes to the selection.
			EditLabels(this.GetFirstDayOfMonth());
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="drevent"></param>
		protected virtual void OnDateSelected(DateRangeEventArgs drevent)
		{
			if (this.DateSelected != null)
			{
				this.DateSelected(this, drevent);
			}
		}


		#endregion


		/// <summary>
		/// 
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblSun = new System.Windows.Forms.Label();
			this._lblMon = new System.Windows.Forms.Label();
			this._lblTue = new System.Windows.Forms.Label();
			this._lblWed = new System.Windows.Forms.Label();
			this._lblThu = new System.Windows.Forms.Label();
			this._lblFri = new System.Windows.Forms.Label();
			this._lblSat = new System.Windows.Forms.Label();
			this._lblColorToday = new System.Windows.Forms.Label();
			this._lblToday = new System.Windows.Forms.Label();
			this._lblDateToday = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _lblSun
			// 
			this._lblSun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblSun.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblSun.Location = new System.Drawing.Point(0, 32);
			this._lblSun.Name = "_lblSun";
			this._lblSun.Size = new System.Drawing.Size(26, 13);
			this._lblSun.TabIndex = 1;
			this._lblSun.Text = "Sun";
			this._lblSun.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblMon
			// 
			this._lblMon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblMon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblMon.Location = new System.Drawing.Point(26, 32);
			this._lblMon.Name = "_lblMon";
			this._lblMon.Size = new System.Drawing.Size(26, 13);
			this._lblMon.TabIndex = 2;
			this._lblMon.Text = "Mon";
			this._lblMon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblTue
			// 
			this._lblTue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblTue.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblTue.Location = new System.Drawing.Point(52, 32);
			this._lblTue.Name = "_lblTue";
			this._lblTue.Size = new System.Drawing.Size(26, 13);
			this._lblTue.TabIndex = 3;
			this._lblTue.Text = "Tue";
			this._lblTue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblWed
			// 
			this._lblWed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblWed.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblWed.Location = new System.Drawing.Point(78, 32);
			this._lblWed.Name = "_lblWed";
			this._lblWed.Size = new System.Drawing.Size(27, 13);
			this._lblWed.TabIndex = 4;
			this._lblWed.Text = "Wed";
			this._lblWed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblThu
			// 
			this._lblThu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblThu.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblThu.Location = new System.Drawing.Point(104, 32);
			this._lblThu.Name = "_lblThu";
			this._lblThu.Size = new System.Drawing.Size(26, 13);
			this._lblThu.TabIndex = 5;
			this._lblThu.Text = "Thu";
			this._lblThu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblFri
			// 
			this._lblFri.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblFri.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblFri.Location = new System.Drawing.Point(130, 32);
			this._lblFri.Name = "_lblFri";
			this._lblFri.Size = new System.Drawing.Size(26, 13);
			this._lblFri.TabIndex = 6;
			this._lblFri.Text = "Fri";
			this._lblFri.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblSat
			// 
			this._lblSat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblSat.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this._lblSat.Location = new System.Drawing.Point(156, 32);
			this._lblSat.Name = "_lblSat";
			this._lblSat.Size = new System.Drawing.Size(26, 13);
			this._lblSat.TabIndex = 7;
			this._lblSat.Text = "Sat";
			this._lblSat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblColorToday
			// 
			this._lblColorToday.Location = new System.Drawing.Point(2, 137);
			this._lblColorToday.Name = "_lblColorToday";
			this._lblColorToday.Size = new System.Drawing.Size(26, 15);
			this._lblColorToday.TabIndex = 8;
			this._lblColorToday.MouseDown += new System.Windows.Forms.MouseEventHandler(this._lblColorToday_MouseDown);
			this._lblColorToday.Paint += new System.Windows.Forms.PaintEventHandler(this._lblToday_Paint);
			// 
			// _lblToday
			// 
			this._lblToday.AutoSize = true;
			this._lblToday.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblToday.Location = new System.Drawing.Point(34, 137);
			this._lblToday.Name = "_lblToday";
			this._lblToday.Size = new System.Drawing.Size(46, 13);
			this._lblToday.TabIndex = 9;
			this._lblToday.Text = "Today:";
			this._lblToday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._lblToday.MouseDown += new System.Windows.Forms.MouseEventHandler(this._lblColorToday_MouseDown);
			// 
			// _lblDateToday
			// 
			this._lblDateToday.AutoSize = true;
			this._lblDateToday.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblDateToday.Location = new System.Drawing.Point(78, 137);
			this._lblDateToday.Name = "_lblDateToday";
			this._lblDateToday.Size = new System.Drawing.Size(42, 13);
			this._lblDateToday.TabIndex = 10;
			this._lblDateToday.Text = "_____";
			this._lblDateToday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._lblDateToday.MouseDown += new System.Windows.Forms.MouseEventHandler(this._lblColorToday_MouseDown);
			// 
			// CalendarControl
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this._lblDateToday);
			this.Controls.Add(this._lblToday);
			this.Controls.Add(this._lblColorToday);
			this.Controls.Add(this._lblSat);
			this.Controls.Add(this._lblFri);
			this.Controls.Add(this._lblThu);
			this.Controls.Add(this._lblWed);
			this.Controls.Add(this._lblTue);
			this.Controls.Add(this._lblMon);
			this.Controls.Add(this._lblSun);
			this.Name = "CalendarControl";
			this.Size = new System.Drawing.Size(188, 157);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CalendarControl_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
