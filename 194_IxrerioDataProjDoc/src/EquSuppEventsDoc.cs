/*
 * Binds the shared SuppEventDivDoc behaviour to the EQU_SUPP_EVENTS element. The constructors and
 * EleTag both use TAG_NAME, so new and parented instances carry that tag.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public partial class EquSuppEventsDoc : SuppEventDivDoc
    {
        public EquSuppEventsDoc() : base(TAG_NAME) { }
        public EquSuppEventsDoc(EquSuppEventsDoc peer) : base(peer) { }
        public EquSuppEventsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Assign(EquSuppEventsDoc peer) { base.Assign(peer); }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EQU_SUPP_EVENTS");
    }
}
