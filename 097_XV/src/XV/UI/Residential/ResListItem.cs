/*
 * Presents one row made of a caption label, a drop-down list, a count spinner and an add/remove
 * link, and reports user actions on them through three events whose sender is the row itself.
 * Callers fill the list with AddQuestion, which shows each pair's value and records its key in
 * _dataDict under the item's list position. GetSelectedTag and SetSelections translate between
 * those keys and the selection. SetHorizontalSpacing or AdjustHorizontalSpacing then lay the
 * controls out left to right after the list is resized to fit its items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;

namespace XV.UI.Residential {
    public class ResListItem : UserControl {
        /// <summary>
        /// Raised when the add/remove link is clicked; no extra data is passed, so listeners act on
        /// the sender row.
        /// </summary>
        public event ResListItemAddRemoveClickedEventHandler
            ResListItemAddRemoveClicked = null;

        public delegate void ResListItemCbxSelectedItemChangedEventHandler(object sender, EventArgs e);
        public event ResListItemCbxSelectedItemChangedEventHandler
            ResListItemCbxSelectedItemChanged = null;

        public delegate void ResListItemSpinerValueChangedEventHandler(object sender, EventArgs e);
        public event ResListItemSpinerValueChangedEventHandler ResListItemSpinnerChanged = null;

        /// <summary>
        /// Pixel gaps used by SetHorizontalSpacing: 2 between the caption and the list, 19 after
        /// the list and after the spinner.
        /// </summary>
        private const int LBL_TO_CBX = 2;
        private const int CBX_TO_LBL = 19;

        /// <summary>
        /// Maps a list position to its key; AddQuestion and ClearItems keep it in step with the
        /// list items, so each key equals an index in the drop-down.
        /// </summary>
        private readonly Dictionary<int, string> _dataDict = new Dictionary<int, string>();
        private IContainer components;
        private LinkLabel _lblAddRemove;
        private Core.UI.AsymSpinner2 _upDownItemCount;
        private ComboBox _cbxItem;
        private Label _lblItem;

        public ResListItem() {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();

            Core.UI.LanguageReplacer.Replace(this);
        }

        public bool IsAddItem { get; set; }

        private void _cbxItem_SelectedIndexChanged(object sender, EventArgs e) {
            OnResListItemCbxSelectedItemChanged();
        }

        private void _upDownItemCount_Spinner2ValueChanged(object sender, EventArgs e) {
            OnResListItemSpinnerChanged();
        }

        private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OnResListItemAddRemoveClicked();
        }

        private void OnResListItemAddRemoveClicked() {
            // Copying the delegate to a local first means a listener removed between the null
            // check and the call cannot cause a null invocation.
            ResListItemAddRemoveClickedEventHandler handler = ResListItemAddRemoveClicked;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }

        private void OnResListItemCbxSelectedItemChanged() {
            ResListItemCbxSelectedItemChangedEventHandler handler = ResListItemCbxSelectedItemChanged;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }

        private void OnResListItemSpinnerChanged() {
            ResListItemSpinerValueChangedEventHandler handler = ResListItemSpinnerChanged;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }
        public int GetRightEdge() {
            return _lblAddRemove.Right;
        }

        [NotNullAttribute]
        public string GetSelectedTag() {
            string tag = string.Empty;
            int index = _cbxItem.SelectedIndex;
            if (_dataDict.ContainsKey(index)) {
                tag = _dataDict[index] as string;
            }
            if (string.IsNullOrEmpty(tag)) {
                return string.Empty;
            }
            return tag;
        }

        public int GetSelectedIndex() {
            return _cbxItem.SelectedIndex;
        }

        public int GetItemCount() {
            return _upDownItemCount.Value;
        }

        /// <summary>
        /// Selects the first list position whose key equals pair.Key and sets the spinner to
        /// pair.Value, but never below 1: a pair with value 0 leaves the count at 1. An empty list
        /// or an unknown key only clears the selection and leaves the count unchanged.
        /// </summary>
        public void SetSelections(KeyValuePair<string, int> pair) {
            if (_cbxItem.Items.Count == 0) {
                _cbxItem.SelectedIndex = -1;
                return;
            }
            string key = pair.Key;
            if (!_dataDict.ContainsValue(key)) {
                _cbxItem.SelectedIndex = -1;
                return;
            }
            foreach (KeyValuePair<int, string> pair2 in _dataDict) {
                if (pair2.Value == key) {
                    _cbxItem.SelectedIndex = pair2.Key;
                    _upDownItemCount.Value = pair.Value;
                    _upDownItemCount.Value = Math.Max(_upDownItemCount.Value, 1);
                    return;
                }
            }
        }

        /// <summary>
        /// The list is resized first so the chained positions follow its new width; when
        /// includeCount is false the spinner keeps its place and the link moves to where the
        /// spinner would start.
        /// </summary>
        public void SetHorizontalSpacing(bool includeCount) {
            if (_cbxItem != null) {
                FormUtils.AdjustComboBoxWidth(_cbxItem);
                _cbxItem.Left = _lblItem.Right + LBL_TO_CBX;
                if (includeCount) {
                    _upDownItemCount.Left = _cbxItem.Right + CBX_TO_LBL;
                    _lblAddRemove.Left = _upDownItemCount.Right + CBX_TO_LBL;
                } else {
                    _lblAddRemove.Left = _cbxItem.Right + CBX_TO_LBL;
                }
            }
        }

        public void SetAddRemoveText(string addRemoveText) {
            _lblAddRemove.Text = addRemoveText;
        }

        public void SetAddRemoveEnabled(bool enabled) {
            _lblAddRemove.Enabled = enabled;
        }

        public void SetMaxValue(int maxCount) {
            _upDownItemCount.MaxValue = maxCount;
        }

        public void SetItemCount(int itemCount) {
            _upDownItemCount.Value = itemCount;
        }

        /// <summary>
        /// Unlike SetHorizontalSpacing, this always places the spinner, uses fixed gaps of 21 and
        /// 13 pixels, and sizes the row to end 50 pixels past the link.
        /// </summary>
        public void AdjustHorizontalSpacing() {
            FormUtils.AdjustComboBoxWidth(_cbxItem);
            _upDownItemCount.Left = _cbxItem.Right + 21;
            _lblAddRemove.Left = _upDownItemCount.Right + 13;
            Width = _lblAddRemove.Right + 50;
        }

        /// <summary>
        /// Pairs with an empty key or value are ignored. The new entry goes at the current item
        /// count, so after two items the third is stored under 2.
        /// </summary>
        public void AddQuestion([NotNullAttribute] KeyValuePair<string, string> pair) {
            int count = _cbxItem.Items.Count;
            if (!_dataDict.ContainsKey(count)) {
                if (!string.IsNullOrEmpty(pair.Key) && !string.IsNullOrEmpty(pair.Value)) {
                    _dataDict.Add(count, pair.Key);
                    _cbxItem.Items.Add(pair.Value);
                }
            }
        }

        public void ShowAddRemoveLabel(bool show) {
            _lblAddRemove.Visible = show;
        }

        public void ShowCount(bool show) {
            _upDownItemCount.Visible = show;
        }

        public void ClearItems() {
            _cbxItem.Items.Clear();
            // Resets the count to 0, below the minimum of 1 that SetSelections applies.
            _upDownItemCount.Value = 0;
            _dataDict.Clear();
        }

        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            _lblAddRemove = new LinkLabel();
            _cbxItem = new ComboBox();
            _lblItem = new Label();
            _upDownItemCount = new Core.UI.AsymSpinner2();
            this.SuspendLayout();
            _lblAddRemove.AutoSize = true;
            _lblAddRemove.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _lblAddRemove.Location = new Point(248, 2);
            _lblAddRemove.Name = "_lblAddRemove";
            _lblAddRemove.Size = new Size(26, 13);
            _lblAddRemove.TabIndex = 4;
            _lblAddRemove.TabStop = true;
            _lblAddRemove.Text = "Add";
            _lblAddRemove.LinkClicked += new LinkLabelLinkClickedEventHandler(_lblAddRemove_LinkClicked);
            _cbxItem.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbxItem.FlatStyle = FlatStyle.System;
            _cbxItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _cbxItem.FormattingEnabled = true;
            _cbxItem.Location = new Point(35, 0);
            _cbxItem.Name = "_cbxItem";
            _cbxItem.Size = new Size(121, 21);
            _cbxItem.TabIndex = 1;
            _cbxItem.SelectedIndexChanged += new EventHandler(_cbxItem_SelectedIndexChanged);
            _lblItem.AutoSize = true;
            _lblItem.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _lblItem.Location = new Point(0, 3);
            _lblItem.Name = "_lblItem";
            _lblItem.Size = new Size(33, 13);
            _lblItem.TabIndex = 0;
            _lblItem.Text = "Item:";
            _upDownItemCount.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _upDownItemCount.Increment = 1;
            _upDownItemCount.Location = new Point(175, 0);
            _upDownItemCount.MaxLength = 5;
            _upDownItemCount.MaxValue = 99999;
            _upDownItemCount.Name = "_upDownItemCount";
            _upDownItemCount.Size = new Size(60, 23);
            _upDownItemCount.TabIndex = 3;
            _upDownItemCount.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(_upDownItemCount_Spinner2ValueChanged);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_lblAddRemove);
            this.Controls.Add(_upDownItemCount);
            this.Controls.Add(_cbxItem);
            this.Controls.Add(_lblItem);
            this.Name = "ResListItem";
            this.Size = new Size(650, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
