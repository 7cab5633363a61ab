/*
 * Keeps super items in a local database. FetchSuperItems downloads them for a country code, caches
 * the list and replaces the stored rows, while every lookup method goes through the DAO rather
 * than the cached list. Construction creates the database from the given directory and registers
 * it as a singleton in the IoC container.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.ItemSearch.SuperItems.DataAccess;
using Shared.ItemSearch.SuperItems.Database;
using Shared.ItemSearch.SuperItems.Network;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems
{
    public class SuperItemRepository : ISuperItemRepository
    {
        private readonly ISuperItemsDAO _superItemsDAO;
        private IList<SuperItem> _superItems;

        /// <summary>
        /// The database is registered before the DAO is constructed, so it is already in the
        /// container from the DAO's creation onward.
        /// </summary>
        public SuperItemRepository(string databaseDirectory)
        {
            InitializeDatabase(databaseDirectory);
            _superItemsDAO = new SuperItemsDAO();
        }

        private void InitializeDatabase(string databaseDirectory)
        {
            var database = SuperItemsDatabase.Create(databaseDirectory);
            IoCContainer.Instance.RegisterAsSingleton<ISuperItemsDatabase, SuperItemsDatabase>(database);
        }

        public Task<bool> FetchSuperItems(string countryCode)
        {
            // Runs on a pool thread and blocks on the download's Result. Any exception from the
            // download or the storage step is written to the console and reported as false instead
            // of faulting the task.
            return Task<bool>.Factory.StartNew(() =>
            {
                try
                {
                    var superItems = LoadFromNetwork(countryCode).Result.superitems;
                    _superItems = superItems;
                    StoreToDatabase(superItems);
                    return true;
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                    return false;
                }
            });
        }

        public SuperItem GetFrom(string priceListItemId)
        {
            return _superItemsDAO.Get(priceListItemId, string.Empty);
        }

        public IList<SuperItem> GetItemsWithNameContaining(string searchTerm, string cultureCode = "")
        {
            return _superItemsDAO.GetSuperItemsWithNameContaining(searchTerm, cultureCode);
        }

        public string GetIdFrom(string priceListItemId)
        {
            return _superItemsDAO.GetFrom(priceListItemId);
        }

        public string GetPriceListItemIdFor(string superItemId)
        {
            return _superItemsDAO.GetPriceListItemIdFor(superItemId);
        }

        public LanguageSpecificValues GetTranslatedNamesFrom(string superItemId)
        {
            return _superItemsDAO.GetTranslatedNamesFrom(superItemId);
        }

        private Task<Ixrerio.Data.NetworkingModels.SuperItems> LoadFromNetwork(string countryCode)
        {
            return SuperItemsService.DownloadSuperItemsTask(countryCode);
        }

        private void StoreToDatabase(List<SuperItem> superItems)
        {
            // Clearing first means the new set replaces earlier rows rather than merging with
            // them.
            _superItemsDAO.ClearDatabase();
            _superItemsDAO.Add(superItems);
        }
    }
}
