/*
 * Runs a client session with a server as a stack of protocol objects. Start pushes a handshake
 * protocol, and Step runs the top protocol's DoStep again and again while the _ready flag is set;
 * the Call helpers push nested protocols and Return pops them. The control and data connections
 * are built on demand and wired to handlers that log traffic, report transfer progress, set
 * _ready, and re-enter Step when asynchronous I/O finishes. Alongside stepping, the class queues
 * outbound smart objects by stamp and records received ones. It asks the host through delegate
 * fields for licence, install and registration decisions, and updates stored licence and
 * address-error state. When the stack empties or a fatal exception occurs, OnProtocolComplete
 * either restarts the session or raises ProtocolComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.IO;
using Core.Interface.ITables;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.Res;
using Core.Data.VelmeRo;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Busi.VelmeRo
{
    /// <summary>
    /// One instance holds a whole session, and Restart reuses it. Fields that Reset does not touch
    /// carry over into the restarted session: the smart-object lists, locked upload IDs,
    /// Exceptions, ForceRegistrationAsked and the register override.
    /// </summary>
    public class ProtocolManager : IDisposable
    {
        #region Private constants

        // This is static for Datacol data collector connections.
        private const string DC_SERIAL_NUMBER = "0H8WSFARMDATCOL";

        // 10004 == WSAEINTR, which occurs when hitting cancel during the initial 
        // connection. 
        private const int WSAEINTR = 10004;

        #endregion

        #region Internal constants

        /// <summary>
        /// These are error numbers compared with codes returned by the server. Err9, Err11, Err19,
        /// Err56, Err57 and Err58 form the set that IsVelmeRoAddressError accepts, and
        /// OnProtocolComplete picks a different re-registration question when the stored error is
        /// Err11.
        /// </summary>
        internal const int Err8 = 8;
        internal const int Err9 = 9;
        internal const int Err11 = 11;
        internal const int Err19 = 19;
        internal const int Err56 = 56;
        internal const int Err57 = 57;
        internal const int Err58 = 58;
        internal const int Err46 = 46;
        internal const int Err47 = 47;
        internal const int Err94 = 94;

        #endregion

        #region Private fields

        /// <summary>
        /// Supplies the tables, profile switching, user code and instance number that the helpers
        /// in this class read or write.
        /// </summary>
        private readonly ICoreState _coreState;

        /// <summary>
        /// Folder of the ini file that GetCDKey reads. It is set from Paths.DataCorePath, the same
        /// folder GetVelmeRoAddress reads directly.
        /// </summary>
        private readonly string _iniPath;

        private readonly string _user;

        /// <summary>
        /// Backing field for CtrlConn. Dispose disposes it, and the receive and send handlers
        /// compare the sender with it to tell control traffic from data traffic.
        /// </summary>
        private ControlConnection _ctrlConn;

        /// <summary>
        /// Backing field for DataConn. Its ReceiveMode and SendMode decide whether the traffic
        /// handlers log text, log byte counts or report transfer progress.
        /// </summary>
        private DataConnection _dataConn;

        /// <summary>
        /// Holds Protocol objects, and the top one is the one Step drives. Call pushes a nested
        /// protocol, Return pops it after running its Cleanup, and Cleanup and Reset empty the
        /// whole stack.
        /// </summary>
        private readonly Stack _protocolStack = new Stack();

        /// <summary>
        /// Loop condition for Step. It is cleared before each DoStep and set again by Call, Ready,
        /// Return or a connection's Ready event. If nothing sets it, stepping stops until a
        /// connection's Step event calls Step again.
        /// </summary>
        private bool _ready = false;

        /// <summary>
        /// Set through SetMFN or the MFN property. SetMFN also turns IsQuickReq on; the MFN setter
        /// does not.
        /// </summary>
        private string _mfn = String.Empty;

        public readonly ConnectionResults ConnectionResults;

        /// <summary>
        /// Filled lazily by Users and never rebuilt, so changes to the user table after the first
        /// read are not seen by this instance.
        /// </summary>
        private Dictionary<string, UserSelectionItem> _users;

        public readonly SmartObjectLists SmartObjectLists = new SmartObjectLists();

        /// <summary>
        /// Upload IDs that were reported locked. SendItemLocked keeps any record carrying one of
        /// these IDs out of NeedToSend.
        /// </summary>
        private List<String> _sendObjsLocked = new List<String>();

        /// <summary>
        /// Start sets this to StyleKnown when a manual registration type is already known, and
        /// IsNewRegistration requires that value.
        /// </summary>
        private RegistrationStep _registrationStep;

        /// <summary>
        /// Reset does not replace this object, so a restarted registration keeps the manual
        /// registration type chosen in the previous pass.
        /// </summary>
        internal readonly PersistentRegistrationInfo PersistentRegistrationInfo = new PersistentRegistrationInfo();

        /// <summary>
        /// _overrideRegister and _register stay in force until ClearRegisterOverride. The upload
        /// and download pairs below are one-shot: the DoUpload and DoDownload getters clear their
        /// override flag on every read.
        /// </summary>
        private bool _overrideRegister = false;

        private bool _register = false;

        private bool _overrideUpload = false;

        private bool _upload = false;

        private bool _overrideDownload = false;

        private bool _download = false;

        /// <summary>
        /// While true, HideLogData masks the text after the first ": " of a log line. Reset turns
        /// it back off.
        /// </summary>
        private bool _hideLogInfo = false;

        /// <summary>
        /// Last address error code. OnProtocolComplete writes it to the config when it is in the
        /// IsVelmeRoAddressError set, and UpdateAddressError(0) is how a stored error is cleared.
        /// </summary>
        internal int VelmeRoAddressError = 0;
        /// <summary>
        /// When this is set and the session ends without cancellation or exceptions,
        /// OnProtocolComplete writes 0 as the address error, unless VelmeRoAddressError is itself
        /// an address error. Reset clears it.
        /// </summary>
        internal bool CanEnableAddress = false;
        #endregion

        /// <summary>
        /// Set by Cancel and by host callbacks that decline an install, licence, registration or
        /// uninstall. It stops OnProtocolComplete from restarting, and only Reset clears it.
        /// </summary>
        public bool Cancelled { get; private set; }

        // Cancels the current protocol immediately. Note that it will cleanup first, so the connections will be closed.

        public void Cancel()
        {
            Cancelled = true;
            // Cleanup pops every protocol and runs its Cleanup without calling OnProtocolComplete,
            // so Cancel itself never raises ProtocolComplete.
            Cleanup();
        }

        public readonly List<int> SkippedObjects;

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Connection objects are disposed only on the disposing path. A second call finds
                // _disposed already set and does nothing.
                if (disposing)
                {
                    if (null != _ctrlConn) _ctrlConn.Dispose();
                }
            }
            _disposed = true;
        }


        /// <summary>
        /// Built from the core state on the first read of SecureInstallData, or replaced through
        /// its setter.
        /// </summary>
        private SecureInstallData _secureInstallData;

        #region Constructors

        /// <summary>
        /// Chains to the main constructor with a null user.
        /// </summary>
        public ProtocolManager(ConnectionParams connectionParams, ICoreState coreState, ConnectionResults connectionResults)
            : this(connectionParams, coreState, connectionResults, null)
        {
        }

        /// <summary>
        /// ConnectionParams must not be null before any protocol runs, because ProtocolParams and
        /// every Do flag below read through it.
        /// </summary>
        public ProtocolManager(ConnectionParams connectionParams, ICoreState coreState, ConnectionResults connectionResults, string user)
        {
            ConnectionParams = connectionParams;
            _coreState = coreState;
            this._iniPath = Paths.DataCorePath;
            _user = user;
            this.ConnectionResults = connectionResults;
            SkippedObjects = new List<int>();
        }

        #endregion

        #region Public events

        /// <summary>
        /// These are public delegate fields rather than events, so a host assigns or combines them
        /// directly. Each On raiser below copies one to a local before the null check and the call.
        /// </summary>
        public AdminAssignmentUploadedEventHandler AdminAssignmentUploaded;
        public AssignmentSmartObjectDeletableEventHandler AssignmentSmartObjectDeletable;
        public ConnectionStatusEventHandler ConnectionStatus;
        public DCObjectUploadedEventHandler DCObjectUploaded;
        public EstimateUploadedEventHandler EstimateUploaded;
        public FileUploadedEventHandler FileUploaded;
        public LogEventHandler LogMessage;
        public PostalMatchUpdateEventHandler PostalMatchUpdate;
        public PostalMatchUpdateSmartObjectEventHandler PostalMatchUpdateSmartObject;
        public EventHandler ProtocolComplete;
        public ExceptionEventHandler ReportException;
        public SmartObjectEventHandler RequestCreated;
        public ExportUploadedXMLEventHandler ExportUploadedXML;
        public SkipLargeFileEventHandler SkipLargeFile;
        public SmartObjectEventHandler AfterReceive;
        public SmartObjectEventHandler AfterSend;
        public SmartObjectEventHandler BeforeSend;
        public TransferEventHandler BeginTransfer;
        public TransferEventHandler EndTransfer;
        public SmartObjectEventHandler StatusUpdate;
        public TransferEventHandler StepTransfer;
        public CoreMessageYesNoQuestionEqualYesHandler CoreMsgYesNoQuestionEqualYes;
        public CoreMessageRetryCancelQuestionEqualRetryHandler CoreMsgRetryCancelQuestionEqualRetry;
        public LicenseEventHandler LicenseForm;
        public PreRegisterEventHandler PreRegistrationForm;
        public RegisterEventHandler RegistrationForm;
        public MilUpdateAvailableEventHandler MilUpdateAvailable;
        public InstallEventHandler InstallProducts;
        public ClaimNumberEventHandler ClaimNumberExists;
        public SmartObjectEventHandler EstimateDataUpdateUploaded;
        public FeedbackUploadedEventHandler FeedbackUploaded;
        public ObjectsWaitingEventHandler ObjectsWaiting;
        public PriceListEventHandler PriceListExists;

        #endregion

        #region Public properties

        /// <summary>
        /// Static and shared by every instance. AddSmartObjectToTable throws a SystemException for
        /// its listed object types while this is unassigned.
        /// </summary>
        public static BeforeAddSmartObjToTableHandler BeforeAddSmartObjToTable { get; set; }

        public static PreviousVersionVelmeRoAddressHandler PreviousVersionVelmeRoAddress { get; set; }

        [NotNull]
        public ConnectionParams ConnectionParams { get; internal set; }

        [NotNull]
        public ProtocolParams ProtocolParams
        {
            // The flags are stored on ConnectionParams, so replacing ConnectionParams also
            // replaces them.
            get { return ConnectionParams.ProtocolParams; }
            internal set { ConnectionParams.ProtocolParams = value; }
        }

        /// <summary>
        /// OnReportException counts this up. Any nonzero value makes OnProtocolComplete skip
        /// address enabling, registration retry and restart, and Reset does not set it back to
        /// zero.
        /// </summary>
        public int Exceptions { get; internal set; }

        /// <summary>
        /// Start clears this. OnProtocolComplete sets it for a registration retry or a confirmed
        /// forced re-registration, and when it is true at completion the manager restarts instead
        /// of raising ProtocolComplete.
        /// </summary>
        internal bool WantRestart { get; set; }

        public bool UninstallSucceeded { get; internal set; }

        public bool RegistrationSucceeded { get; internal set; }

        #region Install


        [NotNull]
        public SecureInstallData SecureInstallData
        {
            // Built from the core state on first read and cached after that.
            get { return _secureInstallData ?? (_secureInstallData = new SecureInstallData(_coreState)); }
            set { _secureInstallData = value; }
        }

        [NotNull]
        public InstallDataPlus InstallDataPlus
        {
            // Reads through SecureInstallData, so reading this also creates that object on first
            // use.
            get { return SecureInstallData.InstallDataPlus; }
            set { SecureInstallData.InstallDataPlus = value; }
        }

        public bool InstallSucceeded { get; internal set; }

        #endregion

        /// <summary>
        /// When set, a session that ends without cancellation or exceptions asks whether to
        /// re-register, and a yes restarts the session.
        /// </summary>
        public bool ForceRegistration { get; set; }

        /// <summary>
        /// Reset leaves this alone, so the re-register question is asked at most once per instance.
        /// ForceRegistrationAnswer keeps the first reply, and later completions reuse it.
        /// </summary>
        internal bool ForceRegistrationAsked { get; set; }

        internal bool ForceRegistrationAnswer { get; set; }

        internal List<string> SMObjectsWaitingByVersion { get; set; }

        #endregion

        #region Internal properties

        internal bool HideLogInfo
        {
            get { return _hideLogInfo; }
            set { _hideLogInfo = value; }
        }

        internal bool IsQuickReq { get; set; }
        internal string PostalString { get; set; }
        internal string PostalMatchedPL { get; set; }
        internal string PostalMatchedStamp { get; set; }
        internal string[] PostalMatchedJuris { get; set; }
        public List<string> ProfilesToForceToUpdate { get; set; }

        #region Connections

        /// <summary>
        /// Every read while the field is null or disconnected builds a new ControlConnection and
        /// wires all twelve handlers to it. A reference taken earlier keeps pointing at the old
        /// object.
        /// </summary>
        public ControlConnection CtrlConn
        {
            get
            {
                if (null == _ctrlConn || !_ctrlConn.Connected)
                {
                    _ctrlConn = new ControlConnection();

                    _ctrlConn.AfterConnect += ProtocolManager_AfterConnect;
                    _ctrlConn.AfterDisconnect += ProtocolManager_Disconnected;
                    _ctrlConn.AfterReceive += ProtocolManager_AfterReceive;
                    _ctrlConn.AfterSend += ProtocolManager_AfterSend;
                    _ctrlConn.BeforeConnect += ProtocolManager_BeforeConnect;
                    _ctrlConn.BeforeReceive += ProtocolManager_BeforeReceive;
                    _ctrlConn.BeforeSend += ProtocolManager_BeforeSend;
                    _ctrlConn.GotString += ProtocolManager_GotString;
                    _ctrlConn.Ready += ProtocolManager_Ready;
                    _ctrlConn.SocketException += ProtocolManager_SocketException;
                    _ctrlConn.BaseException += ProtocolManager_BaseException;
                    _ctrlConn.Step += ProtocolManager_Step;

                }
                return _ctrlConn;
            }
        }

        /// <summary>
        /// Uses the same rebuild-on-disconnect rule as CtrlConn. It also wires the file and
        /// transmission header and trailer handlers, which log sizes and drive the BeginTransfer,
        /// StepTransfer and EndTransfer events.
        /// </summary>
        public DataConnection DataConn
        {
            get
            {
                if (null == _dataConn || !_dataConn.Connected)
                {
                    _dataConn = new DataConnection();

                    _dataConn.AfterConnect += ProtocolManager_AfterConnect;
                    _dataConn.AfterDisconnect += ProtocolManager_Disconnected;
                    _dataConn.AfterReceive += ProtocolManager_AfterReceive;
                    _dataConn.AfterReceiveFileHeader += ProtocolManager_ReceiveFileHeader;
                    _dataConn.AfterReceiveTransmissionHeader += ProtocolManager_ReceiveTransmissionHeader;
                    _dataConn.AfterReceiveTransmissionTrailer += ProtocolManager_ReceiveTransmissionTrailer;
                    _dataConn.AfterSend += ProtocolManager_AfterSend;
                    _dataConn.BeforeConnect += ProtocolManager_BeforeConnect;
                    _dataConn.BeforeReceive += ProtocolManager_BeforeReceive;
                    _dataConn.BeforeSend += ProtocolManager_BeforeSend;
                    _dataConn.BeforeSendFileHeader += ProtocolManager_SendFileHeader;
                    _dataConn.BeforeSendTransmissionHeader += ProtocolManager_SendTransmissionHeader;
                    _dataConn.BeforeSendTransmissionTrailer += ProtocolManager_SendTransmissionTrailer;
                    _dataConn.GotString += ProtocolManager_GotString;
                    _dataConn.Ready += ProtocolManager_Ready;
                    _dataConn.SocketException += ProtocolManager_SocketException;
                    _dataConn.BaseException += ProtocolManager_BaseException;
                    _dataConn.Step += ProtocolManager_Step;
                }

                return _dataConn;
            }
        }

        #endregion

        internal ICoreState CoreState
        {
            get { return _coreState; }
        }

        internal string MFN
        {
            get { return _mfn; }
            set { _mfn = value; }
        }

        internal List<string> SendObjectsLocked
        {
            get { return _sendObjsLocked; }
            set { _sendObjsLocked = value; }
        }

        /// <summary>
        /// Built once from the user selection items, keyed by Code. Dictionary.Add throws an
        /// ArgumentException if two items share a code, and a null list leaves the dictionary empty
        /// but cached.
        /// </summary>
        internal Dictionary<string, UserSelectionItem> Users
        {
            get
            {
                if (_users == null)
                {
                    _users = new Dictionary<string, UserSelectionItem>();
                    // NOTE: We get the selection items table thats sorted by name so that the order
                    // we get them should be the same order the server has them in.
                    List<UserSelectionItem> items = CoreState.CoreTables.User.GetSelectionItems();
                    if (items != null)
                        foreach (UserSelectionItem item in items)
                        {
                            _users.Add(item.Code, item);
                        }
                }
                return _users;
            }
        }



        #endregion

        #region Internal methods

        #region Helpers

        /// <summary>
        /// Uses the forced value while a SetRegisterOverride is active, otherwise the protocol
        /// parameter. Unlike DoUpload, reading it does not clear the override.
        /// </summary>
        internal bool DoRegister
        {
            get { return _overrideRegister ? _register : ProtocolParams.DoRegister; }
        }

        /// <summary>
        /// True only when Start found a known manual registration type and a manual registration of
        /// type New is wanted. GetSerialNumber then sends the CD key instead of the stored serial
        /// number.
        /// </summary>
        internal bool IsNewRegistration
        {
            get { return _registrationStep == RegistrationStep.StyleKnown && WantNewRegistration; }
        }

        private bool WantNewRegistration
        {
            get { return WantManualRegistration && PersistentRegistrationInfo.ManualRegistrationType == ManualRegistrationTypeEnum.New; }
        }

        /// <summary>
        /// Manual registration means registering is on, including through the override, and the
        /// register style is Manual.
        /// </summary>
        private bool WantManualRegistration
        {
            get { return DoRegister && ProtocolParams.RegisterStyle == RegisterStyleEnum.Manual; }
        }

        internal bool DoInventory { get { return ProtocolParams.DoInventory; } }

        internal bool DoInventoryUpdates { get { return ProtocolParams.DoInventoryUpdates; } }

        /// <summary>
        /// This and AllowInventoryServicePacks are false in every build other than the offline
        /// build, whatever the protocol parameters say.
        /// </summary>
        internal bool DoInventoryMIL
        {
            get { return ProtocolParams.DoInventoryMIL && BuildType.Online == BuildOnlineEnum.Offline; }
        }

        internal bool AllowInventoryServicePacks
        {
            get { return ProtocolParams.AllowInventoryServicePacks && BuildType.Online == BuildOnlineEnum.Offline; }
        }

        /// <summary>
        /// Reading this consumes a pending SetUploadOverride. Example: after
        /// SetUploadOverride(false) with ProtocolParams.DoUpload true, the first read returns false
        /// and the next read returns true.
        /// </summary>
        internal bool DoUpload
        {
            get
            {
                bool ret = _overrideUpload ? _upload : ProtocolParams.DoUpload;
                _overrideUpload = false;

                return ret;
            }
        }

        /// <summary>
        /// Follows the same one-shot rule as DoUpload. AddToNeedToSend and
        /// RequestCheckpointPLIfNecessary both read it, so any of those reads spends a pending
        /// download override.
        /// </summary>
        internal bool DoDownload
        {
            get
            {
                bool ret = _overrideDownload ? _download : ProtocolParams.DoDownload;
                _overrideDownload = false;
                return ret;
            }
        }

        /// <summary>
        /// OnInstallProducts and OnUninstallProducts fill this from the install data, and Reset
        /// sets it to null.
        /// </summary>
        internal LicenseCount TotalMobileLicenses { get; set; }
        #endregion

        #region Protocol calls

        /// <summary>
        /// Formats through CtrlConn, which creates a new control connection object when the current
        /// one is not connected.
        /// </summary>
        internal string SendFormat(Opcode opcode, params string[] parameters)
        {
            return CtrlConn.FormatSendString(opcode, parameters);
        }

        /// <summary>
        /// Like every Call helper, this only pushes the protocol and marks the manager ready. The
        /// new protocol's first DoStep runs on the next pass of Step's loop, not inside this call.
        /// </summary>
        internal void CallFileReceive(SmartObject smartObject, string dataPort, string connID)
        {
            Call(new FileReceiveProtocol(this, smartObject, dataPort, connID));
        }

        internal void CallFileSend(SmartObject smartObject, string dataPort, string connID)
        {
            Call(new FileSendProtocol(this, smartObject, dataPort, connID));
        }


        /// <summary>
        /// The overloads differ only in how the send string is built: either a ready string, or
        /// SendFormat applied to an opcode and its parameters. Only this and the next overload pass
        /// a list of errors that skip the exception; the others pass null or nothing.
        /// </summary>
        internal void CallSendReceive(string sendString, Opcode expectedResult, ExceptionType exceptionType)
        {
            Call(new SendReceiveProtocol(this, sendString, expectedResult, exceptionType, null));
        }

        internal void CallSendReceive(string sendString, Opcode expectedResult, ExceptionType exceptionType, List<int> errorsThatSkipException)
        {
            Call(new SendReceiveProtocol(this, sendString, expectedResult, exceptionType, errorsThatSkipException));
        }

        internal void CallSendReceive(Opcode opcode, Opcode expectedResult, ExceptionType exceptionType)
        {
            Call(new SendReceiveProtocol(this, SendFormat(opcode), expectedResult, exceptionType, null));
        }

        internal void CallSendReceive(Opcode opcode, string parameter, Opcode expectedResult, ExceptionType exceptionType)
        {
            Call(new SendReceiveProtocol(this, SendFormat(opcode, parameter), expectedResult, exceptionType, null));
        }

        internal void CallSendReceive(Opcode opcode, params string[] parameters)
        {
            Call(new SendReceiveProtocol(this, SendFormat(opcode, parameters)));
        }

        internal void CallPostalMatchedPL()
        {
            Call(new PostalMatchedPLProtocol(this));
        }

        internal void CallSerialNumber()
        {
            Call(new SerialNumberProtocol(this));
        }

        internal void CallInstall()
        {
            Call(new InstallProtocol(this));
        }

        internal void CallLatch()
        {
            Call(new LatchProtocol(this));
        }

        internal void CallUninstall()
        {
            Call(new UninstallProtocol(this));
        }

        internal void CallRegistration(RegisterStyleEnum registerStyle)
        {
            Call(new RegistrationProtocol(this, registerStyle));
        }

        internal void CallConfiguration()
        {
            Call(new ConfigurationProtocol(this));
        }

        internal void CallInventory()
        {
            Call(new InventoryProtocol(this));
        }

        internal void CallUpload()
        {
            Call(new UploadProtocol(this));
        }

        internal void CallDownload()
        {
            Call(new DownloadProtocol(this));
        }

        /// <summary>
        /// During a shutdown the protocol is dropped, but _ready is still set. Step's loop then
        /// carries on with the protocol that was already on top.
        /// </summary>
        private void Call(Protocol protocol)
        {
            if (!ConnectionResults.ShutdownInfo.Shutdown)
                if (protocol != null)
                    _protocolStack.Push(protocol);
            _ready = true;
        }

        #endregion

        /// <summary>
        /// Data-collector sessions read the key from the ini file, section User, key CD Key. All
        /// other sessions read it from the ini table, and the returned comment is discarded.
        /// </summary>
        internal string GetCDKey()
        {
            string val = "";
            string comment = null;
            if (ConnectionParams.SendDataCol)
            {
                string f = Path.Combine(_iniPath, "xcentral.ini");
                IniFile.GetValue(f, "User", "CD Key", ref val, out comment);
            }
            else
            {
                val = IniFileRecord.GetCDKey(_coreState.CoreTables);
            }
            return val;
        }

        /// <summary>
        /// Uses the same source split as GetCDKey, but reads the Address key. The flag saying
        /// whether the stored address is old is discarded.
        /// </summary>
        internal string GetVelmeRoAddress()
        {
            string val = "";
            string comment = null;

            if (ConnectionParams.SendDataCol)
            {
                string f = Path.Combine(Paths.DataCorePath, "xcentral.ini");
                IniFile.GetValue(f, "User", "Address", ref val, out comment);
            }
            else
            {
                bool old;
                val = IniFileRecord.GetXactNetAddress(CoreState.CoreTables, out old);
            }

            return val;
        }

        /// <summary>
        /// A null record counts as locked, so it is never queued, and a record with an empty
        /// UploadID is never locked. Example: with "A1" in the lock list, a record with UploadID
        /// "A1" returns true and one with "B2" returns false.
        /// </summary>
        internal bool SendItemLocked(SmartObjectRecord rec)
        {
            if (rec != null)
            {
                var propertyList = new PropertyList(rec.Properties);

                string id = propertyList.GetValue(PropertyID.UploadID);

                if (id.Length > 0 && _sendObjsLocked.Contains(id))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns without queuing anything when the table query fails. Each record found then goes
        /// through the full checks in AddToNeedToSend.
        /// </summary>
        internal void GetSendObjects()
        {
            SmartObjectRecord[] recs;
            // ConnectionParams' "no type" is (SmartObjectTypeEnum)(-1); the table's "every type" is All.
            if (!_coreState.CoreTables.SmartObject.GetSendRecords(String.Empty, 
                                                                  (int)ConnectionParams.SmartObjectType == -1 ? SmartObjectTypeEnum.All : ConnectionParams.SmartObjectType, 
                                                                  out recs)) return;

            bool foundRegisterInfo = false;
            foreach (SmartObjectRecord rec in recs)
            {
                if (rec.Type == SmartObjectTypeEnum.XRegisterInfo && rec.Box == "O")
                    foundRegisterInfo = true;
                AddToNeedToSend(rec, false);
            }

            // A usage-count report is created only when no XRegisterInfo object is already waiting
            // in the outbox, which keeps this path from stacking up several of them.
            if (!foundRegisterInfo)
                AddUsageCountUpdateIfNeeded();
        }

        /// <summary>
        /// skipChecks bypasses the box and directory filters but never the lock check or the
        /// duplicate check. The method returns true when the stamp is queued or was already queued.
        /// </summary>
        internal bool AddToNeedToSend(SmartObjectRecord rec, bool skipChecks)
        {
            if (!skipChecks)
            {
                // Only outbox records ("O") qualify. Each directory then needs its own
                // ConnectionParams switch, and records in an unlisted directory are refused.
                if (rec.Box != "O")
                    return false;

                switch (rec.Directory)
                {
                    case "AUTO":
                        if (!ConnectionParams.SendAuto)
                            return false;
                        break;
                    case "FEEDBACK":
                        if (!ConnectionParams.SendFeedback)
                            return false;
                        break;
                    case "OUTBOX":
                        {
                            TypeInfo ti = TypeInfo.GetTypeInfo(rec.Type);

                            // Requests of general type REQ or RQV are held back while downloading
                            // is off, even when SendOutbox is on.
                            if (!DoDownload)
                            {
                                if (ti.GeneralType == "REQ" || ti.GeneralType == "RQV")
                                    return false;
                            }

                            if (!ConnectionParams.SendOutbox)
                                return false;

                            break;
                        }
                    case "DATACOL":
                        if (!ConnectionParams.SendDataCol)
                            return false;
                        break;
                    // Quick requests need both downloading and SendQuickReq.
                    case "QUICKREQ":
                        if (!DoDownload)
                            return false;
                        if (!ConnectionParams.SendQuickReq)
                            return false;
                        break;
                    default:
                        return false;
                }
            }


            if (SendItemLocked(rec))
            {

                return false;
            }

            // NeedToSend holds stamps without duplicates. A RegisterInfo object goes to the front
            // and all others are appended. Example: with [s1, s2] queued, a RegisterInfo stamp s3
            // gives [s3, s1, s2].
            if (!SmartObjectLists.NeedToSend.Contains(rec.Stamp))
            {
                if (rec.Type == SmartObjectTypeEnum.RegisterInfo)
                    SmartObjectLists.NeedToSend.Insert(0, rec.Stamp);
                else
                    SmartObjectLists.NeedToSend.Add(rec.Stamp);
            }

            return true;
        }

        /// <summary>
        /// Lets a protocol ask Step to run another DoStep as soon as the current one returns.
        /// </summary>
        internal void Ready()
        {
            _ready = true;
        }

        /// <summary>
        /// Ends the current protocol, running its Cleanup before it is popped. If a caller remains,
        /// _ready makes Step continue with it; if the stack is now empty, the session ends through
        /// OnProtocolComplete.
        /// </summary>
        internal void Return()
        {
            if (_protocolStack.Count > 0)
            {
                Protocol caller = _protocolStack.Peek() as Protocol;

                if (caller != null)
                    caller.Cleanup();

                _protocolStack.Pop();
            }

            if (_protocolStack.Count > 0)
            {
                _ready = true;
            }
            else
            {
                OnProtocolComplete();
            }
        }

        /// <summary>
        /// After the pop, the new top protocol resumes at retStep instead of its own next step.
        /// Example: Return(5) from a nested protocol sets the caller's Step to 5, and Step's loop
        /// then calls its DoStep.
        /// </summary>
        internal void Return(int retStep)
        {
            Return();

            if (_protocolStack.Count > 0)
            {
                Protocol p = (Protocol)_protocolStack.Peek();
                p.Step = retStep;
            }
        }

        /// <summary>
        /// Clears WantRestart and marks the registration style as known when a manual type survived
        /// an earlier pass. It then pushes the handshake protocol and runs Step synchronously until
        /// a step waits on I/O.
        /// </summary>
        public void Start()
        {
            WantRestart = false;
            if (PersistentRegistrationInfo.ManualRegistrationType != ManualRegistrationTypeEnum.Unknown)
                _registrationStep = RegistrationStep.StyleKnown;
            _protocolStack.Push(new HandshakeProtocol(this));
            Step();
        }

        /// <summary>
        /// Reset must run first. It empties the stack and clears Cancelled; without it, the
        /// handshake would be pushed on top of protocols left from the previous run.
        /// </summary>
        private void Restart()
        {
            Reset();
            Start();
        }

        /// <summary>
        /// Returns the session flags to a fresh state but keeps the registration info, the queued
        /// and received lists, the lock list and Exceptions. ConnectionResults is reset through its
        /// own method.
        /// </summary>
        private void Reset()
        {
            _ready = false;
            _protocolStack.Clear();
            Cancelled = false;
            _hideLogInfo = false;
            CanEnableAddress = false;
            TotalMobileLicenses = null;

            ConnectionResults.Reset();
        }

        /// <summary>
        /// Runs DoStep on the top protocol again and again while each step sets _ready. When a step
        /// starts asynchronous I/O and leaves _ready false, the loop ends, and the connection's
        /// Step event re-enters here later.
        /// </summary>
        private void Step()
        {
            try
            {
                if (_protocolStack.Count > 0)
                {
                    do
                    {
                        _ready = false;
                        ((Protocol)_protocolStack.Peek()).DoStep();
                    } while (_ready);
                }
            }
            catch (System.ObjectDisposedException e)
            {
                // A disposed connection is logged but not reported, so it does not add to
                // Exceptions and does not block a restart.
                OnLogException(e);

                OnProtocolComplete();
            }
            catch (SocketException e)
            {
                // A cancel during the initial connect ends the session quietly. Any other socket
                // error is logged, counted and reported first.
                if (e.ErrorCode != WSAEINTR)
                {
                    OnLogException(e);
                    OnReportException(e);
                }

                OnProtocolComplete();
            }
            catch (VelmeRoException e)
            {
                OnLogException(e);
                OnReportException(e);

                // A VelmeRoException with no stamp that is not a receive error ends the session.
                // One tied to a stamped object, or any receive error, is reported and stepping
                // resumes so the rest of the work can go on.
                if (e.Stamp.Length == 0 && e.Type != ExceptionType.Receive)
                    OnProtocolComplete();
                else
                    Step();
            }
            catch (Exception e)
            {
                // Any other exception is logged and reported, which raises Exceptions above zero,
                // so OnProtocolComplete will not restart the session.
                OnLogException(e);
                OnReportException(e);

                OnProtocolComplete();
            }
        }
        #endregion

        #region Internal static methods

        /// <summary>
        /// Forces DoRegister to value until ClearRegisterOverride is called. Reset leaves the
        /// override in place.
        /// </summary>
        internal void SetRegisterOverride(bool value)
        {
            _overrideRegister = true;
            _register = value;
        }

        internal void ClearRegisterOverride()
        {
            _overrideRegister = false;
        }

        /// <summary>
        /// Forces only the next read of DoUpload. SetDownloadOverride does the same for DoDownload.
        /// </summary>
        internal void SetUploadOverride(bool value)
        {
            _overrideUpload = true;
            _upload = value;
        }

        internal void SetDownloadOverride(bool value)
        {
            _overrideDownload = true;
            _download = value;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Zero and every code outside the six listed return false, so a zero VelmeRoAddressError
        /// never reaches UpdateAddressError from the first check in OnProtocolComplete.
        /// </summary>
        internal static bool IsVelmeRoAddressError(int error)
        {
            switch (error)
            {
                case Err9:
                case Err11:
                case Err19:
                case Err56:
                case Err57:
                case Err58:
                    return true;
            }
            return false;

        }

        /// <summary>
        /// An address error is written to the config first, even for cancelled or failed sessions.
        /// Everything after that runs only for an uncancelled session with no reported exceptions.
        /// </summary>
        protected void OnProtocolComplete()
        {
            if (IsVelmeRoAddressError(VelmeRoAddressError))
            {
                UpdateAddressError(VelmeRoAddressError);
            }
            if (!Cancelled && Exceptions == 0)
            {
                if (CanEnableAddress && !IsVelmeRoAddressError(VelmeRoAddressError))
                {
                    UpdateAddressError(0);
                }

                // After a failed manual registration, an Existing-type attempt restarts only if
                // the host answers Retry to the email-sent question. A New-type attempt always
                // restarts.
                if (!WantRestart && WantManualRegistration)
                {
                    if (!RegistrationSucceeded)
                    {
                        switch (PersistentRegistrationInfo.ManualRegistrationType)
                        {
                            case ManualRegistrationTypeEnum.Existing:
                                // ask if they want to try again with new credentials...
                                if (OnRetryCancelQuestion(RS.REGISTRATION_EMAIL_SENT))
                                {
                                    WantRestart = true;
                                }
                                break;
                            case ManualRegistrationTypeEnum.New:
                                // just restart
                                // they are probably in the middle of a registration that
                                // the server is going to reject anyway because of responses
                                // in the Issues
                                WantRestart = true;
                                break;
                        }
                    }

                }

                if (!WantRestart && ForceRegistration)
                {
                    if (!ForceRegistrationAsked)
                    {
                        // Err11 selects the address-moved question, and any other value selects
                        // the invalid-address question, which shows the current address. The
                        // default button is Yes unless the application runs silently.
                        string Question = (VelmeRoAddressError == Err11) ? RS.ADDRESS_MOVED_WANT_TO_REREGISTER : RS.XACTNET_ADDRESS_INVALID_WANT_TO_REREGISTER(GetVelmeRoAddress());
                        ForceRegistrationAnswer = OnYesNoQuestion(Question, !ApplicationData.Silent);
                        ForceRegistrationAsked = true;
                    }


                    if (ForceRegistrationAnswer)
                    {
                        WantRestart = true;
                    }
                }

                // A restart returns straight after Restart, so ProtocolComplete is raised only
                // when no restart happens.
                if (WantRestart)
                {
                    XnLog.WriteLog(LogLevel.Debug, String.Empty);

                    Restart();
                    return;
                }
            }
            // Copying the delegate to a local before the null check keeps the call from hitting a
            // handler that was removed in between.
            EventHandler handler = ProtocolComplete;
            if (handler != null) handler(this, new EventArgs());
        }

        #endregion

        /// <summary>
        /// Returns false when creation fails. A really unknown object throws a receive-type
        /// VelmeRoException, which Step reports before it carries on stepping.
        /// </summary>
        internal bool AddSmartObjectToTable(SmartObject smartObj, DirectoryType dirType)
        {
            if (smartObj.IsReallyUnknown)
                throw new VelmeRoException(ExceptionType.Receive);

            switch (smartObj.Type)
            {
                case SmartObjectTypeEnum.Bill:
                case SmartObjectTypeEnum.XactMenu:
                case SmartObjectTypeEnum.Profile:
                case SmartObjectTypeEnum.PriceListChanges:
                case SmartObjectTypeEnum.PriceListFullReplacement:
                case SmartObjectTypeEnum.ProfileReplacement:
                case SmartObjectTypeEnum.PriceListText:
                case SmartObjectTypeEnum.Journal:
                case SmartObjectTypeEnum.VendorInvFilter:
                case SmartObjectTypeEnum.AllApplications:
                case SmartObjectTypeEnum.AdminAssignment:
                case SmartObjectTypeEnum.AssignmentRequest:
                case SmartObjectTypeEnum.AdminConfig:
                case SmartObjectTypeEnum.Subscription:
                case SmartObjectTypeEnum.JobXchange:
                    // These types must pass through the static hook before they are stored, so the
                    // hosting code has to assign the hook once for all instances.
                    if (BeforeAddSmartObjToTable == null)
                        throw new SystemException("Must hook up to BeforeAddSmartObjToTable delegate.");
                    BeforeAddSmartObjToTable(smartObj);
                    break;
                case SmartObjectTypeEnum.QuickReq:
                    break;
                case SmartObjectTypeEnum.XactNote:
                    break;
                case SmartObjectTypeEnum.CreateVendor:
                    break;
                case SmartObjectTypeEnum.AssignmentUpdate:
                    break;
                case SmartObjectTypeEnum.UpdatePostal:
                    break;
            }

            // NeedToProcess decides whether the object is acted on. When it is not, skipReason is
            // filled and goes into the debug log line.
            string skipReason = string.Empty;
            bool mightNeedToProcess = smartObj.NeedToProcess(_coreState, ref skipReason);
            // For an inbox object that will be processed, any existing row with the same CRC is
            // deleted before Create stores the new copy.
            if (mightNeedToProcess && (dirType == DirectoryType.Inbox))
            {
                _coreState.CoreTables.SmartObject.Delete(smartObj.CRC);
            }

            if (!mightNeedToProcess)
            {
                Log.WriteLog(LogLevel.Debug, smartObj.GetLogInfo(true, false, skipReason, _coreState));
            }

            // Skipped objects are created without the core tables, and processed ones with them.
            // In both cases AfterReceive fires, with Skipping set for skipped objects, and the
            // stamp is recorded in Received.
            if (!smartObj.Create(dirType, mightNeedToProcess ? _coreState.CoreTables : null))
            {
                Log.WriteLog(LogLevel.Debug, smartObj.GetLogInfo(false, true, RS.COULD_NOT_CREATE_SMARTOBJECT, _coreState));
                return false;
            }

            OnAfterReceive(smartObj.Record, mightNeedToProcess);

            SmartObjectLists.Received.Add(smartObj.Record.Stamp);
            return true;
        }

        #region Cleanup

        /// <summary>
        /// Pops every protocol, top first, and runs its Cleanup. Unlike Return, it never calls
        /// OnProtocolComplete and never sets _ready.
        /// </summary>
        public void Cleanup()
        {
            while (_protocolStack.Count > 0)
            {
                Protocol caller = (Protocol)_protocolStack.Pop();
                caller.Cleanup();
            }
        }

        #endregion


        /// <summary>
        /// Matches all three of stamp, price list (stored as UploadID) and profile code against the
        /// objects sent in this session.
        /// </summary>
        private bool AlreadySent(string profileCode, string reqPL, string stamp)
        {
            foreach (SmartObjectRecord rec in SmartObjectLists.Sent)
            {
                var props = new PropertyList(rec.Properties);
                string s = props.GetValue(PropertyID.CorrespondingStamp);
                string pl = props.GetValue(PropertyID.UploadID);
                string code = props.GetValue(PropertyID.ProfileCode);
                if (s == stamp && pl == reqPL && code == profileCode)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false with no side effects when downloading is off, and that read of DoDownload
        /// spends a pending download override.
        /// </summary>
        internal bool RequestCheckpointPLIfNecessary(string profileCode, string reqPL, string stamp, string toAddr, bool skipAddToNeedChecks)
        {
            if (!DoDownload)
            {
                return false;
            }

            // Only the first two characters of the profile code are used. Example: "ABCD" becomes
            // "AB", while codes of two characters or fewer are left as they are.
            if (profileCode.Length > 2)
                profileCode = profileCode.Substring(0, 2);

            // Needs a price list and a real stamp; the literal stamp CHECKPOINT is excluded.
            if (reqPL.Length > 0 && stamp.Length > 0 && stamp != "CHECKPOINT")
            {
                string oldProfileCode = CoreState.ProfileCode;
                string profileResult;
                // Switches the core state to that profile before the checks, because the request
                // below is built from CoreState.
                CoreState.ChangeProfile(profileCode, out profileResult);
                
                // A request is made only when the profile is installed, the same request was not
                // already sent this session, and the host says the price list does not exist. With
                // no PriceListExists handler, OnPriceListExists returns true, so no request is
                // made.
                if (RequestCheckpointPriceLists(profileCode) && !AlreadySent(profileCode, reqPL, stamp))
                {
                    if (OnPriceListExists(profileCode, reqPL, stamp) == false)
                    {
                        var req = new CustomPriceListRequest(CoreState) { Name = reqPL };

                        req.Properties.SetValue(PropertyID.CorrespondingStamp, stamp, true);
                        req.Profile = profileCode;

                        // The request is stored in the outbox first and queued second.
                        // RequestCreated fires and true is returned only when it was queued.
                        req.Create(DirectoryType.Outbox, CoreState.CoreTables);
                        
                        if (AddToNeedToSend(req.Record, skipAddToNeedChecks))
                        {
                            OnRequestCreated(req.Record);
                            return true;
                        }
                    }
                }
                // Reached when no request was queued, and switches back to the profile that was
                // active on entry if there was one.
                if (oldProfileCode != null)
                    CoreState.ChangeProfile ( oldProfileCode, out profileResult ) ;
            }
            return false;
        }

        private void AddUsageCountUpdateIfNeeded()
        {
            // Works only for registered offline builds. It saves the current usage counts before
            // reading the stored instance data.
            if (BuildType.Online != BuildOnlineEnum.Offline) return; // only applies to offline builds
            if (!VelmeRoUtils.IsRegistered(CoreState)) return;
            
            string _;
            CoreState.SaveUsageCounts(out _);

            XWDateTime lastUpdatedStamp;
            ICoreTables tables = CoreState.CoreTables;
            bool lastUpdatedStampIsValid = IniFileRecord.GetLastUsageCountUpdated(tables, out lastUpdatedStamp);
            // A last-update stamp that is valid but null ends the method without a report.
            if (lastUpdatedStampIsValid && lastUpdatedStamp == null) return;

            // A report is sent at most once every 30 days. Example: a last update 10 days ago lies
            // after now minus 30 days, so the method returns; one 45 days ago passes the check and
            // a report is built.
            XWDateTime lastMonth = new XWDateTime(true);
            lastMonth = lastMonth.Subtract(new TimeSpan(30, 0, 0, 0));
            if (lastMonth < lastUpdatedStamp) return;
            
            XactDoc usageDoc;
            if (!tables.InstanceData.Get(InstanceDataType.VelmeRoInstanceData, out usageDoc)) return;
            
            var so = new SmartObject(SmartObjectTypeEnum.XRegisterInfo, CoreState) { Sender = SmartObject.GetCurrentUsersAddress(CoreState, false) };
            so.Recipients.Add("VELMERO.SERVER");
            
            Document dom = usageDoc.GetDOM();
            Element root = dom.HeadElement;
            // The usage document must have a TEXT_DATA root. The sender address is appended to it
            // as a SENDER element before it is saved to bytes.
            if (root.Name != "TEXT_DATA") return;
            
            Element senderElem = dom.CreateElement();
            senderElem.Name = "SENDER";
            senderElem.Value = so.Sender;
            root.AppendChild(senderElem);
            
            byte[] buf;
            if (!usageDoc.Save(out buf, true)) return;

            // Attached as file 001 of type ZIP and addressed to the fixed server recipient with
            // fixed owner codes.
            so.Files.Add(new AttachedFile(buf, "ZIP", "001", true));
            so.Properties.Add(new Property(PropertyID.DocCoOwnerCode, "Jalterel"));
            so.Properties.Add(new Property(PropertyID.DocLockOwnerCode, "Jalterel"));
            // The instance data is deleted only after the object was created and queued, so an
            // earlier failure leaves it for the next attempt.
            if (!so.Create(DirectoryType.Outbox, tables)) return;
            
            AddToNeedToSend(so.Record, false);
            tables.InstanceData.Delete(InstanceDataType.VelmeRoInstanceData);
        }

        /// <summary>
        /// True when any installed profile of the main application matches the two-character code.
        /// </summary>
        private bool RequestCheckpointPriceLists(string profileCode)
        {
            IEnumerable<JoinedProfileRecord> recs = CoreState.CoreTables.GetInstalledProfileRecs(ApplicationEnum.Jalterel, true, false);
            foreach (JoinedProfileRecord rec in recs)
            {
                if (rec.MatchesCode (ApplicationEnum.Jalterel, profileCode))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Unlike the MFN setter, this also marks the session as a quick request.
        /// </summary>
        public void SetMFN(string mfn)
        {
            _mfn = mfn;
            IsQuickReq = true;
        }

        #region Events

        private void OnAfterReceive(SmartObjectRecord record, bool needsToProcess)
        {
            SmartObjectEventHandler handler = AfterReceive;

            if (null != handler)
            {
                // Skipping tells handlers that the object was stored without being processed.
                var arg = new SmartObjectEventArgs(record, string.Empty)
                {
                    Skipping = !needsToProcess
                };
                handler(this, arg);
            }
        }

        /// <summary>
        /// Records the sent object before raising AfterSend, so AlreadySent sees it even when no
        /// handler is attached.
        /// </summary>
        internal void OnAfterSend(SmartObjectRecord record)
        {
            SmartObjectLists.Sent.Add(record);
            SmartObjectEventHandler handler = AfterSend;

            if (null != handler)
            {
                handler(this, new SmartObjectEventArgs(record));
            }
        }


        internal void OnBeforeSend(SmartObjectRecord record)
        {
            SmartObjectEventHandler handler = BeforeSend;

            if (null != handler)
            {
                handler(this, new SmartObjectEventArgs(record));
            }
        }

        private void OnBeginTransfer(bool send, int size)
        {
            TransferEventHandler handler = BeginTransfer;

            if (null != handler)
            {
                handler(this, new TransferEventArgs(send, size));
            }
        }

        /// <summary>
        /// Without a handler, the claim number is treated as existing (true).
        /// </summary>
        internal bool OnClaimNumberExists(String profile, string claimNum)
        {
            ClaimNumberEventHandler handler = ClaimNumberExists;

            return handler == null || handler(this, new ClaimNumberEventArgs(profile, claimNum));
        }

        internal void OnConnectionStatus(ConnectionStatus status)
        {
            ConnectionStatusEventHandler handler = ConnectionStatus;

            if (null != handler)
            {
                handler(this, new ConnectionStatusEventArgs(status));
            }
        }

        private void OnEndTransfer()
        {
            TransferEventHandler handler = EndTransfer;

            if (null != handler)
            {
                handler(this, new TransferEventArgs());
            }
        }

        internal void OnEstimateDataUpdateUploaded(SmartObjectRecord record)
        {
            SmartObjectEventHandler handler = EstimateDataUpdateUploaded;

            if (null != handler)
            {
                handler(this, new SmartObjectEventArgs(record));
            }
        }


        internal void OnFeedbackUploaded(String estCode, String profile)
        {
            FeedbackUploadedEventHandler handler = FeedbackUploaded;

            if (null != handler)
            {
                var args = new FeedbackUploadEventArgs(estCode, profile);
                handler(this, args);
            }
        }

        internal void OnFileUploaded(String fileName, String profile)
        {
            FileUploadedEventHandler handler = FileUploaded;

            if (null != handler)
            {
                var args = new FileUploadEventArgs(fileName, profile);
                handler(this, args);
            }
        }

        /// <summary>
        /// Only an Ok answer returns true, with the selected codes. NoUpdate returns false without
        /// cancelling. Cancel, a missing handler, a failed product list or an unexpected answer all
        /// set Cancelled.
        /// </summary>
        internal bool OnInstallProducts(out String codes)
        {
            codes = null;

            InstallEventHandler handler = InstallProducts;

            if (null != handler)
            {
                InstallDataPlus data = SecureInstallData.InstallDataPlus;
                string error;
                if (!data.BuildProductList(null, out error))
                {
                    OnLogMessage(error, true, LogLevel.Debug);
                }
                else
                {
                    var e = new InstallEventArgs(true, data);
                    InstallReturnState retVal = handler(this, e);
                    // The licence total is captured whatever the host answered.
                    TotalMobileLicenses = data.TotalAltaBexLicenses;
                    switch (retVal)
                    {
                        case InstallReturnState.Cancel:
                            Cancelled = true;
                            return false;

                        case InstallReturnState.NoUpdate:
                            return false;

                        case InstallReturnState.Ok:
                            // Hidden products are added to the selection before the codes are
                            // read, so they are part of the returned list.
                            data.AddHiddenToSelectionList();
                            codes = SecureInstallData.GetSelectionCodes();
                            return true;

                        default:
                            string msg = string.Format("Unexpected return value from InstallProducts() '{0}'", retVal);
                            OnLogMessage(msg, true, LogLevel.Debug);
                            break;
                    }
                }
            }

            Cancelled = true;
            return false;
        }

        /// <summary>
        /// Declining the form, or having no handler, cancels the session.
        /// </summary>
        internal bool OnLicenseForm()
        {
            LicenseEventHandler handler = LicenseForm;

            if (null != handler)
            {
                if (handler(this, new LicenseEventArgs(Paths.GetInboxPath(_coreState.Instance))))
                    return true;
            }

            Cancelled = true;
            return false;
        }

        /// <summary>
        /// Without a handler the update is declined (false).
        /// </summary>
        internal bool OnMilUpdateAvailable(int byteCount, int bytesPerSecond, int dslBytesPerSecond)
        {
            MilUpdateAvailableEventHandler handler = MilUpdateAvailable;

            return (handler != null &&
                    handler(this, new MilUpdateAvailableEventArgs(byteCount, bytesPerSecond, dslBytesPerSecond)));
        }

        /// <summary>
        /// Without a handler large files are skipped (true).
        /// </summary>
        internal bool OnSkipLargeFile(int byteCount, TypeInfo type)
        {
            SkipLargeFileEventHandler handler = SkipLargeFile;

            return (handler == null || handler(this, new SkipLargeFileEventArgs(byteCount, type)));
        }

        /// <summary>
        /// Logs the message followed by the full exception text, formatted, at Debug level.
        /// </summary>
        internal void OnLogException(Exception e)
        {
            LogEventHandler handler = LogMessage;

            if (null != handler)
            {
                string s = string.Format("{0}\r\n\r\n{1}\r\n", e.Message, e);
                handler(this, new LogEventArgs(s, true, LogLevel.Debug));
            }
        }


        /// <summary>
        /// Messages at LogLevel.None are dropped, so the connect, receive-wait, disconnect and
        /// byte-count messages from the connection handlers never reach LogMessage.
        /// </summary>
        internal void OnLogMessage(String message, bool formatted, LogLevel logLevel)
        {
            if (logLevel == LogLevel.None)
                return;

            LogEventHandler handler = LogMessage;

            if (null != handler)
            {
                handler(this, new LogEventArgs(message, formatted, logLevel));
            }
        }

        private bool OnPriceListExists(String profile, String code, String stamp)
        {
            PriceListEventHandler handler = PriceListExists;

            // Without a handler, the price list counts as existing, so
            // RequestCheckpointPLIfNecessary creates no request.
            return handler == null || handler(this, new PriceListEventArgs(profile, code, stamp));
        }

        internal void OnObjectsWaiting(String[] objects)
        {
            ObjectsWaitingEventHandler handler = ObjectsWaiting;

            if (null != handler)
            {
                handler(this, new ObjectsWaitingEventArgs(objects));
            }
        }

        /// <summary>
        /// Returns true with an address and security code when registration can go ahead. A setup
        /// run whose first-time ini holds an email and a security code skips the form. A type
        /// already set to New also skips it and leaves the ref values unchanged.
        /// </summary>
        internal bool OnPreRegistrationForm(ref string address, ref string securityCode)
        {
            if (ConnectionResults.UseSetup)
            {
                var firstTimeIni = new FirstTimeIni();
                string error;
                if (firstTimeIni.Load(out error)
                    && !String.IsNullOrEmpty(firstTimeIni.RegistrationEmail)
                    && !String.IsNullOrEmpty(firstTimeIni.RegistrationSecurityCode))
                {
                    PersistentRegistrationInfo.ManualRegistrationType = ManualRegistrationTypeEnum.SecurityCode;
                    address = firstTimeIni.RegistrationEmail;
                    securityCode = firstTimeIni.RegistrationSecurityCode;
                    return true;
                }
            }

            if (PersistentRegistrationInfo.ManualRegistrationType == ManualRegistrationTypeEnum.New)
            {
                return true;
            }

            PreRegisterEventHandler handler = PreRegistrationForm;
            if (null != handler)
            {
                var e = new PreRegisterEventArgs(address, PersistentRegistrationInfo.ManualRegistrationType, securityCode);
                if (handler(this, e))
                {
                    // A switch from SecurityCode to New records New but returns false, so this
                    // pass does not use the old values. The next call then returns true through
                    // the New check above.
                    if (PersistentRegistrationInfo.ManualRegistrationType == ManualRegistrationTypeEnum.SecurityCode
                        && e.ManualRegistrationType == ManualRegistrationTypeEnum.New)
                    {
                        PersistentRegistrationInfo.ManualRegistrationType = ManualRegistrationTypeEnum.New;
                        return false;
                    }

                    PersistentRegistrationInfo.ManualRegistrationType = e.ManualRegistrationType;
                    address = e.Address;
                    securityCode = e.SecurityCode;
                    return true;
                }
            }
            // Declining, or having no handler, forgets the registration type. Unlike the other
            // forms, it does not set Cancelled.
            PersistentRegistrationInfo.ManualRegistrationType = ManualRegistrationTypeEnum.Unknown;
            return false;
        }

        /// <summary>
        /// Only an accepted form updates address; declining, or having no handler, cancels the
        /// session.
        /// </summary>
        internal bool OnRegistrationForm(ref string address)
        {
            RegisterEventHandler handler = RegistrationForm;

            // Otherwise, assume user pressed cancel
            if (handler != null)
            {
                var e = new RegisterEventArgs(address);

                if (handler(this, e))
                {
                    address = e.Address;
                    return true;
                }
            }

            Cancelled = true;
            return false;
        }

        internal void OnReportException(Exception e)
        {
            OnReportException(e, null);
        }

        /// <summary>
        /// Increments Exceptions even when no handler is attached, which stops OnProtocolComplete
        /// from restarting this session.
        /// </summary>
        internal void OnReportException(Exception e, SmartObjectRecord rec)
        {
            Exceptions++;

            ExceptionEventHandler handler = ReportException;

            if (null != handler)
            {
                handler(this, new ExceptionEventArgs(e, rec));
            }
        }

        internal void OnRequestCreated(SmartObjectRecord record)
        {
            SmartObjectEventHandler handler = RequestCreated;

            if (null != handler)
            {
                handler(this, new SmartObjectEventArgs(record));
            }
        }

        /// <summary>
        /// Adds a product to the secure install data. For the product whose ID is 364, it also
        /// stores that product's licence total in global data, keyed by the CD key.
        /// </summary>
        internal bool AddKeyCodeSuiteID(string code, out KeyCodeProductDoc doc)
        {
            string reason;
            if (!SecureInstallData.AddProduct(code, out doc, out reason))
            {
                return false;
            }
            if (doc.ID == 364)
            {
                // The total is assigned plus unassigned licences, forced to zero when the latch
                // date has expired. Example: 3 assigned and 2 unassigned store 5, or 0 if expired.
                LicenseCount license = doc.Assigned.Add(doc.Unassigned);
                if (InstalledProfileRecord.Expired(doc.LatchDate))
                    license = LicenseCount.Zero;

                CoreState.CoreTables.GlobalData.AddOrUpdate(null, GlobalDataType.TotalMobileAltaBexLicenses, GetCDKey(),
                                                            license.Value.ToString(), null);
            }
            return true;
        }

        private void OnStepTransfer(int size)
        {
            TransferEventHandler handler = StepTransfer;

            if (null != handler)
            {
                handler(this, new TransferEventArgs(size));
            }
        }

        /// <summary>
        /// A wrong encryption key cancels the session and returns no codes. For an install that is
        /// not a licence install, every current product is added and selected, so the codes cover
        /// all installed products.
        /// </summary>
        internal bool OnUninstallProducts(string key, out string codes)
        {
            InstallDataPlus data = SecureInstallData.InstallDataPlus;

            if (SecureInstallData.SetEncryptionKey(key))
            {
                if (!data.LicenseInstall)
                {
                    data.AddCurrentProducts();
                    data.SelectAll(true);
                    TotalMobileLicenses = data.TotalAltaBexLicenses;
                }
                codes = SecureInstallData.GetSelectionCodes();
                return true;
            }
            codes = null;
            Cancelled = true;
            return false;
        }

        /// <summary>
        /// The first report of an upload ID adds it to the lock list, and a repeated report raises
        /// StatusUpdate with the item-in-use message. Records without an upload ID are ignored.
        /// </summary>
        internal void OnItemLocked(SmartObjectRecord record)
        {
            var propertyList = new PropertyList(record.Properties);

            String id = propertyList.GetValue(PropertyID.UploadID);

            if (id.Length > 0)
            {
                SmartObjectEventHandler handler = StatusUpdate;

                if (!_sendObjsLocked.Contains(id))
                {
                    _sendObjsLocked.Add(id);
                }
                else
                {
                    if (null != handler)
                    {
                        handler(this, new SmartObjectEventArgs(record, RS.XACTNET_ITEM_IN_USE));
                    }
                }
            }
        }

        /// <summary>
        /// The StatusUpdate arguments carry a null record, so handlers must not expect one here.
        /// </summary>
        internal void OnNotFound()
        {
            SmartObjectEventHandler handler = StatusUpdate;
            if (null != handler)
            {
                handler(this, new SmartObjectEventArgs (null, RS.XACTNET_ITEM_NOT_FOUND));
            }
        }

        /// <summary>
        /// Forwards the upload result to EstimateUploaded and changes no state in this class.
        /// </summary>
        internal void UpdateEstimateStatusToUploaded(String estCode, String profile, int flags, string xnID,
                                                     string claimNum, bool isQR)
        {
            EstimateUploadedEventHandler handler = EstimateUploaded;

            if (null != handler)
            {
                var args = new EstimateUploadEventArgs(estCode, profile, flags, xnID, claimNum, isQR);

                handler(this, args);
            }
        }

        internal void ExportUploadedXMLFile(byte[] doc, string profile, string user, string claimNumber)
        {
            ExportUploadedXMLEventHandler handler = ExportUploadedXML;

            if (null != handler)
            {
                var args = new DataUploadEventArgs(doc, profile, user, claimNumber);


                handler(this, args);
            }
        }

        internal void UpdateAdminAssignment(String estCode, String profile, string xnID, string claimNum)
        {
            AdminAssignmentUploadedEventHandler handler = AdminAssignmentUploaded;

            if (null != handler)
            {
                var args = new AdminAssignmentUploadEventArgs(estCode, profile, xnID, claimNum);

                handler(this, args);
            }
        }

        /// <summary>
        /// Both postal-match raisers build the same arguments; this admin form passes an empty
        /// smart-object stamp.
        /// </summary>
        internal void UpdateAdminPostalMatched(String estCode, String profile, string claimNum, String pl, String stamp,
                                               String juris, String postal)
        {
            PostalMatchUpdateEventHandler handler = PostalMatchUpdate;

            if (null != handler)
            {
                var args = new PostalMatchEventArgs(estCode, profile, claimNum, pl, stamp, juris, postal, string.Empty);
                handler(this, args);
            }
        }

        internal void UpdateSmartObjPostalMatched(String estCode, String profile, string claimNum, String pl, String stamp,
                                                  String juris, String postal, string smartObjStamp)
        {
            PostalMatchUpdateSmartObjectEventHandler handler = PostalMatchUpdateSmartObject;

            if (null != handler)
            {
                var args = new PostalMatchEventArgs(estCode, profile, claimNum, pl, stamp, juris, postal, smartObjStamp);
                handler(this, args);
            }
        }

        internal void UpdateDCStatus(String code, string profile, bool isEstimate, string reportStamp, bool isCustomFile)
        {
            DCObjectUploadedEventHandler handler = DCObjectUploaded;

            if (null != handler)
            {
                var args = new DCUploadEventArgs(code, profile, isEstimate, reportStamp, isCustomFile);


                handler(this, args);
            }
        }

        #endregion


        /// <summary>
        /// Data-collector sessions always use the fixed constant. In all other sessions, a new
        /// registration, or no valid serial number in the ini table, falls back to the CD key.
        /// </summary>
        internal string GetSerialNumber()
        {
            string ret;
            if (ConnectionParams.SendDataCol)
            {
                ret = DC_SERIAL_NUMBER;
            }
            else
            {
                // if we are registering a new computer we, need to use the 
                // CD key as serial number.  Otherwise we use the serial number saved in ini.
                if (IsNewRegistration
                    || !IniFileRecord.GetValidSerialNumber(_coreState.CoreTables, out ret))
                {
                    ret = IniFileRecord.GetCDKey(_coreState.CoreTables);
                }
            }
            return ret;
        }

        internal void OnAssignmentSmartObjectDeletable(string stamp)
        {
            AssignmentSmartObjectDeletableEventHandler handler = AssignmentSmartObjectDeletable;
            if (handler != null) handler(this, new SmartObjectUpdateEventArgs(stamp));
        }

        internal bool OnAskUseOldAddress(string addr)
        {
            // The question defaults to Yes.
            return OnYesNoQuestion(RS.XNET_USE_OLD_ADDR_MSG(addr), true);
        }

        /// <summary>
        /// Without a handler the answer is No (false).
        /// </summary>
        private bool OnYesNoQuestion(string question, bool defaultButtonIsYes)
        {
            bool didCoreMessageEquallyYes = CoreMsgYesNoQuestionEqualYes != null &&
                CoreMsgYesNoQuestionEqualYes(question, defaultButtonIsYes);
            if (didCoreMessageEquallyYes) return true;
            return false;
        }

        /// <summary>
        /// Without a handler the answer is Cancel (false).
        /// </summary>
        private bool OnRetryCancelQuestion(string question)
        {
            bool didCoreMessageEquallyRetry = CoreMsgRetryCancelQuestionEqualRetry != null &&
                CoreMsgRetryCancelQuestionEqualRetry(question);
            if (didCoreMessageEquallyRetry) return true;
            return false;
        }

        /// <summary>
        /// Passes when any product in the list has SuiteID equal to versionProfileID and a latch
        /// date of today or later. Otherwise reason explains, with the sales phone number, that
        /// registration cannot proceed. Example: a matching suite whose latch date was yesterday
        /// fails.
        /// </summary>
        public static bool CheckForCurrentVersion(InstallData data, int versionProfileID, out string reason)
        {
            ProductList productList = data.ProductList;

            bool foundCurrentVersion = false;

            XWDateTime today = new XWDateTime(true);
            // i holds the count, read once. j walks the whole list without stopping early, so a
            // match anywhere in it counts.
            for (int i = productList.Count, j = 0; j < i; j++)
            {
                ProductData productData = productList[j];

                if (productData.SuiteID == versionProfileID && productData.LatchDate >= today)
                {
                    foundCurrentVersion = true;
                }
            }

            if (!foundCurrentVersion)
            {
                reason = RS.CANT_REGISTER_WRONG_VERSION(ApplicationData.SalesPhoneNumber);
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Returns 0, meaning no application, for a missing profile, a profile that is not a suite
        /// (code other than "00"), a construction-replacement profile, or a main-application suite
        /// other than appID. In a historical version, only the historical suite ID maps to the main
        /// application.
        /// </summary>
        internal static ApplicationEnum GetApplicationForSuiteID(ICoreTables coreTables, int suiteID, int appID)
        {
            ProfileRecord rec;
            if (!coreTables.Profile.Get(suiteID, out rec)) return 0;

            if (rec.Code != "00") return 0; // Only interested in suites

            if (VersionData.IsHistoricalVersion)
            {
                if (suiteID != coreTables.ProfileMethods.HistoricalSuiteID) return 0;

                return ApplicationEnum.Jalterel;
            }
            if (rec.Application == ApplicationEnum.ConstructionReplacement) return 0;
            if (suiteID == appID) return ApplicationEnum.Jalterel; // the main application is always in scope

            if (rec.Application == ApplicationEnum.Jalterel) return 0; // Not interested in product for the main application
            return rec.Application;
        }

        /// <summary>
        /// Writes the config only when the stored value differs. Any nonzero code also requests an
        /// invalid-address shutdown when ConnectionResults asks for shutdown on a disabled address.
        /// </summary>
        private void UpdateAddressError(int addressError)
        {
            ConfigDoc config;
            if (CoreState.CoreTables.Config.Get(out config))
            {
                if (config.XactNetAddressError != addressError)
                {
                    config.XactNetAddressError = addressError;
                    CoreState.CoreTables.Config.Update(config);
                }
            }
            if (addressError != 0 && ConnectionResults.ShutdownForDisabledAddress)
            {
                ConnectionResults.ShutdownInfo.SetShutdown(Core.Data.ShutdownReason.InvalidAddress);
            }
        }

        /// <summary>
        /// Reads the xcentral.ini records and takes IP Address and Port from sections Install and
        /// VelmeRo; values that are absent stay empty. A later record with the same section and key
        /// replaces an earlier value.
        /// </summary>
        public static void GetIpsAndPortsFromTable(Interface.ITables.IIniFile iniFileTbl, 
                                                   out string installAddrs, out string installPorts, 
                                                   out string xnetAddrs, out string xnetPorts)
        {
            xnetAddrs = string.Empty;
            xnetPorts = string.Empty;
            installAddrs = string.Empty;
            installPorts = string.Empty;

            IniFileRecord[] records = iniFileTbl.GetRecords("xcentral.ini", null, null);
            int found = 0;
            foreach (IniFileRecord record in records)
            {
                switch (record.Section)
                {
                    case "Install":
                        switch (record.Key)
                        {
                            case "IP Address":
                                installAddrs = record.Value;
                                found++;
                                break;
                            case "Port":
                                installPorts = record.Value;
                                found++;
                                break;
                        }
                        break;
                    case "VelmeRo":
                        switch (record.Key)
                        {
                            case "IP Address":
                                xnetAddrs = record.Value;
                                found++;
                                break;
                            case "Port":
                                xnetPorts = record.Value;
                                found++;
                                break;
                        }
                        break;
                }
                // found counts matching records rather than distinct keys, so the scan stops at
                // the fourth match even if one key was seen twice.
                if (found == 4) return;
            }
        }

        /// <summary>
        /// Brings each application's allowed licence count in line with the server list. Returns
        /// false when the config cannot be read or its update fails, and true when nothing changed.
        /// </summary>
        internal bool UpdateConfigLicenses(Dictionary<ApplicationEnum, LicenseCount> licenseList)
        {
            ConfigDoc config;
            if (!CoreState.CoreTables.Config.Get(out config)) return false;

            ShutdownInfo shutdownInfo = ConnectionResults.ShutdownInfo;

            bool changeOccurred = false;
            foreach (ApplicationEnum applicationEnum in licenseList.Keys)
            {
                LicenseDoc licenseDoc = config.GetOrAddLicenseDoc(applicationEnum);

                LicenseCount serverAllowed = licenseList[applicationEnum];

                if (serverAllowed.Compare(licenseDoc.Allowed) != 0)
                {
                    // The unlimited licence only records the new count. For any other application,
                    // ChangeAllowedLicenses drops assignments, and a shutdown follows if the
                    // current user lost one.
                    if (applicationEnum == ApplicationEnum.UnlimitedLicense)
                    {
                        licenseDoc.SetAllowed(serverAllowed);
                    }
                    else
                    {
                        List<LicenseAssignmentDoc> removed = Busi.Security.ChangeAllowedLicenses(
                            licenseDoc, serverAllowed, CoreState.UserCode);
                        if (removed.Count > 0) CheckForShutdown(removed, CoreState.UserCode, shutdownInfo);
                    }
                    changeOccurred = true;
                }
            }
            // A shutdown with reason Uninstall and a no-licences message is requested when four
            // conditions hold: no shutdown is pending, the wrapper did not start the process,
            // shutdown on a disabled address is wanted, and no login licence is left.
            if (!shutdownInfo.Shutdown && 
                !XwCommandLine.IsStartedByXiWrapper() &&
                ConnectionResults.ShutdownForDisabledAddress && 
                !config.GetLoginLicenses().AtLeastOne)
            {
                shutdownInfo.SetShutdown(ShutdownReason.Uninstall);
                shutdownInfo.Message = RS._0_HAS_NO_LICENSES(GetVelmeRoAddress());
            }


            // The config is written only when a count changed.
            return !changeOccurred || CoreState.CoreTables.Config.Update(config);
        }

        /// <summary>
        /// Does nothing if a shutdown is already set. An empty current user counts as removed;
        /// otherwise only a removed assignment for that user triggers the shutdown, and a restart
        /// is requested.
        /// </summary>
        private static void CheckForShutdown(IEnumerable<LicenseAssignmentDoc> removed, string currentUser,
                ShutdownInfo shutdownInfo)
        {
            if (shutdownInfo.Shutdown) return;

            bool userRemoved = false;
            if (String.IsNullOrEmpty(currentUser))
            {
                userRemoved = true;
            }
            else
            {
                foreach (LicenseAssignmentDoc doc in removed)
                {
                    if (doc.UserID == currentUser)
                    {
                        userRemoved = true;
                        break;
                    }
                }
            }
            if (!userRemoved) return;

            shutdownInfo.SetShutdown(ShutdownReason.Uninstall);
            shutdownInfo.Restart = true;
            shutdownInfo.Message = RS.LICENSE_HAS_BEEN_UPDATED_BY_VELMERO;
        }

        /// <summary>
        /// With unlimited licences every known user is listed. Otherwise the assigned users are
        /// listed, or the current user alone when there are no assignments and this is not a
        /// workstation.
        /// </summary>
        private XactNetLicenseDoc GetVelmeRoLicenseDoc(LicenseDoc licenseDoc, int suiteID)
        {
            var velmeRoLicenseDoc = new XactNetLicenseDoc { SuiteID = suiteID };
            if (licenseDoc.Allowed.IsUnlimited)
            {
                foreach (UserSelectionItem user in Users.Values)
                {
                    if (user != null)
                    {
                        var velmeRoLicenseUserDoc = new XactNetLicenseUserDoc
                        {
                            UserID = user.Code,
                            UserName = user.Name,
                            Xid = user.Xid
                        };
                        velmeRoLicenseDoc.XactNetLicenseUsers.Add(velmeRoLicenseUserDoc);
                    }
                }
            }
            else
            {
                LicenseAssignmentDoc assignmentDoc;
                // GetFirst and GetNext walk the assignments, and the do/while adds one user per
                // assignment.
                if (licenseDoc.LicenseAssignments.GetFirst(out assignmentDoc))
                    do
                        AddUserToVelmeRoLicenseDoc(assignmentDoc.UserID, velmeRoLicenseDoc);
                    while (licenseDoc.LicenseAssignments.GetNext(ref assignmentDoc));
                else if (!ApplicationData.IsWorkStation)
                    AddUserToVelmeRoLicenseDoc(CoreState.UserCode, velmeRoLicenseDoc);
            }
            return velmeRoLicenseDoc;
        }

        /// <summary>
        /// Empty IDs are skipped. An ID missing from Users is still added, only without a name or
        /// Xid.
        /// </summary>
        private void AddUserToVelmeRoLicenseDoc(string userID, XactNetLicenseDoc doc)
        {
            if (string.IsNullOrEmpty(userID)) return;

            var velmeRoLicenseUserDoc = new XactNetLicenseUserDoc { UserID = userID };
            UserSelectionItem userInfo;
            if (Users.TryGetValue(userID, out userInfo))
            {
                velmeRoLicenseUserDoc.UserName = userInfo.Name;
                velmeRoLicenseUserDoc.Xid = userInfo.Xid;
            }
            doc.XactNetLicenseUsers.Add(velmeRoLicenseUserDoc);
        }

        /// <summary>
        /// Saves the licence documents, attaches them as file 001 and stores a locked UpdateLicense
        /// object in the outbox for the fixed server recipient. It does not add the object to
        /// NeedToSend.
        /// </summary>
        private bool CreateLicenseUpdateSmartObject(XactNetLicensesDoc docs)
        {
            byte[] saveBuf;
            if (!docs.Save(out saveBuf, true)) return false;

            var so = new SmartObject(SmartObjectTypeEnum.UpdateLicense, CoreState) {Sender = SmartObject.GetCurrentUsersAddress(CoreState, false)};
            so.Recipients.Add("VELMERO.SERVER");
            so.Files.Add(new AttachedFile(saveBuf, "ZIP", "001", true, false));
            so.Properties.Add(new Property(PropertyID.DocCoOwnerCode, "Jalterel"));
            so.Properties.Add(new Property(PropertyID.DocLockOwnerCode, "Jalterel"));
            so.Properties.Add(new Property(PropertyID.DocLocked, "Yes"));

            if (!so.Create(DirectoryType.Outbox, CoreState.CoreTables)) return false;

            return true;
        }

        internal bool HasLicenseUpdate()
        {
            // Works only for registered offline builds. It builds a licence document for each
            // current, unexpired installed profile that has shared version data and a licence doc,
            // and sends it only when its CRC differs from the CRC stored last time.
            if (BuildType.Online != BuildOnlineEnum.Offline) return false; // only applies to offline builds
            if (!VelmeRoUtils.IsRegistered(CoreState)) return false;



            var protocol = new ProfileVersionData();
            string val1;
            if (!protocol.Load(CoreState, out val1)) return false; // load shared recs for profile versions

            SharedRecs sharedRecs = protocol.SharedRecs;
            if (sharedRecs == null) return false; // did not load profiles

            ICoreTables tables = CoreState.CoreTables;
            var velmeRoLicensesDoc = new XactNetLicensesDoc();
            int appGuid = InstallDataPlus.GetAppID(tables);
            bool docCreated = false;
            foreach (InstalledProfileRecord installedProfileRecord in tables.InstalledProfile.Get(-1))
            {
                if (!installedProfileRecord.IsCurrent || installedProfileRecord.IsExpired) continue;
                SharedProfileRecord sharedProfileRecord;
                if (!sharedRecs.TryGetValue(installedProfileRecord.ID, out sharedProfileRecord)) continue;

                LicenseDoc licenseDoc = ConfigurationProtocol.GetLicenseDocForVersion(installedProfileRecord, sharedProfileRecord,
                    appGuid, protocol, tables);
                if (licenseDoc == null) continue;

                XactNetLicenseDoc velmeRoLicenseDoc;
                if ((velmeRoLicenseDoc = GetVelmeRoLicenseDoc(licenseDoc, installedProfileRecord.ID)) == null)
                {
                    return false;
                }
                velmeRoLicensesDoc.Add(velmeRoLicenseDoc);
                docCreated = true;
            }
            if (!docCreated) return false;
            IInstanceData instanceData = tables.InstanceData;
            // Example: if the stored CRC text equals this document's CRC text, nothing is created
            // and false is returned. Otherwise the object is created and the new CRC replaces the
            // stored one.
            string docHash = velmeRoLicensesDoc.GetCRC().ToString();
            string laterUpdatesHash = null;
            XactDoc laterUpdatesDoc = null;
            bool hashFound = instanceData.Get(InstanceDataType.LastLicenseUpdateCRC, string.Empty, out laterUpdatesHash, out laterUpdatesDoc);
            if (hashFound && laterUpdatesHash == docHash) return false;

            if (!CreateLicenseUpdateSmartObject(velmeRoLicensesDoc)) return false;

            // The CRC is stored only after the object exists, so a failed create keeps the old CRC
            // and the next call tries again.
            instanceData.AddOrUpdate(hashFound, InstanceDataType.LastLicenseUpdateCRC, string.Empty, docHash, null);
            return true;
        }

        /// <summary>
        /// Packs every unsent billing record that loads into one BillingReport object in the
        /// outbox. Records that fail to load are skipped and stay unsent.
        /// </summary>
        internal bool HasUnsentBillingData()
        {
            if (!VelmeRoUtils.IsRegistered(CoreState)) return false;

            IBillingData billingDataTbl = CoreState.CoreTables.BillingData;
            List<BillingDataRecord> billingRecords;
            if (!billingDataTbl.GetUnsent(out billingRecords)) return false;
            if (billingRecords == null) return false;

            var transactionalBillingsDoc = new TransactionalBillingsDoc();

            var billings = new List<string>();

            foreach (BillingDataRecord record in billingRecords)
            {
                if (record == null) continue;
                var billing = new TransactionalBillingDoc();
                if (!billing.Load(record.Bytes, true)) continue;
                transactionalBillingsDoc.Add(billing);
                billings.Add(record.Code);
            }
            if (billings.Count == 0) return false;

            byte[] saveBuf;
            if (!transactionalBillingsDoc.Save(out saveBuf, true)) return false;

            var so = new SmartObject(SmartObjectTypeEnum.BillingReport, CoreState) { Sender = SmartObject.GetCurrentUsersAddress(CoreState, false)};
            so.Recipients.Add("VELMERO.SERVER");
            so.Files.Add(new AttachedFile(saveBuf, "ZIP", "001", true, false));
            so.Properties.Add(new Property(PropertyID.DocCoOwnerCode, "Jalterel"));
            so.Properties.Add(new Property(PropertyID.DocLockOwnerCode, "Jalterel"));
            so.Properties.Add(new Property(PropertyID.DocLocked, "Yes"));

            if (!so.Create(DirectoryType.Outbox, CoreState.CoreTables)) return false;

            // If the records cannot be marked as sent, the created object is deleted again so the
            // same billing is not reported twice.
            if (!billingDataTbl.MarkAsSent(billings))
            {
                so.DeleteFromTable();
                return false;
            }

            return true;
        }

        #region Connection events


        #region BeforeX

        /// <summary>
        /// Adds the instance number to the log line only for a nonzero instance.
        /// </summary>
        private void ProtocolManager_BeforeConnect(object sender, ConnectEventArgs e)
        {
            string s = $"Connecting to {e.Address} port {e.Port}";

            if (_coreState.Instance != 0)
            {
                s += $" for instance {_coreState.Instance}";
            }
            OnLogMessage(s, true, LogLevel.Debug);
        }

        private void ProtocolManager_BeforeReceive(object sender, System.EventArgs e)
        {
            OnLogMessage("Waiting for data to arrive...", true, LogLevel.None);
        }

        private void ProtocolManager_BeforeSend(object sender, TextEventArgs e)
        {
            string s = $"->: {e.Text}";
            OnLogMessage(s, false, LogLevel.Debug);
        }

        private void ProtocolManager_SendFileHeader(object sender, FileTransferEventArgs e)
        {
            string s = string.Format(" >: \t{0}, {1} bytes", e.Filename, e.Size);
            OnLogMessage(s, true, LogLevel.Debug);
        }


        #endregion


        #region AfterX

        private void ProtocolManager_AfterConnect(object sender, ConnectEventArgs e)
        {
            OnLogMessage("Connection established.", true, LogLevel.None);
        }

        private void ProtocolManager_Disconnected(object sender, System.EventArgs e)
        {
            // Stores the time of each disconnect as the last-connected time in the ini table.
            IniFileRecord.SetLastConnected(_coreState.CoreTables, new XWDateTime(true));
            OnLogMessage("Connection closed.", true, LogLevel.None);
        }

        private void ProtocolManager_AfterReceive(object sender, TextEventArgs e)
        {
            // Control traffic and normal-mode data are logged as text. Other data is logged as a
            // byte count, and only file mode also advances the transfer progress.
            if (sender == _ctrlConn || _dataConn.ReceiveMode == TransferMode.Normal)
            {
                OnLogMessage($"Received {e.Count} bytes: {e.Text}", false, LogLevel.None);
            }
            else
            {
                OnLogMessage($"Received {e.Count} bytes", true, LogLevel.None);

                if (_dataConn.ReceiveMode == TransferMode.File)
                    OnStepTransfer(e.Count);
            }
        }

        private void ProtocolManager_AfterSend(object sender, TextEventArgs e)
        {
            // File-mode sends on the data connection report progress instead of writing a log
            // line.
            if (sender == _ctrlConn || _dataConn.SendMode != TransferMode.File)
            {
                OnLogMessage($"{e.Count} bytes sent.", true, LogLevel.None);
            }
            else
            {
                OnStepTransfer(e.Count);
            }
        }

        #endregion

        private void ProtocolManager_GotString(object sender, TextEventArgs e)
        {
            string s = $"<-: {e.Text}";
            OnLogMessage(s, false, LogLevel.Debug);
        }


        private void ProtocolManager_Ready(object sender, System.EventArgs e)
        {
            // Sets the loop flag so Step runs another DoStep.
            _ready = true;
        }

        private void ProtocolManager_ReceiveFileHeader(object sender, FileTransferEventArgs e)
        {
            string s = $"< : \t{e.Filename}, {e.Size} bytes";
            OnLogMessage(s, true, LogLevel.Debug);
        }

        private void ProtocolManager_ReceiveTransmissionHeader(object sender, FileTransferEventArgs e)
        {
            // Example: Count 1 and Size 2048 log "1 file, 2048 bytes" and start a receive transfer
            // of 2048 bytes.
            string s1 = $"{e.Count} {(e.Count == 1 ? "file" : "files")}, {e.Size} bytes";
            string s = $"< : \t{s1}";
            OnLogMessage(s, true, LogLevel.Debug);

            OnBeginTransfer(false, e.Size);
        }

        private void ProtocolManager_ReceiveTransmissionTrailer(object sender, System.EventArgs e)
        {
            OnEndTransfer();
        }


        private void ProtocolManager_SendTransmissionHeader(object sender, FileTransferEventArgs e)
        {
            string s1 = $"{e.Count} {(e.Count == 1 ? "file" : "files")}, {e.Size} bytes";
            string s = $" >: \t{s1}";
            OnLogMessage(s, true, LogLevel.Debug);

            OnBeginTransfer(true, e.Size);
        }

        private void ProtocolManager_SendTransmissionTrailer(object sender, System.EventArgs e)
        {
            OnEndTransfer();
        }

        /// <summary>
        /// Socket errors raised through the connection event are always logged, counted and
        /// reported, then end the session. Unlike Step, there is no exemption for WSAEINTR.
        /// </summary>
        private void ProtocolManager_SocketException(object sender, SocketExceptionEventArgs e)
        {
            OnLogException(e.Exception);
            OnReportException(e.Exception);

            OnProtocolComplete();
        }

        private void ProtocolManager_BaseException(object sender, BaseExceptionEventArgs e)
        {
            OnLogException(e.Exception);
            OnReportException(e.Exception);

            OnProtocolComplete();
        }

        /// <summary>
        /// Re-enters the stepping loop when a connection finishes its asynchronous work.
        /// </summary>
        private void ProtocolManager_Step(object sender, EventArgs e)
        {
            Step();
        }

        #endregion

        #region String parsing methhods

        /// <summary>
        /// Writes each control character as \x followed by two uppercase hex digits. Example: A, a
        /// tab and B become A\x09B.
        /// </summary>
        public string ReplaceNonprintables(string text)
        {
            var builder = new StringBuilder(text.Length * 2);

            foreach (char c in text)
            {
                if (Char.IsControl(c))
                {
                    builder.Append(string.Format("\\x{0:X2}", (int)c));
                }
                else
                {
                    builder.Append(c);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// While HideLogInfo is on, masks the value part of a log line. After the first ": ", every
        /// character up to the first control character becomes x, except ^ and ~, which stay; the
        /// rest from that control character on is kept. Example: "-&gt;: ab^c" followed by CR LF
        /// becomes "-&gt;: xx^x" followed by CR LF.
        /// </summary>
        public string HideLogData(string msg)
        {
            if (HideLogInfo)
            {
                int nIndex = msg.IndexOf(": ");

                // Messages without ": " come back unchanged.
                if (nIndex != -1)
                {
                    nIndex += 2;

                    var builder = new StringBuilder(msg.Substring(0, nIndex));

                    while (nIndex < msg.Length)
                    {
                        if (Char.IsControl(msg[nIndex]))
                            break;

                        if (msg[nIndex] == '^' || msg[nIndex] == '~')
                            builder.Append(msg[nIndex]);
                        else
                            builder.Append('x');

                        nIndex++;
                    }

                    builder.Append(msg.Substring(nIndex, msg.Length - nIndex));

                    return builder.ToString();
                }
            }

            return msg;
        }
        #endregion

        /// <summary>
        /// Pops the current protocol, resumes the caller at the given step, and then runs Step at
        /// once rather than waiting for the loop to pick it up.
        /// </summary>
        public void ReturnAndStep(int stepUpload)
        {
            Return(stepUpload);
            Step();
        }


        public bool OnlyAcceptRequestedAssignment { get; set; }
    }
}
