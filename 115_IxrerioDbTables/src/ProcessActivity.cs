/*
 * Wraps the process_activities table, whose rows are keyed by instance, process and activity and
 * carry a description and a long text. Every query starts from the instance filter that the base
 * table supplies through GetFilterConditions(FilterLevel), then narrows it by process and
 * activity. The single-argument overloads take the process from the Process property, which acts
 * as a shared filter and must be set before they are called. Add creates the parent process
 * through Xm8Tables.ProcessTable when it is missing, then inserts the activity. The Async methods
 * do their work on the calling thread and then pass the result to SysAction.RunAction.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;

#endregion

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class ProcessActivity : Ixrerio.Db.Tables.Xm8InstanceTable, Ixrerio.Interface.ITables.IProcessActivity
    {
        #region Declarations

        /// <summary>
        /// Maximum string lengths for the columns. The process column is also sized with
        /// dbLengthActivity, so process and activity names share the same limit of 30.
        /// </summary>
        internal const int dbLengthActivity = 30;
        internal const int dbLengthDesc = 100;
        internal const int dbLengthText = 3820;
        /// <summary>
        /// Built once by GetLayout and shared by every instance of the class.
        /// </summary>
        private static TableLayout _layout;
        /// <summary>
        /// Column ordinals, which must match the order of the Column array in GetLayout. Indexes,
        /// conditions and row reads all address columns by these numbers.
        /// </summary>
        private const int colInstance = 0;
        private const int colProcess = 1;
        private const int colActivity = 2;
        private const int colDesc = 3;
        private const int colText = 4;
        /// <summary>
        /// Process filter used by the single-argument overloads. Null or empty means it is unset,
        /// and the copy constructor carries it over.
        /// </summary>
        private String _process;

        #endregion

        #region Constructors

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // Builds the layout on the first call; later calls return the cached object.
            if (_layout == null)
            {
                Column[] columns =
                    {
                        new Column("instance", Column.DataTypeEnum.Integer, false),
                        new Column("process", Column.DataTypeEnum.String, false, dbLengthActivity),
                        new Column("activity", Column.DataTypeEnum.String, false, dbLengthActivity),
                        new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc),
                        new Column("text", Column.DataTypeEnum.String, true, dbLengthText)
                    };
                Index[] indexes =
                    {
                        new Index("i0", new[] {columns[colInstance], columns[colProcess], columns[colActivity]}, true, true)
                        , new Index("i1", new[] { columns[colInstance], columns[colActivity], columns[colProcess] }, true, false)
                    };
                _layout = new TableLayout("process_activities", columns, indexes);
            }
            return _layout;
        }

        public ProcessActivity(Database database, String tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {
        }

        /// <summary>
        /// Copies the process filter too, so ConstructCopy yields a table filtered to the same
        /// process.
        /// </summary>
        public ProcessActivity(ProcessActivity table)
            : base(table)
        {
            _process = table._process;
        }

        #endregion

        #region Overriden

        public override ITable ConstructCopy()
        {
            return new ProcessActivity(this);
        }

        /// <summary>
        /// Tells the base class that instance is column 0, the first column in GetLayout.
        /// </summary>
        public override int InstanceColumn
        {
            get
            {
                return colInstance;
            }
        }

        #endregion

        #region Properties

        public String Process { get { return _process; } set { _process = value; } }

        #endregion

        #region Privates

        /// <summary>
        /// With both false the check passes whatever Process holds. With both true it also needs a
        /// non-empty Process.
        /// </summary>
        private bool IsFilterSet(bool both)
        {
            if (both && String.IsNullOrEmpty(_process))
            {
                return false;
            }
            return true; // both == false or _process is set.
        }

        [NotNull]
        private String KeyToText([NotNull]ProcessActivityKey key)
        {
            // Sort key for GetWhereConditions(keys). For example, process 05 and activity itemA
            // give "05|itemA".
            return key.Process + '|' + key.Activity;

        }

        /// <summary>
        /// Builds "instance filter AND (process = p1 AND activity IN (...) OR ...)", with one OR
        /// branch per run of keys sharing a process. A null list adds nothing, so the result
        /// matches every row of the instance; an empty list adds a condition that matches none.
        /// </summary>
        private WhereConditions GetWhereConditions([CanBeNull] List<ProcessActivityKey> keys)
        {
            if (!IsFilterSet(false))
            {
                throw new Exception("Should not call this function without setting Profile filter.");
            }
            WhereConditions filter = GetFilterConditions(FilterLevel); // instance filter
            if (keys != null)
            {
                // Fix so that we get this format: instance = N AND (process = ? AND activity IN (@, @, @) OR process = ? AND activity IN (@, @, @) OR process = ? AND activity IN (@, @, @))
                WhereConditions keysCondition = new WhereConditions();
                if (keys.Count == 0)
                {
                    keysCondition.And(new WhereCondition(colProcess, WhereCondition.CompareTypeEnum.InList, new String[0]));        // process IS EMPTY; (i.e. "process IN ()" which is never true)
                }
                else
                {
                    // 1) Order by process and sort the items so all activities for a given process are in one batch.
                    keys.Sort((a, b) => String.Compare(KeyToText(a), KeyToText(b), StringComparison.Ordinal));
                    // 2) At this point keys will be ordered by process, e.g. 01, 01, 02, 05, 05, 05, 09, ...
                    //    We want to produce similar to this:
                    // WHERE "instance" = N AND ("process" = '01' AND "activity" IN ('itemA', 'itemB') OR "process" = '02' AND "activity" IN ('itemA') OR "process" = '05' AND "activity" IN ('itemA', 'itemB', 'itemC') OR "process" = '09' AND "activity" IN ('item'))
                    String currProcess = null;
                    // Example: keys (05,a), (01,b), (05,c) sort to 01|b, 05|a, 05|c, giving
                    // process 01 with [b] and process 05 with [a, c]. The sort above reorders the
                    // caller's list in place.
                    List<String> currActivities = new List<String>();
                    foreach (ProcessActivityKey item in keys)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        // Only adjacent keys with an equal Process are merged, so the grouping
                        // depends on the preceding sort.
                        if (item.Process == currProcess)
                        {
                            currActivities.Add(item.Activity);
                        }
                        else
                        {
                            // Skips the flush while no group has been started yet.
                            if (currProcess != null)
                            {
                                // Add last items and start with a new batch
                                WhereConditions processCondition = new WhereConditions(new WhereCondition(colProcess, currProcess));
                                processCondition.And(new WhereCondition(colActivity, WhereCondition.CompareTypeEnum.InList, currActivities.ToArray()));
                                // ToArray copied the activities into the condition, so clearing
                                // the list for the next group leaves the flushed condition intact.
                                currActivities.Clear();
                                keysCondition.Or(processCondition);
                            }
                            currActivities.Add(item.Activity);
                            currProcess = item.Process;
                        }
                    }
                    // Add entry for last process
                    WhereConditions lastProcessCondition = new WhereConditions(new WhereCondition(colProcess, currProcess));
                    // The loop flushes a group only when the process changes, so the final group
                    // is added here.
                    lastProcessCondition.And(new WhereCondition(colActivity, WhereCondition.CompareTypeEnum.InList, currActivities.ToArray()));
                    keysCondition.Or(lastProcessCondition);
                }
                filter.And(keysCondition);
            }
            return filter;
        }

        [NotNull]
        private WhereConditions GetWhereConditions(String process, String activity)
        {
            if (!IsFilterSet(false))
            {
                throw new Exception("Should not call this function without setting Profile filter.");

            }
            WhereConditions result = GetFilterConditions(FilterLevel); // instance filter
            if (process != null)
            {
                result.And(new WhereCondition(colProcess, process));
            }
            if (activity != null)
            {
                result.And(new WhereCondition(colActivity, activity));
            }
            return result;
        }

        /// <summary>
        /// Returns the where conditions using the process in the filter and given activity.
        /// Throws exception if process filter is not set.
        /// </summary>
        /// <param name="activity">
        /// </param>
        /// <returns></returns>
        private WhereConditions GetWhereConditions(String activity)
        {
            if (!IsFilterSet(true))
            {
                throw new Exception("Should not call this function without setting both Profile and Process filter.");
            }
            return GetWhereConditions(_process, activity);
        }

        #endregion

        #region IProcessActivity Members

        /// <summary>
        /// Any exception, including a database error, is reported as false rather than thrown.
        /// </summary>
        public bool Exists(String process, String activity)
        {
            try
            {
                return Count(GetWhereConditions(process, activity), 1) > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// When Process is unset the inner overload throws, and the catch turns that into false.
        /// </summary>
        public bool Exists([NotNull]String activity)
        {
            try
            {
                return Count(GetWhereConditions(activity), 1) > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the parent process row first when it is absent, using the record's description.
        /// If that insert fails, the activity is not inserted. The activity row is written under
        /// the table's current Instance.
        /// </summary>
        public bool Add([NotNull] ProcessActivityRecord record, bool addProcessToo)
        {
            if (!Xm8Tables.ProcessTable.Exists(record.Process))
            {
                ProcessRecord processRecord = new ProcessRecord() { Description = record.Description, Process = record.Process };
                if (!Xm8Tables.ProcessTable.Add(processRecord))
                {
                    return false;
                }
            }

            ColumnValue[] columnValues =                 {
                                             new ColumnValue(colInstance, Instance),
                                             new ColumnValue(colProcess, record.Process),
                                             new ColumnValue(colActivity, record.Activity),
                                             new ColumnValue(colDesc, record.Description),
                                             new ColumnValue(colText, record.Text),
                                         };
            return Insert(columnValues);
        }

        /// <summary>
        /// record gets a new object before anything else, so callers receive a non-null record even
        /// on failure. Only XDbException is caught, and only the first matching row is used.
        /// </summary>
        public bool Get(String process, String activity, [NotNull] out ProcessActivityRecord record)
        {
            record = new ProcessActivityRecord();
            int[] selectCol = new[] { colProcess, colActivity, colDesc, colText };
            DataRowCollection rows;
            try
            {
                if (GetDataRows(selectCol, GetWhereConditions(process, activity), null, out rows))
                {
                    if (rows.Count > 0)
                    {
                        DataRow row = rows[0];
                        FillItemFromRow(record, row);
                        // Text is read separately because FillItemFromRow only sets the fields
                        // shared with selection items.
                        record.Text = GetColumnAsString(colText, row);
                        return true;
                    }
                }
                return false;
            }
            catch (XDbException)
            {
                return false;
            }
        }


        /// <summary>
        /// Unlike the three-argument overload, this leaves record null when the Process filter is
        /// not set.
        /// </summary>
        public bool Get(String activity, out ProcessActivityRecord record)
        {
            record = null;
            if (!IsFilterSet(true))
            {
                return false;
            }
            return Get(_process, activity, out record);
        }


        /// <summary>
        /// The process and activity arguments locate the row, while the record's values are
        /// written. An update can therefore rename the row's process or activity, but instance is
        /// left unchanged. Succeeds only when exactly one row is changed.
        /// </summary>
        public bool Update(String process, String activity, [NotNull] ProcessActivityRecord record)
        {
            if (!IsFilterSet(false))
            {
                return false;
            }
            ColumnValue[] columnValues =
                {
                    new ColumnValue(colProcess, record.Process),
                    new ColumnValue(colActivity, record.Activity),
                    new ColumnValue(colDesc, record.Description),
                    new ColumnValue(colText, record.Text)
                };
            return Update(columnValues, GetWhereConditions(process, activity)) == 1;
        }


        public bool Update(String activity, [NotNull]ProcessActivityRecord record)
        {
            if (!IsFilterSet(true))
            {
                return false;
            }
            return Update(_process, activity, record);
        }

        /// <summary>
        /// A null list deletes every row matched by the instance filter, and an empty list deletes
        /// nothing. Any non-negative count, including zero, gives true.
        /// </summary>
        public bool Delete([CanBeNull] List<ProcessActivityKey> keys)
        {
            return Delete(GetWhereConditions(keys)) >= 0;
        }

        /// <summary>
        /// Returns null when the row query fails and an empty list when it matches nothing. A null
        /// process lists all processes of the instance, ordered on process, then activity.
        /// </summary>
        [CanBeNull]
        public List<ProcessActivitySelectionItem> GetSelectionItems(String process)
        {
            int[] selectCol =
                {
                    colProcess, colActivity, colDesc
                };
            OrderBy[] orderBy =
                {
                    new OrderBy(colProcess, false), new OrderBy(colActivity, false)
                };
            DataRowCollection rows;
            if (!GetDataRows(selectCol, GetWhereConditions(process, null), orderBy, out rows))
            {
                return null;
            }
            List<ProcessActivitySelectionItem> result = new List<ProcessActivitySelectionItem>();
            foreach (DataRow row in rows)
            {
                result.Add(RowToItem(row));
            }
            return result;
        }

        [NotNull]
        private ProcessActivitySelectionItem RowToItem(DataRow row)
        {
            ProcessActivitySelectionItem item = new ProcessActivitySelectionItem();
            FillItemFromRow(item, row);
            return item;
        }

        /// <summary>
        /// Reads only process, activity and description; callers that need Text read it themselves.
        /// </summary>
        private void FillItemFromRow([NotNull]ProcessActivitySelectionItem item, DataRow row)
        {
            item.Process = GetColumnAsString(colProcess, row); 
            item.Activity = GetColumnAsString(colActivity, row);
            item.Description = GetColumnAsString(colDesc, row); 
        }

        public void GetSelectionItemsAsync(String process, Action<ObservableCollection<ProcessActivitySelectionItem>> onComplete)
        {
            // Runs synchronously before the callback. A null result from GetSelectionItems gives an
            // empty collection.
            SysAction.RunAction(onComplete, new ObservableCollection<ProcessActivitySelectionItem>(GetSelectionItems(process) ?? new List<ProcessActivitySelectionItem>()));
        }

        /// <summary>
        /// record is non-null here because the three-argument Get assigns it before querying.
        /// </summary>
        public void GetAsync(String process, String activity, Action<bool, ProcessActivityRecord> onComplete)
        {
            ProcessActivityRecord record;
            bool res = Get(process, activity, out record);
            SysAction.RunAction(onComplete, res, record);
        }

        public void DeleteAsync([CanBeNull] List<ProcessActivityKey> keys, Action<bool> onComplete)
        {
            // The delete completes before the callback runs; the null and empty list rules of
            // Delete apply.
            SysAction.RunAction(onComplete, Delete(keys));
        }

        public void UpdateAsync(String process, String activity, ProcessActivityRecord record, Action<bool> onComplete)
        {
            // The callback receives true only when exactly one row was updated.
            SysAction.RunAction(onComplete, Update(process, activity, record));
        }

        /// <summary>
        /// The callback gets (existed, added): (true, false) when the row already exists, (false,
        /// false) when Add fails, and (false, true) on success. The existence check uses the
        /// process and activity arguments, but Add inserts the record's own Process and Activity.
        /// Since Exists turns errors into false, a failed lookup leads to an insert attempt.
        /// </summary>
        public void AddIfNotExistsAsync(String process, String activity, ProcessActivityRecord record, Action<bool, bool> onComplete)
        {
            if (Exists(process, activity))
            {
                SysAction.RunAction(onComplete, true, false);
                return;
            }
            if (!Add(record, true))
            {
                SysAction.RunAction(onComplete, false, false);
                return;
            }
            SysAction.RunAction(onComplete, false, true);
        }

        #endregion
    }
}
