/*
 * Lays out a vertical list of UserDefinedFeatureItem rows, each holding feature text, a count and
 * an amount, and reports edits through UserDefinedFeatureChanged. The designer builds placeholder
 * headers and editors. The first row added through
 * AddUserDefinedFeatureItem(UserDefinedFeatureItem) removes them and becomes the add row, whose
 * link appends a new row, while each appended row's link removes that row. Adding and removing
 * both recompute row tops and control height from the two height constants and wrap the change in
 * PicklistStartResize and PicklistFinishResize. The row list and Controls are kept in the same
 * order, which removal by index depends on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Interface.ITables;

using Core.Sys;

using Core.UI;
using Core.UI.WinForms;

using Core.Win32;

using DevExpress.XtraEditors;

using Ixrerio.Data.XVRes;


namespace XV.UI
{
    public class UserDefinedFeature : UserControl, IPickListResizable
    {
        #region Constants

        /// <summary>
        /// Height of the first row, which carries column labels, and also the top of row 1; a later
        /// row i sits at (i - 1) * UserDefinedFeatureItemHeight + 40.
        /// </summary>
        private const int DEFAULT_ITEM_HEIGHT = 40;
        /// <summary>
        /// Height of rows added after the first, which hide their labels; also the starting value
        /// of UserDefinedFeatureItemHeight.
        /// </summary>
        private const int ITEM_HEIGHT_WITHOUT_LABELS = 30;

        #endregion

        #region Event Handlers

        public event UserDefinedFeatureChangedEventHandler UserDefinedFeatureChanged;

        public event PicklistStartResizeEventHandler PicklistStartResize;

        public event PicklistFinishResizeEventHandler PicklistFinishResize;

        #endregion

        #region Fields

        /// <summary>
        /// True until the first row is added; that add removes the designer placeholders once and
        /// clears the flag.
        /// </summary>
        private bool _firstTimeFlag;
        /// <summary>
        /// Set only by callers through NumberOfItems and read by AdjustHeight; unlike Count it is
        /// not kept in step with the row list.
        /// </summary>
        private int _numberOfItems;
        /// <summary>
        /// Rows in display order, with index 0 as the add row; RemoveUserDefinedFeatureItem removes
        /// from Controls by the same index, so both must stay aligned.
        /// </summary>
        private readonly List<UserDefinedFeatureItem> _userDefinedItemArray = new List<UserDefinedFeatureItem>();

        private SpinEdit _upDownAmount;

        protected Label _lblTotal;
        protected TextBox _txtFeature;
        protected Label _lblFeatureHeader;
        protected Label _lblCountHeader;
        protected Label _lblAmountHeader;
        protected Label _lblTotalHeader;
        protected LinkLabel _lblAddRemove;
        protected AsymSpinner2 _upDownCount;

        #endregion 

        #region Constructors

        /// <summary>
        /// Builds the placeholder controls first so the language replacement finds them, then sets
        /// the height used for rows after the first.
        /// </summary>
        public UserDefinedFeature()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Replace words from the language table
            LanguageReplacer.Replace(this);

            _firstTimeFlag = true;

            UserDefinedFeatureItemHeight = ITEM_HEIGHT_WITHOUT_LABELS;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Copied to a row only when it is added or filled, so changing it later leaves existing
        /// rows unchanged.
        /// </summary>
        public bool AllowNegative { get; set; }

        public int UserDefinedFeatureItemHeight { get; set; }

        public int NumberOfItems
        {
            get
            {
                return _numberOfItems;
            }
            set
            {
                _numberOfItems = value;
            }
        }

        public int Count
        {
            get
            {
                return _userDefinedItemArray.Count;
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Sizes the control to 4 pixels below the last row counted by NumberOfItems, or below the
        /// placeholder text box when that is zero. With the text box at top 16 and height 20, that
        /// gives 36 + 4 = 40. NumberOfItems must not exceed the row count, or the index throws.
        /// </summary>
        public void AdjustHeight()
        {
            Control control = _txtFeature;
            if (_numberOfItems > 0)
                control = _userDefinedItemArray[_numberOfItems - 1];

            Height = control.Bottom + 4;
        }

        /// <summary>
        /// Forwards the state to every row; the placeholder controls are not touched.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            int count = _userDefinedItemArray.Count;

            for (int i = 0; i < count; i++)
            {
                UserDefinedFeatureItem item = _userDefinedItemArray[ i ];
                item.SetEnabled(enabled);
            }
        }

        /// <summary>
        /// Copies the parent's background before striping, so even rows blend with the parent and
        /// odd rows stand out.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Make the background color match the parent color
            if (Parent != null)
                BackColor = Parent.BackColor;

            ResetColors();
        }

        /// <summary>
        /// Alternates by index: rows 0, 2, 4 take this control's BackColor and rows 1, 3, 5 take
        /// the system Control color.
        /// </summary>
        private void ResetColors()
        {
            for (int i = 0; i < _userDefinedItemArray.Count; i++)
            {
                UserDefinedFeatureItem item = _userDefinedItemArray[i];
                item.BackColor = ((i%2) == 0) ? BackColor : Color.FromKnownColor(KnownColor.Control);
            }
        }

        /// <summary>
        /// Detaches every row from Controls and empties the list, so the next
        /// AddUserDefinedFeatureItem(item) creates an add row again; the placeholders are not
        /// restored.
        /// </summary>
        public void ClearUserDefinedFeature()
        {
            for (int i = 0; i < _userDefinedItemArray.Count; i++)
            {
                UserDefinedFeatureItem item = _userDefinedItemArray[ i ];
                Controls.Remove(item);
            }

            _userDefinedItemArray.Clear();
        }

        /// <summary>
        /// When first is true, writes into the existing row 0. Otherwise it acts on row 0, which
        /// appends a blank row because row 0 is the add row, and fills that new last row. Row 0
        /// must exist before either call.
        /// </summary>
        public void AddUserDefinedFeatureItem(string tag, string feature, string count, double amount, bool first)
        {
            UserDefinedFeatureItem userDefinedFeatureItem;
            if (!first)
            {
                AddUserDefinedFeatureIsPossible(0);
                userDefinedFeatureItem = _userDefinedItemArray[_userDefinedItemArray.Count - 1];
            }
            else
                userDefinedFeatureItem = _userDefinedItemArray[0];

            userDefinedFeatureItem.Key = tag;
            userDefinedFeatureItem.Feature = feature;
            userDefinedFeatureItem.Count = count;
            userDefinedFeatureItem.Amount = amount;
            userDefinedFeatureItem.AllowNegativeValue = AllowNegative;

            ResetColors();
        }

        /// <summary>
        /// Takes an externally built row; a row added while the list is empty becomes the add row,
        /// and any later row is treated as removable.
        /// </summary>
        public void AddUserDefinedFeatureItem(UserDefinedFeatureItem item)
        {
            if (_firstTimeFlag)
            {
                // Remove the dummy labels and controls
                Controls.Remove(_lblFeatureHeader);
                Controls.Remove(_lblCountHeader);
                Controls.Remove(_lblAmountHeader);
                Controls.Remove(_lblTotalHeader);
                Controls.Remove(_txtFeature);
                Controls.Remove(_upDownCount);
                Controls.Remove(_upDownAmount);
                Controls.Remove(_lblTotal);
                Controls.Remove(_lblAddRemove);

                _firstTimeFlag = false;
            }

            item.AllowNegativeValue = AllowNegative;

            RegisterAddRemoveEvent(item);
            RegisterUserDefinedFeatureChangedEvent(item);

            item.IsAddItem = _userDefinedItemArray.Count == 0;

            _userDefinedItemArray.Add(item);

            Controls.Add(item);
        }

        private void RegisterAddRemoveEvent(UserDefinedFeatureItem item)
        {
            item.UserDefinedFeatureAddRemoveClicked += AddUserDefinedFeatureResponse;
        }

        private void RegisterUserDefinedFeatureChangedEvent(UserDefinedFeatureItem item)
        {
            item.UserDefinedFeatureItemChanged += UserDefinedFeatureChangedResponse;
        }

        /// <summary>
        /// Finds the clicked row's position and lets AddUserDefinedFeatureIsPossible decide whether
        /// the click adds or removes, then reports the change.
        /// </summary>
        private void AddUserDefinedFeatureResponse(object sender, EventArgs e)
        {
            int senderIndex = _userDefinedItemArray.IndexOf((UserDefinedFeatureItem)sender);
            AddUserDefinedFeatureIsPossible(senderIndex);

            OnUserDefinedFeatureChanged();
        }

        private void UserDefinedFeatureChangedResponse(object sender, EventArgs e)
        {
            OnUserDefinedFeatureChanged();
        }

        protected void OnPicklistFinishResize(object visibleObject)
        {
            // The affected row, not this control, is passed as sender, so listeners receive the
            // row that was added or that gained focus.
            PicklistFinishResizeEventHandler handler = PicklistFinishResize;
            if (handler != null)
                handler(visibleObject, EventArgs.Empty);
        }

        protected void OnPicklistStartResize()
        {
            PicklistStartResizeEventHandler handler = PicklistStartResize;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected virtual void OnUserDefinedFeatureChanged()
        {
            UserDefinedFeatureChangedEventHandler handler = UserDefinedFeatureChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void AddUserDefinedFeatureIsPossible(int index)
        {
            // Dispatches on the row at index: the add row triggers an append and a restripe, and
            // any other row is removed.
            UserDefinedFeatureItem userDefinedFeatureItem = _userDefinedItemArray[index];

            if (userDefinedFeatureItem.IsAddItem)
            {
                AddNewUserDefinedFeatureItem();

                // Reset the colors to look nice
                ResetColors();
            }
            else
            {
                RemoveUserDefinedFeatureItem(index);
            }
        }

        private void AddNewUserDefinedFeatureItem()
        {
            // Appends a label-less row at the end, positions it, grows the control, renumbers tab
            // order and focuses the new row.
            OnPicklistStartResize();

            int insertIndex = _userDefinedItemArray.Count;

            UserDefinedFeatureItem upd = new UserDefinedFeatureItem
            {
                AddRemoveText = XVRS.REMOVE,
                LabelsVisible = false,
                Height = ITEM_HEIGHT_WITHOUT_LABELS,
                AllowNegativeValue = AllowNegative
            };

            _userDefinedItemArray.Insert(insertIndex, upd);

            RegisterAddRemoveEvent(_userDefinedItemArray[insertIndex]);
            RegisterUserDefinedFeatureChangedEvent(_userDefinedItemArray[insertIndex]);

            // Only the new last row is visited. With three rows and a row height of 30, index 2
            // gets top (2 - 1) * 30 + 40 = 70, and index 1 gets 40 from either branch.
            for (int i = insertIndex; i < _userDefinedItemArray.Count; i++)
            {
                UserDefinedFeatureItem item = _userDefinedItemArray[i];
                if (i == 1)
                    item.Top = i*DEFAULT_ITEM_HEIGHT;
                else
                    item.Top = (i - 1)*UserDefinedFeatureItemHeight + DEFAULT_ITEM_HEIGHT;

                _userDefinedItemArray[i] = item;
            }

            Controls.Add(upd);

            // Counts Controls as rows only, so three rows give (3 - 1) * 30 + 40 = 100, the bottom
            // of the last row.
            Height = ((Controls.Count - 1)*UserDefinedFeatureItemHeight) + DEFAULT_ITEM_HEIGHT;

            // Fix the TabIndex
            for (int i = 0; i < _userDefinedItemArray.Count; i++)
            {
                // Tab order follows list position, so Tab moves down the rows in order.
                UserDefinedFeatureItem item = _userDefinedItemArray[i];
                item.TabIndex = i;
            }

            upd.Select();
            upd.Focus();

            OnPicklistFinishResize(upd);
        }

        private void RemoveUserDefinedFeatureItem(int index)
        {
            // Removes the row at index from the list and from Controls, moves each later row up
            // one slot and shrinks the control. Row 0 is the add row and is never removed here, so
            // index - 1 below is a valid row to focus.
            OnPicklistStartResize();

            _userDefinedItemArray.RemoveAt(index);
            Controls.RemoveAt(index);

            // Runs one step past the last row so the height is recomputed even when the removed
            // row was the last one; with one control left, the height falls back to 40, the first
            // row's height.
            for (int i = index; i <= _userDefinedItemArray.Count; i++)
            {
                if (i != _userDefinedItemArray.Count)
                {
                    UserDefinedFeatureItem item = _userDefinedItemArray[i];
                    if (i == 1)
                        item.Top = i * DEFAULT_ITEM_HEIGHT;
                    else
                        item.Top = (i - 1) * UserDefinedFeatureItemHeight + DEFAULT_ITEM_HEIGHT;

                    _userDefinedItemArray[i] = item;
                }

                Height = ((Controls.Count - 1) * UserDefinedFeatureItemHeight) + DEFAULT_ITEM_HEIGHT;

                if (Controls.Count == 1)
                    Height = DEFAULT_ITEM_HEIGHT;
            }

            // after removing the item, focus on the previous item
            UserDefinedFeatureItem userDefinedFeatureItem = _userDefinedItemArray[index - 1];
            userDefinedFeatureItem.Focus();
            userDefinedFeatureItem.Select();

            OnPicklistFinishResize(userDefinedFeatureItem);
        }

        public string GetFeatureText(int userDefinedIndex)
        {
            UserDefinedFeatureItem userDefinedFeatureItem = _userDefinedItemArray[userDefinedIndex];
            return userDefinedFeatureItem.Feature;
        }

        public int GetFeatureCount(int userDefinedIndex)
        {
            UserDefinedFeatureItem userDefinedFeatureItem = _userDefinedItemArray[userDefinedIndex];
            // Parses the row's count text as an int. Empty or non-numeric text yields 0, so "12"
            // gives 12 and "12a" gives 0.
            string f = userDefinedFeatureItem.Count;
            int result;
            if (f.Length > 0 && int.TryParse(userDefinedFeatureItem.Count, out result))
                return result;

            return 0;
        }

        public double GetFeatureAmount(int userDefinedIndex)
        {
            UserDefinedFeatureItem userDefinedFeatureItem = _userDefinedItemArray[userDefinedIndex];
            return userDefinedFeatureItem.Amount;
        }

        #endregion

        #region IDispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// NOTE: The following procedure is required by the Windows.Forms designer.
        /// It can be modified using the Windows.Forms designer.  Do not modify it
        /// using the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._upDownAmount = new DevExpress.XtraEditors.SpinEdit();
            this._lblTotal = new System.Windows.Forms.Label();
            this._txtFeature = new System.Windows.Forms.TextBox();
            this._lblFeatureHeader = new System.Windows.Forms.Label();
            this._lblCountHeader = new System.Windows.Forms.Label();
            this._lblAmountHeader = new System.Windows.Forms.Label();
            this._lblTotalHeader = new System.Windows.Forms.Label();
            this._lblAddRemove = new System.Windows.Forms.LinkLabel();
            this._upDownCount = new Core.UI.AsymSpinner2();
            ((System.ComponentModel.ISupportInitialize)(this._upDownAmount)).BeginInit();
            this.SuspendLayout();
            // 
            // _upDownAmount
            // 
            this._upDownAmount.Enabled = true;
            this._upDownAmount.Location = new System.Drawing.Point(220, 16);
            this._upDownAmount.Name = "_upDownAmount";
            // 
            // _upDownAmount.Properties
            // 
            this._upDownAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this._upDownAmount.Properties.ContextMenuStrip = null;
            this._upDownAmount.Properties.MaxValue = new decimal(new int[] {
            276447231,
            23283,
            0,
            131072});
            this._upDownAmount.Size = new System.Drawing.Size(112, 21);
            this._upDownAmount.TabIndex = 20;
            this._upDownAmount.Text = "0";
            // 
            // _lblTotal
            // 
            this._lblTotal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblTotal.Location = new System.Drawing.Point(344, 18);
            this._lblTotal.Name = "_lblTotal";
            this._lblTotal.Size = new System.Drawing.Size(128, 16);
            this._lblTotal.TabIndex = 19;
            // 
            // _txtFeature
            // 
            this._txtFeature.Location = new System.Drawing.Point(4, 16);
            this._txtFeature.Name = "_txtFeature";
            this._txtFeature.Size = new System.Drawing.Size(152, 20);
            this._txtFeature.TabIndex = 17;
            // 
            // _lblFeatureHeader
            // 
            this._lblFeatureHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblFeatureHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblFeatureHeader.Location = new System.Drawing.Point(4, 0);
            this._lblFeatureHeader.Name = "_lblFeatureHeader";
            this._lblFeatureHeader.Size = new System.Drawing.Size(48, 16);
            this._lblFeatureHeader.TabIndex = 13;
            this._lblFeatureHeader.Text = "Feature";
            // 
            // _lblCountHeader
            // 
            this._lblCountHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblCountHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCountHeader.Location = new System.Drawing.Point(164, 0);
            this._lblCountHeader.Name = "_lblCountHeader";
            this._lblCountHeader.Size = new System.Drawing.Size(40, 16);
            this._lblCountHeader.TabIndex = 12;
            this._lblCountHeader.Text = "Count";
            // 
            // _lblAmountHeader
            // 
            this._lblAmountHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblAmountHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAmountHeader.Location = new System.Drawing.Point(220, 0);
            this._lblAmountHeader.Name = "_lblAmountHeader";
            this._lblAmountHeader.Size = new System.Drawing.Size(54, 16);
            this._lblAmountHeader.TabIndex = 15;
            this._lblAmountHeader.Text = "Amount";
            // 
            // _lblTotalHeader
            // 
            this._lblTotalHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblTotalHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTotalHeader.Location = new System.Drawing.Point(340, 0);
            this._lblTotalHeader.Name = "_lblTotalHeader";
            this._lblTotalHeader.Size = new System.Drawing.Size(38, 16);
            this._lblTotalHeader.TabIndex = 14;
            this._lblTotalHeader.Text = "Total";
            // 
            // _lblAddRemove
            // 
            this._lblAddRemove.Location = new System.Drawing.Point(480, 24);
            this._lblAddRemove.Name = "_lblAddRemove";
            this._lblAddRemove.Size = new System.Drawing.Size(40, 16);
            this._lblAddRemove.TabIndex = 21;
            this._lblAddRemove.TabStop = true;
            this._lblAddRemove.Text = "Add";
            // 
            // _upDownCount
            // 
            this._upDownCount.Increment = 0;
            this._upDownCount.Location = new System.Drawing.Point(164, 16);
            this._upDownCount.Name = "_upDownCount";
            this._upDownCount.Size = new System.Drawing.Size(42, 23);
            this._upDownCount.TabIndex = 22;
            // 
            // UserDefinedFeature
            // 
            this.Controls.Add(this._upDownCount);
            this.Controls.Add(this._lblAddRemove);
            this.Controls.Add(this._upDownAmount);
            this.Controls.Add(this._lblTotal);
            this.Controls.Add(this._txtFeature);
            this.Controls.Add(this._lblFeatureHeader);
            this.Controls.Add(this._lblCountHeader);
            this.Controls.Add(this._lblAmountHeader);
            this.Controls.Add(this._lblTotalHeader);
            this.Name = "UserDefinedFeature";
            this.Size = new System.Drawing.Size(528, 48);
            ((System.ComponentModel.ISupportInitialize)(this._upDownAmount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private readonly System.ComponentModel.Container components;

        #endregion
    }
}
