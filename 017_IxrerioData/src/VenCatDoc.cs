/*
 * Represents one category line as a "Category" XML element holding a code, a description and a
 * total in attributes. The total is read and written as a localized double, and the category
 * summary container appends these elements as children.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class VenCatDoc : XactDoc
	{
		#region Constructors
		public VenCatDoc()
			: base( TAG_NAME )
		{
		}

		public VenCatDoc( VenCatDoc peer )
			: base( peer )
		{
		}

		public VenCatDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		#region Public properties
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public string Code
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Documentation = "The code of the category.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_CODE ); }
			set { Write( ATTR_CODE, value ); }
		}

		/// <summary>
		/// Backed by the attribute "description", whereas the service charge class stores its
		/// description under "desc".
		/// </summary>
		public string Desc
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Documentation = "A description of the category.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_DESC ); }
			set { Write( ATTR_DESC, value ); }
		}

		/// <summary>
		/// Uses the same localized double read and WriteLocalizedEmptyIsSig write as the service
		/// charge amounts. The schema declares it as two fraction digits, non-negative and at most
		/// 999999999.99.
		/// </summary>
		public double Total
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, FractionDigits = 2,
				MaxInclusive = 999999999.99, AllowNeg = false, Documentation = "The total for the category.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDoubleLocalized( ATTR_TOTAL ); }
			set { WriteLocalizedEmptyIsSig( ATTR_TOTAL, value ); }
		}

		/// <summary>
		/// Element name "Category"; this tag and the attribute tags below are resolved once, when
		/// the class is first used.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "Category" );
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag( "code" );
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "description" );
		private static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag( "total" );
		#endregion
	}
}
