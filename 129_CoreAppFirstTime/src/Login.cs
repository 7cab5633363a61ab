/*
 * Provides the login-dialog section of the configuration form: four Yes/No drop-downs and a
 * free-text alternate help path. LoadSettings and SaveSettings copy values between these fields
 * and the matching FirstTimeIni properties. SetDefaults fills in starting values, and only the
 * help path is validated. Each field's Enter handler pushes a help line to the host, and a shared
 * Leave handler clears it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Core.UI;
using Core.Data;

namespace Core.App.FirstTime
{
    internal class Login : BaseControl
    {
        private IContainer? components = null;
        private ComboBox _comboBoxLogin = null!;
        private Label _labelLogin = null!;
        private ComboBox _comboBoxQA = null!;
        private Label _labelQa = null!;
        private ComboBox _comboBoxAcceptWaiver = null!;
        private Label _labelAcceptWaiver = null!;
        private ComboBox _comboBoxUnzip = null!;
        private Label _labelUnzip = null!;
        private Label _lblAlternateHelpPath = null!;
        private TextBox _tbAlternateHelpPath = null!;

        /// <summary>
        /// The base constructor receives the section title; language replacement runs after the
        /// designer has created the child controls.
        /// </summary>
        internal Login()
            : base("Login Dialog")
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// The combos are DropDownList style, so their items are filled here, giving the later Text
        /// assignments from LoadSettings and SetDefaults entries to select.
        /// </summary>
        internal override void Init()
        {
            base.Init();
            InitCombo(_comboBoxLogin, new[] { "Yes", "No" });
            InitCombo(_comboBoxUnzip, new[] { "Yes", "No" });
            InitCombo(_comboBoxQA, new[] { "Yes", "No" });
            InitCombo(_comboBoxAcceptWaiver, new[] { "Yes", "No" });
        }

        internal override void LoadSettings(FirstTimeIni firstTime)
        {
            base.LoadSettings(firstTime);
            _comboBoxLogin.Text = firstTime.LoginAfterConfiguring;
            _comboBoxUnzip.Text = firstTime.UnzipHelps;
            _tbAlternateHelpPath.Text = firstTime.AlternateHelpPath;
            _comboBoxQA.Text = firstTime.EnableQaAgent;
            _comboBoxAcceptWaiver.Text = firstTime.AcceptWaiver;
        }

        internal override void SaveSettings(FirstTimeIni firstTime)
        {
            firstTime.LoginAfterConfiguring = GetControlText(_comboBoxLogin);
            firstTime.UnzipHelps = GetControlText(_comboBoxUnzip);
            firstTime.AlternateHelpPath = GetControlText(_tbAlternateHelpPath);
            firstTime.EnableQaAgent = GetControlText(_comboBoxQA);
            firstTime.AcceptWaiver = GetControlText(_comboBoxAcceptWaiver);
        }

        /// <summary>
        /// The waiver gets ANSWER_DEFAULT rather than Yes or No, and its label turns red to match
        /// the form's warning about reviewing red labels.
        /// </summary>
        internal override void SetDefaults(bool network)
        {
            base.SetDefaults(network);
            _comboBoxLogin.Text = "No";
            _comboBoxUnzip.Text = "Yes";
            _comboBoxQA.Text = "Yes";
            _comboBoxAcceptWaiver.Text = ANSWER_DEFAULT;
            _labelAcceptWaiver.ForeColor = Color.Red;
        }

        internal override bool AllFieldsValid(out string? reason, out Control? control)
        {
            // Accepts a drive letter with a colon, or a leading backslash. This is followed by
            // either a single backslash or one or more segments. Each segment starts with a
            // backslash and a non-backslash character, contains none of / : * ? < > " |, and ends
            // in a non-whitespace character. So C:\Help and \\server\share match, while C:,
            // C:\Help\ and C:\a|b do not.
            var regEx = new Regex(@"^(([a-zA-Z]:)|\\)(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*[^\s/:*?<>""|]+))+)$");
            // An empty help path skips the check, since blank means the default path.
            if (_tbAlternateHelpPath.Text.Length > 0 && !regEx.IsMatch(_tbAlternateHelpPath.Text))
            {
                reason = "Alternate Help Path is invalid";
                control = _tbAlternateHelpPath;
                return false;
            }
            reason = null;
            control = null;
            return true;
        }

        private void _comboBoxLogin_Enter(object sender, System.EventArgs e)
        {
            SetHelpText("Login after Configuring: Specify 'No' if you do not want the Login Dialog to appear at the end of configuration.\r\nNote: Use this for a complete hands-off configuration.");
        }
        private void _comboBoxUnzip_Enter(object sender, System.EventArgs e)
        {
            SetHelpText("Unzip Helps: Specify 'Yes' if you want the help files to be unzipped.");
        }
        private void _tbAlternateHelpPath_Enter(object sender, System.EventArgs e)
        {
            SetHelpText("Alternate Help Path: Specify an alternate path for the help files to reside.  If left blank, the default path is used.");
        }
        private void _comboBoxQA_Enter(object sender, System.EventArgs e)
        {
            SetHelpText("Enable QA Agent: Specify 'Yes' if you want the QA Agent to start when starting Jalterel.");
        }
        private void _comboBoxAcceptWaiver_Enter(object sender, System.EventArgs e)
        {
            SetHelpText("Accept the Liability Waiver on systems running Citrix or Terminal Services.  Do not specify 'Yes' unless you have read, understood, and agree to accept the waiver.");
        }
        /// <summary>
        /// Every field's Leave event is wired here, so the help box empties whenever focus leaves a
        /// field.
        /// </summary>
        private void ControlLeave(object sender, System.EventArgs e)
        {
            SetHelpText(string.Empty);
        }

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base
        /// control's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._comboBoxLogin = new System.Windows.Forms.ComboBox();
            this._labelLogin = new System.Windows.Forms.Label();
            this._comboBoxQA = new System.Windows.Forms.ComboBox();
            this._labelQa = new System.Windows.Forms.Label();
            this._comboBoxAcceptWaiver = new System.Windows.Forms.ComboBox();
            this._labelAcceptWaiver = new System.Windows.Forms.Label();
            this._comboBoxUnzip = new System.Windows.Forms.ComboBox();
            this._labelUnzip = new System.Windows.Forms.Label();
            this._lblAlternateHelpPath = new System.Windows.Forms.Label();
            this._tbAlternateHelpPath = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _comboBoxLogin
            // 
            this._comboBoxLogin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxLogin.Location = new System.Drawing.Point(186, 3);
            this._comboBoxLogin.Name = "_comboBoxLogin";
            this._comboBoxLogin.Size = new System.Drawing.Size(121, 21);
            this._comboBoxLogin.TabIndex = 1;
            this._comboBoxLogin.Enter += new System.EventHandler(this._comboBoxLogin_Enter);
            this._comboBoxLogin.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _labelLogin
            // 
            this._labelLogin.AutoSize = true;
            this._labelLogin.Location = new System.Drawing.Point(3, 6);
            this._labelLogin.Name = "_labelLogin";
            this._labelLogin.Size = new System.Drawing.Size(116, 13);
            this._labelLogin.TabIndex = 0;
            this._labelLogin.Text = "Login after Configuring:";
            // 
            // _comboBoxQA
            // 
            this._comboBoxQA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxQA.Location = new System.Drawing.Point(186, 77);
            this._comboBoxQA.Name = "_comboBoxQA";
            this._comboBoxQA.Size = new System.Drawing.Size(121, 21);
            this._comboBoxQA.TabIndex = 9;
            this._comboBoxQA.Enter += new System.EventHandler(this._comboBoxQA_Enter);
            this._comboBoxQA.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _labelQa
            // 
            this._labelQa.AutoSize = true;
            this._labelQa.Location = new System.Drawing.Point(3, 80);
            this._labelQa.Name = "_labelQa";
            this._labelQa.Size = new System.Drawing.Size(92, 13);
            this._labelQa.TabIndex = 8;
            this._labelQa.Text = "Enable QA Agent:";
            // 
            // _comboBoxAcceptWaiver
            // 
            this._comboBoxAcceptWaiver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxAcceptWaiver.Location = new System.Drawing.Point(186, 100);
            this._comboBoxAcceptWaiver.Name = "_comboBoxAcceptWaiver";
            this._comboBoxAcceptWaiver.Size = new System.Drawing.Size(121, 21);
            this._comboBoxAcceptWaiver.TabIndex = 11;
            this._comboBoxAcceptWaiver.Enter += new System.EventHandler(this._comboBoxAcceptWaiver_Enter);
            this._comboBoxAcceptWaiver.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _labelAcceptWaiver
            // 
            this._labelAcceptWaiver.AutoSize = true;
            this._labelAcceptWaiver.Location = new System.Drawing.Point(3, 103);
            this._labelAcceptWaiver.Name = "_labelAcceptWaiver";
            this._labelAcceptWaiver.Size = new System.Drawing.Size(118, 13);
            this._labelAcceptWaiver.TabIndex = 10;
            this._labelAcceptWaiver.Text = "Accept Liability Waiver:";
            // 
            // _comboBoxUnzip
            // 
            this._comboBoxUnzip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxUnzip.Location = new System.Drawing.Point(186, 26);
            this._comboBoxUnzip.Name = "_comboBoxUnzip";
            this._comboBoxUnzip.Size = new System.Drawing.Size(121, 21);
            this._comboBoxUnzip.TabIndex = 3;
            this._comboBoxUnzip.Enter += new System.EventHandler(this._comboBoxUnzip_Enter);
            this._comboBoxUnzip.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // _labelUnzip
            // 
            this._labelUnzip.AutoSize = true;
            this._labelUnzip.Location = new System.Drawing.Point(3, 29);
            this._labelUnzip.Name = "_labelUnzip";
            this._labelUnzip.Size = new System.Drawing.Size(67, 13);
            this._labelUnzip.TabIndex = 2;
            this._labelUnzip.Text = "Unzip Helps:";
            // 
            // _lblAlternateHelpPath
            // 
            this._lblAlternateHelpPath.AutoSize = true;
            this._lblAlternateHelpPath.Location = new System.Drawing.Point(3, 55);
            this._lblAlternateHelpPath.Name = "_lblAlternateHelpPath";
            this._lblAlternateHelpPath.Size = new System.Drawing.Size(102, 13);
            this._lblAlternateHelpPath.TabIndex = 6;
            this._lblAlternateHelpPath.Text = "Alternate Help Path:";
            // 
            // _tbAlternateHelpPath
            // 
            this._tbAlternateHelpPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._tbAlternateHelpPath.Location = new System.Drawing.Point(186, 52);
            this._tbAlternateHelpPath.Name = "_tbAlternateHelpPath";
            this._tbAlternateHelpPath.Size = new System.Drawing.Size(121, 20);
            this._tbAlternateHelpPath.TabIndex = 7;
            this._tbAlternateHelpPath.Enter += new System.EventHandler(this._tbAlternateHelpPath_Enter);
            this._tbAlternateHelpPath.Leave += new System.EventHandler(this.ControlLeave);
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tbAlternateHelpPath);
            this.Controls.Add(this._lblAlternateHelpPath);
            this.Controls.Add(this._labelUnzip);
            this.Controls.Add(this._comboBoxUnzip);
            this.Controls.Add(this._comboBoxAcceptWaiver);
            this.Controls.Add(this._labelAcceptWaiver);
            this.Controls.Add(this._comboBoxQA);
            this.Controls.Add(this._labelQa);
            this.Controls.Add(this._comboBoxLogin);
            this.Controls.Add(this._labelLogin);
            this.Name = "Login";
            this.Size = new System.Drawing.Size(580, 255);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
