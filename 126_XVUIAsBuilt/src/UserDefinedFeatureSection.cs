/*
 * Shows a list of user-defined feature rows, each pairing an original item and cost with a
 * replacement item and cost, and copies them between those rows and the as-built document's
 * features collection. Rows live in a pool, _udfControls, that only grows: the first _lineCt
 * entries are the visible rows, and the rest are hidden, blanked controls kept for reuse.
 * Initialize must run before LoadData or SaveData, because both read the data object it stores.
 * LoadData fills the rows from the document, and SaveData rewrites the collection from them. Row
 * edits and removals are passed on through DataChanged, which marks the writer changed except
 * while loading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace XV.UI.AsBuilt
{
    public class UserDefinedFeatureSection : UserControl, IErrorFocusControl
    {
        #region Events
        /// <summary>
        /// Backing delegate for DataChanged; the class raises it directly, after a null check, so
        /// that no handler means no call.
        /// </summary>
        event EventHandler m_DataChanged;
        public event EventHandler DataChanged
        {
            add { m_DataChanged += value; }
            remove { m_DataChanged -= value; }
        }
        #endregion

        #region Constants and Local variables
        /// <summary>
        /// Pixel gap above and below the add link, used by LayoutControls for both the link
        /// position and the control height.
        /// </summary>
        private const int VERTICAL_CONTROL_SPACING = 4;

        /// <summary>
        /// Cap on visible rows enforced through the add link; LayoutControls and RemoveControl work
        /// on _lineCt, not on the pool size.
        /// </summary>
        private const int MAX_LINES = 100;

        private XVDataAB _pXVData;
        private XVWriterAB _pXVWrit;

        /// <summary>
        /// Set only for the length of LoadData, so the rows filled from the document are not
        /// reported to the writer as user changes.
        /// </summary>
        private bool _onLoad = false;

        /// <summary>
        /// Count of active rows; pool entries at index _lineCt and beyond are hidden and blank.
        /// </summary>
        int _lineCt;
        /// <summary>
        /// Kept so rows created later by AddNewControl start with the current setting.
        /// </summary>
        private bool _showErrorIcons;

        private Label _labelOrigItem;
        private Label _labelOrigCost;
        private Label _labelReplItem;
        private Label _labelReplCost;
        private Label _labelLine;
        private Label _labelNone;
        /// <summary>
        /// Hidden designer row that is never put in _udfControls; it serves as the template for
        /// position, size and column widths of pooled rows.
        /// </summary>
        private UserDefinedFeatureItem _userDefinedFeatureItem1;
        private LinkLabel _linkLabelAddNew;

        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pool of row controls in on-screen order; an entry's index is its line number, and
        /// SetFocusTo relies on that.
        /// </summary>
        List<UserDefinedFeatureItem> _udfControls = new List<UserDefinedFeatureItem>();

        #endregion

        public UserDefinedFeatureSection()
        {
            // Double-buffered, fully user-painted drawing, set before any child controls are
            // created.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();
            // Runs after InitializeComponent so that the controls it is given already exist.
            Core.UI.LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Stores the data and writer objects and hooks the section's own DataChanged to
        /// OnDataChanged. Calling it before any row event fires matters, because OnDataChanged uses
        /// the writer.
        /// </summary>
        public void Initialize(XVDataAB xvData, XVWriterAB xvWrit)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;

            DataChanged += new EventHandler(OnDataChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer layout: four bold column headers, a 1-pixel rule at y=16, then the None label
        /// and the hidden template row sharing position (16,24), with the add link below them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._labelOrigItem = new System.Windows.Forms.Label();
            this._labelOrigCost = new System.Windows.Forms.Label();
            this._labelReplItem = new System.Windows.Forms.Label();
            this._labelReplCost = new System.Windows.Forms.Label();
            this._labelLine = new System.Windows.Forms.Label();
            this._labelNone = new System.Windows.Forms.Label();
            this._userDefinedFeatureItem1 = new XV.UI.AsBuilt.UserDefinedFeatureItem();
            this._linkLabelAddNew = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // _labelOrigItem
            // 
            this._labelOrigItem.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelOrigItem.Location = new System.Drawing.Point(16, 0);
            this._labelOrigItem.Name = "_labelOrigItem";
            this._labelOrigItem.Size = new System.Drawing.Size(136, 16);
            this._labelOrigItem.TabIndex = 0;
            this._labelOrigItem.Text = "Original Item Replaced";
            // 
            // _labelOrigCost
            // 
            this._labelOrigCost.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelOrigCost.Location = new System.Drawing.Point(264, 0);
            this._labelOrigCost.Name = "_labelOrigCost";
            this._labelOrigCost.Size = new System.Drawing.Size(72, 16);
            this._labelOrigCost.TabIndex = 1;
            this._labelOrigCost.Text = "Cost";
            // 
            // _labelReplItem
            // 
            this._labelReplItem.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelReplItem.Location = new System.Drawing.Point(352, 0);
            this._labelReplItem.Name = "_labelReplItem";
            this._labelReplItem.Size = new System.Drawing.Size(136, 16);
            this._labelReplItem.TabIndex = 2;
            this._labelReplItem.Text = "Replacement Item";
            // 
            // _labelReplCost
            // 
            this._labelReplCost.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelReplCost.Location = new System.Drawing.Point(600, 0);
            this._labelReplCost.Name = "_labelReplCost";
            this._labelReplCost.Size = new System.Drawing.Size(72, 16);
            this._labelReplCost.TabIndex = 3;
            this._labelReplCost.Text = "Cost";
            // 
            // _labelLine
            // 
            this._labelLine.BackColor = System.Drawing.SystemColors.ControlText;
            this._labelLine.Location = new System.Drawing.Point(16, 16);
            this._labelLine.Name = "_labelLine";
            this._labelLine.Size = new System.Drawing.Size(696, 1);
            this._labelLine.TabIndex = 4;
            // 
            // _labelNone
            // 
            this._labelNone.Location = new System.Drawing.Point(16, 24);
            this._labelNone.Name = "_labelNone";
            this._labelNone.Size = new System.Drawing.Size(568, 16);
            this._labelNone.TabIndex = 5;
            this._labelNone.Text = "None";
            // 
            // _userDefinedFeatureItem1
            // 
            this._userDefinedFeatureItem1.ErrorIconText = null;
            this._userDefinedFeatureItem1.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._userDefinedFeatureItem1.Location = new System.Drawing.Point(16, 24);
            this._userDefinedFeatureItem1.Name = "_userDefinedFeatureItem1";
            this._userDefinedFeatureItem1.OriginalCost = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._userDefinedFeatureItem1.OriginalCostWidth = 80;
            this._userDefinedFeatureItem1.OriginalDesc = "";
            this._userDefinedFeatureItem1.OriginalDescWidth = 176;
            this._userDefinedFeatureItem1.ReplacementCost = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._userDefinedFeatureItem1.ReplacementCostWidth = 80;
            this._userDefinedFeatureItem1.ReplacementDesc = "";
            this._userDefinedFeatureItem1.ReplacementDescWidth = 176;
            this._userDefinedFeatureItem1.ShowErrorIcons = false;
            this._userDefinedFeatureItem1.Size = new System.Drawing.Size(721, 21);
            this._userDefinedFeatureItem1.TabIndex = 6;
            this._userDefinedFeatureItem1.Visible = false;
            this._userDefinedFeatureItem1.RemoveClicked += new System.EventHandler(this._userDefinedFeatureItem_RemoveClicked);
            // 
            // _linkLabelAddNew
            // 
            this._linkLabelAddNew.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._linkLabelAddNew.Location = new System.Drawing.Point(16, 48);
            this._linkLabelAddNew.Name = "_linkLabelAddNew";
            this._linkLabelAddNew.Size = new System.Drawing.Size(184, 16);
            this._linkLabelAddNew.TabIndex = 7;
            this._linkLabelAddNew.TabStop = true;
            this._linkLabelAddNew.Text = "Add New User Defined Feature";
            this._linkLabelAddNew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabelAddNew_LinkClicked);
            // 
            // UserDefinedFeatureSection
            // 
            this.Controls.Add(this._linkLabelAddNew);
            this.Controls.Add(this._userDefinedFeatureItem1);
            this.Controls.Add(this._labelNone);
            this.Controls.Add(this._labelLine);
            this.Controls.Add(this._labelReplCost);
            this.Controls.Add(this._labelReplItem);
            this.Controls.Add(this._labelOrigCost);
            this.Controls.Add(this._labelOrigItem);
            this.Name = "UserDefinedFeatureSection";
            this.Size = new System.Drawing.Size(740, 68);
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Marks the writer changed for every DataChanged raised outside LoadData; any raised
        /// during a load are dropped.
        /// </summary>
        private void OnDataChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                _pXVWrit.SetChanged();
            }
        }

        private void _linkLabelAddNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Adds a blank row; nothing is raised here, so an empty row alone does not mark the
            // document changed.
            if (_lineCt < MAX_LINES)
            {
                AddNewControl("", 0, "", 0);
            }
        }

        /// <summary>
        /// Linear search by reference through the pool; returns the zero-based index, or -1 if the
        /// control is not pooled.
        /// </summary>
        private int GetLineNumberOfControl(UserDefinedFeatureItem control)
        {
            int ct = 0;
            foreach (UserDefinedFeatureItem c in _udfControls)
            {
                if (c == control)
                {
                    return ct;
                }
                ct++;
            }
            return -1;
        }

        private void _userDefinedFeatureItem_RemoveClicked(object sender, System.EventArgs e)
        {
            UserDefinedFeatureItem udfItem = sender as UserDefinedFeatureItem;
            if (udfItem != null)
            {
                RemoveControl(udfItem);
            }
        }

        /// <summary>
        /// Removes a row by moving data rather than controls: each later active row's values are
        /// copied one slot up, then the last active row is blanked and hidden. For example, with
        /// rows A,B,C and B removed, slot 1 receives C, slot 2 is cleared and hidden, and _lineCt
        /// goes from 3 to 2.
        /// </summary>
        private void RemoveControl(UserDefinedFeatureItem udfControl)
        {
            // Read before the shift, since the shift overwrites this control's values.
            bool hasData = udfControl.HasData;

            int lineCt = GetLineNumberOfControl(udfControl);

            UserDefinedFeatureItem udfControlCur = udfControl;
            for (int ct = lineCt + 1; ct < _lineCt; ct++)
            {
                UserDefinedFeatureItem udfControlNext = _udfControls[ct];

                udfControlCur.OriginalDesc = udfControlNext.OriginalDesc;
                udfControlCur.OriginalCost = udfControlNext.OriginalCost;
                udfControlCur.ReplacementDesc = udfControlNext.ReplacementDesc;
                udfControlCur.ReplacementCost = udfControlNext.ReplacementCost;
                udfControlCur = udfControlNext;
            }

            _lineCt--;
            // After the decrement, _lineCt indexes the last formerly active row, which now holds a
            // duplicate or the removed data.
            UserDefinedFeatureItem udfControlLast = _udfControls[_lineCt];
            udfControlLast.OriginalCost = 0;
            udfControlLast.OriginalDesc = "";
            udfControlLast.ReplacementCost = 0;
            udfControlLast.ReplacementDesc = "";
            udfControlLast.Visible = false;

            LayoutControls();

            if (_lineCt < MAX_LINES)
            {
                _linkLabelAddNew.Enabled = true;
            }

            // Only a row that held data counts as a change; removing a blank row leaves the writer
            // untouched.
            if (hasData && m_DataChanged != null)
            {
                m_DataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forwards any row's edit as a change of the whole section, with the section as sender.
        /// </summary>
        private void udfControl_DataChanged(object sender, EventArgs e)
        {
            if (m_DataChanged != null)
            {
                m_DataChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Resets to zero active rows but keeps every pooled control, blanked and hidden, for reuse
        /// by AddNewControl.
        /// </summary>
        private void ClearControls()
        {
            _lineCt = 0;
            foreach (UserDefinedFeatureItem udfControl in _udfControls)
            {
                udfControl.Visible = false;
                udfControl.OriginalDesc = "";
                udfControl.OriginalCost = 0;
                udfControl.ReplacementDesc = "";
                udfControl.ReplacementCost = 0;
            }
            LayoutControls();
        }

        /// <summary>
        /// Stacks the active rows from the None label's top with a 1-pixel gap, then places the add
        /// link and resizes the section. With one 21-pixel row at 24: row bottom 45, link top 50,
        /// link bottom 66, height 70. With no rows, the None label shows instead and the link sits
        /// 4 pixels below its bottom.
        /// </summary>
        private void LayoutControls()
        {
            int verticalPos = _labelNone.Top;

            if (_lineCt == 0)
            {
                _labelNone.Visible = true;
                verticalPos = _labelNone.Bottom;
            }
            else
            {
                _labelNone.Visible = false;

                for (int ct = 0; ct < _lineCt; ct++)
                {
                    UserDefinedFeatureItem control = _udfControls[ct];
                    control.Top = verticalPos;
                    verticalPos = control.Bottom + 1;
                }
            }

            _linkLabelAddNew.Top = verticalPos + VERTICAL_CONTROL_SPACING;

            Height = _linkLabelAddNew.Bottom + VERTICAL_CONTROL_SPACING;
        }

        /// <summary>
        /// Chains errors: the first non-null section becomes the head and later ones are appended
        /// to it, so callers start from null.
        /// </summary>
        private PageErrorInfo AddErrorInfo(PageErrorInfo info, 
            PageErrorInfo section)
        {
            if (section != null)
            {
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

        /// <summary>
        /// Reuses the next hidden pooled row if one exists; otherwise builds one from the template
        /// and appends it to both the pool and Controls. LayoutControls sets the final Top either
        /// way.
        /// </summary>
        private void AddNewControl(
            string origDesc, decimal origCost,
            string replDesc, decimal replCost)
        {
            int vertPos = _userDefinedFeatureItem1.Top;

            UserDefinedFeatureItem prevItem;
            if (_lineCt > 0)
            {
                prevItem = _udfControls[_lineCt - 1];
                vertPos = prevItem.Bottom;
            }

            UserDefinedFeatureItem udfControl;
            if (_lineCt < _udfControls.Count)
            {
                udfControl = _udfControls[_lineCt];
                udfControl.Visible = true;
            }
            else
            {
                udfControl = new UserDefinedFeatureItem();

                udfControl.ShowErrorIcons = _showErrorIcons;
                udfControl.OriginalDescWidth = _userDefinedFeatureItem1.OriginalDescWidth;
                udfControl.OriginalCostWidth = _userDefinedFeatureItem1.OriginalCostWidth;
                udfControl.ReplacementDescWidth = _userDefinedFeatureItem1.ReplacementDescWidth;
                udfControl.ReplacementCostWidth = _userDefinedFeatureItem1.ReplacementCostWidth;
                udfControl.Top = vertPos;
                udfControl.Left = _userDefinedFeatureItem1.Left;
                udfControl.Size = _userDefinedFeatureItem1.Size;
                // The new row takes the link's tab index and the link moves up one, so tabbing
                // still reaches the link after every row.
                udfControl.TabIndex = _linkLabelAddNew.TabIndex;
                _linkLabelAddNew.TabIndex++;
                udfControl.RemoveClicked += 
                    new EventHandler(_userDefinedFeatureItem_RemoveClicked);
                udfControl.DataChanged += new EventHandler(udfControl_DataChanged);

                _udfControls.Add(udfControl);

                this.Controls.Add(udfControl);
            }

            udfControl.OriginalDesc = origDesc;
            udfControl.OriginalCost = origCost;
            udfControl.ReplacementDesc = replDesc;
            udfControl.ReplacementCost = replCost;

            _lineCt++;

            LayoutControls();

            // Disables the link at the cap; RemoveControl enables it again once below.
            if (_lineCt >= MAX_LINES)
            {
                _linkLabelAddNew.Enabled = false;
            }
        }

        private void SetEnabled(bool enabled)
        {
            foreach (UserDefinedFeatureItem control in _udfControls)
            {
                control.Enabled = enabled;
            }
            _linkLabelAddNew.Enabled = enabled;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Validates every pooled row, hidden ones included, and tags each error with the row's
        /// pool index. Returns null when no row reports a message.
        /// </summary>
        public PageErrorInfo ValidateData(int pageID)
        {
            PageErrorInfo info = null;
            int lineCt = 0;
            foreach (UserDefinedFeatureItem control in _udfControls)
            {
                string validateErrMsg = control.ValidateData();
                if (validateErrMsg != null)
                {
                    info = AddErrorInfo(info,
                        new PageErrorInfo(pageID, this, null, 0, lineCt, validateErrMsg));
                }
                lineCt++;
            }
            return info;
        }

        public void LoadData()
        {
            _onLoad = true;

            // Reads the features collection through the current document's as-built part.
            Ixrerio.Data.ProjDoc.XVDoc doc = _pXVData.NewXVDoc;
            Ixrerio.Data.ProjDoc.XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            Ixrerio.Data.ProjDoc.XVAsBuiltUserDefinedFeaturesDoc featuresDocs = asBuiltDoc.UserDefinedFeaturesDoc;

            ClearControls();

            Ixrerio.Data.ProjDoc.XVAsBuiltUserDefinedFeatureDoc featuresDoc = 
                new Ixrerio.Data.ProjDoc.XVAsBuiltUserDefinedFeatureDoc();
            if (featuresDocs != null && featuresDocs.GetFirst(out featuresDoc))
            {
                // GetFirst and GetNext walk the collection; each entry becomes one row in document
                // order, costs converted from double to decimal.
                do
                {
                    AddNewControl(featuresDoc.OriginalDesc, (decimal)featuresDoc.OriginalCost,
                        featuresDoc.ReplacementDesc, (decimal)featuresDoc.ReplacementCost);
                } while (featuresDocs.GetNext(featuresDoc, out featuresDoc));
            }

            // Read-only writers disable every row and the add link; otherwise all are enabled.
            if (_pXVWrit.IsReadOnly)
            {
                SetEnabled(false);
            }
            else
            {
                SetEnabled(true);
            }

            _onLoad = false;
        }

        public void SaveData(bool clearPicklists)
        {
            Ixrerio.Data.ProjDoc.XVDoc doc = _pXVData.NewXVDoc;
            Ixrerio.Data.ProjDoc.XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;
            Ixrerio.Data.ProjDoc.XVAsBuiltUserDefinedFeaturesDoc featuresDocs = asBuiltDoc.UserDefinedFeaturesDoc;

            int controlCount = _udfControls.Count;
            
            Ixrerio.Data.ProjDoc.XVAsBuiltUserDefinedFeatureDoc featuresDoc = 
                new Ixrerio.Data.ProjDoc.XVAsBuiltUserDefinedFeatureDoc();

            // remove all existing docs
            if (featuresDocs.GetFirst(out featuresDoc))
            {
                do
                {
                    featuresDocs.Remove(featuresDoc);
                } while (featuresDocs.GetFirst(out featuresDoc));
            }

            // Writes one document entry per pooled row that reports data, in row order; blank rows
            // are left out of the document.
            for (int ct = 0; ct < controlCount; ct++)
            {
                UserDefinedFeatureItem control = _udfControls[ct];
                if (control.HasData)
                {
                    Ixrerio.Data.ProjDoc.XVAsBuiltUserDefinedFeatureDoc addDoc = 
                        new Ixrerio.Data.ProjDoc.XVAsBuiltUserDefinedFeatureDoc();
                    // The entry is added to the collection before its fields are filled; costs are
                    // narrowed from decimal to double.
                    featuresDocs.Add(addDoc);
                    addDoc.OriginalDesc = control.OriginalDesc;
                    addDoc.OriginalCost = (double)control.OriginalCost;
                    addDoc.ReplacementDesc = control.ReplacementDesc;
                    addDoc.ReplacementCost = (double)control.ReplacementCost;
                }
            }
        }

        /// <summary>
        /// Same checks as ValidateData, with page ID 0.
        /// </summary>
        public PageErrorInfo ValidatePage()
        {
            return ValidateData(0);
        }

        /// <summary>
        /// True as soon as any pooled row reports data.
        /// </summary>
        public bool HasData
        {
            get
            {
                foreach (UserDefinedFeatureItem control in _udfControls)
                {
                    if (control.HasData)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool ShowErrorIcons
        {
            get { return _showErrorIcons; }
            // Stores the value for future rows and pushes it to every existing pooled row.
            set
            {
                _showErrorIcons = value;
                foreach (UserDefinedFeatureItem item in _udfControls)
                {
                    item.ShowErrorIcons = value;
                }
            }
        }

        /// <summary>
        /// Focuses the row whose pool index equals subcontrolID, the same index ValidateData
        /// records per row.
        /// </summary>
        public void SetFocusTo(string kitchenID, int controlID, int subcontrolID)
        {
            UserDefinedFeatureItem control = _udfControls[subcontrolID];
            control.Focus();
        }

        #endregion
    }
}
