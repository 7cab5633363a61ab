/*
 * Labor kind of supporting event. It adds nothing to TransferSupportingEventDoc and only passes
 * its three constructors to the base: the parameterless one, the copy-from-peer one and the int
 * one.
 */
using Jalterel.Core.Project.Busi.Transfer;

namespace Ixrerio.Busi.Transfer
{
    public class TransferLaborSupportingEventDoc : TransferSupportingEventDoc, ITransferLaborSupportingEventDoc
    {
        //************************************************************************
        // constructors and destructor
        //************************************************************************
        public TransferLaborSupportingEventDoc()
        {
        }

        public TransferLaborSupportingEventDoc( TransferLaborSupportingEventDoc peer ) : base( peer )
        {
        }

        public TransferLaborSupportingEventDoc( int empty ) : base( empty )
        {
        }
    }
}
