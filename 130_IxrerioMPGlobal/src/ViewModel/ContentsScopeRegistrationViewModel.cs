/*
 * Lists, registers and unregisters one user's devices with a remote registration service, exposing
 * state and commands to a WPF view. LoadDevices must run first: it resolves the service host
 * asynchronously and creates the service instance that Register and UnregisterDevice reuse. Each
 * service call returns to a completion method that first checks MemoryCleaned, then updates
 * Devices and the busy flags. Property change notifications go through ThreadSafeOnChange, which
 * routes them to the dispatcher captured in the constructor, so a completion running on another
 * thread still notifies on the dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using ContentsScope;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Busi.ContentsScope;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.ViewModel {
    public class ContentsScopeRegistrationViewModel : ViewModelBase<ViewModelBaseEventArgs> {
        /// <summary>
        /// Registration is offered only while fewer than this many devices are listed: 3 devices
        /// leave IsRegisterEnabled true, and 4 turn it false.
        /// </summary>
        private const int MAX_DEVICE_COUNT = 4;

        /// <summary>
        /// Taken from the constructing thread; Devices and every property notification are tied to
        /// it.
        /// </summary>
        [NotNull]
        readonly Dispatcher _currentDispatcher;

        /// <summary>
        /// Stays null until the host lookup in LoadDevices completes; Register checks for that and
        /// returns without doing anything.
        /// </summary>
        [NotNull]
        IRegistrationService _cloudService;

        [CanBeNull]
        readonly IXm8State _state;

        #region Properties

        [NotNull]
        public BatchObservableCollection<ContentsScope.DeviceInfo> Devices {
            get;
            private set;
        }

        bool _isLoading;

        public bool IsLoading {
            get {
                return _isLoading;
            }
            set {
                // Notifications fire only on a real change, so assigning the same value again
                // raises nothing.
                if (_isLoading != value) {
                    _isLoading = value;
                    ThreadSafeOnChange(() => IsLoading);
                }
            }
        }

        string _loadingMessage;

        public string LoadingMessage {
            get {
                return _loadingMessage;
            }
            set {
                if (_loadingMessage != value) {
                    _loadingMessage = value;
                    ThreadSafeOnChange(() => LoadingMessage);
                }
            }
        }

        string _registerEmail;

        public string RegisterEmail {
            get {
                return _registerEmail;
            }
            set {
                if (_registerEmail != value) {
                    _registerEmail = value;
                    ThreadSafeOnChange(() => RegisterEmail);
                }
            }
        }

        bool _isSendingRegistration;

        public bool IsSendingRegistration {
            get {
                return _isSendingRegistration;
            }
            set {
                if (_isSendingRegistration != value) {
                    _isSendingRegistration = value;
                    ThreadSafeOnChange(() => IsSendingRegistration);
                }
            }
        }

        /// <summary>
        /// Computed from Devices and has no setter, so the code that changes Devices raises its
        /// change notification by hand.
        /// </summary>
        public bool IsRegisterEnabled {
            get {
                return Devices.Count < MAX_DEVICE_COUNT;
            }
        }

        bool _isUnableToConnect;

        public bool IsUnableToConnect {
            get {
                return _isUnableToConnect;
            }
            set {
                if (_isUnableToConnect != value) {
                    _isUnableToConnect = value;
                    ThreadSafeOnChange(() => IsUnableToConnect);
                }
            }
        }

        /// <summary>
        /// Read on each GetXnAddress call, so the value it holds when LoadDevices or Register runs
        /// is the one the service receives.
        /// </summary>
        public string UserCode { get; set; }

        #endregion

        #region UI Strings

        /// <summary>
        /// UI STRING
        /// </summary>
		public string SendingEmailText { get { return RS.CS_SENDING_EMAIL; } }

        /// <summary>
        /// UI STRING
        /// </summary>
		public string DeviceEmailText { get { return RS.CS_DEVICE_EMAIL; } }

        /// <summary>
        /// UI STRING
        /// </summary>
		public string DeviceNameText { get { return RS.CS_DEVICE_NAME; } }

        /// <summary>
        /// UI STRING
        /// </summary>
		public string RegistrationDateText { get { return RS.CS_REGISTRATION_DATE; } }

        /// <summary>
        /// UI STRING
        /// </summary>
		public string UnregisterDeviceText { get { return RS.CS_UNREGISTER_DEVICE; } }

        /// <summary>
        /// UI STRING
        /// </summary>
		public string RegisterLinkText { get { return RS.CS_REGISTER_CONTENTSSCOPE_APPLICATION; } }

        /// <summary>
        /// UI STRING
        /// </summary>
		public string ContentsScopeHeaderText { get { return RS.CONTENTS_SCOPE; } }
        
        /// <summary>
        /// UI STRING
        /// </summary>
		public string OkButtonText { get { return Core.Data.Res.RS.OK; } }

        /// <summary>
        /// UI STRING
        /// </summary>
		public string CancelButtonText { get { return Core.Data.Res.RS.CANCEL; } }

        /// <summary>
        /// UI STRING
        /// </summary>
		public string UnableToConnectText { get { return RS.CS_COMMUNICATION_ERROR; } }

        #endregion

        #region Actions

        public RelayCommand<ContentsScope.DeviceInfo> UnregisterCommand { get; private set;  }
        public RelayCommand RegisterCommand { get; private set; }

        #endregion

        public event Action RegisterComplete;

        public ContentsScopeRegistrationViewModel(IXm8State state) {
            _state = state;
            _currentDispatcher = Dispatcher.CurrentDispatcher;

            Devices = new BatchObservableCollection<ContentsScope.DeviceInfo>(_currentDispatcher);

            UnregisterCommand = new RelayCommand<ContentsScope.DeviceInfo>(UnregisterDevice);
            RegisterCommand = new RelayCommand(Register);
        }


        public void LoadDevices() {
            IsLoading = true;

            // IsLoading goes true before the host lookup and is cleared only in
            // OnGetRegisteredDevicesComplete; LoadingMessage is set once the host is known.
            MILUtils.GetXactContentsQueryHostAsync(
                url => {
                    _cloudService = new RegistrationService(url);

                    LoadingMessage = RS.CS_LOADING_DEVICES;
                    _cloudService.GetRegisteredDevices(
                            GetXnAddress(),
                            OnGetRegisteredDevicesComplete);
                });
        }

        void OnGetRegisteredDevicesComplete(IList<ContentsScope.DeviceInfo> deviceInfos, RegistrationServiceStatus status) {
            if (MemoryCleaned) {
                return;
            }

            // Appends to whatever Devices already holds; nothing is cleared first, so each
            // LoadDevices call adds its results to the list.
            Devices.AddRange(deviceInfos);

            ThreadSafeOnChange(() => IsRegisterEnabled);

            IsLoading = false;

            // The received list is still added, and loading has already ended, before the
            // connection failure is flagged.
            if(status == RegistrationServiceStatus.CommunicationError) {
                IsUnableToConnect = true;
            }
        }

        void Register() {
            if (_cloudService == null) {
                return;
            }

            // An invalid address shows an error without contacting the service; a valid one sets
            // the sending flag, which OnRegisterComplete clears.
            if(Mail.IsEmailValid(RegisterEmail)) {
                IsSendingRegistration = true;

                _cloudService.RegisterDevice(
                        RegisterEmail,
                        GetXnAddress(),
                        OnRegisterComplete);
            }
            else {
                ShowError(RS.XCC_CREATE_INVALID_EMAIL);
            }
        }

        void OnRegisterComplete(RegistrationServiceStatus status) {
            if (MemoryCleaned) {
                return;
            }

            IsSendingRegistration = false;

            // Only Success raises RegisterComplete and only CommunicationError shows a message;
            // any other status just ends the sending state.
            switch (status) {
                case RegistrationServiceStatus.Success:
                    RegisterComplete.RunAction();
                    break;

                case RegistrationServiceStatus.CommunicationError:
                    ShowError(RS.CS_COMMUNICATION_ERROR);
                    break;
            }
        }

        void UnregisterDevice(ContentsScope.DeviceInfo device) {
            // Nothing is sent unless the user confirms; on yes, the unregister message is set
            // before IsLoading goes true.
            AskYesNoQuestion(RS.EW_ARE_YOU_SURE_QMARK, (yes => {
                if (yes) {
                    LoadingMessage = RS.CS_UNREGISTERING_DEVICE;
                    IsLoading = true;

                    _cloudService.UnregisterDevice(
                            device.DeviceId,
                            OnUnregisterComplete);
                }
            }));
        }

        void OnUnregisterComplete(RegistrationServiceStatus status, string deviceId) {
            if (MemoryCleaned) {
                return;
            }

            IsLoading = false;

            switch (status) {
                case RegistrationServiceStatus.Success:
                // DeviceDoesNotExist is handled like Success: the service no longer holds the
                // device, so it is dropped from the local list too.
                case RegistrationServiceStatus.DeviceDoesNotExist:
                    // The device is found by the id the service reports back; if it is no longer
                    // listed, nothing changes and no notification is raised.
                    var device = Devices.FirstOrDefault(d => d.DeviceId == deviceId);
                    if (device != null) {
                        Devices.Remove(device);
                        ThreadSafeOnChange(() => IsRegisterEnabled);
                    }
                    break;

                case RegistrationServiceStatus.CommunicationError:
                    ShowError(RS.CS_COMMUNICATION_ERROR);
                    break;
            }
        }

        /// <summary>
        /// ContentsScopeUtil builds the address from UserCode and the state, and the result may be
        /// null; the same address is used to fetch devices and to register one.
        /// </summary>
        [CanBeNull]
        string GetXnAddress() {
            return ContentsScopeUtil.GetXnAddress(UserCode, _state);
        }

        void ThreadSafeOnChange<EventType>(System.Linq.Expressions.Expression<Func<EventType>> propertyExpression) {
            // On the dispatcher thread the notification is raised at once; on any other thread it
            // is queued with BeginInvoke and runs later, after the caller has moved on.
            if (_currentDispatcher.CheckAccess()) {
                OnChange(propertyExpression);
            }
            else {
                _currentDispatcher.BeginInvoke(
                        new Action(() => OnChange(propertyExpression)));
            }
        }
    }
}
