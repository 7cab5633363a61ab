/*
 * Describes the layout of the "users" table: instance, code, description, admin flag, crc, a
 * compressed user document and last login time. Reading a row fills a UserRecord in three steps:
 * the plain columns first, then the decompressed UserDoc, then a call to TestCRC with the stored
 * crc. Writing builds column values from the record, taking last_login from its document.
 * GetAllRecs returns every user of one instance. ConvertRoles rewrites the roles inside every
 * stored user document, temporarily switching Instance to each row's instance while saving, and
 * restores the caller's value afterwards.
 */
using System.Collections.Generic;
using System.Data;
using Core.Busi;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data;
using Ixrerio.Data.Contact;

namespace Ixrerio.Db.Tables
{
    public class UsersPrevious : SimpleInstanceTable
    {
        #region Constants

        /// <summary>
        /// Positions in the columns array from GetLayout. GetRecordColumns lists them in a
        /// different order, with last_login before doc, and rows are read by column number rather
        /// than by position in that list.
        /// </summary>
        private const int colInstance = 0;
        private const int colCode = 1;
        private const int colName = 2;
        private const int colIsAdmin = 3;
        private const int colCRC = 4;
        private const int colDoc = 5;
        private const int colLastLogin = 6;

        #endregion

        #region Database Layout

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The description column holds the record's Name. The doc blob is limited to 4096.
            var columns = new[] 
            {
                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("code", Column.DataTypeEnum.String, false, 256, 0),
                new Column("description", Column.DataTypeEnum.String, true, 256, 0),
                new Column("is_admin", Column.DataTypeEnum.Boolean, true, 0, 0),
                new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
                Column.BlobColumn("doc", true, 4096, ".zip", true),
                new Column("last_login", Column.DataTypeEnum.XDateTime, true, 20, 0),
            };

            // i0 covers instance and code.
            var indices = new[] 
            {
                new Index("i0", new[] { columns[colInstance], columns[colCode] }, true, true),
            };

            return new TableLayout("users", columns, indices);
        }

        #endregion

        #region Construction

        internal UsersPrevious([NotNull] PreviousDatabase database) 
            : base(GetLayout(), database.Database)
        {
        }

        #endregion

        #region Internal

        [CanBeNull]
        internal List<UserRecord> GetAllRecs(int instance)
        {
            // Matches rows whose instance column equals the argument.
            var where = new WhereConditions(new WhereCondition(colInstance, instance));

            DataRowCollection rows;
            // Returns null when the read fails and an empty list when no rows match, so callers
            // can tell the two apart.
            if (!GetDataRows(GetRecordColumns(), where, null, out rows))
                return null;

            var ret = new List<UserRecord>();
            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    var rec = new UserRecord();
                    FillRecordFromRow(rec, row);
                    ret.Add(rec);
                }
            }

            return ret;
        }

        [NotNull]
        private WhereConditions GetWhereConditions([CanBeNull] string code)
        {
            // Starts from the base filter conditions for the current FilterLevel. A non-null code
            // adds a match on the code column.
            var where = GetFilterConditions(FilterLevel);
            if (code != null)
                where.And(new WhereCondition(colCode, code));
            return where;
        }

        [NotNull]
        private int[] GetRecordColumns()
        {
            var fields = new[]
            {
                colInstance,
                colCode,
                colName,
                colIsAdmin,
                colCRC,
                colLastLogin,
                colDoc   
            };

            // The first entry is replaced by the base class's _colInstance. FillItemFromRow and
            // GetColumnValuesFromRecord use that same field for the instance column.
            fields[0] = _colInstance;

            return fields;
        }

        private void FillRecordFromRow([NotNull] UserRecord record, [NotNull] DataRow row)
        {
            // Fills the selection fields first; the document and the crc test follow.
            FillItemFromRow(record, row);

            bool isNull;
            var userDoc = new UserDoc();
            // If decompression fails, UserDoc keeps its starting value. A document stored as null
            // sets UserDoc to null.
            if (GetDecompressedDocFromRow(colDoc, row, userDoc, out isNull))
            {
                record.UserDoc = isNull ? null : userDoc;
            }

            // Runs last, after UserDoc has been assigned, and receives the crc column as stored.
            record.TestCRC(GetColumnAsInteger(colCRC, row));
        }

        private void FillItemFromRow([NotNull] UserSelectionItem item, [NotNull] DataRow row)
        {
            // Uses _colInstance, which matches the first entry that GetRecordColumns returns.
            item.Instance = GetColumnAsInteger(_colInstance, row);
            item.Code = GetColumnAsString(colCode, row);
            item.Name = GetColumnAsString(colName, row);
            item.IsAdmin = GetColumnAsBoolean(colIsAdmin, row);
            item.LastLogin = GetColumnAsXDateTime(colLastLogin, row);
        }

        [NotNull]
        private bool GetColumnValuesFromRecord([NotNull] UserRecord record, [CanBeNull] out ColumnValue[] columnValues)
        {
            byte[] compressedDoc;
            // If compression fails, columnValues is set to null and false is returned, so no
            // partial value array is ever handed back.
            if (!CompressDoc(record.UserDoc, colDoc, out compressedDoc))
            {
                columnValues = null;
                return false;
            }

            // last_login is written from UserDoc.LastLogin, or from a default XWDateTime when
            // there is no document. The record's own LastLogin field is never written.
            columnValues = new[] 
            {
                new ColumnValue(_colInstance, record.Instance), 
                new ColumnValue(colCode, record.Code), 
                new ColumnValue(colName, record.Name), 
                new ColumnValue(colIsAdmin, record.IsAdmin), 
                new ColumnValue(colCRC, record.CRC), 
                new ColumnValue(colDoc, compressedDoc),
                new ColumnValue(colLastLogin, record.UserDoc == null ? new XWDateTime(): record.UserDoc.LastLogin),
            };

            return true;
        }

        private bool Update([NotNull] string code, [NotNull] UserRecord record)
        {
            ColumnValue[] columnValues;
            if (!GetColumnValuesFromRecord(record, out columnValues))
                return false;
            // Success means at least one row matched the base filter conditions plus the code.
            return Update(columnValues, GetWhereConditions(code)) > 0;
        }

        /// <param name="reason">[Optional] Provides reason for failure</param>
        internal bool ConvertRoles(bool clean, [NotNull] SysDictionary<string> installedProfiles, [NotNull] List<string> defaultRoles, [NotNull] Dictionary<string, string> roleMap, [CanBeNull] out string reason)
        {
            DataRowCollection rows;
            // Reads every row using the record column list, with no where conditions.
            if (!GetDataRows(GetRecordColumns(), null, null, out rows))
            {
                reason = "Could not get users from database";
                return false;
            }

            // Read all users from table, remap their roles, and store them back
            var badUsers = new List<string>();
            
            // Don't mess up caller's Instance
            int savedInstance = Instance;
            try
            {
                foreach (DataRow row in rows)
                {
                    if (row != null)
                    {
                        var rec = new UserRecord();
                        FillRecordFromRow(rec, row);

                        // Records with a null code or a null document are skipped silently. They
                        // are neither updated nor reported in reason.
                        if (rec.Code != null && rec.UserDoc != null)
                        {                            
                            // UserDoc is null when the stored doc was empty; such users have no
                            // roles to convert and are skipped above.
                            rec.UserDoc.ConvertRoles(clean, rec.Instance, roleMap, installedProfiles, defaultRoles);

                            // Set instance to the one with the saved roles
                            Instance = rec.Instance;

                            // A failed save is reported as "instance|code", for example "3|abc".
                            if (!Update(rec.Code, rec))
                            {
                                string failureEntry = string.Format("{0}|{1}", rec.Instance, rec.Code);

                                badUsers.Add(failureEntry);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Restores the caller's Instance even if a row throws.
                Instance = savedInstance;
            }

            // The method returns true even when some users failed. Those failures appear only in
            // reason.
            reason = badUsers.Count == 0 ? null : string.Format("Unable to convert users ({0})", string.Join(", ", badUsers.ToArray()));
            return true;
        }
        #endregion
    }
}
