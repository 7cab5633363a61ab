/*
 * Represents one row of base adjustment fee data, stored as attributes on its own element and held
 * in a BaseAdjustmentFeesDoc container. Each property reads or writes one attribute with no
 * validation or cross-checking, so the class never requires a minimum to be below its maximum or a
 * percentage to fall in any range. Of these values, AdjusterFeeScheduleDoc.HasAdjustmentFees reads
 * only BaseFee and MinimumFeeTotal, and it counts a row when either is above zero.
 */
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BaseAdjustmentFeeDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BaseAdjustmentFee");
        private static readonly XMLTag ATTR_BASE_FEE = XMLTagStrings.GetTag("baseFee");
        private static readonly XMLTag ATTR_ADDITIONAL_PCT = XMLTagStrings.GetTag("additionalPct");
        private static readonly XMLTag ATTR_ADDITIONAL_PCT_START = XMLTagStrings.GetTag("additionalPctStart");
        private static readonly XMLTag ATTR_MINIMUM_FEE_TOTAL = XMLTagStrings.GetTag("minFeeTotal");
        private static readonly XMLTag ATTR_GROSS_LOSS_MIN = XMLTagStrings.GetTag("grossLossMin");
        private static readonly XMLTag ATTR_GROSS_LOSS_MAX = XMLTagStrings.GetTag("grossLossMax");
        private static readonly XMLTag ATTR_GROSS_LOSS_ORIG_MIN = XMLTagStrings.GetTag("grossLossOrigMin");
        private static readonly XMLTag ATTR_GROSS_LOSS_ORIG_MAX = XMLTagStrings.GetTag("grossLossOrigMax");
        private static readonly XMLTag ATTR_SUBTRACT_OUT_ORIG = XMLTagStrings.GetTag("subtractOutOrig");

        /// <summary>
        /// Unlike the container, this type has no parent constructor; only the tagged default
        /// constructor and the peer constructor exist.
        /// </summary>
        public BaseAdjustmentFeeDoc() : base(TAG_NAME)
        {
        }

        public BaseAdjustmentFeeDoc(BaseAdjustmentFeeDoc peer) : base(peer)
        {
        }

        public double BaseFee
        {
            get { return ReadDouble(ATTR_BASE_FEE); }
            set { Write(ATTR_BASE_FEE, value); }
        }

        public double AdditionalPercentage
        {
            get { return ReadDouble(ATTR_ADDITIONAL_PCT); }
            set { Write(ATTR_ADDITIONAL_PCT, value); }
        }

        public double AdditionalPctStart
        {
            get { return ReadDouble(ATTR_ADDITIONAL_PCT_START); }
            set { Write(ATTR_ADDITIONAL_PCT_START, value); }
        }

        /// <summary>
        /// This is one of the two values HasAdjustmentFees tests, so a row with BaseFee 0 but
        /// MinimumFeeTotal 50 still makes that flag true.
        /// </summary>
        public double MinimumFeeTotal
        {
            get { return ReadDouble(ATTR_MINIMUM_FEE_TOTAL); }
            set { Write(ATTR_MINIMUM_FEE_TOTAL, value); }
        }

        public double GrossLossMin
        {
            get { return ReadDouble(ATTR_GROSS_LOSS_MIN); }
            set { Write(ATTR_GROSS_LOSS_MIN, value); }
        }

        public double GrossLossMax
        {
            get { return ReadDouble(ATTR_GROSS_LOSS_MAX); }
            set { Write(ATTR_GROSS_LOSS_MAX, value); }
        }

        /// <summary>
        /// The Orig pair is stored under attributes separate from GrossLossMin and GrossLossMax, so
        /// setting one pair leaves the other unchanged.
        /// </summary>
        public double GrossLossOrigMin
        {
            get { return ReadDouble(ATTR_GROSS_LOSS_ORIG_MIN); }
            set { Write(ATTR_GROSS_LOSS_ORIG_MIN, value); }
        }

        public double GrossLossOrigMax
        {
            get { return ReadDouble(ATTR_GROSS_LOSS_ORIG_MAX); }
            set { Write(ATTR_GROSS_LOSS_ORIG_MAX, value); }
        }

        /// <summary>
        /// Stored as a boolean attribute through ReadBool and Write; the class does no subtraction
        /// with it itself.
        /// </summary>
        public bool SubtractOutOriginalFees
        {
            get { return ReadBool(ATTR_SUBTRACT_OUT_ORIG); }
            set { Write(ATTR_SUBTRACT_OUT_ORIG, value); }
        }
    }
}
