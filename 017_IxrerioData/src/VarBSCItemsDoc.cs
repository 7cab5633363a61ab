/*
 * Wraps the BSC_ITEMS element as a typed container of VarBSCItemDoc entries, and VarVariationDoc
 * creates it as its BSCItems child.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarBSCItemsDoc : XactDocContainer<VarBSCItemDoc>
    {
        /// <summary>
        /// ctor
        /// </summary>
        public VarBSCItemsDoc() : base(TAG_ID){}

        /// <summary>
        /// copy ctor
        /// </summary>
        public VarBSCItemsDoc([NotNull] VarBSCItemsDoc peer) : base(peer){}

        /// <summary>
        /// ctor
        /// </summary>
        public VarBSCItemsDoc([NotNull] XactDoc parent) : base(parent, TAG_ID){}

        /// <summary>
        /// Declared below the constructors, but static initializers run before any instance is
        /// built, so the constructors always receive a set tag.
        /// </summary>
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("BSC_ITEMS");

        protected override XMLTag EleTag
        {
            get  { return TAG_ID; }
        }

        public void Assign([NotNull] VarBSCItemsDoc peer)
        {
            base.Assign(peer);
        }
    }
}
