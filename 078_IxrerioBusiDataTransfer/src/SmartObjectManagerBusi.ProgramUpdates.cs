/*
 * Takes incoming smart objects from the inbox and, when one carries a newer program build, runs it
 * as a service pack. The public AcceptSmartObjects reads inbox files into the table, locks and
 * loads inbox rows, orders them by date and accepts them one by one, leaving packing orders until
 * the end; the wrapper unlocks every stamp collected in the shared dictionary. For an update
 * build, TryAcceptSmartUpdate may take a shared login lock, back up data, snapshot the current
 * shared profile data, write the update file to the temp folder and start it. RemoveServicePack
 * later restores that snapshot when the global version control has moved since it was taken.
 */
namespace Ixrerio.Busi.DataTransfer {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Web.Services;

    using Core.Busi;
    using Core.Busi.SmartObjects;
    using Core.Busi.XactNet;
    using Core.Data;
    using Core.Interface.IDatabase;
    using Core.Interface.ITables;
    using Core.Sys;
    using SmartObjectTypeEnum = Core.Interface.ITables.SmartObjectTypeEnum;
    using InstanceType = Core.Data.InstanceType;

    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Search;
    using Ixrerio.Data;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    public partial class SmartObjectManagerBusi {
        /// <summary>
        /// Determine if the estimator is ready to accept a service pack.  
        /// </summary>
        private bool ReadyToAcceptProgramUpdate(string spVersion, out string reason) {
            // Any selection item returned for "O" blocks the update. A null list and an empty list
            // both pass.
            List<SmartObjectSelectionItem> items = _xm8State.CoreTables.SmartObject.GetSelectionItems("O", null);
            if (items != null && items.Count > 0) {
                // Outbox not empty.
                reason = RS.OUTBOX_MUST_BE_EMPTY_TO_RUN_SERVICE_PACK;
                return false;
            }
            // Each "I" item must carry an XferVersion. An item with none fails with the inbox
            // reason. An item whose version compares lower than spVersion fails because that
            // earlier pack was not processed. Items with an equal or higher version pass.
            items = _xm8State.CoreTables.SmartObject.GetSelectionItems("I", null);
            if (items != null) {
                // Other Service packs in inbox that pre-exist the one we are updating to?
                foreach (SmartObjectSelectionItem item in items) {
                    PropertyList props = new PropertyList(item.Properties);
                    string srvPackVersion = props.GetValue(PropertyID.XferVersion);
                    if (string.IsNullOrEmpty(srvPackVersion)) {
                        reason = RS.INBOX_MUST_BE_EMPTY_TO_RUN_SERVICE_PACK;
                        return false;
                    }
                    if (VersionData.CompareVersions(srvPackVersion, spVersion) < 0) {
                        // alert version is earlier than this service pack? cannot process because this is the last service pack
                        ProfileVersionData profVersionData = new ProfileVersionData();
                        string profVersionReason;
                        // If the profile version data cannot be loaded, the raw version strings
                        // are shown in the message instead of the display forms.
                        if (!profVersionData.Load(_xm8State, out profVersionReason)) {
                            profVersionData = null;
                        }
                        string actRevisionDisplay = profVersionData == null ? srvPackVersion : profVersionData.StoredOrActualToDisplay(srvPackVersion, null);
                        string spRevisionDisplay = profVersionData == null ? spVersion : profVersionData.StoredOrActualToDisplay(spVersion, null);
                        // A null display string is shown as "<null>" so formatting the message
                        // cannot fail on it.
                        reason = RS.SERVICE_PACK_0_CANNOT_RUN_BECAUSE_A_PREVIOUS_SERVICE_PACK_1_WAS_NOT_PROCESSED((spRevisionDisplay ?? "<null>"), (actRevisionDisplay ?? "<null>"));
                        return false;
                    }
                }
            }
            // Callers get a null reason whenever the estimator is ready.
            reason = null;
            return true;
        }

        /// <summary>
        /// Given a specific line item, remove any associated xnid and itemname matches.
        /// </summary>
        private void RemoveRelatedSmartObjects(string xnID, string xnID2, [NotNull] string itemName, string claimNumber) {
            // Set on any match so the message box appears once, however many items are deleted.
            bool fNotifyUserOfRemoval = false;

            ISmartObject smartObjTbl = _xm8State.CoreTables.SmartObject;
            List<SmartObjectSelectionItem> smartObjTbl_outItems = smartObjTbl.GetSelectionItems("O", null);
            if (smartObjTbl_outItems != null) {
                foreach (SmartObjectSelectionItem item in smartObjTbl_outItems) {
                    PropertyList props = new PropertyList(item.Properties);
                    // An outbox item is deleted when its item name matches, when
                    // SmartObject.XnIDsMatch accepts either ID, or when a claim number was given
                    // and equals the item's. An empty or null claimNumber never matches on claim.
                    if (props.GetValue(PropertyID.ItemName) == itemName ||
                        SmartObject.XnIDsMatch(props, xnID, xnID2) ||
                        (!string.IsNullOrEmpty(claimNumber) && props.GetValue(PropertyID.ClaimNum) == claimNumber)) {
                        smartObjTbl.Delete(item.Stamp);
                        fNotifyUserOfRemoval = true;
                    }
                }
            }
            if (fNotifyUserOfRemoval) {
                string msg = RS.RELATED_SMART_OBJECTS_REMOVED(itemName);
                OnMessageBox(msg);
            }
        }

        /// <summary>
        /// Accepting a smart obj unknown to us, perform more checks in case it is a service pack.
        /// </summary>
        private bool TryAcceptSmartUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason) {
            // Convert.ToInt32 turns a null string into 0, so a missing ProgramVersion never counts
            // as newer than a non-negative local build. Non-numeric text throws out of this
            // method.
            string spVersionStr = smartObj.Properties.GetValue(PropertyID.ProgramVersion);
            int spBuildVersionControl = Convert.ToInt32(spVersionStr);
            int myBuildVersionControl = Convert.ToInt32(ApplicationData.VersionControl);
            // Work is done only when the local build is lower, for example local 120 and pack 125.
            // Otherwise the object is accepted with no update.
            if (myBuildVersionControl < spBuildVersionControl) {
                // xactdata is outdated by jalterel program (newer service pack).
                bool fLocked = false;
                // integrateNP compares the pack with the shared global version control, not the
                // local build. With global 123 and pack 125 it is true, and the lock, wait prompt
                // and optional full backup run. If the global value is already 125, those steps
                // are skipped but the snapshot and launch still happen.
                int globalVersionControl = Utils.GetVersionControl(_xm8State, true);
                bool integrateNP = spBuildVersionControl > globalVersionControl;
                if (integrateNP) {
                    fLocked = SetUpdateLock(ref reason);
                    if (!fLocked) {
                        return false;
                    }
                }
                // The finally block releases the login lock on every exit, including exceptions,
                // but only when this call took it.
                try {
                    // Unattended prompt to backup and wait for the forms to be zero.
                    if (integrateNP) {
                        // When the UpdateWaitFormListIsEmpty delegate is set and returns true, the
                        // update is treated as cancelled by the user and abandoned. When it is
                        // unset or returns false, the data backup decision follows.
                        if (UpdateWaitFormListIsEmpty != null && UpdateWaitFormListIsEmpty()) {
                            reason = AppendReason(reason, RS.USER_CANCELLED_PROGRAM_UPDATE);
                            return false;
                        } else {
                            string versionReceived = smartObj.Properties.GetValue(PropertyID.XferVersion);
                            // The transferred version is converted to a program version with '.'
                            // separators. The raw string is used when that conversion returns
                            // null.
                            string versionReceivedActual = VersionData.XactNetVersionToJalterelVersion(versionReceived, '.') ?? versionReceived;
                            // A full backup runs only when WantToBackupData agrees. A failed
                            // backup stops the update before anything is launched.
                            if (WantToBackupData(versionReceivedActual) && !BackupData(ref reason)) {
                                return false;
                            }
                        }
                    }

                    // Backup current version shared data
                    if (!BackupCurrentVersionData(ref reason)) {
                        return false;
                    }

                    // Release Shared XIP files from us
                    if (ProfileVersionManagerCommitChanges != null) {
                        ProfileVersionManagerCommitChanges();
                    }

                    // Only the file-name part of the first attached file's original name is kept
                    // and placed in the instance temp folder, so the object must carry at least
                    // one file. Null content is written as an empty file.
                    string filename = Path.Combine(Paths.GetTempPath(_xm8State.Instance), Path.GetFileName(smartObj.Files[0].OriginalName ?? string.Empty));
                    try {
                        File.WriteAllBytes(filename, smartObj.Files[0].GetContent(true) ?? new byte[0]);
                    } catch (Exception e) {
                        reason = AppendReason(reason, e.Message);
                        return false;
                    }

                    // Take the id from processing the service pack.
                    int id = smartObj.Slot;

                    // PreLaunch: determine if any further actions are required.
                    if (!PreLaunchUpdate(smartObj, ref reason)) {
                        return false;
                    }

                    // Launch the update, records service pack info.
                    if (!LaunchUpdate(filename, id, spBuildVersionControl, globalVersionControl, ref reason)) {
                        return false;
                    }
                } finally {
                    if (fLocked) {
                        ClearUpdateLock();
                    }
                }
                return true;
            }
            // presumably some other existing build.
            return true;
        }

        /// <summary>
        /// Takes the shared "STE"/"LOG" lock with LockTypeEnum.Any. ClearUpdateLock releases the
        /// same pair. The holders list is ignored, and failure appends a fixed message.
        /// </summary>
        private bool SetUpdateLock([CanBeNull] ref string reason) {
            string[] whoHasIt;
            if (!_xm8State.CoreTables.Shared.SharedLocks.Lock("STE", "LOG", LockTypeEnum.Any, null, out whoHasIt)) {
                reason = AppendReason(reason, "Unable to lock out new users");
                return false;
            }
            return true;
        }

        /// <summary>
        /// A backup is needed unless the profiles document loads and its post-service-pack versions
        /// hold exactly newVersion. For example, {newVersion} gives false, {older, newVersion}
        /// gives true, and a load failure gives true.
        /// </summary>
        private bool NeedToBackupData([NotNull] string newVersion) {
            ManageProfilesData doc = new ManageProfilesData(newVersion);
            string docReason;
            if (!doc.Load(_xm8State, out docReason)) {
                return true;
            }
            ActualVersionProfiles post = doc.GetPostServicePackActualVersions();
            if (post.Count == 1 && post.ContainsKey(newVersion)) {
                // Only new profiles
                return false;
            }
            return true;
        }

        private bool WantToBackupData([NotNull] string newVersion) {
            // The checks run in this order. During service packing, with the current version
            // differing from the start, no backup is made. Without the SkipServicePackBackup
            // registry value set to "1", a backup is always made. With it set, a backup is made
            // when NeedToBackupData says so; otherwise the user is asked, and only a No answer
            // skips the backup.
            if (ServicePackData.IsServicePacking && ServicePackData.CompareCurrentToStart() != 0) {
                return false;
            }
            String skipSPBackup = Registry.GetRegistryValue(null, "SkipServicePackBackup");
            if (skipSPBackup == null || skipSPBackup != "1") {
                return true;
            }
            if (NeedToBackupData(newVersion)) {
                return true;
            }
            string productBuildName = ApplicationData.GetProductBuildName(_xm8State.InstanceProduct, InstanceType.Unknown);
            if (AskQuestion(RS.SKIP_SERVICE_PACK_UPDATE(productBuildName ?? "<null>"), ApplicationData.Silent) == ApplicationData.BoolEnum.No) {
                return false;
            }
            return true;
        }

        private bool BackupData([CanBeNull] ref string reason) {
            // The flag marks the backup in progress. The finally block clears it on success,
            // failure and exception alike.
            ApplicationData.ServicePackingBackup = true;
            try {
                string commonData;
                string err;
                // A null path counts as failure even when the call reports success; err is
                // appended as given.
                if (!Paths.GetCommonDataBackupPath(out commonData, out err) || commonData == null) {
                    reason = AppendReason(reason, err);
                    return false;
                }
                // The folder is named after the current actual version. Any existing folder of
                // that name is deleted first, so each backup starts empty.
                string backupPath = Path.Combine(commonData, VersionData.CurrentVersionActualValue);
                if (Directory.Exists(backupPath)) {
                    Directory.Delete(backupPath, true);
                }
                Directory.CreateDirectory(backupPath);
                // When the XfrSelectDoBackupSend delegate is unset, the empty folder is created
                // and the step counts as success.
                if (XfrSelectDoBackupSend != null && !XfrSelectDoBackupSend(backupPath)) {
                    reason = AppendReason(reason, RS.MAINWIN_DATA_TRANS_BACKUP_ERROR);
                    return false;
                }
            } catch (Exception e) {
                reason = AppendReason(reason, e.Message);
                return false;
            } finally {
                ApplicationData.ServicePackingBackup = false;
            }
            return true;
        }

        private bool BackupCurrentVersionData([CanBeNull] ref string reason) {
            string err = null;
            bool ok = true;
            // The snapshot always goes to the same local folder. It is deleted and recreated, so
            // only the latest snapshot exists.
            string backupPath = Path.Combine(Paths.LocalDataPath, SP_BACKUP_DIRECTORY);
            try {
                if (Directory.Exists(backupPath)) {
                    Directory.Delete(backupPath, true);
                }
                Directory.CreateDirectory(backupPath);

                // export
                List<string> tableNamesUsed = new List<string>();
                ICoreTables tables = _xm8State.CoreTables;
                ISharedTables sharedTbl = tables.Shared;
                ISharedInstanceData sharedInstanceDataTbl = sharedTbl.SharedInstanceData;

                // Each export or save failure sets ok to false but later items are still written.
                // Only the profile export and a thrown exception supply err, so the document saves
                // can fail without a message.
                if (!sharedTbl.InstalledProfile.Export(backupPath, false, ExportStyleEnum.WriteAlways, true, false, ref tableNamesUsed, out err)) {
                    ok = false;
                }
                AllowedProfileVersionsDoc allowedDoc = CoreState.GetAllowedProfileVersionsDoc(sharedInstanceDataTbl);
                if (allowedDoc == null || !allowedDoc.Save(Path.Combine(backupPath, ALLOWEDPROFILEVERSIONSDOC_FILE), false)) {
                    ok = false;
                }
                DesiredProfileVersionsDoc desiredDoc = CoreState.GetDesiredProfileVersionsDoc(sharedInstanceDataTbl);
                if (desiredDoc == null || !desiredDoc.Save(Path.Combine(backupPath, DESIREDPROFILEVERSIONSDOC_FILE), false)) {
                    ok = false;
                }
                LiveProfileVersionsDoc liveDoc = CoreState.GetLiveProfileVersionsDoc(sharedInstanceDataTbl);
                if (liveDoc == null || !liveDoc.Save(Path.Combine(backupPath, LIVEPROFILEVERSIONSDOC_FILE), false)) {
                    ok = false;
                }
                XactDoc iS;
                if (!tables.InstanceData.Get(InstanceDataType.InstanceSettings, out iS) || iS == null || !iS.Save(Path.Combine(backupPath, INSTANCE_SETTINGS_FILE), false)) {
                    ok = false;
                }
                // The global version control is stored as text. RemoveServicePack compares it with
                // the live value to decide whether anything must be restored.
                File.WriteAllText(Path.Combine(backupPath, GLOBAL_DATA_TXT_FILE), Utils.GetVersionControl(_xm8State, true).ToString());
            } catch (Exception e) {
                err = e.Message;
                ok = false;
            }
            // On any failure the whole folder is removed so no partial snapshot is left for
            // RemoveServicePack, which checks only that the folder exists.
            if (!ok) {
                SysFile.SafeDeleteDirectory(backupPath, true);
                if (!string.IsNullOrEmpty(err)) {
                    err = RS.BACKUP_FAILEDCOLON01(" ", err);
                } else {
                    // With no error text, the message is formatted with blanks and cut at its
                    // first ':', so only the leading part remains.
                    err = RS.BACKUP_FAILEDCOLON01(" ", " ").Split(':')[0];
                }
                reason = AppendReason(reason, err);
                return false;
            }
            return true;
        }

        public static void RemoveServicePack([NotNull] IXm8State xm8State, out bool clearDatabase) {
            // clearDatabase stays true unless the stored global version equals the live one. A
            // missing backup folder returns with it still true.
            clearDatabase = true;
            string backupPath = Path.Combine(Paths.LocalDataPath, SP_BACKUP_DIRECTORY);
            if (!Directory.Exists(backupPath)) {
                return;
            }
            string globalVersionStr;
            try {
                globalVersionStr = File.ReadAllText(Path.Combine(backupPath, GLOBAL_DATA_TXT_FILE));
            } catch {
                globalVersionStr = null;
            }
            int backupGlobalVersion;
            // An unreadable or non-numeric version file gives -1. Unless that equals the live
            // value, -1 is then written as the global version control.
            if (globalVersionStr == null || !int.TryParse(globalVersionStr, out backupGlobalVersion)) {
                backupGlobalVersion = -1;
            }
            ICoreTables tables = xm8State.CoreTables;
            int globalVersion = Utils.GetVersionControl(xm8State, true);
            // For example, stored 123 and live 123 means nothing changed and nothing is restored.
            // Stored 123 and live 125 resets the global value to 123 and imports the snapshot.
            if (backupGlobalVersion == globalVersion) {
                 // we dont need the backup, nothing changed.
                clearDatabase = false;
                return;
            }
            // Set global versionControl
            Utils.SetVersionControl(xm8State, backupGlobalVersion);

            // Import old dictionary
            string err;
            PreWriteResultEnum[] resultsArray_noNeed;
            // The import results and error text are discarded, so a failed import does not stop
            // the later restores.
            tables.Shared.InstalledProfile.Import(new RealDirectory(backupPath), new ImportOptions(true, false, true), null, out resultsArray_noNeed, null, out err);

            // Import old InstanceSettings
            InstanceSettingsDoc iSettings = new InstanceSettingsDoc();
            // Restored settings are stored only if the file loads. Their service pack
            // notifications are cleared first.
            if (iSettings.Load(Path.Combine(backupPath, INSTANCE_SETTINGS_FILE), false)) {
                iSettings.ServicePackNotifications = null;
                tables.InstanceData.AddOrUpdate(null, InstanceDataType.InstanceSettings, iSettings);
            }

            // Import SharedInstanceData
            ISharedInstanceData sharedTbl = tables.Shared.SharedInstanceData;
            AllowedProfileVersionsDoc allowedDoc = new AllowedProfileVersionsDoc();
            // The Load results are not checked, so each Update call receives whatever the document
            // holds after the load attempt.
            allowedDoc.Load(Path.Combine(backupPath, ALLOWEDPROFILEVERSIONSDOC_FILE), false);
            CoreState.UpdateAllowedProfileVersionsDoc(allowedDoc, sharedTbl);
            DesiredProfileVersionsDoc desiredDoc = new DesiredProfileVersionsDoc();
            desiredDoc.Load(Path.Combine(backupPath, DESIREDPROFILEVERSIONSDOC_FILE), false);
            CoreState.UpdateDesiredProfileVersionsDoc(desiredDoc, sharedTbl);
            LiveProfileVersionsDoc liveDoc = new LiveProfileVersionsDoc();
            liveDoc.Load(Path.Combine(backupPath, LIVEPROFILEVERSIONSDOC_FILE), false);
            CoreState.UpdateLiveProfileVersionsDoc(liveDoc, sharedTbl);

        }

        /// <summary>
        /// Prior to launching a smart update aka service pack, look into the service pack and our current situation
        /// to determine if we have to do any more work ourselves before handing off to an update executable.
        /// </summary>
        ///<param name="smartObj">the smartobject that delivered the servicepack </param>        ///<param name="reason">returns the reason why it failed.</param>
        /// <returns>true on success, else false</returns>
        private bool PreLaunchUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason) {
            // A missing XferVersion fails the launch. Otherwise service packs are set automatic
            // for the converted actual version, and this step always succeeds.
            string spVersion = smartObj.Properties.GetValue(PropertyID.XferVersion);
            if (string.IsNullOrEmpty(spVersion)) {
                reason = AppendReason(reason, "Could not determine Service Pack version");
                return false;
            }
            string spVersionActualValue = VersionData.ServicePackVersionToActualVersion(spVersion);
            SetServicePacksAutomatic(spVersionActualValue, true);
            return true;
        }

        /// <summary>
        /// Given a file containing update instructions: EXE or MSP execute it.
        /// </summary>
        ///<param name="filename">the update file (exe or msp)</param>
        ///<param name="updateID">the slot id of the smartobject </param>
        ///<param name="newRevision">version the service pack will update us to </param>
        ///<param name="currentRevision">version we are currently at</param>
        ///<param name="reason">returns the reason why it failed.</param>
        /// <returns>true on success, else false</returns>
        private bool LaunchUpdate([NotNull] string filename, int updateID, int newRevision, int currentRevision, [CanBeNull] ref string reason) {
            try {
                FileInfo fileInfo = new FileInfo(filename);
                string executable = filename;
                string arguments = string.Empty;
                // The extension test ignores case. A ".msp" file runs as msiexec.exe /p "<path>",
                // and any other file is started directly with no arguments.
                if (string.Compare(fileInfo.Extension, ".msp", true) == 0) {
                    executable = "msiexec.exe";
                    arguments = String.Format("/p \"{0}\"", filename);
                }
                // Process.Start can return null when no new process is started, and that is
                // reported as a failure.
                System.Diagnostics.Process proc = System.Diagnostics.Process.Start(executable, arguments);
                if (proc == null) {
                    reason = AppendReason(reason, string.Format("Unable to execute {0}.", filename));
                    return false;
                }
                string reasonFailedToWait;
                // Waits for the update process. A failed wait is reported as a failure, and none
                // of the shutdown or version bookkeeping below is done.
                if (!XWApplications.BlockedJalterelUntilDone(proc, out reasonFailedToWait)) {
                    reason = AppendReason(reason, reasonFailedToWait);
                    return false;
                }
                // After the update process finishes, the connection is marked for automatic
                // shutdown without restart, with the message already treated as shown.
                ShutdownInfo shutdownInfo = _soResults.ConnectionResults.ShutdownInfo;
                shutdownInfo.SetShutdown(ShutdownReason.Automatic);
                shutdownInfo.Restart = false;
                shutdownInfo.MessageShown = true;
                // The temp update file is recorded as FileToDelete, together with the slot ID and
                // target version.
                ServicePackUpdateInfo info = new ServicePackUpdateInfo {
                    ID = updateID,
                    DesiredVersion = newRevision,
                    FileToDelete = filename,
                };
                ApplicationData.SetServicePackUpdateInfo(info);
                // With pack 125 and global 123, the shared version control becomes 125. An equal
                // or lower value leaves it unchanged.
                if (newRevision > currentRevision) {
                    Utils.SetVersionControl(_xm8State, newRevision);
                }
                // Since our process.ExitEvent seems to have issues being hooked up and raised properly in all higher
                // runtime level versions. Store the process name info so we can 'hook' it up afterwards (UnLocker.cs).
                XWApplications.ServicePackProcessName = proc.ProcessName;
            } catch (Exception e) {
                reason = AppendReason(reason, e.Message);
                return false;
            }
            return true;
        }

        private void ClearUpdateLock() {
            _xm8State.CoreTables.Shared.SharedLocks.Unlock("STE", "LOG");
        }

        /// <summary>
        /// No type syncing required, no need to confuse by uploading in a randomly decided directory.
        /// </summary>
        private static void SmartObjectIndependent([NotNull] ref List<SmartObject> smartObjects) {
            // Only SyncDevice and AccessoryUpdate objects are flagged IndependentOfSyncData; other
            // types are left as they are.
            foreach (SmartObject smartObj in smartObjects) {
                switch (smartObj.Type) {
                    case SmartObjectTypeEnum.SyncDevice:
                    case SmartObjectTypeEnum.AccessoryUpdate:
                        smartObj.Properties.SetValue(PropertyID.IndependentOfSyncData, "TRUE", true);
                        break;
                }
            }
        }

        /// <summary>
        /// Instances are backwards compatible so can don't have to lock out all users, only mil instances needs to be aware of task lock outs
        /// for coordination of clients uploading while others are downloading. If we do not lock out new users, new jobs can be created causing
        /// the manual sharing of the new job never to be uploaded.
        /// </summary>
        /// <param name="smartObjects">list that is updated from the tables</param>
        public bool AcceptSmartObjects(List<SmartObject> smartObjects) {
            // Stamps locked while loading inbox rows collect here. The finally block unlocks them
            // even when acceptance throws.
            SysDictionary<string> lockedStamps = new SysDictionary<string>();
            try {
                return AcceptSmartObjects(smartObjects, lockedStamps);
            } finally {
                UnlockSmartObjects(lockedStamps);
            }
        }

        /// <summary>
        /// Passing null reads the inbox. Passing a list processes it directly, with no
        /// packing-order deferral since packingOrders stays empty. Objects are removed from the
        /// list as they are handled, so a caller's list is emptied up to the point where processing
        /// stops.
        /// </summary>
        private bool AcceptSmartObjects(List<SmartObject> smartObjects, [NotNull] SysDictionary<string> lockedStamps) {
            int failures = 0;
            List<SmartObject> packingOrders = new List<SmartObject>();
            string absReason;
            if (smartObjects == null) {
                // Lock the inbox directory to prevent any other xc process to reindex smart obj from inbox.
                // It is still possible, but less likely the desktop will be scanning the inbox when we start uploading.
                lock (_obj) {
                    List<SmartObject> inboxObjects = new List<SmartObject>();
                    // Failures here are counted and logged but do not stop loading the table rows.
                    if (!ImportInboxFiles(inboxObjects, out absReason)) {
                        failures++;
                        ReportResult(false, absReason);
                    }
                    smartObjects = new List<SmartObject>();
                    if (!TableSmartObjects(smartObjects, lockedStamps, out absReason)) {
                        failures++;
                        ReportResult(false, absReason);
                    }

                    // With nothing to process, the service pack lock is cleared.
                    if (smartObjects.Count == 0) {
                        ServicePackLock.Clear();
                    }
                    // Packing orders stay in the main list for progress counting but are skipped
                    // in the loop and passed to ProcessMilSmartObjects afterwards.
                    foreach (SmartObject smartObj in smartObjects) {
                        switch (smartObj.Type) {
                            case SmartObjectTypeEnum.SmartEstimatePackingOrder:
                            case SmartObjectTypeEnum.EstimatePackingOrder:
                                packingOrders.Add(smartObj);
                                break;
                        }
                    }
                }
            }

            // Nothing to do counts as success. No progress is shown and OnAfterAccept is not
            // raised.
            if (smartObjects.Count == 0) {
                return true;
            }

            // Objects are arranged by date before flagging and processing, and the loop takes them
            // from the front in that order.
            ArrangeByDate(smartObjects, _prog, _xm8State);
            ProgressHelpers.Begin(_prog, RS.PROCESSING_SMARTOBJECTS, smartObjects.Count, ConnectionDelegates.CanCancelConnection() ? AllowCancelEnum.Yes : AllowCancelEnum.No);
            SmartObjectIndependent(ref smartObjects);
            try {
                // Conflict actions are cleared at the start of each run so earlier choices do not
                // carry over.
                _soResults.ConflictActions.Clear();
                bool cancel = false;
                int jobIndex = 0;
                int jobCount = smartObjects.Count;
                while (smartObjects.Count > 0) {
                    // jobIndex counts every object, packing orders included, so the progress bar
                    // reaches jobCount.
                    ++jobIndex;

                    SmartObject smartObj = smartObjects[0];
                    smartObjects.RemoveAt(0);
                    ProgressHelpers.CurrentItem(_prog, smartObj.GetDisplayName());

                    if (!packingOrders.Contains(smartObj)) {
                        // Packing orders are preformed after all other smart obj have been imported
                        bool result = AcceptSmartObject(smartObj, lockedStamps, out absReason);
                        if (!result) {
                            failures++;
                            // A warning is shown only when per-error display is on, the delegate
                            // is set, the object has no transfer status message and a reason
                            // exists. A non-empty name is quoted with a leading space, and
                            // trailing newlines are trimmed from the reason.
                            if (_soResults.ShowEachError) {
                                string xWTransferStatusMessage = smartObj.Properties.GetValue(PropertyID.XWTransferStatusMessage);
                                if (WarningMessage != null && string.IsNullOrEmpty(xWTransferStatusMessage) &&
                                    absReason != null) {
                                    string sObjDisplayName = smartObj.GetDisplayName();
                                    if (!string.IsNullOrEmpty(sObjDisplayName)) {
                                        sObjDisplayName = string.Format(" '{0}'", sObjDisplayName);
                                    }
                                    WarningMessage(RS.XC_UI_SMART_OBJECT_FAILED_WARNING((sObjDisplayName ?? "<null>"), absReason.TrimEnd('\n')));
                                }
                            }
                        }
                        // Stop, shutdown and ShuttingDown are checked after each accepted object.
                        // Stop is reset for the next run, and breaking skips the packing orders
                        // and leaves the remaining objects in the list.
                        if (_soResults.Stop || _soResults.ConnectionResults.ShutdownInfo.Shutdown || ShuttingDown) {
                            cancel = true;
                            _soResults.Stop = false;
                            break;
                        }

                        // Used for online, don't send stamp across twice.
                        if (OnlineAccept != null) {
                            // The stamp is reported with absReason whether or not acceptance
                            // succeeded.
                            OnlineAccept(smartObj.Record.Stamp, absReason);
                        }

                        if (MobileAcceptOne != null) {
                            string subject = smartObj.Properties.GetValue(PropertyID.ItemName);
                            string claimName = smartObj.Properties.GetValue(PropertyID.ClaimName);
                            string formType = smartObj.Properties.GetValue(PropertyID.FormType);
                            MobileAcceptOne(claimName, subject, formType, absReason, jobCount);
                        }
                    }

                    // keep service pack lock file fresh
                    ServicePackLock.UpdateIfExists();
                    ProgressHelpers.SetValue(_prog, jobIndex);
                }
                // Packing orders run only when the loop was not cancelled. Their failure adds a
                // single count.
                if (!cancel && !ProcessMilSmartObjects(packingOrders)) {
                    // Do packing orders after the rest of the smart objs have been imported
                    failures++;
                }
            } finally {
                // The progress display is closed even if an object throws, but then OnAfterAccept
                // is not reached.
                ProgressHelpers.End(_prog);
            }
            _soResults.SmartObjectDelegates.OnAfterAccept(_soResults);
            // Succeeds only when no step, inbox import or object failed.
            return failures == 0;
        }

        /// <summary>Retrieve and lock just our smartobjects</summary>
        /// <param name="smartObjects"> Smartobject passed back </param>
        /// <param name="lockedStamps"> Stamps passed back that are in LOCKED state </param>
        /// <param name="reason">fill in the reason why we failed</param>
        /// <returns> True: table is good, false smart objects we are interested in are locked </returns>
        private bool TableSmartObjects([NotNull] List<SmartObject> smartObjects, [NotNull] SysDictionary<string> lockedStamps, out string reason) {
            ISmartObject smartObjTbl = _xm8State.CoreTables.SmartObject;

            List<SmartObjectSelectionItem> inItems = smartObjTbl.GetSelectionItems("I", null);
            if (inItems != null) {
                // Rows without an XWTransferStatus property are dropped. Iterating backwards keeps
                // RemoveAt from skipping the row after a removed one.
                for (int i = inItems.Count - 1; i >= 0; --i) {
                    PropertyList rowItem = new PropertyList(inItems[i].Properties);
                    if (rowItem[PropertyID.XWTransferStatus] == null) {
                        inItems.RemoveAt(i);
                    }
                }
                if (inItems.Count > 0) {
                    ProgressHelpers.Begin(_prog, RS.READING_SMARTOBJECT + " ", inItems.Count, ConnectionDelegates.CanCancelConnection() ? AllowCancelEnum.Yes : AllowCancelEnum.No);
                    try {
                        for (int i = 0; i < inItems.Count; ++i) {
                            string stamp = inItems[i].Stamp;
                            ProgressHelpers.CurrentItem(_prog, stamp);
                            string lockedInstance = null;
                            SmartObjectRecord record;
                            // A stamp is loaded only after LockSmartObject succeeds, recording
                            // into lockedStamps for the public wrapper to release. A failed lock
                            // or a missing record skips the stamp silently.
                            if (LockSmartObject(stamp, lockedStamps, ref lockedInstance) && smartObjTbl.Get(stamp, out record)) {
                                smartObjects.Add(new SmartObject(record, _xm8State.CoreTables));
                            }
                            ProgressHelpers.SetValue(_prog, i + 1);
                        }
                    } finally {
                        ProgressHelpers.End(_prog);
                    }
                }
            }
            // Skipped stamps are not reported, so this method returns success in every case.
            reason = null;
            return true;
        }

        [CanBeNull]
        private AcceptInfo StartAccept([NotNull] SmartObject smartObj) {
            // Timing is gathered only for the online new build. A null result makes EndAccept do
            // nothing.
            if (!IsOnlineNewBuild) {
                return null;
            }
            return new AcceptInfo {SmartObj = smartObj, Start = DateTime.Now,};
        }

        private void EndAccept([CanBeNull] AcceptInfo info, bool result, bool attempted, string reason) {
            if (info == null) {
                return;
            }

            SmartObject smartObj = info.SmartObj;
            DateTime end = DateTime.Now;
            TimeSpan interval = end.Subtract(info.Start);
            string filename = smartObj.Filename;
            // attempted false gives "skipped"; otherwise the result chooses "succeeded" or
            // "failed".
            string status = attempted ? result ? "succeeded" : "failed" : "skipped";
            int estCount = _xm8State.CoreTables.GetValidProfiles().Length;
            // Escaping CR, LF and tab keeps the record on one line with exactly nine tab-separated
            // fields.
            reason = string.IsNullOrEmpty(reason) ? string.Empty : reason.Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
            string data = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}",
                _xm8State.BaseInstance, _xm8State.Instance, estCount, filename, status, reason, info.Start, end, interval);
            // Stats is locked while the record is added, so concurrent callers cannot interleave
            // their additions.
            lock (Stats) {
                Stats.Add(data);
            }
        }

        private void ReportResult(bool result, string reason) {
            // A failure is logged even with a null or empty reason. A success is logged only when
            // it carries a reason.
            if (result == false || !string.IsNullOrEmpty(reason)) {
                Log.WriteLog(LogLevel.Warning, reason);
            }
        }

        /// <summary>Add the whole INBOX to the ss table</summary>
        /// <returns>true: exists in database otherwise false not in database or missing files.</returns>
        private bool ImportInboxFiles([NotNull] List<SmartObject> smartObjects, out string reason) {
            // Lock the inbox directory to prevent any other xc process to reindex smart obj from inbox.
            // It is still possible, but less likely the desktop will be scanning the inbox when we start uploading.
            DateTime startWait = DateTime.Now;
            string allInboxPath = Paths.GetInboxPath(_xm8State.Instance);
            string[] whoHasIt;
            // Tries the "_INBOX_" table lock every second and gives up once more than 45 seconds
            // have passed, reporting the inbox path and the lock holders. A null holder list is
            // shown as empty.
            while (!_xm8State.CoreTables.SmartObject.Lock("_INBOX_", LockTypeEnum.Any, null, out whoHasIt)) {
                TimeSpan WaitedFor = DateTime.Now.Subtract(startWait);
                if (WaitedFor.TotalSeconds > 45d) {
                    reason = RS.DATA_TRANS_ITEM_IN_USE_BY(allInboxPath, string.Join(",", whoHasIt ?? new string[0]));
                    return false;
                }
                Thread.Sleep(1000);
            }
            bool ok;
            try {
                // The inbox is read while the lock is held, and the finally block releases it even
                // if reading throws.
                ok = FileSystemSmartObjectsNoLock(allInboxPath, smartObjects, true, out reason);
            } finally {
                _xm8State.CoreTables.SmartObject.Unlock("_INBOX_");
            }
            return ok;
        }

        /// <summary>
        /// The parent path is upper-cased and its ending tested for Outbox, then AUTO_DIRECTORY,
        /// then FEEDBACK. For example, a file in "C:\Data\Outbox" gives parent "C:\DATA\OUTBOX" and
        /// returns Outbox. The ending test also matches names such as "MYOUTBOX", and
        /// AUTO_DIRECTORY matches only if it is written in upper case.
        /// </summary>
        private static DirectoryType GetDirectoryType(string filename) {
            string parentDir = Path.GetDirectoryName(filename);
            // A null parent, as for a root path or a null filename, gives Unknown.
            if (parentDir != null) {
                string lastPart = parentDir.ToUpper();
                if (lastPart.EndsWith("OUTBOX")) {
                    return DirectoryType.Outbox;
                }
                if (lastPart.EndsWith(AUTO_DIRECTORY)) {
                    return DirectoryType.Auto;
                }
                if (lastPart.EndsWith("FEEDBACK")) {
                    return DirectoryType.Feedback;
                }
            }
            return DirectoryType.Unknown;
        }
    }
}
