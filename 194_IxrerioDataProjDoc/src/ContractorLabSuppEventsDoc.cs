/*
 * Typed container for supplemental events under the CONTRACTOR_LAB_SUPP_EVENTS element. It only
 * supplies its tag, and SuppEventDivDoc does all the ordering, lookup and removal of the events it
 * holds.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public partial class ContractorLabSuppEventsDoc : SuppEventDivDoc
    {
        public ContractorLabSuppEventsDoc() : base(TAG_NAME) { }
        public ContractorLabSuppEventsDoc(ContractorLabSuppEventsDoc peer) : base(peer) { }
        public ContractorLabSuppEventsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Assign(ContractorLabSuppEventsDoc peer) { base.Assign(peer); }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTRACTOR_LAB_SUPP_EVENTS");
    }
}
