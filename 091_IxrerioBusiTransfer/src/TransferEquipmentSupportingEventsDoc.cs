/*
 * Keeps the list of equipment supporting events under the EQU tag below a parent XactDoc. Items
 * exposes the children through an XactDocList that is built on first access and then cached.
 * DestroySubElements drops that cache, so the next access builds a new list. CreateItem only
 * builds a detached event and does not add it to the list.
 */
using System.Collections.Generic;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;

namespace Ixrerio.Busi.Transfer
{
    public class TransferEquipmentSupportingEventsDoc : TransferSupportingEventListDoc<TransferEquipmentSupportingEventDoc>, ITransferEquipmentSupportingEventsDoc
    {
        public TransferEquipmentSupportingEventsDoc( XactDoc parent ) : base( parent, TagName )
        {
        }

        public ITransferEquipmentSupportingEventDoc CreateItem()
        {
            return new TransferEquipmentSupportingEventDoc();
        }

        public IList<ITransferEquipmentSupportingEventDoc> Items
        {
            get { return _transferEquipmentSupportingEventsDoc ?? ( _transferEquipmentSupportingEventsDoc = new XactDocList<ITransferEquipmentSupportingEventDoc, TransferEquipmentSupportingEventDoc>( this ) ); }
        }

        protected override void DestroySubElements()
        {
            _transferEquipmentSupportingEventsDoc = null;
        }

        private XactDocList<ITransferEquipmentSupportingEventDoc, TransferEquipmentSupportingEventDoc> _transferEquipmentSupportingEventsDoc;
        public static readonly Core.Sys.XMLTag TagName = Core.Sys.XMLTagStrings.GetTag( "EQU" );
    }
}
