/*
 * Models a claim's coverage-and-loss element. Claim and policy numbers, dates, policy type,
 * water-loss and roof details are typed properties that read and write attributes of this element
 * through the XactDoc Read and Write helpers. The TOL, forms, deductible-choice, coverage and
 * combined-coverage children are built on first access and cached in fields, and
 * DestroySubElements drops that cache. Most calculations walk the coverage list with
 * GetFirst/GetNext and add one loss-recap figure per coverage; some filter by coverage type and
 * some add a loss-of-use amount. Helpers put dashes into claim and policy numbers, count each
 * shared deductible once, and push an apply-to choice onto every coverage for some policy types.
 */
using System;
using Core.Data.SollaTro;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
    /// Coverage and loss information of a claim.
	/// </summary>
	public partial class CovLossInfoDoc : XactDoc
    {
        #region Declarations
        // Tags for the individual nodes and properties (String) of this class --------------------
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_LOSS");
        // Tags for the enumerated compact item types
        internal static readonly XMLTag ATTR_BLOCK_TOL = XMLTagStrings.GetTag("blockModificationOfTOL");
        /// <summary>
        /// Each tag is resolved once through XMLTagStrings.GetTag from its attribute name. The
        /// properties below pass these tags to the Read and Write helpers, so changing a string
        /// here changes which attribute they read and write.
        /// </summary>
        internal static readonly XMLTag ATTR_BLOCK_DEDUCT = XMLTagStrings.GetTag("blockModificationOfDeduct");
        internal static readonly XMLTag ATTR_PENALTY_AFTER_DEDUCT = XMLTagStrings.GetTag("penaltyAfterDeduct");
        internal static readonly XMLTag ATTR_COLLAPSE_OLD_TOL_ON_PRINT = XMLTagStrings.GetTag("collapseOldTOLOnPrint");
        // Tags for the corresponding data fields of each enumerated tags
        internal static readonly XMLTag ATTR_CLAIM_NUMBER = XMLTagStrings.GetTag("claimNumber");
        internal static readonly XMLTag ATTR_POLICY_NUMBER = XMLTagStrings.GetTag("policyNumber");
        internal static readonly XMLTag ATTR_CATASTROPHE_CODE = XMLTagStrings.GetTag("catastrophe");
        internal static readonly XMLTag ATTR_AFO = XMLTagStrings.GetTag("afo");
        internal static readonly XMLTag ATTR_COVERAGE_NOTES = XMLTagStrings.GetTag("coverageNotes");
        /// <summary>
        /// Unlike their neighbours these two tags are private, so outside this class they are
        /// reached only through PolicyType and DontApplyCoinsurance.
        /// </summary>
        private static readonly XMLTag ATTR_POLICY_TYPE = XMLTagStrings.GetTag("policyType");
        private static readonly XMLTag ATTR_DONT_APPLY_COINS = XMLTagStrings.GetTag("dontApplyCoins");
        internal static readonly XMLTag ATTR_POLICY_START = XMLTagStrings.GetTag("policyStart");
        internal static readonly XMLTag ATTR_POLICY_END = XMLTagStrings.GetTag("policyEnd");
        internal static readonly XMLTag ATTR_DATE_INIT_COVERAGE = XMLTagStrings.GetTag("dateInitCov");
        internal static readonly XMLTag ATTR_MORTGAGEE = XMLTagStrings.GetTag("mortgagee");
        internal static readonly XMLTag ATTR_IS_COMMERCIAL = XMLTagStrings.GetTag("isCommercial");
        internal static readonly XMLTag ATTR_OVERALL_DEDUCTIBLE = XMLTagStrings.GetTag("overallDeductible");
        internal static readonly XMLTag ATTR_DEDUCT_APPLY_ACROSS_ALL_UI = XMLTagStrings.GetTag("dedApplyAcrossAllUI");
        // Tags for the corresponding data fields of each enumerated tags
        internal static readonly XMLTag ATTR_WATER_LOSS_CATEGORY = XMLTagStrings.GetTag("waterLossCategory");
        internal static readonly XMLTag ATTR_WATER_LOSS_CLASS = XMLTagStrings.GetTag("waterLossClass");
        // Item level attributes of statement of loss root node:
        internal static readonly XMLTag ATTR_SOL_TOTAL_CLAIM = XMLTagStrings.GetTag("solTotalClaim");
        internal static readonly XMLTag ATTR_SOL_TOTAL_REC_DEPREC = XMLTagStrings.GetTag("solTotalRecDeprec");
        internal static readonly XMLTag ATTR_SOL_TOTAL_LOSS = XMLTagStrings.GetTag("solTotalLoss");
        internal static readonly XMLTag ATTR_IS_TOTAL_LOSS = XMLTagStrings.GetTag("isTotalLoss");
        internal static readonly XMLTag ATTR_ROOF_DAMAGE = XMLTagStrings.GetTag("roofDamage");
        internal static readonly XMLTag ATTR_ROOF_TYPE = XMLTagStrings.GetTag("roofType");
        internal static readonly XMLTag ATTR_ROOF_AGE = XMLTagStrings.GetTag("roofAge");
        internal static readonly XMLTag ATTR_FULL_ROOF_REPLACEMENT = XMLTagStrings.GetTag("fullRoofReplacement");
        internal static readonly XMLTag ATTR_FULL_WOOD_FLOORING_REPLACEMENT = XMLTagStrings.GetTag("fullWoodFlooringReplacement");
        internal static readonly XMLTag ATTR_FULL_HVAC_COMPONENT_REPLACEMENT = XMLTagStrings.GetTag("fullHVACComponentReplacement");
        internal static readonly XMLTag ATTR_FULL_FENCING_REPLACEMENT = XMLTagStrings.GetTag("fullFencingReplacement");
        internal static readonly XMLTag ATTR_FULL_SIDING_REPLACEMENT = XMLTagStrings.GetTag("fullSidingReplacement");
        internal static readonly XMLTag ATTR_PAID_BILL_ONLY = XMLTagStrings.GetTag("paidBillOnly");
        internal static readonly XMLTag ATTR_WAIVER = XMLTagStrings.GetTag("waiver");

        // Enum's and their associated getters and setters:
        public enum WaterLossCategory
        {
            /// <summary>
            /// WaterLossCatType writes the member's int. The implicit values None 0, One 1, Two 2,
            /// Three 3, Unknown 4 and Cat_4 5 are therefore what sits in the attribute, and
            /// inserting or reordering members would change what stored numbers read back as.
            /// </summary>
            None,
            One,
            Two,
            Three,
            Unknown,
            // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
            Cat_4,
        }

        /// <summary>
        /// Class of a water loss.
        /// </summary>
        public enum WaterLossClass
        {
            /// <summary>
            /// Implicit values run from None 0 to Four 4, with Unknown 5, one higher than Unknown
            /// in WaterLossCategory. WaterLossClassType stores these ints directly, so their order
            /// must stay fixed.
            /// </summary>
            None,
            One,
            Two,
            Three,
            Four,
            Unknown,
        }

        // Roof replacement type; -1 is unknown.
        public enum RoofReplacementType
        {
            /// <summary>
            /// RoofDamageType never writes Unknown. Its setter removes the attribute for it and its
            /// getter reports Unknown when the attribute is absent, so -1 exists only in memory.
            /// </summary>
            Unknown     = -1, // To remove ambiguity.
            None        = 0,
            PartialReplacement  = 1,
            TotalReplacement    = 2,
        }

	    /// <summary>
	    /// Policy Type variable
	    ///  
	    /// The mappings are: 0=Residential, 1=Commercial, 2=Dwelling/Frame, 3=General Property/Other, 4=RCBAP
	    /// </summary>  
        public enum PolicyTypeEnum
        {
            /// <summary>Regular coverages.</summary>
            Residential = 0,
            /// <summary>Commercial coverages.</summary>
            Commercial = 1,
            /// <summary>FEMA Flood: Dwelling / Frame = 2</summary>
            Dwelling = 2,
            /// <summary>FEMA Flood: General Property / Other = 3</summary>
            GeneralProperty = 3,
            /// <summary>FEMA Flood: Replacement Cost Building And Contents = 4</summary>
            RCBAP = 4,
            // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
            Condominium = 5,
            /// <summary>
            /// The members after General have no explicit value, so they continue from it:
            /// Automobile 7, Flood 8, Homeowners 9, PersonalProperty 10, SFIP_A 11 and SFIP_B 12.
            /// These ints are what PolicyType writes, so new members belong at the end.
            /// </summary>
            General = 6,
            // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
            Automobile,
            Flood,
            Homeowners,
            PersonalProperty,
            SFIP_A,
            SFIP_B,
        }

        /// <summary>
        /// Creates a new element under TAG_NAME.
        /// </summary>
        public CovLossInfoDoc() : base( TAG_NAME ) { }

        public CovLossInfoDoc( [NotNull] CovLossInfoDoc peer ) : base( peer ) { }

        /// <summary>
        /// Creates the element under TAG_NAME as a child of parent. The lazy child getters below
        /// build their own children the same way, passing this.
        /// </summary>
        public CovLossInfoDoc( [NotNull] XactDoc parent )
            : base( parent, TAG_NAME ) { }

        /// <summary>
        /// Nulls each cached child wrapper. Each lazy getter then sees null and builds a new
        /// wrapper around this element on its next access, so no wrapper read before the call is
        /// reused.
        /// </summary>
        protected override void DestroySubElements()
        {
            _tolDoc            = null;
            _forms             = null;
            _coveragesDoc      = null;
            _combinedCovs      = null;
            _deductChoices     = null;
        }

        /// <summary>
        /// Must stay in step with the TAG_NAME the constructors pass to the base.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        // CLAIM NUMBER (TAG: "claimNumber"):
        public string Claim
        {
            // Claim is the source for ClaimMemberNum, ClaimLRNum and the unformatted get/set
            // helpers, which parse or rebuild the dashed form kept here.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_CLAIM_NUMBER ); }
            set { Write( ATTR_CLAIM_NUMBER, value ); }
        }

        // POLICY NUMBER (TAG: "policyNumber"):
        public string Policy
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_POLICY_NUMBER ); }
            set { Write( ATTR_POLICY_NUMBER, value ); }
        }

        // CATASTROPHE NUMBER (TAG: "catastrophe"):
        public string Catastrophe
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_CATASTROPHE_CODE ); }
            set { Write( ATTR_CATASTROPHE_CODE, value ); }
        }

        // AFO (TAG: "afo"): 
        public string AdjustingFieldOffice
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_AFO ); }
            set { Write( ATTR_AFO, value ); }
        }

        // CLAIM MEMBER NUMBER: the part of the claim number before the first dash, else its first 8 characters.
        public string ClaimMemberNum
        {
            // Derived from Claim on every read and excluded from the schema; no attribute is
            // stored for it.
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                // The length test runs before any dash is sought, so a claim under 8 characters
                // gives an empty string even when it has a dash; "12-345" yields "".
                if ( Claim.Length < 8 ) return "";
                string claim = Claim;
                int dashIndex = claim.IndexOf( '-' );
                // With a dash, "12-3456-789" gives "12". Without one, "ABCDEFGH123" falls through
                // to the first 8 characters, "ABCDEFGH".
                if ( dashIndex >= 0 ) return claim.Substring( 0, dashIndex );
                return claim.Substring( 0, 8 );
            }
        }

        // CLAIM LR NUMBER: the 3 characters after the first dash, else the characters 8 to 10 of the claim number.
        public string ClaimLRNum
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                string claim = Claim;
                int dashIndex = claim.IndexOf( '-' );
                if ( dashIndex >= 0 )
                {
                    // claim.Length - dashIndex >= 4 means at least three characters follow the
                    // dash. For "12-3456-789" the dash is at 2 and 11 - 2 = 9, giving "345". For
                    // "AB-12" the result is 5 - 2 = 3, so it yields "".
                    return claim.Length - dashIndex >= 4 ? claim.Substring( dashIndex + 1, 3 ) : "";
                }
                // Without a dash the claim needs 11 characters for Substring(8, 3). "ABCDEFGH123"
                // gives "123"; a 10-character claim gives "".
                return claim.Length < 11 ? "" : claim.Substring( 8, 3 );
            }
        }

        // NOTES (TAG: "coverageNotes"):
        [NotNull]
        public string CoverageNotes
        {
            // Goes through the editor-text helpers and is declared a schema element rather than an
            // attribute, unlike the other strings here.
            [SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true )]
            get { return ReadEditorText( ATTR_COVERAGE_NOTES ); }
            set { WriteEditorText( ATTR_COVERAGE_NOTES, value ); }
        }

        /// <summary>
        /// Cache for the TOL child. It is null until TOL is first read and again after
        /// DestroySubElements.
        /// </summary>
        private TOLDoc _tolDoc;
        // TOL NODE:
        public TOLDoc TOL
        {
            // The getter builds the child around this element on first use, so reading TOL never
            // returns null. The setter hands the value to Assign on that cached child instead of
            // replacing the field, so holders of the existing wrapper keep pointing at the live
            // child.
            [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true )]
            get { if ( _tolDoc == null ) { _tolDoc = new TOLDoc( this ); } return _tolDoc; }
            set { TOL.Assign( value ); }
        }

        /// <summary>
        /// Reading TOLCode or TOLDesc goes through the TOL getter, so it creates the TOL child if
        /// none exists yet.
        /// </summary>
        [NotNull]
        public string TOLCode { [SchemaMethod( ExcludeFromSchema = true )] get { return TOL.Code; } }

        [NotNull]
        public string TOLDesc { [SchemaMethod( ExcludeFromSchema = true )] get { return TOL.Desc; } }

        [NotNull]
        public string CauseOfLoss
        {
            // Both cause-of-loss properties reach two levels down through TOL.CauseOfLossDoc.
            // Reading or setting either one creates TOL first when needed.
            [SchemaMethod( ExcludeFromSchema = true )]
            get { return TOL.CauseOfLossDoc.Desc; }
            set { TOL.CauseOfLossDoc.Desc = value; }
        }

        [NotNull]
        public string OtherCause
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get { return TOL.CauseOfLossDoc.OtherDesc; }
            set { TOL.CauseOfLossDoc.OtherDesc = value; }
        }

	    /// <summary>
	    /// TAG: policyType. <seealso cref="CovLossInfoDoc.PolicyTypeEnum"/> Reflects
        /// actual (real world) policy type.
	    /// </summary>
        public PolicyTypeEnum PolicyType
        {
            // The stored int is cast without a range check. A number outside the named members
            // comes back as an unnamed PolicyTypeEnum, gives false in IsCommercialTypePolicy and
            // falls to the default case in SetApplyToBasedOnFemaFloodPolicyType.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true, 
		     Documentation = @"Added 19 SEP 2013 in order to accomodate FEMA Flood policy types.  This attribute replaces the 'isCommercial' attribute.  The current options are: Residential = 0, Commercial = 1, Dwelling = 2, GeneralProperty = 3, RCBAP = 4." )]
            get { return (PolicyTypeEnum)ReadInt( ATTR_POLICY_TYPE ); }
            set { Write( ATTR_POLICY_TYPE, (int)value ); }
        }

        public bool DontApplyCoinsurance
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required )]
            get { return ReadBool( ATTR_DONT_APPLY_COINS ); }
            set { Write( ATTR_DONT_APPLY_COINS, value ); }
        }

        /// <summary>
        /// TAG: policyStart. <seealso cref="ATTR_POLICY_START"/>
        /// REQUIRED for the PolicyPeriod tests in the coverages polygraph!
        /// </summary>        
        [NotNull]
        public XWDateTime PolicyStart
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDate( ATTR_POLICY_START ); }
            set { WriteDate( ATTR_POLICY_START, value ); }
        }

        /// <summary>
        /// TAG: policyEnd. <seealso cref="ATTR_POLICY_END"/>
        /// REQUIRED for the PolicyPeriod tests in the coverages polygraph!
        /// </summary>
        [NotNull]
        public XWDateTime PolicyEnd
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDate( ATTR_POLICY_END ); }
            set { WriteDate( ATTR_POLICY_END, value ); }
        }

        [NotNull]
        public XWDateTime DateInitCoverage
        {
            // Read with ReadDateTime and written with the plain Write overload, unlike PolicyStart
            // and PolicyEnd, which use the ReadDate/WriteDate pair. Keep the read and write sides
            // matched if either changes.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDateTime( ATTR_DATE_INIT_COVERAGE ); }
            set { Write( ATTR_DATE_INIT_COVERAGE, value ); }
        }

        // FORMS DOCUMENT:
        private FormsDoc _forms;
        [NotNull]
        public FormsDoc Forms
        {
            // Same lazy cache as TOL: built around this element on first read, and the setter goes
            // through Assign on the cached child. IsCommercialCP reads it only for commercial-type
            // policies.
            [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true )]
            get { if ( _forms == null ) { _forms = new FormsDoc( this ); } return _forms; }
            set { Forms.Assign( value ); }
        }

        // MORTGAGEE (TAG: "mortgagee"):
        public string Mortgagee
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_MORTGAGEE ); }
            set { Write( ATTR_MORTGAGEE, value ); }
        }

        /// <summary>
        /// This property allows <see cref="PolicyType"/> to be queried in a more succinct manner.
        /// </summary>       
        public bool IsCommercialTypePolicy
        {
            // True only for Commercial, GeneralProperty and RCBAP. Residential, Dwelling and every
            // value from Condominium onward give false. PolicyType is read again for each
            // comparison.
            get
            {
                return PolicyType == PolicyTypeEnum.Commercial || PolicyType == PolicyTypeEnum.GeneralProperty || PolicyType == PolicyTypeEnum.RCBAP;
            }
        }

        /// <summary>
        /// The older flag that <see cref="PolicyType"/> replaced, read from <see cref="ATTR_IS_COMMERCIAL"/>.
        /// </summary>
        public bool OLD_IsCommercial
        {
            // Reads only the isCommercial attribute, and neither this nor IsCommercialTypePolicy
            // writes the other's attribute, so the two can disagree. IsCommercialCP goes by
            // IsCommercialTypePolicy.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true,
                           Documentation = "As of 19 SEP 2013 this attribute has been replaced by the 'policyType' attribute in order to accomodate FEMA Flood policy types." )]
            get { return ReadBool( ATTR_IS_COMMERCIAL ); }
            set { Write( ATTR_IS_COMMERCIAL, value ); }
        }
        

        /// <summary>
        ///  detach bool value and also provide this as an xml data tag for persistance
        /// </summary>
        public bool ApplyDeductibleAcrossAllCoveragesUI
        {
            // Kept in its own attribute and not consulted by
            // OLD_ApplyDeductibleAcrossAllCoverages, which keys off the presence of
            // overallDeductible instead. Setting one does not change the other.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_DEDUCT_APPLY_ACROSS_ALL_UI ); }
            set { Write( ATTR_DEDUCT_APPLY_ACROSS_ALL_UI, value ); }
        }

        /// <summary>
        /// Based on the presence of the overall deductible attribute on the coverage loss node.
        /// </summary>
        public bool OLD_ApplyDeductibleAcrossAllCoverages
        {
            // Presence, not value, decides. An overallDeductible attribute holding 0 still reads
            // as true, and writing OLD_OverallDeductible from anywhere turns this on.
            [SchemaMethod( ExcludeFromSchema = true )]
            get { return AttributeExists( ATTR_OVERALL_DEDUCTIBLE ); }
            set
            {
                // Stays 0 when the coverage list is empty, so setting true on an empty list writes
                // an overall deductible of 0.
                double covDeductible = 0;

                // grab the value for the 'deductible' attribute off of the first coverage.
                CoverageDoc firstCoverage;
                // Only the first coverage that GetFirst yields with false supplies the value; the
                // deductibles of later coverages are not read.
                if ( Coverages.GetFirst( false, out firstCoverage ) ) covDeductible = firstCoverage.Deductible;

                if ( value ) // (1.) set function was passed a TRUE value:
                {
                    // Written only when absent, so setting true again keeps the amount captured
                    // the first time, even if the first coverage's deductible has changed since.
                    if ( !AttributeExists( ATTR_OVERALL_DEDUCTIBLE ) )
                    {
                        // attribute didn't exist, so add it.
                        Write( ATTR_OVERALL_DEDUCTIBLE, covDeductible );
                    }
                }
                else // (2.) set function was passed a FALSE value:
                {
                    // now do the reverse
                    if ( SysMath.CompareDoubles( covDeductible, 0 ) == 0 && firstCoverage != null )
                    {
                        // may have zero'ed out some previosly entered deductibles
                        firstCoverage.Deductible = OLD_OverallDeductible;
                    }

                    // Example: with an overall deductible of 500 and the first coverage at 0,
                    // setting false gives that coverage 500 and drops the attribute. Had the
                    // coverage held 300, it would keep 300 and the 500 would be gone. The removal
                    // must come after the restore, because OLD_OverallDeductible reads the
                    // attribute being removed.
                    RemoveAttribute( ATTR_OVERALL_DEDUCTIBLE );
                }
            } }


		// OVERALL DEDUCTIBLE (TAG: "overallDeductible"):
		public double OLD_OverallDeductible
		{
			// Writing this creates the attribute, which also makes
			// OLD_ApplyDeductibleAcrossAllCoverages read true.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDouble( ATTR_OVERALL_DEDUCTIBLE ); }
			set { Write( ATTR_OVERALL_DEDUCTIBLE, value ); }
		}


		// HARD LOSS FLAG (TAG: blockModificationOfTOL):
		public bool BlockModificationOfTOL
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadBool( ATTR_BLOCK_TOL ); }
			set { Write( ATTR_BLOCK_TOL, value ); }
		}


		// BLOCK DEDUCTIBLE MODIFICATION (TAG: blockModificationOfDeduct):
		public bool BlockModificationOfDeductible
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadBool( ATTR_BLOCK_DEDUCT ); }
			set { Write( ATTR_BLOCK_DEDUCT, value ); }
		}


	    /// <summary>
	    /// TAG: waterLossCategory.
	    /// </summary>
        public WaterLossCategory WaterLossCatType
        {
            // Cast from the stored int without a range check; the numbers each member maps to are
            // listed at WaterLossCategory.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true )]
            get { return (WaterLossCategory)ReadInt( ATTR_WATER_LOSS_CATEGORY ); }
            set { Write( ATTR_WATER_LOSS_CATEGORY, (int)value ); }
        }


	    /// <summary>
	    /// TAG: waterLossClass.
	    /// </summary>
        public WaterLossClass WaterLossClassType
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, Documentation = "ADDED:8-8-12 jdoe 107854 pt9185 Replaced the Water Coverage radio buttons with a combobox, and added Water Class field." )]
            get { return (WaterLossClass)ReadInt( ATTR_WATER_LOSS_CLASS ); }
            set { Write( ATTR_WATER_LOSS_CLASS, (int)value ); }
        }


		// ROOF DAMAGE TYPE (TAG: "roofDamage"): unknown when the attribute is absent.
        public RoofReplacementType RoofDamageType
        {
            // An absent attribute gives Unknown rather than whatever ReadInt returns for a missing
            // value, which keeps None (0) and Unknown apart.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true )]
            get { return AttributeExists( ATTR_ROOF_DAMAGE ) ? (RoofReplacementType)ReadInt( ATTR_ROOF_DAMAGE ) : RoofReplacementType.Unknown; } //"-1" is unknown.
            set
            {
                // Removing the attribute for Unknown keeps the getter's rule that absence means
                // Unknown. The early return keeps -1 out of the attribute. Every other value, None
                // included, is written as its int through WriteEmptyIsSig.
                if ( value == RoofReplacementType.Unknown ) { RemoveAttribute( ATTR_ROOF_DAMAGE ); return; } // Remove when unknown.
                WriteEmptyIsSig( ATTR_ROOF_DAMAGE, (int)value );
            }
        }

        /// <summary>
        /// Aligns the roof damage type with whether roofing-replacement information applies. With
        /// it, Unknown becomes None and any chosen type is kept. Without it, any stored type goes
        /// back to Unknown, which removes the attribute.
        /// </summary>
        public void FixRoofDamageTypeIfNeeded(bool isAvailRoofingReplacementInfo)
        {
            if(isAvailRoofingReplacementInfo)
            {
                // Each branch checks before setting, so a call that needs no change neither writes
                // nor removes anything.
                if (RoofDamageType == CovLossInfoDoc.RoofReplacementType.Unknown)
                    RoofDamageType = CovLossInfoDoc.RoofReplacementType.None;
            }
            else
            {
                if (RoofDamageType != CovLossInfoDoc.RoofReplacementType.Unknown)
                    RoofDamageType = CovLossInfoDoc.RoofReplacementType.Unknown;
            }
        }

        /// <summary>
        /// TAG: "roofType"
        /// </summary>
        public string RoofType
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_ROOF_TYPE ); }
            set { Write( ATTR_ROOF_TYPE, value ); }
        }

		// ROOF AGE (TAG: "roofAge")
        /// Age of the roof.
        public int RoofAge
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadInt( ATTR_ROOF_AGE ); }
            set { Write( ATTR_ROOF_AGE, value ); }
        }

        /// <returns>Returns true if user had selected a full roof replacement.</returns>
        public bool FullRoofReplacement
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_FULL_ROOF_REPLACEMENT ); }
            set { Write( ATTR_FULL_ROOF_REPLACEMENT, value ); }
        }

        /// <returns>Returns true if user had selected a full wood flooring replacement.</returns>
        public bool FullWoodFlooringReplacement
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, Documentation = "ADDED:11-28-12 jdoe 114815 d104502" )]
            get { return ReadBool( ATTR_FULL_WOOD_FLOORING_REPLACEMENT ); }
            set { Write( ATTR_FULL_WOOD_FLOORING_REPLACEMENT, value ); }
        }

        /// <returns>Returns true if user had selected a full HVAC component replacement.</returns>
        public bool FullHVACComponentReplacement
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, Documentation = "ADDED:11-28-12 jdoe 114815 d104502" )]
            get { return ReadBool( ATTR_FULL_HVAC_COMPONENT_REPLACEMENT ); }
            set { Write( ATTR_FULL_HVAC_COMPONENT_REPLACEMENT, value ); }
        }

        /// <returns>Returns true if user had selected a full fencing replacement.</returns>
        public bool FullFencingReplacement
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, Documentation = "ADDED:11-28-12 jdoe 114815 d104502" )]
            get { return ReadBool( ATTR_FULL_FENCING_REPLACEMENT ); }
            set { Write( ATTR_FULL_FENCING_REPLACEMENT, value ); }
        }

        /// <returns>Returns true if user had selected a full siding replacement.</returns>
        public bool FullSidingReplacement
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, Documentation = "ADDED:11-28-12 jdoe 114815 d104502" )]
            get { return ReadBool( ATTR_FULL_SIDING_REPLACEMENT ); }
            set { Write( ATTR_FULL_SIDING_REPLACEMENT, value ); }
        }

        /// <summary> Paid bill only flag. </summary>
        public bool PaidBillOnly
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_PAID_BILL_ONLY ); }
            set { Write( ATTR_PAID_BILL_ONLY, value ); }
        }

        // WAIVER (TAG: "waiver"):
        public bool Waiver
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_WAIVER ); }
            set { Write( ATTR_WAIVER, value ); }
        }

        /// <summary>
        /// Count of the coverage list; reading it creates the coverages child if needed.
        /// </summary>
        public int CovCount { [SchemaMethod( ExcludeFromSchema = true )] get { return Coverages.Count; } }

        #endregion

        #region Chunky Data Tally
        private DeductChoicesDoc _deductChoices;
        // DEDUCTIBLE (TAG: "DEDUCT_CHOICES"):
        public DeductChoicesDoc DeductChoices
        {
            // Same lazy cache as the other children: built around this element on first read and
            // never null; the setter goes through Assign on the cached child.
            [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true )]
            get { if ( _deductChoices == null ) { _deductChoices = new DeductChoicesDoc( this ); } return _deductChoices; }
            set { DeductChoices.Assign( value ); }
        }

		// COMMERCIAL PENALTY AFTER DEDUCTIBLE (TAG: "penaltyAfterDeduct"):
		public bool CommercialPenaltyAfterDeduct
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadBool( ATTR_PENALTY_AFTER_DEDUCT ); }
			set { Write( ATTR_PENALTY_AFTER_DEDUCT, value ); }
		}

		// COLLAPSE OLD TOL ON PRINT (TAG: "collapseOldTOLOnPrint"):
		public bool CollapseOldTOLOnPrint
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadBool( ATTR_COLLAPSE_OLD_TOL_ON_PRINT ); }
			set { Write( ATTR_COLLAPSE_OLD_TOL_ON_PRINT, value ); }
		}

        // TOTAL OVER LIMITS: 
        [MethodCertified]
        public double Total_OverLimits()
        {
            // Sums OverLimits over the coverages that the walk with true yields; an empty list
            // returns 0.
            double overLimits = 0;

            CoverageDoc coverage;
            // GetFirst already yields the first coverage, so the do-while processes it before
            // GetNext is asked for the next one. Every total below follows this shape.
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    overLimits += coverage.LossRecapData.OverLimits;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }

            return overLimits;
        }

        /// <summary>
        /// A null covType sums RCL over every coverage; otherwise only coverages whose Type matches
        /// are summed. The loss-of-use total is added after the loop whatever covType is, so a
        /// filtered call still includes it.
        /// </summary>
        [MethodCertified]
        public double Total_LossRecapRCL( [CanBeNull] CovBaseType? covType )
        {
            double totalCost = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    // In a do-while, continue jumps to the while condition, so a skipped coverage
                    // still advances through GetNext and the loop keeps moving.
                    if ( covType != null && coverage.Type != covType ) continue;
                    totalCost += coverage.LossRecapData.RCL;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            totalCost += Coverages.LossOfUseTotal;
            return totalCost;
        }

        // TOTAL LOSS RECAP BETTERMENT
        [MethodCertified]
        public double Total_LossRecapBetterment( [CanBeNull] CovBaseType? covType )
        {
            // Same filter rule as Total_LossRecapRCL, but nothing outside the coverage list is
            // added.
            double totalBetterment = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    if ( covType != null && coverage.Type != covType ) continue;
                    totalBetterment += coverage.LossRecapData.BettermentDepr;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalBetterment;
        }

        // TOTAL LOSS RECAP RECDEPREC
        [MethodCertified]
        public double Total_LossRecapRecDeprec()
        {
            // No type filter: every coverage's RecDeprec counts, and no loss-of-use amount is
            // added.
            double totalRecDepr = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    totalRecDepr += coverage.LossRecapData.RecDeprec;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalRecDepr;
        }

        // TOTAL LOSS RECAP NON RECDEPREC
        [MethodCertified]
        public double Total_LossRecapNonRecDeprec()
        {
            // Mirrors Total_LossRecapRecDeprec for NonRecDeprec, with no filter and nothing added
            // after the loop.
            double totalNonRecDeprec = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    totalNonRecDeprec += coverage.LossRecapData.NonRecDeprec;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalNonRecDeprec;
        }

        // TOTAL LOSS RECAP DEDUCTIBLE
        [MethodCertified]
        public double Total_LossRecapDeductible( [CanBeNull] CovBaseType? covType )
        {
            // Sums DeductApplied from each coverage's recap, so the figure follows what the recaps
            // applied. GetSummedDeductible instead counts each configured Deductible once, even
            // when it is shared.
            double deduct = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    if ( covType != null && coverage.Type != covType ) continue;

                    deduct += coverage.LossRecapData.DeductApplied;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return deduct;
        }

        // TOTAL LOSS RECAP ACV LOSS
        [MethodCertified]
        public double Total_LossRecapACVLoss( [CanBeNull] CovBaseType? covType )
        {
            // Same null-means-all filter as the other typed totals; no loss-of-use amount is
            // added.
            double totalAcvLoss = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    if ( covType != null && coverage.Type != covType ) continue;
                    totalAcvLoss += coverage.LossRecapData.ACVLoss;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalAcvLoss;
        }

        // TOTAL LOSS RECAP ACVCLAIM
        [MethodCertified]
        public double Total_LossRecapACVClaim( [CanBeNull] CovBaseType? covType )
        {
            // This filtered overload adds no loss-of-use amount. Passing null here therefore gives
            // less than Total_LossRecapACVClaim() by exactly Coverages.LossOfUseClaim.
            double totalAcvClaim = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    if ( covType != null && coverage.Type != covType ) continue;
                    totalAcvClaim += coverage.LossRecapData.ACVClaim;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalAcvClaim;
        }

        // TOTAL LOSS RECAP POT SUPP CLAIM
        [MethodCertified]
        public double Total_LossRecapPotSuppClaim( [CanBeNull] CovBaseType? covType )
        {
            // Sums PotentialSupp with the usual null-means-all type filter.
            double totalPotSupp = 0;
            CoverageDoc coverage;

            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    if ( covType != null && coverage.Type != covType) continue;
                    totalPotSupp += coverage.LossRecapData.PotentialSupp;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalPotSupp;
        }

        // TOTAL LOSS RECAP RCCLAIM
        [MethodCertified]
        public double Total_LossRecapRCClaim()
        {
            // Adds RCVClaim of every coverage plus LossOfUseClaim. The RCL total adds
            // LossOfUseTotal instead, a different figure.
            double totalRCVClaim = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    totalRCVClaim += coverage.LossRecapData.RCVClaim;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            totalRCVClaim += Coverages.LossOfUseClaim;
            return totalRCVClaim;
        }

        // TOTAL LOSS RECAP ACVCLAIM
        [MethodCertified]
        public double Total_LossRecapACVClaim()
        {
            // Parameterless overload: a call with no argument binds here and includes
            // LossOfUseClaim, unlike the covType overload above.
            double totalAcvClaim = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    totalAcvClaim += coverage.LossRecapData.ACVClaim;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            totalAcvClaim += Coverages.LossOfUseClaim;
            return totalAcvClaim;
        }

        // TOTAL LOSS RECAP ACV VALUATION
        [MethodCertified]
        public double Total_LossRecapACVValuation()
        {
            // Sums ValACV over every coverage; valuation totals add no loss-of-use amount.
            double totalAcvVal = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    totalAcvVal += coverage.LossRecapData.ValACV;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalAcvVal;
        }

        // TOTAL LOSS RECAP ADJUSTED LOSS AMOUNT
        [MethodCertified]
        public double Total_LossRecapAdjLossAmt()
        {
            // Sums AdjLossAmt over every coverage, with no filter and nothing added after the
            // loop.
            double totalAdjLoss = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    totalAdjLoss += coverage.LossRecapData.AdjLossAmt;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalAdjLoss;
        }

        // TOTAL LOSS RECAP RCV VALUATION
        [MethodCertified]
        public double Total_LossRecapRCVValuation()
        {
            // Sums ValRCV over every coverage; no loss-of-use amount is added.
            double totalRcv = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    totalRcv += coverage.LossRecapData.ValRCV;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalRcv;
        }

        /// <summary>
        /// Takes a non-nullable type, so it always filters; the parameterless overload above sums
        /// ValRCV without a filter.
        /// </summary>
        [MethodCertified]
        public double Total_LossRecapRCVValuation( CovBaseType covType )
        {
            double totalRcv = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    if ( coverage.Type != covType ) continue;
                    totalRcv += coverage.LossRecapData.ValRCV;
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalRcv;
        }

        // TOTAL LOSS RECAP TOTAL NET CLAIM
        [MethodCertified]
        public double Total_LossRecapTotalNetClaim()
        {
            // Each coverage contributes one claim figure chosen by its apply-to setting, and
            // LossOfUseClaim is added once after the loop.
            double claim = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    LossDataDoc recapSection = coverage.LossRecapData;
                    CovApplyTo covApplyTo = coverage.GetApplyTo();

                    // RCV takes RCVClaim, ACV takes ACVClaim and BOTH takes the larger of the two;
                    // any other apply-to value adds nothing. Example: ACVClaim 800 and RCVClaim
                    // 1000 under BOTH add 1000.
                    if ( covApplyTo == CovApplyTo.RCV ) { claim += recapSection.RCVClaim; }
                    else if ( covApplyTo == CovApplyTo.ACV ) { claim += recapSection.ACVClaim; }
                    else if ( covApplyTo == CovApplyTo.BOTH ) { claim += ( recapSection.ACVClaim > recapSection.RCVClaim ? recapSection.ACVClaim : recapSection.RCVClaim ); }
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            claim += Coverages.LossOfUseClaim;
            return claim;
        }

        // TOTAL CHECKED PROGRESS REPORT COST ITEMS:
        [MethodCertified]
        public double Total_ProgressReportCheckedValues()
        {
            // Adds Amount only for coverages whose progress item is checked. Unchecked items and
            // an empty list leave 0.
            double totalCost = 0;
            CoverageDoc coverage;
            if ( Coverages.GetFirst( true, out coverage ) )
            {
                do
                {
                    if ( coverage.ProgressItem.Checked )
                    {
                        totalCost += coverage.ProgressItem.Amount;
                    }
                }
                while ( Coverages.GetNext( true, ref coverage ) );
            }
            return totalCost;
        }

        // STATEMENT OF LOSS TOTAL CLAIM
        /// <summary> Returns the final RCV or ACV to be add to the job claim sum.</summary>
        public double StatementOfLossTotalClaim
        {
            // The getter reads the stored attribute as is and does not derive it from the coverage
            // totals above, so it changes only when written.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_SOL_TOTAL_CLAIM ); }
            set { Write( ATTR_SOL_TOTAL_CLAIM, value ); }
        }

        /// <summary> Returns the recoverable depreciation. </summary>
        public double StatementOfLossTotalRecDeprec
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_SOL_TOTAL_REC_DEPREC ); }
            set { Write( ATTR_SOL_TOTAL_REC_DEPREC, value ); }
        }

        // STATEMENT OF LOSS TOTAL LOSS: 
        public double StatementOfLossTotalLoss
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_SOL_TOTAL_LOSS ); }
            set { Write( ATTR_SOL_TOTAL_LOSS, value ); }
        }

        /// <summary> Returns true if this is a total loss type! </summary>
        public bool IsTotalLoss
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_IS_TOTAL_LOSS ); }
            set { Write( ATTR_IS_TOTAL_LOSS, value ); }
        }
        #endregion

        #region Coverage

        /// <summary>
        /// Every calculation above walks this list. The getter builds the child on first use so it
        /// never returns null, and the setter hands the value to Assign on the cached child.
        /// </summary>
        [NotNull]
        public CoveragesDoc Coverages
        {
            [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true )]
            get { if ( _coveragesDoc == null ) { _coveragesDoc = new CoveragesDoc( this ); } return _coveragesDoc; }
            set { Coverages.Assign( value ); }
        }
        private CoveragesDoc _coveragesDoc;

        [NotNull]
        public CombinedCoveragesDoc CombinedCoverages
        {
            // Same lazy cache as Coverages, written with ?? so that the first read both builds and
            // stores the child.
            [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true, 
                           Documentation = "ADDED: 8 May 2013; asmith; XMD-133" )]
            get { return _combinedCovs ?? ( _combinedCovs = new CombinedCoveragesDoc( this ) ); }
            set { CombinedCoverages.Assign( value ); }
        }
        private CombinedCoveragesDoc _combinedCovs;
        #endregion

        #region Helper Methods

        /// <summary>
        /// With formatting on, strips every dash, so "12-3456-789" gives "123456789", the dash-free
        /// form that SetClaimUnformatted takes. With formatting off, the stored claim is returned
        /// as is.
        /// </summary>
        public string GetClaimUnformatted( bool formatFeatureOn )
        {
            if ( formatFeatureOn )
            {
                return Claim.Replace( "-", "" );
            }
            else
            {
                return Claim;
            }
        }

        /// <summary>
        /// Inverse of GetClaimUnformatted. With formatting on, it inserts dashes by length into
        /// dash-free input; with it off, the text is stored unchanged.
        /// </summary>
        public void SetClaimUnformatted( bool formatFeatureOn, [NotNull] string claim )
        {
            if ( formatFeatureOn )
            {
                int len = claim.Length;
                if ( len > 9 )
                {
                    Claim = claim; // longer input is saved as entered.
                }
                else
                {
                    // Up to 2 characters there is nothing to split, so the text is stored
                    // unchanged and an empty string stays empty.
                    if ( len <= 2 )
                    {
                        Claim = claim;
                    }
                    else if ( len <= 6 )
                    {
                        // 3 to 6 characters get one dash after the second: "12345" becomes
                        // "12-345".
                        Claim = claim.Substring( 0, 2 ) + "-" + claim.Substring( 2 );
                    }
                    else
                    {
                        // 7 to 9 characters get dashes after the second and sixth: "123456789"
                        // becomes "12-3456-789" and "1234567" becomes "12-3456-7".
                        Claim = claim.Substring( 0, 2 ) + "-" + claim.Substring( 2, 4 ) + "-" + claim.Substring( 6 );
                    }
                }
            }
            else
            {
                Claim = claim;
            }
        }

        /// <summary>
        /// With formatting on, removes every dash, undoing SetPolicyUnformatted: "AB-12-CDEF-G"
        /// gives "AB12CDEFG".
        /// </summary>
        public string GetPolicyUnformatted( bool formatFeatureOn )
        {
            if ( formatFeatureOn )
            {
                return Policy.Replace( "-", "" );
            }
            else
            {
                return Policy;
            }
        }

        public void SetPolicyUnformatted( bool formatFeatureOn, [NotNull] string policy )
        {
            if ( formatFeatureOn )
            {
                // Only exactly 9 characters are reformatted; any other length is stored as
                // entered.
                if ( policy.Length != 9 )
                {
                    Policy = policy;
                }
                else
                {
                    // Splits the characters 2-2-4-1: "AB12CDEFG" becomes "AB-12-CDEF-G".
                    Policy = policy.Substring( 0, 2 ) + "-" + policy.Substring( 2, 2 ) + "-" + policy.Substring( 4, 4 ) + "-" + policy.Substring( 8, 1 );
                }
            }
            else
            {
                Policy = policy;
            }
        }
        /// <returns>Returns true if the CP can even POSSIBLY be attached at the moment.</returns>
        public bool IsCommercialCP()
        {
            // && short-circuits, so for a non-commercial policy type Forms is not read and its
            // child is not created.
            return IsCommercialTypePolicy && Forms.StartsWithCP();
        }

        #endregion

        /// <summary>
        /// Adds each distinct configured deductible once, for the coverages of covType or for all
        /// coverages when covType is null. A coverage with SharedDeductibleRefID above 0 points at
        /// the coverage holding its deductible. foundIds records the holder IDs already counted, so
        /// the sum does not depend on visiting order.
        /// </summary>
        [MethodCertified]
        public double GetSummedDeductible( CovBaseType? covType )
        {
            double accumulatedDeductible = 0;
            // IDs of holders already added. A holder reached both directly and through its sharers
            // is counted only on the first visit.
            var foundIds = new SysDictionary<int>();
            CoveragesDoc coveragesDoc = Coverages;

            CoverageDoc deductibleDesignation;
            if ( coveragesDoc.GetFirst( false, out deductibleDesignation ) )
            {
                do
                {
                    CoverageDoc sharedDeductCov;
                    // The filter tests the sharing coverage's type, not the holder's, so a
                    // matching coverage pulls in the deductible of a holder of another type.
                    if ( covType != null && deductibleDesignation.Type != covType ) continue;

                    // Try to find the coverage with the deductible.
                    if ( ( deductibleDesignation.SharedDeductibleRefID > 0 ) ) //  ie: not the original deductible holder
                    {
                        // ... and then see if we've already counted that deductible from this set.
                        if ( coveragesDoc.GetByID( deductibleDesignation.SharedDeductibleRefID, out sharedDeductCov ) )
                        {
                            // Example: A has ID 1 and deductible 500, B shares ID 1, and C has ID
                            // 3 and deductible 250. Visiting B first adds 500 and records 1, then
                            // A is skipped and C adds 250. The sum is 750 in either order.
                            if ( !foundIds.Contains( sharedDeductCov.ID ) ) // if not we got a new one
                            {
                                accumulatedDeductible += sharedDeductCov.Deductible;
                                foundIds.Add( sharedDeductCov.ID );
                            }
                        }
                        // else it's some orphan deductible where the last matching coverage was deleted. Skip it.
                    }
                    else if ( !foundIds.Contains( deductibleDesignation.ID ) )
                    {
                        // A coverage with no reference above 0 counts its own Deductible, unless a
                        // sharer has already pulled it in.
                        accumulatedDeductible += deductibleDesignation.Deductible;
                        foundIds.Add( deductibleDesignation.ID );
                    }
                }
                while ( coveragesDoc.GetNext( false, ref deductibleDesignation ) );
            }

            return accumulatedDeductible;
        }

        /// <summary> Returns true if the type of loss code contains "FLOOD". </summary>
        public bool TypeOfLossIsFlood()
        {
            // Substring match after upper-casing, so "Flood", "FLASH FLOOD" and "FLOODING" all
            // match; an empty code gives false.
            return TOLCode.ToUpper().Contains( "FLOOD" );
        }
	    
	    /// <summary>
	    /// This method changes the <see cref="CovApplyTo"/> of the main coverages when a FEMA Flood <see cref="PolicyType"/> is encountered by the job.
	    /// 
	    /// The mapping is as follows: PolicyTypeEnum.GeneralProperty -> CovApplyTo.ACV, PolicyTypeEnum.Dwelling -> CovApplyTo.RCV, PolicyTypeEnum.RCBAP -> CovApplyTo.RCV.</summary>
        public void SetApplyToBasedOnFemaFloodPolicyType()
        {
            // Commercial, Residential, Condominium, Flood and every other value leave the
            // coverages' apply-to untouched. Only the three listed cases call
            // ChangeApplyToOnMainCoverages.
            switch(this.PolicyType)
            {
                case PolicyTypeEnum.GeneralProperty:
                    ChangeApplyToOnMainCoverages(CovApplyTo.ACV);
                    break;
                case PolicyTypeEnum.Dwelling:
                case PolicyTypeEnum.RCBAP:
                    ChangeApplyToOnMainCoverages(CovApplyTo.RCV);
                    break;
                default: //If Residential, do nothing;
                    break;
            }
        }

        /// <summary>
        /// Overwrites ApplyTo on every coverage that the walk with false yields, with no type
        /// check; an empty list changes nothing.
        /// </summary>
        private void ChangeApplyToOnMainCoverages( CovApplyTo applyTo )
        {
            CoverageDoc tempDoc;

            if ( this.Coverages.GetFirst( false, out tempDoc ) )
            {
                do
                {
                    tempDoc.ApplyTo = applyTo;
                }
                while ( this.Coverages.GetNext( false, ref tempDoc ) );
            }
        }
	}
}
