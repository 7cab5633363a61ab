/*
 * Defines the SQLite schema for super items as constants and builds the SQL text that creates,
 * drops and fills seven tables. The tables hold super items, their attributes and attribute
 * values, a per-culture translation table for each of those three, plus items and a map linking
 * items to attribute values. Each nested class names its table and columns and composes its CREATE
 * and DROP statements once, at type initialization. Its Insert method splices values directly into
 * the statement text after escaping quotes with ToSafeParameter. Foreign keys tie children to
 * parents by referencing the parent classes' table and column constants.
 */
namespace Shared.ItemSearch.SuperItems.Database
{
    public static class SuperItemsContract
    {
        /// <summary>
        /// Escapes a value for a single-quoted SQL literal by doubling each quote, so the literal
        /// closes where intended; for example, it's becomes it''s. Null, empty and whitespace-only
        /// input all become an empty string, so a value of only spaces is not stored as spaces.
        /// </summary>
        private static string ToSafeParameter(this string parameter)
        {
            if (string.IsNullOrWhiteSpace(parameter))
            { return string.Empty; }

            parameter = parameter.Replace("'", "''");
            return parameter;
        }

        /// <summary>
        /// Counts tables in sqlite_master but leaves out android_metadata, which Android adds for
        /// locale data, and sqlite_sequence, which SQLite keeps for AUTOINCREMENT counters, so only
        /// tables created by the application are counted.
        /// </summary>
        public const string SELECT_COUNT_TABLES = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name != 'android_metadata' AND name != 'sqlite_sequence'";

        public static class SuperItemTable
        {
            public const string TABLE_NAME = "super_item";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_RANK = "rank";

            /// <summary>
            /// Writes the rank quoted as well; an INTEGER column in SQLite converts such a numeric
            /// string back to an integer. Example: Insert("a'b", 3) gives INSERT INTO [super_item]
            /// ([_id], [rank]) VALUES ('a''b', '3').
            /// </summary>
            public static string Insert(
                string id, int rank)
            {
                return
                    string.Format("INSERT INTO [{0}] ([{1}], [{2}]) VALUES ('{3}', '{4}')",
                        TABLE_NAME, COLUMN_ID, COLUMN_RANK,
                        id.ToSafeParameter(), rank);
            }

            /// <summary>
            /// The _id is a TEXT primary key, so ids come from the caller, and a second insert with
            /// the same id fails on uniqueness. Square brackets are SQLite's identifier quoting.
            /// </summary>
            public static readonly string CREATE_SUPER_ITEM_TABLE =
                string.Format("CREATE TABLE IF NOT EXISTS [{0}] (", TABLE_NAME) +
                    string.Format("[{0}] TEXT PRIMARY KEY, ", COLUMN_ID) +
                    string.Format("[{0}] INTEGER NOT NULL );", COLUMN_RANK);
            /// <summary>
            /// IF EXISTS turns dropping a table that is not there into a no-op instead of an error.
            /// </summary>
            public static readonly string DROP_TABLE = string.Format("DROP TABLE IF EXISTS [{0}]", TABLE_NAME);
        }
        public static class SuperItemTranslatedPropertiesTable
        {
            public const string TABLE_NAME = "super_item_translated_properties";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_SUPER_ITEM_ID = "super_item_id";
            public const string COLUMN_CULTURE_CODE = "culture_code";
            public const string COLUMN_NAME = "name";
            public const string COLUMN_DESCRIPTION = "description";

            /// <summary>
            /// Leaves out _id, because in SQLite an INTEGER PRIMARY KEY column aliases the rowid
            /// and is assigned automatically when not given. All four values pass through
            /// ToSafeParameter, so a null description is stored as empty text.
            /// </summary>
            public static string Insert(
                string superItemId, string cultureCode,
                string name, string description)
            {
                return string.Format("INSERT INTO [{0}] ", TABLE_NAME) +
                        string.Format("([{0}], [{1}], [{2}], [{3}]) ",
                        COLUMN_SUPER_ITEM_ID, COLUMN_CULTURE_CODE, COLUMN_NAME, COLUMN_DESCRIPTION) +
                        string.Format("VALUES ('{0}', '{1}', '{2}', '{3}')",
                        superItemId.ToSafeParameter(), cultureCode.ToSafeParameter(), name.ToSafeParameter(), description.ToSafeParameter());
            }

            /// <summary>
            /// The constraint is named from both tables, here
            /// super_item_translated_properties_super_item_FK, and ties super_item_id to
            /// super_item._id. With ON DELETE CASCADE, deleting a super item removes its
            /// translations, provided the connection has SQLite foreign key enforcement turned on.
            /// </summary>
            public static readonly string CREATE_SUPER_ITEM_TRANSLATED_PROPERTIES_TABLE =
                string.Format("CREATE TABLE IF NOT EXISTS [{0}] (", TABLE_NAME) +
                    string.Format("[{0}] INTEGER PRIMARY KEY, ", COLUMN_ID) +
                    string.Format("[{0}] TEXT NOT NULL, ", COLUMN_SUPER_ITEM_ID) +
                    string.Format("[{0}] TEXT NOT NULL, ", COLUMN_CULTURE_CODE) +
                    string.Format("[{0}] TEXT NOT NULL, ", COLUMN_NAME) +
                    string.Format("[{0}] TEXT NOT NULL, ", COLUMN_DESCRIPTION) +
                    string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY ([{2}]) REFERENCES [{3}]([{4}]) ON DELETE CASCADE );",
                    TABLE_NAME,
                    SuperItemTable.TABLE_NAME,
                    COLUMN_SUPER_ITEM_ID,
                    SuperItemTable.TABLE_NAME,
                    SuperItemTable.COLUMN_ID);
            public static readonly string DROP_TABLE = string.Format("DROP TABLE IF EXISTS [{0}]", TABLE_NAME);
        }
        public static class AttributeTable
        {
            public const string TABLE_NAME = "attribute";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_SUPER_ITEM_ID = "super_item_id";
            public const string COLUMN_RANK = "rank";

            /// <summary>
            /// As in the super item insert, the rank is written quoted. The attribute id is
            /// caller-supplied TEXT, so a duplicate is rejected by the primary key.
            /// </summary>
            public static string Insert(
                string id, string superItemId, int rank)
            {
                return string.Format("INSERT INTO [{0}] ", TABLE_NAME) +
                        string.Format("([{0}], [{1}], [{2}]) ", COLUMN_ID, COLUMN_SUPER_ITEM_ID, COLUMN_RANK) +
                        string.Format("VALUES ('{0}', '{1}', '{2}')", id.ToSafeParameter(), superItemId.ToSafeParameter(), rank);
            }

            /// <summary>
            /// Each attribute belongs to one super item and is removed with it through the
            /// cascading foreign key. That deletion cascades in turn into the attribute_value and
            /// attribute_translated_properties rows that reference the attribute.
            /// </summary>
            public static readonly string CREATE_ATTRIBUTE_TABLE =
                string.Format("CREATE TABLE IF NOT EXISTS [{0}] (", TABLE_NAME) +
                    string.Format("[{0}] TEXT PRIMARY KEY,", COLUMN_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_SUPER_ITEM_ID) +
                    string.Format("[{0}] INTEGER NOT NULL,", COLUMN_RANK) +
                    string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY([{2}]) REFERENCES [{3}]([{4}]) ON DELETE CASCADE );",
                    TABLE_NAME,
                    SuperItemTable.TABLE_NAME, COLUMN_SUPER_ITEM_ID,
                    SuperItemTable.TABLE_NAME, SuperItemTable.COLUMN_ID);
            public static readonly string DROP_TABLE = string.Format("DROP TABLE IF EXISTS [{0}]", TABLE_NAME);
        }
        public static class AttributeTranslatedPropertiesTable
        {
            public const string TABLE_NAME = "attribute_translated_properties";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_ATTRIBUTE_ID = "attribute_id";
            public const string COLUMN_CULTURE_CODE = "culture_code";
            public const string COLUMN_NAME = "name";

            /// <summary>
            /// Fills attribute_id, culture_code and name, leaving _id to SQLite as the rowid alias.
            /// No constraint here prevents two rows for the same attribute and culture.
            /// </summary>
            public static string Insert(
                string attributeId, string cultureCode, string name)
            {
                return string.Format("INSERT INTO [{0}] ", TABLE_NAME) +
                        string.Format("([{0}], [{1}], [{2}])", COLUMN_ATTRIBUTE_ID, COLUMN_CULTURE_CODE, COLUMN_NAME) +
                        string.Format("VALUES ('{0}', '{1}', '{2}')", attributeId.ToSafeParameter(), cultureCode.ToSafeParameter(), name.ToSafeParameter());
            }

            public static readonly string CREATE_ATTRIBUTE_TRANSLATED_PROPERTIES_TABLE =
                string.Format("CREATE TABLE IF NOT EXISTS [{0}] (", TABLE_NAME) +
                    string.Format("[{0}] INTEGER PRIMARY KEY,", COLUMN_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_ATTRIBUTE_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_CULTURE_CODE) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_NAME) +
                    string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY ([{2}]) REFERENCES [{3}]([{4}]) ON DELETE CASCADE );",
                    TABLE_NAME,
                    AttributeTable.TABLE_NAME,
                    COLUMN_ATTRIBUTE_ID,
                    AttributeTable.TABLE_NAME, AttributeTable.COLUMN_ID);
            public static readonly string DROP_TABLE = string.Format("DROP TABLE IF EXISTS [{0}]", TABLE_NAME);
        }
        public static class AttributeValueTable
        {
            public const string TABLE_NAME = "attribute_value";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_ATTRIBUTE_ID = "attribute_id";
            public const string COLUMN_RANK = "rank";
            public const string COLUMN_SORT = "sort";

            /// <summary>
            /// Stores two integers, rank and sort, both written quoted. For id "v1", attribute id
            /// "a1", rank 2 and sort 5 this yields VALUES ('v1', 'a1', '2', '5').
            /// </summary>
            public static string Insert(
                string id, string attributeId, int rank, int sort)
            {
                return string.Format("INSERT INTO [{0}] ", TABLE_NAME) +
                        string.Format("([{0}], [{1}], [{2}], [{3}])", COLUMN_ID, COLUMN_ATTRIBUTE_ID, COLUMN_RANK, COLUMN_SORT) +
                        string.Format("VALUES ('{0}', '{1}', '{2}', '{3}')", id.ToSafeParameter(), attributeId.ToSafeParameter(), rank, sort);
            }

            /// <summary>
            /// The foreign key column is written literally as attribute_id rather than through
            /// COLUMN_ATTRIBUTE_ID, so renaming that constant also means changing this text. The
            /// constraint is named attribute_value_attribute_FK, and this format takes four
            /// arguments, not five.
            /// </summary>
            public static readonly string CREATE_ATTRIBUTE_VALUE_TABLE =
                string.Format("CREATE TABLE IF NOT EXISTS [{0}] (", TABLE_NAME) +
                    string.Format("[{0}] TEXT PRIMARY KEY,", COLUMN_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_ATTRIBUTE_ID) +
                    string.Format("[{0}] INTEGER NOT NULL,", COLUMN_RANK) +
                    string.Format("[{0}] INTEGER NOT NULL,", COLUMN_SORT) +
                    string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY(attribute_id) REFERENCES [{2}]([{3}]) ON DELETE CASCADE );",
                    TABLE_NAME,
                    AttributeTable.TABLE_NAME,
                    AttributeTable.TABLE_NAME, AttributeTable.COLUMN_ID);
            public static readonly string DROP_TABLE = string.Format("DROP TABLE IF EXISTS [{0}]", TABLE_NAME);
        }
        public static class AttributeValueTranslatedPropertiesTable
        {
            public const string TABLE_NAME = "attribute_value_translated_properties";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_ATTRIBUTE_VALUE_ID = "attribute_value_id";
            public const string COLUMN_CULTURE_CODE = "culture_code";
            public const string COLUMN_VALUE = "value";

            /// <summary>
            /// Writes one translated value per culture for an attribute value; the row's _id comes
            /// from SQLite.
            /// </summary>
            public static string Insert(
                string attributeValueId, string cultureCode, string value)
            {
                return string.Format("INSERT INTO [{0}] ", TABLE_NAME) +
                        string.Format("([{0}], [{1}], [{2}])", COLUMN_ATTRIBUTE_VALUE_ID, COLUMN_CULTURE_CODE, COLUMN_VALUE) +
                        string.Format("VALUES ('{0}', '{1}', '{2}')", attributeValueId.ToSafeParameter(), cultureCode.ToSafeParameter(), value.ToSafeParameter());
            }

            /// <summary>
            /// Rows cascade away when their attribute value is deleted, completing the chain from
            /// super item to attribute to attribute value to translation.
            /// </summary>
            public static readonly string CREATE_ATTRIBUTE_VALUE_TRANSLATED_PROPERTIES_TABLE =
                string.Format("CREATE TABLE IF NOT EXISTS [{0}] (", TABLE_NAME) +
                    string.Format("[{0}] INTEGER PRIMARY KEY,", COLUMN_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_ATTRIBUTE_VALUE_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_CULTURE_CODE) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_VALUE) +
                    string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY ([{2}]) REFERENCES [{3}]([{4}]) ON DELETE CASCADE );",
                    TABLE_NAME,
                    AttributeValueTable.TABLE_NAME,
                    COLUMN_ATTRIBUTE_VALUE_ID,
                    AttributeValueTable.TABLE_NAME, AttributeValueTable.COLUMN_ID);
            public static readonly string DROP_TABLE = string.Format("DROP TABLE IF EXISTS [{0}]", TABLE_NAME);
        }
        public static class ItemTable
        {
            public const string TABLE_NAME = "item";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_SUPER_ITEM_ID = "super_item_id";
            public const string COLUMN_RANK = "rank";
            public const string COLUMN_PRICE_LIST_ITEM_ID = "price_list_item_id";

            /// <summary>
            /// Maps an item id to its super item and its price-list item id. Example: Insert("i1",
            /// "s1", 1, "p1") gives VALUES ('i1', 's1', '1', 'p1'). A null priceListItemId is
            /// stored as empty text rather than failing NOT NULL.
            /// </summary>
            public static string Insert(
                string id, string superItemId, int rank, string priceListItemId)
            {
                return string.Format("INSERT INTO [{0}] ", TABLE_NAME) +
                        string.Format("([{0}], [{1}], [{2}], [{3}])",
                        COLUMN_ID, COLUMN_SUPER_ITEM_ID, COLUMN_RANK, COLUMN_PRICE_LIST_ITEM_ID) +
                        string.Format("VALUES ('{0}', '{1}', '{2}', '{3}')",
                        id.ToSafeParameter(), superItemId.ToSafeParameter(), rank, priceListItemId.ToSafeParameter());
            }

            /// <summary>
            /// Items are deleted along with their super item. price_list_item_id carries no unique
            /// constraint, so several items may hold the same price-list id.
            /// </summary>
            public static readonly string CREATE_ITEM_TABLE =
                string.Format("CREATE TABLE IF NOT EXISTS [{0}] (", TABLE_NAME) +
                    string.Format("[{0}] TEXT PRIMARY KEY,", COLUMN_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_SUPER_ITEM_ID) +
                    string.Format("[{0}] INTEGER NOT NULL,", COLUMN_RANK) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_PRICE_LIST_ITEM_ID) +
                    string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY([{2}]) REFERENCES [{3}]([{4}]) ON DELETE CASCADE );",
                    TABLE_NAME,
                    SuperItemTable.TABLE_NAME, COLUMN_SUPER_ITEM_ID,
                    SuperItemTable.TABLE_NAME, SuperItemTable.COLUMN_ID);
            public static readonly string DROP_TABLE = string.Format("DROP TABLE IF EXISTS [{0}]", TABLE_NAME);
        }
        public static class ItemAttributeValueMapTable
        {
            public const string TABLE_NAME = "item_attribute_value_map";
            public const string COLUMN_ID = "_id";
            public const string COLUMN_ITEM_ID = "item_id";
            public const string COLUMN_ATTRIBUTE_ID = "attribute_id";
            public const string COLUMN_ATTRIBUTE_VALUE_ID = "attribute_value_id";

            /// <summary>
            /// Links one item to one attribute and one attribute value; the row's own _id is
            /// assigned by SQLite.
            /// </summary>
            public static string Insert(
                string itemId, string attributeId, string attributeValueId)
            {
                return string.Format("INSERT INTO [{0}] ", TABLE_NAME) +
                        string.Format("([{0}], [{1}], [{2}])", COLUMN_ITEM_ID, COLUMN_ATTRIBUTE_ID, COLUMN_ATTRIBUTE_VALUE_ID) +
                        string.Format("VALUES ('{0}', '{1}', '{2}')",
                        itemId.ToSafeParameter(), attributeId.ToSafeParameter(), attributeValueId.ToSafeParameter());
            }

            /// <summary>
            /// Declares three foreign keys, separated by commas, inside one CREATE statement. Only
            /// the key to item cascades, so deleting an item removes its map rows. The keys to
            /// attribute and attribute_value use SQLite's default action, so with enforcement on,
            /// deleting an attribute or value still referenced here is refused rather than
            /// cascaded.
            /// </summary>
            public static readonly string CREATE_ITEM_ATTRIBUTE_VALUE_MAP_TABLE =
                string.Format("CREATE TABLE IF NOT EXISTS [{0}] (", TABLE_NAME) +
                    string.Format("[{0}] INTEGER PRIMARY KEY,", COLUMN_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_ITEM_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_ATTRIBUTE_ID) +
                    string.Format("[{0}] TEXT NOT NULL,", COLUMN_ATTRIBUTE_VALUE_ID) +
                        string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY ([{2}]) REFERENCES [{3}]([{4}]) ON DELETE CASCADE,",
                        TABLE_NAME,
                        ItemTable.TABLE_NAME,
                        COLUMN_ITEM_ID,
                        ItemTable.TABLE_NAME, ItemTable.COLUMN_ID) +
                        string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY ([{2}]) REFERENCES [{3}]([{4}]),",
                        TABLE_NAME,
                        AttributeTable.TABLE_NAME,
                        COLUMN_ATTRIBUTE_ID,
                        AttributeTable.TABLE_NAME, AttributeTable.COLUMN_ID) +
                        string.Format("CONSTRAINT {0}_{1}_FK FOREIGN KEY([{2}]) REFERENCES [{3}]([{4}]) );",
                        TABLE_NAME,
                        AttributeValueTable.TABLE_NAME,
                        COLUMN_ATTRIBUTE_VALUE_ID,
                        AttributeValueTable.TABLE_NAME, AttributeValueTable.COLUMN_ID);
            public static readonly string DROP_TABLE = string.Format("DROP TABLE IF EXISTS [{0}]", TABLE_NAME);
        }
    }
}
