/*
 * Modal dialog asking for a folder: a description label above a FolderBrowser, with OK and Cancel
 * set as the form's accept and cancel buttons.
 */
using System;
using System.Windows.Forms;
using Core.Sys;
using Core.Data;

namespace Core.UI
{
    public class FolderSelector : FormBase
    {
		private System.Windows.Forms.Button _buttonOK;
		private System.Windows.Forms.Button _buttonCancel;
		private Label _labelDescription;
		private FolderBrowser _fbFolder;

        public FolderSelector()
        {
            InitializeComponent();
            this.ReplaceLanguage();
        }

        /// <summary>
        /// The description serves as both the label and the browse prompt, and initialFolder seeds
        /// both the text and the dialog.
        /// </summary>
        public void Initialize(string description, string initialFolder)
        {
            _labelDescription.Text = description;
            _fbFolder.Text = initialFolder;
            _fbFolder.Description = description;
            _fbFolder.SelectedPath = initialFolder;
        }

        private void InitializeComponent()
        {
            this._buttonOK = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            _labelDescription = new Label();
            _fbFolder = new FolderBrowser();
            this.SuspendLayout();
            //
            // _buttonOK
            //
			this._buttonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this._buttonOK.DialogResult = DialogResult.OK;
			this._buttonOK.FlatStyle = FlatStyle.System;
			this._buttonOK.Location = new System.Drawing.Point(160, 64);
			this._buttonOK.Name = "_buttonOK";
			this._buttonOK.Size = new System.Drawing.Size(75, 23);
			this._buttonOK.TabIndex = 2;
			this._buttonOK.Text = "OK";
            //
            // _buttonCancel
            //
			this._buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this._buttonCancel.DialogResult = DialogResult.Cancel;
			this._buttonCancel.FlatStyle = FlatStyle.System;
			this._buttonCancel.Location = new System.Drawing.Point(240, 64);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new System.Drawing.Size(75, 23);
			this._buttonCancel.TabIndex = 3;
			this._buttonCancel.Text = "Cancel";
            // 
            // _labelDescription
            // 
            this._labelDescription.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this._labelDescription.FlatStyle = FlatStyle.System;
            this._labelDescription.Location = new System.Drawing.Point(8, 8);
            this._labelDescription.Name = "_labelDescription";
            this._labelDescription.Size = new System.Drawing.Size(304, 23);
            this._labelDescription.TabIndex = 0;
            this._labelDescription.UseMnemonic = false;
            //
            // _fbFolder
            //
			this._fbFolder.Anchor = (AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this._fbFolder.ButtonEnabled = true;
			this._fbFolder.Description = "";
			this._fbFolder.Location = new System.Drawing.Point(11, 35);
			this._fbFolder.Name = "_fbFolder";
			this._fbFolder.RootFolder = System.Environment.SpecialFolder.MyComputer;
			this._fbFolder.SelectedPath = "";
			this._fbFolder.ShowNewFolderButton = false;
			this._fbFolder.Size = new System.Drawing.Size(304, 23);
			this._fbFolder.TabIndex = 1;
            //
            // FolderSelector
            //
            AcceptButton = _buttonOK;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            CancelButton = _buttonCancel;
            ClientSize = new System.Drawing.Size(320, 100);
            Controls.Add(_fbFolder);
            Controls.Add(_labelDescription);
            Controls.Add(_buttonCancel);
            Controls.Add(_buttonOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(1024, 512);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(176, 128);
            Name = "FolderSelector";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Specify Directory";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the browser's text, so a typed path counts even if the dialog was never opened.
        /// </summary>
        public string Folder
        {
            get { return _fbFolder.Text;}
        }
    }
}
