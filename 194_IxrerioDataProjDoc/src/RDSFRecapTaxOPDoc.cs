/*
 * Extends the recap tax document with one optional child element tagged PWI_ONLY_LINE_ITEMS, which
 * is created on first read and dropped from the cache when sub-elements are destroyed.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Data.ProjDoc
{
    public class RDSFRecapTaxOPDoc : RDRecapTaxOPDoc
    {
        public RDSFRecapTaxOPDoc()
        {
        }

        public RDSFRecapTaxOPDoc(RDSFRecapTaxOPDoc peer)
            : base(peer)
        {
        }

        public RDSFRecapTaxOPDoc(XactDoc parent)
            : base(parent)
        {
        }

        RDSFRecapPWIOnlyLineItems _pwiOnlyLineItems;
        /// <summary>
        /// The getter builds the child under this doc on first access, so it never returns null;
        /// the setter hands value to Assign on that child instead of replacing the field.
        /// </summary>
        [NotNull]
        public RDSFRecapPWIOnlyLineItems PWIOnlyLineItems
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                      Recurrance = Recurrance.ZeroToOne,
                      RequiresReview = true)]
            get { return _pwiOnlyLineItems ?? (_pwiOnlyLineItems = new RDSFRecapPWIOnlyLineItems(this)); }
            set { PWIOnlyLineItems.Assign(value); }
        }

        protected override void DestroySubElements()
        {
            // Clearing the cached field makes the next read build a fresh child wrapper instead of
            // reusing the old one.
            _pwiOnlyLineItems = null;
            base.DestroySubElements();
        }
    }

    public class RDSFRecapPWIOnlyLineItems : RDRecapInfoDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PWI_ONLY_LINE_ITEMS");

        public RDSFRecapPWIOnlyLineItems()
            : base(TAG_NAME)
        {
        }

        public RDSFRecapPWIOnlyLineItems(RDSFRecapPWIOnlyLineItems peer)
            : base(peer)
        {
        }

        public RDSFRecapPWIOnlyLineItems(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }
}
