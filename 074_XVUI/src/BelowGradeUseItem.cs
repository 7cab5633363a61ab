/*
 * Shows one below-grade use as a row with a check box that holds the use name, a percentage
 * spinner and a quality drop-down, and keeps the three consistent with each other. A nonzero
 * percent checks the box and a zero percent unchecks it. Unchecking sets the percent to 0, and
 * checking sets it to 100 when it was 0. Committing a quality choice checks the box. Percent
 * changes raise PercentChanged and then BelowGradeUseItemChanged. Quality commits and check-box
 * clicks raise only BelowGradeUseItemChanged. Whether the spinner has focus decides if a value
 * change counts as a manual edit.
 */
#region U14USING
using System;
using System.Collections.Generic;
using Core.UI;
using System.Windows.Forms;
#endregion //U14USING

namespace XV.UI
{
    public class BelowGradeUseItem : UserControl
    {
        /// <summary>
        /// Percent applied by _useCheck_CheckedChanged when the box becomes checked while the
        /// percent is 0.
        /// </summary>
        private const int DEFAULT_VALUE = 100;
        /// <summary>
        /// Pixels added to a measured item width when the list holds more items than
        /// MaxDropDownItems, leaving room for the drop-down scroll bar.
        /// </summary>
        private const int SCROLL_BAR_ADJUST = 20;
        /// <summary>
        /// Parallel to _qualityDescs: the tag at index i belongs to the description at index i, and
        /// QualityTag maps through that shared index.
        /// </summary>
        private List<string> _qualityTags;
        private List<string> _qualityDescs;
        private string _useTag;
        /// <summary>
        /// True between the spinner's Enter and Leave events, so it marks value changes made while
        /// the spinner has focus.
        /// </summary>
        private bool _spinnerEntered;
        /// <summary>
        /// Recomputed by SetEditedManually on every spinner value change, so it describes only the
        /// most recent change.
        /// </summary>
        private bool _editedManually;
        private System.ComponentModel.Container components = null;
        private AsymSpinner2 _usePercent;
        private ComboBox _cmbQuality;
        private CheckBox _useCheck;
        private Label label1;

        /// <summary>
        /// BelowGradeUseItem constructor
        /// </summary>
        public BelowGradeUseItem(string useName, string useTag, int belowGradeUse, 
            List<string> qualityTags, List<string> qualityDescs, int selectedIndex)
        {
            InitializeComponent();
            // Copies the caller's lists into new lists, so adding to or removing from the caller's
            // lists afterwards does not change the tag/description mapping.
            _qualityTags = new List<string>();
            foreach (string tag in qualityTags)
            {
                _qualityTags.Add(tag);
            }
            _qualityDescs = new List<string>();
            foreach (string desc in qualityDescs)
            {
                _qualityDescs.Add(desc);
                // Combo items are added in the same order as _qualityDescs, so a combo position
                // and a list index refer to the same quality.
                _cmbQuality.Items.Add(desc);
            }
            // Runs after all items are added, because the width is measured from the item texts.
            AdjustDropdownWidth(_cmbQuality);
            // The index must be -1 (no selection) or a valid item index; ComboBox throws
            // ArgumentOutOfRangeException otherwise.
            _cmbQuality.SelectedIndex = selectedIndex;
            Percent = belowGradeUse;
            UseName = useName;
            UseTag = useTag;
        }

        #region Events
        public event EventHandler BelowGradeUseItemChanged;
        public event EventHandler PercentChanged;
        #endregion //Events

        #region Overrides
        /// <summary>
        /// Dispose Override
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion //Overrides

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Form Designer support. Do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._usePercent = new Core.UI.AsymSpinner2();
            this._useCheck = new System.Windows.Forms.CheckBox();
            this._cmbQuality = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _usePercent
            // 
            this._usePercent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._usePercent.Location = new System.Drawing.Point(248, 4);
            this._usePercent.Name = "_usePercent";
            this._usePercent.Size = new System.Drawing.Size(48, 23);
            this._usePercent.TabIndex = 1;
            this._usePercent.Leave += new System.EventHandler(this._usePercent_Leave);
            this._usePercent.Enter += new System.EventHandler(this._usePercent_Enter);
            this._usePercent.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._usePercent_Spinner2ValueChanged);
            // 
            // _useCheck
            // 
            this._useCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._useCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._useCheck.Location = new System.Drawing.Point(12, 0);
            this._useCheck.Name = "_useCheck";
            this._useCheck.Size = new System.Drawing.Size(222, 26);
            this._useCheck.TabIndex = 0;
            this._useCheck.Click += new System.EventHandler(this._useCheck_Click);
            this._useCheck.CheckedChanged += new System.EventHandler(this._useCheck_CheckedChanged);
            // 
            // _cmbQuality
            // 
            this._cmbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cmbQuality.Location = new System.Drawing.Point(324, 4);
            this._cmbQuality.Name = "_cmbQuality";
            this._cmbQuality.Size = new System.Drawing.Size(138, 21);
            this._cmbQuality.TabIndex = 2;
            this._cmbQuality.SelectionChangeCommitted += new System.EventHandler(this._cmbQuality_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(300, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "%";
            // 
            // BelowGradeUseItem
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this._cmbQuality);
            this.Controls.Add(this._useCheck);
            this.Controls.Add(this._usePercent);
            this.Name = "BelowGradeUseItem";
            this.Size = new System.Drawing.Size(477, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion //Windows Form Designer generated code

        #region Properties
        /// <summary>
        /// Get the Use Name
        /// </summary>
        public string UseName
        {
            get
            {
                return _useCheck.Text;
            }
            set
            {
                _useCheck.Text = value;
            }
        }

        public string UseTag
        {
            get
            {
                return _useTag;
            }
            set
            {
                _useTag = value;
            }
        }
        /// <summary>
        /// Get the Quality Desc
        /// </summary>
        public string QualityDesc
        {
            get
            {
                // Returns the text of the selected item, or an empty string when nothing is
                // selected.
                return _cmbQuality.Text;
            }
        }

        /// <summary>
        /// Get the Quality Tag
        /// </summary>
        public string QualityTag
        {
            get
            {
                string ret = "";
                // IndexOf returns the first description equal to the shown text, so duplicate
                // descriptions all map to the first one's tag. With descriptions ["Good","Fair"]
                // and tags ["G","F"], selecting "Fair" gives index 1 and returns "F".
                int index = _qualityDescs.IndexOf(QualityDesc);
                if (index >= 0)
                {
                    ret = _qualityTags[index];
                }
                return ret;
            }
        }

        /// <summary>
        /// Get and Set the Percentage
        /// </summary>
        public int Percent
        {
            get
            {
                return _usePercent.Value;
            }
            set
            {
                _usePercent.Value = value;
            }
        }

        /// <summary>
        /// Get the Use Check Box Status
        /// </summary>
        public bool Checked
        {
            get
            {
                return _useCheck.Checked;
            }
        }

        public bool EditedManually
        {
            get
            {
                return _editedManually;
            }
        }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Determine if edited manually
        /// </summary>
        private void SetEditedManually()
        {
            // A change counts as manual only when the spinner had focus; any change made while
            // focus is elsewhere clears an earlier manual flag.
            if (_spinnerEntered)
            {
                _editedManually = true;
            }
            else
            {
                _editedManually = false;
            }
        }

        /// <summary>
        /// Reset the Below Grade Item Values
        /// </summary>
        public void Reset()
        {
            // Clearing the selection makes QualityTag return "" unless some description is empty.
            _cmbQuality.SelectedIndex = -1;
            // Unchecking a checked box runs _useCheck_CheckedChanged, which sets Percent to 0.
            _useCheck.Checked = false;
            // Flags are cleared after the uncheck, so anything set during the resulting value
            // change is overwritten.
            _spinnerEntered = false;
            _editedManually = false;
        }

        /// <summary>
        /// Widens only the drop-down list, never the closed combo, to fit the widest item. It never
        /// narrows DropDownWidth.
        /// </summary>
        private void AdjustDropdownWidth(ComboBox cb)
        {
            int maxLength = 0;
            foreach (object item in cb.Items)
            {
                string itemText = item.ToString();
                if (itemText.Length > 0)
                {
                    int textLength = TextRenderer.MeasureText(itemText, cb.Font).Width;
                    if (cb.Items.Count > cb.MaxDropDownItems)
                    {
                        textLength += SCROLL_BAR_ADJUST;
                    }
                    // Grows only when the item is wider than the combo and wider than the current
                    // list. For example, with a 138-pixel combo and an item measuring 150 in a
                    // list longer than MaxDropDownItems, the width becomes 170.
                    if (textLength > maxLength && textLength > cb.Width && textLength > cb.DropDownWidth)
                    {
                        cb.DropDownWidth = textLength;
                        maxLength = textLength;
                    }
                }
            }
        }

        #endregion //Methods

        #region Events
        private void _usePercent_Spinner2ValueChanged(object sender, EventArgs e)
        {
            // Keeps the box in step with the value: a positive percent checks it and zero unchecks
            // it. The resulting CheckedChanged leaves the percent as it is in both cases.
            if (!_useCheck.Checked && this.Percent > 0)
            {
                _useCheck.Checked = true;
            }
            else if (_useCheck.Checked && this.Percent == 0)
            {
                _useCheck.Checked = false;
            }
            // Must run before the events fire, so handlers that read EditedManually see this
            // change's status.
            SetEditedManually();
            OnPercentChanged();
        }

        /// <summary>
        /// SelectionChangeCommitted fires on user choices, not on setting SelectedIndex in code, so
        /// the constructor and Reset do not reach this handler.
        /// </summary>
        private void _cmbQuality_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!_useCheck.Checked)
            {
                // Checking runs _useCheck_CheckedChanged, which sets Percent to 100 if it was 0.
                _useCheck.Checked = true;
            }
            OnBelowGradeUseItemChanged();
        }

        /// <summary>
        /// Raised from Click instead of CheckedChanged, so checks and unchecks made in code by the
        /// other handlers do not raise the event here.
        /// </summary>
        private void _useCheck_Click(object sender, EventArgs e)
        {
            OnBelowGradeUseItemChanged();
        }

        /// <summary>
        /// Raises no event itself; any resulting percent change is reported through the spinner's
        /// value-changed handler.
        /// </summary>
        private void _useCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!_useCheck.Checked)
            {
                // Unchecking always zeroes the percent, discarding the previous value.
                this.Percent = 0;
            }
            else
            {
                if (this.Percent == 0)
                {
                    this.Percent = DEFAULT_VALUE;
                }
            }
            
        }
        #endregion //Events

        #region Fires
        private void OnPercentChanged()
        {
            // Copying the delegate to a local before the null check avoids calling a list that was
            // emptied between the check and the call.
            EventHandler ev = PercentChanged;
            if (ev != null)
            {
                ev(this, EventArgs.Empty);
            }
            // Every percent change is also reported as a general item change, after
            // PercentChanged.
            OnBelowGradeUseItemChanged();
        }

        private void OnBelowGradeUseItemChanged()
        {
            EventHandler ev = BelowGradeUseItemChanged;
            if (ev != null)
            {
                ev(this, EventArgs.Empty);
            }
        }

        private void _usePercent_Enter(object sender, EventArgs e)
        {
            // Focus entering the spinner marks following value changes as manual until focus
            // leaves.
            _spinnerEntered = true;
        }

        private void _usePercent_Leave(object sender, EventArgs e)
        {
            _spinnerEntered = false;
        }

        #endregion //Fires
    }
}
