namespace Ixrerio.Data.ProjDoc {
	using Core.Sys ;

	/// <summary>
	/// Activity print filter: a select flag plus selected activity keys kept as one comma-delimited
	/// attribute.
	/// </summary>
	public class PrintActivitySettings : XactDoc {
		public PrintActivitySettings ()
			: base(TAG_NAME)
		{
		}

		public PrintActivitySettings (PrintActivitySettings peer)
			: base(peer)
		{
		}

		public PrintActivitySettings (XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME ; }
		}

		/// <summary>
		/// Whether or not any activities have been selected
		/// </summary>
		public bool Select
		{
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return ReadBool(ATTR_SELECT) ; }
			set	{ Write(ATTR_SELECT, value) ; }
		}

		/// <summary>
		/// Returns the activities keylist that contains a some activity's keys
		/// </summary>
		[NotNull]
		public KeyList	GetSelectedActivities ()
		{
			KeyList activitiesSelected = new KeyList();
			activitiesSelected.FillFromCommaDelimitedList(ReadString(ATTR_ACTIVITIES_SELECTED));
			return activitiesSelected ;
		}

		/// <summary>
		/// Put all the passed in activities into this document
		/// </summary>
		public void PutSelectedActivities (KeyList selectedActivities)
		{
			Write(ATTR_ACTIVITIES_SELECTED, selectedActivities.GetCommaDelimitedList()) ;
		}

		/// <summary>
		/// Tag Name for this document
		/// </summary>
		private static readonly XMLTag	TAG_NAME				= XMLTagStrings.GetTag("ACTIVITIES") ;

		/// <summary>
		/// Attribute for whether or not any activities have been selected
		/// </summary>
		private static readonly XMLTag	ATTR_SELECT				= XMLTagStrings.GetTag("select") ;

		/// <summary>
		/// Attribute for all the ids selected
		/// </summary>
		private static readonly XMLTag	ATTR_ACTIVITIES_SELECTED = XMLTagStrings.GetTag("actsSelected") ;
	}
}
