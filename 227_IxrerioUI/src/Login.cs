using System;
using System.Drawing;
using System.Windows.Forms;

using Core.Interface.ITables;
using Core.Data;
using Core.Data.Res;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using Core.UI;
using Core.Sys;
using Core.Busi.XactNet;

namespace Ixrerio.UI
{
    /// <summary>Login window.</summary>
    public class Login : Xm8Form
    {
        private LoginController _controller;
        private LoginUI _loginUI;

        public Login()
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        public void Initialize([NotNull] Busi.Security security, string fendanexId)
        {
            Initialize(security.Xm8State);

            BackgroundImage = (Image)Images.GetLoginBackgroundImage();

            #region Pelvevex Loss Collect stuff

            switch (BuildType.Product)
            {
                case BuildProductEnum.PelvevexLossCollect:
#if false // Ixrerio.UI's Properties.Resources (the login buttons' background images) is in no part.
                    _ok.BackgroundImage = Resources.buttonBkg_rm;
                    _cancel.BackgroundImage = Resources.buttonBkg_rm;
#endif

                    // The Pelvevex custom shell can set its own background image so we should set our size to it.
                    Height = BackgroundImage.Height;
                    Width = BackgroundImage.Width;
                    break;
                default:
                    // The form is sized to the background image in every branch, so a change of
                    // image resizes the dialog.
                    Height = BackgroundImage.Height;
                    Width = BackgroundImage.Width;
                    break;
            }

            #endregion

            _loginUI = new LoginUI(this);

            // The controller receives callbacks from LoginUI, so _loginUI must be created first.
            _controller = new LoginController(security, _loginUI.YesNoQuestion, _loginUI.ModifyUserLicenses,
                                       _loginUI.ShowAssociationsWindow);

            Text = string.Format("{0} - {1}", ApplicationData.GetApplicationForDisplay(), RS.LOGIN);
            // The label's designer text holds a {0} placeholder that the eService URL fills in, so
            // Initialize must run once per instance.
            _eServiceLbl.Text = string.Format(_eServiceLbl.Text, Urls.GetURL(UrlEnum.EService));
            _userID.Text = fendanexId ?? string.Empty;
            
            // Have to wait until the dialog is rendered before setting focus.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Render, new System.Action(() =>
                {
                    if (string.IsNullOrEmpty(UserID))
                        _userID.Focus();
                    else
                        _password.Focus();
                }));
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.ToolTip _toolTipCapsLock;
        private System.Windows.Forms.Panel _pnlBorder;
        private System.Windows.Forms.Label _userIDLbl;
        private System.Windows.Forms.Label _passwordLbl;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Button _ok;
        private System.Windows.Forms.Label _eServiceLbl;
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.Container components = null;

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _toolTipCapsLock = new System.Windows.Forms.ToolTip(components);
            _pnlBorder = new System.Windows.Forms.Panel();
            _password = new System.Windows.Forms.MaskedTextBox();
            _userID = new System.Windows.Forms.TextBox();
            _forgotLnk = new System.Windows.Forms.LinkLabel();
            _registerLnk = new System.Windows.Forms.LinkLabel();
            _labelExpiration = new System.Windows.Forms.Label();
            _labelCopyrightYear = new System.Windows.Forms.Label();
            _labelCopyright = new System.Windows.Forms.Label();
            _cancel = new System.Windows.Forms.Button();
            _ok = new System.Windows.Forms.Button();
            _eServiceLbl = new System.Windows.Forms.Label();
            _userIDLbl = new System.Windows.Forms.Label();
            _passwordLbl = new System.Windows.Forms.Label();
            _pnlBorder.SuspendLayout();
            SuspendLayout();
            // 
            // _toolTipCapsLock
            // 
            _toolTipCapsLock.AutomaticDelay = 0;
            _toolTipCapsLock.AutoPopDelay = 10000;
            _toolTipCapsLock.InitialDelay = 100;
            _toolTipCapsLock.IsBalloon = true;
            _toolTipCapsLock.ReshowDelay = 200;
            _toolTipCapsLock.ToolTipIcon = ToolTipIcon.Warning;
            _toolTipCapsLock.ToolTipTitle = "Caps Lock is On";
            // 
            // _pnlBorder
            // 
            _pnlBorder.BackColor = System.Drawing.Color.Transparent;
            _pnlBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _pnlBorder.Controls.Add(_password);
            _pnlBorder.Controls.Add(_userID);
            _pnlBorder.Controls.Add(_forgotLnk);
            _pnlBorder.Controls.Add(_registerLnk);
            _pnlBorder.Controls.Add(_labelExpiration);
            _pnlBorder.Controls.Add(_labelCopyrightYear);
            _pnlBorder.Controls.Add(_labelCopyright);
            _pnlBorder.Controls.Add(_cancel);
            _pnlBorder.Controls.Add(_ok);
            _pnlBorder.Controls.Add(_eServiceLbl);
            _pnlBorder.Controls.Add(_userIDLbl);
            _pnlBorder.Controls.Add(_passwordLbl);
            _pnlBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            _pnlBorder.Location = new System.Drawing.Point(0, 0);
            _pnlBorder.Name = "_pnlBorder";
            _pnlBorder.Size = new System.Drawing.Size(469, 313);
            _pnlBorder.TabIndex = 0;
            _pnlBorder.MouseDown += new System.Windows.Forms.MouseEventHandler(_pnlBorder_MouseDown);
            _pnlBorder.MouseMove += new System.Windows.Forms.MouseEventHandler(_pnlBorder_MouseMove);
            _pnlBorder.MouseUp += new System.Windows.Forms.MouseEventHandler(_pnlBorder_MouseUp);
            // 
            // _password
            // 
            _password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _password.Location = new System.Drawing.Point(114, 124);
            _password.Name = "_password";
            _password.PasswordChar = '•';
            _password.Size = new System.Drawing.Size(198, 20);
            _password.TabIndex = 14;
            _password.Enter += new System.EventHandler(_password_Enter);
            _password.KeyDown += new System.Windows.Forms.KeyEventHandler(_password_KeyDown);
            _password.Leave += new System.EventHandler(_password_Leave);
            // 
            // _userID
            // 
            _userID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _userID.Location = new System.Drawing.Point(114, 96);
            _userID.Name = "_userID";
            _userID.Size = new System.Drawing.Size(198, 20);
            _userID.TabIndex = 13;
            _userID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_userID_KeyPress);
            // 
            // _forgotLnk
            // 
            _forgotLnk.AutoSize = true;
            _forgotLnk.Location = new System.Drawing.Point(319, 126);
            _forgotLnk.Name = "_forgotLnk";
            _forgotLnk.Size = new System.Drawing.Size(188, 13);
            _forgotLnk.TabIndex = 12;
            _forgotLnk.TabStop = true;
            _forgotLnk.Text = "Forgot your Fendanex ID or password?";
            _forgotLnk.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(_forgotLnk_LinkClicked);
            // 
            // _registerLnk
            // 
            _registerLnk.AutoSize = true;
            _registerLnk.Location = new System.Drawing.Point(319, 100);
            _registerLnk.Name = "_registerLnk";
            _registerLnk.Size = new System.Drawing.Size(104, 13);
            _registerLnk.TabIndex = 11;
            _registerLnk.TabStop = true;
            _registerLnk.Text = "Get an Fendanex ID.";
            _registerLnk.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(_registerLnk_LinkClicked);
            // 
            // _labelExpiration
            // 
            _labelExpiration.AutoSize = true;
            _labelExpiration.BackColor = System.Drawing.Color.Transparent;
            _labelExpiration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _labelExpiration.ForeColor = System.Drawing.Color.Yellow;
            _labelExpiration.Location = new System.Drawing.Point(319, 150);
            _labelExpiration.Name = "_labelExpiration";
            _labelExpiration.Size = new System.Drawing.Size(0, 13);
            _labelExpiration.TabIndex = 8;
            // 
            // _labelCopyrightYear
            // 
            _labelCopyrightYear.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _labelCopyrightYear.Enabled = false;
            _labelCopyrightYear.Font = new System.Drawing.Font("Tahoma", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _labelCopyrightYear.ForeColor = System.Drawing.SystemColors.ControlLight;
            _labelCopyrightYear.Location = new System.Drawing.Point(294, 274);
            _labelCopyrightYear.Name = "_labelCopyrightYear";
            _labelCopyrightYear.Size = new System.Drawing.Size(168, 19);
            _labelCopyrightYear.TabIndex = 9;
            _labelCopyrightYear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelCopyright
            // 
            _labelCopyright.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _labelCopyright.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            _labelCopyright.Enabled = false;
            _labelCopyright.Font = new System.Drawing.Font("Tahoma", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _labelCopyright.ForeColor = System.Drawing.SystemColors.ControlLight;
            _labelCopyright.Location = new System.Drawing.Point(294, 287);
            _labelCopyright.Name = "_labelCopyright";
            _labelCopyright.Size = new System.Drawing.Size(168, 23);
            _labelCopyright.TabIndex = 10;
            _labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cancel
            // 
            _cancel.BackColor = System.Drawing.SystemColors.ActiveCaption;
#if false // Ixrerio.UI's Properties.Resources (the login buttons' background images) is in no part.
            _cancel.BackgroundImage = Resources.buttonBkg;
#endif
            _cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _cancel.FlatAppearance.BorderSize = 0;
            _cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            _cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            _cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            _cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _cancel.ForeColor = System.Drawing.Color.White;
            _cancel.Location = new System.Drawing.Point(216, 149);
            _cancel.Name = "_cancel";
            _cancel.Size = new System.Drawing.Size(97, 23);
            _cancel.TabIndex = 5;
            _cancel.Text = "Cancel";
            _cancel.UseVisualStyleBackColor = false;
            // 
            // _ok
            // 
            _ok.BackColor = System.Drawing.SystemColors.ActiveCaption;
#if false // Ixrerio.UI's Properties.Resources (the login buttons' background images) is in no part.
            _ok.BackgroundImage = Resources.buttonBkg;
#endif
            _ok.FlatAppearance.BorderSize = 0;
            _ok.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            _ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _ok.ForeColor = System.Drawing.Color.White;
            _ok.Location = new System.Drawing.Point(114, 149);
            _ok.Name = "_ok";
            _ok.Size = new System.Drawing.Size(97, 23);
            _ok.TabIndex = 4;
            _ok.Text = "OK";
            _ok.UseVisualStyleBackColor = false;
            _ok.Click += new System.EventHandler(_ok_Click);
            // 
            // _eServiceLbl
            // 
            _eServiceLbl.AutoSize = true;
            _eServiceLbl.BackColor = System.Drawing.Color.Transparent;
            _eServiceLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _eServiceLbl.Location = new System.Drawing.Point(30, 189);
            _eServiceLbl.MaximumSize = new System.Drawing.Size(370, 0);
            _eServiceLbl.Name = "_eServiceLbl";
            _eServiceLbl.Size = new System.Drawing.Size(265, 13);
            _eServiceLbl.TabIndex = 6;
            _eServiceLbl.Text = "Visit the eService Center at {0} for 24/7 online support.";
            // 
            // _userIDLbl
            // 
            _userIDLbl.BackColor = System.Drawing.Color.Transparent;
            _userIDLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _userIDLbl.Location = new System.Drawing.Point(23, 96);
            _userIDLbl.Name = "_userIDLbl";
            _userIDLbl.Size = new System.Drawing.Size(86, 20);
            _userIDLbl.TabIndex = 0;
            _userIDLbl.Text = "Fendanex ID:";
            _userIDLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _passwordLbl
            // 
            _passwordLbl.BackColor = System.Drawing.Color.Transparent;
            _passwordLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _passwordLbl.Location = new System.Drawing.Point(23, 122);
            _passwordLbl.Name = "_passwordLbl";
            _passwordLbl.Size = new System.Drawing.Size(86, 20);
            _passwordLbl.TabIndex = 2;
            _passwordLbl.Text = "Password:";
            _passwordLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Login
            // 
            AcceptButton = _ok;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            BackColor = System.Drawing.Color.White;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            CancelButton = _cancel;
            ClientSize = new System.Drawing.Size(469, 313);
            Controls.Add(_pnlBorder);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Login";
            Opacity = 0.93;            
            ShowInTaskbar = true;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Login";
            Load += new System.EventHandler(Login_Load);
            LocationChanged += new System.EventHandler(Login_LocationChanged);
            _pnlBorder.ResumeLayout(false);
            _pnlBorder.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        /// <summary> The user id entered by the user.</summary>
        public string UserID { get { return _userID.Text; } }

        /// <summary>Validate all user inputs for having entries that are required.</summary>
        /// <returns></returns>
        private bool ValidateAll()
        {
            string errMsg;
            LoginController.FailedFieldEnum failedField;
            // The controller can return a message alongside a failed field. Any message is shown
            // before focus moves to the failing control.
            var ok = _controller.ValidateAll(UserID, false, _password.Text, false, false, false, out failedField, out errMsg); // no version of ApplicationData holds IsStandAloneApp: the licence check is not skipped

            // If there is an error message, display it here since there was no lead control when
            // there was one.
            if (!String.IsNullOrEmpty(errMsg))
            {
                MessageBoxOld.Warning(this, errMsg);
            }

            if (!ok)
            {
                switch (failedField)
                {
                    case LoginController.FailedFieldEnum.User:
                        _userID.Focus();
                        _userID.SelectAll();
                        break;
                    case LoginController.FailedFieldEnum.Password:
                        _password.Focus();
                        _password.SelectAll();
                        break;
                }
            }

            return ok;
        }

        private void Login_Load(object sender, EventArgs e)
        {
            this.SetCopyrightLabel();
            this.SetExpiration();

            // Under Terminal Services the window is brought to the top explicitly, along with ID
            // focus, so it does not open behind other windows.
            if (ApplicationData.IsTerminalServices)
            {
                _userID.Focus();
                WinApiBringWindowToTop();
            }
        }

        /// <summary> Sets the copyright label for the application.</summary>
        private void SetCopyrightLabel()
        {
            var year = string.Format("© {0}", BuildNo.ResourceBuildInfo.CopyrightYears);

            switch (BuildType.Product)
            {
                case BuildProductEnum.PelvevexLossCollect:
                    this._labelCopyrightYear.Visible = false;
                    // This product hides the year label and shows year and company on one
                    // left-aligned line instead.
                    this._labelCopyright.Text = string.Format("{0} {1}", year, "Fendanex Solutions, Inc.");
                    this._labelCopyright.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                    this._labelCopyright.TextAlign = ContentAlignment.MiddleLeft;
                    this._labelCopyright.Location = new Point(32, 295);
                    break;

                default:
                    this._labelCopyrightYear.Text = year;
                    this._labelCopyright.Text = "Fendanex Solutions, Inc.";
                    break;
            }
        }

        /// <summary>
        /// Finds the profile for the specified Xm8State with the earliest reasonable expiration date.
        /// If there are no expired profiles, then the first expiring profile is returned. If there are
        /// any expired profiles, then the last expired profile is returned.
        /// In some cases, no matter what, get the MainCoreProfile to make sure that any profile
        /// is better (or worse) even if its expiration date is not set.
        /// </summary>
        private static JoinedProfileRecord GetExpirationRec([NotNull] IXm8State xm8State)
        {
            var coreTables = xm8State.CoreTables;
            var allRecs = coreTables.GetInstalledProfileRecs(ApplicationEnum.None, false, true);

            var expiredRecs = new SysSortedList<DateTime, JoinedProfileRecord>();
            var notExpiredRecs = new SysSortedList<DateTime, JoinedProfileRecord>();
            JoinedProfileRecord mainCoreRec = null;
            var mainCoreID = VersionData.IsHistoricalVersion ?
                coreTables.ProfileMethods.HistoricalSuiteID : Core.Busi.VelmeRo.InstallDataPlus.GetAppID(coreTables);

            foreach (var interestingRec in allRecs)
            {
                // The main core profile is kept apart from the sorted lists. This lets it be
                // compared against the winner afterwards, even when only it is installed.
                if (interestingRec.InstalledProfile.ID == mainCoreID)
                    mainCoreRec = interestingRec;
                else if (interestingRec.Profile.Application == ApplicationEnum.Ixrerio &&
                         interestingRec.InstalledProfile.IsCurrent)
                {
                    var recsToUse = interestingRec.InstalledProfile.IsExpired ? expiredRecs : notExpiredRecs;
                    // Entries are keyed by expiration date, so a second profile with the same date
                    // is not added. The first one seen for that date is kept.
                    recsToUse.AddIfNotExists(interestingRec.InstalledProfile.ExpirationDate.DateTime, interestingRec);
                }
            }
            
            // return notExpiredRec if there is one, otherwise the last expiredRec.
            if (notExpiredRecs.Count != 0)
            {
                // notExpiredRecs is sorted ascending by expiration date, so index 0 is the profile
                // that expires soonest. The main core profile wins unless this one expires
                // strictly earlier.
                var firstNotExpiredRec = notExpiredRecs.Values[0];
                if (mainCoreRec == null || firstNotExpiredRec.InstalledProfile.ExpirationDate < mainCoreRec.InstalledProfile.ExpirationDate)
                    return firstNotExpiredRec;
            }
            else if (expiredRecs.Count != 0)
            {
                // expiredRecs is sorted ascending by expiration date, so the last entry is the
                // most recently expired profile. Of the expired profiles, it is the one closest to
                // being still valid.
                var lastExpiredRec = expiredRecs.Values[expiredRecs.Count - 1];
                if (mainCoreRec == null || lastExpiredRec.InstalledProfile.ExpirationDate > mainCoreRec.InstalledProfile.ExpirationDate)
                    return lastExpiredRec;
            }
            // This is reached when no Ixrerio profile beats the main core profile, or when there are
            // no Ixrerio profiles. It can return null if the main core profile is not installed.
            return mainCoreRec;
        }

        /// <summary> Sets the expiration label to a message if the Access application is expiring.</summary>
        private void SetExpiration()
        {
            if (Xm8State == null)
                return;

            var joinedRec = GetExpirationRec(Xm8State);

            if (joinedRec == null)
                return;

            var expirationDate = joinedRec.InstalledProfile.ExpirationDate;

            var dtExpire = expirationDate.DateTime;

            // The label is set only when expiry is within 30 days of now or already past. For
            // example, expiry 45 days out leaves the label empty, and expiry 10 days out sets it.
            if (dtExpire > DateTime.Now.AddDays(30))
                return;

            var profileName = string.Empty;
            // The profile name is shown only for non-system Ixrerio profiles. Otherwise the message is
            // built with an empty name.
            if (joinedRec.Profile.Application == ApplicationEnum.Ixrerio && !joinedRec.Profile.IsSystemProfile)
                profileName = Language.GetTranslatedProfileName(joinedRec.Profile.Name ?? string.Empty);

            _labelExpiration.Text = RS.EXP_PROFILE(profileName, expirationDate).Trim();
        }

        #region Caps Lock tool tip stuff

        private void Login_LocationChanged(object sender, EventArgs e)
        {
            // The balloon stays at its screen position, so it is hidden whenever the form moves
            // instead of being left behind.
            _toolTipCapsLock.Hide(this._password);
        }

        private void _password_Enter(object sender, EventArgs e)
        {
            if (IsKeyLocked(Keys.Capital))
            {
                // Toggling Active off and on before showing again restarts the balloon, so it
                // reappears even if it was just shown or hidden.
                _toolTipCapsLock.Active = false;
                _toolTipCapsLock.Show(RS.LOGIN_CAPS_ON, this._password, 10, this._password.Height - 5, 10000);
                _toolTipCapsLock.Active = true;
                _toolTipCapsLock.Show(RS.LOGIN_CAPS_ON, this._password, 10, this._password.Height - 5, 10000);
            }
        }

        private void _password_KeyDown(object sender, [NotNull] KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Capital)
            {
                // Every Caps Lock press first hides the balloon. IsKeyLocked then reports the
                // state after the toggle, and the balloon is reshown only if Caps Lock is now on.
                _toolTipCapsLock.Hide(this._password);
                if (IsKeyLocked(Keys.Capital))
                {
                    _toolTipCapsLock.Active = false;
                    _toolTipCapsLock.Show(RS.LOGIN_CAPS_ON, this._password, 10, this._password.Height - 5, 10000);
                    _toolTipCapsLock.Active = true;
                    _toolTipCapsLock.Show(RS.LOGIN_CAPS_ON, this._password, 10, this._password.Height - 5, 10000);
                }
                else
                {
                    _toolTipCapsLock.Hide(this._password);
                }
            }
            else
            {
                // Any other key dismisses the warning so it does not cover the text being typed.
                _toolTipCapsLock.Hide(this._password);
            }
        }

        private void _password_Leave(object sender, EventArgs e)
        {
            _toolTipCapsLock.Hide(this._password);
        }

        #endregion

        #region Custom Border stuff
        private Point _startPoint;
        private bool _isMoving;
        private int _attempts;

        private void _ok_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.UserID))
            {
                MessageBoxOld.Warning(this, RS.USER_ID_CANNOT_BE_BLANK);
                this._userID.Focus();
                // The form stays open after the warning. DialogResult is reset so a close does not
                // report a result.
                this.DialogResult = DialogResult.None;
                return;
            }

            if (ValidateAll())
            {
                // The ID is stored only after validation succeeds, so a failed attempt never
                // replaces the remembered user.
                Registry.SetRegistryValue("", "LAST_LOGIN", UserID);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // The counter increases only on failed validation; a blank ID is caught earlier
                // and never counts. On the third failure the dialog closes with Cancel.
                if (++_attempts >= 3)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
            }
        }

        private void _pnlBorder_MouseDown(object sender, [NotNull] MouseEventArgs e)
        {
            // The start point is in screen coordinates, so the offset stays correct while the form
            // itself moves under the cursor.
            _startPoint = this._pnlBorder.PointToScreen(e.Location);
            _isMoving = true;
            Cursor.Current = Cursors.SizeAll;
        }

        private void _pnlBorder_MouseMove(object sender, [NotNull] MouseEventArgs e)
        {
            // Both conditions are required, so the form moves only with the left button held after
            // a press on the panel.
            if (_isMoving)
                if (e.Button == MouseButtons.Left)
                {
                    Point current = this._pnlBorder.PointToScreen(e.Location);
                    int dy = _startPoint.Y - current.Y;
                    int dx = _startPoint.X - current.X;
                    this.Location = new Point(Location.X - dx, Location.Y - dy);
                    // The start point is reset on each move, so each step applies only the change
                    // since the previous event. For example, moving the mouse from x 100 to x 103
                    // moves the form 3 pixels right.
                    _startPoint = current;
                }
        }

        private void _pnlBorder_MouseUp(object sender, MouseEventArgs e)
        {
            _isMoving = false;
            Cursor.Current = this.DefaultCursor;
        }
        
        private void _registerLnk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var url = Urls.GetURL(UrlEnum.Xid_Account_Creation, UrlPrefixEnum.HTTPS);
            string errorMsg;
            App.LaunchAppForFile(url, out errorMsg);
        }

        private void _forgotLnk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var url = Urls.GetURL(UrlEnum.Xid_Recovery, UrlPrefixEnum.HTTPS);
            string errorMsg;
            App.LaunchAppForFile(url, out errorMsg);
        }

        /// <summary>Keeps spaces out of the user id.</summary>
        private void _userID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Replacing the character with '\0' keeps a typed space out of the text box. Pasted
            // text is not filtered.
            if (e.KeyChar == ' ') e.KeyChar = '\0';
        }

        private MaskedTextBox _password;
        private TextBox _userID;
        private LinkLabel _forgotLnk;
        private LinkLabel _registerLnk;
        private Label _labelCopyright;
        private Label _labelCopyrightYear;
        private Label _labelExpiration;
        #endregion
    }
}
