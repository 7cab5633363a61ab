/*
 * A WinForms control that shows a caption column beside a vertical stack of feature rows, each
 * added at runtime with a tag. A hidden sample row, built in InitializeComponent, acts as the
 * template. Each new row copies the sample's left edge, width, anchor and check-box width, stacks
 * below the previous row, and makes the control taller. Group settings for quantity spinners,
 * quality and error icons are stored and pushed to every existing row. Change events from each row
 * are raised again as this control's DataChanged. Selections, validation errors and focus requests
 * are matched to rows by tag or by list position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Core.UI;
using XV.UI.Residential;

namespace XV.UI.AsBuilt
{
    [DesignerCategory("code")]
    public class NewFeatureGroupControl : XactUserControl, IErrorFocusControl
    {
        #region members
        private const double STRING_WIDTH_MULTIPLIER = 1.25;
        /// <summary>
        /// Vertical gap in pixels between stacked rows, and below the last row.
        /// </summary>
        private const int BOTTOM_MARGIN = 4;
        /// <summary>
        /// Pixels added to each measured text width in AddFeatureControl and AdjustWidths.
        /// </summary>
        private const int CHECK_BOX_SPACER = 26;

        public event EventHandler DataChanged;

        private bool _showSpinners = false;
        private bool _showQuality = false;
        private bool _showErrorIcons = false;
        /// <summary>
        /// Widest row text measured so far, plus CHECK_BOX_SPACER; it only grows, and AdjustWidths
        /// applies it to the rows.
        /// </summary>
        private int _maxTextLength;
        private Label _label;
        private Panel _panelLabel;
        private Panel _panel;
        /// <summary>
        /// The template row stays hidden and is never added to _allNewFeatureControls, so it takes
        /// no part in selections, validation or HasData.
        /// </summary>
        protected NewFeatureControl _nfSample;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Rows are kept in creation order; a row's index is the subcontrolID used by ValidateData
        /// and SetFocusTo.
        /// </summary>
        List<NewFeatureControl> _allNewFeatureControls = new List<NewFeatureControl>();
        #endregion members

        #region public methods
        public NewFeatureGroupControl()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();

            LanguageReplacer.Replace(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion public methods

        #region private methods

        private void InitializeComponent()
        {
            this._label = new System.Windows.Forms.Label();
            this._panelLabel = new System.Windows.Forms.Panel();
            this._panel = new System.Windows.Forms.Panel();
            this._nfSample = new XV.UI.AsBuilt.NewFeatureControl();
            this._panelLabel.SuspendLayout();
            this._panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._label.Location = new System.Drawing.Point(0, 8);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(158, 13);
            this._label.TabIndex = 0;
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _panelLabel
            // 
            this._panelLabel.Controls.Add(this._label);
            this._panelLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._panelLabel.Location = new System.Drawing.Point(0, 0);
            this._panelLabel.Name = "_panelLabel";
            this._panelLabel.Size = new System.Drawing.Size(164, 32);
            this._panelLabel.TabIndex = 5;
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._nfSample);
            this._panel.Dock = System.Windows.Forms.DockStyle.Left;
            this._panel.Location = new System.Drawing.Point(164, 0);
            this._panel.Name = "_panel";
            this._panel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this._panel.Size = new System.Drawing.Size(431, 32);
            this._panel.TabIndex = 7;
            // 
            // _nfSample
            // 
            this._nfSample.AutoSize = true;
            this._nfSample.BackColor = System.Drawing.SystemColors.Control;
            this._nfSample.CheckBoxWidth = 164;
            this._nfSample.Checked = false;
            this._nfSample.DisplayText = "Custom Door / Drawer Pulls";
            this._nfSample.ErrorIconText = null;
            this._nfSample.Location = new System.Drawing.Point(24, 8);
            this._nfSample.Name = "_nfSample";
            this._nfSample.Quality = null;
            this._nfSample.Quantity = 0;
            this._nfSample.ShowErrorIcons = false;
            this._nfSample.ShowQuality = false;
            this._nfSample.ShowSpinner = false;
            this._nfSample.Size = new System.Drawing.Size(384, 20);
            this._nfSample.TabIndex = 7;
            this._nfSample.Visible = false;
            this._nfSample.DataChanged += new System.EventHandler(this._nfSample_DataChanged);
            // 
            // NewFeatureGroupControl
            // 
            this.Controls.Add(this._panel);
            this.Controls.Add(this._panelLabel);
            this.Name = "NewFeatureGroupControl";
            this.Size = new System.Drawing.Size(595, 32);
            this._panelLabel.ResumeLayout(false);
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this.ResumeLayout(false);

        }

        [Category("Appearance")]
        public string LabelText
        {
            get
            {
                return _label.Text;
            }
            set
            {
                _label.Text = value;
            }
        }

        [Category("Behavior")]
        public bool ShowLabelText
        {
            get
            {
                return _label.Visible;
            }
            set
            {
                _label.Visible = value;
            }
        }

        [Category("Behavior")]
        public bool ShowQuantity
        {
            get
            {
                return _showSpinners;
            }
            set
            {
                // The stored value is also given to rows that AddFeatureControl creates later.
                _showSpinners = value;

                foreach (NewFeatureControl nfc in _allNewFeatureControls)
                {
                    nfc.ShowSpinner = value;
                }
            }
        }

        [Category("Behavior")]
        public bool ShowQuality
        {
            get
            {
                return _showQuality;
            }
            set
            {
                // Only existing rows are updated here; AddFeatureControl takes quality for a new
                // row from its showQuality argument instead.
                _showQuality = value;

                foreach (NewFeatureControl nfc in _allNewFeatureControls)
                {
                    nfc.ShowQuality = value;
                }
            }
        }

        [Category("Appearance")]
        public int LabelColumnWidth
        {
            get
            {
                return _panelLabel.Width;
            }
            set
            {
                _panelLabel.Width = value;
                // Both panels dock left, so this resizes the control to end at the row panel's
                // right edge.
                Width = _panel.Right;
            }
        }

        [Category("Appearance")]
        public int CheckBoxWidth
        {
            get
            {
                return _nfSample.CheckBoxWidth;
            }
            set
            {
                // The sample is updated as well, because AddFeatureControl copies its width into
                // each new row.
                _nfSample.CheckBoxWidth = value;
                foreach (NewFeatureControl nfc in _allNewFeatureControls)
                {
                    nfc.CheckBoxWidth = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public List<NewFeatureSelections> UserSelections
        {
            // Returns only checked rows, in creation order; each row's Tag must be a string or the
            // cast throws.
            get
            {
                List<NewFeatureSelections> list = new List<NewFeatureSelections>();
                foreach (NewFeatureControl nfc in _allNewFeatureControls)
                {
                    if (nfc.Checked)
                    {
                        NewFeatureSelections selections = new NewFeatureSelections();
                        selections.FeatureTag = (string)nfc.Tag;
                        selections.FeatureDesc = nfc.DisplayText;
                        selections.Quantity = nfc.Quantity;
                        list.Add(selections);
                    }
                }
                return list;
            }
            set
            {
                // Checks matching rows and sets their quantity; rows not in the list are left as
                // they are, and unknown tags are ignored.
                foreach (NewFeatureSelections selections in value)
                {
                    NewFeatureControl nfc = FindControlByTag(selections.FeatureTag);
                    if (nfc != null)
                    {
                        nfc.Checked = true;
                        nfc.Quantity = selections.Quantity;
                    }
                }
            }
        }

        [Browsable(false)]
        public bool HasData
        {
            get
            {
                // Returns true as soon as one row reports data, and false when there are no rows.
                foreach (NewFeatureControl nfc in _allNewFeatureControls)
                {
                    if (nfc.HasData)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool ShowErrorIcons
        {
            get
            {
                return _showErrorIcons;
            }
            set
            {
                _showErrorIcons = value;
                foreach (NewFeatureControl nfc in _allNewFeatureControls)
                {
                    nfc.ShowErrorIcons = value;
                }
            }
        }

        public void AddFeatureControl(string tag, string text, bool showQuality)
        {
            // A tag that already has a row is ignored silently.
            if (!ControlAlreadyCreated(tag))
            {
                NewFeatureControl nfc = new NewFeatureControl();
                nfc.Tag = tag;

                Control prev = _nfSample;
                // The first row takes the sample's top (8); each later row goes BOTTOM_MARGIN
                // below the previous one, e.g. top 8 and height 20 give bottom 28, so the next top
                // is 32.
                int top = _nfSample.Top;

                if (_allNewFeatureControls.Count > 0)
                {
                    prev = _allNewFeatureControls[_allNewFeatureControls.Count - 1];
                    top = prev.Bottom + BOTTOM_MARGIN;
                }

                nfc.ShowErrorIcons = _showErrorIcons;

                nfc.DisplayText = text;
                // The width is only recorded here; this row keeps the sample's check-box width
                // until AdjustWidths runs.
                int length = TextRenderer.MeasureText(nfc.DisplayText, nfc.Font).Width + CHECK_BOX_SPACER;
                if (length > _maxTextLength)
                {
                    _maxTextLength = length;
                }

                nfc.CheckBoxWidth = _nfSample.CheckBoxWidth;
                nfc.ShowQuality = showQuality;
                nfc.ShowSpinner = ShowQuantity;
                nfc.Left = prev.Left;
                nfc.Width = prev.Width;
                nfc.Top = top;
                nfc.Anchor = prev.Anchor;
                // Every row shares the sample's handler, so any row change raises DataChanged.
                nfc.DataChanged += _nfSample_DataChanged;
                _panel.Controls.Add(nfc);
                _allNewFeatureControls.Add(nfc);

                // The control grows to fit the newest row, e.g. a row at 32 with height 20 gives a
                // height of 56.
                Height = nfc.Bottom + BOTTOM_MARGIN;
            }
        }

        /// <summary>
        /// Call after all rows are added, because the sample keeps its old width and rows added
        /// later copy it. Setting LabelColumnWidth also resizes the control.
        /// </summary>
        public void AdjustWidths()
        {
            foreach (NewFeatureControl nfc in _allNewFeatureControls)
            {
                nfc.CheckBoxWidth = _maxTextLength;
            }

            LabelColumnWidth = TextRenderer.MeasureText(_label.Text, _label.Font).Width + CHECK_BOX_SPACER;
        }

        public void Clear()
        {
            // Resets each row's contents; no rows are removed.
            foreach (NewFeatureControl nfc in _allNewFeatureControls)
            {
                nfc.Clear();
            }
        }

        /// <summary>
        /// When kitchensControl is null, errors point at this control.
        /// </summary>
        public PageErrorInfo ValidateData(int pageID, Control kitchensControl, string kitchenID, int controlID)
        {
            Control sectionControl = kitchensControl;
            if (sectionControl == null)
            {
                sectionControl = this;
            }

            PageErrorInfo errorInfo = null;
            // The counter advances for every row, valid or not, so it always equals the row's list
            // index that SetFocusTo expects.
            int subcontrolID = 0;
            foreach (NewFeatureControl nfc in _allNewFeatureControls)
            {
                string errorMessage = nfc.ValidateData();
                if (errorMessage != null)
                {
                    errorInfo = AddErrorInfo(errorInfo, new PageErrorInfo(pageID, sectionControl, kitchenID, controlID, subcontrolID, errorMessage));
                }
                subcontrolID++;
            }
            // Null when no row reports an error; otherwise the first error, with the later ones
            // chained to it by AddErrorInfo.
            return errorInfo;
        }

        public void SetEnabled(bool enabled)
        {
            foreach (NewFeatureControl nfc in _allNewFeatureControls)
            {
                nfc.SetEnabled(enabled);
            }
        }

        NewFeatureControl FindControlByTag(string tag)
        {
            foreach (NewFeatureControl nfc in _allNewFeatureControls)
            {
                // Returns the first row whose tag text matches, or null when none does.
                if (nfc.Tag.ToString() == tag)
                {
                    return nfc;
                }
            }
            return null;
        }

        private PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section)
        {
            if (section != null)
            {
                // The first error becomes the head; each later one is appended to its list.
                if (info == null)
                {
                    info = section;
                }
                else
                {
                    info.AddToList(section);
                }
            }
            return info;
        }

        bool ControlAlreadyCreated(string tag)
        {
            foreach (NewFeatureControl nfc in _allNewFeatureControls)
            {
                // Uses "as string", so a tag that is not a string never counts as a duplicate.
                if (nfc.Tag as string == tag)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion private methods

        public override void ReplaceLanguage(LangReplControlDoc doc)
        {
            LabelText = doc.Text;
        }

        #region IErrorFocusControl Members

        public void SetFocusTo(string kitchenID, int controlID, int subcontrolID)
        {
            // subcontrolID indexes the list directly, and an out-of-range value throws; kitchenID
            // and controlID are not used.
            NewFeatureControl nfc = _allNewFeatureControls[subcontrolID];
            nfc.Focus();
        }

        #endregion

        void _nfSample_DataChanged(object sender, EventArgs e)
        {
            EventHandler handler = this.DataChanged;
            if (null != handler)
            {
                // The event is raised with this control as sender, not the row that changed.
                handler(this, EventArgs.Empty);
            }
        }
    }
}
