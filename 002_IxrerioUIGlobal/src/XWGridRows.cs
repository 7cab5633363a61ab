/*
 * Row and cell subclasses that give grid rows the shared XWGrid.ROW_HEIGHT and pass their mouse,
 * drag and paint events to the owning Xm8ControlContainsGrid, which handles selection, drag
 * feedback and tooltips. XWValueRow creates XWValueCell cells, so every cell of a value row passes
 * its events on too. The template constructors and CreateInstance overrides keep the owning
 * control in the copies the grid makes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Editors;

namespace Ixrerio.UI.Global
{
    #region XWTextRow

    public class XWTextRow : TextRow
    {
        protected Xm8ControlContainsGrid _masterControl;
        /// <summary>
        /// Written by DoMouseDown and read back by DoMouseUp, so a click on an already selected row
        /// can narrow the selection when the button is released.
        /// </summary>
        internal bool _keepSelection;

        public XWTextRow(Xm8ControlContainsGrid masterControl)
        {
            _masterControl = masterControl;
            // ROW_HEIGHT is read only at construction, so rows created before a later
            // AdjustRowHeight keep the old height.
            Height = XWGrid.ROW_HEIGHT;
        }

        /// <summary>
        /// Template constructor: the copy keeps the same owning control.
        /// </summary>
        protected XWTextRow(XWTextRow template) : base(template)
        {
            _masterControl = template._masterControl;
            Height = XWGrid.ROW_HEIGHT;
        }

        public XWTextRow(Xm8ControlContainsGrid masterControl, RowSelector rowSelector) : base(rowSelector)
        {
            _masterControl = masterControl;
            Height = XWGrid.ROW_HEIGHT;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool doBase;
            // When the owner sets doBase to false, the grid's own mouse-down handling is skipped,
            // which keeps a multi-row selection intact until mouse-up.
            _masterControl.DoMouseDown(this, e, ref _keepSelection, out doBase);

            if (doBase)
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _masterControl.DoMouseUp(this, e, _keepSelection);

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            _masterControl.DoMouseMove(e);
            
            base.OnMouseMove(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            _masterControl.DoDragOver(this, e);
            
            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            _masterControl.DoDrop(this,e);
            
            base.OnDragDrop(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _masterControl.DoMouseEnter(this, e, Text);
			
            base.OnMouseEnter(e);
        }

        protected override void PaintBackground(GridPaintEventArgs e)
        {
            // The base background is painted first so the owner's drop marker is drawn on top of
            // it.
            base.PaintBackground(e);
            _masterControl.DoPaintBackground(this, e);
        }
    }
    #endregion for XWTextRow

    #region XWValueRow
    public class XWValueRow : ValueRow
    {
        protected Xm8ControlContainsGrid _masterControl;

        public XWValueRow(Xm8ControlContainsGrid masterControl)
        {
            _masterControl = masterControl;
            Height = XWGrid.ROW_HEIGHT;
        }

        public XWValueRow(XWValueRow template) : base(template)
        {
            _masterControl = template._masterControl;
            Height = XWGrid.ROW_HEIGHT;
        }

        public XWValueRow(Xm8ControlContainsGrid masterControl, RowSelector rowSelector) : base(rowSelector)
        {
            _masterControl = masterControl;
            Height = XWGrid.ROW_HEIGHT;
        }

        protected override Cell CreateCell(Column parentColumn)
        {
            // Each cell gets the row's owning control so the cell's events reach it as well.
            return new XWValueCell(_masterControl, parentColumn);

        }

        protected override Row CreateInstance()
        {
            // Copies made by the grid keep the owning control and the shared row height.
            return new XWValueRow(this) { Height = XWGrid.ROW_HEIGHT };
        }
    }
    #endregion for XWValueRow

    #region XWValueCell

    public class XWValueCell : ValueCell
    {
        protected Xm8ControlContainsGrid _masterControl;
        /// <summary>
        /// Starts true, so a mouse-up on this cell before any mouse-down here does not narrow the
        /// selection.
        /// </summary>
        private bool _keepSelection = true;

        protected XWValueCell(XWValueCell template) : base(template)
        {
            _masterControl = template._masterControl;
            // Every value cell accepts drops, so its drag-over and drop events reach the owner.
            AllowDrop = true;
        }

        public XWValueCell(Xm8ControlContainsGrid masterControl, Column parentColumn) : base(parentColumn)
        {
            _masterControl = masterControl;
            AllowDrop = true;
        }

        protected override Cell CreateInstance()
        {
            return new XWValueCell(this);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool doBase;
            _masterControl.DoMouseDown(this, e, ref _keepSelection, out doBase);

            if (doBase)
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _masterControl.DoMouseUp(this, e, _keepSelection);

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            _masterControl.DoMouseMove(e);

            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // For bitmap cells, the Bitmap object itself would be pasted onto the text of the ToolTip control.
            // This obviously is not the intended behaviour.  The simplest remedy is to set the tooltip to null
            // in the case of bitmap cells.
            _masterControl.DoMouseEnter(this, e, Value is Bitmap ? null : Value);

            base.OnMouseEnter(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            _masterControl.DoDragOver(this, e);
            
            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            _masterControl.DoDrop(this, e);
            
            base.OnDragDrop(e);
        }

        protected override void PaintBackground(GridPaintEventArgs e)
        {
            base.PaintBackground(e);
            _masterControl.DoPaintBackground(this, e);
        }
    }

    #endregion for XWValueCell
}
