/*
 * Carries a database error as an exception with an SQLState code and a connection-failure flag,
 * filled from a driver's own exception. SetException_SQLServer reads a SqlException's Class,
 * Number and State, and SetException_SQLite reads a SqliteException's ErrorCode and message text;
 * both write the same code strings for matching problems, so callers can test SQLState without
 * knowing the driver. Errors treated as fatal, or as a full database, go to the static
 * ShowDatabaseError callback, which all instances share and which the host must set beforehand,
 * and those methods then return true.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using Mono.Data.Sqlite;
using System.Data.SqlClient;

namespace Core.Db.Database
{
    [Serializable]
    public class XDbException : Exception
    {
        /// <summary>
        /// Deserialization constructor; only the base Exception state is restored, so SQLState and
        /// IsConnectionFailure come back with default values.
        /// </summary>
        protected XDbException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Static, so one callback serves every instance; it is read only when an error is handled.
        /// </summary>
        static Action<string, bool> _showDatabaseError;


        /// <summary>
        /// Null when no SQL Server mapping matched; otherwise a code such as "42S02", the phrase
        /// "Already Exists", or for SQLite the error code's name.
        /// </summary>
        public string SQLState { get; private set; }
        /// <summary>
        /// Only ever set to true, by the fatal SQL Server and SQLite cases.
        /// </summary>
        public bool IsConnectionFailure { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetException_SQLServer(
            Exception sqlException,
            XConnection connection)
        {
            // Cleared first, so an unmatched SqlException, or an argument of another type, leaves
            // SQLState null.
            SQLState = null;
            if (sqlException is SqlException exception)
            {
                string message = exception.Message;

                // Class is the severity SqlClient reports; 20 or above counts as a lost connection
                // and is reported with true as the second argument, before any number is checked.
                if (exception.Class >= 20)
                {
                    IsConnectionFailure = true;
                    ShowDatabaseError?.Invoke(RS.CANNOT_CONNECT_TO_DATABASE_SERVER(RS.CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE, message), true);
                    return true;
                }

                // Only the listed Class/Number/State combinations set SQLState. Example: class 14,
                // number 2627, state 1 gives "23000"; the same number with state 2 leaves it null.
                switch (exception.Class)
                {
                    case 11:
                        // Number 3701 maps by state; state 6 has its own case that sets nothing,
                        // so it stays null like any unlisted state.
                        if (exception.Number == 3701)
                        {
                            switch (exception.State)
                            {
                                case 0x06:
                                    break;
                                case 0x01: // [Object_name] does not exist or you do not have permission.
                                case 0x05:
                                    SQLState = "42S02";
                                    break;
                                case 0x07:
                                    SQLState = "42S12";
                                    break;
                                case 0x08: // Cannot drop the table 'BAE ACTIVITY', because it does not exist or you do not have permission.
                                    SQLState = "42S02";
                                    break;
                            }
                        }

                        break;

                    // Numbers 2601 and 2627 give "23000", the code SQLite uniqueness messages also
                    // get.
                    case 14:
                        switch (exception.Number)
                        {
                            case 2601:
                                switch (exception.State)
                                {
                                    case 0x01:
                                    case 0x03:
                                        SQLState = "23000";
                                        break;
                                }
                                break;

                            case 2627:
                                switch (exception.State)
                                {
                                    case 0x01:
                                        SQLState = "23000";
                                        break;
                                }
                                break;

                            case 229:
                                switch (exception.State)
                                {
                                    case 0x05:
                                        SQLState = "42501";
                                        break;
                                }
                                break;
                        }
                        break;

                    case 16:
                        switch (exception.Number)
                        {
                            // "42S02" matches the SQLite "no such table" mapping.
                            case 208:
                                switch (exception.State)
                                {
                                    case 0x01:
                                        SQLState = "42S02";
                                        break;
                                }
                                break;
                            case 1801:
                                switch (exception.State)
                                {
                                    case 0x03:
                                        SQLState = "42000";
                                        break;
                                }
                                break;
                            case 1913:
                                switch (exception.State)
                                {
                                    case 0x01:
                                        SQLState = "42S11";
                                        break;
                                }
                                break;
                            case 2705:
                                switch (exception.State)
                                {
                                    case 0x04:
                                        SQLState = "42711";
                                        break;
                                }
                                break;
                            case 2714:
                                switch (exception.State)
                                {
                                    case 0x02:
                                        // A phrase rather than a five-character code; a caller has
                                        // to compare with this exact text.
                                        SQLState = "Already Exists";
                                        break;
                                }
                                break;
                            // This case and the next one set their code whatever the state.
                            case 1779: // Table '[Object_name]' already has a primary key defined on it.
                                SQLState = "42S11";
                                break;
                            case 3728:
                                SQLState = "42S12";
                                break;
                        }
                        break;

                    case 17:
                        switch (exception.Number)
                        {
                            // A full database is reported with false as the second argument and
                            // leaves IsConnectionFailure unchanged, yet the method still returns
                            // true.
                            case 1105:
                                ShowDatabaseError?.Invoke(RS.CDB_UI_MAX_DB_SIZE + "\n\n" + message, false);
                                return true;
                        }
                        break;
                }

            }

            // False means the caller still has to handle the error, whether or not SQLState was
            // set.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetException_SQLite([Core.Sys.NoRes.NotNullAttribute] Exception sqLiteException, [Core.Sys.NoRes.NotNullAttribute] XConnection connection)
        {
            // Input of another type leaves both properties as they were and returns false.
            if (sqLiteException is SqliteException sqliteException)
            {
                // A Full error code is the only SQLite case treated as a lost connection and the
                // only one that returns true.
                if (sqliteException.ErrorCode == SQLiteErrorCode.Full)
                {
                    IsConnectionFailure = true;
                    ShowDatabaseError?.Invoke(RS.CANNOT_CONNECT_TO_DATABASE_SERVER(RS.CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE, sqliteException.Message), true);
                    return true;
                }

                string message = sqliteException.Message;

                // no such table: BADDORPLAN
                if (Regex.IsMatch(message, "no such table"))
                {
                    // expected when creating tables
                    SQLState = "42S02";
                    // Each match here and below sets SQLState and returns false at once, so the
                    // first matching pattern wins; the codes equal the SQL Server ones for the
                    // same problem.
                    return false;
                }

                // column a is not unique
                if (message.IndexOf("not unique", 0) != -1 || message.IndexOf("UNIQUE constraint failed", 0) != -1)
                {
                    // Either wording of a uniqueness failure gives "23000".
                    SQLState = "23000";
                    return false;
                }

                // index TT4 already exists
                if (Regex.IsMatch(message, "index \\S+ already exists"))
                {
                    // \S+ requires an index name without spaces between "index" and "already
                    // exists".
                    SQLState = "42S11";
                    return false;
                }

                // no such index
                if (Regex.IsMatch(message, "no such index"))
                {
                    SQLState = "42S12";
                    return false;
                }

                // duplicate column name
                if (Regex.IsMatch(message, "duplicate column name"))
                {
                    SQLState = "42711";
                    return false;
                }

                // No pattern matched: the enum name of ErrorCode is stored, so SQLState is never
                // null after a SqliteException.
                SQLState = sqliteException.ErrorCode.ToString();
            }

            return false;
        }

        /// <summary>
        /// Takes the wrapped exception's message as its own and logs its type and message through
        /// DBLogFile.Log; the wrapped exception object itself is not stored.
        /// </summary>
        internal XDbException(Exception exception)
            : this(exception.Message)
        {
            DBLogFile.Log(string.Format("Exception: Type '{0}', Message '{1}'", exception.GetType(), exception.Message));
        }

        /// <summary>
        /// SQLState and IsConnectionFailure start null and false until a SetException method fills
        /// them.
        /// </summary>
        public XDbException(string message)
            : base (message)
        {
        }

        /// <summary>
        /// When unset, the ?. calls skip the report, but the SetException methods still return
        /// true.
        /// </summary>
        public static Action<string, bool> ShowDatabaseError
        {
            get
            {
                return _showDatabaseError;
            }
            // Set as in 055's copy, by the Database Wizard's Delegates (155), which show the error.
            set
            {
                _showDatabaseError = value;
            }
        }
    }
}
