/*
 * Stores one agreement record as a PCA element. The name, state and country are attributes, and
 * the agreement text is element text read and written through the editor-text helpers. Each
 * property goes straight to its tag through the XactDoc base, with nothing cached in the object.
 */
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
	/// <summary>
	/// PCADoc is the main node under which all Prior Carrier Agreement information
	/// is stored.
	/// </summary>
	[ Core.Sys.ClassCertified( NoMonetaryCalculations=true ) ]
	public class PCADoc : Core.Sys.XactDoc
	{
		//
		// Element
		//
		internal static readonly XMLTag						TAG_NAME			= XMLTagStrings.GetTag( "PCA" );
		
		//
		// Attributes
		//
		internal static readonly XMLTag						ATTR_NAME			= XMLTagStrings.GetTag( "name" );
		/// <summary>
		/// Internal rather than private, so other classes in this assembly can address the same
		/// attributes.
		/// </summary>
		internal static readonly XMLTag						ATTR_AGREEMENT		= XMLTagStrings.GetTag( "AGREEMENT" );
		internal static readonly XMLTag						ATTR_STATE			= XMLTagStrings.GetTag( "state" );
		internal static readonly XMLTag						ATTR_COUNTRY		= XMLTagStrings.GetTag( "country" );

		/// <summary>
		/// Nothing in this class applies the limit; the Name setter writes a value of any length.
		/// </summary>
		public const int	MaxNameLength = 9;

		//
		// Construction
		//
		public PCADoc() : base( TAG_NAME )
		{
		}
		public PCADoc( PCADoc peer ) : base( peer )
		{
		}
		public PCADoc( Core.Sys.XactDoc parent ) : base( parent, TAG_NAME )
		{
		}
		public void Assign( PCADoc peer )
		{
			base.Assign( peer );
		}
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
		//<name>
		public string Name
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true )]
			get { return ReadString( ATTR_NAME ); }
			set { Write( ATTR_NAME, value ); }
		}

		//<AGREEMENT>
		public string Agreement
		{
			[SchemaMethod( SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Recurrance=Recurrance.ZeroToMany, RequiresReview=true )]
			get	{ return ReadEditorText( ATTR_AGREEMENT ); }
			set	{ WriteEditorText( ATTR_AGREEMENT, value ); }
		}

		//<state>
		public string State
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true )]
			get	{ return ReadString( ATTR_STATE ); }
			set	{ Write( ATTR_STATE, value ); }
		}		
		//<country>
		public CountryType Country
		{
			// Read through ReadCountry as a CountryType value, and the enum is written back
			// through Write.
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration, Use=SchemaUsage.required, RequiresReview=true )]
			get	{ return ReadCountry( ATTR_COUNTRY ); }
			set	{ Write( ATTR_COUNTRY, value ); }
		}		

	}
}
