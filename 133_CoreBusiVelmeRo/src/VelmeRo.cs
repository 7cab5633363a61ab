using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;

namespace Core.Busi.VelmeRo
{
    #region Events

    /// <summary>
    /// An event handler method for connection status events.
    /// </summary>
    public delegate void ConnectionStatusEventHandler(object sender, ConnectionStatusEventArgs e);

    /// <summary>
    /// An event handler method for log status events.
    /// </summary>
    public delegate void LogEventHandler(object sender, LogEventArgs e);

    /// <summary>
    /// An event handler method for a new mil update that is available
    /// </summary>
    public delegate bool MilUpdateAvailableEventHandler(object sender, MilUpdateAvailableEventArgs e);

    /// <summary>
    /// An event handler method for unexpected exceptions.
    /// </summary>
    public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);

    /// <summary>
    /// An event handler method for pre-register event.
    /// </summary>
    public delegate bool PreRegisterEventHandler(object sender, PreRegisterEventArgs e);

    /// <summary>
    /// An event handler method for register event.
    /// </summary>
    public delegate bool RegisterEventHandler(object sender, RegisterEventArgs e);

    /// <summary>
    /// An event handler method for skip large file event.
    /// </summary>
    public delegate bool SkipLargeFileEventHandler(object sender, SkipLargeFileEventArgs e);

    /// <summary>
    /// An event handler method for install event.
    /// </summary>
    public delegate InstallReturnState InstallEventHandler(object sender, InstallEventArgs e);

    /// <summary>
    /// An event handler method for license event.
    /// </summary>
    public delegate bool LicenseEventHandler(object sender, LicenseEventArgs e);

    /// <summary>
    /// An event handler method for undeletable managed file event.
    /// </summary>
    public delegate void SmartObjectEventHandler(object sender, SmartObjectEventArgs e);

    /// <summary>
    /// An event handler method for file uploaded to XN event.
    /// </summary>
    public delegate void FileUploadedEventHandler(object sender, FileUploadEventArgs e);

    /// <summary>
    /// An event handler method for exportXML uploaded event.
    /// </summary>
    public delegate void ExportUploadedXMLEventHandler(object sender, DataUploadEventArgs e);

    /// <summary>
    /// An event handler method for digicam uploaded event.
    /// </summary>
    public delegate void DCObjectUploadedEventHandler(object sender, DCUploadEventArgs e);

    /// <summary>
    /// An event handler method for estimate uploaded event.
    ///</summary>
    public delegate void EstimateUploadedEventHandler(object sender, EstimateUploadEventArgs e);

    /// <summary>
    /// An event handler method for feedback uploaded event.
    ///</summary>
    public delegate void FeedbackUploadedEventHandler(object sender, FeedbackUploadEventArgs e);

    /// <summary>
    /// An event handler method for postal match update event.
    ///</summary>
    public delegate void PostalMatchUpdateEventHandler(object sender, PostalMatchEventArgs e);

    /// <summary>
    /// An event handler method for posal match update smartobject event.
    ///</summary>
    public delegate void PostalMatchUpdateSmartObjectEventHandler(object sender, PostalMatchEventArgs e);

    /// <summary>
    /// An event handler method for Admin Assignment Upload event.
    ///</summary>
    public delegate void AdminAssignmentUploadedEventHandler(object sender, AdminAssignmentUploadEventArgs e);

    /// <summary>
    /// An event handler method for smart objects waiting event.
    /// </summary>
    public delegate void ObjectsWaitingEventHandler(object sender, ObjectsWaitingEventArgs e);

    /// <summary>
    /// An event handler method for assignment smartobject deleteable event.
    /// </summary>
    public delegate void AssignmentSmartObjectDeletableEventHandler(object sender, SmartObjectUpdateEventArgs e);
    
    /// <summary>
    /// An event handler method for price list event.
    /// </summary>
    public delegate bool PriceListEventHandler(object sender, PriceListEventArgs e);

    /// <summary>
    /// An event handler method for claim number event.
    /// </summary>
    public delegate bool ClaimNumberEventHandler(object sender, ClaimNumberEventArgs e);

    /// <summary>
    /// An event handler method for transfer event.
    /// </summary>
    public delegate void TransferEventHandler(object sender, TransferEventArgs e);

    #endregion

    #region Enums

    /// <summary>
    /// An enumeration for the stages a connection can go through.
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// The connection has not yet been made.
        /// </summary>
        NotConnected = 0,
        /// <summary>
        /// The connection was lost.
        /// </summary>
        Disconnected = 6,

        /// <summary>
        /// Obtaining connection.
        /// </summary>
        Connecting = 7,
        
        /// <summary>
        /// The connection is connected.
        /// </summary>
        Connected = 1,

        /// <summary>
        /// The server is performing a security handshake.
        /// </summary>
        Handshaking = 2,
        
        /// <summary>
        /// The user's licenses are being downloaded and verified.
        /// </summary>
        VerifyingLicenses = 3,
        
        /// <summary>
        /// The user's registration is being verified.
        /// </summary>
        VerifyingRegistration = 4,

        /// <summary>
        /// Checking the inventory...
        /// </summary>
        CheckingInventory = 5
    }

    /// <summary>
    /// An enumeration of the Exception Types.
    /// </summary>
    public enum ExceptionType
    {
        /// <summary>
        /// Special cases.
        /// </summary>
        SpecialCase = -1,

        /// <summary>
        /// The key code could not be verified.
        /// </summary>
        Keycode = 23002,
        
        /// <summary>
        /// The uninstall packet was not processed correctly.
        /// </summary>
        Uninstall = 23003,
        
        /// <summary>
        /// Data received was not what was expected.
        /// </summary>
        UnexpectedData = 44011,
        
        /// <summary>
        /// The serial number could not be verified.
        /// </summary>
        SerialNumber = 44012,
        
        /// <summary>
        /// An error occured during sending.
        /// </summary>
        Send = 44017,

        /// <summary>
        /// An error occcured during handshaking.
        /// </summary>
        Handshake = 44018,
        
        /// <summary>
        /// An error occurred during registration.
        /// </summary>
        Registration = 44022,
        
        /// <summary>
        /// An error occurred during reception.
        /// </summary>
        Receive = 44026,

        /// <summary>
        /// Generic error.
        /// </summary>
        GenericError = 44027,

        // Named by 133's UploadProtocol, which no version of the enum held; added at the end, no number moved.
        None = 0,
        Unknown = -2
    }

    /// <summary>
    /// Manual registration type enumeration.
    /// </summary>
    public enum ManualRegistrationTypeEnum
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,
        /// <summary>
        /// New registration.
        /// </summary>
        New,
        /// <summary>
        /// Existing registration.
        /// </summary>
        Existing,
        /// <summary>
        /// Security Code.
        /// </summary>
        SecurityCode,
        /// <summary>
        /// Swapped.
        /// </summary>
        Swapped
    }

    /// <summary>
    /// Register style enumeration.
    /// </summary>
    public enum RegisterStyleEnum
    {
        /// <summary>
        /// Skip over registration for this callback.
        /// </summary>
        Skip = 0,
        /// <summary>
        /// Manual registration.
        /// </summary>
        Manual = 1,
        /// <summary>
        /// Temporary registration.
        /// </summary>
        Temporary = 2,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        AutoShowMessageIfNecessary = 3,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        Register = 4,
        // Named by 107 (Ixrerio.App.Helper: the latch and first-time licence connections), which no version of the enum held; added at the end, no number moved.
        Confirm = 5,
        // Named by 107 (Ixrerio.App.Helper's LaunchSpecial: the outbox send), which no version of the enum held; added at the end, no number moved.
        NextAvailable = 6
    }

    /// <summary>
    /// Upload/download style enumeration.
    /// </summary>
    public enum UploadDownloadStyleEnum
    {
        /// <summary>
        /// Skip this.
        /// </summary>
        Skip = 0,
        /// <summary>
        /// Upload only.
        /// </summary>
        Upload = 1,
        /// <summary>
        /// Download only.
        /// </summary>
        Download = 2,
        /// <summary>
        /// Both upload and download.
        /// </summary>
        Both = 3,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        MauiAsRequired = 4,
        // Named by 142 (Ixrerio.MP.EWD: the XactContents price-list request), which no version of the enum held; added at the end, no number moved.
        ClearUploadOutboxDownloadSmartObjs = 5,
        // Named by 107 (Ixrerio.App.Helper: the latch and first-time licence connections), which no version of the enum held; added at the end, no number moved.
        Quick = 6,
        // Named by 149 (Ixrerio.UI.EWD: the contents collaboration's connection), which no version of the enum held; added at the end, no number moved.
        Normal = 7,
    }

    /// <summary>
    /// License style enumeration.
    /// </summary>
    public enum LicenseStyleEnum
    {
        /// <summary>
        /// Skip over install for this callback.
        /// </summary>
        Skip = 0,
        /// <summary>
        /// Install the requested license.
        /// </summary>
        Install = 1,
        /// <summary>
        /// Latch the requested license.
        /// </summary>
        Latch = 2,
        /// <summary>
        /// Uninstall the requested license.
        /// </summary>
        Uninstall = 3,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        CanSucceed = 4,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        AutoUpdateWorkflow = 5,
        // Named by 107 (Ixrerio.App.Helper: the latch and first-time licence connections), which no version of the enum held; added at the end, no number moved.
        CallCenter = 6,
        Remote = 7,
        // Named by 107 (Ixrerio.App.Helper's LaunchSpecial: the outbox send), which no version of the enum held; added at the end, no number moved.
        Update = 8
    }

    /// <summary>
    /// Which users to request data for when connecting.
    /// </summary>
    public enum RequestForUsersEnum
    {
        /// <summary>
        /// The current user only.
        /// </summary>
        CurrentOnly = 0,
        /// <summary>
        /// The empty user only.
        /// </summary>
        EmptyOnly = 1,
        /// <summary>
        /// The current and the empty user.
        /// </summary>
        CurrentAndEmpty = 2,
        /// <summary>
        /// All users.
        /// </summary>
        All = 3,
        // Named by 133's DownloadProtocol, which no version of the enum held; added at the end, no number moved.
        NotSet = 4,
        // Named by 078, which no version of the enum held; added at the end, no number moved.
        WorkerOrClaim = 5,
        // Named by 078, which no version of the enum held; added at the end, no number moved.
        YourMessagesOnly = 6,
        // Named by 112 (Ixrerio.MP.XactNet), which no version of the enum held; added at the end, no number moved.
        ConnectIfNoOutbox = 7,
        OriginalOutboxProcessing = 8,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        AddUsers = 9,
        // Named by 142 (Ixrerio.MP.EWD: the XactContents price-list request), which no version of the enum held; added at the end, no number moved.
        Skip = 10,
        // Named by 107 (Ixrerio.App.Helper: the latch and first-time licence connections), which no version of the enum held; added at the end, no number moved.
        RequestFormForUsername = 11,
    }

    /// <summary>
    /// Outbox flags to determine what is processed in the Outbox during sending.
    /// </summary>
    [Flags, Serializable]
    public enum OutboxFlagEnum
    {
        /// <summary>
        /// Process requests.
        /// </summary>
        Outbox = 1,
        /// <summary>
        /// Auto-request.
        /// </summary>
        Auto = 2,
        /// <summary>
        /// Feedback.
        /// </summary>
        Feedback = 4,
        /// <summary>
        /// Field sales data collection.
        /// </summary>
        DataCol = 8,
        /// <summary>
        /// Quick Upload.
        /// </summary>
        QuickReq = 16,
        /// <summary>
        /// Process all requests except field sales data collection.
        /// </summary>
        All = Outbox | Auto | Feedback | QuickReq,
        /// <summary>
        /// Default processing - process requests, auto-requests and feedback.
        /// </summary>
        Default = Outbox | Auto | Feedback,
        // Named by 142 (Ixrerio.MP.EWD: the XactContents price-list request), which no version of the enum held; added at the end, no number moved.
        IncludeSmartObjs = 32,
        CloseWhenCompleted = 64,
        // Named by 107 (Ixrerio.App.Helper: the latch and first-time licence connections), which no version of the enum held; added at the end, no number moved.
        Nothing = 0,
        FailOnData = 128,
    }

    #endregion

    #region Interfaces

    /// <summary>
    /// Provides external callers with access to the velmero client.
    /// </summary>
    public interface IVelmeroClient
    {
        /// <summary>
        /// Raised when a warning must be shown to the user.
        /// </summary>
        event Action<string, Action> SendWarning;

        /// <summary>
        /// Creates a request for a custom price list.
        /// </summary>
        void CreateCustomPlRequest(string profile, string priceListId, string culture, Action<bool, bool, string, string> onComplete, Action<string, string, IEnumerable<XnItemMessage>, bool> update);

        /// <summary>
        /// Creates a request for a custom price list with a stamp.
        /// </summary>
        void CreateCustomPlWithStampRequest(string profile, string priceListId, string stamp, string culture, Action<bool, bool, string, string> onComplete, Action<string, string, IEnumerable<XnItemMessage>, bool> update);

        /// <summary>
        /// Creates a price list request for the given cities.
        /// </summary>
        void CreatePlRequest(string profile, ObservableCollection<string> cities, string state, string country, string date, string culture, Action<bool, bool, ObservableCollection<string>, string> onComplete, Action<string, string, IEnumerable<XnItemMessage>, bool> update);

        /// <summary>
        /// Creates a price list request for the given zip code.
        /// </summary>
        void CreatePlRequestByZip(string profile, string zip, string country, string date, string culture, Action<bool, bool, string, string> onComplete, Action<string, string, IEnumerable<XnItemMessage>, bool> update);

        /// <summary>
        /// Connects to XN.
        /// </summary>
        void ConnectToXN(bool includeInventory, RequestForUsersEnum requestForUsers, string culture, Action<string, string, IEnumerable<XnItemMessage>, bool> update);

        /// <summary>
        /// Installs new profiles from the serialized selection list.
        /// </summary>
        void InstallNewProfiles(string serializedSelectionList, Action<string, string, bool> update);
    }

    /// <summary>
    /// The results of an XN connection.
    /// </summary>
    public interface IXnetConnectResults
    {
        /// <summary>
        /// Whether the application is shutting down.
        /// </summary>
        bool ShuttingDown { get; }
    }

    #endregion

    /// <summary>
    /// Delegate for a callback to set the status of the connection attempt.
    /// </summary>
    /// <param name="status">The status of the connection.</param>
    public delegate void ConnectionStatusHandler(string status);

    /// <summary>
    /// Delegate for a callback after a connection was made.
    /// </summary>
    /// <param name="connectionResults">The results of the connection.</param>
    public delegate void AfterConnectHandler(ConnectionResults connectionResults);

    /// <summary>
    /// Delegate for a callback to handle situations where shutdown is needed.
    /// </summary>
    /// <param name="shutdownInfo">Information about the needed shutdown.</param>
    public delegate void NeedToShutdownHandler(ShutdownInfo shutdownInfo);

    /// <summary>
    /// Delegate for a callback to check if the user's reply to a question is YES.
    /// </summary>
    /// <param name="question">The question to be answered.</param>
    /// <param name="defaultButtonIsYes">Whether or not the default button is Yes (if false, the default button will be No).</param>
    public delegate bool CoreMessageYesNoQuestionEqualYesHandler(string question, bool defaultButtonIsYes);

    /// <summary>
    /// Delegate for a callback to check if the user's reply to a question is RETRY.
    /// </summary>
    /// <param name="question">The question to be answered.</param>
    public delegate bool CoreMessageRetryCancelQuestionEqualRetryHandler(string question);

    /// <summary>
    /// Delegate for a callback to provide the external callers with access to the velmero client
    /// </summary>
    public delegate IVelmeroClient GetVelmeRoClientHandler();

    /// <summary>
    /// Delegate for a callback invoked before a smart object is added to a table.
    /// </summary>
    public delegate void BeforeAddSmartObjToTableHandler(SmartObject smObj);

    /// <summary>
    /// Delegate to handle situations where the current user address could change.
    /// </summary>
    public delegate string PreviousVersionVelmeRoAddressHandler();
}
