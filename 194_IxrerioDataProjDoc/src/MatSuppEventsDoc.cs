/*
 * Binds the shared SuppEventDivDoc behaviour to the MAT_SUPP_EVENTS element. The constructors and
 * EleTag both use TAG_NAME, so every instance carries that tag.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public partial class MatSuppEventsDoc : SuppEventDivDoc
    {
        public MatSuppEventsDoc() : base(TAG_NAME) { }
        public MatSuppEventsDoc(MatSuppEventsDoc peer) : base(peer) { }
        public MatSuppEventsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Assign(MatSuppEventsDoc peer) { base.Assign(peer); }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MAT_SUPP_EVENTS");
    }
}
