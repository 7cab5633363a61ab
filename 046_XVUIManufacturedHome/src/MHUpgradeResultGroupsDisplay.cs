/*
 * Shows a bold group heading over an underline, then item texts in two columns that alternate left
 * and right row by row. The two designer labels form the first row. SetDisplayItems clones more
 * labels as needed, fills them in order, hides the spares and sets the height to the last filled
 * label. LeftColumnX and ColumnWidth position the columns, and ColumnWidth also moves the right
 * column to the left column's new right edge.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Core.UI;

namespace XV.UI.ManufacturedHome
{
    public class MHUpgradeResultGroupsDisplay : System.Windows.Forms.UserControl
    { 
        public string GroupDescription
        {
            get { return _lblCostBreakdownHeader.Text; }
            set { _lblCostBreakdownHeader.Text = value; }
        }

        public int LeftColumnX
        {
            get { return _lblLeftCol.Left; }
            set 
            {
                _lblCostBreakdownHeader.Left = value;
                _underline.Left = value;
                // Only the left column moves; the right column follows only when ColumnWidth is
                // set afterwards.
                foreach (Label l in _leftColumn)
                    l.Left = value;
            }
        }

        public List<string> ItemDescriptions
        {
            get 
            {
                List<string> items = new List<string>();
                // Includes hidden labels, which keep their earlier or designer text.
                foreach (Label l in _allItemLabels)
                    items.Add(l.Text);
                return items;
            }
        }

        public int ColumnWidth
        {
            get { return _lblLeftCol.Width; }
            set 
            {
                foreach (Label l in _allItemLabels)
                    l.Width = value;
                // Widths are set first so _lblLeftCol.Right already reflects the new width.
                // Example: Left 64 and width 336 put the right column at 400.
                foreach (Label l in _rightColumn)
                    l.Left = _lblLeftCol.Right;
            }
        }

        public int ItemCount
        {
            get { return _itemCount; }
        }

        public void ArrangeUnderline(int left, int width)
        {
            _underline.Left = left;
            _underline.Width = width;
        }

        public void SetDisplayItems(List<string> items)
        {
            _itemCount = items.Count;
            SetVisibleLabelCount();
            // With no items every label is hidden and the height is left unchanged.
            if (_itemCount <= 0) return;
            for (int i = 0; i < _itemCount; ++i)
            {
                Label l = _allItemLabels[i];
                l.Text = items[i];
            }
            // Example with 3 items: left at Top 24, right at Top 24, left at Top 40; with 16-pixel
            // labels the height becomes 56.
            Label label = _allItemLabels[_itemCount - 1];
            if (label != null)
                Height = label.Bottom;
            else Height = _underline.Bottom;
        }

        int _itemCount;

        private void SetVisibleLabelCount()
        {
            while (_allItemLabels.Count < _itemCount) AddNewLabel();
            for (int i = 0; i < _itemCount; ++i)
            {
                Label l = _allItemLabels[i];
                l.Visible = true;
            }
            for (int i = _itemCount; i < _allItemLabels.Count; ++i)
            {
                Label l = _allItemLabels[i];
                l.Visible = false;
            }
        }

        private void AddNewLabel()
        {
            List<Label> col = _leftColumn;
            // Left is chosen while the counts are equal and right when left has one more, so new
            // labels alternate row by row in the same order as _allItemLabels.
            if (_leftColumn.Count > _rightColumn.Count) col = _rightColumn;
            Label lastStat = col[col.Count - 1];
            Label newLabel = new Label();
            newLabel.Top = lastStat.Bottom;
            newLabel.Height = lastStat.Height;
            newLabel.Left = lastStat.Left;
            newLabel.Width = lastStat.Width;
            newLabel.Font = lastStat.Font;
            newLabel.BackColor = lastStat.BackColor;
            newLabel.UseMnemonic = false;
            newLabel.FlatStyle = FlatStyle.System;
            _allItemLabels.Add(newLabel);
            col.Add(newLabel);
            Controls.Add(newLabel);
        }


        public MHUpgradeResultGroupsDisplay()
        {
            InitializeComponent();

            LanguageReplacer.Replace(this);

            _leftColumn.Add(_lblLeftCol);
            _allItemLabels.Add(_lblLeftCol);
            _rightColumn.Add(_lblRightCol);
            _allItemLabels.Add(_lblRightCol);
        }

        private System.Collections.Generic.List<Label> _leftColumn = new List<Label>();
        private System.Collections.Generic.List<Label> _rightColumn = new List<Label>();
        /// <summary>
        /// Item labels in fill order, alternating left and right; label i shows item i.
        /// </summary>
        private System.Collections.Generic.List<Label> _allItemLabels = new List<Label>();

        protected System.Windows.Forms.Label _lblCostBreakdownHeader;
        private System.Windows.Forms.Label _lblRightCol;
        private System.Windows.Forms.Label _lblLeftCol;
        protected System.Windows.Forms.Label _underline;

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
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
        private void InitializeComponent()
        {
            this._lblRightCol = new System.Windows.Forms.Label();
            this._lblLeftCol = new System.Windows.Forms.Label();
            this._lblCostBreakdownHeader = new System.Windows.Forms.Label();
            this._underline = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lblRightCol
            // 
            this._lblRightCol.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblRightCol.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblRightCol.Location = new System.Drawing.Point(400, 24);
            this._lblRightCol.Name = "_lblRightCol";
            this._lblRightCol.Size = new System.Drawing.Size(336, 16);
            this._lblRightCol.TabIndex = 124;
            this._lblRightCol.Text = "Fire Places (wood stove, zero clearance, fire place insert)";
            this._lblRightCol.UseMnemonic = false;
            // 
            // _lblLeftCol
            // 
            this._lblLeftCol.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblLeftCol.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblLeftCol.Location = new System.Drawing.Point(64, 24);
            this._lblLeftCol.Name = "_lblLeftCol";
            this._lblLeftCol.Size = new System.Drawing.Size(336, 16);
            this._lblLeftCol.TabIndex = 123;
            this._lblLeftCol.Text = "Taped and Finished Drywall on Walls and Ceiling";
            this._lblLeftCol.UseMnemonic = false;
            // 
            // _lblCostBreakdownHeader
            // 
            this._lblCostBreakdownHeader.BackColor = System.Drawing.Color.Transparent;
            this._lblCostBreakdownHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblCostBreakdownHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblCostBreakdownHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._lblCostBreakdownHeader.Location = new System.Drawing.Point(64, 4);
            this._lblCostBreakdownHeader.Name = "_lblCostBreakdownHeader";
            this._lblCostBreakdownHeader.Size = new System.Drawing.Size(224, 16);
            this._lblCostBreakdownHeader.TabIndex = 121;
            this._lblCostBreakdownHeader.Text = "Kitchen(s) and Bathroom(s)";
            this._lblCostBreakdownHeader.UseMnemonic = false;
            // 
            // _underline
            // 
            this._underline.BackColor = System.Drawing.Color.Transparent;
            this._underline.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._underline.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._underline.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._underline.Location = new System.Drawing.Point(64, 8);
            this._underline.Name = "_underline";
            this._underline.Size = new System.Drawing.Size(692, 16);
            this._underline.TabIndex = 122;
            this._underline.Text = "______________________________________________________________________________________" +
                "______________________________________________________________________________";
            // 
            // MHUpgradeResultGroupsDisplay
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._lblRightCol);
            this.Controls.Add(this._lblLeftCol);
            this.Controls.Add(this._lblCostBreakdownHeader);
            this.Controls.Add(this._underline);
            this.Name = "MHUpgradeResultGroupsDisplay";
            this.Size = new System.Drawing.Size(800, 44);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
