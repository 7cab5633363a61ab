/*
 * A WinForms row control for one item replacement: a label, an original-item combo, percent and
 * quantity spinners, a replacement-item combo, an optional quality combo and a conditional
 * checkbox below them. The caller fills the combos through AvailableSelections and
 * AvailableQualities, then reads or writes the whole row through UserSelections. Every edit
 * handler clears or re-runs validation, may re-evaluate the checkbox, and then raises DataChanged.
 * DataChanged is held back while UserSelections is being assigned, through the shared _onLoad
 * flag. All error text is shown on a single ErrorProvider icon beside the original-item combo. The
 * row's width and height follow which columns are visible and whether the checkbox shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using XV.UI.Residential;
using Core.UI;
using Ixrerio.Data.XVRes;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EDPL;

namespace XV.UI.AsBuilt {
    public class ItemReplacementControl : System.Windows.Forms.UserControl {

        /// <summary>
        /// Raised after any edit to a combo, spinner or the checkbox, but never while
        /// UserSelections is being assigned.
        /// </summary>
        public event EventHandler DataChanged;

        private const int LABEL_RIGHT_MARGIN = 8;
        private const int SCROLL_BAR_ADJUST = 20;


        #region Instance Fields
        /// <summary>
        /// The same list fills both the original and replacement combos; the combos hold only each
        /// pair's Desc, so selections are mapped back to pairs by matching Desc.
        /// </summary>
        private List<ItemReplPair> _availableSelections = new List<ItemReplPair>();
        private List<ItemReplPair> _availableQualities = new List<ItemReplPair>();

        /// <summary>
        /// When false, the edit handlers clear the error icon instead of validating.
        /// </summary>
        private bool _showErrorIcons = false;

        /// <summary>
        /// Last validation message, or text set through ErrorIconText; null means no error.
        /// </summary>
        private string _errorText = null;
        private bool _qualityVisible = false;
        private bool _checkBoxVisible = false;
        private bool _percentVisible = true;
        private bool _quantityVisible = true;
        private bool _replacementItemVisible = true;
        /// <summary>
        /// Set from outside through PercentOver100; ValidateData reports it only when no other
        /// validation message applies.
        /// </summary>
        private bool _percentOver100 = false;
        /// <summary>
        /// True only inside the UserSelections setter, so the handlers fired by the combo and
        /// spinner assignments there raise no DataChanged.
        /// </summary>
        private bool _onLoad;

        /// <summary>
        /// Each pair is read as a rule: Tag is an original item's tag and Desc is a replacement
        /// item's tag; a match shows the checkbox.
        /// </summary>
        private List<ItemReplPair> _checkBoxDisplayConditions = new List<ItemReplPair>();
        #endregion

        #region Windows Form Designer fields
        private System.Windows.Forms.Label _labelItemDesc;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Panel _panelTop;
        private System.Windows.Forms.ComboBox _comboBoxOriginalItem;
        private System.Windows.Forms.Panel _panelOriginalPercent;
        private System.Windows.Forms.Label _labelOriginalPercentSign;
        private System.Windows.Forms.Panel _panelQuantity;
        private System.Windows.Forms.CheckBox _checkBox;
        private AsymSpinner2 _numericUpDownOriginalPercent;
        private AsymSpinner2 _numericUpDownQuantityReplaced;
        private System.Windows.Forms.Panel _panelReplacementItemSeparator;
        private System.Windows.Forms.ComboBox _comboBoxReplacementItem;
        private System.Windows.Forms.ComboBox _comboBoxQuality;
        private System.ComponentModel.IContainer components;
        #endregion



        #region Form Code
        public ItemReplacementControl() {
            //Control Init
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();


            // Called after InitializeComponent, so the child controls already exist when it
            // receives this control.
            LanguageReplacer.Replace(this);

            this._errorProvider.ContainerControl = (ContainerControl)(object)this.Parent;
            // Every validation message is attached to the original-item combo, so its icon on the
            // left stands for the whole row.
            _errorProvider.SetIconAlignment(_comboBoxOriginalItem, ErrorIconAlignment.MiddleLeft);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._labelItemDesc = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._panelTop = new System.Windows.Forms.Panel();
            this._comboBoxQuality = new System.Windows.Forms.ComboBox();
            this._comboBoxReplacementItem = new System.Windows.Forms.ComboBox();
            this._panelReplacementItemSeparator = new System.Windows.Forms.Panel();
            this._panelQuantity = new System.Windows.Forms.Panel();
            this._numericUpDownQuantityReplaced = new Core.UI.AsymSpinner2();
            this._panelOriginalPercent = new System.Windows.Forms.Panel();
            this._labelOriginalPercentSign = new System.Windows.Forms.Label();
            this._numericUpDownOriginalPercent = new Core.UI.AsymSpinner2();
            this._comboBoxOriginalItem = new System.Windows.Forms.ComboBox();
            this._checkBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._panelTop.SuspendLayout();
            this._panelQuantity.SuspendLayout();
            this._panelOriginalPercent.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelItemDesc
            // 
            this._labelItemDesc.Dock = System.Windows.Forms.DockStyle.Left;
            this._labelItemDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelItemDesc.Location = new System.Drawing.Point(0, 0);
            this._labelItemDesc.Name = "_labelItemDesc";
            this._labelItemDesc.Size = new System.Drawing.Size(141, 29);
            this._labelItemDesc.TabIndex = 0;
            this._labelItemDesc.Text = "Floor Covering";
            // 
            // _errorProvider
            // 
            this._errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._errorProvider.ContainerControl = this;
            // 
            // _panelTop
            // 
            this._panelTop.Controls.Add(this._comboBoxQuality);
            this._panelTop.Controls.Add(this._comboBoxReplacementItem);
            this._panelTop.Controls.Add(this._panelReplacementItemSeparator);
            this._panelTop.Controls.Add(this._panelQuantity);
            this._panelTop.Controls.Add(this._panelOriginalPercent);
            this._panelTop.Controls.Add(this._comboBoxOriginalItem);
            this._panelTop.Controls.Add(this._labelItemDesc);
            this._panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._panelTop.Location = new System.Drawing.Point(0, 0);
            this._panelTop.Name = "_panelTop";
            this._panelTop.Size = new System.Drawing.Size(748, 29);
            this._panelTop.TabIndex = 0;
            // 
            // _comboBoxQuality
            // 
            this._comboBoxQuality.Dock = System.Windows.Forms.DockStyle.Left;
            this._comboBoxQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxQuality.Location = new System.Drawing.Point(636, 0);
            this._comboBoxQuality.Name = "_comboBoxQuality";
            this._comboBoxQuality.Size = new System.Drawing.Size(120, 21);
            this._comboBoxQuality.TabIndex = 15;
            this._comboBoxQuality.Visible = false;
            this._comboBoxQuality.SelectedIndexChanged += new System.EventHandler(this._comboBoxQuality_SelectedIndexChanged);
            this._comboBoxQuality.VisibleChanged += new System.EventHandler(this._comboBoxQuality_VisibleChanged);
            this._comboBoxQuality.LocationChanged += new System.EventHandler(this._comboBoxQuality_LocationChanged);
            // 
            // _comboBoxReplacementItem
            // 
            this._comboBoxReplacementItem.Dock = System.Windows.Forms.DockStyle.Left;
            this._comboBoxReplacementItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxReplacementItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._comboBoxReplacementItem.Location = new System.Drawing.Point(456, 0);
            this._comboBoxReplacementItem.MaxDropDownItems = 30;
            this._comboBoxReplacementItem.Name = "_comboBoxReplacementItem";
            this._comboBoxReplacementItem.Size = new System.Drawing.Size(180, 21);
            this._comboBoxReplacementItem.TabIndex = 14;
            this._comboBoxReplacementItem.SelectedIndexChanged += new System.EventHandler(this._comboBoxReplacementItem_SelectedIndexChanged);
            this._comboBoxReplacementItem.LocationChanged += new System.EventHandler(this._comboBoxReplacementItem_LocationChanged);
            // 
            // _panelReplacementItemSeparator
            // 
            this._panelReplacementItemSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this._panelReplacementItemSeparator.Location = new System.Drawing.Point(452, 0);
            this._panelReplacementItemSeparator.Name = "_panelReplacementItemSeparator";
            this._panelReplacementItemSeparator.Size = new System.Drawing.Size(4, 29);
            this._panelReplacementItemSeparator.TabIndex = 13;
            // 
            // _panelQuantity
            // 
            this._panelQuantity.Controls.Add(this._numericUpDownQuantityReplaced);
            this._panelQuantity.Dock = System.Windows.Forms.DockStyle.Left;
            this._panelQuantity.Location = new System.Drawing.Point(384, 0);
            this._panelQuantity.Name = "_panelQuantity";
            this._panelQuantity.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this._panelQuantity.Size = new System.Drawing.Size(68, 29);
            this._panelQuantity.TabIndex = 10;
            // 
            // _numericUpDownQuantityReplaced
            // 
            this._numericUpDownQuantityReplaced.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._numericUpDownQuantityReplaced.Increment = 1;
            this._numericUpDownQuantityReplaced.Location = new System.Drawing.Point(4, 0);
            this._numericUpDownQuantityReplaced.MaxLength = 0;
            this._numericUpDownQuantityReplaced.Name = "_numericUpDownQuantityReplaced";
            this._numericUpDownQuantityReplaced.Size = new System.Drawing.Size(64, 23);
            this._numericUpDownQuantityReplaced.TabIndex = 11;
            this._numericUpDownQuantityReplaced.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._numericUpDownQuantityReplaced_ValueChanged);
            // 
            // _panelOriginalPercent
            // 
            this._panelOriginalPercent.Controls.Add(this._labelOriginalPercentSign);
            this._panelOriginalPercent.Controls.Add(this._numericUpDownOriginalPercent);
            this._panelOriginalPercent.Dock = System.Windows.Forms.DockStyle.Left;
            this._panelOriginalPercent.Location = new System.Drawing.Point(320, 0);
            this._panelOriginalPercent.Name = "_panelOriginalPercent";
            this._panelOriginalPercent.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this._panelOriginalPercent.Size = new System.Drawing.Size(64, 29);
            this._panelOriginalPercent.TabIndex = 9;
            // 
            // _labelOriginalPercentSign
            // 
            this._labelOriginalPercentSign.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelOriginalPercentSign.Location = new System.Drawing.Point(48, 0);
            this._labelOriginalPercentSign.Name = "_labelOriginalPercentSign";
            this._labelOriginalPercentSign.Size = new System.Drawing.Size(16, 22);
            this._labelOriginalPercentSign.TabIndex = 12;
            this._labelOriginalPercentSign.Text = "%";
            this._labelOriginalPercentSign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _numericUpDownOriginalPercent
            // 
            this._numericUpDownOriginalPercent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._numericUpDownOriginalPercent.Increment = 10;
            this._numericUpDownOriginalPercent.Location = new System.Drawing.Point(4, 0);
            this._numericUpDownOriginalPercent.Name = "_numericUpDownOriginalPercent";
            this._numericUpDownOriginalPercent.Size = new System.Drawing.Size(44, 23);
            this._numericUpDownOriginalPercent.TabIndex = 11;
            this._numericUpDownOriginalPercent.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._numericUpDownOriginalPercent_ValueChanged);
            // 
            // _comboBoxOriginalItem
            // 
            this._comboBoxOriginalItem.Dock = System.Windows.Forms.DockStyle.Left;
            this._comboBoxOriginalItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxOriginalItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._comboBoxOriginalItem.Location = new System.Drawing.Point(141, 0);
            this._comboBoxOriginalItem.MaxDropDownItems = 30;
            this._comboBoxOriginalItem.Name = "_comboBoxOriginalItem";
            this._comboBoxOriginalItem.Size = new System.Drawing.Size(179, 21);
            this._comboBoxOriginalItem.TabIndex = 2;
            this._comboBoxOriginalItem.SelectedIndexChanged += new System.EventHandler(this._comboBoxOriginalItem_SelectedIndexChanged);
            // 
            // _checkBox
            // 
            this._checkBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._checkBox.Location = new System.Drawing.Point(100, 24);
            this._checkBox.Name = "_checkBox";
            this._checkBox.Size = new System.Drawing.Size(648, 24);
            this._checkBox.TabIndex = 1;
            this._checkBox.Visible = false;
            this._checkBox.VisibleChanged += new System.EventHandler(this._checkBox_VisibleChanged);
            this._checkBox.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
            // 
            // ItemReplacementControl
            // 
            this.Controls.Add(this._checkBox);
            this.Controls.Add(this._panelTop);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ItemReplacementControl";
            this.Size = new System.Drawing.Size(748, 33);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._panelTop.ResumeLayout(false);
            this._panelQuantity.ResumeLayout(false);
            this._panelOriginalPercent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Showing or hiding the quality combo changes which column ends the row.
        /// </summary>
        private void _comboBoxQuality_VisibleChanged(object sender, System.EventArgs e) {
            SetWidth();
        }

        /// <summary>
        /// Columns are docked left, so the row's width is the Right edge of the last visible
        /// column, checked from right to left, starting with the quality combo when it is shown.
        /// </summary>
        private void SetWidth() {
            if (QualityVisible) {
                this.Width = _comboBoxQuality.Right;
            }
            else if (ReplacementItemVisible) {
                this.Width = _comboBoxReplacementItem.Right;
            }
            else if (this.QuantityVisible) {
                this.Width = _panelQuantity.Right;
            }
            else if (PercentVisible) {
                this.Width = _panelOriginalPercent.Right;
            }
            else {
                this.Width = _comboBoxOriginalItem.Right;
            }
        }

        private void _checkBox_VisibleChanged(object sender, System.EventArgs e) {
            // Grows the row to include the checkbox below the top panel (24 + 24 = 48) or shrinks
            // it back to the panel's 29.
            if (_checkBox.Visible) {
                this.Height = _checkBox.Bottom;
            }
            else {
                this.Height = _panelTop.Bottom;
            }
        }

        /// <summary>
        /// Docked columns move when an earlier column is shown, hidden or resized, so the width is
        /// recomputed from the new Right edge.
        /// </summary>
        private void _comboBoxReplacementItem_LocationChanged(object sender, System.EventArgs e) {
            SetWidth();
        }

        private void _comboBoxQuality_LocationChanged(object sender, System.EventArgs e) {
            SetWidth();
        }


        private void OnDataChanged() {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            EventHandler temp = DataChanged;
            if (!_onLoad) {
                if (temp != null) {
                    temp(this, EventArgs.Empty);
                }
            }
        }


        private void _comboBoxOriginalItem_SelectedIndexChanged(object sender, System.EventArgs e) {
            // With error icons off, any earlier icon is cleared, so a stale message never remains
            // after an edit.
            if (this._showErrorIcons) {
                ValidateData();
            }
            else {
                _errorProvider.SetError(_comboBoxOriginalItem, null);
            }
            
            // Re-evaluated on every original-item change, because the checkbox rule depends on
            // both the original and the replacement tag.
            DisplayCheckBoxIfShould();
            // While UserSelections is being assigned, the spinners are left as they are, so their
            // enabled state is not recomputed from this change.
            if (!_onLoad) {
                UpdateSpinnersEnabled();
            }
            OnDataChanged();

        }

        private void _numericUpDownOriginalPercent_ValueChanged(object sender, System.EventArgs e) {
            if (this._showErrorIcons) {
                ValidateData();
            }
            else {
                _errorProvider.SetError(_comboBoxOriginalItem, null);
            }
            OnDataChanged();
        }

        private void _numericUpDownQuantityReplaced_ValueChanged(object sender, System.EventArgs e) {
            if (this._showErrorIcons) {
                ValidateData();
            }
            else {
                _errorProvider.SetError(_comboBoxOriginalItem, null);
            }
            OnDataChanged();
        }

        private void _comboBoxReplacementItem_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (this._showErrorIcons) {
                ValidateData();
            }
            else {
                _errorProvider.SetError(_comboBoxOriginalItem, null);
            }

            DisplayCheckBoxIfShould();
            OnDataChanged();
        }

        private void _comboBoxQuality_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (this._showErrorIcons) {
                ValidateData();
            }
            else {
                _errorProvider.SetError(_comboBoxOriginalItem, null);
            }

            OnDataChanged();
        }

        /// <summary>
        /// Checking the box has no validation rule; it only signals the change.
        /// </summary>
        private void _checkBox_CheckedChanged(object sender, System.EventArgs e) {
            OnDataChanged();
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Each assignment here fires its control's change handler; with _onLoad true, as in the
        /// UserSelections setter, those handlers raise no DataChanged.
        /// </summary>
        public void Clear() {
            _comboBoxOriginalItem.SelectedIndex = - 1;
            _comboBoxReplacementItem.SelectedIndex = -1;
            _comboBoxQuality.SelectedIndex = -1;
            _numericUpDownOriginalPercent.Value = 0;
            _numericUpDownQuantityReplaced.Value = 0;
        }

        public string ValidateData() {
            // The over-100 check runs only when GetValidationMessage found nothing, so a missing
            // field always takes precedence over the total-percentage message.
            _errorText = GetValidationMessage();
            if (_percentOver100 && _errorText == null) {
                //Only check for this specific error if we didn't produce a different one.
                _errorText = XVRS.TOTAL_PERCENTAGE_REPLACED_IS_GREATER_THAN_100DOT;
                // The over-100 message is shown on the icon and kept in _errorText, but the caller
                // receives null.
                _errorProvider.SetError(this._comboBoxOriginalItem, _errorText);
                return null;
            }
            _errorProvider.SetError(this._comboBoxOriginalItem, _errorText);

            return _errorText;
        }

        public void SetEnabled(bool enabled) {
            this._comboBoxOriginalItem.Enabled = enabled;
            // Enabling does not simply turn the spinners on: they follow the original selection,
            // so with original index 0 they stay disabled at 0.
            if (enabled) {
                this.UpdateSpinnersEnabled();
            }
            else {
                this._numericUpDownOriginalPercent.Enabled = false;
                this._numericUpDownQuantityReplaced.Enabled = false;
            }
            this._comboBoxReplacementItem.Enabled = enabled;
            _comboBoxQuality.Enabled = enabled;
        }
        #endregion

        /// <summary>
        /// Items are stored as Desc strings, so the selected string is matched back to its pair;
        /// with duplicate Desc values the first pair in the list wins. No selection, an empty
        /// string or no match all give null.
        /// </summary>
        private static ItemReplPair GetSelectedItem(ComboBox combo, List<ItemReplPair> pairs) {
            string selection;
            if (combo.SelectedItem != null) {
                selection = (string)combo.SelectedItem;
                if (!(selection.Length > 0)) {
                    return null;
                }

                foreach (ItemReplPair item in pairs) {
                    if (item.Desc == selection) {
                        return item;
                    }
                }
            }

            return null;
        }

        #region Private Functions

        private void DisplayCheckBoxIfShould() {
            // Both combos must show text and both must map to a pair; otherwise the checkbox is
            // hidden.
            if (this._comboBoxOriginalItem.Text.Length > 0 && this._comboBoxReplacementItem.Text.Length > 0) {
                ItemReplPair originalSelection = GetSelectedItem(this._comboBoxOriginalItem, this._availableSelections);
                ItemReplPair replacementSelection = GetSelectedItem(this._comboBoxReplacementItem, this._availableSelections);
                if (originalSelection != null && replacementSelection != null) {
                    string originalTag = originalSelection.Tag;
                    string replacementTag = replacementSelection.Tag;

                    foreach (ItemReplPair condition in this._checkBoxDisplayConditions) {
                        // For example, original tag "A" and replacement tag "B" show the checkbox
                        // only if some condition has Tag "A" and Desc "B"; the first match ends
                        // the search.
                        if (condition.Tag == originalTag && condition.Desc == replacementTag) {
                            _checkBox.Visible = true;
                            return;
                        }
                    }
                }
            }

            // Hiding also unchecks the box, so a checked state never survives while the checkbox
            // is not shown.
            _checkBox.Checked = false;
            _checkBox.Visible = false;
        }

        private string GetValidationMessage() {
            // Index 0 counts as no selection here and in HasData and the spinner updates, not just
            // index -1.
            bool originalSelected = this._comboBoxOriginalItem.SelectedIndex > 0;
            bool originalIsNone = string.Compare(this._comboBoxOriginalItem.Text, XVRS.NONE, true) == 0;
            bool percentEntered = this._numericUpDownOriginalPercent.Value > 0;
            bool quantityEntered = this._numericUpDownQuantityReplaced.Value > 0;
            bool replacementSelected = this._comboBoxReplacementItem.SelectedIndex > 0;
            bool replacementIsNone = string.Compare(this._comboBoxReplacementItem.Text, XVRS.NONE, true) == 0;
            bool qualitySelected = this._comboBoxQuality.SelectedIndex > 0;

            // Checked first, so both combos reading the none text gives this message even when
            // other fields are filled; the comparison ignores case.
            if (originalIsNone && replacementIsNone) {
                return XVRS.NO_ORIGINAL_ITEM_SELECTED_AND_NO_REPLACEMENT_ITEM_SELECTEDDOT;
            }

            // Fields are checked left to right and only visible ones count; for example, original
            // index 2 with a visible percent spinner at 0 returns the percentage message before
            // quantity is looked at.
            if (originalSelected) {
                if (this.PercentVisible && !percentEntered) {
                    return XVRS.NO_REPLACEMENT_PERCENTAGE_ENTEREDDOT;
                }
                if (this.QuantityVisible && !quantityEntered) {
                    return XVRS.NO_REPLACEMENT_QUANTITY_ENTEREDDOT;
                }
                if (this.ReplacementItemVisible && !replacementSelected) {
                    return XVRS.NO_REPLACEMENT_ITEM_SELECTEDDOT;
                }
                if (this.QualityVisible && !qualitySelected) {
                    return XVRS.NO_REPLACEMENT_QUALITY_SELECTEDDOT;
                }
            }
            else {
                // Without an original item, the row is invalid only if a visible replacement combo
                // has a selection above index 0; an entirely empty row returns null.
                if (this.ReplacementItemVisible) {
                    if (replacementSelected) {
                        return XVRS.NO_ORIGINAL_ITEM_SELECTEDDOT;
                    }
                }
            }
            return null;
        }

        private void UpdateSpinnersEnabled() {
            UpdatePercentEnabled();
            UpdateQuantityEnabled();
        }

        private void UpdatePercentEnabled() {
            int index = this._comboBoxOriginalItem.SelectedIndex;
            // The percent spinner is enabled only once an original item above index 0 is chosen;
            // otherwise it is disabled and reset to 0, which fires its change handler.
            bool enable = index > 0;
            if (this.PercentVisible) {
                this._numericUpDownOriginalPercent.Enabled = enable;
                if (!enable) {
                    this._numericUpDownOriginalPercent.Value = 0;
                }
            }
        }

        /// <summary>
        /// Same rule as UpdatePercentEnabled, applied to the quantity spinner; nothing changes
        /// while the spinner is hidden.
        /// </summary>
        private void UpdateQuantityEnabled() {
            int index = this._comboBoxOriginalItem.SelectedIndex;
            bool enable = index > 0;
            if (this.QuantityVisible) {
                this._numericUpDownQuantityReplaced.Enabled = enable;
                if (!enable) {
                    this._numericUpDownQuantityReplaced.Value = 0;
                }
            }
        }
        #endregion

        #region Properties
        [Category("Appearance")]
        [Browsable(true)]
        public string DisplayText {
            get { return _labelItemDesc.Text; }
            set {
                _labelItemDesc.Text = value;
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public int LabelWidth {
            get { return _labelItemDesc.Width; }
            set {
                _labelItemDesc.Width = value;
                SetWidth();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public int OriginalItemWidth {
            get { return _comboBoxOriginalItem.Width; }
            set {
                _comboBoxOriginalItem.Width = value;
                SetWidth();
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        public int ReplacementItemWidth {
            get { return _comboBoxReplacementItem.Width; }
            set {
                _comboBoxReplacementItem.Width = value;
                SetWidth();
            }
        }

        /// <summary>
        /// When shown again, the spinner's enabled state is brought in line with the current
        /// original selection.
        /// </summary>
        [Category("Behavior")]
        public bool PercentVisible {
            get { return _percentVisible; }
            set {
                _percentVisible = value;
                this._panelOriginalPercent.Visible = value;
                if (_percentVisible) {
                    UpdatePercentEnabled();
                }
                SetWidth();
            }
        }

        [Category("Behavior")]
        public bool QuantityVisible {
            get { return _quantityVisible; }
            set {
                _quantityVisible = value;
                this._panelQuantity.Visible = value;
                if (_quantityVisible) {
                    UpdateQuantityEnabled();
                }
                SetWidth();
            }
        }

        [Category("Behavior")]
        public bool QualityVisible {
            get { return _qualityVisible; }
            set {
                _qualityVisible = value;
                this._comboBoxQuality.Visible = value;
                SetWidth();
            }
        }

        /// <summary>
        /// Sets visibility directly; the next combo change or CheckBoxDisplayConditions assignment
        /// re-applies the condition rule and can hide it again.
        /// </summary>
        [Category("Behavior")]
        public bool CheckboxVisible {
            get { return _checkBoxVisible; }
            set {
                _checkBoxVisible = value;
                this._checkBox.Visible = value;
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        public string CheckBoxText {
            get { return this._checkBox.Text; }
            set { this._checkBox.Text = value; }
        }

        /// <summary>
        /// Raw spinner value; 0 also stands for nothing entered.
        /// </summary>
        [Browsable(false)]
        public decimal PercentValue {
            get { return _numericUpDownOriginalPercent.Value; }
        }

        /// <summary>
        /// Validation re-runs only when the value actually changes, and it sets the icon whether or
        /// not error icons are turned on.
        /// </summary>
        public bool PercentOver100 {
            get { return _percentOver100; }
            set {
                if (_percentOver100 != value) {
                    _percentOver100 = value;
                    ValidateData();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ItemReplPair> CheckBoxDisplayConditions {
            get { return this._checkBoxDisplayConditions; }
            // Replaces the list reference rather than copying it, and re-applies the rule at once
            // against the current selections.
            set {
                this._checkBoxDisplayConditions = value;
                this.DisplayCheckBoxIfShould();
            }
        }

        [Category("Behavior")]
        public bool ReplacementItemVisible {
            get { return this._replacementItemVisible; }
            set {
                this._replacementItemVisible = value;
                this._comboBoxReplacementItem.Visible = value;
                SetWidth();
            }
        }
		
        /// <summary>
        /// Widens the drop-down list to the widest item text, adding SCROLL_BAR_ADJUST when more
        /// than MaxDropDownItems items make the list scroll; it never narrows it. For example, a
        /// 179-wide combo with 40 items whose longest text measures 210 gets a DropDownWidth of
        /// 230.
        /// </summary>
        private void AdjustDropdownWidth(ComboBox cb) {
            int newDropDownWidth = 0;
            string itemText;
            int mayBeNewWidth;
            foreach (object item in cb.Items) {
                itemText = item.ToString();
                if (itemText.Length > 0) {
                    mayBeNewWidth = TextRenderer.MeasureText(itemText, cb.Font).Width;
                    if (cb.Items.Count > cb.MaxDropDownItems) {
                        mayBeNewWidth += SCROLL_BAR_ADJUST;
                    }
                    // A width is applied only when it beats the widest seen so far, the combo's
                    // own width and the current drop-down width; empty strings are skipped.
                    if (mayBeNewWidth > newDropDownWidth
                        && mayBeNewWidth > cb.Width
                        && mayBeNewWidth > cb.DropDownWidth) {
                        cb.DropDownWidth = mayBeNewWidth;
                        newDropDownWidth = mayBeNewWidth;
                    }

                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ItemReplPair> AvailableSelections {
            // Clearing and refilling the items drops any current selection in both combos, so
            // selections should be assigned after this.
            set {
                this._availableSelections = value;
                this._comboBoxOriginalItem.Items.Clear();
                this._comboBoxReplacementItem.Items.Clear();

                foreach (ItemReplPair pair in _availableSelections) {
                    this._comboBoxOriginalItem.Items.Add(pair.Desc);
                    this._comboBoxReplacementItem.Items.Add(pair.Desc);
                }
                AdjustDropdownWidth(this._comboBoxOriginalItem);
                AdjustDropdownWidth(this._comboBoxReplacementItem);


            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ItemReplPair> AvailableQualities {
            set {
                this._availableQualities = value;
                this._comboBoxQuality.Items.Clear();

                foreach (ItemReplPair pair in this._availableQualities) {
                    this._comboBoxQuality.Items.Add(pair.Desc);
                }

                AdjustDropdownWidth(this._comboBoxQuality);
            }
        }

        [Browsable(false)]
        public ItemReplSelections UserSelections {
            // Returns null unless the original or the visible replacement maps to a pair with a
            // non-empty Tag whose Desc is not the none text, compared ignoring case; a row with
            // only "none" in both yields null.
            get {
                bool somethingSelected = false;
                ItemReplSelections userSelections = new ItemReplSelections();


                ItemReplPair selection = GetSelectedItem(this._comboBoxOriginalItem, this._availableSelections);
                if (selection != null && selection.Tag.Length > 0) {
                    userSelections.OriginalItemTag = selection.Tag;
                    userSelections.OriginalItemDesc = selection.Desc;
                    if (string.Compare(selection.Desc, XVRS.NONE_LOWER_CASE, true) != 0) {
                        somethingSelected = true;
                    }
                }

                // A hidden replacement combo contributes nothing, even if it still holds a
                // selection.
                if (this._replacementItemVisible) {
                    selection = GetSelectedItem(this._comboBoxReplacementItem, this._availableSelections);
                } else {
                    selection = null;
                }
                if (selection != null && selection.Tag.Length > 0) {
                    userSelections.ReplacementItemTag = selection.Tag;
                    userSelections.ReplacementItemDesc = selection.Desc;
                    if (string.Compare(selection.Desc, XVRS.NONE_LOWER_CASE, true) != 0) {
                        somethingSelected = true;
                    }
                }

                if ((!somethingSelected)) {
                    return null;
                }

                // Percent and quantity are copied only when above 0, so 0 leaves
                // ItemReplSelections' own defaults in place.
                int number = this._numericUpDownOriginalPercent.Value;
                if (number > 0) {
                    userSelections.Percent = number;
                }

                number = this._numericUpDownQuantityReplaced.Value;
                if (number > 0) {
                    userSelections.Quantity = number;
                }
                if (this._checkBox.Checked) {
                    userSelections.Checked = true;
                }

                return userSelections;
            }
            set {
                // Setting _onLoad first keeps the handlers fired by the assignments below from
                // raising DataChanged or recomputing spinner state; it is reset on both exit
                // paths.
                this._onLoad = true;
                if (value == null) {
                    this.Clear();
                    _onLoad = false;
                    return;
                }

                // Combos are selected by Desc string; null clears the selection instead.
                if (value.OriginalItemDesc != null) {
                    this._comboBoxOriginalItem.SelectedItem = value.OriginalItemDesc;
                }
                else {
                    this._comboBoxOriginalItem.SelectedIndex = -1;
                }

                
                if (value.ReplacementItemDesc != null) {
                    this._comboBoxReplacementItem.SelectedItem = value.ReplacementItemDesc;
                }
                else {
                    this._comboBoxReplacementItem.SelectedIndex = -1;
                }

                // Values outside the spinner's MinValue..MaxValue range are replaced by 0 rather
                // than clamped.
                if (value.Percent >= _numericUpDownOriginalPercent.MinValue && value.Percent <= _numericUpDownOriginalPercent.MaxValue) {
                    this._numericUpDownOriginalPercent.Value = value.Percent;
                }
                else {
                    _numericUpDownOriginalPercent.Value = 0;
                }

                if (value.Quantity >= _numericUpDownQuantityReplaced.MinValue && value.Quantity <= _numericUpDownQuantityReplaced.MaxValue) {
                    _numericUpDownQuantityReplaced.Value = value.Quantity;
                }
                else {
                    _numericUpDownQuantityReplaced.Value = 0;
                }

                // Assigned last, because selecting the combos above runs DisplayCheckBoxIfShould,
                // which unchecks the box whenever it hides it.
                this._checkBox.Checked = value.Checked;
                _onLoad = false;
            }
        }

        [Browsable(false)]
        public string ErrorIconText {
            get { return this._errorText; }
            // Stores the text either way; it is shown only while error icons are on, and
            // ShowErrorIcons shows it later.
            set {
                this._errorText = value;
                if (_showErrorIcons) {
                    _errorProvider.SetError(this._comboBoxOriginalItem, this._errorText);
                }
            }
        }

        [Browsable(false)]
        public bool HasData {
            // True as soon as any visible field holds something: an original or replacement above
            // index 0 that is not the none text, a spinner above 0, or a quality above index 0.
            get {
                if (_comboBoxOriginalItem.SelectedIndex > 0 && (string.Compare(_comboBoxOriginalItem.Text, XVRS.NONE_LOWER_CASE, true) != 0)) {
                    return true;
                }
                if (PercentVisible && _numericUpDownOriginalPercent.Value > 0) {
                    return true;
                }
                if (QuantityVisible && _numericUpDownQuantityReplaced.Value > 0) {
                    return true;
                }
                if (ReplacementItemVisible && _comboBoxReplacementItem.SelectedIndex > 0 
                    && (string.Compare(_comboBoxReplacementItem.Text, XVRS.NONE_LOWER_CASE, true) != 0)) {
                    return true;
                }
                if (QualityVisible && _comboBoxQuality.SelectedIndex > 0) {
                    return true;
                }
                return false;
            }
        }

        [Browsable(false)]
        public bool ShowErrorIcons {
            get { return _showErrorIcons; }
            // Turning icons on shows the stored message without re-validating; turning them off
            // clears the icon but keeps the text.
            set {
                _showErrorIcons = value;
                if (_showErrorIcons) {
                    _errorProvider.SetError(_comboBoxOriginalItem, _errorText);
                }
                else {
                    _errorProvider.SetError(_comboBoxOriginalItem, null);
                }
            }
        }

        [Category("Data")]
        public int MaxQuantity {
            // Also bounds the UserSelections setter, which writes 0 for any quantity above this
            // maximum.
            get { return _numericUpDownQuantityReplaced.MaxValue; }
            set { _numericUpDownQuantityReplaced.MaxValue = value; }
        }
        #endregion

    }
}
