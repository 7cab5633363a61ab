/*
 * Models an ENCLOSURE element carrying a single required name attribute, read and written through
 * Name.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class EnclosureDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.IEnclosureDoc
	{		
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ENCLOSURE" );
		internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag( "name" );

		public EnclosureDoc() : base ( TAG_NAME ) {}
		public EnclosureDoc(EnclosureDoc peer) : base(peer) {}

		/// <summary>
		/// Returns TAG_NAME, the same tag the parameterless constructor passes to the base, so the
		/// element name stays consistent.
		/// </summary>
		protected override XMLTag EleTag
		{
			get{ return TAG_NAME; }
		}

		public string Name
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
			get{ return( ReadString( ATTR_NAME ));}
			set{ Write( ATTR_NAME,value );}
		}
	}
}
