/*
 * Describes the "security_master" table of a previous database, where rows are keyed by instance,
 * application and a two-character profile code and each holds a zipped security document.
 * GetLayout builds the columns and index, and the constructor hands them to the base table with
 * the previous database's connection. Reads combine GetWhereConditions, which starts from the base
 * instance filter, with GetDocFromRow, which decompresses the blob. ConvertRoles reads rows with
 * no where clause and merges the roles of installed profiles into one RolesDoc per instance and
 * application. It then writes each merged set into that instance's "00" profile row, switching
 * Instance meanwhile and restoring it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class SecurityMasterPrevious : SimpleInstanceTable
    {
        /// <summary>
        /// Each constant is a position in the columns array built by GetLayout, so reordering that
        /// array breaks every read, write and index that uses these values.
        /// </summary>
        const int colInstance = 0;
        const int colApp = 1;
        const int colProfile = 2;
        const int colCRC = 3;
        const int colDoc = 4;

        #region Definition

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The profile column is two characters stored upper case, the size the "00" profile
            // code used by ConvertRoles fits.
            Column[] columns =
			    {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("app", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
                    new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
                    Column.BlobColumn("doc", true, 4096, ".zip", true)
			    };

            // Index i0 spans the same instance, app and profile columns that GetWhereConditions
            // narrows on, so Get and Update address one row per triple.
            Column[] index_i0_columns =
			    {
				    columns[colInstance],
                    columns[colApp],
				    columns[colProfile],
			    };

            Index[] indexes =
			    {
				    new Index("i0", index_i0_columns, true, true)
			    };

            return new TableLayout("security_master", columns, indexes);
        }

        internal SecurityMasterPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database) { }

        /// <summary>
        /// Returns false with a null doc when decompression fails, but returns true with a null doc
        /// when the blob column is null, so callers must test both the result and the doc.
        /// </summary>
        bool GetDocFromRow([NotNull] DataRow row, [CanBeNull] out SecurityMasterDoc doc)
        {
            doc = new SecurityMasterDoc();

            bool is_null;
            if (!GetDecompressedDocFromRow(colDoc, row, doc, out is_null))
            {
                doc = null;
                return false;
            }

            // A null blob still counts as a successful read, and only the doc is dropped.
            doc = is_null ? null : doc;

            return true;
        }

        #endregion

        #region Local Methods

        /// <summary>
        /// Starts from the instance filter; ApplicationEnum.None and a null profile each leave that
        /// column unfiltered.
        /// </summary>
        [NotNull]
        private WhereConditions GetWhereConditions(ApplicationEnum app, [CanBeNull] string profile)
        {
            // Starts from the base instance filter at this table's FilterLevel, so every query
            // here stays inside the current Instance.
            var where = GetFilterConditions(FilterLevel);

            if (app != ApplicationEnum.None)
            {
                where.And(new WhereCondition(colApp, (int)app));
            }

            if (profile != null)
            {
                where.And(new WhereCondition(colProfile, profile));
            }

            return where;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null if the distinct query fails and an empty list when no rows come back.
        /// </summary>
        [CanBeNull]
        internal List<int> GetDistinctInstances()
        {
            var qrows = new List<int>();

            int[] columns = { _colInstance };

            DataRowCollection rows;
            if (!GetDataRowsDistinct(columns, null, null, out rows))
            {
                return null;
            }

            foreach (DataRow row in rows)
            {
                qrows.Add(GetColumnAsInteger(_colInstance, row));
            }

            return qrows;
        }

        /// <summary>
        /// Only the first returned row is used; with ApplicationEnum.None the app filter is
        /// skipped, so that row may belong to any application. False means no row, a failed query
        /// or a failed decompression, and doc is then null.
        /// </summary>
        internal bool Get(ApplicationEnum app, [NotNull] string profile, [CanBeNull] out SecurityMasterDoc doc)
        {
            int[] columns = { colApp, colProfile, colDoc };

            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditions(app, profile), null, out rows) && rows.Count > 0)
            {
                DataRow row = rows[0];
                if (row != null && GetDocFromRow(row, out doc))
                {
                    return true;
                }
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// The row is written under the table's current Instance, which ConvertRoles sets before
        /// calling this.
        /// </summary>
        bool Add([NotNull] SecurityMasterDoc doc)
        {
            byte[] blob;
            if (!CompressDoc(doc, colDoc, out blob))
            {
                return false;
            }

            ColumnValue[] values =
			    {
                    new ColumnValue(_colInstance, Instance),
				    new ColumnValue(colApp, doc.Application),
				    new ColumnValue(colProfile, doc.Profile),
				    new ColumnValue(colDoc, blob)
			    };

            return Insert(values);
        }

        /// <summary>
        /// The where clause comes from the app and profile arguments, but the new values come from
        /// the doc, so a doc with another application or profile moves the row to that key. Returns
        /// true only when at least one row changed.
        /// </summary>
        internal bool Update(ApplicationEnum app, [NotNull] string profile, [NotNull] SecurityMasterDoc doc)
        {
            byte[] blob;

            if (!CompressDoc(doc, colDoc, out blob))
            {
                return false;
            }

            ColumnValue[] values =
			    {
				    new ColumnValue(colApp, doc.Application),
				    new ColumnValue(colProfile, doc.Profile),
				    new ColumnValue(colDoc, blob)
			    };

            return Update(values, GetWhereConditions(app, profile)) > 0;
        }

        /// <summary>
        /// Returns false only when the first read fails; per-key failures are gathered into reason
        /// while the method still returns true. defaultRoles collects role codes from every stored
        /// Jalterel roles set.
        /// </summary>
        internal bool ConvertRoles([NotNull] SysDictionary<string> installedProfiles, [NotNull] Dictionary<string, string> roleMap, [NotNull] out List<string> defaultRoles, [CanBeNull] out string reason)
        {
            defaultRoles = new List<string>();

            int[] cols = { colApp, colProfile, colDoc, _colInstance };

            DataRowCollection rows;
            if (!GetDataRows(cols, null, null, out rows))
            {
                reason = "Could not get users from database";
                return false;
            }

            var failed_keys = new List<string>();

            var role_docs = new Dictionary<string, RolesDoc>();

            // Get, Add and Update all work on Instance, which the second loop changes, so the
            // caller's value is saved and put back in finally, even after an exception.
            int prev_instance = Instance;
            try
            {
                foreach (DataRow row in rows)
                {
                    SecurityMasterDoc sec_doc;

                    // Rows that fail to decode, have a null blob, lack a profile or name a profile
                    // not in installedProfiles add nothing to the merge.
                    if (row == null || !GetDocFromRow(row, out sec_doc) || sec_doc == null || sec_doc.Profile == null || !installedProfiles.Contains(sec_doc.Profile))
                    {
                        continue;
                    }

                    int instance = GetColumnAsInteger(_colInstance, row);

                    // System id and company code are passed as empty strings, so every profile of
                    // one instance and application maps to one key; for example profiles "01" and
                    // "02" of instance 3 under the same application feed a single RolesDoc.
                    string key = UserDoc.GetRoleKey(instance, sec_doc.Application, string.Empty, string.Empty);

                    RolesDoc match;
                    if (!role_docs.TryGetValue(key, out match))
                    {
                        match = new RolesDoc();
                        role_docs.Add(key, match);
                    }

                    if (match != null)
                    {
                        // The same match is passed for every such row, so roles from all of that
                        // key's profiles accumulate in one RolesDoc.
                        sec_doc.ConvertRoles(false, instance, sec_doc.Application, sec_doc.Profile, roleMap, match);
                    }
                }

                int role_instance = 0;
                ApplicationEnum app = ApplicationEnum.None;
                string systemId = null, companyCode = null;

                foreach (var role_doc in role_docs)
                {
                    // RolesDoc objects whose Use flag is false after merging are not written.
                    if (!role_doc.Value.Use)
                    {
                        continue;
                    }

                    // The key made above is parsed back into instance and application; a key that
                    // will not parse is reported in reason.
                    if (!UserDoc.ParseRoleKey(role_doc.Key, out role_instance, out app, out systemId, out companyCode))
                    {
                        failed_keys.Add(role_doc.Key);
                        continue;
                    }

                    // Switching Instance makes Get, Add and Update target the instance encoded in
                    // the key.
                    Instance = role_instance;

                    // The merged roles go into the "00" profile row, which is created when missing
                    // and updated otherwise.
                    bool found = Get(app, "00", out var sec_doc);

                    if (!found)
                    {
                        sec_doc = new SecurityMasterDoc { Application = app, Profile = "00", Roles = role_doc.Value };
                        if (!Add(sec_doc))
                        {
                            failed_keys.Add(role_doc.Key);
                            continue;
                        }
                    }
                    else
                    {
                        sec_doc.Roles = role_doc.Value;

                        if (!Update(app, "00", sec_doc))
                        {
                            failed_keys.Add(role_doc.Key);
                            continue;
                        }
                    }

                    // Role codes come from the doc just written, so each Jalterel instance adds
                    // its codes, and the same code can appear more than once across instances.
                    if (app == ApplicationEnum.Jalterel)
                    {
                        foreach (RoleDoc role in sec_doc.Roles)
                        {
                            defaultRoles.Add(role.Code);
                        }
                    }
                }
            }
            finally
            {
                Instance = prev_instance;
            }

            // reason stays null when every key succeeded; otherwise it lists each failed key
            // separated by commas.
            reason = failed_keys.Count == 0 ? null : String.Format("Unable to convert security master records ({0})", String.Join(", ", failed_keys.ToArray()));

            return true;
        }

        #endregion
    }

}
