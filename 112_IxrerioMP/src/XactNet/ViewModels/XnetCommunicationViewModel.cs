/*
 * Connects a host window to registration, connection, upload, assignment import and file transfer
 * work: it raises events for every dialog and outside handler and does the remaining logic itself.
 * The constructors store an optional app database and the shared connect results, then write
 * callbacks into those results, so the connection code calls the private Invoke methods, which
 * re-raise public events. An upload starts in CanUploadEstimatesAsync, which sends pending smart
 * objects, counts completed estimates and finds the server through ConnectToUploadServer. After an
 * optional cancel dialog, UploadCompletedEstimates takes a remote lock, moves the estimates and
 * refreshes projects. Fields carry state between calls: the remote state and pending callback link
 * the upload check to the dialog close, and the parameterless ProcessAssignment sets the
 * assignment folder and file list that a later import reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.MP.XactNet.Presenter;

namespace Ixrerio.MP.XactNet.ViewModels
{
   /// <summary>
   /// Holds the business logic for all requests related to the install/update, communication, and transfer
   /// parts of Xact Net.  Sub-models (eg, FeedbackEst) use this as an argument as the reference back to
   /// this parent model.  This cannot be static since the sub-models may need to function in parallel.
   /// </summary>
   public class XnetCommunicationViewModel : IXnetCommunication
   {
      /// <summary>
      /// Caps how many region entries UploadCompletedEstimatesSF2 stores in each of its assigned
      /// and unassigned arrays; further regions are ignored, and the zone scans stop at this index.
      /// </summary>
      private const int MAX_SERVER_ITEMS = 100;
      /// <summary>
      /// When the first two characters of an assigned region code equal this value, the zone check
      /// in UploadCompletedEstimatesSF2 accepts the estimate whatever the leading characters of its
      /// name.
      /// </summary>
      private const string UPLOAD_ALLOW_ALL = "99";

      /// <summary>
      /// The event that resets the text on the register/connect button.
      /// </summary>
      public event Action ResetTheActivateRegisterConnectButtonTextEvent;
      /// <summary>
      /// Refreshes the inbox.
      /// <para>Has whether to process automatically and whether to read only from disk.</para>
      /// </summary>
      public event Action<bool, bool> RefreshInboxEvent;
      /// <summary>
      /// Raised by RequestAssignment with (true, false), in the same argument order as
      /// RefreshInboxEvent, after the request form handler has run.
      /// </summary>
      public event Action<bool, bool> RefreshOutboxEvent;
      public event Action MILUpdateEvent;
      public event Action RefreshLordeVex;
      /// <summary>
      /// Sends a warning dialog for the given text
      /// </summary>
      public event Action<string> SendWarning;
      /// <summary>
      /// Opens an Information dialog
      /// </summary>
      public event Action<string> ShowInfo;
      /// <summary>
      /// Sends the text to a dialog, and records whether or not it is a yes or no
      /// </summary>
      public event Func<string, Result> AskYesNoQuestionEvent;
      /// <summary>
      /// Connects to Xact Net.
      /// <para>Has the requestForUsers enum, the ixrerio state, and the xnet results</para>
      /// </summary>
      public event Action<RequestForUsersEnum, IXm8State, XnetConnectResults> DoConnection;
      /// <summary>
      /// Registers a client with XactNet.
      /// <para>Has the ixrerio state, the xfr delegates (which come from the xnet connect results), and returns true is successful.</para>
      /// </summary>
      public event Func<IXm8State, XfrDelegates, bool> DoRegistration;
      /// <summary>
      /// Handlers receive the smart object results and return true when the program must shut down.
      /// DoRegister skips its success steps on true, CheckForShutDown passes the value back, and
      /// InvokeAfterAccept discards it.
      /// </summary>
      public event Func<SmartObjectResults, bool> CheckForShutDownEvent;
      /// <summary>
      /// Activates the client with XactNet.
      /// <para>Has the ixrerio state, xnet connect results, and returns true is successful.</para>
      /// </summary>
      public event Func<IXm8State, XnetConnectResults, bool> DoActivation;
      /// <summary>
      /// Shows the request assignment form.
      /// <para>Has a parameter of the RequestFormPresenter, which will determine the profile/type.</para>
      /// </summary>
      public event Action<RequestFormPresenter> ShowRequestAssignmentForm;
      public event Action<IXm8State, XnetConnectResults> DoXactNetUpdatesEvent;
      public event Action<IXm8State> DoConfigurationEvent;
      public event Func<IXm8State, XnetConnectResults, int> InstallNewProfilesEvent;
      /// <summary>
      /// Goes to the Profile version windows.
      /// <para>Expects the ixrerio state and xfr delegates.</para>
      /// </summary>
      public event Action<IXm8State, XfrDelegates> ManageProfileVersionsEvent;
      /// <summary>
      /// Goes to the Data Transfer window.
      /// <para>Expects the parameters set in the Data transfer config viewmodel</para>
      /// </summary>
      public event Action<DataTransferConfigViewModel> ShowDataTransfer;
      /// <summary>
      /// Goes to the Data Transfer window, and after the window closes runs the given action.
      /// <para>Expects the parameters set in the Data transfer config viewmodel</para>
      /// </summary>
      public event Action<IXm8State, XfrDelegates, Action> ShowDataTransferBackup;
      /// <summary>
      /// Tells the outside program that it must shutdown and restart
      /// </summary>
      public event Action<ShutdownInfo> NeedToShutdownEvent;
      /// <summary>
      /// Handlers return null when the accepted object was processed, or a reason string otherwise;
      /// InvokeAfterAcceptOne turns that into its bool result.
      /// </summary>
      public event Func<PostAcceptSmartObjectArgs, string> PostAcceptSmartObjectEvent;
      public event Action<IXm8State, XnetConnectResults> InvokeXactNetCommunicateExitedEvent;
      public event Action<IXm8State, XfrDelegates, ConnectionResults> InvokeAfterConnectEvent;
      /// <summary>
      /// Raised from ThreadIdleAfterConnect; a true return makes that method refresh the host and
      /// clear the instance settings document held by the state.
      /// </summary>
      public event Func<IXm8State, XnetConnectResults, bool> DoAfterConnectEvent;
      /// <summary>
      /// Given the desktop sm object manager launches the window to attach objects
      /// </summary>
      public event Action<DesktopSmartObjectManager> HookUpSmartObjectManagerEvent;
      /// <summary>
      /// Receives the presenter of the cancel dialog that CanUploadEstimatesAsync creates for
      /// automatic uploads; the upload goes on only when that dialog closes.
      /// </summary>
      public event Action<CancelUploadDialogPresenter> ShowCancelUploadFormEvent;
      /// <summary>
      /// Shows the Standard client form, used when sending smart objects
      /// </summary>
      public event Func<IXm8State, ConnectionParams, ConnectionResults, bool, bool> ShowStandardClientEvent;
      /// <summary>
      /// Used only if a progress bar needs to be shown
      /// </summary>
      public event Action<ArchiveProgressFormPresenter> ShowProgressEvent;
      /// <summary>
      /// Fires when it is time to delete an estimate from the given table
      /// </summary>
      public event Action<string, string, IEstimate> DeleteEstimateEvent;
      /// <summary>
      /// Fires when time to copy an estimate to a different users profile.
      /// </summary>
      public event Func<string, string, IXm8State, IEstimate, string, bool> CopyEstimateEvent;
      /// <summary>
      /// Fires when the profile selection window should be shown
      /// </summary>
      public event Action<XfrProfilePresenter> ShowDataTransferProfileEvent;
      /// <summary>
      /// Imports assignment files.
      /// </summary>
      public event Func<IXm8State, XnetConnectResults, FENSALIXAssignment, List<SmartObject>, int> ImportFilesEvent;
      /// <summary>
      /// Goes to the file transfer handler
      /// </summary>
      public event Func<XfrDataType, XfrTracker, IXm8State, DynamicProgressDelegates, string, XfrItems, int, int> DoTransferEvent;
      /// <summary>
      /// Raised from the finally block of DropDraggedFiles with the profile methods table and the
      /// progress text, so it fires even when a transfer throws.
      /// </summary>
      public event Action<ProfileMethods, string> CloseTrackerEvent;

      private readonly IXm8State _xm8State;  // used when this class is constructed without an appDatabase
      /// <summary>
      /// Optional. When set, it supplies the local state through Xm8State and, through
      /// RemoteXm8State and GetInstance, the target of an upload.
      /// </summary>
      private readonly IAppDatabase _appDatabase;
      /// <summary>
      /// Shared with the connection code: the constructors write callbacks into its delegate
      /// holders, and its SOResults is reset before each register or connect.
      /// </summary>
      private readonly XnetConnectResults _xnetConnectResults;
      /// <summary>
      /// Holds the onComplete callback of an automatic upload from CanUploadEstimatesAsync until
      /// the cancel dialog closes; it is cleared after being called once.
      /// </summary>
      private Action<bool, IXm8State> _finishUploadEstimate;
      /// <summary>
      /// Remote state found by ConnectToUploadServer, kept so CancelUploadDialogWindowClosed can
      /// hand it to the stored callback.
      /// </summary>
      private IXm8State _remoteXm8State;

      #region constructors

      /// <summary>
      /// The chained constructor runs first, so InitEvents runs before _xm8State is assigned. The
      /// hooking step does not read the state, and it does not hook the remote-state function
      /// because the database is null.
      /// </summary>
      public XnetCommunicationViewModel(IXm8State xm8State, XnetConnectResults xnetConnectResults)
         : this((IAppDatabase)null, xnetConnectResults)
      {
         _xm8State = xm8State;
      }

      /// <summary>
      /// Chains with no progress handlers, so the dynamic progress open and close functions in the
      /// connect results are set to null.
      /// </summary>
      public XnetCommunicationViewModel(IAppDatabase appDatabase, XnetConnectResults xnetConnectResults)
         : this(appDatabase, xnetConnectResults, null, null) { }
   
      /// <summary>
      /// appDatabase can be null.  If not null, holds remote database coming in.
      /// </summary>
      public XnetCommunicationViewModel(IAppDatabase appDatabase, XnetConnectResults xnetConnectResults, OpenDynamicProgressHandler openDynamicProgress, CloseDynamicProgressHandler closeDynamicProgress)
      {
         _appDatabase = appDatabase;
         _xnetConnectResults = xnetConnectResults;
         // InitEvents dereferences xnetConnectResults and its delegate holders, so every
         // constructor needs a non-null argument here.
         InitEvents(openDynamicProgress, closeDynamicProgress);
      }

      #endregion

      #region initialization stuff

      /// <summary>
      /// Resolves the local state: the app database's state when a database was given, else the
      /// state passed to the first constructor. Every operation below reads the state through this
      /// property.
      /// </summary>
      internal IXm8State Xm8State { get { return _appDatabase != null ? _appDatabase.Xm8State : _xm8State; } }

      /// <summary>
      /// Returns the xfer delegates to use, or new delegates if there are none.
      /// </summary>
      public XfrDelegates XfrDelegates
      {
         // When the connect results or their delegates are missing, each read returns a fresh
         // empty instance, so callbacks set on it are not shared with later reads.
         get { return _xnetConnectResults != null && _xnetConnectResults.XfrDelegates != null ? _xnetConnectResults.XfrDelegates : new XfrDelegates(); }
      }

      #endregion

      // called to retrieve the smart object manger used to present its window
      //
      public SmartObjectManagerBusi GetSmartObjectManager(IDynamicProgress prog, XfrDelegates xfrDelegates)
      {
         // The manager is built from the current state and handed to the host through
         // HookUpSmartObjectManagerEvent, so its window is attached before the caller uses it.
         DesktopSmartObjectManager smo = new DesktopSmartObjectManager(Xm8State, prog, xfrDelegates);
         SysAction.RunAction(HookUpSmartObjectManagerEvent, smo);
         return smo;
      }

      private void InitEvents(OpenDynamicProgressHandler openDynamicProgress, CloseDynamicProgressHandler closeDynamicProgress)
      {
         HookXnetConnectDelegates(openDynamicProgress, closeDynamicProgress);
      }

      private void HookXnetConnectDelegates(OpenDynamicProgressHandler openDynamicProgress, CloseDynamicProgressHandler closeDynamicProgress)
      {
         // Each assignment routes a callback from the connection code back into this class, where
         // an Invoke method re-raises it as a public event, so the host only needs to subscribe
         // here.
         _xnetConnectResults.XnetConnectDelegates.XnetCommunicateExitedFunction = InvokeXactNetCommunicateExited;
         _xnetConnectResults.SmartObjectDelegates.AfterAcceptFunction = InvokeAfterAccept;
         _xnetConnectResults.SmartObjectDelegates.AfterAcceptOneFunction = InvokeAfterAcceptOne;
         _xnetConnectResults.ConnectionDelegates.AfterConnectFunction = InvokeAfterConnect;
         _xnetConnectResults.ConnectionDelegates.NeedToShutdownFunction = InvokeNeedToShutdown;
         _xnetConnectResults.XfrDelegates.RemoteServerIsPreviousVersionFunction = RemoteServerIsPreviousVersion;
         // The remote-state function is copied only when a database exists; otherwise whatever the
         // delegates already hold stays in place.
         if (_appDatabase != null) _xnetConnectResults.XfrDelegates.RemoteXm8StateFunction = _appDatabase.RemoteXm8StateFunction;
         _xnetConnectResults.DynamicProgressDelegates.OpenDynamicProgressFunction = openDynamicProgress;
         _xnetConnectResults.DynamicProgressDelegates.CloseDynamicProgressFunction = closeDynamicProgress;
      }

      private void ShowInformation(string info)
      {
         SysAction.RunAction(ShowInfo, info);
      }

      private bool Register()
      {
         // The registration handler receives null delegates when there are no connect results;
         // with no handler attached the result defaults to false.
         bool retVal = SysFunc.RunFunc(DoRegistration, Xm8State, _xnetConnectResults == null ? null : _xnetConnectResults.XfrDelegates, false);
         // The inbox is refreshed with automatic processing only after a successful registration
         // that did not start a shutdown.
         if (retVal && !ShuttingDown)
         {
            RefreshInbox(true, false);
         }
         return retVal;
      }
      
      private void RefreshInbox(bool processAutomatic, bool onlyFromDisk)
      {
         SysAction.RunAction(RefreshInboxEvent, processAutomatic, onlyFromDisk);
      }

      private void ResetTheActivateRegisterConnectButtonText()
      {
         SysAction.RunAction(ResetTheActivateRegisterConnectButtonTextEvent);
      }

      public void MILUpdateComplete()
      {
         SysAction.RunAction(MILUpdateEvent);
      }

      private void SendSFObjects(SendProjParameters param)
      {
         // Nothing is sent unless site lookup is available and the smart object table reports
         // items to send; a null param also stops here.
         if (!Xm8State.IsAvailable(AvailableEnum.SiteLookup)) 
            return;
         if (Xm8State.CoreTables.SmartObject.HasSendItems(null))
         {
            if (param == null) return;
            Func<IXm8State, ConnectionParams, ConnectionResults, bool, bool> handler = ShowStandardClientEvent;
            if (handler != null)
            {
               // Inventory is requested only for SolveLio companies that are not on a workstation,
               // because those restart after disconnecting.
               bool restartAfterDisconnect = Xm8State.CompanyType == CompanyTypeEnum.SolveLio && !ApplicationData.IsWorkStation;
               // License and register steps are skipped. Upload and download both run when
               // UpAndDown is set, else only download.
               ProtocolParams protocolParams = new ProtocolParams(LicenseStyleEnum.Skip, RegisterStyleEnum.Skip, restartAfterDisconnect ? InventoryStyleEnum.Inventory : InventoryStyleEnum.Skip, param.UpAndDown ? UploadDownloadStyleEnum.Both : UploadDownloadStyleEnum.Download);
               ConnectionParams connectionParams = new ConnectionParams(protocolParams, OutboxFlagEnum.Outbox, RequestForUsersEnum.ConnectIfNoOutbox, SmartObjectTypeEnum.Unknown, "");
               // The handler's last argument is true when only downloading. On success, if a
               // restart was asked for with both a project code and a profile, the estimate is
               // looked up, and the project is reopened only when its record has a nonempty XnID.
               if (handler(Xm8State, connectionParams, _xnetConnectResults.ConnectionResults, param.UpAndDown == false))
                  if (param.Restart && param.ProjCode.Length > 0 && param.Profile.Length > 0)
                  {
                     EstimateRecord estRec = null;
                     if (Xm8State.Xm8Tables.Estimate.Get(param.Profile, param.ProjCode, out estRec) && estRec != null && estRec.XnID.Length > 0)
                     {
                        // Double quotes are stripped from both values so they cannot end the
                        // quoted arguments early; a project code A"B is passed as name="AB".
                        XWApplications.LaunchJalterel(string.Format("/openproj name=\"{0}\" profile=\"{1}\"", param.ProjCode.Replace("\"", ""), param.Profile.Replace("\"", "")));
                     }
                  }
            }
         }
      }

      /// <summary>
      /// Finds and checks the state to upload to. On every failure it returns false with an RS
      /// message in reason; on success remoteXm8State is set and reason stays null.
      /// </summary>
      private bool ConnectToUploadServer(out IXm8State remoteXm8State, out string reason)
      {
         remoteXm8State = null;
         reason = null;
         string servPath = string.Empty;

         IXm8State xm8StateToUploadTo = _appDatabase != null ? _appDatabase.RemoteXm8State : _xm8State;
         XactDoc instanceSets;
         // The server path comes first from the instance settings document. A found but null
         // document still yields the path of a freshly built InstanceSettingsDoc.
         if (Xm8State.CoreTables.InstanceData.Get(InstanceDataType.InstanceSettings, out instanceSets))
         {
            InstanceSettingsDoc idoc = new InstanceSettingsDoc();
            if (instanceSets != null)
               idoc.CloneReferenceFrom(instanceSets);
            servPath = idoc.RemoteServerPath;
         }
         // Without a preset remote state, the path must also lead to a database. With an app
         // database, a new instance is connected at servPath and validated, and its state becomes
         // the target. With no app database the target stays null, and the method fails at the
         // null check below once the path checks pass.
         if (xm8StateToUploadTo == null)
         {
            // The config.ini network data path is used only as a fallback. It is read only when
            // the instance settings gave no path and the build is not EldaVio.
            if (!BuildType.IsEldaVio && string.IsNullOrEmpty(servPath))
            {
               IniFile config = new IniFile(Path.Combine(Paths.DataXM8Path, "config.ini"));
               string errorReason;
               if (config.Load(out errorReason))
                  config.GetValue("location", "network data path", ref servPath, out errorReason);
            }
            if (string.IsNullOrEmpty(servPath))
            {
               reason = RS.MAINWIN_REMOTE_SERVER_NOT_FOUND;
               return false;
            }
            if (!Directory.Exists(servPath))
            {
               reason = RS.ECS_ERR_CANNOT_FIND_PATH(servPath);
               return false;
            }

            if (_appDatabase != null)
            {
               IAppDatabase appDatabase = _appDatabase.GetInstance;
               // If Connect or IsValid fails, the method returns false with the reason that call
               // set.
               if (!appDatabase.Connect(false, servPath, false, true, _xnetConnectResults.DynamicProgressDelegates,
                                        out reason) ||
                   !appDatabase.IsValid(false, out reason))
               {
                  return false;
               }
               xm8StateToUploadTo = appDatabase.Xm8State;
            }
         }
         else
         {
            // With a preset remote state, the path is still required and must exist, because it is
            // used for blob storage below.
            if (string.IsNullOrEmpty(servPath))
            {
               reason = RS.MAINWIN_REMOTE_SERVER_NOT_FOUND;
               return false;
            }
            if (!Directory.Exists(servPath))
            {
               reason = RS.ECS_ERR_CANNOT_FIND_PATH(servPath);
               return false;
            }
         }

         // Blob storage for the remote estimate is set to <server>\ixrerio\data. For example,
         // \\srv\share becomes \\srv\share\ixrerio\data.
         string appPath = Path.Combine(Path.Combine(servPath, "ixrerio"), "data");
         if (xm8StateToUploadTo == null)
         {
            reason = RS.MAINWIN_REMOTE_SERVER_NOT_FOUND;
            return false;
         }

         // Uploading to the same database is refused. Identities are compared ignoring case, so
         // "SRV1" and "srv1" count as the same.
         if (string.Compare(xm8StateToUploadTo.Xm8Tables.FullIdentity, Xm8State.Xm8Tables.FullIdentity, true) == 0)
         {
            reason = RS.CANNOT_UPLOAD_TO_SELF;
            return false;
         }
         string lastReqVerTbl;
         // Code and data versions must match exactly. A positive result reports the server as
         // older; a negative one tells the user to update the workstation.
         int verComp = Utils.CompareCodeToDataVersion(xm8StateToUploadTo, false, out lastReqVerTbl);
         if (verComp != 0)
         {
            reason = verComp > 0 ? Core.Data.Res.RS.SERVER_HAS_OLDER_VERSION : Core.Data.Res.RS.SERVER_HAS_NEWER_VERSION_MUST_UPDATE_WORKSTATION;
            return false;
         }

         remoteXm8State = xm8StateToUploadTo;
         IEstimate estimate = remoteXm8State.Xm8Tables.Estimate;
         // The blob path is overwritten only when the remote estimate table already has one; a
         // null path is left null.
         if (estimate.BlobStoragePath != null)
            estimate.BlobStoragePath = appPath;
         return true;
      }

      /// <summary>
      /// Pending smart objects are sent first, then the completed estimates are counted
      /// asynchronously. With none, or when the server cannot be reached, onComplete is never
      /// called, and only a manual run warns. A manual run calls onComplete(true, remote) at once;
      /// an automatic run shows the cancel dialog and leaves onComplete to its close handler.
      /// </summary>
      public void CanUploadEstimatesAsync(bool isManual, string profile, string projCode, Action<bool, IXm8State> onComplete)
      {
         // Built from the profile and project code with both flags false.
         SendProjParameters param = new SendProjParameters(profile, projCode, false, false);
         SendSFObjects(param);

         EstData.GetCountOfCompletedEstimatesAsync(Xm8State, true, count =>
         {
            if (count <= 0)
            {
               if (isManual)
                  SendWarning(RS.MAINWIN_NO_COMPLETED_ESTIMATES);
               return;
            }
            // Connect to server
            string reason;
            // The out argument writes straight into _remoteXm8State, so a failed attempt leaves it
            // null.
            if (!ConnectToUploadServer(out _remoteXm8State, out reason))
            {
               if (isManual)
                  SendWarning(reason);
               return;
            }
            if (!isManual)
            {
               // The callback is kept in a field because the dialog close comes back through
               // CancelUploadDialogWindowClosed rather than through this lambda.
               _finishUploadEstimate = onComplete;
               CancelUploadDialogModel model = new CancelUploadDialogModel();
               var presenter = new CancelUploadDialogPresenter(model);
               presenter.WindowClosedEvent += CancelUploadDialogWindowClosed;
               var handler = ShowCancelUploadFormEvent;
               if (handler != null) handler(presenter);
            }
            else
            {
               onComplete(true, _remoteXm8State);
            }
         });
      }

      /// <summary>
      /// Passes true only when the dialog closed with OK, together with the remote state found
      /// earlier, then clears the callback so a later close cannot call it again.
      /// </summary>
      private void CancelUploadDialogWindowClosed(CancelUploadDialogModel model)
      {
         _finishUploadEstimate(model.DialogResult == Result.OK, _remoteXm8State);
         _finishUploadEstimate = null;
      }

      private void UploadCompletedEstimates(bool isManual, IXm8State remoteXm8State)
      {
         // The remote shared lock with keys "STE" and "USE" is taken before any copy. If it cannot
         // be taken nothing is uploaded, and only a manual run warns. Otherwise the company type
         // picks the upload path, then the lock is released and the project list refreshed; when
         // the remote tables are gone, the list is refreshed without unlocking.
         remoteXm8State.Xm8Tables.Core.Shared.SharedLocks.LockAsync("STE", "USE", LockTypeEnum.Locked, null, (result, lockedBy) =>
         {
            if (!result)
            {
               if (isManual)
                  SendWarning(Core.Data.Res.RS.XACTUTIL_DATABASE_UTILITIES_IN_USE);
            }
            else
            {
               // SolveLio companies use the zone-checked SF upload. All others copy every
               // completed estimate.
               if (Xm8State.CompanyType == CompanyTypeEnum.SolveLio)
               {
                  if (remoteXm8State.Xm8Tables != null)
                     UploadCompletedEstimatesSF(remoteXm8State.Xm8Tables);
               }
               else
               {
                  UploadCompletedEstimates(remoteXm8State);
               }

               if (remoteXm8State.Xm8Tables != null)
               {
                  remoteXm8State.Xm8Tables.Core.Shared.SharedLocks.UnlockAsync("STE", "USE", retVal =>
                  {
                     RefreshProjects();
                  });
               }
               else
               {
                  RefreshProjects();
               }
            }
         });
      }

      private void RefreshPriceList()
      {
         JalterelMessage.Instance().RefreshPriceList();
      }

      // We have established a connection with a server.  Iterate through each project and upload it.
      private void UploadCompletedEstimates2(IXm8State remoteXm8State, int estCount, IEstimate estFilterTbl)
      {
         // The progress maximum is the count from GetCountOfCompletedEstimatesAsync. estCount is
         // then reset and reused as the running number of estimates handled.
         IXm8State isSelf = Xm8State;
         string localId = isSelf.Xm8Tables.Identity.ToUpper();
         string remoteId = remoteXm8State.Xm8Tables.Identity.ToUpper();

         var model = new ArchiveProgressFormModel(RS.MAINWIN_UPLOADING, "", localId, remoteId, ArchiveProgressFormModel.CalcTypeEnum.UseNMOnly);
         var bar = new ArchiveProgressFormPresenter(model) { MaximumValue = estCount };
         var handlerPrs = ShowProgressEvent;
         if (handlerPrs != null) handlerPrs(bar);

         bool errors = false;
         EstimateRecord[] recs;
         // A failed read or a null record array closes the progress window and returns without a
         // warning.
         if (!estFilterTbl.GetRecords(null, out recs))
         {
            bar.CompleteProgressBar();
            bar.CloseWindow();
            return;
         }
         if (recs == null)
         {
            bar.CompleteProgressBar();
            bar.CloseWindow();
            return;
         }

         estCount = 0;
         bar.ObjectType = RS.ESTIMATE;
         bar.N = 0;
         // The local profile is saved because the loop switches it for each estimate; the finally
         // block restores it, even on the early return after an abort.
         string originalCode = isSelf.ProfileCode;
         try
         {
            foreach (EstimateRecord ir in recs)
            {
               // Only completed estimates are taken, and those locked in the local filtered table
               // are skipped.
               if (ir.ProjectStatus == ProjectStatus.Completed)
               {
                  string profile = ir.Profile;
                  string name = ir.Name;
                  string reasonError = null;
                  if (estFilterTbl.IsLocked(profile, name, LockTypeEnum.Locked)) continue;
                  // change to the remote server profile
                  if (remoteXm8State.ProfileCode != profile)
                  {
                     // A remote profile that cannot be selected marks the run as failed and moves
                     // on to the next estimate without copying.
                     if (!remoteXm8State.ChangeProfile(profile, out reasonError))
                     {
                        errors = true;
                        continue;
                     }
                  }
                  // get and delete the remote item
                  IEstimate remoteTbl = remoteXm8State.Xm8Tables.Estimate;
                  // An existing remote estimate with the same profile and name is deleted first,
                  // so the copy replaces it.
                  if (remoteTbl.Exists(profile, name))
                  {
                     var deleteHandler = DeleteEstimateEvent;
                     if (deleteHandler != null) deleteHandler(profile, name, remoteTbl);
                  }
                  // copy back data
                  bar.N = ++estCount;
                  bar.CurrentObject = name;
                  if (isSelf.ProfileCode != profile)
                     ProfileUtils.SwitchProfile(profile, isSelf);
                  var copyHandler = CopyEstimateEvent;
                  // After a successful copy the local estimate is deleted, so the upload moves the
                  // estimate rather than duplicating it. With no copy handler attached, every
                  // estimate counts as a failure.
                  if (copyHandler != null && copyHandler(profile, name, isSelf, remoteTbl, isSelf.UserCode))
                  {
                     var deleteHandler = DeleteEstimateEvent;
                     if (deleteHandler != null) deleteHandler(profile, name, isSelf.Xm8Tables.Estimate);
                  }
                  else
                  {
                     // A failed copy while abort is set closes the progress window, deletes the
                     // remote copy of that estimate and returns at once, so no error warning is
                     // shown.
                     if (bar.Abort)
                     {
                        bar.CompleteProgressBar();
                        bar.CloseWindow();
                        var deleteHandler = DeleteEstimateEvent;
                        if (deleteHandler != null) deleteHandler(profile, name, remoteTbl);
                        return;
                     }
                     errors = true;
                  }
               }

               // Abort is also checked after each record, so cancelling takes effect before the
               // next estimate, not during the current one.
               if (bar.Abort)
                  break;
            }
         }
         finally
         {
            ProfileUtils.SwitchProfile(originalCode, isSelf);
         }

         bar.CompleteProgressBar();
         bar.CloseWindow();

         // Failures are reported once, after the progress window has closed.
         if (errors)
            SysAction.RunAction(SendWarning, RS.MAINWIN_ERRORS_DURRING_UPLOAD);
      }

      public void UploadCompletedEstimates(IXm8State remoteXm8State)
      {
         // The local estimate table is copied with the current estimate filter and the filter is
         // activated, so only estimates that pass it are uploaded.
         IEstimate estFilterTbl = Xm8State.Xm8Tables.Estimate.ConstructFilteredCopy(Xm8State.EstimateFilter);
         estFilterTbl.ActivateFilterIfNecessary();
         EstData.GetCountOfCompletedEstimatesAsync(Xm8State, false, (estCount) => { UploadCompletedEstimates2(remoteXm8State, estCount, estFilterTbl); });
      }

      // We have established a connection with a server.  Iterate through each project and upload it.
      private void UploadCompletedEstimatesSF2(IXm8Tables remoteXm8Tables, int estCount)
      {
         // Same flow as UploadCompletedEstimates2, except that a completed estimate with no
         // assignment name is copied only when the first two characters of its name match a region
         // assigned to this remote server.
         IXm8State isSelf = Xm8State;
         string localId = isSelf.Xm8Tables.Identity.ToUpper();
         string remoteId = remoteXm8Tables.Identity.ToUpper();

         ArchiveProgressFormModel model = new ArchiveProgressFormModel(RS.MAINWIN_UPLOADING, "", localId, remoteId, ArchiveProgressFormModel.CalcTypeEnum.UseNMOnly);
         var bar = new ArchiveProgressFormPresenter(model) { MaximumValue = estCount, N = 0 };
         var handlerPrs = ShowProgressEvent;
         if (handlerPrs != null) handlerPrs(bar);

         string zones = "";
         DataStruct[] assigned = new DataStruct[MAX_SERVER_ITEMS];
         DataStruct[] unassigned = new DataStruct[MAX_SERVER_ITEMS];

         // Regions are split by server: those whose Server equals the remote identity in upper
         // case go to assigned, the rest to unassigned, each capped at MAX_SERVER_ITEMS. When the
         // local state is not a remote client server, both lists get no entries.
         if (isSelf.IsRemoteClientServer)
         {
            IRegion rgnTbl = remoteXm8Tables.Region;
            List<RegionSelectionItem> listRgnTbl = rgnTbl.GetSelectionItems();
            int ndxa = 0;
            int ndxu = 0;
            string remoteName = remoteXm8Tables.Identity.ToUpper();
            foreach (RegionSelectionItem rg in listRgnTbl)
            {
               if (rg.Server == remoteName)
               {
                  if (ndxa < MAX_SERVER_ITEMS)
                  {
                     assigned[ndxa].code = rg.Code;
                     assigned[ndxa].name = rg.Name;
                     ndxa++;
                  }
               }
               else
               {
                  if (ndxu < MAX_SERVER_ITEMS)
                  {
                     unassigned[ndxu].code = rg.Code;
                     unassigned[ndxu].name = rg.Name;
                     ndxu++;
                  }
               }
            }
         }

         bool errors = false;
         EstimateRecord[] recs;
         IEstimate localTbl = isSelf.Xm8Tables.Estimate.ConstructFilteredCopy(isSelf.EstimateFilter);
         if (!localTbl.GetRecords(null, out recs))
         {
            bar.CompleteProgressBar();
            bar.CloseWindow();
            return;
         }
         if (recs == null)
         {
            bar.CompleteProgressBar();
            bar.CloseWindow();
            return;
         }
         estCount = 0;
         bar.ObjectType = RS.ESTIMATE;
         // The remote tables are moved to the local profile before the filtered remote copy is
         // built, so Exists and the copy work on that profile.
         remoteXm8Tables.SetProfile(isSelf.ProfileCode);
         IEstimate remoteTbl = remoteXm8Tables.Estimate.ConstructFilteredCopy(isSelf.EstimateFilter);
         remoteTbl.ActivateFilterIfNecessary();
         string originalCode = isSelf.ProfileCode;
         try
         {
            foreach (EstimateRecord ir in recs)
            {
               string profile = ir.Profile;
               string name = ir.Name;
               // Estimates that have an assignment name are skipped entirely.
               if (ir.ProjectStatus == ProjectStatus.Completed && ir.AssignmentName.Length == 0)
               {
                  #region code that insures the row has 2/4 digit zone encoded

                  // The first two characters of the estimate name are taken as its zone. A name
                  // shorter than two characters is used whole.
                  string twoDigZone = name.Length >= 2 ? name.Substring(0, 2) : name;
                  bool isAssigned = false;
                  int ndx = 0;
                  // The scan stops at the first empty code or at the end of the array. Each code
                  // must be at least two characters long.
                  for (; ; )
                  {
                     if (ndx >= MAX_SERVER_ITEMS || string.IsNullOrEmpty(assigned[ndx].code)) break;
                     string twoD = assigned[ndx].code.Substring(0, 2);
                     // Example: the name "12ABC" gives the zone "12"; assigned codes "34.." then
                     // "12.." match on the second entry. An entry starting with UPLOAD_ALLOW_ALL
                     // also matches, but only if the scan reaches it before a zone match or an
                     // empty slot.
                     if (twoD == twoDigZone)
                     {
                        isAssigned = true;
                        break;
                     }
                     if (twoD == UPLOAD_ALLOW_ALL)
                     {
                        isAssigned = true;
                        break;
                     }
                     ndx++;
                  }

                  #endregion

                  // An estimate that fails the check is not copied. It is recorded in zones as
                  // "name|region," using the unassigned region whose code starts with the same two
                  // characters, or with the invalid-project-name text when none does. For "55X"
                  // with no such region, the entry is "55X|" followed by that text and a comma.
                  if (!isAssigned)
                  {
                     ndx = 0;
                     bool isMatched = false;
                     // This scan has the same stop rule as the assigned scan above.
                     for (; ; )
                     {
                        if (ndx >= MAX_SERVER_ITEMS || string.IsNullOrEmpty(unassigned[ndx].code)) break;
                        string twoD = unassigned[ndx].code.Substring(0, 2);
                        if (twoD == twoDigZone)
                        {
                           zones += name;
                           zones += '|';
                           zones += unassigned[ndx].name;
                           zones += ',';
                           isMatched = true;
                           break;
                        }
                        ndx++;
                     }
                     if (!isMatched)
                     {
                        zones += name;
                        zones += '|';
                        zones += RS.MAINWIN_INVALID_PROJ_NAME;
                        zones += ',';
                     }
                  }
                  else if (!localTbl.IsLocked(profile, name, LockTypeEnum.Locked)) // locked means it is probably being edited by a user.  don't allow this.
                  {
                     // The counter and current name are shown before the remote delete and the
                     // copy.
                     bar.N = ++estCount;
                     bar.CurrentObject = name;

                     if (remoteTbl.Exists(profile, name))
                     {
                        var deleteHandler = DeleteEstimateEvent;
                        if (deleteHandler != null) deleteHandler(profile, name, remoteTbl);
                     }

                     // copy back data
                     ProfileUtils.SwitchProfile(profile, isSelf);
                     var copyHandler = CopyEstimateEvent;
                     // Here the local profile is switched for each copy while the remote profile
                     // stays as set before the loop. A successful copy deletes the estimate from
                     // the local filtered table.
                     if (copyHandler != null && copyHandler(profile, name, isSelf, remoteTbl, isSelf.UserCode))
                     {
                        var deleteHandler = DeleteEstimateEvent;
                        if (deleteHandler != null) deleteHandler(profile, name, localTbl);
                     }
                     else
                     {
                        // On abort after a failed copy, the window closes and the method returns
                        // with no remote delete and no warning; the finally block still restores
                        // the profile.
                        if (bar.Abort)
                        {
                           bar.CompleteProgressBar();
                           bar.CloseWindow();
                           return;
                        }
                        errors = true;
                     }
                  }
               }

               if (bar.Abort)
                  break;
            }
         }
         finally
         {
            ProfileUtils.SwitchProfile(originalCode, isSelf);
         }

         bar.CompleteProgressBar();
         bar.CloseWindow();

         if (errors)
            SendWarning(RS.MAINWIN_ERRORS_DURRING_UPLOAD);
      }

      public void UploadCompletedEstimatesSF(IXm8Tables remoteXm8Tables)
      {
         // Counts the completed estimates first, then runs the zone-checked upload with that count
         // as the progress maximum.
         EstData.GetCountOfCompletedEstimatesAsync(Xm8State, false, count => UploadCompletedEstimatesSF2(remoteXm8Tables, count));
      }

      /// <summary>
      /// Runs after the parameterless ProcessAssignment has set _fensalixAsgn, _asgnPath and
      /// _asgFiles, either directly or when the profile window closes.
      /// </summary>
      private void ProcessAssignment(string selectedProfileCode)
      {
         List<SmartObject> smos = new List<SmartObject>();
         foreach (string file in _asgFiles)
         {
            // Directory.GetFiles returns full paths, and Path.Combine returns its second argument
            // when that is rooted, so fileName is the path as listed. Each file that converts is
            // deleted; a file that fails to convert stays in the folder.
            string fileName = Path.Combine(_asgnPath, file);
            if (_fensalixAsgn.ConvertFile(fileName, smos, selectedProfileCode))
               File.Delete(fileName);
         }

         if (smos.Count > 0)
         {
            int sofilescreated = 0;
            // Once any smart object was produced, every .PPH file in the folder is deleted before
            // the import.
            string[] pphFile = Directory.GetFiles(_asgnPath, "*.PPH");
            foreach (string file in pphFile)
            {
               string fileName = Path.Combine(_asgnPath, file);
               File.Delete(fileName);
            }

            var handler = ImportFilesEvent;
            if (handler != null)
               sofilescreated = handler(Xm8State, _xnetConnectResults, _fensalixAsgn, smos);

            // The host is told the count only when the import handler created at least one object;
            // with no handler attached the count stays zero.
            if (sofilescreated != 0)
            {
               RefreshProjects();
               ShowInformation(RS.MAINWIN_ASGNS_IMPORTED(sofilescreated.ToString()));
            }
         }
      }

      // generates the smart objects for the user
      // 
      private bool GenerateSmartObj(IXm8State state, string code, string profile, RequestItemType itemType,
                                    RequestObjectType objType, string claimNumber, string policyNumber, EstData estData,
                                    out string stamp, out string idNumber)
      {
         // A null code, profile or state fails at once with an empty stamp and id.
         if (code == null || profile == null || state == null)
         {
            stamp = "";
            idNumber = "";
            return false;
         }

         // Profile requests ignore the given code and profile and use the state's current profile
         // for both.
         if (itemType == RequestItemType.Profile)
         {
            code = state.ProfileCode;
            profile = state.ProfileCode;
         }
         // For code "2T", dashes are removed from the claim number, so "12-34-5" becomes "12345".
         if (code == "2T" && claimNumber != null)
         {
            claimNumber = claimNumber.Replace("-", "");
         }

         ICoreTables coreTables = state.CoreTables;
         XNetInfoDoc info = estData != null ? estData.XNetInfo : null;
         // Each case builds a request, creates it in the Outbox and, on success, returns the
         // record's stamp (empty when there is no record) and an id number. Any other type, or a
         // failed create, reaches the end and returns false with empty outputs.
         switch (objType)
         {
            case RequestObjectType.CompletedEstimateRequest:
            case RequestObjectType.CurrentEstimateRequest:
            case RequestObjectType.CompletedQREstimateRequest:
            {
               // Only CurrentEstimateRequest is built as a progress request. The QR variant adds a
               // ClaimType property with the value "QR" when the request has a property list.
               bool isProgress = (objType == RequestObjectType.CurrentEstimateRequest);
               CompletedEstimateRequest request = new CompletedEstimateRequest(state, isProgress) { ClaimNumber = claimNumber, Profile = profile };
               if (objType == RequestObjectType.CompletedQREstimateRequest && request.Properties != null)
                  request.Properties.Add(new Property(PropertyID.ClaimType, "QR"));
               if (request.Create(DirectoryType.Outbox, coreTables))
               {
                  stamp = request.Record != null ? request.Record.Stamp : "";
                  idNumber = claimNumber;
                  return true;
               }
            }
            break;
            case RequestObjectType.CompletedValuationRequest:
            {
               CompletedValuationRequest request = new CompletedValuationRequest(state);
               // For code "2T" the claim number is set, otherwise the policy number; in both cases
               // the id returned is the policy number.
               if (code == "2T")
                  request.ClaimNumber = claimNumber;
               else
                  request.PolicyNumber = policyNumber;
               request.Profile = profile;
               if (request.Create(DirectoryType.Outbox, coreTables))
               {
                  stamp = request.Record != null ? request.Record.Stamp : "";
                  idNumber = policyNumber;
                  return true;
               }
            }
            break;
            case RequestObjectType.PrevLoss:
            {
               PreviousLossRequest request = new PreviousLossRequest(state) { Profile = code, ClaimNumber = claimNumber, TransactionID = info != null ? info.TransactionID : "", TransactionID2 = info != null ? info.TransactionID2 : "" };
               // This case also needs a created record; without one it fails instead of returning
               // an empty stamp.
               if (request.Create(DirectoryType.Outbox, coreTables) && request.Record != null)
               {
                  stamp = request.Record.Stamp;
                  idNumber = claimNumber;
                  return true;
               }
            }
            break;
            case RequestObjectType.LANNERA:
            {
               LanneraItemsUpdate request = new LanneraItemsUpdate(state) { Profile = code, TransactionID = info != null ? info.TransactionID : "", TransactionID2 = info != null ? info.TransactionID2 : "", ClaimNumber = claimNumber, Operation = "REQ" };
               if (request.Create(DirectoryType.Outbox, coreTables))
               {
                  stamp = request.Record != null ? request.Record.Stamp : "";
                  idNumber = claimNumber;
                  return true;
               }
            }
            break;
            case RequestObjectType.RoofMeasurements:
            case RequestObjectType.PropertyMeasurements:
            {
               // The first argument is true only for PropertyMeasurements. The estimate name comes
               // from the project code of the estimate data when present, else it is empty.
               RoofMeasurementUpdate request = new RoofMeasurementUpdate(objType == RequestObjectType.PropertyMeasurements, state, SmartObjectOperations.REQ) { Profile = code, TransactionID = info != null ? info.TransactionID : "", TransactionID2 = info != null ? info.TransactionID2 : "", EstimateName = (estData != null && estData.Info != null) ? estData.Info.ProjCode : "", ClaimNumber = claimNumber };
               if (request.Create(DirectoryType.Outbox, coreTables))
               {
                  stamp = request.Record != null ? request.Record.Stamp : "";
                  idNumber = claimNumber;
                  return true;
               }
            }
            break;
         }
         stamp = "";
         idNumber = "";
         return false;
      }

      /// <summary>
      /// Collects the files of one type that sit directly in sourcePath and passes them to the
      /// transfer handler. The directory is lowercased before comparing, so sourcePath must be
      /// lowercase as well, as DropDraggedFiles supplies it; a file in C:\In matches sourcePath
      /// "c:\in".
      /// </summary>
      private void DataTransferOneType(XfrDataType type, IEnumerable<string> files, string sourcePath, XfrTracker tracker, ref int step)
      {
         XfrItems items = new XfrItems();
         if (files != null)
         {
            foreach (string file in files)
            {
               if (File.Exists(file))
               {
                  FileInfo fi = new FileInfo(file);
                  if (fi.Directory != null)
                  {
                     string thisSourcePath = fi.Directory.ToString().ToLower();
                     if (type == XfrData.GetXfrFileNameType(file) && thisSourcePath == sourcePath)
                     {
                        XfrItem item = new XfrItem(type, Xm8State.ProfileCode, file, true);
                        items.Add(item);
                     }
                  }
               }
            }
         }
         // step is replaced with the handler's return value; when no file matched or no handler is
         // attached, it keeps its value.
         if (items.Count != 0)
         {
            var handler = DoTransferEvent;
            if (handler != null)
               step = handler(type, tracker, Xm8State, _xnetConnectResults.XfrDelegates.DynamicProgressDelegates, sourcePath, items, step);
         }
      }

      /// <summary>
      /// Needs a registered company, and usage is counted for the current profile before
      /// collecting. When collection succeeds, the outbox is sent through DoConnect, so
      /// CheckForShutDown runs once inside DoConnect and again in its onComplete; otherwise the
      /// host is asked to refresh.
      /// </summary>
      public void OnFeedback()
      {
         if (!XactNetUtils.IsRegistered(Xm8State))
         {
            SendWarning(RS.MAINWIN_FEEDBACK_NOT_AVAIL);
            return;
         }

         UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.Feedback, Xm8State.ProfileCode);

         // The yes/no callback returns true only when a handler is attached and answers Result.OK;
         // a missing handler counts as no.
         FeedbackEst fme = new FeedbackEst(Xm8State) { DialogInfo = ShowInformation, DialogYesNoQuestion = message => { var askHandler = AskYesNoQuestionEvent; return askHandler != null && askHandler(message) == Result.OK; }, ShowArchiveProgressForm = presenter => { var handler = ShowProgressEvent; if (handler != null) handler(presenter); } };
         if (fme.DoCollect())
         {
            DoConnect(RequestForUsersEnum.OriginalOutboxProcessing, () => { CheckForShutDown(); });
         }
         else
         {
            var handler = RefreshLordeVex;
            if (handler != null) handler();
         }
      }

      private void XfrProfileWindowClosed(XfrProfileModel model)
      {
         // Only a dialog result of None leads to the import. The selected item is mapped to a
         // profile code, and an empty selection does nothing.
         if (model.DialogResult == Result.None)
         {
            string itemid = model.LastProfileSelectedItem;
            if (!string.IsNullOrEmpty(itemid))
            {
               string profileCode = ProfileUtils.GetProfileCode(itemid, Xm8State.CoreTables);
               ProcessAssignment(profileCode);
            }
         }
      }
      
      #region neither

      /// <summary>
      /// The upload runs only when the check passes, which for an automatic run means the cancel
      /// dialog closed with OK.
      /// </summary>
      public void UploadEstimates(bool isManual, string profile, string projCode)
      {
         CanUploadEstimatesAsync(isManual, profile, projCode,
                                 (retVal, remoteXm8State) =>
                                 {
                                    if (!retVal) return;
                                    UploadCompletedEstimates(isManual, remoteXm8State);
                                 });
      }

      #endregion

      #region drop files

      /// <summary>
      /// False when there are no connect results.
      /// </summary>
      private bool ShuttingDown { get { return _xnetConnectResults != null && _xnetConnectResults.ShuttingDown; } }
      public event VoidDelegate SuccessfulRegistration;

      /// <summary>
      /// Resets the smart object results and registers. Only when a shutdown handler is attached
      /// and reports no shutdown are the button text and title updated, and SuccessfulRegistration
      /// raised, provided registration succeeded now or earlier. onComplete runs in every case.
      /// </summary>
      public void DoRegister(Action onComplete = null, bool forceRegistration = false)
      {
         _xnetConnectResults.SOResults.Reset();
         bool success = Register();
         if (CheckForShutDownEvent != null)
         {
            bool shutDown = CheckForShutDownEvent(_xnetConnectResults == null || _xnetConnectResults.XfrDelegates == null ? (SmartObjectResults)null : _xnetConnectResults.XfrDelegates.SOResults);
            if (!shutDown)
            {
               if (success || XactNetUtils.IsRegistered(Xm8State))
               {
                  ResetTheActivateRegisterConnectButtonText();
                  JalterelMessage.Instance().SetTitleText();
                  VoidDelegate handler = SuccessfulRegistration;
                  if (handler != null) handler();
               }
            }
         }
         SysAction.RunAction(onComplete);
      }

      /// <summary>
      /// The result of the shutdown check is ignored here; onComplete runs after the connection
      /// handler returns.
      /// </summary>
      public void DoConnect(RequestForUsersEnum requestForUsers, Action onComplete = null)
      {
         if (_xnetConnectResults != null) _xnetConnectResults.SOResults.Reset();
         SysAction.RunAction(DoConnection, requestForUsers, Xm8State, _xnetConnectResults);
         CheckForShutDown();
         SysAction.RunAction(onComplete);
      }

      /// <summary>
      /// The button text and title are updated only when the activation handler returns true.
      /// </summary>
      public void DoActivate()
      {
         Func<IXm8State, XnetConnectResults, bool> handler = DoActivation;
         if (handler != null)
         {
            if (handler(Xm8State, _xnetConnectResults))
            {
               ResetTheActivateRegisterConnectButtonText();
               JalterelMessage.Instance().SetTitleText();
            }
         }
      }

      /// <summary>
      /// An unregistered company gets a warning and nothing else. Otherwise the request form is
      /// shown when a handler is attached, and the outbox is refreshed afterwards either way.
      /// </summary>
      public void RequestAssignment()
      {
         if (!XactNetUtils.IsRegistered(Xm8State))
         {
            SysAction.RunAction(SendWarning, RS.COMPANY_NOT_REGISTERED);
            return;
         }
         Action<RequestFormPresenter> handler = ShowRequestAssignmentForm;
         if (handler != null)
         {
            RequestFormModel model = new RequestFormModel(Xm8State, RequestItemType.Assignment, this);
            RequestFormPresenter presenter = new RequestFormPresenter(model);
            SysAction.RunAction(handler, presenter);
         }
         var handlerSaveState = RefreshOutboxEvent;
         if (handlerSaveState != null) handlerSaveState(true, false);
      }

      public void DoXactNetUpdates()
      {
         SysAction.RunAction(DoXactNetUpdatesEvent, Xm8State, _xnetConnectResults);
      }

      public void DoConfiguration()
      {
         SysAction.RunAction(DoConfigurationEvent, Xm8State);
      }

      public void InstallNewProfiles()
      {
         var handler = InstallNewProfilesEvent;
         if (handler == null) return;
         handler(Xm8State, _xnetConnectResults);
      }

      public void ManageProfileVersions()
      {
         SysAction.RunAction(ManageProfileVersionsEvent, Xm8State, _xnetConnectResults == null ? null : _xnetConnectResults.XfrDelegates);
      }

      public void RequestPL(Action onComplete)
      {
         // A price list request with no location. onComplete is passed to the config view model.
         DataTransferConfigViewModel model = new DataTransferConfigViewModel(Xm8State, null, TransferSelectionEnum.PriceList, null, null, null, onComplete, false);
         DataTransfer(model);
      }

      public void RequestPL(AddressDoc address, Action onComplete)
      {
         if (address == null)
         {
            RequestPL(onComplete); return;
         }
         // The country enum name, state and postal code narrow the price list request; a null
         // address falls back to the overload without a location.
         DataTransferConfigViewModel model = new DataTransferConfigViewModel(Xm8State, null, TransferSelectionEnum.PriceList, Enum.GetName(typeof(CountryType), address.Country), address.State, address.Postal, onComplete, false);
         DataTransfer(model);
      }

      /// <summary>
      /// A view model that is not a DataTransferConfigViewModel, null included, is replaced by a
      /// default one through DataTransfer(Action). That method calls back here with a config model,
      /// so the recursion stops after one step.
      /// </summary>
      public void DataTransfer(ViewModelBase<ViewModelBaseEventArgs> viewmodel)
      {
         DataTransferConfigViewModel model = viewmodel as DataTransferConfigViewModel;
         if (model == null)
         {
            DataTransfer((Action)null);
         }
         else
         {
            SysAction.RunAction(ShowDataTransfer, model);
         }
      }

      public void DataTransfer(IXm8State state, Dictionary<XfrDataType, IEnumerable<ISmartListRow>> typeSelection, TransferSelectionEnum limitToType, object objTblOverride, bool sendToOnlineAutomatically)
      {
         // Builds the config from the caller's selection, type limit and override object, with no
         // location and no completion callback.
         DataTransferConfigViewModel model = new DataTransferConfigViewModel(state, typeSelection, limitToType, null, null, null, null, sendToOnlineAutomatically);
         model.ObjTblOverride = objTblOverride;
         if (ShowDataTransfer != null) SysAction.RunAction(ShowDataTransfer, model);
      }

      public void DataTransfer(Action onComplete)
      {
         DataTransferConfigViewModel viewmodel = new DataTransferConfigViewModel(Xm8State, null, TransferSelectionEnum.None, null, null, null, null, false);
         if (onComplete != null)
         {
            // The placeholder assignment lets the anonymous handler below refer to its own
            // variable. That handler unsubscribes itself, so onComplete runs once, on the first
            // ViewModelFinished.
            EventHandler<ViewModelBaseEventArgs> viewmodelFinished = (sender, args) => { };
            viewmodelFinished = delegate { viewmodel.ViewModelFinished -= viewmodelFinished; SysAction.RunAction(onComplete); };
            viewmodel.ViewModelFinished += viewmodelFinished;
         }
         DataTransfer(viewmodel);
      }

      public void DataTransferBackup(Action onComplete)
      {
         // The host shows the transfer window with the current state and delegates, and receives
         // onComplete to run after the window closes.
         SysAction.RunAction(ShowDataTransferBackup, Xm8State, XfrDelegates, onComplete);
      }

      public void DropDraggedFiles(IEnumerable<string> files, List<XfrDataType> typesToTransfer, bool isRecentProjects)
      {
         // Needs the data transfer right and must not be in client-use mode. The first pass
         // gathers the distinct transfer types and lowercased source folders of the dropped files;
         // the second runs each type for each folder. Files in two folders with types Project and
         // PL give four DataTransferOneType calls.
         if (!Xm8State.IsAvailable(AvailableEnum.DataTransfer) || Xm8State.IsAvailable(AvailableEnum.UseClient))
         {
            SendWarning(RS.IXRERIO_INSUF_PRIV);
            return;
         }

         List<XfrDataType> typesToTransferList = new List<XfrDataType>();
         List<string> sourcePaths = new List<string>();
         if (files != null)
         {
            foreach (string file in files)
            {
               if (File.Exists(file))
               {
                  XfrDataType type = XfrData.GetXfrFileNameType(file);
                  if (type != XfrDataType.None)
                  {
                     // When projects are being transferred, LorURS files are skipped even if that
                     // type was requested too.
                     if (typesToTransfer.Contains(XfrDataType.Project) && type == XfrDataType.LorURS)
                        continue;
                     if (typesToTransfer.Contains(type))
                     {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Directory != null)
                        {
                           string mysourcePath = fi.Directory.ToString().ToLower();
                           if (!sourcePaths.Contains(mysourcePath))
                              sourcePaths.Add(mysourcePath);
                        }
                        if (!typesToTransferList.Contains(type))
                           typesToTransferList.Add(type);
                     }
                  }
               }
            }
         }

         bool mustRefreshProjects = false;
         bool mustRefreshPriceList = false;
         bool madeSuccessfulTransfer = false;
         string retrieveProgressBarText = RS.GLOBAL_RETRIEVE;
         // The tracker is opened before the try, so the finally block can always read its list and
         // end its progress.
         XfrTracker tracker = TrackerHelper.OpenTracker(retrieveProgressBarText, Xm8State.UserCode, _xnetConnectResults.XfrDelegates);
         List<XfrData> transferred;
         try
         {
            // The progress range is the number of types, not types times folders.
            ProgressHelpers.Begin(tracker.Prog, retrieveProgressBarText, typesToTransferList.Count, AllowCancelEnum.No);
            int step = 0;
            foreach (string sourcepath in sourcePaths)
            {
               foreach (XfrDataType type in typesToTransferList)
               {
                  DataTransferOneType(type, files, sourcepath, tracker, ref step);
                  // The flag is set after every call, whether or not that call transferred
                  // anything.
                  madeSuccessfulTransfer = true;
                  if (type == XfrDataType.PL)
                     mustRefreshPriceList = true;
                  else if (type == XfrDataType.Project)
                     mustRefreshProjects = true;
               }
            }
         }
         finally
         {
            // The tracker list is read in finally, so the progress is ended and the tracker event
            // raised even when a transfer throws.
            transferred = tracker.List;
            ProgressHelpers.End(tracker.Prog);
            var closeHandler = CloseTrackerEvent;
            if (closeHandler != null)
               closeHandler(Xm8State.CoreTables.ProfileMethods, retrieveProgressBarText);
         }
         if (madeSuccessfulTransfer)
         {
            // process recent projects
            if (isRecentProjects)
            {
               foreach (XfrData xd in transferred)
               {
                  foreach (XfrItem item in xd.Items)
                  {
                     // Current profile and renamed codes are preferred over the originals; an item
                     // with Code "P1" renamed to "P1B" is recorded as "P1B".
                     if (item.DataType == XfrDataType.Project)
                        Xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(string.IsNullOrEmpty(item.ProfileCode) ? item.OrigProfileCode : item.ProfileCode, string.IsNullOrEmpty(item.RenamedCode) ? item.Code : item.RenamedCode);
                  }
               }
            }
            // Project and price list views are refreshed only when their types were part of the
            // transfer.
            if (mustRefreshProjects) RefreshProjects();
            if (mustRefreshPriceList) RefreshPriceList();
         }
      }

      #endregion

      #region events that call their equivalents in LocExpMain

      /// <summary>
      /// The following are the events that the overridden methods refer to.
      /// </summary>
      private void InvokeXactNetCommunicateExited(IXm8State xm8State, XnetConnectResults xnetConnectResults)
      {
         SysAction.RunAction(InvokeXactNetCommunicateExitedEvent, xm8State, xnetConnectResults);
      }

      /// <summary>
      /// Forwards to the shutdown handler and drops its result.
      /// </summary>
      private void InvokeAfterAccept(SmartObjectResults soResults)
      {
         Func<SmartObjectResults, bool> handler = CheckForShutDownEvent;
         if (handler != null) handler(soResults);
      }

      /// <summary>
      /// Success means no reason: with no handler, or with one that returns null, the result is
      /// true; a returned string becomes reason and the result is false.
      /// </summary>
      private bool InvokeAfterAcceptOne(PostAcceptSmartObjectArgs args, out string reason)
      {
         reason = null;
         var handler = PostAcceptSmartObjectEvent;
         if (handler != null) reason = handler(args);
         return reason == null;
      }

      private void InvokeAfterConnect(ConnectionResults connectionResults)
      {
         // Forwards the connection results together with the current state and transfer delegates,
         // so the connect results must be present here.
         SysAction.RunAction(InvokeAfterConnectEvent, Xm8State, _xnetConnectResults.XfrDelegates, connectionResults);
      }

      public void ThreadIdleAfterConnect()
      {
         Func<IXm8State, XnetConnectResults, bool> retVal = DoAfterConnectEvent;
         if (retVal != null)
         {
            // On a true result from DoAfterConnectEvent, the host is refreshed and the instance
            // settings document held by the state is cleared.
            if (retVal(Xm8State, _xnetConnectResults))
            {
               var handler = RefreshLordeVex;
               if (handler != null) handler();
               Xm8State.ClearInstanceSettingsDoc();
            }
         }
      }

      private void InvokeNeedToShutdown(ShutdownInfo shutdownInfo)
      {
         SysAction.RunAction(NeedToShutdownEvent, shutdownInfo);
      }

      private bool RemoteServerIsPreviousVersion()
      {
         // Always false without an app database; otherwise the database decides, using the current
         // state and the progress delegates.
         return _appDatabase != null && _appDatabase.RemoteServerIsPreviousVersion(Xm8State, _xnetConnectResults.DynamicProgressDelegates);
      }

      #endregion

      #region communicate events with higher level program

      public void RefreshProjects()
      {
         // Asks the host to reload the project list; the upload, assignment and drop paths call
         // this after changing projects.
         JalterelMessage.Instance().RefreshProjectSL();
      }

      public void RefreshPriceLists()
      {
         JalterelMessage.Instance().RefreshPriceList();
      }

      #endregion

      #region Refresh related (ContactManager/PriceList)

      public void RefreshContacts()
      {
         JalterelMessage.Instance().RefreshContactManagerList();
      }

      public void RefreshCurrentSmartObjectBox()
      {
         JalterelMessage.Instance().RefreshCurrentSmartObjectBox();
      }

      #endregion

      #region assignment processing

      private string[] _asgFiles;
      private FENSALIXAssignment _fensalixAsgn;
      private string _asgnPath;

      public void ProcessAssignment()
      {
         // Checks in order that an assignment path is set, that it exists, that it holds .ASG
         // files and that the company is registered, showing an information message at the first
         // failure. The files and path are kept in fields for the later import.
         _fensalixAsgn = new FENSALIXAssignment(Xm8State);
         _asgnPath = _fensalixAsgn.GetFENSALIXPath();
         if (_asgnPath.Length == 0)
         {
            ShowInformation(RS.MAINWIN_NO_ASGNS_FOUND);
            return;
         }
         if (!Directory.Exists(_asgnPath))
         {
            ShowInformation(RS.MAINWIN_NO_ASGNS_FOUND_IN_PATH(_asgnPath));
            return;
         }
         _asgFiles = Directory.GetFiles(_asgnPath, "*.ASG");
         if (_asgFiles.Length == 0)
         {
            ShowInformation(RS.MAINWIN_NO_ASGNS_FOUND_IN_PATH(_asgnPath));
            return;
         }

         if (!XactNetUtils.IsRegistered(Xm8State))
         {
            ShowInformation(RS.MAINWIN_ASGNS_TO_IMPORT_REGISTER);
            return;
         }

         ICoreTables coreTables = Xm8State.CoreTables;
         IEnumerable<JoinedProfileRecord> profileRecs = coreTables.GetValidProfileRecs(false);
         // With no valid profile it returns silently. With one profile it imports into it at once;
         // with several, it shows the profile window and the import runs from
         // XfrProfileWindowClosed.
         if (!profileRecs.Any())
            return;

         string selectedProfileCode = string.Empty;
         if (profileRecs.Count() == 1)
         {
            selectedProfileCode = profileRecs.First().Profile.Code;
            ProcessAssignment(selectedProfileCode);
         }
         else
         {
            List<string> selectableProfiles = new List<string>();
            selectableProfiles.AddRange(profileRecs.Select(rec => rec.Profile.Code));

            string message = RS.SELECT_TARGET_PROFILE_FOR_TYPE(RS.FIELD_ASSIGNMENTS);
            var model = new XfrProfileModel(Xm8State, selectableProfiles);
            var presenter = new XfrProfilePresenter(model) { Instructions = message };
            presenter.WindowClosedEvent += XfrProfileWindowClosed;
            var handler = ShowDataTransferProfileEvent;
            if (handler != null) handler(presenter);
         }
      }

      #endregion

      // Asks the outside program whether it is time to shut down
      public bool CheckForShutDown()
      {
         Func<SmartObjectResults, bool> handler = CheckForShutDownEvent;
         // Returns false when no handler is attached. The handler gets the smart object results
         // from the transfer delegates, or null when those are missing.
         return handler != null && handler(_xnetConnectResults == null || _xnetConnectResults.XfrDelegates == null ? (SmartObjectResults)null : _xnetConnectResults.XfrDelegates.SOResults);
      }

   }
}
