/*
 * Defines the price-list search contract that LuceneSearch implements: build or drop a price
 * list's index, run a text search that fills CurrentSearchItems, and record item use so that later
 * searches rank used items higher. Most operations come as a blocking method plus an async twin.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Lucene.Index;

namespace Shared.ItemSearch
{
	public interface IConnectionHandler
	{
		Mono.Data.Sqlite.SqliteConnection CreateConnection(string path);
	}

	public interface IItemSearch : IDisposable
	{
		string PriceListName { get; set; }
		List<PLItem> CurrentSearchItems { get; }
		List<PLItem> CurrentItemsSortedWithoutUsageWeight { get; }
		/// <summary>
		/// The default count asks for every hit, and LuceneSearch passes it to the searcher as the
		/// hit limit.
		/// </summary>
		Task UpdateSearchAsync(string searchText, CancellationToken token, int searchQueryCount = int.MaxValue);
		void UpdateSearch(string searchText, CancellationToken token, int searchQueryCount = int.MaxValue);
		Task CreatePriceListTableAsync(List<PriceListEntry> priceListEntries, List<SynonymEntry> synonyms);
		void CreatePriceListTable(List<PriceListEntry> priceListEntries, List<SynonymEntry> synonyms);
		Task IncrementItemUseAsync(string catSel);
		void IncrementItemUse(string catSel);
		Task DropPriceListTableAsync();
		void DropPriceListTable();
		Task DropAllPriceListTablesAsync();
		void DropAllPriceListTables();
		bool PriceListExists();
		bool PriceListHasItems();
		bool PriceListExistsForAnyCulture();
	}
}
