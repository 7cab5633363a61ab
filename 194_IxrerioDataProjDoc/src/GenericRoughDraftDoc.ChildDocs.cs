using System;
using Core.Sys;
using Ixrerio.Data.Contact;

/*
 * Generic Rough Draft report
 */

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Contains all summary info for this report.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class RDGenSummaryDoc : RDSummaryDoc
    {
        /// <summary>
        /// Both children are created on first read and cleared by DestroySubElements, so a null
        /// field means "not built yet", not "absent from the document".
        /// </summary>
        private RDGenSummaryTotalsDoc _genTotals;
        private RDGenMaxAddlAmountsDoc _maxAddlAmts;

        public RDGenSummaryDoc() : base() { }
        public RDGenSummaryDoc(RDGenSummaryDoc peer) : base(peer) { }
        public RDGenSummaryDoc(XactDoc parent) : base(parent) { }

        /// <summary>
        /// Drops the cached child wrappers so the next getter call builds fresh ones against the
        /// current XML. The base call comes last, after this class's own fields are cleared.
        /// </summary>
        protected override void DestroySubElements()
        {
            _genTotals = null;
            _maxAddlAmts = null;

            base.DestroySubElements();
        }

        #region Element Accessors

        /// <summary>
        /// Gets or sets the <see cref="RDGenSummaryTotalsDoc"/> for the report.
        /// </summary>
        ///
        /// <value>
        ///    The <see cref="RDGenSummaryTotalsDoc"/> contained in the XML structure.
        /// </value>
        public RDGenSummaryTotalsDoc Totals
        {
            // Recurrance.Once tells schema generation that a summary holds at most one totals
            // element.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // Lazy creation means reading Totals always yields a child bound to this summary,
                // even when the XML has no totals yet.
                if (_genTotals == null)
                    _genTotals = new RDGenSummaryTotalsDoc(this);

                return _genTotals;
            }

            set
            {
                // The setter copies the given document's content into the existing child through
                // Assign. It does not swap the reference, so the child stays attached to this
                // parent and earlier references to it stay valid.
                Totals.Assign(value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="RDGenMaxAddlAmountsDoc"/> for the report.
        /// 
        /// Holds the max additional amounts if incurred section of the generic rough draft xml,
        /// so that the xml version matches the PDF version.
        /// </summary>
        public RDGenMaxAddlAmountsDoc MaxAdditionalAmounts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true, Documentation = "ADDED:10-10-12 rev#jdoe Add recap of tax, OP to generic rough draft xml. Add max additional amounts if incurred section to generic rough draft xml. Xml version should now match the PDF version.")]
            get
            {
                // This does the same lazy creation as Totals, written as a single null-coalescing
                // assignment.
                return _maxAddlAmts ?? (_maxAddlAmts = new RDGenMaxAddlAmountsDoc(this));
            }

            set
            {
                // Content is copied into the owned child rather than replacing it, the same as the
                // Totals setter.
                MaxAdditionalAmounts.Assign(value);
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the specific detail for the totals section within the summary section for this report.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class RDGenSummaryTotalsDoc : RDSummaryTotalsDoc
    {
        /// <summary>
        /// These tags name the XML attributes on the totals element. Renaming a string changes the
        /// attribute name in both the written XML and the generated schema.
        /// </summary>
        internal static readonly XMLTag ATTR_BSC_TOTAL = XMLTagStrings.GetTag("bscTotal");
        internal static readonly XMLTag ATTR_PERMIT = XMLTagStrings.GetTag("permit");
        internal static readonly XMLTag ATTR_FULL_DEDUCT = XMLTagStrings.GetTag("fullDeduct");
        internal static readonly XMLTag ATTR_FULL_SALV_RET = XMLTagStrings.GetTag("fullSalvRet");
        internal static readonly XMLTag ATTR_REC_DEPR = XMLTagStrings.GetTag("recDepr");
        internal static readonly XMLTag ATTR_NON_REC_DEPR = XMLTagStrings.GetTag("nonRecDepr");
        internal static readonly XMLTag ATTR_ACTUAL_REC_DEPR = XMLTagStrings.GetTag("actualRecDepr");
        internal static readonly XMLTag ATTR_NET_CLAIM = XMLTagStrings.GetTag("netClaim");
        internal static readonly XMLTag ATTR_FULL_RESIDUAL_DEDUCT = XMLTagStrings.GetTag("fullResidualDeduct");
        internal static readonly XMLTag ATTR_RESIDUAL_DEDUCT = XMLTagStrings.GetTag("residualDeduct");
        internal static readonly XMLTag ATTR_FULL_RESIDUAL_SALV_RET = XMLTagStrings.GetTag("fullResidualSalvRet");
        internal static readonly XMLTag ATTR_RESIDUAL_SALV_RET = XMLTagStrings.GetTag("residualSalvRet");
        internal static readonly XMLTag ATTR_NET_CLAIM_IF_REC = XMLTagStrings.GetTag("netClaimIfRec");
        internal static readonly XMLTag ATTR_ACV_COINS = XMLTagStrings.GetTag("acvCoins");
        internal static readonly XMLTag ATTR_FULL_ACV_COINS = XMLTagStrings.GetTag("fullACVCoins");
        internal static readonly XMLTag ATTR_RC_COINS = XMLTagStrings.GetTag("replCostCoins");
        internal static readonly XMLTag ATTR_FULL_RC_COINS = XMLTagStrings.GetTag("fullReplCostCoins");
        internal static readonly XMLTag ATTR_FULL_OVER_LIMITS = XMLTagStrings.GetTag("fullAmtOverLimits");
        internal static readonly XMLTag ATTR_RESIDUAL_OVER_LIMITS = XMLTagStrings.GetTag("residualAmtOverLimits");
        internal static readonly XMLTag ATTR_FULL_RESIDUAL_OVER_LIMITS = XMLTagStrings.GetTag("fullResAmtOverLimits");
        internal static readonly XMLTag ATTR_PRIOR_PMTS_ADJ = XMLTagStrings.GetTag("priorPmtsAdj");
        internal static readonly XMLTag ATTR_PRIOR_PMTS_RESIDUAL = XMLTagStrings.GetTag("priorPmtsResidual");
        internal static readonly XMLTag ATTR_PRIOR_PMTS_RESIDUAL_ADJ = XMLTagStrings.GetTag("priorPmtsResidualAdj");
        internal static readonly XMLTag ATTR_SETTLEMENT_FACTOR = XMLTagStrings.GetTag("settlementFactor");
        /// <summary>
        /// This is an element tag, not an attribute, because the fees note is free editor text that
        /// can run up to 32767 characters.
        /// </summary>
        private static readonly XMLTag TAG_FEES_NOTE = XMLTagStrings.GetTag("FEES_NOTE");

        /// <summary>
        /// Each child is created lazily by its getter and reset to null in DestroySubElements.
        /// </summary>
        private RDGenPermitsFeesDoc _permitAndFees;
        private RDSalesTaxesDoc _salesTaxes;
        private RDGenSignatureDoc _signature;
        private RDPayTrackCovAmounts _payTrackCovAmts;

        public RDGenSummaryTotalsDoc() : base() { }
        public RDGenSummaryTotalsDoc(RDGenSummaryTotalsDoc peer) : base(peer) { }
        public RDGenSummaryTotalsDoc(XactDoc parent) : base(parent) { }

        /// <summary>
        /// Clearing the fields forces every getter to rebuild its child wrapper on next access.
        /// </summary>
        protected override void DestroySubElements()
        {
            _permitAndFees = null;
            _salesTaxes = null;
            _signature = null;
            _payTrackCovAmts = null;
        }

        #region Element Accessors

        /// <summary> Gets or sets the <see cref="RDGenPermitsFeesDoc"/> contained within.</summary>
        ///
        /// <value>
        /// The new <see cref="RDGenPermitsFeesDoc"/>.
        /// </value>
        public RDGenPermitsFeesDoc PermitsAndFees
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_permitAndFees == null)
                    _permitAndFees = new RDGenPermitsFeesDoc(this);

                return _permitAndFees;
            }

            set
            {
                // Assign copies the incoming permits and fees into the owned container. The
                // container stays parented to these totals.
                PermitsAndFees.Assign(value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="RDSalesTaxesDoc"/> contained within.
        /// </summary>
        /// <value>
        /// The sales taxes
        /// </value>
        public RDSalesTaxesDoc SalesTaxes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_salesTaxes == null)
                    _salesTaxes = new RDSalesTaxesDoc(this);

                return _salesTaxes;
            }

            set
            {
                // The sales taxes are copied into the owned child rather than replacing the
                // reference.
                SalesTaxes.Assign(value);
            }
        }

        /// <summary> Gets or sets the <see cref="RDGenSignatureDoc"/> contained within.</summary>
        ///
        /// <value>
        /// The new <see cref="RDGenSignatureDoc"/>.
        /// </value>
        public RDGenSignatureDoc Signature
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_signature == null)
                    _signature = new RDGenSignatureDoc(this);

                return _signature;
            }

            set
            {
                // The signature content is copied into the owned child, which stays attached to
                // this document.
                Signature.Assign(value);
            }
        }

        /// <summary>
        /// Gets or sets the Payment Tracking and Coverage Amounts information for the report.
        /// </summary>
        public RDPayTrackCovAmounts PayTrackCovAmounts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_payTrackCovAmts == null)
                    _payTrackCovAmts = new RDPayTrackCovAmounts(this);

                return _payTrackCovAmts;
            }

            set
            {
                // Payment tracking and coverage amounts are copied into the owned child through
                // Assign.
                PayTrackCovAmounts.Assign(value);
            }
        }
        #endregion

        #region Attribute Accessors

        #region PermitAndFeesTotal
        /// <summary>
        /// Gets or sets the permit and fee total amount.
        /// </summary>
        ///
        /// <value>
        ///    The new <see cref="PermitAndFeesTotal"/>.
        /// </value>
        public double PermitAndFeesTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Permit/Fees total amount.")]
            get
            {
                return ReadDouble(ATTR_PERMIT);
            }

            set
            {
                // Amounts are stored as doubles in XML attributes. The schema marks them Currency
                // and Optional, so the attribute may be missing from the document.
                Write(ATTR_PERMIT, value);
            }
        }

        /// <summary>
        /// Fees note.
        /// </summary>
        public string FeesNote
        {
            // This is stored as a child element through the editor-text readers, not as an
            // attribute, so it can hold long formatted notes.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, TypeOfData = TypeOfData.type_string, MaxLength=32767, RequiresReview = true, Documentation = "Notes about the permits/fees.")]
            get { return ReadEditorText(TAG_FEES_NOTE); }
            set { WriteEditorText(TAG_FEES_NOTE, value); }
        }
        #endregion PermitAndFeesTotal

        #region Calculated Totals (Sales Total, BSC Total, Rec Depr, NonRecDepr, NetClaim)

        /// <summary>
        /// Gets or sets the Base Service Charges total.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="BSCTotal"/>.
        /// </value>
        public double BSCTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Base Service Charges total.")]
            get
            {
                return ReadDouble(ATTR_BSC_TOTAL);
            }

            set
            {
                Write(ATTR_BSC_TOTAL, value);
            }
        }

        /// <summary>
        /// Gets or sets the Recoverable Depreciation total amount. This is the sum of all depreciation in the estimate 
        /// that was marked recoverable.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="RecDepreciation"/>.
        /// </value>
        public double RecDepreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Recoverable Depreciation amount. This is the sum of all depreciation in the estimate that was marked recoverable.")]
            get
            {
                return ReadDouble(ATTR_REC_DEPR);
            }

            set
            {
                Write(ATTR_REC_DEPR, value);
            }
        }

        /// <summary>
        /// Gets or sets the Non-recoverable Depreciation amount. This is the sum of all depreciation in the estimate 
        /// that was marked non-recoverable.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="NonRecDepreciation"/>.
        /// </value>
        public double NonRecDepreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Non-recoverable Depreciation amount. This is the sum of all depreciation in the estimate that was marked non-recoverable.")]
            get
            {
                return ReadDouble(ATTR_NON_REC_DEPR);
            }

            set
            {
                Write(ATTR_NON_REC_DEPR, value);
            }
        }

        /// <summary>
        /// Gets or sets the Actual Recoverable Depreciation total.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="ActualRecDepreciation"/>.
        /// </value>
        public double ActualRecDepreciation
        {
            // This value differs from RecDepreciation. RecDepreciation is the plain sum of
            // recoverable depreciation, while this one is already reduced by prior payments,
            // coinsurance, deductible, overage and salvage.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The actual amount of depreciation that can be recovered by the insured (adjusted by prior payments, coinsurance/ITV, deductible, overage, and salvage). This differs from recDepr in that recDepr is just the sum of all depreciation in the estimate that was marked recoverable.")]
            get
            {
                return ReadDouble(ATTR_ACTUAL_REC_DEPR);
            }

            set
            {
                Write(ATTR_ACTUAL_REC_DEPR, value);
            }
        }

        /// <summary>
        /// Gets or sets Net Claim amount.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="NetClaim"/>.
        /// </value>
        public double NetClaim
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Net claim amount.")]
            get
            {
                return ReadDouble(ATTR_NET_CLAIM);
            }

            set
            {
                Write(ATTR_NET_CLAIM, value);
            }
        }

        #region Deductible

        /// <summary>
        /// Gets or sets the full Deductible amount.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="FullDeductible"/>.
        /// </value>
        public double FullDeductible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The full Deductible amount.")]
            get
            {
                return ReadDouble(ATTR_FULL_DEDUCT);
            }

            set
            {
                Write(ATTR_FULL_DEDUCT, value);
            }
        }

        /// <summary>
        /// Gets or sets the Salvage Retention amount. (Amount that can be subtracted from acv amount without 
        /// cause the netClaim to be negative)
        /// </summary>
        ///
        /// <value>
        /// The <see cref="FullSalvageRetention"/>.
        /// </value>
        public double FullSalvageRetention
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Salvage Retention amount applied. (Amount that can be subtracted from acv amount without cause the netClaim to be negative)")]
            get
            {
                return ReadDouble(ATTR_FULL_SALV_RET);
            }

            set
            {
                Write(ATTR_FULL_SALV_RET, value);
            }
        }

        /// <summary>
        /// Gets or sets the residual Full deductible portion amount. (fullDeduct - deductible))
        /// </summary>
        ///
        /// <value>
        /// The <see cref="FullResidualDeductible"/>.
        /// </value>
        public double FullResidualDeductible
        {
            // This holds the part of the deductible that could not be applied. With fullDeduct
            // 1000 and an applied deductible of 600, the value is 400.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The full residual Deductible amount. (fullDeduct - deductible))")]
            get
            {
                return ReadDouble(ATTR_FULL_RESIDUAL_DEDUCT);
            }

            set
            {
                Write(ATTR_FULL_RESIDUAL_DEDUCT, value);
            }
        }

        /// <summary>
        /// Gets or sets the residual deductible portion that reduced the amount we would 
        /// include in the net claim to zero, but could be applied against the 
        /// netClaimIfRecovered if that amount exceeded zero.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="ResidualDeductible"/>.
        /// </value>
        public double ResidualDeductible
        {
            // This is the residual deductible after it has been limited so that netClaimIfRec does
            // not fall below 0.00. With a full residual of 400 but only 250 left in netClaimIfRec,
            // the value is 250.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The difference between the full deductible (fullDeduct) and the applied deductible (deductible), adjusted to keep the net claim if depreciation is recovered (netClaimIfRec)from dipping below 0.00.")]
            get
            {
                return ReadDouble(ATTR_RESIDUAL_DEDUCT);
            }

            set
            {
                Write(ATTR_RESIDUAL_DEDUCT, value);
            }
        }

        /// <summary>
        /// Gets or sets the residual Full salvage portion applied. (fullSalvRet - salvRetention)
        /// </summary>
        ///
        /// <value>
        /// The <see cref="FullResidualSalvageRet"/>.
        /// </value>
        public double FullResidualSalvageRet
        {
            // This holds the unapplied salvage. With fullSalvRet 300 and salvRetention 100, the
            // value is 200.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The full residual Salvage Retention amount (fullSalvRet - salvRetention)")]
            get
            {
                return ReadDouble(ATTR_FULL_RESIDUAL_SALV_RET);
            }

            set
            {
                Write(ATTR_FULL_RESIDUAL_SALV_RET, value);
            }
        }

        /// <summary>
        /// Gets or sets the residual salvage portion that reduced the amount we would 
        /// include in the net claim to zero, but could be applied against the 
        /// netClaimIfRecovered if that amount exceeded zero.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="ResidualSalvageRetention"/>.
        /// </value>
        public double ResidualSalvageRetention
        {
            // This is the residual salvage, limited so that netClaimIfRec stays at or above 0.00.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The difference between the full salvage amount (fullSalvRet) and the applied salvage amount (salvRetention), adjusted to keep the net claim if depreciation is recovered (netClaimIfRec) from dipping below 0.00.")]
            get
            {
                return ReadDouble(ATTR_RESIDUAL_SALV_RET);
            }

            set
            {
                Write(ATTR_RESIDUAL_SALV_RET, value);
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets Net Claim amount adding in recoverable depreciation.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="NetClaimIfRecovered"/>.
        /// </value>
        public double NetClaimIfRecovered
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Net claim amount if depreciation is recovered.")]
            get
            {
                return ReadDouble(ATTR_NET_CLAIM_IF_REC);
            }

            set
            {
                Write(ATTR_NET_CLAIM_IF_REC, value);
            }
        }

        /// <summary>
        /// Gets or sets ACV coinsurance/ITV based on the ACV
        /// </summary>
        ///
        /// <value>
        /// The <see cref="ACVCoinsurance"/>.
        /// </value>
        public double ACVCoinsurance
        {
            // This value is set only for ACV coverage and is limited to keep the net claim from
            // going negative. FullACVCoinsurance holds the amount before that limit.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Coinsurance/ITV based on the ACV, adjusted to keep the net claim from dipping below 0.00.  This will only be set if the coverage is an ACV policy")]
            get
            {
                return ReadDouble(ATTR_ACV_COINS);
            }

            set
            {
                Write(ATTR_ACV_COINS, value);
            }
        }

        /// <summary>
        /// Gets or sets Full Calculated ACV coinsurance/ITV value.
        /// Future proofing...this could be different from the residual if the 
        /// special calculation conditions were to change and does, in fact result in 
        /// the coinsurance/ITV viue dropping below zero. 
        /// </summary>
        ///
        /// <value>
        /// The <see cref="FullACVCoinsurance"/>.
        /// </value>
        public double FullACVCoinsurance
        {
            // This holds the unlimited ACV coinsurance/ITV, so the PDF and the XML can show both
            // the full and the applied figure.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Full coinsurance/ITV amount based on the ACV.  This will only be set if the coverage is an ACV policy")]
            get
            {
                return ReadDouble(ATTR_FULL_ACV_COINS);
            }

            set
            {
                Write(ATTR_FULL_ACV_COINS, value);
            }
        }

        /// <summary>
        /// Gets or sets Replacement Cost coinsurance/ITV amount
        /// </summary>
        ///
        /// <value>
        /// The <see cref="ReplCostCoinsurance"/>.
        /// </value>
        public double ReplCostCoinsurance
        {
            // This value is set only for replacement cost coverage and is limited against
            // netClaimIfRec rather than the net claim.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Replacment Cost coinsurance/ITV amount, adjusted to keep the net claim with depreciation (netClaimIfRec) from dipping below 0.00.  This will only be set if the coverage is a replacement cost policy.")]
            get
            {
                return ReadDouble(ATTR_RC_COINS);
            }

            set
            {
                Write(ATTR_RC_COINS, value);
            }
        }

        /// <summary>
        /// Gets or sets Full Calculated RC coinsurance/ITV value.
        /// Future proofing...this could be different from the residual if the 
        /// special calculation conditions were to change and does, in fact result in 
        /// the coinsurance/ITV viue dropping below zero. 
        /// </summary>
        ///
        /// <value>
        /// The <see cref="FullReplCostCoinsurance"/>.
        /// </value>
        public double FullReplCostCoinsurance
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Full Replacement Cost coinsurance/ITV amount.  This will only be set if the coverage is a replacement cost policy.")]
            get
            {
                return ReadDouble(ATTR_FULL_RC_COINS);
            }

            set
            {
                Write(ATTR_FULL_RC_COINS, value);
            }
        }

        /// <summary>
        /// Gets or sets the full amount over limits
        /// </summary>
        ///
        /// <value>
        /// The <see cref="FullAmountOverLimits"/>.
        /// </value>
        public double FullAmountOverLimits
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The amount exceeding the policy limits (ACV).")]
            get
            {
                return ReadDouble(ATTR_FULL_OVER_LIMITS);
            }

            set
            {
                Write(ATTR_FULL_OVER_LIMITS, value);
            }
        }

        /// <summary>
        /// Gets or sets the residual amount over limits
        /// </summary>
        ///
        /// <value>
        /// The <see cref="ResidualAmountOverLimits"/>.
        /// </value>
        public double ResidualAmountOverLimits
        {
            // This is the RC overage minus the ACV overage already applied, possibly reduced to
            // keep the net claim at or above 0.00. With an RC overage of 900 and an applied ACV
            // overage of 600, the value is at most 300.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The amount over limits subtracted in the RC Benefits portion of the report from the recoverable depreciation. This is the difference between the full replacement cost overage and the ACV overage that was applied (amtOverLimits). It may have been adjusted to keep the net claim from dipping below 0.00.")]
            get
            {
                return ReadDouble(ATTR_RESIDUAL_OVER_LIMITS);
            }

            set
            {
                Write(ATTR_RESIDUAL_OVER_LIMITS, value);
            }
        }

        /// <summary>
        /// Gets or sets the full residual amount over limits
        /// </summary>
        ///
        /// <value>
        /// The <see cref="FullResidualAmountOverLimits"/>.
        /// </value>
        public double FullResidualAmountOverLimits
        {
            // This carries the same schema documentation as ResidualAmountOverLimits but is
            // written under its own attribute, fullResAmtOverLimits.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The amount over limits subtracted in the RC Benefits portion of the report from the recoverable depreciation. This is the difference between the full replacement cost overage and the ACV overage that was applied (amtOverLimits). It may have been adjusted to keep the net claim from dipping below 0.00.")]
            get
            {
                return ReadDouble(ATTR_FULL_RESIDUAL_OVER_LIMITS);
            }

            set
            {
                Write(ATTR_FULL_RESIDUAL_OVER_LIMITS, value);
            }
        }

        /// <summary>
        /// Gets or sets the PriorPmtsAdjusted, adjusted to prevent the Net Claim from dropping below zero.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="PriorPaymentsAdjusted"/>.
        /// </value>
        public double PriorPaymentsAdjusted
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "PriorPmtsAdj, adjusted to prevent the Net Claim from dropping below zero.")]
            get
            {
                return ReadDouble(ATTR_PRIOR_PMTS_ADJ);
            }

            set
            {
                Write(ATTR_PRIOR_PMTS_ADJ, value);
            }
        }

        /// <summary>
        /// Gets or sets the difference between priorPmts and priorPmtsAdj.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="PriorPaymentsResidual"/>.
        /// </value>
        public double PriorPaymentsResidual
        {
            // This holds the prior payments left over after the adjusted amount. With priorPmts
            // 500 and priorPmtsAdj 300, the value is 200.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The difference between priorPmts and PriorPmtsAdj.")]
            get
            {
                return ReadDouble(ATTR_PRIOR_PMTS_RESIDUAL);
            }

            set
            {
                Write(ATTR_PRIOR_PMTS_RESIDUAL, value);
            }
        }

        /// <summary>
        /// Gets or sets the Prior Payments Residual Adjusted amount. This is the priorPmtsResidual amount, 
        /// adjusted to prevent the net claim with depreciation from dropping below zero.
        /// </summary>
        ///
        /// <value>
        /// The <see cref="PriorPaymentsResidualAdjusted"/>.
        /// </value>
        public double PriorPaymentsResidualAdjusted
        {
            // This is PriorPaymentsResidual further limited so the net claim with depreciation
            // does not drop below zero.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "priorPmtsResidual amount, adjusted to prevent the net claim with depreciation from dropping below zero.")]
            get
            {
                return ReadDouble(ATTR_PRIOR_PMTS_RESIDUAL_ADJ);
            }

            set
            {
                Write(ATTR_PRIOR_PMTS_RESIDUAL_ADJ, value);
            }
        }
        #endregion Calculated Totals (Sales Total, BSC Total, Rec Depr, NonRecDepr, NetClaim)

        /// <summary>
        /// Gets or sets the SettlementFactor..Factor deduction amount by coverage based on 
        /// whether the coverage is "Apply to ACV", "Apply to RC" or "Both"
        /// </summary>
        public double SettlementFactor
        {
            // The setting is named a factor, but the schema types it as Currency because it stores
            // a deduction amount, not a ratio.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "Factor deduction amount by coverage based on whether the coverage is \"Apply to ACV\", \"Apply to RC\" or \"Both\".")]
            get
            {
                return ReadDouble(ATTR_SETTLEMENT_FACTOR);
            }

            set
            {
                Write(ATTR_SETTLEMENT_FACTOR, value);
            }
        }

        #endregion
    }

    /// <summary> Holds all information regarding permits and fees</summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class RDGenPermitsFeesDoc : XactDocContainer<RDGenPermitFeeDoc>
    {
        /// <summary>
        /// The container reads and writes its child PERMIT_FEE elements under this PERMITS_FEES
        /// tag.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PERMITS_FEES");

        public RDGenPermitsFeesDoc() : base(TAG_NAME) { }
        public RDGenPermitsFeesDoc(RDGenPermitsFeesDoc peer) : base(peer) { }
        /// <summary>
        /// The parent constructor attaches the container beneath the given document.
        /// </summary>
        public RDGenPermitsFeesDoc(XactDoc parent) : base(parent, TAG_NAME) { }
    }

    /// <summary>Holds permit/fee data</summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class RDGenPermitFeeDoc : XactDocContained
    {
        /// <summary>
        /// There is no parent constructor here, so a fee is created detached and must be placed
        /// into an RDGenPermitsFeesDoc.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PERMIT_FEE");

        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");

        public RDGenPermitFeeDoc() : base(TAG_NAME) { }
        public RDGenPermitFeeDoc(RDGenPermitFeeDoc peer) : base(peer) { }

        /// <summary>Description of permit/fee.</summary>
        public string Description
        {
            // The schema limits the description to 50 characters.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_string, MaxLength = 50, RequiresReview = true, Documentation = "Description of permit/fee")]
            get
            {
                return ReadString(ATTR_DESC);
            }

            set
            {
                Write(ATTR_DESC, value);
            }
        }

        /// <summary>Amount of permit/fee attributed to permit/fee</summary>
        public double Amount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true, Documentation = "The amount attributed to the permit/fee.")]
            get
            {
                return ReadDouble(ATTR_AMOUNT);
            }
            set
            {
                Write(ATTR_AMOUNT, value);
            }
        } //Amount
    }

    /// <summary>
    /// Stores a set of Contact documents
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true), SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.RDGenContactDoc")]
    public class RDGenContactsDoc : XactDoc
    {
        /// <summary>
        /// This tag is internal so other report documents can locate the contacts element.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTACTS");

        public RDGenContactsDoc() : base(TAG_NAME) { }
        public RDGenContactsDoc(RDGenContactsDoc peer) : base(peer) { }
        public RDGenContactsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// The element tag is overridden so child lookups and writes use CONTACTS.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Gets the number of contact documents
        /// </summary>
        public Int32 Count
        {
            // Only children carrying the contact tag are counted, and the count is excluded from
            // the schema.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCountCheckTag(RDGenContactDoc.TAG_NAME); }
        }

        /// <summary>
        /// Add a contact document to this container.  Replaces any contact of the same type.
        /// </summary>
        /// <param name="type">RDGenContactDoc.ContactType Type of contact document</param>
        /// <param name="compDoc">CompanyDoc</param>
        /// <param name="addedDoc">RDGenContactDoc The RDGenContactDoc added to this report</param>
        /// <returns>true if the contact should be added</returns>
        public Boolean Add(String type, CompanyDoc compDoc, out RDGenContactDoc addedDoc)
        {
            // The company's primary contact becomes the person, and the company's own name fills
            // the company field.
            return Add(type,
                compDoc.PrimaryContact,
                compDoc.Addresses,
                compDoc.ContactMethods,
                compDoc.PrimaryContactPosition,
                compDoc.Name,   //Set company to requested company name
                out addedDoc);
        }

        /// <summary>
        /// Add a contact document to this container.  Replaces any contact of the same type.
        /// </summary>
        /// <param name="type">RDGenContactDoc.ContactType Type of contact document</param>
        /// <param name="contDoc">ContactDoc</param>
        /// <param name="addedDoc">RDGenContactDoc The RDGenContactDoc added to this report</param>
        /// <returns>true if the contact should be added</returns>
        public Boolean Add(String type, ContactDoc contDoc, out RDGenContactDoc addedDoc)
        {
            // The contact's company supplies the company field, so contDoc.Company must not be
            // null.
            return Add(type,
                contDoc.Name,
                contDoc.Addresses,
                contDoc.ContactMethods,
                contDoc.Position,
                contDoc.Company.Name,   //Set company to this contact's company name
                out addedDoc);
        }

        /// <summary>
        /// A contact is built from its parts and added only if at least one part carries data. A
        /// type alone is not enough to add it.
        /// </summary>
        private Boolean Add(String type, 
            String name, AddressesDoc addresses, ContactMethodsDoc contMethods,
            String position, String company, out RDGenContactDoc addedDoc)
        {
            Boolean addContact = false;

            // The document is created detached and is appended only at the end, so an empty
            // contact never reaches the container.
            RDGenContactDoc contactDoc = new RDGenContactDoc();
            contactDoc.Type = type;
            if (!String.IsNullOrEmpty(name))
            {
                addContact = true;
            }
            // The name is written even when it is empty, but only a non-empty name counts as data.
            contactDoc.Name = name;

            AddressDoc primAddr;
            // Only the primary address is copied into a new RD address. Without a primary address,
            // the contact has no address.
            if (addresses.GetPrimary(out primAddr))
            {
                RDAddressDoc ourAddr = new RDAddressDoc();
                ourAddr.CopyFrom(primAddr);
                contactDoc.Addresses.Add(ourAddr);
                addContact = true;
            }

            PhoneDoc primPhone;
            if (contMethods.GetPrimaryPhone(out primPhone))
            {
                // The phone fields are copied one by one into a new RD phone, and only the primary
                // phone is taken.
                RDPhoneDoc ourPhone = new RDPhoneDoc();
                ourPhone.Primary = primPhone.Primary;
                ourPhone.Type = primPhone.Type;
                ourPhone.Phone = primPhone.Phone;
                ourPhone.Extension = primPhone.Extension;
                contactDoc.Phones.AddPhone(ourPhone);
                addContact = true;
            }

            // An empty position leaves Title unset and does not count as data.
            if (!String.IsNullOrEmpty(position))
            {
                contactDoc.Title = position;
                addContact = true;
            }

            if (!String.IsNullOrEmpty(company))
            {
                contactDoc.Company = company;
                addContact = true;
            }

            // When nothing was found, addedDoc is null and false is returned, so callers must
            // check the result before using addedDoc.
            if (addContact)
            { //Only add this contact if it has some data
                // This call goes through the public Add, so it replaces an existing contact of the
                // same type.
                Add(contactDoc);
                addedDoc = contactDoc;
                return true;
            }

            addedDoc = null;
            return false;
        }

        /// <summary>
        /// Add a contact document to this container.  Replaces any contact of the same type.
        /// </summary>
        /// <param name="contactDoc">RDGenContactDoc Contact document to add</param>
        public void Add(RDGenContactDoc contactDoc)
        {
            RDGenContactDoc rmDoc;
            // Types are compared in upper case, so "Insured" and "INSURED" count as the same type.
            // contactDoc.Type must not be null here.
            String type = contactDoc.Type.ToUpper();
            if (GetFirst(out rmDoc))
            {
                // Removal happens before the append, so the new contact ends up last, not in the
                // old contact's position.
                do //Remove any existing contacts of the same type
                {
                    String rmType = rmDoc.Type.ToUpper();
                    if (rmType == type)
                    {
                        // Only the first matching contact is removed. The loop breaks immediately,
                        // so it never steps forward from a node that has already been detached.
                        RemoveChild(rmDoc, null);
                        break;
                    }
                } while (GetNext(ref rmDoc));
            }

            // The contact is always appended, whether or not a match was removed.
            AppendChild(contactDoc);
        }

        /// <summary>
        /// Retrieve first RDGenContactDoc document in this container matching the requested type
        /// </summary>
        /// <param name="type">RDGenContactDoc.ContactType Type of contact document</param>
        /// <param name="doc">RDGenContactDoc First matching RDGenContactDoc document</param>
        /// <returns>true if matching document was found</returns>
        public Boolean Get(String type, out RDGenContactDoc doc)
        {
            // The match is case-insensitive through ToUpper. A null type throws
            // NullReferenceException.
            String reqType = type.ToUpper();
            // When nothing matches, the loop runs out with doc set to null by GetNext, so the
            // caller gets false and a null doc.
            if (GetFirst(out doc))
            {
                do
                {
                    String checkType = doc.Type.ToUpper();
                    if (checkType == reqType)
                    { //A matching contact was found
                        return true;
                    }
                } while (GetNext(ref doc));
            }

            return false;
        }

        /// <summary>
        /// Retrieve first RDGenContactDoc document in this container
        /// </summary>
        /// <param name="doc">RDGenContactDoc First matching RDGenContactDoc document</param>
        /// <returns>true if any document exists in this container</returns>
        public Boolean GetFirst(out RDGenContactDoc doc)
        {
            // A new wrapper is made for each call, so a previously returned document keeps
            // pointing at its own child.
            RDGenContactDoc workDoc = new RDGenContactDoc();
            if (GetFirstChildCheckTag(workDoc))
            {
                doc = workDoc;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Retrieve next RDGenContactDoc document in this container
        /// </summary>
        /// <param name="doc">RDGenContactDoc Contact document to start from</param>
        /// <param name="nextDoc">RDGenContactDoc The next RDGenContactDoc in the container if one exists</param>
        /// <returns>true if a document exists after the specified document</returns>
        public Boolean GetNext(RDGenContactDoc doc, out RDGenContactDoc nextDoc)
        {
            // The lookup starts after doc, using a new wrapper so that doc itself is left
            // unchanged.
            RDGenContactDoc workDoc = new RDGenContactDoc();
            if (GetNextChildCheckTag(doc, workDoc))
            {
                nextDoc = workDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Retrieve next RDGenContactDoc document in this container
        /// </summary>
        /// <param name="doc">RDGenContactDoc In &amp; Out document.  Is a starting and receiving document</param>
        /// <returns>true if a document exists after the specified document</returns>
        public Boolean GetNext(ref RDGenContactDoc doc)
        {
            // The same variable is passed as both input and output. At the end of the list, doc
            // becomes null, which ends the caller's loop.
            return GetNext(doc, out doc);
        }

        public void Assign(RDGenContactsDoc peer)
        {
            // This copies the peer's content into this container through the base Assign.
            base.Assign(peer);
        }

    } //RDGenContactsDoc
}
