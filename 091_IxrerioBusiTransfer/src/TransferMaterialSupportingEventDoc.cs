/*
 * Material kind of supporting event. It adds nothing to TransferSupportingEventDoc and only passes
 * its three constructors to the base: the parameterless one, the copy-from-peer one and the int
 * one.
 */
using Jalterel.Core.Project.Busi.Transfer;

namespace Ixrerio.Busi.Transfer
{
    public class TransferMaterialSupportingEventDoc : TransferSupportingEventDoc, ITransferMaterialSupportingEventDoc
    {
        //************************************************************************
        // constructors and destructor
        //************************************************************************
        public TransferMaterialSupportingEventDoc()
        {
        }

        public TransferMaterialSupportingEventDoc( TransferMaterialSupportingEventDoc peer ) : base( peer )
        {
        }

        public TransferMaterialSupportingEventDoc( int empty ) : base( empty )
        {
        }
    }
}
