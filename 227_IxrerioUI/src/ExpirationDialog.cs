/*
 * A modal warning form that tells the user an application or profile is expiring or has expired,
 * and lets them connect, install new profiles, open the version manager or put the reminder off.
 * The caller must call the public Initialize before showing the form, because the Load handler
 * reads the expiry date, flags and profile code that it stores. On Load, a postponement date
 * stored in the registry is checked first. If that date has not been reached, the form cancels
 * itself unseen; otherwise the private Initialize fills in the texts. The Connect and Cancel
 * buttons write or delete the postponement, while Install only raises a flag that the caller reads
 * after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.UI;
using Core.UI.XactNet;
using Ixrerio.Busi.DataTransfer;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.Low;
using Core.Interface.ITables;

namespace Ixrerio.UI
{
    public class ExpirationDialog : Xm8Form
    {
        #region constructor

        public ExpirationDialog()
        {
            InitializeComponent();

            // Handle the localization, as the last possible step.
            base.ReplaceLanguage();
        }

        #endregion constructor

        #region public interfaces

        /// <summary>
        /// Stores the state that the Load handler uses later, and hides the Install button and the
        /// version manager link when their features are not available.
        /// </summary>
        public void Initialize(DateTime expires, bool noXm8Profiles,
                                string profileCode, IXm8State xm8State, 
                                XfrDelegates xfrDelegates)
        {
            base.Initialize(xm8State);
            _profileCode = profileCode;
            _expires = expires;
            _noXm8Profiles = noXm8Profiles;
            _xfrDelegates = xfrDelegates;

            if (!Xm8State.IsAvailable(AvailableEnum.FeatureVersionManager))
            {
                _buttonInstall.Visible = false;
            }

            if (!Xm8State.IsAvailable(AvailableEnum.ProfileVersionManager))
            {
                _linkLabelVersionManager.Visible = false;
            }
        }

        #endregion public interfaces

        #region private members

        /// <summary>
        /// Used both as the length of a postponement in days and as the minimum number of days left
        /// before a postponement can be offered.
        /// </summary>
        private const int _reminderDelay = 7;
        private DateTime _expires;
        private bool _noXm8Profiles;
        private string _profileCode;
        /// <summary>
        /// Set only by the Install button and exposed through IsInstallNewProfiles.
        /// </summary>
        private bool _installNewProfiles;
        private XfrDelegates _xfrDelegates;
        private Button _buttonConnectNow;
        private Button _buttonCancel;
        private CheckBox _checkBoxDontRemind;
        private Label _labelMessage;
        private LinkLabel _linkLabelVersionManager;
        private System.Windows.Forms.Button _buttonInstall;
        private GroupBox _groupBoxInfo;
        private GroupBox _groupBoxSales;
        private Label _labelAddr;
        private Label _labelCDKey;
        private Label _labelAddrPrompt;
        private Label _labelCDKeyPrompt;

        private RichTextBox _richTextBoxSales;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Fills in every visible text. It runs from the Load handler only after NeedsReminded
        /// agrees, so a postponed dialog never reaches this code.
        /// </summary>
        private void Initialize()
        {
            string appString = ApplicationData.GetApplicationForDisplay();

            if (appString.Length == 0)
            {
                appString = "Application";
            }

            Text = appString;

            // Floor rounds partial days down. For example, 3.6 days left gives 3, 0.4 gives 0 and
            // an expiry 0.2 days ago gives -1. Zero or less selects the expired wording below.
            int daysLeft = Convert.ToInt32(Math.Floor(_expires.Subtract(DateTime.Now).TotalDays));

            string renewURL = Urls.GetRenewURL(Core.Busi.VelmeRo.VelmeRoUtils.GetKeyCode(Xm8State.CoreTables),
                    Xm8State.InstanceProduct);

            string msg;
            string profile;

            // A missing profile outranks everything else: when this flag is set, the profile code
            // and the days left are not consulted for the message.
            if (_noXm8Profiles)
            {
                msg = RS.PERIODIC_CONNECTION_WARNING_NEED_TO_CONNECT(appString);
                _labelMessage.Text = msg;
                _richTextBoxSales.Text = RS.SUBSCRIPTION_HAS_MOST_LIKELY_EXPIRED(appString,
                    renewURL, ApplicationData.SalesPhoneNumber);
            }
            else if (!string.IsNullOrEmpty(_profileCode))
            {
                profile = CoreState.CoreTables.ProfileMethods.GetProfileName(_profileCode);

                if (daysLeft > 0)
                {
                    msg = RS.PROFILE_WILL_EXPIRE(profile, daysLeft);
                    // Tack the extra message onto the end of the original
                    msg = msg + " " + RS.CONNECTING_WILL_EXTEND_THIS;
                    _labelMessage.Text = msg;
                    _richTextBoxSales.Text = RS.CONTACT_SALES_FOR_FURTHER_ASSISTANCE(ApplicationData.SalesPhoneNumber,
                    renewURL);
                }
                else
                {
                    msg = RS.CONTINUE_USING_PROFILE_BY_ESTABLISHING_CONNECTION(profile);
                    _labelMessage.Text = msg;
                    _richTextBoxSales.Text = RS.SUBSCRIPTION_HAS_MOST_LIKELY_EXPIRED(appString,
                        renewURL, ApplicationData.SalesPhoneNumber);
                }
            }
            else
            {
                if (daysLeft > 0)
                {
                    msg = RS.APPLICATION_WILL_EXPIRE(appString, daysLeft);
                    // Tack the extra message onto the end of the original
                    msg = msg + " " + RS.CONNECTING_WILL_EXTEND_THIS;
                    _labelMessage.Text = msg;
                    _richTextBoxSales.Text = RS.CONTACT_SALES_FOR_FURTHER_ASSISTANCE(ApplicationData.SalesPhoneNumber,
                    renewURL);
                }
                else
                {
                    msg = RS.PERIODIC_CONNECTION_WARNING_NEED_TO_CONNECT(appString);
                    _labelMessage.Text = msg;
                    _richTextBoxSales.Text = RS.SUBSCRIPTION_HAS_MOST_LIKELY_EXPIRED(appString,
                        renewURL, ApplicationData.SalesPhoneNumber);
                }
            }

            _labelCDKey.Text = FormattedCDKey;

            bool temp;
            // The out flag marks the address as temporary, and the localized word is appended in
            // brackets after it.
            _labelAddr.Text = IniFileRecord.GetXactNetAddress(CoreState.CoreTables, out temp);
            // Guards against a null address before the append on the next line.
            if (_labelAddr.Text == null) { _labelAddr.Text = string.Empty; }
            if (temp) { _labelAddr.Text += string.Format(" ({0})", RS.TEMPORARY); }

            // Temporarily disable Remind Me Later if we cannot let it stay
            // past the 1 week lockout.
            if (daysLeft < _reminderDelay)
            {
                _checkBoxDontRemind.Enabled = false;
            }
            _checkBoxDontRemind.Text = Ixrerio.Data.Res.RS.DONT_REMIND_FOR_A_WEEK;

            // Connect starts enabled because the checkbox is unchecked by default.
            SetButtonStates();
        }

        private void SetButtonStates()
        {
            // While the user is postponing, Connect is greyed out, so Connect always runs with the
            // box unchecked.
            _buttonConnectNow.Enabled = !_checkBoxDontRemind.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-built layout. It also wires the Load handler and every control event, and sets
        /// placeholder texts that the private Initialize overwrites.
        /// </summary>
        private void InitializeComponent()
        {
            this._groupBoxSales = new System.Windows.Forms.GroupBox();
            this._richTextBoxSales = new System.Windows.Forms.RichTextBox();
            this._labelAddr = new System.Windows.Forms.Label();
            this._labelCDKey = new System.Windows.Forms.Label();
            this._labelAddrPrompt = new System.Windows.Forms.Label();
            this._labelCDKeyPrompt = new System.Windows.Forms.Label();
            this._groupBoxInfo = new System.Windows.Forms.GroupBox();
            this._labelMessage = new System.Windows.Forms.Label();
            this._buttonInstall = new System.Windows.Forms.Button();
            this._linkLabelVersionManager = new System.Windows.Forms.LinkLabel();
            this._checkBoxDontRemind = new System.Windows.Forms.CheckBox();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonConnectNow = new System.Windows.Forms.Button();
            this._groupBoxSales.SuspendLayout();
            this._groupBoxInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBoxSales
            // 
            this._groupBoxSales.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxSales.Controls.Add(this._richTextBoxSales);
            this._groupBoxSales.Controls.Add(this._labelAddr);
            this._groupBoxSales.Controls.Add(this._labelCDKey);
            this._groupBoxSales.Controls.Add(this._labelAddrPrompt);
            this._groupBoxSales.Controls.Add(this._labelCDKeyPrompt);
            this._groupBoxSales.Location = new System.Drawing.Point(9, 94);
            this._groupBoxSales.Name = "_groupBoxSales";
            this._groupBoxSales.Size = new System.Drawing.Size(627, 139);
            this._groupBoxSales.TabIndex = 1;
            this._groupBoxSales.TabStop = false;
            this._groupBoxSales.Text = "Sales";
            // 
            // _richTextBoxSales
            // 
            this._richTextBoxSales.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._richTextBoxSales.BackColor = System.Drawing.SystemColors.Control;
            this._richTextBoxSales.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._richTextBoxSales.Location = new System.Drawing.Point(6, 16);
            this._richTextBoxSales.Name = "_richTextBoxSales";
            this._richTextBoxSales.ReadOnly = true;
            this._richTextBoxSales.Size = new System.Drawing.Size(615, 47);
            this._richTextBoxSales.TabIndex = 0;
            this._richTextBoxSales.Text = "If you are not able to access the desired profiles.  Please contact Fendanex Sale" +
                "s at {0}.";
            this._richTextBoxSales.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this._richTextBoxSales_LinkClicked);
            // 
            // _labelAddr
            // 
            this._labelAddr.AutoSize = true;
            this._labelAddr.Location = new System.Drawing.Point(150, 92);
            this._labelAddr.Name = "_labelAddr";
            this._labelAddr.Size = new System.Drawing.Size(56, 13);
            this._labelAddr.TabIndex = 4;
            this._labelAddr.Text = "<address>";
            // 
            // _labelCDKey
            // 
            this._labelCDKey.Location = new System.Drawing.Point(150, 73);
            this._labelCDKey.Name = "_labelCDKey";
            this._labelCDKey.Size = new System.Drawing.Size(176, 13);
            this._labelCDKey.TabIndex = 2;
            this._labelCDKey.Text = "XXXX-XXXX-XXXX-XXXX";
            // 
            // _labelAddrPrompt
            // 
            this._labelAddrPrompt.Location = new System.Drawing.Point(31, 92);
            this._labelAddrPrompt.Name = "_labelAddrPrompt";
            this._labelAddrPrompt.Size = new System.Drawing.Size(113, 13);
            this._labelAddrPrompt.TabIndex = 3;
            this._labelAddrPrompt.Text = "XactNet Address:";
            // 
            // _labelCDKeyPrompt
            // 
            this._labelCDKeyPrompt.Location = new System.Drawing.Point(31, 73);
            this._labelCDKeyPrompt.Name = "_labelCDKeyPrompt";
            this._labelCDKeyPrompt.Size = new System.Drawing.Size(113, 13);
            this._labelCDKeyPrompt.TabIndex = 1;
            this._labelCDKeyPrompt.Text = "Product Key Code:";
            // 
            // _groupBoxInfo
            // 
            this._groupBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxInfo.Controls.Add(this._labelMessage);
            this._groupBoxInfo.Location = new System.Drawing.Point(9, 3);
            this._groupBoxInfo.Name = "_groupBoxInfo";
            this._groupBoxInfo.Size = new System.Drawing.Size(627, 85);
            this._groupBoxInfo.TabIndex = 0;
            this._groupBoxInfo.TabStop = false;
            this._groupBoxInfo.Text = "Information";
            // 
            // _labelMessage
            // 
            this._labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._labelMessage.Location = new System.Drawing.Point(6, 16);
            this._labelMessage.Name = "_labelMessage";
            this._labelMessage.Size = new System.Drawing.Size(615, 62);
            this._labelMessage.TabIndex = 0;
            // 
            // _buttonInstall
            // 
            this._buttonInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonInstall.Location = new System.Drawing.Point(308, 260);
            this._buttonInstall.Name = "_buttonInstall";
            this._buttonInstall.Size = new System.Drawing.Size(135, 23);
            this._buttonInstall.TabIndex = 4;
            this._buttonInstall.Text = "&Install New Profiles";
            this._buttonInstall.Click += new System.EventHandler(this._buttonInstall_Click);
            // 
            // _linkLabelVersionManager
            // 
            this._linkLabelVersionManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._linkLabelVersionManager.Location = new System.Drawing.Point(464, 235);
            this._linkLabelVersionManager.Name = "_linkLabelVersionManager";
            this._linkLabelVersionManager.Size = new System.Drawing.Size(172, 23);
            this._linkLabelVersionManager.TabIndex = 3;
            this._linkLabelVersionManager.TabStop = true;
            this._linkLabelVersionManager.Text = "View Profile Version Manager";
            this._linkLabelVersionManager.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._linkLabelVersionManager.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabelVersionManager_LinkClicked_1);
            // 
            // _checkBoxDontRemind
            // 
            this._checkBoxDontRemind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._checkBoxDontRemind.Location = new System.Drawing.Point(12, 235);
            this._checkBoxDontRemind.Name = "_checkBoxDontRemind";
            this._checkBoxDontRemind.Size = new System.Drawing.Size(446, 24);
            this._checkBoxDontRemind.TabIndex = 2;
            this._checkBoxDontRemind.Text = "&Don\'t remind me again for one week";
            this._checkBoxDontRemind.CheckedChanged += new System.EventHandler(this._checkBoxDontRemind_CheckedChanged);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Location = new System.Drawing.Point(559, 260);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 6;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _buttonConnectNow
            // 
            this._buttonConnectNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonConnectNow.Location = new System.Drawing.Point(449, 260);
            this._buttonConnectNow.Name = "_buttonConnectNow";
            this._buttonConnectNow.Size = new System.Drawing.Size(104, 23);
            this._buttonConnectNow.TabIndex = 5;
            this._buttonConnectNow.Text = "&Connect Now";
            this._buttonConnectNow.Click += new System.EventHandler(this._buttonConnect_Click);
            // 
            // ExpirationDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(648, 292);
            this.ControlBox = false;
            this.Controls.Add(this._groupBoxSales);
            this.Controls.Add(this._groupBoxInfo);
            this.Controls.Add(this._buttonInstall);
            this.Controls.Add(this._linkLabelVersionManager);
            this.Controls.Add(this._checkBoxDontRemind);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonConnectNow);
            this.MinimumSize = new System.Drawing.Size(354, 257);
            this.Name = "ExpirationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Application Expiration";
            this.Load += new System.EventHandler(this.ExpirationDialog_Load);
            this._groupBoxSales.ResumeLayout(false);
            this._groupBoxSales.PerformLayout();
            this._groupBoxInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private string FormattedCDKey
        {
            get
            {
                return IniFileRecord.FormatCDKey(IniFileRecord.GetCDKey(CoreState.CoreTables));
            }
        }

        /// <summary>
        /// Gives each application its own registry location for postponements.
        /// </summary>
        private string RegistryPath
        {
            get
            {
                return string.Format("Reminders\\Expiration\\{0}", ApplicationData.ApplicationToID(CoreState.Application));
            }
        }

        /// <summary>
        /// The profile code is the value name, so each profile keeps its own postponement date. A
        /// null code makes SetReminder skip the write or delete.
        /// </summary>
        private string RegistryKey
        {
            get
            {
                return _profileCode;
            }
        }

        /// <summary>
        /// Read by the caller after ShowDialog returns OK, to tell the Install choice apart from
        /// Connect.
        /// </summary>
        public bool IsInstallNewProfiles
        {
            get
            {
                return _installNewProfiles;
            }
        }
        #endregion private members

        #region private methods

        /// <summary>
        /// Returns true unless a reminder date stored for this profile has not
        /// been reached yet.
        /// </summary>
        private bool NeedsReminded()
        {
            // A missing value or text that cannot be parsed falls through to true, so the dialog
            // is shown.
            string val = Registry.GetRegistryValue(RegistryPath, RegistryKey);

            DateTime date;
            if (DateTime.TryParse(val, out date)) // There is a valid date value
            {
                // The date is stored without a time, so it parses as midnight. A postponement made
                // at 15:00 therefore expires at the start of its seventh day, not at 15:00.
                return (date <= DateTime.Now);
            }

            return true;
        }

        /// <summary>
        /// A true argument stores today plus seven days as a short date string. A false one deletes
        /// the stored date so the next check shows the dialog again.
        /// </summary>
        private void SetReminder(bool delayed)
        {
            try
            {
                if (delayed)
                {
                    // Suppressed until later
                    DateTime newDate = DateTime.Now.AddDays(_reminderDelay);
                    if (RegistryKey != null)
                    {
                        Registry.SetRegistryValue(RegistryPath, RegistryKey, newDate.ToShortDateString());
                    }
                }
                else 
                    // Enforced
                    if (RegistryKey != null)
                    {
                        Registry.DeleteRegistryValue(RegistryPath, RegistryKey);
                    }

            }
            catch { }
        }

        #endregion private methods

        #region event handling

        private void ExpirationDialog_Load(object sender, EventArgs e)
        {
            // Closing during Load ends ShowDialog with Cancel before the user sees any content.
            if (!NeedsReminded())
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            Initialize();
        }

        /// <summary>
        /// Reconciles profile versions through the version manager, passing along the shared
        /// transfer delegates.
        /// </summary>
        private void _linkLabelVersionManager_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProfileVersionManager form = new ProfileVersionManager(Xm8State, null, _xfrDelegates);
            string message;
            bool result = form.Load(CoreState, out message);

            if (result)
            {
                result = form.ReconcileProfileVersions(true, out message, false, false);

                // If profiles could not be reconciled due to a shutdown
                // close this dialog also. if someone uses other settings 
                // client more than likely information will still get there.
                if (null != _xfrDelegates)
                {
                    // While a shutdown is already under way the dialog is left open with no
                    // message.
                    if (_xfrDelegates.ShuttingDown) { return; }

                    // A shutdown reported by the connection results cancels this dialog as well.
                    if (_xfrDelegates.ConnectionResults.ShutdownInfo.Shutdown)
                    {
                        DialogResult = DialogResult.Cancel;
                        Close();
                        return;
                    }
                }
            }

            // When a license is latched and the database is at 100%, the Profile Version
            // Manager fails to initialize, so no warning is displayed for the user.
            if (!result && !string.IsNullOrEmpty(message))
            {
                // Reached either when loading fails or when reconciling fails, and only when a
                // reason was returned.
                MessageBoxOld.InfoNoParent(string.Format("{0}\n\n{1}", Ixrerio.Data.Res.RS.COULD_NOT_MOVE_PROFILE_DATA, message));
            }
        }

        private void _buttonConnect_Click(object sender, EventArgs e)
        {
            // Enabled only when at least seven days are left. Since Connect is disabled while the
            // box is checked, this passes false and clears any stored postponement.
            if (_checkBoxDontRemind.Enabled)
            {
                // Initiating xactnet, so we don't want to keep bugging.
                SetReminder(_checkBoxDontRemind.Checked);
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void _buttonInstall_Click(object sender, EventArgs e)
        {
            // Install leaves the reminder setting unchanged, unlike the Connect and Cancel
            // buttons.
            _installNewProfiles = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            if (_checkBoxDontRemind.Enabled)
            {
                // A checked box stores a postponement and an unchecked one clears it, so
                // cancelling without checking shows the dialog again next time.
                SetReminder(_checkBoxDontRemind.Checked);
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _checkBoxDontRemind_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonStates();
        }

        private void _richTextBoxSales_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Hands the clicked link text from the sales text to the shell to open.
            System.Diagnostics.Process.Start(e.LinkText);
        }

        #endregion event handling
    }
}
