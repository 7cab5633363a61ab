/*
 * Exposes the transfer item documents as a mutable List.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public interface IItemsListModel
    {
		List<TransferItemDoc> TransferItemDocs { get; }
    }
}
