/*
 * Extension methods for a transfer items document. CopyTo clears the destination's item list and
 * rebuilds it with a copy of every source item. The other two methods find or remove the first
 * item that matches a referenced item ID and, when an action is given, that action.
 */
using System;
using System.Linq;
namespace Jalterel.Core.Project.Busi.Transfer
{
	public static class TransferItemsDocExtensions
	{
		public static void CopyTo(this ITransferItemsDoc source, ITransferItemsDoc dest)
		{
			dest.Items.Clear();

			foreach (ITransferItemDoc destItem in source.Items)
			{
				var transferItemDoc = dest.CreateItem();
				destItem.CopyTo(transferItemDoc);
				dest.Items.Add(transferItemDoc);
			}
		}

		public static ITransferItemDoc GetByItemRefIDAndAct(this ITransferItemsDoc doc, int itemID, string act)
		{
		    // A null or empty act matches any Act, so only RefItemID filters the items.
		    return doc.Items.FirstOrDefault(x => x.RefItemID == itemID && (string.IsNullOrEmpty(act) || x.Act == act));
		}

		public static bool RemoveByItemRefIDAndAct(this ITransferItemsDoc doc, int itemID, string act)
		{
			var item = doc.Items.FirstOrDefault(x => x.RefItemID == itemID && (string.IsNullOrEmpty(act) || x.Act == act));
		    if (item == null)
		        return false;

		    doc.Items.Remove(item);
		    return true;
		}
	}
}
