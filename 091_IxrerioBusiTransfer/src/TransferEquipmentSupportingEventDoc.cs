/*
 * Equipment kind of supporting event. It adds nothing to TransferSupportingEventDoc and only
 * passes its three constructors to the base: the parameterless one, the copy-from-peer one and the
 * one that takes an int.
 */
using Jalterel.Core.Project.Busi.Transfer;

namespace Ixrerio.Busi.Transfer
{
    public class TransferEquipmentSupportingEventDoc : TransferSupportingEventDoc, ITransferEquipmentSupportingEventDoc
    {
        //************************************************************************
        // constructors and destructor
        //************************************************************************
        public TransferEquipmentSupportingEventDoc()
        {
        }

        public TransferEquipmentSupportingEventDoc( TransferEquipmentSupportingEventDoc peer ) : base( peer )
        {
        }

        public TransferEquipmentSupportingEventDoc( int empty ) : base( empty )
        {
        }
    }
}
