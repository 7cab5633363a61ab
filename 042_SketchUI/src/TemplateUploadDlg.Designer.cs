#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Sketch.Interface;

#endregion

namespace Sketch.UI
{
    public partial class TemplateUploadDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblName = new System.Windows.Forms.Label();
            this._fldTitle = new Core.UI.ColumnEditor();
            this._fldDesc = new System.Windows.Forms.TextBox();
            this._fldTags = new Core.UI.ColumnEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._fldUserName = new Core.UI.ColumnEditor();
            this.label3 = new System.Windows.Forms.Label();
            this._fldPassword = new Core.UI.ColumnEditor();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._btnUpload = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblName
            // 
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(12, 15);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(30, 13);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Title:";
            // 
            // _fldTitle
            // 
            this._fldTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._fldTitle.BackGroundImageBegin = null;
            this._fldTitle.BackGroundImageEnd = null;
            this._fldTitle.BorderAdjustX = 1;
            this._fldTitle.BorderAdjustY = 1;
            this._fldTitle.Location = new System.Drawing.Point(81, 12);
            this._fldTitle.Name = "_fldTitle";
            this._fldTitle.Size = new System.Drawing.Size(424, 20);
            this._fldTitle.TabIndex = 1;
            // 
            // _fldDesc
            // 
            this._fldDesc.AcceptsReturn = true;
            this._fldDesc.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._fldDesc.Location = new System.Drawing.Point(81, 38);
            this._fldDesc.Multiline = true;
            this._fldDesc.Name = "_fldDesc";
            this._fldDesc.Size = new System.Drawing.Size(424, 74);
            this._fldDesc.TabIndex = 2;
            // 
            // _fldTags
            // 
            this._fldTags.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._fldTags.BackGroundImageBegin = null;
            this._fldTags.BackGroundImageEnd = null;
            this._fldTags.BorderAdjustX = 1;
            this._fldTags.BorderAdjustY = 1;
            this._fldTags.Location = new System.Drawing.Point(81, 118);
            this._fldTags.Name = "_fldTags";
            this._fldTags.Size = new System.Drawing.Size(424, 20);
            this._fldTags.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Description:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 121);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Tags:";
            // 
            // _fldUserName
            // 
            this._fldUserName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._fldUserName.BackGroundImageBegin = null;
            this._fldUserName.BackGroundImageEnd = null;
            this._fldUserName.BorderAdjustX = 1;
            this._fldUserName.BorderAdjustY = 1;
            this._fldUserName.Location = new System.Drawing.Point(110, 19);
            this._fldUserName.MaskType = Core.Data.MaskType.TemplateGalleryUserName;
            this._fldUserName.Name = "_fldUserName";
            this._fldUserName.Size = new System.Drawing.Size(182, 20);
            this._fldUserName.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "User Name:";
            // 
            // _fldPassword
            // 
            this._fldPassword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this._fldPassword.BackGroundImageBegin = null;
            this._fldPassword.BackGroundImageEnd = null;
            this._fldPassword.BorderAdjustX = 1;
            this._fldPassword.BorderAdjustY = 1;
            this._fldPassword.Location = new System.Drawing.Point(110, 45);
            this._fldPassword.Name = "_fldPassword";
            this._fldPassword.PasswordChar = '*';
            this._fldPassword.Size = new System.Drawing.Size(182, 20);
            this._fldPassword.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Password:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._fldUserName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._fldPassword);
            this.groupBox1.Location = new System.Drawing.Point(15, 144);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(490, 76);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sketch Template Gallery Authentication:";
            // 
            // _btnUpload
            // 
            this._btnUpload.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._btnUpload.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnUpload.Location = new System.Drawing.Point(349, 226);
            this._btnUpload.Name = "_btnUpload";
            this._btnUpload.Size = new System.Drawing.Size(75, 23);
            this._btnUpload.TabIndex = 11;
            this._btnUpload.Text = "Upload...";
            this._btnUpload.UseVisualStyleBackColor = true;
            this._btnUpload.Click += new System.EventHandler(this._btnUpload_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(430, 226);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 12;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // TemplateUploadDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(517, 261);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnUpload);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._fldTags);
            this.Controls.Add(this._fldDesc);
            this.Controls.Add(this._fldTitle);
            this.Controls.Add(this._lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateUploadDlg";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Upload Template";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label _lblName;
        protected ColumnEditor _fldTitle;
        protected TextBox _fldDesc;
        protected ColumnEditor _fldTags;
        private Label label1;
        private Label label2;
        protected ColumnEditor _fldUserName;
        private Label label3;
        protected ColumnEditor _fldPassword;
        private Label label4;
        private GroupBox groupBox1;
        private Button _btnUpload;
        private Button _btnCancel;
    }
}
