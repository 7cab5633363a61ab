/*
 * Runs a modeless Find dialog that searches either through an IGridSearchParent, which does the
 * matching itself, or directly through the display text of a DevExpress GridView. The caller picks
 * a target and places the dialog on screen with one of the Initialize overloads, and Reset clears
 * both targets. Each search puts its string at the top of a history list. The forward or backward
 * button clicked last becomes the accept button, so Enter and SearchAgain repeat that direction.
 * Closing only hides the form, so the same instance and its history can be shown again, and focus
 * goes back to what was searched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Core.Data.Res;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace Core.UI.Extended
{
    /// <summary>
    /// Summary description for GridSearch.
    /// </summary>
    public class GridSearch : FormBase
    {
        //--------------------------------------------------------------------------
        // Constants
        //--------------------------------------------------------------------------
        const int INITAL_Y_OFFSET = 60;

        //--------------------------------------------------------------------------
        // Private Members
        //--------------------------------------------------------------------------
        private Button _srchFrwdBtn;
        private Button _srchBckBtn;
        private Button _closeBtn;
        /// <summary>
        /// Target that does its own searching; when set, its Search receives the extended-search
        /// flag.
        /// </summary>
        private IGridSearchParent _parent;
        /// <summary>
        /// Target searched here row by row when set.
        /// </summary>
        private GridView _gridView;
        private ComboBox _srchStringCbx;
        private CheckBox _useExtendedCheckbox;
        private Label _searchLbl;

        //--------------------------------------------------------------------------
        // Constructors
        //--------------------------------------------------------------------------

        public GridSearch()
        {
            InitializeComponent();
            ReplaceLanguage();
            // Hides the extended-search checkbox and shrinks the form until a caller enables it.
            AllowExtendedSearch(false);
        }

        public void Initialize(IGridSearchParent parent, Form owner, Size size)
        {
            TopLevel = true;
            _parent = parent;
            Text = parent.SearchText;

            if (owner != null)
            {
                Owner = owner;
            }
            else
            {
                // With no owner, TopMost keeps the dialog above other windows.
                TopMost = true;
            }

            Size parentSize = size;
            // Centers the dialog horizontally over the given size, INITAL_Y_OFFSET pixels down,
            // converted through the parent to screen coordinates; e.g. a width of 800 and a dialog
            // 400 wide give x = 200.
            Location = parent.PointToScreen(new Point((parentSize.Width - Width) / 2, INITAL_Y_OFFSET));
        }

        public void Initialize(IGridSearchParent parent, Point startPos,
                               bool useExtendedSearch, String extendedSearchText)
        {
            Initialize(parent, startPos);

            AllowExtendedSearch(useExtendedSearch);
            _useExtendedCheckbox.Text = extendedSearchText;
        }

        public void Initialize(IGridSearchParent parent, Point startPos,
                               bool useExtendedSearch)
        {
            Initialize(parent, startPos);

            AllowExtendedSearch(useExtendedSearch);
        }

        public void Initialize(IGridSearchParent parent, Point startPos)
        {
            _parent = parent;
            Text = _parent.SearchText;
            Location = parent.PointToScreen(startPos);
        }

        public void Initialize(GridView gridView, Point startPos)
        {
            _gridView = gridView;
            // startPos is relative to the grid control and is converted to screen coordinates.
            Location = _gridView.GridControl.PointToScreen(startPos);
        }

        public void Reset()
        {
            _gridView = null;
            _parent = null;
        }

        //--------------------------------------------------------------------------
        // Private Methods
        //--------------------------------------------------------------------------
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GridSearch));
            _srchStringCbx = new ComboBox();
            _srchFrwdBtn = new Button();
            _srchBckBtn = new Button();
            _closeBtn = new Button();
            _searchLbl = new Label();
            _useExtendedCheckbox = new CheckBox();
            SuspendLayout();
            // 
            // _srchStringCbx
            // 
            _srchStringCbx.Location = new System.Drawing.Point(150, 12);
            _srchStringCbx.MaxLength = 50;
            _srchStringCbx.Name = "_srchStringCbx";
            _srchStringCbx.Size = new System.Drawing.Size(216, 21);
            _srchStringCbx.TabIndex = 0;
            _srchStringCbx.TextChanged += new EventHandler(_srchStringCbx_TextChanged);
            // 
            // _srchFrwdBtn
            // 
            _srchFrwdBtn.FlatStyle = FlatStyle.System;
            _srchFrwdBtn.Location = new System.Drawing.Point(8, 45);
            _srchFrwdBtn.Name = "_srchFrwdBtn";
            _srchFrwdBtn.Size = new System.Drawing.Size(120, 24);
            _srchFrwdBtn.TabIndex = 1;
            _srchFrwdBtn.Text = "Search Forward";
            _srchFrwdBtn.Click += new EventHandler(_srchFrwdBtn_Click);
            // 
            // _srchBckBtn
            // 
            _srchBckBtn.Enabled = false;
            _srchBckBtn.FlatStyle = FlatStyle.System;
            _srchBckBtn.Location = new System.Drawing.Point(134, 45);
            _srchBckBtn.Name = "_srchBckBtn";
            _srchBckBtn.Size = new System.Drawing.Size(120, 24);
            _srchBckBtn.TabIndex = 2;
            _srchBckBtn.Text = "Search Backward";
            _srchBckBtn.Click += new EventHandler(_srchBckBtn_Click);
            // 
            // _closeBtn
            // 
            _closeBtn.DialogResult = DialogResult.Cancel;
            _closeBtn.FlatStyle = FlatStyle.System;
            _closeBtn.Location = new System.Drawing.Point(260, 45);
            _closeBtn.Name = "_closeBtn";
            _closeBtn.Size = new System.Drawing.Size(120, 24);
            _closeBtn.TabIndex = 3;
            _closeBtn.Text = "Close";
            _closeBtn.Click += new EventHandler(_closeBtn_Click);
            // 
            // _searchLbl
            // 
            _searchLbl.AutoSize = true;
            _searchLbl.FlatStyle = FlatStyle.System;
            _searchLbl.Location = new System.Drawing.Point(8, 16);
            _searchLbl.Name = "_searchLbl";
            _searchLbl.Size = new System.Drawing.Size(56, 13);
            _searchLbl.TabIndex = 4;
            _searchLbl.Text = "Find what:";
            // 
            // _useExtendedCheckbox
            // 
            _useExtendedCheckbox.AutoSize = true;
            _useExtendedCheckbox.Location = new System.Drawing.Point(13, 76);
            _useExtendedCheckbox.Name = "_useExtendedCheckbox";
            _useExtendedCheckbox.Size = new System.Drawing.Size(86, 17);
            _useExtendedCheckbox.TabIndex = 5;
            _useExtendedCheckbox.Text = "__________";
            _useExtendedCheckbox.UseVisualStyleBackColor = true;
            // 
            // GridSearch
            // 
            AcceptButton = _srchFrwdBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            CancelButton = _closeBtn;
            ClientSize = new System.Drawing.Size(393, 96);
            Controls.Add(_useExtendedCheckbox);
            Controls.Add(_searchLbl);
            Controls.Add(_closeBtn);
            Controls.Add(_srchBckBtn);
            Controls.Add(_srchFrwdBtn);
            Controls.Add(_srchStringCbx);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GridSearch";
            StartPosition = FormStartPosition.Manual;
            Text = "Find";
            Closing += new CancelEventHandler(GridSearch_Closing);
            Load += new EventHandler(GridSearch_Load);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        public void SearchAgain()
        {
            // AcceptButton is whichever direction button was clicked last, so this repeats that
            // direction.
            AcceptButton.PerformClick();
        }

        private void Search(bool forward)
        {
            String str;
            // Figure out the search string and store it.
            str = _srchStringCbx.Text;
            AddToComboBox(str);

            // Search the grid.
            if ((_parent != null && !_parent.Search(_useExtendedCheckbox.Checked, str, forward))
                || ((_gridView != null) && (!Search(str, forward))))
            {
                // The callback returns focus to the search box after the message is dismissed.
                MessageBox.Info(this, RS._0_CANNOT_BE_FOUND(str), delegate(DialogResult result, MessageDialog msgDialog)
                {
                    _srchStringCbx.Focus();
                    _srchStringCbx.SelectAll();
                });

                return;
            }
            _srchStringCbx.Focus();
            _srchStringCbx.SelectAll();

        }

        public bool Search(String str, bool forward)
        {
            // Matching is a case-insensitive substring test on each cell's display text, lowered
            // on both sides.
            str = str.ToLower();

            if ((_gridView == null) || (_gridView.TotalRowCount == 0))
            {
                return false;
            }

            int curRowHandle = _gridView.FocusedRowHandle;
            int searchedCount = 0;
            int pos;
            Rectangle boundRect;
            Point pt;
            Rectangle screenBound;
            // Runs TotalRowCount + 1 steps with wrap-around; e.g. with 3 rows and row 0 focused,
            // forward steps visit 1, 2, 0 and then 1 again before giving up.
            while (searchedCount <= _gridView.TotalRowCount)
            {
                if (forward)
                {
                    curRowHandle++;
                    // end of collection, wrap to beginning
                    if (curRowHandle == _gridView.TotalRowCount)
                    {
                        curRowHandle = 0;
                    }

                }
                else
                {
                    curRowHandle--;
                    // beginning of collection, wrap to end
                    if (curRowHandle < 0)
                    {
                        curRowHandle = _gridView.TotalRowCount - 1;
                    }
                }
                searchedCount++;
                //find the column
                foreach (GridColumn col in _gridView.Columns)
                {
                    // Columns are tried in view order, and the first column that matches ends the
                    // search.
                    pos = _gridView.GetRowCellDisplayText(curRowHandle, col).ToLower().IndexOf(str);
                    if (pos >= 0)
                    {
                        _gridView.MakeRowVisible(curRowHandle, false);
                        _gridView.ClearSelection();
                        _gridView.FocusedRowHandle = curRowHandle;
                        _gridView.SelectRow(curRowHandle);

                        // A matching column that cannot take focus leaves the focused column
                        // unchanged, but the row is still focused and selected.
                        if (col.IsOption(ColumnOptions.CanFocused))
                        {
                            _gridView.FocusedColumn = col;
                        }

                        // Move the dialog if it overlaps.
                        boundRect = _gridView.GridControl.RectangleToScreen(_gridView.GetDataRect(curRowHandle));

                        // The dialog moves only when it covers the found row, compared in screen
                        // coordinates.
                        if (Bounds.IntersectsWith(boundRect))
                        {

                            // First try positioning it below.
                            pt = new Point(Left, boundRect.Bottom);
                            screenBound = new Rectangle(pt, Size);

                            // If the dialog would run past the bottom of the screen when placed
                            // below the row, it goes just above the row instead.
                            if (!Screen.GetBounds(this).Contains(new Point(1, screenBound.Bottom)))
                            {
                                // Move on top.
                                pt = new Point(Left, boundRect.Top - Height);
                            }

                            Location = pt;
                        }
                        return true;
                    }
                }
            }

            return false;
        }

        public void AllowExtendedSearch(bool enable)
        {
            // With the designer layout, the client height becomes the checkbox bottom (76 + 17 =
            // 93) plus 5, or the forward button bottom (45 + 24 = 69) plus 5.
            Size cs = ClientSize;

            if (enable == true)
            {
                _useExtendedCheckbox.Visible = true;
                cs.Height = _useExtendedCheckbox.Bottom + 5;
            }
            else
            {
                _useExtendedCheckbox.Visible = false;
                // Unchecking it means a hidden checkbox cannot leave extended search switched on.
                _useExtendedCheckbox.Checked = false;
                cs.Height = _srchFrwdBtn.Bottom + 5;
            }
            ClientSize = cs;
        }

        private void AddToComboBox(String searchStr)
        {
            int pos;

            // Add search string to combobox.			
            pos = _srchStringCbx.Items.IndexOf(searchStr);
            // Items.IndexOf compares exactly, so "Oak" and "oak" stay separate entries. An
            // existing entry moves to the front instead of being duplicated; e.g. ["b","a"]
            // searched for "a" becomes ["a","b"].
            if (pos >= 0)
            {
                _srchStringCbx.Items.RemoveAt(pos);
            }

            _srchStringCbx.Items.Insert(0, searchStr);
            // Reselecting the first entry keeps the combo box text on the string just searched.
            _srchStringCbx.SelectedIndex = 0;
        }

        private void FocusParent()
        {
            if (_parent != null)
            {
                _parent.Focus();
            }
            else
            {
                if (_gridView != null)
                {
                    _gridView.GridControl.Focus();
                    // Only the grid target is dropped here; a parent target stays set.
                    _gridView = null;
                }
            }
        }

        //--------------------------------------------------------------------------
        // Event Handlers
        //--------------------------------------------------------------------------
        private void _srchFrwdBtn_Click(object sender, EventArgs e)
        {
            // Makes Enter and SearchAgain repeat forward searches.
            AcceptButton = _srchFrwdBtn;
            Search(true);
        }

        private void _srchBckBtn_Click(object sender, EventArgs e)
        {
            AcceptButton = _srchBckBtn;
            Search(false);
        }

        private void _srchStringCbx_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text disables both directions.
            if (_srchStringCbx.Text.Trim().Length <= 0)
            {
                _srchFrwdBtn.Enabled = false;
                _srchBckBtn.Enabled = false;
            }
            else
            {
                _srchFrwdBtn.Enabled = true;
                _srchBckBtn.Enabled = true;
            }
        }

        private void GridSearch_Closing(object sender, CancelEventArgs e)
        {
            // This is to be able to reopen the window if the user pressed the Escape key or
            // clicked on the close box.
            if (sender == this)
            {
                // Cancelling the close and hiding the form keeps this instance and its history for
                // the next time it is shown.
                _srchStringCbx.Focus();
                _srchStringCbx.SelectAll();
                e.Cancel = true;
                Hide();
            }

            FocusParent();
        }

        private void _closeBtn_Click(object sender, System.EventArgs e)
        {
            _srchStringCbx.Focus();
            _srchStringCbx.SelectAll();
            Hide();

            FocusParent();
        }

        private void GridSearch_Load(object sender, EventArgs e)
        {
            // Brings the buttons' enabled state in line with the search text when the form first
            // loads.
            _srchStringCbx_TextChanged(this, new EventArgs());
        }

    }
}
