namespace Ixrerio.Data.ProjDoc {
	using Core.Sys ;
	using Ixrerio.Data.PLDoc ;

	/// <summary>
	/// Stores whether coverage has been selected, and the coverages that
	/// have been selected
	/// </summary>
	[ClassCertified (NoMonetaryCalculations=true)]
	public class CoverageTypeSetting : XactDoc {
		// Public Methods

		public 				CoverageTypeSetting ()
			: base (TAG_NAME)
		{
		}

		public				CoverageTypeSetting (CoverageTypeSetting peer)
			: base (peer)
		{
		}

		public				CoverageTypeSetting (XactDoc parent)
			: base (parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Drops the cached filter list so it is rebuilt against the new XML.
		/// </summary>
		protected override void DestroySubElements ()
		{
			_covPrintFilters = null ;
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME ; }
		}

		/// <summary>
		/// Whether or not any coverages have been selected
		/// </summary>
		public bool CoverageSelect
		{
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return ReadBool(ATTR_COV_SELECT) ; }
			set	{ Write(ATTR_COV_SELECT, value) ; }
		}

		/// <summary>
		/// Collection of CoverageCoveragePrintFilters
		/// </summary>
		[NotNull]
		public CoveragePrintFilters	CoveragePrintFilters
		{
			// Created lazily under this element on first read, so the getter never returns null.
			[SchemaMethod (SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get 
			{
				if (_covPrintFilters == null)
				{
					_covPrintFilters = new CoveragePrintFilters((XactDoc)this);
				}
				return _covPrintFilters ;
			}
			// Copies the content of value into the existing list rather than replacing the object.
			set	{ CoveragePrintFilters.Assign (value) ; }
		}
		
		/// <summary>
		/// The tag name for this object
		/// </summary>
		private static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("COVERAGES") ;

		/// <summary>
		/// Attribute for the CoveragesSelect value
		/// </summary>
		private static readonly XMLTag	ATTR_COV_SELECT	= XMLTagStrings.GetTag("coverageSelect") ;

		/// <summary>
		/// list of coverages to filter for;  put in the CoveragePrintFilters subnode
		/// </summary>
		private CoveragePrintFilters	_covPrintFilters ;
	}
}
