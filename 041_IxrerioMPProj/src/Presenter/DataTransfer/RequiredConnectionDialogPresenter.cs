using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Enums;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using System.Windows.Controls;
using Core.Busi.VelmeRo;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    /// <summary>
    /// Dialog shown when a connection is needed for licenses, address or registration problems; the
    /// style picks the title and instructions, and the outcome is reported through DialogResult.
    /// </summary>
    public class RequiredConnectionDialogPresenter : PresenterDialog<RequiredConnectionDialogModel>
    {
        #region Publics

        #region Globals

        /// <summary>
        /// A delegate that shows the latch transaction client
        /// </summary>
        public static Func<ICoreState, ConnectionResults, bool> ShowStandardClient = null;

        /// <summary>
        /// A delegate that determines if the SO results are shutting down
        /// </summary>
        public Func<SmartObjectResults, bool> CheckForShutDown = null;

        /// <summary>
        /// A delegate that performs an XactNetConnectRegister
        /// </summary>
        public Func<XfrDelegates, bool> DoXactNetConnectRegister = null;

        /// <summary>
        /// A delegate that gets the inventory
        /// </summary>
        public Action<ConnectionResults> DoGetInst = null;

        /// <summary>
        /// A delegate that hides the parent window
        /// </summary>
        public Action Hide = null;

        /// <summary>
        /// A delegate that shows the parent window
        /// </summary>
        public Action Show = null;

        #endregion

        #region Model Properties

        #region XM8State
        /// <summary>
        /// The current configuration
        /// </summary>
        [NotNull]
        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }
        #endregion

        #region CoreState
        /// <summary>
        /// The current configuration
        /// </summary>
        [NotNull]
        public ICoreState CoreState
        {
            get { return _model.CoreState; }
        }
        #endregion

        #region XnetConnectResults
        /// <summary>
        /// The current results
        /// </summary>
        [NotNull]
        public XnetConnectResults XnetConnectResults
        {
            get { return _model.XnetConnectResults; }
        }
        #endregion

        #region Connection Style
        /// <summary>
        /// The current reason for why the connection window is being shown
        /// </summary>
        public RequiredConnectionStyleEnum Style
        {
            get { return _model.Style; }
            set { _model.Style = value; }
        }
        #endregion

        #region Buttons

        #region RegisterVisible
        /// <summary>
        /// Whether the register button is visible
        /// </summary>
        internal bool RegisterVisible
        {
            get { return _model.RegisterVisible; }
            set
            {
                _model.RegisterVisible = value;
                // The controller's visibility is set along with the model flag, and ButtonList is
                // raised so the view redraws the buttons.
                _registerButton.IsVisible = value;
                OnChange("ButtonList");
            }
        }
        #endregion

        #region AddLicensesVisible
        /// <summary>
        /// Whether the add licenses button is visible
        /// </summary>
        internal bool AddLicensesVisible
        {
            get { return _model.AddLicensesVisible; }
            set
            {
                _model.AddLicensesVisible = value;
                _addLicensesButton.IsVisible = value;
                OnChange("ButtonList");
            }
        }
        #endregion

        #endregion

        #region Front-End Text

        #region WindowTitle
        /// <summary>
        /// The current window title on the connection window
        /// </summary>
        [NotNull]
        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            set
            {
                _model.WindowTitle = value;
                OnChange("WindowTitle");
            }
        }
        #endregion

        #region Instructions
        /// <summary>
        /// The current window instructions on the connection window
        /// </summary>
        [NotNull]
        public string Instructions
        {
            get { return _model.Instructions; }
            set
            {
                _model.Instructions = value;
                OnChange("Instructions");
            }
        }
        #endregion

        #region CDKeyText
        /// <summary>
        /// The current CD key to display on the connection window
        /// </summary>
        [NotNull]
        public string CDKeyText
        {
            get { return _model.CDKeyText; }
            set
            {
                _model.CDKeyText = value;
                OnChange("CDKeyText");
            }
        }
        #endregion

        #region VersionText
        /// <summary>
        /// The current version to display on the connection window
        /// </summary>
        [NotNull]
        public string VersionText
        {
            get { return _model.VersionText; }
            set
            {
                _model.VersionText = value;
                OnChange("VersionText");
            }
        }
        #endregion

        #region XactNetAddressText
        /// <summary>
        /// The current Xactnet address to display on the connection window
        /// </summary>
        [NotNull]
        public string XactNetAddressText
        {
            get { return _model.XactNetAddressText; }
            set
            {
                _model.XactNetAddressText = value;
                OnChange("XactNetAddressText");
            }
        }
        #endregion

        #endregion

        #region ButtonList
        /// <summary>
        /// The visual button list on the connection window
        /// </summary>
        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            set
            {
                _buttonList = value;
                OnChange("ButtonList");
            }
        }
        #endregion

        #endregion

        #endregion

        #region Privates

        /// <summary>
        /// The current window's visual button list
        /// </summary>
        [NotNull]
        private ButtonListModel _buttonList;

        /// <summary>
        /// The visual register button on the current window
        /// </summary>
        [NotNull]
        readonly ButtonController _registerButton;

        /// <summary>
        /// The visual add licenses button on the current window
        /// </summary>
        [NotNull]
        readonly ButtonController _addLicensesButton;

        #endregion

        #region Constructor

        /// <summary>
        /// The Required Connection Dialog Presenter constructor
        /// </summary>
        /// <param name="model">The Required Connection Dialog Model</param>
        public RequiredConnectionDialogPresenter([NotNull] RequiredConnectionDialogModel model)
            :base(model)
        {
            _buttonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };


            // The controllers are created from the model flags as they stand now; Initialized
            // later sets them through ShowButtons.
            _buttonList.CreateButton(_registerButton = new ButtonController(RegisterVisible, "Register", RegisterClick));
            _buttonList.CreateButton(_addLicensesButton = new ButtonController(AddLicensesVisible, "Add Licenses", AddLicensesClick));
            _buttonList.CreateButton(new ButtonController(true, "Connect", ConnectClick));

            OnChange("ButtonList");
        }
        #endregion

        #region Methods

        #region Initialized
        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialized()
        {
            // Register starts hidden; Add Licenses shows only for the no-licenses style. The
            // Ctrl+F11/F12 handler can reveal both.
            ShowButtons(false, Style == RequiredConnectionStyleEnum.NoLicenses);

            Reset();
        }
        #endregion

        #region ShowButtons

        /// <summary>
        /// Set the visibility of our visual buttons
        /// </summary>
        /// <param name="showRegister">Whether to show the register button</param>
        /// <param name="showAddLicenses">Whether to show the licenses button</param>
        internal void ShowButtons(bool showRegister, bool showAddLicenses)
        {
            RegisterVisible = showRegister;
            AddLicensesVisible = showAddLicenses;
        }

        #endregion

        #region Reset

        /// <summary>
        /// Reset our fields to their default values
        /// </summary>
        internal void Reset()
        {
            #region Config Fields

            // With no CD key stored, a run of X characters is formatted in its place.
            CDKeyText = IniFileRecord.FormatCDKey(IniFileRecord.GetCDKey(Xm8State.CoreTables) ?? "XXXXXXXXXXXXXXXX");
            VersionText = string.Format("{0} {1}", RS.ABOUT_DIALOG_VERSION, ProfileVersionData.GetNewFullVersionText(Xm8State, true));

            bool temporary;
            string address = IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out temporary);

            // A single ampersand in WPF label text marks an access key, so it is doubled to show
            // the address as written.
            XactNetAddressText = address.Replace(@"&", @"&&") ?? String.Empty;
            if (temporary)
            {
                // Adds a suffix when the address lookup reports it as temporary.
                XactNetAddressText = XactNetAddressText + String.Format(@" ({0})", RS.TEMPORARY);
            }

            #endregion

            #region Instruction Text

            switch (Style)
            {
                case RequiredConnectionStyleEnum.DisabledAddressManual:
                    WindowTitle = RS.DISABLED_ADDRESS_TITLE;
                    Instructions = RS.DISABLED_ADDRESS_MANUAL_NEED_TO_CONNECT;
                    break;
                case RequiredConnectionStyleEnum.DisabledAddressAuto:
                    WindowTitle = RS.DISABLED_ADDRESS_TITLE;
                    Instructions = RS.DISABLED_ADDRESS_AUTO_NEED_TO_CONNECT(ApplicationData.SupportPhoneNumber);
                    break;
                case RequiredConnectionStyleEnum.NoLicenses:
                    WindowTitle = RS.NO_LICENSES_TITLE;
                    Instructions = RS.NO_LICENSES_NEED_TO_CONNECT;
                    break;
                case RequiredConnectionStyleEnum.InvalidAddressMoved:
                    WindowTitle = RS.ADDRESS_MOVED_TITLE;
                    Instructions = RS.ADDRESS_MOVED_NEED_TO_CONNECT;
                    break;
                case RequiredConnectionStyleEnum.InvalidAddress:
                    WindowTitle = RS.INVALID_ADDRESS_TITLE;
                    Instructions = RS.INVALID_ADDRESS_NEED_TO_CONNECT;
                    break;
                default:
                    WindowTitle = RS.PERIODIC_CONNECTION_WARNING_TITLE;
                    Instructions = RS.PERIODIC_CONNECTION_WARNING_NEED_TO_CONNECT(ApplicationData.GetApplicationForDisplay());
                    break;
            }

            #endregion
        }

        #endregion

        #region SaveResultsAndCloseWindow

        /// <summary>
        /// A method to save the window's DialogResult and close the current window
        /// </summary>
        /// <param name="result">The current result option</param>
        /// <param name="soResults">The results to the choice of option</param>
        internal void SaveResultsAndCloseWindow(bool result, [NotNull]SmartObjectResults soResults)
        {
            // A shutdown reported by the results, or decided by CheckForShutDown, closes with a
            // false result before any license checks run.
            if (soResults.ShuttingDown)
            {
                DialogResult = false;

                CloseWindow();
            }
            else if (CheckForShutDown != null && CheckForShutDown(soResults))
            {
                DialogResult = false;

                CloseWindow();
            }
            else
            {
                if (result)
                {
                    // Checks run in order and stop at the first failure: no licenses, then address
                    // error, then required periodic connection. Style records the first failure so
                    // Reset shows the matching text.
                    bool okayResult = true;

                    ConfigDoc configDoc;
                    // If no config can be read, a new default ConfigDoc is checked in its place.
                    if (!CoreState.CoreTables.Config.Get(out configDoc))
                        configDoc = new ConfigDoc();

                    if (configDoc.GetLoginLicenses().IsZero)
                    {
                        okayResult = false;
                        Style = RequiredConnectionStyleEnum.NoLicenses;
                    }
                    if (okayResult && configDoc.XactNetAddressError != 0)
                    {
                        okayResult = false;
                        Style = XactNetAddressStateToRequiredConnectionStyle(configDoc.XactNetAddressError);
                    }
                    if (okayResult && configDoc.ConnectionRequired)
                    {
                        okayResult = false;
                        Style = RequiredConnectionStyleEnum.PeriodicConnection;
                    }

                    if (okayResult)
                    {
                        DialogResult = true;

                        CloseWindow();
                        return;
                    }
                }

                // Reached when the connection failed or a check failed; the window stays open,
                // Register is shown, and the text is rebuilt for the new style.
                SendWarning(RS.CONNECTING_DIDNT_RESOLVE_ISSUE);

                ShowButtons(true, Style == RequiredConnectionStyleEnum.NoLicenses);

                Reset();

                // Brings the window back, since it was hidden before the connect or register
                // attempt.
                if (Show != null)
                    Show();
            }
        }

        #endregion

        #region DoLatchAPI

        /// <summary>
        /// A method to send data via Ixrerio to Latch
        /// </summary>
        /// <param name="xm8State">The current Xm8State</param>
        /// <param name="connectionResults">The current connection results</param>
        /// <returns></returns>
        public static bool DoLatchProtocol([NotNull]ICoreState xm8State, [CanBeNull] ConnectionResults connectionResults)
        {
            // ShutdownForDisabledAddress is turned off for the client call and restored in
            // finally, so the caller's value survives even if the client throws.
            bool oldShutDown = false;
            if (connectionResults != null)
            {
                oldShutDown = connectionResults.ShutdownForDisabledAddress;
                connectionResults.ShutdownForDisabledAddress = false;
            }
            try
            {
                // With no client delegate assigned this returns false, which counts as a failed
                // connection.
                return ShowStandardClient != null && ShowStandardClient(xm8State, connectionResults);
            }
            finally 
            {
                if (connectionResults != null)
                {
                    connectionResults.ShutdownForDisabledAddress = oldShutDown;
                }
            }
        }

        #endregion

        #region ButtonScommands Methods

        #region DoConnect
        /// <summary>
        /// A method that performs the connect operation after the connect button is clicked
        /// </summary>
        internal void DoConnect()
        {
            if (Hide != null)
                Hide();

            bool result = DoLatchProtocol(Xm8State, XnetConnectResults.ConnectionResults);

            SaveResultsAndCloseWindow(result, XnetConnectResults.SOResults);
        }
        #endregion

        #region DoRegister
        /// <summary>
        /// A method that performs the DoRegister operation after the register button is clicked
        /// </summary>
        /// <param name="closeWindow">Whether to close the window</param>
        /// <returns>If the XactNetConnectRegister was performed</returns>
        internal bool DoRegister(bool closeWindow)
        {
            ConnectionResults connectionResults = XnetConnectResults.ConnectionResults;

            #region InitiateRegistration if Necessary

            if (Hide != null)
                Hide();

            // Same save, clear and restore of the shutdown flag as in DoLatchProtocol, around the
            // register call.
            bool oldShutDown = connectionResults.ShutdownForDisabledAddress;
            connectionResults.ShutdownForDisabledAddress = false;

            bool success = false;
            try
            {
                if (DoXactNetConnectRegister != null)
                    success = DoXactNetConnectRegister(XnetConnectResults.XfrDelegates);
            }
            finally
            {
                connectionResults.ShutdownForDisabledAddress = oldShutDown;
            }
            // ConnectClick passes false so that after registering, the connect step still runs
            // before any results are saved.
            if (closeWindow)
                SaveResultsAndCloseWindow(success, XnetConnectResults.SOResults);

            #endregion

            return success;
        }
        #endregion

        #region DoAddLicenses
        /// <summary>
        /// A method that performs the get inventory operation after the add license button is clicked
        /// </summary>
        internal void AddLicensesClick()
        {
            if(DoGetInst != null)
                DoGetInst(XnetConnectResults.ConnectionResults);

            // Always passes true, so the license and address checks on the saved config decide the
            // outcome.
            SaveResultsAndCloseWindow(true, XnetConnectResults.SOResults);
        }
        #endregion
        
        #endregion

        #region XactNetAddressStateToRequiredConnectionStyle
        /// <summary>
        /// A method to convert an address state to a style
        /// </summary>
        /// <param name="addressError">The address error</param>
        public static RequiredConnectionStyleEnum XactNetAddressStateToRequiredConnectionStyle(int addressError)
        {
            // Zero means no address error and maps to NoLicenses; SaveResultsAndCloseWindow only
            // calls this with a non-zero code.
            if (addressError == 0)
                return RequiredConnectionStyleEnum.NoLicenses;

            switch (addressError)
            {
                case 19:
                case 56:
                    return RequiredConnectionStyleEnum.DisabledAddressManual;
                case 57:
                case 58:
                    return RequiredConnectionStyleEnum.DisabledAddressAuto;
                case 9:
                    return RequiredConnectionStyleEnum.InvalidAddress;
                case 11:
                    return RequiredConnectionStyleEnum.InvalidAddressMoved;
                default:
                    return RequiredConnectionStyleEnum.InvalidAddress;
            }

        }
        #endregion

        #region Button Clicks

        #region KeyUpHandler
        /// <summary>
        /// A method that detects the pressing of keys that show our hidden buttons
        /// </summary>
        /// <param name="e">The key that was pressed</param>
        public void KeyUpHandler([NotNull] KeyEventArgs e)
        {
            // Only acts when the Ctrl key is reported alongside F11 or F12.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    #region F11

                    case Key.F11:
                        // Ctrl+F11 shows Register and toggles Add Licenses.
                        ShowButtons(true, !AddLicensesVisible);
                        break;
                    #endregion

                    #region F12

                    case Key.F12:
                        // Ctrl+F12 shows Add Licenses and toggles Register.
                        ShowButtons(!RegisterVisible, true);
                        break;
                    #endregion
                }
            }
        }
        #endregion

        #region RegisterClick
        /// <summary>
        /// The register button handler
        /// </summary>
        public void RegisterClick()
        {
            DoRegister(true);
        }
        #endregion

        #region ConnectClick
        /// <summary>
        /// The connect button handler
        /// </summary>
        public void ConnectClick()
        {
            // Connects when Register is showing, when already registered, or when a silent
            // registration succeeds; if that registration fails, the window is shown again.
            if (RegisterVisible || XactNetUtils.IsRegistered(Xm8State) || DoRegister(false))
                DoConnect();
            else if (Show != null)
                Show();
        }
        #endregion

        #endregion

        #endregion
    }
}
