/*
 * Exposes the LOSS_DATA element under a parent XactDoc as typed double properties. Each getter
 * reads one attribute through ReadDouble, and each setter writes it through Write. Nothing is
 * cached here, so every get goes back to the document and every set updates it at once. The static
 * constructor resolves all tags before the first instance exists, which is what lets the instance
 * constructor pass TAG_ID to the base. PotentialSupp, DirectReplacement and Coinsurance have only
 * setters, so their values can be written but not read back through this class.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
	public class LossDataDoc : XactDoc
	{		
        /// <summary>
        /// Creates the LOSS_DATA child under parent. TAG_ID is ready here because the static
        /// constructor runs before the first instance is made.
        /// </summary>
        public LossDataDoc(XactDoc parent)
            : base(parent, TAG_ID)
		{
		}
        /// <summary>
        /// Maps to the rcl attribute. Like the other properties, each access goes to the document
        /// and nothing is kept in the object.
        /// </summary>
        public double RCL
        {
            get
            {
                return ReadDouble(ATTR_RCL);
            }
            set
            {
                Write(ATTR_RCL, value);
            }
        }
        /// <summary>
        /// Stored under the short attribute name bd, not under a name spelled like the property.
        /// </summary>
        public double BettermentDepr
        {
            get
            {
                return ReadDouble(ATTR_BETTER_DEPR);
            }
            set
            {
                Write(ATTR_BETTER_DEPR, value);
            }
        }
        public double ACVLoss
        {
            get
            {
                return ReadDouble(ATTR_ACV_LOSS);
            }
            set
            {
                Write(ATTR_ACV_LOSS, value);
            }
        }
        public double NonRecDeprec
        {
            get
            {
                return ReadDouble(ATTR_NON_REC_DEPREC);
            }
            set
            {
                Write(ATTR_NON_REC_DEPREC, value);
            }
        }
        public double DeductApplied
        {
            get
            {
                return ReadDouble(ATTR_DEDUCT_APPLIED);
            }
            set
            {
                Write(ATTR_DEDUCT_APPLIED, value);
            }
        }
        public double AdjLossAmt
        {
            get
            {
                return ReadDouble(ATTR_ADJ_LOSS_AMT);
            }
            set
            {
                Write(ATTR_ADJ_LOSS_AMT, value);
            }
        }
        /// <summary>
        /// Setter only: the value is written under potentialSuppClaim and cannot be read back
        /// through this property.
        /// </summary>
        public double PotentialSupp
        {
            set
            {
                Write(ATTR_POTENTIAL_SUPP_CLAIM, value);
            }
        }
        public double ACVClaim
        {
            get
            {
                return ReadDouble(ATTR_ACV_CLAIM);
            }
            set
            {
                Write(ATTR_ACV_CLAIM, value);
            }
        }
        public double RCVClaim
        {
            get
            {
                return ReadDouble(ATTR_RCV_CLAIM);
            }
            set
            {
                Write(ATTR_RCV_CLAIM, value);
            }
        }
        public double ValACV
        {
            get
            {
                return ReadDouble(ATTR_VAL_ACV);
            }
            set
            {
                Write(ATTR_VAL_ACV, value);
            }
        }
        public double ValRCV
        {
            get
            {
                return ReadDouble(ATTR_VAL_RCV);
            }
            set
            {
                Write(ATTR_VAL_RCV, value);
            }
        }
        public double Salvage
        {
            get
            {
                return ReadDouble(ATTR_SALVAGE);
            }
            set
            {
                Write(ATTR_SALVAGE, value);
            }
        }
        /// <summary>
        /// Setter only: the value is written under directReplacement, and this class offers no way
        /// to read it back.
        /// </summary>
        public double DirectReplacement
        {
            set
            {
                Write(ATTR_DIRECT_REPLACEMENT, value);
            }
        }
        public double PriorPayments
        {
            get
            {
                return ReadDouble(ATTR_PRIOR_PAYMENTS);
            }
            set
            {
                Write(ATTR_PRIOR_PAYMENTS, value);
            }
        }
        /// <summary>
        /// Setter only: the value is written under the coins attribute.
        /// </summary>
        public double Coinsurance
        {
            set
            {
                Write(ATTR_COINS, value);
            }
        }
        public double OverLimits
        {
            get
            {
                return ReadDouble(ATTR_OVER_LIMITS);
            }
            set
            {
                Write(ATTR_OVER_LIMITS, value);
            }
        }
        /// <summary>
        /// Each tag is assigned once in the static constructor and shared by every LossDataDoc.
        /// </summary>
        private static XMLTag TAG_ID;
        private static XMLTag ATTR_RCL;
        private static XMLTag ATTR_BETTER_DEPR;
        private static XMLTag ATTR_NON_REC_DEPREC;
        private static XMLTag ATTR_ACV_LOSS;
        private static XMLTag ATTR_DEDUCT_APPLIED;
        private static XMLTag ATTR_INS_CARRIED;
        private static XMLTag ATTR_RCV_INS_REQUIRED;
        private static XMLTag ATTR_ACV_INS_REQUIRED;
        private static XMLTag ATTR_ADJ_LOSS_AMT;
        private static XMLTag ATTR_TOTAL;
        private static XMLTag ATTR_ACV_CLAIM;
        private static XMLTag ATTR_RCV_CLAIM;
        private static XMLTag ATTR_VAL_ACV;
        private static XMLTag ATTR_VAL_RCV;
        private static XMLTag ATTR_POTENTIAL_SUPP_CLAIM;
        private static XMLTag ATTR_SALVAGE;
        private static XMLTag ATTR_DIRECT_REPLACEMENT;
        private static XMLTag ATTR_PRIOR_PAYMENTS;
        private static XMLTag ATTR_COINS;
        private static XMLTag ATTR_COINS_FORMULA;
        private static XMLTag ATTR_OVER_LIMITS;

        /// <summary>
        /// Maps each field to its XML name. A property's stored name comes from here, so renaming a
        /// string changes where that property reads and writes.
        /// </summary>
        static LossDataDoc()
        {
            TAG_ID = XMLTagStrings.GetTag("LOSS_DATA");
            ATTR_RCL = XMLTagStrings.GetTag("rcl");
            ATTR_BETTER_DEPR = XMLTagStrings.GetTag("bd");
            ATTR_NON_REC_DEPREC = XMLTagStrings.GetTag("nonRecDeprec");
            ATTR_ACV_LOSS = XMLTagStrings.GetTag("acvLoss");
            ATTR_DEDUCT_APPLIED = XMLTagStrings.GetTag("deductApplied");
            ATTR_INS_CARRIED = XMLTagStrings.GetTag("insCarried");
            ATTR_RCV_INS_REQUIRED = XMLTagStrings.GetTag("rcvInsCarried");
            ATTR_ACV_INS_REQUIRED = XMLTagStrings.GetTag("acvInsCarried");
            ATTR_ADJ_LOSS_AMT = XMLTagStrings.GetTag("adjLossAmt");
            ATTR_TOTAL = XMLTagStrings.GetTag("total");
            ATTR_ACV_CLAIM = XMLTagStrings.GetTag("acvClaim");
            ATTR_RCV_CLAIM = XMLTagStrings.GetTag("rcvClaim");
            ATTR_VAL_ACV = XMLTagStrings.GetTag("valACV");
            ATTR_VAL_RCV = XMLTagStrings.GetTag("valRCV");
            ATTR_POTENTIAL_SUPP_CLAIM = XMLTagStrings.GetTag("potentialSuppClaim");
            ATTR_SALVAGE = XMLTagStrings.GetTag("salvage");
            ATTR_DIRECT_REPLACEMENT = XMLTagStrings.GetTag("directReplacement");
            // Stored as priorPmts, the name that PriorPayments reads and writes.
            ATTR_PRIOR_PAYMENTS = XMLTagStrings.GetTag("priorPmts");
            ATTR_COINS = XMLTagStrings.GetTag("coins");
            ATTR_COINS_FORMULA = XMLTagStrings.GetTag("coinsFormula");
            ATTR_OVER_LIMITS = XMLTagStrings.GetTag("overLimits");
        }
	}
}
