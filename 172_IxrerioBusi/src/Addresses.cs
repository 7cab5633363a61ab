/*
 * Defines a container of AddressDoc elements under the ADDRESSES tag; it can be built without a
 * parent, from a peer Addresses, or beneath a parent XactDoc.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Busi
{
    public partial class Addresses : XactDocContainer<AddressDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ADDRESSES");

        public Addresses() : base(TAG_ID)
        {
        }

        public Addresses([NotNullAttribute]Addresses peer) : base(peer)
        {
        }

        public Addresses([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }
    }
}
