/*
 * Draws and lays out a month calendar popup for a date editor: a header with month and year
 * captions between arrow images, a row of weekday letters, a 6×7 grid of 42 day cells, and
 * optional Today and Clear buttons underneath. InitializeComponent builds the buttons and measures
 * text, then InternalLayoutChanged computes every rectangle, sizes the control and picks the first
 * visible date. OnPaint uses those rectangles to paint. The grid always starts in the month before
 * the displayed one, so the displayed month is taken as firstVisibleDate plus one month. Selection
 * is a grid index, currentDay, counted in days from firstVisibleDate.
 */
namespace DevExpress.XtraEditors.Controls {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Drawing;
    using System.Globalization;
    using DevExpress.Utils.Paint;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraEditors.Controls.Design;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.Persistent;

    public class DateDecorator : PopupBaseControl {
		/// <summary>
		/// Holds the popup's layout rectangles in client coordinates together with the shared text
		/// metrics used to size day cells; Clear empties every rectangle.
		/// </summary>
		protected class DateRects {
			internal Rectangle todayRect, clearRect;
			internal Rectangle daysRect, headerRect;
			internal Rectangle monthRect, yearRect;
			internal Rectangle monthRect_left, monthRect_right, 
				yearRect_left, yearRect_right;
			internal DateTextSizes textSizes;
			internal DateRects(DateTextSizes textSizes) {
				this.textSizes = textSizes;
				Clear();
			}
			public void Clear() {
				headerRect = daysRect = clearRect = todayRect = 
					monthRect = yearRect = monthRect_left = monthRect_right = 
					yearRect_left = yearRect_right = Rectangle.Empty;
			}
		}
		/// <summary>
		/// Calendar column 0 shows this weekday; InitializeComponent reads it again from the
		/// current culture.
		/// </summary>
		protected System.DayOfWeek firstDay = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
		/// <summary>
		/// Padding added to each day cell and extra space above the grid; the grid bitmap is drawn
		/// this many pixels above daysRect.Top.
		/// </summary>
		protected const int daysIndent = 3;
		protected DateRects dateRects;
		protected DateTime firstVisibleDate;
		protected Brush grayBrush;
		protected Size MaxDaySize;
		protected XtraButton clearButton, todayButton;
		protected DateTime dateValue;
		protected string[] weekDays;
		/// <summary>
		/// Grid index (0..41) of the selected date, counted in days from firstVisibleDate; a
		/// negative value means no cell is highlighted.
		/// </summary>
		protected int currentDay = 0;
		protected int monthTitleWidth = 0, yearTitleWidth = 0;
		protected Image leftArrow = null, rightArrow = null;

		protected DateDecorator(PopupBase be) : base(be) { }

		protected virtual void OnClickTodayButton() { }
		protected virtual void OnClickClearButton() { }

		//editor
		public virtual DateTime DateValue { 
			get { return dateValue; }
			set { 
				// The dateValue field is not changed here; in the shown code only UpdateDateValue
				// assigns it. The selected cell is measured against the current firstVisibleDate
				// without moving the grid.
				editor.EditValueCore = value;
				currentDay = GetDaysInterval(firstVisibleDate, value);
			} 
		}
		protected PersistentDateEdit Properties { 
			get { return editor.Properties as PersistentDateEdit; }
		}
		public virtual bool ShowToday {
			get { return Properties.ShowToday; }
		}
		public virtual bool ShowClear {
			get { return Properties.ShowClear; }
		}

		protected override void Dispose(bool disposing) {
			// Handlers are removed after base disposal, so both buttons must have been created by
			// InitializeComponent first.
			base.Dispose(disposing);
			if(disposing) {
				todayButton.Click -= new EventHandler(buttonsClick);
				clearButton.Click -= new EventHandler(buttonsClick);
			}
		}
		protected void buttonsClick(object sender, EventArgs e) {
			if(sender == todayButton) OnClickTodayButton();
			if(sender == clearButton) OnClickClearButton();
		}
		/// <summary>
		/// Builds both buttons, measures the widest month name and a four-digit year, fills the
		/// weekday letters, and reads the date value. No layout is computed here.
		/// </summary>
		protected override void InitializeComponent() {
			todayButton = new XtraButton();
			todayButton.AutoSize = false;
			todayButton.BackColor = Properties.Style.BackColor;
			todayButton.Click += new EventHandler(buttonsClick);
			todayButton.Text = Localizer.Active.GetLocalizedString(StringId.DateEditToday);
		
			clearButton = new XtraButton();
			clearButton.AutoSize = false;
			clearButton.BackColor = Properties.Style.BackColor;
			clearButton.Click += new EventHandler(buttonsClick);
			clearButton.Text = Localizer.Active.GetLocalizedString(StringId.DateEditClear);

			dateRects = new DateRects((editor as DateEdit).textSizes);
			grayBrush = new SolidBrush(SystemColors.GrayText);
			leftArrow = rightArrow = null;
			
			DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
			weekDays = new string[7];
			monthTitleWidth = yearTitleWidth = 0;
			using(Graphics graphics = this.CreateGraphics()) {
				for(int day = 1; day <= 12; day++) {
					string s = new DateTime(2001, day, 1).ToString("MMMM", Properties.DefaultFormat);
					SizeF size = Properties.Style.CalcTextSize(graphics, s, 0);
					int currentWidth = Convert.ToInt32(size.Width);
					if(currentWidth > monthTitleWidth) 
						monthTitleWidth = currentWidth;
				}
				monthTitleWidth += 4;
				SizeF sizeF = Properties.Style.CalcTextSize(graphics, "3333", 0);
				yearTitleWidth = Convert.ToInt32(sizeF.Width) + 4;
				if(dateRects.textSizes.textHeight == 0) dateRects.textSizes.Recalc(graphics, Properties.Style);
			}
			firstDay = info.FirstDayOfWeek;
			for(int day = 0, fd = (int)firstDay; day < 7; day ++, fd ++) 
				weekDays[day] = info.AbbreviatedDayNames[fd % 7].Substring(0, 1);

			UpdateDateValue(false);
			Controls.AddRange(new Control[]{clearButton, todayButton});
			base.InitializeComponent();
		}
		/// <summary>
		/// The whole client area is painted in OnPaint, so the default background fill is skipped.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {
			// do nothing
		}
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;

			base.OnPaint(e);
			
			XPaint.Graphics.BeginPaint(g);

			try {
				// The header and the day-grid strip are removed from the fill region, so the back
				// brush paints only the remaining client area. The strip is enlarged by daysIndent
				// above and 1 pixel below to match the bitmap that DrawDaysRect copies there.
				using(Region clientRgn = new Region(DrawBorder(g))) {
					clientRgn.Xor(dateRects.headerRect);
					clientRgn.Xor(new Rectangle(dateRects.daysRect.Left, dateRects.daysRect.Top - daysIndent, 
						dateRects.daysRect.Width, dateRects.daysRect.Height + daysIndent + 1));
					e.Graphics.FillRegion(Properties.Style.BackBrush, clientRgn);
				}

				StringFormat sf = new StringFormat();
				sf.FormatFlags = StringFormatFlags.NoWrap;
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;

				DrawHeaderButton(g, sf);
				DrawWeekDays(g, new Point(dateRects.daysRect.Left, dateRects.headerRect.Bottom), sf);
				DrawDaysRect(g, sf);
			} finally {
				XPaint.Graphics.EndPaint(g);
			}
		}
		protected void DrawHeaderButton(Graphics g, StringFormat sf) {
			g.FillRectangle(SystemBrushes.Control, dateRects.headerRect);
			// The arrow bitmaps are drawn from (1,1), which drops their first row and column.
			Rectangle sourceRect = new Rectangle(1, 1, dateRects.monthRect_left.Width, dateRects.monthRect_left.Height);
			g.DrawImage(leftArrow, dateRects.monthRect_left, sourceRect, GraphicsUnit.Pixel);
			g.DrawImage(rightArrow, dateRects.monthRect_right, sourceRect, GraphicsUnit.Pixel);
			g.DrawImage(leftArrow, dateRects.yearRect_left, sourceRect, GraphicsUnit.Pixel);
			g.DrawImage(rightArrow, dateRects.yearRect_right, sourceRect, GraphicsUnit.Pixel);
			string monthCaption = firstVisibleDate.AddMonths(1).ToString("MMMM", Properties.DefaultFormat);
			string yearCaption = firstVisibleDate.AddMonths(1).Year.ToString();
			g.DrawString(yearCaption, Properties.Style.Font, Properties.Style.ForeBrush, dateRects.yearRect, sf);
			StringFormat sf1 = new StringFormat(sf);
			sf1.FormatFlags |= StringFormatFlags.NoWrap;
			// The month caption can be narrowed by CalcHeaderLayout, so long names are trimmed
			// with an ellipsis.
			sf1.Trimming = StringTrimming.EllipsisCharacter;
			g.DrawString(monthCaption, Properties.Style.Font, Properties.Style.ForeBrush, dateRects.monthRect, sf1);
			ControlPaint.DrawBorder3D(g, dateRects.headerRect, Border3DStyle.RaisedOuter);
		}
		/// <summary>
		/// Renders the grid into an offscreen bitmap whose origin is daysIndent pixels above
		/// daysRect. Each of the 42 cells shows firstVisibleDate + row*7 + column, and days outside
		/// the displayed month are gray. Selection and the today frame are then drawn onto the
		/// bitmap, and the bitmap is copied to the control in one call.
		/// </summary>
		protected void DrawDaysRect(Graphics gg, StringFormat sf) {
			bool inCurrentMonth = true;
			string caption = string.Empty;
			int daysRectWidth = MaxDaySize.Width;
			int daysRectHeight = MaxDaySize.Height;
			int currentMonth = firstVisibleDate.AddMonths(1).Month;
					
			Rectangle daysRect = new Rectangle(0, 0, dateRects.daysRect.Width, dateRects.daysRect.Height + daysIndent + 1);
			Image backImage = new Bitmap(daysRect.Width, daysRect.Height);
			Graphics g = Graphics.FromImage(backImage);
			g.FillRectangle(Properties.Style.BackBrush, daysRect);
			try {
				for(int row = 0, y = daysIndent; row < 6; row ++) {
					for(int day = 0, x = daysRect.Left; day < 7; day++) {
						Rectangle r = new Rectangle(x, y, daysRectWidth, daysRectHeight);
						DateTime currentDateTime = firstVisibleDate.AddDays(row * 7 + day);
						caption = currentDateTime.Day.ToString();
						inCurrentMonth = (currentDateTime.Month == currentMonth);
						g.DrawString(caption, Properties.Style.Font, inCurrentMonth ? Properties.Style.ForeBrush : grayBrush, r, sf);
						x += daysRectWidth;
					}
					y += daysRectHeight;
				}
			} catch {}
			g.DrawLine(SystemPens.ControlDark, 0, 0, daysRect.Width, 0); 
			g.DrawLine(SystemPens.ControlDark, 0, daysRect.Bottom - 1, daysRect.Width, daysRect.Bottom - 1); 
			DrawCurrentSelection(g, sf);
			DrawTodayFrame(g);
			daysRect.Location = new Point(dateRects.daysRect.Left, dateRects.daysRect.Top - daysIndent);
			gg.DrawImageUnscaled(backImage, daysRect.Location);
			g.Dispose();
			backImage.Dispose();
		}
		/// <summary>
		/// Draws one weekday letter per column, starting at firstDay, using the same cell width as
		/// the grid so the letters line up with the day columns.
		/// </summary>
		protected void DrawWeekDays(Graphics g, Point fromWhere, StringFormat sf) {
			Size dateSize = MaxDaySize;
			for(int day = 0; day < 7; day++) {
				Rectangle dayRect = new Rectangle(fromWhere.X + day * dateSize.Width, fromWhere.Y, dateSize.Width, dateSize.Height);
				g.DrawString(weekDays[day], Properties.Style.Font, Properties.Style.ForeBrush, dayRect, sf);
			}
		}
		/// <summary>
		/// An empty rectangle draws nothing. A pressed button gets a sunken border and its text is
		/// shifted by one pixel.
		/// </summary>
		protected void DrawButton(Graphics g, Rectangle r, string caption, bool pressed, StringFormat sf) {
			if(r.IsEmpty) return;
			Rectangle textRect = r;
			Border3DStyle bs;
			if(pressed) {
				bs = Border3DStyle.Sunken;
				textRect.Offset(1, 1);
			} else
				bs = Border3DStyle.Flat;

			g.FillRectangle(SystemBrushes.Control, r);
			ControlPaint.DrawBorder3D(g, r, bs);

			Properties.Style.DrawString(g, caption, textRect, sf);
		}
		protected void DrawCurrentSelection(Graphics g, StringFormat sf) {
			if(currentDay < 0) return;
			Rectangle clientCurrentDayRect = GetDayRectByIndex(currentDay);
			// Turns the client-coordinate cell into bitmap coordinates by subtracting the grid
			// origin and adding back the daysIndent strip.
			clientCurrentDayRect.Offset(-dateRects.daysRect.Left, -dateRects.daysRect.Top + daysIndent);
			g.FillRectangle(SystemBrushes.Highlight, clientCurrentDayRect);
			g.DrawString(firstVisibleDate.AddDays(currentDay).Day.ToString(),  
				Properties.Style.Font, SystemBrushes.HighlightText, clientCurrentDayRect, sf);
		}
		protected void DrawTodayFrame(Graphics g) {
			// A frame is drawn only when today is one of the 42 visible cells, that is, in the
			// range [firstVisibleDate, firstVisibleDate + 42).
			if(firstVisibleDate <= DateTime.Today && firstVisibleDate.AddDays(42) > DateTime.Today) {
				int interval = GetDaysInterval(firstVisibleDate, DateTime.Today);
				Rectangle todayRect = GetDayRectByIndex(interval);
				todayRect.Offset(-dateRects.daysRect.Left, - dateRects.daysRect.Top + daysIndent);
				g.DrawRectangle(Pens.Red, todayRect);
			}
		}
		/// <summary>
		/// Steps back from dt to the previous occurrence of firstDay, or back a full week when dt
		/// falls on firstDay. Because dt is a month's first day, the result always lies in the
		/// previous month. Example: firstDay Sunday (0) and the 1st on a Wednesday (3) give
		/// (7+3-0)%7 = 3, so the grid starts on the last Sunday of the previous month.
		/// </summary>
		protected DateTime CalcFirstVisibleDate(DateTime dt) {
			int indent  = (dt.DayOfWeek == firstDay) ? 7 : (7 + (int)dt.DayOfWeek - (int)firstDay) % 7;
			try {
				return dt.AddDays(-indent); 
			} catch {
				// If AddDays leaves the DateTime range, the current first visible date is kept.
				return FirstVisibleDate;
			}
		}
		protected void UpdateDateValue(bool recalc) {
			DateTime newDateValue = (editor as DateEdit).GetPopupDateValue();
			// MinValue means the editor holds no date, so the calendar opens on today.
			if(newDateValue == DateTime.MinValue) newDateValue = DateTime.Today;
			dateValue = newDateValue;
			if(recalc) LayoutChanged();
		}
		protected virtual void InternalLayoutChanged() {
			// A cell is the measured widest day number and the text height, each plus daysIndent.
			MaxDaySize = new Size(dateRects.textSizes.dateWidth + daysIndent, dateRects.textSizes.textHeight + daysIndent);
			
			//calc default size
			float needWidth = BorderWidth * 2 + MaxDaySize.Width * 8;
			CalcHeaderLayout(dateRects.textSizes.textHeight);
			CalcDaysLayout();
			// The buttons sit below the grid, so the headers and days must be laid out first; the
			// height returned is the bottom of the last button row.
			float needHeight = CalcButtonsLayout(needWidth) + BorderWidth;

			//resize
			if(needWidth != this.Width || needHeight != this.Height)
				this.Size = new Size((int)needWidth, (int)needHeight);

			// recalc coords
			FirstVisibleDate = CalcFirstVisibleDate(new DateTime(DateValue.Year, DateValue.Month, 1));
			currentDay = GetDaysInterval(firstVisibleDate, DateValue);
		}
		/// <summary>
		/// The arrow bitmaps are square and one pixel taller than the header. Month controls sit at
		/// the left and year controls at the right. Neighbours overlap by indent (a third of the
		/// header height, e.g. 21 → 7) to tighten spacing.
		/// </summary>
		protected virtual void CalcHeaderLayout(int textHeight) {
			dateRects.headerRect = new Rectangle(BorderWidth, BorderWidth, 
				this.Width - BorderWidth * 2, textHeight + BorderWidth * 2);
			leftArrow = new Bitmap(dateRects.headerRect.Height + 1, dateRects.headerRect.Height + 1);
			ControlPaint.DrawScrollButton(Graphics.FromImage(leftArrow), 0, 0, leftArrow.Width + 1, leftArrow.Height + 1, 
				ScrollButton.Left, ButtonState.Flat);
			rightArrow = new Bitmap(dateRects.headerRect.Height + 1, dateRects.headerRect.Height + 1);
			ControlPaint.DrawScrollButton(Graphics.FromImage(rightArrow), 0, 0, rightArrow.Width + 1, rightArrow.Height + 1, 
				ScrollButton.Right, ButtonState.Flat);

			int indent = (dateRects.headerRect.Height / 3);
			dateRects.monthRect_left = dateRects.headerRect;
			dateRects.monthRect_left.Width = dateRects.monthRect_left.Height;
			dateRects.monthRect_left.X += indent;

			dateRects.monthRect = new Rectangle(dateRects.monthRect_left.Right - indent, 
				dateRects.monthRect_left.Top, monthTitleWidth, dateRects.monthRect_left.Height);
			dateRects.monthRect_right = 
				dateRects.monthRect_left;

			dateRects.yearRect_left = 
				dateRects.monthRect_left;
			// Places the year group against the header's right edge: two arrow widths plus the
			// year text, shifted right by indent.
			dateRects.yearRect_left.X = dateRects.headerRect.Right - 2 * dateRects.yearRect_left.Height - yearTitleWidth + indent;
			dateRects.yearRect = new Rectangle(dateRects.yearRect_left.Right - indent, dateRects.yearRect_left.Top, yearTitleWidth, 
				dateRects.yearRect_left.Height);
			dateRects.yearRect_right = 
				dateRects.yearRect_left;
			dateRects.yearRect_right.X = dateRects.yearRect.Right - indent;
			// The month's right arrow follows the caption, but never further right than just
			// before the year's left arrow.
			dateRects.monthRect_right.X = Math.Min(dateRects.monthRect.Right - indent, 
				dateRects.yearRect_left.Left - dateRects.monthRect_right.Width);

			// If the month caption now runs under its right arrow, it is shortened by the overlap.
			if(dateRects.monthRect.Right > dateRects.monthRect_right.Left + indent)
				dateRects.monthRect.Width -= dateRects.monthRect.Right - dateRects.monthRect_right.Left - indent;
		}
		protected virtual void CalcDaysLayout() {
			// The grid is centred horizontally and starts below the header plus one cell row for
			// the weekday letters and daysIndent. It is seven cells wide plus one pixel and six
			// rows tall.
			dateRects.daysRect = new Rectangle((Width - MaxDaySize.Width * 7) / 2, BorderWidth + dateRects.headerRect.Height + MaxDaySize.Height + daysIndent, MaxDaySize.Width * 7 + 1, MaxDaySize.Height * 6);
		}

		/// <summary>
		/// Both buttons take the larger width and height of the two. The free width is split into 3
		/// gaps when both are shown, otherwise into 2. Example: w = 200 with 60-pixel buttons gives
		/// (200-120)/3 = 26, so Today sits at x 26 and Clear at 200-26-60 = 114 on the same row.
		/// Returns the y below the buttons plus vStep, or daysRect.Bottom + 6 when neither is
		/// shown.
		/// </summary>
		protected virtual int CalcButtonsLayout(float w) {
			Size todaySize = todayButton.GetMinSize();
			Size clearSize = clearButton.GetMinSize();
			Size buttonSize = new Size(Math.Max(todaySize.Width, clearSize.Width), Math.Max(todaySize.Height, clearSize.Height));
			int hStep = Math.Max(0, (int)(w - buttonSize.Width * ((ShowToday ? 1 : 0) + (ShowClear ? 1 : 0))) / ((ShowToday && ShowClear) ? 3 : 2));
			int vStep = 6;

			int nextTop = dateRects.daysRect.Bottom + vStep;
			dateRects.todayRect = dateRects.clearRect = Rectangle.Empty;
			if(ShowToday) {
				dateRects.todayRect = new Rectangle(new Point(hStep, nextTop), buttonSize);
				nextTop += dateRects.todayRect.Height + vStep;
				todayButton.Bounds = dateRects.todayRect;
				todayButton.Visible = true;
			} else 
				todayButton.Visible = false;
			if(ShowClear) {
				// With Today shown, Clear reuses Today's top so both share one row, and nextTop is
				// not advanced again.
				dateRects.clearRect = new Rectangle(new Point((int)w - hStep - buttonSize.Width, ShowToday ? nextTop - dateRects.todayRect.Height - vStep : nextTop), buttonSize);
				if(!ShowToday) nextTop += dateRects.clearRect.Height + vStep;
				clearButton.Bounds = dateRects.clearRect;
				clearButton.Visible = true;
			} else 
				clearButton.Visible = false;
			return nextTop;
		}
		/// <summary>
		/// Exceptions from the layout pass are swallowed, and the control is repainted in either
		/// case.
		/// </summary>
		protected virtual void LayoutChanged() {
			try{
			InternalLayoutChanged();
			} catch {}
			this.Invalidate();
		}

		protected int GetDaysInterval(DateTime dtBegin, DateTime dtEnd) {
			return (dtEnd - dtBegin).Days;
		}
		protected Rectangle GetDayRectByIndex(int index) {
			if(index < 0)  return Rectangle.Empty;
			// The column is index modulo 7 and the row is index / 7. Example: index 10 is column
			// 3, row 1.
			int x = dateRects.daysRect.Left + (index - ((index / 7) * 7)) * MaxDaySize.Width;
			int y = dateRects.daysRect.Top + (index / 7) * MaxDaySize.Height;
			return new Rectangle(x, y, MaxDaySize.Width, MaxDaySize.Height);
		}
		protected Size DayCellSize { get { return MaxDaySize; } }

		protected int CurrentDayCell { 
			get { return currentDay; }
			// Repaints only the old and new cells, and Update paints them at once rather than
			// waiting for the message queue.
			set {
				if(currentDay != value) {
					Invalidate(GetDayRectByIndex(currentDay));
					AssignNewCurrentDay(value);
					Invalidate(GetDayRectByIndex(currentDay));
					Update();
				}
			}
		}
		/// <summary>
		/// An index in 0..41 just moves the selection. An index outside that range pages the grid
		/// back or forward one month and then expresses the same date relative to the new
		/// firstVisibleDate.
		/// </summary>
		protected virtual void AssignNewCurrentDay(int newIndex) {
			if(newIndex  >= 0 && newIndex < 42) {
				currentDay = newIndex;
			} else if(newIndex < 0) {
				DateTime dt = FirstVisibleDate;
				FirstVisibleDate = CalcFirstVisibleDate(new DateTime(dt.Year, dt.Month, 1));
				// This reduces to newIndex + (old first − new first) days. Example: newIndex -1
				// with the new grid starting 35 days earlier gives 34.
				currentDay = 42 + newIndex - GetDaysInterval(dt, FirstVisibleDate.AddDays(42));
			} else if(newIndex > 0) {
				// Only the year and month of this value are used; it names the month after the
				// displayed one.
				DateTime dtSecondMonth = FirstVisibleDate.AddMonths(2); // first day of 2 month after firstVisibleMonth
				DateTime dtLast = FirstVisibleDate.AddDays(41); 
				FirstVisibleDate = CalcFirstVisibleDate(new DateTime(dtSecondMonth.Year, dtSecondMonth.Month, 1));
				// This reduces to newIndex + (old first − new first) days. Example: newIndex 42
				// with the old last cell 6 days after the new first gives 7.
				currentDay = newIndex - 41 + GetDaysInterval(FirstVisibleDate, dtLast);
			}
		}
		protected DateTime FirstVisibleDate {
			get { return firstVisibleDate; }
			set { 
				// Only an actual change repaints the header and grid.
				if(firstVisibleDate != value)  {
					firstVisibleDate = value;
					Invalidate(dateRects.headerRect);
					Invalidate(dateRects.daysRect);
				}
			}
		}
		protected DateTime MonthBeginning {
			get { 
				DateTime monthYear = firstVisibleDate.AddMonths(1);
				// Subtracting Day−1 days gives the first day of the displayed month.
				return monthYear.AddDays(1 - monthYear.Day);
			}
		}
    }
}
