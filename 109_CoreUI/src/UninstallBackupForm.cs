/*
 * Dialog that asks whether to back up user data before uninstalling and where to put the backup.
 * The constructor fills the application's display name into the title and message, and Initalize
 * must then be called to set the starting path and whether it may be edited. OK and Browse run
 * ValidatePath, which rejects blank paths, paths inside the software, local data or common data
 * folders, and existing folders that hold files, and creates a folder that is missing. Callers
 * read Path and Backup after the dialog closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Core.Win32;
using Core.Data;
using Core.Data.Res;

namespace Core.UI
{
	/// <summary>
	/// Summary description for UninstallBackupForm.
	/// </summary>
	public class UninstallBackupForm : FormBase
	{
		#region Private Variables
		/// <summary>
		/// Set by Initalize; when false the path box and Browse button stay disabled whatever the
		/// backup check box shows.
		/// </summary>
		private bool _canChange;
		private System.Windows.Forms.Button _buttonCancel;
		private System.Windows.Forms.TextBox _textBoxPath;
		private System.Windows.Forms.Button _buttonBrowse;
		private System.Windows.Forms.Button _buttonOK;
		private System.Windows.Forms.Label _labelMessage;
		private System.Windows.Forms.CheckBox _checkBoxBackup;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		#endregion

		#region Constructor
		public UninstallBackupForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ReplaceLanguage();

			this._labelMessage.Text = string.Format(_labelMessage.Text, ApplicationData.GetApplicationForDisplay());
			this.Text = string.Format(Text, ApplicationData.GetApplicationForDisplay());
		}
		#endregion

		#region Initialize
		public void Initalize(bool canChange, string backupPath)
		{
			_canChange = canChange;

			_textBoxPath.Enabled = _canChange;
			_buttonBrowse.Enabled = _canChange;
			_textBoxPath.Text = backupPath;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._buttonCancel = new System.Windows.Forms.Button();
			this._textBoxPath = new System.Windows.Forms.TextBox();
			this._buttonBrowse = new System.Windows.Forms.Button();
			this._buttonOK = new System.Windows.Forms.Button();
			this._checkBoxBackup = new System.Windows.Forms.CheckBox();
			this._labelMessage = new System.Windows.Forms.Label();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// _buttonCancel
			// 
			this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonCancel.Location = new System.Drawing.Point(407, 104);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new System.Drawing.Size(75, 23);
			this._buttonCancel.TabIndex = 5;
			this._buttonCancel.Text = "Cancel";
			this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
			// 
			// _textBoxPath
			// 
			this._textBoxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._textBoxPath.Location = new System.Drawing.Point(8, 48);
			this._textBoxPath.Name = "_textBoxPath";
			this._textBoxPath.Size = new System.Drawing.Size(391, 20);
			this._textBoxPath.TabIndex = 1;
			// 
			// _buttonBrowse
			// 
			this._buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonBrowse.Location = new System.Drawing.Point(407, 48);
			this._buttonBrowse.Name = "_buttonBrowse";
			this._buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this._buttonBrowse.TabIndex = 2;
			this._buttonBrowse.Text = "Bro&wse";
			this._buttonBrowse.Click += new System.EventHandler(this._buttonBrowse_Click);
			// 
			// _buttonOK
			// 
			this._buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonOK.Location = new System.Drawing.Point(327, 104);
			this._buttonOK.Name = "_buttonOK";
			this._buttonOK.Size = new System.Drawing.Size(75, 23);
			this._buttonOK.TabIndex = 4;
			this._buttonOK.Text = "OK";
			this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
			// 
			// _checkBoxBackup
			// 
			this._checkBoxBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._checkBoxBackup.Checked = true;
			this._checkBoxBackup.CheckState = System.Windows.Forms.CheckState.Checked;
			this._checkBoxBackup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._checkBoxBackup.Location = new System.Drawing.Point(8, 72);
			this._checkBoxBackup.Name = "_checkBoxBackup";
			this._checkBoxBackup.Size = new System.Drawing.Size(469, 24);
			this._checkBoxBackup.TabIndex = 3;
			this._checkBoxBackup.Text = "&Backup my data before uninstalling";
			this._checkBoxBackup.CheckedChanged += new System.EventHandler(this._checkBoxBackup_CheckedChanged);
			// 
			// _labelMessage
			// 
			this._labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._labelMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelMessage.Location = new System.Drawing.Point(8, 8);
			this._labelMessage.Name = "_labelMessage";
			this._labelMessage.Size = new System.Drawing.Size(471, 40);
			this._labelMessage.TabIndex = 0;
			this._labelMessage.Text = @"{0} will perform a backup of your data before uninstalling.  Please select the path where you would like your backup files to be placed.";
			// 
			// UninstallBackupForm
			// 
			this.AcceptButton = this._buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._buttonCancel;
			this.ClientSize = new System.Drawing.Size(489, 134);
			this.Controls.Add(this._labelMessage);
			this.Controls.Add(this._checkBoxBackup);
			this.Controls.Add(this._textBoxPath);
			this.Controls.Add(this._buttonCancel);
			this.Controls.Add(this._buttonBrowse);
			this.Controls.Add(this._buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(392, 160);
			this.Name = "UninstallBackupForm";
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "{0} Uninstall Backup";
			this.Load += new System.EventHandler(this.UninstallBackupForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Properties
		public string Path
		{
			get
			{
				// This is the raw text box contents; it is only validated when the user confirmed
				// with backup checked.
				return this._textBoxPath.Text;
			}
		}
		public bool Backup
		{
			get
			{
				return this._checkBoxBackup.Checked;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Validates the path to determine if it is a valid backup folder.
		/// </summary>
		/// <param name="path">The folder to validate</param>
		/// <returns>bool indicating if the folder is valid or not</returns>
		private bool ValidatePath(string path)
		{
			string msg;
			if (path.Length == 0)
			{
				msg = RS.BACKUP_PATH_MUST_NOT_BE_LEFT_BLANK;
				MessageBoxOld.SeriousErrorNoParent(msg);
				this._textBoxPath.Focus();
				return false;
			}

			// do not allow backup to local data,common data or software paths.
			string strLower = path.ToLower().TrimEnd(new char[]{'\\'});

			// software
			string strPath = Paths.GetSoftwarePath();
			if (strPath != null)
			{
				strPath = strPath.ToLower().Trim(new char[]{'\\'});
				if (strLower.IndexOf(strPath) >= 0)
				{
					msg = RS.PATH_MAY_NOT_BE_IN_SOFTWARE_PATH(Paths.SoftwarePath);
					MessageBoxOld.SeriousErrorNoParent(msg);
					this._textBoxPath.Focus();
					return false;
				}
			}

			// local
			strPath = Paths.GetLocalDataPath();
			if (strPath != null)
			{
				strPath = strPath.ToLower().Trim(new char[]{'\\'});
				if (strLower.IndexOf(strPath) >= 0)
				{
					msg = RS.PATH_MAY_NOT_BE_IN_LOCAL_DATA_PATH(Paths.LocalDataPath);
					MessageBoxOld.SeriousErrorNoParent(msg);
					this._textBoxPath.Focus();
					return false;
				}
			}
			// common
			strPath = Paths.GetDataPath();
			if (strPath != null)
			{
				strPath = strPath.ToLower().Trim(new char[]{'\\'});
				if (strLower.IndexOf(strPath) >= 0)
				{
					msg = RS.PATH_MAY_NOT_BE_IN_DATA_PATH(Paths.DataPath);
					MessageBoxOld.SeriousErrorNoParent(msg);
					this._textBoxPath.Focus();
					return false;
				}
			}

			DirectoryInfo dirInfo = new DirectoryInfo(path);

			// Check if the folder exists already...
			if (dirInfo.Exists)
			{
				// yes, but is it empty?
				if (dirInfo.GetFiles().Length > 0)
				{
					// not empty.  Show error.  Folder for backups should be an empty one.
					string msgDirMustBeEmpty = RS.BACKUP_PATH_MUST_BE_EMPTY;
					MessageBoxOld.SeriousErrorNoParent(msgDirMustBeEmpty);
					this._textBoxPath.Focus();
					return false;
				}
			}
			else
			{
				// no folder isn't there, create a new one .
				try { dirInfo = Directory.CreateDirectory(path); } catch {}
				if (!dirInfo.Exists)
				{
					msg = RS.COULD_NOT_NAVIGATE_TO_PATH(path);
					MessageBoxOld.SeriousErrorNoParent(msg);
					this._textBoxPath.Focus();
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Sets the location of the window.
		/// </summary>
		private void SetLocation()
		{
			// Centres on WorkingArea.Right rather than on the working area's width, and sits flush
			// with the bottom: a right edge at 1280 and a 495-pixel-wide form give x = 640 - 247 =
			// 393, then both coordinates are clamped into the working area.
			int newWidth;
			int newHeight;
			// Center Width
			newWidth = System.Windows.Forms.SystemInformation.WorkingArea.Right / 2 - this.Width / 2;

			// Align to the bottom
			newHeight = SystemInformation.WorkingArea.Bottom - this.Height;

			// Left Cannot Go off screen
			if(newWidth < 0)
			{
				newWidth = 0;
			} 
			else if (newWidth + this.Width > SystemInformation.WorkingArea.Right)
			{
					newWidth = SystemInformation.WorkingArea.Right - this.Width;
			}

			// Top Cannot Go off screen
			if(newHeight < 0)
			{
				newHeight = 0;
			} 
			else if (newHeight + this.Height > SystemInformation.WorkingArea.Bottom)
			{
				newHeight = SystemInformation.WorkingArea.Bottom - this.Height;
			}

			// Set the new Location
			this.Location = new Point(newWidth, newHeight);
		}
		private void _buttonBrowse_Click(object sender, System.EventArgs e)
		{
			// Check if we already have a path in this text box
			if(this._textBoxPath.Text.Length > 0)
			{
				// Set the selected path in folderDialog
				this.folderBrowserDialog.SelectedPath = this._textBoxPath.Text;
			}
			// Show the FOlder Dialog...
			this.folderBrowserDialog.Description = RS.CUI_SEL_BACKUP_DIR;
			if(this.folderBrowserDialog.ShowDialog()== DialogResult.OK)
			{
				// Validation may create the chosen folder; the text box is only updated when the
				// folder passes.
				if(ValidatePath(this.folderBrowserDialog.SelectedPath))
					this._textBoxPath.Text = this.folderBrowserDialog.SelectedPath;
			}
		}

		private void _buttonOK_Click(object sender, System.EventArgs e)
		{
			// The OK button's DialogResult would close the form after this handler, so it is reset
			// to None first and only set back to OK when validation passes or no backup is wanted.
			DialogResult = DialogResult.None;
			// With backup unchecked the path is not validated at all.
			if (!this._checkBoxBackup.Checked || ValidatePath(this._textBoxPath.Text))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void _buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _checkBoxBackup_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking backup greys out the path and Browse, and checking it enables them again,
			// but only if Initalize allowed changes.
			if (_canChange)
			{
				this._textBoxPath.Enabled = this._checkBoxBackup.Checked;
				this._buttonBrowse.Enabled = this._checkBoxBackup.Checked;
			}
		}

		private void UninstallBackupForm_Load(object sender, System.EventArgs e)
		{
			// Force the location
			SetLocation();

			// Set always on top
			this.TopMost = true;

			// see if there are files from the last uninstall present.
			string strPath;
			string strDbName;
			// Only when the common data path resolves and has a backup subfolder is the check box
			// wording switched to the variant about keeping old backups.
			if (Paths.GetCommonDataPath(out strPath,out strDbName) &&  ! String.IsNullOrEmpty(strPath))
			{
				strPath = System.IO.Path.Combine(strPath, "backup"); 
				if (Directory.Exists(strPath))
				{
					this._checkBoxBackup.Text = RS.BACKUP_DATA_RETAIN_OLD_BACKUPS;	
				}
			}
		}
		#endregion
	}
}
