// Written for the build: the Windows client's local tables (namespace Ixrerio.Db.Windows.Tables) stand in no part of
// the tree; their callers (050's report repositories) open them with no arguments and read/write one value by key.
// Here they are key/value tables in one SQLite file in the data folder, opened with Mono's provider (as Shared.Caching).
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace Ixrerio.Db.Windows.Tables
{
    /// <summary>
    /// Each subclass names one table and its two text columns, and all the subclasses share the one
    /// database file.
    /// </summary>
    public abstract class WindowsKeyValueTable
    {
        /// <summary>
        /// The lock is static, so only one operation at a time, across every table and instance in
        /// the process, touches the file.
        /// </summary>
        private static readonly object _dbLock = new object();
        private readonly string _table, _keyColumn, _valueColumn;

        protected WindowsKeyValueTable(string table, string keyColumn, string valueColumn)
        {
            _table = table;
            _keyColumn = keyColumn;
            _valueColumn = valueColumn;
        }

        public static string DatabasePath
        {
            // When GetDataPath gives null, the path is just "Windows.db", which resolves against
            // the current directory.
            get { return Path.Combine(Core.Data.Paths.GetDataPath() ?? "", "Windows.db"); }
        }

        /// <summary>
        /// Each call opens a new connection and creates the table if it is missing, so the first
        /// read of a fresh file returns false instead of failing. The caller disposes the
        /// connection.
        /// </summary>
        private SqliteConnection Open()
        {
            var connection = new SqliteConnection("Data Source=" + DatabasePath);
            connection.Open();
            using (var create = connection.CreateCommand())
            {
                // The table and column names are built into the text from constructor arguments;
                // only the key and the value go in as parameters.
                create.CommandText = $"CREATE TABLE IF NOT EXISTS {_table} ({_keyColumn} TEXT PRIMARY KEY, {_valueColumn} TEXT)";
                create.ExecuteNonQuery();
            }
            return connection;
        }

        protected bool TryGetValue(string key, out string value)
        {
            lock (_dbLock)
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = $"SELECT {_valueColumn} FROM {_table} WHERE {_keyColumn} = @key";
                command.Parameters.AddWithValue("@key", key);
                // ExecuteScalar gives null when no row matches, and a stored NULL value reads the
                // same way, so either case returns false.
                value = command.ExecuteScalar() as string;
                return value != null;
            }
        }

        protected bool Remove(string key)
        {
            lock (_dbLock)
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = $"DELETE FROM {_table} WHERE {_keyColumn} = @key";
                command.Parameters.AddWithValue("@key", key);
                // Returns false when the key was absent, because no row was deleted.
                return command.ExecuteNonQuery() == 1;
            }
        }

        public bool AddOrUpdate(string key, string value)
        {
            lock (_dbLock)
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                // A row with the same key is replaced. SQLite does not count the row removed by
                // REPLACE, so both a new key and a replaced one report 1.
                command.CommandText = $"INSERT OR REPLACE INTO {_table} ({_keyColumn}, {_valueColumn}) VALUES (@key, @value)";
                command.Parameters.AddWithValue("@key", key);
                command.Parameters.AddWithValue("@value", value);
                return command.ExecuteNonQuery() == 1;
            }
        }
    }
}
