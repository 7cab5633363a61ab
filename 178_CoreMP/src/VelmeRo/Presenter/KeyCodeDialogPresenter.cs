/*
 * Runs the install step that asks for a product key and stores it. Initialized sets up the field
 * states and, when IsSetupComplete reports the step already done, validates the key at once
 * through FormExit and closes without user input. Typing into CDKeyText re-runs SetFieldStates,
 * which enables Back and Next only for a 20-character key. Next and Continue both go through
 * FormExit and ValidateAll, which normalises the key, writes it to the INI file and clears the
 * cached company and install types. Back, Cancel and Continue set ReturnState, and FormClosing
 * sets Cancel for a close no button started.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Data.Res;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;

#endregion

namespace Core.MP.VelmeRo.Presenter
{
    public class KeyCodeDialogPresenter : PresenterDialog<KeyCodeDialogModel>
    {        
        #region Readonly & Static Fields

        private readonly ButtonController _backBtn;
        private readonly ButtonController _nextBtn;
        private readonly ButtonController _continueBtn;

        #endregion        

        #region Fields

        /// <summary>
        /// Called from ValidateAll with CoreState.CompanyType after the cached type is cleared;
        /// when left null the call is skipped.
        /// </summary>
        public System.Action<CompanyTypeEnum> AssignCompanyType;

        [NotNull]
        private ButtonListModel _buttonList;

        /// <summary>
        /// Set by Cancel, Back and a closing FormExit so that FormClosing can tell a button close
        /// from any other close.
        /// </summary>
        private bool _userClosing;

        private Visibility _orderLabelVisibility = Visibility.Visible;

        #endregion

        #region Properties

        [NotNull]
        public InstallReturnState ReturnState
        {

            get
            {
                return _model.ReturnState;
            }
            set
            {
                _model.ReturnState = value;
            }            
        }

        public bool UseSetup
        {
            get
            {
                return _model.UseSetup;
            }
            set
            {
                _model.UseSetup = value;
            }
        }

        [NotNull]
        public InstallData InstallData
        {
            get
            {
                return _model.InstallData;
            }
        }

        [NotNull]
        public ICoreState CoreState
        {
            get
            {
                return _model.CoreState;
            }
        }

        [NotNull]
        public string CDKeyText
        {
            get
            {
                return _model.CDKeyText;
            }
            set
            {
                _model.CDKeyText = value;
                OnChange("CDKeyText");
                // Every key change re-evaluates the buttons, including the assignment made in
                // Initialized.
                SetFieldStates();
            }            
        }

        public bool CDKeyEnabled
        {
            get
            {
                return _model.CDKeyEnabled;
            }
            private set
            {
                _model.CDKeyEnabled = value;
                OnChange("CDKeyEnabled");
            }
        }

        public Visibility OrderLabelVisibility
        {
            get
            {
                return _orderLabelVisibility;
            }
            set
            {
                _orderLabelVisibility = value;
                OnChange("OrderLabelVisibility");
            }
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get
            {
                return _buttonList;
            }
            [NotNull]
            set
            {
                _buttonList = value;
                OnChange("ButtonList");
            }
        }

        #endregion

        public KeyCodeDialogPresenter([NotNull] KeyCodeDialogModel model)
            : base(model){
            // Buttons are created in display order Back, Next, Continue, Cancel; Next starts
            // hidden and Cancel is marked as the cancel button.
            _buttonList = new ButtonListModel{ListOrientation = Orientation.Horizontal};
            _buttonList.CreateButton(_backBtn = new ButtonController(true, RS.BACK, BackClick));
            _buttonList.CreateButton(_nextBtn = new ButtonController(true, RS.NEXT, NextClick) { IsVisible = false });
            _buttonList.CreateButton(_continueBtn = new ButtonController(true, "Continue", ContinueClick));
            _buttonList.CreateButton(new ButtonController(true, RS.CANCEL, CancelClick) { IsCancel = true });

            OnChange("ButtonList");
        }            

        public override void Initialized()
        {
            var installData = InstallData;
            if (installData.DisableKeyCode)
            {
                OrderLabelVisibility = Visibility.Collapsed;
                CDKeyEnabled = false;
            }
            if (!BuildType.IsRemodeler(BuildType.Product))
            {
                OrderLabelVisibility = Visibility.Collapsed;
            }

            // SetFieldStates, reached through the CDKeyText assignment below, hides Continue again
            // and shows Next.
            _continueBtn.IsVisible = false;            

            string cdKey;
            // The key is assigned before installCompleted is checked because FormExit validates
            // CDKeyText, not the out value.
            bool installCompleted = IsSetupComplete(out cdKey);
            CDKeyText = cdKey;
            if (installCompleted)
            {
                FormExit();
            }
        }

        /// <summary>
        /// cdKey starts as the stored install key and is replaced only by a non-empty key from
        /// setup. UseSetup is cleared on the first look, so setup is read at most once per true
        /// value; later calls return false unless the key is disabled.
        /// </summary>
        public bool IsSetupComplete([NotNull] out string cdKey)
        {
            cdKey = InstallData.KeyCode;
            if (InstallData.DisableKeyCode)
            {
                return true;
            }
            if (UseSetup)
            {
                UseSetup = false;
                string result;
                string keyValue;
                // Historical versions take the key from InstallData; others load FirstTimeIni and
                // take its CDKey.
                if (VersionData.IsHistoricalVersion)
                {
                    result = InstallData.KeyCode;
                }
                else
                {
                    FirstTimeIni firstTimeIni = new FirstTimeIni();
                    firstTimeIni.Load(out keyValue);
                    result = firstTimeIni.CDKey;
                }

                bool retVal = true;
                if (result.Length == 0)
                {
                    retVal = false;
                }
                else
                {
                    cdKey = result;
                }

                return retVal;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the key passes and both INI writes succeed. close is true
        /// whenever the length and key-change checks pass, even if a write then failed, while
        /// cancel reports a failed write; reason holds the warning text for any false result.
        /// </summary>
        public bool ValidateAll([NotNull] string cdKey, out bool close, out bool cancel, [CanBeNull] out string reason){
            close = false;            
            cancel = false;
            reason = null;
            string oldKeyCode = InstallData.KeyCode;            

            // Example: "12345-67890-ABCDE-1234O" loses its dashes and has the final O mapped to 0,
            // leaving 20 characters that pass the length check. The mapping covers upper-case
            // letters only.
            cdKey = cdKey.Replace("-", "");

            // Correct certain character pairs which are often mis-recorded
            cdKey = cdKey.Replace('O', '0');
            cdKey = cdKey.Replace('L', '1');
            cdKey = cdKey.Replace('I', '1');

            if (cdKey.Length != 20)
            {
                reason = RS.XNET_BAD_CD_KEY(cdKey);
                return false;
            }

            // The comparison ignores case. A different key is refused once Config exists and a key
            // was already stored; otherwise it replaces InstallData.KeyCode.
            if (String.Compare(oldKeyCode, cdKey, true) != 0)
            {
                if (CoreState.CoreTables.Config.Exists() && oldKeyCode.Length > 0)
                {
                    reason = RS.ERR_23007;
                    return false;
                }
                InstallData.KeyCode = cdKey;
            }

            IIniFile iniFile = CoreState.CoreTables.IniFile;
            // A failed write sets cancel but does not return, so the company type, the Connect
            // entry and the install type are still processed.
            if (!iniFile.AddOrUpdate(null, "xcentral.ini", "User", "CD Key", cdKey))
            {
                reason = RS.ERR_44019;
                cancel = true;
            }
            CoreState.ClearCompanyType();
            if (AssignCompanyType != null)
            {
                AssignCompanyType(CoreState.CompanyType);
            }

            if (!iniFile.AddOrUpdate(null, "xcentral.ini", "User", "Connect", "Velmero"))
            {
                reason = RS.ERR_44019;
                cancel = true;
            }
            CoreState.ClearInstallType();
            close = true;
            return !cancel;
        }

        private void FormExit()
        {
            string reason;
            bool close;
            bool cancel;

            //Validate Input value
            if (!ValidateAll(CDKeyText, out close, out cancel, out reason))
            {
                SendWarning(reason);
                if (cancel)
                {
                    DialogResult = null;
                }
                else
                {
                    CDKeyText = InstallData.KeyCode;
                }
            }

            if (close)
            {
                _userClosing = true;
                CloseWindow();
            }          
        }

        private void SetFieldStates()
        {
            string kc = CDKeyText;
            // The same 20-character rule as ValidateAll, counted after removing dashes and
            // surrounding whitespace; Back and Next are enabled or disabled together.
            kc = kc.Replace("-", "").Trim();
            if (kc.Length == 20)
            {
                _backBtn.IsEnabled = true;
                _nextBtn.IsEnabled = true;
            }
            else
            {
                _backBtn.IsEnabled = false;
                _nextBtn.IsEnabled = false;
            }

            // Whatever the key, Back and Continue end hidden and Next shown.
            _backBtn.IsVisible = false;
            _nextBtn.IsVisible = true;
            _continueBtn.IsVisible = false;
            OnChange("ButtonList");
        }

        private void CancelClick(){
            ReturnState = InstallReturnState.Cancel;
            _userClosing = true;
            CloseWindow();
        }

        private void BackClick()
        {
            ReturnState = InstallReturnState.Back;
            _userClosing = true;
            CloseWindow();
        }

        private void ContinueClick()
        {
            // Continue records its state before validating; Next leaves ReturnState as it was.
            ReturnState = InstallReturnState.Continue;
            FormExit();
        }

        private void NextClick(){
            FormExit();
        }

        /// <summary>
        /// A close that no button started leaves the install return state at Cancel.
        /// </summary>
        public void FormClosing()
        {
            if (!_userClosing)
            {
                ReturnState = InstallReturnState.Cancel;
            }
        }
    }
}
