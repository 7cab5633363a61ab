/*
 * Holds one element with three optional attributes, a sample type, an in-use flag and a reason,
 * read and written through the inherited XactDoc attribute helpers; LANNERATypes finds its
 * children by comparing this sample type.
 */
namespace Ixrerio.Data.ProjDoc {
	using Core.Sys ;

	[ClassCertified (NoMonetaryCalculations=true)]
	public partial class LANNERAType : XactDoc {
		public LANNERAType ()
			: base (TAG_NAME)
		{
		}

		public LANNERAType ([NotNull] LANNERAType peer)
			: base(peer)
		{
		}

		public LANNERAType ([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public LANNERAItemSampleType LanneraType
		{
			// The stored integer is cast straight to LANNERAItemSampleType without checking that
			// it names a member. The setter calls WriteEmptyIsSig, while the other two attributes
			// use plain Write.
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return (LANNERAItemSampleType)ReadInt(ATTR_LANNERA_TYPE) ; }
			set	{ WriteEmptyIsSig(ATTR_LANNERA_TYPE, (int)value) ; }
		}

		public bool UsingLANNERA
		{
			// Read as a boolean attribute; nothing in this class ties this flag to the other two
			// values.
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return ReadBool(ATTR_USING_LANNERA) ; }
			set	{ Write(ATTR_USING_LANNERA,value) ; }
		}

		public LANNERAReasonEnum LANNERAReason
		{
			// Same unchecked cast as LanneraType; a missing attribute reads as whatever ReadInt
			// returns by default.
			[SchemaMethod (SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.optional, RequiresReview=true)]
			get	{ return (LANNERAReasonEnum)ReadInt(ATTR_REASON) ; }
			set	{ Write(ATTR_REASON, ((int)value)) ; }
		}

		private static readonly XMLTag		TAG_NAME				= XMLTagStrings.GetTag("LANNERA_TYPE") ;

		private static readonly XMLTag		ATTR_LANNERA_TYPE			= XMLTagStrings.GetTag("lanneraType") ;
		private static readonly XMLTag		ATTR_USING_LANNERA			= XMLTagStrings.GetTag("usingLANNERA") ;
		private static readonly XMLTag		ATTR_REASON				= XMLTagStrings.GetTag("lanneraReason") ;
	}
}
