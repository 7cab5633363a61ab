/*
 * A user control for entering a server name, user and password, plus a maximum memory size that is
 * shown only for SQL Server. Init stores the settings, setup values and driver, shows or hides the
 * memory controls, and calls SelectDefaults to fill the fields, consuming the supplied setup
 * values. ValidatePage checks the fields, builds a Server with an encrypted password, and tests
 * that it can connect and create databases and tables. When user and password are blank it may
 * retry with the admin account. For SQL Server it then clamps and applies the memory size and can
 * reject a local instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface;
using Core.Sys;
using Core.UI;

namespace Core.App.Database
{
	public class ServerPage : XactUserControl
	{
		/// <summary>
		/// ValidatePage compares the password box with this text to decide whether to use
		/// _encryptedPassword.
		/// </summary>
		private const string USE_ENCRYPTED_PASSWORD = "Use Encrypted Password";

		private Settings _settings;
		private DatabaseSetupValues _setupValues;
		private Core.Sys.DriverEnum _driver;
		/// <summary>
		/// Encrypted password taken from the setup values; used only while the password box still
		/// shows the placeholder.
		/// </summary>
		private byte[] _encryptedPassword;

		private GroupBox _groupBoxServer;
		private Label _labelServer;
		private Label _labelMaxMemory;
		private Label _labelUser;
		private Label _labelPassword;
		private TextBox _textBoxServer;
		private TextBox _textBoxUser;
		private TextBox _textBoxPassword;
		private NumericUpDown _numericUpDownMaxMemory;
		/// <summary>Required designer variable.</summary>
		private readonly Container components = null;

		public ServerPage()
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
			this._labelServer = new System.Windows.Forms.Label();
			this._labelUser = new System.Windows.Forms.Label();
			this._labelPassword = new System.Windows.Forms.Label();
			this._textBoxUser = new System.Windows.Forms.TextBox();
			this._textBoxPassword = new System.Windows.Forms.TextBox();
			this._textBoxServer = new System.Windows.Forms.TextBox();
			this._groupBoxServer = new System.Windows.Forms.GroupBox();
			this._numericUpDownMaxMemory = new System.Windows.Forms.NumericUpDown();
			this._labelMaxMemory = new System.Windows.Forms.Label();
			this._groupBoxServer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._numericUpDownMaxMemory)).BeginInit();
			this.SuspendLayout();
			// 
			// _labelServer
			// 
			this._labelServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelServer.Location = new System.Drawing.Point(16, 24);
			this._labelServer.Name = "_labelServer";
			this._labelServer.Size = new System.Drawing.Size(137, 23);
			this._labelServer.TabIndex = 0;
			this._labelServer.Text = "&Server:";
			// 
			// _labelUser
			// 
			this._labelUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelUser.Location = new System.Drawing.Point(16, 48);
			this._labelUser.Name = "_labelUser";
			this._labelUser.Size = new System.Drawing.Size(137, 23);
			this._labelUser.TabIndex = 2;
			this._labelUser.Text = "&User:";
			// 
			// _labelPassword
			// 
			this._labelPassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelPassword.Location = new System.Drawing.Point(16, 72);
			this._labelPassword.Name = "_labelPassword";
			this._labelPassword.Size = new System.Drawing.Size(137, 23);
			this._labelPassword.TabIndex = 4;
			this._labelPassword.Text = "&Password:";
			// 
			// _textBoxUser
			// 
			this._textBoxUser.Location = new System.Drawing.Point(156, 48);
			this._textBoxUser.Name = "_textBoxUser";
			this._textBoxUser.Size = new System.Drawing.Size(120, 20);
			this._textBoxUser.TabIndex = 3;
			// 
			// _textBoxPassword
			// 
			this._textBoxPassword.Location = new System.Drawing.Point(156, 72);
			this._textBoxPassword.Name = "_textBoxPassword";
			this._textBoxPassword.PasswordChar = '*';
			this._textBoxPassword.Size = new System.Drawing.Size(120, 20);
			this._textBoxPassword.TabIndex = 5;
			// 
			// _textBoxServer
			// 
			this._textBoxServer.Location = new System.Drawing.Point(156, 24);
			this._textBoxServer.Name = "_textBoxServer";
			this._textBoxServer.Size = new System.Drawing.Size(120, 20);
			this._textBoxServer.TabIndex = 1;
			// 
			// _groupBoxServer
			// 
			this._groupBoxServer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._groupBoxServer.Controls.Add(this._numericUpDownMaxMemory);
			this._groupBoxServer.Controls.Add(this._labelMaxMemory);
			this._groupBoxServer.Controls.Add(this._textBoxUser);
			this._groupBoxServer.Controls.Add(this._labelPassword);
			this._groupBoxServer.Controls.Add(this._labelUser);
			this._groupBoxServer.Controls.Add(this._textBoxPassword);
			this._groupBoxServer.Controls.Add(this._labelServer);
			this._groupBoxServer.Controls.Add(this._textBoxServer);
			this._groupBoxServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._groupBoxServer.Location = new System.Drawing.Point(3, 2);
			this._groupBoxServer.Name = "_groupBoxServer";
			this._groupBoxServer.Size = new System.Drawing.Size(324, 132);
			this._groupBoxServer.TabIndex = 0;
			this._groupBoxServer.TabStop = false;
			this._groupBoxServer.Text = "Server";
			// 
			// _numericUpDownMaxMemory
			// 
			this._numericUpDownMaxMemory.Location = new System.Drawing.Point(205, 96);
			this._numericUpDownMaxMemory.Maximum = new System.Decimal(new int[] {
			4096,
			0,
			0,
			0});
			this._numericUpDownMaxMemory.Name = "_numericUpDownMaxMemory";
			this._numericUpDownMaxMemory.Size = new System.Drawing.Size(71, 20);
			this._numericUpDownMaxMemory.TabIndex = 7;
			this._numericUpDownMaxMemory.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _labelMaxMemory
			// 
			this._labelMaxMemory.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelMaxMemory.Location = new System.Drawing.Point(16, 96);
			this._labelMaxMemory.Name = "_labelMaxMemory";
			this._labelMaxMemory.Size = new System.Drawing.Size(137, 23);
			this._labelMaxMemory.TabIndex = 6;
			this._labelMaxMemory.Text = "&Max Server Memory (MB):";
			// 
			// ServerPage
			// 
			this.Controls.Add(this._groupBoxServer);
			this.Name = "ServerPage";
			this.Size = new System.Drawing.Size(328, 136);
			this._groupBoxServer.ResumeLayout(false);
			this._groupBoxServer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._numericUpDownMaxMemory)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		internal bool Init(Settings settings, DatabaseSetupValues setupValues,
			DriverEnum driver)
		{
			_settings = settings;
			_setupValues = setupValues;
			_driver = driver;
			ShowHideMaxMemory();
			return SelectDefaults();
		}

		/// <summary>
		/// Returns true only when setup values supply a non-empty server, a non-null user and a
		/// non-null encrypted password. User and password from setup values are taken only together
		/// with a server; otherwise the stored or blank ones stay.
		/// </summary>
		private bool SelectDefaults()
		{
			bool defaultsUsed = false;

			string server = _driver == _settings.Driver ? _settings.Server : "";
			string user = _driver == _settings.Driver ? _settings.User : "";
			// The admin password is prefilled only when the user equals Server.AdminUser, ignoring
			// case.
			string password =
				string.Compare(user, Server.AdminUser, true) == 0 ? Server.AdminPassword : "";
			int maxMemory = 0;
			if (_setupValues != null) {
				defaultsUsed = true;
				if (!string.IsNullOrEmpty(_setupValues.Server)) {
					server = _setupValues.Server;
					_setupValues.Server = null;
					// And use the prospective user/password if supplied
					// (otherwise the stored user/password is used)
					if (_setupValues.User != null) {
						user = _setupValues.User;
						_setupValues.User = null;
					} else {
						defaultsUsed = false;
					}
					if (_setupValues.EncryptedPassword != null) {
						password = USE_ENCRYPTED_PASSWORD;
						_encryptedPassword = _setupValues.EncryptedPassword;
						_setupValues.EncryptedPassword = null;
					} else {
						defaultsUsed = false;
					}
				} else {
					defaultsUsed = false;
				}
				// MaxMemory is read whether or not a server was supplied, and it is not cleared,
				// so a later call applies it again.
				if (_setupValues.MaxMemory > 0) {
					maxMemory = _setupValues.MaxMemory;
				}
			}
			// A different driver gets only the supplied setup values, otherwise blank fields.
			_textBoxServer.Text = server;
			_textBoxUser.Text = user;
			_textBoxPassword.Text = password;
			// Clamped to the control's Maximum of 4096 because NumericUpDown throws when Value
			// exceeds it; for example 8192 becomes 4096.
			_numericUpDownMaxMemory.Value = Math.Min(maxMemory, _numericUpDownMaxMemory.Maximum);

			return defaultsUsed;
		}

		/// <summary>
		/// Other drivers hide the memory label and spinner.
		/// </summary>
		private void ShowHideMaxMemory()
		{
			if (_driver == Core.Sys.DriverEnum.SQLServer) {
				_labelMaxMemory.Show();
				_numericUpDownMaxMemory.Show();
			} else {
				_labelMaxMemory.Hide();
				_numericUpDownMaxMemory.Hide();
			}
		}

		/// <summary>
		/// On failure, server is set to null and reason holds the message; on success reason is
		/// empty. Without allowStandard there is no admin fallback, and a local SQL Server instance
		/// is rejected.
		/// </summary>
		internal bool ValidatePage(ref Core.Db.Database.Server server,
			bool allowStandard, ref string reason)
		{
			if (_textBoxServer.Text.Length == 0) {
				reason = RS.CDB_UI_NO_SERVER_NAME;
				server = null;
				return false;
			}
			// A semicolon in the server, user or password fails validation before any connection
			// attempt.
			if (_textBoxServer.Text.IndexOf(';') != -1
				|| _textBoxUser.Text.IndexOf(';') != -1
				|| _textBoxPassword.Text.IndexOf(';') != -1) {
				reason = RS.CDB_UI_SEMICOLON_NOT_ALLOWED;
				server = null;
				return false;
			}
			// The placeholder keeps the bytes from the setup values; any other text, including an
			// empty one, is encrypted fresh.
			byte[] encryptedPassword =
				(_textBoxPassword.Text == USE_ENCRYPTED_PASSWORD)
				? _encryptedPassword
				: Core.Db.Database.Server.Encrypt(_textBoxPassword.Text);

			// The server was already checked above, so in effect MySQL also requires a user name.
			if (_driver == Core.Sys.DriverEnum.MySQL) {
				if (_textBoxServer.Text.Length == 0 || _textBoxUser.Text.Length == 0) {
					reason = RS.CDB_UI_NO_USR_PWD;
					server = null;
					return false;
				}
			}
			server = new Core.Db.Database.Server(_driver, _textBoxServer.Text,
				null, _textBoxUser.Text,
				encryptedPassword, false);
			string serverExceptionReason;
			bool insufficientPermission;
			bool connected;
			// The wait indicator is held only during the connection test.
			using (new WaitIndicator()) {
				connected = server.CanConnect(out insufficientPermission,
					out serverExceptionReason);
			}
			if (!connected) {
				reason = RS.CANNOT_CONNECT_TO_SERVER(serverExceptionReason);
			} else {
				// Connecting is not enough: the account must also be able to create databases and
				// tables.
				connected = server.CanCreateDatabaseAndTables();
				if (!connected) {
					reason = RS.MUST_SPECIFY_USER_WITH_DATABASE_CREATE_RIGHTS;
				}
			}
			if (!connected) {
				// The admin fallback runs only when allowStandard is set and both boxes are empty;
				// if it succeeds, the earlier failure reason is cleared below.
				if (allowStandard && _textBoxUser.Text.Length == 0 && _textBoxPassword.Text.Length == 0) {
					// Didn't specify user/password, try predefined values
					Core.Db.Database.Server standardServer = new Core.Db.Database.Server(_driver, _textBoxServer.Text,
						null, Server.AdminUser,
						Core.Db.Database.Server.Encrypt(Server.AdminPassword), false);
					connected = standardServer.CanConnect(out insufficientPermission,
						out serverExceptionReason);
					if (connected) {
						connected = standardServer.CanCreateDatabaseAndTables();
						if (connected) {
							// Had to use standard user/password
							server = standardServer;
						}
					}
				}
			}
			if (!connected) {
				server = null;
				return false;
			}
			reason = string.Empty;
			bool isLocalDatabase;
			
			int current;
			int min;
			int max;
			if (_driver == Core.Sys.DriverEnum.SQLServer) {
				// When IsLocalInstance returns false, the memory and local-server rules are
				// skipped and the server is accepted.
				if (Core.Db.Database.Server.IsLocalInstance(server.GetName(Core.Interface.IDatabase.NameStyleEnum.Database),
					out isLocalDatabase)) {
					// isLocalDatabase - local database (not network)
					// SQL Server 2005 has bug on 64bit OS where minimum setting (32MB) is ignored
					// so set it manually
					if (server.GetMaxMemory(out current, out min, out max)) { // Always do GetMaxMemory first
						// Zero leaves the memory setting untouched; otherwise the value is clamped
						// to min..max and written only if it differs. For example, with min 16,
						// max 2048 and current 512, entering 4096 writes 2048, and entering 512
						// writes nothing.
						decimal sizeNew = _numericUpDownMaxMemory.Value;
						if (sizeNew != 0) {
							// Validate the user's input
							if (sizeNew < min) {
								sizeNew = min;
							}
							if (sizeNew > max) {
								sizeNew = max;
							}
							if (sizeNew != current) {
								server.SetMaxMemory(Convert.ToInt32(sizeNew));
							}
						}
					}
					// Without allowStandard, a local instance is refused with a message that names
					// it.
					if (!allowStandard) {
						if (isLocalDatabase) {
							reason = RS.CDB_UI_BAD_NETWORK_SERVER(server.GetName(Core.Interface.IDatabase.NameStyleEnum.Database));
							server = null;
							return false;
						}
					}
				}
			}
			// If network database and connected, allow it
			return true;
		}
	}
}
