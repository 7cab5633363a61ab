/*
 * Asks for a description of how the tool was used, plus proxy credentials, when the user exits. It
 * then logs the description and posts the session log report using those credentials. OK stays
 * disabled until the description has text.
 */
namespace GarroNia {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ExitPoll : SupportForm {
        private Label _lblPrompt;
        private TextBox _textBox;
        private Button _btnOK;
        private Button _btnCancel;
        private GroupBox _gbProxyServer;
        private Label _lblUserName;
        private TextBox _tbUserName;
        private Label _lblPwd;
        private TextBox _tbPwd;

        public ExitPoll() {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
        }

        private void InitializeComponent() {
            this._btnOK = new Button();
            this._lblPrompt = new Label();
            this._textBox = new TextBox();
            this._btnCancel = new Button();
            this._gbProxyServer = new GroupBox();
            this._tbPwd = new TextBox();
            this._lblPwd = new Label();
            this._tbUserName = new TextBox();
            this._lblUserName = new Label();
            this._gbProxyServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Enabled = false;
            this._btnOK.Location = new Point(132, 352);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new EventHandler(this._btnOK_Click);
            // 
            // _lblPrompt
            // 
            this._lblPrompt.Location = new Point(16, 8);
            this._lblPrompt.Name = "_lblPrompt";
            this._lblPrompt.Size = new Size(360, 32);
            this._lblPrompt.TabIndex = 1;
            this._lblPrompt.Text = "Please enter a description of what you have used this support tool for.  (ex. Item stuck in the outbox)";
            // 
            // _textBox
            // 
            this._textBox.AcceptsReturn = true;
            this._textBox.Location = new Point(8, 40);
            this._textBox.Multiline = true;
            this._textBox.Name = "_textBox";
            this._textBox.Size = new Size(380, 248);
            this._textBox.TabIndex = 0;
            this._textBox.TextChanged += new EventHandler(this._textBox_TextChanged);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(216, 352);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            // 
            // _gbProxyServer
            // 
            this._gbProxyServer.Controls.Add(this._tbPwd);
            this._gbProxyServer.Controls.Add(this._lblPwd);
            this._gbProxyServer.Controls.Add(this._tbUserName);
            this._gbProxyServer.Controls.Add(this._lblUserName);
            this._gbProxyServer.Location = new Point(8, 296);
            this._gbProxyServer.Name = "_gbProxyServer";
            this._gbProxyServer.Size = new Size(380, 48);
            this._gbProxyServer.TabIndex = 3;
            this._gbProxyServer.TabStop = false;
            this._gbProxyServer.Text = @"Proxy Server Credentials";
            // 
            // _tbPwd
            // 
            this._tbPwd.Location = new Point(272, 20);
            this._tbPwd.MaxLength = 30;
            this._tbPwd.Name = "_tbPwd";
            this._tbPwd.PasswordChar = '*';
            this._tbPwd.Size = new Size(100, 20);
            this._tbPwd.TabIndex = 3;
            // 
            // _lblPwd
            // 
            this._lblPwd.Location = new Point(208, 24);
            this._lblPwd.Name = "_lblPwd";
            this._lblPwd.Size = new Size(68, 16);
            this._lblPwd.TabIndex = 2;
            this._lblPwd.Text = "Password";
            // 
            // _tbUserName
            // 
            this._tbUserName.Location = new Point(80, 20);
            this._tbUserName.Name = "_tbUserName";
            this._tbUserName.Size = new Size(120, 20);
            this._tbUserName.TabIndex = 1;
            this._tbUserName.TextChanged += new EventHandler(this._tbUserName_TextChanged);
            // 
            // _lblUserName
            // 
            this._lblUserName.Location = new Point(8, 24);
            this._lblUserName.Name = "_lblUserName";
            this._lblUserName.Size = new Size(72, 16);
            this._lblUserName.TabIndex = 0;
            this._lblUserName.Text = "User Name";
            // 
            // ExitPoll
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(394, 384);
            this.ControlBox = false;
            this.Controls.Add(this._gbProxyServer);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._textBox);
            this.Controls.Add(this._lblPrompt);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ExitPoll";
            this.ShowInTaskbar = false;
            this.Text = "Exit Poll";
            this._gbProxyServer.ResumeLayout(false);
            this._gbProxyServer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void _textBox_TextChanged(object sender, EventArgs e) {
            this._btnOK.Enabled = this._textBox.Text.Length > 0;
        }

        /// <summary>
        /// A user name equal to the fixed value skips both logging and posting. Otherwise the
        /// description is added to the session log before the report is posted.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e) {
            if (this._tbUserName.Text == "123321") {
                return;
            }

            SessionLog.AddSessionAction(new NodeDetails("useDescription", this._textBox.Text));
            SessionLog.PostSessionLogReport(this._tbUserName.Text, this._tbPwd.Text);
        }

        /// <summary>
        /// Typing that fixed value enables OK even when the description is empty.
        /// </summary>
        private void _tbUserName_TextChanged(object sender, EventArgs e) {
            if (this._tbUserName.Text == "123321") {
                this._btnOK.Enabled = true;
                this._btnOK.Focus();
            }
        }
    }
}
