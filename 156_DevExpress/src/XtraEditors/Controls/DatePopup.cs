/*
 * A calendar popup that turns mouse, wheel and keyboard input into moves of the highlighted day,
 * month or year, and writes the chosen date back to the editor. GetMouseHitTest maps a point to
 * the header arrows, the month caption, the day grid, or the today and clear areas. The mouse
 * handlers keep two results: the hit at press time, which decides how move, release and timer
 * ticks act, and the latest hit under the pointer. The highlighted date is read as
 * FirstVisibleDate plus CurrentDayCell days. MoveMonth, MoveYear and the month menu all go through
 * SetDate, which recomputes both values together.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	public class DatePopup : DateDecorator {
		/// <summary>
		/// Both start as the same HitTestInfo instance, so Clear on one clears the other until a
		/// hit test reassigns either field.
		/// </summary>
		protected HitTestInfo mouseDownHitTest, mouseHitTest;
		/// <summary>
		/// Repeats month or year stepping every 200 ms while an arrow is held down; a press starts
		/// it and a left-button release stops it.
		/// </summary>
		protected Timer mouseTimer;
		protected ContextMenu monthMenu;

		public DatePopup(PopupBase be) : base(be) {
		}
		
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if(disposing) {
				// Stops the timer so that no Tick reaches the disposed popup.
				mouseTimer.Enabled = false;
			}
		}

		protected override void InitializeComponent() {
			base.InitializeComponent();
			mouseDownHitTest = mouseHitTest = new HitTestInfo();
			mouseTimer = new Timer();
			mouseTimer.Interval = 200;
			mouseTimer.Tick += new EventHandler(OnTickTimer);
			mouseTimer.Enabled = false;
			CreateMonthMenu();
		}

		protected virtual void CreateMonthMenu() {
			monthMenu = new ContextMenu();
			for(int i = 1; i < 13; i ++) {
				// Year 1 only supplies a date for the culture's month names; items 0 to 11 stand
				// for months 1 to 12, which MonthMenuItemClick relies on.
				monthMenu.MenuItems.Add(new DateTime(1, i, 1).ToString("MMMM"), new EventHandler(MonthMenuItemClick));
			}
		}


		protected override void OnResize(EventArgs e) {
			base.OnResize (e);
			if(editor != null) {
				LayoutChanged();
			}
		}

		protected virtual HitTestInfo GetMouseHitTest(Point pt) {
			HitTestInfo res = new HitTestInfo();
			// The header is tested first, and inside it the four arrows win over the month
			// caption; a header point outside all of them returns Header.
			if(dateRects.headerRect.Contains(pt)) {
				res.HitTest = DateHitTest.Header;
				res.Rect = dateRects.headerRect;
				if(dateRects.monthRect_left.Contains(pt)) {
					res.HitTest = DateHitTest.PrevMonth;
					res.Rect = dateRects.monthRect_left;
					return res;
				}
				if(dateRects.monthRect_right.Contains(pt)) {
					res.HitTest = DateHitTest.NextMonth;
					res.Rect = dateRects.monthRect_right;
					return res;
				}
				if(dateRects.yearRect_left.Contains(pt)) {
					res.HitTest = DateHitTest.PrevYear;
					res.Rect = dateRects.yearRect_left;
					return res;
				}
				if(dateRects.yearRect_right.Contains(pt)) {
					res.HitTest = DateHitTest.NextYear;
					res.Rect = dateRects.yearRect_right;
					return res;
				}
				if(dateRects.monthRect.Contains(pt)) {
					res.HitTest = DateHitTest.Month;
					res.Rect = dateRects.monthRect;
					return res;
				}
				return res;
			}
			if(dateRects.daysRect.Contains(pt)) {
				res.HitTest = DateHitTest.Day;
				// Example: with 20x16 cells, a point 45 px right and 35 px below the grid's corner
				// gives column 2, row 2 and DayIndex 16.
				int rowIndex = (pt.Y - dateRects.daysRect.Top) / DayCellSize.Height;
				int colIndex = (pt.X - dateRects.daysRect.Left) / DayCellSize.Width;
				// The cell rectangle is built from the grid offsets alone, without adding
				// daysRect's position.
				res.Rect = new Rectangle(colIndex * DayCellSize.Width, 
					rowIndex * DayCellSize.Height, 
					DayCellSize.Width,
					DayCellSize.Height);
				res.DayIndex = rowIndex * 7 + colIndex;
				// This probes whether the cell's date is within the DateTime range; if it
				// overflows, the hit becomes None but keeps its DayIndex.
				try {
					FirstVisibleDate.AddDays(res.DayIndex);
				}
				catch {
					res.HitTest = DateHitTest.None;
				}
				return res;
			}
			if(dateRects.todayRect.Contains(pt)) {
				res.HitTest = DateHitTest.Today;
				res.Rect = dateRects.todayRect;
				return res;
			}
			if(dateRects.clearRect.Contains(pt)) {
				res.HitTest = DateHitTest.Clear;
				res.Rect = dateRects.clearRect;
				return res;
			}
			return res;
		}

		
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown (e);
			mouseDownHitTest = GetMouseHitTest(new Point(e.X, e.Y));
			// The month menu opens for any button, directly under the month caption; only the left
			// button goes on to the cases below.
			if(mouseDownHitTest.HitTest == DateHitTest.Month) {
				monthMenu.Show(this, new Point(mouseDownHitTest.Rect.Left, mouseDownHitTest.Rect.Bottom));
				return;
			}
			if((e.Button & MouseButtons.Left) == 0 ) return;
			mouseHitTest = mouseDownHitTest;
			// A day press only highlights the cell; the date is committed on release. An arrow
			// press steps once now, and the timer repeats the step.
			if(mouseHitTest.HitTest == DateHitTest.Day) {
				CurrentDayCell = mouseHitTest.DayIndex;
				return;
			}
			if(mouseDownHitTest.HitTest == DateHitTest.PrevMonth) {
				MoveMonth(false);
				mouseTimer.Enabled = true;
				return;
			}
			if(mouseDownHitTest.HitTest == DateHitTest.NextMonth) {
				MoveMonth(true);
				mouseTimer.Enabled = true;
				return;
			}
			if(mouseDownHitTest.HitTest == DateHitTest.PrevYear) {
				MoveYear(false);
				mouseTimer.Enabled = true;
				return;
			}
			if(mouseDownHitTest.HitTest == DateHitTest.NextYear) {
				MoveYear(true);
				mouseTimer.Enabled = true;
				return;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove (e);
			if((e.Button & MouseButtons.Left) == 0 ) return;
			mouseHitTest = GetMouseHitTest(new Point(e.X, e.Y));
			// While dragging from a day, the highlight follows the pointer; off the grid, DayIndex
			// is -1, so it falls back to the pressed cell.
			if(mouseDownHitTest.HitTest == DateHitTest.Day) {
				CurrentDayCell = mouseHitTest.DayIndex < 0 ? mouseDownHitTest.DayIndex : mouseHitTest.DayIndex;
				return;
			}
		}

		

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp (e);
			if((e.Button & MouseButtons.Left) == 0 ) return;
			if(mouseTimer.Enabled) mouseTimer.Enabled = false;
			mouseHitTest = GetMouseHitTest(new Point(e.X, e.Y));
			// A date is committed only if both press and release land on day cells; otherwise the
			// highlight returns to the pressed cell.
			if(mouseDownHitTest.HitTest == DateHitTest.Day) {
				if(mouseHitTest.HitTest == DateHitTest.Day) {
					CurrentDayCell = mouseHitTest.DayIndex;
					OnInputDayCell();
				} else CurrentDayCell = mouseDownHitTest.DayIndex;
			}
			// Clearing the press hit makes later ticks and drags act as if no button were down.
			mouseDownHitTest.Clear();
		}

		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel (e);
			// Wheel up moves back one day, wheel down forward one.
			if(e.Delta > 0) CurrentDayCell --;
			else CurrentDayCell ++;
		}

		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave (e);
			// Leaving the control pauses timer repeats, because a tick only steps while the
			// current hit equals the pressed one.
			mouseHitTest.Clear();
		}

		protected override bool IsInputKey(Keys keyData) {
			// Arrows and Return are claimed as input keys so they reach OnKeyDown instead of
			// moving focus.
			switch(keyData) {
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Return:
					return true;
			}	
			return base.IsInputKey (keyData);
		}
		public override void RaiseKeyDown(KeyEventArgs e) {
			OnKeyDown(e);
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			// Every key counts as handled unless it falls to the default branch.
			e.Handled = true;
			switch(e.KeyCode) {
				// A grid row holds 7 days, so Up and Down move one week.
				case Keys.Up: CurrentDayCell -= 7; break;
				case Keys.Down: CurrentDayCell += 7; break;
				case Keys.Left: 
					// Ctrl wins over Shift: Ctrl steps a month, Shift a year, and a plain arrow
					// steps a day.
					if(e.Control) MoveMonth(false);
					else
						if(e.Shift) MoveYear(false);
					else 
						CurrentDayCell -= 1; 
					break;
				case Keys.Right: 
					if(e.Control) MoveMonth(true);
					else 
						if(e.Shift) MoveYear(true);
					else 
						CurrentDayCell += 1; 
					break;
				// Home and End jump to the row's first and last cell: from cell 17, Home gives 14
				// and End gives 20.
				case Keys.Home: CurrentDayCell = (CurrentDayCell / 7) * 7; break;
				case Keys.End: CurrentDayCell = (CurrentDayCell / 7) * 7 + 6; break;
				case Keys.Prior:
					// Page Up rebuilds the grid for the month that holds FirstVisibleDate and
					// keeps the same date highlighted, as long as the date stays within that
					// grid's 42 cells. Otherwise the highlight moves back by one month's span of
					// days. Out-of-range dates end the step in the catch.
					try {
						DateTime curDate = FirstVisibleDate.AddDays(CurrentDayCell);
						DateTime newDate = CalcFirstVisibleDate(FirstVisibleDate.AddDays(1 - FirstVisibleDate.Day));
						if(GetDaysInterval(newDate, curDate) < 42) {
							FirstVisibleDate = newDate;
							CurrentDayCell = GetDaysInterval(newDate, curDate);
							return;
						}
						CurrentDayCell -= GetDaysInterval(curDate.AddMonths(-1), curDate);
					}
					catch {}
					break;
				case Keys.Next:
					// Page Down takes the grid start for the month two months after
					// FirstVisibleDate. If the highlighted date is on or after that start, the
					// grid moves there and the date stays the same; otherwise the highlight moves
					// forward by one month's span of days.
					try {
						DateTime curDate = FirstVisibleDate.AddDays(CurrentDayCell);
						DateTime newDate = CalcFirstVisibleDate(FirstVisibleDate.AddMonths(2).AddDays(1 - FirstVisibleDate.AddMonths(2).Day));
						if(curDate >= newDate) {
							FirstVisibleDate = newDate;
							CurrentDayCell = GetDaysInterval(newDate, curDate);
							return;
						}
						CurrentDayCell += GetDaysInterval(curDate, curDate.AddMonths(1));
					}
					catch {}
					break;
				// Escape closes without committing; the today and day-input paths pass true.
				case Keys.Escape: RaiseCloseUp(false); break;
				default: e.Handled = false; break;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e) {
			// Return reaches the default branch of OnKeyDown, so the date is committed here on the
			// carriage-return character.
			if(e.KeyChar == '\r') OnInputDayCell();
			base.OnKeyPress (e);
		}

		public override void ShowPopup() {
			UpdateDateValue(true);
			base.ShowPopup ();
		}

		protected virtual void MoveMonth(bool forward) {
			DateTime oldDate, newDate;
			try {
				oldDate = FirstVisibleDate.AddDays(CurrentDayCell);
				// Steps by a month only when the highlighted date lies in the shown month.
				// Example: with MonthBeginning on Mar 1, Mar 31 going forward becomes Apr 30
				// (AddMonths clamps the day). Apr 2 in the trailing cells stays Apr 2, and SetDate
				// rebuilds the grid around April.
				if(forward && oldDate < MonthBeginning.AddMonths(1) || !forward && oldDate >= MonthBeginning)
					newDate = oldDate.AddMonths(forward ? 1 : -1);
				else
					newDate = oldDate;
			}
			catch {
				// A date outside the DateTime range leaves the view unchanged.
				return;
			}
			SetDate(newDate);
		}

		protected virtual void MoveYear(bool forward) {
			DateTime oldDate, newDate;
			try {
				oldDate = FirstVisibleDate.AddDays(CurrentDayCell);
				// AddYears clamps Feb 29 to Feb 28 in a non-leap year.
				newDate = oldDate.AddYears(forward ? 1 : -1);
			}
			catch {
				return;
			}
			SetDate(newDate);
		}

		private void SetDate(DateTime cur) {
			// The grid is computed from the 1st of cur's month, and the highlight is cur's day
			// offset from the grid's first date.
			FirstVisibleDate = CalcFirstVisibleDate(cur.AddDays(1 - cur.Day));
			CurrentDayCell = GetDaysInterval(FirstVisibleDate, cur);
		}

		protected override void OnClickTodayButton() {
			DateValue = DateTime.Today;
			RaiseCloseUp(true);
		}

		protected override void OnClickClearButton() {
			// Clearing writes null straight to the editor and closes without committing a date.
			editor.EditValueCore = null;
			RaiseCloseUp(false);
		}
		
		protected virtual void OnInputDayCell() {
			DateValue = FirstVisibleDate.AddDays(CurrentDayCell);
			RaiseCloseUp(true);
		}

		protected virtual void OnTickTimer(object sender, EventArgs e) {
			if(mouseDownHitTest.HitTest == DateHitTest.PrevMonth || mouseDownHitTest.HitTest == DateHitTest.NextMonth) {
				// Repeats happen only while the pointer is still on the pressed arrow, so moving
				// off it pauses stepping without stopping the timer.
				if(mouseDownHitTest.HitTest == mouseHitTest.HitTest) MoveMonth(mouseDownHitTest.HitTest == DateHitTest.NextMonth);
			}
			if(mouseDownHitTest.HitTest == DateHitTest.PrevYear || mouseDownHitTest.HitTest == DateHitTest.NextYear) {
				if(mouseDownHitTest.HitTest == mouseHitTest.HitTest) MoveYear(mouseDownHitTest.HitTest == DateHitTest.NextYear);
			}
		}

		protected virtual void MonthMenuItemClick(object sender, EventArgs e) {
			// Menu index 0 to 11 becomes month 1 to 12. AddMonths by the difference keeps the year
			// and clamps the day, so Jan 31 moved to February lands on its last day.
			int n = ((MenuItem)sender).Index + 1;
			DateTime curDate = FirstVisibleDate.AddDays(CurrentDayCell);
			curDate = curDate.AddMonths(n - curDate.Month);
			SetDate(curDate);
		}

		/// <summary>
		/// DayIndex is -1 except for hits on day cells.
		/// </summary>
		protected class HitTestInfo {
			public DateHitTest HitTest;
			public Rectangle Rect;
			public int DayIndex;
			public HitTestInfo() {
				Clear();
			}
			public void Clear() {
				this.HitTest = DateHitTest.None;
				this.Rect = Rectangle.Empty;
				this.DayIndex = -1;
			}
		}
		protected enum DateHitTest { None = -1, Today, Clear, Header, PrevMonth, NextMonth, PrevYear, NextYear, Month, Day }
	}

}
