/*
 * Models the VARIATION element as a root with four child sections: regular items, BSC items, labor
 * minimums and totals. Each section wrapper is created on first read with this document as parent
 * and cached in a field. The setters assign into that cached wrapper rather than replacing it.
 * DestroySubElements drops all four caches together, so the next read of each property rebuilds
 * its wrapper.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarVariationDoc : XactDoc
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("VARIATION");

        /// <summary>
        /// Null until the matching property is first read, and again after DestroySubElements.
        /// </summary>
        VarItemsDoc _items;
        VarBSCItemsDoc _bscItems;
        VarLaborMinimumsDoc _laborMinimums;
        VarTotalsDoc _totals;
        #region constructors

        public VarVariationDoc()
            : base(TAG_ID) { }

        public VarVariationDoc([NotNull] VarVariationDoc peer)
            : base(peer) { }

        /// <summary>
        /// The parent form is for a variation nested in another document; the parameterless form
        /// makes a standalone VARIATION element.
        /// </summary>
        public VarVariationDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID) { }

        #endregion

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        [NotNull]
        public VarItemsDoc Items 
        {
            [SchemaMethod(SchemaType=SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get 
            {
                if (_items == null)
                {
                    _items = new VarItemsDoc(this);
                }
                return _items;
            }
            // Goes through the getter, so assigning to a fresh variation first creates the ITEMS
            // wrapper and then calls Assign on it with the peer.
            set { Items.Assign(value); }
        }

        [NotNull]
        public VarBSCItemsDoc BSCItems
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_bscItems == null)
                {
                    _bscItems = new VarBSCItemsDoc(this);
                }
                return _bscItems;
            }
            set { BSCItems.Assign(value); }
        }

        [NotNull]
        public VarLaborMinimumsDoc LaborMinimums 
        {
            [SchemaMethod(SchemaType=SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview =true)]
            get 
            {
                if (_laborMinimums == null)
                {
                    _laborMinimums = new VarLaborMinimumsDoc(this);
                }
                return _laborMinimums;
            }
            set { LaborMinimums.Assign(value); }
        }

        [NotNull]
        public VarTotalsDoc Totals
        {
            [SchemaMethod(SchemaType=SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview =true)]
            get 
            {
                if (_totals == null)
                {
                    _totals = new VarTotalsDoc(this);
                }
                return _totals;
            }
            set { Totals.Assign(value); }
        }

        public void Assign([NotNull] VarVariationDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Must stay in step with the four fields above, since a field left out would keep
        /// returning a wrapper from before the reset.
        /// </summary>
        protected override void DestroySubElements()
        {
            _items = null;
            _bscItems = null;
            _laborMinimums = null;
            _totals = null;
        }
    }
}
