/*
 * Typed container of PT_PAYMENT entries under a PT_PAYMENTS element, with all of its behavior
 * inherited from XactDocContainer.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{

	public class RDPayTrackPaymentsDoc : XactDocContainer<RDPayTrackPaymentDoc>
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PT_PAYMENTS");
		
		public RDPayTrackPaymentsDoc() : base( TAG_NAME) { }
		public RDPayTrackPaymentsDoc( RDPayTrackPaymentsDoc peer) : base( peer) { }
		public RDPayTrackPaymentsDoc( XactDoc parent) : base( parent, TAG_NAME) { }
	}
}
