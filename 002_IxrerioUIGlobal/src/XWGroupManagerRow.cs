/*
 * A group manager row that forwards the same mouse, drag and paint events as the data cells to a
 * host control. The host is optional: two constructors never set it, so every forward is guarded
 * and base handling still runs. Virtual hooks let subclasses decide drag-drop behaviour; by
 * default the row can be dragged but offers no data object and refuses every drop and move.
 */
using System.Windows.Forms;
using Xceed.Grid;

namespace Ixrerio.UI.Global
{
	/// <summary>
	/// Summary description for XWGroupManagerRow.
	/// </summary>
	public class XWGroupManagerRow : Xceed.Grid.GroupManagerRow
	{

		/// <summary>
		/// Starts false, unlike the data cell's true; DoMouseDown may rewrite it and OnMouseUp
		/// reads it back.
		/// </summary>
		internal bool _keepSelection = false;
		protected Xm8ControlContainsGrid _masterControl;

		public XWGroupManagerRow()
		{
			this.AllowDrop = true;
		}

		public XWGroupManagerRow(Xm8ControlContainsGrid masterControl)
		{
			_masterControl = masterControl;
			this.AllowDrop = true;
		}
		public XWGroupManagerRow(GroupManagerRow group,Xm8ControlContainsGrid masterControl)
			: base(group)
		{
			_masterControl = masterControl;
			this.AllowDrop = true;
		}


		public XWGroupManagerRow(RowSelector rowSelector)
			: base(rowSelector)
		{
			this.AllowDrop = true;
		}

		/// <summary>
		/// The clone shares this row's host, which may be null.
		/// </summary>
		protected override Row CreateInstance()
		{
			return new XWGroupManagerRow(this,_masterControl){ AllowDrop = true};
		}

		protected override void PaintBackground(GridPaintEventArgs e)
		{
			base.PaintBackground(e);
			if(this._masterControl != null)
			{
				this._masterControl.DoPaintBackground(this,e);
			}
		}


		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Defaults to true so base mouse-down still runs when no host is set.
			bool success = true;
			if(this._masterControl != null)
				this._masterControl.DoMouseDown(this,e,ref this._keepSelection,out success);
			if(success)
				base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(this._masterControl != null)
				this._masterControl.DoMouseUp(this,e,this._keepSelection);
			base.OnMouseUp (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(this._masterControl != null)
				this._masterControl.DoMouseMove(e);
			base.OnMouseMove(e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			if(this._masterControl != null)
				this._masterControl.DoDragOver(this,e);
			base.OnDragOver (e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			if(this._masterControl != null)
				this._masterControl.DoDrop(this,e);
			base.OnDragDrop (e);
		}

		public virtual bool CanDrag
		{
			get{return true;}
		}

		/// <summary>
		/// Null by default, meaning the row supplies no drag data unless a subclass overrides this.
		/// </summary>
		public virtual DataObject GetDropObject()
		{
			return null;
		}

		public virtual bool IsDataAllowed(IDataObject data)
		{
			return false;
		}

		/// <summary>
		/// Returns false for any row and data unless overridden.
		/// </summary>
		public virtual bool IsMoveAllowed(Row dataRow,IDataObject data)
		{
			return false;
		}
	}
}
