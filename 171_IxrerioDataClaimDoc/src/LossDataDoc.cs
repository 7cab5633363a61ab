/*
 * Holds the monetary summary of a loss as attributes of a LOSS_DATA element, reading and writing
 * each value through the XactDoc base with ReadDouble, ReadString and Write keyed by the static
 * XMLTag fields. Most double properties pass through Round(2) both when written and when read, so
 * a value stored by another path still comes back rounded; InsCarried and Coinsurance are stored
 * and returned unchanged. RecDeprec and APP_Total compute their results from the stored properties
 * and are excluded from the schema. GetGLLimit combines RCL, NonRecDeprec and DeductApplied
 * against a limit the caller supplies. The class has no instance fields, so all state lives in the
 * underlying element.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>
    /// Declares that the class contains monetary calculations; the members that do them are the
    /// ones marked MethodCertified with ContainsMonetaryCalculation.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = false)]
    public class LossDataDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ILossDataDoc
    {
        /// <summary>
        /// Element name used by the default constructor and the parent-only constructor.
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LOSS_DATA");

        /// <summary>
        /// Each tag is resolved once, when the type initializes. The string is the attribute name
        /// in the stored XML, so renaming one would leave values saved under the old name unread.
        /// </summary>
        internal static readonly XMLTag ATTR_RCL = XMLTagStrings.GetTag("rcl");
        internal static readonly XMLTag ATTR_BETTER_DEPR = XMLTagStrings.GetTag("bd");
        internal static readonly XMLTag ATTR_NON_REC_DEPREC = XMLTagStrings.GetTag("nonRecDeprec");
        internal static readonly XMLTag ATTR_ACV_LOSS = XMLTagStrings.GetTag("acvLoss");
        internal static readonly XMLTag ATTR_DEDUCT_APPLIED = XMLTagStrings.GetTag("deductApplied");
        internal static readonly XMLTag ATTR_INS_CARRIED = XMLTagStrings.GetTag("insCarried");
        internal static readonly XMLTag ATTR_RCV_INS_REQUIRED = XMLTagStrings.GetTag("rcvInsCarried");
        internal static readonly XMLTag ATTR_ACV_INS_REQUIRED = XMLTagStrings.GetTag("acvInsCarried");
        internal static readonly XMLTag ATTR_ADJ_LOSS_AMT = XMLTagStrings.GetTag("adjLossAmt");
        internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
        internal static readonly XMLTag ATTR_ACV_CLAIM = XMLTagStrings.GetTag("acvClaim");
        internal static readonly XMLTag ATTR_RCV_CLAIM = XMLTagStrings.GetTag("rcvClaim");
        internal static readonly XMLTag ATTR_VAL_ACV = XMLTagStrings.GetTag("valACV");
        internal static readonly XMLTag ATTR_VAL_RCV = XMLTagStrings.GetTag("valRCV");

        internal static readonly XMLTag ATTR_POTENTIAL_SUPP_CLAIM = XMLTagStrings.GetTag("potentialSuppClaim");

        internal static readonly XMLTag ATTR_SALVAGE = XMLTagStrings.GetTag("salvage");
        internal static readonly XMLTag ATTR_DIRECT_REPLACEMENT = XMLTagStrings.GetTag("directReplacement");
        internal static readonly XMLTag ATTR_PRIOR_PAYMENTS = XMLTagStrings.GetTag("priorPmts");

        /// <summary>
        /// Coinsurance is kept as a raw double and its formula as a string, and neither passes
        /// through Round(2).
        /// </summary>
        internal static readonly XMLTag ATTR_COINS = XMLTagStrings.GetTag("coins");
        internal static readonly XMLTag ATTR_COINS_FORMULA = XMLTagStrings.GetTag("coinsFormula");
        internal static readonly XMLTag ATTR_OVER_LIMITS = XMLTagStrings.GetTag("overLimits");

        /// <summary>
        /// Uses TAG_ID as the element name, and no parent is given.
        /// </summary>
        public LossDataDoc() : base(LossDataDoc.TAG_ID) { }

        /// <summary>
        /// Copies from peer through the base copy constructor.
        /// </summary>
        public LossDataDoc(LossDataDoc peer) : base(peer) { }

        /// <param name="tag">tag name of new object</param>
        public LossDataDoc(XactDoc parent, XMLTag tag) : base(parent, tag) { }

        /// <summary>
        /// Constructor which sets the Parent and Tag.
        /// </summary>
        public LossDataDoc(XactDoc parent) : base(parent, TAG_ID) { }

        // BEGIN PROPERTIES

        public double RCL
        {
            // The attribute is optional, so a missing value is whatever ReadDouble returns for an
            // absent tag, still passed through Round(2).
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_RCL).Round(2); }
            // Rounding on write means a later read returns the value as it was after Round(2), not
            // one with extra places.
            set { Write(ATTR_RCL, value.Round(2)); }
        }

        public double BettermentDepr
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_BETTER_DEPR).Round(2); }
            set { Write(ATTR_BETTER_DEPR, value.Round(2)); }
        }

        public double ACVLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_ACV_LOSS).Round(2); }
            set { Write(ATTR_ACV_LOSS, value.Round(2)); }
        }

        public double NonRecDeprec
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_NON_REC_DEPREC).Round(2); }
            set { Write(ATTR_NON_REC_DEPREC, value.Round(2)); }
        }

        /// <summary>
        /// Read-only and computed, so it has no attribute of its own and nothing is persisted for
        /// it.
        /// </summary>
        [MethodCertified(Review=MethodReview.ContainsMonetaryCalculation)]
        public double RecDeprec
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // The recoverable part is betterment depreciation less the non-recoverable part.
                // For example, 500.00 - 120.00 gives 380.00.
                double result = BettermentDepr - NonRecDeprec;
                // Clamped at zero: with BettermentDepr 500.00 and NonRecDeprec 600.00, the
                // difference of -100.00 becomes 0.
                result = Math.Max(result, 0);
                // Both inputs were already passed through Round(2), and the difference goes
                // through Round(2) again so the result matches the precision of the stored values.
                return result.Round(2);
            }
        }

        public double DeductApplied
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_DEDUCT_APPLIED).Round(2); }
            set { Write(ATTR_DEDUCT_APPLIED, value.Round(2)); }
        }

        public double InsCarried
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_INS_CARRIED); }
            set { Write(ATTR_INS_CARRIED, value); }
        }

        public double RCVInsCarried
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_RCV_INS_REQUIRED).Round(2); }
            set { Write(ATTR_RCV_INS_REQUIRED, value.Round(2)); }
        }

        public double ACVInsCarried
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_ACV_INS_REQUIRED).Round(2); }
            set { Write(ATTR_ACV_INS_REQUIRED, value.Round(2)); }
        }

        public double AdjLossAmt
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
               RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_ADJ_LOSS_AMT).Round(2); }
            set { Write(ATTR_ADJ_LOSS_AMT, value.Round(2)); }
        }

        public double PotentialSupp
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_POTENTIAL_SUPP_CLAIM).Round(2); }
            set { Write(ATTR_POTENTIAL_SUPP_CLAIM, value.Round(2)); }
        }

        public double Total
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_TOTAL).Round(2); }
            set { Write(ATTR_TOTAL, value.Round(2)); }
        }

        public double ACVClaim
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_ACV_CLAIM).Round(2); }
            set { Write(ATTR_ACV_CLAIM, value.Round(2)); }
        }

        public double RCVClaim
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_RCV_CLAIM).Round(2); }
            set { Write(ATTR_RCV_CLAIM, value.Round(2)); }
        }

        public double ValACV
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_VAL_ACV).Round(2); }
            set { Write(ATTR_VAL_ACV, value.Round(2)); }
        }

        public double ValRCV
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_VAL_RCV).Round(2); }
            set { Write(ATTR_VAL_RCV, value.Round(2)); }
        }

        [MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
        public double APP_Total
        {
            // Adds the two rounded getters without rounding the total again. For example,
            // PotentialSupp 250.10 plus ACVLoss 1000.00 gives 1250.10, subject to ordinary double
            // addition.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return this.PotentialSupp + this.ACVLoss; }
        }

        public double Salvage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_SALVAGE).Round(2); }
            set { Write(ATTR_SALVAGE, value.Round(2)); }
        }

        public double DirectReplacement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_DIRECT_REPLACEMENT).Round(2); }
            set { Write(ATTR_DIRECT_REPLACEMENT, value.Round(2)); }
        }

        public double PriorPayments
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_PRIOR_PAYMENTS).Round(2); }
            set { Write(ATTR_PRIOR_PAYMENTS, value.Round(2)); }
        }

        public double Coinsurance
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_COINS); }
            set { Write(ATTR_COINS, value); }
        }

        public string CoinsuranceFormula
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(ATTR_COINS_FORMULA); }
            set { Write(ATTR_COINS_FORMULA, value); }
        }

        public double OverLimits
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_OVER_LIMITS).Round(2); }
            set { Write(ATTR_OVER_LIMITS, value.Round(2)); }
        }
        // END PROPERTIES

        [MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
        public double GetGLLimit(double policyLimit)
        {
            // The claim amount is RCL less non-recoverable depreciation and the applied
            // deductible. For example, RCL 10000.00, NonRecDeprec 1500.00 and DeductApplied 500.00
            // give 8000.00. The result is not floored at zero, so deductions larger than RCL
            // produce a negative amount.
            double claimAmount = RCL - (NonRecDeprec + DeductApplied);
            // Caps the result at the policy limit: with policyLimit 5000.00 the 8000.00 above
            // becomes 5000.00, while a limit of 9000.00 returns 8000.00. When the two are equal,
            // the claim amount is returned.
            if (claimAmount > policyLimit)
                return policyLimit;
            else
                return claimAmount;
        }
    }
}
