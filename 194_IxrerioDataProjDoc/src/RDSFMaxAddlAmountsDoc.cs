using System;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This class manages a document for the total maximum additional amounts.
    /// </summary>
    /// <remarks>
    /// <para>This class does not calculate the totals; it only stores them.</para>
    /// </remarks>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class RDSFMaxAddlAmountsDoc : XactDoc
    {
        /// <summary>
        /// Root tag for this element. The parameterless and parent constructors pass it to the
        /// base, and EleTag reports it.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MAX_ADDL_AMTS");
        /// <summary>
        /// The XML tag name for the overhead element.
        /// </summary>
        internal static readonly XMLTag OH_TAG_NAME = XMLTagStrings.GetTag("OVERHEAD");
        /// <summary>
        /// The XML tag name for the Profit element.
        /// </summary>
        internal static readonly XMLTag PROFIT_TAG_NAME = XMLTagStrings.GetTag("PROFIT");
        /// <summary>
        /// The XML tag name for the overhead on permit element.
        /// </summary>
        internal static readonly XMLTag OH_PMT_TAG_NAME = XMLTagStrings.GetTag("OVERHEAD_ON_PERMIT");
        /// <summary>
        /// The XML tag name for the Profit on permit element.
        /// </summary>
        internal static readonly XMLTag PROFIT_PMT_TAG_NAME = XMLTagStrings.GetTag("PROFIT_ON_PERMIT");
        /// <summary>
        /// The XML tag name for the Overhead on Payable When Incurred element.
        /// </summary>
        internal static readonly XMLTag OH_PWI_TAG_NAME = XMLTagStrings.GetTag("OVERHEAD_ON_PWI");
        /// <summary>
        /// The XML tag name for the Profit on Payable When Incurred element.
        /// </summary>
        internal static readonly XMLTag PROFIT_PWI_TAG_NAME = XMLTagStrings.GetTag("PROFIT_ON_PWI");
        /// <summary>
        /// The XML tag name for the Sales Taxes on Payable When Incurred element.
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SALES_TAXES_ON_PWI");
        /// <summary>
        /// Attribute names for the monetary totals. Each property below reads and writes one of
        /// them and does no arithmetic on it, since the class only stores totals.
        /// </summary>
        internal static readonly XMLTag ATTR_DEPR_INC_TAXES = XMLTagStrings.GetTag("deprIncTaxes");
        internal static readonly XMLTag ATTR_NR_DEPR_INC_TAXES = XMLTagStrings.GetTag("nonRDeprIncTaxes");
        internal static readonly XMLTag ATTR_ACV_TOTAL = XMLTagStrings.GetTag("acvTotal");
        internal static readonly XMLTag ATTR_SUBTOTAL = XMLTagStrings.GetTag("subtotal");
        internal static readonly XMLTag ATTR_CAN_OP_ON_DEPR = XMLTagStrings.GetTag("canadianOPOnDepr");
        internal static readonly XMLTag ATTR_TAX_ON_OP = XMLTagStrings.GetTag("taxOnOP");
        internal static readonly XMLTag ATTR_TOTAL_LIN_PWI = XMLTagStrings.GetTag("totalLineItemsPWI");
        internal static readonly XMLTag ATTR_TAX_ON_OP_ON_PWI = XMLTagStrings.GetTag("taxOnOPOnPWI");
        internal static readonly XMLTag ATTR_OP_ON_DEPR = XMLTagStrings.GetTag("opOnDepr");
        internal static readonly XMLTag ATTR_PERMIT = XMLTagStrings.GetTag("permit");
        internal static readonly XMLTag ATTR_ITV = XMLTagStrings.GetTag("insuranceToValue");
        internal static readonly XMLTag ATTR_OVER_LIMITS = XMLTagStrings.GetTag("amtOverLimits");
        internal static readonly XMLTag ATTR_MAX_ADDL_AMT = XMLTagStrings.GetTag("maxAddlAmount");
        internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
        internal static readonly XMLTag ATTR_TOTAL_CLAIM = XMLTagStrings.GetTag("totalClaim");
        internal static readonly XMLTag ATTR_RC_BENEFITS = XMLTagStrings.GetTag("rcBenefits");

        /// <summary>
        /// Cached wrappers for the child elements. Each getter fills its field on first access, and
        /// DestroySubElements sets them all back to null.
        /// </summary>
        private RDSalesTaxesDoc _salesTaxes;
        private RDSalesTaxesDoc _salesTaxesPWI;
        private RDAddonDoc _overhead;
        private RDAddonDoc _profit;
        private RDAddonDoc _overheadOnPWI;
        private RDAddonDoc _profitOnPWI;
        private RDAddonDoc _overheadOnPermit;
        private RDAddonDoc _profitOnPermit;
        private RDSFPermitsFeesDoc _permits;

        /// <summary>
        /// The Class constructor.
        /// </summary>
        public RDSFMaxAddlAmountsDoc()
            : base(RDSFMaxAddlAmountsDoc.TAG_NAME)
        {
        }
        /// <summary>
        /// The Class Copy Constructor.
        /// </summary>
        /// <param name="peer">
        /// The RDSFMaxAddlAmountsDoc to copy from.
        /// </param>
        public RDSFMaxAddlAmountsDoc(RDSFMaxAddlAmountsDoc peer)
            : base(peer)
        {
        }
        /// <summary>
        /// Initializes a new instance when the parent is known.
        /// </summary>
        /// <param name="parent">
        /// The parent for this new element.
        /// </param>
        public RDSFMaxAddlAmountsDoc(XactDoc parent)
            : base(parent, RDSFMaxAddlAmountsDoc.TAG_NAME)
        {
        }
        /// <summary>
        /// Re-fresh the state of the class to build if needed.
        /// </summary>
        protected override void DestroySubElements()
        {
            // Every cached child field must be cleared here. A field left set would keep a wrapper
            // over a child element that is no longer current. Any new child field needs a matching
            // line in this method.
            _salesTaxes = null;
            _overhead = null;
            _profit = null;
            _overheadOnPWI = null;
            _profitOnPWI = null;
            _overheadOnPermit = null;
            _profitOnPermit = null;
            _salesTaxesPWI = null;
            _permits = null;
        }

        /// <summary>
        /// If DoesElementExist returns false, then on a read it will
        /// return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete()
        /// method on this class to delete this element and all its attributes
        /// and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public RDSalesTaxesDoc SalesTaxes
        {
            // The getter never returns null. On first access it builds a wrapper with this
            // document as parent and then returns the same instance until DestroySubElements
            // clears it.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_salesTaxes == null)
                {
                    _salesTaxes = new RDSalesTaxesDoc(this);
                }
                return _salesTaxes;
            }
            // The setter does not replace the cached reference. It gets or creates the child
            // through the getter and hands the value to its Assign, so callers holding the old
            // reference still see the same object.
            set { SalesTaxes.Assign(value); }
        }

        /// <summary>
        /// Sales taxes element for Payable When Incurred items.
        /// </summary>
        public RDSalesTaxesDoc SalesTaxesPWI
        {
            // This uses the same wrapper type as SalesTaxes but under a different tag, so the two
            // sales tax breakdowns stay separate elements.
            [SchemaMethod(SchemaType = SchemaType.Element, Documentation = "Breakdown of sales taxes for Payable When Incurred amounts.", Recurrance = Recurrance.ZeroToOne , RequiresReview = true)]
            get
            {
                if (_salesTaxesPWI == null)
                {
                    // Passing TAG_ID gives this child the SALES_TAXES_ON_PWI tag instead of the
                    // default sales tax tag used by SalesTaxes.
                    _salesTaxesPWI = new RDSalesTaxesDoc(this, TAG_ID);
                }
                return _salesTaxesPWI;
            }
            set { SalesTaxesPWI.Assign(value); }
        }

        /// <summary>
        /// If DoesElementExist returns false, then on a read it will
        /// return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete()
        /// method on this class to delete this element and all its attributes
        /// and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public RDAddonDoc Overhead
        {
            // Overhead, profit and their PWI and permit variants all use RDAddonDoc. Only the tag
            // passed to the constructor tells them apart, so each getter must use its own tag
            // constant.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_overhead == null)
                {
                    _overhead = new RDAddonDoc(this, OH_TAG_NAME);
                }
                return _overhead;
            }
            set { Overhead.Assign(value); }
        }

        /// <summary>
        /// If DoesElementExist returns false, then on a read it will
        /// return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete()
        /// method on this class to delete this element and all its attributes
        /// and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public RDAddonDoc Profit
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_profit == null)
                {
                    _profit = new RDAddonDoc(this, PROFIT_TAG_NAME);
                }
                return _profit;
            }
            set { Profit.Assign(value); }
        }
       
        /// <summary>
        /// Overhead amounts for items that are Payable When Incurred.
        /// </summary>
        public RDAddonDoc OverheadOnPWI
        {
            // This child is kept apart from Overhead by the OVERHEAD_ON_PWI tag.
            [SchemaMethod(SchemaType = SchemaType.Element, Documentation = "Overhead amounts for items that are Payable When Incurred.", Recurrance = Recurrance.ZeroToOne , RequiresReview = true)]
            get
            {
                if (_overheadOnPWI == null)
                {
                    _overheadOnPWI = new RDAddonDoc(this, OH_PWI_TAG_NAME);
                }
                return _overheadOnPWI;
            }
            set { OverheadOnPWI.Assign(value); }
        }

        /// <summary>
        /// Profit amounts for items that are Payable When Incurred.
        /// </summary>
        public RDAddonDoc ProfitOnPWI
        {
            // This child is kept apart from Profit by the PROFIT_ON_PWI tag.
            [SchemaMethod(SchemaType = SchemaType.Element, Documentation = "Profit amounts for items that are Payable When Incurred.", Recurrance = Recurrance.ZeroToOne , RequiresReview = true)]
            get
            {
                if (_profitOnPWI == null)
                {
                    _profitOnPWI = new RDAddonDoc(this, PROFIT_PWI_TAG_NAME);
                }
                return _profitOnPWI;
            }
            set { ProfitOnPWI.Assign(value); }
        }

        /// <summary>
        ///  This class provides methods and access to the permits element.
        /// </summary>
        public RDSFPermitsFeesDoc Permits
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Documentation = "Breakdown of permit amounts.", Recurrance = Recurrance.ZeroToOne , RequiresReview = true)]
            get
            {
                // This is the same lazy creation as the other getters, written with ??=. The
                // assignment only runs while _permits is null.
                return _permits ?? (_permits = new RDSFPermitsFeesDoc(this));
            }
            set { Permits.Assign(value); }
        }

        /// <summary>
        /// If DoesElementExist returns false, then on a read it will
        /// return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete()
        /// method on this class to delete this element and all its attributes
        /// and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public RDAddonDoc OverheadOnPermit
        {
            // This child is kept apart from Overhead by the OVERHEAD_ON_PERMIT tag.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_overheadOnPermit == null)
                {
                    _overheadOnPermit = new RDAddonDoc(this, OH_PMT_TAG_NAME);
                }
                return _overheadOnPermit;
            }
            set { OverheadOnPermit.Assign(value); }
        }
        /// <summary>
        /// If DoesElementExist returns false, then on a read it will
        /// return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete()
        /// method on this class to delete this element and all its attributes
        /// and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public RDAddonDoc ProfitOnPermit
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_profitOnPermit == null)
                {
                    _profitOnPermit = new RDAddonDoc(this, PROFIT_PMT_TAG_NAME);
                }
                return _profitOnPermit;
            }
            set { ProfitOnPermit.Assign(value); }
        }
        /// <summary>
        /// Depreciation including taxes.
        /// </summary>
        public Double DeprIncludingTaxes
        {
            // Money attributes here allow negative values unless AllowNeg is omitted. They are
            // capped at 999999999.99 with two decimals, and all are marked required.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Depreciation including taxes.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_DEPR_INC_TAXES); }
            set { Write(ATTR_DEPR_INC_TAXES, value); }
        }

        /// <summary>
        /// Non-recoverable depreciation including taxes.
        /// </summary>
        public Double NonRecoverableDeprIncludingTaxes
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Non-recoverable depreciation including taxes.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_NR_DEPR_INC_TAXES); }
            set { Write(ATTR_NR_DEPR_INC_TAXES, value); }
        }

        /// <summary>
        /// Actual Cash Value total.
        /// </summary>
        public Double ACVTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Actual Cash Value total.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_ACV_TOTAL); }
            set { Write(ATTR_ACV_TOTAL, value); }
        }

        /// <summary>
        /// Subtotal amount.  Is equivalent to deprIncTaxes - 
        /// nonRDeprIncTaxes + acvTotal (acvTotal is only added 
        /// if acvTotal is negative).
        /// </summary>
        public Double Subtotal
        {
            // The value is stored as given and is not recomputed. Using the documented formula
            // with deprIncTaxes 100, nonRDeprIncTaxes 30 and acvTotal -20 gives 100 - 30 - 20 =
            // 50. With acvTotal 20 the ACV is not added, giving 70.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Subtotal amount.  Is equivalent to deprIncTaxes - nonRDeprIncTaxes + acvTotal (acvTotal is only added if acvTotal is negative).", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_SUBTOTAL); }
            set { Write(ATTR_SUBTOTAL, value); }
        }

        /// <summary>
        /// Canadian overhead and profit on depreciation.
        /// </summary>
        public Double CanadianOPOnDepreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Canadian overhead and profit on depreciation.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_CAN_OP_ON_DEPR); }
            set { Write(ATTR_CAN_OP_ON_DEPR, value); }
        }

        /// <summary>
        /// Tax on overhead and profit.
        /// </summary>
        public Double TaxOnOP
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Tax on overhead and profit.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_TAX_ON_OP); }
            set { Write(ATTR_TAX_ON_OP, value); }
        }

        /// <summary>
        /// Permit amount.
        /// </summary>
        public Double Permit
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Permit amount.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_PERMIT); }
            set { Write(ATTR_PERMIT, value); }
        }

        /// <summary>
        /// Insurance to value amount.
        /// </summary>
        public Double InsuranceToValue
        {
            // Unlike most amounts here, this attribute omits AllowNeg.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Permit amount.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_ITV); }
            set { Write(ATTR_ITV, value); }
        }

        /// <summary>
        /// Amount over limits.
        /// </summary>
        public Double AmountOverLimits
        {
            // This attribute also omits AllowNeg.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Permit amount.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_OVER_LIMITS); }
            set { Write(ATTR_OVER_LIMITS, value); }
        }

        /// <summary>
        /// Total Maximum Additional Amount Available If Incurred.
        /// </summary>
        public Double MaxAdditionalAmount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Total Maximum Additional Amount Available If Incurred.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_MAX_ADDL_AMT); }
            set { Write(ATTR_MAX_ADDL_AMT, value); }
        }

        /// <summary>
        /// Total amount.  This only shows up when the totalClaim should 
        /// be negative, resulting in a totalClaim of 0.  (In some 
        /// historical reports totalClaim is shown as a negative number.)
        /// </summary>
        public Double Total
        {
            // The value is stored independently of TotalClaim. Per the documentation, it carries
            // the figure when the claim total would be negative and TotalClaim shows 0.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Total amount.  This only shows up when the totalClaim should be negative, resulting in a totalClaim of 0.  (In some historical reports totalClaim is shown as a negative number.)", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_TOTAL); }
            set { Write(ATTR_TOTAL, value); }
        }

        /// <summary>
        /// Total Amount of Claim If Incurred.
        /// </summary>
        public Double TotalClaim
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Total Amount of Claim If Incurred.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_TOTAL_CLAIM); }
            set { Write(ATTR_TOTAL_CLAIM, value); }
        }

        /// <summary>
        /// Total Line Items Payable When Incurred, including taxes.
        /// </summary>
        public Double TotalLineItemsPWI
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Total Line Items Payable When Incurred, including taxes.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_TOTAL_LIN_PWI); }
            set { Write(ATTR_TOTAL_LIN_PWI, value); }
        }

        /// <summary>
        /// Tax on overhead and profit for items that are Payable When Incurred.
        /// </summary>
        public Double TaxOnOPOnPWI
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Tax on overhead and profit for items that are Payable When Incurred.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_TAX_ON_OP_ON_PWI); }
            set { Write(ATTR_TAX_ON_OP_ON_PWI, value); }
        }

        /// <summary>
        /// Maximum Additional Amount Overhead and Profit On Depreciation Amount.
        /// </summary>
        public Double OPOnDepr
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "Maximum Additional Amount Overhead and Profit On Depreciation Amount.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_OP_ON_DEPR); }
            set { Write(ATTR_OP_ON_DEPR, value); }
        }

        /// <summary>
        /// The amount of recoverable depreciation that can actually be recovered.
        /// </summary>
        public Double RcBenefits
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, MaxInclusive = 999999999.99, FractionDigits = 2, Use = SchemaUsage.required, Documentation = "The amount of recoverable depreciation that can actually be recovered.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_RC_BENEFITS); }
            set { Write(ATTR_RC_BENEFITS, value); }
        }

        /// <summary>
        /// Used for error reporting.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return RDSFMaxAddlAmountsDoc.TAG_NAME;
            }
        }
        /// <summary>
        /// Copy elements from another object.
        /// </summary>
        /// <param name="peer">
        /// An RDSFMaxAddlAmountsDoc who&apos;s elements should be
        /// copied to this object.
        /// </param>
        public void Assign(RDSFMaxAddlAmountsDoc peer)
        {
            // Only the base copy runs. Cached child wrappers in this instance are not touched
            // here.
            base.Assign(peer);
        }
    }
}
