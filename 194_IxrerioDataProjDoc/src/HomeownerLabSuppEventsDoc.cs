/*
 * Typed container for supplemental events under the HOMEOWNER_LAB_SUPP_EVENTS element. It adds
 * nothing but its tag, and the sorted storage and search come from SuppEventDivDoc through the
 * base class.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public partial class HomeownerLabSuppEventsDoc : SuppEventDivDoc
    {
        public HomeownerLabSuppEventsDoc() : base(TAG_NAME) { }
        public HomeownerLabSuppEventsDoc(HomeownerLabSuppEventsDoc peer) : base(peer) { }
        public HomeownerLabSuppEventsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Assign(HomeownerLabSuppEventsDoc peer) { base.Assign(peer); }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HOMEOWNER_LAB_SUPP_EVENTS");
    }
}
