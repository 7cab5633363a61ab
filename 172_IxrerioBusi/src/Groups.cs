/*
 * Container of Group elements under the GROUPS tag; Inventory holds the top-level one and each
 * Group holds its own, so groups nest.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Busi
{
    public partial class Groups : XactDocContainer<Group>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("GROUPS");

        public Groups() : base(TAG_ID)
        {
        }

        public Groups([NotNullAttribute]Groups peer) : base(peer)
        {
        }

        public Groups([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }
    }
}
