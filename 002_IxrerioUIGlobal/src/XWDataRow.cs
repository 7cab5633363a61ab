/*
 * Grid data rows and cells that hand mouse, drag-drop and background painting on to a shared host
 * control. XWDataRow creates an XWDataCell for each column and passes its host reference down, so
 * every cell of a row reports to the same control. Copies made through CreateInstance keep that
 * host, and row copies keep the fixed row height. Each cell keeps a selection flag that the host's
 * DoMouseDown may rewrite by ref, and the cell hands the stored value back to DoMouseUp on
 * release.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

#endregion
namespace Ixrerio.UI.Global
{
	/// <summary>
	/// Summary description for XWDataRow.
	/// </summary>
	public class XWDataRow : DataRow
	{
		protected Xm8ControlContainsGrid _masterControl;

 		public XWDataRow(Xm8ControlContainsGrid masterControl) 
		{
			_masterControl = masterControl;
			// Every constructor, including the copy constructor, sets the same fixed height, so
			// cloned rows never take the template's height.
			this.Height = XWGrid.ROW_HEIGHT;

		}

 		public XWDataRow(XWDataRow template)
			: base(template)
		{
			_masterControl = template._masterControl;
			this.Height = XWGrid.ROW_HEIGHT;

		}

		public XWDataRow(Xm8ControlContainsGrid masterControl,RowSelector rowSelector)
			: base(rowSelector)
		{
			_masterControl = masterControl;
			this.Height = XWGrid.ROW_HEIGHT;
		}

		/// <summary>
		/// Called for each column of the row; handing over the row's host makes each cell forward
		/// its events to the same control as the row.
		/// </summary>
		protected override Cell CreateCell(Column parentColumn)
		{
			return new XWDataCell(_masterControl,parentColumn);
		}

		/// <summary>
		/// Copies through the template constructor, so the clone shares the host reference rather
		/// than creating a new one.
		/// </summary>
		protected override Row CreateInstance()
		{
			XWDataRow instance = new XWDataRow(this);
			return instance;
		}
	}

	/// <summary>
	/// Summary description for XWDataCell.
	/// </summary>
	public class XWDataCell : DataCell
	{
		protected Xm8ControlContainsGrid _masterControl;
		/// <summary>
		/// Starts true; DoMouseDown may overwrite it by ref, and OnMouseUp passes the stored value
		/// back, linking each release to the press before it.
		/// </summary>
		private bool _keepSelection = true;
 		public XWDataCell(Xm8ControlContainsGrid masterControl) 
		{
			_masterControl = masterControl;
			this.AllowDrop = true; //20090428, in order to drag across cells
		}

		protected XWDataCell(XWDataCell template)
			: base(template)
		{
			_masterControl = template._masterControl;
			this.AllowDrop = true; //20090428, in order to drag across cells
		}

		public XWDataCell(Xm8ControlContainsGrid masterControl,Column parentColumn)
			: base(parentColumn)
		{
			_masterControl = masterControl;
			this.AllowDrop = true; //20090428, in order to drag across cells
		}

		protected override Cell CreateInstance()
		{
			return new XWDataCell(this);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			bool success;
			// The grid's own mouse-down handling runs only when the host reports success, so the
			// host can swallow a click.
			this._masterControl.DoMouseDown(this,e,ref this._keepSelection,out success);
			if(success)
				base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this._masterControl.DoMouseUp(this,e,this._keepSelection);
			base.OnMouseUp (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			this._masterControl.DoMouseMove(e);

			base.OnMouseMove(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			// Bitmap values are sent as null, so the host only receives non-image cell values on
			// hover.
			this._masterControl.DoMouseEnter(this,e,this.Value is System.Drawing.Bitmap ? null : this.Value);
			base.OnMouseEnter (e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			this._masterControl.DoDragOver(this,e);
			base.OnDragOver (e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			this._masterControl.DoDrop(this,e);
			base.OnDragDrop (e);
		}

		protected override void PaintBackground(GridPaintEventArgs e)
		{
			base.PaintBackground(e);
			// Runs after the base paint so whatever the host draws lands on top of the default
			// background.
			_masterControl.DoPaintBackground(this,e);
		}


	}
}
