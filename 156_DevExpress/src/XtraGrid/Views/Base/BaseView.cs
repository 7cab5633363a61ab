/*
 * Argument classes for grid view events: a row exception, editor value validation, custom drawing
 * of a row or a single cell, and a change of the focused column. The cell drawing arguments record
 * whether a handler altered the cell value or display text, so that the caller can tell whether
 * the drawn content was overridden.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Repository;

namespace DevExpress.XtraGrid.Views.Base {
    #region Event Types

    public class InvalidRowExceptionEventArgs : ExceptionEventArgs {
        /// <summary>
        /// Public field initialised to false; an event handler may set it.
        /// </summary>
        public bool CancelRowUpdate;
        public InvalidRowExceptionEventArgs(Exception except, string windowText) :base(except, windowText) {
            this.CancelRowUpdate = false;
        }
    }

    public class ValidatingEditorEventArgs : EventArgs {
        object _value;
        bool valid;

        /// <summary>
        /// Both Value and Valid are settable, so a handler can replace the edited value as well as
        /// judge it.
        /// </summary>
        public ValidatingEditorEventArgs(object _value, bool valid) {
            this.valid = valid;
            this._value = _value;
        }

        public object Value {
            get { return _value; }
            set { _value = value; }
        }

        public bool Valid {
            get { return valid; }
            set { valid = value; }
        }
    }

    public class RowCustomDrawEventArgs : CustomDrawEventArgs {
        /// <summary>
        /// Internal fields let same-assembly code set these values directly, while public callers
        /// only get read-only properties.
        /// </summary>
        internal int rowHandle;
        public RowCustomDrawEventArgs(Graphics graphics, Rectangle bounds, ViewStyle style, int rowHandle) : 
            base(graphics, bounds, style) {
            this.rowHandle = rowHandle;
        }

        public int RowHandle { get { return rowHandle; } }
    }

    public class RowCellCustomDrawEventArgs : RowCustomDrawEventArgs {
        internal GridColumn column;
        internal object cellValue;
        internal string displayText;
        /// <summary>
        /// Set only by the CellValue and DisplayText setters when the new value differs; nothing
        /// here resets it.
        /// </summary>
        internal bool changed;
        public RowCellCustomDrawEventArgs(Graphics graphics, 
            Rectangle bounds, 
            ViewStyle style, 
            int rowHandle,
            GridColumn column,
            object cellValue, string displayText) : 
            base(graphics, bounds, style, rowHandle) {
            this.column = column;
            this.cellValue = cellValue;
            this.displayText = displayText;
        }
        public GridColumn Column { get { return column; } }
        public object CellValue {
            get { return cellValue; }
            set {
                // The reference check covers both values being null. Equals then catches equal
                // boxed values, so replacing a boxed 5 with another boxed 5 leaves changed false.
                // If the old value is null and the new one is not, the value is stored and changed
                // is set.
                if (this.cellValue == value) return;
                if(this.cellValue != null) {
                    if (this.cellValue.Equals(value)) return;
                }
                this.cellValue = value;
                this.changed = true;
            }
        }
        public string DisplayText {
            get { return displayText; }
            set {
                // String equality compares contents, so assigning identical text does not mark the
                // arguments changed.
                if (this.DisplayText == value) return;
                this.displayText = value;
                this.changed = true;
            }
        }
    }

    public class FocusedColumnChangedEventArgs : EventArgs {
        GridColumn prevFocusedColumn, focusedColumn;
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) {
            this.prevFocusedColumn = prevFocusedColumn;
            this.focusedColumn = focusedColumn;
        }
        public GridColumn FocusedColumn { get { return focusedColumn; } }
        public GridColumn PrevFocusedColumn { get { return prevFocusedColumn; } }
    }
    
    #endregion
}
