/*
 * Stores super items in a SQLite file as eight related tables and reads them back. These are the
 * super items, attributes, attribute values, the translated properties of each, the items, and a
 * map from items to attribute values. Create builds the object, then creates the file and the
 * tables if they are absent; callers pass an open connection into each later call. Insert flattens
 * one super item into a list of insert statements, parents before children. Select finds a super
 * item by price-list item id, and PopulateSuperItem rebuilds it with nested queries.
 * SelectSuperItemSelectionItems runs one joined query and groups its rows into super items that
 * carry only a name, a rank and their items.
 */
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.Caching;
using Shared.ItemSearch.SuperItems.Database;
using Shared.IoC;
using Shared.Logging;
using AnalyticsStrings = Shared.Logging.AnalyticsStrings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.Database
{
    public class SuperItemsDatabase : BaseSqliteDatabase, ISuperItemsDatabase
    {
        private const int DATABASE_VERSION = 1;
        private const string DATABASE_FILE_NAME = "SuperItems.db";
        /// <summary>
        /// Set once in the constructor from MakeConnectionString and never changed;
        /// ConnectionString exposes it so connections elsewhere open the same file.
        /// </summary>
        private string _connectionString = null;

        #region Public Properties

        public override int DatabaseVersion
        {
            get
            {
                return DATABASE_VERSION;
            }
        }

        public override string DatabaseFileName
        {
            get
            {
                return DATABASE_FILE_NAME;
            }
        }

        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
        }

        #endregion

        /// <summary>
        /// The constructor is private, so this is the way to get an instance; InitializeDatabase
        /// runs only after the constructor has filled the connection string it depends on.
        /// </summary>
        public static SuperItemsDatabase Create(string directory)
        {
            var database = new SuperItemsDatabase(directory);
            database.InitializeDatabase(directory);
            return database;
        }
        
        #region Private Methods

        private SuperItemsDatabase(string directory) : base(directory)
        {
            _connectionString = MakeConnectionString();
        }

        /// <summary>
        /// The file is created first if it is missing. A short-lived connection, closed by the
        /// using block, then checks for the tables and creates them if the check fails.
        /// </summary>
        protected override void InitializeDatabase(string directory)
        {
            if (!FileExists())
            {
                CreateFile();
            }

            using (var connection = new SqliteConnection(this.ConnectionString))
            {
                connection.Open();
                if (!TablesExist(connection))
                {
                    CreateTables(connection);
                }
            }
        }

        /// <summary>
        /// Compares only a count of tables, not their names: any eight user tables pass. For
        /// example, if seven of the eight exist the count is 7, the method returns false and
        /// CreateTables runs again.
        /// </summary>
        protected override bool TablesExist(SqliteConnection connection)
        {
            var expectedTableNames = new List<string> {
                SuperItemsContract.SuperItemTable.TABLE_NAME,
                SuperItemsContract.SuperItemTranslatedPropertiesTable.TABLE_NAME,
                SuperItemsContract.AttributeTable.TABLE_NAME,
                SuperItemsContract.AttributeTranslatedPropertiesTable.TABLE_NAME,
                SuperItemsContract.AttributeValueTable.TABLE_NAME,
                SuperItemsContract.AttributeValueTranslatedPropertiesTable.TABLE_NAME,
                SuperItemsContract.ItemTable.TABLE_NAME,
                SuperItemsContract.ItemAttributeValueMapTable.TABLE_NAME
            };

            // sqlite_master lists every table in the file; android_metadata and sqlite_sequence
            // are left out because they are not among the contract tables.
            var selectCount = SelectScalar<long>(connection, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name != 'android_metadata' AND name != 'sqlite_sequence'");

            // An empty result makes FirstOrDefault yield 0, which never equals the eight expected
            // names, so the tables get created.
            return (selectCount.FirstOrDefault() == expectedTableNames.Count);
        }

        /// <summary>
        /// A null or blank filter becomes the LIKE wildcard "%", which matches any culture code.
        /// Any other filter is upper-cased, so "en-us" becomes "EN-US". LIKE wildcards inside a
        /// caller's filter stay active.
        /// </summary>
        void CleanCultureCodeFilter(ref string cultureCodeFilter)
        {
            if (string.IsNullOrWhiteSpace(cultureCodeFilter))
            {
                cultureCodeFilter = WILDCARD;
            }

            cultureCodeFilter = cultureCodeFilter.ToUpper();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil. A null value stays null, and string concatenation then turns it into an
        /// empty literal ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region Database Interfaces

        /// <summary>
        /// All eight create statements go to the base Create together. Any exception is logged with
        /// the connection state and swallowed, so the caller is not told that creation failed.
        /// </summary>
        public override void CreateTables(SqliteConnection connection)
        {
            try
            {
                Create(connection, 
                    true,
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
            catch (Exception e)
            {
                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                var errorDetails = new Dictionary<string, string>() {
                { AnalyticsStrings.LoggingKey.ConnectionState, connection.State.ToString() }
                };
                logger.LogException(ExceptionLevel.Error, e, errorDetails);
            }
        }

        /// <summary>
        /// Same pattern as CreateTables, with the drop statements: a failure is logged with the
        /// connection state and not rethrown.
        /// </summary>
        public override void DeleteTables(SqliteConnection connection)
        {
            try
            {
                Delete(connection,
                    true,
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
            catch (Exception e)
            {
                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                var errorDetails = new Dictionary<string, string>() {
                { AnalyticsStrings.LoggingKey.ConnectionState, connection.State.ToString() }
                };
                logger.LogException(ExceptionLevel.Error, e, errorDetails);
            }
        }

        /// <summary>
        /// Each super item is inserted on its own, and a failure inside one insert is logged there,
        /// so the loop goes on with the next item. An empty collection does nothing.
        /// </summary>
        public void Insert(SqliteConnection connection, ICollection<SuperItem> items)
        {
            foreach (var item in items)
            {
                Insert(connection, item);
            }
        }

        /// <summary>
        /// Builds every statement first, in parent-before-child order: the super item row, its
        /// translated rows, then each attribute followed by its names, its values and their names,
        /// and last each item with its attribute-value map rows. The whole list is handed to the
        /// base Insert in one call.
        /// </summary>
        public void Insert(SqliteConnection connection, SuperItem superItem)
        {
            var insertCommands = new List<string>();

            insertCommands.Add(
                SuperItemsContract.SuperItemTable.Insert(superItem.Id, superItem.Rank)
            );

            // Takes the union of the cultures in Name and Desc so a culture present in only one of
            // them still gets a row. For example, Name in EN and FR with Desc only in EN gives two
            // rows; the FR row gets an empty description whenever the indexer yields null.
            var languages = superItem.Name.LanguageValues.Keys.Union(superItem.Desc.LanguageValues.Keys);

            foreach (var cultureCode in languages)
            {
                var name = superItem.Name[cultureCode] ?? string.Empty;
                var desc = superItem.Desc[cultureCode] ?? string.Empty;

                var hierarchyInsertCommand = SuperItemsContract.SuperItemTranslatedPropertiesTable.Insert(superItem.Id, cultureCode, name, desc);
                insertCommands.Add(hierarchyInsertCommand);
            }

            foreach (var attribute in superItem.Attributes)
            {
                var attributeInsertCommand = SuperItemsContract.AttributeTable.Insert(attribute.Id, superItem.Id, attribute.Rank);
                insertCommands.Add(attributeInsertCommand);

                foreach (var kvp in attribute.AttributeName.LanguageValues)
                {
                    var cultureCode = kvp.Key;
                    var name = attribute.AttributeName[cultureCode] ?? string.Empty;

                    var attributeTranslatedPropertyInsertCommand = SuperItemsContract.AttributeTranslatedPropertiesTable.Insert(attribute.Id, cultureCode, name);

                    insertCommands.Add(attributeTranslatedPropertyInsertCommand);
                }

                foreach (var value in attribute.Values)
                {
                    var attributeValueInsertCommand = SuperItemsContract.AttributeValueTable.Insert(value.Id, attribute.Id, value.Rank, value.Sort);
                    insertCommands.Add(attributeValueInsertCommand);

                    foreach (var kvp in value.Value.LanguageValues)
                    {
                        var cultureCode = kvp.Key;
                        var valueString = value.Value[cultureCode] ?? string.Empty;

                        var valueTranslatedPropertyInsertCommand = SuperItemsContract.AttributeValueTranslatedPropertiesTable.Insert(value.Id, cultureCode, valueString);

                        insertCommands.Add(valueTranslatedPropertyInsertCommand);
                    }
                }
            }

            foreach (var item in superItem.Items)
            {
                var itemValueInsertCommand = SuperItemsContract.ItemTable.Insert(item.Id, superItem.Id, item.Rank, item.ItemId);
                insertCommands.Add(itemValueInsertCommand);

                // Here the LanguageValues dictionary is used as a plain map: the key is an
                // attribute id and the value is the chosen attribute value id, not a culture and a
                // text. PopulateSuperItem fills it back the same way.
                foreach (var kvp in item.Attributes.LanguageValues)
                {
                    var attributeId = kvp.Key;
                    var attributeValueId = item.Attributes[attributeId];

                    var itemAttributeValueMapInsertCommand = SuperItemsContract.ItemAttributeValueMapTable.Insert(item.Id, attributeId, attributeValueId);
                    insertCommands.Add(itemAttributeValueMapInsertCommand);
                }
            }

            // A failure is logged with the connection state and the super item id and then
            // swallowed, so Insert returns normally either way.
            try
            {
                Insert(connection, true, insertCommands.ToArray());
            }
            catch (Exception e)
            {
                IMobileLogger logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                logger.LogException(ExceptionLevel.Error, e, new Dictionary<string, string>()
                {
                    { AnalyticsStrings.LoggingKey.ConnectionState, connection.State.ToString() },
                    { AnalyticsStrings.LoggingKey.SuperItemID, superItem.Id }
                });
            }
        }

        /// <summary>
        /// Finds the super item that owns the first item row with this price-list item id. It
        /// returns null when no row matches or the stored id is blank. A null id is queried as an
        /// empty literal.
        /// </summary>
        public SuperItem Select(SqliteConnection connection, string byPriceListItemId, string cultureCodeFilter = WILDCARD)
        {
            CleanCultureCodeFilter(ref cultureCodeFilter);

            var statement = "SELECT [super_item_id] FROM [item] WHERE [price_list_item_id] = '" + EscapeSqlLiteral(byPriceListItemId) + "'";
            var result = SelectScalar<string>(connection, statement);

            var superItemId = result.FirstOrDefault();

            if (string.IsNullOrWhiteSpace(superItemId))
            {
                return null;
            }

            var item = new SuperItem
            {
                Id = superItemId
            };

            // The object holds only its id at this point; PopulateSuperItem fills in the rest from
            // the same connection.
            return PopulateSuperItem(connection, item, cultureCodeFilter);
        }

        /// <summary>
        /// Rebuilds a super item from its id in four stages. First the rank and the per-culture
        /// name and description. Then the attributes, each with its values, filtered by culture.
        /// Then every item, which is not filtered by culture. Last, for each item, its
        /// attribute-value map. Fresh dictionaries and lists replace whatever the passed object
        /// held.
        /// </summary>
        private SuperItem PopulateSuperItem(SqliteConnection connection, SuperItem superItem, string cultureCodeFilter = WILDCARD)
        {
            CleanCultureCodeFilter(ref cultureCodeFilter);

            var superItemId = superItem.Id;
            var escapedSuperItemId = EscapeSqlLiteral(superItemId);
            var escapedCultureCodeFilter = EscapeSqlLiteral(cultureCodeFilter);

            var select = "SELECT [rank], [name], [description], [culture_code] FROM [super_item] " +
                "JOIN [super_item_translated_properties] ON [super_item]._id = super_item_id " +
                "WHERE [super_item]._id = '" + escapedSuperItemId + "' AND [culture_code] LIKE '" + escapedCultureCodeFilter + "'";

            // SelectData yields readers and only the first is used; the using block disposes it.
            // With no matching rows, Name and Desc stay empty and Rank is left as it was, because
            // the collections are created before the loop.
            using (var reader = SelectData(connection, select).FirstOrDefault())
            {
                var rankOrdinal = reader.GetOrdinal("rank");
                var nameOrdinal = reader.GetOrdinal("name");
                var descOrdinal = reader.GetOrdinal("description");
                var cultureCodeOrdinal = reader.GetOrdinal("culture_code");

                superItem.Name = new LanguageSpecificValues()
                {
                    LanguageValues = new Dictionary<string, JToken>()
                };

                superItem.Desc = new LanguageSpecificValues()
                {
                    LanguageValues = new Dictionary<string, JToken>()
                };

                superItem.Attributes = new List<SuperItemAttribute>();
                superItem.Items = new List<SuperItemAttributes>();

                while (reader.Read())
                {
                    var rank = reader.GetInt32(rankOrdinal);

                    var name = reader.GetString(nameOrdinal);
                    var desc = reader.GetString(descOrdinal);
                    var cultureCode = reader.GetString(cultureCodeOrdinal);

                    // The rank comes from the super_item side of the join, so every row carries
                    // the same value and overwriting it on each row is harmless.
                    superItem.Rank = rank;

                    superItem.Name.LanguageValues[cultureCode] = name;
                    superItem.Desc.LanguageValues[cultureCode] = desc;
                }
                
            }

            // Returns one row per attribute per matching culture. An attribute named in EN and FR
            // therefore appears twice, and the merge below combines those rows.
            select = "SELECT [attribute]._id, [rank], [name], [culture_code] FROM [attribute] " +
                "JOIN [attribute_translated_properties] ON [attribute]._id = [attribute_id] " +
                "WHERE [super_item_id] = '" + escapedSuperItemId + "' AND [culture_code] LIKE '" + escapedCultureCodeFilter + "'";

            using (var attributeReader = SelectData(connection, select).FirstOrDefault())
            {
                var attributeIdOrdinal = attributeReader.GetOrdinal("_id");
                var rankOrdinal = attributeReader.GetOrdinal("rank");
                var nameOrdinal = attributeReader.GetOrdinal("name");
                var cultureCodeOrdinal = attributeReader.GetOrdinal("culture_code");

                while (attributeReader.Read())
                {
                    var attributeId = attributeReader.GetString(attributeIdOrdinal);
                    var rank = attributeReader.GetInt32(rankOrdinal);

                    var name = attributeReader.GetString(nameOrdinal);
                    var cultureCode = attributeReader.GetString(cultureCodeOrdinal);

                    // The first row for an attribute creates it; later rows for the same id only
                    // add another culture's name.
                    var existingAttribute = superItem.Attributes.FirstOrDefault(a => a.Id == attributeId);

                    if (existingAttribute != null)
                    {
                        existingAttribute.AttributeName.LanguageValues[cultureCode] = name;
                    }
                    else
                    {
                        var superItemAttribute = new SuperItemAttribute
                        {
                            Id = attributeId,
                            Rank = rank,
                            AttributeName = new LanguageSpecificValues()
                            {
                                LanguageValues = new Dictionary<string, JToken>() { { cultureCode, name } }
                            },
                            Values = new List<SuperItemAttributeValues>()
                        };

                        // Runs only when an attribute is first seen, so its values are loaded once
                        // even though the attribute's rows repeat per culture. For example, with
                        // EN and FR names the EN row creates the attribute and queries its values,
                        // and the FR row only adds the FR name.
                        select = "SELECT [attribute_value]._id, [rank], [sort], [value], [culture_code] FROM [attribute_value] " +
                            "JOIN attribute_value_translated_properties ON [attribute_value]._id = attribute_value_id " +
                            "WHERE attribute_id = '" + EscapeSqlLiteral(attributeId) + "' AND culture_code LIKE '" + escapedCultureCodeFilter + "'";

                        using (var valueReader = SelectData(connection, select).FirstOrDefault())
                        {
                            var valueIdOrdinal = valueReader.GetOrdinal("_id");
                            var sortOrdinal = valueReader.GetOrdinal("sort");
                            var rankValueOrdinal = valueReader.GetOrdinal("rank");
                            var valueOrdinal = valueReader.GetOrdinal("value");
                            var cultureCodeValueOrdinal = valueReader.GetOrdinal("culture_code");

                            while (valueReader.Read())
                            {
                                var attributeValueId = valueReader.GetString(valueIdOrdinal);
                                var rankValue = valueReader.GetInt32(rankValueOrdinal);
                                var sort = valueReader.GetInt32(sortOrdinal);

                                var value = valueReader.GetString(valueOrdinal);
                                var cultureCodeValue = valueReader.GetString(cultureCodeValueOrdinal);

                                // Values merge the same way: one value row per culture, with later
                                // rows for a known value id adding only that culture's text.
                                var existingValue = superItemAttribute.Values.FirstOrDefault(v => v.Id == attributeValueId);

                                if (existingValue != null)
                                {
                                    existingValue.Value.LanguageValues[cultureCodeValue] = value;
                                }
                                else
                                {
                                    var itemValue = new SuperItemAttributeValues
                                    {
                                        Id = attributeValueId,
                                        Rank = rankValue,
                                        Sort = sort,
                                        Value = new LanguageSpecificValues()
                                        {
                                            LanguageValues = new Dictionary<string, JToken>() { { cultureCodeValue, value } }
                                        }
                                    };

                                    superItemAttribute.Values.Add(itemValue);
                                }
                            }
                        }

                        // The attribute is added after its values are loaded, so the duplicate
                        // search above never finds a half-built entry.
                        superItem.Attributes.Add(superItemAttribute);
                    }
                }
            }

            // This query has no culture condition, so every item of the super item is returned
            // whatever cultureCodeFilter says.
            select = "SELECT [item]._id, [rank], [price_list_item_id] FROM [item] " +
                "WHERE [super_item_id] = '" + escapedSuperItemId + "'";

            using (var itemsReader = SelectData(connection, select).FirstOrDefault())
            {
                var itemIdOrdinal = itemsReader.GetOrdinal("_id");
                var rankOrdinal = itemsReader.GetOrdinal("rank");
                var priceListItemIdOrdinal = itemsReader.GetOrdinal("price_list_item_id");

                while (itemsReader.Read())
                {
                    var itemId = itemsReader.GetString(itemIdOrdinal);
                    var rank = itemsReader.GetInt32(rankOrdinal);

                    var priceListItemId = itemsReader.GetString(priceListItemIdOrdinal);

                    var item = new SuperItemAttributes
                    {
                        Id = itemId,
                        Rank = rank,
                        ItemId = priceListItemId,
                        Attributes = new LanguageSpecificValues()
                        {
                            LanguageValues = new Dictionary<string, JToken>()
                        }
                    };

                    // One extra query per item, so a super item with N items costs N map queries
                    // here.
                    select = "SELECT [attribute_id], [attribute_value_id] FROM [item_attribute_value_map] " +
                        "WHERE [item_id] = '" + EscapeSqlLiteral(itemId) + "'";

                    using (var attributesReader = SelectData(connection, select).FirstOrDefault())
                    {
                        var attributeOrdinal = attributesReader.GetOrdinal("attribute_id");
                        var attributeValueOrdinal = attributesReader.GetOrdinal("attribute_value_id");

                        while (attributesReader.Read())
                        {
                            var attributeId = attributesReader.GetString(attributeOrdinal);
                            var attributeValueId = attributesReader.GetString(attributeValueOrdinal);

                            // Restores the map written by Insert: key is the attribute id, value
                            // is that item's attribute value id.
                            item.Attributes.LanguageValues[attributeId] = attributeValueId;
                        }
                    }

                    superItem.Items.Add(item);
                }
            }

            return superItem;
        }

        #endregion

        #region Selection

        /// <summary>
        /// Returns super items whose name in the filtered culture is non-empty. Each carries its
        /// id, rank, a single culture's name and its items, but no description or attributes.
        /// Without orderByRank, results follow the order of the caller's id filter when one is
        /// given.
        /// </summary>
        public List<SuperItem> SelectSuperItemSelectionItems(SqliteConnection connection, string cultureCodeFilter, List<string> priceListItemIdsFilter, string searchTermFilter, bool orderByRank = false)
        {
            var columns =
            "SELECT " +
            "\titem._id AS item__id, " +
            "\titem.super_item_id AS item_super_item_id, " +
            "\titem.price_list_item_id AS item_price_list_item_id, " +
            "\titem.rank AS item_rank, " +
            "\tsuper_item_translated_properties.name AS super_item_translated_properties_name , " +
            "\tsuper_item_translated_properties.culture_code AS super_item_translated_properties_culture_code, " +
            "\tsuper_item.rank AS super_item_rank " +
            "FROM item " +
            "\tJOIN super_item_translated_properties ON item_super_item_id=super_item_translated_properties.super_item_id " +
            "\tJOIN super_item ON item_super_item_id=super_item._id ";

            CleanCultureCodeFilter(ref cultureCodeFilter);

            // The length check drops super items whose name in that culture is empty, which is
            // what Insert stores when a name is missing for a culture.
            var statement = columns + "WHERE super_item_translated_properties_culture_code LIKE '" + EscapeSqlLiteral(cultureCodeFilter) + "' " +
            "\tAND length(super_item_translated_properties_name) > 0 ";

            // The id filter is applied only if at least one id is non-blank. Blank ids still go
            // into the IN list: for example, ["", "A1"] becomes IN ('','A1').
            var hasPriceListItemIdsFilter = priceListItemIdsFilter != null ? priceListItemIdsFilter.Any(itemId => !string.IsNullOrWhiteSpace(itemId)) : false;

            if (hasPriceListItemIdsFilter)
            {
                var itemIdsFilterString = "'" + string.Join("','", priceListItemIdsFilter.Select(EscapeSqlLiteral)) + "'";

                statement += " AND item_price_list_item_id IN (" + itemIdsFilterString + ") ";
            }

            if (!string.IsNullOrWhiteSpace(searchTermFilter))
            {
                var escapedSearchTerm = EscapeSqlLiteral(searchTermFilter);

                // Matches the term as a whole word: in the middle between spaces, at the start, at
                // the end, or as the whole name. With the term red, "Big red hat" matches through
                // '% red %' and "Redder" matches none. SQLite's LIKE ignores ASCII case, so "Red
                // hat" matches too.
                statement +=
                "\tAND (super_item_translated_properties_name LIKE '% " + escapedSearchTerm + " %' " +
                "\t\tOR super_item_translated_properties_name LIKE '" + escapedSearchTerm + " %' " +
                "\t\tOR super_item_translated_properties_name LIKE '% " + escapedSearchTerm + "' " +
                "\t\tOR super_item_translated_properties_name LIKE '" + escapedSearchTerm + "') ";
            }

            // Without this clause SQLite guarantees no row order; the id-filter reordering below
            // supplies one instead.
            if (orderByRank)
            {
                statement += " ORDER BY super_item_rank, item_rank";
            }

            var superItems = new List<SuperItem>();

            using (var reader = SelectData(connection, statement).FirstOrDefault())
            {
                // Grouping depends on the rows of one super item arriving one after another. A new
                // SuperItem starts whenever the id differs from the previous row, so rows of one
                // super item split by another would yield two entries.
                SuperItem currentSuperItem = null;

                while (reader.Read())
                {
                    var superItemId = (string)reader["item_super_item_id"];

                    if (currentSuperItem == null || (currentSuperItem.Id != superItemId))
                    {
                        // Only the first row of a group sets the name, so with a wildcard culture
                        // the super item keeps one culture's name even if several cultures match.
                        var cultureCode = (string)reader["super_item_translated_properties_culture_code"];
                        var name = (string)reader["super_item_translated_properties_name"];

                        currentSuperItem = new SuperItem
                        {
                            Id = superItemId,
                            Name = new LanguageSpecificValues()
                            {
                                LanguageValues = new Dictionary<string, JToken>()
                            },
                            Items = new List<SuperItemAttributes>(),
                            Rank = (int)(long)reader["super_item_rank"]
                        };

                        currentSuperItem.Name.LanguageValues[cultureCode] = name;

                        superItems.Add(currentSuperItem);
                    }

                    var itemRowId = (string)reader["item__id"];

                    // One item yields a row per matching culture, so an item with EN and FR names
                    // appears twice and the second row is skipped here.
                    if (currentSuperItem.Items.Any(existingItem => existingItem.Id == itemRowId))
                    {
                        continue;
                    }

                    currentSuperItem.Items.Add(new SuperItemAttributes
                    {
                        Id = itemRowId,
                        ItemId = (string)reader["item_price_list_item_id"],
                        Rank = (int)(long)reader["item_rank"]
                    });
                }
            }

            // Reorders results to follow the caller's id list when no rank order was asked for.
            // Each id maps to its position, and a repeated id keeps its last position. Every
            // returned item passed the IN filter, so each lookup finds its key.
            if (!orderByRank && hasPriceListItemIdsFilter)
            {
                var priceListItemIdToIndex = new Dictionary<string, int>();

                for (var index = 0; index < priceListItemIdsFilter.Count; index++)
                {
                    priceListItemIdToIndex[priceListItemIdsFilter[index]] = index;
                }

                foreach (var superItem in superItems)
                {
                    // Items sort by where their price-list id appears in the filter. With filter
                    // [B, A], a super item holding A and B ends with B first.
                    superItem.Items = superItem.Items
                        .OrderBy(item => priceListItemIdToIndex[item.ItemId])
                        .ToList();
                }

                // A super item sorts by its first item after the sort above, which is its earliest
                // position in the filter. Every group was created together with an item, so First
                // always finds one. With filter [B, A], the super item holding B comes before the
                // one holding only A.
                superItems = superItems
                    .OrderBy(superItem => priceListItemIdToIndex[superItem.Items.First().ItemId])
                    .ToList();
            }

            return superItems;
        }

        #endregion

        #region Constants

        /// <summary>
        /// LIKE's match-anything pattern, used as the default culture filter and as the replacement
        /// for a blank one.
        /// </summary>
        private const string WILDCARD = "%";

        #endregion
    }
}
