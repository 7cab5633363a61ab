/*
 * Receives a changed item as a ref id with its new TransferItemDoc, or changed or added items as
 * lists of group ids.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Estimate.Interfaces
{
    public interface IItemChangeListener
	{
        void OnItemChanged(int refId, TransferItemDoc newTransferItem);

		void OnItemChanged(List<int> groupIds);
        void OnItemAdded(List<int> groupIds);
    }
}
