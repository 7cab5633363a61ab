/*
 * Drives a data transfer window in which the user picks a destination (folder, XactNet or cloud)
 * and an action, and turns that choice into a transfer. Privileges decide which destination and
 * action controllers exist. Choosing one lazily builds and caches a configuration controller,
 * which OnSelect validates. For cloud transfers, validation may return instances, resolved from
 * the last used one or through a chooser. Pre-picked items are then sent directly, or a selection
 * view is raised. Selected rows become XfrItem values, cloud sends are checked for existing jobs
 * and invalid profiles, and DataTransferManager runs the transfer before the results view is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers;
using GlobalRes = Core.Data.Res;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public class DataTransferConfigViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Sentinel meaning no cloud instance has been chosen yet; int.MinValue is used so it
        /// cannot collide with a real instance id.
        /// </summary>
        private const int NO_INSTANCE = int.MinValue;
        /// <summary>
        /// Holds the chosen instance between OnSelect calls, so a repeated select skips validation;
        /// it is reset to the sentinel when the selection view is cancelled.
        /// </summary>
        private int _instanceToRetrieveFrom = NO_INSTANCE;
        private string _busyContent;
        private bool _isBusy;
        private DestinationController _selectedDestination;
        /// <summary>
        /// Rows chosen before the window opened, keyed by data type; a non-empty map combined with
        /// a limiting type switches Send to direct sending and hides Delete.
        /// </summary>
        private Dictionary<XfrDataType, IEnumerable<ISmartListRow>> _prePickedItems;
        private IDataTransferConfigurationController _configurationController;
        private IDataTransferManager _dataTransferManager;
        private IDataTransferConfigurationController _folderDeleteController;
        private IDataTransferConfigurationController _folderRetrieveController;
        private IDataTransferConfigurationController _folderSendController;
        private IDataTransferConfigurationController _onlineRetrieveController;
        private IDataTransferConfigurationController _onlineSendController;
        private Action _onComplete;
        private XactNetPriceListController _xactNetRetrieveController;
        private IDataTransferConfigurationController _xactNetSendController;
        [NotNull]
        private IXm8State _xm8State;
        /// <summary>
        /// Limits the window to one kind of data; it drives the title, the price list default and
        /// whether price list requests are allowed.
        /// </summary>
        private TransferSelectionEnum _typeToLimitTo;
        private string _initialPLCountry;
        private string _initialPLState;
        private string _initialPLZip;
        private bool _hasSendPrivileges;
        private bool _hasReceivePrivileges;
        private bool _hasPriceListRequestPrivileges;
        private bool _hasSendToXAPrivileges;
        /// <summary>
        /// Set when the caller wants the pre-picked items sent to the cloud without user
        /// interaction; it is cleared when a conflict needs the user to choose a resolution.
        /// </summary>
        private bool _autoSendPickedItems;

        public event Action<ContactManagerPagedSlViewModel> ShowContactSmartlist;
        public event Action<DataTransferSelectViewModel> ShowSelectView;
        public event Action<DataTransferResultsViewModel> ShowResults;
        public event Action<bool, string> SetBusyState;
        public event Action<ChooseInstancePresenter> ShowChooseInstancePres;
        /// <summary>
        /// Forwards subscriptions to the manager's own event, and only when the manager is the
        /// concrete DataTransferManager; otherwise the handler is silently not attached.
        /// </summary>
        public event Action<XfrData, Action<bool>> ConfirmDelete
        {
            add
            {
                var dtManager = _dataTransferManager as DataTransferManager;
                if (dtManager != null)
                {
                    dtManager.ConfirmDelete += value;
                }
            }
            remove
            {
                var dtManager = _dataTransferManager as DataTransferManager;
                if (dtManager != null)
                {
                    dtManager.ConfirmDelete -= value;
                }
            }
        }
        /// <summary>
        /// Same forwarding as ConfirmDelete: the engine view set-up event lives on
        /// DataTransferManager, and subscriptions to a different manager type are ignored.
        /// </summary>
        public event Action<XfrEngineViewModel> SetupEngineViewLogic
        {
            add
            {
                var dtManager = _dataTransferManager as DataTransferManager;
                if (dtManager != null)
                {
                    dtManager.SetupEngineViewLogic += value;
                }
            }
            remove
            {
                var dtManager = _dataTransferManager as DataTransferManager;
                if (dtManager != null)
                {
                    dtManager.SetupEngineViewLogic -= value;
                }
            }
        }

        /// <summary>
        /// All options are stored before InitializePrivileges runs. That call may invoke
        /// InitializeDestinationTypes synchronously, or later from an asynchronous profile lookup,
        /// and the destination setup reads only these fields, not the manager or the auto-send
        /// flag.
        /// </summary>
        public DataTransferConfigViewModel([NotNull] IXm8State xm8State, [CanBeNull] Dictionary<XfrDataType, IEnumerable<ISmartListRow>> prePickedItems = null, TransferSelectionEnum typeToLimitTo = TransferSelectionEnum.None, [CanBeNull] string initialPLCountry = null, [CanBeNull] string initialPLState = null, [CanBeNull] string initialPLZip = null, Action onComplete = null, bool autoSendPickedItems = false)
        {
            _onComplete = onComplete;
            _busyContent = RS.DATA_TRANSFER_LOADING_DATA;
            _prePickedItems = prePickedItems;
            _typeToLimitTo = typeToLimitTo;
            _initialPLCountry = initialPLCountry;
            _initialPLState = initialPLState;
            _initialPLZip = initialPLZip;
            _xm8State = xm8State;

            InitializePrivileges(InitializeDestinationTypes);

            SelectCommand = new RelayCommand(OnSelect);
            ContactSmartListCommand = new RelayCommand(OnContactSmartlistClick);

            _dataTransferManager = new DataTransferManager(_xm8State);
            _autoSendPickedItems = autoSendPickedItems;
        }

        /// <summary>
        /// Ends the view model and then runs the caller's completion callback; it is used by the
        /// price list presenter and by the auto-send paths.
        /// </summary>
        private void CloseWindow()
        {
            FinishWithViewModel(new ViewModelBaseEventArgs());
            SysAction.RunAction(_onComplete);
        }

        /// <summary>
        /// Yields the actions one destination offers, in display order. Example with every
        /// privilege and no pre-selection: a folder (canDelete true) gives Retrieve, Send and
        /// Delete; XactNet gives a price list request (as Retrieve) and Send; the cloud gives
        /// Retrieve and Send.
        /// </summary>
        private IEnumerable<ActionController> GetActionControllers(bool canDelete, bool isXactNet)
        {
            bool isLimitedDueToPreSelection = _typeToLimitTo != TransferSelectionEnum.None && _prePickedItems != null && _prePickedItems.Count > 0;

            //Not Retrieve from xactnet becuase the xactnet driver does not support it.
            if (_hasReceivePrivileges && !isXactNet)
            {
                yield return new ActionController(RS.GLOBAL_RETRIEVE, XfrAction.Retrieve);
            }
            if (_hasPriceListRequestPrivileges && isXactNet)
            {
                yield return new ActionController(RS.REQUEST_PL_MENU, XfrAction.Retrieve);
            }
            if (_hasSendPrivileges)
            {
                yield return new ActionController(isXactNet ? RS.XFR_SEND_DATA_VIA_XNET : RS.GLOBAL_SEND, XfrAction.Send);
            }
            // Delete is offered only for folders, and it is hidden when the window is limited to
            // pre-picked items.
            if (canDelete && !isLimitedDueToPreSelection)
            {
                yield return new ActionController(RS.GLOBAL_DELETE, XfrAction.Delete);
            }
        }

        /// <summary>
        /// Builds the destination list with Folder first and checked, so Folder is the default. It
        /// then either preselects XactNet price list retrieval or activates the folder's default
        /// action.
        /// </summary>
        private void InitializeDestinationTypes()
        {
            DestinationTypes = new ObservableCollection<DestinationController>();
            DestinationTypes.Add(_selectedDestination = new DestinationController(RS.FOLDER, XfrDestinationType.Folder, SetupActionControllers(true)) { IsChecked = true });

            bool hasSendOrReceive = _hasSendPrivileges || _hasReceivePrivileges;
            // XactNet needs the XA privilege, send or receive rights, and a registered XactNet
            // account.
            if (_hasSendToXAPrivileges && hasSendOrReceive && XactNetUtils.IsRegistered(_xm8State))
            {
                DestinationTypes.Add(new DestinationController(RS.XACTNET_MENU, XfrDestinationType.XactNet, SetupActionControllers(false, true)));
            }
            if (hasSendOrReceive)
            {
                DestinationTypes.Add(new DestinationController(RS.IXRERIO_CLOUD, XfrDestinationType.Online, SetupActionControllers()));
            }
            if (DestinationTypes.Count == 0)
            {
                ErrorIsVisible = true;
                SelectEnabled = false;
            }
            else
            {
                // A price list window without pre-picked items defaults to XactNet Retrieve (the
                // price list request). If no such action exists, or request rights are missing, a
                // privilege warning is shown.
                if (_typeToLimitTo == TransferSelectionEnum.PriceList && _prePickedItems == null)
                {
                    bool defaultSet = false;
                    foreach (DestinationController controller in DestinationTypes)
                    {
                        if (controller.DestinationType == XfrDestinationType.XactNet)
                        {
                            foreach (ActionController actionController in controller.Actions)
                            {
                                if (actionController.XfrAction == XfrAction.Retrieve)
                                {
                                    defaultSet = true;
                                    // Moves the check mark from Folder to XactNet and activates
                                    // the request action, then raises change notifications so the
                                    // view picks up the new selection.
                                    _selectedDestination.IsChecked = false;
                                    _selectedDestination = controller;
                                    _selectedDestination.IsChecked = true;
                                    actionController.IsChecked = true;
                                    SetConfigurationController(controller.DestinationType, actionController.XfrAction);
                                    OnChange(() => DestinationTypes);
                                    OnChange(() => ConfigurationController);
                                    OnChange(() => ActionsAreVisible);
                                    OnChange(() => ShowButtons);
                                    OnChange("");
                                }
                            }
                        }
                    }
                    // The warning also fires when the XactNet Retrieve action was found but
                    // request rights are false, because the flag is tested separately.
                    if (!_hasPriceListRequestPrivileges || !defaultSet)
                    {
                        SendWarning(RS.IXRERIO_INSUF_PRIV);
                    }
                }
                else
                {
                    // Activates the folder destination with its first action, which
                    // SetupActionControllers checked by default.
                    SetConfigurationController(_selectedDestination.DestinationType, _selectedDestination.SelectedAction);
                    OnChange(() => DestinationTypes);
                }
            }
        }

        /// <summary>
        /// Sets the four privilege flags and then runs onComplete. For Estimating, the price list
        /// request flag needs an asynchronous profile query, so IsBusy stays set and onComplete
        /// runs only in the callback.
        /// </summary>
        private void InitializePrivileges(Action onComplete)
        {
            bool isLimitedDueToPreSelection = _typeToLimitTo != TransferSelectionEnum.None && _prePickedItems != null && _prePickedItems.Count > 0;

            if (_xm8State.Application == ApplicationEnum.Estimating) //All privileges are on for xe, so no need to determine.
            {
                _hasSendPrivileges = _xm8State.IsAvailable(AvailableEnum.TransferToXactnet);
                _hasReceivePrivileges = _xm8State.IsAvailable(AvailableEnum.XactNet);
                _hasSendToXAPrivileges = _xm8State.IsAvailable(AvailableEnum.PasteXM7XactData);
                IsBusy = true;
                _xm8State.GetProfilesWithAvailableAsync(AvailableEnum.RequestDataFromXNet, (profiles) =>
                {
                    // Price list requests need at least one profile with the RequestDataFromXNet
                    // right and are never allowed when the window is limited to jobs.
                    _hasPriceListRequestPrivileges = profiles.Count > 0 && _typeToLimitTo != TransferSelectionEnum.Job;
                    IsBusy = false;
                    SysAction.RunAction(onComplete);
                });
            }
            else
            {
                // Outside Estimating, every right is granted, except that retrieving is turned off
                // when the window works on pre-picked items.
                _hasSendPrivileges = true;
                _hasReceivePrivileges = !isLimitedDueToPreSelection;
                _hasPriceListRequestPrivileges = _typeToLimitTo != TransferSelectionEnum.Job;
                _hasSendToXAPrivileges = true;
                SysAction.RunAction(onComplete);
            }
        }

        /// <summary>
        /// Copies the XactNet address of the row chosen in the contact picker into the XactNet
        /// controller. It does nothing unless the current controller is an XactNet one.
        /// </summary>
        public void OnCloseContactWindow(ContactManagerPagedSlViewModel contactViewModel)
        {
            XactNetController xnController = ConfigurationController as XactNetController;
            if (contactViewModel == null
                || xnController == null) { return; }

            // A confirmed company list takes precedence, and the contact list is not checked after
            // it. An empty address still overwrites the field after the warning is shown.
            if (contactViewModel.CompanySl.DialogResult)
            {
                if (contactViewModel.CompanySl.SelectedItems.Count > 0)
                {
                    var selectedRow = contactViewModel.CompanySl.SelectedItems[0] as CompanyPagedSlRow;
                    if (selectedRow != null)
                    {
                        if (String.IsNullOrEmpty(selectedRow.XnetAddress))
                            SendWarning(RS.CONTACT_NO_XNET_ADDR);
                        xnController.XactNetAddress = selectedRow.XnetAddress;
                    }
                }
                return;
            }
            if (contactViewModel.ContactSl.DialogResult)
            {
                if (contactViewModel.ContactSl.SelectedItems.Count > 0)
                {
                    var selectedRow = contactViewModel.ContactSl.SelectedItems[0] as ContactPagedSlRow;
                    if (selectedRow != null)
                    {
                        if (String.IsNullOrEmpty(selectedRow.XnetAddress))
                            SendWarning(RS.CONTACT_NO_XNET_ADDR);
                        xnController.XactNetAddress = selectedRow.XnetAddress;
                    }
                }
            }
        }

        public RelayCommand SelectCommand { get; private set; }
        /// <summary>
        /// Picks the configuration controller for a destination and action pair and reuses earlier
        /// instances, so switching back keeps what the user entered. Pairs without a case, such as
        /// XactNet Delete, leave the current controller unchanged.
        /// </summary>
        private void SetConfigurationController(XfrDestinationType destinationType, XfrAction xfrAction)
        {
            // The button reads Send when pre-picked items will be sent directly, because
            // ContinueSelectionAndRetrieval then skips the selection view.
            if (_prePickedItems != null && _prePickedItems.Count > 0 && _typeToLimitTo != TransferSelectionEnum.None && xfrAction == XfrAction.Send)
                SelectButtonLabel = RS.SEND;
            else
                SelectButtonLabel = RS.SELECT_ITEMS;
            switch (destinationType)
            {
                case XfrDestinationType.Folder:
                    {
                        // Folder controllers start from the last used transfer path;
                        // ContinueSelectionAndRetrieval saves the chosen path back.
                        string dataTransferPath = _xm8State.UserLastUsed.DataTransferPath;
                        string displayName = _xm8State == null ? string.Empty : XfrData.GetDatabaseDisplayText(_xm8State);
                        switch (xfrAction)
                        {
                            case XfrAction.Send:
                                ConfigurationController = _folderSendController ??
                                                          (_folderSendController = new FolderController(displayName, dataTransferPath, AskYesNoQuestion, xfrAction));
                                break;
                            case XfrAction.Retrieve:
                                ConfigurationController = _folderRetrieveController ??
                                                          (_folderRetrieveController = new FolderController(displayName, dataTransferPath, AskYesNoQuestion, xfrAction));
                                break;
                            case XfrAction.Delete:
                                ConfigurationController = _folderDeleteController ??
                                                          (_folderDeleteController = new FolderController(displayName, dataTransferPath, AskYesNoQuestion, xfrAction));
                                break;
                        }
                        break;
                    }
                case XfrDestinationType.XactNet:
                    switch (xfrAction)
                    {
                        case XfrAction.Send:
                            {
                                string displayName = _xm8State == null ? string.Empty : XfrData.GetDatabaseDisplayText(_xm8State);
                                ConfigurationController = _xactNetSendController ?? (_xactNetSendController = new XactNetController(displayName, string.Empty));
                                break;
                            }
                        // The price list presenter is built once with the initial country, state
                        // and zip, and its close event closes this window; CleanupDelegates
                        // removes that handler.
                        case XfrAction.Retrieve:
                            if (_xactNetRetrieveController == null)
                            {
                                var model = new XfrPLRequestModel(_xm8State);
                                var pres = new XfrPLRequestPresenter(model, _initialPLCountry, _initialPLState, _initialPLZip);
                                _xactNetRetrieveController = new XactNetPriceListController(pres);
                                pres.EventCloseWindow += CloseWindow;
                            }
                            ConfigurationController = _xactNetRetrieveController;
                            break;
                    }
                    break;
                case XfrDestinationType.Online:
                    switch (xfrAction)
                    {
                        case XfrAction.Send:
                            ConfigurationController = _onlineSendController ?? (_onlineSendController = new OnlineSendController(_xm8State));
                            break;
                        case XfrAction.Retrieve:
                            ConfigurationController = _onlineRetrieveController ?? (_onlineRetrieveController = new OnlineRetrieveController(_xm8State));
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Wraps the allowed actions in a collection and checks the first one, so every destination
        /// has a default action when it has any.
        /// </summary>
        private ObservableCollection<ActionController> SetupActionControllers(bool isPath = false, bool isXactNet = false)
        {
            var controllers = new ObservableCollection<ActionController>(GetActionControllers(isPath, isXactNet) ?? new List<ActionController>());
            ActionController defaultController = controllers.FirstOrDefault();
            if (defaultController != null)
            {
                defaultController.IsChecked = true;
            }
            return new ObservableCollection<ActionController>(controllers);
        }

        public ICommand ContactSmartListCommand { get; private set; }

        /// <summary>
        /// Always true; it is still announced whenever the controller changes.
        /// </summary>
        public bool ActionsAreVisible
        {
            get { return true; }
        }

        public string ErrorText
        {
            get { return RS.IDS_ERR_NO_XACTNET_PRIVILEGES; }
        }

        public bool ErrorIsVisible
        {
            get { return _errorIsVisible; }
            set
            {
                _errorIsVisible = value;
                OnChange("ErrorIsVisible");
            }
        } private bool _errorIsVisible;

        public bool SelectEnabled
        {
            get { return _selectEnabled; }
            set
            {
                _selectEnabled = value;
                OnChange("SelectEnabled");
            }
        }
        private bool _selectEnabled = true;

        private void OnContactSmartlistClick()
        {
            var vm = new ContactManagerPagedSlViewModel(_xm8State, okAndCancelvisible: true);
            SysAction.RunAction(ShowContactSmartlist, vm);
        }

        /// <summary>
        /// Actions of the selected destination, or an empty collection while none is selected, so
        /// bindings never see null.
        /// </summary>
        public ObservableCollection<ActionController> ActionTypes
        {
            get
            {
                if (_selectedDestination == null)
                {
                    return new ObservableCollection<ActionController>();
                }
                return _selectedDestination.Actions;
            }
        }

        /// <summary>
        /// Busy state is shown by the view through SetBusyState; with no subscriber, calls are
        /// ignored.
        /// </summary>
        private void SetBusyStatus(bool enabled = false, string message = "")
        {
            if (SetBusyState != null)
            {
                SetBusyState(enabled, message);
            }
        }

        /// <summary>
        /// Skips notification when the text is unchanged.
        /// </summary>
        public string BusyContent
        {
            get { return _busyContent; }
            set
            {
                if (_busyContent == value)
                {
                    return;
                }
                _busyContent = value;
                OnChange(() => BusyContent);
            }
        }
        /// <summary>
        /// Setting the controller also announces ShowButtons and ActionsAreVisible, because both
        /// are computed from it.
        /// </summary>
        public IDataTransferConfigurationController ConfigurationController
        {
            get { return _configurationController; }
            set
            {
                _configurationController = value;
                OnChange(() => ConfigurationController);
                OnChange(() => ActionsAreVisible);
                OnChange(() => ShowButtons);
            }
        }

        public ObservableCollection<DestinationController> DestinationTypes { get; private set; }

        /// <summary>
        /// Change notification is raised only on a real change.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value)
                {
                    return;
                }
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }

        /// <summary>
        /// The title adds the item kind and uses the plural when more than one row of the matching
        /// type is pre-picked. Example: a Job window with two Project rows gives
        /// DATA_TRANS_DATA_TRANSFER followed by DATA_TRANS_PROJECT_PLURAL.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                switch (_typeToLimitTo)
                {
                    case TransferSelectionEnum.Job:
                        bool multi1 = _prePickedItems != null &&
                                      _prePickedItems.ContainsKey(XfrDataType.Project) &&
                                      _prePickedItems[XfrDataType.Project] != null &&
                                      _prePickedItems[XfrDataType.Project].Count() > 1;

                        return string.Format("{0} {1}",
                                             RS.DATA_TRANS_DATA_TRANSFER,
                                             multi1 ? RS.DATA_TRANS_PROJECT_PLURAL : RS.DATA_TRANS_PROJECT);
                    case TransferSelectionEnum.PriceList:
                        bool multi2 = _prePickedItems != null &&
                                      _prePickedItems.ContainsKey(XfrDataType.PL) &&
                                      _prePickedItems[XfrDataType.PL] != null &&
                                      _prePickedItems[XfrDataType.PL].Count() > 1;
                        return string.Format("{0} {1}",
                                             RS.DATA_TRANS_DATA_TRANSFER,
                                             multi2 ? RS.DATA_TRANS_PL_PLURAL : RS.DATA_TRANS_PL);
                    case TransferSelectionEnum.ReportTemplate:
                        bool multi3 = _prePickedItems != null &&
                                      _prePickedItems.ContainsKey(XfrDataType.ReportTemplate) &&
                                      _prePickedItems[XfrDataType.ReportTemplate] != null &&
                                      _prePickedItems[XfrDataType.ReportTemplate].Count() > 1;
                        return string.Format("{0} {1}",
                                             RS.DATA_TRANS_DATA_TRANSFER,
                                             multi3 ? RS.DATA_TRANS_REPORT_TEMPLATE_PLURAL : RS.DATA_TRANS_REPORT_TEMPLATE);
                    default:
                        return RS.DATA_TRANS_DATA_TRANSFER;
                }
            }
        }

        public string SelectButtonLabel
        {
            // Falls back to the Select Items label until SetConfigurationController or auto-send
            // sets a value.
            get { return _selectButtonLabel ?? RS.SELECT_ITEMS; }
            set
            {
                _selectButtonLabel = value;
                OnChange("SelectButtonLabel");
            }
        } private string _selectButtonLabel;

        /// <summary>
        /// False only for XactNet Retrieve, where OnSelect triggers the price list presenter's
        /// download instead of the normal validate-and-select flow.
        /// </summary>
        public bool ShowButtons
        {
            get
            {
                if (ConfigurationController != null)
                {
                    var destType = ConfigurationController.XfrDestinationType;
                    if (destType == XfrDestinationType.XactNet)
                    {
                        var action = ConfigurationController.XfrAction;
                        return (action != XfrAction.Retrieve);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Detaches this view model from the price list presenter's close event; it is called after
        /// the results are shown.
        /// </summary>
        public void CleanupDelegates()
        {
            if (_xactNetRetrieveController != null)
            {
                var pres = _xactNetRetrieveController.XfrPLRequestPresenter;
                pres.EventCloseWindow -= CloseWindow;
            }
        }

        /// <summary>
        /// Either starts the price list download or runs the transfer flow. That flow uses a
        /// remembered instance or validates the controller, then resolves the cloud instance before
        /// continuing.
        /// </summary>
        private void OnSelect()
        {
            if (ConfigurationController == null || _xm8State == null)
            {
                return;
            }

            if (ShowButtons == false && ConfigurationController.XfrDestinationType == XfrDestinationType.XactNet && ConfigurationController.XfrAction == XfrAction.Retrieve)
            {
                if (_xactNetRetrieveController != null && _xactNetRetrieveController.XfrPLRequestPresenter != null)
                {
                    _xactNetRetrieveController.XfrPLRequestPresenter.DownloadNowAction();
                }
            }
            else
            {
                SetBusyStatus(true, GetMessageForCurrentOperation());

                // A remembered instance and a cached instance map let a repeated select skip
                // validation entirely.
                if (_instanceToRetrieveFrom != NO_INSTANCE && _dictOfInstance != null)
                {
                    ContinueSelectionAndRetrieval(_instanceToRetrieveFrom, _dictOfInstance[_instanceToRetrieveFrom]);
                }
                else
                {
                    ConfigurationController.Validate((success, error, dictOfInstance) =>
                        {
                            // The instance map is kept even on failure; only the cloud branch
                            // below uses it.
                            _dictOfInstance = dictOfInstance;

                            if (!success)
                            {
                                HandleResult(true, error);
                                return;
                            }

                            // Folder and XactNet transfers need no instance and continue with the
                            // sentinel.
                            if (ConfigurationController.XfrDestinationType != XfrDestinationType.Online)
                            {
                                ContinueSelectionAndRetrieval();
                                return;
                            }

                            // An Online validation that succeeds but returns no instances ends
                            // here, and the busy state is always cleared.
                            // HandleResult clears it only when forced or when the label differs.
                            if (_dictOfInstance == null || _dictOfInstance.Count == 0)
                            {
                                HandleResult(true, error);
                                return;
                            }

                            if (_instanceToRetrieveFrom != NO_INSTANCE)
                            {
                                ContinueSelectionAndRetrieval(_instanceToRetrieveFrom, _dictOfInstance[_instanceToRetrieveFrom]);
                                return;
                            }

                            // With several instances, the profile's last used instance is
                            // preferred; the chooser is shown only when there is none or it is not
                            // in the map.
                            if (_dictOfInstance.Count > 1)
                            {
                                var model = new ChooseInstanceModel(_dictOfInstance, _xm8State);
                                var pres = new ChooseInstancePresenter(model);
                                var lastUsedInstance = _xm8State.ProfileLastUsed.LastUsedInstance;
                                var selectedKeyValuePair = _dictOfInstance.FirstOrDefault(s => s.Key.ToString() == lastUsedInstance);
                                // FirstOrDefault on this map returns key 0 with a null name when
                                // nothing matches, so that pair marks a missing last used
                                // instance.
                                if (lastUsedInstance == null || (selectedKeyValuePair.Key == 0 && selectedKeyValuePair.Value == null))
                                {
                                    pres.WindowClosedEvent += OnChooseInstanceClosed;
                                    SysAction.RunAction(ShowChooseInstancePres, pres);
                                }
                                else
                                {
                                    ContinueSelectionAndRetrieval(selectedKeyValuePair.Key, selectedKeyValuePair.Value);
                                }
                            }
                            else
                            {
                                // Only one instance remains here, because counts of zero and above
                                // one were handled, so the loop takes that single entry.
                                foreach (int institId in _dictOfInstance.Keys)
                                {
                                    ContinueSelectionAndRetrieval(institId, _dictOfInstance[institId]);
                                    break;
                                }
                            }
                        }                        );
                }
            }
        }

        /// <summary>
        /// Builds the busy text from the destination; folder and XactNet messages include the
        /// target, with an empty string for a null target.
        /// </summary>
        private string GetMessageForCurrentOperation()
        {
            switch (ConfigurationController.XfrDestinationType)
            {
                case XfrDestinationType.Folder:
                    return RS.DATA_TRANSFER_SEND_TO_FOLDER(ConfigurationController.GetTarget() ?? string.Empty);
                case XfrDestinationType.XactNet:
                    return RS.DATA_TRANSFER_SEND_TO_XACTNET(ConfigurationController.GetTarget() ?? string.Empty);
                case XfrDestinationType.Online:
                    return RS.DATA_TRANSFER_SEND_TO_ONLINE_NO_PARAM;
                default:
                    return GlobalRes.RS.PROCESSING;
            }
        }

        /// <summary>
        /// Shows any error, clears the busy state when forced or when the button is not in
        /// direct-send mode, and closes the window in auto-send mode whatever the outcome.
        /// </summary>
        private void HandleResult(bool forceClearBusy, string error)
        {
            if (!String.IsNullOrEmpty(error))
            {
                SendWarning(error);
            }
            if (forceClearBusy || SelectButtonLabel != RS.SEND)
                SetBusyStatus(false, string.Empty);

            if (_autoSendPickedItems)
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Continues with the instance picked in the chooser; cancelling only clears the busy
        /// state.
        /// </summary>
        private void OnChooseInstanceClosed(ChooseInstanceModel model)
        {
            if (model.IsOkClicked)
            {
                ContinueSelectionAndRetrieval(model.SelectedInstance.Key, model.SelectedInstance.Value);
            }
            else
            {
                SetBusyStatus(false, string.Empty);
            }
        }
        /// <summary>
        /// Instance id to name map from the last validation; it feeds both the repeated select
        /// shortcut and the chooser.
        /// </summary>
        private Dictionary<int, string> _dictOfInstance;
        /// <summary>
        /// Set by the auto-send existence check so that, after a conflict stops auto-send, the next
        /// manual send goes straight to the transfer without checking again.
        /// </summary>
        private bool _didCheckForExistAndInvalidProfiles;


        /// <summary>
        /// Stores the chosen instance for later selects and saves a folder target as the last used
        /// path. It then either hands pre-picked items to HandleSelection for a send, or builds a
        /// selection handler and raises the selection view.
        /// </summary>
        private void ContinueSelectionAndRetrieval(int instanceToRetrieveFrom = NO_INSTANCE, string instanceName = null)
        {
            _instanceToRetrieveFrom = instanceToRetrieveFrom;
            var controller = ConfigurationController;
            var action = controller.XfrAction;
            var destinationType = controller.XfrDestinationType;
            string target = controller.GetTarget() ?? string.Empty;
            if (destinationType == XfrDestinationType.Folder)
            {
                _xm8State.UserLastUsed.DataTransferPath = target;
            }
            // Pre-picked items are used only for Send; any other action still goes through the
            // selection view.
            if (action == XfrAction.Send && _prePickedItems != null && _prePickedItems.Count > 0)
            {
                HandleSelection(_prePickedItems, XfrAction.Send, destinationType, ObjTblOverride);
            }
            else
            {
                if (_xm8State != null)
                {
                    ISelectionHandler selHandler = SelectionHandlerFactory.GetSelectionHandler(_xm8State, destinationType, action, _instanceToRetrieveFrom, _typeToLimitTo);
                    if (selHandler != null)
                    {
                        if (destinationType != XfrDestinationType.Online)
                        {
                            selHandler.Target = controller.GetTarget()?? string.Empty;
                        }
                        else
                        {
                            //Can only use instanceName for retrieves.
                            selHandler.Target = instanceName;
                        }
                        // FieldMSP companies get a flag on the selection view model.
                        var viewModel = new DataTransferSelectViewModel(selHandler, controller.XfrAction, destinationType, _xm8State.CompanyType == CompanyTypeEnum.FieldMSP);
                        viewModel.ViewModelFinished += OnSelectionFinished;
                        SysAction.RunAction(ShowSelectView, viewModel);
                    }
                }
                else
                {
                    SetBusyStatus(false, string.Empty);
                }
            }
        }

        /// <summary>
        /// Unhooks from the selection view so the handler cannot fire twice. A null argument means
        /// cancel, which also forgets the instance so the next select validates again.
        /// </summary>
        private void OnSelectionFinished([CanBeNull] object sender, [CanBeNull] DataTransferViewModelEventArgs e)
        {
            var selectViewModel = sender as DataTransferSelectViewModel;
            if (selectViewModel != null)
            {
                selectViewModel.ViewModelFinished -= OnSelectionFinished;
            }
            if (e != null)
            {
                SetBusyStatus(true);
                BusyContent = RS.IXRERIO_PROCESSING;
                HandleSelection(e.SelectedItems, e.XfrAction, e.XfrDestinationType, ObjTblOverride);
            }
            else
            {
                _instanceToRetrieveFrom = NO_INSTANCE;
                SetBusyStatus(false, string.Empty);
            }
        }

        /// <summary>
        /// Converts the selected rows to XfrItem values and starts the transfer. Cloud sends are
        /// first checked for existing jobs and invalid profiles, and that check decides the
        /// conflict action used.
        /// </summary>
        private void HandleSelection(Dictionary<XfrDataType, IEnumerable<ISmartListRow>> selection, XfrAction action, XfrDestinationType destinationType, object objTblOverride)
        {
            var selectedItems = new List<XfrItem>();
            //convert any ISmartListRows to XfrIems for our data transfer manager
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(XfrItem));
            foreach (var item in selection)
            {
                foreach (ISmartListRow row in item.Value)
                {
                    if (converter.CanConvertFrom(row.GetType()))
                    {
                        selectedItems.Add(converter.ConvertFrom(row) as XfrItem);
                    }
                    else
                    {
                        TypeConverter tempConverter = TypeDescriptor.GetConverter(row.GetType());
                        if (tempConverter.CanConvertTo(typeof(XfrItem)))
                        {
                            selectedItems.Add(tempConverter.ConvertTo(row, typeof(XfrItem)) as XfrItem);
                        }
                    }
                }
            }

            if (action == XfrAction.Send && destinationType == XfrDestinationType.Online)
            {
                DataTransferManager dtm = _dataTransferManager as DataTransferManager;

                OnlineSendController oc = ConfigurationController as OnlineSendController;
                if (oc != null)
                {
                    // The user's conflict choice is copied onto the manager before the existence
                    // check, which may override it with None.
                    dtm.ConflictAction = oc.ConflictAction;
                }
                var checkForExistedJobs = new ObservableCollection<System.Tuple<string, string>>();
                foreach (var item in selectedItems)
                {
                    // Only these data types are checked for existing copies, keyed by profile code
                    // and renamed code.
                    if (item.DataType == XfrDataType.Project
                        || item.DataType == XfrDataType.Symbol
                        || item.DataType == XfrDataType.PL
                        || item.DataType == XfrDataType.Assignment
                        || item.DataType == XfrDataType.LaborEfficiency
                        || item.DataType == XfrDataType.ReportTemplate
                        || item.DataType == XfrDataType.XMLib)
                    {
                        checkForExistedJobs.Add(new Tuple<string, string>(item.ProfileCode, item.RenamedCode));
                    }
                }

                if (_autoSendPickedItems)
                {
                    if (selectedItems.Count > 0)
                    {
                        var instit = _instanceToRetrieveFrom;
                        var ownerId = _xm8State.UserRecord.Xid;
                        var codes = checkForExistedJobs;

                        Action<ExistedType, ObservableCollection<string>> checkIsExistedAction = null;

                        // Auto-send callback. Invalid profiles warn and close; a job checked out
                        // by the current user, or no existing job, transfers right away (the
                        // latter with no conflict action). Any other state warns, clears busy and
                        // turns auto-send off, so the user picks a resolution and presses Send
                        // again.
                        checkIsExistedAction = (existedType, invalidProfiles) =>
                        {
                            _didCheckForExistAndInvalidProfiles = true;
                            if (invalidProfiles != null && invalidProfiles.Count > 0)
                            {
                                SendWarning(RS.INVALID_PROFILE_TO_CLOUD(InvalidProfilesAsString(invalidProfiles)));
                                CloseWindow();
                            }
                            else if (existedType == ExistedType.CurrentUserCheckedOut)
                            {
                                DoTheTransfer(selectedItems, action, destinationType, objTblOverride);
                            }
                            else if (existedType == ExistedType.DidntExist)
                            {
                                dtm.ConflictAction = ConflictActionEnum.None;
                                DoTheTransfer(selectedItems, action, destinationType, objTblOverride);
                            }
                            else
                            {
                                SendWarning(RS.CLOUD_CONFLICT_CHOOSE_RESOLUTION);
                                SetBusyStatus(false, string.Empty);
                                _autoSendPickedItems = false;
                            }
                        };


                        DataTransferService.CheckForProjectExistAndForInvalidProfiles(instit, ownerId, codes, checkIsExistedAction);

                    }
                    else
                    {
                        // Nothing convertible was selected, so auto-send stops and the window
                        // stays open.
                        SetBusyStatus(false, string.Empty);
                        _autoSendPickedItems = false;
                    }
                }
                else if (_didCheckForExistAndInvalidProfiles)
                {
                    _didCheckForExistAndInvalidProfiles = false;
                    DoTheTransfer(selectedItems, action, destinationType, objTblOverride);
                }
                else
                {
                    var instit = _instanceToRetrieveFrom;
                    var ownerId = _xm8State.UserRecord.Xid;
                    var codes = checkForExistedJobs;

                    Action<ExistedType, ObservableCollection<string>> checkIsExistedAction = null;

                    // Manual-send callback. Invalid profiles warn and close the window; otherwise
                    // the transfer runs, with the conflict action reset to None only when nothing
                    // existed yet.
                    checkIsExistedAction = (existedType, invalidProfiles) =>
                    {
                        if (invalidProfiles != null && invalidProfiles.Count > 0)
                        {
                            SendWarning(RS.INVALID_PROFILE_TO_CLOUD(InvalidProfilesAsString(invalidProfiles)));
                            CloseWindow();
                        }
                        else if (existedType == ExistedType.DidntExist)
                        {
                            dtm.ConflictAction = ConflictActionEnum.None;
                            DoTheTransfer(selectedItems, action, destinationType, objTblOverride);
                        }
                        else
                        {
                            DoTheTransfer(selectedItems, action, destinationType, objTblOverride);
                        }
                    };


                    DataTransferService.CheckForProjectExistAndForInvalidProfiles(instit, ownerId, codes, checkIsExistedAction);

               }
            }
            else
            {
                DoTheTransfer(selectedItems, action, destinationType, objTblOverride);
            }
        }

        /// <summary>
        /// Joins the profile names with a comma and a space, for example A and B give "A, B"; an
        /// empty sequence gives an empty string.
        /// </summary>
        string InvalidProfilesAsString(IEnumerable<string> invalidProfiles)
        {
            string retVal = string.Empty;

            foreach (string item in invalidProfiles)
            {
                if (string.IsNullOrEmpty(retVal))
                {
                    retVal = item;
                }
                else
                {
                    retVal += ", " + item;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Records the start time, which the cloud results view uses as the transfer duration, and
        /// hands everything to the manager with OnTransferComplete as callback.
        /// </summary>
        private void DoTheTransfer(List<XfrItem> selectedItems, XfrAction action, XfrDestinationType destinationType, object objTblOverride)
        {
            _transferStartTime = DateTime.Now;
            _dataTransferManager.DoTransfer(_instanceToRetrieveFrom, selectedItems, action, destinationType, ConfigurationController.GetTarget() ?? string.Empty, objTblOverride, OnTransferComplete);
        }

        /// <summary>
        /// After a transfer, optionally removes sent estimates locally. It then either closes
        /// quietly after a fully successful auto-send or shows the results and finishes this view
        /// model.
        /// </summary>
        private void OnTransferComplete(IEnumerable<XfrData> results)
        {
            if (_xm8State.CompanyType != CompanyTypeEnum.FieldMSP)
            {
                OnlineSendController oc = ConfigurationController as OnlineSendController;
                // For non-FieldMSP companies, projects sent to the cloud with Rename or Replace
                // are deleted from the local estimate table one by one when their item succeeded,
                // and the project list is refreshed after each deletion.
                if (oc != null && oc.XfrAction == XfrAction.Send && oc.XfrDestinationType == XfrDestinationType.Online)
                {
                    // remove Estimate from local db after successfully sent.
                    if (oc.ConflictAction == ConflictActionEnum.Rename
                        || oc.ConflictAction == ConflictActionEnum.Replace)
                    {
                        foreach (var result in results)
                        {
                            foreach (var xfr in result.AllItems)
                            {
                                if (result.DataType == XfrDataType.Project
                                    && xfr.Status == Ixrerio.Busi.DataTransfer.XfrStatus.Success)
                                {
                                    _xm8State.Xm8Tables.Estimate.DeleteAsync(xfr.ProfileCode, xfr.Code, (wasDeleted) =>
                                        {
                                            JalterelMessage.Instance().RefreshProjectSL();
                                        });
                                }
                            }
                        }
                    }
                }
            }

            // An auto-send with no failed item only shows a success message and closes; any
            // failure falls through to the normal results view.
            if (_autoSendPickedItems)
            {
                var hasError = false;

                foreach (var dataItem in results)
                {
                    if (dataItem.AnyFailed)
                    {
                        hasError = true;
                    }
                }

                if (!hasError)
                {
                    SendWarning(RS.JOB_VIEW_MSG_SUCCESS);
                    CloseWindow();
                    return;
                }
            }

            var resultsViewModel = new DataTransferResultsViewModel(results, ConfigurationController.GetTarget(), _xm8State);
            SetBusyStatus(false, string.Empty);
            // Cloud results show the time measured from DoTheTransfer instead of the manager's own
            // span.
            if (ConfigurationController.XfrDestinationType == XfrDestinationType.Online)
            {
                resultsViewModel.OverrideTransferTimeSpan(DateTime.Now.Subtract(_transferStartTime));
            }
            JalterelMessage.Instance().RefreshProjectSL();
            JalterelMessage.Instance().RefreshContactManagerList();

            SysAction.RunAction(ShowResults, resultsViewModel);
            // Finishing precedes CleanupDelegates, so the price list presenter's close event no
            // longer reaches this view model afterwards.
            FinishWithViewModel(new ViewModelBaseEventArgs());
            CleanupDelegates();

        }

        /// <summary>
        /// Drops the completion callback so it cannot run after cleanup.
        /// </summary>
        public override void CleanUpMemory()
        {
            _onComplete = null;
            base.CleanUpMemory();
        }

        /// <summary>
        /// Rebuilds the active controller for the current destination with the newly checked
        /// action.
        /// </summary>
        public void OnActionChecked(ActionController selectedController)
        {
            if (_selectedDestination == null
                || selectedController == null)
            {
                return;
            }
            SetConfigurationController(_selectedDestination.DestinationType, selectedController.XfrAction);
        }

        /// <summary>
        /// ActionTypes is announced before the null check, so the view clears its action list even
        /// when the selection is removed.
        /// </summary>
        public void OnDestinationChecked(DestinationController selectedController)
        {
            _selectedDestination = selectedController;
            OnChange(() => ActionTypes);
            if (_selectedDestination == null)
            {
                return;
            }
            SetConfigurationController(_selectedDestination.DestinationType, _selectedDestination.SelectedAction);

        }

        /// <summary>
        /// Must run after DestinationTypes is filled, which in Estimating happens only after the
        /// asynchronous privilege query. It selects the last destination, which is the cloud one
        /// whenever send or receive rights added it, checks Send, and installs a new Rename send
        /// controller instead of the cached one before executing Select.
        /// </summary>
        public void AfterInitializationCheckAutoSend()
        {
            if (_autoSendPickedItems)
            {
                _selectedDestination.IsChecked = false;
                _selectedDestination = DestinationTypes.Last();
                _selectedDestination.IsChecked = true;
                foreach (var item in _selectedDestination.Actions)
                {
                    item.IsChecked = (item.XfrAction == XfrAction.Send);
                }
                SelectButtonLabel = RS.SEND;
                ConfigurationController = new OnlineSendController(_xm8State, ConflictActionEnum.Rename);
                SelectCommand.Execute(null);
            }
        }

        DateTime _transferStartTime;

        /// <summary>
        /// Passed unchanged through HandleSelection to the manager's DoTransfer.
        /// </summary>
        public object ObjTblOverride { get; set; }
    }
}
