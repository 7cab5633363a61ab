// Stand-in for Xceed's Windows Forms text box and combo box editors (Xceed.Editors), and for the grid editor that edits
// a cell with a combo box (Xceed.Grid.Editors.ComboBoxEditor; it stands here because it wraps WinComboBox, as the
// editors' drop-down is an Xceed.Grid GridControl), for 028's ManageProfiles and GridCompletionComboBox and 002's and
// 097's XWGrid: a plain control holding a TextBox (its TextBoxArea); the combo box's items are rows of its drop-down
// grid (one column a value: Column1, Column2, ...), which opens under it; choosing a row selects that item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace Xceed.Editors
{
    public enum EnhancedBorderStyle { None, FixedSingle }

    public enum ColumnWidthAdjustment { None, AdjustToTextAndImageHeight }

    /// <summary>Space around a part of a control.</summary>
    public struct Margins
    {
        public Margins(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }

        public static Margins Empty => new Margins();
    }

    /// <summary>The text box part of a text box or combo box editor.</summary>
    public class TextBoxArea : TextBox
    {
        public TextBoxArea()
        {
            BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        public bool CursorIsAtLeftMostPosition()
        {
            return SelectionStart == 0;
        }

        public bool CursorIsAtRightMostPosition()
        {
            return SelectionStart >= TextLength;
        }
    }

    /// <summary>The text box part of a combo box.</summary>
    public class ComboBoxTextBoxArea : TextBoxArea
    {
    }

    /// <summary>A text editor made of a TextBoxArea, with a drop-down it may open under itself.</summary>
    public class WinTextBoxBase : Control
    {
        private TextBoxArea _textBoxArea;
        private ToolStripDropDown _dropDown;

        public WinTextBoxBase()
        {
            Size = new Size(100, 20);
        }

        /// <summary>Made on first use by CreateTextBoxArea, filling the control.</summary>
        public TextBoxArea TextBoxArea
        {
            get
            {
                if (_textBoxArea == null)
                {
                    _textBoxArea = CreateTextBoxArea();
                    _textBoxArea.Dock = DockStyle.Fill;
                    _textBoxArea.TextChanged += (s, e) => base.OnTextChanged(e);
                    Controls.Add(_textBoxArea);
                }
                return _textBoxArea;
            }
        }

        public override string Text
        {
            get { return TextBoxArea.Text; }
            set { TextBoxArea.Text = value; }
        }

        public EnhancedBorderStyle BorderStyle { get; set; }

        public bool DropDownResizable { get; set; }

        public bool DroppedDown => _dropDown != null && _dropDown.Visible;

        protected virtual TextBoxArea CreateTextBoxArea()
        {
            return new TextBoxArea();
        }

        /// <summary>The control the drop-down shows (none for a plain text box).</summary>
        protected virtual Control DropDownContent => null;

        public void OpenDropDown()
        {
            var content = DropDownContent;
            if (content == null || DroppedDown) return;
            if (_dropDown == null)
            {
                _dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
                _dropDown.Items.Add(new ToolStripControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = content.Size });
            }
            _dropDown.Show(this, new Point(0, Height));
        }

        public void CloseDropDown()
        {
            _dropDown?.Close();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            TextBoxArea.Focus();
        }
    }

    /// <summary>A text box editor.</summary>
    public class WinTextBox : WinTextBoxBase
    {
    }

    /// <summary>One item of a combo box: one value a column of its drop-down.</summary>
    public class ComboBoxItem
    {
        public ComboBoxItem(object[] values)
        {
            Values = values;
        }

        public object[] Values { get; }
    }

    /// <summary>A combo box's items; each is a row of its drop-down grid.</summary>
    public class ComboBoxItemList : IEnumerable
    {
        private readonly List<ComboBoxItem> _items = new List<ComboBoxItem>();
        private readonly WinComboBox _owner;

        internal ComboBoxItemList(WinComboBox owner)
        {
            _owner = owner;
        }

        public int Count => _items.Count;

        public ComboBoxItem this[int index] => _items[index];

        public void Add(ComboBoxItem item)
        {
            _items.Add(item);
            _owner.ItemAdded(item);
        }

        internal int IndexOf(ComboBoxItem item)
        {
            return _items.IndexOf(item);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    /// <summary>A combo box editor: its text box shows the selected item (DisplayFormat, e.g. "%Column1%"), its
    /// drop-down grid lists the items, and Value is the selected item's ValueMember column (else the text).</summary>
    public class WinComboBox : WinTextBoxBase
    {
        private readonly ComboBoxItemList _items;
        private readonly GridControl _dropDownControl;
        private int _selectedIndex = -1;

        public WinComboBox()
        {
            _items = new ComboBoxItemList(this);
            _dropDownControl = new GridControl { Size = new Size(170, 100), SelectionMode = SelectionMode.One };
            _dropDownControl.MouseUp += DropDownControl_MouseUp;
            AllowFreeText = true;
        }

        /// <summary>A combo box with the template's settings and items.</summary>
        public WinComboBox(WinComboBox template) : this()
        {
            AllowFreeText = template.AllowFreeText;
            BorderStyle = template.BorderStyle;
            DisplayFormat = template.DisplayFormat;
            ValueMember = template.ValueMember;
            DropDownResizable = template.DropDownResizable;
            ImagePadding = template.ImagePadding;
            ColumnWidthAdjustment = template.ColumnWidthAdjustment;
            _dropDownControl.Size = template._dropDownControl.Size;
            foreach (ComboBoxItem item in template.Items) Items.Add(item);
        }

        public ComboBoxItemList Items => _items;

        /// <summary>The drop-down: a grid with one row an item.</summary>
        public GridControl DropDownControl => _dropDownControl;

        protected override Control DropDownContent => _dropDownControl;

        public bool AllowFreeText { get; set; }

        public string DisplayFormat { get; set; }

        public string ValueMember { get; set; }

        public Margins ImagePadding { get; set; }

        public ColumnWidthAdjustment ColumnWidthAdjustment { get; set; }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value >= 0 && value < _items.Count ? value : -1;
                if (_selectedIndex >= 0) Text = Display(_items[_selectedIndex]);
            }
        }

        public ComboBoxItem SelectedItem
        {
            get { return _selectedIndex >= 0 ? _items[_selectedIndex] : null; }
            set { SelectedIndex = value == null ? -1 : _items.IndexOf(value); }
        }

        /// <summary>The selected item's ValueMember column; setting it selects the item holding that value.</summary>
        public object Value
        {
            get
            {
                var item = SelectedItem;
                if (item == null) return Text;
                int column = ColumnOf(ValueMember);
                return column >= 0 && column < item.Values.Length ? item.Values[column] : item.Values[0];
            }
            set
            {
                int column = Math.Max(0, ColumnOf(ValueMember));
                for (int i = 0; i < _items.Count; i++)
                {
                    if (column < _items[i].Values.Length && Equals(_items[i].Values[column], value))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                _selectedIndex = -1;
                Text = value == null ? string.Empty : value.ToString();
            }
        }

        private static int ColumnOf(string member)
        {
            int number;
            return member != null && member.StartsWith("Column") && int.TryParse(member.Substring(6), out number) ? number - 1 : -1;
        }

        private string Display(ComboBoxItem item)
        {
            if (string.IsNullOrEmpty(DisplayFormat)) return item.Values.Length > 0 ? Convert.ToString(item.Values[0]) : string.Empty;
            string text = DisplayFormat;
            for (int i = item.Values.Length - 1; i >= 0; i--)
                text = text.Replace("%Column" + (i + 1) + "%", Convert.ToString(item.Values[i]));
            return text;
        }

        internal void ItemAdded(ComboBoxItem item)
        {
            while (_dropDownControl.Columns.Count < item.Values.Length)
                _dropDownControl.Columns.Add(new Column("Column" + (_dropDownControl.Columns.Count + 1), typeof(object)) { Width = _dropDownControl.Width });
            var row = _dropDownControl.DataRows.AddNew();
            for (int i = 0; i < item.Values.Length; i++) row.Cells[i].Value = item.Values[i];
            row.ReadOnly = true;
            row.Tag = item;
        }

        private void DropDownControl_MouseUp(object sender, MouseEventArgs e)
        {
            var item = _dropDownControl.CurrentRow?.Tag as ComboBoxItem;
            if (item != null) SelectedItem = item;
            CloseDropDown();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) OpenDropDown();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            OpenDropDown();
        }
    }
}

namespace Xceed.Grid.Editors
{
    using Xceed.Editors;

    /// <summary>Edits a cell with a combo box; the cell takes the combo box's Value.</summary>
    public class ComboBoxEditor : CellEditorManager
    {
        public ComboBoxEditor() : this(new WinComboBox())
        {
        }

        public ComboBoxEditor(WinComboBox template) : base(template, "Value", true, true)
        {
        }

        public new WinComboBox TemplateControl => (WinComboBox)base.TemplateControl;

        public ComboBoxItemList Items => TemplateControl.Items;
    }
}
