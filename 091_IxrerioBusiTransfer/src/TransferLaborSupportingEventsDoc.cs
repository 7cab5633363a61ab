/*
 * Keeps the list of labor supporting events under the LAB tag below a parent XactDoc. Items
 * exposes the children through an XactDocList that is built on first access and then cached, and
 * DestroySubElements clears that cache so the next access rebuilds it. CreateItem returns a new
 * event without adding it.
 */
using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Core.Sys.XactDocs;

namespace Ixrerio.Busi.Transfer
{
    public class TransferLaborSupportingEventsDoc : TransferSupportingEventListDoc<TransferLaborSupportingEventDoc>, ITransferLaborSupportingEventsDoc
    {
        public TransferLaborSupportingEventsDoc( XactDoc parent )
            : base( parent, TagName )
        {
        }

        public new ITransferLaborSupportingEventDoc CreateItem()
        {
            return new TransferLaborSupportingEventDoc();
        }

        public IList<ITransferLaborSupportingEventDoc> Items {
            get { return _transferLaborSupportingEventsDoc ?? ( _transferLaborSupportingEventsDoc = new XactDocList<ITransferLaborSupportingEventDoc, TransferLaborSupportingEventDoc>( this ) ); }
        }

        protected override void DestroySubElements()
        {
            _transferLaborSupportingEventsDoc = null;
        }


        private XactDocList<ITransferLaborSupportingEventDoc, TransferLaborSupportingEventDoc> _transferLaborSupportingEventsDoc;
        public static readonly Core.Sys.XMLTag TagName = Core.Sys.XMLTagStrings.GetTag( "LAB" );
    }
}
