/*
 * Contract for a price-list item search. A single search text fills CurrentSearchItems, and usage
 * counts can reorder those results. The price list's storage can be created, dropped, probed and
 * read by item id. Each long-running operation comes in a synchronous form and a Task form.
 */
using Mobile.Lucene.Index;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Lucene.Net.Util;

namespace Shared.ItemSearch
{
	public interface IItemSearch : IDisposable
	{
		#region search

		string PriceListName { get; set; }

        List<PLItem> CurrentSearchItems { get; }
	    List<PLItem> CurrentItemsSortedWithoutUsageWeight { get; }

		/// <summary>
		/// searchQueryCount caps how many hits are taken; the Int32.MaxValue default applies only
		/// when the call is made through this interface type.
		/// </summary>
		Task UpdateSearchAsync(string searchText, CancellationToken token, int searchQueryCount = Int32.MaxValue);
		void UpdateSearch(string searchText, CancellationToken token, int searchQueryCount = Int32.MaxValue);

		#endregion

		#region Table Management

		//Create

		Task CreatePriceListTableAsync(List<PriceListEntry> priceListEntries, List<SynonymEntry> synonyms);
		void CreatePriceListTable(List<PriceListEntry> priceListEntries, List<SynonymEntry> synonyms);


		#endregion

		#region Usage ranking

		Task IncrementItemUseAsync(string catSel);
		void IncrementItemUse(string catSel);

		#endregion

		#region other

		//Drop

		Task DropPriceListTableAsync();
		void DropPriceListTable();

		Task DropAllPriceListTablesAsync();
		void DropAllPriceListTables();
		bool PriceListExists();
		bool PriceListHasItems();
		bool PriceListExistsForAnyCulture();

		List<PLItem> GetItems(List<string> itemIdsFilter);

		#endregion
	}
}
