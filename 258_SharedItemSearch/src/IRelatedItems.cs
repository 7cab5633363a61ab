/*
 * Contract for a related-items table built from a map of keys to string arrays, queried per catSel
 * in synchronous and Task forms, and dropped or probed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.ItemSearch
{
	public interface IRelatedItems : IDisposable
	{
		//Create
		void CreateRelatedItemsTable(Dictionary<string, string[]> entries);

		//Get
		Task<bool> HasRelatedItemsAsync(string catSel);
		bool HasRelatedItems(string catSel);

		Task<List<string>> GetRelatedItemsAsync(string catSel);
		List<string> GetRelatedItems(string catSel);

		//Drop
		Task DeleteRelatedItemsTableAsync();
		void DeleteRelatedItemsTable();

		bool RelatedItemsTableExists();
	}
}
