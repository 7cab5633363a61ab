/*
 * Defines a container of PhoneDoc elements under the PHONES tag; InsuredInfo creates one lazily
 * through its Phones property, passing itself as parent.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Core.Data.ContentsMobile;

namespace Ixrerio.Busi
{
    public partial class Phones : XactDocContainer<PhoneDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PHONES");

        public Phones() : base(TAG_ID)
        {
        }

        public Phones([NotNullAttribute]Phones peer) : base(peer)
        {
        }

        public Phones([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }
    }
}
