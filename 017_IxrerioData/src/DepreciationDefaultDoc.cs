/*
 * Stores one region's depreciation settings as attributes of a DEPRECIATION_DEFAULT element. These
 * are the country and state, five flags choosing which cost parts are depreciated, and the maximum
 * and minimum depreciation. GetKey returns the state, the same string DepreciationDefaultsDoc
 * passes to its base Get when looking entries up.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	public class DepreciationDefaultDoc : XactDocContained
	{
        #region Constructor(s)

		public DepreciationDefaultDoc()
        : base(TAG_ID)
		{}

        public DepreciationDefaultDoc([NotNull]DepreciationDefaultDoc peer)
			: base(peer)
		{}

        #endregion

        #region Member(s)

        public XMLTag TagId
        {
            get { return TAG_ID; }
        }

        public string Country
		{
            get { return ReadString(ATTR_COUNTRY); }
            set { Write(ATTR_COUNTRY, value); }
		}

		public string State
		{
            get { return ReadString(ATTR_STATE); }
            set { Write(ATTR_STATE, value); }
		}

        public bool DeprMat
		{
			get {return ReadBool(ATTR_DEPR_MAT);}
			set {Write(ATTR_DEPR_MAT, value);}
		}

        public bool DeprNonMat
		{
			get {return ReadBool(ATTR_DEPR_NON_MAT);}
			set {Write(ATTR_DEPR_NON_MAT, value);}
		}

        public bool DeprRemoval
		{
			get {return ReadBool(ATTR_DEPR_REMOVAL);}
			set {Write(ATTR_DEPR_REMOVAL, value);}
		}

        public bool DeprOP
		{
			get {return ReadBool(ATTR_DEPR_OP);}
			set {Write(ATTR_DEPR_OP, value);}
		}

        public bool DeprSalesTax
        {
            get { return ReadBool(ATTR_DEPR_SALES_TAX); }
            set { Write(ATTR_DEPR_SALES_TAX, value); }
        }

        /// <summary>
        /// An absent attribute reads as 100 rather than zero. Once any value is set, 100 included,
        /// the stored value is returned instead.
        /// </summary>
        public double MaxDepreciation
		{
			get
			{
                if (!AttributeExists(ATTR_MAX_DEPR))
				{ return 100; }
                return ReadDouble(ATTR_MAX_DEPR);
			}
            set { Write(ATTR_MAX_DEPR, value); }
		}

        /// <summary>
        /// No default branch here, so an absent attribute gives whatever ReadDouble returns for a
        /// missing value.
        /// </summary>
        public double MinDepreciation
		{
            get { return ReadDouble(ATTR_MIN_DEPR); }
            set { Write(ATTR_MIN_DEPR, value); }
		}

        /// <summary>
        /// The key is the state code; for the unassigned-state entry that DepreciationDefaultsDoc
        /// creates, it is "00".
        /// </summary>
        public override string GetKey()
        {
            return State;
        }

        #endregion Member(s)

        #region Data

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_DEFAULT");
        private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
        private static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
        /// <summary>
        /// The flag tags are internal rather than private, so other classes in the assembly can
        /// refer to them.
        /// </summary>
        internal static readonly XMLTag ATTR_DEPR_MAT = XMLTagStrings.GetTag("deprMat");
        internal static readonly XMLTag ATTR_DEPR_NON_MAT = XMLTagStrings.GetTag("deprNonMat");
        internal static readonly XMLTag ATTR_DEPR_REMOVAL = XMLTagStrings.GetTag("deprRemoval");
        internal static readonly XMLTag ATTR_DEPR_OP = XMLTagStrings.GetTag("deprOP");
        internal static readonly XMLTag ATTR_DEPR_SALES_TAX = XMLTagStrings.GetTag("deprSalesTax");
        private static readonly XMLTag ATTR_MAX_DEPR = XMLTagStrings.GetTag("maxDepr");
        private static readonly XMLTag ATTR_MIN_DEPR = XMLTagStrings.GetTag("minDepr");

        #endregion Data
	}
}
