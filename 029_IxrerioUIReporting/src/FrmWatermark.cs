using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using Core.UI;
using Core.Sys;
using Core.Sys.Drawing;

using Core.Rpt.Data;

using Ixrerio.Data.Res;

namespace Ixrerio.UI.Reporting
{
	/// <summary>
	/// Watermark dialog to locate images to use as watermarks, and
	/// to set their scaling.
	/// </summary>
	internal class FrmWatermark : FormBase
	{
		#region Members
		private System.Windows.Forms.OpenFileDialog _dlgOpen;
		private System.Windows.Forms.Button _btnFindImage;
		private System.Windows.Forms.ComboBox _cbScale;
		private System.Windows.Forms.Label _lblScale;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Button _btnCancel;
		private Core.Rpt.Data.WatermarkToken _wmToken;
		private System.Windows.Forms.PictureBox _pbThumnail;
		private System.Windows.Forms.CheckBox _chkIncludeWM;
		#endregion

		/// <summary>
		/// Standard constructor for new object
		/// </summary>
		public FrmWatermark()
		{
			InitializeComponent();
			this.ReplaceLanguage();
		}
		/// <summary>
		/// Needed by Designer
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Called when the component is disposed
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			if( _pbThumnail != null && _pbThumnail.Image != null )
				_pbThumnail.Image.Dispose();	
			base.Dispose( disposing );
		}
		#region Designer Generated Code
		/// <summary>
		/// Designer support - just call Initializer, don't use code editor
		/// </summary>
		private void InitializeComponent() {
			this._dlgOpen = new OpenFileDialog();
			this._btnFindImage = new Button();
			this._pbThumnail = new PictureBox();
			this._cbScale = new ComboBox();
			this._lblScale = new Label();
			this._btnOk = new Button();
			this._btnCancel = new Button();
			this._chkIncludeWM = new CheckBox();
			((System.ComponentModel.ISupportInitialize)(this._pbThumnail)).BeginInit();
			this.SuspendLayout();
			// 
			// _dlgOpen
			// 
			this._dlgOpen.Filter = "JPEG Files|*.jpg;*.jpeg;*.jpe;*.jfif";
			// 
			// _btnFindImage
			// 
			this._btnFindImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindImage.Location = new System.Drawing.Point(36, 36);
			this._btnFindImage.Name = "_btnFindImage";
			this._btnFindImage.Size = new System.Drawing.Size(80, 23);
			this._btnFindImage.TabIndex = 1;
			this._btnFindImage.Text = "&Find Image...";
			this._btnFindImage.Click += new System.EventHandler(this._btnFindImage_Click);
			// 
			// _pbThumnail
			// 
			this._pbThumnail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._pbThumnail.Location = new System.Drawing.Point(36, 64);
			this._pbThumnail.Name = "_pbThumnail";
			this._pbThumnail.Size = new System.Drawing.Size(188, 145);
			this._pbThumnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._pbThumnail.TabIndex = 1;
			this._pbThumnail.TabStop = false;
			// 
			// _cbScale
			// 
			this._cbScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbScale.Items.AddRange(new object[] {
            "AUTO",
            "500%",
            "300%",
            "200%",
            "150%",
            "100%",
            "50%",
            "25%"});
			this._cbScale.Location = new System.Drawing.Point(72, 216);
			this._cbScale.Name = "_cbScale";
			this._cbScale.Size = new System.Drawing.Size(121, 21);
			this._cbScale.TabIndex = 3;
			this._cbScale.Leave += new System.EventHandler(this._cbScale_Leave);
			// 
			// _lblScale
			// 
			this._lblScale.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblScale.Location = new System.Drawing.Point(36, 220);
			this._lblScale.Name = "_lblScale";
			this._lblScale.Size = new System.Drawing.Size(32, 16);
			this._lblScale.TabIndex = 2;
			this._lblScale.Text = "Scale:";
			// 
			// _btnOk
			// 
			this._btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOk.Location = new System.Drawing.Point(86, 266);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(68, 23);
			this._btnOk.TabIndex = 4;
			this._btnOk.Text = "&OK";
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(160, 266);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(68, 23);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "&Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _chkIncludeWM
			// 
			this._chkIncludeWM.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkIncludeWM.Location = new System.Drawing.Point(8, 8);
			this._chkIncludeWM.Name = "_chkIncludeWM";
			this._chkIncludeWM.Size = new System.Drawing.Size(216, 24);
			this._chkIncludeWM.TabIndex = 0;
			this._chkIncludeWM.Text = "&Include Watermark?";
			this._chkIncludeWM.CheckedChanged += new System.EventHandler(this._chkIncludeWM_CheckedChanged);
			// 
			// FrmWatermark
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(234, 296);
			this.Controls.Add(this._chkIncludeWM);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._lblScale);
			this.Controls.Add(this._cbScale);
			this.Controls.Add(this._pbThumnail);
			this.Controls.Add(this._btnFindImage);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmWatermark";
			this.Text = "Watermark settings...";
			this.Load += new System.EventHandler(this.FrmWatermark_Load);
			((System.ComponentModel.ISupportInitialize)(this._pbThumnail)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Executed when the ok button is clicked.
		/// </summary>
		private void _btnOk_Click(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.OK;
			if(_wmToken != null && _chkIncludeWM.Checked) {
				_wmToken.Name = "WATERMARK";
				_wmToken.Type = TokenType.Watermark;
			} else {
				// A null token after OK means "no watermark", so an unchecked box discards any
				// picked image; callers should read Watermark only after OK.
				_wmToken = null;
			} // if
			// The owner's owner is the main form; if this dialog is shown without that chain,
			// Owner is null and this throws before Close.
			FrmMain frm = Owner.Owner as FrmMain;
			if(frm != null)
				frm.SetReportSaved(false);
			this.Close();
		}

		/// <summary>
		/// Executed when the cancel button is clicked. 
		/// </summary>
		private void _btnCancel_Click(object sender, System.EventArgs e) {
			// Clearing the token makes Watermark null after Cancel, so callers can't pick up
			// half-edited settings.
			_wmToken = null;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Executed when the Find Image button is clicked. This initiates
		/// an OpenFileDialog and attemps to load the specified image, and
		/// update the thumbnail. The file is automatically "fixed" by
		/// calling ConvertToStdPhoto.
		/// </summary>
		private void _btnFindImage_Click(object sender, System.EventArgs e) {
			if(WrappedFileDialog.ShowModal(this, _dlgOpen, true) == DialogResult.OK) {
				try {
					using(Image c = Image.FromFile(_dlgOpen.FileName, false))
					using(Image i = XImage.ConvertToStdPhoto(c)) {
						MemoryStream m = new MemoryStream();
						i.Save(m, ImageFormat.Jpeg);
						_wmToken.ImageBytes = m.ToArray();
						if(_pbThumnail.Image != null)
							_pbThumnail.Image.Dispose();
						// Image.FromStream needs its stream for the image's lifetime, so the
						// thumbnail reads from its own stream over the saved bytes, which is never
						// closed; only the save stream is closed here.
						_pbThumnail.Image = System.Drawing.Image.FromStream(new MemoryStream(_wmToken.ImageBytes, false), true);
						m.Close();
						_wmToken.Name = "WATERMARK";
					} // using
				} catch {
					// On any load or conversion failure the bytes are cleared, so a failed pick
					// removes the previous image from the token while the old thumbnail stays
					// shown.
					_wmToken.ImageBytes = null;
					MessageBoxOld.SeriousError(this, RS.REP_UI_GC_INVALID_IMAGE);
				} // try/catch
			} // if
		}

		/// <summary>
		/// Executed when the scale combo box loses focus; stores the chosen
		/// scale percentage, or -1 for automatic scaling.
		/// </summary>
		private void _cbScale_Leave(object sender, System.EventArgs e) {
			// Index 0 is "AUTO", stored as -1; the Watermark setter maps -1 back to index 0.
			if(_cbScale.SelectedIndex == 0) {
				_wmToken.ScalePercentage = -1;
				return;
			} // if
			try {
				int val;
				// "150%" becomes 150 once the percent sign is removed.
				if(int.TryParse(_cbScale.SelectedItem.ToString().Replace("%", ""), out val)) {
					_wmToken.ScalePercentage = val;
				} else {
					_wmToken.ScalePercentage = -1;
				} // if
			} catch(NullReferenceException) {
				_wmToken.ScalePercentage = -1;
			} // try/catch
		}

		/// <summary>
		/// Executed when the form is loaded. If the specified watermark exists,
		/// load the thumbnail and scaling
		/// </summary>
		private void FrmWatermark_Load(object sender, System.EventArgs e) {
			if(_wmToken != null)
				_chkIncludeWM.Checked = true;
			else // Create token if null
				Watermark = new Core.Rpt.Data.WatermarkToken();
			UpdateControls();
			// Disabling after UpdateControls keeps read-only templates locked, since
			// UpdateControls would otherwise re-enable them.
			if(FrmReportEditor.Permanent && !FrmMain.CanModifyPermanentTemplates) {
				_chkIncludeWM.Enabled = false;
				_btnFindImage.Enabled = false;
				_pbThumnail.Enabled = false;
				_cbScale.Enabled = false;
				_btnOk.Enabled = false;
			} // if
		}
		#endregion

		private void _chkIncludeWM_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControls();
		}

		#region Properties
		/// <summary>
		/// The watermark token being edited. Setting it updates the
		/// thumbnail and scaling; null if no watermark.
		/// </summary>
		internal Core.Rpt.Data.WatermarkToken Watermark {
			get {
				return _wmToken;
			} set {
				_wmToken = value;
				if(_wmToken != null) {
					if(_wmToken.ImageBytes != null) {
						// This stream is never closed on purpose: the thumbnail image reads from
						// it lazily, so it must outlive the image.
						MemoryStream m = new MemoryStream(_wmToken.ImageBytes, false);
						if(_pbThumnail.Image != null)
							_pbThumnail.Image.Dispose();
						_pbThumnail.Image = System.Drawing.Image.FromStream(m, true);
					} // if
					if(_wmToken.ScalePercentage == -1)
						_cbScale.SelectedIndex = 0;
					else 
						_cbScale.Text = _wmToken.ScalePercentage + "%";
				} // if
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Updates the state of the controls.
		/// </summary>
		private void UpdateControls() {
			// Controls are matched by Name, so renaming the checkbox or the OK or Cancel buttons
			// would make this disable them too.
			for(int i = 0; i < this.Controls.Count; i++) {
				if(this.Controls[i].Name != "_chkIncludeWM" &&
					this.Controls[i].Name != "_btnOk" && 
					this.Controls[i].Name != "_btnCancel") {
					if(_chkIncludeWM.Checked) {
						this.Controls[i].Enabled = true;
					} else {
						this.Controls[i].Enabled = false;
					} // if
				} // if
			} // for
		}
		#endregion
		
	} // Watermark Class
} // Namespace
