/*
 * Defines the SQLite schema for super items and builds the SQL text that creates, fills and drops
 * it. Eight tables form a tree. super_item is the root, and attribute and item hang off it.
 * attribute_value hangs off attribute. Each of super_item, attribute and attribute_value has a
 * table of per-culture strings, and item_attribute_value_map ties an item to an attribute and one
 * of its values. Insert methods write every value, integers included, as a quoted literal, and
 * pass each string through ToSafeParameter first. Every child table points at its parent through a
 * cascading foreign key, except the map's links to attribute and attribute_value.
 */
namespace Shared.ItemSearch.SuperItems.Database
{
    public static class SuperItemsContract
    {
        /// <summary>
        /// Counts the tables in the database file. It leaves out android_metadata, which Android
        /// adds to hold the locale, and sqlite_sequence, which SQLite keeps for AUTOINCREMENT
        /// counters. A result of 0 means no other table exists.
        /// </summary>
        public const string SELECT_COUNT_TABLES =
            "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name != 'android_metadata' " +
            "AND name != 'sqlite_sequence'";

        /// <summary>
        /// Prepares a string for use inside a single-quoted SQL literal by doubling each single
        /// quote, which is how SQLite escapes a quote there; for example, it's becomes it''s. Being
        /// private, it is reachable only from this class and its nested table classes.
        /// </summary>
        private static string ToSafeParameter(this string parameter)
        {
            // Null, empty and whitespace-only input such as "  " all become an empty string. A NOT
            // NULL text column therefore receives '' instead of rejecting the row.
            if (string.IsNullOrWhiteSpace(parameter))
                return string.Empty;
            parameter = parameter.Replace("'", "''");
            return parameter;
        }


        /// <summary>
        /// Root table: one row per super item, keyed by its text id, with an integer rank.
        /// </summary>
        public static class SuperItemTable
        {
            public const string TABLE_NAME = "super_item";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_RANK = "rank";

            /// <summary>
            /// IF NOT EXISTS lets this run against a database that already has the table without an
            /// error. The existing table is left as it is, even if its columns differ.
            /// </summary>
            public static readonly string CREATE_SUPER_ITEM_TABLE = "CREATE TABLE IF NOT EXISTS " +
                                                                $"[{TABLE_NAME}] (" +
                                                                    $"[{COLUMN_ID}] TEXT PRIMARY KEY, " +
                                                                    $"[{COLUMN_RANK}] INTEGER NOT NULL" +
                                                                " );";

            /// <summary>
            /// The id is escaped, and the rank is written as a quoted string such as '3', which
            /// SQLite stores as the integer 3 because the column has INTEGER affinity. A null or
            /// blank id becomes '', so a second such row collides with the first on the primary
            /// key.
            /// </summary>
            public static string Insert(string id, int rank)
            {
                return $"INSERT INTO [{TABLE_NAME}] ([{COLUMN_ID}], [{COLUMN_RANK}]) " +
                       $"VALUES ('{id.ToSafeParameter()}', '{rank}')";
            }

            /// <summary>
            /// IF EXISTS turns dropping a table that is absent into a no-op instead of an error.
            /// </summary>
            public static readonly string DROP_TABLE = $"DROP TABLE IF EXISTS [{TABLE_NAME}]";
        }

        /// <summary>
        /// Per-culture name and description of a super item. The schema puts no uniqueness rule on
        /// the pair of super item and culture, so two rows for the same pair are both stored.
        /// </summary>
        public static class SuperItemTranslatedPropertiesTable
        {
            public const string TABLE_NAME = "super_item_translated_properties";

            public const string COLUMN_ID = "_id";
            public const string COLUMN_SUPER_ITEM_ID = "super_item_id";
            public const string COLUMN_CULTURE_CODE = "culture_code";
            public const string COLUMN_NAME = "name";
            public const string COLUMN_DESCRIPTION = "description";

            /// <summary>
            /// _id is INTEGER PRIMARY KEY, so in SQLite it aliases the rowid and is filled in
            /// automatically when an insert omits it, as Insert below does. Deleting a super_item
            /// row removes its translations through ON DELETE CASCADE, which SQLite applies only
            /// while foreign key enforcement is on for the connection.
            /// </summary>
            public static readonly string CREATE_SUPER_ITEM_TRANSLATED_PROPERTIES_TABLE = "CREATE TABLE IF NOT EXISTS " +
                                                                                       $"[{TABLE_NAME}] (" +
                                                                                            $"[{COLUMN_ID}] INTEGER PRIMARY KEY, " +
                                                                                            $"[{COLUMN_SUPER_ITEM_ID}] TEXT NOT NULL, " +
                                                                                            $"[{COLUMN_CULTURE_CODE}] TEXT NOT NULL, " +
                                                                                            $"[{COLUMN_NAME}] TEXT NOT NULL, " +
                                                                                            $"[{COLUMN_DESCRIPTION}] TEXT NOT NULL, " +
                                                                                            $"CONSTRAINT super_item_translated_properties_super_item_FK " +
                                                                                                $"FOREIGN KEY ([{COLUMN_SUPER_ITEM_ID}]) " +
                                                                                                    $"REFERENCES [{SuperItemTable.TABLE_NAME}]([{SuperItemTable.COLUMN_ID}]) " +
                                                                                                $"ON DELETE CASCADE " +
                                                                            ");";

            /// <summary>
            /// Leaves out _id, so SQLite assigns the rowid, normally one above the current largest.
            /// All four strings are escaped, and a null name or description is stored as ''.
            /// </summary>
            public static string Insert(string superItemId, string cultureCode, string name, string description)
            {
                return $"INSERT INTO [{TABLE_NAME}] ([{COLUMN_SUPER_ITEM_ID}], [{COLUMN_CULTURE_CODE}], [{COLUMN_NAME}], [{COLUMN_DESCRIPTION}]) " + 
                       $"VALUES ('{superItemId.ToSafeParameter()}', '{cultureCode.ToSafeParameter()}', '{name.ToSafeParameter()}', '{description.ToSafeParameter()}')";
            }

            public static readonly string DROP_TABLE = $"DROP TABLE IF EXISTS [{TABLE_NAME}]";
        }

        /// <summary>
        /// Attributes of a super item, each with its own text id and a rank. They are removed with
        /// their super item through the cascade.
        /// </summary>
        public static class AttributeTable
        {
            public const string TABLE_NAME = "attribute";

            public const string COLUMN_ID = "_id";
            public const string COLUMN_SUPER_ITEM_ID = "super_item_id";
            public const string COLUMN_RANK = "rank";

            /// <summary>
            /// With enforcement on, an attribute row can be inserted only after its super_item row
            /// exists. Inserts therefore have to go parent first.
            /// </summary>
            public static readonly string CREATE_ATTRIBUTE_TABLE = "CREATE TABLE IF NOT EXISTS " +
                                                                   $"[{TABLE_NAME}] (" +
                                                                       $"[{COLUMN_ID}] TEXT PRIMARY KEY," +
                                                                       $"[{COLUMN_SUPER_ITEM_ID}] TEXT NOT NULL," +
                                                                       $"[{COLUMN_RANK}] INTEGER NOT NULL," +
                                                                       $"CONSTRAINT attribute_super_item_FK " +
                                                                           $"FOREIGN KEY([{COLUMN_SUPER_ITEM_ID}]) " +
                                                                               $"REFERENCES [{SuperItemTable.TABLE_NAME}]([{SuperItemTable.COLUMN_ID}]) " +
                                                                           $"ON DELETE CASCADE " +
                                                                       $");";

            /// <summary>
            /// Follows the super item insert: the text ids are escaped, and the rank is quoted and
            /// then converted by the column's INTEGER affinity.
            /// </summary>
            public static string Insert(string id, string superItemId, int rank)
            {
                return $"INSERT INTO [{TABLE_NAME}] ([{COLUMN_ID}], [{COLUMN_SUPER_ITEM_ID}], [{COLUMN_RANK}]) " +
                       $"VALUES ('{id.ToSafeParameter()}', '{superItemId.ToSafeParameter()}', '{rank}')";
            }

            public static readonly string DROP_TABLE = $"DROP TABLE IF EXISTS [{TABLE_NAME}]";
        }

        /// <summary>
        /// Per-culture display name of an attribute, linked by attribute_id. It is deleted when its
        /// attribute is deleted.
        /// </summary>
        public static class AttributeTranslatedPropertiesTable
        {
            public const string TABLE_NAME = "attribute_translated_properties";

            public const string COLUMN_ID = "_id";
            public const string COLUMN_ATTRIBUTE_ID = "attribute_id";
            public const string COLUMN_CULTURE_CODE = "culture_code";
            public const string COLUMN_NAME = "name";

            public static readonly string CREATE_ATTRIBUTE_TRANSLATED_PROPERTIES_TABLE = "CREATE TABLE IF NOT EXISTS " +
                                                                                     $"[{TABLE_NAME}] (" +
                                                                                          $"[{COLUMN_ID}] INTEGER PRIMARY KEY," +
                                                                                          $"[{COLUMN_ATTRIBUTE_ID}] TEXT NOT NULL," +
                                                                                          $"[{COLUMN_CULTURE_CODE}] TEXT NOT NULL," +
                                                                                          $"[{COLUMN_NAME}] TEXT NOT NULL," +
                                                                                          $"CONSTRAINT attribute_translated_properties_attribute_FK " +
                                                                                              $"FOREIGN KEY ([{COLUMN_ATTRIBUTE_ID}]) " +
                                                                                                  $"REFERENCES [{AttributeTable.TABLE_NAME}]([{AttributeTable.COLUMN_ID}]) " +
                                                                                              $"ON DELETE CASCADE " +
                                                                      $");";

            /// <summary>
            /// _id is left out so the rowid alias is generated. The three strings are escaped, and
            /// a blank name is stored as ''.
            /// </summary>
            public static string Insert(string attributeId, string cultureCode, string name)
            {
                return $"INSERT INTO [{TABLE_NAME}] ([{COLUMN_ATTRIBUTE_ID}], [{COLUMN_CULTURE_CODE}], [{COLUMN_NAME}])" +
                       $"VALUES ('{attributeId.ToSafeParameter()}', '{cultureCode.ToSafeParameter()}', '{name.ToSafeParameter()}')";
            }

            public static readonly string DROP_TABLE = $"DROP TABLE IF EXISTS [{TABLE_NAME}]";
        }

        /// <summary>
        /// Possible values of an attribute. Each row carries a rank and a sort number in separate
        /// integer columns.
        /// </summary>
        public static class AttributeValueTable
        {
            public const string TABLE_NAME = "attribute_value";

            public const string COLUMN_ID = "_id";
            public const string COLUMN_ATTRIBUTE_ID = "attribute_id";
            public const string COLUMN_RANK = "rank";
            public const string COLUMN_SORT = "sort";

            /// <summary>
            /// Deleting a super item cascades two levels here: the super item takes its attributes
            /// with it, and each attribute takes its values, as long as enforcement is on.
            /// </summary>
            public static readonly string CREATE_ATTRIBUTE_VALUE_TABLE = "CREATE TABLE IF NOT EXISTS " +
                                                                         $"[{TABLE_NAME}] (" +
                                                                            $"[{COLUMN_ID}] TEXT PRIMARY KEY," +
                                                                            $"[{COLUMN_ATTRIBUTE_ID}] TEXT NOT NULL," +
                                                                            $"[{COLUMN_RANK}] INTEGER NOT NULL," +
                                                                            $"[{COLUMN_SORT}] INTEGER NOT NULL," +
                                                                            $"CONSTRAINT attribute_value_attribute_FK " +
                                                                                $"FOREIGN KEY({COLUMN_ATTRIBUTE_ID}) " +
                                                                                    $"REFERENCES [{AttributeTable.TABLE_NAME}]([{AttributeTable.COLUMN_ID}]) " +
                                                                                $"ON DELETE CASCADE " +
                                                                        $");";

            /// <summary>
            /// Both rank and sort are quoted and stored as integers by affinity. For example,
            /// Insert("v1", "a1", 2, 5) ends in VALUES ('v1', 'a1', '2', '5').
            /// </summary>
            public static string Insert(string id, string attributeId, int rank, int sort)
            {
                return $"INSERT INTO [{TABLE_NAME}] ([{COLUMN_ID}], [{COLUMN_ATTRIBUTE_ID}], [{COLUMN_RANK}], [{COLUMN_SORT}])" +
                       $"VALUES ('{id.ToSafeParameter()}', '{attributeId.ToSafeParameter()}', '{rank}', '{sort}')";
            }

            public static readonly string DROP_TABLE = $"DROP TABLE IF EXISTS [{TABLE_NAME}]";
        }

        /// <summary>
        /// Per-culture text of an attribute value, kept in the value column.
        /// </summary>
        public static class AttributeValueTranslatedPropertiesTable
        {
            public const string TABLE_NAME = "attribute_value_translated_properties";

            public const string COLUMN_ID = "_id";
            public const string COLUMN_ATTRIBUTE_VALUE_ID = "attribute_value_id";
            public const string COLUMN_CULTURE_CODE = "culture_code";
            public const string COLUMN_VALUE = "value";

            /// <summary>
            /// Third level of the cascade: a value's translations are deleted when the value is
            /// deleted.
            /// </summary>
            public static readonly string CREATE_ATTRIBUTE_VALUE_TRANSLATED_PROPERTIES_TABLE = "CREATE TABLE IF NOT EXISTS " +
                                                                                          $"[{TABLE_NAME}] (" +
                                                                                              $"[{COLUMN_ID}] INTEGER PRIMARY KEY," +
                                                                                              $"[{COLUMN_ATTRIBUTE_VALUE_ID}] TEXT NOT NULL," +
                                                                                              $"[{COLUMN_CULTURE_CODE}] TEXT NOT NULL," +
                                                                                              $"[{COLUMN_VALUE}] TEXT NOT NULL," +
                                                                                              $"CONSTRAINT attribute_value_translated_properties_attribute_value_FK " +
                                                                                                  $"FOREIGN KEY ([{COLUMN_ATTRIBUTE_VALUE_ID}]) " +
                                                                                                      $"REFERENCES [{AttributeValueTable.TABLE_NAME}]([{AttributeValueTable.COLUMN_ID}]) " +
                                                                                                  $"ON DELETE CASCADE " +
                                                                          $");";

            /// <summary>
            /// Leaves out _id for the generated rowid. A null or blank value text is written as ''.
            /// </summary>
            public static string Insert(string attributeValueId, string cultureCode, string value)
            {
                return $"INSERT INTO [{TABLE_NAME}] ([{COLUMN_ATTRIBUTE_VALUE_ID}], [{COLUMN_CULTURE_CODE}], [{COLUMN_VALUE}])" +
                       $"VALUES ('{attributeValueId.ToSafeParameter()}', '{cultureCode.ToSafeParameter()}', '{value.ToSafeParameter()}')";
            }

            public static readonly string DROP_TABLE = $"DROP TABLE IF EXISTS [{TABLE_NAME}]";
        }

        /// <summary>
        /// Items belonging to a super item. price_list_item_id is plain text with no foreign key,
        /// so the schema does not check it against any table.
        /// </summary>
        public static class ItemTable
        {
            public const string TABLE_NAME = "item";

            public const string COLUMN_ID = "_id";
            public const string COLUMN_SUPER_ITEM_ID = "super_item_id";
            public const string COLUMN_RANK = "rank";
            public const string COLUMN_PRICE_LIST_ITEM_ID = "price_list_item_id";

            /// <summary>
            /// Items are deleted with their super item through this cascade, and their map rows
            /// follow through the map's own cascade on item_id.
            /// </summary>
            public static readonly string CREATE_ITEM_TABLE = "CREATE TABLE IF NOT EXISTS " +                                                               
                                                              $"[{TABLE_NAME}] (" +
                                                                  $"[{COLUMN_ID}] TEXT PRIMARY KEY," +
                                                                  $"[{COLUMN_SUPER_ITEM_ID}] TEXT NOT NULL," +
                                                                  $"[{COLUMN_RANK}] INTEGER NOT NULL," +
                                                                  $"[{COLUMN_PRICE_LIST_ITEM_ID}] TEXT NOT NULL," +
                                                                  $"CONSTRAINT item_super_item_FK " +
                                                                      $"FOREIGN KEY([{COLUMN_SUPER_ITEM_ID}]) " +
                                                                          $"REFERENCES [{SuperItemTable.TABLE_NAME}]([{SuperItemTable.COLUMN_ID}]) " +
                                                                      $"ON DELETE CASCADE " +
                                                          $");";

            /// <summary>
            /// rank comes before priceListItemId, matching the column list. For example,
            /// Insert("i1", "s1", 0, "p9") ends in VALUES ('i1', 's1', '0', 'p9').
            /// </summary>
            public static string Insert(string id, string superItemId, int rank, string priceListItemId)
            {
                return $"INSERT INTO [{TABLE_NAME}] ([{COLUMN_ID}], [{COLUMN_SUPER_ITEM_ID}], [{COLUMN_RANK}], [{COLUMN_PRICE_LIST_ITEM_ID}])" +
                       $"VALUES ('{id.ToSafeParameter()}', '{superItemId.ToSafeParameter()}', '{rank}', '{priceListItemId.ToSafeParameter()}')";
            }

            public static readonly string DROP_TABLE = $"DROP TABLE IF EXISTS [{TABLE_NAME}]";
        }

        /// <summary>
        /// Links an item to the value it has for an attribute. Each row records an item id, an
        /// attribute id and a value id under a generated integer _id.
        /// </summary>
        public static class ItemAttributeValueMapTable
        {
            public const string TABLE_NAME = "item_attribute_value_map";

            public const string COLUMN_ID = "_id";
            public const string COLUMN_ITEM_ID = "item_id";
            public const string COLUMN_ATTRIBUTE_ID = "attribute_id";
            public const string COLUMN_ATTRIBUTE_VALUE_ID = "attribute_value_id";

            /// <summary>
            /// Only the item_id key cascades. The attribute_id and attribute_value_id keys have no
            /// ON DELETE action. With enforcement on, deleting an attribute or attribute value that
            /// a map row still references at the end of the statement is rejected.
            /// </summary>
            public static readonly string CREATE_ITEM_ATTRIBUTE_VALUE_MAP_TABLE = "CREATE TABLE IF NOT EXISTS " +
                                                                             $"[{TABLE_NAME}] (" +
                                                                                $"[{COLUMN_ID}] INTEGER PRIMARY KEY," +
                                                                                $"[{COLUMN_ITEM_ID}] TEXT NOT NULL," +
                                                                                $"[{COLUMN_ATTRIBUTE_ID}] TEXT NOT NULL," +
                                                                                $"[{COLUMN_ATTRIBUTE_VALUE_ID}] TEXT NOT NULL," +
                                                                                $"CONSTRAINT item_attribute_value_map_item_FK " +
                                                                                    $"FOREIGN KEY ([{COLUMN_ITEM_ID}]) " +
                                                                                        $"REFERENCES [{ItemTable.TABLE_NAME}]([{ItemTable.COLUMN_ID}]) " +
                                                                                    $"ON DELETE CASCADE," +
                                                                                $"CONSTRAINT item_attribute_value_map_attribute_FK " +
                                                                                    $"FOREIGN KEY ([{COLUMN_ATTRIBUTE_ID}]) " +
                                                                                        $"REFERENCES [{AttributeTable.TABLE_NAME}]([{AttributeTable.COLUMN_ID}])," +
                                                                                $"CONSTRAINT item_attribute_value_map_attribute_value_FK " +
                                                                                    $"FOREIGN KEY([{COLUMN_ATTRIBUTE_VALUE_ID}]) " +
                                                                                        $"REFERENCES [{AttributeValueTable.TABLE_NAME}]([{AttributeValueTable.COLUMN_ID}]) " +
                                                                             $");";

            /// <summary>
            /// Writes a map row from three escaped ids and leaves _id for SQLite to generate.
            /// Nothing in the schema makes the triple unique, so inserting the same triple twice
            /// creates two rows.
            /// </summary>
            public static string Insert( string itemId, string attributeId, string attributeValueId)
            {
                return $"INSERT INTO [{TABLE_NAME}] ([{COLUMN_ITEM_ID}], [{COLUMN_ATTRIBUTE_ID}], [{COLUMN_ATTRIBUTE_VALUE_ID}])" +
                       $"VALUES ('{itemId.ToSafeParameter()}', '{attributeId.ToSafeParameter()}', '{attributeValueId.ToSafeParameter()}')";
            }

            public static readonly string DROP_TABLE = $"DROP TABLE IF EXISTS [{TABLE_NAME}]";
        }
    }
}
