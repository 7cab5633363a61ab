namespace Ixrerio.Data.ProjDoc {
	using Core.Sys ;
	using System;

	/// <summary>
	/// Category print filter: a select flag plus the selected keys stored as one comma-delimited
	/// attribute.
	/// </summary>
	[ClassCertified (NoMonetaryCalculations=true)]
	public class PrintCategoriesSetting : XactDoc {
		public PrintCategoriesSetting ()
			: base(TAG_NAME)
		{
		}

		public PrintCategoriesSetting (PrintCategoriesSetting peer)
			: base(peer)
		{
		}

		public PrintCategoriesSetting (XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME ; }
		}

		/// <summary>
		/// Whether or not any categories have been selected
		/// </summary>
		public bool CategorySelect
		{
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return ReadBool(ATTR_CAT_SELECT) ; }
			set	{ Write(ATTR_CAT_SELECT, value) ; }
		}

		/// <summary>
		/// Returns the category keylist that contains a some category's keys
		/// </summary>
		public KeyList	GetCategoriesSelected ()
		{
			KeyList categoriesSelected = new KeyList();
			categoriesSelected.FillFromCommaDelimitedList(ReadString(ATTR_CATS_SELECTED));
			return categoriesSelected ;
		}

		/// <summary>
		/// Put all the passed in categories into the document
		/// </summary>
		public void PutCategoriesSelected (KeyList categoriesSelected)
		{
			Write(ATTR_CATS_SELECTED, categoriesSelected.GetCommaDelimitedList()) ;
		}

		/// <summary>
		/// The tag name for this doc
		/// </summary>
		private static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("CATEGORIES") ;

		/// <summary>
		/// Attribute for the CategoriesSelect value
		/// </summary>
		private static readonly XMLTag	ATTR_CAT_SELECT = XMLTagStrings.GetTag("catSelect") ;

		/// <summary>
		/// Attribute for the Categories selected value
		/// </summary>
		private static readonly XMLTag	ATTR_CATS_SELECTED = XMLTagStrings.GetTag("catsSelected") ;
	}
}
