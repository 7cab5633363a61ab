/*
 * Contract for a reference-item table built from a map of codes to string lists, which resolves
 * reference codes into CurrentCatSels and can be dropped or probed.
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

		//Create
		void CreateRefItemTable(Dictionary<string, List<string>> entries);

		//Drop
		Task DeleteRefItemTableAsync();
		void DeleteRefItemTable();

		bool RefItemsTableExists();
	}
}
