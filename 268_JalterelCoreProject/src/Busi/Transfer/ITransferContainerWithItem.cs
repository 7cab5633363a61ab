/*
 * Couples a transfer container with one current item; WithItem yields the same shape for another
 * item.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferContainerWithItem
    {
        ITransferContainerDoc Container { get; }
        ITransferItemDoc Item { get; }
        ITransferContainerWithItem WithItem(ITransferItemDoc item);
    }
}
