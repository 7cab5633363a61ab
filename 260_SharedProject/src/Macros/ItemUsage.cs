/*
 * Records one use of an item, identified by its catSel string, in a search index file named
 * itemSearch.db in the preferences' database directory.
 */
using System;
using Shared.ItemSearch;
using Shared.ItemSearch.Lucene;
using Shared.Interfaces;
using Shared.Managers;
using System.IO;

namespace Shared.Project.Macros
{
    public static class ItemUsage
    {
        private static IItemSearch _itemUsageDatabaseAccess;

        /// <summary>
        /// async void: callers get no task to await, so completion and errors of the increment are
        /// not reported back to them.
        /// </summary>
        public static async void IncrementItemUse(string catSel, string plCode)
        {
            IPreferences preferences = FactoryManager.PreferenceFactory.Create();
            if (preferences.DatabaseDir == null)
            {
                return;
            }

            string fullPath = Path.Combine(preferences.DatabaseDir, "itemSearch.db");

            // Created on first use and then reused by every later call through this static field.
            if (_itemUsageDatabaseAccess == null)
            {
                _itemUsageDatabaseAccess = new LuceneSearch(fullPath, "", "", false, false);
            }

            await _itemUsageDatabaseAccess.IncrementItemUseAsync(catSel);
        }
    }
}
