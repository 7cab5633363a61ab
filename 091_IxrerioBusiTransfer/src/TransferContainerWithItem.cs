/*
 * Pairs one transfer item with the transfer container it belongs to, and only the constructor can
 * set the two properties because their setters are private. Create builds a fresh item through
 * TransferItemDoc.Create and takes that item's own Container, so the pair starts out consistent.
 * WithItem builds a new pair that keeps this container but holds a different item.
 */
using Jalterel.Core.Project.Busi.Transfer;

namespace Ixrerio.Busi.Transfer
{
    public class TransferContainerWithItem : ITransferContainerWithItem
    {
        //************************************************************************
        // Constructors
        //************************************************************************

        public TransferContainerWithItem( ITransferItemDoc item, ITransferContainerDoc container )
        {
            Item = item;
            Container = container;
        }

        /// <summary>
        /// Returns a new instance rather than changing this one, so anyone still holding the old
        /// pair keeps seeing the old item.
        /// </summary>
        public ITransferContainerWithItem WithItem( ITransferItemDoc item )
        {
            return new TransferContainerWithItem( item, Container );
        }

        //************************************************************************
        // Public Properties
        //************************************************************************

        public ITransferContainerDoc Container { get; private set; }

        public ITransferItemDoc Item { get; private set; }


        /// <summary>
        /// creates a transfer item and transfer container
        /// with a new transfer item inside
        /// </summary>
        /// <returns></returns>
        public static ITransferContainerWithItem Create()
        {
            TransferItemDoc item = TransferItemDoc.Create();
            // The container comes from the new item itself, not from a separate lookup.
            return new TransferContainerWithItem( item, item.Container );
        }
    }
}
