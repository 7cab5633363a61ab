// Stand-in for Xceed.Grid's cell editors (written for this project): a CellEditorManager edits a cell through a
// Windows Forms control. The grid asks it for the control, places it over the cell with the cell's value in the
// manager's property of the control, and at the end of the edit reads the property back and lets the Validating
// handlers refuse it. The ...Core methods are the points derived editors change.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
    public delegate void ValidatingEditorEventHandler(object sender, ValidatingEditorEventArgs e);

    /// <summary>The value an edit ends with; a handler clears Valid to refuse it.</summary>
    public class ValidatingEditorEventArgs : EventArgs
    {
        public bool Valid { get; set; } = true;
    }

    public class CellEditorManager : IDisposable
    {
        private readonly string _propertyName;

        public CellEditorManager(Control templateControl, string propertyName, bool inPlace, bool handleActivationClick)
        {
            TemplateControl = templateControl;
            _propertyName = propertyName;
        }

        public Control TemplateControl { get; }

        public event ValidatingEditorEventHandler Validating;

        /// <summary>One control serves every cell (the stand-in never clones its template control).</summary>
        protected virtual CreateControlMode CreateControlMode => CreateControlMode.ClonedInstance;

        protected virtual Control CreateControl()
        {
            return TemplateControl;
        }

        /// <summary>Letters, digits, space and F2 start an edit.</summary>
        protected virtual bool IsActivationKeyCore(Cell cell, Keys keyData)
        {
            if ((keyData & (Keys.Control | Keys.Alt)) != 0) return false;
            var key = keyData & Keys.KeyCode;
            return (key >= Keys.A && key <= Keys.Z) || (key >= Keys.D0 && key <= Keys.D9)
                   || (key >= Keys.NumPad0 && key <= Keys.NumPad9) || key == Keys.F2;
        }

        /// <summary>Gives the control the cell's font and colours.</summary>
        protected virtual void SetControlAppearanceCore(Control control, Cell cell)
        {
            control.Font = cell.Font;
            control.ForeColor = cell.ForeColor;
            control.BackColor = cell.GridControl != null ? cell.GridControl.BackColor : control.BackColor;
        }

        /// <summary>Puts the cell's value in the control's property (converted to its type where it can be).</summary>
        protected virtual void SetControlValueCore(Control control, Cell cell)
        {
            var property = Property(control);
            if (property == null || !property.CanWrite) return;
            object value = cell.Value;
            if (value != null && !property.PropertyType.IsInstanceOfType(value))
            {
                try { value = Convert.ChangeType(value, property.PropertyType); }
                catch (Exception) { return; }
            }
            if (value == null && property.PropertyType.IsValueType) return;
            property.SetValue(control, value, null);
        }

        /// <summary>The control's property, converted to the column's type where it can be.</summary>
        protected virtual object GetControlValueCore(Control control, Cell cell, Type returnDataType)
        {
            var property = Property(control);
            if (property == null) return cell.Value;
            object value = property.GetValue(control, null);
            if (value != null && returnDataType != null && returnDataType != typeof(object) && !returnDataType.IsInstanceOfType(value))
            {
                try { value = Convert.ChangeType(value, returnDataType); }
                catch (Exception) { }
            }
            return value;
        }

        private PropertyInfo Property(Control control)
        {
            return string.IsNullOrEmpty(_propertyName) ? null : control.GetType().GetProperty(_propertyName);
        }

        internal bool IsActivationKey(Cell cell, Keys keyData)
        {
            return IsActivationKeyCore(cell, keyData);
        }

        internal Control Activate(Cell cell, Rectangle bounds)
        {
            var control = CreateControl();
            if (control == null) return null;
            control.Bounds = bounds;
            SetControlAppearanceCore(control, cell);
            SetControlValueCore(control, cell);
            return control;
        }

        internal bool Validate(Control control, Cell cell, out object value)
        {
            value = GetControlValueCore(control, cell, cell.ParentColumn?.DataType);
            var args = new ValidatingEditorEventArgs();
            Validating?.Invoke(this, args);
            return args.Valid;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
