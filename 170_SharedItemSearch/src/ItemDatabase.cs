using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Shared.ItemSearch
{
    /// <summary>
    /// Base Type for all Database Types that use SQLite.
    /// Also implements the IDisposable interface to ensure the data connection would be disposed of.
    /// </summary>
    public class ItemDatabase : IDisposable
    {
        /// <summary>
        /// Opened by the constructor and closed only on dispose, so every query in a derived type
        /// assumes it stays open.
        /// </summary>
        protected SqliteConnection _connection;

        /// <summary>
        /// Set by each derived type from the price-list name; it is placed straight into SQL text,
        /// so it is not parameterised.
        /// </summary>
        protected string _qualifiedTableName;

        public string QualifiedTableName
        {
            get { return _qualifiedTableName; }
        }

        /// <summary>
        /// Creates an instance of the its current type, deriving type and must point to a SQLite Database File.
        /// The type implies the underlying table in this database file that the derived type depend on.
        /// </summary>
        /// <param name="databaseFilePath">The path to the SQLite Database File.</param>
        public ItemDatabase(string databaseFilePath)
        {
            Setup(databaseFilePath, new StandardConnectionHandler());
        }

        /// <summary>
        /// Creates an instance of the its current type, deriving type and must point to a SQLite Database File.
        /// The type implies the underlying table in this database file that the derived type depend on.
        /// </summary>
        /// <param name="databaseFilePath">The path to the SQLite Database File.</param>
        /// <param name="connectionHandler">The Connection Handler.</param>
        public ItemDatabase(string databaseFilePath, IConnectionHandler connectionHandler)
        {
            Setup(databaseFilePath, connectionHandler);
        }

        private void Setup(string databaseFilePath, IConnectionHandler connectionHandler)
        {
            // The handler decides the connection string; it is only opened here if it comes back
            // closed, so a handler may return one already open.
            _connection = connectionHandler.CreateConnection(databaseFilePath);
            // open the connection
            if (_connection.State == System.Data.ConnectionState.Closed)
            {
                _connection.Open();
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null becomes an empty string.
        /// </summary>
        protected static string DatabaseSafeString(string text)
        {
            if (text == null) return string.Empty;
            // escape any problem chars
            text = text.Replace("'", "''");
            return text;
        }

        /// <summary>
        /// IDisposable implementation to ensure Connection to ItemSearch Database is closed when disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ItemDatabase()
        {
            Dispose(false);
        }

        /// <summary>
        /// The connection is closed on both paths, including from the finalizer, and is not set to
        /// null afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
            }
        }
    }
}
