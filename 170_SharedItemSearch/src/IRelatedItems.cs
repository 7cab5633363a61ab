/*
 * Declares a disposable related-items table built from a dictionary of string arrays, queried by
 * catsel for presence or a list, in blocking and async forms.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.ItemSearch
{
	public interface IRelatedItems : IDisposable
	{
		void CreateRelatedItemsTable(Dictionary<string, string[]> entries);
		Task<bool> HasRelatedItemsAsync(string catSel);
		bool HasRelatedItems(string catSel);
		Task<List<string>> GetRelatedItemsAsync(string catSel);
		List<string> GetRelatedItems(string catSel);
		Task DeleteRelatedItemsTableAsync();
		void DeleteRelatedItemsTable();
		bool RelatedItemsTableExists();
	}
}
