using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace Shared.ItemSearch.Database
{
    /// <summary>
    /// Base for implementing a Sqlite database
    /// </summary>
    /// <remarks>
    /// This class supports IDisposable and any class that inherits from this must implement that as well
    /// </remarks>
    public abstract class BaseSqliteDatabase : IDisposable
    {
        /// <summary>
        /// Thrown when the constructor receives a null, empty or whitespace directory, before any
        /// path is built.
        /// </summary>
        private const string InvalidDirectoryMessage = "Cannot be null, empty, or whitespace.";
        private const string CannotFindDatabaseMessage = "Cannot find database at: {0}";
        /// <summary>
        /// The file path is inserted as is, so a path containing a semicolon would split the
        /// connection string.
        /// </summary>
        private const string BaseConnectionString = "Data Source={0};";
        private readonly string _databaseFilePath;

        /// <summary>
        /// Static, so one lock object is shared by every instance of every derived database.
        /// </summary>
        private static readonly object _dbLock = new object();

        /// <summary>
        /// This will allow a new table to be created or an existing table to be updated with new columns without breaking existing functionality
        /// </summary>
        public abstract int DatabaseVersion { get; }

        /// <summary>
        /// The name of the database file
        /// </summary>
        /// <example>
        /// Data.db
        /// </example>
        /// <remarks>
        /// This should start with a capital letter and <b>do not</b> include the extension
        /// </remarks>
        public abstract string DatabaseFileName { get; }

        /// <summary>
        /// The version of the Sqlite core that this database is running on
        /// </summary>
        public string SqliteVersion => SqliteConnection.SQLiteVersion;

        /// <summary>
        /// This will initialize the database file
        /// </summary>
        /// <param name="directory">The directory to save the database file to</param>
        /// <exception cref="IOException">Throws if the database file cannot be found after calling CreateFile() 
        ///     (checked in constructor)</exception>
        /// <exception cref="UnauthorizedAccessException">The caller does not have the required permission. </exception>
        /// <exception cref="PathTooLongException">The specified path, file name, or both exceed the system-defined 
        ///     maximum length. For example, for file-based platforms, paths must be less than 248 characters, and
        ///     file names must be less than 260 characters. </exception>
        /// <exception cref="IOException">There is already a file or directory with the same name as in path. </exception>
        protected abstract void InitializeDatabase(string directory);

        /// <summary>
        /// This will create any tables that are needed in the database
        /// </summary>
        /// <param name="connection">The connection to use while creating tables</param>
        public abstract void CreateTables(SqliteConnection connection);

        /// <summary>
        /// This deletes all the tables in the database
        /// </summary>
        /// <param name="connection">A connection to the database file to open</param>
        public abstract void DeleteTables(SqliteConnection connection);

        /// <summary>
        /// This checks whether the tables exist in the database
        /// </summary>
        /// <param name="connection">The connection to use while checking the tables</param>
        protected abstract bool TablesExist(SqliteConnection connection);

        /// <summary>
        /// DatabaseFileName is an abstract member read here during base construction, so a derived
        /// override must not depend on fields the derived constructor has not yet set.
        /// </summary>
        protected BaseSqliteDatabase(string directory)
        {
            if (string.IsNullOrWhiteSpace(directory))
            {
                throw new ArgumentException(InvalidDirectoryMessage, nameof(directory));
            }

            // The file name is joined without an extension; for example directory "C:\Data" and
            // name "Items" give "C:\Data\Items".
            _databaseFilePath = Path.Combine(directory, DatabaseFileName);
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~BaseSqliteDatabase()
        {
            Dispose();
        }

        /// <summary>
        /// This will suppress finalization at garbage collection
        /// </summary>
        public void Dispose()
        {
            // This releases nothing itself; it only stops the finalizer from running, so derived
            // classes must free their own resources.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This makes the connection string based on the directory and file name provided
        /// </summary>
        /// <returns></returns>
        protected string MakeConnectionString()
        {
            return string.Format(BaseConnectionString, _databaseFilePath);
        }

        /// <summary>
        /// This checks that the file at the directory provided exists, if not create the file
        /// </summary>
        /// <exception cref="IOException">Throws if the database file cannot be found after calling 
        ///     <see cref="SqliteConnection.CreateFile"/> </exception>
        protected void CreateFile()
        {
            // For a path like "C:\Data\Items" this yields "C:\Data", which is created first so
            // that CreateFile has a folder to write into.
            string directory = Path.GetDirectoryName(_databaseFilePath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // An existing file is left as it is, so stored data survives a repeated
            // initialization.
            if (!FileExists())
            {
                SqliteConnection.CreateFile(_databaseFilePath);
            }

            // Checked again after creation so a silent failure to create the file surfaces here as
            // FileNotFoundException rather than later on open.
            if (!FileExists())
            {
                throw new FileNotFoundException(string.Format(CannotFindDatabaseMessage, _databaseFilePath));
            }
        }

        /// <summary>
        /// This will delete the file
        /// </summary>
        /// <exception cref="UnauthorizedAccessException">The caller does not have the required permission. </exception>
        /// <exception cref="ArgumentException">System.IO.File.Delete(System.String) was called and
        ///     DeletionParameters.Path is a zero-length string, contains only whitespace,
        ///     or contains one or more invalid characters. You can query for invalid characters
        ///     by using the System.IO.Path.GetInvalidPathChars() method. -or- System.IO.File.Delete(System.String)
        ///     was called, and DeletionParameters.Path is prefixed with, or contains only
        ///     a colon character (:).</exception>
        /// <exception cref="FileNotFoundException">The file to delete was not found.</exception>
        /// <exception cref="NotSupportedException">System.IO.File.Delete(System.String) param was called and 
        ///     DeletionParameters.Path is
        ///     in an invalid format. -or- System.IO.File.Delete(System.String)
        ///     was called, and DeletionParameters.Path contains a colon character (:)
        ///     that is not part of a drive label (&quot;C:\&quot;).</exception>
        /// <exception cref="PathTooLongException">System.IO.File.Delete(System.String)
        ///     was called, and the specified path, file name, or both exceed the system-defined
        ///     maximum length. For example, for file-based platforms, paths must be less
        ///     than 248 characters, and file names must be less than 260 characters.</exception>
        /// <exception cref="IOException">The file is in use. </exception>
        protected void DeleteFile()
        {
            // File.Delete does not throw when the file is already missing.
            File.Delete(_databaseFilePath);
        }

        /// <summary>
        /// This returns true if the file exists at the path provided, false if the file does not exist
        /// </summary>
        /// <returns></returns>
        protected bool FileExists()
        {
            return File.Exists(_databaseFilePath);
        }

        /// <summary>
        /// This creates a table in the database
        /// </summary>
        /// <param name="connection">The connection to open</param>
        /// <param name="queries">The queries to execute against the database</param>
        protected void Create(SqliteConnection connection, params string[] queries)
        {
            Write(connection, queries);
        }

        /// <summary>
        /// This returns the number of rows affected by each insert query
        /// </summary>
        /// <param name="connection">The connection to open</param>
        /// <param name="queries">The queries to execute against the database</param>
        protected ICollection<int> Insert(SqliteConnection connection, params string[] queries)
        {
            return Write(connection, queries);
        }

        /// <summary>
        /// This returns the number of rows affected by each update query
        /// </summary>
        /// <param name="connection">The connection to open</param>
        /// <param name="queries">The queries to execute against the database</param>
        protected ICollection<int> Update(SqliteConnection connection, params string[] queries)
        {
            return Write(connection, queries);
        }

        /// <summary>
        /// This returns the number of rows affected by each delete query
        /// </summary>
        /// <param name="connection">The connection to open</param>
        /// <param name="queries">The queries to execute against the database</param>
        protected ICollection<int> Delete(SqliteConnection connection, params string[] queries)
        {
            return Write(connection, queries);
        }

        /// <summary>
        ///  This will execute the given query and get back the first found value
        /// </summary>
        /// <param name="connection">The connection to open</param>
        /// <param name="queries">The queries to execute against the database</param>
        protected ICollection<T> SelectScalar<T>(SqliteConnection connection, params string[] queries)
        {
            // Read returns a List<T>, so this cast always succeeds.
            return (ICollection<T>) Read<T>(connection, true, queries);
        }

        /// <summary>
        /// This will execute the given queries and get back a data reader for each
        /// </summary>
        /// <param name="connection">The connection to open</param>
        /// <param name="queries">The queries to execute against the database</param>
        protected ICollection<SqliteDataReader> SelectData(SqliteConnection connection, params string[] queries)
        {
            return (ICollection<SqliteDataReader>) Read<SqliteDataReader>(connection, false, queries);
        }

        /// <summary>
        /// This is the main read method
        /// </summary>
        private ICollection<T> Read<T>(SqliteConnection connection, bool isScalar, params string[] queries)
        {
            List<T> results = new List<T>();
            using (SqliteCommand command = connection.CreateCommand())
            {
                foreach (string query in queries)
                {
                    // Queries are normalized before running; a null or whitespace query becomes an
                    // empty command text.
                    string executeQuery = DatabaseSafeString(query);

                    command.CommandText = executeQuery;
                    T result;
                    if (isScalar)
                    {
                        // The cast fails when the scalar's runtime type differs from T, for
                        // example a long count read as int, and also when T is a value type and
                        // the query returns no row.
                        result = (T) command.ExecuteScalar();
                    }
                    else
                    {
                        // Each reader is left open and handed to the caller, who must dispose it;
                        // each gets its own command, because its open reader blocks new text.
                        SqliteCommand readerCommand = connection.CreateCommand();
                        readerCommand.CommandText = executeQuery;
                        result = (T) Convert.ChangeType(readerCommand.ExecuteReader(), typeof(T));
                    }

                    results.Add(result);
                }
            }

            return results;
        }

        /// <summary>
        /// This is the main write method
        /// </summary>
        private ICollection<int> Write(SqliteConnection connection, params string[] queries)
        {
            List<int> results = new List<int>();
            // All queries of one call run in a single transaction, so they become visible together
            // at commit.
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    foreach (string query in queries)
                    {
                        string executeQuery = DatabaseSafeString(query);

                        command.CommandText = executeQuery;

                        try
                        {
                            // On success this adds one entry per query; a failed query throws,
                            // so no shorter result list is returned.
                            int count = command.ExecuteNonQuery();
                            results.Add(count);
                        }
                        catch (Exception e)
                        {
                            // A failed query is written to the console and rethrown; the remaining
                            // queries do not run and the transaction is rolled back.
                            Console.WriteLine(e.Message);
                            throw;
                        }
                    }
                }

                transaction.Commit();
            }

            return results;
        }

        private static string DatabaseSafeString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            // This collapses one pair of spaces per pass outside string literals, so four spaces
            // become two, not one; it does not escape quotes or other characters.
            text = CollapseDoubleSpacesOutsideLiterals(text);
            return text;
        }

        private static string CollapseDoubleSpacesOutsideLiterals(string text)
        {
            StringBuilder builder = new StringBuilder(text.Length);
            bool inLiteral = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'')
                {
                    inLiteral = !inLiteral;
                }
                builder.Append(c);
                if (!inLiteral && c == ' ' && i + 1 < text.Length && text[i + 1] == ' ')
                {
                    i++;
                }
            }
            return builder.ToString();
        }
    }
}
