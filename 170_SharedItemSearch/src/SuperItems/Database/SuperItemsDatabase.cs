/*
 * Stores super items in a versioned SQLite file and reads them back as object graphs. Create
 * builds the connection string, makes the file if it is absent and creates the eight tables when
 * the table count is off; callers then pass their own open connection to every other method.
 * Insert flattens a super item into a list of SQL insert statements for its translations,
 * attributes, attribute values, items and item-to-value map, and hands that list to the base class
 * in one call. The select methods build SQL by string interpolation with Escape doubling single
 * quotes, and PopulateSuperItem rebuilds the full graph from several queries keyed on the super
 * item id.
 */
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;
using Shared.ItemSearch.Database;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.Database
{
    public class SuperItemsDatabase : BaseSqliteDatabase, ISuperItemsDatabase, IDisposable
    {
        private const int DATABASE_VERSION = 1;
        private const string DATABASE_FILE_NAME = "SuperItems.db";
        /// <summary>
        /// Matches any run of characters in a LIKE pattern; as a culture filter it lets every
        /// culture code through, and blank filters are replaced by it.
        /// </summary>
        private const string WILDCARD = "%";

        /// <summary>
        /// Built once in the constructor by MakeConnectionString and exposed through
        /// ConnectionString, which SuperItemsDBConnection reads through the interface to open its
        /// own connections.
        /// </summary>
        private string _connectionString;

        public override int DatabaseVersion => DATABASE_VERSION;
        public override string DatabaseFileName => DATABASE_FILE_NAME;
        public string ConnectionString => _connectionString;

        /// <summary>
        /// The constructor must run first so that ConnectionString is set before InitializeDatabase
        /// opens a connection with it; the constructor is private, so this is the only way to get
        /// an instance.
        /// </summary>
        public static SuperItemsDatabase Create(string directory)
        {
            var database = new SuperItemsDatabase(directory);
            database.InitializeDatabase(directory);
            return database;
        }

        private SuperItemsDatabase(string directory) : base(directory)
        {
            _connectionString = MakeConnectionString();
        }

        /// <summary>
        /// Repeated runs leave an existing database as it is: the file is created only when missing
        /// and the tables only when TablesExist fails. The connection here lives only for this
        /// check and is closed before returning; the directory argument is not read in this body.
        /// </summary>
        protected override void InitializeDatabase(string directory)
        {
            if (!FileExists())
            {
                CreateFile();
            }

            using (var connection = new SqliteConnection(ConnectionString))
            {
                connection.Open();

                if (!TablesExist(connection))
                {
                    CreateTables(connection);
                }

                connection.Close();
            }
        }

        /// <summary>
        /// The list's names are used only for its count of eight: the check passes when
        /// sqlite_master holds exactly eight tables, not counting android_metadata and
        /// sqlite_sequence, whatever those tables are called.
        /// </summary>
        protected override bool TablesExist(SqliteConnection connection)
        {
            var requiredTables = new List<string>()
            {
                SuperItemsContract.SuperItemTable.TABLE_NAME,
                SuperItemsContract.SuperItemTranslatedPropertiesTable.TABLE_NAME,
                SuperItemsContract.AttributeTable.TABLE_NAME,
                SuperItemsContract.AttributeTranslatedPropertiesTable.TABLE_NAME,
                SuperItemsContract.AttributeValueTable.TABLE_NAME,
                SuperItemsContract.AttributeValueTranslatedPropertiesTable.TABLE_NAME,
                SuperItemsContract.ItemTable.TABLE_NAME,
                SuperItemsContract.ItemAttributeValueMapTable.TABLE_NAME
            };
            // sqlite_sequence appears once any table uses AUTOINCREMENT, and android_metadata is
            // added by Android, so both are left out of the count. FirstOrDefault yields 0 on an
            // empty result, which fails the check and leads InitializeDatabase to create the
            // tables.
            var tablesFound = SelectScalar<long>(connection, new string[]
            {
                "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name != 'android_metadata' AND name != 'sqlite_sequence'",
            }).FirstOrDefault();

            return tablesFound == requiredTables.Count;
        }

        /// <summary>
        /// Passes the eight CREATE statements from SuperItemsContract to the base Create, in the
        /// same order as the names listed in TablesExist.
        /// </summary>
        public override void CreateTables(SqliteConnection connection)
        {
            Create(connection,
                SuperItemsContract.SuperItemTable.CREATE_SUPER_ITEM_TABLE,
                SuperItemsContract.SuperItemTranslatedPropertiesTable.CREATE_SUPER_ITEM_TRANSLATED_PROPERTIES_TABLE,
                SuperItemsContract.AttributeTable.CREATE_ATTRIBUTE_TABLE,
                SuperItemsContract.AttributeTranslatedPropertiesTable.CREATE_ATTRIBUTE_TRANSLATED_PROPERTIES_TABLE,
                SuperItemsContract.AttributeValueTable.CREATE_ATTRIBUTE_VALUE_TABLE,
                SuperItemsContract.AttributeValueTranslatedPropertiesTable.CREATE_ATTRIBUTE_VALUE_TRANSLATED_PROPERTIES_TABLE,
                SuperItemsContract.ItemTable.CREATE_ITEM_TABLE,
                SuperItemsContract.ItemAttributeValueMapTable.CREATE_ITEM_ATTRIBUTE_VALUE_MAP_TABLE
            );
        }

        /// <summary>
        /// Mirrors CreateTables table by table, handing the eight DROP statements to the base
        /// Delete.
        /// </summary>
        public override void DeleteTables(SqliteConnection connection)
        {
            Delete(connection,
                SuperItemsContract.SuperItemTable.DROP_TABLE,
                SuperItemsContract.SuperItemTranslatedPropertiesTable.DROP_TABLE,
                SuperItemsContract.AttributeTable.DROP_TABLE,
                SuperItemsContract.AttributeTranslatedPropertiesTable.DROP_TABLE,
                SuperItemsContract.AttributeValueTable.DROP_TABLE,
                SuperItemsContract.AttributeValueTranslatedPropertiesTable.DROP_TABLE,
                SuperItemsContract.ItemTable.DROP_TABLE,
                SuperItemsContract.ItemAttributeValueMapTable.DROP_TABLE
            );
        }

        /// <summary>
        /// Each item goes through the single-item overload, so the base Insert is called once per
        /// item; an empty collection writes nothing.
        /// </summary>
        public void Insert(SqliteConnection connection, ICollection<SuperItem> items)
        {
            foreach (var item in items)
            {
                Insert(connection, item);
            }
        }

        /// <summary>
        /// Builds every statement for one super item before anything is written: the SuperItemTable
        /// row, its translation rows, each attribute with its translations and values, and each
        /// item with its attribute-value map rows.
        /// </summary>
        public void Insert(SqliteConnection connection, SuperItem superItem)
        {
            var commands = new List<string>();
            commands.Add(
                SuperItemsContract.SuperItemTable.Insert(
                    id: superItem.Id,
                    rank: superItem.Rank
                )
            );

            // Union of both key sets, so a culture found only in Name or only in Desc still gets
            // one translated row; e.g. Name keys {en, de} and Desc keys {en} give rows for en and
            // de.
            var cultureCodes = superItem.Name.LanguageValues.Keys.Union(superItem.Desc.LanguageValues.Keys);
            foreach (var cultureCode in cultureCodes)
            {
                // A null from either indexer is written as an empty string, so each translated row
                // has both columns filled.
                var name = superItem.Name[cultureCode] ?? string.Empty;
                var desc = superItem.Desc[cultureCode] ?? string.Empty;
                var insert = SuperItemsContract.SuperItemTranslatedPropertiesTable.Insert(
                    superItemId: superItem.Id,
                    cultureCode: cultureCode,
                    name: name,
                    desc: desc
                );
                commands.Add(insert);
            }

            // Each attribute row links to the super item id; its translations and values are added
            // right after it.
            foreach (var attribute in superItem.Attributes)
            {
                var insertAttribute = SuperItemsContract.AttributeTable.Insert(
                    id: attribute.Id,
                    superItemId: superItem.Id,
                    rank: attribute.Rank
                );
                commands.Add(insertAttribute);

                foreach (var cultureCode in attribute.AttributeName.LanguageValues.Keys)
                {
                    var name = attribute.AttributeName[cultureCode] ?? string.Empty;
                    var insert = SuperItemsContract.AttributeTranslatedPropertiesTable.Insert(
                        attributeId: attribute.Id,
                        cultureCode: cultureCode,
                        name: name
                    );
                    commands.Add(insert);
                }

                // Rank and Sort are both stored per value; PopulateSuperItem reads Sort back as
                // its own column.
                foreach (var value in attribute.Values)
                {
                    var insertAttributeValue = SuperItemsContract.AttributeValueTable.Insert(
                        id: value.Id,
                        attributeId: attribute.Id,
                        rank: value.Rank,
                        sort: value.Sort
                    );
                    commands.Add(insertAttributeValue);

                    foreach (var cultureCode in value.Value.LanguageValues.Keys)
                    {
                        var name = value.Value[cultureCode] ?? string.Empty;
                        var insert = SuperItemsContract.AttributeValueTranslatedPropertiesTable.Insert(
                            attributeValueId: value.Id,
                            cultureCode: cultureCode,
                            name: name
                        );
                        commands.Add(insert);
                    }
                }
            }

            // The model's ItemId is stored as the price list item id, the column that Select,
            // SelectId and SelectPriceListItemId search on.
            foreach (var item in superItem.Items)
            {
                var insert = SuperItemsContract.ItemTable.Insert(
                    id: item.Id,
                    superItemId: superItem.Id,
                    rank: item.Rank,
                    priceListItemId: item.ItemId
                );
                commands.Add(insert);

                // Here the LanguageSpecificValues keys are attribute ids and the values are
                // attribute value ids, not cultures; each pair becomes one map row, and
                // PopulateSuperItem fills it back the same way.
                foreach (var attributeId in item.Attributes.LanguageValues.Keys)
                {
                    var insertItemAttributeValueMap = SuperItemsContract.ItemAttributeValueMapTable.Insert(
                        itemId: item.Id,
                        attributeId: attributeId,
                        attributeValueId: item.Attributes[attributeId]
                    );

                    commands.Add(insertItemAttributeValueMap);
                }
            }

            // All statements for this super item go to the base Insert in one call, in the order
            // built above.
            Insert(connection, commands.ToArray());
        }

        /// <summary>
        /// Whole-word name search: a super item matches when any translated name, in a culture
        /// matching the filter, equals the term or contains it bounded by spaces. Each hit is then
        /// loaded in full, so the cost is one search query plus PopulateSuperItem's queries per
        /// result.
        /// </summary>
        public IList<SuperItem> SelectSuperItemsWithNameContaining(SqliteConnection connection, string searchTerm, string cultureCodeFilter = WILDCARD)
        {
            // Null, empty or blank filters fall back to "%", so all cultures are searched.
            if (string.IsNullOrWhiteSpace(cultureCodeFilter))
            {
                cultureCodeFilter = WILDCARD;
            }

            // Only single quotes are doubled, e.g. Kid's becomes Kid''s, so each value fits the
            // single-quoted literals below.
            searchTerm = Escape(searchTerm);
            cultureCodeFilter = Escape(cultureCodeFilter);

            var nameColumnFQ = $"[{SuperItemsContract.SuperItemTranslatedPropertiesTable.TABLE_NAME}].{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.Name}";
            // The four LIKE patterns cover the term in the middle, at the start, at the end or as
            // the whole name: for the term Red, "Dark Red Shirt", "Red Shirt", "Dark Red" and
            // "Red" match but "Redwood" does not. SQLite's LIKE ignores ASCII case by default.
            // Grouping by the super item id keeps one row per item when several cultures match.
            var select = $"SELECT [{SuperItemsContract.SuperItemTable.TABLE_NAME}].{SuperItemsContract.SuperItemTable.Fields.ID} " +
                $"FROM [{SuperItemsContract.SuperItemTable.TABLE_NAME}] " +
                    $"JOIN [{SuperItemsContract.SuperItemTranslatedPropertiesTable.TABLE_NAME}] ON [{SuperItemsContract.SuperItemTable.TABLE_NAME}].{SuperItemsContract.SuperItemTable.Fields.ID} = {SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.SuperItemID} " +
                $"WHERE [{SuperItemsContract.SuperItemTranslatedPropertiesTable.TABLE_NAME}].{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.CultureCode} LIKE '{cultureCodeFilter}' " +
                    $"AND ({nameColumnFQ} LIKE '% {searchTerm} %' " +
                        $"OR {nameColumnFQ} LIKE '{searchTerm} %' " +
                        $"OR {nameColumnFQ} LIKE '% {searchTerm}' " +
                        $"OR {nameColumnFQ} LIKE '{searchTerm}') " +
                $"GROUP BY [{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.SuperItemID}]";

            IList<SuperItem> superItems = new List<SuperItem>();
            // Only the first reader returned by SelectData is used, since the query is a single
            // statement.
            using (var reader = SelectData(connection, select).FirstOrDefault())
            {
                var idOrdinal = reader.GetOrdinal(SuperItemsContract.SuperItemTable.Fields.ID);
                while (reader.Read())
                {
                    var superItem = new SuperItem();
                    superItem.Id = reader.GetString(idOrdinal);

                    // No culture filter is passed, so each returned item carries every culture's
                    // names even when the search was limited to one culture.
                    PopulateSuperItem(connection, superItem);
                    superItems.Add(superItem);
                }
            }

            return superItems;
        }

        /// <summary>
        /// Finds the super item that owns the given price list item and loads it with translations
        /// limited by the culture filter; returns null when no item row has that price list item
        /// id.
        /// </summary>
        public SuperItem Select(SqliteConnection connection, string byPriceListItemId, string cultureCodeFilter = WILDCARD)
        {
            if (string.IsNullOrWhiteSpace(cultureCodeFilter))
            {
                cultureCodeFilter = WILDCARD;
            }

            var selectId = $"SELECT [{SuperItemsContract.ItemTable.Fields.SuperItemID}] " +
                $"FROM [{SuperItemsContract.ItemTable.TABLE_NAME}] " +
                $"WHERE [{SuperItemsContract.ItemTable.Fields.PriceListItemID}] = '{Escape(byPriceListItemId)}'";
            // If several item rows share the price list item id, FirstOrDefault takes the first
            // scalar returned.
            var superItemId = SelectScalar<string>(connection, selectId).FirstOrDefault();
            if (string.IsNullOrWhiteSpace(superItemId))
            {
                return null;
            }

            var superItem = new SuperItem();
            superItem.Id = superItemId;
            return PopulateSuperItem(connection, superItem, cultureCodeFilter);
        }

        /// <summary>
        /// Fills the given super item, whose Id must already be set, from the super item with its
        /// translations, its attributes with translations, each new attribute's values, and its
        /// items with one map query per item. Name, Desc, Attributes and Items are replaced by new
        /// empty containers first, so any earlier content is dropped, and the same instance is
        /// returned.
        /// </summary>
        private SuperItem PopulateSuperItem(SqliteConnection connection, SuperItem superItem, string cultureCodeFilter = WILDCARD)
        {
            if (string.IsNullOrWhiteSpace(cultureCodeFilter))
            {
                cultureCodeFilter = WILDCARD;
            }

            // The filter and the id are escaped once here and reused in the queries below.
            cultureCodeFilter = Escape(cultureCodeFilter);

            var superItemId = Escape(superItem.Id);
            var select = $"SELECT [{SuperItemsContract.SuperItemTable.Fields.Rank}], [{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.Name}], [{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.Desc}], [{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.CultureCode}] " +
                $"FROM [{SuperItemsContract.SuperItemTable.TABLE_NAME}] " +
                $"JOIN [{SuperItemsContract.SuperItemTranslatedPropertiesTable.TABLE_NAME}] ON [{SuperItemsContract.SuperItemTable.TABLE_NAME}].{SuperItemsContract.SuperItemTable.Fields.ID} = {SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.SuperItemID} " +
                $"WHERE [{SuperItemsContract.SuperItemTable.TABLE_NAME}].{SuperItemsContract.SuperItemTable.Fields.ID} = '{superItemId}' AND [{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.CultureCode}] LIKE '{cultureCodeFilter}'";
            using (var reader = SelectData(connection, select).FirstOrDefault())
            {
                var rankOrdinal = reader.GetOrdinal(SuperItemsContract.SuperItemTable.Fields.Rank);
                var nameOrdinal = reader.GetOrdinal(SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.Name);
                var descOrdinal = reader.GetOrdinal(SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.Desc);
                var cultureCodeOrdinal = reader.GetOrdinal(SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.CultureCode);

                superItem.Name = new LanguageSpecificValues() { LanguageValues = new Dictionary<string, JToken>() };
                superItem.Desc = new LanguageSpecificValues() { LanguageValues = new Dictionary<string, JToken>() };
                superItem.Attributes = new List<SuperItemAttribute>();
                superItem.Items = new List<SuperItemAttributes>();

                // One row comes back per matching culture; Rank is the same on each row and is
                // simply rewritten. If no translation matches the filter, no row comes back, Rank
                // keeps its earlier value and Name and Desc stay empty.
                while (reader.Read())
                {
                    var rank = reader.GetInt32(rankOrdinal);
                    var name = reader.GetString(nameOrdinal);
                    var desc = reader.GetString(descOrdinal);
                    var cultureCode = reader.GetString(cultureCodeOrdinal);

                    superItem.Rank = rank;
                    superItem.Name.LanguageValues[cultureCode] = name;
                    superItem.Desc.LanguageValues[cultureCode] = desc;
                }
            }

            // Joins attributes to their translations, so an attribute with two matching cultures
            // comes back as two rows and one with no matching translation is not returned at all.
            var selectAttributes = $"SELECT [{SuperItemsContract.AttributeTable.TABLE_NAME}].{SuperItemsContract.AttributeTable.Fields.ID}, [{SuperItemsContract.AttributeTable.Fields.Rank}], [{SuperItemsContract.AttributeTranslatedPropertiesTable.Fields.Name}], [{SuperItemsContract.AttributeTranslatedPropertiesTable.Fields.CultureCode}] " +
                $"FROM [{SuperItemsContract.AttributeTable.TABLE_NAME}] " +
                $"JOIN [{SuperItemsContract.AttributeTranslatedPropertiesTable.TABLE_NAME}] ON [{SuperItemsContract.AttributeTable.TABLE_NAME}].{SuperItemsContract.AttributeTable.Fields.ID} = [{SuperItemsContract.AttributeTranslatedPropertiesTable.Fields.AttributeID}] " +
                $"WHERE [{SuperItemsContract.AttributeTable.Fields.SuperItemID}] = '{superItemId}' AND [{SuperItemsContract.AttributeTranslatedPropertiesTable.Fields.CultureCode}] LIKE '{cultureCodeFilter}'";
            using (var reader = SelectData(connection, selectAttributes).FirstOrDefault())
            {
                var idOrdinal = reader.GetOrdinal(SuperItemsContract.AttributeTable.Fields.ID);
                var rankOrdinal = reader.GetOrdinal(SuperItemsContract.AttributeTable.Fields.Rank);
                var nameOrdinal = reader.GetOrdinal(SuperItemsContract.AttributeTranslatedPropertiesTable.Fields.Name);
                var cultureCodeOrdinal = reader.GetOrdinal(SuperItemsContract.AttributeTranslatedPropertiesTable.Fields.CultureCode);

                while (reader.Read())
                {
                    var attributeId = reader.GetString(idOrdinal);
                    var rank = reader.GetInt32(rankOrdinal);
                    var name = reader.GetString(nameOrdinal);
                    var cultureCode = reader.GetString(cultureCodeOrdinal);

                    // Rows for an attribute already seen only add a culture to its name; rank and
                    // values come from its first row.
                    var attribute = superItem.Attributes.FirstOrDefault(a => a.Id == attributeId);
                    if (attribute != null)
                    {
                        attribute.AttributeName.LanguageValues[cultureCode] = name;
                    }
                    else
                    {
                        attribute = new SuperItemAttribute()
                        {
                            Id = attributeId,
                            Rank = rank,
                            AttributeName = new LanguageSpecificValues()
                            {
                                LanguageValues = new Dictionary<string, JToken>()
                                {
                                    { cultureCode, name }
                                }
                            },
                            Values = new List<SuperItemAttributeValues>()
                        };

                        // Values are fetched once per attribute, on its first row, with the same
                        // culture filter, and their rows are merged by value id the same way
                        // attributes are.
                        var selectAttributeValues = $"SELECT [{SuperItemsContract.AttributeValueTable.TABLE_NAME}].{SuperItemsContract.AttributeValueTable.Fields.ID}, [{SuperItemsContract.AttributeValueTable.Fields.Rank}], [{SuperItemsContract.AttributeValueTable.Fields.Sort}], [{SuperItemsContract.AttributeValueTranslatedPropertiesTable.Fields.Value}], [{SuperItemsContract.AttributeValueTranslatedPropertiesTable.Fields.CultureCode}] " +
                            $"FROM [{SuperItemsContract.AttributeValueTable.TABLE_NAME}] " +
                            $"JOIN {SuperItemsContract.AttributeValueTranslatedPropertiesTable.TABLE_NAME} ON [{SuperItemsContract.AttributeValueTable.TABLE_NAME}].{SuperItemsContract.AttributeValueTable.Fields.ID} = [{SuperItemsContract.AttributeValueTranslatedPropertiesTable.Fields.AttributeValueID}] " +
                            $"WHERE {SuperItemsContract.AttributeValueTable.Fields.AttributeID} = '{Escape(attributeId)}' AND {SuperItemsContract.AttributeValueTranslatedPropertiesTable.Fields.CultureCode} LIKE '{cultureCodeFilter}'";
                        using (var valueReader = SelectData(connection, selectAttributeValues).FirstOrDefault())
                        {
                            var attributeValueIdOrdinal = valueReader.GetOrdinal(SuperItemsContract.AttributeValueTable.Fields.ID);
                            var sortOrdinal = valueReader.GetOrdinal(SuperItemsContract.AttributeValueTable.Fields.Sort);
                            var rankValueOrdinal = valueReader.GetOrdinal(SuperItemsContract.AttributeValueTable.Fields.Rank);
                            var nameValueOrdinal = valueReader.GetOrdinal(SuperItemsContract.AttributeValueTranslatedPropertiesTable.Fields.Value);
                            var cultureCodeValueOrdinal = valueReader.GetOrdinal(SuperItemsContract.AttributeValueTranslatedPropertiesTable.Fields.CultureCode);

                            while (valueReader.Read())
                            {
                                var attributeValueId = valueReader.GetString(attributeValueIdOrdinal);
                                var rankValue = valueReader.GetInt32(rankValueOrdinal);
                                var sort = valueReader.GetInt32(sortOrdinal);
                                var nameValue = valueReader.GetString(nameValueOrdinal);
                                var cultureCodeValue = valueReader.GetString(cultureCodeValueOrdinal);

                                // A repeated value id adds another culture; a new id keeps the
                                // rank and sort from its first row.
                                var value = attribute.Values.FirstOrDefault(v => v.Id == attributeValueId);
                                if (value != null)
                                {
                                    value.Value.LanguageValues[cultureCodeValue] = nameValue;
                                }
                                else
                                {
                                    value = new SuperItemAttributeValues()
                                    {
                                        Id = attributeValueId,
                                        Rank = rankValue,
                                        Sort = sort,
                                        Value = new LanguageSpecificValues()
                                        {
                                            LanguageValues = new Dictionary<string, JToken>()
                                            {
                                                { cultureCodeValue, nameValue }
                                            }
                                        }
                                    };

                                    attribute.Values.Add(value);
                                }
                            }
                        }

                        // Attributes are added in the order their first rows arrive; the query has
                        // no ORDER BY, so SQLite decides that order.
                        superItem.Attributes.Add(attribute);
                    }
                }
            }

            // Items are read without a culture filter; for each one a map query fills Attributes
            // with attribute id to attribute value id pairs, the layout Insert wrote.
            var selectItems = $"SELECT [{SuperItemsContract.ItemTable.TABLE_NAME}].{SuperItemsContract.ItemTable.Fields.ID}, [{SuperItemsContract.ItemTable.Fields.Rank}], [{SuperItemsContract.ItemTable.Fields.PriceListItemID}] " +
                $"FROM [{SuperItemsContract.ItemTable.TABLE_NAME}] " +
                $"WHERE [{SuperItemsContract.ItemTable.Fields.SuperItemID}] = '{superItemId}'";
            using (var reader = SelectData(connection, selectItems).FirstOrDefault())
            {
                var idOrdinal = reader.GetOrdinal(SuperItemsContract.ItemTable.Fields.ID);
                var rankOrdinal = reader.GetOrdinal(SuperItemsContract.ItemTable.Fields.Rank);
                var priceListItemIdOrdinal = reader.GetOrdinal(SuperItemsContract.ItemTable.Fields.PriceListItemID);

                while (reader.Read())
                {
                    var itemId = reader.GetString(idOrdinal);
                    var rank = reader.GetInt32(rankOrdinal);
                    var priceListItemId = reader.GetString(priceListItemIdOrdinal);

                    var item = new SuperItemAttributes()
                    {
                        Id = itemId,
                        Rank = rank,
                        ItemId = priceListItemId,
                        Attributes = new LanguageSpecificValues()
                        {
                            LanguageValues = new Dictionary<string, JToken>()
                        }
                    };

                    var attributeValues = $"SELECT [{SuperItemsContract.ItemAttributeValueMapTable.Fields.AttributeID}], [{SuperItemsContract.ItemAttributeValueMapTable.Fields.AttributeValueID}] " +
                        $"FROM [{SuperItemsContract.ItemAttributeValueMapTable.TABLE_NAME}] " +
                        $"WHERE [{SuperItemsContract.ItemAttributeValueMapTable.Fields.ItemID}] = '{Escape(itemId)}'";
                    using (var valueReader = SelectData(connection, attributeValues).FirstOrDefault())
                    {
                        var attributeIdOrdinal = valueReader.GetOrdinal(SuperItemsContract.ItemAttributeValueMapTable.Fields.AttributeID);
                        var attributeValueIdOrdinal = valueReader.GetOrdinal(SuperItemsContract.ItemAttributeValueMapTable.Fields.AttributeValueID);

                        while (valueReader.Read())
                        {
                            var attributeId = valueReader.GetString(attributeIdOrdinal);
                            var attributeValueId = valueReader.GetString(attributeValueIdOrdinal);

                            // Keyed by attribute id, so a second row for the same attribute
                            // overwrites the first.
                            item.Attributes.LanguageValues[attributeId] = attributeValueId;
                        }
                    }

                    superItem.Items.Add(item);
                }
            }

            return superItem;
        }

        /// <summary>
        /// Same lookup as the first step of Select, but returns only the super item id, or null
        /// when nothing matches, without loading the item.
        /// </summary>
        public string SelectId(SqliteConnection connection, string byPriceListItemId)
        {
            var selectId = $"SELECT [{SuperItemsContract.ItemTable.Fields.SuperItemID}] " +
                $"FROM [{SuperItemsContract.ItemTable.TABLE_NAME}] " +
                $"WHERE [{SuperItemsContract.ItemTable.Fields.PriceListItemID}] = '{Escape(byPriceListItemId)}'";
            var superItemId = SelectScalar<string>(connection, selectId).FirstOrDefault();

            return superItemId;
        }

        /// <summary>
        /// Picks the price list item id of the lowest-ranked item of the super item; e.g. items
        /// ranked 3 and 1 yield the one ranked 1. Returns null when the super item has no items.
        /// </summary>
        public string SelectPriceListItemId(SqliteConnection connection, string superItemId)
        {
            var select = $"SELECT [{SuperItemsContract.ItemTable.Fields.PriceListItemID}] " +
                $"FROM [{SuperItemsContract.ItemTable.TABLE_NAME}] " +
                $"WHERE [{SuperItemsContract.ItemTable.Fields.SuperItemID}] = '{Escape(superItemId)}' " +
                $"ORDER BY [{SuperItemsContract.ItemTable.Fields.Rank}] ASC " +
                $"LIMIT 1";
            var priceListItemId = SelectScalar<string>(connection, select).FirstOrDefault();

            return priceListItemId;
        }

        /// <summary>
        /// Returns only the names, keyed by culture code, for cultures matching the filter. Unlike
        /// the other selects, a blank filter is not replaced with "%", and an unknown id gives an
        /// empty result rather than null.
        /// </summary>
        public LanguageSpecificValues SelectTranslatedNames(SqliteConnection connection, string bySuperItemId, string cultureCodeFilter = WILDCARD)
        {
            var select = $"SELECT [{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.Name}], [{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.CultureCode}] " +
                $"FROM [{SuperItemsContract.SuperItemTable.TABLE_NAME}] " +
                $"JOIN [{SuperItemsContract.SuperItemTranslatedPropertiesTable.TABLE_NAME}] ON [{SuperItemsContract.SuperItemTable.TABLE_NAME}].{SuperItemsContract.SuperItemTable.Fields.ID} = {SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.SuperItemID} " +
                $"WHERE [{SuperItemsContract.SuperItemTable.TABLE_NAME}].{SuperItemsContract.SuperItemTable.Fields.ID} = '{Escape(bySuperItemId)}' AND [{SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.CultureCode}] LIKE '{Escape(cultureCodeFilter)}'";

            var translatedName = new LanguageSpecificValues() { LanguageValues = new Dictionary<string, JToken>() };
            using (var reader = SelectData(connection, select).FirstOrDefault())
            {
                var nameOrdinal = reader.GetOrdinal(SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.Name);
                var cultureOrdinial = reader.GetOrdinal(SuperItemsContract.SuperItemTranslatedPropertiesTable.Fields.CultureCode);

                while (reader.Read())
                {
                    var name = reader.GetString(nameOrdinal);
                    var culture = reader.GetString(cultureOrdinial);

                    translatedName.LanguageValues[culture] = name;
                }
            }

            return translatedName;
        }

        /// <summary>
        /// Doubles each single quote for use inside a SQL string literal; null stays null, which
        /// string interpolation then renders as empty text.
        /// </summary>
        private static string Escape(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
