/*
 * Builds Telerik combo box editors for the quick-entry grid: a read-only display for the add row
 * when not editing, and bound combos for editing add, modify and summary rows. Each combo binds
 * its items and selected item by configured property names, and writes the selected item back only
 * on focus loss through DoComboBoxUpdate. After each commit the column raises UpdateSourceOccured
 * with an UpdateSourceFrom reason taken from the combo's Tag, which key presses in the add-row
 * combo overwrite. The nested combo subclass exposes its template text box, so the add-row editor
 * can cap input length and report when the caret reaches that cap.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Core.MP;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD
{
    public class QuickEntryComboColumn : QuickEntryDataColumn
    {
        #region Event

        public event EventHandler<UpdateSourceEventArgs> UpdateSourceOccured;

        #endregion

        #region Method

        protected override FrameworkElement GetAddRow(QuickEntryAddRow quickEntryAddRow)
        {
            return GetBaseReadOnly(quickEntryAddRow);
        }

        protected override FrameworkElement GetAddRowEdit(QuickEntryAddRow quickEntryAddRow)
        {
            return GetAddRowCombo(quickEntryAddRow);
        }

        protected override FrameworkElement GetModifyRowEdit(IQuickEntryModifyRow quickEntryModifyRow)
        {
            return GetCombo(quickEntryModifyRow);
        }

        protected override FrameworkElement GetSummaryRowEdit(QuickEntrySummaryRow quickEntrySummaryRow)
        {
            return GetCombo(quickEntrySummaryRow);
        }

        /// <summary>
        /// Used for modify and summary rows. Unlike the add-row combo it has no key tracking or
        /// length reporting, so its commits report the SelectionChanged reason preset on Tag.
        /// </summary>
        private FrameworkElement GetCombo(IQuickEntryRow row)
        {
            var box = new QuickEntryRadComboBox();
            box.Tag = UpdateSourceFrom.SelectionChanged;
            box.IsEditable = IsEditable;

            // Without an IsEnabledName binding, the combo is always enabled.
            if (!string.IsNullOrEmpty(IsEnabledName))
            {
                box.SetBinding(UIElement.IsEnabledProperty, GetBinding(IsEnabledName, BindingMode.OneWay, UpdateSourceTrigger.Default));
            }
            else
            {
                box.IsEnabled = true;
            }

            box.ItemTemplate = ItemTemplate;
            box.SelectionBoxTemplate = SelectionBoxTemplate;

            box.SetBinding(ItemsControl.ItemsSourceProperty, GetBinding(ItemsSourceName, BindingMode.OneWay, UpdateSourceTrigger.Default));
            // The explicit trigger means picking an item does not touch the row until
            // DoComboBoxUpdate runs on focus loss.
            box.SetBinding(Selector.SelectedItemProperty, GetBinding(SelectedItemName, BindingMode.TwoWay, UpdateSourceTrigger.Explicit));

            // Typed text is matched against the SelectedTextName property of each item.
            Telerik.Windows.Controls.TextSearch.SetTextPath(box, SelectedTextName);

            SetEventsOnCombo(box);

            return box;
        }

        private void SetEventsOnCombo(QuickEntryRadComboBox combo)
        {
            combo.GotFocus += ComboGotFocus;
            combo.LostFocus += ComboLostFocus;
            // Unloaded is the cleanup point: CleanUpCombo removes these handlers and the inner
            // text box subscription.
            combo.Unloaded += CleanUpCombo;
        }

        /// <summary>
        /// No Tag is preset here, so a commit made before any tracked key falls back to
        /// SelectionChanged in DoComboBoxUpdate.
        /// </summary>
        private FrameworkElement GetAddRowCombo(QuickEntryAddRow row)
        {
            var box = new QuickEntryRadComboBox();

            box.IsEditable = IsEditable;

            if (!string.IsNullOrEmpty(IsEnabledName))
            {
                box.SetBinding(UIElement.IsEnabledProperty, GetBinding(IsEnabledName, BindingMode.OneWay, UpdateSourceTrigger.Default));
            }
            else
            {
                box.IsEnabled = true;
            }

            box.ItemTemplate = ItemTemplate;
            box.SelectionBoxTemplate = SelectionBoxTemplate;

            box.SetBinding(ItemsControl.ItemsSourceProperty, GetBinding(ItemsSourceName, BindingMode.OneWay, UpdateSourceTrigger.Default));
            box.SetBinding(Selector.SelectedItemProperty, GetBinding(SelectedItemName, BindingMode.TwoWay, UpdateSourceTrigger.Explicit));

            Telerik.Windows.Controls.TextSearch.SetTextPath(box, SelectedTextName);
            // The combo's MaxCharacters is copied to its template text box's MaxLength in
            // OnApplyTemplate.
            box.MaxCharacters = MaxCharacters;
            box.TextBoxSelectionChanged += HandleTextBoxSelectionChanged;

            SetEventsOnCombo(box);

            box.KeyDown += ComboKeyDown;

            return box;   
        }

        private void HandleTextBoxSelectionChanged(QuickEntryRadComboBox combo, TextBox tb)
        {
            if (tb != null && combo != null)
            {
                var position = tb.SelectionStart;

                // Fires when the caret sits exactly at the limit; with MaxCharacters 10, the caret
                // reaches position 10 after the tenth character. It only raises the event and does
                // not push the binding. With the default int.MaxValue it never matches.
                if (position == this.MaxCharacters)
                {
                    OnUpdateSource(combo, new UpdateSourceEventArgs(UpdateSourceFrom.TextMaxReached));
                }
            }
        }

        private void ComboKeyDown(object sender, KeyEventArgs e)
        {
            var combo = sender as QuickEntryRadComboBox;

            if (combo != null)
            {
                if (e.Key == Key.Return)
                {
                    // The Tag keeps the last key pressed, so the next commit in DoComboBoxUpdate
                    // reports it as the reason.
                    combo.Tag = UpdateSourceFrom.EnterKey;
                }
                else if (e.Key == Key.Tab && (Keyboard.Modifiers == ModifierKeys.Shift))
                {
                    combo.Tag = UpdateSourceFrom.ShiftTabKey;
                }
                else if (e.Key == Key.Tab)
                {
                    combo.Tag = UpdateSourceFrom.TabKey;
                }
            }
        }

        private void ComboLostFocus(object sender, EventArgs e)
        {
            var combo = sender as QuickEntryRadComboBox;

            if (combo != null)
            {
                DoComboBoxUpdate(combo);
            }

            // Reported after the commit, and even when the sender is not a QuickEntryRadComboBox.
            if (FocusChanged != null)
            {
                FocusChanged(false);
            }
        }

        private void ComboGotFocus(object sender, EventArgs e)
        {
            if (FocusChanged != null)
            {
                FocusChanged(true);
            }
        }
        
        private void DoComboBoxUpdate(QuickEntryRadComboBox box)
        {
            var bindingExpression = box.GetBindingExpression(Selector.SelectedItemProperty);

            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
                // The reason is Tag when it holds an UpdateSourceFrom value, such as TabKey after
                // a Tab press, and SelectionChanged otherwise. The event is raised only when a
                // SelectedItem binding exists.
                var source = box.Tag is UpdateSourceFrom? (UpdateSourceFrom)box.Tag : UpdateSourceFrom.SelectionChanged;
                OnUpdateSource(box, new UpdateSourceEventArgs(source));
            }
        }

        private void OnUpdateSource(object sender, UpdateSourceEventArgs e)
        {
            // Copying the delegate to a local first means it cannot become null between the check
            // and the call.
            var java = UpdateSourceOccured;
            if (java != null)
            {
                java(sender, e);
            }
        }

        private void CleanUpCombo(object sender, RoutedEventArgs e)
        {
            var combo = sender as QuickEntryRadComboBox;
            if (combo != null)
            {
                combo.GotFocus -= ComboGotFocus;
                combo.LostFocus -= ComboLostFocus;
                combo.KeyDown -= ComboKeyDown;
                combo.Unloaded -= CleanUpCombo;
                combo.TextBoxSelectionChanged -= HandleTextBoxSelectionChanged;
                // Detaches the inner text box's SelectionChanged subscription made in
                // OnApplyTemplate.
                combo.CleanUp();
            }
        }
        
        /// <summary>
        /// DisplayTextBindingPath becomes SelectedItemName, or "SelectedItemName.SelectedTextName"
        /// when a text name is set. For example, "Unit" and "Code" give "Unit.Code".
        /// </summary>
        private void SetDisplayTextBinding()
        {
            DisplayTextBindingPath = SelectedItemName;

            if (!string.IsNullOrEmpty(SelectedTextName))
            {
                DisplayTextBindingPath = string.Format("{0}.{1}", SelectedItemName, SelectedTextName);
            }
        }

        #endregion

        #region Private Fields

        private string _itemsSourceName = string.Empty;
        private string _selectedItemName = string.Empty;
        private string _selectedTextName = string.Empty;
        /// <summary>
        /// int.MaxValue leaves input effectively uncapped, so TextMaxReached needs a smaller value
        /// to ever fire.
        /// </summary>
        private int _maxCharacters = int.MaxValue;

        #endregion

        #region Public Fields

        public bool CanAutoComplete { get; set; }

        public bool CanOnlyUseValuesFromItems { get; set; }

        public bool IsEditable { get; set; }

        public int MaxCharacters
        {
            get { return _maxCharacters; }

            set
            {
                _maxCharacters = value;
            }
        }

        public string ItemsSourceName
        {
            get
            {
                return _itemsSourceName;
            }

            set 
            { 
                _itemsSourceName = value; 
            }
        }

        public string SelectedItemName
        {
            get
            {
                return _selectedItemName;
            }

            set 
            { 
                _selectedItemName = value;
                // Recomputed on every set, so SelectedItemName and SelectedTextName may be
                // assigned in either order.
                SetDisplayTextBinding();
            }
        }

        public string SelectedTextName
        {
            get
            {
                return _selectedTextName;
            }

            set
            {
                _selectedTextName = value;
                SetDisplayTextBinding();
            }
        }

        public DataTemplate ItemTemplate { get; set; }

        public DataTemplate SelectionBoxTemplate { get; set; }

        public ControlTemplate EditableTemplate { get; set; }

        public string IsEnabledName { get; set; }

        #endregion

        #region Helper Classes

        private class QuickEntryRadComboBox : Xm8RadComboBox
        {
            #region Public Events

            /// <summary>
            /// A plain delegate field rather than an event, invoked through SysAction.RunAction
            /// with the combo and its text box.
            /// </summary>
            public Action<QuickEntryRadComboBox, TextBox> TextBoxSelectionChanged;

            #endregion

            #region Public Constructors

            public QuickEntryRadComboBox()
                : base()
            {
                this.SkipOnSelectionChanged = true;
            }

            #endregion

            #region Public Properties

            public TextBox TextBox
            {
                get
                {
                    // Looked up by part name from the applied template and cached only once it is
                    // found; it stays null while no such part exists.
                    if (_textBox == null)
                    {
                        _textBox = (TextBox)GetTemplateChild("PART_EditableTextBox");
                    }

                    return _textBox;
                }
            }

            #endregion

            #region Public Methods

            public override void OnApplyTemplate()
            {
                // Hooking here attaches the length cap and selection tracking to the text box of
                // the template just applied.
                var tb = TextBox;
                if (tb != null)
                {
                    tb.MaxLength = MaxCharacters;
                    tb.SelectionChanged += tb_SelectionChanged;
                }

                base.OnApplyTemplate();
            }

            private void tb_SelectionChanged(object sender, RoutedEventArgs e)
            {
                SysAction.RunAction(this.TextBoxSelectionChanged, this, this.TextBox);
            }

            public void CleanUp()
            {
                var tb = this.TextBox;
                if (tb != null)
                {
                    tb.SelectionChanged -= this.tb_SelectionChanged;
                }
            }

            #endregion

            #region Private Fields

            private TextBox _textBox;

            #endregion
        }

        #endregion
    }
}
