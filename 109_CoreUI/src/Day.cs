using System;
using System.Drawing;
using System.Windows.Forms;

namespace Core.UI
{
	/// <summary>
	/// Day cell whose parent CalendarControl handles selection and drawing state.
	/// </summary>
	public class Day : Label
	{
		#region Construction

		public Day(int index)
		{
			_index = index;
		}

		#endregion // Construction

		#region Properties

		/// <summary>
		///    Zero-based index of this Day in a 42 day calendar (6 weeks)
		/// </summary>
		public int Index
		{
			get { return _index; }
		}

		#endregion // Properties

		#region Member Variables

		private readonly int _index;

		#endregion // Member Variables

		#region Methods

		#region Virtuals

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (this.Parent != null)
			{
				var calendar = this.Parent as CalendarControl;
				//draw a rectangle inside the bounds if this was the selected day.
				if (calendar != null && (this == calendar.CurrentDay))
				{
					using (var pen = new Pen(Color.Red))
					{
						// Fixed 25 by 14 outline; it does not follow the label's actual size.
						e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, 25, 14));
					}
				}
			}
		} //OnPaint

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if ((e.Button == MouseButtons.Left) && (this.Parent != null))
			{
				var calendar = this.Parent as CalendarControl;
				if (calendar != null)
				{
					//Calculate the selection date from the start a period of (this - day)
					calendar.SetDate(calendar.SelectionStart.AddDays(_index - calendar.SelectedDay.Index));
				}
			}
		} //OnMouseDown

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// Reports selection on mouse up, after OnMouseDown has already set the date.
			if (this.Parent is CalendarControl)
			{
				var ctrl = this.Parent as CalendarControl;
				if (ctrl != null)
					ctrl.DateWasSelected();
			}
		} //OnMouseUp

		#endregion // Virtuals

		#endregion // Methods
	}
}
