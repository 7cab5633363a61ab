/*
 * Turns typed values into SQL text for the active driver, and builds column lists and column names
 * for generated statements. Each value's ToSQL first tries ParameterizeValue: when a parameter
 * collection is supplied and the driver is DB2, SQL Server, SQLite, Oracle or PostgreSQL, a
 * per-driver helper works out a placeholder and the placeholder text is returned. Otherwise a
 * literal in that driver's syntax is returned. SQL Server and SQLite placeholders are paired with
 * a typed parameter added to the collection, so the order of ToSQL calls fixes the order of
 * parameters. Column-list code also expands combined "A or B" column indexes into CASE
 * expressions, and wraps fixed-width strings in RTRIM for some drivers.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Db.Database
{
    public abstract partial class Table : ITable
    {
        /// <summary>
        /// Renders a DateTime as a placeholder or a literal. The empty-date check runs before
        /// parameterizing, so a default date becomes SQL null or '' rather than a bound value.
        /// Oracle, PostgreSQL and DB2 skip the '' shortcut and fall through to a normal conversion.
        /// Literal times are zero-padded: hour 9, minute 5, second 7 gives "09:05:07".
        /// </summary>
        private string ToSQL(DateTime val, DriverEnum driver, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            // Compared with the class's _emptyDateTime field, so only that exact value takes the
            // empty-date path.
            if (val == _emptyDateTime)
            {
                // empty date/time (default value)
                // if column supports nulls (most do), use null instead
                if (column.AllowsNull(driver))
                    return "null";
                // all drivers except Oracle, PostgreSql and DB2
                if (driver != DriverEnum.Oracle && driver != DriverEnum.PostgreSQL && driver != DriverEnum.DB2)
                    return "''";
            }

            string parameterSQL;
            // When this returns true the placeholder is used and none of the literal forms below
            // apply.
            if (ParameterizeValue(val, driver, column, parameters, out parameterSQL))
                return parameterSQL;
            switch (driver)
            {
                case DriverEnum.Access:
                    // The Access literal carries no milliseconds, so any fractional second is
                    // dropped.
                    return $"'{val.Year:D4}-{val.Month:D2}-{val.Day:D2} {val.Hour:D2}:{val.Minute:D2}:{val.Second:D2}'";
                case DriverEnum.FoxPro:
                    // FoxPro takes a datetime() call with comma-separated numeric parts, not a
                    // quoted string.
                    return $"datetime({val.Year:D4},{val.Month:D2},{val.Day:D2},{val.Hour:D2},{val.Minute:D2},{val.Second:D2})";
                case DriverEnum.FoxProForCodebase:
                    return $"datetime({val.Year:D4},{val.Month:D2},{val.Day:D2},{val.Hour:D2},{val.Minute:D2},{val.Second:D2})";
                case DriverEnum.Oracle:
                    // The Oracle literal fixes the offset at -0:00, and the format mask names each
                    // part in the same order as the string built here. The ParameterizeValue
                    // overload for DateTime uses this same layout.
                    return $"TO_TIMESTAMP_TZ('{val.Year:D4}-{val.Month:D2}-{val.Day:D2} {val.Hour:D2}:{val.Minute:D2}:{val.Second:D2}.{val.Millisecond:D3} -0:00','YYYY-MM-DD HH24:MI:SS.FF TZH:TZM')";
                case DriverEnum.PostgreSQL:
                default:
                    // PostgreSQL and every driver not listed above get a quoted year-month-day
                    // hour:minute:second.millisecond string.
                    return $"'{val.Year:D4}-{val.Month:D2}-{val.Day:D2} {val.Hour:D2}:{val.Minute:D2}:{val.Second:D2}.{val.Millisecond:D3}'";
            }
        }

        private string ToSQL(XWDateTime val, DriverEnum driver, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            // A null XWDateTime passes straight through as null. Otherwise XWDateTime.ToDb
            // converts it, and the overload matching ToDb's result type renders that.
            return ToSQL(val == null ? null : XWDateTime.ToDb(val), driver, column, parameters);
        }

        private string ToSQL(bool val, DriverEnum driver, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            // Booleans are stored as the one-character strings "Y" and "N" and rendered by the
            // string overload. This matches the Char and StringFixedLength parameter types used
            // for Boolean columns below.
            return ToSQL(val ? "Y" : "N", driver, column, parameters);
        }

        private string ToSQL(double val, DriverEnum driver, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            string parameterSQL;
            if (ParameterizeValue(val, driver, column, parameters, out parameterSQL))
                return parameterSQL;
            // This literal is used only when no parameter was bound; the text comes from
            // SysConvert.DoubleToString.
            return SysConvert.DoubleToString(val);
        }

        private string ToSQL(int val, DriverEnum driver, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            string parameterSQL;
            if (ParameterizeValue(val, driver, column, parameters, out parameterSQL))
                return parameterSQL;
            // This literal is used only when no parameter was bound.
            return val.ToString();
        }

        /// <summary>
        /// This overload is static, so it cannot call the instance IsPreUnicodeColumn method;
        /// callers pass that check in as isPreUnicodeColumn, which only the Oracle branch receives.
        /// Returns false, with result set to null, when parameters is null or the driver has no
        /// case here; the caller then builds a literal.
        /// </summary>
        internal static bool ParameterizeValue([CanBeNull] string val, DriverEnum driver, [NotNull] Column column, [CanBeNull] IDataParameterCollection parameters, [CanBeNull] IsPreUnicodeColumnHandler isPreUnicodeColumn, [CanBeNull] out string result)
        {
            if (parameters != null)
            {
                // A string's length becomes the parameter size, and null gives 0. For example,
                // "abc" gives size 3.
                int size = val == null ? 0 : val.Length;
                switch (driver)
                {
                    case DriverEnum.DB2:
                        result = DB2ToSQL(val, size, column, parameters);
                        return true;
                    case DriverEnum.SQLServer:
                        result = SQLServerToSQL(val, size, column, parameters);
                        return true;
                    case DriverEnum.SQLite:
                        result = SQLiteToSQL(val, size, column, parameters);
                        return true;
                    case DriverEnum.Oracle:
                        result = OracleToSQL(val, size, column, parameters, isPreUnicodeColumn);
                        return true;
                    case DriverEnum.PostgreSQL:
                        result = PostgreSQLToSQL(val, size, column, parameters);
                        return true;
                }
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Date/time values are sent with size 0, except for Oracle, which gets the length of its
        /// formatted string. Returns false, with result set to null, under the same conditions as
        /// the string overload.
        /// </summary>
        private bool ParameterizeValue(DateTime val, DriverEnum driver, [NotNull] Column column, [NotNull] IDataParameterCollection parameters, [CanBeNull] out string result)
        {
            if (parameters != null)
            {
                switch (driver)
                {
                    case DriverEnum.DB2:
                        result = DB2ToSQL(val, 0, column, parameters);
                        return true;
                    case DriverEnum.SQLServer:
                        result = SQLServerToSQL(val, 0, column, parameters);
                        return true;
                    case DriverEnum.SQLite:
                        // SQLite receives the value as text with a numeric UTC offset; this format
                        // has no milliseconds.
                        string isoString = val.ToString("yyyy-MM-ddTHH:mm:sszzz");
                        result = SQLiteToSQL(isoString, 0, column, parameters);
                        return true;
                    case DriverEnum.Oracle:
                        string dbString = $"{val.Year:D4}-{val.Month:D2}-{val.Day:D2} {val.Hour:D2}:{val.Minute:D2}:{val.Second:D2}.{val.Millisecond:D3} -0:00";
                        // The Oracle value is bound as a string in the same layout as the Oracle
                        // literal. Its length is the size, and the instance IsPreUnicodeColumn
                        // check is passed along.
                        result = OracleToSQL(dbString, dbString.Length, column, parameters, IsPreUnicodeColumn);
                        // Wraps the placeholder in TO_TIMESTAMP_TZ with the same mask as the
                        // literal, so the database parses the bound string into a timestamp.
                        result = $"TO_TIMESTAMP_TZ({result},'YYYY-MM-DD HH24:MI:SS.FF TZH:TZM')";
                        return true;
                    case DriverEnum.PostgreSQL:
                        // if it's not marked as anything, consider it local timezone;
                        // if it's not local, specify local so ToUniversalTime will do
                        // a conversion to Utc
                        if (val.Kind == DateTimeKind.Unspecified)
                            val = DateTime.SpecifyKind(val, DateTimeKind.Local);
                        // convert to Utc things will get put into the database in Utc
                        val = val.ToUniversalTime();
                        // By this point val is in UTC. A value already marked Utc is unchanged by
                        // ToUniversalTime, and a Local value is shifted by the machine's offset.
                        result = PostgreSQLToSQL(val, 0, column, parameters);
                        return true;
                }
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Same driver dispatch as the other overloads, with size 0; a false return leaves the
        /// caller to use SysConvert.DoubleToString.
        /// </summary>
        private bool ParameterizeValue(double val, DriverEnum driver, [NotNull] Column column, [NotNull] IDataParameterCollection parameters, [CanBeNull] out string result)
        {
            if (parameters != null)
            {
                switch (driver)
                {
                    case DriverEnum.DB2:
                        result = DB2ToSQL(val, 0, column, parameters);
                        return true;
                    case DriverEnum.SQLServer:
                        result = SQLServerToSQL(val, 0, column, parameters);
                        return true;
                    case DriverEnum.SQLite:
                        result = SQLiteToSQL(val, 0, column, parameters);
                        return true;
                    case DriverEnum.Oracle:
                        result = OracleToSQL(val, 0, column, parameters, IsPreUnicodeColumn);
                        return true;
                    case DriverEnum.PostgreSQL:
                        result = PostgreSQLToSQL(val, 0, column, parameters);
                        return true;
                }
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Same driver dispatch as the other overloads, with size 0; a false return leaves the
        /// caller to use val.ToString().
        /// </summary>
        private bool ParameterizeValue(int val, DriverEnum driver, [NotNull] Column column, [NotNull] IDataParameterCollection parameters, [CanBeNull] out string result)
        {
            if (parameters != null)
            {
                switch (driver)
                {
                    case DriverEnum.DB2:
                        result = DB2ToSQL(val, 0, column, parameters);
                        return true;
                    case DriverEnum.SQLServer:
                        result = SQLServerToSQL(val, 0, column, parameters);
                        return true;
                    case DriverEnum.SQLite:
                        result = SQLiteToSQL(val, 0, column, parameters);
                        return true;
                    case DriverEnum.Oracle:
                        result = OracleToSQL(val, 0, column, parameters, IsPreUnicodeColumn);
                        return true;
                    case DriverEnum.PostgreSQL:
                        result = PostgreSQLToSQL(val, 0, column, parameters);
                        return true;
                }
            }
            result = null;
            return false;
        }

        /// <summary>
        /// NoInlining keeps this method, and its references to SqlClient types, in its own JIT
        /// compilation instead of the caller's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SQLServerToSQL([CanBeNull] object val, int size, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            // The name is taken from the collection's current count, so the first parameter is @P0
            // and the next @P1. Each name is unique only because every call adds exactly one
            // parameter.
            string parameterName = "@P" + parameters.Count.ToString();
            // Microsoft checks the parameter type - it's really focked

            System.Data.SqlDbType type;
            // Picks the SqlDbType from the column's declared type, not from val's runtime type.
            switch (column.DataType)
            {
                case Column.DataTypeEnum.Blob:
                    // A MaxLength of -1 or more than 8000 bytes, which is beyond varbinary(n) in
                    // SQL Server, is sent as Image; anything else is VarBinary.
                    if (column.MaxLength == -1 || column.MaxLength > 8000)
                        type = System.Data.SqlDbType.Image;
                    else
                        type = System.Data.SqlDbType.VarBinary;
                    break;
                case Column.DataTypeEnum.Boolean:
                    // Boolean columns hold the "Y"/"N" strings, hence Char.
                    type = System.Data.SqlDbType.Char;
                    break;
                case Column.DataTypeEnum.DateTime:
                    type = System.Data.SqlDbType.DateTime;
                    break;
                case Column.DataTypeEnum.XDateTime:
                    // XDateTime columns are sent as VarChar, so their values reach this method as
                    // text.
                    type = System.Data.SqlDbType.VarChar;
                    break;
                case Column.DataTypeEnum.Decimal:
                    type = System.Data.SqlDbType.Decimal;
                    break;
                case Column.DataTypeEnum.Double:
                    type = System.Data.SqlDbType.Float;
                    break;
                case Column.DataTypeEnum.Integer:
                    type = System.Data.SqlDbType.Int;
                    break;
                case Column.DataTypeEnum.Long:
                    type = System.Data.SqlDbType.BigInt;
                    break;
                case Column.DataTypeEnum.String:
                    if (column.MaxLength != -1)
                    {
                        // Fixed-width columns map to NChar or Char and variable ones to NVarChar
                        // or VarChar; AllowUnicode chooses the N variants.
                        type = column.FixedWidth ? (column.AllowUnicode ? System.Data.SqlDbType.NChar : System.Data.SqlDbType.Char) : (column.AllowUnicode ? System.Data.SqlDbType.NVarChar : System.Data.SqlDbType.VarChar);
                        // A zero size on a fixed-width column, as with empty strings, nulls and
                        // non-string values, is raised to the column width. For example, an empty
                        // string for a CHAR(10) column gets size 10.
                        if (column.FixedWidth && size == 0)
                            size = column.MaxLength;
                    }
                    else
                    {
                        // A MaxLength of -1 marks an unbounded string, which is sent as NText or
                        // Text.
                        type = column.AllowUnicode ? System.Data.SqlDbType.NText : System.Data.SqlDbType.Text;
                    }
                    break;
                default:
                    // Any data type without a mapping stops the statement here with XDbException,
                    // before a parameter is added.
                    throw new XDbException("Can't convert column.DataType to SqlDbType");
            }
            // The parameter is built with the chosen type and the size given by the caller, or
            // raised above.
            var p = new System.Data.SqlClient.SqlParameter(parameterName, type)
            {
                Value = val,
                Size = size
            };
            parameters.Add(p);
            return parameterName;
        }

        /// <summary>
        /// NoInlining keeps the Mono.Data.Sqlite types in this method's own JIT compilation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SQLiteToSQL([CanBeNull] object val, int size, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            System.Data.DbType type;
            switch (column.DataType)
            {
                case Column.DataTypeEnum.Blob:
                    // The SQLite mapping follows the same column types as SQL Server, but uses the
                    // generic DbType values.
                    type = System.Data.DbType.Binary;
                    break;
                case Column.DataTypeEnum.Boolean:
                    type = System.Data.DbType.StringFixedLength;
                    break;
                case Column.DataTypeEnum.DateTime:
                    // Date/time columns are bound as strings; the DateTime overload has already
                    // formatted the value as text for SQLite.
                    type = System.Data.DbType.String;
                    break;
                case Column.DataTypeEnum.XDateTime:
                    type = System.Data.DbType.String;
                    break;
                case Column.DataTypeEnum.Decimal:
                    type = System.Data.DbType.Decimal;
                    break;
                case Column.DataTypeEnum.Double:
                    type = System.Data.DbType.Double;
                    break;
                case Column.DataTypeEnum.Integer:
                    type = System.Data.DbType.Int32;
                    break;
                case Column.DataTypeEnum.Long:
                    type = System.Data.DbType.Int64;
                    break;
                case Column.DataTypeEnum.String:
                    type = System.Data.DbType.String;
                    // Unbounded strings stay String; bounded ones become StringFixedLength when
                    // FixedWidth is set.
                    if (column.MaxLength != -1)
                        type = column.FixedWidth ? System.Data.DbType.StringFixedLength : System.Data.DbType.String;
                    break;
                default:
                    throw new XDbException("Can't convert column.DataType to DbType");
            }
            // The parameter has no name and the SQL uses a positional "?", so parameters must be
            // added in the same order as their markers appear in the statement.
            var p = new Mono.Data.Sqlite.SqliteParameter("", type)
            {
                Value = val,
                Size = size
            };
            parameters.Add(p);
            return "?";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DB2ToSQL([CanBeNull] object val, int size, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            // Returns the positional "?" marker for every value.
            return "?";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string OracleToSQL([CanBeNull] object val, int size, [NotNull] Column column, [NotNull] IDataParameterCollection parameters, [CanBeNull] IsPreUnicodeColumnHandler isPreUnicodeColumn)
        {
            // Builds a colon-prefixed name from the collection's current count, so the first is
            // :P0.
            string parameterName = ":P" + parameters.Count;
            return parameterName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string PostgreSQLToSQL([CanBeNull] object val, int size, [NotNull] Column column, [NotNull] IDataParameterCollection parameters)
        {
            // Same naming as Oracle: a colon prefix followed by the current parameter count.
            string parameterName = ":P" + parameters.Count;
            return parameterName;
        }

        /// <summary>
        /// Set of "table.column" names, all lowercase, that IsPreUnicodeColumn checks. The set is
        /// built on first access, stored in _preUnicodeColumns and reused after that.
        /// </summary>
        private static SysDictionary<string> PreUnicodeColumns
        {
            get
            {
                if (_preUnicodeColumns == null)
                {
                    _preUnicodeColumns = new SysDictionary<string>()
                    {
                        "archived_pricelists.pl_name",
                        "archived_pricelists.profile",
                        "audit.instance",
                        "audit.profile",
                        "audit.table",
                        "audit.type",
                        "billing_data.code",
                        "blob_files.directory",
                        "blob_files.file",
                        "companies.city",
                        "companies.country",
                        "companies.name",
                        "companies.phone",
                        "companies.postal",
                        "companies.quickcode",
                        "companies.state",
                        "companies.street",
                        "companies.type",
                        "companies.xnetaddr",
                        "company_headers.code",
                        "company_headers.name",
                        "company_headers.profile",
                        "config.version",
                        "contacts.company",
                        "contacts.name",
                        "contacts.phone",
                        "contacts.position",
                        "contacts.quickcode",
                        "contacts.type",
                        "contacts.xnetaddr",
                        "estimates.description",
                        "estimates.extra",
                        "estimates.extra2",
                        "estimates.orig_proj_id",
                        "estimates.other",
                        "estimates.profile",
                        "estimates.profile_company",
                        "estimates.proj_id",
                        "estimates.record",
                        "estimates.user_code",
                        "estimates.xn_id",
                        "estimates.xn_id2",
                        "global_data.code",
                        "global_data.description",
                        "global_data.type",
                        "global_profile_data.code",
                        "global_profile_data.description",
                        "global_profile_data.profile",
                        "global_profile_data.type",
                        "graphics.name",
                        "graphics.type",
                        "group_codes.code",
                        "group_codes.description",
                        "group_codes.profile",
                        "history.data",
                        "history.opp",
                        "history.user",
                        "ini_files.file",
                        "ini_files.key",
                        "ini_files.section",
                        "ini_files.value",
                        "installed_profiles.version",
                        "instance_data.code",
                        "instance_data.description",
                        "instance_data.type",
                        "inventory.completed_profiles",
                        "inventory.description",
                        "inventory.info",
                        "inventory.intended_profiles",
                        "inventory.product",
                        "inventory.workstation",
                        "inventory_items.description",
                        "inventory_items.name",
                        "inventory_items.type",
                        "lists.code",
                        "lists.description",
                        "lists.type",
                        "locks.comp_name",
                        "locks.obj_name",
                        "locks.obj_type",
                        "locks.owner",
                        "locks.process",
                        "macros.category",
                        "macros.description",
                        "macros.name",
                        "macros.type",
                        "manufacturers.address",
                        "manufacturers.name",
                        "manufacturers.website",
                        "message_templates.description",
                        "message_templates.name",
                        "message_templates.text",
                        "messages.from_",
                        "messages.message",
                        "messages.name",
                        "messages.subject",
                        "messages.to_",
                        "messages.userid",
                        "metrics.process",
                        "model_opening_stmts.name",
                        "model_opening_stmts.profile",
                        "narrative_sections.instructions",
                        "narrative_sections.name",
                        "net_address_groups.description",
                        "net_address_groups.name",
                        "net_address_groups.profile",
                        "net_address_groups.user_code",
                        "pcas.code",
                        "pcas.profile",
                        "pcas.state",
                        "pcas.type",
                        "phases.description",
                        "phases.preds",
                        "policy_forms.code",
                        "policy_forms.description",
                        "policy_forms.edition",
                        "policy_forms.profile",
                        "pricelist_filters.name",
                        "pricelist_filters.profile",
                        "pricelists.asgnstmp",
                        "pricelists.culture",
                        "pricelists.description",
                        "pricelists.note",
                        "pricelists.pl_name",
                        "pricelists.profile",
                        "pricelists.smrtobj",
                        "pricelists.version",
                        "process_activities.activity",
                        "process_activities.description",
                        "process_activities.process",
                        "process_activities.text",
                        "processes.description",
                        "processes.process",
                        "productivity.email",
                        "productivity.mfn",
                        "productivity.name",
                        "productivity.usercode",
                        "profile_data.code",
                        "profile_data.description",
                        "profile_data.profile",
                        "profile_data.type",
                        "profile_lists.code",
                        "profile_lists.description",
                        "profile_lists.profile",
                        "profile_lists.type",
                        "profile_versions.version",
                        "profiles.code",
                        "profiles.folder",
                        "profiles.name",
                        "regions.code",
                        "regions.name",
                        "regions.server",
                        "reminders.description",
                        "roles.code",
                        "roles.description",
                        "roles.profile",
                        "rptdefs.description",
                        "rptdefs.name",
                        "rpttmpdocs.description",
                        "rpttmpdocs.name",
                        "rpttmpdocs.type",
                        "rpttmps.company_types",
                        "rpttmps.name",
                        "rpttmps.profiles",
                        "security_master.profile",
                        "shared_instance_data.code",
                        "shared_instance_data.description",
                        "shared_instance_data.type",
                        "shared_locks.comp_name",
                        "shared_locks.obj_name",
                        "shared_locks.obj_type",
                        "shared_locks.owner",
                        "shared_locks.process",
                        "shared_profiles.code",
                        "shared_profiles.folder",
                        "sketch_templates.name",
                        "sketch_textures.name",
                        "smart_object_files.extension",
                        "smart_object_files.filename",
                        "smart_object_files.format",
                        "smart_object_files.stamp",
                        "smart_objects.box",
                        "smart_objects.claim_number",
                        "smart_objects.destapp",
                        "smart_objects.device_id",
                        "smart_objects.directory",
                        "smart_objects.display_name",
                        "smart_objects.file_number",
                        "smart_objects.from_",
                        "smart_objects.insured_name",
                        "smart_objects.properties",
                        "smart_objects.srcapp",
                        "smart_objects.stamp",
                        "smart_objects.to_",
                        "smart_objects.user_code",
                        "smart_objects.version",
                        "superuser.name",
                        "superuser.password",
                        "superuserright.name",
                        "superuserrole.name",
                        "user_data.code",
                        "user_data.description",
                        "user_data.type",
                        "user_data.user_code",
                        "user_profile_data.code",
                        "user_profile_data.description",
                        "user_profile_data.profile",
                        "user_profile_data.type",
                        "user_profile_data.user_code",
                        "users.alt_login",
                        "users.code",
                        "users.description",
                        "users.email",
                        "users.xid_login",
                        "webinstance.account_number",
                        "webinstance.name",
                        "webinstance.profile",
                        "webinstance.xnaddr",
                        "xpert_aliases.description",
                        "xpert_aliases.name"
                    };
                }
                // Every later access returns the same instance without rebuilding it.
                return _preUnicodeColumns;
            }
        }

        /// <summary>
        /// The lookup key is lowercased on both the table and column parts, so matching ignores
        /// case. For example, table "Users" with database column name "Email" gives "users.email",
        /// which is in the set.
        /// </summary>
        private bool IsPreUnicodeColumn(Column column)
        {
            string caseInsensitiveColumn = $"{Layout.TableName.ToLower()}.{column.GetName(NameStyleEnum.Database).ToLower()}";
            return PreUnicodeColumns.Contains(caseInsensitiveColumn);
        }

        /// <summary>
        /// Shorthand that passes no aggregate and keeps "A or B" columns as full CASE expressions.
        /// </summary>
        private string SQLColumnList([CanBeNull] int[] columnIndexes, [CanBeNull] string tableAlias, bool fromSelect)
        {
            return SQLColumnList(columnIndexes, null, tableAlias, fromSelect, false);
        }

        /// <summary>
        /// Builds the comma-separated select or column list. A null columnIndexes means every
        /// column in the layout. When fromSelect is true, fixed-width string columns are wrapped in
        /// RTRIM for SQL Server, SQLite and DB2. When columnAliasesIfAorB is true, combined columns
        /// appear only as their alias names and no " as" clauses are written.
        /// </summary>
        private string SQLColumnList([CanBeNull] int[] columnIndexes, [CanBeNull] AggregateColumn aggregateColumn, [CanBeNull] string tableAlias, bool fromSelect, bool columnAliasesIfAorB = false)
        {
            int[] columnIndexes2 = columnIndexes;
            if (columnIndexes2 == null)
                columnIndexes2 = GetAllColumns();
            bool needRTrim = false;
            // RTRIM is only applied when the list is for a SELECT; other callers, such as the
            // primary-index list, get bare names.
            if (fromSelect)
            {
                switch (Driver)
                {
                    case DriverEnum.SQLServer:
                    case DriverEnum.SQLite:
                    case DriverEnum.DB2:
                        needRTrim = true;
                        break;
                }
            }
            var sb = new System.Text.StringBuilder(64);
            int numColumns = columnIndexes2.Length;
            for (int i = 0; i < numColumns; i = checked(i + 1))
            {
                int columnIndex0 = columnIndexes2[i];
                // SplitAorB decides whether the index stands for a pair of columns and, if so,
                // gives the two real indexes; those real indexes are used to inspect data types.
                bool isAorB = Column.SplitAorB(columnIndex0, out int columnA, out int columnB);
                int[] columnIndexes1 = isAorB ? new[] { columnA, columnB } : new[] { columnIndex0 };
                // A combined column is always aliased, because its CASE expression would otherwise
                // have no usable column name in the result.
                bool rtrim = isAorB;
                string format = "{0}";
                if (needRTrim)
                {
                    // A pair gets RTRIM when either of its columns is a fixed-width string. The
                    // first match is enough, so the loop stops there.
                    foreach (int columnIndex2 in columnIndexes1)
                    {
                        Column column = Layout.Columns[columnIndex2];
                        if (column.DataType == Column.DataTypeEnum.String && column.FixedWidth)
                        {
                            format = "RTRIM({0})";
                            rtrim = true;
                            break;
                        }
                    }
                }
                // RTRIM, when chosen, wraps the whole expression, including a CASE for combined
                // columns.
                sb.AppendFormat(format, SQLColumnName(columnIndex0, tableAlias, columnAliasesIfAorB));
                // The alias is the plain column name, or "a_or_b" for a pair. For example, a
                // fixed-width column "code" with alias "t" on SQL Server comes out as
                // RTRIM(t.code) as code, with quoting applied by ObjectName.
                if (rtrim && !columnAliasesIfAorB)
                    sb.AppendFormat(" as {0}", SQLColumnName(columnIndex0, null, true));
                // A comma follows every column but the last, and also the last when an aggregate
                // expression comes after it.
                if (i < (numColumns - 1) || aggregateColumn != null)
                    sb.Append(",");
            }
            if (aggregateColumn != null)
            {
                // The aggregate's column is named with columnAliasesIfAorB set, so a combined
                // column is referred to by its alias rather than a repeated CASE. If that name is
                // null, "<null>" is passed instead.
                sb.Append(aggregateColumn.ToString(SQLColumnName(aggregateColumn.Column, tableAlias, true) ?? "<null>"));
            }
            return sb.ToString();
        }

        private string SQLPrimaryIndexColumnList([CanBeNull] string tableAlias)
        {
            // fromSelect is false here, so key columns are never RTRIM-wrapped.
            return SQLColumnList(Layout.PrimaryIndexColumns(), tableAlias, false);
        }

        /// <summary>
        /// A null alias gives the bare quoted name, an empty alias prefixes the table's FullName,
        /// and any other alias prefixes that quoted alias. For example, name "id" with alias "t"
        /// gives ObjectName("t") + "." + ObjectName("id").
        /// </summary>
        public string SQLColumnName(string name, [CanBeNull] string tableAlias)
        {
            if (tableAlias == null)
                return ObjectName(name);
            if (tableAlias.Length == 0)
                return $"{FullName}.{ObjectName(name)}";
            return $"{ObjectName(tableAlias)}.{ObjectName(name)}";
        }

        private static string ColumnNameAorB(Column columnA, Column columnB)
        {
            // Builds the alias for a combined column from both database names, e.g. "phone" and
            // "mobile" give "phone_or_mobile". The result is not passed through ObjectName.
            return $"{columnA.GetName(NameStyleEnum.Database)}_or_{columnB.GetName(NameStyleEnum.Database)}";
        }

        private static Column ColumnTypeAorB(Column columnA, Column columnB)
        {
            // Picks the column with the larger MaxLength, and B on a tie. For example, A 20 and B
            // 40 give B; A 40 and B 40 also give B. Comparison is numeric, so a MaxLength of -1
            // counts as smaller than any positive length.
            return columnA.MaxLength <= columnB.MaxLength ? columnB : columnA;
        }

        /// <summary>
        /// Yields A when it is non-null and not blank after rtrim, otherwise B. Both branches are
        /// cast to the type of the column chosen by ColumnTypeAorB, so the CASE has a single result
        /// type wide enough for either value.
        /// </summary>
        private string CaseAorB(Column columnA, Column columnB, string tableAlias)
        {
            return $"case when {SQLColumnName(columnA.GetName(NameStyleEnum.Database), tableAlias)} is null or " +
                   $"rtrim({SQLColumnName(columnA.GetName(NameStyleEnum.Database), tableAlias)}) = '' then " +
                   $"cast({SQLColumnName(columnB.GetName(NameStyleEnum.Database), tableAlias)} as {SQLColumnType(ColumnTypeAorB(columnA, columnB), false)}) " +
                    "else " +
                   $"cast({SQLColumnName(columnA.GetName(NameStyleEnum.Database), tableAlias)} as {SQLColumnType(ColumnTypeAorB(columnA, columnB), false)}) " +
                    "end";
        }

        /// <summary>
        /// Returns the plain quoted name of a normal column. For a combined index it returns either
        /// the "a_or_b" alias, when columnAliasesIfAorB is set, or the full CASE expression
        /// qualified with tableAlias.
        /// </summary>
        public string SQLColumnName(int columnIndex, [CanBeNull] string tableAlias, bool columnAliasesIfAorB = false)
        {
            if (Column.SplitAorB(columnIndex, out int columnA, out int columnB))
            {
                Column aColumn = Layout.Columns[columnA];
                Column bColumn = Layout.Columns[columnB];
                if (columnAliasesIfAorB)
                    return ColumnNameAorB(aColumn, bColumn);
                return CaseAorB(aColumn, bColumn, tableAlias);
            }
            // The database-style name is used, so the text matches the physical column rather than
            // any other naming style.
            return SQLColumnName(Layout.Columns[columnIndex].GetName(NameStyleEnum.Database), tableAlias);
        }
    }
}
