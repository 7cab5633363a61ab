/*
 * An empty list of integer IDs, with only List<int>'s own behaviour.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ItemActIDList : List<int>
	{
		public ItemActIDList()
		{
		}
	}
}
