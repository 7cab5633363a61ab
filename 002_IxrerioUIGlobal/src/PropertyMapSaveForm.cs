/*
 * Dialog that asks for a folder and a name for saving property address mapping data. Callers seed
 * the fields through Initialize and read the result from TargetName and TargetPath. OK runs
 * ValidateForm, and any failure sets DialogResult to None so the form stays open with the failing
 * field focused.
 */
using System;
using System.Windows.Forms;
using Ixrerio.Data.Res;
using System.IO;
using System.Drawing;

namespace Ixrerio.UI.Global
{
	public class PropertyMapSaveForm : Core.UI.FormBase
	{
		private System.Windows.Forms.Label _lblTargetPath;
		private System.Windows.Forms.Label _lblSaveAs;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Button _btnCancel;
		private Core.UI.FolderEditor _targetPathFed;
		private Core.UI.ColumnEditor _nameCed;

		public PropertyMapSaveForm()
		{
			InitializeComponent();
			
			base.ReplaceLanguage();

			_nameCed.MaskType = Core.Data.MaskType.Default;
			// The extra mask character is the editor's next free one, defined to accept Unicode
			// letters, decimal digits, plus, parentheses and hyphen.
			Char extraMask = _nameCed.NextAvailableMaskChar;
			_nameCed.AddDynamicMaskChar( extraMask, "[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}\\p{Nd}+()-]", Core.Data.MaskCharIndex.AlphaNumeric);
			_nameCed.Mask = "256" + extraMask;
		}
		public void Initialize( string name, string path )
		{
			_nameCed.Text = name;
			_targetPathFed.Text = path;
		}
		private bool ValidateForm()
		{
			string targetPath = _targetPathFed.UnmaskedText;
			string targetName = _nameCed.UnmaskedText;
			
			// Checks run in order (empty path, missing folder, empty name, existing file) and the
			// first failure stops the rest.
			if( targetPath.Length == 0 )
				return DoMessage( RS.DATA_TRANS_EMPTY_PATH, _targetPathFed );

			if( !Directory.Exists( targetPath ) )
				return DoMessage( RS.SETUP_UI_SPECIFIED_PATH_DOES_NOT_EXIST, _targetPathFed );
			
			if( targetName.Length == 0 )
				return DoMessage( RS.NAME_CANNOT_BE_EMPTY, _nameCed );

			// For a path C:\Maps and a name Roofs, the checked file is C:\Maps\Roofs.TXT.
			string fileName = Path.Combine(targetPath, targetName + ".TXT");
			if(File.Exists(fileName))
			{
				string msg = RS.FILE_NAME_ALREADY_EXIST_OVERWRITE(fileName);
				if (Core.UI.MessageBoxOld.YesNoQuestionNoParent(msg) != DialogResult.Yes)
				{
					_nameCed.Focus();
					_nameCed.SelectAll();
					// Any answer other than Yes keeps the dialog open for a new name.
					DialogResult = DialogResult.None;
					return false; 			
				}
			}

			return true;
		}
		/// <summary>
		/// Always returns false so callers can return its result directly.
		/// </summary>
		private static bool DoMessage( string msg, Core.UI.ColumnEditor c )
		{
			Core.UI.MessageBoxOld.WarningNoParent( msg );
			c.Focus();
			c.SelectAll();
			return false; 
		}
		
		public string TargetName{ get{ return _nameCed.UnmaskedText; } }
		public string TargetPath{ get{ return _targetPathFed.UnmaskedText; } }

		private void InitializeComponent()
		{
			_lblTargetPath = new System.Windows.Forms.Label();
			_targetPathFed = new Core.UI.FolderEditor();
			_lblSaveAs = new System.Windows.Forms.Label();
			_nameCed = new Core.UI.ColumnEditor();
			_btnOk = new System.Windows.Forms.Button();
			_btnCancel = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// _lblTargetPath
			// 
			_lblTargetPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_lblTargetPath.Location = new System.Drawing.Point(8, 20);
			_lblTargetPath.Name = "_lblTargetPath";
			_lblTargetPath.Size = new System.Drawing.Size(112, 23);
			_lblTargetPath.TabIndex = 0;
			_lblTargetPath.Text = "&Target Path:";
			_lblTargetPath.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _targetPathFed
			// 
			_targetPathFed.Location = new System.Drawing.Point(128, 16);
			_targetPathFed.Name = "_targetPathFed";
			_targetPathFed.RootFolder = System.Environment.SpecialFolder.Desktop;
			_targetPathFed.Size = new System.Drawing.Size(344, 20);
			_targetPathFed.TabIndex = 1;
			// 
			// _lblSaveAs
			// 
			_lblSaveAs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_lblSaveAs.Location = new System.Drawing.Point(8, 54);
			_lblSaveAs.Name = "_lblSaveAs";
			_lblSaveAs.Size = new System.Drawing.Size(112, 23);
			_lblSaveAs.TabIndex = 3;
			_lblSaveAs.Text = "&Save As:";
			_lblSaveAs.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _nameCed
			// 
			_nameCed.Location = new System.Drawing.Point(128, 50);
			_nameCed.Name = "_nameCed";
			_nameCed.Size = new System.Drawing.Size(198, 20);
			_nameCed.TabIndex = 4;
			// 
			// _btnOk
			// 
			_btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			_btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_btnOk.Location = new System.Drawing.Point(322, 96);
			_btnOk.Name = "_btnOk";
			_btnOk.TabIndex = 5;
			_btnOk.Text = "OK";
			_btnOk.Click += new System.EventHandler(_btnOk_Click);
			// 
			// _btnCancel
			// 
			_btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_btnCancel.Location = new System.Drawing.Point(402, 96);
			_btnCancel.Name = "_btnCancel";
			_btnCancel.TabIndex = 6;
			_btnCancel.Text = "Cancel";
			// 
			// PropertyMapSaveForm
			// 
			AcceptButton = _btnOk;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			CancelButton = _btnCancel;
			ClientSize = new System.Drawing.Size(482, 126);
			Controls.Add(_btnCancel);
			Controls.Add(_btnOk);
			Controls.Add(_nameCed);
			Controls.Add(_lblSaveAs);
			Controls.Add(_targetPathFed);
			Controls.Add(_lblTargetPath);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PropertyMapSaveForm";
			Text = "Save Property Address Mapping Data";
			ResumeLayout(false);
		}

		private void _btnOk_Click(object sender, System.EventArgs e)
		{
			// _btnOk has DialogResult OK, so without resetting to None a failed check would still
			// close the form.
			this.DialogResult = ValidateForm() ? DialogResult.OK : DialogResult.None;
		}
	}
}
