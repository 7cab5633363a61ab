/*
 * Base for SQLite-backed stores. It fixes the database file location from a directory and an
 * abstract file name, and gives subclasses helpers that run batches of SQL text on a connection
 * they supply. Create, Insert, Update and Delete all route to one transactional writer that
 * returns a count per query. SelectScalar and SelectData route to one reader that collects a
 * scalar or an open data reader per query. Every query first passes through a cleanup that
 * collapses doubled spaces outside quoted literals.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
namespace Shared.Caching
{
    public abstract class BaseSqliteDatabase : IDisposable
    {
        private readonly string _databaseFilePath;
        private static readonly object _dbLock = new object();
        public abstract int DatabaseVersion { get; }
        public abstract string DatabaseFileName { get; }
        protected BaseSqliteDatabase(string directory)
        {
            if (string.IsNullOrWhiteSpace(directory))
            {
                throw new ArgumentException("Cannot be null, empty, or whitespace.", nameof(directory));
            }
            // DatabaseFileName is read during base construction, before any derived constructor
            // body runs, so an override must not depend on fields set there.
            _databaseFilePath = Path.Combine(directory, DatabaseFileName);
        }
        ~BaseSqliteDatabase()
        {
            Dispose();
        }
        public void Dispose()
        {
            // Tell the garbage collector not to bother with finalization
            // since we have already disposed what we need to.
            GC.SuppressFinalize(this);
        }
        protected string MakeConnectionString()
        {
            return String.Format("Data Source={0};", _databaseFilePath);
        }
        protected void CreateFile()
        {
            var directory = Path.GetDirectoryName(_databaseFilePath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            if (!FileExists())
            {
                SqliteConnection.CreateFile(_databaseFilePath);
            }
            // Checked again after creation, so a file that still does not exist stops here with
            // FileNotFoundException naming the path.
            if (!FileExists())
            {
                throw new FileNotFoundException(string.Format("Cannot find database at: {0}", _databaseFilePath));
            }
        }
        protected bool FileExists()
        {
            return File.Exists(_databaseFilePath);
        }
        protected void Create(SqliteConnection connection, bool rollbackOnError, params string[] queries)
        {
            Write(connection, rollbackOnError, queries);
        }

        // We're expecting INSERTS to happen here in this method
        protected ICollection<int> Insert(SqliteConnection connection, bool rollbackOnError, params string[] queries)
        {
            return Write(connection, rollbackOnError, queries);
        }
        protected ICollection<int> Update(SqliteConnection connection, bool rollbackOnError, params string[] queries)
        {
            return Write(connection, rollbackOnError, queries);
        }
        protected ICollection<int> Delete(SqliteConnection connection, bool rollbackOnError, params string[] queries)
        {
            return Write(connection, rollbackOnError, queries);
        }
        /// <summary>
        /// Each value is cast straight from the boxed ExecuteScalar result, so T must match that
        /// type exactly. SQLite integers come back as long, so SelectScalar&lt;int&gt; on a COUNT
        /// query throws InvalidCastException. A query with no row yields null, which only a
        /// reference or nullable T accepts.
        /// </summary>
        protected ICollection<T> SelectScalar<T>(SqliteConnection connection, params string[] queries)
        {
            return Read<T>(connection, true, queries);
        }
        /// <summary>
        /// The readers come back open and their commands are not disposed here. The caller must
        /// close each reader, and the connection has to stay open until it does.
        /// </summary>
        protected ICollection<SqliteDataReader> SelectData(SqliteConnection connection, params string[] queries)
        {
            return Read<SqliteDataReader>(connection, false, queries);
        }
        private ICollection<T> Read<T>(SqliteConnection connection, bool isScalar, params string[] queries)
        {
            var contents = new List<T>();
            using (var command = connection.CreateCommand())
            {
                // Scalar queries share a single command object; each overwrites CommandText before
                // it runs. Reader queries get their own command because their readers stay open.
                foreach (var query in queries)
                {
                    var cleanedQuery = DatabaseSafeString(query);
                    command.CommandText = cleanedQuery;

                    T values;
                    if( isScalar){
                        values = (T)(object)command.ExecuteScalar();
                    }else{
                        var readerCommand = connection.CreateCommand();
                        readerCommand.CommandText = cleanedQuery;
                        values = (T)Convert.ChangeType(readerCommand.ExecuteReader(), typeof(T));
                    }
                    contents.Add(values);
                }
            }
            return contents;
        }
        private ICollection<int> Write(SqliteConnection connection, bool rollbackOnError, params string[] queries)
        {
            // Holds the row count ExecuteNonQuery reports for each query, in query order, not row
            // ids.
            var insertRowIds = new List<int>();
            using (var transaction = connection.BeginTransaction())
            {
                using (var command = connection.CreateCommand())
                {
                    // One command bound to one transaction runs every query, so Commit happens
                    // once and only after the whole batch succeeds.
                    command.Transaction = transaction;
                    foreach (var query in queries)
                    {
                        var cleanedQuery = DatabaseSafeString(query);
                        command.CommandText = cleanedQuery;
                        try
                        {
                            // Execute a query and returns the number of rows affected.
                            var rowsAffected = command.ExecuteNonQuery();
                            insertRowIds.Add(rowsAffected);
                        }
                        catch (Exception exception)
                        {
                            Console.WriteLine(exception.Message);
                            // The exception is rethrown in every case, so Commit is skipped and
                            // none of the batch is committed; with rollbackOnError the transaction
                            // is also disposed at once.
                            if (rollbackOnError)
                            {
                                transaction.Dispose();
                            }
                            throw exception;
                        }
                    }
                }
                transaction.Commit();
            }
            return insertRowIds;
        }
        /// <summary>
        /// NOTE: This is a quick and dirty way to try to fix issues with queries that 
        /// result in a Connection unable to decode the command Text
        /// </summary>
        private static string DatabaseSafeString(string text)
        {
            // Null, empty and whitespace-only queries become empty command text.
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }
            // remove double spaces outside string literals as there appears to be something wrong with it, by looking at the 
            // .text value of the query in a monodevelop unit test, then comparing it to the value being 
            // passed to commandText
            text = CollapseDoubleSpacesOutsideLiterals(text);
            return text;
        }
        /// <summary>
        /// Walks the text once, tracking whether it is inside a single-quoted literal; outside one,
        /// each space followed by another space drops that next space. Example: "SELECT  *  FROM t
        /// WHERE n = 'a  b'" becomes "SELECT * FROM t WHERE n = 'a  b'", and three spaces become
        /// two, not one.
        /// </summary>
        private static string CollapseDoubleSpacesOutsideLiterals(string text)
        {
            var builder = new StringBuilder(text.Length);
            var inLiteral = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '\'')
                {
                    // A doubled quote used as an escape toggles twice, so the literal state stays
                    // in step.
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
        /// <summary>
        /// This base class calls none of these abstract members itself; subclasses decide when to
        /// initialize, create, drop and check tables.
        /// </summary>
        protected abstract void InitializeDatabase(string directory);
        public abstract void CreateTables(SqliteConnection connection);
        public abstract void DeleteTables(SqliteConnection connection);
        protected abstract bool TablesExist(SqliteConnection connection);
    }
}
