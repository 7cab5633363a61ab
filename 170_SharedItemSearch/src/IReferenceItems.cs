/*
 * Declares a disposable table built from a dictionary of string lists, whose UpdateItemCatSels
 * fills CurrentCatSels from reference codes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.ItemSearch
{
	public interface IReferenceItems : IDisposable
	{
		List<string> CurrentCatSels { get; }

		Task UpdateItemCatSelsAsync(List<string> refCodes);
		void UpdateItemCatSels(List<string> refCodes);
		void CreateRefItemTable(Dictionary<string, List<string>> entries);
		Task DeleteRefItemTableAsync();
		void DeleteRefItemTable();
		bool RefItemsTableExists();
	}
}
