using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// The estimate-info element, holding the identifying facts of the estimate, all as required
	/// attributes.
	/// </summary>
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class RDEstimateInfoDoc : Core.Sys.XactDoc
	{
		#region declarations
		// static
		private static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "ESTIMATE_INFO" ),
			ATTR_EST_NAME = Core.Sys.XMLTagStrings.GetTag( "estimateName" ),
			ATTR_INS_NAME = Core.Sys.XMLTagStrings.GetTag( "insuredName" ),
			ATTR_PRICELIST = Core.Sys.XMLTagStrings.GetTag( "priceList" ),
			ATTR_LABOR_EFF = Core.Sys.XMLTagStrings.GetTag( "laborEff" ),
			ATTR_CLAIM_NUM = Core.Sys.XMLTagStrings.GetTag( "claimNumber" ),
			ATTR_TOL = Core.Sys.XMLTagStrings.GetTag( "typeOfLoss" ),
			ATTR_LABOR_COST_MODEL = Core.Sys.XMLTagStrings.GetTag( "laborCostModel" ),
			ATTR_WATER_LOSS_CATEGORY = Core.Sys.XMLTagStrings.GetTag( "waterLossCategory" ),
			ATTR_WATER_LOSS_CLASS = Core.Sys.XMLTagStrings.GetTag( "waterLossClass" );

		#endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDEstimateInfoDoc"/>.
		/// </summary>
		//Added once for each constructor
		public RDEstimateInfoDoc()
			: base( TAG_NAME )
		{
		}

        /// <summary>
        /// Copy constructor; the base copies the element state.
        /// </summary>
        public RDEstimateInfoDoc( RDEstimateInfoDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Construct a <see cref="RDEstimateInfoDoc"/> that is
		/// contained within the <paramref name="parent"/>.
		/// </summary>
		/// <param name="parent">The parent to contain this
		/// instance.</param>
        public RDEstimateInfoDoc( Core.Sys.XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		
		#endregion constructors

        #region properties
		
        /// <summary>
		/// Gets and sets the name of the estimate.
		/// </summary>
		public string EstimateName
		{
			// The pattern forbids lowercase letters and whitespace, so a name like "abc 1" fails
			// validation and "ABC-1" passes; at most 20 characters.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
							RequiresReview = true, Pattern = @"[^a-z\s]*", /*i.e. Exactly how the Claim Number should look.*/
							MaxLength = 20, Documentation = "Estimate Name.  This is the main identifier for the estimate." )]
			get { return ReadString( ATTR_EST_NAME ); }
			set { Write( ATTR_EST_NAME, value ); }
		}

		/// <summary>
		/// Gets and sets Insured's name.
		/// </summary>
		public string InsuredName
		{
			// Required attribute of up to 160 characters, with no pattern restriction.
			[SchemaMethod(TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true,
				SchemaType = SchemaType.Attribute, Documentation = "Insured Name.", MaxLength = 160)]
			get { return ReadString( ATTR_INS_NAME ); }
			set { Write( ATTR_INS_NAME, value ); }
		}

		/// <summary>
		/// Gets and sets the pricelist used for the estimate.
		/// </summary>
		public string PriceList
		{
			// Same character rule as the estimate name: no lowercase letters or whitespace, at
			// most 20 characters.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
							RequiresReview = true, Pattern = @"[^a-z\s]*", /*i.e. Only specific characters are allowed*/
							MaxLength = 20, Documentation = "Price List.  The price list that is used for the estimate." )]
			get { return ReadString( ATTR_PRICELIST ); }
			set { Write( ATTR_PRICELIST, value ); }
		}
		
		/// <summary>
		/// Gets and sets the Labor Efficiency.
		/// </summary>
		public string LaborEfficiency
		{
			// Free text of up to 100 characters, stored as a string rather than a number.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				RequiresReview=true, MaxLength = 100, Documentation = "Labor Efficiency Text.")]
			get { return ReadString( ATTR_LABOR_EFF ); }
			set { Write( ATTR_LABOR_EFF, value ); }
		}

		/// <summary>
		/// Gets and sets the Claim Number.
		/// </summary>
		public string ClaimNumber
		{
			// At most 13 characters, with no pattern applied.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
	            MaxLength = 13, Documentation = "Claim Number", RequiresReview=true)]
			get { return ReadString( ATTR_CLAIM_NUM ); }
			set { Write( ATTR_CLAIM_NUM, value ); }
		}
		
		/// <summary>
		/// Gets and sets the type of loss as a description (i.e. Fire, Flood, etc.)
		/// </summary>
        public string TypeOfLossDesc
		{
			// A descriptive string of up to 35 characters, not an enumeration.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				MaxLength = 35, Documentation = "Type of Loss.", RequiresReview=true)]
			get { return ReadString( ATTR_TOL ); }
			set { Write( ATTR_TOL, value ); }
		}

		/// <summary>
		/// Gets and sets the labor cost model to use for estimate cost calculations and printing.
		/// </summary>
		public LCMChoice LaborCostModel
		{
			// Stored as the integer value of the enum, and the getter casts it straight back, so
			// an unknown stored integer still yields an LCMChoice value.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview=true,
				Documentation="ADDED:7-5-12 rev#105905 jqd 8011 Added new property LaborCostModel to EstimateInfoDoc.")]
			get { return (LCMChoice)ReadInt( ATTR_LABOR_COST_MODEL ); }
			// WriteEmptyIsSig is used here, unlike the water-loss setters, so the empty or default
			// value is written out rather than dropped.
			set { WriteEmptyIsSig( ATTR_LABOR_COST_MODEL, (int)value ); }
		}

		/// <summary>
		/// Gets and sets the water loss category.
		/// </summary>
		public CovLossInfoDoc.WaterLossCategory WaterLossCatType
		{
			// Stored as the integer value of CovLossInfoDoc.WaterLossCategory and cast back on
			// read.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true,
				Documentation = "ADDED:8-13-12 rev#108037 #PROJTASK:  9185 Add waterLossCategory and waterLossClass to BaseRoughDraftDoc.cs, and hook up in the sf and generic rd reports.")]
			get { return (CovLossInfoDoc.WaterLossCategory)ReadInt( ATTR_WATER_LOSS_CATEGORY ); }
			set { Write( ATTR_WATER_LOSS_CATEGORY, (int)value ); }
		}

		/// <summary>
		/// Gets and sets the water loss class.
		/// </summary>
		public CovLossInfoDoc.WaterLossClass WaterLossClassType
		{
			// Stored as the integer value of CovLossInfoDoc.WaterLossClass and cast back on read.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true,
				Documentation = "ADDED:8-13-12 rev#108037 #PROJTASK:  9185 Add waterLossCategory and waterLossClass to BaseRoughDraftDoc.cs, and hook up in the sf and generic rd reports.")]
			get { return (CovLossInfoDoc.WaterLossClass)ReadInt( ATTR_WATER_LOSS_CLASS ); }
			set { Write( ATTR_WATER_LOSS_CLASS, (int)value ); }
		}


		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion properties

        #region methods
		//Added once for each constructor
		/// <summary>
		/// Assign values from the <paramref name="peer"/> to this instance.
		/// </summary>
		/// <param name="peer">An instance of the class that will have its values assigned to this instance.</param>
		public void Assign( RDEstimateInfoDoc peer )
		{
			// The base assignment copies all the attributes; there are no cached children to
			// reset.
			base.Assign( peer );
		}
		#endregion methods
	}
}
