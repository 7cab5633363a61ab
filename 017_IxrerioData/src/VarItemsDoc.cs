/*
 * Wraps the ITEMS element as a container of VarItemDoc entries. VarVariationDoc creates it lazily
 * as its Items child.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarItemsDoc : XactDocContainer<VarItemDoc>
    {
        #region constructors

        public VarItemsDoc()
            : base(TAG_ID) { }

        public VarItemsDoc([NotNull] VarItemsDoc peer)
            : base(peer) { }

        public VarItemsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID) { }

        #endregion

        /// <summary>
        /// Static initialization finishes before any instance is built, so the constructors above
        /// always pass a set tag.
        /// </summary>
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEMS");

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public void Assign([NotNull] VarItemsDoc peer)
        {
            base.Assign(peer);
        }
    }
}
