/*
 * A user control where a data folder path, user and password are entered for a chosen driver. Init
 * stores the settings, setup values and driver, then SelectDefaults fills the boxes and reports
 * whether the supplied setup values were fully used. Each setup value that is used is set to null
 * on the shared object, so a later Init with the same object sees it as absent. ValidatePage reads
 * the stored settings and driver, so Init must run before it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.Res;
using Core.Db.Database;
using Core.Sys;
using Core.UI;

namespace Core.App.Database
{
	public class PathPage : XactUserControl
	{
		/// <summary>
		/// Shown in the password box in place of plain text when the setup values carry an
		/// encrypted password.
		/// </summary>
		private const string USE_ENCRYPTED_PASSWORD = "Use Encrypted Password";

		private Settings _settings;
		private DatabaseSetupValues _setupValues;
		private DriverEnum _driver;

		private TextBox _textBoxPath;
		private TextBox _textBoxUser;
		private Label _labelUser;
		private Label _labelPassword;
		private TextBox _textBoxPassword;
		private Label _labelServer;
		private GroupBox _groupBoxPath;
		private Button _buttonBrowse;
		private FolderBrowserDialog _folderBrowserDialog;
		/// <summary>Required designer variable.</summary>
		private readonly Container components = null;

		public PathPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Get labels from the current language
			LanguageReplacer.Replace(this);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{ 
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary> 
		/// This part is used by the Designer.
		/// DO NOT assume that it stays the same during upgrades!
		/// Instead, replace with simple White-Space cleanup, 
		/// or comment the method out and write the set-up code in the .ctor
		/// or apply it in a seperate method.
		/// This method is required for Designer support -- do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._textBoxPath = new System.Windows.Forms.TextBox();
			this._textBoxUser = new System.Windows.Forms.TextBox();
			this._labelUser = new System.Windows.Forms.Label();
			this._labelPassword = new System.Windows.Forms.Label();
			this._textBoxPassword = new System.Windows.Forms.TextBox();
			this._labelServer = new System.Windows.Forms.Label();
			this._groupBoxPath = new System.Windows.Forms.GroupBox();
			this._buttonBrowse = new System.Windows.Forms.Button();
			this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this._groupBoxPath.SuspendLayout();
			this.SuspendLayout();
			// 
			// _textBoxPath
			// 
			this._textBoxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._textBoxPath.Location = new System.Drawing.Point(96, 24);
			this._textBoxPath.Name = "_textBoxPath";
			this._textBoxPath.Size = new System.Drawing.Size(136, 20);
			this._textBoxPath.TabIndex = 9;
			this._textBoxPath.Text = "";
			// 
			// _textBoxUser
			// 
			this._textBoxUser.Location = new System.Drawing.Point(96, 48);
			this._textBoxUser.Name = "_textBoxUser";
			this._textBoxUser.Size = new System.Drawing.Size(136, 20);
			this._textBoxUser.TabIndex = 11;
			this._textBoxUser.Text = "";
			// 
			// _labelUser
			// 
			this._labelUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelUser.Location = new System.Drawing.Point(16, 48);
			this._labelUser.Name = "_labelUser";
			this._labelUser.Size = new System.Drawing.Size(72, 23);
			this._labelUser.TabIndex = 10;
			this._labelUser.Text = "&User:";
			// 
			// _labelPassword
			// 
			this._labelPassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelPassword.Location = new System.Drawing.Point(16, 72);
			this._labelPassword.Name = "_labelPassword";
			this._labelPassword.Size = new System.Drawing.Size(72, 23);
			this._labelPassword.TabIndex = 12;
			this._labelPassword.Text = "P&assword:";
			// 
			// _textBoxPassword
			// 
			this._textBoxPassword.Location = new System.Drawing.Point(96, 72);
			this._textBoxPassword.Name = "_textBoxPassword";
			this._textBoxPassword.PasswordChar = '*';
			this._textBoxPassword.Size = new System.Drawing.Size(136, 20);
			this._textBoxPassword.TabIndex = 13;
			this._textBoxPassword.Text = "";
			// 
			// _labelServer
			// 
			this._labelServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelServer.Location = new System.Drawing.Point(16, 24);
			this._labelServer.Name = "_labelServer";
			this._labelServer.Size = new System.Drawing.Size(72, 23);
			this._labelServer.TabIndex = 8;
			this._labelServer.Text = "&Path:";
			// 
			// _groupBoxPath
			// 
			this._groupBoxPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._groupBoxPath.Controls.Add(this._buttonBrowse);
			this._groupBoxPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._groupBoxPath.Location = new System.Drawing.Point(3, 2);
			this._groupBoxPath.Name = "_groupBoxPath";
			this._groupBoxPath.Size = new System.Drawing.Size(324, 132);
			this._groupBoxPath.TabIndex = 14;
			this._groupBoxPath.TabStop = false;
			this._groupBoxPath.Text = "Path";
			// 
			// _buttonBrowse
			// 
			this._buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonBrowse.Location = new System.Drawing.Point(240, 24);
			this._buttonBrowse.Name = "_buttonBrowse";
			this._buttonBrowse.TabIndex = 15;
			this._buttonBrowse.Text = "&Browse";
			this._buttonBrowse.Click += new System.EventHandler(this._buttonBrowse_Click);
			// 
			// PathPage
			// 
			this.Controls.Add(this._textBoxPath);
			this.Controls.Add(this._textBoxUser);
			this.Controls.Add(this._labelUser);
			this.Controls.Add(this._labelPassword);
			this.Controls.Add(this._textBoxPassword);
			this.Controls.Add(this._labelServer);
			this.Controls.Add(this._groupBoxPath);
			this.Name = "PathPage";
			this.Size = new System.Drawing.Size(328, 136);
			this._groupBoxPath.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Must run before ValidatePage, which reads _settings and _driver set here.
		/// </summary>
		internal bool Init(Settings settings, DatabaseSetupValues setupValues,
			DriverEnum driver)
		{
			_settings = settings;
			_setupValues = setupValues;
			_driver = driver;
			return SelectDefaults();
		}

		/// <summary>
		/// Returns true only when setup values exist and supply a non-empty server, a non-null user
		/// and a non-null encrypted password; any missing one clears the flag but the others still
		/// fill their boxes. For example, a server and user with a null password fill path and user
		/// but return false.
		/// </summary>
		private bool SelectDefaults()
		{
			bool defaultsUsed = false;

			string server = _driver == _settings.Driver ? _settings.Server : "";
			string user = _driver == _settings.Driver ? _settings.User : "";
			string encryptedPassword = "";
			if (_setupValues != null) {
				defaultsUsed = true;
				if (!string.IsNullOrEmpty(_setupValues.Server)) {
					server = _setupValues.Server;
					// Consumed values are cleared, so a second call falls back to the stored
					// settings.
					_setupValues.Server = null;
				} else {
					defaultsUsed = false;
				}
				// And use the prospective user/password if supplied
				// (otherwise the stored user/password is used)
				if (_setupValues.User != null) {
					// An empty user string counts as supplied here, unlike the server, which must
					// be non-empty.
					user = _setupValues.User;
					_setupValues.User = null;
				} else {
					defaultsUsed = false;
				}
				if (_setupValues.EncryptedPassword != null) {
					encryptedPassword = USE_ENCRYPTED_PASSWORD;
					_setupValues.EncryptedPassword = null;
				} else {
					defaultsUsed = false;
				}
			}
			// Stored values belong to the stored driver, so a different driver gets only the
			// supplied setup values and otherwise blank fields.
			_textBoxPath.Text = server;
			_textBoxUser.Text = user;
			_textBoxPassword.Text = encryptedPassword;
			return defaultsUsed;
		}

		/// <summary>
		/// Passes the path box, driver and stored remote flag to FilePage.ValidatePage; server,
		/// database and reason come back through the ref parameters.
		/// </summary>
		internal bool ValidatePage(ref Server server, ref Core.Db.Database.Database database, ref string reason)
		{
			return (FilePage.ValidatePage(_textBoxPath, _driver, _settings.Remote,
				ref server, ref database, ref reason));
		}

		/// <summary>
		/// Opens the folder dialog at the current path text and writes the chosen folder back only
		/// on OK; cancelling leaves the text as it was.
		/// </summary>
		private void _buttonBrowse_Click(object sender, EventArgs e)
		{
			_folderBrowserDialog.Description = RS.SELECT_DATA_FOLDER;
			_folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
			_folderBrowserDialog.SelectedPath = _textBoxPath.Text;
			DialogResult result = _folderBrowserDialog.ShowDialog(this);
			if (result != DialogResult.OK) {
				return;
			}
			_textBoxPath.Text = _folderBrowserDialog.SelectedPath;
		}
	}
}
