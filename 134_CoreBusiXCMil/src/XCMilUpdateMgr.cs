/*
 * Downloads or imports per-country department archives, unpacks each into a new search-index
 * folder, and records progress in one multi-country control document kept in instance data. Each
 * public entry point takes an exclusive lock and checks the stored state through GetStatus. It
 * then resets that state and runs an initialize step that synchronizes department lists and
 * prepares the queue. After that it walks each country's departments, saving the control record
 * after most steps so an interrupted run can resume. The control document is cached in a field and
 * reloaded on demand, and the HTTP and unzip progress handlers feed throughput, abort checks and
 * resume positions back into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Data;
using Core.Busi.SmartObjects;
using Core.Data.Res;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;
using Xceed.FileSystem;
using FenraTor;

namespace Core.Busi.XCMil
{
    public partial class XCMilUpdateMgr
    {
        /// <summary>
        /// Carries the current department and queue counts through GetFile as its tag object, so
        /// XCMilDownload_HttpProgressEventHandler can store file positions on the department and
        /// report how many departments are done.
        /// </summary>
        private class CallbackArgs
        {
            [NotNull]
            public XCMILUpdateDepartmentDoc Department;

            /// <summary>
            /// Number of departments still queued when this department started; subtracted from
            /// TotalDepts to report departments completed.
            /// </summary>
            public int DeptsStillQueued;
            public int TotalDepts;
        }

        /// <summary>
        /// Passed as user data to ZipArchive.CopyFilesTo and cast back in
        /// ByteProgressionEventHandler, which uses it to record unzip positions, persist progress
        /// and ask whether to abort. Download sets ActiveDept per department and UpdateControl per
        /// country; import sets UpdateControl once.
        /// </summary>
        private class UnzipProgressUserArgs
        {
            /// <summary>
            /// Department being unzipped; null is allowed, and then only the pause check runs.
            /// </summary>
            public XCMILUpdateDepartmentDoc ActiveDept;
            /// <summary>
            /// An Abort answer from this callback is turned into an ApplicationException by the
            /// unzip handler.
            /// </summary>
            public ActionCheckCallback PauseCheckCallback;
            /// <summary>
            /// When it returns true, each 1% unzip step is saved rather than only steps where a
            /// file completes.
            /// </summary>
            public MonitorActiveCheckCallback MonitorActiveCheckCallback;
            /// <summary>
            /// Supplies queue counts for the pause check; when null no pause check is made.
            /// </summary>
            public XCMILUpdateDepartmentsDoc UpdateControl;
        }

        /// <summary>
        /// Progress callback whose Run or Abort answer decides whether the transfer goes on. The
        /// download abort poll calls it with an empty name and -1 for every number, and unzip
        /// reports pass a null name.
        /// </summary>
        public delegate UpdateProgressAction ActionCheckCallback([CanBeNull] string departmentName, int percentComplete, 
            int departmentsCompleted, int totalDepartments);

        public delegate IHttpUtils HttpUtilsFactory();

        /// <summary>
        /// Asked during unzip whether a monitoring view is open, which makes progress saves more
        /// frequent.
        /// </summary>
        public delegate bool MonitorActiveCheckCallback();

        /// <summary>
        /// Outcome of status queries and update runs; a fully finished download or import returns
        /// Complete, while Success marks a passed initialize step.
        /// </summary>
        public enum UpdateResult
        {
            Success,
            FileNotFound,
            InvalidSmartObject,
            InvalidXCSmartObject,
            CountryMismatch,
            DatabaseFailure,
            Complete,
            Failed,
            DiskFull,
            DownloadInProgress,
            ImportInProgress,
            NotAvailable,
            NotEnabled,
            NetworkUpdateInProgress,
            Aborted
        }

        public delegate IXCRequestWebClient XCWebRequestFactory();

        /// <summary>
        /// Chunk size in bytes handed to GetFile for each request.
        /// </summary>
        private const int DOWNLOAD_STEP_SIZE = 300000;
        /// <summary>
        /// Passed to GetFile as the retry limit, alongside WEB_REQUEST_TIMEOUT for each single
        /// request.
        /// </summary>
        private const int MAX_RETRY_TIMEOUT = 1800000; // 30 minutes
        private const int WEB_REQUEST_TIMEOUT = 5000;
        /// <summary>
        /// Name of the exclusive lock in the Locks table; only its holder can run a download or
        /// import.
        /// </summary>
        private const string LOCK_NAME = "_MIL_UPDATE_";

        /// <summary>
        /// Static, so the second constructor replaces the factory for every instance, not only the
        /// one being built.
        /// </summary>
        [NotNull]
        private static HttpUtilsFactory _httpUtilFactory = new HttpUtilsFactory(LocalHttpUtilFactory);

        [NotNull]
        private static XCWebRequestFactory _xcWebRequestFactory = new XCWebRequestFactory(LocalWebRequestFactory);

        /// <summary>
        /// Last 1% unzip step of the active department for which a save was considered; -1 means
        /// none yet, and it is reset after a department finishes unzipping.
        /// </summary>
        private long _lastWriteQuotient = -1;

        /// <summary>
        /// Cached control document for all countries, loaded lazily by GetAllCountryUpdateControl
        /// and written back whole by SaveUpdateControlRecord.
        /// </summary>
        private XCMILMultiCountryDepartmentsDoc _allCountryUpdateControl;

        /// <summary>
        /// Entry for the country being processed, taken from the multi-country document; the
        /// initialize and run steps set it before use.
        /// </summary>
        [CanBeNull]
        private XCMILUpdateDepartmentsDoc _countryUpdateControl;

        /// <summary>
        /// Caller's callback for the current download, kept here so the HTTP handlers, which
        /// receive only their event args, can reach it.
        /// </summary>
        private ActionCheckCallback _actionCheckCallback;

        /// <summary>
        /// Opened header object for an import; set by InitializeImport and read by DoImport.
        /// </summary>
        [NotNull]
        private XCMILSmartObject _milImportSmartObject;

        /// <summary>
        /// Percentage read from options in InitializeDownload; the HTTP progress handler sleeps for
        /// that share of each chunk's transfer time.
        /// </summary>
        private int _downloadThrottle;

        private readonly ICoreState _coreState;
        private readonly string _basePath;

        /// <summary>
        /// Shared cache of all countries' department lists used by SynchronizeCountriesAsync;
        /// ClearXCDepartmentsCache empties it.
        /// </summary>
        private static XCMILUIDepartmentsDoc _xcSearchDepartments;

        /// <summary>
        /// Leaves _basePath null, and that null is what XCMilPaths later receives.
        /// </summary>
        public XCMilUpdateMgr(ICoreState coreState)
        {
            _coreState = coreState;
        }

        public XCMilUpdateMgr(ICoreState coreState, string basePath,
           [NotNull] HttpUtilsFactory utFactory, [NotNull] XCWebRequestFactory wrFactory)
            : this(coreState)
        {
            _basePath = basePath;
            _httpUtilFactory = utFactory;
            _xcWebRequestFactory = wrFactory;
        }

        /// <summary>
        /// True as soon as one selected country has no local entry or a local instance ID that
        /// differs from the server's. Returns false when nothing is selected, when every country
        /// matches, or as soon as any server request fails. The control document is reloaded from
        /// storage for each country checked, replacing the cache.
        /// </summary>
        public bool IsNewInstanceAvailable
        {
            get
            {
                var selCountries = XCOptions.SelectedDownloadCountries;
                if (selCountries.Length == 0)
                {
                    return false;
                }

                var webClient = _xcWebRequestFactory();
                foreach (var country in selCountries)
                {
                    XCMILUpdateDepartmentsDoc serverDepartments;
                    if (!webClient.GetDownloadDepartmentList(country, _coreState, out serverDepartments))
                    {
                        return false;
                    }

                    var locDepartments = GetAllCountryUpdateControl(false).GetCountryDepartments(country, false);
                    if (locDepartments == null || locDepartments.InstanceID != serverDepartments.InstanceID)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        [NotNull]
        private XCOptionsDoc XCOptions
        {
            get
            {
                var ret = new XCOptionsDoc();
                XactDoc doc;
                if (_coreState.CoreTables.InstanceData.Get(InstanceDataType.XactContentsOptions, out doc) && doc != null)
                {
                    ret.CloneReferenceFrom(doc);
                }

                return ret;
            }
        }

        /// <summary>
        /// Cached control document; the first access loads it from instance data.
        /// </summary>
        private XCMILMultiCountryDepartmentsDoc AllCountryUpdateControl
        {
            get { return GetAllCountryUpdateControl(true); }
        }

        public UpdateResult GetStatus()
        {
            CountryType country;
            return GetStatus(out country);
        }

        /// <summary>
        /// Maps the stored overall state: Complete and UpdateSleep give Complete, Uninitialized
        /// gives NotAvailable, and Downloading and Importing give their in-progress results. Any
        /// other state, such as Paused, RetrySleep, DiskFullSleep or Failed, gives Failed. When
        /// local download is off the result is NotEnabled and country stays 0.
        /// </summary>
        public UpdateResult GetStatus(out CountryType country)
        {
            country = 0;
            var retValue = UpdateResult.NotEnabled;
            if (XCOptions.DownloadLocalXCMIL)
            {
                country = AllCountryUpdateControl.Country;
                switch (AllCountryUpdateControl.State)
                {
                    case DepartmentsUpdateState.Complete:
                    case DepartmentsUpdateState.UpdateSleep:
                        retValue = UpdateResult.Complete;
                        break;
                    case DepartmentsUpdateState.Uninitialized:
                        retValue = UpdateResult.NotAvailable;
                        break;
                    case DepartmentsUpdateState.Downloading:
                        retValue = UpdateResult.DownloadInProgress;
                        break;
                    case DepartmentsUpdateState.Importing:
                        retValue = UpdateResult.ImportInProgress;
                        break;
                    default:
                        retValue = UpdateResult.Failed;
                        break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Removes the stored control record only; the cached _allCountryUpdateControl object is
        /// kept, and the next save writes it back.
        /// </summary>
        public void DeleteAllCountryUpdateControl()
        {
            _coreState.CoreTables.InstanceData.Delete(InstanceDataType.XCMilUpdateControl);
        }

        /// <summary>
        /// Returns NetworkUpdateInProgress when the lock is held elsewhere, and ImportInProgress
        /// when an import is recorded as running. Otherwise it returns the result of the initialize
        /// step and, when that step succeeds, of the download run.
        /// </summary>
        public UpdateResult DownloadLocalXCMil(bool forceDownload, [CanBeNull] ActionCheckCallback terminateCheckCallback,
            MonitorActiveCheckCallback monitorActiveCheckCallback, out string reason)
        {
            var retValue = UpdateResult.NetworkUpdateInProgress;
            string lockOwner;
            if (!LockForUpdate(out lockOwner))
            {
                reason = RS.XCMIL_UPDATE_IN_PROGRESS_BY(lockOwner);
                return retValue;
            }

            retValue = UpdateResult.ImportInProgress;
            reason = RS.XCMIL_UPDATE_IN_PROGRESS;

            CountryType currentCountryOnTimedJob;
            if (GetStatus(out currentCountryOnTimedJob) != UpdateResult.ImportInProgress)
            {
                // Resetting before initializing means a failed initialize leaves the cached state
                // Uninitialized, which GetStatus reports as NotAvailable.
                AllCountryUpdateControl.State = DepartmentsUpdateState.Uninitialized;
                List<CountryType> countryDownloadOrder;
                if (InitializeDownload(forceDownload, currentCountryOnTimedJob, out countryDownloadOrder, out retValue, out reason))
                {
                    retValue = DoDownload(countryDownloadOrder, terminateCheckCallback, monitorActiveCheckCallback, out reason);
                }
            }
            
            UnlockAfterUpdate();
            return retValue;
        }

        /// <summary>
        /// Counterpart of DownloadLocalXCMil for archives already on disk: it refuses with
        /// DownloadInProgress while a download is recorded as running. When the lock cannot be
        /// taken the result is NetworkUpdateInProgress, and reason holds the lock text from
        /// LockForUpdate.
        /// </summary>
        public UpdateResult ImportLocalXCMil([NotNull] string milImportPath,
            [CanBeNull] ActionCheckCallback pauseCheckCallback, [CanBeNull] MonitorActiveCheckCallback monitorActivecheckCallback,
            out string reason)
        {
            var retVal = UpdateResult.NetworkUpdateInProgress;

            if (LockForUpdate(out reason))
            {
                retVal = UpdateResult.DownloadInProgress;
                reason = RS.XCMIL_DOWNLOAD_IN_PROGRESS;
                CountryType currentCountryOnTimedJob;
                if (GetStatus(out currentCountryOnTimedJob) != UpdateResult.DownloadInProgress)
                {
                    AllCountryUpdateControl.State = DepartmentsUpdateState.Uninitialized;
                    retVal = InitializeImport(milImportPath, out reason);
                    if (retVal == UpdateResult.Success)
                    {
                        retVal = DoImport(pauseCheckCallback,monitorActivecheckCallback, out reason);
                    }
                }
                UnlockAfterUpdate();
            }

            return retVal;
        }

        /// <summary>
        /// Returns the current state name for RestorePreviousStateAfterPause; Paused is set only in
        /// the cached document and not saved here.
        /// </summary>
        public string SetPauseStateAndReturnPrevious()
        {
            string retValue = AllCountryUpdateControl.State.ToString();
            AllCountryUpdateControl.State = DepartmentsUpdateState.Paused;
            return retValue;
        }

        /// <summary>
        /// Restores only while the state is still Paused and the text parses, ignoring case, as a
        /// state name; otherwise the current state is kept. Nothing is saved.
        /// </summary>
        public void RestorePreviousStateAfterPause(string oldState)
        {
            DepartmentsUpdateState newState;
            if (AllCountryUpdateControl.State == DepartmentsUpdateState.Paused && 
                Enum.TryParse(oldState, true, out newState))
            {
                AllCountryUpdateControl.State = newState;
            }
        }

        /// <summary>
        /// Unlike the pause pair, these three setters persist the new state at once; GetStatus
        /// reports UpdateSleep as Complete and the retry and disk-full sleeps as Failed.
        /// </summary>
        public void SetUpdateSleepState()
        {
            AllCountryUpdateControl.State = DepartmentsUpdateState.UpdateSleep;
            SaveUpdateControlRecord();
        }

        public void SetRetrySleepState()
        {
            AllCountryUpdateControl.State = DepartmentsUpdateState.RetrySleep;
            SaveUpdateControlRecord();
        }

        public void SetDiskFullSleepState()
        {
            AllCountryUpdateControl.State = DepartmentsUpdateState.DiskFullSleep;
            SaveUpdateControlRecord();
        }

        /// <summary>
        /// When the UI list is stale, it builds its own web client rather than using the factory
        /// and fetches all countries' departments. On success the shared cache is replaced, and the
        /// UI list is then synchronized and saveState run. A failed fetch synchronizes against
        /// whatever was cached before, which may be null. An up-to-date list is only synchronized
        /// from the cache and not saved.
        /// </summary>
        public static void SynchronizeCountriesAsync(
            XCMILUIDepartmentsDoc uiDepartments, DepartmentRequestType requestType, ICoreState coreState, Action saveState)
        {
            if (!uiDepartments.IsUpToDate)
            {
                var webClient = new XCRequestWebClient();
                XCMILUIDepartmentsDoc updatedDepartments;
                if (webClient.GetAllCountryDepartments(requestType, coreState, out updatedDepartments))
                {
                    _xcSearchDepartments = updatedDepartments;
                }

                uiDepartments.SynchronizeCountries(_xcSearchDepartments);
                SysAction.RunAction(saveState);
            }
            else
            {
                uiDepartments.SynchronizeCountries(_xcSearchDepartments);
            }
        }

        public static void ClearXCDepartmentsCache()
        {
            _xcSearchDepartments = null;
        }
        
        /// <summary>
        /// Clears this user's locks first, then tries the exclusive lock. If the lock fails with
        /// more than one holder, this user's locks are cleared and the call fails. A single holder
        /// who is this user counts as success. A single other holder triggers ClearAllOldLocks and
        /// a recursive retry, and no reported holders is a failure. lockOwner is empty on success
        /// and a message otherwise.
        /// </summary>
        private bool LockForUpdate(out string lockOwner)
        {
            var user = Environment.UserName;
            _coreState.CoreTables.Locks.ClearLocks(user, null);
            string[] lockedUsers;
            if (!_coreState.CoreTables.Locks.Lock("IXRERIO", LOCK_NAME, LockTypeEnum.Exclusive, user, out lockedUsers))
            {
                if (lockedUsers.Length > 1)
                {
                    _coreState.CoreTables.Locks.ClearMyLocks();
                    lockOwner = RS.XCMIL_INTERNAL_LOCK_FAILURE;
                    return false;
                }

                if (lockedUsers.Length == 1)
                {
                    if (lockedUsers[0] == user)
                    {
                        lockOwner = string.Empty;
                        return true;
                    }

                    _coreState.CoreTables.Locks.ClearAllOldLocks(false);
                    return LockForUpdate(out lockOwner);
                }

                lockOwner = RS.XCMIL_INTERNAL_LOCK_FAILURE;
                return false;
            }
            lockOwner = string.Empty;
            return true;
        }

        private void UnlockAfterUpdate()
        {
            _coreState.CoreTables.Locks.Unlock("IXRERIO", LOCK_NAME);
        }

        /// <summary>
        /// Tries up to 21 deletes of the whole folder tree, waiting 500 ms after each failure; if
        /// all fail, the folder stays and nothing is reported.
        /// </summary>
        private static void RemoveNewDownloadLuceneIndexSearchFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                for (int i = 21; i > 0; i--)
                {
                    try
                    {
                        Directory.Delete(folder, true);
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(500);
                        continue;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the country order, then, for each country, fetches the server department list and
        /// decides whether to resume, stop or prepare a fresh download. Returns false with a reason
        /// on any failure. On success the overall state becomes Downloading in the cached document,
        /// and the next save in DoDownload persists it.
        /// </summary>
        private bool InitializeDownload(bool forceDownload,
            CountryType countryInProgress, out List<CountryType> countryDownloadOrder,
            out UpdateResult updateResult, out string reason)
        {
            updateResult = UpdateResult.Failed;
            reason = string.Empty;
            countryDownloadOrder = new List<CountryType>();

            _downloadThrottle = XCOptions.DownloadThrottle;

            var selCountries = XCOptions.SelectedDownloadCountries;
            if (selCountries.Length == 0)
            {
                reason = RS.XCMIL_NO_DOWNLOAD_COUNTRIES_SELECTED;
                return false;
            }


            // Rotates the selected list so the country a previous run was on comes first: with
            // selected [A, B, C] and B in progress, i becomes 1 and the order is B, C, A. A
            // country of 0 means the first selected country is used.
            int i = 0;
            if (countryInProgress == 0)
            {
                countryInProgress = selCountries[0];
            }

            for (; i < selCountries.Length && countryInProgress != selCountries[i]; i++)
            {
            }

            if (i == selCountries.Length)
            {
                i = 0;
            }

            countryDownloadOrder.Add(countryInProgress);
            for (var j = i + 1; j < selCountries.Length; j++)
            {
                countryDownloadOrder.Add(selCountries[j]);
            }

            for (var j = 0; j < i; j++)
            {
                countryDownloadOrder.Add(selCountries[j]);
            }

            var webClient = _xcWebRequestFactory();
            foreach (var country in countryDownloadOrder)
            {
                // Each country is saved as the current one before its server list is fetched.
                AllCountryUpdateControl.Country = country;
                _countryUpdateControl = AllCountryUpdateControl.GetCurrentCountryDepartmentsOrDefault();
                SaveUpdateControlRecord();
                XCMILUpdateDepartmentsDoc serverDepartments;
                if (!webClient.GetDownloadDepartmentList(country, _coreState, out serverDepartments))
                {
                    reason = RS.XCMIL_DOWNLOAD_DEPARTMENT_LIST_FAILURE;
                    return false;
                }

                // When the server instance matches and no force is set, a country still
                // Downloading is resumed, a Complete one ends the whole run as Complete, and any
                // other state needs the redownload flag.
                if (_countryUpdateControl.InstanceID == serverDepartments.InstanceID && ! forceDownload)
                {
                    if (_countryUpdateControl.State == DepartmentsUpdateState.Downloading)
                    {
                        continue;
                    }
                    if (_countryUpdateControl.State == DepartmentsUpdateState.Complete)
                    {
                        updateResult = UpdateResult.Complete;
                        return true;
                    }

                    reason = RS.XCMIL_REDOWNLOAD_FLAG_NOT_SET;
                    return false;
                }

                // For a new or forced instance, server data is merged into the local entry and the
                // check time stamped and saved before the UI department list is read.
                _countryUpdateControl.Synchronize(serverDepartments);
                AllCountryUpdateControl.LastDownloadCheckDate = DateTime.Now;
                SaveUpdateControlRecord();

                XCMILUIDepartmentsDoc uiDepartments;
                if (!XCMilFolderManager.GetUIDepartments(DepartmentRequestType.Downloadable, out uiDepartments, XCOptions, _coreState))
                {
                    reason = RS.XCMIL_UI_DEPARTMENT_LIST_FAILURE;
                    return false;
                }

                var deptsForCountry = uiDepartments.GetCountryDepartments(country);
                if (deptsForCountry == null)
                {
                    reason = RS.XCMIL_DEPARTMENT_COUNTRY_NOT_FOUND;
                    return false;
                }

                // Queues the country's departments from the UI list and saves, so the queue
                // survives an interruption.
                _countryUpdateControl.PrepareForDownload(deptsForCountry);
                SaveUpdateControlRecord();
            }

            AllCountryUpdateControl.State = DepartmentsUpdateState.Downloading;
            updateResult = UpdateResult.Success;

            return true;
        }

        /// <summary>
        /// For each country in order, walks the department queue from the active department. It
        /// downloads the archive in resumable chunks unless already downloaded, unzips into a new
        /// index folder, deletes the zip, finalizes the folder, then advances and saves. A
        /// non-Complete result stops the remaining countries, marks the country and overall state
        /// Failed and gets a reason from ProcessUpdateError. Complete is returned only when every
        /// country finished.
        /// </summary>
        private UpdateResult DoDownload([NotNull] IEnumerable<CountryType> countryDownloadOrder,
            [CanBeNull] ActionCheckCallback terminateCheckCallback,
            MonitorActiveCheckCallback monitorActiveCheckCallback, out string reason)
        {
            _actionCheckCallback = terminateCheckCallback;
            var xcMilPaths = new XCMilPaths(_basePath);
            // Starts at Complete and changes only on failure; a department whose URL yields no
            // file name is skipped without changing it.
            UpdateResult currentCountryUpdateResult = UpdateResult.Complete;
            DepartmentsUpdateState updateResultToStoreInDoc = DepartmentsUpdateState.Complete;
            reason = string.Empty;

            //This is where the unzip process will send and receive data from the ByteProgressionEventHandler() event
            var userArgs = new UnzipProgressUserArgs
                {
                    ActiveDept = null, 
                    PauseCheckCallback = terminateCheckCallback, 
                    MonitorActiveCheckCallback = monitorActiveCheckCallback, 
                    UpdateControl = null
                };

            // Looked up once per run; string.Format writes an empty xid value when it is null.
            var xid = GetXID();

            foreach (var country in countryDownloadOrder)
            {
                AllCountryUpdateControl.Country = country;
                _countryUpdateControl = AllCountryUpdateControl.GetCurrentCountryDepartmentsOrDefault();
                userArgs.UpdateControl = _countryUpdateControl;

                var cargs = new CallbackArgs();
                XCMILUpdateDepartmentDoc d;

                // Paths for this country's instance; Department is set per department below.
                xcMilPaths.InstanceID = _countryUpdateControl.InstanceID;
                xcMilPaths.Country = _countryUpdateControl.Country;
                xcMilPaths.PlatformParent = null;
                // Stays empty if no folder is created, and is passed to ProcessUpdateError, which
                // uses it only for Aborted.
                var newInstanceCreatePath = string.Empty;
                if (_countryUpdateControl.GetActiveDepartment(out d) && d != null)
                {
                    // One HTTP helper is reused for every department of the country.
                    var hu = _httpUtilFactory();
                    bool moveNext;
                    do
                    {
                        userArgs.ActiveDept = d;
                        xcMilPaths.Department = d.ID;

                        string fileName;
                        // The file name comes from the last path segment of the URL as stored,
                        // before the query string below is appended.
                        if (GetFileNameFromURL(d.URL, out fileName))
                        {
                            // For a URL ending in dept7.zip, xid 42 and department ID 7, this
                            // gives dept7.zip?xid=42&dept=7.
                            d.URL = string.Format("{0}?xid={1}&dept={2}", d.URL, xid, d.ID);
                            cargs.Department = d;
                            // Queue count taken before the download so progress reports can show
                            // total minus queued as departments done.
                            cargs.DeptsStillQueued = _countryUpdateControl.GetDownloadQueue().Count;
                            cargs.TotalDepts = _countryUpdateControl.UpdateCount;

                            if (!XCMilFolderManager.CreateNewDownloadLuceneIndexSearchFolder(xcMilPaths, out newInstanceCreatePath, out reason))
                            {
                                currentCountryUpdateResult = UpdateResult.Failed;
                                break;
                            }

                            try
                            {
                                // A department already downloaded (Extracting) skips the HTTP step and only
                                // unzips again, which lets a run resume after a failed unzip.
                                if (d.State != XCMILUpdateDepartmentDoc.DepartmentUpdateState.Extracting)
                                {
                                    d.FilePath = Path.Combine(newInstanceCreatePath, fileName);
                                    // Resumes from FilePosition, which the progress handler
                                    // updates after each chunk and which is saved with the control
                                    // record. GetFile calls back into the abort check and the
                                    // progress handler, passing cargs as the tag.
                                    var status = hu.GetFile(d.URL, d.FilePath, d.FilePosition, d.FileLength,
                                        DOWNLOAD_STEP_SIZE, WEB_REQUEST_TIMEOUT, MAX_RETRY_TIMEOUT,
                                      XCMilDownload_AbortCheckHandler, XCMilDownload_HttpProgressEventHandler, cargs);
                                    if (status == HttpGetFileResult.DownloadFailed || status == HttpGetFileResult.HttpFailed)
                                    {
                                        currentCountryUpdateResult = UpdateResult.Failed;
                                        break;
                                    }
                                    if (status == HttpGetFileResult.Aborted)
                                    {
                                        currentCountryUpdateResult = UpdateResult.Aborted;
                                        break;
                                    }
                                    d.NextState();
                                }

                                // Extraction restarts at zero, and throughput is zeroed because no
                                // transfer runs while unzipping.
                                d.UnzipPosition = 0;
                                AllCountryUpdateControl.CurrentThroughput = AllCountryUpdateControl.MaxThroughput = 0;
                                SaveUpdateControlRecord();

                                var zipFile = new ZipArchive(new DiskFile(d.FilePath));
                                var destination = new DiskFolder(newInstanceCreatePath);
                                var evt = new FileSystemEvents();
                                evt.ByteProgression += ByteProgressionEventHandler;
                                // The handler receives userArgs as user data and may throw
                                // ApplicationException to abort, which lands in the catch below.
                                zipFile.CopyFilesTo(evt, userArgs, destination, true, true);
                                evt.ByteProgression -= ByteProgressionEventHandler;
                                // The zip is removed once unpacked; DeleteDownloadedZip retries
                                // and lets no delete error escape.
                                DeleteDownloadedZip(d.FilePath);

                                if (!XCMilFolderManager.FinalizeNewDownloadLuceneIndexSearchFolder(xcMilPaths, 1, out reason))
                                {
                                    currentCountryUpdateResult = UpdateResult.Failed;
                                    break;
                                }
                            }
                            catch (Exception e)
                            {
                                // ExceptionHandler gets the zip path and the result by reference
                                // and may set the result; when it returns false the exception is
                                // rethrown. A handled exception does not leave the loop, so
                                // processing moves on to the next department.
                                if (!ExceptionHandler(e, d.FilePath, ref currentCountryUpdateResult))
                                {
                                    throw;
                                }
                            }
                        }
                        // Advancing and saving after every department, whether processed or
                        // skipped, records the queue position for a resume.
                        moveNext = _countryUpdateControl.MoveToNextDepartment(out d);
                        SaveUpdateControlRecord();
                    } while (moveNext);
                }

                // Any result other than Complete ends the country loop.
                if (currentCountryUpdateResult != UpdateResult.Complete)
                {
                    updateResultToStoreInDoc = DepartmentsUpdateState.Failed;
                    reason = ProcessUpdateError(currentCountryUpdateResult, newInstanceCreatePath);
                    break;
                }

                // Only the per-country entry is marked here; the overall state is written after
                // the loop.
                _countryUpdateControl.State = DepartmentsUpdateState.Complete;
            }

            // The overall state becomes Failed only on failure; success leaves it Complete for
            // GetStatus to report Complete.
            AllCountryUpdateControl.State = updateResultToStoreInDoc;
            SaveUpdateControlRecord();

            return currentCountryUpdateResult;
        }

        /// <summary>
        /// Reads the last login name from the registry and returns, as text, the Xid of the
        /// matching user record with the latest LastLogin. Returns null when no login is stored or
        /// no record matches; a record whose LastLogin is not after the XWDateTime(1, 1, 1)
        /// starting value is never picked.
        /// </summary>
        private string GetXID()
        {
            string xid = null;
            var loggedInUser = Registry.GetRegistryValue("", "LAST_LOGIN");
            if (loggedInUser != null)                            
            {
                List<UserRecord> recs;
                _coreState.CoreTables.User.GetRecs(out recs);
                IEnumerable<UserRecord> loginUserRecs = recs.Where(rec => rec.UserDoc.XidLogin == loggedInUser);
                var lastLogin = new XWDateTime(1, 1, 1);
                foreach (var r in loginUserRecs)
                {
                    if (r.LastLogin > lastLogin)
                    {
                        lastLogin = r.LastLogin;
                        xid = r.Xid.ToString();
                    }
                }
            }
            return xid;
        }

        /// <summary>
        /// Runs after each chunk. It stores length and next offset on the department for resume,
        /// computes throughput, sleeps to throttle, saves the record and asks the callback whether
        /// to continue.
        /// </summary>
        private UpdateProgressAction XCMilDownload_HttpProgressEventHandler([NotNull] HttpProgressEventArgs e)
        {
            var retValue = UpdateProgressAction.Run;
            var cargs = (CallbackArgs) e.Tag;

            cargs.Department.FileLength = e.FileLength;
            cargs.Department.FilePosition = e.NextDownloadOffset;

            // Forces at least 1 ms so the rate and sleep calculations never divide by zero.
            if (e.ElapsedMilliSeconds == 0)
            {
                e.ElapsedMilliSeconds = 1d;
            }

            // The sleep reduces to ElapsedMilliSeconds times throttle over 100. Example: with
            // throttle 25 and 300,000 bytes in 400 ms, dataRead is 75,000 and elapsed is 400 -
            // 225,000*400/300,000 = 100 ms. MaxThroughput is about 732.4 KB/s and
            // CurrentThroughput about 183.1 KB/s. Throttle 0 means no sleep.
            var dataRead = (e.BytesRead*_downloadThrottle)/100d;
            var elapsed = e.ElapsedMilliSeconds - (e.BytesRead - dataRead)*e.ElapsedMilliSeconds/e.BytesRead;

            AllCountryUpdateControl.MaxThroughput = e.BytesRead*1000d/e.ElapsedMilliSeconds/1024.0;
            AllCountryUpdateControl.CurrentThroughput = dataRead*1000/e.ElapsedMilliSeconds/1024.0;

            Thread.Sleep((int) elapsed);
            SaveUpdateControlRecord();

            if (_actionCheckCallback != null)
            {
                // Percent of the current file: offset 150,000 of 600,000 gives 25, and a zero
                // length reports 0; departments done is total minus still queued.
                var completionRatio = (e.FileLength == 0)? 0.0: ((double) e.NextDownloadOffset)/e.FileLength;
                var deptsRemaining = cargs.DeptsStillQueued;
                var totalDepts = cargs.TotalDepts;

                retValue = _actionCheckCallback(cargs.Department.Name, (int) (completionRatio*100.0), 
                    totalDepts - deptsRemaining, totalDepts);
            }

            return retValue;
        }

        /// <summary>
        /// Polled by GetFile; it calls the progress callback with an empty name and -1 for every
        /// number. Only an Abort answer stops the transfer, and with no callback it never aborts.
        /// </summary>
        private bool XCMilDownload_AbortCheckHandler()
        {
            var retValue = false;
            if (_actionCheckCallback != null)
            {
                retValue = _actionCheckCallback(string.Empty, -1, -1, -1) == UpdateProgressAction.Abort;
            }

            return retValue;
        }

        /// <summary>
        /// Up to five delete attempts, with the wait doubling from 400 ms after each failure (400,
        /// 800, 1600, 3200, 6400). If all fail, the file is left in place and no error escapes.
        /// </summary>
        private static void DeleteDownloadedZip(string filePath)
        {
            var nRetry = 5;
            var sleepTime = 400;

            do 
            {
                try
                {
                    File.Delete(filePath);
                    nRetry = 0;
                }
                catch
                {
                    Thread.Sleep(sleepTime);
                    sleepTime += sleepTime;
                    nRetry--;
                }
            } while (nRetry > 0);
        }

        /// <summary>
        /// Returns the reason text for a failed country: disk full and aborted have their own
        /// messages, and any other result gets the generic download failure.
        /// </summary>
        private string ProcessUpdateError(UpdateResult currentCountryUpdateResult,
                                          string newInstanceCreatePath)
        {
            // The country is marked Failed for every error. Disk-full keeps the partial folder
            // and progress so the update can resume once space is freed.
            _countryUpdateControl.State = DepartmentsUpdateState.Failed;
            switch (currentCountryUpdateResult)
            {
                case UpdateResult.DiskFull:
                {
                    // allow user to clean up disk space and resume
                    return RS.XCMIL_DISK_FULL_DOWNLOADING;
                }
                case UpdateResult.Aborted:
                {
                    // Deletes the partly filled index folder before the entry is reset.
                    RemoveNewDownloadLuceneIndexSearchFolder(newInstanceCreatePath);
                    // forcing the restart from the beginning
                    // force full restart on Download Local XCMIL, interrupted download ignored
                    _countryUpdateControl.ResetState();
                    return RS.XCMIL_USER_ABORTED_DOWNLOAD;
                }
            }

            return RS.XCMIL_DOWNLOAD_FAILED;
        }

        /// <summary>
        /// Resolves the header file and opens it. It is accepted only if its country is among the
        /// selected download countries and has a department list, and then the country's entry is
        /// prepared for import, set to Importing and saved. A header that cannot be opened returns
        /// FileNotFound even when the file exists but is invalid. An opened header whose country is
        /// not selected or lacks departments returns CountryMismatch.
        /// </summary>
        private UpdateResult InitializeImport([NotNull] string milImportPath, out string reason)
        {
            reason = RS.XCMIL_SMART_OBJECT_NOT_FOUND;
            var retValue = UpdateResult.FileNotFound;
            _milImportSmartObject = null;

            if (!string.IsNullOrEmpty(milImportPath))
            {
                // A path ending in .hdr in any letter case is used as is; any other path is
                // treated as a folder, so D:\mil becomes D:\mil\XC_MIL_DEPARTMENT.HDR.
                var hdrFile = Path.GetExtension(milImportPath).ToUpper() == ".HDR"
                    ? milImportPath
                    : Path.Combine(milImportPath, "XC_MIL_DEPARTMENT.HDR");

                XCMILSmartObject importSmartObject;
                if (OpenXCSmartObject(hdrFile, out importSmartObject) == UpdateResult.Success)
                {
                    var importCountry = importSmartObject.Country;

                    foreach (var country in XCOptions.SelectedDownloadCountries)
                    {
                        if (importCountry == country)
                        {
                            XCMILUIDepartmentsDoc uiDepartments;
                            if (XCMilFolderManager.GetUIDepartments(DepartmentRequestType.Downloadable, out uiDepartments,
                                                                    XCOptions, _coreState) ||
                                uiDepartments.Count == 0)
                            {
                                var deptsForImportCountry = uiDepartments.GetCountryDepartments(importCountry);
                                if (deptsForImportCountry != null)
                                {
                                    _milImportSmartObject = importSmartObject;

                                    AllCountryUpdateControl.Country = importCountry;
                                    _countryUpdateControl = AllCountryUpdateControl.GetCurrentCountryDepartmentsOrDefault();
                                    // Merges the header's department data into the country entry
                                    // before queueing the UI departments for import.
                                    _countryUpdateControl.Synchronize(_milImportSmartObject.DepartmentsDoc);
                                    _countryUpdateControl.PrepareForImport(deptsForImportCountry);

                                    AllCountryUpdateControl.State = DepartmentsUpdateState.Importing;
                                    SaveUpdateControlRecord();
                                    reason = string.Empty;
                                    return UpdateResult.Success;
                                }
                            }
                        }
                    }
                    reason = RS.XCMIL_SMART_OBJECT_COUNTRY_MISMATCH;
                    retValue = UpdateResult.CountryMismatch;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Unzips each queued department's archive from the import set into a new index folder and
        /// finalizes it, saving after each step. The result starts as Failed and becomes Complete
        /// only when an active department exists, and any failure stops the loop with the overall
        /// state Failed. Disk-full errors return DiskFull, a user abort resets the country entry
        /// and returns Aborted, and other exceptions are rethrown.
        /// </summary>
        private UpdateResult DoImport([CanBeNull] ActionCheckCallback pauseCheckCallback,
            [CanBeNull] MonitorActiveCheckCallback monitorActivecheckCallback, out string reason)
        {
            var xcMilPaths = new XCMilPaths(_basePath)
                {
                    InstanceID = _milImportSmartObject.InstanceID,
                    Country = _milImportSmartObject.Country,
                    PlatformParent = null
                };

            //This is where the unzip process will send and receive data from the ByteProgressionEventHandler() event
            var userArgs = new UnzipProgressUserArgs
            {
                ActiveDept = null,
                PauseCheckCallback = pauseCheckCallback,
                MonitorActiveCheckCallback = monitorActivecheckCallback,
                UpdateControl = _countryUpdateControl
            };
            
            reason = RS.XCMIL_DOWNLOAD_DEPARTMENT_LIST_FAILURE;
            var retValue = UpdateResult.Failed;

            DepartmentsUpdateState updateResultToStoreInDoc = DepartmentsUpdateState.Failed;

            XCMILUpdateDepartmentDoc d;
            if (_countryUpdateControl.GetActiveDepartment(out d))
            {
                retValue = UpdateResult.Complete;
                updateResultToStoreInDoc = DepartmentsUpdateState.Complete;
                bool moveNext;
                do
                {
                    userArgs.ActiveDept = d;
                    xcMilPaths.Department = d.ID;
                    // The archives are already local, so the download position is set to the end
                    // and the state advanced as if the file had been fetched.
                    d.FilePosition = d.FileLength;
                    d.NextState();
                    d.UnzipPosition = 0;

                    string newInstanceCreatePath;
                    if (!XCMilFolderManager.CreateNewDownloadLuceneIndexSearchFolder(xcMilPaths, out newInstanceCreatePath, out reason))
                    {
                        updateResultToStoreInDoc = DepartmentsUpdateState.Failed;
                        retValue = UpdateResult.Failed;
                        break;
                    }

                    AllCountryUpdateControl.CurrentThroughput = AllCountryUpdateControl.MaxThroughput = 0;
                    SaveUpdateControlRecord();

                    // A department with no archive in the import set skips unzipping, but its
                    // folder is still finalized.
                    var filePathForDepartment = _milImportSmartObject.GetPathForDepartment(d.ID);
                    if (filePathForDepartment != null)
                    {
                        try
                        {
                            var zipFile = new ZipArchive(new DiskFile(filePathForDepartment));
                            var destination = new DiskFolder(newInstanceCreatePath);

                            var evt = new FileSystemEvents();
                            evt.ByteProgression += ByteProgressionEventHandler;
                            zipFile.CopyFilesTo(evt, userArgs, destination, true, true);
                            evt.ByteProgression -= ByteProgressionEventHandler;
                        }
                        catch (Exception e)
                        {
                            // Disk-full IOExceptions and the Xceed file-system exceptions are all
                            // treated as out of space.
                            if (e is IOException && ExceptionHelpers.IsDiskFullException((IOException) e)
                                || e is FileSystemInternalException || e is FileSystemIOException)
                            {
                                reason = RS.XCMIL_OUT_OF_DISK_SPACE;
                                retValue = UpdateResult.DiskFull;
                                _countryUpdateControl.State = DepartmentsUpdateState.Failed;
                                updateResultToStoreInDoc = DepartmentsUpdateState.Failed;
                                break;
                            }

                            // ApplicationException is what ByteProgressionEventHandler throws when
                            // the callback answers Abort.
                            if (e is ApplicationException)
                            {
                                reason = RS.XCMIL_USER_ABORTED_IMPORT;
                                retValue = UpdateResult.Aborted;
                                _countryUpdateControl.ResetState();
                                updateResultToStoreInDoc = DepartmentsUpdateState.Failed;
                                break;
                            }

                            throw;
                        }
                    }

                    if (!XCMilFolderManager.FinalizeNewDownloadLuceneIndexSearchFolder(xcMilPaths, 1, out reason))
                    {
                        updateResultToStoreInDoc = DepartmentsUpdateState.Failed;
                        retValue = UpdateResult.Failed;
                        break;
                    }
                    moveNext = _countryUpdateControl.MoveToNextDepartment(out d);
                    SaveUpdateControlRecord();
                } while (moveNext);

                if (retValue == UpdateResult.Complete)
                {
                    _countryUpdateControl.State = DepartmentsUpdateState.Complete;
                }
            }

            AllCountryUpdateControl.State = updateResultToStoreInDoc;
            SaveUpdateControlRecord();

            return retValue;
        }

        /// <summary>
        /// Returns Success with the object when the header opens, and InvalidXCSmartObject or
        /// InvalidSmartObject when the constructor throws. It returns FileNotFound with a null
        /// object when no file exists at the path.
        /// </summary>
        private static UpdateResult OpenXCSmartObject([NotNull] string hdrPath, [CanBeNull] out XCMILSmartObject smartObject)
        {
            var retValue = UpdateResult.FileNotFound;
            smartObject = null;

            if (File.Exists(hdrPath))
            {
                try
                {
                    retValue = UpdateResult.Success;
                    smartObject = new XCMILSmartObject(hdrPath);
                }
                catch (XCMILSmartObjectException)
                {
                    retValue = UpdateResult.InvalidXCSmartObject;
                }
                catch (Exception)
                {
                    retValue = UpdateResult.InvalidSmartObject;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Called by the unzip with byte progress. It records total and processed bytes on the
        /// active department, saves the control record at most once per 1% step and only when the
        /// monitor is open or the current file is complete, and asks the pause callback whether to
        /// abort.
        /// </summary>
        private void ByteProgressionEventHandler(object sender, ByteProgressionEventArgs e)
        {
            if (e != null)
            {
                var userArgs = e.UserData as UnzipProgressUserArgs;
                if (userArgs != null)
                {
                    var activeDept = userArgs.ActiveDept;
                    var pauseCheckCallback = userArgs.PauseCheckCallback;
                    var monitorActiveCheckCallback = userArgs.MonitorActiveCheckCallback;
                    var updateControl = userArgs.UpdateControl;

                    var isMillingListOpen = false;
                    if (monitorActiveCheckCallback != null)
                    {
                        isMillingListOpen = monitorActiveCheckCallback.Invoke();
                    }

                    // active dept can be null on XC_MIL_DEPARTMENTS.ZIP import
                    if (activeDept != null)
                    {
                        activeDept.UnzipLength = e.AllFilesBytes.Total;
                        activeDept.UnzipPosition = e.AllFilesBytes.Processed;

                        const double quotientCount = 100.0;
                        // Example: 50,000,000 bytes gives a divisor of 500,000, so position
                        // 1,250,000 is step 2; under 100 bytes the divisor is 0 and no saves
                        // happen here.
                        var quotientDivisor = activeDept.UnzipLength/(long) quotientCount;

                        if (quotientDivisor > 0)
                        {  
                            var quotient = activeDept.UnzipPosition/quotientDivisor;
                            if (quotient != _lastWriteQuotient)
                            {
                                _lastWriteQuotient = quotient;
                                if (isMillingListOpen|| e.CurrentFileBytes.Percent == 100)
                                {
                                    // on crossing a 1% threshold, only save if the user is looking at the milling screen or a file is done
                                    SaveUpdateControlRecord();
                                }     
                            }

                            if (activeDept.UnzipLength == activeDept.UnzipPosition)
                            {
                                // Reset so the next department's first step differs from the
                                // stored one.
                                _lastWriteQuotient = -1;
                            }       
                        }
                    }

                    if (pauseCheckCallback != null && updateControl != null)
                    {
                        // report unzip progress to user only, not for complete data set
                        var deptsRemaining = updateControl.GetDownloadQueue().Count;
                        var totalDepts = updateControl.UpdateCount;

                        // Reports the archive's overall byte percent with a null department name;
                        // an Abort answer becomes an ApplicationException that propagates out of
                        // CopyFilesTo.
                        if (pauseCheckCallback(null, e.AllFilesBytes.Percent, totalDepts - deptsRemaining, totalDepts) ==
                            UpdateProgressAction.Abort)
                        {
                            throw new ApplicationException("User Aborted update");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the whole cached multi-country document, every country's entry included, under
        /// one record; a failed write is only logged, and the run continues.
        /// </summary>
        private void SaveUpdateControlRecord()
        {
            if (! _coreState.CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.XCMilUpdateControl, string.Empty,
                                                                       string.Empty, AllCountryUpdateControl))
            {
                Log.WriteLog(LogLevel.Essential, "SaveUpdateControlRecord failed");
            }
        }

        /// <summary>
        /// With useCache true, it loads once and returns the same object afterwards. With false it
        /// always reloads and replaces the cache, so changes made only to the old object are no
        /// longer in the cache. A missing record yields an empty document.
        /// </summary>
        private XCMILMultiCountryDepartmentsDoc GetAllCountryUpdateControl(bool useCache)
        {
            if (_allCountryUpdateControl == null || ! useCache)
            {
                _allCountryUpdateControl = new XCMILMultiCountryDepartmentsDoc();
                string countryCode;
                XactDoc doc;

                if (_coreState.CoreTables.InstanceData.Get(InstanceDataType.XCMilUpdateControl, string.Empty, out countryCode, out doc) && doc != null)
                {
                    _allCountryUpdateControl.CloneReferenceFrom(doc);
                }
            }

            return _allCountryUpdateControl;
        }

        /// <summary>
        /// Takes the text after the last forward or back slash, so a URL ending in files/dept7.zip
        /// gives dept7.zip. No slash, an empty or null URL, or a trailing slash gives false and an
        /// empty name.
        /// </summary>
        private static bool GetFileNameFromURL([CanBeNull] string url, [NotNull] out string fileName)
        {
            var retValue = false;
            fileName = "";
            if (!string.IsNullOrEmpty(url))
            {
                char[] fileSep = {'/', '\\'};
                int idx = url.LastIndexOfAny(fileSep) + 1;
                if (idx != 0 && idx != url.Length)
                {
                    fileName = url.Substring(idx);
                    retValue = true;
                }
            }

            return retValue;
        }


        /// <summary>
        /// Default factories, used until the second constructor replaces them.
        /// </summary>
        [NotNull]
        private static IHttpUtils LocalHttpUtilFactory()
        {
            return new HttpUtils();
        }

        [NotNull]
        private static IXCRequestWebClient LocalWebRequestFactory()
        {
            return new XCRequestWebClient();
        }
    }
}
