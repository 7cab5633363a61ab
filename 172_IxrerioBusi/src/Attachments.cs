/*
 * Defines a container of XCTransferAttachment elements under the ATTACHMENTS tag; Group and
 * XCTransferDoc each create one lazily, passing themselves as its parent.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Busi
{
    public partial class Attachments : XactDocContainer<XCTransferAttachment>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ATTACHMENTS");

        public Attachments() : base(TAG_ID)
        {
        }

        public Attachments([NotNullAttribute]Attachments peer) : base(peer)
        {
        }

        public Attachments([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }
        
    }
}
