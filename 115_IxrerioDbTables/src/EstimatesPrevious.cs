/*
 * Reads and upgrades an older shape of the "estimates" table, in which each estimate row carries
 * flat columns plus a serialized record string. GetLayout fixes the column order, and the col
 * constants are positions in that array, so the two must change together. Lookups build
 * instance/profile/name conditions and turn the record column back into EstimateRecord objects,
 * while UpdateRec writes the flat columns and the serialized record from one object. UpdateLayout
 * applies one version step per call, adding or widening columns and, for some steps, rewriting
 * data. For the step that brings in the record column, the nested OldEstimatesTable reads the same
 * table through its older 39-column layout, and MoveDataIntoRecordColumn serializes each row into
 * the record column.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.IO;


using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    /// Class for accessing the "Estimates" table from earlier versions. This is only used for
    /// updating old tables to the current Estimates table.
    /// </summary>
    public class EstimatesPrevious : SimpleProfileTable
    {
        #region Table columns

        /// <summary>
        /// Each constant is the position of a column in the array built by GetLayout and is used
        /// for conditions, ordering and column selections, so inserting a column there shifts every
        /// later position. OldEstimatesTable also uses colInstance, colProfile and colName for its
        /// own index, which works because its columns 0, 1 and 3 are also instance, profile and
        /// name.
        /// </summary>
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colUser = 2;
        private const int colName = 3;
        private const int colEstType = 4;
        private const int colStatus = 5;
        private const int colAsgnName = 6;
        private const int colCreated = 7;
        private const int colModified = 8;
        private const int colDesc = 9;
        private const int colValuationCode = 10;
        private const int colXactInfoCode = 11;
        private const int colProfileCompany = 12;
        private const int colExtra = 13;
        private const int colExtra2 = 14;
        private const int colRecModified = 15;
        private const int colDoc = 16;
        private const int colXnID = 17;
        private const int colOpened = 18;
        private const int colGrandTotal = 19;
        private const int colProjID = 20;
        private const int colOrigProjID = 21;
        private const int colTotalLineItems = 22;
        private const int colRecord = 23;

        #endregion
        #region DB Lengths

        /// <summary>
        /// dbLengthDesc sizes the description column in both layouts and is the target width when
        /// UpdateLayout step 1 widens description from 85.
        /// </summary>
        private const int dbLengthDesc = 160;
        /// <summary>
        /// Matches the width of the xn_id column; ColumnValuesFromRec trims XnID to this length
        /// before writing.
        /// </summary>
        private const int dbLengthXnID = 20;
        private const int dbLengthJobType = 20;

        #endregion


        /// <summary>
        /// Builds the 24-column layout with eight indices; the constructor hands it to the base
        /// class, so every query by column index resolves against this array.
        /// </summary>
        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The order here must match the col constants; doc is a blob of at most 16 * 1024 *
            // 1024 = 16,777,216 bytes with a ".zip" extension, and record, like the numeric
            // columns, is declared with width -1.
            Column[] columns = new Column[]
        			{
        				new Column("instance", Column.DataTypeEnum.Long, false, 0, 0),
        				new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
        				new Column("user_code", Column.DataTypeEnum.String, true, 256, 0, false, true, null, StringCaseEnum.Upper),
        				new Column("name", Column.DataTypeEnum.String, false, 20, 0, false, true, null, StringCaseEnum.Upper),
        				new Column("est_type", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("status", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("asgn_name", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("created", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("modified", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("description", Column.DataTypeEnum.String, true, EstimatesPrevious.dbLengthDesc, 0),
        				new Column("valuation_code", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("xactinfo_code", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("profile_company", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("extra", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("extra2", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("rec_modified", Column.DataTypeEnum.Boolean, true, -1, 0),
        				Column.BlobColumn("doc", true, 16 * 1024 * 1024, ".zip", true),
        				new Column("xn_id", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("opened", Column.DataTypeEnum.Boolean, true, -1, 0),
        				new Column("grand_total", Column.DataTypeEnum.Decimal, true, -1, 0),
        				new Column("proj_id", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("orig_proj_id", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("total_line_items", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("record", Column.DataTypeEnum.String, true, -1, 0)
        			};


            // Every index starts with instance; i0 over instance, profile and name matches the key
            // that GetWhereConditions and MoveDataIntoRecordColumn use to find a single estimate.
            Index[] indices = new Index[]
        			{
        				new Index("i0", new Column[] { columns[colInstance], columns[colProfile], columns[colName] }, true, true),
        				new Index("i1", new Column[] { columns[colInstance], columns[colProfile], columns[colUser], columns[colName] }, true, false),
        				new Index("i2", new Column[] { columns[colInstance], columns[colProfile], columns[colValuationCode] }, false, false),
        				new Index("i3", new Column[] { columns[colInstance], columns[colProfile], columns[colXactInfoCode] }, false, false),
        				new Index("i4", new Column[] { columns[colInstance], columns[colXnID] }, false, false),
        				new Index("i5", new Column[] { columns[colInstance], columns[colOpened] }, false, false),
        				new Index("i6", new Column[] { columns[colInstance], columns[colProfile], columns[colProjID] }, false, false),
        				new Index("i7", new Column[] { columns[colInstance], columns[colProfile], columns[colOrigProjID] }, false, false)
        			};

            // Uses the table name "estimates", the same name OldEstimatesTable uses, so both
            // classes address one physical table in two layouts.
            return new TableLayout("estimates", columns, indices);
        }


        /// <summary>
        /// Class for accessing the EstimatesPrevious table.
        /// </summary>
        internal EstimatesPrevious([NotNull] PreviousDatabase database, [CanBeNull] string blobPath)
            : base(GetLayout(), database.Database)
        {
            // A null blobPath leaves _blobStoragePath as the base class set it.
            if (blobPath != null)
            {
                // Blob files are looked for under blobPath/Ixrerio/Data.
                _blobStoragePath = Path.Combine(Path.Combine(blobPath, "Ixrerio"), "Data");
            }

            // On SQL Server the base class keeps its own BlobFiles; every other driver takes the
            // one held by the PreviousDatabase.
            if (base.Database.Server.Driver != DriverEnum.SQLServer)
                base.BlobFiles = database.BlobFiles; // The old Estimates table had external blobs -- we need to reuse them.
        }

        #region Get row methods

        /// <summary>
        /// Returns only the name column for rows whose position in name order lies in [start,
        /// stop). Example with 10 names: start 3 and stop 6 add name &gt;= rows[3] and name &lt;
        /// rows[6], so the second query returns positions 3, 4 and 5. If the first query fails, the
        /// second runs with only the filter conditions and its result is returned.
        /// </summary>
        public bool GetKeys(int start, int stop, [CanBeNull] out DataRowCollection rows)
        {
            OrderBy[] orderBy = new OrderBy[] { new OrderBy(colName, false) };
            // The range conditions are added to this same object, so the second query keeps the
            // base filter from GetFilterConditions.
            WhereConditions where = GetFilterConditions();

            if (GetDataRows(new int[] { colName }, where, orderBy, out rows))
            {
                // The first query reads all names in order; a row's name at start and at stop then
                // bound the second query, the start row kept. Start 0 needs no lower bound, a stop
                // past the row count is dropped, so the range runs to the end, and a start past it
                // gives no rows.
                if (start != 0 && rows.Count <= start)
                {
                    // Clearing and returning true reports success with an empty result and skips
                    // the second query.
                    rows.Clear();
                    return true;
                }
                if (rows.Count > start && start != 0)
                {
                    where.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, GetColumnAsString(colName, rows[start])));
                }
                // With stop at or past the row count no upper bound is added, so for 10 rows and
                // stop 10 the result runs to the last name.
                if (rows.Count > stop)
                {
                    where.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.LessThan, GetColumnAsString(colName, rows[stop])));
                }
            }

            return GetDataRows(new int[] { colName }, where, orderBy, out rows);
        }

        /// <summary>
        /// Looks up one estimate by name under the filter conditions and returns the first matching
        /// row, or null when the query fails or matches nothing.
        /// </summary>
        [CanBeNull]
        public DataRow GetRow([NotNull] string code)
        {
            WhereConditions where = GetFilterConditions();
            where.And(new WhereCondition(colName, code));

            DataRowCollection rows;
            int[] columnsToGrab = GetAllColumns();
            if (base.Database.Server.Driver == DriverEnum.SQLServer)
            {
                // don't select the last column which is an empty inaccessible type (ntext in MSSQL)
                int[] columns = new int[columnsToGrab.Length - 1];
                // Copies every entry but the last, so a 24-entry selection becomes 23 and the
                // trailing record column is not read.
                for (int i = 0; i < columns.Length; ++i)
                {
                    columns[i] = columnsToGrab[i];
                }
                columnsToGrab = columns;
            }
            if (GetDataRows(columnsToGrab, where, null, out rows) && rows.Count > 0)
            {
                return (rows[0]);
            }

            return (null);
        }

        #endregion
        #region Record methods

        /// <summary>
        /// Builds an AND of equality conditions for the given key parts, with -1 for instance and
        /// null for profile or name meaning that part is left out. Example: (5, null, "ABC") gives
        /// instance = 5 AND name = "ABC". When all three are left out it returns null rather than
        /// an empty condition set, and callers pass that result straight to GetDataRows, Update and
        /// Count.
        /// </summary>
        [CanBeNull]
        private static WhereConditions GetWhereConditions(int instance, [CanBeNull] string profile, [CanBeNull] string name)
        {
            bool findEntireInstance = true; // if nothing else is specified
            WhereConditions where = new WhereConditions();

            if (instance != -1)
            {
                where.And(new WhereCondition(colInstance, instance));
                findEntireInstance = false;
            }

            if (profile != null)
            {
                where.And(new WhereCondition(colProfile, profile));
                findEntireInstance = false;
            }

            if (name != null)
            {
                where.And(new WhereCondition(colName, name));
                findEntireInstance = false;
            }

            if (findEntireInstance == false)
                return where;

            return null;
        }

        /// <summary>
        /// record is the only column needed to load a selection item.
        /// </summary>
        [NotNull]
        private static int[] GetSelectionItemColumns()
        {
            return new[] { colRecord };
        }

        /// <summary>
        /// Example: includeDoc false gives { colRecord, colRecModified } = { 23, 15 }; true appends
        /// colDoc (16).
        /// </summary>
        [NotNull]
        private static int[] GetRecordColumns(bool includeDoc)
        {
            List<int> columns = new List<int>(GetSelectionItemColumns());

            columns.Add(colRecModified);

            if (includeDoc)
                columns.Add(colDoc);

            return (columns.ToArray());
        }

        /// <summary>
        /// Deserializes the record column text into item through LoadFromString; on failure the
        /// reason from LoadFromString is passed back with false.
        /// </summary>
        private bool FillItemFromRow([NotNull] EstimateSelectionItem item, [NotNull] DataRow row, [CanBeNull] out string reason)
        {
            string value = base.GetColumnAsString(colRecord, row);
            if (!item.LoadFromString(value, out reason))
            {
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// The EstimateRecord is passed where an EstimateSelectionItem is expected, so a full
        /// record loads from the same record column text.
        /// </summary>
        private bool FillRecordFromRow([NotNull] EstimateRecord record, [NotNull] DataRow row, [CanBeNull] out string reason)
        {
            return FillItemFromRow(record, row, out reason);
        }

        /// <summary>
        /// Always creates a fresh record, so rec is non-null even when loading fails.
        /// </summary>
        private bool GetRecordFromRow([NotNull] DataRow row, [NotNull] out EstimateRecord rec, [CanBeNull] out string reason)
        {
            rec = new EstimateRecord();
            return (FillRecordFromRow(rec, row, out reason));
        }

        /// <summary>
        /// Reads record and rec_modified for the first row matching instance, profile and name.
        /// Returns false when the query fails, no row matches or the record text does not load; the
        /// reason is discarded, and record may then hold a partly loaded object.
        /// </summary>
        internal bool Get(int instance, [NotNull] string profile, [NotNull] string name, [NotNull] out EstimateRecord record)
        {
            // Assigned first because an out parameter must be set on every path, including when no
            // row is found.
            record = new EstimateRecord();
            bool found = false;

            DataRowCollection rows;
            if (GetDataRows(GetRecordColumns(false), GetWhereConditions(instance, profile, name), null, out rows) && rows.Count > 0)
            {
                DataRow row = rows[0];
                if (row != null)
                {
                    String reason;
                    found = GetRecordFromRow(row, out record, out reason);
                }
            }

            return found;
        }

        /// <summary>
        /// Cuts text to at most maxLength characters; null and short strings come back unchanged.
        /// Example: a 25-character value with maxLength 20 returns its first 20 characters.
        /// </summary>
        [CanBeNull]
        private static string TrimToColumnWidth([CanBeNull] string text, int maxLength)
        {
            if (text == null || text.Length <= maxLength)
                return text;
            return (text.Substring(0, maxLength));
        }

        /// <summary>
        /// Maps rec onto one ColumnValue per flat column and then appends the serialized record, so
        /// the flat columns and the record text come from the same object. Only XnID is trimmed
        /// here; other strings are passed at full length.
        /// </summary>
        private bool ColumnValuesFromRec([NotNull] EstimateRecord rec, [NotNull] List<ColumnValue> values, [CanBeNull] out string reason)
        {
            // An empty profile is replaced by the table's ProfileCode on rec itself, so the
            // caller's object changes and the serialized record carries that profile.
            if( string.IsNullOrEmpty(rec.Profile) )
            {
                rec.Profile = ProfileCode;
            }
            // Instance comes from the table, not from rec or from the instance argument of
            // UpdateRec; opened is stored as the inverse of rec.Unopened.
            values.AddRange(new[]
            {
                new ColumnValue(colInstance, Instance),
                new ColumnValue(colProfile, rec.Profile),
                new ColumnValue(colName, rec.Name),
                new ColumnValue(colUser, rec.User),
                new ColumnValue(colEstType, rec.ProjectType),
                new ColumnValue(colStatus, rec.ProjectStatus),
                new ColumnValue(colAsgnName, rec.AssignmentName),
                new ColumnValue(colCreated, XWDateTime.ToDb(rec.Created)),
                new ColumnValue(colModified, XWDateTime.ToDb(rec.Modified)),
                new ColumnValue(colDesc, rec.Description),
                new ColumnValue(colValuationCode, rec.ValuationCode),
                new ColumnValue(colXactInfoCode, rec.XactInfoCode),
                new ColumnValue(colProfileCompany, rec.ProfileCompany),
                new ColumnValue(colExtra, rec.Extra),
                new ColumnValue(colExtra2, rec.Extra2),
                new ColumnValue(colXnID, TrimToColumnWidth(rec.XnID, dbLengthXnID)),
                new ColumnValue(colOpened, !rec.Unopened),
                new ColumnValue(colGrandTotal, rec.GrandTotal),
                new ColumnValue(colProjID, rec.ProjectID),
                new ColumnValue(colOrigProjID, rec.OrigProjectID),
                new ColumnValue(colTotalLineItems, rec.TotalLineItems)
            });

            string recordValue;
            // If serialization fails, values already holds the flat columns but false is returned,
            // and UpdateRec then writes nothing.
            if (!rec.SaveToString(out recordValue, out reason))
            {
                return (false);
            }
            values.Add(new ColumnValue(colRecord, recordValue));

            reason = null;
            return (true);
        }

        /// <summary>
        /// Writes every column of rec plus rec_modified = true to the rows matching instance,
        /// profile and name, and reports whether at least one row changed. A null rec or a failed
        /// serialization returns false before any update, and the reason is dropped.
        /// </summary>
        internal bool UpdateRec(int instance, [NotNull] string profile, [NotNull] string name, [CanBeNull] EstimateRecord rec)
        {
            if (rec == null) return (false);

            string reason;
            List<ColumnValue> values = new List<ColumnValue>();
            if (!ColumnValuesFromRec(rec, values, out reason))
            {
                return (false);
            }
            values.Add(new ColumnValue(colRecModified, true));

            return Update(values.ToArray(), GetWhereConditions(instance, profile, name)) > 0;
        }

        #endregion

        /// <summary>
        /// Asks Count for rows matching the key parts and treats any exception as not found, so a
        /// query error and a missing row both give false.
        /// </summary>
        internal bool Exists(int instance, [CanBeNull] string profile, [CanBeNull] string name)
        {
            try
            {
                return Count(GetWhereConditions(instance, profile, name), 1) > 0;
            }
            catch
            {
                return (false);
            }
        }


        /// <summary>
        /// Applies the change for one layout version, with updateLayout gating schema changes and
        /// updateData gating data rewrites separately. Versions without a case, such as 4, return
        /// true with nothing done; reason stays null unless a step fails.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, [CanBeNull] out string reason)
        {
            reason = null;

            switch (layoutVersion)
            {
                case 0:
                    if (updateLayout)
                    {
                        Column[] newColumns = new[]
                        {
                            new Column("total_line_items", Column.DataTypeEnum.Long, true, -1, 0)
                        };
                        if (!AddNewColumns(newColumns, out reason))
                            return (false);
                    }
                    return (true);
                case 1:
                    // Widens description from 85 to dbLengthDesc (160) characters; with
                    // updateLayout false the step succeeds without work.
                    if ((updateLayout && (!AlterColumnWidth("description", 85, dbLengthDesc, out reason))))
                    {
                        return (false);
                    }
                    return (true);
                case 2:
                    // nothing special
                    return (true);
                case 3:
                    // The job_type column added here is not part of this class's layout, so no col
                    // constant refers to it.
                    if (updateLayout)
                    {
                        Column[] newColumns = new[]
                        {
                            new Column("job_type", Column.DataTypeEnum.String, true, 20, 0)
                        };
                        if (!AddNewColumns(newColumns, out reason))
                            return (false);
                    }
                    return (true);
                case 8:
                    if (updateLayout)
                    {
                        // This step adds columns by layout index, so colRecord (23) resolves to
                        // the record definition in GetLayout.
                        int[] newColumns = new[]
                        {
                            colRecord
                        };
                        if (!AddNewColumns(newColumns, out reason))
                            return (false);
                    }

                    // The data move runs after the column is added in the same call; it reads rows
                    // through OldEstimatesTable and writes only to record.
                    if (updateData && !MoveDataIntoRecordColumn())
                    {
                        reason = "Could not update Estimates table data";
                        return (false);
                    }
                    return (true);

                case 10:
                    if (updateLayout)
                    {
                        // Adds four columns by their layout positions, taking their definitions
                        // from GetLayout.
                        int[] newColumns = new[]
                        {
                            colModified,
                            colProfileCompany,
                            colGrandTotal,
                            colTotalLineItems
                        };
                        if (!AddNewColumns(newColumns, out reason))
                            return (false);
                    }
                    return (true);

                case 13:
                case 14:
                case 15:
                    return (true);
                case 18:
                    if (updateData)
                    {
                        // Uppercases user_code and name so stored values match the Upper casing
                        // the current layout declares for these columns.
                        if (!UpperNameAndUser())
                        {
                            reason = "Could not update Estimates table data";
                            return (false);
                        }
                    }
                    return (true);
            }

            return (true);
        }

        /// <summary>
        /// Copies each old-layout row into the record column: the row is loaded into a fresh
        /// EstimateRecord, serialized and written back to the row with the same instance, profile
        /// and name. A row that fails to serialize, or whose update does not change exactly one
        /// row, counts as a failure and later rows are still processed. Returns true only with zero
        /// failures, which includes an empty row set.
        /// </summary>
        private bool MoveDataIntoRecordColumn()
        {
            if (Database == null)
                return false;

            // A second table object over the same database can read columns absent from the
            // current layout, such as flags and currency_id.
            OldEstimatesTable oldEstimatesTable = new OldEstimatesTable(Database);

            DataRowCollection rows;
            if (!oldEstimatesTable.GetAllRows(out rows))
            {
                return (false);
            }

            int failures = 0;
            foreach (DataRow row in rows)
            {
                int instance;
                EstimateRecord rec = new EstimateRecord();
                oldEstimatesTable.FillItemFromRow(row, rec, out instance);

                string recordValue;
                string reason;
                if (!rec.SaveToString(out recordValue, out reason))
                {
                    ++failures;
                    continue;
                }

                ColumnValue[] values = new ColumnValue[] { new ColumnValue(colRecord, recordValue) };
                // The instance comes from FillItemFromRow's out value and profile and name from
                // the loaded record, matching the i0 key.
                WhereConditions where = new WhereConditions(new WhereCondition(colInstance, instance));
                where.And(new WhereCondition(colProfile, rec.Profile));
                where.And(new WhereCondition(colName, rec.Name));
                if (Update(values, where) != 1)
                {
                    ++failures;
                }
            }

            return (failures == 0);
        }

        /// <summary>
        /// Runs two updates that set a column to its own uppercase form, limited to rows where the
        /// column differs from that form. Example: a user_code "ab12" becomes "AB12", while "AB12"
        /// is not touched. Only a negative update count is a failure, so a table with nothing to
        /// change still succeeds.
        /// </summary>
        private bool UpperNameAndUser()
        {
            int failures = 0;
            ModifiedColumn user = new ModifiedColumn(colUser, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
            ColumnValue[] values = new ColumnValue[] { new ColumnValue(colUser, user) };
            WhereConditions where = new WhereConditions(new WhereCondition(colUser, WhereCondition.CompareTypeEnum.NotEqual, user));
            if( Update(values, where) < 0)
            {
                ++failures;
            }

            ModifiedColumn name = new ModifiedColumn(colName, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
            // Builds a second ModifiedColumn rather than reusing name; both apply Upper to
            // colName.
            values = new ColumnValue[] { new ColumnValue(colName, new ModifiedColumn(colName, ModifiedColumn.ModifyFunctionEnum.Upper, null, null)) };
            where = new WhereConditions(new WhereCondition(colName, WhereCondition.CompareTypeEnum.NotEqual, name));
            if (Update(values, where) < 0)
            {
                ++failures;
            }

            return (failures == 0);
        }


        /// <summary>
        /// Reads the same "estimates" table in its layout from before the record column, with 39
        /// columns including several that GetLayout lacks; MoveDataIntoRecordColumn uses it to read
        /// source rows.
        /// </summary>
        public class OldEstimatesTable : SimpleProfileTable
        {
            // This variable is set by GetMyLayout();
            private static int _colRecord;

            /// <summary>
            /// Only i0, over instance, profile and name, is declared for this layout.
            /// </summary>
            [NotNull]
            private static TableLayout GetMyLayout()
            {
                Column[] columns = new Column[]
        			{
        				new Column("instance", Column.DataTypeEnum.Long, false, 0, 0),
        				new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
        				new Column("user_code", Column.DataTypeEnum.String, true, 256, 0),
        				new Column("name", Column.DataTypeEnum.String, false, 20, 0),
        				new Column("est_type", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("valuation_type", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("xpert_code", Column.DataTypeEnum.String, true, 30, 0),
        				new Column("status", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("corrected", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("xnet_addr", Column.DataTypeEnum.String, true, 96, 0),
        				new Column("asgn_name", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("stamp", Column.DataTypeEnum.String, true, 16, 0),
        				new Column("smart_obj", Column.DataTypeEnum.String, true, 12, 0),
        				new Column("last_feedback", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("created", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("modified", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("archived", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("feedback", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("download", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("upload", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("reassigned", Column.DataTypeEnum.DateTime, true, 20, 0),
        				new Column("description", Column.DataTypeEnum.String, true, EstimatesPrevious.dbLengthDesc, 0),
        				new Column("valuation_code", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("xactinfo_code", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("branch_file", Column.DataTypeEnum.String, true, 42, 0),
        				new Column("profile_company", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("test", Column.DataTypeEnum.Boolean, true, -1, 0),
        				new Column("extra", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("extra2", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("flags", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("xn_id", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("opened", Column.DataTypeEnum.Boolean, true, -1, 0),
        				new Column("grand_total", Column.DataTypeEnum.Decimal, true, -1, 0),
        				new Column("currency_id", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("total_line_items", Column.DataTypeEnum.Long, true, -1, 0),
        				new Column("job_type", Column.DataTypeEnum.String, true, 20, 0),
        				new Column("proj_id", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("orig_proj_id", Column.DataTypeEnum.String, true, 40, 0),
        				new Column("record", Column.DataTypeEnum.String, true, -1, 0)
        			};

                // With 39 columns this is 38, the record column; the static value is written each
                // time an OldEstimatesTable is constructed and is read by GetAllRows.
                _colRecord = columns.Length - 1;

                Index[] indices = new Index[]
        			{
        				new Index("i0", new Column[] { columns[colInstance], columns[colProfile], columns[colName] }, true, true)
        			};

                return new TableLayout("estimates", columns, indices);
            }

            internal OldEstimatesTable([NotNull] Database database)
                : base(GetMyLayout(), database)
            {
            }

            /// <summary>
            /// Selects every column of the rows matched by a condition on the record column,
            /// relying on _colRecord having been set during construction.
            /// </summary>
            internal bool GetAllRows(out DataRowCollection rows)
            {
                WhereConditions where = new WhereConditions(new WhereCondition(_colRecord, (object)WhereCondition.CompareTypeEnum.Null));
                return GetDataRows(GetAllColumns(), where, null, out rows);
            }

            /// <summary>
            /// Copies each old column into rec by name and hands back the row's instance
            /// separately. A null row or rec leaves instance at 0 and rec untouched.
            /// </summary>
            internal void FillItemFromRow(DataRow row, EstimateRecord rec, out int instance)
            {
                instance = 0;
                if (row == null || (rec == null))
                {
                    return;
                }

                // Columns are read by name here, so the order of the old layout does not matter to
                // this method.
                instance = IDbUtils.ColumnAsInteger(row, "instance");
                rec.Profile = IDbUtils.ColumnAsString(row, "profile", false);
                rec.User = IDbUtils.ColumnAsString(row, "user_code", false);
                rec.Name = IDbUtils.ColumnAsString(row, "name", false);
                // Integer columns are cast straight to the enum types without range checks.
                rec.ProjectType = (ProjectType)IDbUtils.ColumnAsInteger(row, "est_type");
                rec.ValuationType = (ValuationType)IDbUtils.ColumnAsInteger(row, "valuation_type");
                rec.ProjectStatus = (ProjectStatus)IDbUtils.ColumnAsInteger(row, "status");
                rec.CorrectedCount = IDbUtils.ColumnAsInteger(row, "corrected");
                rec.XactNetAddresses = IDbUtils.ColumnAsString(row, "xnet_addr", false);
                rec.AssignmentName = IDbUtils.ColumnAsString(row, "asgn_name", false);
                rec.Stamp = (IDbUtils.ColumnAsString(row, "stamp", false));
                rec.SmartObject = (IDbUtils.ColumnAsString(row, "smart_obj", false));
                rec.Created = (IDbUtils.ObjectToXDateTime(row["created"]));
                rec.Modified = (IDbUtils.ObjectToXDateTime(row["modified"]));
                rec.Archived = (IDbUtils.ObjectToXDateTime(row["archived"]));
                rec.Download = (IDbUtils.ObjectToXDateTime(row["download"]));
                rec.Upload = (IDbUtils.ObjectToXDateTime(row["upload"]));
                rec.Reassigned = (IDbUtils.ObjectToXDateTime(row["reassigned"]));
                rec.Description = IDbUtils.ColumnAsString(row, "description", false);
                rec.ValuationCode = IDbUtils.ColumnAsString(row, "valuation_code", false);
                rec.XactInfoCode = IDbUtils.ColumnAsString(row, "xactinfo_code", false);
                rec.BranchFile = (IDbUtils.ColumnAsString(row, "branch_file", false));
                rec.ProfileCompany = IDbUtils.ColumnAsString(row, "profile_company", false);
                rec.IsTest = (IDbUtils.ObjectToBoolean(row["test"]));
                rec.Extra = (IDbUtils.ColumnAsString(row, "extra", false));
                rec.Extra2 = (IDbUtils.ColumnAsString(row, "extra2", false));
                rec.Flags = IDbUtils.ColumnAsInteger(row, "flags");
                rec.XnID = (IDbUtils.ColumnAsString(row, "xn_id"));
                // Must follow the flags assignment: it sets the Unopened flag within the flags
                // value just read, to the inverse of opened, and the reverse order would lose it.
                // Example: opened true clears Unopened.
                rec.Flags = ProjInfoDoc.SetFlag(ProjectFlagIndexes.Unopened, !IDbUtils.ObjectToBoolean(row["opened"]), rec.Flags);
                rec.GrandTotal = (IDbUtils.ObjectToDouble(row["grand_total"]));
                rec.CurrencyID = (IDbUtils.ColumnAsInteger(row, "currency_id"));
                rec.TotalLineItems = (IDbUtils.ColumnAsInteger(row, "total_line_items"));
                rec.JobType = (IDbUtils.ColumnAsString(row, "job_type", false));
                rec.ProjectID = (IDbUtils.ColumnAsString(row, "proj_id"));
                rec.OrigProjectID = (IDbUtils.ColumnAsString(row, "orig_proj_id"));
            }
        }
    }
}
