/*
 * Maps blob files, keyed by a setup flag, a lowercase file name and a priority, to the directory
 * that holds them. Directories are stored in portable form. When a configured blob path matches,
 * the stored text is relative to it and blob_path_id names that path; otherwise a prefix equal to
 * the data path is replaced with the <data_path> token. Reads reverse the mapping, and both
 * directions consult blob path items that are cached statically per BlobPaths table identity and
 * reloaded once when a lookup misses. Lookups built here match priority 1, the priority every
 * write stores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Db.Tables
{
    [Serializable]
    public class BlobFiles : CoreTable, IBlobFiles
    {
        private static TableLayout _layout;

        [NotNull]
        public static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                Column[] columns =
                {
                    new Column("setup", Column.DataTypeEnum.BOOLEAN, false, 0, 0, false, true, null, StringCaseEnum.UPPERCASE, true),
                    new Column("file", Column.DataTypeEnum.STRING, false, 128, 0, false, true, null, StringCaseEnum.LOWERCASE, true),
                    new Column("priority", Column.DataTypeEnum.INTEGER), new Column("directory", Column.DataTypeEnum.STRING, true, 256),
                    new Column("current", Column.DataTypeEnum.BOOLEAN, true),
                    new Column("blob_path_id", Column.DataTypeEnum.INTEGER, false, 0, 0, false, true, "0")
                };

                Column[] indexColumns = { columns[0], columns[1], columns[2] };
                Index[] indexes = { new Index("i0", indexColumns, true, true) };

                _layout = new TableLayout("blob_files", columns, indexes);
            }

            return _layout;
        }

        public BlobFiles([CanBeNull] Core.Db.Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
            : base(GetLayout(), database, tableOwner, coreTables)
        {
        }

        public BlobFiles([NotNull] BlobFiles peer)
            : base(peer)
        {
        }

        [NotNull]
        public override ITable ConstructCopy()
        {
            return new BlobFiles(this);
        }

        [NotNull]
        internal WhereConditions GetWhereConditions(bool isSetup, [CanBeNull] string file)
        {
            // Starts from the table's filter conditions and always pins priority (column 2) to 1;
            // a null file widens the match to every file with the given setup flag.
            WhereConditions where = GetFilterConditions();
            where.And(new WhereCondition(0, isSetup));
            if (file != null)
            {
                where.And(new WhereCondition(1, file));
            }

            where.And(new WhereCondition(2, 1));

            return where;
        }

        [NotNull]
        internal WhereConditions GetWhereConditions(bool isSetup, [CanBeNull] List<string> files, bool useLike)
        {
            WhereConditions where = GetFilterConditions();
            where.And(new WhereCondition(0, isSetup));

            // A null list adds no file condition, so every priority-1 row with the setup flag
            // matches.
            if (files != null)
            {
                // Each name matches either by equality or by a case-insensitive LIKE on the name
                // plus a dot followed by %. For logo the pattern is SQLLikePhrase("logo.") with %
                // appended, matching logo.png and logo.v2.jpg but not logos.png. Without useLike
                // the whole list goes into one EQUAL condition.
                if (useLike)
                {
                    var lkWhere = new WhereConditions();
                    foreach (string file in files)
                    {
                        lkWhere.Or(new WhereCondition(1, file));
                        string lkFile = SQLLikePhrase(file + '.') + '%';
                        lkWhere.Or(new WhereCondition(1, WhereCondition.CompareTypeEnum.LIKE_CASE_INSENSITIVE, lkFile));
                    }

                    where.And(lkWhere);
                }
                else
                {
                    where.And(new WhereCondition(1, WhereCondition.CompareTypeEnum.EQUAL, files.ToArray()));
                }
            }

            where.And(new WhereCondition(2, 1));

            return where;
        }

        [NotNull]
        private static int[] GetRecColumns()
        {
            // These are the columns RowToRec reads: setup, file, directory and blob_path_id;
            // priority and current are not fetched.
            return new int[] { 0, 1, 3, 5 };
        }

        /// <summary>
        /// The directory that &lt;data_path&gt; stands for: Paths.DataPath for most drivers, but
        /// the database's UncBase when the driver is Provider.
        /// </summary>
        private string ReplaceableDataPath => Driver != DriverEnum.Provider ? Paths.DataPath : Database.UncBase;

        /// <summary>
        /// False when either string is null or empty, so an unset data path never matches.
        /// </summary>
        private bool NonCaseStartsWith(string fullText, string beginningText)
        {
            return !string.IsNullOrEmpty(fullText) && !string.IsNullOrEmpty(beginningText) &&
                   fullText.StartsWith(beginningText, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts a full directory into stored form, in order: a configured blob path wins, then
        /// a data-path prefix becomes &lt;data_path&gt; with id 0, then a rooted path is kept as
        /// is. Only a relative path that matched nothing triggers one retry with reloaded blob
        /// paths, after which it is returned unchanged. Example: with data path C:\App\Data,
        /// C:\app\data\img becomes &lt;data_path&gt; combined with \img, because the prefix test
        /// ignores case.
        /// </summary>
        private string DirectoryToVariable(string dir, out int blobPathID, bool forceReload = false)
        {
            string variableDir;
            if (GetBlobPaths(forceReload).SplitPath(dir, out blobPathID, out variableDir))
            {
                return variableDir;
            }

            if (forceReload)
            {
                // ok we did a cache update, and we still couldn't find it
                return dir;
            }

            blobPathID = 0;
            if (NonCaseStartsWith(dir, ReplaceableDataPath))
            {
                return BlobPathSelectionItems.CombinePaths("<data_path>", dir.Substring(ReplaceableDataPath.Length));
            }

            if (Path.IsPathRooted(dir))
            {
                return dir;
            }

            return DirectoryToVariable(dir, out blobPathID, true);
        }

        /// <summary>
        /// Reverses DirectoryToVariable. A nonzero id is resolved through the blob paths, retrying
        /// once after a reload. If the id is still unknown, the text falls through to the
        /// &lt;data_path&gt; check and otherwise comes back as stored.
        /// </summary>
        private string DirectoryFromVariable(string dir, int blobPathID, bool forceReload = false)
        {
            string fullDir;
            if (blobPathID != 0)
            {
                if (GetBlobPaths(forceReload).CombinePath(blobPathID, dir, out fullDir))
                {
                    return fullDir;
                }

                if (!forceReload)
                {
                    return DirectoryFromVariable(dir, blobPathID, true);
                }
            }

            if (NonCaseStartsWith(dir, "<data_path>"))
            {
                return BlobPathSelectionItems.CombinePaths(ReplaceableDataPath, dir.Substring("<data_path>".Length));
            }

            return dir;
        }

        /// <summary>
        /// The cache is static, so every BlobFiles instance whose BlobPaths table has the same
        /// lowercased identity sees the same items. A forced reload always rebuilds from the
        /// table's selection items and overwrites the cached entry.
        /// </summary>
        private BlobPathSelectionItems GetBlobPaths(bool forceReload)
        {
            BlobPathSelectionItems paths = null;
            IBlobPaths table = CoreTables.BlobPaths;
            string key = table.Identity.ToLower();
            if (!forceReload && key != null && _blobPathsCache.TryGetValue(key, out BlobPathSelectionItems cachedPaths))
            {
                paths = cachedPaths;
            }

            if (paths == null)
            {
                paths = new BlobPathSelectionItems(table.GetSelectionItems(null));
                if (key != null)
                {
                    _blobPathsCache[key] = paths;
                }
            }

            return paths;
        }

        /// <summary>
        /// Rebuilds the full directory from the stored text and blob_path_id; a null row yields
        /// null.
        /// </summary>
        [CanBeNull]
        private BlobFileRecord RowToRec([CanBeNull] DataRow row)
        {
            string dir = DirectoryFromVariable(GetColumnAsString(3, row), GetColumnAsInteger(5, row));
            return row == null
                       ? null
                       : new BlobFileRecord { IsSetup = GetColumnAsBoolean(0, row), File = GetColumnAsString(1, row), Directory = dir };
        }

        [NotNull]
        private ColumnValue[] GetColumnValuesFromRec([NotNull] BlobFileRecord rec)
        {
            // The directory is converted to stored form, and priority 1 and current true are
            // always written, so rows added or updated here are the ones the priority-1 lookups
            // find.
            string dir = DirectoryToVariable(rec.Directory, out int blobPathID);
            var values = new[]
            {
                new ColumnValue(0, rec.IsSetup), new ColumnValue(1, rec.File), new ColumnValue(2, 1),
                new ColumnValue(3, dir), new ColumnValue(4, true), new ColumnValue(5, blobPathID)
            };

            return values;
        }

        public bool Exists(bool isSetup, [CanBeNull] string file)
        {
            return Count(GetWhereConditions(isSetup, file)) > 0;
        }

        /// <summary>
        /// Takes the first row of an unordered query; false covers both a failed query and no
        /// match.
        /// </summary>
        public bool Get(bool isSetup, [NotNull] string file, [CanBeNull] out BlobFileRecord rec)
        {
            rec = null;
            bool result = false;

            if (GetDataRows(GetRecColumns(), GetWhereConditions(isSetup, file), null, out DataRowCollection rows) && rows.Count > 0)
            {
                rec = RowToRec(rows[0]);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns null when the query fails and an empty list when it succeeds with no rows, so
        /// callers can tell the two apart.
        /// </summary>
        [CanBeNull]
        private List<BlobFileRecord> GetRecs([CanBeNull] WhereConditions where, [CanBeNull] OrderBy[] orderBy)
        {
            if (!GetDataRows(GetRecColumns(), where, orderBy, out DataRowCollection rows))
            {
                return null;
            }

            var recs = new List<BlobFileRecord>();
            foreach (DataRow row in rows)
            {
                recs.Add(RowToRec(row));
            }

            return recs;
        }

        [CanBeNull]
        public List<BlobFileRecord> GetRecs(bool isSetup, [CanBeNull] List<string> files, bool useLike)
        {
            // Results are ordered on the file column.
            var orderBy = new[] { new OrderBy(1, true) };

            return GetRecs(GetWhereConditions(isSetup, files, useLike), orderBy);
        }

        public bool Add([NotNull] BlobFileRecord rec)
        {
            return Insert(GetColumnValuesFromRec(rec));
        }

        /// <summary>
        /// True only when at least one row changed; the record's own setup flag and file are
        /// written too, so this call can change the key.
        /// </summary>
        public bool Update(bool isSetup, [NotNull] string file, [NotNull] BlobFileRecord rec)
        {
            int result = Update(GetColumnValuesFromRec(rec), GetWhereConditions(isSetup, file));
            return result > 0;
        }

        /// <summary>
        /// Any non-negative count is success, so deleting a file that is not present still returns
        /// true.
        /// </summary>
        public bool Delete(bool isSetup, [NotNull] string file)
        {
            int result = Delete(GetWhereConditions(isSetup, file));
            return result >= 0;
        }

        /// <summary>
        /// A null list removes every priority-1 row for the setup flag, because no file condition
        /// is added.
        /// </summary>
        [CanBeNull]
        public bool Delete(bool isSetup, [CanBeNull] List<string> files, bool useLike)
        {
            int result = Delete(GetWhereConditions(isSetup, files, useLike));
            return result >= 0;
        }

        [CanBeNull]
        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;

            // With descriptionsOnly supplied, each step only records its description; otherwise
            // the change is applied and reason carries the failure text. Version 45 enforces
            // not-null on setup and file, and version 62 adds blob_path_id.
            switch (layoutVersion)
            {
                case 45:
                {
                    if (updateLayout)
                    {
                        int[] columns = { 0, 1 };
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(FixNotNullDescription(columns));
                        }
                        else if (!FixNotNull(columns, out reason))
                        {
                            return false;
                        }
                    }
                }
                    break;
                case 62:
                {
                    if (updateLayout)
                    {
                        int[] newColumns = { 5 };
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(AddNewColumnsDescription(newColumns));
                        }
                        else if (!AddNewColumns(newColumns, out reason))
                        {
                            return false;
                        }
                    }
                }
                    break;
                // Unlike the other cases, version 63 acts only when updateLayout is false, and its
                // description entry is an empty string.
                case 63:
                {
                    if (!updateLayout)
                    {
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(string.Empty);
                        }
                        else if (!ResetBlobPathIDIfNotOnline(out reason))
                        {
                            return false;
                        }
                    }
                }
                    break;
            }

            return true;
        }

        public bool GetCurrentBlobPath(out string path)
        {
            // Forces a reload so the current path reflects the BlobPaths table now, which also
            // refreshes the shared cache.
            return GetBlobPaths(true).GetCurrentPath(out path);
        }

        /// <summary>
        /// Acts only offline, moving rows with blob_path_id 1 to the &lt;data_path&gt; form with id
        /// 0; for example, directory img with id 1 becomes &lt;data_path&gt; combined with img and
        /// id 0. Each row is updated by its full key of setup, file and priority. An update
        /// touching anything but exactly one row adds a message, and all messages are joined with
        /// CRLF into reason.
        /// </summary>
        public bool ResetBlobPathIDIfNotOnline(out string reason)
        {
            if (Driver.IsOnline())
            {
                reason = null;
                return true;
            }

            int[] columns = { 0, 1, 2, 3 };
            // This query uses only the blob_path_id condition, not the table's filter conditions.
            WhereConditions where = new WhereConditions(new WhereCondition(5, 1));
            if (!GetDataRows(columns, where, null, out DataRowCollection rows))
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.NORMAL_CASE), "BlobPathID == 1");
                return false;
            }

            var reasons = new List<string>();
            foreach (DataRow row in rows)
            {
                bool isSetup = GetColumnAsBoolean(0, row);
                int pri = GetColumnAsInteger(2, row);
                string file = GetColumnAsString(1, row);
                string dir = GetColumnAsString(3, row);
                dir = BlobPathSelectionItems.CombinePaths("<data_path>", dir);
                ColumnValue[] values = { new ColumnValue(3, dir), new ColumnValue(5, 0) };
                where = new WhereConditions(new WhereCondition(0, isSetup));
                where.And(new WhereCondition(1, file));
                where.And(new WhereCondition(2, pri));

                if (Update(values, where, null, true) != 1)
                {
                    reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.NORMAL_CASE), $"{(isSetup ? "Y" : "N")}|{file}"));
                }
            }

            if (reasons.Count == 0)
            {
                reason = null;
                return true;
            }

            reason = string.Join("\r\n", reasons);
            return false;
        }

        /// <summary>
        /// Shared across all instances and keyed by the lowercased BlobPaths identity; GetBlobPaths
        /// is its only reader and writer.
        /// </summary>
        private static Dictionary<string, BlobPathSelectionItems> _blobPathsCache = new Dictionary<string, BlobPathSelectionItems>();
    }
}
