namespace Ixrerio.Data.ProjDoc {
	using Core.Data ;
	using Core.Sys ;

	/// <summary>
	/// Tag print filter settings: a select flag, tag filters and a sort tag, all stored as
	/// attributes.
	/// </summary>
	[ClassCertified (NoMonetaryCalculations=true)]
	public class PrintFilterSettings: XactDoc {
		public PrintFilterSettings ()
			: base(TAG_NAME)
		{
		}

		public PrintFilterSettings (PrintFilterSettings peer)
			: base(peer)
		{
		}

		public PrintFilterSettings (XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME ; }
		}

		/// <summary>
		/// Whether or not any filters have been selected
		/// </summary>
		public bool	FilterSelected
		{
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return ReadBool(ATTR_FILTER_SELECT) ; }
			set	{ Write(ATTR_FILTER_SELECT, value) ; }
		}

		/// <summary>
		/// Storage for the tag filters selected
		/// </summary>
		public TagFilterCollection TagFilters
		{
			// The collection is serialized into one string attribute and parsed again on every
			// read.
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get
			{
				// A new collection is built each get, so changing the returned object has no
				// effect until it is assigned back.
				string tagCollectionStr	= ReadString(ATTR_FILTER_COLLECTION) ;
				TagFilterCollection tagFilterCollection = new TagFilterCollection(tagCollectionStr) ;
				return tagFilterCollection ;
			}
			// Stored through ToString, so value must not be null and its string form must be what
			// the constructor parses.
			set	{ Write(ATTR_FILTER_COLLECTION, value.ToString()) ; }
		}

		/// <summary>
		/// Storage for the tag to sort by
		/// </summary>
		public string SortByTagName
		{
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return ReadString(ATTR_SORT_BY_TAG_NAME) ; }
			set	{ Write(ATTR_SORT_BY_TAG_NAME, value) ; }
		}

		/// <summary>
		/// Tag name for this document
		/// </summary>
		private static readonly XMLTag	TAG_NAME				= XMLTagStrings.GetTag("FILTERS") ;

		/// <summary>
		/// Attribute to track whether or not filters have been selected
		/// </summary>
		private static readonly XMLTag	ATTR_FILTER_SELECT		= XMLTagStrings.GetTag("filterSelect") ;

		/// <summary>
		/// Attribute to store the tag filters selected
		/// </summary>
		private static readonly XMLTag	ATTR_FILTER_COLLECTION	= XMLTagStrings.GetTag("filterCollection") ;

		/// <summary>
		/// Attribute to store the tag to sort by
		/// </summary>
		private static readonly XMLTag	ATTR_SORT_BY_TAG_NAME   = XMLTagStrings.GetTag("sortByTagName");
    }
}
