/*
 * Stores and queries a per-price-list SQLite table of (catSel, refCode) pairs, named from the
 * price list name plus _REF_ITEM with hyphens turned into underscores. CreateRefItemTable builds
 * and fills the table in one transaction, and RefItemsTableExists checks for it. UpdateItemCatSels
 * reads the catSels for a set of reference codes into CurrentCatSels, and DeleteRefItemTable drops
 * the table. Create and delete share one static lock, and the Async methods run their synchronous
 * versions on the thread pool.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.ItemSearch
{
    public class ReferenceItems : ItemDatabase, IReferenceItems
    {
        /// <summary>
        /// Holds the result of the last UpdateItemCatSels call and is cleared at the start of each
        /// call.
        /// </summary>
        public List<string> CurrentCatSels { get; private set; }
        public const string RefItemTableSuffix = "_REF_ITEM";

        public ReferenceItems(string databaseFilePath, string priceListName) : base(databaseFilePath)
        {
            Setup(databaseFilePath, priceListName);
        }

        public ReferenceItems(string databaseFilePath, string priceListName, IConnectionHandler connectionHandler) : base(databaseFilePath, connectionHandler)
        {
            Setup(databaseFilePath, priceListName);
        }

        private void Setup(string databaseFilePath, string priceListName)
        {
            _qualifiedTableName = GetQualifiedTableName(priceListName);
            CurrentCatSels = new List<string>();
        }

        public async Task UpdateItemCatSelsAsync(List<string> refCodes)
        {
            await Task.Run(() => UpdateItemCatSels(refCodes));
        }

        public void UpdateItemCatSels(List<string> refCodes)
        {
            CurrentCatSels.Clear();

            var len = refCodes.Count;

            //If zero, then looking for reference codes that don't exist so exit
            if (len == 0)
                return;

            // Builds one positional parameter per code. For three codes the loop adds two '?,' and
            // the last '?)' follows, giving 'IN (?,?,?)'; null codes are bound as empty strings.
            using (var cmd = _connection.CreateCommand())
            {
                cmd.CommandText = String.Format("SELECT catSel FROM {0} WHERE refCode IN (", _qualifiedTableName);

                for (var i = 0; i < len - 1; i++)
                {
                    cmd.CommandText += "?,";
                    cmd.Parameters.Add(new SqliteParameter()
                    {
                        DbType = System.Data.DbType.String,
                        Value = refCodes[i] ?? String.Empty
                    });
                }

                cmd.CommandText += "?)";
                cmd.Parameters.Add(new SqliteParameter()
                {
                    DbType = System.Data.DbType.String,
                    Value = refCodes[len - 1] ?? String.Empty
                });

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        CurrentCatSels.Add((String)reader["catSel"]);
                }
            }

        }

        /// <summary>
        /// Static, so it serialises table creation and deletion across all ReferenceItems
        /// instances; reads do not take it.
        /// </summary>
        private static readonly object _dbLock = new object();
        public void CreateRefItemTable(Dictionary<string, List<string>> entries)
        {
            lock (_dbLock)
            {
                // All statements run in one transaction that is committed at the end. If any
                // statement throws, the transaction is disposed without Commit and none of the
                // inserts are kept.
                using (var trans = _connection.BeginTransaction())
                {
                    using (var cmd = _connection.CreateCommand())
                    {
                        cmd.Transaction = trans;
                        // With the composite primary key and INSERT OR REPLACE below, a repeated
                        // catSel/refCode pair ends up as a single row.
                        cmd.CommandText = String.Format("CREATE TABLE IF NOT EXISTS {0} (catSel TEXT, refCode TEXT, PRIMARY KEY (catSel, refCode))", _qualifiedTableName);

                        cmd.ExecuteNonQuery();

                        // Index on refCode, the column that UpdateItemCatSels filters on.
                        cmd.CommandText = String.Format("CREATE INDEX IF NOT EXISTS {0}_refCode_index ON {0} (refCode)", _qualifiedTableName);

                        cmd.ExecuteNonQuery();

                        foreach (var entry in entries)
                        {
                            foreach (var refCode in entry.Value)
                            {
                                // Values are formatted into the text after DatabaseSafeString
                                // doubles their quotes. SQLite column names ignore case, so catsel
                                // matches catSel.
                                cmd.CommandText = String.Format("INSERT OR REPLACE INTO {0} (catsel, refCode) VALUES ('{1}', '{2}')", _qualifiedTableName, DatabaseSafeString(entry.Key), DatabaseSafeString( refCode));

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    trans.Commit();
                }
            }

        }

        public async Task DeleteRefItemTableAsync()
        {
            await Task.Run(() => DeleteRefItemTable());
        }

        public void DeleteRefItemTable()
        {
            lock (_dbLock)
            {
                using (var trans = _connection.BeginTransaction())
                {
                    using (var cmd = _connection.CreateCommand())
                    {
                        cmd.Transaction = trans;

                        cmd.CommandText = string.Format("DROP TABLE IF EXISTS {0}", _qualifiedTableName);

                        cmd.ExecuteNonQuery();

                        // SQLite drops a table's indexes along with the table, so the index is
                        // already gone here and IF EXISTS lets this second drop succeed.
                        cmd.CommandText = string.Format("DROP INDEX IF EXISTS {0}_refCode_index", _qualifiedTableName);
                        cmd.ExecuteNonQuery();
                    }

                    trans.Commit();
                }
            }
        }

        public bool RefItemsTableExists()
        {
            var names = new List<string>();

            using (var anotherCmd = _connection.CreateCommand())
            {
                // Matches the table name case-insensitively by upper-casing both sides.
                anotherCmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' ";

                anotherCmd.CommandText += " AND upper (name) = ? ";

                anotherCmd.Parameters.Add(new SqliteParameter()
                {
                    DbType = System.Data.DbType.String,
                    Value = _qualifiedTableName.ToUpper()
                });

                using (var reader = anotherCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(reader.GetString(0));
                    }
                }
            }

            // A new List starts with capacity zero and only grows when an item is added, so this
            // is true exactly when a matching row was read.
            return (names.Capacity > 0);
        }

        private static string GetQualifiedTableName(String plName)
        {
            // For example, 'abc-def' gives 'abc_def_REF_ITEM'.
            return String.Format("{0}{1}", plName, RefItemTableSuffix).Replace("-", "_");
        }

    }
}
