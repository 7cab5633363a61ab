namespace Ixrerio.Data.ProjDoc {
	using System ;
	using Core.Sys ;

	/// <summary>
	/// One coverage print filter entry with name, base type and additional type.
	/// </summary>
	[ClassCertified (NoMonetaryCalculations=true)]
	public partial class CoveragePrintFilter : XactDocContained {
		// Public Methods

		public						CoveragePrintFilter ()
			: base(TAG_NAME)
		{
		}

		public						CoveragePrintFilter (CoveragePrintFilter peer)
			: base(peer)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME ; }
		}

		/// <summary>
		/// The name of the coverage
		/// </summary>
		public string CovName
		{
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return ReadString(ATTR_COVERAGE_NAME) ; }
			set	{ Write(ATTR_COVERAGE_NAME, value) ; }
		}

		/// <summary>
		/// The coverage type
		/// </summary>
		public CovBaseType CovType
		{
			// The int is cast without range checking, so an unknown stored value gives an
			// undefined enum value.
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return (CovBaseType)ReadInt(ATTR_COVERAGE_TYPE) ; }
			set	{ Write(ATTR_COVERAGE_TYPE, (int)value) ; }
		}

		/// <summary>
		/// The additional coverage type
		/// </summary>
		public AdditionalCovType AdditionalCoverageType
		{
			// Same unchecked cast; all three keys must match for the Find and Remove methods to
			// hit.
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return (AdditionalCovType)ReadInt(ATTR_ADDL_COV_TYPE) ; }
			set	{ Write(ATTR_ADDL_COV_TYPE, (int)value) ; }
		}

		// Private Data

		/// <summary>
		/// Tag for this object 
		/// </summary>
		private static readonly XMLTag	TAG_NAME					= XMLTagStrings.GetTag("COVERAGEPRINTFILTER") ;

		/// <summary>
		/// Attribute for the coverage name
		/// </summary>
		private static readonly XMLTag	ATTR_COVERAGE_NAME			= XMLTagStrings.GetTag("covName") ;

		/// <summary>
		/// Attribute for the coverage type
		/// </summary>
		private static readonly XMLTag	ATTR_COVERAGE_TYPE			= XMLTagStrings.GetTag("covType") ;

		/// <summary>
		/// Attribute for the additonal coverage type
		/// </summary>
		private static readonly XMLTag	ATTR_ADDL_COV_TYPE			= XMLTagStrings.GetTag("addlCovType") ;
	}
}
