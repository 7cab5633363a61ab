/*
 * Collection-level helpers for transfer labor components and labor supporting events. They cover
 * deep copies that rebuild the destination list, lookups by ID or code, and creation from a
 * project component. An async Add resolves a code against the price list and stores the result in
 * the container with a fresh ID.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using Jalterel.Core.Project.Extensions.ProjDoc;
	using Jalterel.Core.Pricelist;
	using Jalterel.Core.Pricelist.Busi;

	public static class TransferLaborComponentsDocExtensions
	{
		public static void CopyTo(this ITransferLaborComponentsDoc source, ITransferLaborComponentsDoc dest)
		{
			dest.Items.Clear();

			foreach (ITransferLaborComponentDoc destItem in source.Items)
			{
				var transferLaborComponentDoc = dest.CreateItem();
				destItem.CopyTo(transferLaborComponentDoc);
				dest.Items.Add(transferLaborComponentDoc);
			}
		}

		public static ITransferLaborComponentDoc GetByID(this ITransferLaborComponentsDoc doc, int id)
		{
			return Enumerable.FirstOrDefault(doc.Items, i => i.ID == id);
		}

		public static ITransferLaborComponentDoc GetByCode(this ITransferLaborComponentsDoc doc, string code)
		{
			// The code match is ordinal and case-sensitive. The first match wins, and the result
			// is null if nothing matches.
			return Enumerable.FirstOrDefault(doc.Items, i => string.Equals(i.Code, code, StringComparison.Ordinal));
		}

		public static ITransferLaborComponentDoc CreateFromLabProj(this ITransferLaborComponentsDoc doc, ProjDoc.IComponentDoc projCmp, ItemFlags flags)
		{
			if (projCmp.IsContractorLabor() || projCmp.IsHomeownerLabor())
			{
				// Unlike Add, this returns the item without calling Items.Add or AddWithNewID.
				var componentDoc = doc.CreateItem();
				TransferLaborComponentDocExtensions.FillFromLabProj(componentDoc, projCmp, flags);
				return componentDoc;
			}
			return null;
		}

		public static async Task<int> Add(this ITransferLaborComponentsDoc doc, ITransferContainerDoc container,
			IPriceListBaseAsync pl, string code, LaborEfficienciesType laborEffType)
		{
			var plCmp = await pl.GetLaborComponent(code);
			// A return of -1 means the code was not found in the price list. Otherwise the method
			// returns AddWithNewID's result.
			if (plCmp == null) return -1;

			// The factory is the container's own labor component list CreateItem, not doc's.
			return doc.AddWithNewID(await TransferLaborComponentDocExtensions.CreateFromPL(plCmp, laborEffType, pl, container.Components.LaborComponents.CreateItem), 
				container);
		}
	}

	public static class TransferLaborSupportingEventsDocExtensions
	{
		public static void CopyTo(this ITransferLaborSupportingEventsDoc source, ITransferLaborSupportingEventsDoc dest)
		{
			dest.Items.Clear();

			foreach (ITransferLaborSupportingEventDoc destItem in source.Items)
			{
				var transferLaborSupportingEventDoc = dest.CreateItem();
				destItem.CopyTo(transferLaborSupportingEventDoc);
				dest.Items.Add(transferLaborSupportingEventDoc);
			}
		}
	}
}
