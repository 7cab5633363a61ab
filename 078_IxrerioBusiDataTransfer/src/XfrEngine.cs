using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceModel;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using CoreRS = Core.Data.Res.RS;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>
    /// Enables the transfering of data between computers.
    /// </summary>
    public class XfrEngine
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XfrEngine"/> class.
        /// </summary>
        /// <param name="sourceXm8State">State of the source Ixrerio.</param>
        /// <param name="targetXm8State">State of the target Ixrerio.</param>
        /// <param name="conflictActions">The conflict actions.</param>
        public XfrEngine(IXm8State sourceXm8State, IXm8State targetXm8State, [NotNull] ConflictActions conflictActions)
        {
            // Keeps the source and target states for the engine's whole lifetime. Some paths read
            // these fields, such as the Fendanex check in WriteItems, WriteArchivedProject and
            // AddItemToEstimate3, while others read the states carried on each XfrData, so both
            // sets of state are consulted during one transfer.
            _sourceXm8State = sourceXm8State;
            _targetXm8State = targetXm8State;
            // These conflict actions are handed to every XfrData built by NewXfrData, so
            // remembered conflict choices start from the engine's settings.
            _conflictActions = conflictActions;
        }

        /// <summary>
        /// Gets the online data.
        /// </summary>
        /// <value>
        /// The online data.
        /// </value>
        public XfrOnlineData OnlineData { get; set; }

        /// <summary>
        /// Returns true when the name is null or no file exists there, and false only when
        /// File.Delete throws; in that case the exception message is passed back in reason for the
        /// caller to record on the item.
        /// </summary>
        internal static bool DeleteFile([CanBeNull] string filename, out string reason)
        {
            // Cleared first so that every success path leaves reason null rather than an earlier
            // message.
            reason = null;
            if (filename != null)
            {
                if (File.Exists(filename))
                {
                    try
                    {
                        File.Delete(filename);
                    }
                    catch (Exception e)
                    {
                        reason = e.Message;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes a folder and everything under it. Null or missing paths count as success, and
        /// any exception is swallowed and reported only as false, with no reason; most callers here
        /// ignore the result and use it to clear the temporary "Xfer" folder.
        /// </summary>
        internal static bool DeleteDirectory([CanBeNull] string path)
        {
            if (path != null)
            {
                if (Directory.Exists(path))
                {
                    try
                    {
                        // The recursive flag deletes files and subfolders too, so a folder left
                        // over from an earlier export is emptied in one call.
                        Directory.Delete(path, true);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Does the transfer all.
        /// </summary>
        /// <param name="xfrDataList">The XFR data list.</param>
        /// <param name="finished">if set to <c>true</c> [finished].</param>
        /// <returns>XfrStatus.</returns>
        public XfrStatus DoTransferAll([NotNull] IEnumerable<XfrData> xfrDataList, out bool finished)
        {
            // finished starts true and is cleared only when a data set is still not fully
            // processed after its transfer. The caller can then call again to continue from that
            // set, because sets that are already AllProcessed are passed over.
            finished = true;
            // Starts at Success so an empty list, or one where every set was already processed,
            // reports Success.
            XfrStatus worstStatus = XfrStatus.Success;
            foreach (XfrData data in xfrDataList)
            {
                // Null entries and sets that were finished in an earlier call are passed over
                // without being transferred again.
                if ((data != null) && (!data.AllProcessed))
                {
                    XfrStatus status = DoTransfer(data);
                    // worstStatus is replaced whenever CompareStatusSeverity returns a negative
                    // value, so across the loop it holds the status that the comparison ranks
                    // ahead of all the others.
                    if (XfrData.CompareStatusSeverity(status, worstStatus) < 0)
                        worstStatus = status;
                    // The loop stops at the first set that is still incomplete, so later sets wait
                    // for the next call instead of being started out of order.
                    if (!data.AllProcessed)
                    {
                        finished = false;
                        break;
                    }
                }
            }
            return worstStatus;
        }


        /// <summary>
        /// Yes/no prompt used by CheckDrive and WriteProjects. When it is null, CheckDrive aborts
        /// the item while WriteProjects treats the question as accepted.
        /// </summary>
        public OKCancelQuestionEqualsOKHandler OKCancelQuestionEqualsOK;

        public delegate bool OKCancelQuestionEqualsOKHandler(string text);

        /// <summary>
        /// Does the transfer.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <returns>XfrStatus.</returns>
        public XfrStatus DoTransfer([NotNull] XfrData xfrData)
        {
            // Marks the start, then resets the waiting time that SetEndTime receives in the
            // finally block, so each call measures only its own transfer.
            xfrData.SetStartTime();
            _timeWaiting = new TimeSpan();
            // The profile code of each state is captured before any writing, because item
            // processing can switch profiles; the finally block switches every state back to these
            // values.
            string profCodeLocal = xfrData.LocalXm8State != null ?
                xfrData.LocalXm8State.ProfileCode : null;
            string profCodeSource = xfrData.SourceXm8State != null ?
                xfrData.SourceXm8State.ProfileCode : null;
            string profCodeTarget = xfrData.TargetXm8State != null ?
                xfrData.TargetXm8State.ProfileCode : null;
            bool successfulDataTransfer;
            try
            {
                // System types are written as whole tables by WriteOneSystemInfo; every other type
                // goes through the per-item path in WriteItems.
                if (XfrData.IsSysType(xfrData.DataType))
                    successfulDataTransfer = WriteOneSystemInfo(xfrData);
                else
                {
                    XfrDataGroupEnum grp = XfrData.GetDataGroup(xfrData.DataType);
                    switch (grp)
                    {
                        case XfrDataGroupEnum.Project:
                            // For the Project group the data type is forced to Project so that
                            // WriteItems sends the whole set to WriteProjects. SaveType and
                            // RestoreType bracket the change, and RestoreType runs in finally so
                            // even an exception leaves the caller's DataType as it was.
                            xfrData.SaveType();
                            try
                            {
                                xfrData.DataType = XfrDataType.Project;
                                successfulDataTransfer = WriteItems(xfrData);
                            }
                            finally
                            {
                                xfrData.RestoreType();
                            }
                            break;

                        default:
                            successfulDataTransfer = WriteItems(xfrData);
                            break;
                    }
                }
            }
            finally
            {
                // NOTE: in some cases changing the profile inside of an event or product
                // can cause inconsistent behaviors, save the profiles just to be sure.
                ProfileUtils.SwitchProfileCode(profCodeLocal, xfrData.LocalXm8State, false);
                ProfileUtils.SwitchProfileCode(profCodeSource, xfrData.SourceXm8State, false);
                ProfileUtils.SwitchProfileCode(profCodeTarget, xfrData.TargetXm8State, false);
                // Ends the timing with the accumulated waiting time. This runs in finally, so a
                // failed transfer still gets an end time and its profiles restored.
                xfrData.SetEndTime(_timeWaiting);
            }
            // The returned status comes from the items' recorded statuses, while
            // successfulDataTransfer is only logged; the two can differ, for example when a loop
            // returns false but every item's failure was recorded as a skip.
            XfrStatus status = xfrData.GetMostSevereStatus();
            // An empty user is logged when there is no local state or its user code is null, so
            // the format call never receives null.
            string userId = xfrData.LocalXm8State != null ?
                xfrData.LocalXm8State.UserCode ?? string.Empty : string.Empty;
            // Produces one message-level log line, with empty text in place of a null path, for
            // each call to DoTransfer.
            string logString = string.Format("Data Transfer {0}.  User='{1}'  Path='{2}'  Type='{3}'  Transfer Time='{4}'  Result='{5}'  Status='{6}'",
                xfrData.Action, userId, xfrData.Path ?? string.Empty, xfrData.DataType, xfrData.TransferTime, successfulDataTransfer, status);
            Log.WriteLog(LogLevel.Message, logString);

            return status;
        }

        /// <summary>
        /// Returns true when a disk is present with room for the current item. When room is short,
        /// the caller's OK/Cancel prompt is shown and OK re-checks the drive, so a user can swap
        /// disks any number of times; Cancel or a null prompt aborts the item. A drive that is not
        /// ready is reported through CoreMessageWarning and fails at once, with no retry.
        /// </summary>
        private bool CheckDrive([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            UInt64 freeBytesAvailable;
            while (true)
            {
                if (XfrUtils.DiskInDrive(xfrData.Path, out freeBytesAvailable))
                {
                    // Room is measured against item.ByteArray, so the bytes must be set before
                    // this runs; WriteBytesToFile stores them before calling FolderFileCheck.
                    // Example: 1,000 free bytes and a 5,000-byte item lead to the
                    // insert-another-disk prompt.
                    if (freeBytesAvailable < (ulong)item.ByteArray.Length)
                    {
                        string s = RS.DATA_TRANS_INSERT_ANOTHER_DISK;
                        if (OKCancelQuestionEqualsOK != null &&
                            OKCancelQuestionEqualsOK(s))
                            continue;
                        return item.Aborted(s);
                    }
                    break;
                }
                else
                {
                    string s = RS.DATA_TRANS_DRIVE_NOT_READY;
                    if (CoreMessageWarning != null)
                     CoreMessageWarning.Invoke(s);
                    return item.Failed(s);
                }
            }
            return true;
        }

        /// <summary>
        /// A false return tells the caller to stop and return result, which is the item's recorded
        /// outcome. Only Send checks the drive. When the target file already exists, conflict
        /// resolution decides, and an overwrite deletes the old file here so the later write starts
        /// clean.
        /// </summary>
        private bool FolderFileCheck([NotNull] XfrData xfrData, out bool result)
        {
            result = true;
            if (xfrData.Action == XfrAction.Send)
            {
                if (!CheckDrive(xfrData))
                {
                    result = false;
                    return false;
                }
            }
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            if (File.Exists(filename))
            {
                bool shouldDelete;
                // dontAsk is false, so when no stored choice applies the user is prompted.
                if (!DoConflictResolution(xfrData, false, out result, out shouldDelete))
                {
                    return false;
                }
                string reason;
                // A failed delete records the IO message as the item's failure and stops the
                // write, rather than writing over a file that could not be removed.
                if (shouldDelete && !DeleteFile(filename, out reason))
                {
                    result = item.Failed(reason);
                    return result;
                }
            }
            return true;
        }
         
        /// <summary>
        /// Displays the query message box for reports with applicatoin level access.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        private void DisplayExtraInfo([NotNull] XfrData xfrData)
        {
            // Only report templates with QueryAllProfiles set show this; for every other type the
            // switch does nothing. The message lists, under the item code, the name of each valid
            // installed EagleClaims profile on the target for which the target template table
            // reports the code as present.
            XfrItem item = xfrData.CurrentItem;
            switch (item.DataType)
            {
                case XfrDataType.ReportTemplate:
                    if (xfrData.QueryAllProfiles)
                    {
                        string text = item.Code + " " + RS.DATA_XFR_RE_AFFECTS_PROFILES + "\n\n";
                        // Profile records come from the engine's target state, while the existence
                        // check uses the table carried on xfrData.
                        IEnumerable<JoinedProfileRecord> profiles = _targetXm8State.CoreTables.GetInstalledProfileRecs(ApplicationEnum.EagleClaims, true, true);
                        foreach (JoinedProfileRecord rec in profiles)
                        {
                            if (rec.IsValid(false))
                            {
                                IReportTemplate tbl = (IReportTemplate)xfrData.TargetObjTbl;
                                if (tbl.Exists(item.Code))
                                {
                                    text += rec.Profile.Name + "\n";
                                }
                            }
                        }

                        // With no info handler attached, the text is built but not shown.
                        if (CoreMessageInfo != null)         
                            CoreMessageInfo.Invoke(text);
                    }
                    break;
            }
        }

        /// <summary>
        /// News the XFR data.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="localXm8State">State of the local IXRERIO.</param>
        /// <param name="sourceXm8State">The source IXRERIO state.</param>
        /// <param name="targetXm8State">The target IXRERIO state.</param>
        /// <param name="dynamicProgressDelegates">The dynamic progress delegates.</param>
        /// <returns>XfrData.</returns>
        public virtual XfrData NewXfrData(XfrDataType dataType, IXm8State localXm8State, IXm8State sourceXm8State, IXm8State targetXm8State, DynamicProgressDelegates dynamicProgressDelegates)
        {
            // Builds the per-type transfer state with the engine's shared conflict actions and a
            // null final argument. It is virtual so that a derived engine can supply its own
            // XfrData.
            var data = new XfrData(dataType, localXm8State, sourceXm8State, targetXm8State, _conflictActions, dynamicProgressDelegates, null);
            return data;
        }

        /// <summary>
        /// Maps a stored conflict action to a confirm flag. Any value other than the three listed
        /// maps to Continue, which callers treat as "no decision yet" and use to go on to the next
        /// source of a decision.
        /// </summary>
        internal static XfrConfirmFlag ConflictActionToFlag(ConflictActionEnum action)
        {
            switch (action)
            {
                case ConflictActionEnum.MergeOrRename:
                    return XfrConfirmFlag.MergeOrRename;
                case ConflictActionEnum.Overwrite:
                    return XfrConfirmFlag.Overwrite;
                case ConflictActionEnum.Skip:
                    return XfrConfirmFlag.Skip;
                default:
                    return XfrConfirmFlag.Continue;
            }
        }

        /// <summary>
        /// Decides a conflict in a fixed order: the item's own action, then the data set's current
        /// remembered action, then silent mode (which always overwrites), then dontAsk (which
        /// returns Continue with no prompt), and only then the extra report-template information
        /// followed by a prompt.
        /// </summary>
        private XfrConfirmFlag GetConflictStatus(XfrData xfrData, bool dontAsk)
        {
            XfrItem item = xfrData.CurrentItem;
            XfrConfirmFlag result = ConflictActionToFlag(item.ConflictAction);
            if (result == XfrConfirmFlag.Continue)
            {
                result = ConflictActionToFlag(xfrData.GetCurrentConflictAction());
            }
            // A stored action wins over silent mode, so a remembered Skip still skips even when
            // the transfer runs silently.
            if (result != XfrConfirmFlag.Continue)
                return result;
            if (xfrData.SilentMode)
                return XfrConfirmFlag.Overwrite;
            if (dontAsk)
                return XfrConfirmFlag.Continue;
            DisplayExtraInfo(xfrData);
            return DoXfrConfirm(xfrData);
        }

        /// <summary>
        /// Asks the caller how to handle a conflict. With no XfrConfirm handler the item is marked
        /// skipped and Skip is returned, so an unattended engine never overwrites through this
        /// path.
        /// </summary>
        private XfrConfirmFlag DoXfrConfirm(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            if (XfrConfirm == null)
            {
                item.Skipped(CoreRS.SYS_SKIPPED_ITEM);
                return XfrConfirmFlag.Skip;
            }

            ConflictSameActionForEnum action;
            // The handler also returns a scope. Skip, MergeOrRename and Overwrite are stored with
            // that scope so that later conflicts can reuse them through GetCurrentConflictAction;
            // Cancel and Continue are returned without being stored.
            XfrConfirmFlag result = XfrConfirm(xfrData, out action);
            switch (result)
            {
                case XfrConfirmFlag.Skip:
                    xfrData.AddToConflictActions(ConflictActionEnum.Skip, action);
                    break;
                case XfrConfirmFlag.MergeOrRename:
                    xfrData.AddToConflictActions(ConflictActionEnum.MergeOrRename, action);
                    break;
                case XfrConfirmFlag.Overwrite:
                    xfrData.AddToConflictActions(ConflictActionEnum.Overwrite, action);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns true when the caller should go on writing, and delete says whether the existing
        /// copy must be removed first. result carries the item's outcome for the false cases.
        /// Continue, the flag for no decision, falls through and returns true with delete still
        /// false.
        /// </summary>
        private bool DoConflictResolution(XfrData xfrData, bool dontAsk, out bool result, out bool delete)
        {
            XfrItem item = xfrData.CurrentItem;
            result = true;
            delete = false;
            switch (GetConflictStatus(xfrData, dontAsk))
            {
                case XfrConfirmFlag.Cancel:
                    result = item.Aborted(CoreRS.USER_CANCELLED_OPERATION);
                    return false;
                case XfrConfirmFlag.Skip:
                    // A skip keeps a reason the item already has and falls back to the generic
                    // user-skipped text only when the reason is null or empty.
                    result = item.Skipped(string.IsNullOrEmpty(item.Reason)
                                              ? CoreRS.USER_SKIPPED_ITEM
                                              : item.Reason);
                    return false;
                case XfrConfirmFlag.MergeOrRename:
                    {
                        // Renaming needs AllowRename, which callers set per type, for example
                        // false for read-only price lists and report templates or for estimates
                        // without rename rights.
                        if (!xfrData.AllowRename)
                        {
                            result = item.Skipped(CoreRS.RENAME_NOT_ALLOWED);
                            return false;
                        }
                        // With dontAsk no rename dialog is shown, and the write goes ahead under
                        // the item's current renamed code.
                        if (dontAsk)
                            break;
                        if (XfrRename == null)
                        {
                            result = item.Failed(CoreRS.COULD_NOT_RENAME_ITEM);
                            return false;
                        }
                        // The rename handler is expected to set the new name on the item; only
                        // Abort and Skip stop the write here, and any other answer continues.
                        RenameActionEnum resultAction = XfrRename(xfrData);
                        switch (resultAction)
                        {
                            case RenameActionEnum.Abort:
                                result = item.Aborted(CoreRS.USER_ABORTED_OPERATION);
                                return false;
                            case RenameActionEnum.Skip:
                                result = item.Skipped(CoreRS.USER_SKIPPED_ITEM);
                                return false;
                        }
                        break;
                    }
                case XfrConfirmFlag.Overwrite:
                    string reason;
                    // Silent and backup modes skip the CanBeDeleted check, so only interactive
                    // transfers can refuse an overwrite for the reason it returns.
                    if (!xfrData.SilentMode && !xfrData.BackupMode &&
                        !xfrData.CanBeDeleted(out reason))
                    {
                        result = item.Failed(reason);
                        return false;
                    }
                    // Overwrite is the only case that asks the caller to delete the existing copy.
                    delete = true;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Conflict check for writes into a table. It applies only to Send, Receive and Restore;
        /// every other action passes untouched. When the item already exists, conflict resolution
        /// runs and an overwrite removes the old record before the caller adds the new one.
        /// </summary>
        private bool TableItemCheck(XfrData xfrData, out bool result)
        {
            result = true;
            XfrItem item = xfrData.CurrentItem;
            switch (xfrData.Action)
            {
                case XfrAction.Send:
                case XfrAction.Receive:
                case XfrAction.Restore:
                    if (xfrData.ExistsInTargetTable())
                    {
                        bool deleteRecord;
                        if (!DoConflictResolution(xfrData, false, out result, out deleteRecord))
                        {
                            return false;
                        }
                        string fail;
                        // If the old record cannot be removed, result is set to false and the
                        // item's failure is returned, so the add is never attempted on top of a
                        // record that is still there.
                        if (deleteRecord && !xfrData.DeleteFromTable(false, out fail))
                        {
                            result = false;
                            return item.Failed(fail);
                        }
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Setups the pca modify table if needed.  This function will prompt the user if they don't have access.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <param name="target">if set to <c>true</c> transferring onto a database (rather than from a table.).</param>
        /// <param name="reason">The reason.</param>
        /// <returns> True if they already have access (or this is a table that doesn't care) or if they
        /// have access or if they go and login and get access.
        /// </returns>
        public static bool SetupSysModifyTable(XfrData xfrData, bool target, out string reason)
        {
            // Only LossInfo needs the modify table; every other type returns true at once. The
            // state checked is the target's when target is true and the source's otherwise.
            reason = null;
            if (xfrData.DataType == XfrDataType.LossInfo)
            {
                IXm8State xm8State = target ? xfrData.TargetXm8State : xfrData.SourceXm8State;
                if (xm8State.Xm8Tables.PCAModify != null)
                    return true;

                // An existing modify table, or one the current Windows login is allowed to set up,
                // is enough; the login form appears only after both fail.
                if (xm8State.Xm8Tables.SetPCAModifyIfAllowed())
                    return true;

                // No luck with the windows login.  Prompt them for credentials
                WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
                string user = windowsIdentity == null ? string.Empty : windowsIdentity.Name;
                int index = user.IndexOf('\\');
                if (index >= 0)
                {
                    user = user.Substring(index + 1);
                }                
                // With no login form attached, the method still returns true, and the transfer
                // goes on without modify access.
                if (GenericLoginForm != null)
                    return GenericLoginForm(xfrData, xm8State, user, out reason);
            }
            return true;
        }

        /// <summary>
        /// Static, so one login form serves every engine instance and SetupSysModifyTable, which is
        /// static, can reach it.
        /// </summary>
        public static GenericLoginFormHandler GenericLoginForm;

        public delegate bool GenericLoginFormHandler(XfrData xfrData, IXm8State xm8State, string user, 
            out string reason);

        /// <summary>
        /// Sets the PCA modify credentials.
        /// </summary>
        /// <param name="xm8State">State of the IXRERIO.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="xfrData">The XFR data.</param>
        /// <param name="reason">The reason.</param>
        /// <returns></returns>
        public bool SetPCAModifyCredentials(IXm8State xm8State, string userName,
            string password, XfrData xfrData, out string reason)
        {
            // Credentials are set on the given state. The data's system tables are reset only when
            // this succeeds, so a failed login leaves them as they were.
            bool result = xm8State.Xm8Tables.SetPCAModifyCredentials(userName, password, out reason);
            if (result)
            {
                xfrData.ResetSysTables();
            }
            return result;
        }

        #region WriteItems

        /// <summary>
        /// Writes every item of a non-system set. A null or empty list returns true. Actions other
        /// than Send, Receive and Restore, and a list where GetFirstItem finds nothing, return
        /// false. Project data goes to WriteProjects. The result is true only when no item failed;
        /// each item still gets its own recorded status.
        /// </summary>
        private bool WriteItems(XfrData xfrData)
        {
            XfrItems items = xfrData.Items;
            if ((items == null) || (items.Count == 0))
                return true;
            switch (xfrData.Action)
            {
                case XfrAction.Send:
                case XfrAction.Receive:
                case XfrAction.Restore:
                    if (xfrData.DataType == XfrDataType.Project)
                        return WriteProjects(xfrData);

                    // StartProcessing and StopProcessing bracket the loop, and StopProcessing is
                    // in finally so it runs even when a return or an exception leaves the loop
                    // early.
                    xfrData.StartProcessing(CoreRS.PROCESSING);
                    try
                    {
                        XfrItem item;
                        if (xfrData.GetFirstItem(out item, true))
                        {
                            int numFail = 0;
                            do
                            {
                                try
                                {
                                    if (xfrData.DataType == XfrDataType.WorkEstimate ||
                                        xfrData.DataType == XfrDataType.ArchivedWorkEstimate ||
                                        xfrData.DataType == XfrDataType.AssignmentUpdate)
                                    {
                                        // Estimate types go to an Fendanex target only from profile
                                        // "2T". The continue still evaluates the loop condition,
                                        // so the next item is fetched.
                                        if (_targetXm8State != null && _targetXm8State.CompanyType == CompanyTypeEnum.Fendanex &&
                                            item.ProfileCode != "2T")
                                        {
                                            item.Failed(RS.ESTIMATE_NOT_COMPATIBLE);
                                            ++numFail;
                                            continue;
                                        }
                                    }

                                    // A false result from the per-type writer counts as a failure
                                    // even when the writer returned without recording a status on
                                    // the item.
                                    if (!WriteSingleItem(xfrData, item))
                                        ++numFail;
                                }
                                catch (Exception exception)
                                {
                                    // An exception is charged to the current item and the loop
                                    // goes on, so one bad item does not stop the rest of the
                                    // batch.
                                    ++numFail;
                                    xfrData.CurrentItem.Failed(exception.Message);
                                }
                            }
                            while (!MaxReached() && xfrData.GetNextItem(ref item, true));
                            return numFail == 0;
                        }
                    }
                    finally
                    {
                        xfrData.StopProcessing();
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Only online sends fill OnlineData, and SendToOnline creates it, so before any online
        /// send this is false and never limits the loop.
        /// </summary>
        private bool MaxReached()
        {
            return OnlineData != null && OnlineData.MaxReached();
        }

        /// <summary>
        /// Gets the document for the current item. Receive loads it from the item's file in the
        /// transfer path; Send selects it from the source tables by data type; any other action
        /// fails. On failure the item is marked failed and null is returned.
        /// </summary>
        private static XactDoc GetDoc(XfrData xfrData)
        {
            XactDoc doc = null;
            XfrItem item = xfrData.CurrentItem;
            if (xfrData.Action == XfrAction.Receive)
            {
                doc = new XactDoc();
                if (!doc.Load(item.GetFilename(xfrData.Path), true))
                {
                    item.Failed(doc.LastErrorMsg);
                    doc = null;
                }
            }
            else if (xfrData.Action == XfrAction.Send)
            {
                switch (xfrData.DataType)
                {
                    case XfrDataType.Estimator:
                        GetContactDoc(xfrData, item, ContactTypeEnum.Estimator, ref doc);
                        break;

                    case XfrDataType.Adjuster:
                        GetContactDoc(xfrData, item, ContactTypeEnum.Adjuster, ref doc);
                        break;

                    case XfrDataType.Reference:
                        GetCompanyDoc<ReferenceDoc>(xfrData, item, ref doc);
                        break;

                    case XfrDataType.Agency:
                        GetCompanyDoc<Data.Contact.EstAgencyDoc>(xfrData, item, ref doc);
                        break;

                    case XfrDataType.OADAuto:
                        GetCompanyDoc<CompanyDoc>(xfrData, item, ref doc);
                        break;

                    case XfrDataType.Contractor:
                        GetCompanyDoc<ContractorDoc>(xfrData, item, ref doc);
                        break;

                    // No document is read for PLFilter here, so a Send of that type reaches the
                    // null check below and fails with the could-not-get message.
                    case XfrDataType.PLFilter:
                        break;
                }
                if (doc == null)
                {
                    item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
                }
            }
            else
            {
                item.Failed(string.Format("Unknown action {0}", xfrData.Action));
            }
            return doc;
        }

        /// <summary>
        /// Leaves doc untouched when SelectDoc finds nothing, so the caller's null check reports
        /// the failure.
        /// </summary>
        private static void GetContactDoc([NotNull] XfrData xfrData, [NotNull] XfrItem xfrItem, ContactTypeEnum type, [CanBeNull] ref XactDoc doc)
        {
            ContactDoc toDoc;
            if (xfrData.SourceXm8State.Xm8Tables.Contact.SelectDoc(type, xfrItem.Code, out toDoc))
            {
                doc = toDoc;
            }
        }

        /// <summary>
        /// Creates an empty document of the requested company type and lets SelectDoc fill it; doc
        /// is replaced only when the select succeeds.
        /// </summary>
        private static void GetCompanyDoc<T>(XfrData xfrData, XfrItem xfrItem, ref XactDoc doc) where T : CompanyDoc, new()
        {
            T typeDoc = new T();
            if (xfrData.SourceXm8State.Xm8Tables.Company.SelectDoc(xfrItem.Code, ref typeDoc))
            {
                doc = typeDoc;
            }
        }

        /// <summary>
        /// Waiting time for the current DoTransfer; it is reset at the start of each call and
        /// handed to SetEndTime in its finally block.
        /// </summary>
        protected TimeSpan _timeWaiting;

        /// <summary>
        /// Dispatches one item to its type's writer and returns that writer's result. Types not
        /// listed return false with no status recorded. The contact and company types first obtain
        /// their document through GetSingleItem.
        /// </summary>
        private bool WriteSingleItem([NotNull] XfrData xfrData, [NotNull] XfrItem row)
        {
            switch (row.DataType)
            {
                case XfrDataType.WorkEstimate:
                    // WorkEstimate items are restored from the archive table; the status list is
                    // updated only after a successful restore.
                    bool result = WriteArchivedProject(xfrData);
                    if (result)
                        xfrData.UpdateStatusList(row);
                    return result;

                case XfrDataType.PL:
                    // Read-only price lists may not be renamed at a conflict; the flag is set
                    // before WritePriceList and may be lowered further by SetPLDocProfile.
                    xfrData.AllowRename = !row.ReadOnly;
                    return WritePriceList(xfrData);

                case XfrDataType.ArchivedPriceList:
                    return WriteArchivedPriceList(xfrData);

                case XfrDataType.CompanyHeader:
                    return WriteCompanyHeader(xfrData);

                case XfrDataType.Macro:
                    return WriteMacro(xfrData);

                case XfrDataType.ModelOpenStatement:
                    return WriteModelOpeningStatement(xfrData);

                case XfrDataType.Estimator:
                    EstimatorDoc estimatorDoc = GetSingleItem<EstimatorDoc>(xfrData, row);
                    return WriteEstimator(xfrData, estimatorDoc);

                case XfrDataType.Reference:
                    ReferenceDoc referenceDoc = GetSingleItem<ReferenceDoc>(xfrData, row);
                    return WriteReference(xfrData, referenceDoc);

                case XfrDataType.Agency:
                    EstAgencyDoc agencyDoc = GetSingleItem<EstAgencyDoc>(xfrData, row);
                    return WriteAgency(xfrData, agencyDoc);

                case XfrDataType.Contractor:
                    ContractorDoc contractorDoc = GetSingleItem<ContractorDoc>(xfrData, row);
                    return WriteContractor(xfrData, contractorDoc);

                case XfrDataType.Adjuster:
                    ContactDoc adjDoc = GetSingleItem<ContactDoc>(xfrData, row);
                    return WriteContact(xfrData, adjDoc);

                case XfrDataType.OADAuto:
                    CompanyDoc oadDoc = GetSingleItem<CompanyDoc>(xfrData, row);
                    return WriteCompany(xfrData, oadDoc);

                case XfrDataType.ReportDefinition:
                    return WriteReportDefinition(xfrData);

                case XfrDataType.ReportTemplate:
                    // Read-only report templates may not be renamed either; TemplatePreWrite later
                    // sets the flag again from the imported row.
                    xfrData.AllowRename = !row.ReadOnly;
                    return WriteReportTemplate(xfrData);

                case XfrDataType.SketchTemplate:
                    return WritbrimeRelTemplate(xfrData);

                case XfrDataType.PLFilter:
                    return WritePLFilter(xfrData);

                case XfrDataType.ProcessActivity:
                    return WriteProcessActivity(xfrData);

                case XfrDataType.WorkOrder:
                    return WriteWorkOrder(xfrData);

                case XfrDataType.UserProjectDefaults:
                    return WriteUserProjectDefaults(xfrData);

                case XfrDataType.ProjectDefaults:
                    return WriteSysProjectDefaults(xfrData);

                case XfrDataType.UserSketchOptions:
                    return WriteUserSketchOptions(xfrData);

                case XfrDataType.SketchOptions:
                    return WriteSysSketchOptions(xfrData);

                case XfrDataType.SystemSettings:
                    return WriteSystemSettings(xfrData);

                case XfrDataType.NoteTemplate:
                    return WriteNoteTemplate(xfrData);

                case XfrDataType.ProjMgmtTemplate:
                    return WriteProjMgmtTemplate(xfrData);

                case XfrDataType.ProjMgmtResource:
                    return WriteProjMgmtResource(xfrData);

                case XfrDataType.ProjMgmtSchedule:
                    return WriteProjMgmtSchedule(xfrData);
            }
            return false;
        }

        /// <summary>
        /// Reuses the item's cached document when it is already of type T. Otherwise GetDoc reads
        /// one and CloneReferenceFrom moves its contents into a new T, which carries the typed
        /// accessors the writers need. Null is returned when GetDoc fails, and the item is then
        /// already marked failed.
        /// </summary>
        private static T GetSingleItem<T>(XfrData xfrData, XfrItem row) where T : XactDoc, new()
        {
            T typedDoc = row.Doc as T;
            if (typedDoc == null)
            {
                XactDoc xactDoc = GetDoc(xfrData);

                if (xactDoc != null)
                {                
                    typedDoc = new T();
                    typedDoc.CloneReferenceFrom(xactDoc);
                }
            }
            return typedDoc;
        }

        /// <summary>
        /// Types that do not use a description have Desc cleared before saving. A document that
        /// cannot be saved fails the item; otherwise the saved bytes go to WriteBytesToFile.
        /// </summary>
        private bool WriteOneToFile([NotNull] XfrData xfrData, [NotNull] XactDoc doc)
        {
            if (!XfrData.TypeUsesDesc(xfrData.DataType))
                xfrData.CurrentItem.Desc = string.Empty;
            byte[] buffer;
            if (!doc.Save(out buffer, true))
            {
                XfrItem item = xfrData.CurrentItem;
                return item.Failed(CoreRS.COULD_NOT_SAVE_XML);
            }
            return WriteBytesToFile(xfrData, buffer);
        }

        /// <summary>
        /// Stores the bytes on the item and then runs the conflict pre-check for the destination:
        /// FolderFileCheck for a path, TableItemCheck for a table, and none for other destinations.
        /// Online sends are buffered in OnlineData; every other destination is written to the
        /// renamed file under the path, after which XnetSend files are created.
        /// </summary>
        private bool WriteBytesToFile(XfrData xfrData, byte[] bytes)
        {
            XfrItem item = xfrData.CurrentItem;
            // The bytes are stored before the checks because CheckDrive measures free space
            // against item.ByteArray.
            item.ByteArray = bytes;
            bool result;
            switch (xfrData.DestType)
            {
                case XfrDestinationType.Path:
                    if (!FolderFileCheck(xfrData, out result))
                    {
                        return result;
                    }
                    break;
                case XfrDestinationType.Table:
                    if (!TableItemCheck(xfrData, out result))
                    {
                        return result;
                    }
                    break;
            }
            try
            {
                switch (xfrData.DestType)
                {
                    case XfrDestinationType.Online:
                        SendToOnline(xfrData);
                        break;
                    default:
                        string filename = item.GetRenamedFilename(xfrData.Path);

                        // Paths longer than 260 characters fail before any write; for example, a
                        // 261-character path gives the path-too-long failure, while 260 goes
                        // ahead.
                        if (filename.Length > 260)
                            return item.Failed(RS.DATA_XFER_PATH_TOO_LONG);

                        // The folder has to exist already; this method never creates it.
                        if (!Directory.Exists(Path.GetDirectoryName(filename)))
                            return item.Failed(RS.DATA_TRANS_BAD_PATH);
                        File.WriteAllBytes(filename, item.ByteArray);
                        // When the XnetSend files cannot be created, false is returned without
                        // this method changing the item's status, even though the data file has
                        // been written.
                        if (!XfrSmartObj.CreateXnetSendFiles(xfrData))
                            return false;
                        break;
                }
                // Reached only when every step succeeded; any exception from the write is recorded
                // as the item's failure by the catch below.
                result = item.Succeeded();
            }
            catch (Exception e)
            {
                result = item.Failed(e.Message);
            }
            return result;
        }

        /// <summary>
        /// Creates the online batch on first use and adds the current item's bytes under its
        /// renamed filename; ByteArray must already be filled, as WriteBytesToFile and
        /// WriteOneSystemInfoToPath do.
        /// </summary>
        private void SendToOnline([NotNull] XfrData xfrData)
        {
            if (OnlineData == null)
                OnlineData = new XfrOnlineData();
            XfrItem item = xfrData.CurrentItem;
            OnlineData.AddFile(item.GetRenamedFilename(xfrData.Path), item.ByteArray);
        }

         /// <summary>
        /// Checks the address.
        /// </summary>
        /// <param name="xnID">The xn ID.</param>
        /// <param name="fromAddr">From address.</param>
        /// <param name="xfrItem">The XFR item.</param>
        /// <param name="toAddr">To address.</param>
        /// <returns></returns>
        private bool CheckAddress(string xnID, string fromAddr, XfrItem xfrItem, string toAddr)
        {
            if (toAddr.Length == 0 || xnID.Length == 0)
                return true;
            int index = toAddr.IndexOf(SmartObject.XactNetAddressDelimiter);
            if (index != -1)
                return xfrItem.Failed(RS.DATAMGMT_MULTIPLE_USERS(xfrItem.Code));
            bool supported;
            // The local XactNet address comes from the source's core tables and is compared
            // alongside the sender list.
            string local = IniFileRecord.GetXactNetAddress(_sourceXm8State.CoreTables, out supported);
            string from = fromAddr;
            string to = toAddr;
            // Each pass takes the address after the last delimiter in the sender list and keeps
            // only the part after '@' in it, in the local address and in the recipient. When the
            // recipient's part equals either, the item fails with the no-reassign message.
            do
            {
                from = from.Trim();
                index = from.LastIndexOf(SmartObject.XactNetAddressDelimiter);
                string next;
                if (index != -1)
                {
                    index += 1;
                    next = from.Substring(index, from.Length - index);
                    from = from.Substring(0, index);
                }
                else
                {
                    next = from;
                }
                index = next.IndexOf('@');
                if (index != -1)
                {
                    index += 1;
                    next = next.Substring(index, next.Length - index);
                }
                index = local.IndexOf('@');
                if (index != -1)
                {
                    index += 1;
                    local = local.Substring(index, local.Length - index);
                }
                index = to.IndexOf('@');
                if (index != -1)
                {
                    index += 1;
                    to = to.Substring(index, to.Length - index);
                }
                if (to.CompareTo(next) == 0 || to.CompareTo(local) == 0)
                    return xfrItem.Failed(RS.DATAMGMT_NO_REASSIGN(xfrItem.Code));
            }
            while (from.LastIndexOf(SmartObject.XactNetAddressDelimiter) != -1);
            return true;
        }

        /// <summary>
        /// Writes a set of projects. When items need removal info, the user is asked first; a null
        /// prompt counts as accepted and a refusal ends with false. A set where GetFirstItem finds
        /// nothing returns true, unlike WriteItems, because numFail is still zero.
        /// </summary>
        private bool WriteProjects(XfrData xfrData)
        {
            xfrData.StartProcessing(CoreRS.PROCESSING);

            try
            {
                bool removeMarked;
                if (xfrData.Items.NeedRemoveInfo)
                {
                    removeMarked = OKCancelQuestionEqualsOK == null || OKCancelQuestionEqualsOK(RS.DATA_TRANS_REMOVE_MARKED_ASGN);
                    if (!removeMarked)
                    {
                        return false;
                    }
                }

                int numFail = 0;
                XfrItem item;
                if (xfrData.GetFirstItem(out item, false))
                {
                    do
                    {
                        try
                        {
                            // A successful project adds the data set's begin-log text; a failed
                            // one only adds to the count.
                            if (WriteProject(xfrData))
                            {
                                xfrData.OnLog(xfrData.GetLogBeginText());
                            }
                            else
                            {
                                ++numFail;
                            }
                        }
                        catch (Exception exception)
                        {
                            // Exceptions are charged to the current item so the remaining projects
                            // are still attempted.
                            ++numFail;
                            xfrData.CurrentItem.Failed(exception.Message);
                        }
                    }
                    while (xfrData.UpdateStatusList(item) && !MaxReached() && xfrData.GetNextItem(ref item, false));
                }
                return numFail == 0;
            }
            finally
            {
                xfrData.StopProcessing();
            }
        }

        /// <summary>
        /// Sends, backs up or copies one estimate. With no source table the item is restored from
        /// its file instead. Otherwise the estimate is selected, checked against the transfer
        /// rules, given a destination-specific type, and written to a table or to a file. After a
        /// successful non-backup send of an assignment update or a pre-inspection archive, the
        /// source estimate is deleted.
        /// </summary>
        private bool WriteProject(XfrData xfrData)
        {

            if (xfrData.SourceObjTbl == null)
                return RestoreSingleFile(xfrData);
            XfrItem item = xfrData.CurrentItem;
            IEstimate estTbl = xfrData.SourceObjTbl as IEstimate;
            if (estTbl == null)
                return false;
            string currentItemProfile = null;
            // When the item belongs to another profile than the source table's current one, the
            // table is switched to the item's profile for the read; the finally block switches it
            // back.
            if (item.ProfileCode != estTbl.Profile)
            {
                currentItemProfile = estTbl.Profile;
                xfrData.ChangeCurrentItemProfile(item.ProfileCode);
            }

            // The item's type is saved so that the temporary Project, AssignmentUpdate or
            // ArchivedWorkEstimate type used during the write is undone in finally.
            item.SaveType();
            try
            {
                if (xfrData.DestType == XfrDestinationType.XactNet &&
                    xfrData.SourceXm8State.CompanyType == CompanyTypeEnum.Fendanex)
                {
                    return item.Failed(RS.PROJ_DATA_TRAN_XNET_NOT_ALLOW);
                }

                item.DataType = XfrDataType.Project;
                string reason;
                EstData doc = new EstData(xfrData.SourceXm8State);
                if (!estTbl.SelectDoc(item.ProfileCode, item.Code, doc, true, out reason))
                    return item.Failed(reason);
                // Aerial images are replaced in the loaded document before any rule is checked or
                // anything is written.
                EstData.ReplaceAerialImages(doc);
                ProjInfoDoc info = doc.Info;
                string taskID = doc.XNetInfo.TransactionID;
                // Outside backup mode, a progress-locked estimate that has a transaction id, and a
                // collaborative estimate, are both refused.
                if (!xfrData.BackupMode && info.ProgressLock && taskID.Length != 0)
                    return item.Failed(RS.DATA_TRANS_PROGRESS_LOCK_NOT_ALLOW);
                if (!xfrData.BackupMode && info.Collaborate)
                    return item.Failed(RS.DATA_TRANS_COLLABORATE_NOT_ALLOW);

                string asgnCode = doc.Info.AsgnCode;
                string adjName = doc.Client.Name;
                ProjectStatus status = info.Status;
                if (!xfrData.BackupMode && xfrData.SourceObjTbl != null)
                {
                    // Outside backup mode, a completed estimate that carries an assignment code is
                    // refused.
                    if (asgnCode.Length != 0 && status == ProjectStatus.Completed)
                        return item.Failed(RS.DATA_TRANS_COMPLETED_NOT_ALLOW);
                    if (xfrData.Action == XfrAction.Send && xfrData.DestType == XfrDestinationType.Online)
                    {
                        if (estTbl.IsLocked(item.ProfileCode, item.Code, LockTypeEnum.LockInUse))
                            return item.Failed(RS.XS_SEND_PROJECT_IS_LOCKED);
                        // A checked-out estimate being sent online is first duplicated under a
                        // free name; the copy's record is set to InProgress, with no checked-out
                        // user and a fresh sync time, and the method runs again on the copy.
                        if (status == ProjectStatus.CheckedOut)
                        {
                            string profile = doc.Xm8State.ProfileCode;
                            string projCode = doc.Info.ProjCode;
                            string newCode = string.Empty;
                            string stamp = string.Empty;
                            bool sameUser;
                            IXm8State xm8State = doc.Xm8State;
                            EstData.FindEstName(profile, projCode, xm8State, false, out newCode, out sameUser);
                            EstData.DuplicateEstimate(xm8State, profile, projCode, profile, newCode, out stamp);
                            // An empty stamp from DuplicateEstimate is taken as success; otherwise
                            // execution falls through and the checked-out rule below fails the
                            // item.
                            if (string.IsNullOrEmpty(stamp))
                            {
                                EstimateRecord rec;
                                doc.Xm8Tables.Estimate.Get(profile, newCode, out rec);
                                rec.ProjectStatus = ProjectStatus.InProgress;
                                rec.StatusBeforeCheckedOut = ProjectStatus.New;
                                rec.CheckedOutBy = string.Empty;
                                rec.LastTimeSynced = new XWDateTime();
                                doc.Xm8Tables.Estimate.UpdateRec(profile, newCode, rec);
                                // The recursive call re-selects the copy under its new code, so
                                // every rule above is applied again to the copy.
                                item.Code = newCode;
                                return WriteProject(xfrData);
                            }
                        }
                    }
                    if (status == ProjectStatus.CheckedOut)
                        return item.Failed(RS.DATA_TRANS_CHECKED_OUT_NOT_ALLOW);
                    if (info.Partial)
                        return item.Failed(RS.DATA_TRANS_PARTIAL_PROJECT_NOT_ALLOW);
                }
                if (!xfrData.BackupMode && (asgnCode.Length != 0) &&
                    (status == ProjectStatus.Completed) && (xfrData.SourceObjTbl != null))
                    return item.Failed(RS.DATA_TRANS_COMPLETED_NOT_ALLOW);
                // Only estimates with an assignment code get the XactNet checks or the archived
                // type.
                if (asgnCode.Length != 0)
                {
                    if (xfrData.DestType == XfrDestinationType.XactNet)
                    {
                        // Outside backup mode, an assignment whose code is "QR" may not be sent to
                        // XactNet.
                        if (!xfrData.BackupMode && asgnCode == "QR")
                            return item.Failed(RS.DATA_TRANS_QR_TO_XA_NOT_ALLOW);
                        if (!CheckAddress(taskID, info.XactnetAddr, item, xfrData.ToXNetAddr))
                            return false;
                        // With a recipient set, the send becomes an assignment update that carries
                        // the estimate's stamp.
                        if (xfrData.ToXNetAddr.Length != 0)
                        {
                            item.DataType = XfrDataType.AssignmentUpdate;
                            item.Stamp = info.Stamp;
                        }
                        item.ClaimNumber = doc.Adm.CoverageLossInfo.GetClaimUnformatted(doc.Xm8State.IsAvailable(AvailableEnum.AllFormattedClaimNumbers));
                    }
                    else
                    {
                        // When pre-inspection projects are available on the engine's source state,
                        // assignments written elsewhere are typed ArchivedWorkEstimate, which also
                        // makes the source deletable after success below.
                        if (_sourceXm8State.IsAvailable(AvailableEnum.ShowPreInspectionProjects))
                            item.DataType = XfrDataType.ArchivedWorkEstimate;
                    }
                }
                // Every destination except XactNet gets the double-zipped form.
                doc.DoubleZip = xfrData.DestType != XfrDestinationType.XactNet;
                item.Code = info.ProjCode;
                item.Desc = adjName;
                item.Doc = doc;
                // Table destinations first pick a valid profile on the target, which may prompt
                // through XfrProfileEvent; only then is the estimate added.
                if (xfrData.DestType == XfrDestinationType.Table)
                {
                    if (!ValidateProfile(xfrData, _targetXm8State, doc, XfrProfileEvent))
                    {
                        return false;
                    }
                    if (!WriteProjectToTable(xfrData, doc))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!WriteProjectToFileSystem(xfrData, doc, adjName))
                    {
                        return false;
                    }
                }
                // The source is removed only when the write succeeded, the transfer is not a
                // backup, and the item is an assignment update or a pre-inspection archive.
                if (!xfrData.BackupMode && XfrStatus.Success == item.Status)
                {
                    if ((item.DataType == XfrDataType.AssignmentUpdate) ||
                        (_sourceXm8State.IsAvailable(AvailableEnum.ShowPreInspectionProjects) &&
                         (item.DataType == XfrDataType.ArchivedWorkEstimate)))
                    {
                        var sourceObjTbl = xfrData.SourceObjTbl as IEstimate;
                        if (sourceObjTbl == null)
                            return false;
                        sourceObjTbl.Delete(item.ProfileCode, item.Code);
                    }
                }
                return true;
            }
            finally
            {
                // Runs on every return path, including the recursive checked-out case, so the
                // table's profile and the item's type are always put back.
                if (currentItemProfile != null)
                    xfrData.ChangeCurrentItemProfile(currentItemProfile);
                item.RestoreType();
            }
        }

        /// <summary>
        /// Can only lower AllowRename, never raise it. The source state is used, or the target
        /// state when there is none. Rights to rename everyone's estimates keep renaming on;
        /// without rights to rename one's own, it is turned off; with only those rights it stays on
        /// only when the estimate's user matches the state's user code, ignoring case.
        /// </summary>
        private static void CheckForRenameEstimateRights(XfrData xfrData, Data.ProjDoc.EstimateDoc doc)
        {
            if (!xfrData.AllowRename)
                return;
            var theXm8State = xfrData.SourceXm8State ?? xfrData.TargetXm8State;
            if (theXm8State.IsAvailable(AvailableEnum.CanRenameEveryonesEstimates))
                return;
            if (!theXm8State.IsAvailable(AvailableEnum.CanRenameOwnEstimates))
            {
                xfrData.AllowRename = false;
                return;
            }
            if (String.Compare(doc.Info.User, theXm8State.UserCode, true) != 0)
                xfrData.AllowRename = false;
        }

        /// <summary>
        /// Runs the table conflict check, then adds the estimate under the renamed code using the
        /// source state. The item is marked succeeded only when the add returns true.
        /// </summary>
        private bool WriteProjectToTable(XfrData xfrData, Data.ProjDoc.EstimateDoc doc)
        {
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            doc.Info.ProjCode = item.RenamedCode;
            var tbl = xfrData.TargetObjTbl as IEstimate;
            if (tbl == null)
                return false;
            if (!tbl.Add(xfrData.SourceXm8State, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Chooses the target profile for an estimate and applies it to both the document and the
        /// item. Rename rights are checked first. Without a target state the item fails. An
        /// estimate whose profile is empty or not installed is moved to one of the target's valid
        /// profiles, by remembered choice, by the only candidate, or by asking. An assignment is
        /// never moved.
        /// </summary>
        internal static bool ValidateProfile([NotNull] XfrData xfrData, [CanBeNull] IXm8State targetXm8State, [NotNull] EstData estData, [CanBeNull] XfrProfileEventHandler selectProfileFunction)
        {
            CheckForRenameEstimateRights(xfrData, estData);
            XfrItem item = xfrData.CurrentItem;
            if (targetXm8State == null)
            {
                return item.Failed(CoreRS.SYS_SKIPPED_ITEM);
            }
            string profile = estData.Info.ProfileCode;
            if (string.IsNullOrEmpty(profile) || !ProfileUtils.IsProfileInstalled(targetXm8State, profile, true, xfrData.BackupMode))
            {
                ICoreTables tbls = targetXm8State.CoreTables;
                string profileName = ProfileUtils.GetProfileName(profile, tbls);
                // With no valid profile on the target, the item fails as skipped-item rather than
                // prompting with an empty list.
                var profiles = new List<string>(tbls.GetValidProfiles());
                if (profiles.Count == 0)
                {
                    return item.Failed(CoreRS.SYS_SKIPPED_ITEM);
                }
                //When transferring an estimate, if the target has no matching profile, ask which profile to copy the estimate to.
                if (!profiles.Contains(profile))
                {
                    if (estData.Info.IsAsgn)
                        return item.Failed(RS.DATA_XFR_ASSIGNMENT_PROFILE_DOES_NOT_EXIST(profileName));
                    string typeName = XfrData.GetTypeDisplayName(item.DataType, targetXm8State, false);
                    string msg = profile.Length != 0 ?
                        CoreRS.SELECT_TARGET_PROFILE_FOR_KNOWN_PROFILE_TYPE_NAME(typeName, profileName, typeName, item.Code) :
                        CoreRS.SELECT_TARGET_PROFILE_FOR_TYPE_NAME(typeName, item.Code);

                    // Example: when the target has exactly one valid profile, an estimate with an
                    // empty profile moves there with no prompt.
                    if (profiles.Count == 1)
                    {
                        //If there is only one installed profile, don't ask which one to use.
                        profile = profiles[0];
                    }
                    else
                    {
                        // A remembered choice is reused. An empty string records an earlier cancel
                        // and fails the item, so the user is not asked again for the same case.
                        string setToProfile = xfrData.GetSetToProfile(profile);
                        if (setToProfile != null)
                        {
                            if (setToProfile == "")
                            {
                                return item.Failed(CoreRS.USER_CANCELLED_OPERATION);
                            }
                            profile = setToProfile;
                        }
                        else
                        {
                            string originalProfile = profile;
                            SetProfileSameActionForEnum action = SetProfileSameActionForEnum.ThisItemOnly;
                            // Either a missing handler or a refusal cancels the item. A refusal
                            // with a wider scope is remembered as "" so that later items cancel
                            // too; ThisProfileOnly keys the answer by the original profile, and
                            // any other wider scope uses null.
                            if (selectProfileFunction == null ||
                                !selectProfileFunction(null, profiles, msg, targetXm8State, ref profile, out action))
                            {
                                if (action != SetProfileSameActionForEnum.ThisItemOnly)
                                {
                                    xfrData.AddToSetProfileActions(
                                        action == SetProfileSameActionForEnum.ThisProfileOnly
                                            ? originalProfile
                                            : null, "");
                                }
                                return item.Failed(CoreRS.USER_CANCELLED_OPERATION);
                            }
                            // An accepted choice with a wider scope is stored under the same keys,
                            // so matching later items take the same profile without prompting.
                            if (action != SetProfileSameActionForEnum.ThisItemOnly)
                            {
                                xfrData.AddToSetProfileActions(
                                    action == SetProfileSameActionForEnum.ThisProfileOnly
                                        ? originalProfile
                                        : null, profile);
                            }
                        }
                    }

                    // The audit reason names the old and new profiles so that the change shows up
                    // on the item's report.
                    item.Reason = RS.AUDIT_CHANGED_FROM(item.Code, profileName,
                        ProfileUtils.GetProfileName(profile, tbls));
                }
            }
            string reason;
            // ChangeProfile's failure reason becomes the item's failure, and the method's result
            // is whatever Failed returns.
            return ChangeProfile(profile, estData, xfrData, out reason) || item.Failed(reason);
        }

        /// <summary>
        /// Writes an estimate as a file: a ProjectDoc copy without double zip is converted away
        /// from XSS, with its XSS version reset to 0, while the XSS cache is open on the original,
        /// and the cache is closed before writing. Non-empty transaction ids are copied to the item
        /// before the copy is written out.
        /// </summary>
        private bool WriteProjectToFileSystem(XfrData xfrData, EstData doc, string estDesc)
        {
            var copyDoc = new ProjectDoc(doc);
            copyDoc.DoubleZip = false;

            doc.InitXSSCache(false);
            doc.ConvertAwayFromXSS(copyDoc, false);
            copyDoc.Info.XSSVersion = 0;
            doc.CloseXSSCache();
            XfrItem item = xfrData.CurrentItem;
            item.Desc = estDesc;
            if (doc.XNetInfo.TransactionID.Length != 0)
                xfrData.CurrentItem.TransactionID = doc.XNetInfo.TransactionID;
            if (doc.XNetInfo.TransactionID2.Length != 0)
                xfrData.CurrentItem.TransactionID2 = doc.XNetInfo.TransactionID2;
            return WriteOneToFile(xfrData, copyDoc);
        }

        /// <summary>
        /// Restores an archived estimate into a live estimate table. It runs only for table
        /// destinations with an engine target state, and the source must be an archive table and
        /// the target an estimate table; otherwise false is returned with no status recorded.
        /// Renaming is always allowed for these conflicts.
        /// </summary>
        private bool WriteArchivedProject([NotNull] XfrData xfrData)
        {
            if (xfrData.DestType != XfrDestinationType.Table || _targetXm8State == null)
            {
                return false;
            }
            var sourceTable = xfrData.SourceObjTbl as IArchivedEstimate;
            if (sourceTable == null)
                return false;
            var destTable = xfrData.TargetObjTbl as IEstimate;
            if (destTable == null)
                return false;
            xfrData.AllowRename = true;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            XfrItem item = xfrData.CurrentItem;
            string reason;
            EstData doc = new EstData(_targetXm8State);
            // The restore runs under the target state and writes the estimate under the renamed
            // code, so a rename chosen at the conflict takes effect here.
            if (!destTable.RestoreEstimate(_targetXm8State, item.ProfileCode, item.Code, item.RenamedCode, sourceTable, doc, out reason))
                return item.Failed(reason);
            return item.Succeeded();
        }

        /// <summary>
        /// Fixes the profile of the price list cached on the item, updates the item's profile to
        /// match, and sets read-only and rename rights. A price list with profile state keeps its
        /// profile; the branch below handles only lists without it.
        /// </summary>
        private static bool SetPLDocProfile(XfrData xfrData, XfrProfileEventHandler xfrProfileEventHandler)
        {
            XfrItem item = xfrData.CurrentItem;
            var doc = item.Doc as Data.PLDoc.PLDoc;
            if (doc == null)
                return item.Failed("Doc is null or incorrect class");
            var info = doc.PLInfo;
            var targetXm8State = xfrData.TargetXm8State;
            if (!info.HasProfileState)
            {
                // A price list with no profile state is stored with an empty profile code. Only an
                // Fendanex-pricing target then stamps it with the current or chosen profile.
                info.ProfileCode = "";
                if (targetXm8State != null)
                {
                    string profile = targetXm8State.ProfileCode;
                    string oldProfile = profile;
                    string changeReason;
                    try
                    {
                        // When the target has no current profile, a backup skips the item;
                        // otherwise the handler or a remembered answer picks one, with an empty
                        // remembered answer meaning an earlier cancel.
                        if (string.IsNullOrEmpty(profile))
                        {
                            if (xfrData.BackupMode)
                                return item.Skipped(CoreRS.SYS_SKIPPED_ITEM);
                            if (xfrProfileEventHandler != null)
                            {
                                var profiles = new List<string>(targetXm8State.CoreTables.GetValidProfiles());
                                string typeStr = XfrData.GetTypeDisplayName(item.DataType, targetXm8State, false);
                                string msg = CoreRS.SELECT_TARGET_PROFILE_FOR_TYPE_NAME(typeStr, item.Code);
                                string foundProfile = xfrData.GetSetToProfile(profile);
                                if (foundProfile != null)
                                {
                                    if (foundProfile == "")
                                        return item.Failed(CoreRS.USER_CANCELLED_OPERATION);
                                }
                                else
                                {
                                    SetProfileSameActionForEnum action;

                                    // A refusal with a wider scope is remembered as "", keyed by
                                    // the current profile for ThisProfileOnly or by null
                                    // otherwise; an accepted answer with a wider scope is
                                    // remembered the same way.
                                    if (!xfrProfileEventHandler(null, profiles, msg, targetXm8State, ref foundProfile, out action))
                                    {
                                        if (action != SetProfileSameActionForEnum.ThisItemOnly)
                                        {
                                            xfrData.AddToSetProfileActions(action == SetProfileSameActionForEnum.ThisProfileOnly ? profile : null, "");
                                        }

                                        return item.Failed(CoreRS.USER_CANCELLED_OPERATION);
                                    }
                                    if (action != SetProfileSameActionForEnum.ThisItemOnly)
                                    {
                                        xfrData.AddToSetProfileActions(action == SetProfileSameActionForEnum.ThisProfileOnly ? profile : null, foundProfile);
                                    }

                                }
                                // The target is switched to the chosen profile so that the pricing
                                // check below runs against it; the finally block switches back
                                // whenever the profile changed.
                                targetXm8State.ChangeProfile(foundProfile, out changeReason);
                                oldProfile = targetXm8State.ProfileCode;
                            }
                        }
                        // The list receives the profile code only when a profile is in effect and
                        // the target has PL_FENDANEX_PRICING available under it; otherwise it
                        // keeps the empty code.
                        if (!string.IsNullOrEmpty(oldProfile) &&
                            targetXm8State.IsAvailable(AvailableEnum.PL_FENDANEX_PRICING))
                            info.ProfileCode = oldProfile;
                    }
                    finally
                    {
                        if (oldProfile != profile)
                            targetXm8State.ChangeProfile(profile, out changeReason);
                    }
                }
            }

            // The item always follows the list's profile code, which may be empty.
            xfrData.ChangeCurrentItemProfile(info.ProfileCode);

            // Fendanex-priced lists are read-only and so cannot be renamed at conflicts.
            if (info.FendanexPricing)
                item.ReadOnly = true;
            // Rename rights come from the target state, or from the source state when there is no
            // target.
            if (xfrData.AllowRename)
            {
                var xm8State = targetXm8State ?? xfrData.SourceXm8State;
                if (!xm8State.IsAvailable(AvailableEnum.PL_CAN_RENAME_ITEMS))
                    xfrData.AllowRename = false;
            }

            return true;
        }

        /// <summary>
        /// Loads the PLD oc.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <param name="profileEvent"> </param>
        /// <param name="doc">The doc.</param>
        /// <returns></returns>
        private static bool LoadPLDoc(XfrData xfrData, XfrProfileEventHandler profileEvent, out Data.PLDoc.PLDoc doc)
        {
            XfrItem item = xfrData.CurrentItem;
            doc = item.Doc as Data.PLDoc.PLDoc;
            if (doc != null)
                return true;
            if (xfrData.SourceObjTbl == null)
            {
                string filename = item.GetFilename(xfrData.Path);
                doc = new Data.PLDoc.PLDoc();
                if (!doc.Load(filename, true))
                {
                    return item.Failed(doc.LastErrorMsg);
                }
            }
            else
            {
                var plTbl = xfrData.SourceObjTbl as IPriceList;
                if (plTbl == null)
                    return false;
                string reason;
                if (!plTbl.SelectDoc(item.Code, out doc, out reason))
                {
                    return item.Failed(reason ?? CoreRS.COULD_NOT_GET_FROM_TABLE);
                }
            }
            // The document is cached before the profile step so that later calls, such as
            // AddItemToPL after CheckRestorePLItemStamp, reuse it.
            item.Doc = doc;
            return SetPLDocProfile(xfrData, profileEvent);
        }

        /// <summary>
        /// Sends or copies one price list. A list with profile state and a real profile code, that
        /// is, not empty and not "--", must be a valid profile locally. Without a source table the
        /// list is restored from its file. Uploading to the XactNet home address needs upload
        /// rights in the list's profile; table destinations go to WritePriceListToTable, and
        /// everything else becomes a file.
        /// </summary>
        private bool WritePriceList(XfrData xfrData)
        {
            Data.PLDoc.PLDoc doc;
            if (!LoadPLDoc(xfrData, XfrProfileEvent, out doc))
                return false;
            PLInfoDoc info = doc.PLInfo;
            XfrItem item = xfrData.CurrentItem;
            if (info.HasProfileState && (!string.IsNullOrEmpty(info.ProfileCode)) && info.ProfileCode != "--" &&
                !xfrData.LocalXm8State.CoreTables.GetValidProfiles().Contains(info.ProfileCode))
            {
                return item.Failed(RS.PROFILE_NOT_INSTALLED(info.ProfileCode));
            }
            if (xfrData.SourceObjTbl == null)
                return RestoreSingleFile(xfrData);
            // An upload is a PL item whose recipient equals XactNetHome, ignoring case.
            bool uploadXNPL = item.DataType == XfrDataType.PL && String.Compare(xfrData.ToXNetAddr, SmartObject.XactNetHome, true) == 0;
            if (uploadXNPL && !xfrData.SourceXm8State.GetProfilesWithAvailable(AvailableEnum.PL_UI_EXT_UPLOAD).Contains(info.ProfileCode))
            {
                return item.Failed(RS.PL_UI_EXT_NO_UPLOAD_PRIV);
            }
            if (xfrData.DestType == XfrDestinationType.Table)
            {
                // A remote Fendanex target accepts only price lists that carry an assignment stamp.
                if (xfrData.TargetXm8State.CompanyType == CompanyTypeEnum.Fendanex && xfrData.TargetXm8State.IsRemote && info.AssignmentStamp.Trim().Length == 0)
                {
                    return item.Failed(RS.PL_HAS_NO_XA_STAMP);
                }
                return WritePriceListToTable(xfrData, doc);
            }
            if (uploadXNPL)
            {
                // Names of 18 or more characters are cut to 17 before "_" and the profile code are
                // appended: a 19-character name gives addSize 1 and keeps 19 + (1 - 3) = 17
                // characters. A 10-character name is kept whole. The result becomes both the
                // item's code and its renamed code.
                const int nameLen = 20;
                int addSize = nameLen - info.Name.Length;
                string newName = info.Name;
                if (addSize <= 2)
                    newName = info.Name.Substring(0, info.Name.Length + (addSize - 3));//makes length = 17
                info.Name = newName + "_" + info.ProfileCode;
                item.Code = item.RenamedCode = info.Name;
                // A fresh stamp is written into the list and onto the item, and the upload is
                // saved without double zip.
                string stamp = XfrUtils.GeneratePLStamp(xfrData.SourceXm8State);
                info.AssignmentStamp = stamp;
                doc.DoubleZip = false;
                item.Stamp = stamp;
                PriceList pl = new PriceList(doc);
                // The upload fails when the audit report cannot be produced, including when no
                // report handler is attached.
                if (!PriceListAuditReport(pl, xfrData)) // Audit rpt for sent XNPL
                    return item.Failed(RS.PL_AUDIT_RPT_FAILED);
            }
            return WritePriceListToFileSystem(xfrData, doc);
        }

        /// <summary>
        /// Caller-supplied report generator; it receives the price list, the PDF path to write and
        /// the engine's source state, and returns whether it succeeded.
        /// </summary>
        public delegate bool PriceListAuditRptHandler(PriceList pl, string fileName, IXm8State xm8State);

        public PriceListAuditRptHandler GeneratePriceListAuditRpt;

        /// <summary>
        /// Generates the audit report for uploading Xactnet task.
        /// </summary>
        /// <param name="pl">The pl.</param>
        /// <param name="xfrData">The XFR data.</param>
        /// <returns></returns>
        private bool PriceListAuditReport(PriceList pl, XfrData xfrData)
        {
            bool isGenerated = false;
            if (GeneratePriceListAuditRpt != null)
            {
                string reportFile = Path.Combine(xfrData.Path, "Price List Audit.pdf");
                if (GeneratePriceListAuditRpt(pl, reportFile, _sourceXm8State) && File.Exists(reportFile))
                {
                    var zip = new ZipFile(Path.Combine(xfrData.Path, "PL_AUDIT.PDF"));
                    zip.AddFile(reportFile);
                    string saveFailReason;
                    if (!zip.Save(out saveFailReason))
                        return false;
                    // The PDF is deleted once it is inside the zip; a delete failure is ignored.
                    DeleteFile(reportFile, out saveFailReason);
                    xfrData.AdditionalAttachmentFile = zip.ZipFilePath;
                    isGenerated = true;
                }
                // The original copy is removed from the list's info whenever a handler exists,
                // whether or not a report was produced, unless the zip save failed first.
                pl.PLDoc.PLInfo.RemoveOriginalCopy();
            }
            return isGenerated;
        }

        /// <summary>
        /// Runs the table conflict check, names the list by the renamed code and adds or updates it
        /// in the target price-list table.
        /// </summary>
        private bool WritePriceListToTable([NotNull] XfrData xfrData, [NotNull] Data.PLDoc.PLDoc doc)
        {
            var plTbl = xfrData.TargetObjTbl as IPriceList;
            if (plTbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            doc.PLInfo.Name = item.RenamedCode;
            if (!plTbl.AddOrUpdateDoc(null, doc.PLInfo.Name, doc))
                return item.Failed(RS.REP_UI_DEF_LST_UNABLE_TO_UPDATE);
            return item.Succeeded();
        }

        /// <summary>
        /// The file copy has ProtectDelete cleared while the loaded document is left as it was; the
        /// list's description becomes the item description.
        /// </summary>
        private bool WritePriceListToFileSystem([NotNull] XfrData xfrData, [NotNull] Data.PLDoc.PLDoc doc)
        {
            var copyDoc = new Data.PLDoc.PLDoc(doc);
            copyDoc.PLInfo.ProtectDelete = false;
            xfrData.CurrentItem.Desc = doc.PLInfo.Desc;
            return WriteOneToFile(xfrData, copyDoc);
        }

        /// <summary>
        /// Restores an archived price list into a live price-list table. As with archived
        /// estimates, only table destinations with an engine target state proceed. Renaming is
        /// always disabled, and the target must have file-restore rights for the list's profile.
        /// </summary>
        private bool WriteArchivedPriceList([NotNull] XfrData xfrData)
        {
            if (xfrData.DestType != XfrDestinationType.Table || _targetXm8State == null)
            {
                return false;
            }
            var sourceTable = xfrData.SourceObjTbl as IArchivedPriceList;
            if (sourceTable == null)
                return false;
            var destTable = xfrData.TargetObjTbl as IPriceList;
            if (destTable == null)
                return false;
            xfrData.AllowRename = false;
            Data.PLDoc.PLDoc doc;
            XfrItem item = xfrData.CurrentItem;
            string reason;
            bool good = sourceTable.SelectDoc(item.Code, out doc, out reason);
            if (!good)
                return item.Failed(reason);
            item.Doc = doc;
            // The profile must be settled before the rights check, because the check uses the
            // profile code that SetPLDocProfile may assign.
            if (!SetPLDocProfile(xfrData, XfrProfileEvent))
                return false;
            IXm8State targetXm8State = _targetXm8State;
            if (!targetXm8State.GetProfilesWithAvailable(AvailableEnum.PL_UI_FILE_RESTORE).Contains(doc.PLInfo.ProfileCode))
                return item.Failed(RS.IXRERIO_INSUF_PRIV);
            if (!TableItemCheck(xfrData, out good))
            {
                return good;
            }
            doc.PLInfo.Name = item.RenamedCode;
            if (!destTable.RestorePriceList(doc, out reason))
                return item.Failed(reason);
            return item.Succeeded();
        }

        /// <summary>
        /// Company headers are keyed by profile and code. An item with a blank profile returns
        /// false with no status recorded. Headers barred by CompanyHeaderAllowedToTransferIn are
        /// never written to a table or restored from a file; they end at the skip below, although
        /// they may still be sent as files.
        /// </summary>
        private bool WriteCompanyHeader(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            CompanyHeaderDoc doc;
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as ICompanyHeader;
                if (sourceTable == null)
                    return false;
                if (string.IsNullOrEmpty(item.ProfileCode))
                {
                    return false;
                }
                if (sourceTable.Get(item.ProfileCode, item.Code, out doc) && doc != null)
                {
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        if (CompanyHeaderAllowedToTransferIn(item))
                            return WriteCompanyHeaderToTable(xfrData, doc);
                    }
                    else
                    {
                        return WriteCompanyHeaderToFile(xfrData, doc);
                    }
                }
                else
                {
                    return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
                }
            }
            else
            {
                if (CompanyHeaderAllowedToTransferIn(item))
                    return RestoreSingleFile(xfrData);
            }
            return item.Skipped(CoreRS.SYS_SKIPPED_ITEM);
        }

        /// <summary>
        /// Refuses the codes "TRAV_FL" and "TRAV_NJ" in profile "68" and allows every other profile
        /// and code pair.
        /// </summary>
        private static bool CompanyHeaderAllowedToTransferIn([NotNull] XfrItem xfrItem)
        {
            string code = xfrItem.Code;
            string profile = xfrItem.ProfileCode;
            switch (profile)
            {
                case "68":
                    if (code == "TRAV_FL" || code == "TRAV_NJ")
                        return false;
                    else
                        break;
            }
            return true;
        }

        /// <summary>
        /// Runs the conflict check, renames the header to the renamed code and adds it under the
        /// item's profile.
        /// </summary>
        private bool WriteCompanyHeaderToTable(XfrData xfrData, CompanyHeaderDoc doc)
        {
            var tbl = xfrData.TargetObjTbl as ICompanyHeader;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            if (string.IsNullOrEmpty(item.ProfileCode))
            {
                return false;
            }
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            doc.Code = item.RenamedCode;
            if (!tbl.Add(item.ProfileCode, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        private bool WriteCompanyHeaderToFile(XfrData xfrData, CompanyHeaderDoc doc)
        {
            // A new header document is written so the caller's document keeps its code; the
            // header's name becomes the item description.
            var copyDoc = new CompanyHeaderDoc(doc);
            xfrData.CurrentItem.Desc = doc.Name;
            return WriteOneToFile(xfrData, copyDoc);
        }

        /// <summary>
        /// With a source table the macro is read by code and sent to a table or a file; without one
        /// it is restored from a file.
        /// </summary>
        private bool WriteMacro(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                Data.ProjDoc.MacroDoc doc;
                var sourceTable = xfrData.SourceObjTbl as IMacro;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                if (sourceTable.Get(item.Code, out doc) && doc != null)
                {
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteMacroToTable(xfrData, doc);
                    }
                    return WriteMacroToFile(xfrData, doc);
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// Adds a macro under the renamed code. A duplicate reported by the table gets its own
        /// already-exists message instead of the generic add failure.
        /// </summary>
        private bool WriteMacroToTable(XfrData xfrData, Data.ProjDoc.MacroDoc doc)
        {
            var tbl = xfrData.TargetObjTbl as IMacro;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            doc.Code = item.RenamedCode;
            bool isDupil = false;
            string desc = "";
            if (!tbl.Add(doc, ref isDupil, ref desc))
            {
                return isDupil ? item.Failed(RS.EWD2_MACRO_ALREADY_EXISTS(doc.Code)) : item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            }
            return item.Succeeded();
        }

        private bool WriteMacroToFile(XfrData xfrData, Data.ProjDoc.MacroDoc doc)
        {
            var copyDoc = new Data.ProjDoc.MacroDoc(doc);
            xfrData.CurrentItem.Desc = doc.Desc;
            return WriteOneToFile(xfrData, copyDoc);
        }

        /// <summary>
        /// The item needs a profile code, but the lookup uses the source table's current profile. A
        /// record whose text is null counts as not found.
        /// </summary>
        private bool WriteModelOpeningStatement(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                ModelOpeningStatementRecord rec;
                var sourceTable = xfrData.SourceObjTbl as IModelOpeningStatement;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;

                if (string.IsNullOrEmpty(item.ProfileCode))
                {
                    return false;
                }
                if (sourceTable.Get(sourceTable.Profile, item.Code, out rec) && rec != null && rec.Text != null)
                {
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteModelOpeningStatementToTable(xfrData, rec);
                    }
                    return WriteModelOpeningStatementToFile(xfrData, rec);
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// The statement is added under the item's profile and the renamed code, after the conflict
        /// check.
        /// </summary>
        private bool WriteModelOpeningStatementToTable(XfrData xfrData, ModelOpeningStatementRecord rec)
        {
            var tbl = xfrData.TargetObjTbl as IModelOpeningStatement;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            if (string.IsNullOrEmpty(item.ProfileCode))
            {
                return false;
            }
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            if (!tbl.Add(item.ProfileCode, item.RenamedCode, rec))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Packs the text into a zip with one UTF-8 entry named by the item code and stamped with
        /// the record's modification time; AddItemToModelOpenStatement reads that entry back by
        /// code.
        /// </summary>
        private bool WriteModelOpeningStatementToFile(XfrData xfrData, ModelOpeningStatementRecord rec)
        {
            XfrItem item = xfrData.CurrentItem;
            XactZip zip = new XactZip();
            zip.AddFile(item.Code, System.Text.Encoding.UTF8.GetBytes(rec.Text), rec.LastModified);
            item.Desc = string.Empty;
            byte[] bytes;
            if (!zip.SaveToByteArray(true, out bytes))
                return false;
            return WriteBytesToFile(xfrData, bytes);
        }

        #region Contact

        /// <summary>
        /// Adjuster contacts are written from a new ContactDoc built from the supplied document;
        /// without a source table the item is restored from its file.
        /// </summary>
        private bool WriteContact([NotNull] XfrData xfrData, [NotNull] ContactDoc doc)
        {
            if (xfrData.SourceObjTbl != null)
            {
                return WriteContactType(xfrData, ContactTypeEnum.Adjuster, new ContactDoc(doc));
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteEstimator([NotNull] XfrData xfrData, [NotNull] EstimatorDoc doc)
        {
            if (xfrData.SourceObjTbl != null)
            {
                return WriteContactType(xfrData, ContactTypeEnum.Estimator, new EstimatorDoc(doc));
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// Table destinations add the contact into the target table; every other destination writes
        /// the document as a file.
        /// </summary>
        private bool WriteContactType([NotNull] XfrData xfrData, ContactTypeEnum type, [NotNull] ContactDoc docCopy)
        {
            if (xfrData.DestType == XfrDestinationType.Table)
            {
                return WriteContactToTable(xfrData, type, docCopy);
            }
            return WriteOneToFile(xfrData, docCopy);
        }

        /// <summary>
        /// The row is created first if missing and the document stored afterwards, so the update
        /// always has a row to write to; both steps use the renamed code, which also becomes the
        /// document's quick code.
        /// </summary>
        private bool WriteContactToTable([NotNull] XfrData xfrData, ContactTypeEnum type, [NotNull] ContactDoc doc)
        {
            var tbl = xfrData.TargetObjTbl as IContact;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            doc.QuickCode = item.RenamedCode;
            if (!tbl.AddIfNotExist(type, item.RenamedCode))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            if (!tbl.UpdateDoc(type, item.RenamedCode, doc))
                return item.Failed(RS.REP_UI_DEF_LST_UNABLE_TO_UPDATE);

            return item.Succeeded();
        }

        #endregion

        #region Company

        /// <summary>
        /// Each company type passes a new document of its own class to WriteCompanyType, so the
        /// saved XML keeps that class's form.
        /// </summary>
        private bool WriteCompany([NotNull] XfrData xfrData, [NotNull] CompanyDoc doc)
        {
            if (xfrData.SourceObjTbl != null)
            {
                return WriteCompanyType(xfrData, new CompanyDoc(doc));
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteReference([NotNull] XfrData xfrData, [NotNull] ReferenceDoc doc)
        {
            if (xfrData.SourceObjTbl != null)
            {
                return WriteCompanyType(xfrData, new ReferenceDoc(doc));
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteAgency([NotNull] XfrData xfrData, [NotNull] EstAgencyDoc doc)
        {
            if (xfrData.SourceObjTbl != null)
            {
                return WriteCompanyType(xfrData, new EstAgencyDoc(doc));
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteContractor([NotNull] XfrData xfrData, [NotNull] ContractorDoc doc)
        {
            if (xfrData.SourceObjTbl != null)
            {
                return WriteCompanyType(xfrData, new ContractorDoc(doc));
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteCompanyType([NotNull] XfrData xfrData, [NotNull] CompanyDoc docCopy)
        {
            if (xfrData.DestType == XfrDestinationType.Table)
            {
                return WriteCompanyToTable(xfrData, docCopy);
            }
            return WriteOneToFile(xfrData, docCopy);
        }

        /// <summary>
        /// A target that is not a company table fails the item with an explicit message. Otherwise
        /// the row is created if missing and then updated, like contacts.
        /// </summary>
        private bool WriteCompanyToTable(XfrData xfrData, CompanyDoc doc)
        {
            XfrItem item = xfrData.CurrentItem;
            var tbl = xfrData.TargetObjTbl as ICompany;
            if (tbl == null)
                return item.Failed("Table is null or incorrect class");
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            doc.QuickCode = item.RenamedCode;
            if (!tbl.AddIfNotExist(item.RenamedCode))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            if (!tbl.UpdateDoc(item.RenamedCode, doc))
                return item.Failed(RS.REP_UI_DEF_LST_UNABLE_TO_UPDATE);

            return item.Succeeded();
        }

        #endregion

        #region ReportDefinition

        /// <summary>
        /// Sent report definitions may not be renamed. A missing document fails with the table's
        /// reason when it gave one, or the generic message otherwise.
        /// </summary>
        private bool WriteReportDefinition(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                if (xfrData.Action == XfrAction.Send)
                    xfrData.AllowRename = false;
                XfrItem item = xfrData.CurrentItem;
                string reason = string.Empty;
                var sourceTable = xfrData.SourceObjTbl as IReportDefinition;
                if (sourceTable == null)
                    return false;
                var doc = sourceTable.GetReportDoc(item.Code, ref reason);
                if (doc != null)
                {
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteReportDefinitionToTable(xfrData, doc);
                    }
                    return WriteReportDefinitionToFile(xfrData, doc);
                }
                return item.Failed(string.IsNullOrEmpty(reason) ? CoreRS.COULD_NOT_GET_FROM_TABLE : reason);
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteReportDefinitionToTable(XfrData xfrData, ReportDoc doc)
        {
            var tbl = (IReportDefinition)xfrData.TargetObjTbl;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            // The record takes the renamed code as its name and the item's description.
            var rec = new ReportDefinitionRec { Name = item.RenamedCode, Desc = item.Desc, Doc = doc };
            string reason = string.Empty;
            bool isDupil = false;
            if (!tbl.Add(rec, ref isDupil, ref reason))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Stores the definition's buffer as a "BLOB.IXRERIO" entry, which RestoreReportDefinitions
        /// reads back. A null document or a failed zip save passes null bytes on to
        /// WriteBytesToFile.
        /// </summary>
        private bool WriteReportDefinitionToFile(XfrData xfrData, ReportDoc doc)
        {
            byte[] data = null;
            if (doc != null)
            {                
                byte[] buffer = doc.SaveDocToBuffer();
                var zip = new XactZip();
                zip.AddFile("BLOB.IXRERIO", buffer, DateTime.Now);
                if (!zip.SaveToByteArray(true, out data))
                    data = null;
            }
            return WriteBytesToFile(xfrData, data);
        }

        #endregion

        #region ReportTemplates

        private bool WriteReportTemplate(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                if (xfrData.DestType == XfrDestinationType.Table)
                {
                    return WriteReportTemplateToTable(xfrData);
                }
                return WriteReportTemplateToFile(xfrData);
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// A report template lives in two tables: the document record is copied first and then the
        /// template record, both renamed to the renamed code. The template is written with
        /// UpdateOrAdd, so an existing record of that name is updated rather than duplicated.
        /// </summary>
        private bool WriteReportTemplateToTable(XfrData xfrData)
        {
            var tbl = (IReportTemplate)xfrData.TargetObjTbl;
            var docTbl = xfrData.TargetXm8State.CoreTables.ReportTemplateDoc;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            ReportTemplateDocRec templateRec;
            var sourceDocTbl = xfrData.SourceXm8State.CoreTables.ReportTemplateDoc;
            if (!sourceDocTbl.Get(item.Code, out templateRec) || templateRec == null)
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            templateRec.Name = item.RenamedCode;
            string reason = string.Empty;
            if (!docTbl.Add(templateRec, ref reason))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);

            var sourceTable = xfrData.SourceObjTbl as IReportTemplate;
            if (sourceTable == null)
                return false;
            ReportTemplateRec rec;
            if (!sourceTable.Get(item.Code, out rec) || rec == null)
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            rec.Name = item.RenamedCode;
            if (!tbl.UpdateOrAdd(rec, ref reason))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Exports the template as XML data and schema files to the temporary folder, packs them as
        /// "DATASET.IXRERIO" and "SCHEMA.IXRERIO", which RestoreReports expects, and deletes the
        /// temporary files before writing the zip.
        /// </summary>
        private bool WriteReportTemplateToFile(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename, filenameSchema;
            var sourceTable = xfrData.SourceObjTbl as IReportTemplate;
            if (sourceTable == null)
                return false;
            if (!sourceTable.ExportXml(Paths.GetTempPath(xfrData.Instance), item.Code, out filename, out filenameSchema))
                return item.Failed(CoreRS.COULD_NOT_EXPORT_FROM_TABLE);

            DateTime modified = DateTime.Now;
            var zip = new XactZip();
            zip.AddFile("DATASET.IXRERIO", File.ReadAllBytes(filename), modified);
            zip.AddFile("SCHEMA.IXRERIO", File.ReadAllBytes(filenameSchema), modified);
            string reason;
            DeleteFile(filename, out reason);
            DeleteFile(filenameSchema, out reason);

            byte[] data;
            if (!zip.SaveToByteArray(true, out data))
                data = null;
            return WriteBytesToFile(xfrData, data);
        }

        #endregion

        #region SketchTemplate

        /// <summary>
        /// Sketch templates with a source table are read along with their system flag and sent to a
        /// table or a file, skipping templates that are barred from transfer in. Without a source
        /// table they are restored from file, and a code containing spaces is first copied to a
        /// temporary file named with underscores.
        /// </summary>
        private bool WritbrimeRelTemplate(XfrData xfrData)
        {
            bool retVal = false;
            XfrItem item = xfrData.CurrentItem;
            if (xfrData.SourceObjTbl != null)
            {
                bool isSystem;
                XactDoc doc;
                var sourceTable = xfrData.SourceObjTbl as ISketchTemplate;
                if (sourceTable == null)
                    return false;
                if (sourceTable.Get(item.Code, out isSystem, out doc) && doc != null)
                {
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        if (SketchTemplateAllowedToTransferIn(item))
                            retVal = WritbrimeRelTemplateToTable(xfrData, doc, isSystem);
                        else
                            retVal = item.Skipped(CoreRS.SYS_SKIPPED_ITEM);
                    }
                    else
                    {
                        retVal = WritbrimeRelTemplateToFile(xfrData, doc);
                    }
                }
                else
                {
                    retVal = item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
                }
            }
            else
            {
                if (SketchTemplateAllowedToTransferIn(item))
                {
                    // Example: a code "MY TEMPLATE" is copied as "MY_TEMPLATE" plus the type's
                    // extension into the temporary folder. The path and code are pointed at the
                    // copy for the restore, the path is set back afterwards and the copy is
                    // deleted.
                    if (item.Code.Contains(" "))//file has space                                       
                    {
                        string dataExt, folderName;
                        XfrData.GetXfrFileNameExtension(item.DataType, out dataExt, out folderName);
                        string origFile = Path.Combine(xfrData.Path, item.Code + "." + folderName); //file with space
                        string newName = item.Code.Replace(' ', '_');
                        string newPath = Paths.GetTempPath(xfrData.Instance);
                        string newFile = Path.Combine(newPath, newName + '.' + folderName); //file without space
                        try
                        {
                            File.Copy(origFile, newFile, true);
                            string oldPath = xfrData.Path;
                            xfrData.Path = newPath;
                            item.Code = newName;
                            item.FilenameOverride = newName + "." + folderName;
                            item.Filename = newFile;
                            retVal = RestoreSingleFile(xfrData);
                            xfrData.Path = oldPath;
                            File.Delete(newFile);
                            return retVal;
                        }
                        catch (Exception e)
                        {
                            // An IO failure during the copy or restore is recorded on the item,
                            // and false is returned.
                            item.Failed(e.Message);
                            return retVal;
                        }
                    }

                    retVal = RestoreSingleFile(xfrData);
                }
                else
                {
                    retVal = item.Skipped(CoreRS.SYS_SKIPPED_ITEM);
                }
                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// Refuses only the code "CONICAL-6".
        /// </summary>
        private static bool SketchTemplateAllowedToTransferIn(XfrItem xfrItem)
        {
            return xfrItem.Code != "CONICAL-6";
        }

        /// <summary>
        /// The template is saved to bytes and added under the renamed code, keeping the source's
        /// system flag.
        /// </summary>
        private bool WritbrimeRelTemplateToTable(XfrData xfrData, XactDoc doc, bool isSystem)
        {
            var tbl = (ISketchTemplate)xfrData.TargetObjTbl;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            byte[] bytes;
            if (!doc.Save(out bytes, true))
                return item.Failed(CoreRS.COULD_NOT_SAVE_XML);
            if (!tbl.Add(item.RenamedCode, isSystem, bytes))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        private bool WritbrimeRelTemplateToFile(XfrData xfrData, XactDoc doc)
        {
            // The copy is double-zipped for every destination except XactNet, matching project
            // files, and the description is cleared.
            var copyDoc = new XactDoc(doc) { DoubleZip = xfrData.DestType != XfrDestinationType.XactNet };
            byte[] bytes;
            if (!copyDoc.SaveZip(out bytes))
            {
                XfrItem item = xfrData.CurrentItem;
                return item.Failed(CoreRS.COULD_NOT_SAVE_XML);
            }
            xfrData.CurrentItem.Desc = string.Empty;
            return WriteBytesToFile(xfrData, bytes);
        }

        #endregion

        #region PLFilter

        /// <summary>
        /// PL filters are read by code from the source filter table; without a source table they
        /// are restored from a file.
        /// </summary>
        private bool WritePLFilter(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                PLFilterDoc doc;
                var sourceTable = xfrData.SourceObjTbl as IPriceListFilter;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                if (sourceTable.Get(item.Code, out doc) && doc != null)
                {
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WritePLFilterToTable(xfrData, doc);
                    }
                    return WritePLFilterToFile(xfrData, doc);
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// The filter is renamed to the renamed code and added after the conflict check.
        /// </summary>
        private bool WritePLFilterToTable(XfrData xfrData, PLFilterDoc doc)
        {
            var tbl = (IPriceListFilter)xfrData.TargetObjTbl;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            doc.Name = item.RenamedCode;
            if (!tbl.Add(doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        private bool WritePLFilterToFile(XfrData xfrData, PLFilterDoc doc)
        {
            var copyDoc = new PLFilterDoc(doc);
            return WriteOneToFile(xfrData, copyDoc);
        }

        #endregion

        #region Process Activity

        /// <summary>
        /// Writes the process activity.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <returns></returns>
        private bool WriteProcessActivity(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                ProcessActivityRecord rec;
                var sourceTable = xfrData.SourceObjTbl as IProcessActivity;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                string proc, act, reason;
                if (!XfrData.SplitProcessActivityCode(item.Code, out proc, out act, out reason))
                {
                    return item.Failed(reason);
                }
                if (sourceTable.Get(proc, act, out rec) && rec != null)
                {
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteProcessActivityToTable(xfrData, rec);
                    }
                    return WriteProcessActivityToFile(xfrData, rec);
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// The renamed code is split again so that a rename changes the record's process and
        /// activity. A split failure here returns false without recording a status.
        /// </summary>
        private bool WriteProcessActivityToTable(XfrData xfrData, [NotNull] ProcessActivityRecord rec)
        {
            var tbl = (IProcessActivity)xfrData.TargetObjTbl;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            string proc, act, reason;
            if (!XfrData.SplitProcessActivityCode(item.RenamedCode, out proc, out act, out reason))
            {
                return false;
            }
            rec.Process = proc;
            rec.Activity = act;
            // The second argument is passed as true on every add in this file, both here and in
            // AddItemToProcessActivity.
            if (!tbl.Add(rec, true))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        private bool WriteProcessActivityToFile(XfrData xfrData, ProcessActivityRecord rec)
        {
            return WriteOneToFile(xfrData, rec.ToDoc());
        }

        #endregion

        /// <summary>
        /// Work orders come from a ProjWorkOrdersDoc list instead of a table interface; without a
        /// source the item is received from a file.
        /// </summary>
        private bool WriteWorkOrder(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                ProjWorkOrderDoc doc;
                var docList = xfrData.SourceObjTbl as ProjWorkOrdersDoc;
                if (docList == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                if (docList.Get(item.Code, out doc) && doc != null)
                {
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteWorkOrderToTable(xfrData, doc);
                    }
                    return WriteWorkOrderToFile(xfrData, doc);
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// The order is copied, renamed and appended to the target list. The Add call reports
        /// nothing back, so the item is always marked succeeded.
        /// </summary>
        private bool WriteWorkOrderToTable(XfrData xfrData, ProjWorkOrderDoc doc)
        {
            var copyDoc = new ProjWorkOrderDoc(doc);
            var tbl = xfrData.TargetObjTbl as ProjWorkOrdersDoc;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }

            copyDoc.Name = item.RenamedCode;
            tbl.Add(copyDoc);
            return item.Succeeded();
        }

        private bool WriteWorkOrderToFile(XfrData xfrData, ProjWorkOrderDoc woDoc)
        {
            var copyDoc = new ProjWorkOrderDoc(woDoc);
            return WriteOneToFile(xfrData, copyDoc);
        }

        /// <summary>
        /// A user with no project defaults is skipped with a no-items reason instead of failing.
        /// </summary>
        private bool WriteUserProjectDefaults(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IUserProfileData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                if (sourceTable.Get(item.Code, UserProfileDataType.ProjectDefaults, out doc) && doc != null)
                {
                    var typedDoc = new ProjDefaultsDoc();
                    typedDoc.CloneReferenceFrom(doc);
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteUserProjectDefaultsToTable(xfrData, typedDoc);
                    }
                    return WriteProjectDefaultsToFile(xfrData, typedDoc);
                }
                return item.Skipped(CoreRS.NO_ITEMS_FOUND);
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteUserProjectDefaultsToTable(XfrData xfrData, ProjDefaultsDoc doc)
        {
            var tbl = xfrData.TargetObjTbl as IUserProfileData;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            if (!tbl.Add(item.RenamedCode, UserProfileDataType.ProjectDefaults, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// The file copy is stamped with the user code and profile code, and its description is the
        /// profile code. AddItemToUserProjectDefaults and AddItemToSysProjectDefaults check these
        /// stamps against the item and clear them before storing.
        /// </summary>
        private bool WriteProjectDefaultsToFile(XfrData xfrData, ProjDefaultsDoc doc)
        {
            var copy = new ProjDefaultsDoc(doc);
            XfrItem item = xfrData.CurrentItem;
            copy.UserCode = item.Code;
            copy.ProjDefaultsDocProfileCode = item.ProfileCode;
            xfrData.CurrentItem.Desc = item.ProfileCode;
            return WriteOneToFile(xfrData, copy);
        }

        /// <summary>
        /// System project defaults are stored once per profile-data table, so the lookup uses the
        /// fixed ProjectDefaults key instead of the item code.
        /// </summary>
        private bool WriteSysProjectDefaults(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IProfileData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                if (sourceTable.Get(ProfileDataTypes.ProjectDefaults, out doc) && doc != null)
                {
                    var typedDoc = new ProjDefaultsDoc();
                    typedDoc.CloneReferenceFrom(doc);
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteSysProjDefaultsToTable(xfrData, typedDoc);
                    }
                    return WriteProjectDefaultsToFile(xfrData, typedDoc);
                }
                return item.Skipped(CoreRS.NO_ITEMS_FOUND);
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteSysProjDefaultsToTable(XfrData xfrData, ProjDefaultsDoc doc)
        {
            var tbl = (IProfileData)xfrData.TargetObjTbl;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            if (!tbl.Add(ProfileDataTypes.ProjectDefaults, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        #region Sketch Options

        /// <summary>
        /// User sketch options are read per user code and are skipped when missing.
        /// </summary>
        private bool WriteUserSketchOptions(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IUserProfileData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                if (sourceTable.Get(item.Code, UserProfileDataType.SketchOptions, out doc) && doc != null)
                {
                    var typedDoc = new SketchOptionsDoc();
                    typedDoc.CloneReferenceFrom(doc);
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteUserSketchOptionsToTable(xfrData, typedDoc);
                    }
                    return WritbrimeRelOptionsToFile(xfrData, typedDoc);
                }
                return item.Skipped(CoreRS.NO_ITEMS_FOUND);
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteUserSketchOptionsToTable(XfrData xfrData, SketchOptionsDoc doc)
        {
            var tbl = xfrData.TargetObjTbl as IUserProfileData;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            if (!tbl.Add(item.RenamedCode, UserProfileDataType.SketchOptions, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Only the description is set to the profile code; the document gets no stamp, and
        /// AddItemToUserSketchOptions and AddItemToSysSketchOptions check none.
        /// </summary>
        private bool WritbrimeRelOptionsToFile(XfrData xfrData, SketchOptionsDoc doc)
        {
            var copy = new SketchOptionsDoc(doc);
            XfrItem item = xfrData.CurrentItem;
            xfrData.CurrentItem.Desc = item.ProfileCode;
            return WriteOneToFile(xfrData, copy);
        }

        private bool WriteSysSketchOptions(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IProfileData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                if (sourceTable.Get(ProfileDataTypes.SketchOptions, out doc) && doc != null)
                {
                    var typedDoc = new SketchOptionsDoc();
                    typedDoc.CloneReferenceFrom(doc);
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteSysSketchOptionsToTable(xfrData, typedDoc);
                    }
                    return WritbrimeRelOptionsToFile(xfrData, typedDoc);
                }
                return item.Skipped(CoreRS.NO_ITEMS_FOUND);
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteSysSketchOptionsToTable(XfrData xfrData, SketchOptionsDoc doc)
        {
            var tbl = (IProfileData)xfrData.TargetObjTbl;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            if (!tbl.Add(ProfileDataTypes.SketchOptions, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        #endregion

        #region MSB Sys / Profile System Settings

        /// <summary>
        /// Profile system settings use the fixed SystemSettings key, like system project defaults.
        /// </summary>
        private bool WriteSystemSettings(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IProfileData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                if (sourceTable.Get(ProfileDataTypes.SystemSettings, out doc) && doc != null)
                {
                    var typedDoc = new SystemSettingsDoc();
                    typedDoc.CloneReferenceFrom(doc);
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteSystemSettingsToTable(xfrData, typedDoc);
                    }
                    return WriteSystemSettingsToFile(xfrData, typedDoc);
                }
                return item.Skipped(CoreRS.NO_ITEMS_FOUND);
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteSystemSettingsToTable(XfrData xfrData, SystemSettingsDoc doc)
        {
            var tbl = (IProfileData)xfrData.TargetObjTbl;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }
            if (!tbl.Add(ProfileDataTypes.SystemSettings, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Stamps the copy with the item code and profile code, which AddItemToSystemSettings later
        /// checks and clears.
        /// </summary>
        private bool WriteSystemSettingsToFile(XfrData xfrData, SystemSettingsDoc doc)
        {
            var copy = new SystemSettingsDoc(doc);
            XfrItem item = xfrData.CurrentItem;
            copy.Code = item.Code;
            copy.ProfileCode = item.ProfileCode;
            xfrData.CurrentItem.Desc = item.ProfileCode;
            return WriteOneToFile(xfrData, copy);
        }

        #endregion

        #region Send / Restore System Settings

        /// <summary>
        /// Writes every item of a system-table set, counting failures; exceptions are handled
        /// inside WriteCurrentSystemInfo, and StopProcessing always runs. It returns true only when
        /// no item failed, and also when there were no items at all.
        /// </summary>
        private bool WriteOneSystemInfo(XfrData xfrData)
        {
            int numFail = 0;
            xfrData.StartProcessing(CoreRS.PROCESSING);
            try
            {
                XfrItem item;
                if (xfrData.GetFirstItem(out item, true))
                {                    
                    do
                    {
                        if (!WriteCurrentSystemInfo(xfrData))
                        {
                            ++numFail;
                        }
                    }
                    while (!MaxReached() && xfrData.GetNextItem(ref item, true));
                }
            }
            finally
            {
                xfrData.StopProcessing();
            }
            return numFail == 0;
        }

        /// <summary>
        /// Writes one system item. Without source system tables it is restored from a file instead.
        /// A source where every table reports a Count(1) of zero succeeds with a no-items reason
        /// and writes nothing. Otherwise the source is locked exclusively for the export, and the
        /// lock is released in finally. Any exception becomes the item's failure.
        /// </summary>
        private bool WriteCurrentSystemInfo(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            try
            {
                if (xfrData.SourceSysTbls == null)
                    return RestoreSysItems(xfrData);

                bool nothingToBackup = true;

                for (int i = 0; i < xfrData.SourceSysTbls.Length; i++)
                {
                    if (xfrData.SourceSysTbls[i].Count(1) > 0)
                    {
                        nothingToBackup = false;
                        break;
                    }
                }

                if (nothingToBackup)
                {
                    item.Reason = CoreRS.NO_ITEMS_FOUND;
                    return item.Succeeded();
                }

                string reason;
                if (!xfrData.LockSource(item.ProfileCode, item.Code, LockTypeEnum.Exclusive, out reason))
                    return item.Failed(reason);

                try
                {
                    switch (xfrData.DestType)
                    {
                        case XfrDestinationType.Path:
                        case XfrDestinationType.XactNet:
                        case XfrDestinationType.Online:
                            return WriteOneSystemInfoToPath(xfrData);

                        case XfrDestinationType.Table:
                            return WriteOneSystemInfoToTable(xfrData);
                        // Destinations other than the four listed return false without recording a
                        // status, though the source lock is still released.
                        default:
                            return false;
                    }
                }
                finally
                {
                    xfrData.UnlockSource(item.ProfileCode, item.Code);
                }
            }
            catch (Exception e)
            {
                return item.Failed(e.Message);
            }
        }

        /// <summary>
        /// Exports every source system table into a fresh temporary "Xfer" folder and packs it into
        /// the item's file, or into a memory zip for online sends. The temporary folder is removed
        /// on failures and cleared at the start of the next export.
        /// </summary>
        private bool WriteOneSystemInfoToPath(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            bool shouldDelete = false;
            var confirmFlag = XfrConfirmFlag.Continue;
            // For an existing file, DoSysConflictResolution replaces the preset flag with the
            // item's or the data's stored action. With XactNet or Online, dontAsk prevents a
            // prompt, so when nothing is stored the file is neither deleted nor skipped and the
            // export goes ahead.
            if (File.Exists(filename))
            {
                bool dontAsk = false;
                confirmFlag = XfrConfirmFlag.Skip;
                if (xfrData.DestType == XfrDestinationType.XactNet || xfrData.DestType == XfrDestinationType.Online)
                {
                    dontAsk = true;
                    confirmFlag = XfrConfirmFlag.Overwrite;
                }

                bool result;
                if (!DoSysConflictResolution(xfrData, dontAsk, ref confirmFlag, out result, out shouldDelete))
                    return result;
            }
            string tmpPath = Path.Combine(Paths.GetTempPath(xfrData.Instance), "Xfer");
            try
            {
                if (shouldDelete)
                    File.Delete(filename);
                // The folder is emptied and recreated so that files from an earlier export do not
                // end up in this zip.
                DeleteDirectory(tmpPath);
                Directory.CreateDirectory(tmpPath);
                var files = new List<string>();
                string reason = default(string);
                for (int i = 0; i < xfrData.SourceSysTbls.Length; i++)
                {
                    // A single failing table export aborts the whole item with that table's
                    // reason.
                    if (!xfrData.SourceSysTbls[i].Export(tmpPath, true, ExportStyleEnum.OnlyOne, false, false, ref files, out reason))
                    {
                        DeleteDirectory(tmpPath);
                        return item.Failed(reason);
                    }
                }

                if (xfrData.DestType == XfrDestinationType.Online)
                {
                    XactZip zip = new XactZip();
                    foreach (string file in Directory.GetFiles(tmpPath))
                    {
                        if (!zip.AddFile(file, out reason))
                        {
                            DeleteDirectory(tmpPath);
                            return item.Failed(reason);
                        }
                    }

                    byte[] data;
                    // A failed in-memory zip returns without removing the temporary folder; it is
                    // cleared at the next export.
                    if (!zip.SaveToByteArray(false, out data))
                        return item.Failed(CoreRS.COULD_NOT_SAVE_ZIP);
                    item.ByteArray = data;                    
                    SendToOnline(xfrData);
                }
                else
                {
                    XactZip zip = new XactZip();
                    if (!zip.CreateZip(tmpPath, filename, out reason))
                    {
                        DeleteDirectory(tmpPath);
                        return item.Failed(reason);
                    }
                }
            }
            catch (Exception e)
            {
                DeleteDirectory(tmpPath);
                return item.Failed(e.Message);
            }
            // As for single files, a failure to create the XnetSend files returns false without
            // this method recording a status.
            if (!XfrSmartObj.CreateXnetSendFiles(xfrData))
                return false;
            return item.Succeeded();
        }

        /// <summary>
        /// Settles a conflict for system data. The incoming flag value is always replaced by the
        /// item's stored action, then the data's; a prompt follows only when neither gives a
        /// decision and dontAsk is false. Cancel aborts, Skip skips, Overwrite asks for deletion,
        /// and MergeOrRename or Continue proceed without deleting.
        /// </summary>
        private bool DoSysConflictResolution([NotNull] XfrData xfrData, bool dontAsk, ref XfrConfirmFlag flag, out bool result, out bool delete)
        {
            result = true;
            delete = false;
            XfrItem item = xfrData.CurrentItem;
            flag = ConflictActionToFlag(item.ConflictAction);
            if (flag == XfrConfirmFlag.Continue)
            {
                flag = ConflictActionToFlag(xfrData.GetCurrentConflictAction());
            }

            if (flag == XfrConfirmFlag.Continue && !dontAsk)
            {
                flag = DoXfrConfirm(xfrData);
            }

            switch (flag)
            {
                case XfrConfirmFlag.Cancel:
                    result = item.Aborted(CoreRS.USER_CANCELLED_OPERATION);
                    return false;

                case XfrConfirmFlag.Overwrite:
                    delete = true;
                    break;

                case XfrConfirmFlag.Skip:
                    result = item.Skipped(CoreRS.USER_SKIPPED_ITEM);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Copies system tables into target tables. The user is asked only when some target table
        /// reports rows by Count(1). The source is exported to the temporary folder before any
        /// target row is removed, so a failed export leaves the target untouched. An overwrite
        /// clears the target, then every target table imports the folder.
        /// </summary>
        private bool WriteOneSystemInfoToTable(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            bool dontAsk = true;
            for (int i = 0; i < xfrData.TargetSysTbls.Length; i++)
            {
                if (xfrData.TargetSysTbls[i].Count(1) > 0)
                {
                    dontAsk = false;
                    break;
                }
            }

            bool deleteAll = false;
            if (!dontAsk)
            {
                var flag = XfrConfirmFlag.Skip;
                bool result;
                if (!DoSysConflictResolution(xfrData, false, ref flag, out result, out deleteAll))
                    return result;
            }

            string tmpPath = Path.Combine(Paths.GetTempPath(xfrData.Instance), "Xfer");
            try
            {
                DeleteDirectory(tmpPath);
                Directory.CreateDirectory(tmpPath);
                string reason;
                // LossInfo targets need modify access before the import; other types pass straight
                // through.
                if (!SetupSysModifyTable(xfrData, true, out reason))
                    return item.Failed(reason);
                var files = new List<string>();
                for (int i = 0; i < xfrData.SourceSysTbls.Length; i++)
                {
                    if (!xfrData.SourceSysTbls[i].Export(tmpPath, true, ExportStyleEnum.OnlyOne, false, false, ref files, out reason))
                        return item.Failed(reason);
                }

                if (deleteAll && !xfrData.RemoveAllFromTable(false, out reason))
                    return item.Failed(reason);

                for (int i = 0; i < xfrData.TargetSysTbls.Length; i++)
                {
                    if (!WriteOneSystemInfoToTableHelper(xfrData.TargetSysTbls[i], xfrData.TargetXm8State, tmpPath, out reason))
                        return item.Failed(reason);
                }
                return item.Succeeded();

            }
            catch (Exception e)
            {
                return item.Failed(e.Message);
            }
            finally
            {
                // The temporary folder is removed on every exit, including returns from inside the
                // try.
                DeleteDirectory(tmpPath);
            }
        }

        /// <summary>
        /// Imports one table from the folder with all three import options false and the table's
        /// own pre-write function. PCA tables then get missing policy types added to the target's
        /// modify table.
        /// </summary>
        private static bool WriteOneSystemInfoToTableHelper(ITable table, IXm8State xm8State, string tmpPath, out string reason)
        {
            PreWriteResultEnum[] results;
            if (!table.Import(new RealDirectory(tmpPath), new ImportOptions(false, false, false), table.GetPreWriteFunctionForUpdate(), out results, null, out reason))
                return false;

            // make sure the modify table always contains at least one policy type
            if (table is IPCA)
                AddPCAPolicyTypesIfNeeded(xm8State.Xm8Tables.PCAModify);
            return true;
        }

        /// <summary>
        /// Gets the query overwrite system tbl message.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        private static string GetQueryOverwriteSysTblMsg(XfrDataType dataType)
        {
            string msg = "";
            XfrDataType type = dataType;
            switch (type)
            {
                case XfrDataType.GroupCode:
                    msg = RS.DATA_TRANS_OVERWRITE_GRP_CODE;
                    break;

                case XfrDataType.MOS:
                    msg = RS.DATA_TRANS_OVERWRITE_MOS;
                    break;

                case XfrDataType.LossInfo:
                    msg = RS.DATA_TRANS_OVERWRITE_EBRCB;
                    break;

                case XfrDataType.PrecollectedNote:
                    msg = RS.DATA_TRANS_OVERWRITE_PRC_NOTE;
                    break;

                case XfrDataType.FNOL:
                    msg = RS.DATA_TRANS_OVERWRITE_TOL;
                    break;

                case XfrDataType.Coverage:
                    msg = RS.DATA_TRANS_OVERWRITE_COVERAGE;
                    break;

                case XfrDataType.UnitType:
                    msg = RS.DATA_TRANS_OVERWRITE_UNIT_TYPE;
                    break;

                case XfrDataType.Tag:
                    msg = RS.DATA_TRANS_OVERWRITE_TAG;
                    break;

            }
            return msg;
        }

        /// <summary>
        /// Queries the overwrite system TBL.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="onFileSystem">if set to <c>true</c> [on file system].</param>
        /// <returns></returns>
        public static XfrConfirmFlag QueryOverwriteSysTbl(XfrDataType dataType, bool onFileSystem)
        {
            var msg = GetQueryOverwriteSysTblMsg(dataType);
            if (!onFileSystem)
            {
                bool skipCache = false;
                bool doMergeChangesOpt = true;

                XfrDataType type = dataType;
                switch (type)
                {
                    case XfrDataType.LossInfo:
                        skipCache = true;
                        doMergeChangesOpt = false;
                        break;
                }
                if (skipCache && XfrSysConfirm != null)
                {
                    return XfrSysConfirm(msg, doMergeChangesOpt);
                }
            }
            if (CoreMessageYesNoQuestionEqualYes != null && CoreMessageYesNoQuestionEqualYes(msg))
                return XfrConfirmFlag.Overwrite;
            return XfrConfirmFlag.Skip;
        }

        /// <summary>
        /// Static so that the static QueryOverwriteSysTbl can reach it.
        /// </summary>
        public static XfrSysConfirmHandler XfrSysConfirm;
        public delegate XfrConfirmFlag XfrSysConfirmHandler(string msg, bool mergeOpt);

        /// <summary>
        /// Instance message hooks, all optional: info is used by DisplayExtraInfo and warning by
        /// CheckDrive; the static yes/no hook is used by QueryOverwriteSysTbl.
        /// </summary>
        public CoreMessageInfoHandler CoreMessageInfo;
        public CoreMessageWarningHandler CoreMessageWarning;
        public static CoreMessageYesNoQuestionEqualYesHandler CoreMessageYesNoQuestionEqualYes;
        public delegate void CoreMessageInfoHandler(string message);
        public delegate void CoreMessageWarningHandler(string message);
        public delegate void CoreMessageSeriousErrorHandler(string message);
        public delegate bool CoreMessageYesNoQuestionEqualYesHandler(String message);

        /// <summary>
        /// XfrConfirm answers conflicts, XfrRename supplies renamed codes and XfrProfileEvent picks
        /// a target profile. A null XfrConfirm skips conflicting items, a null XfrRename fails a
        /// requested rename, and a null XfrProfileEvent leaves estimates that need a profile
        /// cancelled.
        /// </summary>
        public XfrConfirmHandler XfrConfirm;
        public XfrRenameHandler XfrRename;
        public XfrProfileEventHandler XfrProfileEvent;

        /// <summary>
        /// Returns false when the user cancels; the selected profile comes back through the ref
        /// argument, and the scope of the answer through the out argument.
        /// </summary>
        public delegate bool XfrProfileEventHandler(string profileName, IEnumerable<string> allowedProfiles, string messageText,
            IXm8State targetXm8State, ref string xfrProfileSelectedProfileCode, out SetProfileSameActionForEnum setProfileAction);

        protected readonly ConflictActions _conflictActions;
        private readonly IXm8State _sourceXm8State;
        private readonly IXm8State _targetXm8State;
        /// <summary>
        /// Holds the data being restored while ImportXml calls back into TemplatePreWrite, whose
        /// delegate signature has no room for it; RestoreReports sets it just before the import.
        /// </summary>
        private XfrData _tmpXfrData;

        #endregion

        #region Profile

        /// <summary>
        /// Makes sure the modify table has a "Policy Type" record for every other selection type,
        /// leaving out "Fraud Language" and "SDCP". Example: with items of type "X" and no "Policy
        /// Type" item coded "X", one record of type "Policy Type" with code "X" is added. An
        /// existing "Policy Type" coded "SDCP" is deleted afterwards.
        /// </summary>
        internal static void AddPCAPolicyTypesIfNeeded([CanBeNull]IPCA pcaModify)
        {
            if (pcaModify == null)
                return;
            List<PCASelectionItem> items = pcaModify.GetSelectionItems(null);
            if (items == null)
                return;
            var policyTypes = new Core.Sys.SysDictionary<string>();
            var existingKeys = new Core.Sys.SysDictionary<string>();
            foreach (var item in items)
            {
                if (item.Type == "Policy Type")
                    existingKeys.AddIfNotExists(item.Code);
                else if ((item.Type != "Fraud Language") && (item.Type != "SDCP"))
                    policyTypes.AddIfNotExists(item.Type);
            }
            foreach (var policyType in policyTypes)
            {
                if (!existingKeys.Contains(policyType))
                {
                    var rec = new PCADocRecord
                    {
                        Type = "Policy Type",
                        Code = policyType
                    };
                    pcaModify.Add(rec);
                }

            }
            if (existingKeys.Contains("SDCP"))
                pcaModify.Delete("Policy Type", "SDCP", false);
        }

        /// <summary>
        /// Restores system tables from the item's zip file. A missing file is skipped. The profile
        /// must validate, and the user is asked only when some target table reports rows. The zip
        /// is unpacked into the temporary folder and imported into each target table, while the
        /// folder is removed in finally.
        /// </summary>
        private bool RestoreSysItems(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            if (!File.Exists(filename))
                return
                    item.Skipped(RS.DATA_XFR_RE_FILE_NOT_FOUND(filename));

            if (!ValidateProfile(xfrData, xfrData.TargetXm8State, XfrProfileEvent))
            {
                return false;
            }

            // deleteAll is set here to mean "all target tables report no rows"; in that case no
            // prompt is shown and nothing is removed before the import.
            bool deleteAll = true;
            for (int i = 0; i < xfrData.TargetSysTbls.Length; i++)
            {
                if (xfrData.TargetSysTbls[i].Count(1) > 0)
                {
                    deleteAll = false;
                    break;
                }
            }

            bool removeAllFromTable = false;
            if (!deleteAll)
            {
                var flag = XfrConfirmFlag.Skip;
                bool result;
                if (!DoSysConflictResolution(xfrData, false, ref flag, out result, out removeAllFromTable))
                    return result;
            }

            string tmpPath = Path.Combine(Paths.GetTempPath(xfrData.Instance), "Xfer");
            DeleteDirectory(tmpPath);
            try
            {
                Directory.CreateDirectory(tmpPath);
            }
            catch (Exception e)
            {
                return item.Failed(e.Message);
            }
            string reason;
            bool validZipFile;
            bool retVal;

            try
            {
                // The item fails with the returned reason when the validZipFile flag comes back
                // true, and with the cannot-convert message when the call itself returns false.
                retVal = XactZip.IsValidZip(filename, out validZipFile, out reason);
                if (validZipFile)
                    return item.Failed(reason);
                if (!retVal)
                    return item.Failed(RS.DATA_TRANSFER_CANT_CONVERT);
                if (!SetupSysModifyTable(xfrData, true, out reason))
                    return item.Failed(reason);
                var zip = new XactZip();
                if (!zip.UnzipAll(filename, tmpPath, true, out reason))
                    return item.Failed(reason);

                // An overwrite empties the target only after the zip has been unpacked, so an
                // unreadable zip leaves the target untouched.
                if (removeAllFromTable)
                {
                    if (!xfrData.RemoveAllFromTable(false, out reason))
                        return item.Failed(reason);
                }

                int numFail = 0;
                // Failures are counted and recorded, but every table is still attempted; Succeeded
                // is called only when nothing failed, so a recorded failure is not overwritten.
                for (int i = 0; i < xfrData.TargetSysTbls.Length; i++)
                {
                    if (!WriteOneSystemInfoToTableHelper(xfrData.TargetSysTbls[i], xfrData.TargetXm8State, tmpPath, out reason))
                    {
                        ++numFail;
                        item.Failed(reason);
                    }
                }

                return numFail <= 0 && item.Succeeded();
            }
            catch (Exception e)
            {
                return item.Failed(e.Message);
            }
            finally
            {
                DeleteDirectory(tmpPath);
            }
        }
        #endregion

        /// <summary>
        /// Gives the code rules for a data group: maximum length, whether spaces are allowed, and
        /// whether mixed case is allowed. Both flags default to false. Groups not listed get a
        /// maximum length of -1, which makes ValidItemCode reject every code of that group, since
        /// no length is at most -1.
        /// </summary>
        public static void GetCodeProperties(XfrDataGroupEnum dataGroup, out int maxLength, out bool allowSpaces, out bool allowMixedCase)
        {
            allowSpaces = allowMixedCase = false;
            switch (dataGroup)
            {
                case XfrDataGroupEnum.Project:
                case XfrDataGroupEnum.ArchivedProject:
                    allowSpaces = true;
                    maxLength = 20;
                    break;
                case XfrDataGroupEnum.PL:
                case XfrDataGroupEnum.ArchivedPriceList:
                    maxLength = 20;
                    break;
                case XfrDataGroupEnum.CompanyHeader:
                    maxLength = 32;
                    break;
                case XfrDataGroupEnum.PLFilter:
                    allowSpaces = true;
                    maxLength = 30;
                    break;
                case XfrDataGroupEnum.ProcessActivity:
                    allowSpaces = allowMixedCase = true;
                    maxLength = 30 * 2 + 1;  
                    break;
                case XfrDataGroupEnum.ModelOpenStatement:
                    allowSpaces = true;
                    maxLength = 32;
                    break;
                case XfrDataGroupEnum.WorkOrder:
                    maxLength = 20;
                    break;
                case XfrDataGroupEnum.ReportTemplate:
                    maxLength = 30;
                    break;
                case XfrDataGroupEnum.ReportDefinition:
                    maxLength = 30;
                    break;
                case XfrDataGroupEnum.Macro:
                    allowSpaces = true;
                    maxLength = 30;
                    break;
                case XfrDataGroupEnum.ClaimRep:
                case XfrDataGroupEnum.Contact:
                    allowSpaces = true;
                    maxLength = 15;
                    break;
                case XfrDataGroupEnum.Reference:
                case XfrDataGroupEnum.Agency:
                case XfrDataGroupEnum.Contractor:
                case XfrDataGroupEnum.Company:
                    allowSpaces = true;
                    maxLength = 15;
                    break;
                case XfrDataGroupEnum.SketchTemplate:
                    maxLength = 24;
                    break;
                case XfrDataGroupEnum.UserProjectDefaults:
                    maxLength = 8;
                    break;
                case XfrDataGroupEnum.SysProjectDefaults:
                    // The system groups allow only as many characters as their fixed key has, and
                    // ValidItemCode also requires the code to equal that key.
                    maxLength = ProfileDataTypes.ProjectDefaults.Key.Length;
                    break;
                case XfrDataGroupEnum.UserSketchOptions:
                    maxLength = 8;
                    break;
                case XfrDataGroupEnum.SysSketchOptions:
                    maxLength = ProfileDataTypes.SketchOptions.Key.Length;
                    break;
                case XfrDataGroupEnum.SystemSettings:
                    maxLength = ProfileDataTypes.SystemSettings.Key.Length;
                    break;
                case XfrDataGroupEnum.NoteTemplate:
                    allowSpaces = true;
                    maxLength = 32;
                    break;
                case XfrDataGroupEnum.ProjMgmtTemplate:
                    allowSpaces = true;
                    maxLength = 20;
                    break;
                case XfrDataGroupEnum.ProjMgmtResource:
                    allowSpaces = true;
                    maxLength = 50;
                    break;
                case XfrDataGroupEnum.ProjMgmtSchedule:
                    allowSpaces = true;
                    maxLength = 20;
                    break;
                default:
                    maxLength = -1;
                    break;
            }
        }

        /// <summary>
        /// Checks the current item's code before a restore. System defaults and settings must equal
        /// their fixed key, ignoring case. Every code must be at most the group's length, and it
        /// may contain no inner space unless the group allows spaces; Trim means that edge spaces
        /// are ignored. Only an invalid code reaches Failed. Example: a 9-character
        /// UserProjectDefaults code exceeds the limit of 8 and fails.
        /// </summary>
        private static bool ValidItemCode([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            var dataGroup = XfrData.GetDataGroup(item.DataType);
            bool empty, mixed;
            int maxLength;
            XfrEngine.GetCodeProperties(dataGroup, out maxLength, out empty, out mixed);
            bool ignorable = true;
            switch (dataGroup)
            {
                case XfrDataGroupEnum.SysProjectDefaults:
                    ignorable = String.Compare(item.Code, ProfileDataTypes.ProjectDefaults.Key, true) == 0;
                    break;
                case XfrDataGroupEnum.SystemSettings:
                    ignorable = String.Compare(item.Code, ProfileDataTypes.SystemSettings.Key, true) == 0;
                    break;
            }
            return ignorable && (item.Code.Length <= maxLength) && (empty || !item.Code.Trim().Contains(" ")) || item.Failed(RS.DATA_TRANS_INVALID_NAME);
        }

        /// <summary>
        /// Restores one item from a file. ExistsInFolder has to find it, and its path argument also
        /// carries the failure text. The code must be valid; report templates then take their own
        /// path, and everything else goes through RestoreFromZipFile. The item's type is saved and
        /// restored around the work.
        /// </summary>
        private bool RestoreSingleFile([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;

            item.SaveType();
            try
            {
                string path, adjName;
                bool isValid;
                if (!xfrData.ExistsInFolder(out isValid, out adjName, out path))
                    return item.Failed(path);
                if (!ValidItemCode(xfrData))
                    return false;

                bool result;
                if (item.DataType == XfrDataType.ReportTemplate)
                {
                    result = RestoreSingleReportTemplate(xfrData);
                }
                else
                {
                    result = RestoreFromZipFile(xfrData);
                }

                return result;
            }
            finally
            {
                item.RestoreType();
            }
        }

        /// <summary>
        /// Checks that the template file exists before RestoreFromZipFile sends it on to
        /// RestoreReports.
        /// </summary>
        private bool RestoreSingleReportTemplate(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            if (!File.Exists(filename))
                return
                    item.Failed(RS.DATA_XFR_RE_FILE_NOT_FOUND(filename));
            return RestoreFromZipFile(xfrData);
        }

        /// <summary>
        /// Reads the "BLOB.IXRERIO" entry that WriteReportDefinitionToFile wrote into the item's
        /// bytes and closes the zip, after which RestoreXfrFile resolves conflicts and
        /// AddItemToReportDefinition builds the record from those bytes.
        /// </summary>
        private bool RestoreReportDefinitions(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            bool validZipFile;
            string reason;
            if (!XactZip.IsValidZip(filename, out validZipFile, out reason))
                return item.Failed(CoreRS.INVALID_ZIP_FILE);
            var zip = new XactZip();
            if (!zip.Load(filename, out reason))
                return item.Failed(reason);
            if (!zip.ContainsFile("BLOB.IXRERIO"))
            {
                return item.Failed(CoreRS.FILE_NOT_FOUND_IN_ZIP("BLOB.IXRERIO"));
            }
            item.ByteArray = zip.ReadFile("BLOB.IXRERIO");
            zip.Close(false);
            return RestoreXfrFile(xfrData);
        }

        /// <summary>
        /// Imports a template file. The schema entry goes to a fixed temporary name and the data
        /// entry to a temporary file; ImportXml then calls TemplatePreWrite for each row, which
        /// resolves conflicts and renames. _tmpXfrData gives the callback this data, and
        /// RptProfileUpdated is reset so that the first profile row of this import is handled.
        /// </summary>
        private bool RestoreReports(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            bool validZipFile;
            string reason;
            if (!XactZip.IsValidZip(filename, out validZipFile, out reason))
                return item.Failed(CoreRS.INVALID_ZIP_FILE);
            var zip = new XactZip();
            if (!zip.Load(filename, out reason))
                return item.Failed(reason);
            if (!zip.ContainsFile("SCHEMA.IXRERIO"))
                return item.Failed(CoreRS.FILE_NOT_FOUND_IN_ZIP("SCHEMA.IXRERIO"));
            string tmpFilenameSchema = Path.Combine(Paths.GetTempPath(xfrData.Instance),
                "rpttmps_rpttmpdocs_schema.xml");
            string tmpFilenameData = Paths.GetTempFilename(xfrData.Instance);
            try
            {
                File.WriteAllBytes(tmpFilenameSchema, zip.ReadFile("SCHEMA.IXRERIO"));
                File.WriteAllBytes(tmpFilenameData, zip.ReadFile("DATASET.IXRERIO"));
                zip.Close(false);
                var rec = (IReportTemplate)xfrData.TargetObjTbl;
                _tmpXfrData = xfrData;
                _tmpXfrData.RptProfileUpdated = false;

                PreWriteDataRow preWrite = TemplatePreWrite;
                bool result = rec.ImportXml(new RealFile(tmpFilenameData), true, preWrite, ref reason);
                // A status that the callback recorded during the import, such as a cancel, skip or
                // failure in RestoreXfrFile, is re-applied and returned ahead of the import's own
                // result.
                switch (item.Status)
                {
                    case XfrStatus.Abort:
                        return item.Aborted(item.Reason);
                    case XfrStatus.Fail:
                        return item.Failed(item.Reason);
                    case XfrStatus.Skip:
                        return item.Skipped(item.Reason);
                }
                return result ? item.Succeeded() : item.Failed(reason);
            }
            finally
            {
                // Both temporary files are deleted on every exit, whether the import ended in
                // success or not.
                DeleteFile(tmpFilenameSchema, out reason);
                DeleteFile(tmpFilenameData, out reason);
            }
        }

        /// <summary>
        /// Points the item at its file and clears any cached bytes, so that the AddItemTo… method
        /// loads the document from the file.
        /// </summary>
        private bool RestoreItems(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            item.Filename = item.GetFilename(xfrData.Path);
            item.ByteArray = null;
            return RestoreXfrFile(xfrData);
        }

        /// <summary>
        /// System types go back to RestoreSysItems, report templates and definitions and work
        /// orders have their own readers, and every other type is restored from its file through
        /// RestoreItems.
        /// </summary>
        private bool RestoreFromZipFile([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            if (XfrData.IsSysType(item.DataType))
                return RestoreSysItems(xfrData);
            switch (item.DataType)
            {
                case XfrDataType.ReportTemplate:
                    return RestoreReports(xfrData);

                case XfrDataType.ReportDefinition:
                    return RestoreReportDefinitions(xfrData);

                case XfrDataType.WorkOrder:
                    return ReceiveOneWorkOrders(xfrData);
            }
            return RestoreItems(xfrData);
        }

        /// <summary>
        /// Validates the item by group, resolves a conflict with any existing target record, and
        /// then adds it. Projects load the estimate and settle its profile, price lists check the
        /// assignment stamp, and other types validate their profile when they are profile data.
        /// When conflict resolution stops the item, its recorded outcome is returned.
        /// </summary>
        private bool RestoreXfrFile([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            XfrDataGroupEnum grp = XfrData.GetDataGroup(item.DataType);
            switch (grp)
            {
                case XfrDataGroupEnum.Project:
                    if (!LoadEstimateDoc(xfrData, _targetXm8State, XfrProfileEvent))
                        return false;
                    break;
                case XfrDataGroupEnum.PL:
                    if (!CheckRestorePLItemStamp(xfrData))
                        return false;
                    break;
                default:
                    if (!ValidateProfile(xfrData, _targetXm8State, XfrProfileEvent))
                    {
                        return false;
                    }
                    break;
            }
            if (xfrData.ExistsInTargetTable())
            {
                bool skipThisOne;
                bool deleteRecord;
                if (!DoConflictResolution(xfrData, false, out skipThisOne, out deleteRecord))
                    return skipThisOne;
                string reason;
                if (deleteRecord && !xfrData.DeleteFromTable(false, out reason))
                    return item.Failed(reason);
            }
            return AddItemToTable(xfrData);
        }

        /// <summary>
        /// Keeps the valid profiles that are also editable, in the order of validProfiles; for
        /// example valid {A, B, C} and editable {C, A} give [A, C].
        /// </summary>
        internal static List<string> GetValidEditableProfiles(List<string> validProfiles, ICollection<string> editableProfiles)
        {
            var result = new List<string>();
            foreach (string p in validProfiles)
            {
                if (editableProfiles.Contains(p))
                    result.Add(p);
            }
            return result;
        }

        /// <summary>
        /// Gets the modification available enum on type.
        /// </summary>
        /// <param name="xfrType">Type of the XFR.</param>
        /// <returns></returns>
        internal static int GetModificationAvailableEnumOnType(XfrDataType xfrType)
        {
            switch (xfrType)
            {
                case XfrDataType.CompanyHeader:
                    return (int)AvailableEnum.PROFILE_UI_HEADER_UPDATE;
                case XfrDataType.ModelOpenStatement:
                    return (int)AvailableEnum.PROFILE_UI_MOS_UPDATE;
                case XfrDataType.Macro:
                    return (int)AvailableEnum.PROFILE_UI_MACRO_UPDATE;
                // Other received profiles can be received into any profile
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Makes sure a profile-data item targets a valid profile of the target; other types pass.
        /// The valid list also takes the data's ProfilesToProcess. An empty or unknown profile
        /// fails in backup mode. Otherwise it is replaced by the only candidate, a remembered
        /// choice or the user's pick, and the result must be in the list. The item's profile is
        /// then changed and an audit reason recorded.
        /// </summary>
        internal static bool ValidateProfile([NotNull] XfrData xfrData, IXm8State targetXm8State, XfrProfileEventHandler selectProfileFunction)
        {
            if (!XfrData.IsProfileData(xfrData.DataType))
                return true;
            XfrItem item = xfrData.CurrentItem;
            var type = item.DataType;
            if (targetXm8State == null)
            {
                item.Failed(CoreRS.SYS_SKIPPED_ITEM);
                return false;
            }
            ICoreTables tbls = targetXm8State.CoreTables;
            string profile = item.ProfileCode;
            var profiles = new List<string>(tbls.GetValidProfiles());
            if (xfrData.ProfilesToProcess != null)
            {
                profiles.AddRange(xfrData.ProfilesToProcess);  
            }
            if (profile.Length == 0 || !(profiles.Contains(profile)))
            {
                string profileName = ProfileUtils.GetProfileName(profile, tbls);
                if (xfrData.BackupMode)
                {
                    item.Failed(CoreRS.SYS_SKIPPED_ITEM);
                    return false;
                }
                // With exactly one candidate and a known path, it is used without asking.
                // FilenameOverride is set from the current filename before the profile changes.
                if (profiles.Count == 1 && xfrData.Path != null)
                {
                    profile = profiles[0];
                    item.FilenameOverride = item.GetFilename(xfrData.Path);
                }
                else
                {
                    string setToProfile = xfrData.GetSetToProfile(profile);
                    if (setToProfile != null)
                    {
                        if (setToProfile == "")
                        {
                            item.Failed(CoreRS.USER_CANCELLED_OPERATION);
                            return false;
                        }
                        profile = setToProfile;
                        item.FilenameOverride = item.GetFilename(xfrData.Path);
                    }
                    else if (selectProfileFunction != null)
                    {
                        // The choice offered is limited to valid profiles in which the target has
                        // the type's modify right. Example: valid {A, B, C} with the right only in
                        // B offers [B]. When nothing qualifies there is no prompt, and the
                        // unchanged profile then fails the check below.
                        var whichAvailable = GetModificationAvailableEnumOnType(type);
                        var valid = whichAvailable == -1 ? profiles : targetXm8State.GetProfilesWithAvailable((AvailableEnum)whichAvailable);
                        var validEditable = GetValidEditableProfiles(profiles, valid); 
                        if (validEditable != null && validEditable.Count != 0)
                        {
                            setToProfile = profile;
                            SetProfileSameActionForEnum action;
                            string typeName = XfrData.IsSysType(item.DataType) ? string.Empty : XfrData.GetTypeDisplayName(item.DataType, targetXm8State, false);
                            string itemName = XfrData.IsSysType(item.DataType) ? XfrData.GetTypeDisplayName(item.DataType, targetXm8State, false) : item.Code;
                            string msg = CoreRS.SELECT_TARGET_PROFILE_FOR_TYPE_NAME(typeName, itemName);
                            if (!selectProfileFunction(null, validEditable, msg, targetXm8State, ref profile, out action))
                            {
                                if (action != SetProfileSameActionForEnum.ThisItemOnly)
                                {
                                    // Cancels and answers with a wider scope are remembered in the
                                    // same way as in the estimate overload, keyed by the original
                                    // profile for ThisProfileOnly.
                                    xfrData.AddToSetProfileActions(action == SetProfileSameActionForEnum.ThisProfileOnly ? setToProfile : null, "");
                                }
                                item.Failed(CoreRS.USER_CANCELLED_OPERATION);
                                return false;
                            }
                            if (action != SetProfileSameActionForEnum.ThisItemOnly)
                            {
                                xfrData.AddToSetProfileActions(action == SetProfileSameActionForEnum.ThisProfileOnly ? setToProfile : null, profile);
                            }
                        }
                    }
                }
                // Also catches the case where there was no handler and no remembered choice, so an
                // empty profile always fails here.
                if (!profiles.Contains(profile))//select a profile to set to and also a valid profile
                {
                    item.Failed(CoreRS.PROFILE_IS_NOT_VALID);
                    return false;
                }

                item.Reason = RS.AUDIT_CHANGED_FROM(item.Code, profileName,
                    ProfileUtils.GetProfileName(profile, tbls));
                xfrData.ChangeCurrentItemProfile(profile);
            }
            return true;
        }

        /// <summary>
        /// Templates the pre write.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="reason">The reason.</param>
        /// <returns></returns>
        private PreWriteResultEnum TemplatePreWrite(DataRow row, out string reason)
        {
            reason = "";
            XfrData xfrData = _tmpXfrData;
            XfrItem item = xfrData.CurrentItem;
            bool isDocTbl = row.Table.TableName == "rpttmpdocs";
            if (isDocTbl)
            {
                // Only the exact value "Y" counts as permanent; a permanent template may not be
                // renamed and lists the affected profiles at a conflict.
                bool permanent = row["permanent"].ToString() == "Y";
                item.ReadOnly = permanent;
                xfrData.AllowRename = !permanent;
                xfrData.QueryAllProfiles = permanent;
                RestoreXfrFile(xfrData);
                if (xfrData.CurrentItem.Status != XfrStatus.Success)
                    return PreWriteResultEnum.Skip;
                row["name"] = item.RenamedCode.Length != 0 ? item.RenamedCode : item.Code;
            }
            else
            {

                if (!xfrData.QueryAllProfiles)
                {
                    // Without query-all-profiles, only the first template row is kept and later
                    // ones are skipped; in backup mode the first row is returned before
                    // RptProfileUpdated is set, so every later row is also renamed and kept.
                    if (!xfrData.RptProfileUpdated)
                    {
                        row["name"] = item.RenamedCode.Length != 0 ? item.RenamedCode : item.Code;
                        if (xfrData.BackupMode)
                            return PreWriteResultEnum.Continue;
                        row["exclude"] = false;

                        // The profile list is taken from the engine's target state, or from the
                        // row when there is none, and wrapped in commas: "XY" becomes ",XY," and
                        // ",XY" becomes ",XY,".
                        string profile = _targetXm8State != null && !string.IsNullOrEmpty(_targetXm8State.ProfileCode) ?
                            _targetXm8State.ProfileCode : row["profiles"].ToString();
                        if (profile[0] != ',')
                            profile = "," + profile;
                        if (profile[profile.Length - 1] != ',')
                            profile += ",";
                        row["profiles"] = profile;
                        xfrData.RptProfileUpdated = true;
                    }
                    else
                    {
                        return PreWriteResultEnum.Skip;
                    }
                }
            }
            return PreWriteResultEnum.Continue;
        }

        /// <summary>
        /// Adds the item to table.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <returns></returns>
        private bool AddItemToTable([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            if (xfrData.TargetObjTbl == null)
            {
                return item.Failed("Target table has not been specified");
            }
            XfrDataType itemDataType = item.DataType;
            switch (itemDataType)
            {
                case XfrDataType.Project:
                case XfrDataType.ArchivedWorkEstimate:
                case XfrDataType.AssignmentUpdate:
                    return AddItemToEstimate3(xfrData);
            }
            string reason;
            string code = item.RenamedCode;
            if (!xfrData.LockTarget(item.ProfileCode, code, LockTypeEnum.Url, out reason))
                return item.Failed(reason);
            try
            {
                switch (itemDataType)
                {
                    case XfrDataType.PL:
                            return AddItemToPL(xfrData);

                    case XfrDataType.CompanyHeader:
                        return AddItemToCompanyHeader(xfrData);

                    case XfrDataType.Macro:
                        return AddItemToMacro(xfrData);

                    case XfrDataType.SketchTemplate:
                        return AddItemToSketchTemplate(xfrData);

                    // The template rows were already written by ImportXml during RestoreReports,
                    // so only success is recorded here.
                    case XfrDataType.ReportTemplate:
                        //ReportTemplates are added during the restore process
                        return item.Succeeded();

                    case XfrDataType.Estimator:
                        return AddItemToContact<EstimatorDoc>(xfrData, ContactTypeEnum.Estimator);

                    case XfrDataType.Reference:
                        return AddItemToCompany<ReferenceDoc>(xfrData);

                    case XfrDataType.Agency:
                        return AddItemToCompany<EstAgencyDoc>(xfrData);

                    case XfrDataType.Adjuster:
                        return AddItemToContact<ContactDoc>(xfrData, ContactTypeEnum.Adjuster);

                    case XfrDataType.OADAuto:
                        return AddItemToCompany<CompanyDoc>(xfrData);

                    case XfrDataType.PLFilter:
                        return AddItemToPLFilter(xfrData);

                    case XfrDataType.ProcessActivity:
                        return AddItemToProcessActivity(xfrData);

                    case XfrDataType.Contractor:
                        return AddItemToCompany<ContractorDoc>(xfrData);
                    case XfrDataType.ReportDefinition:
                        return AddItemToReportDefinition(xfrData);

                    case XfrDataType.WorkOrder:
                        return AddItemToWorkOrder(xfrData);

                    case XfrDataType.ModelOpenStatement:
                        return AddItemToModelOpenStatement(xfrData);

                    case XfrDataType.UserProjectDefaults:
                        return AddItemToUserProjectDefaults(xfrData);

                    case XfrDataType.ProjectDefaults:
                        return AddItemToSysProjectDefaults(xfrData);

                    case XfrDataType.UserSketchOptions:
                        return AddItemToUserSketchOptions(xfrData);

                    case XfrDataType.SketchOptions:
                        return AddItemToSysSketchOptions(xfrData);

                    case XfrDataType.SystemSettings:
                        return AddItemToSystemSettings(xfrData);

                    case XfrDataType.NoteTemplate:
                        return AddItemToNoteTemplates(xfrData);

                    case XfrDataType.ProjMgmtTemplate:
                        return AddItemToProjMgmtTemplates(xfrData);

                    case XfrDataType.ProjMgmtResource:
                        return AddItemToProjMgmtResources(xfrData);

                    case XfrDataType.ProjMgmtSchedule:
                        return AddItemToProjMgmtSchedule(xfrData);
                }
            }
            finally
            {
                xfrData.UnlockTarget(item.ProfileCode, code);
            }
            return false;
        }

        /// <summary>
        /// Only the two Quarovel products require an exact product match.
        /// </summary>
        private static bool ProductRequiresMatch(BuildProductEnum buildProduct)
        {
            switch (buildProduct)
            {
                case BuildProductEnum.QuarovelWorkSheet:
                case BuildProductEnum.QuarovelEagleClaims:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Identical products never need to match. Otherwise a match is needed, which means the
        /// item is refused, when either side is a Quarovel product. Example: a QuarovelWorkSheet
        /// application with an estimate from any other product returns true.
        /// </summary>
        internal static bool ProductsNeedToMatch(BuildProductEnum app, BuildProductEnum estimate)
        {
            if (app == estimate)
                return false;
            if (ProductRequiresMatch(app))
            	return true;
            return ProductRequiresMatch(estimate);
        }

        /// <summary>
        /// Loads the estimate doc.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <param name="targetXm8State">State of the target IXRERIO.</param>
        /// <param name="xfrProfileEvent">The XFR profile event.</param>
        /// <returns></returns>
        private static bool LoadEstimateDoc([NotNull] XfrData xfrData, IXm8State targetXm8State, XfrProfileEventHandler xfrProfileEvent)
        {
            XfrItem item = xfrData.CurrentItem;
            try
            {
                var doc = new EstData(targetXm8State);
                bool oldAllowEmptyProfile = doc.Xm8State.AllowEmptyProfile;
                try
                {
                    doc.Xm8State.AllowEmptyProfile = true;
                    if (!doc.Load(item.GetFilename(xfrData.Path), true, true))
                        return item.Failed(doc.LastErrorMsg);
                }
                finally
                {
                    doc.Xm8State.AllowEmptyProfile = oldAllowEmptyProfile;
                }
                if (DebugMode.ForceProfileOnDataTransfer.Length > 0)
                {
                    string reason;
                    if (!doc.SetProfileCode(DebugMode.ForceProfileOnDataTransfer, out reason))
                        return item.Failed(reason);
                }
                ProjInfoDoc info = doc.Info;
                string profile = info.ProfileCode;
                if (info != null)
                {
                    if (targetXm8State.CompanyType == CompanyTypeEnum.Fendanex &&
                        info.CompanyType != ((int)CompanyTypeEnum.Fendanex) &&
                        profile != "2T")
                    {
                        return item.Failed(RS.ESTIMATE_NOT_COMPATIBLE);
                    }
                }
                // The original profile is recorded before ValidateProfile may move the estimate to
                // another one.
                if (profile.Length != 0)
                    item.SetOrigProfileCode(profile);

                if (!ValidateProfile(xfrData, targetXm8State, doc, xfrProfileEvent))
                    return false;

                // Variant builds are compared by their instance product. Only Quarovel products
                // must match, and identical products always pass.
                BuildProductEnum estProduct = info.BuildType == BuildProductEnum.ProductionBuildsVariant ?
                    info.InstanceProduct : info.BuildType;
                BuildProductEnum appProduct = targetXm8State.InstanceProduct;
                if (ProductsNeedToMatch(appProduct, estProduct))
                {
                    return item.Failed(RS.ESTIMATE_NOT_COMPATIBLE);
                }
                item.Doc = doc;
            }
            catch (Exception e)
            {
                return item.Failed(e.Message);
            }
            return true;
        }

        /// <summary>
        /// Sets the document's profile first and moves the item only when that succeeds; reason is
        /// cleared on success.
        /// </summary>
        private static bool ChangeProfile([NotNull] string profile, [NotNull] EstData estData, [NotNull] XfrData xfrData, [CanBeNull] out string reason)
        {
            if (!estData.SetProfileCode(profile, out reason))
                return false;
            xfrData.ChangeCurrentItemProfile(profile);
            reason = null;
            return true;
        }

        /// <summary>
        /// Saves a restored estimate into the target under the renamed code. The document is loaded
        /// when not cached, and the target code is locked for the save and unlocked in finally with
        /// the code it was locked under. Exceptions fail the item.
        /// </summary>
        private bool AddItemToEstimate3([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;

            if (item.Doc == null && !LoadEstimateDoc(xfrData, _targetXm8State, null))
            {
                return false;
            }

            string reason;
            var codeBefore = item.RenamedCode;
            if (!xfrData.LockTarget(item.ProfileCode, codeBefore, LockTypeEnum.Url, out reason))
                return item.Failed(reason);
            EstimateRecord rec = default(EstimateRecord);
            try
            {
                string filename = item.GetFilename(xfrData.Path);
                var doc = item.Doc as EstData;
                if (doc == null)
                    return false;
                // When the code was renamed, the estimate record kept under the document's own
                // code has its status set back to its status from before checkout.
                if (doc.Info.ProjCode != item.RenamedCode)
                {
                    doc.Xm8State.Xm8Tables.Estimate.Get(doc.Xm8State.ProfileCode, doc.Info.ProjCode, out rec);
                    rec.ProjectStatus = rec.StatusBeforeCheckedOut;
                    doc.Xm8State.Xm8Tables.Estimate.UpdateRec(doc.Xm8State.ProfileCode, doc.Info.ProjCode, rec);
                }    

                string stamp;
                // A project with the same GUID already in the profile gets a fresh GUID for this
                // copy, and its XSS files are copied across under the old stamp so the new copy
                // keeps them.
                if (doc.Xm8State.Xm8Tables.Estimate.GetByProjectTask(doc.Xm8State.ProfileCode, doc.Info.ProjectGUID, out rec))
                {
                    stamp = doc.Info.ProjectGUID;
                    doc.Info.ProjectGUID = Guid.NewGuid().ToString();//pick a new GUID if the stamp exists
                    doc.InitXSSCache(false);
                    doc.CopyXSSFilesToThisEstData(doc, doc.Info.ProfileCode, stamp);
                    doc.CloseXSSCache();
                }
                doc.Info.ProjCode = item.RenamedCode;

                EstData.ReplaceAerialImages(doc);

                reason = string.Empty;
                if (!XfrUtils.SaveWorkEstimate(doc.Xm8State, doc, null, null, ref reason))
                    return item.Failed(reason);
                // After a non-backup restore with pre-inspection projects available, the source
                // file is deleted when its name contains ".XGX" or ".XAX" in any case.
                if (!xfrData.BackupMode && _targetXm8State.IsAvailable(AvailableEnum.ShowPreInspectionProjects))
                {
                    string filenameInput = filename.ToUpper();
                    if (filenameInput.Contains(".XGX") || filenameInput.Contains(".XAX"))
                    {
                        File.Delete(filenameInput);
                    }
                }
                return item.Succeeded();
            }
            catch (Exception e)
            {
                return item.Failed(e.Message);
            }
            finally
            {
                xfrData.UnlockTarget(item.ProfileCode, codeBefore);
            }
        }

        /// <summary>
        /// Only PL items being restored on a Fendanex workstation are checked; such a list must
        /// carry an assignment stamp. The list loaded here stays cached for AddItemToPL.
        /// </summary>
        private bool CheckRestorePLItemStamp([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            var state = xfrData.SourceXm8State ?? xfrData.TargetXm8State;
            if (item.DataType == XfrDataType.PL &&
               state.CompanyType == CompanyTypeEnum.Fendanex &&
               ApplicationData.IsWorkStation)
            {
                Data.PLDoc.PLDoc doc;
                if (!LoadPLDoc(xfrData, XfrProfileEvent, out doc))
                    return false;
                if (doc.PLInfo.AssignmentStamp.Trim().Length == 0)
                    return item.Failed(RS.PL_HAS_NO_XA_STAMP);
            }
            return true;
        }

        /// <summary>
        /// Names the list by the renamed code and adds or updates it; the list may be cached
        /// already from CheckRestorePLItemStamp.
        /// </summary>
        private bool AddItemToPL([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
   
            Data.PLDoc.PLDoc doc;
            if (!LoadPLDoc(xfrData, XfrProfileEvent, out doc))
                return false;

            doc.PLInfo.Name = item.RenamedCode;
            var tbl = xfrData.TargetObjTbl as IPriceList;
            if (tbl == null)
                return false;
            if (!tbl.AddOrUpdateDoc(null, doc.PLInfo.Name, doc))
                return item.Failed(RS.REP_UI_DEF_LST_UNABLE_TO_UPDATE);
            return item.Succeeded();
        }   

        /// <summary>
        /// Loads the header from file, renames it and adds it under the item's profile; a blank
        /// profile returns false with no status recorded.
        /// </summary>
        private static bool AddItemToCompanyHeader([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new CompanyHeaderDoc();
            if (!doc.Load(filename, true))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            doc.Code = item.RenamedCode;
            var tbl = xfrData.TargetObjTbl as ICompanyHeader;
            if (tbl == null)
                return false;
            if (string.IsNullOrEmpty(item.ProfileCode))
            {
                return false;
            }
            if (!tbl.Add(item.ProfileCode, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// A duplicate reported by the table gets the already-exists message, and any other refusal
        /// gets the generic add failure.
        /// </summary>
        private static bool AddItemToMacro([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new Data.ProjDoc.MacroDoc();
            if (!doc.Load(filename, true))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            doc.Code = item.RenamedCode;
            var tbl = xfrData.TargetObjTbl as IMacro;
            if (tbl == null)
                return false;
            bool isDupil = false;
            string desc = "";
            if (tbl.Add(doc, ref isDupil, ref desc))
                return item.Succeeded();

            return isDupil ? item.Failed(RS.EWD2_MACRO_ALREADY_EXISTS(doc.Code)) : item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
        }

        /// <summary>
        /// Tries the current zipped format first and falls back to the scaled XML format, which is
        /// then converted. Both tries read the whole file. The saved result is always double-zipped
        /// and is added as a non-system template under the renamed code.
        /// </summary>
        private static bool AddItemToSketchTemplate([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            if (!File.Exists(filename))
                return
                    item.Failed(RS.DATA_XFR_RE_FILE_NOT_FOUND(filename));

            var doc = new XactDoc();
            doc.DoubleZip = xfrData.DestType != XfrDestinationType.XactNet;
            var scaledDoc = new Core.Sys.ScaledXML.Document { InternalFilename = "SKTTEMPLATE.XML" };// always fixed inner filename in newer versions
            bool doConvert = false;
            
            // Start with our most recent version's filename
            if (!doc.LoadZip(File.ReadAllBytes(filename)))
            {
                //2 maximum tries: XML version then ScaleXML version
                if (!scaledDoc.LoadZip(File.ReadAllBytes(filename)))
                {
                    return item.Failed(CoreRS.COULD_NOT_LOAD_XML_FROM_FILE(filename));
                }
                doConvert = true; // converts from an old version to the newest version
            }

            var tbl = (ISketchTemplate)xfrData.TargetObjTbl;
            var saveDoc = doConvert ? new XactDoc(scaledDoc) : doc;
            saveDoc.DoubleZip = true;  // inner file already setup to save doc correctly
            saveDoc.GetDOM().InternalFilename = saveDoc.InternalFilename;

            // If using the ScaleXML converter, need to rebuild this doc
            byte[] bytes;
            // A converted document is saved and loaded again into a fresh XactDoc, so that the
            // bytes stored below come from the current format.
            if (doConvert)
            {
                if (!saveDoc.SaveZip(out bytes))
                    return item.Failed(CoreRS.COULD_NOT_SAVE_XML);
                saveDoc = new XactDoc();
                saveDoc.Load(bytes, true);
            }
           
            if (!saveDoc.Save(out bytes, true))
                return item.Failed(CoreRS.COULD_NOT_SAVE_XML);
            if (!tbl.Add(item.RenamedCode, false, bytes))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Loads from the bytes that ReceiveOneWorkOrders read rather than from the file. The
        /// list's Add reports nothing back, so success is always recorded once the load works.
        /// </summary>
        private static bool AddItemToWorkOrder(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            var doc = new ProjWorkOrderDoc();
            if (!doc.Load(item.ByteArray, true))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            doc.Name = item.RenamedCode;
            var docList = (ProjWorkOrdersDoc)xfrData.TargetObjTbl;
            docList.Add(doc);
            return item.Succeeded();
        }

        /// <summary>
        /// The record has no document when the item has no bytes; the table's reason is used when
        /// the add fails.
        /// </summary>
        private static bool AddItemToReportDefinition([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            var tbl = (IReportDefinition)xfrData.TargetObjTbl;
            var rec = new ReportDefinitionRec { Name = item.RenamedCode, Desc = item.Desc, Doc = null };
            if (item.ByteArray != null)
            {
                rec.Doc = new ReportDoc();
                rec.Doc.LoadFromBuffer(item.ByteArray);
            }
            string reason = string.Empty;
            bool isDupil = false;
            if (!tbl.Add(rec, ref isDupil, ref reason))
                return item.Failed(reason);
            return item.Succeeded();
        }

        /// <summary>
        /// Reads the entry named by the item code, or the only entry when the zip holds exactly
        /// one; any other zip fails. The record's time comes from the file's last write time, not
        /// from the zip entry.
        /// </summary>
        private static bool AddItemToModelOpenStatement(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            if (!File.Exists(filename))
                return
                    item.Failed(RS.DATA_XFR_RE_FILE_NOT_FOUND(filename));

            string reason;
            var xactZip = new XactZip();
            if (!xactZip.Load(filename, out reason))
                return item.Failed(reason);
            byte[] buffer = xactZip.ReadFile(item.Code);
            if (buffer == null)
            {
                string filenameFromZip;
                if (xactZip.Count == 1)
                    buffer = xactZip.ReadFile(0, out filenameFromZip);
                else
                    // this is wrong file! Get out
                    return item.Failed(CoreRS.COULD_NOT_READ_ZIP_FILE);
                if (buffer == null)
                    return item.Failed(CoreRS.COULD_NOT_READ_ZIP_FILE);
            }    
            var tbl = xfrData.TargetObjTbl as IModelOpeningStatement;
            if (tbl == null)
                return false;
            if (string.IsNullOrEmpty(item.ProfileCode))
            {
                return false;
            }

            var fileInfo = new FileInfo(filename);
            var text = new ModelOpeningStatementRecord(System.Text.Encoding.UTF8.GetString(buffer), fileInfo.LastWriteTime);

            if (!tbl.Add(item.ProfileCode, item.RenamedCode, text))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// The file's user and profile stamps must match the item's code and description, ignoring
        /// case, or the name is rejected. The stamps are cleared before the document is stored
        /// under the renamed code.
        /// </summary>
        private static bool AddItemToUserProjectDefaults(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new ProjDefaultsDoc();
            if (!doc.Load(filename, true))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            if (String.Compare(item.Code, doc.UserCode, true) != 0 || String.Compare(item.Desc, doc.ProjDefaultsDocProfileCode, true) != 0)
            {
                return item.Failed(RS.DATA_TRANS_INVALID_NAME);
            }
            var tbl = xfrData.TargetObjTbl as IUserProfileData;
            if (tbl == null)
                return false;
            doc.UserCode = string.Empty;
            doc.ProjDefaultsDocProfileCode = string.Empty;
            if (!tbl.Add(item.RenamedCode, UserProfileDataType.ProjectDefaults, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Checks and clears the same stamps as the user version, but stores the document under the
        /// fixed ProjectDefaults key.
        /// </summary>
        private static bool AddItemToSysProjectDefaults(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new ProjDefaultsDoc();
            if (!doc.Load(filename, true))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            var tbl = (IProfileData)xfrData.TargetObjTbl;
            if (String.Compare(item.Code, doc.UserCode, true) != 0 || String.Compare(item.Desc, doc.ProjDefaultsDocProfileCode, true) != 0)
            {
                return item.Failed(RS.DATA_TRANS_INVALID_NAME);
            }
            doc.UserCode = string.Empty;
            doc.ProjDefaultsDocProfileCode = string.Empty;
            if (!tbl.Add(ProfileDataTypes.ProjectDefaults, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Sketch options carry no stamps, so the file is stored as it is under the renamed code.
        /// </summary>
        private static bool AddItemToUserSketchOptions(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new SketchOptionsDoc();
            if (!doc.Load(filename, true))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            var tbl = xfrData.TargetObjTbl as IUserProfileData;
            if (tbl == null)
                return false;
            if (!tbl.Add(item.RenamedCode, UserProfileDataType.SketchOptions, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        private static bool AddItemToSysSketchOptions(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new SketchOptionsDoc();
            if (!doc.Load(filename, true))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            var tbl = (IProfileData)xfrData.TargetObjTbl;
            if (!tbl.Add(ProfileDataTypes.SketchOptions, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Checks the code and profile stamps written by WriteSystemSettingsToFile against the item
        /// and clears them before storing.
        /// </summary>
        private static bool AddItemToSystemSettings(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new SystemSettingsDoc();
            if (!doc.Load(filename, true))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            var tbl = (IProfileData)xfrData.TargetObjTbl;
            if (String.Compare(item.Code, doc.Code, true) != 0 || String.Compare(item.Desc, doc.ProfileCode, true) != 0)
            {
                return item.Failed(RS.DATA_TRANS_INVALID_NAME);
            }
            doc.Code = string.Empty;
            doc.ProfileCode = string.Empty;
            if (!tbl.Add(ProfileDataTypes.SystemSettings, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// The document's own error text is used when there is any, and a generic could-not-load
        /// message otherwise. The row is created before the document is stored, as in
        /// WriteContactToTable.
        /// </summary>
        private static bool AddItemToContact<T>([NotNull] XfrData xfrData, ContactTypeEnum type) where T : ContactDoc, new()
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new T();
            if (!doc.Load(filename, true))
                return item.Failed(doc.LastErrorMsg.Length > 0 ? doc.LastErrorMsg : CoreRS.COULD_NOT_LOAD_XML_FROM_FILE(filename));
            doc.QuickCode = item.RenamedCode;
            var tbl = xfrData.TargetObjTbl as IContact;
            if (tbl == null)
                return item.Failed("Table is null or incorrect class");
            if (!tbl.AddIfNotExist(type, doc.QuickCode))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            if (!tbl.UpdateDoc(type, doc.QuickCode, doc))
                return item.Failed(RS.REP_UI_DEF_LST_UNABLE_TO_UPDATE);
            return item.Succeeded();
        }

        private static bool AddItemToCompany<T>(XfrData xfrData) where T : CompanyDoc, new()
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var doc = new T();
            if (!doc.Load(filename, true))
                return item.Failed(doc.LastErrorMsg.Length > 0 ? doc.LastErrorMsg : CoreRS.COULD_NOT_LOAD_XML_FROM_FILE(filename));
            doc.QuickCode = item.RenamedCode;
            var tbl = xfrData.TargetObjTbl as ICompany;
            if (tbl == null)
                return item.Failed("Table is null or incorrect class");
            if (!tbl.AddIfNotExist(doc.QuickCode))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            if (!tbl.UpdateDoc(doc.QuickCode, doc))
                return item.Failed(RS.REP_UI_DEF_LST_UNABLE_TO_UPDATE);
            return item.Succeeded();
        }

        /// <summary>
        /// The zip check decides whether Load treats the file as a zip; the item fails when the
        /// validZipFile flag comes back true.
        /// </summary>
        private static bool AddItemToPLFilter(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            string reason;
            bool validZipFile;
            bool zip = XactZip.IsValidZip(filename, out validZipFile, out reason);
            if (validZipFile)
                return item.Failed(reason);
            var doc = new PLFilterDoc();
            if (!doc.Load(filename, zip))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            doc.Name = item.RenamedCode;
            var tbl = (IPriceListFilter)xfrData.TargetObjTbl;
            if (!tbl.Add(doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// Adds the item to process activity.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <returns></returns>
        private static bool AddItemToProcessActivity(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            string reason;
            bool validZipFile;
            bool zip = XactZip.IsValidZip(filename, out validZipFile, out reason);
            if (validZipFile)
                return item.Failed(reason);
            var doc = new ProcessActivityDoc();
            if (!doc.Load(filename, zip))
            {
                return item.Failed(doc.LastErrorMsg);
            }
            string proc, act;
            if (!XfrData.SplitProcessActivityCode(item.RenamedCode, out proc, out act, out reason))
            {
                return item.Failed(reason);
            }
            var rec = new ProcessActivityRecord();
            rec.FromDoc(doc);
            rec.Process = proc;
            rec.Activity = act;
            var tbl = (IProcessActivity)xfrData.TargetObjTbl;
            if (!tbl.Add(rec, true))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        #region NoteTemplates

        /// <summary>
        /// Note templates are stored by renamed code with a null description.
        /// </summary>
        private static bool AddItemToNoteTemplates(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var tempTemplate = new NoteTemplateDoc();
            if (!tempTemplate.Load(filename, true))
                return item.Failed(tempTemplate.LastErrorMsg);
            tempTemplate.Code = item.RenamedCode;
            var tbl = (IInstanceData)xfrData.TargetObjTbl;
            if (!tbl.Add(InstanceDataType.NoteTemplate, tempTemplate.Code, null, tempTemplate))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        #endregion

        #region Project Management

        private static bool AddItemToProjMgmtTemplates(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var tempTemplate = new SimpleItemDoc();
            if (!tempTemplate.Load(filename, true))
                return item.Failed(tempTemplate.LastErrorMsg);
            tempTemplate.ItemName = item.RenamedCode;
            var tbl = xfrData.TargetObjTbl as IInstanceData;
            if (tbl == null)
                return false;
            if (!tbl.Add(InstanceDataType.ProcedureTemplate, tempTemplate.ItemName, item.Desc, tempTemplate))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        /// <summary>
        /// All schedulable resources live in one document. The loaded resource is tagged with the
        /// renamed code, appended to a clone of the existing document or to a new one, and saved
        /// with AddOrUpdate, using whether the original existed to choose between the two.
        /// </summary>
        private static bool AddItemToProjMgmtResources(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);
            var tempSDoc = new SchedulableResourceDoc();
            if (!tempSDoc.Load(filename, true))
                return item.Failed(tempSDoc.LastErrorMsg);
            if (String.Compare((string)tempSDoc.TagInfo.Tag.GetValue(), item.RenamedCode) != 0)
            {
                Tag docTag = tempSDoc.TagInfo.Tag;
                docTag.SetValue(item.RenamedCode);
                tempSDoc.TagInfo.Tag = docTag;
            }
            var tbl = xfrData.TargetObjTbl as IInstanceData;
            if (tbl == null)
                return false;
            XactDoc doc;
            var sDoc = new SchedulableResourcesDoc();
            bool origExists = tbl.Get(InstanceDataType.SchedulableResources, out doc);
            if (origExists)
                sDoc.CloneReferenceFrom(doc);
            sDoc.Add(tempSDoc);
            return tbl.AddOrUpdate(origExists, InstanceDataType.SchedulableResources, sDoc) && item.Succeeded();
        }

        /// <summary>
        /// The schedule is stored by renamed code together with its delimited-string form.
        /// </summary>
        private static bool AddItemToProjMgmtSchedule(XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            string filename = item.GetFilename(xfrData.Path);

            var tempTaskListDoc = new ScheduleDoc();
            if (!tempTaskListDoc.Load(filename, true))
                return item.Failed(tempTaskListDoc.LastErrorMsg);
            tempTaskListDoc.Name = item.RenamedCode;

            // Add to table
            var tbl = xfrData.TargetObjTbl as IInstanceData;
            if (tbl == null)
                return false;
            if (!tbl.Add(InstanceDataType.TaskList, tempTaskListDoc.Name, tempTaskListDoc.GetDelimitedString(),
                tempTaskListDoc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        #endregion

        /// <summary>
        /// Recieves the one work orders.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <returns></returns>
        private bool ReceiveOneWorkOrders([NotNull] XfrData xfrData)
        {
            XfrItem item = xfrData.CurrentItem;
            XfrItems info = xfrData.Items;
            if (info != null && info.Count > 0)
            {
                string filename = item.GetFilename(xfrData.Path);
                if (!File.Exists(filename))
                    return item.Failed(RS.DATA_TRANS_COULD_NOT_FIND_FILE(filename));
                // Codes longer than 20 characters are cut to 20, the WorkOrder limit in
                // GetCodeProperties; a 25-character code keeps its first 20.
                if (item.Code.Length > 20)
                {
                    item.Code = item.Code.Substring(0, 20);
                }
                item.ByteArray = File.ReadAllBytes(filename);
                return RestoreXfrFile(xfrData);
            }
            return item.Succeeded();
        }

        #region New Service Interview Transfer

        #region Note Templates

        /// <summary>
        /// Note templates are read by code from instance data; without a source they are restored
        /// from file.
        /// </summary>
        private bool WriteNoteTemplate(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IInstanceData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                string reason;
                if (sourceTable.Get(InstanceDataType.NoteTemplate, item.Code, out reason, out doc) && doc != null)
                {
                    var typedDoc = new NoteTemplateDoc();
                    typedDoc.CloneReferenceFrom(doc);
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteNoteTemplateToTable(xfrData, typedDoc);
                    }
                    return WriteNoteTemplateToFile(xfrData, typedDoc);
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteNoteTemplateToTable(XfrData xfrData, NoteTemplateDoc doc)
        {
            var tbl = (IInstanceData)xfrData.TargetObjTbl;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }

            doc.Code = item.RenamedCode;
            if (!tbl.Add(InstanceDataType.NoteTemplate, doc.Code, null, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        private bool WriteNoteTemplateToFile(XfrData xfrData, NoteTemplateDoc doc)
        {
            var copyDoc = new NoteTemplateDoc(doc);
            return WriteOneToFile(xfrData, copyDoc);
        }
        #endregion

        #region Project Management

        #region Project Management Templates

        /// <summary>
        /// Project management templates follow the same read, then table-or-file, pattern as note
        /// templates.
        /// </summary>
        private bool WriteProjMgmtTemplate(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IInstanceData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                string reason;
                if (sourceTable.Get(InstanceDataType.ProcedureTemplate, item.Code, out reason, out doc) && doc != null)
                {
                    var typedDoc = new SimpleItemDoc();
                    typedDoc.CloneReferenceFrom(doc);
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteProjMgmtTemplateToTable(xfrData, typedDoc);
                    }
                    return WriteProjMgmtTemplateToFile(xfrData, typedDoc);
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        private bool WriteProjMgmtTemplateToTable(XfrData xfrData, SimpleItemDoc doc)
        {
            var tbl = xfrData.TargetObjTbl as IInstanceData;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }

            doc.ItemName = item.RenamedCode;
            if (!tbl.Add(InstanceDataType.ProcedureTemplate, doc.ItemName, item.Desc, doc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        private bool WriteProjMgmtTemplateToFile(XfrData xfrData, SimpleItemDoc doc)
        {
            var copyDoc = new SimpleItemDoc(doc);
            return WriteOneToFile(xfrData, copyDoc);
        }
        #endregion

        #region Project Management Resource

        /// <summary>
        /// Writes the proj management resource.
        /// </summary>
        /// <param name="xfrData">The XFR data.</param>
        /// <remarks>
        /// When an item is sent, it isn't appended to the single schedulable resource doc.
        /// </remarks>
        /// <returns></returns>
        private bool WriteProjMgmtResource(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IInstanceData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                if (sourceTable.Get(InstanceDataType.SchedulableResources, out doc) && doc != null)
                {
                    var sDoc = new SchedulableResourcesDoc();
                    sDoc.CloneReferenceFrom(doc);
                    string profile, profileState;
                    int serialNum;
                    if (!XfrData.ParseSchedulableResourceDescription(item.Desc, out serialNum, out profileState,
                        out profile))
                    {
                        return false;
                    }
                    SchedulableResourceDoc docItem;
                    if (sDoc.Get(profileState, item.Code, serialNum, out docItem))
                    {
                        docItem.ScheduleTasks = new ScheduleTasksDoc();
                        if (xfrData.DestType == XfrDestinationType.Table)
                        {
                            return WriteProjMgmtResourceToTable(xfrData, docItem);
                        }
                        return WriteSingleProjMgmtResourceToFile(xfrData, docItem);
                    }
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// The resource is tagged with the renamed code and merged into the single resources
        /// document with Update; the document is then added or updated depending on whether it
        /// already existed.
        /// </summary>
        private bool WriteProjMgmtResourceToTable(XfrData xfrData, SchedulableResourceDoc sDoc)
        {
            var tbl = xfrData.TargetObjTbl as IInstanceData;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }

            if (String.Compare((string)sDoc.TagInfo.Tag.GetValue(), item.RenamedCode) != 0)
            {
                Tag docTag = sDoc.TagInfo.Tag;
                docTag.SetValue(item.RenamedCode);
                sDoc.TagInfo.Tag = docTag;
            }
            XactDoc doc;
            var resourcesDoc = new SchedulableResourcesDoc();
            bool origExists = tbl.Get(InstanceDataType.SchedulableResources, out doc);
            if (origExists && doc != null)
                resourcesDoc.CloneReferenceFrom(doc);
            if (!resourcesDoc.Update(sDoc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            if (!tbl.AddOrUpdate(origExists, InstanceDataType.SchedulableResources, resourcesDoc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);

            return item.Succeeded();
        }

        private bool WriteSingleProjMgmtResourceToFile(XfrData xfrData, SchedulableResourceDoc doc)
        {
            var copyDoc = new SchedulableResourceDoc(doc);
            return WriteOneToFile(xfrData, copyDoc);
        }

        #endregion

        #region Project Management Schedule

        /// <summary>
        /// Schedules are read by code from the task lists.
        /// </summary>
        private bool WriteProjMgmtSchedule(XfrData xfrData)
        {
            if (xfrData.SourceObjTbl != null)
            {
                var sourceTable = xfrData.SourceObjTbl as IInstanceData;
                if (sourceTable == null)
                    return false;
                XfrItem item = xfrData.CurrentItem;
                XactDoc doc;
                string reason;
                if (sourceTable.Get(InstanceDataType.TaskList, item.Code, out reason, out doc) && doc != null)
                {
                    var typedDoc = new ScheduleDoc();
                    typedDoc.CloneReferenceFrom(doc);
                    if (xfrData.DestType == XfrDestinationType.Table)
                    {
                        return WriteProjMgmtScheduleToTable(xfrData, typedDoc);
                    }
                    return WriteSingleProjMgmtScheduleToFile(xfrData, typedDoc);
                }
                return item.Failed(CoreRS.COULD_NOT_GET_FROM_TABLE);
            }
            return RestoreSingleFile(xfrData);
        }

        /// <summary>
        /// The schedule is renamed and stored with its delimited string; AddOrUpdate receives false
        /// for its first argument.
        /// </summary>
        private bool WriteProjMgmtScheduleToTable(XfrData xfrData, ScheduleDoc sDoc)
        {
            var tbl = xfrData.TargetObjTbl as IInstanceData;
            if (tbl == null)
                return false;
            XfrItem item = xfrData.CurrentItem;
            bool result;
            if (!TableItemCheck(xfrData, out result))
            {
                return result;
            }

            sDoc.Name = item.RenamedCode;
            if (!tbl.AddOrUpdate(false, InstanceDataType.TaskList, sDoc.Name, sDoc.GetDelimitedString(), sDoc))
                return item.Failed(CoreRS.COULD_NOT_ADD_TO_TABLE);
            return item.Succeeded();
        }

        private bool WriteSingleProjMgmtScheduleToFile(XfrData xfrData, ScheduleDoc doc)
        {
            var copyDoc = new ScheduleDoc(doc);
            return WriteOneToFile(xfrData, copyDoc);
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
