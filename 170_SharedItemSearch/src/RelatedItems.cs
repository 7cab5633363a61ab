using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mono.Data.Sqlite;

namespace Shared.ItemSearch
{
    /// <summary>
    /// Handler of the underlying ref'_RELATED_ITEMS table which contains data regarding
    /// relation of items to each other. This data is considered supplementary not requirement.
    /// </summary>
    public class RelatedItems : ItemDatabase, IRelatedItems
    {
        /// <summary>
        /// This is the table suffix that is appended to the PriceList Name to find the desired related item database table.
        /// </summary>
        public const string RelatedItemsTableSuffix = "_RELATED_ITEMS";

        /// <summary>
        /// Construct an instance using the required database files path and the name of the PriceList it represents.
        /// </summary>
        /// <param name="databaseFilePath">The Path to the database file.</param>
        /// <param name="priceListName">The name of the PriceList associated to this database.</param>
        public RelatedItems(string databaseFilePath, string priceListName) : base(databaseFilePath)
        {
            Setup(priceListName);
        }

        /// <summary>
        /// Construct an instance using the required database files path and the name of the PriceList it represents.
        /// </summary>
        /// <param name="databaseFilePath">The Path to the database file.</param>
        /// <param name="priceListName">The name of the PriceList associated to this database.</param>
        /// <param name="connectionHandler">The Connection Handler.</param>
        public RelatedItems(string databaseFilePath, string priceListName, IConnectionHandler connectionHandler) :
            base(databaseFilePath, connectionHandler)
        {
            Setup(priceListName);
        }

        /// <summary>
        /// Only the table name is derived here; the connection was already opened by the base
        /// constructor.
        /// </summary>
        private void Setup(string priceListName)
        {
            _qualifiedTableName = GetQualifiedTableName(priceListName);
        }

        /// <summary>
        /// Creates the Database Table required to handle item data for the associated PriceList.
        /// </summary>
        /// <param name="entries">Data for the underlying table</param>
        public void CreateRelatedItemsTable(Dictionary<string, string[]> entries)
        {
            // A static lock shared by all instances of this type, separate from the one in
            // ReferenceItems.
            lock (_dbLock)
            {
                using (var transaction = _connection.BeginTransaction())
                {
                    using (var writeCommand = _connection.CreateCommand())
                    {
                        writeCommand.Transaction = transaction;
                        // The (catSel, relCatSel) primary key means repeated pairs overwrite
                        // rather than duplicate.
                        writeCommand.CommandText =
                            string.Format(
                                "CREATE TABLE IF NOT EXISTS {0} (catSel TEXT, relCatSel TEXT, PRIMARY KEY (catSel, relCatSel))",
                                _qualifiedTableName);
                        writeCommand.ExecuteNonQuery();

                        // The index is on catSel, which is the column both lookups filter on.
                        writeCommand.CommandText =
                            string.Format(
                                "CREATE INDEX IF NOT EXISTS {0}_relatedCode_index ON {0} (catSel)",
                                _qualifiedTableName);
                        writeCommand.ExecuteNonQuery();

                        // Each key maps to many related items, giving one row per pair; values are
                        // escaped literals, not parameters.
                        foreach (var kvp in entries)
                        {
                            foreach (var relCatSel in kvp.Value)
                            {
                                writeCommand.CommandText =
                                    string.Format(
                                        "INSERT OR REPLACE INTO {0} (catsel, relCatSel) VALUES ('{1}', '{2}')",
                                        _qualifiedTableName, DatabaseSafeString(kvp.Key),
                                        DatabaseSafeString(relCatSel));
                                writeCommand.ExecuteNonQuery();
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Flags whether or not a given item has any related items.
        /// </summary>
        /// <param name="catSel">The item to query.</param>
        /// <returns>True if and only if a given item has any related items.</returns>
        public async Task<bool> HasRelatedItemsAsync(string catSel)
        {
            return await Task.Run(() => { return HasRelatedItems(catSel); });
        }

        /// <summary>
        /// Flags whether or not a given item has any related items.
        /// </summary>
        /// <param name="catSel">The item to query.</param>
        /// <returns>True if and only if a given item has any related items.</returns>
        public bool HasRelatedItems(string catSel)
        {
            var hasRelated = false;

            // Null or empty input returns false without touching the database, so a missing table
            // is not detected here.
            if (string.IsNullOrEmpty(catSel) == true) return hasRelated;

            using (var readCommand = _connection.CreateCommand())
            {
                // EXISTS stops at the first match, so this stays cheap even when an item has many
                // relations.
                readCommand.CommandText = string.Format("SELECT EXISTS(SELECT 1 FROM {0} WHERE catsel = ?)",
                    _qualifiedTableName);

                readCommand.Parameters.Add(new SqliteParameter(System.Data.DbType.String) { Value = catSel });

                // SQLite returns EXISTS as an integer 0 or 1, which Convert maps to a boolean.
                var exists = Convert.ToBoolean(readCommand.ExecuteScalar());

                if (exists)
                {
                    hasRelated = true;
                }
            }

            return hasRelated;
        }

        /// <summary>
        /// Retrieves a list of related items.
        /// </summary>
        /// <param name="catSel">The item in which we are querying.</param>
        /// <returns>A list of related item IDs</returns>
        public async Task<List<string>> GetRelatedItemsAsync(string catSel)
        {
            return await Task.Run(() => { return GetRelatedItems(catSel); });
        }

        /// <summary>
        /// Retrieves a list of related items.
        /// </summary>
        /// <param name="catSel">The item in which we are querying.</param>
        /// <returns>A list of related item IDs</returns>
        public List<string> GetRelatedItems(string catSel)
        {
            var list = new List<string>();

            // Null or empty input gives an empty list without a query.
            if (string.IsNullOrEmpty(catSel) == true) return list;

            using (var readCommand = _connection.CreateCommand())
            {
                readCommand.CommandText = string.Format("SELECT relCatSel FROM {0} WHERE catsel = ?",
                    _qualifiedTableName);

                readCommand.Parameters.Add(new SqliteParameter(System.Data.DbType.String) { Value = catSel });

                using (var reader = readCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A NULL relCatSel stored in the table would make this cast throw.
                        list.Add((string) reader["relCatSel"]);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Deletes the Database Table dedicated to the associated PriceLists.
        /// </summary>
        public async Task DeleteRelatedItemsTableAsync()
        {
            await Task.Run(() => { DeleteRelatedItemsTable(); });
        }

        /// <summary>
        /// Deletes the Database Table dedicated to the associated PriceLists.
        /// </summary>
        public void DeleteRelatedItemsTable()
        {
            lock (_dbLock)
            {
                using (var transaction = _connection.BeginTransaction())
                {
                    using (var writeCommand = _connection.CreateCommand())
                    {
                        writeCommand.Transaction = transaction;

                        // Dropping the table drops its index with it, so the second statement only
                        // clears an index left by itself.
                        writeCommand.CommandText =
                            string.Format(
                                "DROP TABLE IF EXISTS {0}",
                                _qualifiedTableName);
                        writeCommand.ExecuteNonQuery();

                        writeCommand.CommandText =
                            string.Format(
                                "DROP INDEX IF EXISTS {0}_relatedCode_index",
                                _qualifiedTableName);
                        writeCommand.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Flags whether the current underlying table, derived from associated PriceList, exists.
        /// </summary>
        /// <returns>True when exists, false otherwise.</returns>
        public bool RelatedItemsTableExists()
        {
            var tableNames = new List<string>();

            using (var readCommand = _connection.CreateCommand())
            {
                // Upper-case comparison makes the check independent of the case used when the
                // table was made.
                readCommand.CommandText = "SELECT name FROM sqlite_master WHERE type='table' ";
                readCommand.CommandText += " AND upper (name) = ? ";

                readCommand.Parameters.Add(new SqliteParameter(System.Data.DbType.String)
                {
                    Value = _qualifiedTableName.ToUpper()
                });

                using (var reader = readCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tableNames.Add(reader.GetString(0));
                    }
                }
            }

            // Reports existence from the list's capacity rather than its count.
            var hasRelatedTable = tableNames.Capacity > 0;

            return hasRelatedTable;
        }

        private static string GetQualifiedTableName(string plName)
        {
            // Hyphens become underscores so the name can be used unquoted in SQL, e.g. "UK-2020"
            // gives "UK_2020_RELATED_ITEMS".
            return string.Format("{0}{1}", plName, RelatedItemsTableSuffix).Replace("-", "_");
        }

        private static readonly object _dbLock = new object();
    }
}
