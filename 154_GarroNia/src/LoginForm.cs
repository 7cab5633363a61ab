/*
 * Runs a login dialog that shows a random eight-digit hex query phrase and takes a technician
 * name, a level entry and an eight-character pass code typed into two four-character boxes. Text
 * and key handlers move focus between the two halves and keep Login enabled only while every field
 * is filled. On Login the joined code is checked against PassCode.GetFromKey for the phrase at
 * levels 0, 1, 2 and then 999. A match records the level, logs success and closes with OK, while
 * each failure is logged and the fifth closes with Cancel after posting the session log report.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;


namespace GarroNia
{
    public class LoginForm : SupportForm
    {
        /// <summary>
        /// Count of wrong pass codes on this form; it is never reset, so the limit of five covers
        /// the dialog's whole life.
        /// </summary>
        private int _failures;
        private readonly string _queryPhrase;
        /// <summary>
        /// Set only by PassCodeIsCorrect on a match, to 0, 1, 2 or 999; stays 0 until then.
        /// </summary>
        private int _userLevel;
        
        public LoginForm()
        {
            this.InitializeComponent();
            // The phrase is fixed for the form's lifetime, so every check is made against the one
            // shown here.
            _queryPhrase = GenerateQueryPhrase();
            _lblQueryPhrase.Text = _queryPhrase;
        }

	    private void InitializeComponent() {
            this._lblTechName = new System.Windows.Forms.Label();
            this._tbTechName = new System.Windows.Forms.TextBox();
            this._lblQueryPhraseHeader = new System.Windows.Forms.Label();
            this._lblQueryPhrase = new System.Windows.Forms.Label();
            this._tbTechLevel = new System.Windows.Forms.TextBox();
            this._lblTechLevel = new System.Windows.Forms.Label();
            this._lblPassCode = new System.Windows.Forms.Label();
            this._tbPassCode = new System.Windows.Forms.TextBox();
            this._btnLogin = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._tbPassCode2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _lblTechName
            // 
            this._lblTechName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblTechName.Location = new System.Drawing.Point(8, 12);
            this._lblTechName.Name = "_lblTechName";
            this._lblTechName.Size = new System.Drawing.Size(100, 16);
            this._lblTechName.TabIndex = 1;
            this._lblTechName.Text = "Technician Name:";
            // 
            // _tbTechName
            // 
            this._tbTechName.Location = new System.Drawing.Point(108, 8);
            this._tbTechName.MaxLength = 40;
            this._tbTechName.Name = "_tbTechName";
            this._tbTechName.Size = new System.Drawing.Size(176, 20);
            this._tbTechName.TabIndex = 2;
            this._tbTechName.Text = "";
            this._tbTechName.TextChanged += new System.EventHandler(this._tbTechName_TextChanged);
            // 
            // _lblQueryPhraseHeader
            // 
            this._lblQueryPhraseHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblQueryPhraseHeader.Location = new System.Drawing.Point(8, 60);
            this._lblQueryPhraseHeader.Name = "_lblQueryPhraseHeader";
            this._lblQueryPhraseHeader.Size = new System.Drawing.Size(156, 16);
            this._lblQueryPhraseHeader.TabIndex = 5;
            this._lblQueryPhraseHeader.Text = "Your security query phrase is:";
            // 
            // _lblQueryPhrase
            // 
            this._lblQueryPhrase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblQueryPhrase.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblQueryPhrase.Location = new System.Drawing.Point(32, 76);
            this._lblQueryPhrase.Name = "_lblQueryPhrase";
            this._lblQueryPhrase.Size = new System.Drawing.Size(252, 23);
            this._lblQueryPhrase.TabIndex = 6;
            this._lblQueryPhrase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _tbTechLevel
            // 
            this._tbTechLevel.Location = new System.Drawing.Point(108, 32);
            this._tbTechLevel.MaxLength = 1;
            this._tbTechLevel.Name = "_tbTechLevel";
            this._tbTechLevel.Size = new System.Drawing.Size(32, 20);
            this._tbTechLevel.TabIndex = 4;
            this._tbTechLevel.Text = "";
            this._tbTechLevel.TextChanged += new System.EventHandler(this._tbTechLevel_TextChanged);
            // 
            // _lblTechLevel
            // 
            this._lblTechLevel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblTechLevel.Location = new System.Drawing.Point(8, 36);
            this._lblTechLevel.Name = "_lblTechLevel";
            this._lblTechLevel.Size = new System.Drawing.Size(100, 16);
            this._lblTechLevel.TabIndex = 3;
            this._lblTechLevel.Text = "Technician Level:";
            // 
            // _lblPassCode
            // 
            this._lblPassCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPassCode.Location = new System.Drawing.Point(8, 104);
            this._lblPassCode.Name = "_lblPassCode";
            this._lblPassCode.Size = new System.Drawing.Size(200, 16);
            this._lblPassCode.TabIndex = 7;
            this._lblPassCode.Text = "Enter your security pass code to login";
            // 
            // _tbPassCode
            // 
            this._tbPassCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._tbPassCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbPassCode.Location = new System.Drawing.Point(32, 120);
            this._tbPassCode.MaxLength = 4;
            this._tbPassCode.Name = "_tbPassCode";
            this._tbPassCode.Size = new System.Drawing.Size(52, 20);
            this._tbPassCode.TabIndex = 8;
            this._tbPassCode.Text = "";
            this._tbPassCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbPassCode_KeyDown);
            this._tbPassCode.TextChanged += new System.EventHandler(this._tbPassCode_TextChanged);
            // 
            // _btnLogin
            // 
            this._btnLogin.Enabled = false;
            this._btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnLogin.Location = new System.Drawing.Point(120, 156);
            this._btnLogin.Name = "_btnLogin";
            this._btnLogin.TabIndex = 10;
            this._btnLogin.Text = "Login";
            this._btnLogin.Click += new System.EventHandler(this._btnLogin_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(204, 156);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.TabIndex = 11;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _tbPassCode2
            // 
            this._tbPassCode2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._tbPassCode2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbPassCode2.Location = new System.Drawing.Point(96, 120);
            this._tbPassCode2.MaxLength = 4;
            this._tbPassCode2.Name = "_tbPassCode2";
            this._tbPassCode2.Size = new System.Drawing.Size(52, 20);
            this._tbPassCode2.TabIndex = 9;
            this._tbPassCode2.Text = "";
            this._tbPassCode2.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbPassCode2_KeyDown);
            this._tbPassCode2.TextChanged += new System.EventHandler(this._tbPassCode2_TextChanged);
            // 
            // LoginForm
            // 
            this.AcceptButton = this._btnLogin;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 188);
            this.ControlBox = false;
            this.Controls.Add(this._tbPassCode2);
            this.Controls.Add(this._tbPassCode);
            this.Controls.Add(this._tbTechLevel);
            this.Controls.Add(this._tbTechName);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnLogin);
            this.Controls.Add(this._lblPassCode);
            this.Controls.Add(this._lblTechLevel);
            this.Controls.Add(this._lblQueryPhrase);
            this.Controls.Add(this._lblQueryPhraseHeader);
            this.Controls.Add(this._lblTechName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login to GarroNia";
            this.ResumeLayout(false);

	    }
	    private void _tbTechName_TextChanged(object sender, EventArgs e)
        {
            this.EnableLoginButton();
        }

        private void _tbTechLevel_TextChanged(object sender, EventArgs e)
        {
            this.EnableLoginButton();
        }

        private void _tbPassCode_TextChanged(object sender, EventArgs e)
        {
            // Checking Focused limits the jump to typing in this box, not text changed while
            // another control has focus.
            if ((_tbPassCode.Text.Length == 4) && _tbPassCode.Focused)
            {
                _tbPassCode2.Focus();
            }
            this.EnableLoginButton();
        }

        private void _tbPassCode2_TextChanged(object sender, EventArgs e)
        {
            this.EnableLoginButton();
        }

        private void _tbPassCode_KeyDown(object sender, KeyEventArgs e)
        {
            if ((_tbPassCode.SelectionStart == _tbPassCode.Text.Length) 
                && (e.KeyCode == Keys.Right))
            {
                _tbPassCode2.Focus();
            }
        }

        private void _tbPassCode2_KeyDown(object sender, KeyEventArgs e)
        {
            // At the start of the second half, Backspace or Left returns to the first, the reverse
            // of the Right-arrow move in the first box's handler.
            if (_tbPassCode2.SelectionStart == 0)
            {
                if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Left)
                {
                    _tbPassCode.Focus();
                }
            }
        }

        private void EnableLoginButton()
        {
            // Both halves must hold exactly four characters, because PassCodeIsCorrect joins them
            // into one eight-character code.
            _btnLogin.Enabled = (_tbTechName.Text.Length > 0)
                && (_tbTechLevel.Text.Length > 0)
                && (_tbPassCode.Text.Length == 4)
                && (_tbPassCode2.Text.Length == 4);
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void _btnLogin_Click(object sender, EventArgs e)
        {
            // attemptNumber is one-based: the first try logs 1, the third logs 3.
            NodeDetails[] details =
				{
					new NodeDetails("userName", _tbTechName.Text),
					new NodeDetails("userLevel", _tbTechLevel.Text),
					new NodeDetails("attemptNumber", (_failures + 1).ToString())
				};

            if (PassCodeIsCorrect())
			{
                SessionLog.AddSessionAction("Login: Success", details);

                DialogResult = DialogResult.OK;
                Close();

			}
			else
			{
                SessionLog.AddSessionAction("Login: Failure", details);
                _failures++;
                MessageBox.Show(this, "The security pass code entered is not correct", "Invalid Pass Code");
                // The failure is logged and counted before this test, so the fifth wrong code,
                // logged as attempt 5, ends the dialog.
                if (_failures >= 5)
                {
                    SessionLog.PostSessionLogReport("", "");
                    
                    DialogResult = DialogResult.Cancel;
					Close();
                }
			}
		}

		/// <summary>
		/// Meaningful after the dialog closes with OK; the value comes from which generated code
		/// matched, not from the level text box.
		/// </summary>
		public int UserLevel
		{
			get
			{
				return _userLevel;
			}
		}

		private bool PassCodeIsCorrect()
		{
			string enteredPassCode = _tbPassCode.Text + _tbPassCode2.Text;
            int level;
            string passCode;

			// Levels are tried lowest first and the first match wins, so a code equal at two
			// levels gets the lower one.
			for(level = 0; level < 3; level++)
			{
                passCode = PassCode.GetFromKey(_queryPhrase, level);

                if (passCode == enteredPassCode)
                {
                    _userLevel = level;
                    return true;
				}
			}
            // Level 999 is tried only after levels 0 to 2 all miss.
            string adminCode = PassCode.GetFromKey(_queryPhrase, 999);
            if (adminCode == enteredPassCode)
            {
                _userLevel = 999;
                return true;
            }

			return false;
		} // end of PassCodeIsCorrect

		private static string GenerateQueryPhrase()
		{
			byte[] randomBytes = new byte[8];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
			{
				random.GetBytes(randomBytes);
			}
			StringBuilder queryPhrase = new StringBuilder();

			for(int digitIndex = 0; digitIndex < 8; digitIndex++)
			{
				if (digitIndex == 4)
					queryPhrase.Append(" - ");

				// Each byte modulo 16 gives one digit from 0 to 15, e.g. byte 200 gives 8; the
				// separator goes before the fifth digit, giving the form 1A2B - 3C4D.
				queryPhrase.Append(GetHexDigit(randomBytes[digitIndex] % 16));
			}

			return queryPhrase.ToString();
		} // end of GenerateQueryPhrase

		private static char GetHexDigit(int val)
		{
			switch(val)
			{
				case 0:
					return '0';
				case 1:
					return '1';
				case 2:
					return '2';
				case 3:
					return '3';
				case 4:
					return '4';
				case 5:
					return '5';
				case 6:
					return '6';
				case 7:
					return '7';
				case 8:
					return '8';
				case 9:
					return '9';
				case 10:
					return 'A';
				case 11:
					return 'B';
				case 12:
					return 'C';
				case 13:
					return 'D';
				case 14:
					return 'E';
				// A byte modulo 16 reaches this branch only as 15, so it yields F.
				default:
					return 'F';
			} // end of switch
		} // end of GetHexDigit

        private Label _lblTechName;
        private TextBox _tbTechName;
        private Label _lblQueryPhraseHeader;
        private Label _lblQueryPhrase;
        private TextBox _tbTechLevel;
        private Label _lblTechLevel;
        private Label _lblPassCode;
        private TextBox _tbPassCode;
        private Button _btnLogin;
        private Button _btnCancel;
        private TextBox _tbPassCode2;
	} // end of class LoginForm
} // end of namespace GarroNia
