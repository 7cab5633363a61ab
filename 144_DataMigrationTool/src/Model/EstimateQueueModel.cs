/*
 * Keeps a persisted, lock-guarded queue of project GUIDs, each paired with a migration
 * destination, and works through it on a background task. Migration and Upload items are uploaded
 * one at a time, while archive items are handed off to pool threads. Constructing the singleton
 * reloads the queue file through AddToQueue, and that call also starts processing. Each processed
 * item goes through the same completion path: the counters in the shared totals are updated, the
 * estimate is deleted from the 28 tables, and the item is dequeued. When the queue runs dry, the
 * finished file is written and completion is signalled once user data has also finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using DataMigrationTool.Data;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Xm8Operations;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;

namespace DataMigrationTool.Model
{
    // This model holds and manages the queue of estimates to process.
    public class EstimateQueueModel
    {
        /// <summary>
        /// Splits the GUID from the integer destination on each line of the queue file.
        /// </summary>
        private const char Separator = '|';
        /// <summary>
        /// Static flag that stops a second ProcessQueue task from being started. It is set before
        /// the task starts and cleared when the processing loop exits.
        /// </summary>
        private static bool _estimateQueueRunning;
        /// <summary>
        /// Keycode cached on first successful read. It is reused for every later upload and never
        /// reloaded.
        /// </summary>
        private static string _keycode;
        private const int NoInternetWait = 10000; // 10 Seconds
        /// <summary>
        /// GUIDs whose archive has been started but has not finished. This stops the same project
        /// from being archived on two threads at once.
        /// </summary>
        private readonly HashSet<string> _projectsBeingArchived = new HashSet<string>();
        /// <summary>
        /// Invoked with the GUID after an item is actually removed from the queue. It is not
        /// invoked when the GUID was not queued.
        /// </summary>
        public Action<string> ProjectRemoved;
        private string _clientId;
        private List<string> _profiles;
        /// <summary>
        /// GUIDs mapped to attachment files that are not yet in XSS. The map is refreshed at the
        /// start of every ProcessQueue run.
        /// </summary>
        private Dictionary<string, List<FileInfo>> _projectsWithXssNotUploaded = new Dictionary<string, List<FileInfo>>();
        private string _signatureBase;

        /// <summary>
        /// Processing order is list order. Every read and write takes QueueAccessLock, and the
        /// tuples are replaced rather than edited.
        /// </summary>
        private List<Tuple<string, MigrationDestination>> EstimateQueue { get; }

        private MigrationTotals Totals => MainModel.Instance.Totals;

        //This is a singleton class
        private static EstimateQueueModel _instance;

        /// <summary>
        /// Called only from Instance, which holds the creation lock. The queue list must exist
        /// before loading, because the load path goes through AddToQueue.
        /// </summary>
        private EstimateQueueModel()
        {
            EstimateQueue = new List<Tuple<string, MigrationDestination>>();
            // MigrationComplete is passed as a callback, so completion can also be triggered from
            // the user data side. It still only proceeds once both finished flags are set.
            UserDataModel.BackupUserData(Xm8State28, Xm8State29, MigrationComplete);

            // During uninstall, every stored item is re-queued as ArchiveUninstall, whatever
            // destination the file holds.
            if (App.IsUninstall)
            {
                LoadFromEstimateQueueFile(AddToQueueForUninstall);
            }
            else
            {
                LoadFromQueueFile();
            }
        }

        public static EstimateQueueModel Instance
        {
            get
            {
                lock (MigLock.EstimateQueueModelInstanceCreationLock)
                {
                    // Lazy creation inside the lock, so concurrent first callers share one
                    // instance.
                    return _instance ?? (_instance = new EstimateQueueModel());
                }
            }
        }

        private IXm8State Xm8State28 => MainModel.Instance.Xm8State28;
        private IXm8State Xm8State29 => MainModel.Instance.Xm8State29;

        /// <summary>
        /// Returns false for a null or empty GUID, or for a GUID already queued, so each GUID
        /// appears at most once. Loading from the file passes updateFile false, so the file is not
        /// rewritten while it is being read.
        /// </summary>
        public bool AddToQueue(string projectGuid, MigrationDestination destination, bool updateFile = true)
        {
            lock (MigLock.QueueAccessLock)
            {
                var isProjectInQueue = IsProjectInQueue(projectGuid);
                if (isProjectInQueue || string.IsNullOrEmpty(projectGuid))
                {
                    return false;
                }

                EstimateQueue.Add(new Tuple<string, MigrationDestination>(projectGuid, destination));
                if (updateFile)
                {
                    SaveQueueToFile();
                }

                // Called on every successful add, so an item queued after the processor has
                // stopped starts a new run.
                StartQueueIfNotAlreadyStarted();

                return true;
            }
        }

        /// <summary>
        /// Removes only the first match, then persists the queue and raises ProjectRemoved. An
        /// unknown GUID is a silent no-op.
        /// </summary>
        public void RemoveFromQueue(string currentProjectGuid)
        {
            lock (MigLock.QueueAccessLock)
            {
                for (var i = 0; i < EstimateQueue.Count; i++)
                {
                    if (EstimateQueue[i].Item1 == currentProjectGuid)
                    {
                        EstimateQueue.RemoveAt(i);
                        SaveQueueToFile();
                        ProjectRemoved.RunAction(currentProjectGuid);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one line per item, for example "guid|N", where N is the integer value of the
        /// destination. LoadFromEstimateQueueFile parses exactly this format.
        /// </summary>
        private string BuildStringFromEstimateQueue()
        {
            lock (MigLock.QueueAccessLock)
            {
                var queueString = new StringBuilder();
                foreach (var estimate in EstimateQueue)
                {
                    queueString.AppendLine($"{estimate.Item1}{Separator}{(int) estimate.Item2}");
                }

                return queueString.ToString();
            }
        }

        public bool IsProjectInQueue(string projectGuid)
        {
            lock (MigLock.QueueAccessLock)
            {
                // Plain string equality on the GUID, so differences in case count as different
                // projects.
                return EstimateQueue.Any(queueItem => queueItem.Item1 == projectGuid);
            }
        }

        private int NumItemsInEstimateQueue()
        {
            lock (MigLock.QueueAccessLock)
            {
                return EstimateQueue.Count;
            }
        }

        /// <summary>
        /// Passing null returns the head of the queue. Otherwise it returns the item after the one
        /// whose GUID matches previousItem.
        /// </summary>
        private Tuple<string, MigrationDestination> GetNextItemInEstimateQueue(Tuple<string, MigrationDestination> previousItem)
        {
            lock (MigLock.QueueAccessLock)
            {
                if (EstimateQueue.Count > 0)
                {
                    if (previousItem == null)
                    {
                        return EstimateQueue[0];
                    }

                    for (var i = 0; i < EstimateQueue.Count; i++)
                    {
                        // When the previous item was the last one, or has already been removed, no
                        // match advances and null is returned. The caller treats null as the end
                        // of the walk.
                        if (EstimateQueue[i].Item1 == previousItem.Item1 && EstimateQueue.Count > (i + 1))
                        {
                            return EstimateQueue[i + 1];
                        }
                    }
                }

                // Also reached when the queue is empty.
                return null;
            }
        }

        /// <summary>
        /// Callers get a snapshot, so later queue changes do not show up in the returned list.
        /// </summary>
        public List<Tuple<string, MigrationDestination>> GetListOfItemsInEstimateQueue()
        {
            lock (MigLock.QueueAccessLock)
            {
                // Copy the list to ensure it's not edited during an iteration or binding.
                return EstimateQueue.ToList();
            }
        }

        /// <summary>
        /// Each match is moved to index 1, and index 0 is never touched. Later GUIDs in the input
        /// end up ahead of earlier ones. Example: with queue A,B,C,D, prioritizing [C,D] gives
        /// A,C,B,D and then A,D,C,B.
        /// </summary>
        public void PrioritizeProjects(IEnumerable<string> guidsToPrioritize)
        {
            lock (MigLock.QueueAccessLock)
            {
                foreach (var guid in guidsToPrioritize)
                {
                    // Starts at index 2, because items at index 0 or 1 are left where they are.
                    for (var i = 2; i < EstimateQueue.Count; i++)
                    {
                        if (EstimateQueue[i].Item1 == guid)
                        {
                            var itemToMove = EstimateQueue[i];
                            EstimateQueue.RemoveAt(i);
                            EstimateQueue.Insert(1, itemToMove);
                            SaveQueueToFile();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tuples are immutable, so the item is replaced at the same index to keep its place in the
        /// queue. Totals, the queue file and the table row are updated only when the change is not
        /// ignored.
        /// </summary>
        private void ChangeDestinationForQueueItem(string guid, MigrationDestination newDestination)
        {
            lock (MigLock.QueueAccessLock)
            {
                for (var i = 0; i < EstimateQueue.Count; i++)
                {
                    var currentItem = EstimateQueue[i];
                    if (currentItem.Item1 != guid)
                    {
                        continue;
                    }

                    // Not all changing of destinations should happen
                    if (ShouldIgnoreAttemptedChange(newDestination, currentItem.Item2))
                    {
                        return;
                    }

                    // Runs before the tuple is replaced, so it still sees the old destination.
                    UpdateTotals(newDestination, currentItem.Item2);
                    var updated = new Tuple<string, MigrationDestination>(currentItem.Item1, newDestination);
                    EstimateQueue.RemoveAt(i);
                    EstimateQueue.Insert(i, updated);
                    SaveQueueToFile();
                    AllEstimateTableProjectsModel.Instance.UpdateMigrationRowDestination(guid, newDestination);
                    return;
                }
            }
        }

        /// <summary>
        /// Decides which destination changes are dropped. EstimateNotFound is always applied,
        /// ArchiveUninstall is never changed, and ArchiveProfile or ArchiveError keep their
        /// destination instead of becoming ArchiveUser.
        /// </summary>
        private static bool ShouldIgnoreAttemptedChange(MigrationDestination newDestination, MigrationDestination oldDestination)
        {
            if (newDestination == MigrationDestination.EstimateNotFound)
            {
                return false;
            }

            if (oldDestination == MigrationDestination.ArchiveUninstall)
            {
                return true;
            }

            if (oldDestination == MigrationDestination.ArchiveProfile
                && newDestination == MigrationDestination.ArchiveUser)
            {
                return true;
            }

            if (oldDestination == MigrationDestination.ArchiveError
                && newDestination == MigrationDestination.ArchiveUser)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves one project between the pending counters. Only the transitions Migration→archive,
        /// Upload→archive and Migration→Upload change the counters; any other pair leaves them as
        /// they are.
        /// </summary>
        private void UpdateTotals(MigrationDestination newDestination, MigrationDestination oldDestination)
        {
            // A missing estimate takes the project out of whichever pending total its old
            // destination belonged to.
            if (newDestination == MigrationDestination.EstimateNotFound)
            {
                RemoveProjectTotalDueToError(oldDestination);
                return;
            }

            if (oldDestination == MigrationDestination.Migration && IsArchiveDestination(newDestination))
            {
                lock (MigLock.UpdateTotalsAccessLock)
                {
                    Totals.ArchiveMigratingProjects(1);
                }
            }
            else if (oldDestination == MigrationDestination.Upload && IsArchiveDestination(newDestination))
            {
                lock (MigLock.UpdateTotalsAccessLock)
                {
                    Totals.ArchiveUploadingProjects(1);
                }
            }
            else if (oldDestination == MigrationDestination.Migration && newDestination == MigrationDestination.Upload)
            {
                lock (MigLock.UpdateTotalsAccessLock)
                {
                    Totals.UploadMigratingProjects(1);
                }
            }
        }

        /// <summary>
        /// Every archive destination shares a single error counter. An unknown enum value throws.
        /// </summary>
        private void RemoveProjectTotalDueToError(MigrationDestination oldDestination)
        {
            lock (MigLock.UpdateTotalsAccessLock)
            {
                switch (oldDestination)
                {
                    case MigrationDestination.Migration:
                        Totals.ErrorLoadingMigratingProject();
                        break;
                    case MigrationDestination.Upload:
                        Totals.ErrorLoadingUploadingProject();
                        break;
                    case MigrationDestination.ArchiveProfile:
                    case MigrationDestination.ArchiveUser:
                    case MigrationDestination.ArchiveError:
                    case MigrationDestination.ArchiveUninstall:
                        Totals.ErrorLoadingArchivingProject();
                        break;
                    case MigrationDestination.EstimateNotFound:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(oldDestination), oldDestination, null);
                }
            }
        }

        /// <summary>
        /// Starts ProcessQueue on a task-pool thread, unless a run is already flagged.
        /// </summary>
        public void StartQueueIfNotAlreadyStarted()
        {
            if (!_estimateQueueRunning)
            {
                _estimateQueueRunning = true;
                Task.Factory.StartNew(ProcessQueue);
            }
        }

        /// <summary>
        /// Deletes the file and then rewrites the whole queue. The string is built under the queue
        /// lock, but the file write happens outside it.
        /// </summary>
        private void SaveQueueToFile()
        {
            var queueString = BuildStringFromEstimateQueue();
            SysFile.SafeDeleteFile(MigFile.EstimateQueueFilePath);
            File.WriteAllText(MigFile.EstimateQueueFilePath, queueString);
        }

        private void LoadFromQueueFile()
        {
            LoadFromEstimateQueueFile(AddToQueue);
        }

        /// <summary>
        /// Does nothing if the file is missing. Lines that do not split into exactly two parts, or
        /// whose second part is not an integer, are skipped. The integer is cast to the enum
        /// without a range check.
        /// </summary>
        private void LoadFromEstimateQueueFile(Func<string, MigrationDestination, bool, bool> addAction)
        {
            if (!File.Exists(MigFile.EstimateQueueFilePath))
            {
                return;
            }

            var linesFromQueueFile = File.ReadAllLines(MigFile.EstimateQueueFilePath);
            foreach (var lineFromQueueFile in linesFromQueueFile)
            {
                var parts = lineFromQueueFile.Split(Separator);
                if (parts.Length == 2 && int.TryParse(parts[1], out int destination))
                {
                    // The false argument stops each add from rewriting the file that is being
                    // read.
                    addAction(parts[0], (MigrationDestination) destination, false);
                }
            }
        }

        /// <summary>
        /// Matches the delegate shape of AddToQueue, but ignores both the destination and
        /// updateFile. Items are always added as ArchiveUninstall, without saving.
        /// </summary>
        private bool AddToQueueForUninstall(string projectGuid, MigrationDestination destination, bool updateFile = false)
        {
            return AddToQueue(projectGuid, MigrationDestination.ArchiveUninstall, false);
        }

        /// <summary>
        /// Loops while items remain and this process holds the exclusive right to migrate. Each
        /// pass hands off archive items and uploads the first non-archive item. A failed upload
        /// leaves its item queued for the next pass.
        /// </summary>
        private async void ProcessQueue()
        {
            // Refreshed on each run, so UploadProject sees the current set of projects whose
            // attachments still need uploading.
            _projectsWithXssNotUploaded = XssHelper.GetProjectsWithAttachmentsNotInXss();
            Thread.Sleep(3000);

            while (NumItemsInEstimateQueue() != 0 && App.HaveExclusiveRightToMigrate())
            {
                Tuple<string, MigrationDestination> nextQueueItem = null;
                bool destinationIsArchive;
                // Walks the queue from the head. Each archive item is started on its own thread,
                // and the walk continues until it reaches a non-archive item or the end of the
                // queue. Items already being archived are skipped inside
                // ArchiveProjectsImmediately.
                do
                {
                    nextQueueItem = GetNextItemInEstimateQueue(nextQueueItem);
                    destinationIsArchive = nextQueueItem != null && IsArchiveDestination(nextQueueItem.Item2);
                    if (nextQueueItem != null && destinationIsArchive)
                    {
                        ArchiveProjectsImmediately(new List<string> {nextQueueItem.Item1});
                    }
                } while (nextQueueItem != null && destinationIsArchive);

                // Null means every remaining item is an archive item. The outer loop then repeats
                // until those archive tasks have dequeued their items.
                if (nextQueueItem != null)
                {
                    var currentProjectGuid = nextQueueItem.Item1;

                    var currentMigrationRow = AllEstimateTableProjectsModel.Instance.GetMigrationRow(currentProjectGuid);
                    if (currentMigrationRow != null)
                    {
                        // Only Migration and Upload items are sent here; a failed upload leaves
                        // the item queued, and UploadProject may have already changed its
                        // destination to an archive one, so the next pass picks it up for
                        // archiving. An item with any other destination is dropped.
                        if (nextQueueItem.Item2 == MigrationDestination.Migration ||
                            nextQueueItem.Item2 == MigrationDestination.Upload)
                        {
                            if (await UploadProject(currentMigrationRow, nextQueueItem.Item2))
                            {
                                SingleProjectUploadOrArchiveComplete(currentMigrationRow);
                            }
                        }
                        else
                        {
                            RemoveFromQueue(currentProjectGuid);
                        }
                    }
                    else
                    {
                        RemoveFromQueue(currentProjectGuid);
                    }
                }
            }

            // Cleared before the final check, so an add after this point starts a new run.
            _estimateQueueRunning = false;

            if (NumItemsInEstimateQueue() == 0)
            {
                FinishProjectsMigration();
            }
        }

        /// <summary>
        /// Writes the finished file and fixes up the totals only the first time project data
        /// finishes. MigrationComplete is tried either way.
        /// </summary>
        private void FinishProjectsMigration()
        {
            if (!App.HasProjectDataFinished)
            {
                MakeSureTotalsAreComplete();
                File.Create(Ixrerio.MP.Proj.Data.MigFile.FinishedFilePath);
            }

            MigrationComplete();
        }

        /// <summary>
        /// Reachable from both the project queue and the user data backup. Whichever one finishes
        /// last passes both checks and signals completion.
        /// </summary>
        private void MigrationComplete()
        {
            if (!App.HasUserDataFinished || !App.HasProjectDataFinished) 
            {
                return;
            }

            CommunicationHelper.MigrationHasCompleted();
            App.ShutDownMigrationIfNotVisible();
        }

        /// <summary>
        /// Shared end of both the upload path and the archive path. The outer lock serializes
        /// completions, and the DB lock guards the data path switch that comes before the delete.
        /// </summary>
        private void SingleProjectUploadOrArchiveComplete(MigrationRow currentMigrationRow)
        {
            lock (MigLock.MigrateOrArchiveCompleteLock)
            {
                HistoryModel.RowUploaded(currentMigrationRow);
                lock (MigLock.DbAccessLock)
                {
                    // The delete targets the 28 tables, so the data path must point there first.
                    DbConnect.SetDataPathTo28();
                    Xm8State28.Xm8Tables.Estimate.Delete(currentMigrationRow.ProfileCode, currentMigrationRow.ProjectCode);
                }

                // Removed from the project table before it is dequeued. ProjectRemoved therefore
                // fires after the row is gone.
                AllEstimateTableProjectsModel.Instance.RemoveProject(currentMigrationRow.Guid);
                RemoveFromQueue(currentMigrationRow.Guid);
            }
        }

        /// <summary>
        /// The four archive destinations. Items with these destinations are archived locally
        /// instead of being uploaded.
        /// </summary>
        private bool IsArchiveDestination(MigrationDestination destination)
        {
            return destination == MigrationDestination.ArchiveError ||
                   destination == MigrationDestination.ArchiveProfile ||
                   destination == MigrationDestination.ArchiveUninstall ||
                   destination == MigrationDestination.ArchiveUser;
        }

        /// <summary>
        /// Counts one finished project. ArchiveError, ArchiveUninstall and EstimateNotFound add
        /// nothing to the finished totals.
        /// </summary>
        private void UpdateTotals(MigrationDestination destination)
        {
            lock (MigLock.UpdateTotalsAccessLock)
            {
                switch (destination)
                {
                    case MigrationDestination.Migration:
                        Totals.ProjectMigrated();
                        return;
                    case MigrationDestination.Upload:
                        Totals.ProjectUploaded();
                        return;
                    case MigrationDestination.ArchiveProfile:
                    case MigrationDestination.ArchiveUser:
                        Totals.ProjectArchived();
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the list on the first call and returns the cached list afterwards. Codes are
        /// deduplicated in table order, and later calls ignore the xm8State argument.
        /// </summary>
        private List<string> GetProfiles(IXm8State xm8State)
        {
            if (_profiles == null)
            {
                _profiles = new List<string>();
                xm8State.CoreTables.Profile.GetRecs(Core.Data.ApplicationEnum.Core, false, out var profilesTable);
                profilesTable.ForEach(item =>
                {
                    if (!_profiles.Contains(item.Code))
                    {
                        _profiles.Add(item.Code);
                    }
                });
            }

            return _profiles;
        }

        /// <summary>
        /// Returns true when the item is finished and should be completed and dequeued. Returns
        /// false to leave it queued, possibly with its destination changed to an archive one.
        /// </summary>
        private async Task<bool> UploadProject(MigrationRow currentMigrationRow, MigrationDestination destination)
        {
            bool returnResult = false;
            try
            {
                SyncButtonPresenter.Instance.StartSyncing(SyncSource.Projects);
                var x = new Xm8EstimateOperations(Xm8State28);
                currentMigrationRow.IsIndeterminate = true;
                currentMigrationRow.IsSyncing = true;

                byte[] bytes;
                lock (MigLock.DbAccessLock)
                {
                    try
                    {
                        DbConnect.SetDataPathTo28();
                        // Reads the raw estimate bytes from the 28 tables while the DB lock pins
                        // the data path.
                        bytes = x.LoadEstBytesFromTable(new EstimatePrimaryKey(Xm8State28.Instance, currentMigrationRow.ProfileCode, currentMigrationRow.ProjectCode));

                        // Only for projects with attachments that are not yet in XSS, and only
                        // once per row, because XssFinished is set afterwards even when the wait
                        // times out.
                        if (!currentMigrationRow.XssFinished && _projectsWithXssNotUploaded.ContainsKey(currentMigrationRow.Guid))
                        {
                            var estData = new EstData(Xm8State28);
                            if (estData.EstimateDoc.Load(bytes, true))
                            {
                                estData.InitXSSCache(out _, true);
                            }

                            // The callback runs on a pool thread once the cache's uploads are done.
                            var uploaded = new ManualResetEventSlim();
                            estData.WaitForXSSUploads(uploaded.Set);
                            // On timeout, the attachments that failed are archived instead of
                            // waiting any longer.
                            if (!uploaded.Wait(XssHelper.GetTimeout(currentMigrationRow)))
                            {
                                XssHelper.ArchiveFailedXssAttachments(estData.EstimateDoc);
                            }
                            currentMigrationRow.XssFinished = true;
                        }
                    }
                    catch (Exception loadException)
                    {
                        Log.WriteLog(LogLevel.Warning, loadException.Message);
                        // A failed load turns into EstimateNotFound, which removes the project
                        // from the pending totals. Returning true sends it through completion, so
                        // its 28 estimate row is deleted and it is dequeued.
                        ChangeDestinationForQueueItem(currentMigrationRow.Guid, MigrationDestination.EstimateNotFound);
                        return true;
                    }
                }

                // Read under the DB lock because it goes through the 28 database. An empty keycode
                // returns false, so the item stays queued and is tried again on the next pass.
                if (_keycode == null)
                {
                    lock (MigLock.DbAccessLock)
                    {
                        string currentKeycode = Ixrerio.MP.Proj.Data.DbAccess28.Get28Keycode(DbConnect.Xm8State28);
                        if (currentKeycode.IsNullOrEmpty())
                        {
                            return false;
                        }

                        _keycode = currentKeycode;
                    }
                }

                // Fetched once and then cached. If the response is null, the fields stay empty and
                // the check below raises NoInternet.
                if (_clientId.IsNullOrEmpty() || _signatureBase.IsNullOrEmpty())
                {
                    // A local copy is captured by the lambda instead of the static field.
                    var keycode = _keycode;
                    var response = await NetworkApi.Resolve<IUserApi>().Execute(api => api.GetClientIdAndSignature(keycode, App.DeviceId));
                    if (response != null)
                    {
                        _clientId = response.ClientId;
                        _signatureBase = response.Signature;
                    }
                }

                if (_clientId.IsNullOrEmpty() || _signatureBase.IsNullOrEmpty())
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.NoInternet, "No client id was returned.");
                }

                MainModel.Instance.UpdateCommonHeaders();
                // An xid of 0 means no xid was found for the project owner. Outside a network
                // install, the current user's code is used instead.
                long xid = MainModel.Instance.GetXidForUserCode(currentMigrationRow.ProjectOwner);
                if (xid == 0 && !App.IsNetwork)
                {
                    xid = MainModel.Instance.GetXidForUserCode(App.UserCode);
                }

                var instance = App.InstanceId;
                var installId = App.DeviceId;

                var response1 = NetworkApi.Resolve<IProjectApi>();

                // A UTC timestamp in yyyyMMddHHmmss format. It is sent as dateTime and also signed
                // as the nonce, so both must be the same string.
                var dateTime = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
                // The signature covers the path and query built below, with the client id
                // formatted as a Guid. The server is expected to rebuild the same string.
                var signature = SignRequestUrl(_signatureBase, BuildCorrectUrl(new Guid(_clientId), dateTime, instance, xid, installId));

                var response2 = await response1.Execute(api => api.PostInstanceProject(instance, bytes, _clientId, dateTime, signature, xid, installId, destination == MigrationDestination.Migration));
                if (!String.IsNullOrWhiteSpace(response2.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Archive, response2.ErrorMessage);
                }

                // A Migration that comes back without estimate data is downgraded to Upload, both
                // in the queue and for the counting that follows.
                if (response2.ProjectEstData == null && destination == MigrationDestination.Migration)
                {
                    ChangeDestinationForQueueItem(currentMigrationRow.Guid, MigrationDestination.Upload);
                    destination = MigrationDestination.Upload;
                }

                // The server may assign a different project code. The new code is kept on the row,
                // and the original ProjectCode is still used for the 28 delete.
                if (currentMigrationRow.ProjectCode != response2.ProjectCode)
                {
                    currentMigrationRow.RenamedProjectCode = response2.ProjectCode;
                }

                if (destination == MigrationDestination.Migration)
                {
                    var estData = new EstData(Xm8State29);
                    if (estData.EstimateDoc.Load(response2.ProjectEstData, true))
                    {
                        Xm8State29.SetInstance(App.InstanceId);
                        bool added;
                        lock (MigLock.DbAccessLock)
                        {
                            DbConnect.SetDataPathTo28();
                            // The 28 XSS folder path has to be resolved before the data path
                            // switches to 29. The switch and the add then happen under the same
                            // lock.
                            var didGet28XssFolder = XssHelper.TryGetXssFolderPath(currentMigrationRow.Guid, estData.EstimateDoc.Info.ProfileCode, out var original28XssFolder);
                            DbConnect.SetDataPathTo29();
                            added = Xm8State29.Xm8Tables.Estimate.Add(Xm8State29, estData.EstimateDoc);
                            XssHelper.CopyXssFilesIfNecessary(didGet28XssFolder, original28XssFolder, estData.EstimateDoc.Info.ProjectGUID, estData.EstimateDoc.Info.ProfileCode);
                        }

                        // Counted as migrated only when the 29 table accepted the estimate.
                        if (added)
                        {
                            CommunicationHelper.SyncProfile(estData.EstimateDoc.Info.ProfileCode);
                            UpdateTotals(destination);
                        }
                    }
                }
                else
                {
                    UpdateTotals(destination);
                }

                returnResult = true;
            }
            catch (NetworkTaskException exception)
            {
                // When there is no internet, the queue pauses for NoInternetWait and the item is
                // left as it is for a retry.
                if (exception.Error == NetworkTaskException.ErrorType.NoInternet)
                {
                    currentMigrationRow.IsSyncing = false;
                    SyncButtonPresenter.Instance.StopSyncing(SyncSource.Projects);
                    Thread.Sleep(NoInternetWait);
                    return false;
                }

                // Any other network failure changes the item's destination to ArchiveError. The
                // next queue pass then archives it locally.
                Log.WriteLog(LogLevel.Error, $"Archiving project: {currentMigrationRow.ProjectCode} because it failed to upload to the cloud. {exception.Message}");
                ChangeDestinationForQueueItem(currentMigrationRow.Guid, MigrationDestination.ArchiveError);
                return false;
            }
            finally
            {
                SyncButtonPresenter.Instance.StopSyncing(SyncSource.Projects);
            }

            currentMigrationRow.IsSyncing = false;
            return returnResult;
        }

        /// <summary>
        /// HMAC-SHA1 keyed with the UTF-8 bytes of the signature base, computed over the UTF-8
        /// bytes of the URL and returned as Base64.
        /// </summary>
        private static string SignRequestUrl(string signature, string url)
        {
            var encoding = new UTF8Encoding();
            var utf8Data = Encoding.UTF8.GetBytes(signature);
            var hmac = new HMACSHA1(utf8Data);
            var url2 = encoding.GetBytes(url);
            return Convert.ToBase64String(hmac.ComputeHash(url2));
        }

        /// <summary>
        /// The parameter order and names must match what the server signs. The timestamp is sent as
        /// nonce.
        /// </summary>
        private static string BuildCorrectUrl(Guid clientId, string timestamp, int instanceId, long xid, string deviceId)
        {
            return $"/instance/{instanceId}/Project/Upload?xid={xid}&deviceId={deviceId}&clientId={clientId}&nonce={timestamp}";
        }

        /// <summary>
        /// Called by ProcessQueue and by outside callers. It never waits for the archive to finish.
        /// </summary>
        public void ArchiveProjectsImmediately(IEnumerable<string> guidsToArchive)
        {
            foreach (var guid in guidsToArchive)
            {
                // Skips a GUID whose archive is already running, so repeated calls from the queue
                // loop do not start duplicates.
                if (!AddProjectToBeingArchived(guid))
                {
                    continue;
                }

                // The ignore rules keep the existing destination for ArchiveProfile, ArchiveError
                // and ArchiveUninstall. Any other item becomes ArchiveUser.
                ChangeDestinationForQueueItem(guid, MigrationDestination.ArchiveUser);
                var currentMigrationRow = AllEstimateTableProjectsModel.Instance.GetMigrationRow(guid);
                if (currentMigrationRow != null)
                {
                    Task.Run(() => ArchiveProject(currentMigrationRow));
                }
                else
                {
                    // With no table row there is nothing to archive, so the flag is cleared and
                    // the item is dequeued.
                    RemoveProjectFromBeingArchived(guid);
                    RemoveFromQueue(guid);
                }
            }
        }

        /// <summary>
        /// Check and insert happen under one lock. Returns true only for the caller that claims the
        /// GUID.
        /// </summary>
        private bool AddProjectToBeingArchived(string guid)
        {
            lock (MigLock.ProjectsBeingArchivedAccessLock)
            {
                if (!_projectsBeingArchived.Contains(guid))
                {
                    _projectsBeingArchived.Add(guid);
                    return true;
                }

                return false;
            }
        }

        private void RemoveProjectFromBeingArchived(string guid)
        {
            lock (MigLock.ProjectsBeingArchivedAccessLock)
            {
                if (_projectsBeingArchived.Contains(guid))
                {
                    _projectsBeingArchived.Remove(guid);
                }
            }
        }

        /// <summary>
        /// Sends the project through the data transfer manager into the archive folder. On success
        /// the project is completed like an upload; on failure it is counted as an error. Either
        /// way the being-archived flag is cleared at the end.
        /// </summary>
        private bool ArchiveProject(MigrationRow currentMigrationRow)
        {
            SyncButtonPresenter.Instance.StartSyncing(SyncSource.Projects);
            currentMigrationRow.IsIndeterminate = true;
            currentMigrationRow.IsSyncing = true;

            var archiveResult = false;
            // Creates the archive folder if it does not exist.
            if (!Directory.Exists(MigFile.ArchiveProjectsFolderPath))
            {
                Directory.CreateDirectory(MigFile.ArchiveProjectsFolderPath);
            }

            // A list holding one item, so exactly one result is expected back.
            var xfrItems = new List<XfrItem> {new XfrItem(XfrDataType.Project, currentMigrationRow.ProfileCode, currentMigrationRow.ProjectCode, currentMigrationRow.Name)};

            lock (MigLock.DbAccessLock)
            {
                DbConnect.SetDataPathTo28();
                var xfer = new DataTransferManager(Xm8State28);
                ObservableCollection<XfrData> xfrData = null;
                // Success needs exactly one transfer result with one item and an empty reason; any
                // other shape counts as a failure.
                // Another version's archive to a zip (XfrAction.Archive, XfrDestinationType.Zip, results also returned by
                // ref) is 204's send into the archive folder.
                xfer.DoTransfer(Int32.MinValue, xfrItems, XfrAction.Send, XfrDestinationType.Folder, MigFile.ArchiveProjectsFolderPath, null, xfrDataList =>
                {
                    var xfrDataItems = xfrDataList.ToList();
                    if (xfrDataItems.Count == 1 && xfrDataItems[0].AllItems.Count == 1)
                    {
                        if (String.IsNullOrWhiteSpace(xfrDataItems[0].AllItems[0].Reason))
                        {
                            archiveResult = true;
                        }
                        else
                        {
                            Log.WriteLog(LogLevel.Warning, xfrDataItems[0].AllItems[0].Reason);
                        }
                    }
                });
            }

            // The old estimate row is deleted only when the archive succeeded; the item is
            // dequeued either way.
            if (archiveResult)
            {
                // Uses the destination stored on the row, which ChangeDestinationForQueueItem
                // keeps in sync with the queue.
                UpdateTotals((MigrationDestination) currentMigrationRow.Destination);
                SingleProjectUploadOrArchiveComplete(currentMigrationRow);
            }
            else
            {
                // A failed archive is treated as a missing estimate, which removes it from the
                // pending totals before the item is dequeued.
                ChangeDestinationForQueueItem(currentMigrationRow.Guid, MigrationDestination.EstimateNotFound);
                RemoveFromQueue(currentMigrationRow.Guid);
            }
            // Cleared only after the item has left the queue. Until then, ProcessQueue cannot
            // start a second archive for it.
            RemoveProjectFromBeingArchived(currentMigrationRow.Guid);
            currentMigrationRow.IsSyncing = false;
            SyncButtonPresenter.Instance.StopSyncing(SyncSource.Projects);
            return archiveResult;
        }

        /// <summary>
        /// Does nothing once the totals report migration as finished.
        /// </summary>
        private void MakeSureTotalsAreComplete()
        {
            if (Totals.FinishedWithMigration)
            {
                return;
            }

            // Otherwise resets the totals to the current done counts for archiving, migrating and
            // uploading.
            Totals.SetTotalsValues(Totals.ArchivingDone, Totals.MigratingDone, Totals.UploadingDone);
        }
    }
}
