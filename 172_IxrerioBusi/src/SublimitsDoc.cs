/*
 * Defines a container of SublimitDoc elements under the SUBLIMITS tag. XCTransferDoc creates one
 * on the first read of its Sublimits property and passes itself as the parent.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Sublimits for RepairMate
    /// </summary>
    public partial class SublimitsDoc : XactDocContainer<SublimitDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SUBLIMITS");

        public SublimitsDoc() : base(TAG_ID)
        {
        }
        public SublimitsDoc([NotNullAttribute]SublimitsDoc peer) : base(peer)
        {
        }
        public SublimitsDoc([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }
    }
}
