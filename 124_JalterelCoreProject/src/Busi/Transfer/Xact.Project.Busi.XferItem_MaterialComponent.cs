/*
 * Fills transfer material components from either a project material component or a price list
 * material component, and manages collections of them. Project filling first checks that the
 * component is a material component, then copies it, limited by MinimalComponentQty. Price list
 * filling copies the catalog fields, including fee tags. The async Add looks up a code in the
 * price list, builds a component through the collection's CreateItem, and stores it in the
 * container with a new ID. Material supporting events get the same clear-and-rebuild deep copy as
 * the other transfer lists.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using Jalterel.Core.Pricelist;
	using Jalterel.Core.Pricelist.Busi;
	using Jalterel.Core.Project.Extensions.ProjDoc;

	public static class TransferMaterialComponentDocExtensions
	{
		public static void FillFromMatProj(this ITransferMaterialComponentDoc doc, ProjDoc.IMatComponentDoc projCmp, ItemFlags flags)
		{
			// Unlike the labor fill, PLId is copied even in minimal mode.
			doc.PLId = projCmp.PLId;

			if ((flags & ItemFlags.MinimalComponentQty) == 0)
			{
				doc.Code = projCmp.Code;
				doc.Desc = projCmp.Desc;
				doc.Unit = projCmp.Unit;
			}

			doc.BaseUnitPrice = projCmp.Base;
			doc.PriceModified = projCmp.PriceModified;
			doc.Taxable = projCmp.Taxable;
			doc.ContractorSupplied = projCmp.ContractorSupplied;
			doc.RefID = projCmp.ID;
			doc.ContentsFlagString = projCmp.ContentsFlagString;
			doc.Tags = projCmp.Tags;
		}

		/// <summary>
		/// Fills and returns the passed-in doc itself rather than a new one. Returns null when the
		/// component is not a material component, leaving the doc untouched.
		/// </summary>
		public static ITransferMaterialComponentDoc CreateFromMatProj(this ITransferMaterialComponentDoc source, ProjDoc.IComponentDoc component, ItemFlags flags)
		{
			if (component is ProjDoc.IMatComponentDoc cmp)
			{
				FillFromMatProj(source, cmp, flags);
				return source;
			}

			return null;
		}

		public static ITransferMaterialComponentDoc CreateFromPL(IMaterialComponentDoc plCmp, Func<ITransferMaterialComponentDoc> createFunc)
		{
			var xferCmp = createFunc();
			FillFromMatPL(xferCmp, plCmp);
			return xferCmp;
		}
		
		public static void FillFromMatPL(this ITransferMaterialComponentDoc doc, IMaterialComponentDoc plCmp)
		{
			doc.PLId = plCmp.IdString;
			doc.Code = plCmp.Code;
			doc.Desc = plCmp.Desc;
			doc.Unit = plCmp.Unit;
			// The price list UnitPrice becomes BaseUnitPrice. PriceModified is not set here.
			doc.BaseUnitPrice = plCmp.UnitPrice;
			doc.Taxable = plCmp.Taxable;
			doc.ContractorSupplied = plCmp.ContractorSupplied;
			doc.ContentsFlagString = plCmp.ContentsFlagString;
			doc.PLFeeTags = plCmp.PLFeeTags;
			doc.Tags = plCmp.Tags;
		}
	}

	public static class TransferMaterialComponentsDocExtensions
	{
		public static async Task<int> Add(this ITransferMaterialComponentsDoc doc, ITransferContainerDoc container, 
			IPriceListBaseAsync pl, string code)
		{
			var plCmp = await pl.GetMaterialComponent(code);
			// Returns -1 when the code is unknown in the price list.
			if (plCmp == null) return -1;

			// Unlike the labor Add, the factory here is this collection's own CreateItem, and
			// building the component is synchronous.
			var xferCmp = TransferMaterialComponentDocExtensions.CreateFromPL(plCmp, doc.CreateItem);
			return doc.AddWithNewID(xferCmp, container);
		}

		public static void CopyTo(this ITransferMaterialComponentsDoc source, ITransferMaterialComponentsDoc dest)
		{
			dest.Items.Clear();

			foreach (ITransferMaterialComponentDoc destItem in source.Items)
			{
				var transferMaterialComponentDoc = dest.CreateItem();
				destItem.CopyTo(transferMaterialComponentDoc);
				dest.Items.Add(transferMaterialComponentDoc);
			}
		}

		public static ITransferMaterialComponentDoc GetByID(this ITransferMaterialComponentsDoc doc, int id)
		{
			return Enumerable.FirstOrDefault(doc.Items, i => i.ID == id);
		}

		public static ITransferMaterialComponentDoc GetByCode(this ITransferMaterialComponentsDoc doc, string code)
		{
			// Ordinal, case-sensitive code match; returns the first hit, or null.
			return Enumerable.FirstOrDefault(doc.Items, i => string.Equals(i.Code, code, StringComparison.Ordinal));
		}

		public static ITransferMaterialComponentDoc CreateFromMatProj(this ITransferMaterialComponentsDoc doc, ProjDoc.IComponentDoc projCmp, ItemFlags flags)
		{
			// A non-material component yields null before any item is created.
			if (projCmp is ProjDoc.IMatComponentDoc matComponentDoc)
			{
				var componentDoc = doc.CreateItem();
				TransferMaterialComponentDocExtensions.FillFromMatProj(componentDoc, matComponentDoc, flags);
				return componentDoc;
			}
			return null;
		}
	}

	public static class TransferMaterialSupportingEventsDocExtensions
	{
		public static void CopyTo(this ITransferMaterialSupportingEventsDoc source, ITransferMaterialSupportingEventsDoc dest)
		{
			dest.Items.Clear();

			foreach (ITransferMaterialSupportingEventDoc destItem in source.Items)
			{
				var transferLaborSupportingEventDoc = dest.CreateItem();
				destItem.CopyTo(transferLaborSupportingEventDoc);
				dest.Items.Add(transferLaborSupportingEventDoc);
			}
		}
	}
}
