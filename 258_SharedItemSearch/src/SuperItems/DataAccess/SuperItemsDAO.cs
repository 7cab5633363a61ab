/*
 * Stores and reads super items in the local database. Each method opens its own connection from
 * SuperItemsDBConnection.CreateConnection and disposes it before returning, so no connection or
 * other state is kept between calls.
 */
using System.Collections.Generic;
using Shared.ItemSearch.SuperItems.Database;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.DataAccess
{
    public class SuperItemsDAO : ISuperItemsDAO
    {
        /// <summary>
        /// Drops the tables and then creates them again on the same connection. The schema stays in
        /// place, but every row is gone.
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

        /// <summary>
        /// Inserts the whole collection through one connection instead of opening a connection per
        /// item.
        /// </summary>
        public void Add(ICollection<SuperItem> items)
        {
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                connection.Insert(items);
            }
        }

        public SuperItem Get(string byPriceListItemId, string cultureCodeFilter)
        {
            SuperItem superItem;
            using (var connection = SuperItemsDBConnection.CreateConnection())
            {
                cultureCodeFilter = string.Empty;
                superItem = connection.Select(byPriceListItemId, cultureCodeFilter);
            }

            return superItem;
        }

        public List<SuperItem> GetSuperItemSelectionItems(
            string cultureCodeFilter, 
            List<string> priceListItemIdsFilter, 
            string searchTermFilter,
            bool orderByRank = false)
        {
            // The list is returned from inside the using block, so it is fully built before the
            // connection is disposed.
            using (var conn = SuperItemsDBConnection.CreateConnection())
            {
                return conn.SelectSuperItemSelectionItems(
                    cultureCodeFilter, 
                    priceListItemIdsFilter, 
                    searchTermFilter,
                    orderByRank);
            }
        }
    }
}
