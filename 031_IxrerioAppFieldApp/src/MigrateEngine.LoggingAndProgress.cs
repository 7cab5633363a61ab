/*
 * Migrates user rows from the old database into the new tables, and provides the logging, counting
 * and progress plumbing that every per-table migration uses. Each source row ends in FinishOne,
 * which updates a MigrateStats tally, writes a log line and advances progress through
 * MigrateParams. MigrateParams drives either a host-supplied dynamic progress or its own
 * StepsForm, through begin/end calls nested as profiles, then groups or tables, then single
 * records. The log is one static file stream shared by all static logging helpers, opened by
 * OpenLog and released by CloseLog. PriceListInfo caches per-profile price-list lookups, and the
 * enums number the migration groups and tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.PLDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
    {
    #region MigrateEngine

    public partial class MigrateEngine : IDisposable
        {
        #region Fields

        /// <summary>
        /// Engine-wide settings, read here for SkipExisting, LogDetail and Silent; it starts with
        /// no progress delegates.
        /// </summary>
        [NotNull]
        private       MigrateEngineParams _params = new MigrateEngineParams((DynamicProgressDelegates)null);

        [NotNull]
        private readonly SliceInfo _estimateSliceInfo = new SliceInfo();

        [NotNull]
        private readonly SliceInfo _archivedEstimatesSliceInfo = new SliceInfo();

        private readonly SysDictionary<MigrateTableEnum> _clearedTables = new SysDictionary<MigrateTableEnum>();

        private readonly SysDictionary<MigrateTableEnum> _migratedTables = new SysDictionary<MigrateTableEnum>();
        #endregion

        #region Users

        /// <summary>
        /// Copies each row of the old users table into the new user table, and returns false if the
        /// stats object records any failure, including failures counted before this call. A missing
        /// source table counts as success with nothing done.
        /// </summary>
        private bool MigrateUsers([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
            {
            UsersPrevious userTbl = GetSimpleTable(MigrateTableEnum.Users, migrateParams.OldTables) as UsersPrevious;
            if (userTbl == null)
                return true;

            IUser target = GetTargetTable(MigrateTableEnum.Users, migrateParams.NewTables, false) as IUser;
            // Keys already in the target, used both to skip rows and to decide whether a failed
            // Add may fall back to Update.
            ExistingKeys existing = GetExistingKeys(target, 1);
            DataRowCollection srcRows;
            if (userTbl.GetDataRows(out srcRows))
                {
                // Null rows are passed over without reaching FinishOne, so they count in no tally
                // and do not advance progress.
                foreach (DataRow dataRow in srcRows)
                    {
                    bool isOk = false;
                    bool isSkipped = false;
                    string reason = string.Empty;

                    if (dataRow != null)
                        {
                        // The trimmed code is the key for both the existing-key check and the log
                        // line, so " abc " and "abc" match the same target user.
                        string code = IDbUtils.ColumnAsString(dataRow, "code").Trim();

                        // Migrate.
                        try
                            {
                            // With SkipExisting on, a known code sets isSkipped and leaves isOk
                            // false, which FinishOnePart records as Skipped rather than Failed.
                            if (_params.SkipExisting)
                                isSkipped = existing.Contains(code);

                            if (!isSkipped)
                                {
                                byte[] docBytes = IDbUtils.ColumnAsBlob(dataRow, "doc");

                                UserDoc userDoc = null;
                                // A null blob is not an error: the user is added with no UserDoc.
                                if (docBytes != null)
                                    {
                                    userDoc = new UserDoc();
                                    isOk = userDoc.Load(docBytes, true);
                                    // A document that fails to load stops this row and its error
                                    // message becomes the logged reason.
                                    if (!isOk)
                                        reason = userDoc.LastErrorMsg;
                                    }
                                else
                                    isOk = true;

                                if (isOk)
                                    {
                                    UserRecord u = new UserRecord
                                        {
                                            Instance = migrateParams.NewTables.Instance,
                                            Code = code,
                                            Name = IDbUtils.ColumnAsString(dataRow, "description"),
                                            IsAdmin = IDbUtils.ColumnAsBoolean(dataRow, "is_admin"),
                                            UserDoc = userDoc,
                                        };

                                    // Add is tried first; only when it fails and the code was
                                    // already present is the row written with Update instead, so
                                    // an add that fails for a new code stays a failure.
                                    isOk = target.Add(u);
                                    if (!isOk && existing.Contains(code))
                                        isOk = target.Update(code, u);
                                    }
                                }
                            }
                        catch (Exception ex)
                            {
                            // Any exception in loading or writing marks just this row failed, and
                            // the loop continues with the next row.
                            reason = ex.Message;
                            isOk = false;
                            }

                        // Finish.
                        FinishOne(code, isOk, isSkipped, stats, reason, migrateParams);
                        }
                    }
                }

            // Tests the shared stats object, so any failure recorded on it, including ones from
            // before this call, makes the result false.
            return stats.Failed == 0;
            }

        #endregion

        #region DateTime Helpers

        /// <summary>
        /// Fixed-width, zero-padded timestamp using the 24-hour Hour property, so output does not
        /// vary with the culture's date pattern.
        /// </summary>
        private static string FormatDateTime(DateTime datetime)
            {
            return String.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}",
                datetime.Year, datetime.Month, datetime.Day, datetime.Hour, datetime.Minute, datetime.Second);
            }

        private static string FormatTime(DateTime datetime)
            {
            return String.Format("{0:D2}:{1:D2}:{2:D2}",
                datetime.Hour, datetime.Minute, datetime.Second);
            }

        /// <summary>
        /// Reads the Hours component, not TotalHours, so whole days are not shown: a span of 26 h 5
        /// min 3.4 s renders as "02:05:03.400".
        /// </summary>
        private static string FormatTimeSpan(TimeSpan span)
            {
            return String.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}",
                span.Hours, span.Minutes, span.Seconds, span.Milliseconds);
            }
        #endregion

        #region Logging Support

        /// <summary>
        /// The log always lives under the data core path with the same name, so each run's log
        /// replaces the previous one.
        /// </summary>
        private static string LogFilename
            {
            get { return Path.Combine(Paths.DataCorePath, "Migrate.log"); }
            }

        /// <summary>
        /// Idempotent: if the shared stream is already open it reports success and keeps writing to
        /// it. On failure the exception message is returned in reason and the stream stays null.
        /// </summary>
        private static bool OpenLog(out string reason)
            {
            reason = null;

            if (_logFile != null)
                return true;

            // Open the file.
            try
                {
                // FileMode.Create truncates any existing log, so reopening after CloseLog starts
                // the file over.
                _logFile = File.Open(LogFilename, FileMode.Create, FileAccess.Write);
                }
            catch (Exception e)
                {
                reason = e.Message;
                return false;
                }

            return true;
            }

        /// <summary>
        /// Does nothing until OpenLog has succeeded, so callers may log unconditionally. Each
        /// message is followed by CRLF, and write errors are swallowed so logging can never abort a
        /// migration.
        /// </summary>
        private static void Log([CanBeNull] string message)
            {
            if (_logFile == null)
                return;

            // Access the file.
            try
                {
                byte[] bytes = SysConvert.StringToByteArray(String.Format("{0}\r\n", message));
                if (bytes != null)
                    _logFile.Write(bytes, 0, bytes.Length);
                }
            catch { }
            }

        /// <summary>
        /// Setting the field to null lets OpenLog open a fresh file later and makes Log a no-op
        /// again.
        /// </summary>
        private static void CloseLog()
            {
            if (_logFile == null)
                return;

            // Close the file.
            try
                {
                _logFile.Close();
                _logFile.Dispose();
                _logFile = null;
                }
            catch { }
            }

        /// <summary>
        /// Starts a process with the log file path as its file name, which lets the system open the
        /// file in whatever program is registered for it.
        /// </summary>
        private static void DisplayLogFile()
            {
            if (LogFilename == null)
                return;

            // Open the file.
            // ReSharper disable once UseObjectOrCollectionInitializer
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = LogFilename;
            process.Start();
            }


        /// <summary>
        /// Writes a three-line banner: a separator line, then the upper-cased source and target
        /// names with the start stamp, then another separator.
        /// </summary>
        private static void LogMigrationBegin([NotNull] string fromDB, [NotNull] string toDB, DateTime start)
            {
            String title = String.Format("Migrate {0} to {1}", fromDB.ToUpper(), toDB.ToUpper());

            Log(LINE_STRING);
            Log(title + " started [" + FormatDateTime(start) + "]");
            Log(LINE_STRING);
            }

        /// <summary>
        /// Stamps the end time itself rather than taking it from the caller, and chooses the
        /// wording only on whether any failures were counted.
        /// </summary>
        private static void LogMigrationEnd(int numFailed)
            {
            DateTime stop = DateTime.Now;

            String successMsg = String.Format("{0} {1}", "Migration", numFailed == 0 ? "successful" : "encountered errors");

            Log(LINE_STRING);
            Log(successMsg + " [" + FormatDateTime(stop) + "]");
            Log(LINE_STRING);
            }

        /// <summary>
        /// A profile code, when present, is joined to the name with a hyphen, e.g. code "P1" and
        /// name "Main" give "Profile [P1-Main]"; with no code only the name appears.
        /// </summary>
        private static void LogProfileBegin(string profileCode, string profileName, DateTime start)
            {
            string prefix = String.IsNullOrEmpty(profileCode) ? "" : profileCode + "-";

            String title = "Profile [" + prefix + profileName + "]";

            Log(LINE_STRING);
            Log(title + " started [" + FormatDateTime(start) + "]");
            Log(LINE_STRING);
            }

        private static void LogProfileEnd(string profileCode, string profileName, int numFailed)
            {
            DateTime stop = DateTime.Now;

            string prefix = String.IsNullOrEmpty(profileCode) ? "" : profileCode + "-";

            String title = "Profile [" + prefix + profileName + "]";

            String successMsg = String.Format("{0} {1}", title, numFailed == 0 ? "successful" : "encountered errors");

            Log(LINE_STRING);
            Log(successMsg + " [" + FormatDateTime(stop) + "]");
            Log(LINE_STRING);
            }

        /// <summary>
        /// Creates the per-table tally that FinishOne updates, records the start time used later by
        /// EndOne, and logs the opening line.
        /// </summary>
        [NotNull]
        private static MigrateStats StartOne(string title, int count)
            {
            MigrateStats stats = new MigrateStats
                {
                    Title = title,
                    Total = count,
                    Start = DateTime.Now
                };

            // The total is right-aligned in 8 characters and the title left-aligned in 30, so
            // start and end lines of different tables line up in columns.
            string s = String.Format("{0,8} {1,-30}  Started: {2}", stats.Total, stats.Title, FormatTime(stats.Start));

            Log(s);
            return stats;
            }

        /// <summary>
        /// The first column is left blank so the end line aligns under its start line; the format's
        /// trailing CRLF plus the one Log adds leaves a blank line after each table.
        /// </summary>
        private static void EndOne([NotNull] MigrateStats stats)
            {
            DateTime stop = DateTime.Now;
            TimeSpan elapsed = stop.Subtract(stats.Start);

            String s = String.Format("{0,8} {1,-30}  Ended:   {2}  Elapsed: {3}  {4,7} Succeeded(+)  {5,7} Skipped(-)  {6,7} Failed(x)\r\n",
                String.Empty, stats.Title, FormatTime(stop), FormatTimeSpan(elapsed),
                stats.Succeeded, stats.Skipped, stats.Failed);

            Log(s);
            }

        /// <summary>
        /// Advances the sub-step on every record, but pumps the Windows message loop at most once
        /// per two seconds, measured from the shared _last time, to keep the UI responsive without
        /// slowing per-row work.
        /// </summary>
        private void StepOne([NotNull] MigrateParams migrateParams)
            {
            migrateParams.StepIncrement();

            TimeSpan dif = DateTime.Now.Subtract(_last);
            if (dif.TotalSeconds >= 2)
                {
                Application.DoEvents();
                _last = DateTime.Now;
                }
            }

        /// <summary>
        /// Empty or null reasons add nothing to a log line; otherwise the text is quoted after a
        /// two-space gap.
        /// </summary>
        private static string FormatReason(string reason)
            {
            if (String.IsNullOrEmpty(reason))
                return string.Empty;

            return String.Format("  Reason: '{0}'", reason);
            }

        /// <summary>
        /// Exactly one counter is incremented per call. A skip counts only when result is false; a
        /// true result always counts as success even if skipped is set. Failures are always logged,
        /// skips and successes only when LogDetail is on.
        /// </summary>
        private void FinishOnePart(string code, bool result, bool skipped, [NotNull] MigrateStats stats, string reason)
            {
            if (!result)
                {
                if (skipped)
                    {
                    stats.Skipped++;

                    if (_params.LogDetail)
                        {
                        Log(string.Format(FORMAT_ONE, string.Empty, "-", code, FormatReason(null)));
                        }
                    }
                else
                    {
                    stats.Failed++;

                    Log(string.Format(FORMAT_ONE, string.Empty, "x", code, FormatReason(reason)));
                    }
                }
            else
                {
                stats.Succeeded++;

                if (_params.LogDetail)
                    {
                    Log(string.Format(FORMAT_ONE, string.Empty, "+", code, FormatReason(null)));
                    }
                }
            }

        /// <summary>
        /// The common end of every record: tally and log first, then advance progress, so the UI
        /// step matches the stats.
        /// </summary>
        private void FinishOne(string code, bool result, bool skipped, [NotNull] MigrateStats stats, string reason, [NotNull] MigrateParams migrateParams)
            {
            FinishOnePart(code, result, skipped, stats, reason);
            StepOne(migrateParams);
            }
        #endregion

        #region ShowMessage

        /// <summary>
        /// The message always goes to the log; the warning box is shown only when not in silent
        /// mode.
        /// </summary>
        private void ShowMessage(string message)
            {
            if (!_params.Silent)
                MessageBoxOld.WarningNoParent(message);
            Log(message);
            }
        #endregion

        #region IDisposable Members

        public void Dispose()
            {
            }

        protected virtual void Dispose(bool disposing)
            {
            }
        #endregion
        }
    #endregion

    #region ExistingObjects

    /// <summary>
    /// Key set that also matches composite keys, built by joining the parts with "|", so
    /// Contains("A", "B") looks up "A|B".
    /// </summary>
    public class ExistingKeys : KeyList
        {
        public ExistingKeys()
            {}

        public bool Contains(string key1, string key2)
            {
            return Contains(String.Format("{0}|{1}", key1, key2));
            }

        public bool Contains(string key1, string key2, string key3)
            {
            return Contains(String.Format("{0}|{1}|{2}", key1, key2, key3));
            }
        }
    #endregion

    #region MigrateStats

    /// <summary>
    /// Per-table counters. Total is the expected row count given at start and is only printed; it
    /// is not checked against Succeeded + Failed + Skipped.
    /// </summary>
    internal class MigrateStats
        {
        internal string Title;
        internal DateTime Start;

        internal int Total;

        internal int Succeeded;
        internal int Failed;
        internal int Skipped;
        }
    #endregion

    #region MigrateParams

    /// <summary>
    /// Carries the source and target databases for one migration run and owns its progress display.
    /// </summary>
    internal class MigrateParams
        {
        internal MigrateParams(PreviousDatabase oldTables, IXm8State newXm8State, string path, DynamicProgressDelegates dynamicProgressDelegates)
            {
            OldTables = oldTables;
            NewXm8State = newXm8State;
            Path = path;
            DynamicProgressDelegates = dynamicProgressDelegates;
            }

        [NotNull]
        internal PreviousDatabase OldTables { get; private set; }

        [NotNull]
        internal IXm8State NewXm8State { get; private set; }

        [NotNull]
        internal IXm8Tables NewTables
            {
            // Resolved on each read from the current state object, so it follows any change to
            // NewXm8State's tables.
            get { return NewXm8State == null ? null : NewXm8State.Xm8Tables; }
            }
        internal string Path { get; private set; }
        #region StepForm-related

        private DynamicProgressDelegates DynamicProgressDelegates { get; set; }

        private StepsForm StepsForm { get; set; }

        private IDynamicProgress Prog { get; set; }

        private readonly ProgressData _profileProgress = new ProgressData();

        private readonly ProgressData _groupProgress = new ProgressData();

        private readonly ProgressData _tableProgress = new ProgressData();

        /// <summary>
        /// Position within one level of the profile, group or table nesting; Name feeds the
        /// StepsForm title and is cleared on Reset.
        /// </summary>
        private class ProgressData
            {
            internal int Total { get; private set; }

            internal int Current { get; set; }

            internal string Name { get; set; }

            internal void SetTotal(int total)
                {
                // Setting a new total restarts the count at zero.
                Total = total;
                Current = 0;
                }

            internal void Reset()
                {
                Total = 0;
                Current = 0;
                Name = null;
                }
            } // internal class ProgressData.

        /// <summary>
        /// Must be called first, since it decides the display: if the delegates supply a dynamic
        /// progress that is used, otherwise a StepsForm is created. At most one of Prog and
        /// StepsForm is set.
        /// </summary>
        internal void StepBeginProfiles(string action, int profileCount)
            {
            _profileProgress.SetTotal(profileCount);

            Prog = DynamicProgressDelegates == null ? null : DynamicProgressDelegates.OnOpenDynamicProgress();
            StepsForm = Prog == null ? new StepsForm() : null;

            if (Prog != null)
                ProgressHelpers.Begin(Prog, String.Format("{0} ({1})", action, profileCount), profileCount);
            }

        /// <summary>
        /// Undoes StepBeginProfiles: disposes the form, ends the progress and hands it back through
        /// OnCloseDynamicProgress before dropping the reference.
        /// </summary>
        internal void StepEndProfiles()
            {
            _profileProgress.Reset();

            if (StepsForm != null)
                {
                StepsForm.CloseIfShowing();
                StepsForm.Dispose();
                StepsForm = null;
                }

            if (Prog != null)
                ProgressHelpers.End(Prog);

            if (DynamicProgressDelegates != null)
                DynamicProgressDelegates.OnCloseDynamicProgress(Prog);

            Prog = null;
            }

        internal void StepBeginProfile(string profileName)
            {
            _profileProgress.Name = profileName;

            if (Prog != null)
                ProgressHelpers.CurrentItem(Prog, profileName);
            }

        /// <summary>
        /// Sets the progress value to iter as given, unlike the group and table end calls, which
        /// add one.
        /// </summary>
        internal void StepEndProfile(int iter)
            {
            _profileProgress.Current = iter;

            if (Prog != null)
                ProgressHelpers.SetValue(Prog, iter);
            }

        /// <summary>
        /// Fills the StepsForm with one step per group, or one per table when groups are off; it
        /// does nothing when a dynamic progress is in use.
        /// </summary>
        internal void StepSetSteps([NotNull] MigrateEngineParams meParams,
            [NotNull] IsGroupEmptyHandler isGroupEmpty,
            [NotNull] GetTableDescHandler getTableDesc)
            {
            if (StepsForm != null)
                {
                //=============================================
                // Set Steps for All Groups and their Tables.
                //=============================================

                List<StepInfo> steps = new List<StepInfo>();

                int totalRecs;
                if (meParams.UseGroups)
                    {
                    foreach (MigrationGroup group in meParams.Groups)
                        {
                        // Empty groups get no step, so the StepBeginGroup and StepEndGroup calls
                        // must also be left out for them or the form's steps fall out of line.
                        if (!isGroupEmpty(group, out totalRecs))
                            {
                            string msg = string.Format("{0} - {1}", group.Name, totalRecs);
                            steps.Add(new StepInfo(msg, totalRecs));
                            }
                        }
                    }
                else
                    {
                    foreach (MigrationGroup group in meParams.Groups)
                        {
                        foreach (MigrationTable table in group.Tables)
                            {
                            // Only tables that pass the filter and are selected, and whose Count
                            // is not negative, become steps.
                            if (table.InFilterAndSelected && table.Count >= 0)
                                {
                                string msg = string.Format("{0} - {1}", getTableDesc(table), table.Count);
                                steps.Add(new StepInfo(msg, table.Count));
                                }
                            } // foreach table.
                        } // foreach group.
                    }

                // Title.

                string profilePosition = _profileProgress.Total > 2
                    ? Core.Data.Res.RS._0_OF_1(_profileProgress.Current + 1, _profileProgress.Total) + " " : string.Empty;

                // The "n of m" prefix appears only for more than two profiles; with a total of 3
                // and Current 0 it is built from the values (1, 3).
                string title = Ixrerio.Data.Res.RS.MIGRATING_PROFILE(profilePosition, _profileProgress.Name);

                // Assign steps.

                StepsForm.Initialize(title, steps, false, StepsForm.CornerEnum.BottomRight);
                StepsForm.ShowIfNeeded();
                }
            }

        /// <summary>
        /// Once StepBeginGroups has run, steps advance per group and table-level calls no longer
        /// touch the StepsForm; nothing in this class sets it back to false.
        /// </summary>
        private bool _usingGroups;

        internal void StepBeginGroups(string action, int groupCount)
            {
            // Must be set before any StepBeginTable so tables inside groups do not advance the
            // form a second time.
            _usingGroups = true;

            _groupProgress.SetTotal(groupCount);

            if (Prog != null)
                ProgressHelpers.Begin(Prog, String.Format("{0} ({1})", action, groupCount), groupCount);
            }

        internal void StepBeginGroup(string groupName)
            {
            _groupProgress.Name = groupName;

            if (StepsForm != null)
                StepsForm.StepBegin();

            if (Prog != null)
                ProgressHelpers.CurrentItem(Prog, groupName);
            }

        internal void StepEndGroup(int iter, bool succeeded)
            {
            _groupProgress.Current = iter;

            if (StepsForm != null)
                StepsForm.StepComplete(succeeded);

            // Adds one to iter, so finishing the item at index 0 shows one item done.
            if (Prog != null)
                ProgressHelpers.SetValue(Prog, iter + 1);
            }

        internal void StepEndGroups()
            {
            _groupProgress.Reset();

            if (Prog != null)
                ProgressHelpers.End(Prog);
            }

        internal void StepBeginTables(string action, int tableCount)
            {
            _tableProgress.SetTotal(tableCount);

            if (Prog != null)
                ProgressHelpers.Begin(Prog, String.Format("{0} ({1})", action, tableCount), tableCount);
            }

        internal void StepBeginTable(string tableName, int count)
            {
            _tableProgress.Name = tableName;

            // Tables advance the form only in table mode; in group mode the group owns the step.
            if (StepsForm != null && !_usingGroups)
                StepsForm.StepBegin();

            if (Prog != null)
                ProgressHelpers.CurrentItem(Prog, String.Format("{0} ({1})", tableName, count));
            }

        internal void StepEndTable(int iter, bool succeeded)
            {
            _tableProgress.Current = iter;

            if (StepsForm != null && !_usingGroups)
                StepsForm.StepComplete(succeeded);

            if (Prog != null)
                ProgressHelpers.SetValue(Prog, iter + 1);
            }

        internal void StepEndTables()
            {
            _tableProgress.Reset();

            if (Prog != null)
                ProgressHelpers.End(Prog);
            }

        /// <summary>
        /// Called once per record through StepOne; only the StepsForm shows sub-steps.
        /// </summary>
        internal void StepIncrement()
            {
            if (StepsForm != null)
                StepsForm.SubStep();
            }

        /// <summary>
        /// Supplies the display text for a table step.
        /// </summary>
        internal delegate string GetTableDescHandler(MigrationTable table);

        /// <summary>
        /// Returns true for a group with nothing to migrate, and gives its record count through
        /// recordCount.
        /// </summary>
        internal delegate bool IsGroupEmptyHandler(MigrationGroup group, out int recordCount);
        #endregion
        }
    #endregion

    #region SliceInfo

    public class SliceInfo
        {
        #region Fields

        public int Start;
        public int Stop;
        public int Count;
        #endregion
        }
    #endregion

    #region PriceListInfo

    public class PriceListInfo
        {
        #region ProfileRestrictsPriceLists

        private readonly Dictionary<string, bool> _profilesThatRestrictPLs = new Dictionary<string, bool>();

        /// <summary>
        /// Reports whether a profile limits itself to stored price lists, caching each answer per
        /// profile code. If the copy cannot be made or the profile cannot be switched, false is
        /// returned without caching, so the next call tries again.
        /// </summary>
        private bool ProfileRestrictsPriceLists([NotNull] IXm8State xm8State1, [NotNull] string profileCode)
            {
            bool foundIt;
            if (_profilesThatRestrictPLs.TryGetValue(profileCode, out foundIt))
                return foundIt;

            string reason;
            // The profile is changed on the object returned by ConstructICopy rather than on
            // xm8State1, and the check is made on that object.
            IXm8State xm8State2 = xm8State1.ConstructICopy() as IXm8State;
            if (xm8State2 == null || !xm8State2.ChangeProfile(profileCode, out reason))
                return false;

            foundIt = xm8State2.IsAvailable(AvailableEnum.UseOnlyStoredPriceLists);
            _profilesThatRestrictPLs.Add(profileCode, foundIt);
            return foundIt;
            }
        #endregion

        #region GetPriceListProfiles

        private Dictionary<string, SysDictionary<string>> _priceListProfiles;

        /// <summary>
        /// Maps each trimmed price-list name to the set of profiles it appears under, built once
        /// and reused on later calls. A failed key query returns null, and if no query ran the
        /// cache stays null and is rebuilt next time.
        /// </summary>
        private Dictionary<string, SysDictionary<string>> GetPriceListProfiles(PricelistsPrevious pricelistsTbl, ArchivedPricelistsPrevious archivedPricelistsTbl)
            {
            if (_priceListProfiles == null)
                {
                DataRowCollection rows = null;
                if (archivedPricelistsTbl != null && !archivedPricelistsTbl.GetKeysAllProfiles(null, out rows))
                    return null;

                if (pricelistsTbl != null && !pricelistsTbl.GetKeysAllProfiles(null, out rows))
                    return null;

                // rows holds the result of the last query that ran, the current table's when both
                // tables are given.
                if (rows != null)
                    {
                    _priceListProfiles = new Dictionary<string, SysDictionary<string>>();
                    foreach (DataRow row in rows)
                        {
                        string code = IDbUtils.ColumnAsString(row, "pl_name", false).Trim();
                        if (!_priceListProfiles.ContainsKey(code))
                            _priceListProfiles.Add(code, new SysDictionary<string>());

                        string profile = IDbUtils.ColumnAsString(row, "profile", false).Trim();
                        // A price list listed under several profiles collects all of them in its
                        // set.
                        _priceListProfiles[code].Add(profile);
                        }
                    }
                }

            return _priceListProfiles;
            }
        #endregion

        #region GetStampAndModified

        /// <summary>
        /// Finds a price list's assignment stamp and modified time for one profile, looking first
        /// in the current table's columns and then in the archived row's stored document.
        /// </summary>
        private static bool GetStampAndModified(
            PricelistsPrevious pricelistsTbl, ArchivedPricelistsPrevious archivedPricelistsTbl,
            string code, string profile,
            out string stamp, out XWDateTime lastModified)
            {
            if (pricelistsTbl != null)
                {
                DataRow row = pricelistsTbl.GetRowForProfile(code, profile);
                if (row != null)
                    {
                    stamp = IDbUtils.ColumnAsString(row, "asgnstmp", false).Trim();
                    lastModified = IDbUtils.ColumnAsXDateTime(row, "modified");
                    return true;
                    }
                }

            if (archivedPricelistsTbl != null)
                {
                DataRow row = archivedPricelistsTbl.GetRowForProfile(code, profile);
                if (row != null)
                    {
                    byte[] blob = IDbUtils.ColumnAsBlob(row, "doc");
                    // An archived row whose document is missing, empty or fails to load gives no
                    // result here, and the search ends in the fallback.
                    if (blob != null && blob.Length != 0)
                        {
                        PLDoc plDoc = new PLDoc();
                        // ReSharper disable once RedundantBoolCast
                        if (plDoc.Load(blob, (bool?)true))
                            {
                            stamp = plDoc.PLInfo.AssignmentStamp;
                            lastModified = plDoc.PLInfo.Modified;
                            return true;
                            }
                        }
                    }
                }

            // Fallback goes here.

            stamp = null;
            // Fallback: no stamp and the minimum date, with false so callers can tell nothing was
            // found.
            lastModified = XWDateTime.MinValue;
            return false;
            }
        #endregion

        #region Fields

        private readonly SysDictionary<string> _priceListCodes = new SysDictionary<string>();

        private readonly Dictionary<string, string> _priceListsToUse = new Dictionary<string, string>();
        #endregion
        }
    #endregion

    #region MigrateGroupEnum

    public enum MigrateGroupEnum
        {
        Estimates,
        PriceLists,
        Supporting,
        Lists,
        Other,
        ClaimManager,
        Security,
        Reports,
        SmartObjects
        }
    #endregion

    #region MigrateTableEnum

    /// <summary>
    /// Values run without gaps from 0 to 37; the explicit numbers only restate where each section
    /// begins. Inserting a member before one of them without renumbering silently gives two names
    /// the same value, since C# allows duplicate enum values.
    /// </summary>
    public enum MigrateTableEnum
        {
        #region Other.

        Lists = 0,
        InstanceData,
        GlobalData,
        ProfileData,
        MessageTemplates,
        Regions,
        GroupCodes,
        ProfileLists,
        MOSs,
        PCAs,
        InventoryItems,
        Manufacturers,
        Messages,
        NetAddressGroups,
        SystemSettings,
        SecurityMaster,
        Roles,
        UserRoles,

        Users,
        UserData,
        UserProfileData,

        CompanyHeaders,
        #endregion

        #region Macros.

        Macros = 22,

        SketchTemplates,
        #endregion

        #region Smart Objects.

        SmartObjects = 24,
        #endregion

        #region Contacts.

        Contacts = 25,
        Companies,
        #endregion

        #region Reports.

        Reports = 27,
        #endregion

        #region Reference Doc(uments)

        NarrativeSections = 28,
        PolicyForms,
        Processes,
        ProcessActivities,
        Reminders,
        #endregion

        /// <summary>
        /// Estimates and price lists take 33 to 37, after all supporting tables.
        /// </summary>
        Estimates = 33,
        ArchivedEstimates,
        PriceLists,
        ArchivedPriceLists,
        PriceListFilters
        }
    #endregion
    }
