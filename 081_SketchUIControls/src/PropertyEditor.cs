/*
 * Xceed Grid cell editors for a property grid in which each edited cell's Tag holds a
 * Busi.Property that supplies read-only state, ranges, options, masks and multiple-value status.
 * PropertyEditor tints the editing control, insets it 3 pixels and selects its text on activation.
 * SimplePropEditor adds read-only handling and a shroud that shows the multiple-values text, and
 * ComplexPropEditor serves button editors that end editing as soon as an item is picked. The
 * concrete editors configure their control from the property both on activation and whenever a
 * value is pushed in. State is shared through _cell, which activation sets for the event handlers
 * and deactivation clears, and handlers hooked during activation are unhooked again in
 * deactivation.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.UI;
using Core.UI;
using Core.UI.Extended;
using Core.Data;
using Core.Sys;
using Sketch.Busi;
using Sketch.Busi.Render2D;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Data.Res;
using Sketch.Data.Const;

namespace Sketch.UI.Controls
{
    /// <summary>
    /// Base for the other editors here: the constructor passes the control and bound property name
    /// to CellEditorManager, then sets the control's BackColor to the given colour.
    /// </summary>
    public class PropertyEditor : CellEditorManager
    {
        /// <summary>
        /// Create a simple editor.
        /// </summary>
        /// <param name="cntrl">The editing control to be used.</param>
        /// <param name="property">The property to be edited in the control.</param>
        public PropertyEditor(Color color, System.Windows.Forms.Control cntrl, string property)
            : base(cntrl, property, true, true)
        {
            cntrl.BackColor = color;
        }

        protected override void CalculateEditorBoundsCore(System.Windows.Forms.Control control, Cell cell, ref Rectangle bounds)
        {
            base.CalculateEditorBoundsCore(control, cell, ref bounds);
            // Moves the left edge 3 pixels right while the right edge stays put: bounds at X 10,
            // width 100 become X 13, width 97, still ending at 110.
            bounds.X += 3;
            bounds.Width -= 3;
        }

        /// <summary>
        /// Does not call the base, so whatever appearance the base would apply is skipped and the
        /// control keeps the BackColor and border set in the constructors; ComplexPropEditor's base
        /// call lands on this empty body.
        /// </summary>
        protected override void SetControlAppearanceCore(System.Windows.Forms.Control control, Cell cell)
        {
        }

        protected override void ActivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            base.ActivateControlCore(control, cell);

            // Runs after the base activation; selecting all text makes the first keystroke replace
            // the whole value, and clearing the undo buffer keeps undo from stepping back past the
            // start of this edit.
            ColumnEditor cl = control as ColumnEditor;
            if (cl != null)
            {
                cl.SelectAll();
                cl.ClearUndoBuffer();
            }
        }

        /// <summary>
        /// mousePosition is compared in screen coordinates, so the cell's display rectangle is
        /// first mapped to the screen through the control.
        /// </summary>
        protected override bool HandleActivationClick(System.Windows.Forms.Control control, Cell cell, Point mousePosition)
        {
            // Verify if the mouse was clicked outside of the editor's visible bounds. 
            // If so, specifies to cancel the cell's editing operation.
            return !control.RectangleToScreen(cell.DisplayRectangle).Contains(mousePosition);
        }
    }

    /// <summary>
    /// Editors whose control is a ColumnEditor; the cell's Tag is read as a Busi.Property and
    /// dereferenced without a null check, so a cell without a Property throws.
    /// </summary>
    public abstract class SimplePropEditor : PropertyEditor
    {
        /// <summary>
        /// The cell being edited, read by TextChanged; set during activation and cleared at
        /// deactivation.
        /// </summary>
        protected Cell _cell;
        /// <summary>
        /// If set to true, shrouds the property if it is a multiple value edit.
        /// </summary>
        protected bool _useShroud;

        /// <summary>
        /// Control MUST be a ColumnEditor.
        /// </summary>
        /// <param name="ce"></param>
        /// <param name="property"></param>
        protected SimplePropEditor(Color c, ColumnEditor ce, string property) : base(c, ce, property)
        {
            ce.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Shrouding is on by default; ComplexPropEditor turns it off in its constructor.
            _useShroud = true;
        }

        protected override void ActivateControlCore(System.Windows.Forms.Control control, Xceed.Grid.Cell cell)
        {
            ColumnEditor ce = control as ColumnEditor;
            if (ce != null)
            {
                Busi.Property prop = cell.Tag as Busi.Property;
                ce.NotEditable = prop.ReadOnly;
                // The shroud shows only until a multi-value property has been edited: the
                // TextChanged hook sets MultipleValueEdited on the first change, after which later
                // activations take the else branch.
                if (_useShroud && prop.IsMultipleValue && !prop.MultipleValueEdited)
                {
                    ce.Shroud = RC.GetStr("SKT_PROPERTIES_MULTIPLE");
                    ce.UseShroud = true;
                    // _cell is stored before the hook so TextChanged can find the property.
                    _cell = cell;
                    ce.TextChanged += new EventHandler(TextChanged);
                }
                else
                    ce.UseShroud = false;
            }
            // Base runs last, so PropertyEditor's select-all and undo clearing act on a control
            // already made read-only or shrouded.
            base.ActivateControlCore(control, cell);
        }

        protected override void SetControlValueCore(System.Windows.Forms.Control control, Cell cell)
        {
            Busi.Property prop = cell.Tag as Busi.Property;
            // Colour properties may hold a packed ARGB int; cell.Value itself is replaced by the
            // Color before the base copies it into the control, so -65536 becomes opaque red and
            // the cell keeps the Color afterwards.
            if (prop.PropType == PROP_TYPE.COLOR)
                if(cell.Value.GetType() == typeof(int))
                    cell.Value = Color.FromArgb((int)cell.Value);

            base.SetControlValueCore(control, cell);

            ColumnEditor ce = control as ColumnEditor;
            // The shroud is re-evaluated after the value is set, because a value can be pushed in
            // while the editor is active and MultipleValueEdited may have changed since
            // activation.
            if (_useShroud && ce != null)
            {
                if (prop.IsMultipleValue && !prop.MultipleValueEdited)
                {
                    ce.Shroud = RC.GetStr("SKT_PROPERTIES_MULTIPLE");
                    ce.UseShroud = true;
                }
                else
                    ce.UseShroud = false;
            }
        }

        protected override void DeactivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            ColumnEditor ce = control as ColumnEditor;
            if (_useShroud && ce != null)
            {
                Busi.Property prop = cell.Tag as Busi.Property;
                // The handler is removed for any multi-value property, including ones where
                // activation did not add it; removing a handler that is not subscribed does
                // nothing.
                if (prop.IsMultipleValue)
                {
                    // A new delegate over the same method and instance matches the one added at
                    // activation, so it removes that one.
                    ce.TextChanged -= new EventHandler(TextChanged);
                }
            }
            // Cleared even when no handler was hooked, so no cell from a finished edit stays
            // referenced.
            _cell = null;
            base.DeactivateControlCore(control, cell);
        }
        
        /// <summary>
        /// Marks the edited property as no longer showing multiple values; it relies on _cell,
        /// which activation sets before hooking this handler.
        /// </summary>
        protected void TextChanged(object sender, EventArgs ea)
        {
            Busi.Property prop = _cell.Tag as Busi.Property;
            prop.MultipleValueEdited = true;
        }
    }

    /// <summary>
    /// Editors built on a ButtonEditor, which the base constructor accepts as a ColumnEditor;
    /// subclasses supply the control's item-chosen event, and a pick ends the edit.
    /// </summary>
    public abstract class ComplexPropEditor : SimplePropEditor
    {
        /// <summary>
        /// Subclasses subscribe and unsubscribe ItemChosen to their control's own selection event;
        /// the control passed is the one being activated or deactivated.
        /// </summary>
        protected abstract void HookItemChosenEvent(System.Windows.Forms.Control control);
        protected abstract void UnHookItemChosenEvent(System.Windows.Forms.Control control);

        // Control MUST be a ColumnEditor.
        protected ComplexPropEditor(Color color, ButtonEditor control, string propName) : base (color, control, propName)
        {
            // With the shroud off, SimplePropEditor skips its shroud branches in
            // SetControlValueCore and DeactivateControlCore, and its activation just clears
            // UseShroud.
            _useShroud = false; 
        }

        protected override void SetControlAppearanceCore(System.Windows.Forms.Control control, Cell cell)
        {
            base.SetControlAppearanceCore(control, cell);
            // The base chain ends in PropertyEditor's empty override; afterwards the drop-down
            // button is hidden for read-only properties.
            Busi.Property p = cell.Tag as Busi.Property;
            (control as ButtonEditor).ButtonHidden = p.ReadOnly;
        }

        protected void ItemChosen(object sender, EventArgs e)
        {
            // A pick calls LeaveEdit(true) so choosing an item finishes the edit at once; the
            // checks skip a pick that arrives after deactivation cleared _cell or after the edit
            // already ended.
            if (_cell != null && _cell.IsBeingEdited)
                _cell.LeaveEdit(true);
        }

        protected override void ActivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            ColumnEditor ce = control as ColumnEditor;
            if (ce != null)
            {
                Busi.Property prop = cell.Tag as Busi.Property;
                ce.NotEditable = prop.ReadOnly;
                if (prop.IsMultipleValue && !prop.MultipleValueEdited)
                {
                    ce.TextChanged += new EventHandler(TextChanged);
                }
            }
            // Set for every activation, not only multi-value ones, because ItemChosen needs it
            // too; it is set before hooking so a pick fired right away finds it.
            _cell = cell;
            HookItemChosenEvent(control);
            // The base is SimplePropEditor's activation, which sets NotEditable again and clears
            // UseShroud before PropertyEditor selects the text.
            base.ActivateControlCore(control, cell);
        }

        protected override void DeactivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            ColumnEditor ce = control as ColumnEditor;
            if (ce != null)
            {
                Busi.Property prop = cell.Tag as Busi.Property;
                if (prop.IsMultipleValue)
                {
                    ce.TextChanged -= new EventHandler(TextChanged);
                }
            }

            // Unhooking happens before the base call, which clears _cell again and then runs
            // CellEditorManager's deactivation.
            UnHookItemChosenEvent(control);
            _cell = null;
            base.DeactivateControlCore(control, cell);
        }
    }

    /// <summary>
    /// Numeric editor on a NumericUpDown bound to the value column; it does not derive from
    /// SimplePropEditor, so it has no shroud and flags multi-value edits through ValueChanged
    /// instead.
    /// </summary>
    public class CustomNumericEditor : PropertyEditor
    {
        #region Internal Data
        protected Cell _cell;
        #endregion

        public CustomNumericEditor(Color c)
            : base(c, new NumericUpDown(), SktPropertyGridWin.COL_NAME_VALUE)
        {
            // TemplateControl is the NumericUpDown passed to the base constructor.
            NumericUpDown nud = TemplateControl as NumericUpDown;
            nud.BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        protected override void ActivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            NumericUpDown nud = control as NumericUpDown;
            if (nud != null)
            {
                nud.Select(0, ((string)nud.Value.ToString()).Length);
                Busi.Property prop = cell.Tag as Busi.Property;
                // Range, precision and step are read from the property on each activation, since
                // each activation can bring a cell with a different property.
                nud.Minimum = (decimal)(double)prop.Min;
                // Maximum is raised to the cell's value when that is larger, so a stored value
                // above prop.Max still fits: Max 100 with value 150 gives Maximum 150, with value
                // 40 gives 100.
                nud.Maximum = Convert.ToDecimal(cell.Value) > Convert.ToDecimal(prop.Max) ? Convert.ToDecimal(cell.Value) : Convert.ToDecimal(prop.Max);
                nud.DecimalPlaces = prop.DecimalPlaces;
                nud.Increment = (decimal)(double)prop.Increment;
                // A multi-value property not yet edited is watched so the first change sets
                // MultipleValueEdited.
                if (prop.IsMultipleValue && !prop.MultipleValueEdited)
                {
                    _cell = cell;
                    nud.ValueChanged += new EventHandler(ValueChanged);
                }
            }
            base.ActivateControlCore(control, cell);
        }

        protected override object GetControlValueCore(System.Windows.Forms.Control control, Cell cell, Type returnDataType)
        {
            // The base returns the control's decimal; INT properties get it truncated toward zero
            // (3.75 becomes 3), all others get a float via double.
            decimal ret = (decimal)base.GetControlValueCore(control, cell, returnDataType);
            Busi.Property prop = cell.Tag as Busi.Property;
            if (prop.PropType == PROP_TYPE.INT)
                return (int)ret;
            else
                return (float)(double)ret;
        }

        protected override void SetControlValueCore(System.Windows.Forms.Control control, Cell cell)
        {
            // The range is set again before the base writes the value, because NumericUpDown
            // rejects a Value outside Minimum and Maximum.
            NumericUpDown nud = control as NumericUpDown;
            if (nud != null)
            {
                nud.Select(0, ((string)nud.Value.ToString()).Length);
                Busi.Property prop = cell.Tag as Busi.Property;
                nud.Minimum = (decimal)(double)prop.Min;
                nud.Maximum = Convert.ToDecimal(cell.Value) > Convert.ToDecimal(prop.Max) ? Convert.ToDecimal(cell.Value) : Convert.ToDecimal(prop.Max);
                nud.DecimalPlaces = prop.DecimalPlaces;
                nud.Increment = (decimal)(double)prop.Increment;
            }
            // Any exception from the base assignment is caught and dropped, so a value the control
            // refuses does not end the edit and the control keeps whatever value it had.
            try
            {
                base.SetControlValueCore(control, cell);
            }
            catch (Exception) { } 
        }

        protected override void DeactivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            NumericUpDown nud = control as NumericUpDown;
            if (nud != null)
            {
                Busi.Property prop = cell.Tag as Busi.Property;
                // Same removal rule as SimplePropEditor: any multi-value property, whether or not
                // activation hooked the handler.
                if (prop.IsMultipleValue)
                {
                    nud.ValueChanged -= new EventHandler(ValueChanged);
                }
            }

            _cell = null;
            base.DeactivateControlCore(control, cell);
        }

        protected void ValueChanged(object sender, EventArgs ea)
        {
            // The null checks make a ValueChanged raised after deactivation do nothing.
            if (_cell != null)
            {
                Busi.Property prop = _cell.Tag as Busi.Property;
                if (prop != null)
                    prop.MultipleValueEdited = true;
            }
        }
    }

    /// <summary>
    /// Text editor bound to the ColumnEditor's UnmaskedText, with an input mask taken from the
    /// property each time the editor activates or receives a value.
    /// </summary>
    public class CustomTextEditor : SimplePropEditor
    {
        public CustomTextEditor(Color c)
            : base(c, new ColumnEditor(), "UnmaskedText")
        {
        }

        public CustomTextEditor(Color c, ColumnEditor control)
            : base(c, control, "UnmaskedText")
        {

        }

        /// <summary>
        /// Applies the property's TextMask as a custom mask; an empty TextMask leaves the control's
        /// mask as it was.
        /// </summary>
        static void SetMask(System.Windows.Forms.Control control, Cell cell)
        {
            ColumnEditor ce = control as ColumnEditor;
            if (ce != null)
            {
                Busi.Property prop = cell.Tag as Busi.Property;
                string mask = prop.TextMask;
                if (!string.IsNullOrEmpty(mask))
                {
                    ce.MaskType = MaskType.Custom;
                    string regExp = prop.DynamicRegEx;
                    // With a DynamicRegEx, the next unused mask character is cased by
                    // DynamicIsUpper, registered to match that expression, and inserted with
                    // string.Format, so TextMask must use {0} where it goes: "{0}{0}" with
                    // character c gives "cc".
                    if (!string.IsNullOrEmpty(regExp))
                    {
                        char ch = ce.NextAvailableMaskChar;
                        ch = prop.DynamicIsUpper ? char.ToUpper(ch) : char.ToLower(ch);
                        ce.AddDynamicMaskChar(ch, regExp, MaskCharIndex.InsertLimit);
                        ce.Mask = string.Format(mask, ch);
                    }
                    else
                        ce.Mask = mask;
                }
            }
        }

        protected override void ActivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            SetMask(control, cell);
            base.ActivateControlCore(control, cell);
        }

        protected override void SetControlValueCore(System.Windows.Forms.Control control, Cell cell)
        {
            SetMask(control, cell);
            base.SetControlValueCore(control, cell);
        }
    }

    /// <summary>
    /// Text editor on a SmartEditor whose list button asks the host for a grouping code and writes
    /// the translated name back into the text.
    /// </summary>
    public class CustomSmartEditor : CustomTextEditor
    {
        IHost _host;
        SmartEditor _smartEditor;
        /// <summary>
        /// Passed unchanged to the host call; _smartEditor and _grpEle keep the control and request
        /// from the latest button click for the callback.
        /// </summary>
        object _wksp;
        GroupingElement _grpEle;

        public CustomSmartEditor(Color c, IHost host, SmartEditor smartEditor, object wksp)
            : base(c, smartEditor)
        {
            _host = host;
            _wksp = wksp;
        }

        /// <summary>
        /// Blocks re-entry into SmartButtonClick while true; it is set only for the span of the
        /// GroupingCodesSmartlistAsync call.
        /// </summary>
        public bool ShowingDialog { get; private set; }

        private void SmartButtonClick(object sender, EventArgs e)
        {
            if (!ShowingDialog)
            {
                if (sender is SmartEditor)
                {
                    ShowingDialog = true;
                    _smartEditor = sender as SmartEditor;
                    _grpEle = new GroupingElement();
                    // The request starts from the text currently entered, without mask characters.
                    _grpEle.Description = _smartEditor.UnmaskedText;

                    _host.GroupingCodesSmartlistAsync(_wksp, _grpEle, true, new Action<GroupingElement>(ApplyValueFromSmartList));
                    // Cleared as soon as the host call returns, whether or not the callback has
                    // run yet.
                    ShowingDialog = false;
                }
            }
        }

        /// <summary>
        /// Callback for the host request; it works on _grpEle and _smartEditor from the click that
        /// started it.
        /// </summary>
        private void ApplyValueFromSmartList(GroupingElement obj)
        {
            // Adjustment and AreaDeduct group types are reset to Normal on the stored element
            // before the text is updated.
            if ((_grpEle.GroupType == Core.Data.Estimation.GroupingType.Adjustment) || (_grpEle.GroupType == Core.Data.Estimation.GroupingType.AreaDeduct))
            {
                _grpEle.GroupType = Core.Data.Estimation.GroupingType.Normal;
            }

            // The description is shown through the host's translation to a display name.
            _smartEditor.Text = _host.TranslateGroupNameToDisplay(_grpEle.Description);
        }

        protected override void ActivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            _cell = cell;
            SmartEditor se = control as SmartEditor;
            // The control must be a SmartEditor; any other control leaves se null and this
            // subscription throws.
            se.SmartListButtonClick += new EventHandler(SmartButtonClick);
            base.ActivateControlCore(control, cell);
        }

        protected override void DeactivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            // Base deactivation runs first, the reverse of activation; it already clears _cell,
            // which is cleared again after unhooking.
            base.DeactivateControlCore(control, cell);
            SmartEditor se = control as SmartEditor;
            se.SmartListButtonClick -= new EventHandler(SmartButtonClick);
            _cell = null;
        }
    }

    /// <summary>
    /// Editor for distance values, bound to the unit control's UnitValueAsDouble.
    /// </summary>
    public class CustomUnitEditor : SimplePropEditor
    {
        public CustomUnitEditor(Color c) 
            : base (c, new SketchUnitEditorWin(), "UnitValueAsDouble")
        {
        }

        protected override void SetControlValueCore(System.Windows.Forms.Control control, Cell cell)
        {
            SketchUnitEditorWin sue = control as SketchUnitEditorWin;
            if (sue != null)
            {
                Busi.Property prop = cell.Tag as Busi.Property;
                sue.Minimum = prop.Min;
                // Maximum is raised to the current value when larger, comparing both after
                // Convert.ToInt64 rounding: value 15 with Max 10 gives Maximum 15.
                sue.Maximum = Convert.ToInt64(cell.Value) > Convert.ToInt64(prop.Max) ? Convert.ToInt64(cell.Value) : Convert.ToInt64(prop.Max);
                sue.Increment = prop.Increment;
                // Unit is reset to the property's default unless the control is set to
                // FeetFraction or YardsDecimal, which stay as they are.
                if (sue.Unit != SketchDimensionUnit.FeetFraction && sue.Unit != SketchDimensionUnit.YardsDecimal)
				    sue.Unit = prop.DefaultUnits;
            }
            base.SetControlValueCore(control, cell);
        }

        protected override void ActivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            SketchUnitEditorWin sue = control as SketchUnitEditorWin;
            if (sue != null)
            {
                // The shared connection held by DistoConnectionHolder is attached to the control
                // while the cell is edited and set back to null in DeactivateControlCore.
                sue.DistoConnection = DistoConnectionHolder.DistoConnection;

                Busi.Property prop = cell.Tag as Busi.Property;
                sue.Minimum = prop.Min;
                sue.Maximum = Convert.ToInt64(cell.Value) > Convert.ToInt64(prop.Max) ? Convert.ToInt64(cell.Value) : Convert.ToInt64(prop.Max);
                sue.Increment = prop.Increment;
                if (sue.Unit != SketchDimensionUnit.FeetFraction && sue.Unit != SketchDimensionUnit.YardsDecimal)
                    sue.Unit = prop.DefaultUnits;
                // ReadOnly is set on activation only; SetControlValueCore repeats the range and
                // unit setup but not this.
                sue.ReadOnly = prop.ReadOnly;
            }
            base.ActivateControlCore(control, cell);
        }

        protected override void DeactivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            SketchUnitEditorWin sue = control as SketchUnitEditorWin;
            if (sue != null)
            {
                sue.DistoConnection = null;
            }
            base.DeactivateControlCore(control, cell);
        }
    }

    /// <summary>
    /// Drop-down editor bound to SelectedItem, with its choices taken from the property's
    /// GetOptions.
    /// </summary>
    public class CustomDropDownEditor : ComplexPropEditor
    {
        // Control is always a button editor.
        public CustomDropDownEditor(Color c)
            : base(c, new DropDownListEditor(), "SelectedItem")
        {
            DropDownListEditor cb = TemplateControl as DropDownListEditor;
            // A value that matches none of the options shows the multiple-values text.
            cb.ItemNotInListString = RC.GetStr("SKT_PROPERTIES_MULTIPLE");
        }

        protected override void ActivateControlCore(System.Windows.Forms.Control control, Cell cell)
        {
            DropDownListEditor cb = control as DropDownListEditor;
            Busi.Property prop = cell.Tag as Busi.Property;
            // Options are reloaded for each activated cell.
            cb.DropDownItems = prop.GetOptions();
            // For read-only properties the item can change only through the drop-down list.
            cb.AllowItemChangeOnlyWithDropDown = prop.ReadOnly;
            base.ActivateControlCore(control, cell);
            // Set after the base call because the base chain assigns NotEditable from
            // prop.ReadOnly; this overrides it so the text cannot be typed into while active.
            cb.NotEditable = true;
        }

        protected override void HookItemChosenEvent(System.Windows.Forms.Control control)
        {
            DropDownListEditor cb = control as DropDownListEditor;
            cb.ItemChosenFromList += ItemChosen;
        }

        protected override void UnHookItemChosenEvent(System.Windows.Forms.Control control)
        {
            DropDownListEditor cb = control as DropDownListEditor;
            cb.ItemChosenFromList -= ItemChosen;
        }

        protected override void SetControlValueCore(System.Windows.Forms.Control control, Cell cell)
        {
            DropDownListEditor cb = control as DropDownListEditor;
            // Options are refreshed before the base sets SelectedItem, so the value is looked up
            // in the current property's list.
            cb.DropDownItems = ((Busi.Property)cell.Tag).GetOptions();
            base.SetControlValueCore(control, cell);
        }
    }

    /// <summary>
    /// Colour editor bound to SelectedColor; int colour values are turned into Color by
    /// SimplePropEditor.SetControlValueCore before reaching the control, and picking a colour ends
    /// the edit through ItemChosen.
    /// </summary>
    public class CustomColorEditor : ComplexPropEditor
    {
        public CustomColorEditor(Color c) : base(c, new DropDownColorEditor(), "SelectedColor")
        {
        }

        protected override void HookItemChosenEvent(System.Windows.Forms.Control control)
        {
            DropDownColorEditor cb = control as DropDownColorEditor;
            cb.ColorChosenFromDropDown += new EventHandler(ItemChosen);
        }

        protected override void UnHookItemChosenEvent(System.Windows.Forms.Control control)
        {
            DropDownColorEditor cb = control as DropDownColorEditor;
            // A new delegate over the same method and instance removes the one added in
            // HookItemChosenEvent.
            cb.ColorChosenFromDropDown -= new EventHandler(ItemChosen);
        }
    }
}
