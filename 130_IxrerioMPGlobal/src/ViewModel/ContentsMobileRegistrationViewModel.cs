/*
 * Backs a view that lists, registers and unregisters mobile devices for a user. LoadDevices first
 * resolves a query host asynchronously and only then creates the registration service, so Register
 * and the unregister confirmation rely on LoadDevices having completed that step. Service
 * callbacks may arrive on other threads, and each returns early once MemoryCleaned is set. All
 * property notifications pass through ThreadSafeOnChange, which marshals them to the dispatcher
 * captured in the constructor. The register option is derived from the device count rather than
 * stored.
 */
namespace Ixrerio.MP.Global.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows.Threading;
    using Busi.ContentsMobile;

    using Core.Busi;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.NoRes;
    using Core.Sys.Windows;
    using Core.Sys.Windows.MVVM;
    using Ixrerio.Data.Res;
    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;
    using CanBeNullAttribute = Core.Sys.NoRes.CanBeNullAttribute;
    using RelayCommand = Core.Sys.Windows.RelayCommand;
    using Mail = Core.Sys.Windows.Mail;
    using Ixrerio.Interface.ITables;

    public class ContentsMobileRegistrationViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Upper bound on registered devices. IsRegisterEnabled is true only while Devices holds
        /// fewer than this: with 4 devices registering is allowed, with 5 it is not.
        /// </summary>
        private const int MAX_DEVICE_COUNT = 5;

        /// <summary>
        /// Dispatcher of the thread that ran the constructor. ThreadSafeOnChange and the Devices
        /// collection treat it as the UI thread, so the view model should be built on that thread.
        /// </summary>
        [NotNull]
        private readonly Dispatcher _currentDispatcher;
        [NotNull]
        public BatchObservableCollection<DeviceInfo> Devices { get; private set; }
        /// <summary>
        /// Assigned only inside the LoadDevices callback, so it stays null until the host lookup
        /// has returned. Register and the unregister confirmation dereference it.
        /// </summary>
        [NotNull]
        private IRegistrationService _registrationService;
        [NotNull]
        private readonly IRegistrationStringsProvider _registrationStringsProvider;
        /// <summary>
        /// May be null; GetXid checks it before reading the user record.
        /// </summary>
        [CanBeNull]
        private readonly IXm8State _state;
        [CanBeNull]
        private readonly IRegistrationServiceFactory _registrationServiceFactory;

        private bool _isLoading;
        private string _loadingMessage;
        private string _registerEmail;
        private bool _isSendingRegistration;
        private bool _isUnableToConnect;

        /// <summary>
        /// Creates the strings provider at once so the text properties work before any device load,
        /// and wires both commands to the private handlers.
        /// </summary>
        public ContentsMobileRegistrationViewModel(IXm8State state, IRegistrationServiceFactory registrationServiceFactory)
        {
            _state = state;
            _registrationServiceFactory = registrationServiceFactory;
            _registrationStringsProvider = _registrationServiceFactory.CreateStringsProvider();
            _currentDispatcher = Dispatcher.CurrentDispatcher;
            Devices = new BatchObservableCollection<DeviceInfo>(_currentDispatcher);
            UnregisterCommand = new Core.Sys.Windows.RelayCommand<DeviceInfo>(UnregisterDevice);
            RegisterCommand = new RelayCommand(Register);
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            // Setters in this class raise a notification only when the value actually changes.
            // They route it through ThreadSafeOnChange, so they can be set from service callbacks
            // off the UI thread.
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    ThreadSafeOnChange(() => IsLoading);
                }
            }
        }

        public string LoadingMessage
        {
            get { return _loadingMessage; }
            set
            {
                if (_loadingMessage != value)
                {
                    _loadingMessage = value;
                    ThreadSafeOnChange(() => LoadingMessage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the plain text user-specified email to sync to.
        /// </summary>
        public string RegisterEmail
        {
            get { return _registerEmail; }
            set
            {
                if (_registerEmail != value)
                {
                    _registerEmail = value;
                    ThreadSafeOnChange(() => RegisterEmail);
                }
            }
        }

        public bool IsSendingRegistration
        {
            get { return _isSendingRegistration; }
            set
            {
                if (_isSendingRegistration != value)
                {
                    _isSendingRegistration = value;
                    ThreadSafeOnChange(() => IsSendingRegistration);
                }
            }
        }

        public Core.Sys.Windows.RelayCommand<DeviceInfo> UnregisterCommand { get; private set; }
        public RelayCommand RegisterCommand { get; private set; }

        /// <summary>
        /// Computed on every read with no backing field, so nothing notifies the view
        /// automatically; code that adds or removes devices raises the change for this property
        /// itself.
        /// </summary>
        public bool IsRegisterEnabled
        {
            get
            {
                return Devices.Count < MAX_DEVICE_COUNT;
            }
        }

        public bool IsUnableToConnect
        {
            get { return _isUnableToConnect; }
            set
            {
                if (_isUnableToConnect != value)
                {
                    _isUnableToConnect = value;
                    ThreadSafeOnChange(() => IsUnableToConnect);
                }
            }
        }

        /// <summary>Gets the application state.</summary>
        [CanBeNull]
        public IXm8State Xm8State
        {
            get { return _state; }
        }

        /// <summary>Gets or sets the code referencing which user's registered devices to show.</summary>
        public string UserCode { get; set; }

        public string SendingEmailText
        {
            get { return _registrationStringsProvider.SendingEmailText; }
        }

        public string DeviceEmailText
        {
            get { return _registrationStringsProvider.DeviceEmailText; }
        }

        public string DeviceNameText
        {
            get { return _registrationStringsProvider.DeviceNameText; }
        }

        public string RegistrationDateText
        {
            get { return _registrationStringsProvider.RegistrationDateText; }
        }

        public string UnregisterDeviceText
        {
            get { return _registrationStringsProvider.UnregisterDeviceText; }
        }

        public string RegisterLinkText
        {
            get { return _registrationStringsProvider.RegisterLinkText; }
        }

        public string ContentsMobileHeaderText
        {
            get { return _registrationStringsProvider.HeaderText; }
        }

        /// <summary>
        /// Button captions come from the shared core resources, not from the registration strings
        /// provider.
        /// </summary>
        public string OkButtonText
        {
            get { return Core.Data.Res.RS.OK; }
        }

        public string CancelButtonText
        {
            get { return Core.Data.Res.RS.CANCEL; }
        }

        public string UnableToConnectText
        {
            get { return _registrationStringsProvider.UnableToConnectText; }
        }

        /// <summary>
        /// Raised only when a registration request reports Success.
        /// </summary>
        public event Action RegisterComplete;

        /// <summary>
        /// Sets IsLoading before the asynchronous host lookup; IsLoading is cleared again in
        /// OnGetRegisteredDevicesComplete, not here.
        /// </summary>
        public void LoadDevices()
        {
            IsLoading = true;
            MILUtils.GetXactContentsQueryHostAsync(_state, url =>
            {
                // A new service is created from the resolved URL on every load, replacing any
                // earlier one.
                _registrationService = _registrationServiceFactory.Create(url);

                LoadingMessage = RS.CM_LOADING_DEVICES;

                // The service itself decides whether the user code is forced into the address, so
                // the address is built only after the service exists.
                _registrationService.GetRegisteredDevices(
                    GetXnAddress(_registrationService.AlwaysIncludeUserInXnAddress),
                    OnGetRegisteredDevicesComplete);
            });
        }

        private void OnGetRegisteredDevicesComplete(IList<DeviceInfo> deviceInfos, RegistrationServiceStatus status)
        {
            // Results arriving after the view model's memory was cleaned are dropped without
            // touching any state.
            if (MemoryCleaned)
            {
                return;
            }

            // Appends to whatever Devices already holds rather than replacing it, then refreshes
            // IsRegisterEnabled since the count changed.
            Devices.AddRange(deviceInfos);
            ThreadSafeOnChange(() => IsRegisterEnabled);
            IsLoading = false;

            // IsLoading is cleared for any status. Only a communication error shows the
            // unable-to-connect state, and this class never sets it back to false.
            if (status == RegistrationServiceStatus.CommunicationError)
            {
                IsUnableToConnect = true;
            }
        }

        private void Register()
        {
            // An invalid address shows an error box and sends nothing, leaving
            // IsSendingRegistration unchanged.
            if (Mail.IsEmailValid(RegisterEmail))
            {
                IsSendingRegistration = true;
                _registrationService.RegisterDevice(RegisterEmail, GetXid(), GetXnAddress(_registrationService.AlwaysIncludeUserInXnAddress), OnRegisterComplete);
            }
            else
            {
                ShowMessageBox(MessageType.Error, RS.XCC_CREATE_INVALID_EMAIL, null, default(MessageBoxAutoId));
            }
        }

        private void OnRegisterComplete(RegistrationServiceStatus status)
        {
            if (MemoryCleaned)
            {
                return;
            }

            // The sending flag is cleared for every status. Statuses other than Success and
            // CommunicationError produce no message and no event.
            IsSendingRegistration = false;
            switch (status)
            {
                case RegistrationServiceStatus.Success:
                    SysAction.RunAction(RegisterComplete);
                    break;
                case RegistrationServiceStatus.CommunicationError:
                    ShowMessageBox(MessageType.Error, RS.CM_COMMUNICATION_ERROR, null, default(MessageBoxAutoId));
                    break;
            }
        }

        private void UnregisterDevice(DeviceInfo device)
        {
            // The request is sent only from the message box's closed callback, and only when the
            // user answers Ok. Cancel leaves the list and loading state untouched.
            var box = new MessageBoxInfo
            {
                ClosedEvent = (result, model) =>
                {
                    if (result == Result.Ok)
                    {
                        LoadingMessage = RS.CM_UNREGISTERING_DEVICE;
                        IsLoading = true;
                        _registrationService.UnregisterDevice(device, OnUnregisterComplete);
                    }
                }
            };

            ShowMessageBox(MessageType.OkCancel, RS.EW_ARE_YOU_SURE_QMARK, box, default(MessageBoxAutoId));
        }

        private void OnUnregisterComplete(RegistrationServiceStatus status, string deviceId)
        {
            if (MemoryCleaned)
            {
                return;
            }

            IsLoading = false;
            switch (status)
            {
                // DeviceDoesNotExist is handled like Success: the server no longer has the device,
                // so the local entry is removed as well. The lookup uses the device ID passed back
                // with the status, and an unknown ID changes nothing.
                case RegistrationServiceStatus.Success:
                case RegistrationServiceStatus.DeviceDoesNotExist:
                {
                    var deviceInfo = Devices.FirstOrDefault(d => d.DeviceId == deviceId);
                    if (deviceInfo != null)
                    {
                        Devices.Remove(deviceInfo);
                        ThreadSafeOnChange(() => IsRegisterEnabled);
                    }

                    break;
                }

                case RegistrationServiceStatus.CommunicationError:
                    ShowMessageBox(MessageType.Error, RS.CM_COMMUNICATION_ERROR, null, default(MessageBoxAutoId));
                    break;
            }
        }

        /// <summary>
        /// Delegates to ContentsMobileUtil with the current UserCode and state; the result can be
        /// null.
        /// </summary>
        [CanBeNull]
        private string GetXnAddress(bool alwaysIncludeUser)
        {
            return ContentsMobileUtil.GetXnAddress(UserCode, _state, alwaysIncludeUser);
        }

        [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
        private string GetXid()
        {
            // Returns an empty string instead of failing when the state, user record or user
            // document is missing.
            if (_state == null || _state.UserRecord == null || _state.UserRecord.UserDoc == null)
            {
                return string.Empty;
            }

            return _state.UserRecord.UserDoc.XidLogin;
        }

        #region ThreadSafe OnChange Wrappers

        /// <summary>
        /// Thread-safe implementation of OnChange.
        /// </summary>
        private void ThreadSafeOnChange<EventType>(System.Linq.Expressions.Expression<Func<EventType>> propertyExpression)
        {
            // if we are on the UI thread
            if (_currentDispatcher.CheckAccess())
            {
                OnChange(propertyExpression);
            }
            else
            {
                // Off the UI thread the notification is queued with BeginInvoke, so it runs later
                // on the dispatcher and the caller does not wait for it.
                _currentDispatcher.BeginInvoke((Action)(() =>
                {
                    OnChange(propertyExpression);
                }));
            }
        }

        #endregion
    }
}
