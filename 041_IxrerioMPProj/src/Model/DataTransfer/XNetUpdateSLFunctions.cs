/*
 * Reports no pending updates both when the inventory lookup fails and when it returns zero
 * records.
 */
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.DataTransfer
{
	public static class XNetUpdateSLFunctions
	{ 
		public static bool IsEmpty([NotNull] ICoreTables coreTables)
		{
			return !coreTables.Inventory.GetPendingUpdates(out var records) || records.Length == 0;
		}
	}
}
