/*
 * Copies one item activity onto another. Plain fields and Tags are assigned directly. Each
 * assembly list is cleared and refilled with new AssemblyReference objects made by the copy
 * constructor. Dest's lists therefore hold their own reference objects, in source order, with none
 * of dest's old entries left.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ItemActivityDocExtensions
	{
		public static void CopyTo(this IItemActivityDoc source, IItemActivityDoc dest)
		{
			dest.Act = source.Act;
			dest.NotUsed = source.NotUsed;
			dest.PhaseID = source.PhaseID;

			dest.DefinitionIncluded = source.DefinitionIncluded;
			dest.DefinitionExcluded = source.DefinitionExcluded;
			dest.DefinitionQuality = source.DefinitionQuality;
			dest.DefinitionReference = source.DefinitionReference;
			dest.DefinitionGreen = source.DefinitionGreen;
			dest.DefinitionNotes = source.DefinitionNotes;
			dest.MaterialCS = source.MaterialCS;
			dest.MaterialNCS = source.MaterialNCS;

			dest.LaborBase = source.LaborBase;
			dest.LaborMarkup = source.LaborMarkup;
			dest.Equipment = source.Equipment;
			dest.MarketConditions = source.MarketConditions;

			// deep copy this stuff
			dest.LaborAssemblyList.Clear();
			foreach (AssemblyReference ar1 in source.LaborAssemblyList)
			{
				AssemblyReference ar2 = new AssemblyReference(ar1);
				dest.LaborAssemblyList.Add(ar2);
			}

			dest.MaterialAssemblyList.Clear();
			foreach (AssemblyReference ar1 in source.MaterialAssemblyList)
			{
				AssemblyReference ar2 = new AssemblyReference(ar1);
				dest.MaterialAssemblyList.Add(ar2);
			}

			dest.EquipmentAssemblyList.Clear();
			foreach (AssemblyReference ar1 in source.EquipmentAssemblyList)
			{
				AssemblyReference ar2 = new AssemblyReference(ar1);
				dest.EquipmentAssemblyList.Add(ar2);
			}

			dest.Tags = source.Tags;
		}
	}
}
