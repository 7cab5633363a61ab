/*
 * A WinForms panel serves as a calendar header, showing month and year labels centred between two
 * arrow buttons painted in OnPaint. Pressing an arrow raises the Next or Prev event once straight
 * away, then again on every timer tick until the mouse is released. Clicking the month opens a
 * twelve-item menu, and clicking the year shows a NumericUpDown. Both of these move the parent
 * CalendarControl's date through SetDate, by their difference from SelectionStart. SetMonth and
 * SetYear replace the label text and re-centre the labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Core.Data.Res;

namespace Core.UI
{
	public class Header : Panel
	{
		private Label _month = new Label();
		public Label Month
		{
			get { return _month; }
		}
		private Label _year = new Label();
		public Label Year
		{
			get { return _year; }
		}
		private NumericUpDown _yearUpDown;
		public NumericUpDown YearUpDown
		{
			get { return _yearUpDown; }
		}
		/// <summary>
		/// These hit areas, together with _prevRect, are set in PlaceLabels and tested in
		/// OnMouseDown.
		/// </summary>
		private Rectangle _nextRect;
		public Rectangle NextRect
		{
			get { return _nextRect; }
		}
		private Rectangle _prevRect;
		public Rectangle PrevRect
		{
			get { return _prevRect; }
		}
		/// <summary>
		/// These flags are read by the timer tick and by OnPaint, and OnMouseUp clears both.
		/// </summary>
		private bool _nextPressed;
		private bool _prevPressed;
		private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

		/// <summary>
		/// The menu items run January to December, so an item's Index equals its month number minus
		/// one.
		/// </summary>
		private ContextMenu _monthMenu;

		#region Boring Constructor

		public Header()
		{
			InitializeComponent();
		}

		#endregion

		#region Designer Generated Code

		private void InitializeComponent()
		{
			//Year label
			this._year.AutoSize = true;
			this._year.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
			((byte)(0)));
			this._year.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this._year.Location = new System.Drawing.Point(104, 10);
			this._year.Name = "_year";
			this._year.Size = new System.Drawing.Size(42, 13);
			this._year.TabIndex = 1;
			this._year.Text = "_____";
			this._year.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._year.Click += new EventHandler(_year_Click);

			//Month Label
			this._month.AutoSize = true;
			this._month.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
			((byte)(0)));
			this._month.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this._month.Location = new System.Drawing.Point(30, 10);
			this._month.Name = "_month";
			this._month.Size = new System.Drawing.Size(42, 13);
			this._month.TabIndex = 0;
			this._month.Text = "_____";
			this._month.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._month.MouseClick += new MouseEventHandler(_month_MouseClick);

			//Timer
			this._timer.Interval = 300;
			this._timer.Tick += new EventHandler(_timer_Tick);

			//Month menu
			this._monthMenu = new ContextMenu(LoadMonths());
			
			//Sizes labels correctly
			PlaceLabels();

			_yearUpDown = new NumericUpDown();
			_yearUpDown.Size = new Size(_year.Width + 10, _year.Height);
			_yearUpDown.ValueChanged += new EventHandler(_yearUpDown_ValueChanged);
			_yearUpDown.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._yearUpDown.Maximum = DateTime.MaxValue.Year;
			this._yearUpDown.Minimum = DateTime.MinValue.Year;
			this._yearUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._yearUpDown.Visible = false;
			

			//Adds the labels
			this.Controls.Add(this._month);
			this.Controls.Add(this._year);
			this.Controls.Add(_yearUpDown);

			//Size of the header
			this.Width = 182;
			this.Height = 30;
			this.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.Location = new System.Drawing.Point(2, 2);
			this.Visible = true;
		}

		/// <summary>
		/// The year step is the up-down value minus the year shown on the label; for example, label
		/// 2020 and value 2023 give AddYears(3). If the label text does not parse as a number,
		/// nothing happens. The parent is used as a CalendarControl.
		/// </summary>
		private void _yearUpDown_ValueChanged(object sender, EventArgs e)
		{
			NumericUpDown update = sender as NumericUpDown;
			if (this.Parent != null)
			{
				CalendarControl calendar = this.Parent as CalendarControl;
				int currentYear;
				if (Int32.TryParse(_year.Text, out currentYear))
					calendar.SetDate(calendar.SelectionStart.AddYears((int)update.Value - currentYear));
			}
		}

		/// <summary>
		/// Setting Value to the label's own year fires ValueChanged only with a difference of zero,
		/// so the date is unchanged. The up-down then takes the label's place.
		/// </summary>
		private void _year_Click(object sender, EventArgs e)
		{
			this._yearUpDown.Value = Convert.ToDecimal(this._year.Text);
			this._yearUpDown.Location = this._year.Location;
			this._year.Visible = false;
			this._yearUpDown.Visible = true;
			if (this.Parent != null)
			{
				this.Parent.Focus();
			}
		}

		private void _month_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// The click point is relative to the label, so the label and header offsets are
				// added to give parent coordinates. For example, (3,4) on a label at (60,8) in a
				// header at (2,2) becomes (65,14).
				this._monthMenu.Show(this.Parent, new Point(e.X + this._month.Location.X + this.Location.X, e.Y + this._month.Location.Y + this.Location.Y));
			}
		}

		#endregion

		#region Events for MouseClick on the buttons
		//Declaration
		internal event EventHandler NextMonthButtonClick;
		internal event EventHandler PrevMonthButtonClick;
		#endregion

		#region Timer Tick to stop
		/// <summary>
		/// Each tick repeats the event for whichever arrow is still held, every 300 ms.
		/// </summary>
		private void _timer_Tick(object sender, EventArgs e)
		{
			if (this._nextPressed)
			{
				if (NextMonthButtonClick != null)
					NextMonthButtonClick(this, new EventArgs());
			}
			if (this._prevPressed)
			{
				if (PrevMonthButtonClick != null)
					PrevMonthButtonClick(this, new EventArgs());
			}
		}
		#endregion

		#region load the month menu
		private MenuItem[] LoadMonths()
		{
			MenuItem[] months = new MenuItem[12];
			months[0] = new MenuItem(RS.MONTH_JANUARY);
			months[1] = new MenuItem(RS.MONTH_FEBRUARY);
			months[2] = new MenuItem(RS.MONTH_MARCH);
			months[3] = new MenuItem(RS.MONTH_APRIL);
			months[4] = new MenuItem(RS.MONTH_MAY);
			months[5] = new MenuItem(RS.MONTH_JUNE);
			months[6] = new MenuItem(RS.MONTH_JULY);
			months[7] = new MenuItem(RS.MONTH_AUGUST);
			months[8] = new MenuItem(RS.MONTH_SEPTEMBER);
			months[9] = new MenuItem(RS.MONTH_OCTOBER);
			months[10] = new MenuItem(RS.MONTH_NOVEMBER);
			months[11] = new MenuItem(RS.MONTH_DECEMBER);

			foreach (MenuItem menuItem in months)
			{
				menuItem.Click += new EventHandler(Header_Click);
			}
			return months;
		}

		private void Header_Click(object sender, EventArgs e)
		{
			UpdateCalendar(sender as MenuItem);
		}

		private void UpdateCalendar(MenuItem menuItem)
		{
			// Example: selection in March gives currentMonth 2; picking July (Index 6) gives
			// AddMonths(4), and picking January gives AddMonths(-2).
			Int32 diff = MonthDifference(menuItem.Index);
			CalendarControl calendar = this.Parent as CalendarControl;
			calendar.SetDate(calendar.SelectionStart.AddMonths(diff));
		}

		private Int32 MonthDifference(Int32 selectedMonth)
		{
			CalendarControl calendar = this.Parent as CalendarControl;
			Int32 currentMonth = calendar.SelectionStart.Month - 1;
			return selectedMonth - currentMonth;
		}

		#endregion

		#region helping methods

		private static void DrawButton(Graphics e, Rectangle rect, ScrollButton button, ScrollBarArrowButtonState state)
		{
			// Without visual styles, only LeftPressed is drawn as pushed, and every other state
			// draws as normal.
			if (!VisualStyleRenderer.IsSupported)
			{
				ButtonState bs = ButtonState.Normal;
				if (state == ScrollBarArrowButtonState.LeftPressed)
				{
					bs = ButtonState.Pushed;
				}
				ControlPaint.DrawScrollButton(e, rect, button, bs);
			}					
			else
			{
				ScrollBarRenderer.DrawArrowButton(e, rect, state);
			}  
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Places the navigation buttons and centres the month and year labels
		/// </summary>
		private void PlaceLabels()
		{
			//Place Buttons
			this._prevRect = new Rectangle(5, 5, 24, 20);
			// The arrow rectangles are fixed for the 182-pixel header width; the right arrow ends
			// at 153 + 24 = 177.
			this._nextRect = new Rectangle(153, 5, 24, 20);

            // Height is one pixel more than the label's preferred height, the same on every call.
            this._month.Height = 1 + this._month.PreferredHeight;
			// Vertical centring example: header height 30 and label height 14 give a top of 8.
			int height = (this.Height - this._month.Height) / 2;
			// Both labels are centred together with a 5-pixel gap. Example: width 182, month 50,
			// year 30 gives left = (182-50-30-5)/2 = 48, which puts the year at 48+50+5 = 103.
			int left = (this.Width - this._month.Width - this._year.Width - 5) / 2;

			this._month.Location = new Point(left, height);
			left += this._month.Width + 5;
			this._year.Location = new Point(left, height);
		}
		/// <summary>
		/// This method overrides the monthText with the passed parameter
		/// </summary>
		/// <param name="month"></param>
		public void SetMonth(String month)
		{
			// The label AutoSizes, so its width changes with the text and it must be re-centred.
			this._month.Text = month;
			PlaceLabels();
		}
		/// <summary>
		/// This method overrides the Year Text with the passed Year.
		/// </summary>
		/// <param name="year"></param>
		public void SetYear(String year)
		{
			this._year.Text = year;
			PlaceLabels();
		}
		#endregion

		#region Override methods
		/// <summary>
		/// Override for OnMouseDown
		/// For Next and Previous Button 
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Point p = new Point(e.X, e.Y);

			if (e.Button == MouseButtons.Left)
			{
				if (this._nextRect.Contains(p))
				{
					this._nextPressed = true;
					if (NextMonthButtonClick != null)
						NextMonthButtonClick(this, new EventArgs());                    
					// The first step fires on press, and the timer repeats it after each interval.
					this._timer.Start();
				}
				else if (this._prevRect.Contains(p))
				{
					this._prevPressed = true;
					if (PrevMonthButtonClick != null)
						PrevMonthButtonClick(this, new EventArgs());
					this._timer.Start();
				}
			}

			// The header repaints on every mouse down so that the pressed arrow is drawn at once.
			this.Invalidate();
		}
		/// <summary>
		/// Override for OnMouseUp
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Any button release clears both flags and stops the repetition.
			this._prevPressed = false;
			this._nextPressed = false;
			this.Invalidate();
			this._timer.Stop();
		}
		/// <summary>
		/// Override for OnPaint
		/// Pressed Button effects
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The unpressed arrows use literal rectangles equal to those set in PlaceLabels.
			base.OnPaint(e);

			//Paint Previous Button
			if (_prevPressed)
				DrawButton(e.Graphics, this._prevRect, ScrollButton.Left, ScrollBarArrowButtonState.LeftPressed);
			else
				DrawButton(e.Graphics, new Rectangle(5, 5, 24, 20), ScrollButton.Left, ScrollBarArrowButtonState.LeftNormal);

			//Paint Next Button
			if (_nextPressed)
				DrawButton(e.Graphics, this._nextRect, ScrollButton.Right, ScrollBarArrowButtonState.RightPressed);
			else
				DrawButton(e.Graphics, new Rectangle(153, 5, 24, 20), ScrollButton.Right, ScrollBarArrowButtonState.RightNormal);
		}
		#endregion
	}

}
