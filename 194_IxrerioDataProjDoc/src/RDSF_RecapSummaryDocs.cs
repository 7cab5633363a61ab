/*
 * Adds price list fee and permit fee lists to the summary documents. RDSFSummaryDoc reaches an
 * RDSFSummaryTotalsDoc through Totals, and that doc reaches the PL_FEES container of PL_FEE
 * entries through PLFees. Each level creates its child on first read and caches it in a field
 * until DestroySubElements clears it. The permit classes follow the same container-and-entry
 * pattern under the PERMITS and PERMIT tags, and both entry kinds hold a description and an amount
 * as attributes.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class RDSFSummaryTotalsDoc : RDSummaryTotalsDoc
    {
        public RDSFSummaryTotalsDoc()
        {
        }

        public RDSFSummaryTotalsDoc(RDSFSummaryTotalsDoc peer)
            : base(peer)
        {
        }

        public RDSFSummaryTotalsDoc(XactDoc parent)
            : base(parent)
        {
        }

        #region PLFees
        RDSFPriceListFeesDoc _plFees;
        /// <summary>
        /// Never null, because first access creates the fee container under this totals doc; the
        /// setter passes value to Assign on that container rather than storing the reference.
        /// </summary>
        public RDSFPriceListFeesDoc PLFees
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                      Documentation = "Breakdown of price list fees.",
                      Recurrance = Recurrance.ZeroToOne,
                      RequiresReview = true)]
            get
            {
                return _plFees ?? (_plFees = new RDSFPriceListFeesDoc(this));
            }
            set { PLFees.Assign(value); }
        }
        #endregion


        protected override void DestroySubElements()
        {
            // Resetting the cached field lets the next PLFees read build a new container after the
            // base destroys the sub-elements.
            _plFees = null;
            base.DestroySubElements();
        }
    }

    public class RDSFSummaryDoc : RDSummaryDoc
    {
        public RDSFSummaryDoc()
        {
        }

        public RDSFSummaryDoc(RDSFSummaryDoc peer)
            : base(peer)
        {
        }

        public RDSFSummaryDoc(XactDoc parent)
            : base(parent)
        {
        }

        protected override void DestroySubElements()
        {
            // Same reset as in the totals doc, here for the Totals child.
            _totals = null;
            base.DestroySubElements();
        }

        RDSFSummaryTotalsDoc _totals;
        /// <summary>
        /// Created lazily like PLFees, so Totals.PLFees can be chained from a summary without null
        /// checks.
        /// </summary>
        public RDSFSummaryTotalsDoc Totals
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                      Recurrance = Recurrance.ZeroToOne,
                      RequiresReview = true)]
            get
            {
                return _totals ?? (_totals = new RDSFSummaryTotalsDoc(this));
            }
            set { Totals.Assign(value); }
        }
    }
    /// <summary>
    /// Container of RDSFPriceListFeeDoc entries under PL_FEES; all item handling comes from
    /// XactDocContainer.
    /// </summary>
    public class RDSFPriceListFeesDoc : XactDocContainer<RDSFPriceListFeeDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PL_FEES");

        public RDSFPriceListFeesDoc()
            : base(TAG_NAME)
        {
        }

        public RDSFPriceListFeesDoc(RDSFPriceListFeesDoc peer)
            : base(peer)
        {
        }

        public RDSFPriceListFeesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }

    public class RDSFPriceListFeeDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PL_FEE");
        /// <summary>
        /// Same attribute names as RDSFPermitFeeDoc, so the two fee kinds share one attribute
        /// layout and differ only by element tag.
        /// </summary>
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");


        public RDSFPriceListFeeDoc()
            : base(TAG_NAME)
        {
        }

        public RDSFPriceListFeeDoc(RDSFPriceListFeeDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// The schema makes the description required and caps it at 50 characters.
        /// </summary>
        public String Description
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                  TypeOfData = TypeOfData.type_string,
                  MaxLength = 50,
                  Use = SchemaUsage.required,
                  Documentation = "Description of price list fee",
                  RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// The schema allows values up to 999999999.99 with two fraction digits; unlike the permit
        /// amount, it does not set AllowNeg.
        /// </summary>
        public Double Amount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
              TypeOfData = TypeOfData.type_double,
              MaxInclusive = 999999999.99,
              FractionDigits = 2,
              Use = SchemaUsage.required,
              Documentation = "The amount attributed to the price list fee.",
              RequiresReview = true)]
            get { return ReadDouble(ATTR_AMOUNT); }
            set { Write(ATTR_AMOUNT, value); }
        }
    }

    /// <summary>
    /// Same shape as the price list fee container, with PERMITS and PERMIT as the tags.
    /// </summary>
    public class RDSFPermitsFeesDoc : XactDocContainer<RDSFPermitFeeDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PERMITS");

        public RDSFPermitsFeesDoc()
            : base(TAG_NAME)
        {
        }

        public RDSFPermitsFeesDoc(RDSFPermitsFeesDoc peer)
            : base(peer)
        {
        }

        public RDSFPermitsFeesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }

    public class RDSFPermitFeeDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PERMIT");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");


        public RDSFPermitFeeDoc()
            : base(TAG_NAME)
        {
        }

        public RDSFPermitFeeDoc(RDSFPermitFeeDoc peer)
            : base(peer)
        {
        }

        public String Description
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                 TypeOfData = TypeOfData.type_string,
                 MaxLength = 50,
                 Use = SchemaUsage.required,
                 Documentation = "Description of permit",
                 RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// AllowNeg lets a permit amount be below zero, for example -150.00, which the price list
        /// fee amount schema does not allow.
        /// </summary>
        public Double Amount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             AllowNeg = true,
             MaxInclusive = 999999999.99,
             FractionDigits = 2,
             Use = SchemaUsage.required,
             Documentation = "The amount attributed to the permit.",
             RequiresReview = true)]
            get { return ReadDouble(ATTR_AMOUNT); }
            set { Write(ATTR_AMOUNT, value); }
        }
    }

}
