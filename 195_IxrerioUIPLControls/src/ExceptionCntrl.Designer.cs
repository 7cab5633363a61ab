namespace Ixrerio.UI.PLControls
{
    public partial class ExceptionCntrl
    {
        private Core.UI.SmartComboBox _cbException;
        private System.Windows.Forms.LinkLabel _llblRemove;
        private Core.UI.NumberBox _nbTaxableGreaterAmt;
        private Core.UI.SmartComboBox _cbDefault;
        private Core.UI.SmartComboBox _cbFullOrExcessTaxable;
        private System.Windows.Forms.LinkLabel lLblViewException;
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._llblRemove = new System.Windows.Forms.LinkLabel();
            this._cbException = new Core.UI.SmartComboBox();
            this._nbTaxableGreaterAmt = new Core.UI.NumberBox();
            this._cbDefault = new Core.UI.SmartComboBox();
            this._cbFullOrExcessTaxable = new Core.UI.SmartComboBox();
            this.lLblViewException = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._nbTaxableGreaterAmt)).BeginInit();
            this.SuspendLayout();
            // 
            // _llblRemove
            // 
            this._llblRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._llblRemove.Location = new System.Drawing.Point(664, 6);
            this._llblRemove.Name = "_llblRemove";
            this._llblRemove.Size = new System.Drawing.Size(53, 14);
            this._llblRemove.TabIndex = 5;
            this._llblRemove.TabStop = true;
            this._llblRemove.Text = "Remove";
            this._llblRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._llblRemove_LinkClicked);
            // 
            // _cbException
            // 
            this._cbException.ColumnWidths = new int[] { 350 };
            this._cbException.DropDownWidth = 350;
            this._cbException.DroppedDown = false;
            this._cbException.Location = new System.Drawing.Point(0, 0);
            this._cbException.Name = "_cbException";
            this._cbException.ReadOnly = false;
            this._cbException.SelectedIndex = -1;
            this._cbException.SelectedItem = null;
            this._cbException.SelectedKey = null;
            this._cbException.SelectedText = "";
            this._cbException.SelectedValue = null;
            this._cbException.Size = new System.Drawing.Size(130, 21);
            this._cbException.TabIndex = 0;
            this._cbException.SelectionChangeCommitted += new System.EventHandler(this._cbException_SelectionChangeCommitted);
            // 
            // _nbTaxableGreaterAmt
            // 
            this._nbTaxableGreaterAmt.DecVal = new decimal(new int[] { 0, 0, 0, 0 });
            this._nbTaxableGreaterAmt.Location = new System.Drawing.Point(249, 0);
            this._nbTaxableGreaterAmt.MaxValue = new decimal(new int[] { 1215752191, 23, 0, 131072 });
            this._nbTaxableGreaterAmt.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this._nbTaxableGreaterAmt.Name = "_nbTaxableGreaterAmt";
            this._nbTaxableGreaterAmt.NumDecPlaces = 2;
            this._nbTaxableGreaterAmt.NumDigits = 9;
            this._nbTaxableGreaterAmt.ShowStartingZero = true;
            this._nbTaxableGreaterAmt.Size = new System.Drawing.Size(147, 20);
            this._nbTaxableGreaterAmt.TabIndex = 2;
            this._nbTaxableGreaterAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._nbTaxableGreaterAmt.TextChanged += new System.EventHandler(this._nbTaxableGreaterAmt_TextChanged);
            // 
            // _cbDefault
            // 
            this._cbDefault.ColumnWidths = new int[] { 150 };
            this._cbDefault.DropDownWidth = 150;
            this._cbDefault.DroppedDown = false;
            this._cbDefault.Location = new System.Drawing.Point(136, 0);
            this._cbDefault.Name = "_cbDefault";
            this._cbDefault.ReadOnly = false;
            this._cbDefault.SelectedIndex = -1;
            this._cbDefault.SelectedItem = null;
            this._cbDefault.SelectedKey = null;
            this._cbDefault.SelectedText = "";
            this._cbDefault.SelectedValue = null;
            this._cbDefault.Size = new System.Drawing.Size(107, 21);
            this._cbDefault.TabIndex = 1;
            this._cbDefault.SelectionChangeCommitted += new System.EventHandler(this._cbDefault_SelectionChangeCommitted);
            // 
            // _cbFullOrExcessTaxable
            // 
            this._cbFullOrExcessTaxable.ColumnWidths = new int[] { 350 };
            this._cbFullOrExcessTaxable.DropDownWidth = 350;
            this._cbFullOrExcessTaxable.DroppedDown = false;
            this._cbFullOrExcessTaxable.Location = new System.Drawing.Point(402, 0);
            this._cbFullOrExcessTaxable.Name = "_cbFullOrExcessTaxable";
            this._cbFullOrExcessTaxable.ReadOnly = false;
            this._cbFullOrExcessTaxable.SelectedIndex = -1;
            this._cbFullOrExcessTaxable.SelectedItem = null;
            this._cbFullOrExcessTaxable.SelectedKey = null;
            this._cbFullOrExcessTaxable.SelectedText = "";
            this._cbFullOrExcessTaxable.SelectedValue = null;
            this._cbFullOrExcessTaxable.Size = new System.Drawing.Size(146, 21);
            this._cbFullOrExcessTaxable.TabIndex = 3;
            this._cbFullOrExcessTaxable.SelectionChangeCommitted += new System.EventHandler(this._cbFullOrExcessTaxable_SelectionChangeCommitted);
            // 
            // lLblViewException
            // 
            this.lLblViewException.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lLblViewException.Location = new System.Drawing.Point(554, 6);
            this.lLblViewException.Name = "lLblViewException";
            this.lLblViewException.Size = new System.Drawing.Size(112, 14);
            this.lLblViewException.TabIndex = 4;
            this.lLblViewException.TabStop = true;
            this.lLblViewException.Text = "View Exception Items";
            this.lLblViewException.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lLblViewException_LinkClicked);
            // 
            // ExceptionCntrl
            // 
            this.Controls.Add(this.lLblViewException);
            this.Controls.Add(this._cbFullOrExcessTaxable);
            this.Controls.Add(this._cbDefault);
            this.Controls.Add(this._nbTaxableGreaterAmt);
            this.Controls.Add(this._llblRemove);
            this.Controls.Add(this._cbException);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Name = "ExceptionCntrl";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.Size = new System.Drawing.Size(715, 21);
            ((System.ComponentModel.ISupportInitialize)(this._nbTaxableGreaterAmt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
