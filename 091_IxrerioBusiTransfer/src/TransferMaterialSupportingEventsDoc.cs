/*
 * Keeps the list of material supporting events under the MAT tag below a parent XactDoc. Items
 * exposes the children through an XactDocList that is created on first access and then cached.
 * DestroySubElements clears that cache so the next access rebuilds it. CreateItem returns a new,
 * detached event without adding it.
 */
using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Core.Sys.XactDocs;

namespace Ixrerio.Busi.Transfer
{
    public class TransferMaterialSupportingEventsDoc : TransferSupportingEventListDoc<TransferMaterialSupportingEventDoc>, ITransferMaterialSupportingEventsDoc
    {
        public TransferMaterialSupportingEventsDoc( XactDoc parent ) : base( parent, TagName )
        {
        }

        public new ITransferMaterialSupportingEventDoc CreateItem()
        {
            return new TransferMaterialSupportingEventDoc();
        }

        public IList<ITransferMaterialSupportingEventDoc> Items
        {
            get { return _transferMaterialSupportingEventsDoc ?? ( _transferMaterialSupportingEventsDoc = new XactDocList<ITransferMaterialSupportingEventDoc, TransferMaterialSupportingEventDoc>( this ) ); }
        }

        protected override void DestroySubElements()
        {
            _transferMaterialSupportingEventsDoc = null;
        }

        private XactDocList<ITransferMaterialSupportingEventDoc, TransferMaterialSupportingEventDoc> _transferMaterialSupportingEventsDoc;
        public static readonly Core.Sys.XMLTag TagName = Core.Sys.XMLTagStrings.GetTag( "MAT" );
    }
}
