/*
 * Describes the layout of the "user_roles" table: a user code, a last-modified time, a compressed
 * roles document and a base instance that defaults to "0". ConvertRoles reads every row into a
 * UserRolesRecord and remaps its roles through the supplied map for that row's base instance.
 * Before saving each row, it sets the table's BaseInstance to the row's value, and it puts the
 * caller's value back in a finally block. Save failures are gathered into reason rather than
 * stopping the run. The method returns false only when the initial read fails.
 */
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Db.Tables
{
    public class UserRolesPrevious : SimpleBaseInstanceTable
    {
        #region Constants

        /// <summary>
        /// Positions in the columns array. base_instance is stored last, at index 3, even though
        /// both indexes list it first.
        /// </summary>
        private const int colUser = 0;
        private const int colLastModified = 1;
        private const int colDoc = 2;
        private const int colBaseInstance = 3;

        #endregion

        #region Database Layout

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // last_model timestamps use the XDateTime type with size 20. base_instance is not
            // nullable and takes "0" as its default.
            var columns = new[] 
            {
                new Column("user_code", Column.DataTypeEnum.String, false, 256, 0),
                new Column("last_modified", Column.DataTypeEnum.XDateTime, true, 20, 0),
                Column.BlobColumn("doc", true, 1024*1024, ".zip", true),
                new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0")
            };

            // i0 covers base_instance and user_code. i1 covers base_instance and last_modified.
            var indices = new[] 
            {
                new Index("i0", new[] { columns[colBaseInstance], columns[colUser] }, true, true),
                new Index("i1", new[] { columns[colBaseInstance], columns[colLastModified] }, false, false)
            };

            return new TableLayout("user_roles", columns, indices);
        }

        #endregion

        #region Construction

        internal UserRolesPrevious([NotNull] PreviousDatabase database) 
            : base(GetLayout(), database.Database)
        {
        }

        #endregion

        #region Private

        [NotNull]
        private WhereConditions GetWhereConditions([CanBeNull] string user)
        {
            // Starts from the base table's filter conditions for the current FilterLevel. A
            // non-null user adds a match on user_code, and a null user adds no user condition.
            var where = GetFilterConditions(FilterLevel);
            if (user != null)
                where.And(new WhereCondition(colUser, user));
            return where;
        }

        #endregion

        #region Core.Db.Tables.BaseTable Stuff

        private void FillRecordFromRow([NotNull] DataRow row, [NotNull] UserRolesRecord record)
        {
            record.User = GetColumnAsString(colUser, row);
            record.LastModified = GetColumnAsXDateTime(colLastModified, row);

            bool isNull;
            var roles = new UserRolesDoc();
            // If decompression fails, Roles keeps the value the new record started with. A
            // document stored as null sets Roles to null.
            if (GetDecompressedDocFromRow(colDoc, row, roles, out isNull))
            {
                record.Roles = isNull ? null : roles;
            }
        }

        private bool Update([NotNull] string code, [NotNull] UserRolesRecord record)
        {
            // The current time is written to last_modified on every save.
            var now = new XWDateTime(true);

            byte[] compressedDoc;
            // If the roles document cannot be compressed, nothing is written and the method
            // returns false.
            if (!CompressDoc(record.Roles, colDoc, out compressedDoc))
                return false;

            ColumnValue[] columnValues =
            {
                new ColumnValue(colUser, record.User),
                new ColumnValue(colLastModified, XWDateTime.ToDb(now)),
                new ColumnValue(colDoc, compressedDoc)
            };

            // Only user_code, last_modified and doc are written, so base_instance is left as it
            // was. Success means at least one row matched the conditions.
            return Update(columnValues, GetWhereConditions(code)) > 0;
        }

        #endregion

        #region Internal

        /// <summary>
        ///     Remaps the roles of every user roles record in the table and saves them back
        /// </summary>
        internal bool ConvertRoles(bool clean, [NotNull] Dictionary<string, string> roleMap, [CanBeNull] out string reason)
        {
            // base_instance is read as well, so each row can be saved back under its own base
            // instance.
            var fields = new[] 
            {
                colUser, colLastModified, colDoc, colBaseInstance
            };
            
            DataRowCollection rows;
            // No where conditions are passed to this read.
            if (!GetDataRows(fields, null, null, out rows))
            {
                reason = "Could not get users from database";
                return false;
            }

            // Read all user roles from table, and convert them
            var badRoles = new List<string>();
            
            // Don't mess up caller's BaseInstance
            int saveBaseInstance = BaseInstance;
            try
            {
                // Null rows are skipped.
                foreach (DataRow row in rows)
                {
                    if (row != null)
                    {
                        var rec = new UserRolesRecord();
                        FillRecordFromRow(row, rec);
                        
                        int baseInstance = GetColumnAsInteger(colBaseInstance, row);

                        // Roles can be null when the stored document was empty; such rows have
                        // nothing to convert.
                        if (rec.Roles == null)
                            continue;
                        // Roles are remapped in place using the clean flag, the row's base
                        // instance and the role map.
                        rec.Roles.ConvertRoles(clean, baseInstance, roleMap);

                        // Set base instance to the one with the saved roles
                        BaseInstance = baseInstance;

                        // A record with a null user is counted as a failure without any update
                        // being tried. With base instance 2, such a record is reported as "2|".
                        if (rec.User == null || !Update(rec.User, rec))
                        {
                            string failureEntry = string.Format("{0}|{1}", baseInstance, rec.User);
                            badRoles.Add(failureEntry);
                        }
                    }
                }
            }
            finally
            {
                // Runs even if a row throws, so the caller's BaseInstance is restored whatever
                // happens.
                BaseInstance = saveBaseInstance;
            }

            // For example, two failures give "Unable to convert user roles (2|abc, 5|)". The
            // method still returns true, so callers must check reason to detect partial failure.
            reason = badRoles.Count == 0 ? null : string.Format("Unable to convert user roles ({0})", string.Join(", ", badRoles.ToArray()));
            return true;
        }

        #endregion
    }
}
