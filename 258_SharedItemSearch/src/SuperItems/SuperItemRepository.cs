/*
 * Downloads super items for a country, keeps them in local storage and answers lookups from it.
 * The constructor creates the super items database in the given directory and registers it as the
 * ISuperItemsDatabase singleton before creating the DAO. FetchSuperItems replaces the stored items
 * with a fresh download, and the getters forward to the DAO.
 */
using Shared.ItemSearch.SuperItems.DataAccess;
using Shared.ItemSearch.SuperItems.Database;
using Shared.IoC;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems
{
    public class SuperItemRepository : ISuperItemRepository
    {
        private readonly ISuperItemsDAO _superItemsDAO;
        private readonly ISuperItemsService _superItemsService;

        public SuperItemRepository(string databaseDirectory, ISuperItemsService superItemsService)
        {
            InitializeDatabase(databaseDirectory);
            _superItemsDAO = new SuperItemsDAO();
            _superItemsService = superItemsService;
        }

        private void InitializeDatabase(string databaseDirectory)
        {
            var database = SuperItemsDatabase.Create(databaseDirectory);
            IoCContainer.Instance.RegisterAsSingleton<ISuperItemsDatabase, SuperItemsDatabase>(database);
        }

        public Task<bool> FetchSuperItems(string countryCode)
        {
            return Task<bool>.Factory.StartNew(() =>
            {
                try
                {
                    // Blocks the worker thread on the download. A failed download throws here,
                    // before ClearDatabase runs, so the stored items stay as they were and the
                    // method returns false.
                    var result = _superItemsService.DownloadSuperItemsTask(countryCode).Result;
                    var superItems = result.superitems;
                    StoreToDatabase(superItems);
                    return true;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    return false;
                }
            });
        }

        public SuperItem GetFrom(string priceListItemId)
        {
            // Forwards the id with an empty string as the DAO's second argument.
            return _superItemsDAO.Get(priceListItemId, string.Empty);
        }

        public List<SuperItem> GetSuperItemSelectionItems(string cultureCodeFilter, List<string> priceListItemIdsFilter, string searchTermFilter, bool orderByRank = false)
        {
            return _superItemsDAO.GetSuperItemSelectionItems(cultureCodeFilter, priceListItemIdsFilter, searchTermFilter, orderByRank);
        }

        /// <summary>
        /// Clears first, so the store holds only the latest download rather than a merge with
        /// earlier ones.
        /// </summary>
        private void StoreToDatabase(List<SuperItem> superItems)
        {
            _superItemsDAO.ClearDatabase();
            _superItemsDAO.Add(superItems);
        }
    }
}
