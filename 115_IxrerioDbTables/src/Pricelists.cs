/*
 * Defines the pricelists table of the previous layout and an archived variant that reuses every
 * query method with its own four-column layout. Lookups build on the profile filter of
 * SimpleProfileTable. GetKeysAllProfiles and GetRowForProfile temporarily replace ProfileCode and
 * restore it in a finally block. UpdateLayout handles one layout version per call: it adds columns
 * at some versions and converts null profiles on Oracle at version 17.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class PricelistsPrevious : SimpleProfileTable
    {
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colName = 2;
        /// <summary>
        /// Index 17 is the "flags" column, the last one in GetLayout.
        /// </summary>
        private const int colFlags = 17;
        private const int colCulture = 18;

        /// <summary>
        /// Written by UpdateProfileColumnForOracle in place of a null profile.
        /// </summary>
        private const string OracleEmptyString = " "; // Used for Oracle driver handling

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // Entry positions define the col* constants above, so new columns belong at the end.
            var columns = new[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
                new Column("pl_name", Column.DataTypeEnum.String, false, 20, 0),
                new Column("readonly", Column.DataTypeEnum.Boolean, false, 1, 0),
                new Column("asgnstmp", Column.DataTypeEnum.String, true, 16, 0),
                new Column("description", Column.DataTypeEnum.String, true, 40, 0),
                new Column("version", Column.DataTypeEnum.String, true, 16, 0),
                new Column("note", Column.DataTypeEnum.String, true, 1536, 0),
                new Column("created", Column.DataTypeEnum.XDateTime, true, 20, 0),
                new Column("modified", Column.DataTypeEnum.XDateTime, true, 20, 0),
                new Column("stmod", Column.DataTypeEnum.XDateTime, true, 20, 0),  // Pricelist (not price item) last modified
                new Column("archived", Column.DataTypeEnum.XDateTime, true, 20, 0),
                new Column("collected", Column.DataTypeEnum.XDateTime, true, 20, 0),
                new Column("sent", Column.DataTypeEnum.XDateTime, true, 20, 0),
                new Column("smrtobj", Column.DataTypeEnum.String, true, 12, 0),
                Column.BlobColumn("doc", true, 8388608, ".zip", true),
                new Column("currency_id", Column.DataTypeEnum.Integer, true, -1, 0),  // Do not set default = 0 here!
                new Column("flags", Column.DataTypeEnum.Integer, true, -1, 0),
            };
            var uniqueColumns = new[]
            {
                columns[colInstance],
                columns[colProfile],
                columns[colName],
            };
            // The i0 index covers only instance and name, while i1 adds the profile between them.
            var instanceProfileNCide = new[]
            {
                columns[colInstance],
                columns[colName],
            };
            var indexes = new[] 
            { 
				new Index("i0", instanceProfileNCide, true, true),
				new Index("i1", uniqueColumns, true, false),
			};
            return new TableLayout("pricelists", columns, indexes);
        }

        internal PricelistsPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
        {
        }

        /// <summary>
        /// Lets ArchivedPricelistsPrevious pass its own layout while inheriting every query method,
        /// which rely on the name at index 2 and the profile column found by name.
        /// </summary>
        protected PricelistsPrevious([NotNull] TableLayout layout, [NotNull] Database database) 
            : base(layout, database)
        {
        }

        /// <summary>
        /// Returns only the name column, sorted by name, for the current instance and profile.
        /// </summary>
        public bool GetKeys([CanBeNull] out System.Data.DataRowCollection rows)
        {
            var orderBy = new[]
            {
                new OrderBy(colName, false)
            };
            return GetDataRows(new[] { colName }, GetFilterConditions(), orderBy, out rows);
        }

        [CanBeNull]
        public System.Data.DataRow GetRow([NotNull] string code)
        {
            // Returns the first row whose name matches within the current filter, or null on query
            // failure or no match.
            var whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colName, code));

            System.Data.DataRowCollection rows;
            return GetDataRows(GetAllColumns(), whereConditions, null, out rows) && rows.Count > 0 ? rows[0] : null;
        }

        // Get list of all pl keys from all profiles in DB.
        public bool GetKeysAllProfiles([CanBeNull] string code, [CanBeNull] out System.Data.DataRowCollection rows)
        {
            // Setting ProfileCode to null makes SimpleProfileTable leave out the profile
            // condition. The finally block restores the saved code even if the query throws, so
            // later queries go on using the caller's profile.
            var profileCode = ProfileCode;
            try
            {
                ProfileCode = null; // Get primary key from all profiles

                var whereConditions = GetFilterConditions();
                // A null code returns every name; otherwise only that name, once per profile that
                // has it.
                if (code != null)
                {
                    whereConditions.And(new WhereCondition(colName, code));
                }

                // Sorting by name and then by profile keeps the entries for the same name next to
                // each other.
                var orderBy = new[]
                {
                    new OrderBy(colName, false),
                    new OrderBy(_colProfile, false),
                };
                return GetDataRows(new[] { colName, _colProfile }, whereConditions, orderBy, out rows);
            }
            finally
            {
                ProfileCode = profileCode;
            }
        }

        [CanBeNull] 
        public System.Data.DataRow GetRowForProfile([NotNull] string code, [NotNull] string profileCode)
        {
            // Same save-and-restore pattern as GetKeysAllProfiles, but with the given profile in
            // force for this one lookup.
            var profCode = ProfileCode;
            try
            {
                ProfileCode = profileCode;
                var whereConditions = GetFilterConditions();
                whereConditions.And(new WhereCondition(colName, code));

                System.Data.DataRowCollection rows;
                return GetDataRows(GetAllColumns(), whereConditions, null, out rows) && rows.Count > 0 ? rows[0] : null;
            }
            finally
            {
                ProfileCode = profCode;
            }
        }

        /// <summary>
        /// Handles one layout version per call, and versions without a case do nothing and return
        /// true. updateLayout gates column changes and updateData gates data conversion. On
        /// failure, reason comes from the helper that failed.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, [CanBeNull] out string reason)
        {
            reason = null;
            switch (layoutVersion)
            {
                case 4:
                    if (updateLayout)
                    {
                        if (!AddNewColumns(new[] { colFlags }, out reason))
                            return false;
                    }
                    break;

                case 17:
                    if (updateData)
                    {
                        if (!UpdateProfileColumnForOracle(out reason))
                            return false;
                    }
                    break;

                case 19:
                    if (updateLayout)
                    {
                        if (!AddNewColumns(new[] { colCulture }, out reason))
                            return false;
                    }
                    break;

            }
            return true;
        }

        private bool UpdateProfileColumnForOracle([CanBeNull] out string reason)
        {
            var database = Database;
            // Other drivers need no conversion and report success at once.
            if (database.Server.Driver != DriverEnum.Oracle)
            {
                reason = null;
                return true;
            }

            // Update 'profile' to Oracle semantics by changing null to ' ' so the correct query can find them.
            var columnValues = new[]
            {
                    new ColumnValue(colProfile, OracleEmptyString) 
            };
            // The cast picks the overload that takes an object value, so null is compared as a
            // value.
            var whereConditions = new WhereConditions(new WhereCondition(colProfile, (object)null));
            // The expected count is taken before the update, and success requires the update to
            // change exactly that many rows: with 5 null profiles, 5 changed rows succeed; with
            // none, 0 succeeds too.
            var count = Count(whereConditions, -1);
            if (Update(columnValues, whereConditions) != count)
            {
                reason = Core.Data.Res.RS.COULD_NOT_UPDATE_TABLE;
                return false;
            }

            reason = null;
            return true;
        }
    }


    // -----------------------------------------------------------------------------------------------------


    public class ArchivedPricelistsPrevious : PricelistsPrevious
    {
        /// <summary>
        /// The values match the base constants, and the first three columns keep the same positions
        /// in this layout.
        /// </summary>
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colName = 2;

        /// <summary>
        /// Hides the base GetLayout, so the constructor below passes this four-column layout to the
        /// protected base constructor.
        /// </summary>
        [NotNull]
        internal static new TableLayout GetLayout()
        {
            var columns = new[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
                new Column("pl_name", Column.DataTypeEnum.String, false, 20, 0),
                Column.BlobColumn("doc", true, 8388608, ".zip", true),
            };
            // As in the main table, i0 covers instance and name, and i1 adds the profile.
            var uniqueColumns = new[]
            {
                columns[colInstance],
                columns[colName],
            };
            var indexColumns = new[]
            {
                columns[colInstance],
                columns[colProfile],
                columns[colName],
            };
            var indexes = new[] 
            { 
				new Index("i0", uniqueColumns, true, true),
				new Index("i1", indexColumns, true, false),
			};
            return new TableLayout("archived_pricelists", columns, indexes);
        }

        internal ArchivedPricelistsPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
        {
        }
    }
}
