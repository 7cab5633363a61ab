/*
 * Stores and queries a per-price-list SQLite table linking each catSel to related catSels, named
 * from the price list name plus _RELATED_ITEMS with hyphens turned into underscores.
 * CreateRelatedItemsTable builds and fills the table in one transaction. HasRelatedItems and
 * GetRelatedItems read it for one catSel, RelatedItemsTableExists checks for it and
 * DeleteRelatedItemsTable drops it. Create and delete share a static lock, and the Async methods
 * run the synchronous ones on the thread pool.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.ItemSearch
{
    public class RelatedItems : ItemDatabase, IRelatedItems
    {
        public RelatedItems(string databaseFilePath, string priceListName) : base(databaseFilePath)
        {
            Setup(priceListName);
        }

        public RelatedItems(string databaseFilePath, string priceListName, IConnectionHandler connectionHandler) : base(databaseFilePath, connectionHandler)
        {
            Setup(priceListName);
        }

        private void Setup(string priceListName)
        {
            _qualifiedTableName = GetQualifiedTableName(priceListName);
        }

        /// <summary>
        /// Static per class: it serialises writes across RelatedItems instances but is separate
        /// from the ReferenceItems lock. The read methods do not take it.
        /// </summary>
        private static readonly object _dbLock = new object();
        public void CreateRelatedItemsTable(Dictionary<string, string[]> entries)
        {
            lock (_dbLock)
            {
                // One transaction covers the schema and the rows. An exception before Commit
                // leaves the transaction to be disposed uncommitted, so none of the inserts are
                // kept.
                using (var trans = _connection.BeginTransaction())
                {
                    using (var cmd = _connection.CreateCommand())
                    {
                        cmd.Transaction = trans;
                        // With the (catSel, relCatSel) primary key, INSERT OR REPLACE collapses a
                        // repeated pair into one row, so {A: [B, B]} stores a single A-B row.
                        cmd.CommandText = String.Format("CREATE TABLE IF NOT EXISTS {0} (catSel TEXT, relCatSel TEXT, PRIMARY KEY (catSel, relCatSel))", _qualifiedTableName);

                        cmd.ExecuteNonQuery();

                        cmd.CommandText = String.Format("CREATE INDEX IF NOT EXISTS {0}_relatedCode_index ON {0} (catSel)", _qualifiedTableName);

                        cmd.ExecuteNonQuery();

                        foreach (var entry in entries)
                        {
                            foreach (var relatedCatSel in entry.Value)
                            {
                                // Each related catSel becomes one row keyed by the dictionary key.
                                // Both values go through DatabaseSafeString and are formatted into
                                // the statement text.
                                cmd.CommandText = String.Format("INSERT OR REPLACE INTO {0} (catsel, relCatSel) VALUES ('{1}', '{2}')", _qualifiedTableName, DatabaseSafeString(entry.Key), DatabaseSafeString(relatedCatSel));

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    trans.Commit();
                }
            }
        }

        public async Task<bool> HasRelatedItemsAsync(string catSel)
        {
            return await Task.Run(() => HasRelatedItems(catSel));
        }

        public bool HasRelatedItems(string catSel)
        {
            var contains = false;

            // Null or empty input returns false without touching the database.
            if (string.IsNullOrEmpty(catSel))
                return contains;

            using (var cmd = _connection.CreateCommand())
            {
                // EXISTS yields 0 or 1, which Convert.ToBoolean turns into false or true. catsel
                // matches the catSel column because SQLite column names ignore case.
                cmd.CommandText = String.Format("SELECT EXISTS(SELECT 1 FROM {0} WHERE catsel = ?)", _qualifiedTableName);

                cmd.Parameters.Add(new SqliteParameter()
                {
                    DbType = System.Data.DbType.String,
                    Value = catSel
                });


                if (Convert.ToBoolean(cmd.ExecuteScalar()))
                {
                    contains = true;
                }
            }
            return contains;
        }

        public async Task<List<String>> GetRelatedItemsAsync(string catSel)
        {
            return await Task.Run(() => GetRelatedItems(catSel));
        }

        public List<String> GetRelatedItems(string catSel)
        {
            var items = new List<String>();

            // Null or empty input gives an empty list without running a query.
            if (string.IsNullOrEmpty(catSel))
                return items;

            using (var cmd = _connection.CreateCommand())
            {
                cmd.CommandText = String.Format("SELECT relCatSel FROM {0} WHERE catsel = ?", _qualifiedTableName);

                cmd.Parameters.Add(new SqliteParameter()
                {
                    DbType = System.Data.DbType.String,
                    Value = catSel
                });

                // Rows come back in whatever order SQLite returns them, since no ORDER BY is
                // applied.
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        items.Add((string)reader["relCatSel"]);
                }
            }

            return items;
        }

        public async Task DeleteRelatedItemsTableAsync()
        {
            await Task.Run(() => DeleteRelatedItemsTable());
        }

        public void DeleteRelatedItemsTable()
        {
            lock (_dbLock)
            {
                using (var trans = _connection.BeginTransaction())
                {
                    using (var cmd = _connection.CreateCommand())
                    {
                        cmd.Transaction = trans;

                        cmd.CommandText = String.Format("DROP TABLE IF EXISTS {0}", _qualifiedTableName);

                        cmd.ExecuteNonQuery();

                        // SQLite drops a table's indexes along with the table, so IF EXISTS keeps
                        // this second drop from failing.
                        cmd.CommandText = String.Format("DROP INDEX IF EXISTS {0}_relatedCode_index", _qualifiedTableName);
                        cmd.ExecuteNonQuery();
                    }

                    trans.Commit();
                }
            }
        }

        public bool RelatedItemsTableExists()
        {
            var names = new List<string>();

            using (var anotherCmd = _connection.CreateCommand())
            {
                // Case-insensitive name match, with both sides upper-cased.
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

            // True only when a row was read, because a new List has capacity zero until its first
            // Add.
            return (names.Capacity > 0);
        }

        public const string RelatedItemsTableSuffix = "_RELATED_ITEMS";

        private static string GetQualifiedTableName(String plName)
        {
            // For example, 'abc-def' gives 'abc_def_RELATED_ITEMS'.
            return String.Format("{0}{1}", plName, RelatedItemsTableSuffix).Replace("-", "_");
        }

    }
}
