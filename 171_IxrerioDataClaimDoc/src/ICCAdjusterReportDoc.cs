/*
 * Stores an ICC adjuster report as one ICC_ADJ_REPORT XML element whose fields are all attributes.
 * Amounts are doubles, names and zones are strings, dates are XWDateTime, yes/no answers are
 * bools, and the provision is an integer-backed enum. Every property reads or writes its own
 * attribute directly through the base document's typed Read and Write helpers, keyed by a static
 * XMLTag, with no validation or derived values. Explicit interface members adapt the dates to
 * System.DateTime and the provision to the interface's enum type, so interface callers never
 * handle XWDateTime.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>
    /// NoMonetaryCalculations holds because the money fields are only stored and returned; nothing
    /// in this class adds, multiplies or compares them.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations=true)]
    public class ICCAdjusterReportDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IICCAdjusterReportDoc
    {
        /// <summary>
        /// Getters unwrap XWDateTime.DateTime and setters rewrap with SaveFormat.Date, so every
        /// date set through the interface is saved in that format.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IICCAdjusterReportDoc.DateOfDeclaration { get { return DateOfDeclaration.DateTime; } set { DateOfDeclaration = new XWDateTime(value, SaveFormat.Date); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IICCAdjusterReportDoc.DateOfVal { get { return DateOfVal.DateTime; } set { DateOfVal = new XWDateTime(value, SaveFormat.Date); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IICCAdjusterReportDoc.DatePriorClaim { get { return DatePriorClaim.DateTime; } set { DatePriorClaim = new XWDateTime(value, SaveFormat.Date); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IICCAdjusterReportDoc.DatePriorValuation { get { return DatePriorValuation.DateTime; } set { DatePriorValuation = new XWDateTime(value, SaveFormat.Date); } }
        /// <summary>
        /// Both enum casts map by numeric value, so Jalterel.Core.Project.ICCAdjusterProvisionEnum
        /// and the unqualified ICCAdjusterProvisionEnum must keep identical numbering.
        /// </summary>
        Jalterel.Core.Project.ICCAdjusterProvisionEnum Jalterel.Core.Project.ClaimDoc.IICCAdjusterReportDoc.Provision { get { return (Jalterel.Core.Project.ICCAdjusterProvisionEnum)Provision; } set { Provision = (ICCAdjusterProvisionEnum)value; } }

        /// <summary>
        /// TAG_NAME is the element name that the parameterless and parent constructors pass to the
        /// base and that EleTag returns.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ICC_ADJ_REPORT" );
        /// <summary>
        /// Each string below is the exact attribute name in the saved XML; renaming one stops its
        /// property from finding values saved under the old name.
        /// </summary>
        internal static readonly XMLTag ATTR_ACV_DAMAGES = XMLTagStrings.GetTag( "iccAdjACVDamages" );
        internal static readonly XMLTag ATTR_AMOUNT_PAID_UNDER_ICC = XMLTagStrings.GetTag( "iccAdjAmountPaidUnderICC" );
        internal static readonly XMLTag ATTR_BLDG_PAYMENT = XMLTagStrings.GetTag( "iccAdjBldgPayment" );
        internal static readonly XMLTag ATTR_COMMUNITY_NAME = XMLTagStrings.GetTag( "iccAdjCommunityName" );
        internal static readonly XMLTag ATTR_CURRENT_VAL_BY_OFFICIAL = XMLTagStrings.GetTag( "iccAdjCurrentValByOfficial" );
        internal static readonly XMLTag ATTR_DATE_OF_VAL = XMLTagStrings.GetTag( "iccAdjDateOfVal" );
        internal static readonly XMLTag ATTR_DATE_PRIOR_CLAIM = XMLTagStrings.GetTag( "iccAdjDatePriorClaim" );
        internal static readonly XMLTag ATTR_DATE_PRIOR_VAL = XMLTagStrings.GetTag( "iccAdjDatePriorVal" );
        /// <summary>
        /// Unlike its neighbours, this tag has no iccAdj prefix. DateOfDeclaration reads and writes
        /// exactly this name, so it must stay as written for saved documents to load.
        /// </summary>
        internal static readonly XMLTag ATTR_DATE_OF_DECLARATION = XMLTagStrings.GetTag( "dataOfDeclaration" );
        internal static readonly XMLTag ATTR_FOOD_ZONE = XMLTagStrings.GetTag( "iccAdjFloodZone" );
        internal static readonly XMLTag ATTR_FULL_COST_NOT_LIMITED = XMLTagStrings.GetTag( "iccAdjFullCostNotLimited" );
        internal static readonly XMLTag ATTR_INSURER = XMLTagStrings.GetTag( "iccAdjInsurer" );
        internal static readonly XMLTag ATTR_LOCAL_OFFICIAL = XMLTagStrings.GetTag( "iccAdjLocalOfficial" );
        internal static readonly XMLTag ATTR_LOCAL_OFFICIAL_PHONE = XMLTagStrings.GetTag( "iccAdjLocalOfficialPhone" );
        internal static readonly XMLTag ATTR_MIT_DEMO_ELEV_FP = XMLTagStrings.GetTag( "iccAdjMitDemoElevFP" );
        internal static readonly XMLTag ATTR_MIT_DEMOLITION = XMLTagStrings.GetTag( "iccAdjMitDemolition" );
        internal static readonly XMLTag ATTR_MIT_ELEVATION = XMLTagStrings.GetTag( "iccAdjMitElevation" );
        internal static readonly XMLTag ATTR_MIT_FLOODPROOFING = XMLTagStrings.GetTag( "iccAdjMitFloodProofing" );
        internal static readonly XMLTag ATTR_MIT_RELOC_ELEV_FP = XMLTagStrings.GetTag( "iccAdjMitRelocElevFP" );
        internal static readonly XMLTag ATTR_MIT_RELOCATION = XMLTagStrings.GetTag( "iccAdjMitRelocation" );
        internal static readonly XMLTag ATTR_NFIPACC_REQUIREMENT = XMLTagStrings.GetTag( "iccAdjNFIPACCRequirement" );
        internal static readonly XMLTag ATTR_NEW_ADDR = XMLTagStrings.GetTag( "iccAdjNewAddr" );
        internal static readonly XMLTag ATTR_NEW_FLOOD_RISK_ZONE = XMLTagStrings.GetTag( "iccAdjNewFloodRiskZone" );
        internal static readonly XMLTag ATTR_OCCUPANCY_TYPE = XMLTagStrings.GetTag( "iccAdjOccupancyType" );
        internal static readonly XMLTag ATTR_POLICY_NUMBER = XMLTagStrings.GetTag( "iccAdjPolicyNumber" );
        internal static readonly XMLTag ATTR_PRIOR_VAL_BASIS = XMLTagStrings.GetTag( "iccAdjPriorValBasis" );
        internal static readonly XMLTag ATTR_ICC_PROVISION = XMLTagStrings.GetTag( "iccAdjProvision" );
        internal static readonly XMLTag ATTR_RCV_DAMAGES = XMLTagStrings.GetTag( "iccAdjRCVDamages" );
        internal static readonly XMLTag ATTR_TOLD_BY_OFFICIAL = XMLTagStrings.GetTag( "iccAdjToldByOfficial" );
        internal static readonly XMLTag ATTR_VAL_BASIS = XMLTagStrings.GetTag( "iccAdjValBasis" );
        internal static readonly XMLTag ATTR_VAL_OF_STRUCT_PRIOR = XMLTagStrings.GetTag( "iccAdjValOfStructPrior" );

        /// <summary>
        /// Passes TAG_NAME to the base as the element name.
        /// </summary>
        public ICCAdjusterReportDoc()
            : base( TAG_NAME )
        {}

        /// <summary>
        /// Hands the peer report to the base constructor; no attributes are touched here.
        /// </summary>
        public ICCAdjusterReportDoc( ICCAdjusterReportDoc peer )
            : base( peer )
        {}

        /// <summary>
        /// Supplies the parent document together with TAG_NAME, so a report created under a parent
        /// gets the same element name as one built alone.
        /// </summary>
        public ICCAdjusterReportDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {}

        /// <summary>
        /// Returns the same TAG_NAME the constructors use, keeping the element name fixed for every
        /// instance.
        /// </summary>
        protected override XMLTag EleTag
        {
            get{ return TAG_NAME; }
        }

        /// <summary>
        /// The double properties are plain stored amounts. Values such as ACVDamages and RCVDamages
        /// are kept independently, and none is derived from another.
        /// </summary>
        public double ACVDamages
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDouble( ATTR_ACV_DAMAGES ));}
            set{ Write( ATTR_ACV_DAMAGES,value );}
        }

        /// <summary>
        /// AmountPaidUnderICC is stored as entered; this class does not check it against
        /// FullCostNotLimited or any other amount.
        /// </summary>
        public double AmountPaidUnderICC
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDouble( ATTR_AMOUNT_PAID_UNDER_ICC ));}
            set{ Write( ATTR_AMOUNT_PAID_UNDER_ICC,value );}
        }

        public double BldgPayment
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDouble( ATTR_BLDG_PAYMENT ));}
            set{ Write( ATTR_BLDG_PAYMENT,value );}
        }

        /// <summary>
        /// String properties return whatever ReadString yields for the attribute and store the
        /// given value unchanged, with no trimming or checks in this class.
        /// </summary>
        public string CommunityName
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_COMMUNITY_NAME ));}
            set{ Write( ATTR_COMMUNITY_NAME,value );}
        }

        /// <summary>
        /// CurrentValByOfficial, ValOfStructPrior and the valuation dates are separate attributes;
        /// the class does not link a value to its date.
        /// </summary>
        public double CurrentValByOfficial
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDouble( ATTR_CURRENT_VAL_BY_OFFICIAL ));}
            set{ Write( ATTR_CURRENT_VAL_BY_OFFICIAL,value );}
        }

        /// <summary>
        /// Dates use ReadDate and Write with an XWDateTime; the interface view of this property
        /// converts to System.DateTime and back.
        /// </summary>
        public XWDateTime DateOfVal
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDate( ATTR_DATE_OF_VAL ));}
            set{ Write( ATTR_DATE_OF_VAL,value );}
        }
        public XWDateTime DateOfDeclaration
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDate( ATTR_DATE_OF_DECLARATION ));}
            set{ Write( ATTR_DATE_OF_DECLARATION,value );}
        }

        /// <summary>
        /// DatePriorClaim and DatePriorValuation are independent attributes; setting one leaves the
        /// other unchanged.
        /// </summary>
        public XWDateTime DatePriorClaim
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDate( ATTR_DATE_PRIOR_CLAIM ));}
            set{ Write( ATTR_DATE_PRIOR_CLAIM,value );}
        }

        public XWDateTime DatePriorValuation
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDate( ATTR_DATE_PRIOR_VAL ));}
            set{ Write( ATTR_DATE_PRIOR_VAL,value );}
        }

        /// <summary>
        /// Backed by ATTR_FOOD_ZONE, whose saved attribute name is iccAdjFloodZone.
        /// </summary>
        public string FloodZone
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_FOOD_ZONE ));}
            set{ Write( ATTR_FOOD_ZONE,value );}
        }

        /// <summary>
        /// FullCostNotLimited is just another stored double; no limit is applied to it here.
        /// </summary>
        public double FullCostNotLimited
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDouble( ATTR_FULL_COST_NOT_LIMITED ));}
            set{ Write( ATTR_FULL_COST_NOT_LIMITED,value );}
        }

        public string Insurer
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_INSURER ));}
            set{ Write( ATTR_INSURER,value );}
        }

        public string LocalOfficial
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_LOCAL_OFFICIAL ));}
            set{ Write( ATTR_LOCAL_OFFICIAL,value );}
        }

        public string LocalOfficialPhone
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_LOCAL_OFFICIAL_PHONE ));}
            set{ Write( ATTR_LOCAL_OFFICIAL_PHONE,value );}
        }

        /// <summary>
        /// The six Mit flags are separate bools, so any combination, including all or none, can be
        /// saved; the class does not make them mutually exclusive.
        /// </summary>
        public bool MitDemoElevFP
        {
            // The schema declares these as type_xbool, while the property exposes a plain bool
            // read through ReadBool.
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadBool( ATTR_MIT_DEMO_ELEV_FP ));}
            set{ Write( ATTR_MIT_DEMO_ELEV_FP,value );}
        }
        public bool MitDemolition
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadBool( ATTR_MIT_DEMOLITION ));}
            set{ Write( ATTR_MIT_DEMOLITION,value );}
        }
        public bool MitElevation
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadBool( ATTR_MIT_ELEVATION ));}
            set{ Write( ATTR_MIT_ELEVATION,value );}
        }
        public bool MitFloodProofing
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadBool( ATTR_MIT_FLOODPROOFING ));}
            set{ Write( ATTR_MIT_FLOODPROOFING,value );}
        }
        public bool MitRelocElevFP
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadBool( ATTR_MIT_RELOC_ELEV_FP ));}
            set{ Write( ATTR_MIT_RELOC_ELEV_FP,value );}
        }
        public bool MitRelocation
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadBool( ATTR_MIT_RELOCATION ));}
            set{ Write( ATTR_MIT_RELOCATION,value );}
        }

        /// <summary>
        /// NFIPACCRequirement and ToldByOfficial are also plain stored flags with no link to the
        /// Mit answers.
        /// </summary>
        public bool NFIPACCRequirement
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadBool( ATTR_NFIPACC_REQUIREMENT ));}
            set{ Write( ATTR_NFIPACC_REQUIREMENT,value );}
        }

        /// <summary>
        /// NewAddr and NewFloodRiskZone are free strings, independent of the current FloodZone.
        /// </summary>
        public string NewAddr
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_NEW_ADDR ));}
            set{ Write( ATTR_NEW_ADDR,value );}
        }

        public string NewFloodRiskZone
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_NEW_FLOOD_RISK_ZONE ));}
            set{ Write( ATTR_NEW_FLOOD_RISK_ZONE,value );}
        }

        public string OccupancyType
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_OCCUPANCY_TYPE ));}
            set{ Write( ATTR_OCCUPANCY_TYPE,value );}
        }

        /// <summary>
        /// Held as a string, not a number, so no numeric parsing happens in this class.
        /// </summary>
        public string PolicyNumber
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_POLICY_NUMBER ));}
            set{ Write( ATTR_POLICY_NUMBER,value );}
        }

        /// <summary>
        /// PriorValBasis and ValBasis are separate strings; neither is checked against the other.
        /// </summary>
        public string PriorValBasis
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_PRIOR_VAL_BASIS ));}
            set{ Write( ATTR_PRIOR_VAL_BASIS,value );}
        }

        /// <summary>
        /// Stored as an int attribute, so the XML holds the enum's numeric value rather than its
        /// name.
        /// </summary>
        public ICCAdjusterProvisionEnum Provision
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview=true )]
            get 
            {                 
                // Casting an int to an enum does not validate it, so a stored number outside the
                // defined members still comes back as that raw value; for example, 99 returns
                // (ICCAdjusterProvisionEnum)99.
                int result = ReadInt( ATTR_ICC_PROVISION );                
                return (ICCAdjusterProvisionEnum)result;
            }
            // Writing the int cast stores the numeric form that the getter's ReadInt expects.
            set{ Write( ATTR_ICC_PROVISION, (int)value );}
        }

        public double RCVDamages
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDouble( ATTR_RCV_DAMAGES ));}
            set{ Write( ATTR_RCV_DAMAGES,value );}
        }
        public bool ToldByOfficial
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadBool( ATTR_TOLD_BY_OFFICIAL ));}
            set{ Write( ATTR_TOLD_BY_OFFICIAL,value );}
        }

        public string ValBasis
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_VAL_BASIS ));}
            set{ Write( ATTR_VAL_BASIS,value );}
        }

        /// <summary>
        /// ValOfStructPrior is the last stored amount; as with the others, setting it changes only
        /// its own attribute.
        /// </summary>
        public double ValOfStructPrior
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDouble( ATTR_VAL_OF_STRUCT_PRIOR ));}
            set{ Write( ATTR_VAL_OF_STRUCT_PRIOR,value );}
        }
    }
}
