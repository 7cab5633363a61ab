/*
 * A settings page for one database connection, either plain, shared, remote or shared remote,
 * chosen by the two constructor flags. It moves values between its controls and a FirstTimeIni.
 * The constructor builds the controls, and Init fills the combo lists. LoadSettings or SetDefaults
 * then fill the fields, AllFieldsValid checks the two password boxes match, and SaveSettings
 * writes every field back. Both flags are passed to every FirstTimeIni getter and setter, so each
 * variant reads and writes its own values. Enter handlers show help text for the focused control,
 * and one shared Leave handler clears it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Core.Data;
using Core.Db.Database;
using Core.Sys;
using Core.UI;

namespace Core.App.FirstTime
{
    /// <summary>
    /// A BaseControl page that overrides Init, LoadSettings, SaveSettings, AllFieldsValid and
    /// SetDefaults, and calls the base version first where the base has work to do.
    /// </summary>
    internal class Database : BaseControl
    {
        /// <summary>
        /// Set once in the constructor; together with _shared it picks the variant for every
        /// FirstTimeIni call and decides whether the have-remote row is used.
        /// </summary>
        private readonly bool _remote;
        private readonly bool _shared;
        // Made on use: the tree's key is a zeroed placeholder, which DES refuses as a weak key, so
        // the form starts; saving a typed password throws outside the form's save try and ends the program.
        private static Encryption _encryptor => new Encryption(
            Convert.FromBase64String("AAAAAAAAAAA="),
            Convert.FromBase64String("AAAAAAAAAAA="));
        /// <summary>
        /// Ciphertext from the last LoadSettings, kept only when an encrypted password was stored;
        /// SaveSettings writes it back unchanged while the box still shows the marker phrase.
        /// </summary>
        private string _encryptedPassword;
        /// <summary>
        /// Placeholder shown in the password box instead of a stored secret; a password typed as
        /// exactly this phrase is treated as the placeholder, not encrypted.
        /// </summary>
        private const string USE_ENCRYPTED_PASSWORD = "Use Encrypted Password";

        private IContainer components;
        private ComboBox _comboBoxExists;
        private Label _labelExists;
        private Label _labelOwner;
        private TextBox _textBoxOwner;
        private Label _labelDatabase;
        private TextBox _textBoxDatabase;
        private Label _labelConfirm;
        private TextBox _textBoxConfirm;
        private Label _labelPassword;
        private TextBox _textBoxPassword;
        private Label _labelUser;
        private TextBox _textBoxUser;
        private ComboBox _comboBoxDriver;
        private Label _labelServer;
        private ComboBox _comboBoxMethod;
        private Label _labelDriver;
        private Label _labelMethod;
        private TextBox _textBoxServer;
        private ComboBox _comboBoxHaveRemote;
        private Label _labelHaveRemote;
        private Label _labelMaxMemory;
        private NumericUpDown _numericUpDownMaxMemory;

        /// <summary>
        /// Builds the plain page: not shared, not remote.
        /// </summary>
        private Database() : this(false, false) { }
        /// <summary>
        /// The title comes from both flags, so shared=true and remote=false gives "Shared
        /// Database".
        /// </summary>
        internal Database(bool shared, bool remote) : base(remote ? shared ? "Shared Remote Database" : "Remote Database" : shared ? "Shared Database" : "Database")
        {
            _remote = remote;
            _shared = shared;
            InitializeComponent();
            // Runs after InitializeComponent because it works on the controls that method creates.
            LanguageReplacer.Replace(this);

            // The have-remote row only applies to the remote, non-shared page; LoadSettings and
            // SaveSettings test the same condition before touching it.
            if (!_remote || _shared)
            {
                _labelHaveRemote.Hide();
                _comboBoxHaveRemote.Hide();
            }
        }

        internal override void Init()
        {
            base.Init();

            // These lists hold the values that LoadSettings and SetDefaults later assign by Text,
            // such as "Custom" or "Reset".
            InitCombo(_comboBoxMethod, "Custom", "Standard");
            InitCombo(_comboBoxDriver, "SQL Server");
            InitCombo(_comboBoxExists, "Delete", "Reset");
            InitCombo(_comboBoxHaveRemote, "Yes", "No");
        }
        /// <summary>
        /// Parses text into the spin box, falling back to 0 when text is empty or Convert.ToDecimal
        /// throws. It then clamps to the control's range, because setting Value out of range
        /// throws. Examples: "abc" gives 0, "-5" gives Minimum (0 by default), and "32" stays 32.
        /// </summary>
        private void SetMaxMemoryValue(String text)
        {
            decimal value = 0M;

            if (!String.IsNullOrEmpty(text))
            {
                try
                {
                    value = Convert.ToDecimal(text);
                }
                catch { }
            }

            value = value < _numericUpDownMaxMemory.Minimum ? _numericUpDownMaxMemory.Minimum : value;
            value = value > _numericUpDownMaxMemory.Maximum ? _numericUpDownMaxMemory.Maximum : value;

            _numericUpDownMaxMemory.Value = value;
        }

        /// <summary>
        /// Fills each control from the stored settings for this variant.
        /// </summary>
        internal override void LoadSettings(FirstTimeIni firstTime)
        {
            base.LoadSettings(firstTime);

            if (_remote && !_shared)
            {
                _comboBoxHaveRemote.Text = firstTime.HaveRemoteDatabase;
            }
            _comboBoxDriver.Text = firstTime.GetDatabaseDriver(_shared, _remote);
            _textBoxDatabase.Text = firstTime.GetDatabaseName(_shared, _remote);
            _comboBoxMethod.Text = firstTime.GetDatabaseSetupMethod(_shared, _remote);
            _textBoxOwner.Text = firstTime.GetDatabaseOwner(_shared, _remote);
            _textBoxServer.Text = firstTime.GetDatabaseServer(_shared, _remote);
            _textBoxUser.Text = firstTime.GetDatabaseUser(_shared, _remote);
            _comboBoxExists.Text = firstTime.GetIfDatabaseExists(_shared, _remote);
            SetMaxMemoryValue(firstTime.GetDatabaseMaxMemory(_shared, _remote));

            String encryptedPassword = firstTime.GetDatabaseEncryptedPassword(_shared, _remote);
            // A stored encrypted password wins over a plain one, and its secret is never shown;
            // the box only gets the placeholder.
            if (encryptedPassword.Length > 0)
            {
                _textBoxPassword.Text = USE_ENCRYPTED_PASSWORD;
                _encryptedPassword = encryptedPassword;
            }
            else
            {
                String password = firstTime.GetDatabasePassword(_shared, _remote);
                _textBoxPassword.Text = password;
            }
            // Copying into the confirm box keeps AllFieldsValid passing when the user leaves the
            // password untouched.
            _textBoxConfirm.Text = _textBoxPassword.Text;
        }

        /// <summary>
        /// Writes each field back through GetControlText. The password is only ever saved in
        /// encrypted form, in one of three cases: empty clears it, the placeholder keeps the loaded
        /// ciphertext, and anything else is encrypted fresh.
        /// </summary>
        internal override void SaveSettings(FirstTimeIni firstTime)
        {
            if (_remote && !_shared)
            {
                firstTime.HaveRemoteDatabase = GetControlText(_comboBoxHaveRemote);
            }
            firstTime.SetDatabaseDriver(_shared, _remote, GetControlText(_comboBoxDriver));
            firstTime.SetDatabaseName(_shared, _remote, GetControlText(_textBoxDatabase));
            firstTime.SetDatabaseSetupMethod(_shared, _remote, GetControlText(_comboBoxMethod));
            firstTime.SetDatabaseOwner(_shared, _remote, GetControlText(_textBoxOwner));
            firstTime.SetDatabaseServer(_shared, _remote, GetControlText(_textBoxServer));
            firstTime.SetDatabaseMaxMemory(_shared, _remote, GetControlText(_numericUpDownMaxMemory));
            firstTime.SetDatabaseUser(_shared, _remote, GetControlText(_textBoxUser));
            firstTime.SetIfDatabaseExists(_shared, _remote, GetControlText(_comboBoxExists));

            String password = GetControlText(_textBoxPassword);
            if (password.Length == 0)
            {
                firstTime.SetDatabaseEncryptedPassword(_shared, _remote, String.Empty);
            }
            else if (password == USE_ENCRYPTED_PASSWORD)
            {
                firstTime.SetDatabaseEncryptedPassword(_shared, _remote, _encryptedPassword);
            }
            else
            {
                // The encrypted bytes are stored as Base64 so the setting stays plain text.
                byte[] encryptedData = _encryptor.Encrypt(password);
                firstTime.SetDatabaseEncryptedPassword(_shared, _remote, Convert.ToBase64String(encryptedData, 0, encryptedData.Length));
            }
        }
        /// <summary>
        /// The only check is that password and confirmation match exactly, with no trimming. On a
        /// mismatch, reason and control tell the caller what to report and where to focus.
        /// </summary>
        internal override bool AllFieldsValid(out string reason, out Control control)
        {
            reason = null;
            control = null;

            if (_textBoxPassword.Text != _textBoxConfirm.Text)
            {
                reason = "Passwords don't match";
                control = _textBoxPassword;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills fields with starting values; network selects the server placeholder, the memory
        /// value and the red labels.
        /// </summary>
        internal override void SetDefaults(bool network)
        {
            base.SetDefaults(network);

            _comboBoxHaveRemote.Text = "No";
            _comboBoxDriver.Text = "SQL Server";
            // Fully qualified because this class is also named Database.
            _textBoxDatabase.Text = Core.Db.Database.Database.GetDefaultDatabaseName(_shared, FirstTimeForm.IsHistoricalVersion);
            _comboBoxMethod.Text = "Custom";
            _textBoxOwner.Text = String.Empty;
            _textBoxServer.Text = network ? @"<machine_name>\fendanex" : @"(local)\fendanex";
            _textBoxUser.Text = "sa";
            _comboBoxExists.Text = "Reset";
            // 0 for network installs, which the help text says leaves the server's current setting
            // unchanged; 32 MB otherwise.
            SetMaxMemoryValue(network ? "0" : "32");
            _textBoxPassword.Text = "<default-password>";
            _textBoxConfirm.Text = _textBoxPassword.Text;

            // Red marks the fields that the help text says must be filled in for network installs.
            if (network)
            {
                _labelServer.ForeColor = System.Drawing.Color.Red;
                _labelUser.ForeColor = System.Drawing.Color.Red;
                _labelPassword.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Each Enter handler puts the field's help text in the shared help area; ControlLeave
        /// clears it.
        /// </summary>
        private void _comboBoxMethod_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Configuration Method: Specify Custom or Standard.  If Standard is selected, the application will use all default settings.
Note: You must specify Custom for network and non-Admin user installs.");
        }
        private void _comboBoxDriver_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Driver: SQL Server");
        }
        private void _textBoxServer_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Server Name: <machine_name> can be used as a variable that will be replaced with the machine name on which the configuration is running.
Must specify a value for network and non-Admin user installs.");
        }
        private void _textBoxUser_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"User Name: User to use when authenticating to the specified server.
Note: Must specify a user for network and non-Admin user installs, the default (leaving this blank) will use a trusted connection.");
        }
        private void _textBoxPassword_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Password: Password associated with the specified user for authenticating to the server.");
        }
        private void _textBoxConfirm_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Confirm Password: Re-type password for confirmation purposes.");
        }
        private void _numericUpDownMaxMemory_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Max Server Memory: Maximum memory (in mega bytes) allowed for the specified SQL Server Instance's cache (sets max server memory configuration value).  A value of 0 will leave the Server's current value unchanged.");
        }
        private void _textBoxDatabase_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Database Name: Name of database to create that will hold application's SQL data.");
        }
        private void _textBoxOwner_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Database Owner: (Optional) Name of owner to be used when creating tables in your SQL database.");
        }
        private void _comboBoxExists_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"If Database Exists: Reset or Delete, the default (leaving this blank) will use Reset");
        }
        private void _comboBoxHaveRemote_Enter(object sender, EventArgs e)
        {
            SetHelpText(@"Have Remote Database: Specify 'Yes' if your installation uses a remote database in addition to the local database.");
        }
        /// <summary>
        /// The one Leave handler wired to every input control.
        /// </summary>
        private void ControlLeave(object sender, EventArgs e)
        {
            SetHelpText(String.Empty);
        }

        /// <summary>
        /// Disposes the component container when it exists, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls with the tab order running top to bottom, and wires each
        /// input's Enter and Leave handlers. Maximum is raised to Int32.MaxValue while Minimum
        /// stays at its default of 0, which sets the range that SetMaxMemoryValue clamps to.
        /// </summary>
        private void InitializeComponent()
        {
            this._comboBoxExists = new System.Windows.Forms.ComboBox();
            this._labelExists = new System.Windows.Forms.Label();
            this._labelOwner = new System.Windows.Forms.Label();
            this._textBoxOwner = new System.Windows.Forms.TextBox();
            this._labelDatabase = new System.Windows.Forms.Label();
            this._textBoxDatabase = new System.Windows.Forms.TextBox();
            this._labelConfirm = new System.Windows.Forms.Label();
            this._textBoxConfirm = new System.Windows.Forms.TextBox();
            this._labelPassword = new System.Windows.Forms.Label();
            this._textBoxPassword = new System.Windows.Forms.TextBox();
            this._labelUser = new System.Windows.Forms.Label();
            this._textBoxUser = new System.Windows.Forms.TextBox();
            this._comboBoxDriver = new System.Windows.Forms.ComboBox();
            this._labelServer = new System.Windows.Forms.Label();
            this._comboBoxMethod = new System.Windows.Forms.ComboBox();
            this._labelDriver = new System.Windows.Forms.Label();
            this._labelMethod = new System.Windows.Forms.Label();
            this._textBoxServer = new System.Windows.Forms.TextBox();
            this._comboBoxHaveRemote = new System.Windows.Forms.ComboBox();
            this._labelHaveRemote = new System.Windows.Forms.Label();
            this._labelMaxMemory = new System.Windows.Forms.Label();
            this._numericUpDownMaxMemory = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownMaxMemory)).BeginInit();
            this.SuspendLayout();
            // 
            // _comboBoxExists
            // 
            this._comboBoxExists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxExists.Location = new System.Drawing.Point(186, 209);
            this._comboBoxExists.Name = "_comboBoxExists";
            this._comboBoxExists.Size = new System.Drawing.Size(121, 21);
            this._comboBoxExists.TabIndex = 19;
            this._comboBoxExists.Leave += new System.EventHandler(this.ControlLeave);
            this._comboBoxExists.Enter += new System.EventHandler(this._comboBoxExists_Enter);
            // 
            // _labelExists
            // 
            this._labelExists.AutoSize = true;
            this._labelExists.Location = new System.Drawing.Point(3, 212);
            this._labelExists.Name = "_labelExists";
            this._labelExists.Size = new System.Drawing.Size(95, 13);
            this._labelExists.TabIndex = 18;
            this._labelExists.Text = "If Database Exists:";
            // 
            // _labelOwner
            // 
            this._labelOwner.AutoSize = true;
            this._labelOwner.Location = new System.Drawing.Point(3, 189);
            this._labelOwner.Name = "_labelOwner";
            this._labelOwner.Size = new System.Drawing.Size(90, 13);
            this._labelOwner.TabIndex = 16;
            this._labelOwner.Text = "Database Owner:";
            // 
            // _textBoxOwner
            // 
            this._textBoxOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxOwner.Location = new System.Drawing.Point(186, 186);
            this._textBoxOwner.Name = "_textBoxOwner";
            this._textBoxOwner.Size = new System.Drawing.Size(392, 20);
            this._textBoxOwner.TabIndex = 17;
            this._textBoxOwner.Enter += new System.EventHandler(this._textBoxOwner_Enter);
            this._textBoxOwner.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _labelDatabase
            // 
            this._labelDatabase.AutoSize = true;
            this._labelDatabase.Location = new System.Drawing.Point(3, 166);
            this._labelDatabase.Name = "_labelDatabase";
            this._labelDatabase.Size = new System.Drawing.Size(87, 13);
            this._labelDatabase.TabIndex = 14;
            this._labelDatabase.Text = "Database Name:";
            // 
            // _textBoxDatabase
            // 
            this._textBoxDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxDatabase.Location = new System.Drawing.Point(186, 163);
            this._textBoxDatabase.Name = "_textBoxDatabase";
            this._textBoxDatabase.Size = new System.Drawing.Size(392, 20);
            this._textBoxDatabase.TabIndex = 15;
            this._textBoxDatabase.Enter += new System.EventHandler(this._textBoxDatabase_Enter);
            this._textBoxDatabase.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _labelConfirm
            // 
            this._labelConfirm.AutoSize = true;
            this._labelConfirm.Location = new System.Drawing.Point(3, 120);
            this._labelConfirm.Name = "_labelConfirm";
            this._labelConfirm.Size = new System.Drawing.Size(94, 13);
            this._labelConfirm.TabIndex = 10;
            this._labelConfirm.Text = "Confirm Password:";
            // 
            // _textBoxConfirm
            // 
            this._textBoxConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxConfirm.Location = new System.Drawing.Point(186, 117);
            this._textBoxConfirm.Name = "_textBoxConfirm";
            this._textBoxConfirm.PasswordChar = '*';
            this._textBoxConfirm.Size = new System.Drawing.Size(392, 20);
            this._textBoxConfirm.TabIndex = 11;
            this._textBoxConfirm.Enter += new System.EventHandler(this._textBoxConfirm_Enter);
            this._textBoxConfirm.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _labelPassword
            // 
            this._labelPassword.AutoSize = true;
            this._labelPassword.Location = new System.Drawing.Point(3, 97);
            this._labelPassword.Name = "_labelPassword";
            this._labelPassword.Size = new System.Drawing.Size(56, 13);
            this._labelPassword.TabIndex = 8;
            this._labelPassword.Text = "Password:";
            // 
            // _textBoxPassword
            // 
            this._textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxPassword.Location = new System.Drawing.Point(186, 94);
            this._textBoxPassword.Name = "_textBoxPassword";
            this._textBoxPassword.PasswordChar = '*';
            this._textBoxPassword.Size = new System.Drawing.Size(392, 20);
            this._textBoxPassword.TabIndex = 9;
            this._textBoxPassword.Enter += new System.EventHandler(this._textBoxPassword_Enter);
            this._textBoxPassword.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _labelUser
            // 
            this._labelUser.AutoSize = true;
            this._labelUser.Location = new System.Drawing.Point(3, 74);
            this._labelUser.Name = "_labelUser";
            this._labelUser.Size = new System.Drawing.Size(63, 13);
            this._labelUser.TabIndex = 6;
            this._labelUser.Text = "User Name:";
            // 
            // _textBoxUser
            // 
            this._textBoxUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxUser.Location = new System.Drawing.Point(186, 71);
            this._textBoxUser.Name = "_textBoxUser";
            this._textBoxUser.Size = new System.Drawing.Size(392, 20);
            this._textBoxUser.TabIndex = 7;
            this._textBoxUser.Enter += new System.EventHandler(this._textBoxUser_Enter);
            this._textBoxUser.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _comboBoxDriver
            // 
            this._comboBoxDriver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxDriver.Location = new System.Drawing.Point(186, 26);
            this._comboBoxDriver.Name = "_comboBoxDriver";
            this._comboBoxDriver.Size = new System.Drawing.Size(121, 21);
            this._comboBoxDriver.TabIndex = 3;
            this._comboBoxDriver.Leave += new System.EventHandler(this.ControlLeave);
            this._comboBoxDriver.Enter += new System.EventHandler(this._comboBoxDriver_Enter);
            // 
            // _labelServer
            // 
            this._labelServer.AutoSize = true;
            this._labelServer.Location = new System.Drawing.Point(3, 52);
            this._labelServer.Name = "_labelServer";
            this._labelServer.Size = new System.Drawing.Size(72, 13);
            this._labelServer.TabIndex = 4;
            this._labelServer.Text = "Server Name:";
            // 
            // _comboBoxMethod
            // 
            this._comboBoxMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxMethod.Location = new System.Drawing.Point(186, 3);
            this._comboBoxMethod.Name = "_comboBoxMethod";
            this._comboBoxMethod.Size = new System.Drawing.Size(121, 21);
            this._comboBoxMethod.TabIndex = 1;
            this._comboBoxMethod.Leave += new System.EventHandler(this.ControlLeave);
            this._comboBoxMethod.Enter += new System.EventHandler(this._comboBoxMethod_Enter);
            // 
            // _labelDriver
            // 
            this._labelDriver.AutoSize = true;
            this._labelDriver.Location = new System.Drawing.Point(3, 29);
            this._labelDriver.Name = "_labelDriver";
            this._labelDriver.Size = new System.Drawing.Size(38, 13);
            this._labelDriver.TabIndex = 2;
            this._labelDriver.Text = "Driver:";
            // 
            // _labelMethod
            // 
            this._labelMethod.AutoSize = true;
            this._labelMethod.Location = new System.Drawing.Point(3, 6);
            this._labelMethod.Name = "_labelMethod";
            this._labelMethod.Size = new System.Drawing.Size(111, 13);
            this._labelMethod.TabIndex = 0;
            this._labelMethod.Text = "Configuration Method:";
            // 
            // _textBoxServer
            // 
            this._textBoxServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxServer.Location = new System.Drawing.Point(186, 49);
            this._textBoxServer.Name = "_textBoxServer";
            this._textBoxServer.Size = new System.Drawing.Size(392, 20);
            this._textBoxServer.TabIndex = 5;
            this._textBoxServer.Enter += new System.EventHandler(this._textBoxServer_Enter);
            this._textBoxServer.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _comboBoxHaveRemote
            // 
            this._comboBoxHaveRemote.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxHaveRemote.Location = new System.Drawing.Point(186, 232);
            this._comboBoxHaveRemote.Name = "_comboBoxHaveRemote";
            this._comboBoxHaveRemote.Size = new System.Drawing.Size(121, 21);
            this._comboBoxHaveRemote.TabIndex = 21;
            this._comboBoxHaveRemote.Leave += new System.EventHandler(this.ControlLeave);
            this._comboBoxHaveRemote.Enter += new System.EventHandler(this._comboBoxHaveRemote_Enter);
            // 
            // _labelHaveRemote
            // 
            this._labelHaveRemote.AutoSize = true;
            this._labelHaveRemote.Location = new System.Drawing.Point(3, 235);
            this._labelHaveRemote.Name = "_labelHaveRemote";
            this._labelHaveRemote.Size = new System.Drawing.Size(125, 13);
            this._labelHaveRemote.TabIndex = 20;
            this._labelHaveRemote.Text = "Have Remote Database:";
            // 
            // _labelMaxMemory
            // 
            this._labelMaxMemory.AutoSize = true;
            this._labelMaxMemory.Location = new System.Drawing.Point(3, 142);
            this._labelMaxMemory.Name = "_labelMaxMemory";
            this._labelMaxMemory.Size = new System.Drawing.Size(129, 13);
            this._labelMaxMemory.TabIndex = 12;
            this._labelMaxMemory.Text = "Max Server Memory (MB):";
            // 
            // _numericUpDownMaxMemory
            // 
            this._numericUpDownMaxMemory.Location = new System.Drawing.Point(186, 140);
            this._numericUpDownMaxMemory.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._numericUpDownMaxMemory.Name = "_numericUpDownMaxMemory";
            this._numericUpDownMaxMemory.Size = new System.Drawing.Size(120, 20);
            this._numericUpDownMaxMemory.TabIndex = 13;
            this._numericUpDownMaxMemory.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._numericUpDownMaxMemory.Enter += new System.EventHandler(this._numericUpDownMaxMemory_Enter);
            this._numericUpDownMaxMemory.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // Database
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._numericUpDownMaxMemory);
            this.Controls.Add(this._labelMaxMemory);
            this.Controls.Add(this._comboBoxHaveRemote);
            this.Controls.Add(this._labelHaveRemote);
            this.Controls.Add(this._comboBoxExists);
            this.Controls.Add(this._labelExists);
            this.Controls.Add(this._labelMethod);
            this.Controls.Add(this._labelOwner);
            this.Controls.Add(this._textBoxServer);
            this.Controls.Add(this._textBoxOwner);
            this.Controls.Add(this._labelDriver);
            this.Controls.Add(this._labelDatabase);
            this.Controls.Add(this._comboBoxMethod);
            this.Controls.Add(this._textBoxDatabase);
            this.Controls.Add(this._labelServer);
            this.Controls.Add(this._labelConfirm);
            this.Controls.Add(this._comboBoxDriver);
            this.Controls.Add(this._textBoxConfirm);
            this.Controls.Add(this._textBoxUser);
            this.Controls.Add(this._labelPassword);
            this.Controls.Add(this._labelUser);
            this.Controls.Add(this._textBoxPassword);
            this.Name = "Database";
            this.Size = new System.Drawing.Size(580, 257);
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownMaxMemory)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
