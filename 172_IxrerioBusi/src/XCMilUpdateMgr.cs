/*
 * Downloads or imports per-country department index archives, unpacks them into local search
 * folders, and keeps a persisted progress record of the work. DownloadLocalXCMIL and
 * ImportLocalXCMIL share one pattern: take an exclusive lock in the SmartObject store, read the
 * current state through GetStatus, run an Initialize step, then run a Do step that walks the
 * department queue. The Initialize step aligns the stored control record with the server's
 * department list or with a local HDR package. The control record lives in instance data and is
 * saved after most steps, so the next run can read back file positions and states. Static helpers
 * tidy download folders at startup and cache the server's department list. Callbacks let the
 * caller report progress, pause or abort, and the factories let HTTP and web-request objects be
 * replaced.
 */
using System;
using System.IO;
using System.Security;
using System.Threading;
using System.Diagnostics;
using System.Security.Permissions;
using System.Collections.Generic;

using FenraTor;
using Xceed.FileSystem;

using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys.Drawing;
using Core.Busi;
using Core.Busi.SmartObjects;

using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi
{
	// ==================================================================

	public class XCMilUpdateMgr
	{
		/// <summary>
		/// A progress hook that also steers the work. The HTTP progress handler passes it the
		/// department name and the percent of the current file done. The abort check passes an
		/// empty name and -1 in every count and treats Abort as a stop. The unzip handler passes a
		/// null name and ignores the returned value.
		/// </summary>
		public delegate Core.Sys.UpdateProgressAction ActionCheckCallback([CanBeNull] string departmentName, int percentComplete, int departmentsCompleted, int totalDepartments);
		/// <summary>
		/// Asked during unzip whether the application is active; a true answer lets the progress
		/// record be saved at every whole-percent step.
		/// </summary>
		public delegate bool MonitorActiveCheckCallback();
		/// <summary>
		/// Supplies the HTTP helper that DoDownload uses for one whole country; the first
		/// constructor sets the local default and the second constructor replaces it.
		/// </summary>
		public delegate Core.Sys.IHttpUtils HttpUtilsFactory();
		public delegate Core.Data.IXCMilDownloadWebRequest XCWebRequestFactory();

		/// <summary>
		/// Only Success has an explicit value; every later member takes its number from its
		/// position in the list, so inserting a member shifts the numbers of all that follow it.
		/// </summary>
		public enum UpdateResult
		{
			Success = 0,

			// validate
			FileNotFound,
			InvalidSmartObject,
			InvalidXCSmartObject,
			CountryMismatch,

			// operations
			DatabaseFailure,
			Complete,
			Failed,
			DiskFull,
			DownloadInProgress,
			ImportInProgress,
			NotAvailable,
			NotEnabled,
			XCSmartObjectNotOpen,
			NetworkUpdateInProgress,
			ConnectionClosed,
			// Named by 128 (XCDownload), which no version of the enum held; added at the end, no number moved.
			Uninitialized,
			TooOld,
			StartDownload,
		}

		// instance variables ---------------------------------------------

		private const int DOWNLOAD_STEP_SIZE = 300000;
		private const int MAX_RETRY_TIMEOUT	 = 1800000;  // 30 minutes
		private const int WEB_REQUEST_TIMEOUT = 5000;  // 5 seconds
		/// <summary>
		/// Name of the exclusive lock taken in the SmartObject store; LockForUpdate and
		/// UnlockAfterUpdate must use the same name.
		/// </summary>
		private const string LOCK_NAME = "_MIL_UPDATE_";

		/// <summary>
		/// Multi-country control record, loaded lazily by the AllCountryUpdateControl getter and
		/// written back by SaveUpdateControlRecord.
		/// </summary>
		[NotNull]
		private Core.Data.XCMILMultiCountryDepartmentsDoc _allCountryUpdateControl = null;
		/// <summary>
		/// Per-country record selected from AllCountryUpdateControl for the country currently being
		/// worked on. InitializeDownload, DoDownload and InitializeImport reassign it, and DoImport
		/// relies on the value InitializeImport left behind.
		/// </summary>
		[CanBeNull]
		private Core.Data.XCMILUpdateDepartmentsDoc _countryUpdateControl = null;
		/// <summary>
		/// Set by DoDownload so the two HTTP handlers can reach the caller's callback without it
		/// being passed through GetFile.
		/// </summary>
		private ActionCheckCallback _actionCheckCallback = null;
		[NotNull]
		private readonly HttpUtilsFactory _httpUtilFactory;
		/// <summary>
		/// Holds the package opened by InitializeImport. It is cleared at the start of each import
		/// attempt and set only once the country checks succeed.
		/// </summary>
		[NotNull]
		private XCMILSmartObject _milImportSmartObject = null;
		/// <summary>
		/// Throttle percentage copied from the options in InitializeDownload; the HTTP progress
		/// handler sleeps that percent of each step's elapsed time.
		/// </summary>
		private int _downloadThrottle;
		private readonly Core.Interface.ITables.ICoreTables _coreTables;
		private readonly string _basePath;
		/// <summary>
		/// Cache of the server department list, shared by all instances. SynchronizeCountries
		/// refreshes it, and ClearXCDepartmentsCache drops it.
		/// </summary>
		private static Core.Data.XCMILUIDepartmentsDoc _xcSearchDepartments;
		/// <summary>
		/// Last whole-percent bucket of unzip progress that was seen. It is shared across
		/// departments, so it is set back to -1 when an archive finishes.
		/// </summary>
		private long lastWriteQuotient = -1;

		// member properties ----------------------------------------------

		[NotNull]
		public Core.Data.XCOptionsDoc XCOptions
		{
			// Builds a fresh default document on every access and fills it from stored instance
			// data when an entry exists, so callers always get a non-null object that reflects the
			// current store.
			get
			{
				var result = new Core.Data.XCOptionsDoc(); // create a non-null default

				Core.Sys.XactDoc instanceDataDoc;
				if ((_coreTables.InstanceData.Get(Core.Interface.ITables.InstanceDataType.XactContentsOptions, out instanceDataDoc)) && (instanceDataDoc != null))
				{
					((Core.Sys.XactDoc)result).CloneReferenceFrom(instanceDataDoc);
				}

				return result;
			}
		}

		/// <summary>
		/// Assumes getter has been called.
		/// </summary>
		public Core.Data.XCMILMultiCountryDepartmentsDoc AllCountryUpdateControl
		{
			// On first use the record is loaded from instance data, or a default one is created;
			// later reads return the same object until the setter replaces it.
			get
			{
				if (_allCountryUpdateControl == null)
					GetUpdateControlRecord();

				Debug.Assert(_allCountryUpdateControl != null);
				return _allCountryUpdateControl;
			}
			set
			{
				_allCountryUpdateControl = value;
			}
		}

		// constructor ----------------------------------------------------

		public XCMilUpdateMgr (Core.Interface.ITables.ICoreTables coreTables)
		{
			// The static web-request factory keeps its initializer here, so only the HTTP factory
			// gets a default.
			_httpUtilFactory = LocalHttpUtilFactory;  // Note:  Unit test will override this
			_coreTables = coreTables;
		}

		/// <summary>
		/// Chains to the first constructor, then replaces its HTTP factory. The web-request factory
		/// it assigns is static, so the new value also applies to every other instance and to the
		/// static helpers.
		/// </summary>
		public XCMilUpdateMgr (Core.Interface.ITables.ICoreTables coreTables, string basePath, [NotNull] HttpUtilsFactory utFactory, [NotNull] XCWebRequestFactory wrFactory) : this(coreTables)
		{
			_basePath = basePath;
			_httpUtilFactory = utFactory;
			_xcWebRequestFactory = wrFactory;
		}
		
		// public methods ------------------------------------------------
		
		public UpdateResult GetStatus()
		{
			Core.Sys.CountryType country;
			return GetStatus(out country);
		}

		/// <summary>
		/// Returns NotEnabled whenever the download option is off, leaving country as UNKNOWN.
		/// Otherwise it maps the stored overall state to a result, and any state not listed maps to
		/// Failed.
		/// </summary>
		public UpdateResult GetStatus(out Core.Sys.CountryType country)
		{
			country = Core.Sys.CountryType.UNKNOWN;
			UpdateResult result = UpdateResult.NotEnabled;

			if (XCOptions.DownloadLocalXCMIL)
			{
				result = UpdateResult.NotAvailable;

				country = this.AllCountryUpdateControl.Country;
				switch (AllCountryUpdateControl.State)
				{
					case Core.Data.DepartmentsUpdateState.Complete:
						result = UpdateResult.Complete;
						break;
					case Core.Data.DepartmentsUpdateState.Uninitialized:
						result = UpdateResult.NotAvailable;
						break;
					case Core.Data.DepartmentsUpdateState.Downloading:
						result = UpdateResult.DownloadInProgress;
						break;
					case Core.Data.DepartmentsUpdateState.Importing:
						result = UpdateResult.ImportInProgress;
						break;
					default:
						result = UpdateResult.Failed;
						break;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns NetworkUpdateInProgress when another machine or user holds the lock. Returns
		/// ImportInProgress when an import is recorded as running. Otherwise it returns the outcome
		/// of InitializeDownload followed by DoDownload.
		/// </summary>
		public UpdateResult DownloadLocalXCMIL(
			bool redownloadExisting,
			[CanBeNull] ActionCheckCallback terminateCheckCallback,
			MonitorActiveCheckCallback monitorActiveCheckCallback,
			out string reason)
		{
			UpdateResult result = UpdateResult.NetworkUpdateInProgress;

			string lockOwner;
			if (this.LockForUpdate(out lockOwner) == false)
			{
				reason = RS.XCMIL_UPDATE_IN_PROGRESS_BY(lockOwner);
				return result;  // ABORT -- existing process must finish
			}

			result = UpdateResult.ImportInProgress;
			reason = RS.XCMIL_UPDATE_IN_PROGRESS;

			Core.Sys.CountryType country;
			UpdateResult currentStatus = this.GetStatus(out country);
			// The saved country from GetStatus becomes the starting point of the rotation in
			// InitializeDownload, so an interrupted run continues with the same country.
			if (currentStatus != UpdateResult.ImportInProgress)
			{
				AllCountryUpdateControl.State = DepartmentsUpdateState.Uninitialized; // so SaveUpdateControl won't fail
				result = UpdateResult.Failed;
				reason = RS.XCMIL_DEPARTMENT_COUNTRY_NOT_FOUND;

				List<Core.Sys.CountryType> countryDownloadOrder;
				// When initialization fails, result stays Failed and reason holds the text
				// InitializeDownload set; that text overrides the country-not-found default set
				// just above.
				bool result1 = this.InitializeDownload(redownloadExisting, country, out countryDownloadOrder, out reason);
				if (result1)
				{
					result = this.DoDownload(countryDownloadOrder, terminateCheckCallback, monitorActiveCheckCallback, out reason);
				}
			}

			// Reached on every path after the lock was taken, so the lock is not left behind by a
			// normal return.
			this.UnlockAfterUpdate();
			return result;
		}

		/// <param name="milImportPath">path to XC_MIL_DEPARTMENT.HDR file</param>
		public UpdateResult ImportLocalXCMIL(
			[NotNull] string milImportPath,
			[CanBeNull] ActionCheckCallback pauseCheckCallback,
			[CanBeNull] MonitorActiveCheckCallback monitorActivecheckCallback,
			out string reason)
		{
			// Mirrors DownloadLocalXCMIL, but refuses to run while a download is recorded as in
			// progress. Here the lock owner text comes back directly in reason.
			UpdateResult result = UpdateResult.NetworkUpdateInProgress;

			if (this.LockForUpdate(out reason))
			{
				result = UpdateResult.DownloadInProgress;
				reason = RS.XCMIL_DOWNLOAD_IN_PROGRESS;

				Core.Sys.CountryType country;
				UpdateResult currentStatus = this.GetStatus(out country);
				// If GetStatus reports a download in progress, the method returns
				// DownloadInProgress without touching the stored state.
				if (currentStatus != UpdateResult.DownloadInProgress)
				{
					AllCountryUpdateControl.State = DepartmentsUpdateState.Uninitialized; // so SaveUpdateControl won't fail

					result = this.InitializeImport(milImportPath, out reason);
					if (result == UpdateResult.Success)
					{
						result = this.DoImport(pauseCheckCallback, monitorActivecheckCallback, out reason);
					}
				}

				this.UnlockAfterUpdate();
			}

			return result;
		}

		public static void CleanupDownloadFolders(ICoreState coreState)
		{
			CleanupDownloadFolders(coreState, null);
		}

		/// <summary>
		/// With a null basePath the default XCMilPaths constructor is used. Each country except
		/// UNKNOWN is pointed at in turn, and countries without a search folder are skipped.
		/// </summary>
		public static void CleanupDownloadFolders(ICoreState coreState, string basePath)
		{
			var xcMilPaths = basePath == null ? new XCMilPaths() : new XCMilPaths(basePath);
			foreach (Core.Sys.CountryType country in System.Enum.GetValues(typeof(Core.Sys.CountryType)))
			{
				if (country == Core.Sys.CountryType.UNKNOWN) continue;
				xcMilPaths.Country = country;
				
				var countrySearchPath = xcMilPaths.LuceneIndexCountrySearchPath;
				if (System.IO.Directory.Exists(countrySearchPath))
				{
					// Temporary folders are renamed first, so the cleanup that follows sees the
					// final department folder names.
					RenameTempDownloadFolders(xcMilPaths, countrySearchPath);
					CleanupOldUnusedMILIndexes(xcMilPaths, countrySearchPath, coreState.XCOptions);
					// DO NOT DELETE Department subfolders now -- they may be in use
				}
			}
		}

		/// <summary>
		/// Refreshes the static cache only when it is empty or out of date. A failed fetch keeps
		/// the previous cache, which may be null, and still passes it to the UI document. The
		/// stateSave delegate runs only on the refresh path.
		/// </summary>
		public static void SynchronizeCountries(Core.Data.XCMILUIDepartmentsDoc uiDepartments, Core.Data.DepartmentRequestType requestType, Core.Sys.VoidDelegate stateSave)
		{
			if ((_xcSearchDepartments == null) || (_xcSearchDepartments.IsUpToDate == false))
			{
				Core.Data.XCMILUIDepartmentsDoc xcSearchDepartments;
				var wrFactory = new Core.Data.XCMilDownloadWebRequest();
				// This path always builds a new XCMilDownloadWebRequest and does not use the
				// replaceable factory.
				if (wrFactory.GetAllCountryDepartments(requestType, out xcSearchDepartments))
				{
					_xcSearchDepartments = xcSearchDepartments;
				}
				uiDepartments.SynchronizeCountries(_xcSearchDepartments);
				// save state without dependencies to SO or DB
				if (stateSave != null)
				{
					stateSave();
				}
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
		/// Static, so a factory set by the second constructor replaces this default for every
		/// caller, including the static GetUIDepartments overload.
		/// </summary>
		[NotNull]
		private static XCWebRequestFactory _xcWebRequestFactory = LocalWebRequestFactory;

		#region Member Functions -----------------------------------------------

		// Private Methods -----------------------------------------------

		/// <returns>true - lock was acquired, false - lock owned by someone else</returns>
		private bool LockForUpdate(out string lockOwner)
		{
			string[] existingLockRecords;
			var machineName = System.Environment.MachineName;
			var instanceName = System.Environment.UserName;
			var lockRecord = string.Format("{0}\\{1}\\{2}", machineName, instanceName, System.DateTime.UtcNow.Ticks);

			bool lockSucceeded = _coreTables.SmartObject.Lock(LOCK_NAME, Core.Interface.ITables.LockTypeEnum.Exclusive, lockRecord, out existingLockRecords);
			if (lockSucceeded == false)
			{
				int count = existingLockRecords.Length;
				// When the store reports several holders, the lock is released once for each
				// record and the call fails with the internal-failure text, leaving any retry to
				// the caller.
				if (count > 1)
				{
					for (int i = 0; i < count; i++)  // remove all apparent concurrent locks
						this.UnlockAfterUpdate();
					lockOwner = RS.XCMIL_INTERNAL_LOCK_FAILURE;
					return false; // NOTE: Outer code should handle this internal lock failure with reasonable retries (super rare).
				}
				else if (count == 1)
				{
					// A record that does not split into exactly three parts falls through to the
					// internal-failure return below.
					string[] foundLockRecord = existingLockRecords[0].Split(new char[] {'\\'});
					if (foundLockRecord.Length == 3)
					{
						// The same machine and user counts as already holding the lock. The method
						// returns true without taking a new one, so the stored record keeps its
						// old timestamp.
						if ((foundLockRecord[0] == machineName) && (foundLockRecord[1] == instanceName))
						{
							lockOwner = string.Empty;
							return true;   // Same process -- not an error
						}
						else if (HasLockExpired(foundLockRecord[2]) == false)
						{
							lockOwner = foundLockRecord[0] + '\\' + foundLockRecord[1];
							return false;  // Let the other process finish
						}
						else
						{
							// A holder older than one hour is released and the whole check runs
							// again. Each pass either takes the lock, finds a live holder, or
							// finds another expired record.
							this.UnlockAfterUpdate();
							return this.LockForUpdate(out lockOwner);
						}
					}
				}

				// lockRecords empty or not readable
				lockOwner = RS.XCMIL_INTERNAL_LOCK_FAILURE;
				return false; // NOTE: Outer code should handle this internal lock failure with reasonable retries (super rare).
			}

			lockOwner = string.Empty;
			return true;  // no concurrent locks -- processing can continue
		}

		private void UnlockAfterUpdate()
		{
			_coreTables.SmartObject.Unlock(LOCK_NAME);
		}

		/// <summary>
		/// An unreadable tick value counts as expired, so a damaged record never blocks updates for
		/// good.
		/// </summary>
		private bool HasLockExpired(string lockDateAsTicks)
		{
			const int LOCK_EXPIRES_IN_HOURS = 1;

			long lockTicks;
			if (long.TryParse(lockDateAsTicks, out lockTicks))
			{
				// Example: a lock taken at tick T expires once T plus 36,000,000,000 ticks (one
				// hour at 10,000,000 ticks per second) is at or before the current UTC tick.
				lockTicks += new System.TimeSpan(LOCK_EXPIRES_IN_HOURS, 0, 0).Ticks;
				return (lockTicks <= System.DateTime.UtcNow.Ticks);
			}
			return true;
		}

		/// <summary>
		/// Fills countryDownloadOrder with the selected countries rotated to start at
		/// countryInProgress. For each country it compares the stored instance ID with the server
		/// list and, when needed, syncs and merges download URLs, saving after each step. Ends by
		/// marking the overall state Downloading.
		/// </summary>
		private bool InitializeDownload(bool redownloadExisting, Core.Sys.CountryType countryInProgress, out List<Core.Sys.CountryType> countryDownloadOrder, out string reason)
		{
			Debug.Assert(this._allCountryUpdateControl != null);
			countryDownloadOrder = new List<CountryType>();
			Core.Data.XCOptionsDoc xcOptions = this.XCOptions;
			_downloadThrottle = xcOptions.DownloadThrottle;
			Core.Sys.CountryType[] downloadCountries = xcOptions.DownloadCountries;
			if (downloadCountries.Length == 0)
			{
				reason = RS.XCMIL_NO_DOWNLOAD_COUNTRIES_SELECTED;
				return false;
			}

			int index = 0;
			// Rotation example: selected countries A, B, C, D with C in progress give index 2 and
			// the order C, D, A, B. UNKNOWN or a country no longer selected gives A, B, C, D.
			if (countryInProgress == Core.Sys.CountryType.UNKNOWN)
				countryInProgress = downloadCountries[0]; // start with 1st countryType
			while ((index < downloadCountries.Length) && (countryInProgress != downloadCountries[index]))
				index++; // try to match countryInProgress in downloadCountries
			if (index == downloadCountries.Length)
			{
				index = 0;
				countryInProgress = downloadCountries[0]; // no longer selected -- start with 1st countryType
			}
			countryDownloadOrder.Add(countryInProgress);
			for (int i = index + 1; i < downloadCountries.Length; i++)
				countryDownloadOrder.Add(downloadCountries[i]);
			for (int i = 0; i < index; i++)
				countryDownloadOrder.Add(downloadCountries[i]);

			// The rotation adds every selected country exactly once, so the counts match.
			Debug.Assert(downloadCountries.Length == countryDownloadOrder.Count);
			Core.Data.XCMILUpdateDepartmentsDoc downloadList = null;
			foreach (var country in countryDownloadOrder)
			{
				this.AllCountryUpdateControl.Country = country;

				// find previously downloaded state info
				this._countryUpdateControl = this.AllCountryUpdateControl.GetCurrentCountryDepartmentsOrDefault();
				// Saved here so the chosen country is on record before any network call can fail.
				this.SaveUpdateControlRecord();

				// A new request object is created for each country through the static factory.
				var webRequest = _xcWebRequestFactory();
				if (webRequest.GetDownloadDepartmentList(country, out downloadList) == false)
				{
					reason = RS.XCMIL_DOWNLOAD_DEPARTMENT_LIST_FAILURE;
					return false;
				}
				// Note:  All elements of download list have state == Idle and Filelength == 0

				var theSame = _countryUpdateControl.InstanceID == downloadList.InstanceID;
				// A matching instance ID without the redownload flag is only accepted while that
				// country is still downloading or importing, and the country is then left as it
				// is. Any other state ends the whole initialization with the redownload reason.
				if ((theSame == true) && (redownloadExisting == false))
				{
					if (_countryUpdateControl.State == Core.Data.DepartmentsUpdateState.Downloading || _countryUpdateControl.State == Core.Data.DepartmentsUpdateState.Importing)
						continue; // nothing to do for this country
					else
					{
						reason = RS.XCMIL_REDOWNLOAD_FLAG_NOT_SET;
						return false;
					}
				}
				else
				{
					// Keep existing xC, sync with download list
					// either redownload or start fresh
					_countryUpdateControl.Synchronize(downloadList);

					// Get UI that includes download URLs
					this.AllCountryUpdateControl.LastDownloadCheckDate = DateTime.Now;
					this.SaveUpdateControlRecord();
					Core.Data.XCMILUIDepartmentsDoc updatedDepartments;
					// Fetches the department list that carries download URLs; it comes from the
					// options document when that is up to date, otherwise from the server.
					if (GetUIDepartments(Core.Data.DepartmentRequestType.Downloadable, out updatedDepartments) == false)
					{
						reason = RS.XCMIL_UI_DEPARTMENT_LIST_FAILURE;
						return false;
					}

					var updatedCountry = updatedDepartments.GetCountryDepartments(country);
					if (updatedCountry == null)
					{
						reason = RS.XCMIL_DEPARTMENT_COUNTRY_NOT_FOUND;
						return false;
					}

					// Merge updated download links with existing xC
					_countryUpdateControl.PrepareForDownload(updatedCountry);
					// Saves the merged URLs before the next country, so a failure later in the
					// loop does not lose this country's preparation.
					this.SaveUpdateControlRecord();
				}
			}

			// Set only in memory here; DoDownload saves it on its first progress save.
			this.AllCountryUpdateControl.State = Core.Data.DepartmentsUpdateState.Downloading;
			reason = string.Empty;
			return true;
		}

		/// <summary>
		/// Visits the countries in the given order and downloads, unzips and deletes each queued
		/// department zip. The control record is saved after every department. The loop stops at
		/// the first country that does not end Complete, and the overall state is saved as Complete
		/// or Failed.
		/// </summary>
		private UpdateResult DoDownload([NotNull] IEnumerable<Core.Sys.CountryType> countryDownloadOrder, [CanBeNull] ActionCheckCallback terminateCheckCallback, MonitorActiveCheckCallback monitorActiveCheckCallback, out string reason)
		{
			// The HTTP handlers read this field, so it must be set before GetFile is called.
			this._actionCheckCallback = terminateCheckCallback;
			Debug.Assert(this._allCountryUpdateControl != null);
			var paths = new XCMilPaths(this._basePath);
			var result = UpdateResult.Complete;
			reason = string.Empty;

			// One args object is reused for all countries and departments; UpdateControl and
			// ActiveDept are replaced in place before each unzip.
			var unzipArgs = new UnzipProgressUserArgs
			{
				ActiveDept = null,
				PauseCheckCallback = terminateCheckCallback,
				MonitorActiveCheckCallback = monitorActiveCheckCallback,
				UpdateControl = null  // country context added later on
			};

			string localFilePath = null;
			string folderReason;
			foreach (var country in countryDownloadOrder)
			{
				// determine state at last app exit
				this.AllCountryUpdateControl.Country = country;
				// The per-country record is picked again here from the record that
				// InitializeDownload prepared, which keeps FilePosition values from earlier runs.
				this._countryUpdateControl = this.AllCountryUpdateControl.GetCurrentCountryDepartmentsOrDefault();

				unzipArgs.UpdateControl = this._countryUpdateControl;
				var cbArgs = new CallbackArgs();

				paths.InstanceID = this._countryUpdateControl.InstanceID;
				paths.Country = this._countryUpdateControl.Country;
				paths.PlatformParent = null;

				// Download ALL departments in Queue
				Core.Data.XCMILUpdateDepartmentDoc dept;
				// When no department is active, the loop body is skipped and the country is marked
				// Complete below.
				if (this._countryUpdateControl.GetActiveDepartment(out dept)) // may be called more than once because
																		// return value false only has meaning when done
				{
					// One HTTP helper serves every department of this country.
					var httpUtils = _httpUtilFactory();
					// iterate each department in queue until done or abort
					bool moreToProcess;
					do
					{
						unzipArgs.ActiveDept = dept;
						paths.Department = dept.ID;
						string fileName;
						if (GetFileNameFromURL(dept.URL, out fileName))
						{
							cbArgs.Department = dept;
							cbArgs.DeptsStillQueued = this._countryUpdateControl.GetDownloadQueue().Count;
							cbArgs.TotalDepts = this._countryUpdateControl.UpdateCount;
							// Supplies the target folder through localFilePath; the zip is saved
							// there and unpacked in place.
							Core.Busi.XCMil.XCMilFolderManager.CreateNewDownloadLuceneIndexSearchFolder(paths, out localFilePath, out folderReason);
							try
							{
								// Download department zip file
								dept.FilePath = System.IO.Path.Combine(localFilePath, fileName);
								// Resumes from dept.FilePosition in steps of DOWNLOAD_STEP_SIZE.
								// The progress handler writes back FileLength and the next offset,
								// so a later run continues from the last saved position.
								var httpResult = httpUtils.GetFile(dept.URL, dept.FilePath, dept.FilePosition, dept.FileLength, DOWNLOAD_STEP_SIZE, WEB_REQUEST_TIMEOUT, MAX_RETRY_TIMEOUT, XCMilDownload_AbortCheckHandler, XCMilDownload_HttpProgressEventHandler, cbArgs);
								if ((httpResult == Core.Sys.HttpGetFileResult.HttpFailed) || (httpResult == Core.Sys.HttpGetFileResult.DownloadFailed))
								{
									result = UpdateResult.Failed;
									reason = RS.XCMIL_DOWNLOAD_FAILED;
									break; //do
								}
								else if (httpResult == Core.Sys.HttpGetFileResult.Aborted)
								{
									// Shutting down
									result = UpdateResult.Complete;
									// After an abort the result stays Complete, so this country is
									// marked Complete below and the loop goes on to the next
									// country in the order.
									this._countryUpdateControl.ResetState();  // to avoid resume after shutdown, destroy state here
									Core.Busi.XCMil.XCMilFolderManager.FinalizeNewDownloadLuceneIndexSearchFolder(paths, 1, out folderReason);
									break; // loop
								}

								// Moves the department to its unzip phase. Both throughput figures
								// are cleared so the unzip stage does not show stale download
								// speeds.
								dept.NextState();  // Completed -> Processing
								dept.UnzipPosition = 0;
								this.AllCountryUpdateControl.CurrentThroughput = 0.0;
								AllCountryUpdateControl.MaxThroughput = 0.0;
								this.SaveUpdateControlRecord();

								// Expand department zip file to local installation
								var unzipFile = new ZipArchive(new Xceed.FileSystem.DiskFile(dept.FilePath));
								// The archive is unpacked into the same folder that holds the
								// downloaded zip, with its progress reported through
								// ByteProgressionEventHandler.
								DiskFolder folder = new DiskFolder(localFilePath);

								var xceedEvents = new FileSystemEvents();
								xceedEvents.ByteProgression += new ByteProgressionEventHandler(ByteProgressionEventHandler);

								// unzipArgs arrives as the event's user data, which is how the
								// handler finds the active department and callbacks.
								unzipFile.CopyFilesTo(xceedEvents, unzipArgs, folder, true, true);
								xceedEvents.ByteProgression -= ByteProgressionEventHandler;
							}
							catch (Exception x)
							{
								// Any exception stops this country's department loop with Failed.
								// Disk-full IO errors and the two Xceed file-system exception
								// types turn the result into DiskFull.
								result = UpdateResult.Failed;

								var ioException = x as IOException;
								var xfsiException = x as FileSystemInternalException;
								var xfsioException = x as FileSystemIOException;

								if ((ExceptionHelpers.IsDiskFullException(ioException)) || (xfsiException != null) || (xfsioException != null))
								{
									reason = RS.XCMIL_APPLET_DISK_FULL_DOWNLOADING;
									result = UpdateResult.DiskFull; // Note: This setting will override and replace any other result
								}
								
								break; // loop
							}

							// Have zip file extracted. Now remove the downloaded zip file
							int attempts = 5;
							// Up to five attempts, with waits of 40, 80, 160, 320 and 640 ms after
							// each failure (1,240 ms at most). A file that still cannot be deleted
							// is left in place.
							int delay = 40;  // first retry after 40ms
							do
							{
								try
								{
									System.IO.File.Delete(dept.FilePath);
									attempts = 0;
								}
								catch (Exception)
								{
									Thread.Sleep(delay);
									delay += delay;  // each retry waits twice as long
									attempts--;
								}
							} while (attempts > 0);

							// Runs after each department that had a usable file name; a URL
							// without one skips both the download and this step.
							Core.Busi.XCMil.XCMilFolderManager.FinalizeNewDownloadLuceneIndexSearchFolder(paths, 1, out folderReason);
						}

						// The queue advances and the record is saved even when the URL gave no
						// file name, so such a department is passed over instead of blocking the
						// queue.
						moreToProcess = this._countryUpdateControl.MoveToNextDepartment(out dept);
						this.SaveUpdateControlRecord();

					} while (moreToProcess);

				}

				// A country that does not end Complete stops the outer loop, so later countries
				// keep their earlier state.
				if (result != UpdateResult.Complete)
				{
					this._countryUpdateControl.State = Core.Data.DepartmentsUpdateState.Failed;
					break; // outer loop
				}
				this._countryUpdateControl.State = Core.Data.DepartmentsUpdateState.Complete;
			}

			// A later DownloadLocalXCMIL call sees this overall state through GetStatus.
			this.AllCountryUpdateControl.State = (result == UpdateResult.Complete) ? Core.Data.DepartmentsUpdateState.Complete : Core.Data.DepartmentsUpdateState.Failed;
			this.SaveUpdateControlRecord();
			return result;
		}

		/// <summary>
		/// Passed as the Tag of GetFile and read back by the HTTP progress handler; the queue
		/// counts are taken once per department before its download starts.
		/// </summary>
		private class CallbackArgs
		{
			[NotNull]
			public Core.Data.XCMILUpdateDepartmentDoc Department;
			public int DeptsStillQueued;
			public int TotalDepts;
		}

		/// <summary>
		/// Passed as user data to CopyFilesTo and read by ByteProgressionEventHandler; DoDownload
		/// and DoImport each fill it.
		/// </summary>
		private class UnzipProgressUserArgs
		{
			public Core.Data.XCMILUpdateDepartmentDoc ActiveDept;
			public XCMilUpdateMgr.ActionCheckCallback PauseCheckCallback;
			public XCMilUpdateMgr.MonitorActiveCheckCallback MonitorActiveCheckCallback;
			public Core.Data.XCMILUpdateDepartmentsDoc UpdateControl;
		}

		/// <summary>
		/// Runs for each download step. It records the resume position, sleeps to apply the
		/// throttle, updates both throughput figures, saves the record, and then asks the caller's
		/// callback whether to continue.
		/// </summary>
		private Core.Sys.UpdateProgressAction XCMilDownload_HttpProgressEventHandler([NotNull] Core.Sys.HttpProgressEventArgs e)
		{
			var result = Core.Sys.UpdateProgressAction.Run;

			var cbArgs = (CallbackArgs)e.Tag;
			var curDept = cbArgs.Department;

			curDept.FileLength = e.FileLength;
			curDept.FilePosition = e.NextDownloadOffset;

			// Sets ElapsedMilliSeconds to 1 ms when it is zero, so the rates and the delay below
			// stay finite.
			if (e.ElapsedMilliSeconds == 0)
				e.ElapsedMilliSeconds = 1.0;  // divide-by-zero guard

			// The delay works out to Elapsed × throttle / 100. Example: throttle 25, 300,000 bytes
			// in 400 ms gives 75,000 throttled bytes and a 100 ms sleep. MaxThroughput is about
			// 732.4 KB/s and CurrentThroughput about 183.1 KB/s.
			double bytesReadThrottled = e.BytesRead * _downloadThrottle/100.0;
			double delay = e.ElapsedMilliSeconds - (e.BytesRead - bytesReadThrottled) * e.ElapsedMilliSeconds / e.BytesRead;
			AllCountryUpdateControl.MaxThroughput = e.BytesRead * 1000.0 / (e.ElapsedMilliSeconds * 1024);  // Bytes/KB
			AllCountryUpdateControl.CurrentThroughput = bytesReadThrottled * 1000.0 / (e.ElapsedMilliSeconds * 1024);  // Bytes/KB

			Thread.Sleep((int)delay);

			// Save increasingly accurate record of progress
			// Any crash would only cost a few seconds of time over to record of our increasing knowledge
			this.SaveUpdateControlRecord();

			if (_actionCheckCallback != null)
			{
				// The file percentage is 0 while the length is unknown. The department count
				// reported is the total minus the count still queued when this department began.
				double fileCompletion = (e.FileLength == 0) ? 0.0 : (double)e.NextDownloadOffset / e.FileLength;
				var departmentsStillQueued = cbArgs.DeptsStillQueued;
				var totalDepartments = cbArgs.TotalDepts;
				result = _actionCheckCallback(curDept.Name, (int)(fileCompletion * 100), totalDepartments - departmentsStillQueued, totalDepartments);
			}

			return result;
		}

		/// <summary>
		/// Returns true only when a callback exists and answers Abort. The -1 counts and empty name
		/// mark this as a plain abort probe, not a progress report.
		/// </summary>
		private bool XCMilDownload_AbortCheckHandler()
		{
			var result = false;
			if (_actionCheckCallback != null)
			{
				var resume = _actionCheckCallback(string.Empty, -1, -1, -1);
				result = resume == UpdateProgressAction.Abort;
			}

			return result;
		}
		
		/// <summary>
		/// Records unzip progress on the active department and saves the record at most once per
		/// whole percent of the archive size, and then only while the application is active or a
		/// file has just finished. It then reports the overall percentage to the pause callback.
		/// </summary>
		private void ByteProgressionEventHandler(object sender, ByteProgressionEventArgs e)
		{
			if (e != null)
			{
				var userData = e.UserData as UnzipProgressUserArgs;
				if (userData != null)
				{
					var curDept = userData.ActiveDept;
					var pauseCheckCallback = userData.PauseCheckCallback;
					var monitorActiveCheckCallback = userData.MonitorActiveCheckCallback;
					var theControl = userData.UpdateControl;

					// Without a monitor callback the application counts as inactive, so saves
					// happen only when a file reaches 100 percent.
					var isAppActive = false;
					if (monitorActiveCheckCallback != null)
					{
						isAppActive = monitorActiveCheckCallback();
					}

					if (curDept != null)
					{
						curDept.UnzipLength = e.AllFilesBytes.Total;
						curDept.UnzipPosition = e.AllFilesBytes.Processed;

						// To reduce the cost of these frequent writes we write the new value only
						// when the percentage completion changes. It changes less frequently than the file length or position;
						// Furthermore, it reduces the documents versions written which saves on SO quota usage.
						long currentWriteQuotient = curDept.UnzipLength / 100; // Equals one-percent of total unzip length
						// Example: an archive of 5,000,000 bytes gives 50,000 bytes per bucket. At
						// 1,230,000 bytes processed the bucket is 24, and a save is considered
						// only when the bucket number changes. Archives under 100 bytes give 0 and
						// are not tracked.
						if (currentWriteQuotient > 0)
						{
							long ourWriteQuotient = curDept.UnzipPosition / currentWriteQuotient;
							if (ourWriteQuotient != lastWriteQuotient)
							{
								lastWriteQuotient = ourWriteQuotient;

								if (isAppActive || e.CurrentFileBytes.Percent == 100)
								{
									this.SaveUpdateControlRecord();
								}
							}
							// Resetting at the end makes the first event of the next archive
							// always count as a change.
							if (curDept.UnzipLength == curDept.UnzipPosition)
							{
								lastWriteQuotient = -1;  // reset for next starting zip file...
							}
						}
					}

					// The count passed is the department queue length at this moment, paired with
					// the total update count.
					if ((pauseCheckCallback != null) && (theControl != null))
					{
						int currentCount = theControl.GetDownloadQueue().Count;
						int totalCount = theControl.UpdateCount;
						pauseCheckCallback(null, e.AllFilesBytes.Percent, currentCount, totalCount);
					}
				}
			}
		}

		/// <summary>
		/// The folder list is taken from milSearchDir's parent directory. The comparison is
		/// case-insensitive through ToLower. Errors other than a folder that is already gone
		/// propagate to the caller.
		/// </summary>
		private static void DeleteMILDirOlderPeers([NotNull] string milSearchDir)
		{
			// Deletes every folder beside milSearchDir whose path does not start with milSearchDir.

			// Ideally, we would rename the current (obsolete) folder path before loading new data and then
			// delete it after. However, all versions of Lucene as of 4.0 do not close indexes which have not
			// been accessed in a certain time period (during reads too). This leads to orphaned index files
			// which are not cleaned from filesystem. Moreover this becomes an issue as index files in use by
			// the Lucene lib are locked by OS and can not be deleted.

			var peerFolders = System.IO.Directory.GetDirectories(System.IO.Path.GetDirectoryName(milSearchDir));
			foreach (var peerPath in peerFolders)
			{
				// Delete folder if not the new data downloaded
				if (!peerPath.ToLower().StartsWith(milSearchDir.ToLower()))
				{
					// A folder that is already gone is ignored.
					try
					{
						System.IO.Directory.Delete(peerPath, true);
					}
					catch (System.IO.DirectoryNotFoundException) {}
				}
			}
		}

		/// <summary>
		/// Instance form that supplies the current options document to the static overload.
		/// </summary>
		private bool GetUIDepartments(Core.Data.DepartmentRequestType requestType, [NotNull] out Core.Data.XCMILUIDepartmentsDoc uiDepartments)
		{
			return GetUIDepartments(requestType, out uiDepartments, this.XCOptions);
		}

		// This static version is used by XssCache load to prepare previous downloads. It must not
		// assume initialization of SmartObjects.
		private static bool GetUIDepartments(Core.Data.DepartmentRequestType requestType, [NotNull] out Core.Data.XCMILUIDepartmentsDoc uiDepartments, Core.Data.XCOptionsDoc xcOptions)
		{
			// When the options' department list is already up to date it is returned as is, with
			// true. Otherwise it is synced from the server, and the fetch result is returned. On
			// failure uiDepartments still refers to the stale options list.
			var result = true;

			uiDepartments = xcOptions.LocalSearchDepartments;
			if (uiDepartments.IsUpToDate == false)
			{
				Core.Data.XCMILUIDepartmentsDoc xuiDepartments;
				var webReqFactory = _xcWebRequestFactory();
				result = webReqFactory.GetAllCountryDepartments(requestType, out xuiDepartments);
				if (result)
				{
					uiDepartments.SynchronizeCountries(xuiDepartments);
				}
			}

			return result;
		}

		/// <summary>
		/// Replaces any loaded record with a default one first, so the property is never null even
		/// when the store holds no entry.
		/// </summary>
		private void GetUpdateControlRecord()
		{
			this.AllCountryUpdateControl = new Core.Data.XCMILMultiCountryDepartmentsDoc(); // create a non-null default

			// We assume that all users are working with the same directory of MIL
			string keyX;
			Core.Sys.XactDoc instanceDataDoc;
			// The key is an empty string, so every caller reads and writes the same single shared
			// record.
			if ((_coreTables.InstanceData.Get(Core.Interface.ITables.InstanceDataType.XCMilUpdateControl, "", out keyX, out instanceDataDoc)) && (instanceDataDoc != null))
			{
				((Core.Sys.XactDoc)this.AllCountryUpdateControl).CloneReferenceFrom(instanceDataDoc);
			}
		}

		/// <summary>
		/// Writes the whole multi-country record each time, covering every country and the overall
		/// state.
		/// </summary>
		private bool SaveUpdateControlRecord()
		{
			// We assume that all users are working with the same directory of MIL
			return _coreTables.InstanceData.AddOrUpdate(null, InstanceDataType.XCMilUpdateControl, "", "", this.AllCountryUpdateControl);
		}

		private static bool GetFileNameFromURL([CanBeNull] string url, [NotNull] out string fileName)
		{
			bool result = false;
			fileName = "";
			if (string.IsNullOrEmpty(url) == false)
			{
				char[] separator = {System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar};
				int index = url.LastIndexOfAny(separator) + 1;
				if ((index != 0) && (index != url.Length))
				{
					fileName = url.Substring(index);
					result = true;
				}
			}

			return result;			
		}

		[NotNull]
		private static Core.Sys.IHttpUtils LocalHttpUtilFactory()
		{
			// Default HTTP helper used by the first constructor.
			return new Core.Sys.HttpUtils();
		}

		/// <summary>
		/// Default for the static web-request factory until the second constructor replaces it.
		/// </summary>
		[NotNull]
		private static Core.Data.IXCMilDownloadWebRequest LocalWebRequestFactory()
		{
			return new Core.Data.XCMilDownloadWebRequest();
		}

		// Import Implementation ------------------------------------------

		/// <param name="hdrPath">path to XC_MIL_DEPARTMENT.HDR file</param>
		private static UpdateResult OpenXCSmartObject([NotNull] string hdrPath, [CanBeNull] out XCMILSmartObject smartObject)
		{
			// FileNotFound when the HDR path does not exist. InvalidXCSmartObject when the
			// package's own exception type is thrown, and InvalidSmartObject for any other
			// exception.
			var result = XCMilUpdateMgr.UpdateResult.FileNotFound;
			smartObject = null;
			if (System.IO.File.Exists(hdrPath))
			{
				try
				{
					// Success is set before construction so that either catch block can overwrite
					// it.
					result = XCMilUpdateMgr.UpdateResult.Success;
					smartObject = new XCMILSmartObject(hdrPath);
				}
				catch (XCMILSmartObjectException)
				{
					result = XCMilUpdateMgr.UpdateResult.InvalidXCSmartObject;
				}
				catch (Exception)
				{
					result = XCMilUpdateMgr.UpdateResult.InvalidSmartObject;
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps only department folders that the department list marks with DoAction, plus the
		/// Hierarchy folder, and trims older peer folders of those kept. Other department folders
		/// are deleted, and folders that cannot be removed now are left for the next run.
		/// </summary>
		private static void CleanupOldUnusedMILIndexes(XCMilPaths xcMilPaths, string countrySearchPath, Core.Data.XCOptionsDoc xcOptions)
		{
			// At app startup (only) cleanup unused/unknown deps
			Core.Data.XCMILUIDepartmentsDoc xcSearchDepartments;
			// The list from GetUIDepartments is used even when the fetch fails, so long as it is
			// empty. In that case no country matches, and every folder except Hierarchy is
			// deleted.
			if ((GetUIDepartments(DepartmentRequestType.Downloadable, out xcSearchDepartments, xcOptions)) || (xcSearchDepartments.Count == 0))
			{
				var country = xcSearchDepartments.GetCountryDepartments(xcMilPaths.Country);
				
				var updSearchDepartments = System.IO.Directory.GetDirectories(countrySearchPath);
				string luceneSearchPath = null;
				foreach (var deptFolder in updSearchDepartments)
				{
					// Folder names are lowercased before being compared with dept.ID, so only IDs
					// stored in lowercase can match.
					var deptID = System.IO.Path.GetFileName(deptFolder).ToLower();
					
					var doAction = false;
					if (deptID != "Hierarchy".ToLower())
					{
						if (country != null)
						{
							foreach (Core.Data.XCMILDepartmentDoc dept in country)
							{
								if (dept.ID == deptID)
								{
									doAction = dept.DoAction; // found
									break;
								}
							}
						}
					}
					else
					{
						doAction = true; // always keep it during cleanup
					}

					if (doAction)
					{
						// Always clean up other versions of this department if it is in use (count > 1)
						xcMilPaths.Department = deptID;
						// Points the paths object at this department and prunes every sibling
						// folder whose path does not start with the current search path.
						if (xcMilPaths.GetLuceneIndexSearchPath(out luceneSearchPath))
						{
							DeleteMILDirOlderPeers(luceneSearchPath);
						}
					}
					else
					{
						// Try clean up next time...
						try
						{
							// IO failures are ignored because an open index can hold its files
							// locked; the folder is tried again at the next cleanup.
							System.IO.Directory.Delete(deptFolder, true);
						}
						catch (System.IO.DirectoryNotFoundException) { }
						catch (System.IO.IOException                ) { } // DO NOT DELETE Department subfolders now -- they may be in use
					}
				}
			}
		}

		/// <summary>
		/// For each department folder, a subfolder followed directly in the listing by one with the
		/// .downloadtmp extension is replaced by that temporary folder. Example: with X followed by
		/// X.downloadtmp, X is deleted and X.downloadtmp is moved to X's path.
		/// </summary>
		private static void RenameTempDownloadFolders(XCMilPaths xcMilPaths, string countrySearchPath)
		{
			// Find and rename Department folders ending with .downloadtmp back to original name
			var updSearchDepartments = System.IO.Directory.GetDirectories(countrySearchPath);
			foreach (var deptFolder in updSearchDepartments)
			{
				// The full folder path is assigned to Department as it is;
				// LuceneIndexDepartmentSearchPath is then read from it.
				xcMilPaths.Department = deptFolder;
				var updDepartmentFolders = System.IO.Directory.GetDirectories(xcMilPaths.LuceneIndexDepartmentSearchPath);
				for (int i=0; i<updDepartmentFolders.Length; i++)
				{
					var delPath = updDepartmentFolders[i];
					var renPath = (i < updDepartmentFolders.Length - 1) ? updDepartmentFolders[i + 1] : string.Empty;
					// The last entry pairs with an empty path, which never has the temporary
					// extension, so it is never renamed.
					var isTemp = System.IO.Path.GetExtension(renPath) == ".downloadtmp";
					if (isTemp && (string.IsNullOrEmpty(delPath) == false) && (string.IsNullOrEmpty(renPath) == false))
					{
						try
						{
							System.IO.Directory.Delete(delPath, true);
							System.IO.Directory.Move(renPath, delPath);
						}
						catch (System.IO.IOException) { }
						// Skips the temporary folder just handled, so it is not examined again as
						// the first member of a new pair.
						i++;
					}
				}
			}
		}

		/// <summary>
		/// Opens the package, checks that its country is among the selected download countries and
		/// has a server department entry, and syncs the per-country record from the package. On
		/// success it prepares the departments for import and saves the overall state Importing.
		/// </summary>
		private UpdateResult InitializeImport([NotNull] string milImportPath, out string reason)
		{
			reason = RS.XC_SMART_OBJECT_NOT_FOUND;
			var result = UpdateResult.FileNotFound;

			// clear state from previous attempts
			_milImportSmartObject = null;

			if (string.IsNullOrEmpty(milImportPath) == false)
			{
				// A path ending in .HDR, in any case, is used directly; any other path is treated
				// as a folder that contains XC_MIL_DEPARTMENT.HDR.
				var basePath = System.IO.Path.GetExtension(milImportPath);
				var hdrFilePath = (basePath != null) && (basePath.ToUpper() == ".HDR")
					? milImportPath
					: System.IO.Path.Combine(milImportPath, "XC_MIL_DEPARTMENT.HDR");
				XCMILSmartObject smartObject;
				// Any outcome other than Success, including the two invalid-package results,
				// leaves this method returning FileNotFound with the not-found reason.
				UpdateResult import1 = OpenXCSmartObject(hdrFilePath, out smartObject);
				if (import1 == UpdateResult.Success)
				{
					var country = smartObject.Country;
					var availableCountries = this.XCOptions.DownloadCountries;
					foreach (var availableCountry in availableCountries)
					{
						if (country == availableCountry)
						{
							// SmartObject country matches; look for country department doc
							Core.Data.XCMILUIDepartmentsDoc countryDepartments;
							// As in the cleanup code, a failed fetch is still accepted when the
							// returned list is empty, and the country lookup that follows then
							// returns null.
							if (this.GetUIDepartments(Core.Data.DepartmentRequestType.Downloadable, out countryDepartments) || (countryDepartments.Count == 0))
							{
								var xccd = countryDepartments.GetCountryDepartments(country);
								if (xccd != null)
								{
									this._milImportSmartObject = smartObject;
									this.AllCountryUpdateControl.Country = country;
									this._countryUpdateControl = this.AllCountryUpdateControl.GetCurrentCountryDepartmentsOrDefault();
									// Syncs from the package's own department document, not from
									// the server list used by downloads.
									this._countryUpdateControl.Synchronize(this._milImportSmartObject.DepartmentsDoc);
									this._countryUpdateControl.PrepareForImport(xccd);
									this.AllCountryUpdateControl.State = Core.Data.DepartmentsUpdateState.Importing;
									this.SaveUpdateControlRecord();

									reason = String.Empty;
									return UpdateResult.Success;
								}
							}
						}
					}
					// Found hdrFile, but couldn't match department country to user's downloadCountry collection
					reason = RS.XCMIL_SMART_OBJECT_COUNTRY_MISMATCH;
					// Also reached when the country is selected but the department list has no
					// entry for it.
					result = UpdateResult.CountryMismatch;
				}
			}
			return result;
		}

		/// <summary>
		/// Unpacks each queued department archive from the opened package into a new search folder,
		/// saving the record after every department. A disk-full error stops with DiskFull, and any
		/// other exception is rethrown. With no active department it returns Failed with the
		/// department-list reason.
		/// </summary>
		private UpdateResult DoImport([CanBeNull] ActionCheckCallback pauseCheckCallback, [CanBeNull] MonitorActiveCheckCallback monitorActivecheckCallback, out string reason)
		{
			Debug.Assert(this._milImportSmartObject != null);
			var xcMilPaths = new XCMilPaths(_basePath);
			xcMilPaths.InstanceID = this._milImportSmartObject.InstanceID;
			xcMilPaths.Country = this._milImportSmartObject.Country;
			xcMilPaths.PlatformParent = null;

			Core.Data.XCMILUpdateDepartmentDoc dept;
			// UpdateControl is fixed here because an import covers only the single country chosen
			// in InitializeImport.
			var unzipArgs = new UnzipProgressUserArgs { ActiveDept = null, PauseCheckCallback = pauseCheckCallback, MonitorActiveCheckCallback = monitorActivecheckCallback, UpdateControl = this._countryUpdateControl };
			var result = UpdateResult.Failed;
			reason = RS.XCMIL_DOWNLOAD_DEPARTMENT_LIST_FAILURE;
			string localFilePath = null;
			string folderReason;

			if (this._countryUpdateControl.GetActiveDepartment(out dept))
			{
				result = UpdateResult.Complete;
				bool moreToProcess;
				do
				{
					unzipArgs.ActiveDept = dept;
					xcMilPaths.Department = dept.ID;

					// Can't report pre-packaged department MIL progress, so just set it to 100%
					dept.FilePosition = dept.FileLength;
					// The file position is set to the full length first, so the record shows the
					// copy step as finished before unzipping starts.
					dept.NextState();  // Complete -> Processing
					dept.UnzipPosition = 0;
					Core.Busi.XCMil.XCMilFolderManager.CreateNewDownloadLuceneIndexSearchFolder(xcMilPaths, out localFilePath, out folderReason);
					this.AllCountryUpdateControl.CurrentThroughput = 0.0;
					this.AllCountryUpdateControl.MaxThroughput = 0.0;
					this.SaveUpdateControlRecord();

					// When the package has no archive for this department, unzipping is skipped,
					// but the folder is still finalized and the queue still moves on.
					var departmentZipFile = _milImportSmartObject.GetPathForDepartment(dept.ID);
					if (departmentZipFile != null)
					{
						try
						{
							var unzipFile = new ZipArchive(new DiskFile(departmentZipFile));

							var folder = new DiskFolder(localFilePath);

							var xceedEvents = new FileSystemEvents();
							xceedEvents.ByteProgression += new ByteProgressionEventHandler(ByteProgressionEventHandler);

							unzipFile.CopyFilesTo(xceedEvents, unzipArgs, folder, true, true);
							xceedEvents.ByteProgression -= ByteProgressionEventHandler;
						}
						catch (Exception x)
						{
							// Disk-full IO errors and the two Xceed file-system exception types
							// become DiskFull and end the loop. Every other exception propagates
							// out of DoImport before the state below is written.
							if (((x is IOException) && (ExceptionHelpers.IsDiskFullException((IOException)x))) || ((x is FileSystemInternalException) || (x is FileSystemIOException)))
							{
								reason = RS.XCMIL_APPLET_OUT_OF_DISK_SPACE;
								result = UpdateResult.DiskFull;
								break;
							}
							else
								throw;
						}
					}

					Core.Busi.XCMil.XCMilFolderManager.FinalizeNewDownloadLuceneIndexSearchFolder(xcMilPaths, 1, out folderReason);

					// The queue advances and the record is saved after each department, so an
					// interrupted import can see how far it got.
					moreToProcess = this._countryUpdateControl.MoveToNextDepartment(out dept);
					this.SaveUpdateControlRecord();

				} while (moreToProcess);

				this._countryUpdateControl.State = (result == UpdateResult.Complete) ? Core.Data.DepartmentsUpdateState.Complete : Core.Data.DepartmentsUpdateState.Failed;
			}

			// The overall state depends only on result, so an empty queue, which leaves result at
			// Failed, also records the overall state as Failed.
			this.AllCountryUpdateControl.State = (result == UpdateResult.Complete) ? Core.Data.DepartmentsUpdateState.Complete : Core.Data.DepartmentsUpdateState.Failed;
			this.SaveUpdateControlRecord();
			return result;
		}
		#endregion
	}

	// ==================================================================
}
