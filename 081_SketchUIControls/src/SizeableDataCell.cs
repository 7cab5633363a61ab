using System.Windows.Forms;
using Core.UI;
using Regular = Core.Sys.NotNullAttribute;
using System.Diagnostics.CodeAnalysis;
using Xceed.Grid;
using Core.Sys;
using Sketch.Data.Res;
using Sketch.Interface;
using Core.UI.Extended;
using Sketch.MP;
using Core.MP;
using Sketch.Sys;
using Core.Data.Res;


namespace Sketch.UI.Controls
{
	/// <summary>
	/// Data cell that ends capture and any pending column sizing on a left-button release.
	/// </summary>
	public class SizeableDataCell : DataCell
	{
		private Column _columnToSize;
		public SizeableDataCell() : base() { }
		public SizeableDataCell(SizeableDataCell template) : base(template) { }
		public SizeableDataCell(Column parentColumn) : base(parentColumn) { }
		protected override Cell CreateInstance()
		{
			return new SizeableDataCell(this);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Only respond to left button mouse up.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			// Release any mouse capture from the mouse down event.
			if (base.Capture)
			{
				base.Capture = false;
			}

			// Make sure no column will be sized by the next mouse movement.
			if (_columnToSize != null)
			{
				_columnToSize = null;
			}

			// Call the base class' implementation to allow eventual base class behaviors to occur.
			base.OnMouseUp(e);
		}
	}
}
