/*
 * Wraps the super item database behind ISuperItemsDAO. Every method opens its own connection from
 * SuperItemsDBConnection.CreateConnection, makes one call on it and disposes it when the using
 * block ends, so no connection or other state is held between calls. Writes insert single items or
 * whole collections. Reads translate between price-list item ids and super item ids, or fetch
 * items and their translated names.
 */
using Shared.ItemSearch.SuperItems.Database;
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.DataAccess
{
    public class SuperItemsDAO : ISuperItemsDAO
    {
        public SuperItemsDAO()
        { }

        /// <summary>
        /// Drops and then recreates the tables on one connection. The drop must come first, because
        /// recreating with IF NOT EXISTS alone would leave the existing rows in place.
        /// </summary>
        public void ClearDatabase()
        {
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                connection.DeleteTables();
                connection.CreateTables();
            }
        }

        public void Add(SuperItem item)
        {
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                connection.Insert(item);
            }
        }

        public void Add(ICollection<SuperItem> items)
        {
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                connection.Insert(items);
            }
        }

        /// <summary>
        /// The caller's culture code is discarded before the query, so the result does not vary by
        /// culture.
        /// </summary>
        public SuperItem Get(string byPriceListItemId, string cultureCodeFilter)
        {
            SuperItem item;
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                cultureCodeFilter = string.Empty; // causes errors with current backend database, not relevant for filtering rank
                item = connection.Select(byPriceListItemId, cultureCodeFilter);
            }

            return item;
        }

        public IList<SuperItem> GetSuperItemsWithNameContaining(string searchTerm, string cultureCodeFilter)
        {
            IList<SuperItem> superItems = new List<SuperItem>();
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                superItems = connection.SelectSuperItemsWithNameContaining(searchTerm, cultureCodeFilter);
            }

            return superItems;
        }

        public string GetFrom(string priceListItemId)
        {
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                return connection.SelectId(priceListItemId);
            }
        }

        public string GetPriceListItemIdFor(string superItemId)
        {
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                return connection.SelectPriceListItemId(superItemId);
            }
        }

        public LanguageSpecificValues GetTranslatedNamesFrom(string superItemId)
        {
            LanguageSpecificValues names;
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                // The culture argument here is the fixed string "%" rather than a caller value, so
                // every call asks for the same culture selection.
                names = connection.SelectTranslatedNames(superItemId, "%");
            }

            return names;
        }
    }
}
