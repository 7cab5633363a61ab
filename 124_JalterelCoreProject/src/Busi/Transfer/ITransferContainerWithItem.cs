/*
 * Pairs a transfer container with one item; the interface has no setters, so moving to another
 * item goes through WithItem, which returns a new pairing.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferContainerWithItem
    {
        ITransferContainerDoc   Container { get;}
        ITransferItemDoc        Item { get; }

        ITransferContainerWithItem WithItem(ITransferItemDoc item);
    }

} // namespace
