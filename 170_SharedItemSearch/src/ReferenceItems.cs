using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mono.Data.Sqlite;

namespace Shared.ItemSearch
{
    /// <summary>
    /// Handler of the underlying ref'_REF_ITEM table which contains data regarding
    /// items and projects that are associated to an item with multiple reference codes.
    /// This table is only used for PriceLists that are considered multi-reference-code price-lists.
    /// </summary>
    public class ReferenceItems : ItemDatabase, IReferenceItems
    {
        /// <summary>
        /// This is the table suffix that is appended to the PriceList Name to find the desired reference item database table.
        /// </summary>
        public const string RefItemTableSuffix = "_REF_ITEM";

        /// <summary>
        /// A list of catsels that the underlying table returned.
        /// </summary>
        public List<string> CurrentCatSels { get; private set; }

        /// <summary>
        /// Construct an instance using the required database files path and the name of the PriceList it represents.
        /// </summary>
        /// <param name="databaseFilePath">The Path to the database file.</param>
        /// <param name="priceListName">The name of the PriceList associated to this database.</param>
        public ReferenceItems(string databaseFilePath, string priceListName) : base(databaseFilePath)
        {
            Setup(databaseFilePath, priceListName);
        }

        /// <summary>
        /// Construct an instance using the required database files path and the name of the PriceList it represents.
        /// </summary>
        /// <param name="databaseFilePath">The Path to the database file.</param>
        /// <param name="priceListName">The name of the PriceList associated to this database.</param>
        /// <param name="connectionHandler">The Connection Handler.</param>
        public ReferenceItems(string databaseFilePath, string priceListName, IConnectionHandler connectionHandler) :
            base(databaseFilePath, connectionHandler)
        {
            Setup(databaseFilePath, priceListName);
        }

        /// <summary>
        /// Only the table name and the CatSel list are set here; the connection was already opened
        /// by the base constructor.
        /// </summary>
        private void Setup(string databaseFilePath, string priceListName)
        {
            _qualifiedTableName = GetQualifiedTableName(priceListName);
            CurrentCatSels = new List<string>();
        }

        /// <summary>
        /// Update the current CatSels for the given list of reference codes by querying the underlying database.
        /// </summary>
        /// <param name="refCodes">The list of reference codes.</param>
        public async Task UpdateItemCatSelsAsync(List<string> refCodes)
        {
            await Task.Run(() => { UpdateItemCatSels(refCodes); });
        }

        /// <summary>
        /// Update the current CatSels for the given list of reference codes by querying the underlying database.
        /// </summary>
        /// <param name="refCodes">The list of reference codes.</param>
        public void UpdateItemCatSels(List<string> refCodes)
        {
            // Cleared first, so an empty list of codes leaves no results from the previous call.
            CurrentCatSels.Clear();

            var size = refCodes.Count;

            if (size == 0) return;

            using (var readCommand = _connection.CreateCommand())
            {
                readCommand.CommandText = string.Format("SELECT catSel FROM {0} WHERE refCode IN (", _qualifiedTableName);

                // Builds one placeholder per code, e.g. three codes give "IN (?,?,?)", and the
                // last one closes the bracket outside the loop.
                for (var i = 0; i < (size - 1); i++)
                {
                    readCommand.CommandText += "?,";
                    // Null codes are sent as empty strings so each placeholder still has a value.
                    readCommand.Parameters.Add(new SqliteParameter(System.Data.DbType.String) { Value = refCodes[i] ?? string.Empty });
                }

                readCommand.CommandText += "?)";
                readCommand.Parameters.Add(new SqliteParameter(System.Data.DbType.String) { Value = refCodes[size - 1] ?? string.Empty });

                using (var reader = readCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A NULL catSel in the table would make this cast throw.
                        CurrentCatSels.Add((string) reader["catSel"]);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the Database Table required to handle item data for the associated PriceList.
        /// </summary>
        /// <param name="entries">Data for the underlying table</param>
        public void CreateRefItemTable(Dictionary<string, List<string>> entries)
        {
            // The lock is static, so writes from every instance of this type in the process are
            // serialised, whatever file they use.
            lock (_dbLock)
            {
                using (var transaction = _connection.BeginTransaction())
                {
                    using (var writeCommand = _connection.CreateCommand())
                    {
                        writeCommand.Transaction = transaction;
                        // The primary key on (catSel, refCode) makes repeated pairs collapse into
                        // one row when combined with INSERT OR REPLACE.
                        writeCommand.CommandText =
                            string.Format(
                                "CREATE TABLE IF NOT EXISTS {0} (catSel TEXT, refCode TEXT, PRIMARY KEY (catSel, refCode))",
                                _qualifiedTableName);
                        writeCommand.ExecuteNonQuery();

                        writeCommand.CommandText =
                            string.Format(
                                "CREATE INDEX IF NOT EXISTS {0}_refCode_index ON {0} (refCode)",
                                _qualifiedTableName);
                        writeCommand.ExecuteNonQuery();

                        // Values are embedded as escaped literals rather than parameters; the
                        // whole batch commits or rolls back as one transaction.
                        foreach (var kvp in entries)
                        {
                            foreach (var refCode in kvp.Value)
                            {
                                writeCommand.CommandText =
                                    string.Format(
                                        "INSERT OR REPLACE INTO {0} (catsel, refCode) VALUES ('{1}', '{2}')",
                                        _qualifiedTableName, DatabaseSafeString(kvp.Key), DatabaseSafeString(refCode));
                                writeCommand.ExecuteNonQuery();
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes the Database Table dedicated to the associated PriceLists.
        /// </summary>
        public async Task DeleteRefItemTableAsync()
        {
            await Task.Run(() => { DeleteRefItemTable(); });
        }

        /// <summary>
        /// Deletes the Database Table dedicated to the associated PriceLists.
        /// </summary>
        public void DeleteRefItemTable()
        {
            lock (_dbLock)
            {
                using (var transaction = _connection.BeginTransaction())
                {
                    using (var writeCommand = _connection.CreateCommand())
                    {
                        writeCommand.Transaction = transaction;

                        // Dropping the table also removes its index in SQLite, so the later index
                        // drop only covers the case where the index was left on its own.
                        writeCommand.CommandText =
                            string.Format(
                                "DROP TABLE IF EXISTS {0}",
                                _qualifiedTableName);
                        writeCommand.ExecuteNonQuery();

                        writeCommand.CommandText =
                            string.Format(
                                "DROP INDEX IF EXISTS {0}_refCode_index",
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
        public bool RefItemsTableExists()
        {
            var tableNames = new List<string>();

            using (var readCommand = _connection.CreateCommand())
            {
                // Compares in upper case so the check ignores the letter case the table was
                // created with.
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
            var hasReferenceTable = tableNames.Capacity > 0;

            return hasReferenceTable;
        }

        private static string GetQualifiedTableName(string plName)
        {
            // Hyphens are replaced because they are not valid in a bare SQLite identifier, e.g.
            // "UK-2020" gives "UK_2020_REF_ITEM".
            return string.Format("{0}{1}", plName, RefItemTableSuffix).Replace("-", "_");
        }

        private static readonly object _dbLock = new object();
    }
}
