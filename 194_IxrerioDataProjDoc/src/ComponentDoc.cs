using System;

using Core.Sys;

using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// ComponentDoc that contains TagDivDocs for building components(phrases).
    /// </summary>
    [ClassCertified( NoMonetaryCalculations = true )]
    public partial class ComponentDoc : XactDoc
    {
        #region Constants

        /// <summary>
        /// Numeric IDs are stored with this prefix, so ID 7 is written as "CMP7", which matches the
        /// schema pattern CMP[0-9]+.
        /// </summary>
        private const string ID_PREFIX = "CMP";

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "COMPONENT" );

        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag( "code" );
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );
        private static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag( "unit" );
        private static readonly XMLTag ATTR_BASE = XMLTagStrings.GetTag( "base" );
        private static readonly XMLTag ATTR_MARKUP = XMLTagStrings.GetTag( "markup" );
        private static readonly XMLTag ATTR_NON_TAX = XMLTagStrings.GetTag( "nonTax" );
        private static readonly XMLTag ATTR_NON_CONTRACTOR_SUPP = XMLTagStrings.GetTag( "nonContSupp" );
        private static readonly XMLTag ATTR_BSC_QTY = XMLTagStrings.GetTag( "bscQty" );
        private static readonly XMLTag ATTR_BSC_DESC = XMLTagStrings.GetTag( "bscDesc" );
        private static readonly XMLTag ATTR_BSC_APPLIES = XMLTagStrings.GetTag( "bscApplies" );
        private static readonly XMLTag ATTR_BSC_APPLIES_UA = XMLTagStrings.GetTag( "bscAppliesUA" );
        private static readonly XMLTag ATTR_LAB_EFF = XMLTagStrings.GetTag( "labEff" );
        private static readonly XMLTag ATTR_PRICE_MODIFIED = XMLTagStrings.GetTag( "prcMod" );
        private static readonly XMLTag ATTR_BSC_QTY_MODIFIED = XMLTagStrings.GetTag( "bscQtyMod" );
        private static readonly XMLTag ATTR_WORKERS_COMP_TYPE = XMLTagStrings.GetTag( "wcType" );
        private static readonly XMLTag ATTR_WORKERS_COMP_AMOUNT = XMLTagStrings.GetTag( "wcAmt" );
        private static readonly XMLTag ATTR_FRINGE_BENEFITS_AMT = XMLTagStrings.GetTag( "fbAmt" );
        private static readonly XMLTag ATTR_FRINGE_BENEFITS_PERCENT = XMLTagStrings.GetTag( "fbPer" );
        private static readonly XMLTag ATTR_GEN_LIABILITY_PERCENT = XMLTagStrings.GetTag( "glPer" );
        private static readonly XMLTag ATTR_CONTENTS_FLAG = XMLTagStrings.GetTag( "cFlag" );
        private static readonly XMLTag ATTR_TAGS = XMLTagStrings.GetTag( "tags" );
        #endregion

        #region Locals

        private BurdenTaxesDoc _burdenTaxesDoc = null;

        /// <summary>
        /// Holds the division letter for a component that has no parent element, such as one loaded
        /// on its own.
        /// </summary>
        private string _parentLessDiv = ""; // Only gets loaded from a parentless xml doc

        #endregion

        #region Constructors


        public ComponentDoc()
            : base( TAG_NAME )
        {
        }

        public ComponentDoc( [NotNull]ComponentDoc peer)
            : base( peer )
        {
            // Captures the peer's division while the peer still has a parent, so the copy can
            // report it after being detached.
            _parentLessDiv = peer.Div;
        }


        public ComponentDoc( [NotNull]XactDoc parent)
            : base( parent, TAG_NAME)
        {
			// Div is read after the base constructor has attached this to its parent, so the
			// parent's tag decides the letter.
			_parentLessDiv = Div;
        }

		internal ComponentDoc( int empty )
			: base( empty )
        {
        }


		#endregion


		#region Properties

		#region Virtual Function overrides

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		#endregion

		#endregion

        #region Certified

        /// <summary>
        /// Certified compare function for components.  Does not included labEffMetric
        /// </summary>
        /// <param name="peer">The instance to compare to this instance.</param>
        /// <param name="compareBSC">Allow caller to decide if these should be compared.</param>
        /// <returns>
        /// Greater Than 0 if this component is greater than peer.
        /// 0 if they are equal.
        /// Less than 0 if peer is greater than this.
        /// </returns>
        public int Compare( [NotNull] ComponentDoc peer, bool compareBSC )
        {
            // Fields are compared in a fixed order, and the first difference decides. Code comes
            // first, so containers sorted by Compare are also sorted by Code; Exists and Find rely
            // on this to stop early. Ordinal comparison keeps the order culture-independent.
            int result = string.CompareOrdinal( Code, peer.Code );
            if ( result != 0 )
                return result;

            result = string.CompareOrdinal( Desc, peer.Desc );
            if ( result != 0 )
                return result;

            result = string.CompareOrdinal( Unit, peer.Unit );
            if ( result != 0 )
                return result;

            result = Base.CompareTo( peer.Base );
            if ( result != 0 )
                return result;

            result = LabMarkup.CompareTo( peer.LabMarkup );
            if ( result != 0 )
                return result;

            result = Taxable.CompareTo( peer.Taxable );
            if ( result != 0 )
                return result;

            result = ContractorSupplied.CompareTo( peer.ContractorSupplied );
            if ( result != 0 )
                return result;

            // BSC quantity and description are left out when compareBSC is false, so components
            // that differ only there count as equal.
            if ( compareBSC )
            {
	            result = BscQty.CompareTo( peer.BscQty );
    	        if ( result != 0 )
        	        return result;

            	result = string.CompareOrdinal( BscDesc, peer.BscDesc );
	            if ( result != 0 )
    	            return result;
            }

            result = WorkersCompType.CompareTo( peer.WorkersCompType );
            if ( result != 0 )
				return result;

			result = WorkersCompAmount.CompareTo( peer.WorkersCompAmount );
			if ( result != 0 )
				return result;

			result = FringeBenefitsAmount.CompareTo( peer.FringeBenefitsAmount );
			if ( result != 0 )
				return result;

			result = FringeBenefitsPercent.CompareTo( peer.FringeBenefitsPercent );
			if ( result != 0 )
				return result;

            result = GeneralLiabilityPercent.CompareTo( peer.GeneralLiabilityPercent );
            if ( result != 0 )
                return result;

            // Burden taxes are compared only by their accumulated rate, not by their individual
            // entries.
            double accumulatedRate = BurdenTaxes.AccumulatedRate;
            double peerAccumulatedRate = peer.BurdenTaxes.AccumulatedRate;

            result = accumulatedRate.CompareTo( peerAccumulatedRate );
            if ( result != 0 )
                return result;

            return 0;
        }

		#endregion


        #region XML Attribute Based Properties

        /// <summary>
        /// id of the component default unique and assigned at Component Dove-tail
        /// generation.
        /// </summary>
        public int ID
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, Pattern = "CMP[0-9]+" )]
			get { return ReadIDAttribute( IDPrefix ); }
			set { WriteIDAttribute( IDPrefix, value ); }
        }

        public string Div
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                // The probe is filled by GetParent. When there is no parent, the stored parentless
                // division is returned instead.
                XactDoc parent = new XactDoc( 0 );
                if ( ! GetParent( parent ) )
                {
                    return ParentLessDiv;
                }

                XMLTag tag = parent.DocTag;
                if ( tag == MatComponentsDoc.TAG_NAME )
                    return @"M";
                if ( tag == ContractorLabComponentsDoc.TAG_NAME )
                    return @"L";
                if ( tag == HomeownerLabComponentsDoc.TAG_NAME )
                    return @"H";
                if ( tag == EquComponentsDoc.TAG_NAME )
                    return @"E";
                // A parent with any other tag gives an empty division.
                return @"";
            }
        }

        public string ParentLessDiv
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return _parentLessDiv; }
            set { _parentLessDiv = value; }
        }

        /// <summary>
        /// CODE takeoff code of the component.
        /// </summary>
        [NotNull]
        public string Code
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string) ]
            get { return ReadString( ATTR_CODE ); }
            set { Write( ATTR_CODE, value ); }
        }

        /// <summary>
        /// DESC desc of the component mapped to phrase desc
        /// </summary>
        [NotNull]
        public string Desc
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string) ]
            get { return ReadString( ATTR_DESC ); }
            set { Write( ATTR_DESC, value ); }
        }

        /// <summary>
        /// UNIT unit of the component mapped to phrase unit
        /// </summary>
        [NotNull]
        public string Unit
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string) ]
            get { return ReadString( ATTR_UNIT ); }
            set { Write( ATTR_UNIT, value ); }
        }

        /// <summary>
        /// BASE unit price of the component (how much it costs or how much it is worth)
        /// </summary>
        public double Base
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double ) ]
            get { return ReadDouble( ATTR_BASE ); }
            set { Write( ATTR_BASE, value ); }
        }

        /// <summary>
        /// MARKUP applied to E and M components always wrong.
        /// </summary>
        public double LabMarkup
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double ) ]
            get { return ReadDouble( ATTR_MARKUP ); }
            set { Write( ATTR_MARKUP, value ); }
        }

        /// <summary>
        /// NON_TAX if this component is not taxable.
        /// </summary>
        public bool Taxable
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool ) ]
            get { return !ReadBool( ATTR_NON_TAX ); }
            set { Write( ATTR_NON_TAX, ! value ); }
        }

        /// <summary>
        /// NON_CONTRACTOR_SUPP if contractor is not printed on the component.
        /// </summary>
        public bool ContractorSupplied
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool ) ]
            get { return ! ReadBool( ATTR_NON_CONTRACTOR_SUPP ); }
            set { Write( ATTR_NON_CONTRACTOR_SUPP, ! value ); }
        }

        /// <summary>
        /// CQTY unused qty for the component (could / real data is on the component)
        /// </summary>
        public double BscQty
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double ) ]
            get { return ReadDouble( ATTR_BSC_QTY ); }
            set { Write( ATTR_BSC_QTY, value ); }
        }

        /// <summary>
        /// CDESC NON_UNIT longer description of the component (could / real data is on the component)
        /// </summary>
        public string BscDesc
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string ) ]
            get { return ReadString( ATTR_BSC_DESC ); }
            set { Write( ATTR_BSC_DESC, value ); }
        }

        /// <summary>
        /// BSCAPPLIES if this component has a BSC
        /// </summary>
        public bool BscApplies
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true )]
            get { return ReadBool( ATTR_BSC_APPLIES ); }
            set { Write( ATTR_BSC_APPLIES, value ); }
        }

        /// <summary>
        /// BSCAPPLIESUA Based upon user answer 
        /// </summary>
        public bool BscAppliesUserAnswer
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true )]
            get { return ReadBool( ATTR_BSC_APPLIES_UA ); }
            set { Write( ATTR_BSC_APPLIES_UA, value ); }
        }


        public LaborEfficienciesType LaborEfficiency
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_integer, RequiresReview = true )]
            get { return (LaborEfficienciesType)ReadInt( ATTR_LAB_EFF ); }
            set { Write( ATTR_LAB_EFF, (int)value ); }
        }

        /// <summary>
        /// Has price been modified by the user.
        /// </summary>
        public bool PriceModified
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true )]
            get { return ReadBool( ATTR_PRICE_MODIFIED ); }
            set { Write( ATTR_PRICE_MODIFIED, value ); }
        }

        /// <summary>
        /// Has bsc qty been modified by the user.
        /// </summary>
        public bool BscQtyModified
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true )]
            get { return ReadBool( ATTR_BSC_QTY_MODIFIED ); }
            set { Write( ATTR_BSC_QTY_MODIFIED, value ); }
        }

        /// <summary>
        /// Holds the WorkersCompType for this component.
        /// </summary>
        public WorkersCompType WorkersCompType
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_integer, RequiresReview = true )]
			get
			{
				string workersCompType = ReadString( ATTR_WORKERS_COMP_TYPE );
				
				// Any stored value other than "Percentage", including a missing attribute, reads
				// as Amount; the setter writes "Amount" for every non-percent type.
				return workersCompType == "Percentage" ? WorkersCompType.Percent : WorkersCompType.Amount;
			}
        	set
        	{
        		if ( value == WorkersCompType.Percent )
        		{
					Write( ATTR_WORKERS_COMP_TYPE, "Percentage" );
				}
				else
				{
					Write( ATTR_WORKERS_COMP_TYPE, "Amount" );
				}
				
			}
        }

        /// <summary>
        /// Per unit amount used when the workerscomptype is PER_UNIT.
        /// </summary>
        public double WorkersCompAmount
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true )]
			get
			{
				double compAmount = ReadDouble( ATTR_WORKERS_COMP_AMOUNT );
				
				return compAmount;
			}
        	set
        	{
				Write( ATTR_WORKERS_COMP_AMOUNT, value );
			}
        }

        /// <summary>
        /// The amount to add for a components fringe benefits.
        /// </summary>
        public double FringeBenefitsAmount
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true )]
			get
			{
				double fbAmt = ReadDouble( ATTR_FRINGE_BENEFITS_AMT );
				
				return fbAmt;
			}
        	set
        	{
				Write( ATTR_FRINGE_BENEFITS_AMT, value );
			}
        }

        /// <summary>
        /// The percent to add to a components fringe benefits.
        /// </summary>
        public double FringeBenefitsPercent
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true )]
			get
			{
				double fbPercent = ReadDouble( ATTR_FRINGE_BENEFITS_PERCENT );
				
				return fbPercent;
			}
        	set
        	{
				Write( ATTR_FRINGE_BENEFITS_PERCENT, value );
			}
        }

        /// <summary>
        /// The percent to add for a components general liability.
        /// </summary>
        public double GeneralLiabilityPercent
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true )]
            get
            {
                double value = ReadDouble( ATTR_GEN_LIABILITY_PERCENT );

                return value;
            }
            set
            {
                Write( ATTR_GEN_LIABILITY_PERCENT, value );
            }
        }

		#endregion

        #region Burden And Taxes

        [NotNull]
        public BurdenTaxesDoc BurdenTaxes
        {
            [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				// Created lazily and cached; cleared by DestroySubElements.
				if ( _burdenTaxesDoc == null )
				{
					_burdenTaxesDoc = new BurdenTaxesDoc( this );
				}

				return _burdenTaxesDoc;
			}
			set
			{
				BurdenTaxes.Assign( value );
			}
        }

        #endregion

        #region IDPrefix

        [NotNull]
        public static string IDPrefix
        {
            [SchemaMethod( ExcludeFromSchema = true )]
			get { return ID_PREFIX; }
        }

		#endregion

        #region Contents flag


        /// <summary>
        /// Get the ContentsFlag
        /// </summary>
        /// <returns>array, guaranteed not to be null</returns>
        [NotNull]
        public string[] GetContentsFlag()
		{
            // An empty or missing attribute splits into a single empty string, not an empty array.
            return ReadString( ATTR_CONTENTS_FLAG ).Split( ',' );
        }

        /// <summary>
        /// Explicitly set the ContentsFlag
        /// </summary>
        /// <param name="flag">may be empty but not null</param>
        public void SetContentsFlag( [NotNull] string[] flag )
		{
            // Entries containing commas would be split apart on the next read.
            Write( ATTR_CONTENTS_FLAG, string.Join( ",", flag ) );
        }

		/// <summary>
		/// Direct access to raw content flag string.
		/// </summary>
        public string ContentsFlagString
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
            get { return ReadString( ATTR_CONTENTS_FLAG ); }
        }


        #endregion

        #region Tags string for comp tag filtering

        /// <summary>
        /// tags attribute (comma delimited) for filtering components not in database that therefor have to be marked with OLD_CODE_COMPONENT or something similar
        /// </summary>
        [NotNull]
        public string Tags
		{
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get { return ReadString( ATTR_TAGS ); }
			set { Write( ATTR_TAGS, value ); }
        }

        #endregion

        #region Assign

        public void Assign( [NotNull] ComponentDoc peer )
        {
            base.Assign( peer );
        }

        #endregion

        #region Common Function Roll ups

        /// <remarks>
        /// Too bad .NET doesn't do this for me.  I mean, Microsoft introduced
        /// the term "Parent" in their class libraries so they could be more consistant
        /// and then they don't assume the parent will always be there.  
        /// Gah
        /// 
        /// if they can't make the assumption how am I supposed to.  Dodgy indeed 
        /// </remarks>
        public bool GetParent( out ComponentDivDoc parent )
        {
            parent = new ComponentDivDoc( 0 );
            return GetParent( parent );
        }

        #endregion

        #region Rules

        /// <summary>
        /// Only the cache is cleared; the base implementation is not called here.
        /// </summary>
        protected override void DestroySubElements()
        {
            _burdenTaxesDoc = null;
        }

        #endregion

		#region Navigation

		/// <summary>
		/// Get a peer sheet of components.
		/// </summary>
		/// <param name="doc">reference to the next document.</param>
		/// <returns>true if there was a next sheet.</returns>
		public bool GetNextSibling( out ComponentDoc doc )
		{
			doc = null;

			// Only a material-components parent is probed, so components under other divisions
			// report no next sibling.
			MatComponentsDoc parent = new MatComponentsDoc(0);
			if ( ! GetParent( parent ) )
				return false;

			return parent.GetNext( this, out doc );
		}

		#endregion

		#region Tags

		/// <summary>
		/// Call to see if a component has a specific tag.
		/// </summary>
		/// <param name="tag">Tag to search for.</param>
		/// <returns>True if the tag was found.</returns>
		public bool HasTag( string tag )
		{
			// The attribute is checked first so that a component without tags is never matched.
			return AttributeExists( ATTR_TAGS ) && SysString.StringListContainsString( this.Tags, tag );
		}

		#endregion
	}
}
