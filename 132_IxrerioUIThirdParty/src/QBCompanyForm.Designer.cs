using Core.UI;
using Ixrerio.UI.Low;
#pragma warning disable 1591

namespace Ixrerio.UI.ThirdParty
{
    partial class QBCompanyForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButton editorButton1 = new DevExpress.XtraEditors.Controls.EditorButton();
            DevExpress.XtraEditors.Controls.EditorButton editorButton2 = new DevExpress.XtraEditors.Controls.EditorButton();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo1 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo2 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo3 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.EditorButton editorButton3 = new DevExpress.XtraEditors.Controls.EditorButton();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo4 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo5 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo6 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QBCompanyForm));
            this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._qbCompanyName = new System.Windows.Forms.TextBox();
            this._qbPath = new DevExpress.XtraEditors.ButtonEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._divisionDetailRB = new System.Windows.Forms.RadioButton();
            this._categoryDetailRB = new System.Windows.Forms.RadioButton();
            this._projectDetailRB = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._nonTaxableEdit = new DevExpress.XtraEditors.LookUpEdit();
            this._taxTable = new System.Data.DataTable();
            this._taxNameCol = new System.Data.DataColumn();
            this._taxDescCol = new System.Data.DataColumn();
            this._taxTaxableCol = new System.Data.DataColumn();
            this._taxableEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._SalesTaxNoRB = new System.Windows.Forms.RadioButton();
            this._salesTaxYesRB = new System.Windows.Forms.RadioButton();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._okBtn = new System.Windows.Forms.Button();
            this._accountSetupBtn = new System.Windows.Forms.Button();
            this._connectBtn = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._itemRB = new System.Windows.Forms.RadioButton();
            this._accountRB = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this._qbPath)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nonTaxableEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._taxTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._taxableEdit)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _openFileDialog
            // 
            this._openFileDialog.DefaultExt = "QBW";
            this._openFileDialog.Filter = "QuickBooks files|*.QBW";
            this._openFileDialog.ValidateNames = false;
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(14, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 28);
            this.label1.TabIndex = 2;
            this.label1.Text = "Company &File:";
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(14, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "Company &Name:";
            // 
            // _qbCompanyName
            // 
            this._qbCompanyName.Location = new System.Drawing.Point(104, 24);
            this._qbCompanyName.MaxLength = 40;
            this._qbCompanyName.Name = "_qbCompanyName";
            this._qbCompanyName.Size = new System.Drawing.Size(170, 21);
            this._qbCompanyName.TabIndex = 1;
            // 
            // _qbPath
            // 
            this._qbPath.Enabled = true;
            this._qbPath.Location = new System.Drawing.Point(104, 50);
            this._qbPath.Name = "_qbPath";
            editorButton1.Caption = "Browse";
            editorButton1.Image = null;
            this._qbPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            editorButton1});
            this._qbPath.Properties.ContextMenuStrip = null;
            this._qbPath.Size = new System.Drawing.Size(172, 23);
            this._qbPath.TabIndex = 3;
            this._qbPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonClickEventHandler(this._qbPath_ButtonClick);
            this._qbPath.Validating += new System.ComponentModel.CancelEventHandler(this._qbPath_Validating);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._divisionDetailRB);
            this.groupBox1.Controls.Add(this._categoryDetailRB);
            this.groupBox1.Controls.Add(this._projectDetailRB);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(12, 88);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(324, 58);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Detail Level";
            // 
            // _divisionDetailRB
            // 
            this._divisionDetailRB.Enabled = false;
            this._divisionDetailRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divisionDetailRB.Location = new System.Drawing.Point(162, 24);
            this._divisionDetailRB.Name = "_divisionDetailRB";
            this._divisionDetailRB.Size = new System.Drawing.Size(118, 24);
            this._divisionDetailRB.TabIndex = 2;
            this._divisionDetailRB.Text = "P&hase";
            this._divisionDetailRB.CheckedChanged += new System.EventHandler(this._projectDetailRB_CheckedChanged);
            // 
            // _categoryDetailRB
            // 
            this._categoryDetailRB.Checked = true;
            this._categoryDetailRB.Enabled = false;
            this._categoryDetailRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._categoryDetailRB.Location = new System.Drawing.Point(82, 24);
            this._categoryDetailRB.Name = "_categoryDetailRB";
            this._categoryDetailRB.Size = new System.Drawing.Size(70, 24);
            this._categoryDetailRB.TabIndex = 1;
            this._categoryDetailRB.TabStop = true;
            this._categoryDetailRB.Text = "&Category";
            this._categoryDetailRB.CheckedChanged += new System.EventHandler(this._projectDetailRB_CheckedChanged);
            // 
            // _projectDetailRB
            // 
            this._projectDetailRB.Enabled = false;
            this._projectDetailRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._projectDetailRB.Location = new System.Drawing.Point(12, 24);
            this._projectDetailRB.Name = "_projectDetailRB";
            this._projectDetailRB.Size = new System.Drawing.Size(60, 24);
            this._projectDetailRB.TabIndex = 0;
            this._projectDetailRB.Text = "&Project";
            this._projectDetailRB.CheckedChanged += new System.EventHandler(this._projectDetailRB_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this._nonTaxableEdit);
            this.groupBox2.Controls.Add(this._taxableEdit);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this._SalesTaxNoRB);
            this.groupBox2.Controls.Add(this._salesTaxYesRB);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(12, 206);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(324, 72);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sales Tax";
            // 
            // _nonTaxableEdit
            // 
            this._nonTaxableEdit.Enabled = false;
            this._nonTaxableEdit.Location = new System.Drawing.Point(180, 44);
            this._nonTaxableEdit.Name = "_nonTaxableEdit";
            editorButton2.Caption = "";
            editorButton2.Image = null;
            editorButton2.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Combo;
            this._nonTaxableEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            editorButton2});
            this._nonTaxableEdit.Properties.ContextMenuStrip = null;
            this._nonTaxableEdit.Properties.Enabled = false;
            this._nonTaxableEdit.Properties.LookUpData.DataSource = this._taxTable;
            this._nonTaxableEdit.Properties.LookUpData.DisplayField = "TaxName";
            this._nonTaxableEdit.Properties.LookUpData.KeyField = "TaxName";
            lookUpColumnInfo1.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo1.Caption = "Tax";
            lookUpColumnInfo1.FieldName = "TaxName";
            lookUpColumnInfo1.FormatString = "";
            lookUpColumnInfo1.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo1.Visible = true;
            lookUpColumnInfo1.Width = 20;
            lookUpColumnInfo2.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo2.Caption = "Desc";
            lookUpColumnInfo2.FieldName = "TaxDesc";
            lookUpColumnInfo2.FormatString = "";
            lookUpColumnInfo2.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo2.Visible = true;
            lookUpColumnInfo2.Width = 20;
            lookUpColumnInfo3.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo3.Caption = "Is Taxable";
            lookUpColumnInfo3.FieldName = "IsTaxable";
            lookUpColumnInfo3.FormatString = "";
            lookUpColumnInfo3.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo3.Visible = true;
            lookUpColumnInfo3.Width = 20;
            this._nonTaxableEdit.Properties.LookUpData.ListFields.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            lookUpColumnInfo1,
            lookUpColumnInfo2,
            lookUpColumnInfo3});
            this._nonTaxableEdit.Properties.NullString = "";
            this._nonTaxableEdit.Properties.PopupWidth = 220;
            this._nonTaxableEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._nonTaxableEdit.Size = new System.Drawing.Size(118, 21);
            this._nonTaxableEdit.TabIndex = 5;
            this._nonTaxableEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this._nonTaxableEdit_QueryPopUp);
            // 
            // _taxTable
            // 
            this._taxTable.Columns.AddRange(new System.Data.DataColumn[] {
            this._taxNameCol,
            this._taxDescCol,
            this._taxTaxableCol});
            this._taxTable.TableName = "TaxTable";
            // 
            // _taxNameCol
            // 
            this._taxNameCol.AllowDBNull = false;
            this._taxNameCol.ColumnName = "TaxName";
            this._taxNameCol.DefaultValue = "\"\"";
            // 
            // _taxDescCol
            // 
            this._taxDescCol.ColumnName = "TaxDesc";
            this._taxDescCol.DefaultValue = "\"\"";
            // 
            // _taxTaxableCol
            // 
            this._taxTaxableCol.AllowDBNull = false;
            this._taxTaxableCol.ColumnName = "IsTaxable";
            this._taxTaxableCol.DataType = typeof(bool);
            this._taxTaxableCol.DefaultValue = true;
            // 
            // _taxableEdit
            // 
            this._taxableEdit.Enabled = false;
            this._taxableEdit.Location = new System.Drawing.Point(180, 20);
            this._taxableEdit.Name = "_taxableEdit";
            editorButton3.Caption = "";
            editorButton3.Image = null;
            editorButton3.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Combo;
            this._taxableEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            editorButton3});
            this._taxableEdit.Properties.ContextMenuStrip = null;
            this._taxableEdit.Properties.Enabled = false;
            this._taxableEdit.Properties.LookUpData.DataSource = this._taxTable;
            this._taxableEdit.Properties.LookUpData.DisplayField = "TaxName";
            this._taxableEdit.Properties.LookUpData.KeyField = "TaxName";
            lookUpColumnInfo4.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo4.Caption = "Tax";
            lookUpColumnInfo4.FieldName = "TaxName";
            lookUpColumnInfo4.FormatString = "";
            lookUpColumnInfo4.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo4.Visible = true;
            lookUpColumnInfo4.Width = 20;
            lookUpColumnInfo5.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo5.Caption = "Desc";
            lookUpColumnInfo5.FieldName = "TaxDesc";
            lookUpColumnInfo5.FormatString = "";
            lookUpColumnInfo5.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo5.Visible = true;
            lookUpColumnInfo5.Width = 20;
            lookUpColumnInfo6.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo6.Caption = "Is Taxable";
            lookUpColumnInfo6.FieldName = "IsTaxable";
            lookUpColumnInfo6.FormatString = "";
            lookUpColumnInfo6.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo6.Visible = true;
            lookUpColumnInfo6.Width = 20;
            this._taxableEdit.Properties.LookUpData.ListFields.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            lookUpColumnInfo4,
            lookUpColumnInfo5,
            lookUpColumnInfo6});
            this._taxableEdit.Properties.NullString = "";
            this._taxableEdit.Properties.PopupWidth = 220;
            this._taxableEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._taxableEdit.Size = new System.Drawing.Size(118, 21);
            this._taxableEdit.TabIndex = 3;
            this._taxableEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this._taxableEdit_QueryPopUp);
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(106, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Non Ta&xable:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(106, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "&Taxable:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _SalesTaxNoRB
            // 
            this._SalesTaxNoRB.Enabled = false;
            this._SalesTaxNoRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._SalesTaxNoRB.Location = new System.Drawing.Point(14, 42);
            this._SalesTaxNoRB.Name = "_SalesTaxNoRB";
            this._SalesTaxNoRB.Size = new System.Drawing.Size(46, 24);
            this._SalesTaxNoRB.TabIndex = 1;
            this._SalesTaxNoRB.Text = "N&o";
            this._SalesTaxNoRB.CheckedChanged += new System.EventHandler(this._SalesTaxNoRB_CheckedChanged);
            // 
            // _salesTaxYesRB
            // 
            this._salesTaxYesRB.Enabled = false;
            this._salesTaxYesRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._salesTaxYesRB.Location = new System.Drawing.Point(14, 18);
            this._salesTaxYesRB.Name = "_salesTaxYesRB";
            this._salesTaxYesRB.Size = new System.Drawing.Size(46, 24);
            this._salesTaxYesRB.TabIndex = 0;
            this._salesTaxYesRB.Text = "&Yes";
            this._salesTaxYesRB.CheckedChanged += new System.EventHandler(this._salesTaxYesRB_CheckedChanged);
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelBtn.Location = new System.Drawing.Point(260, 290);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 10;
            this._cancelBtn.Text = "Cancel";
            // 
            // _okBtn
            // 
            this._okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okBtn.Location = new System.Drawing.Point(178, 290);
            this._okBtn.Name = "_okBtn";
            this._okBtn.Size = new System.Drawing.Size(75, 23);
            this._okBtn.TabIndex = 9;
            this._okBtn.Text = "OK";
            this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
            // 
            // _accountSetupBtn
            // 
            this._accountSetupBtn.Enabled = false;
            this._accountSetupBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._accountSetupBtn.Location = new System.Drawing.Point(229, 158);
            this._accountSetupBtn.Name = "_accountSetupBtn";
            this._accountSetupBtn.Size = new System.Drawing.Size(94, 36);
            this._accountSetupBtn.TabIndex = 7;
            this._accountSetupBtn.Text = "Account &Setup";
            this._accountSetupBtn.Click += new System.EventHandler(this._accountSetupBtn_Click);
            // 
            // _connectBtn
            // 
            this._connectBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._connectBtn.Location = new System.Drawing.Point(280, 50);
            this._connectBtn.Name = "_connectBtn";
            this._connectBtn.Size = new System.Drawing.Size(64, 20);
            this._connectBtn.TabIndex = 4;
            this._connectBtn.Text = "Connect";
            this._connectBtn.Click += new System.EventHandler(this._connectBtn_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this._itemRB);
            this.groupBox3.Controls.Add(this._accountRB);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(12, 152);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(192, 48);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Transfer By";
            // 
            // _itemRB
            // 
            this._itemRB.Enabled = false;
            this._itemRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._itemRB.Location = new System.Drawing.Point(104, 16);
            this._itemRB.Name = "_itemRB";
            this._itemRB.Size = new System.Drawing.Size(80, 24);
            this._itemRB.TabIndex = 1;
            this._itemRB.Text = "&Item";
            this._itemRB.CheckedChanged += new System.EventHandler(this._itemRB_CheckedChanged);
            // 
            // _accountRB
            // 
            this._accountRB.Checked = true;
            this._accountRB.Enabled = false;
            this._accountRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._accountRB.Location = new System.Drawing.Point(12, 16);
            this._accountRB.Name = "_accountRB";
            this._accountRB.Size = new System.Drawing.Size(68, 24);
            this._accountRB.TabIndex = 0;
            this._accountRB.TabStop = true;
            this._accountRB.Text = "&Account";
            // 
            // QBCompanyForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(348, 322);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this._connectBtn);
            this.Controls.Add(this._accountSetupBtn);
            this.Controls.Add(this._okBtn);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._qbPath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._qbCompanyName);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QBCompanyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuickBooks Company Setup";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.QBCompanyForm_Closing);
            this.Load += new System.EventHandler(this.QBCompanyForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._qbPath)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nonTaxableEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._taxTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._taxableEdit)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
