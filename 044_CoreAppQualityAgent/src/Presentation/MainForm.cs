/*
 * Collects the optional name, e-mail, phone, description and attach-estimate choice for an error
 * report and hands them to the controller. The constructor builds the controls and then replaces
 * their designer text with localized strings from QAResource. SetModel copies a MainFormModel into
 * the controls and keeps a reference to it; StoreValuesInModel copies the controls back into that
 * same model and saves it. Both Send and the view link write the fields back first, so SetModel
 * must have run before either is used.
 */
using System;
using System.Windows.Forms;
using MVCSharp.Winforms;
using MVCSharp.Winforms.Configuration;
using Core.App.QualityAgent.Models;
using Core.App.QualityAgent.ApplicationLogic;
using System.Runtime.InteropServices;
using System.Drawing;
using Core.Data;

namespace Core.App.QualityAgent.Presentation
{
	/// <summary>
	/// The Main View which displays a form for the user to enter the report details.
	/// </summary>
	[WinformsView(typeof(MainTask), "Main View")]
	public class MainForm : WinFormView, IMainView
	{
		private MainFormModel _model;

        public MainForm()
        {
            // InitializeComponent creates the controls, so every assignment below depends on it
            // running first.
            InitializeComponent();
            Language.RestoreLanguage();
            _msgLabel.Text = QAResource.GetStr("APPLICATION_CLOSED_UNEXPECTEDLY");
            _nameLabel.Text = QAResource.GetStr("NAME_OPTIONAL");
            _emailLabel.Text = QAResource.GetStr("EMAIL_OPTIONAL");
            _optionalGroup.Text = QAResource.GetStr("OPTIONAL_INFORMATION");
            _phoneLabel.Text = QAResource.GetStr("PHONE_OPTIONAL");
            _detailLabel.Text = QAResource.GetStr("WHAT_WERE_YOU_DOING");
            _okButton.Text = QAResource.GetStr("SEND");
            _cancelButton.Text = QAResource.GetStr("CANCEL");
            _viewLink.Text = QAResource.GetStr("CLICK_HERE_TO_VIEW");
            this.Text = QAResource.GetStr("FENDANEX_QUALITY_AGENT");
            // For the PANELLOGIC product the attach-estimate box is hidden and cleared; for other
            // products it only gets its localized caption.
            if (BuildType.Product == BuildProductEnum.PANELLOGIC)
            {
                this._ckbxAttachEst.Visible = false;
                this._ckbxAttachEst.Checked = false;
            }
            else
            {
                this._ckbxAttachEst.Text = QAResource.GetStr("ATTACH_ESTIMATE");
            }
        }

		public void SetModel(MainFormModel model)
		{
			this._model = model;

			_nameField.Text = model.Name;
			_emailField.Text = model.Email;
			_phoneField.Text = model.Phone;
			_detailField.Text = model.Desc;
			this._ckbxAttachEst.Checked = model.AttachEstimate;
		}

		/// <summary>
		/// The text boxes' MaxLength settings cap typed input at 50 characters for the name, 255
		/// for e-mail and phone, and 2000 for the description, so those are the longest typed
		/// values that reach the model from here.
		/// </summary>
		private void StoreValuesInModel()
		{
			_model.Name = _nameField.Text;
			_model.Email = _emailField.Text;
			_model.Phone = _phoneField.Text;
			_model.Desc = _detailField.Text;
			_model.AttachEstimate = this._ckbxAttachEst.Checked;

            _model.Save();
		}

		// model goes to controller for upload
		private void _okButton_Click(object sender, EventArgs e)
		{
            this.StoreValuesInModel();
			// The controller's ResponseCode decides both the message shown and whether the form
			// closes; on failure the form stays open with the user's entries still in place, so
			// Send can be tried again.
			ResponseCode response = ((MainViewController)Controller).UploadReport(_model);
			MessageBox.Show(response.Message, QAResource.GetStr("FENDANEX_QUALITY_AGENT"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			if (response.Success)
				this.Close();
		}

		private void _cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void _viewLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The values are written back and saved before navigating, so the model holds the
			// current entries when navigation happens.
			StoreValuesInModel();
			// send to controller to navigate to report view
			((MainViewController)Controller).Navigate("Report View");
		}

		#region Windows Form Designer generated code
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
                this.components.Dispose();
            }
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._msgLabel = new System.Windows.Forms.Label();
            this._optionalGroup = new System.Windows.Forms.GroupBox();
            this._ckbxAttachEst = new System.Windows.Forms.CheckBox();
            this._phoneLabel = new System.Windows.Forms.Label();
            this._phoneField = new System.Windows.Forms.TextBox();
            this._detailField = new System.Windows.Forms.TextBox();
            this._detailLabel = new System.Windows.Forms.Label();
            this._nameLabel = new System.Windows.Forms.Label();
            this._emailLabel = new System.Windows.Forms.Label();
            this._emailField = new System.Windows.Forms.TextBox();
            this._nameField = new System.Windows.Forms.TextBox();
            this._viewLink = new System.Windows.Forms.LinkLabel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._optionalGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // _msgLabel
            // 
            this._msgLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._msgLabel.AutoSize = true;
            this._msgLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._msgLabel.Location = new System.Drawing.Point(12, 9);
            this._msgLabel.Name = "_msgLabel";
            this._msgLabel.Size = new System.Drawing.Size(520, 52);
            this._msgLabel.TabIndex = 1;
            this._msgLabel.Text = resources.GetString("_msgLabel.Text");
            // 
            // _optionalGroup
            // 
            this._optionalGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._optionalGroup.Controls.Add(this._ckbxAttachEst);
            this._optionalGroup.Controls.Add(this._phoneLabel);
            this._optionalGroup.Controls.Add(this._phoneField);
            this._optionalGroup.Controls.Add(this._detailField);
            this._optionalGroup.Controls.Add(this._detailLabel);
            this._optionalGroup.Controls.Add(this._nameLabel);
            this._optionalGroup.Controls.Add(this._emailLabel);
            this._optionalGroup.Controls.Add(this._emailField);
            this._optionalGroup.Controls.Add(this._nameField);
            this._optionalGroup.Location = new System.Drawing.Point(5, 75);
            this._optionalGroup.Name = "_optionalGroup";
            this._optionalGroup.Size = new System.Drawing.Size(527, 357);
            this._optionalGroup.TabIndex = 2;
            this._optionalGroup.TabStop = false;
            this._optionalGroup.Text = "Optional Information:";
            // 
            // _ckbxAttachEst
            // 
            this._ckbxAttachEst.Location = new System.Drawing.Point(405, 137);
            this._ckbxAttachEst.Name = "_ckbxAttachEst";
            this._ckbxAttachEst.Size = new System.Drawing.Size(119, 17);
            this._ckbxAttachEst.TabIndex = 8;
            this._ckbxAttachEst.Text = "Attach estimate";
            this._ckbxAttachEst.UseVisualStyleBackColor = true;
            // 
            // _phoneLabel
            // 
            this._phoneLabel.AutoSize = true;
            this._phoneLabel.Location = new System.Drawing.Point(13, 102);
            this._phoneLabel.Name = "_phoneLabel";
            this._phoneLabel.Size = new System.Drawing.Size(89, 13);
            this._phoneLabel.TabIndex = 4;
            this._phoneLabel.Text = "Phone: (Optional)";
            // 
            // _phoneField
            // 
            this._phoneField.Location = new System.Drawing.Point(16, 118);
            this._phoneField.MaxLength = 255;
            this._phoneField.Name = "_phoneField";
            this._phoneField.Size = new System.Drawing.Size(241, 20);
            this._phoneField.TabIndex = 5;
            // 
            // _detailField
            // 
            this._detailField.AcceptsReturn = true;
            this._detailField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._detailField.Location = new System.Drawing.Point(16, 157);
            this._detailField.MaxLength = 2000;
            this._detailField.Multiline = true;
            this._detailField.Name = "_detailField";
            this._detailField.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._detailField.Size = new System.Drawing.Size(501, 194);
            this._detailField.TabIndex = 7;
            // 
            // _detailLabel
            // 
            this._detailLabel.AutoSize = true;
            this._detailLabel.Location = new System.Drawing.Point(13, 141);
            this._detailLabel.Name = "_detailLabel";
            this._detailLabel.Size = new System.Drawing.Size(278, 13);
            this._detailLabel.TabIndex = 6;
            this._detailLabel.Text = "What were you doing when the error occurred? (Optional)";
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.Location = new System.Drawing.Point(13, 24);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(86, 13);
            this._nameLabel.TabIndex = 0;
            this._nameLabel.Text = "Name: (Optional)";
            // 
            // _emailLabel
            // 
            this._emailLabel.AutoSize = true;
            this._emailLabel.Location = new System.Drawing.Point(13, 63);
            this._emailLabel.Name = "_emailLabel";
            this._emailLabel.Size = new System.Drawing.Size(86, 13);
            this._emailLabel.TabIndex = 2;
            this._emailLabel.Text = "E-mail: (Optional)";
            // 
            // _emailField
            // 
            this._emailField.Location = new System.Drawing.Point(16, 79);
            this._emailField.MaxLength = 255;
            this._emailField.Name = "_emailField";
            this._emailField.Size = new System.Drawing.Size(241, 20);
            this._emailField.TabIndex = 3;
            // 
            // _nameField
            // 
            this._nameField.Location = new System.Drawing.Point(16, 40);
            this._nameField.MaxLength = 50;
            this._nameField.Name = "_nameField";
            this._nameField.Size = new System.Drawing.Size(241, 20);
            this._nameField.TabIndex = 1;
            // 
            // _viewLink
            // 
            this._viewLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._viewLink.AutoSize = true;
            this._viewLink.Location = new System.Drawing.Point(5, 443);
            this._viewLink.Name = "_viewLink";
            this._viewLink.Size = new System.Drawing.Size(248, 13);
            this._viewLink.TabIndex = 5;
            this._viewLink.TabStop = true;
            this._viewLink.Text = "Click here to view the information that will be sent...";
            this._viewLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._viewLink_LinkClicked);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(460, 438);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 7;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._okButton.Location = new System.Drawing.Point(379, 438);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 6;
            this._okButton.Text = "Send...";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // MainForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(541, 473);
            this.Controls.Add(this._viewLink);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._optionalGroup);
            this.Controls.Add(this._msgLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fendanex Quality Agent";
            this.TopMost = true;
            this._optionalGroup.ResumeLayout(false);
            this._optionalGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private Label _msgLabel;
        private GroupBox _optionalGroup;
        private CheckBox _ckbxAttachEst;
        private Label _phoneLabel;
        private TextBox _phoneField;
        private TextBox _detailField;
        private Label _detailLabel;
        private Label _nameLabel;
        private Label _emailLabel;
        private TextBox _emailField;
        private TextBox _nameField;
        private LinkLabel _viewLink;
        private Button _cancelButton;
        private Button _okButton;
	}
}
