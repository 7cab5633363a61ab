/*
 * Represents one base service charge as a "BSCItem" XML element whose trade, description, amount
 * and labor hours live in attributes. The string properties use plain reads and writes, while the
 * two numeric ones go through the localized double read and WriteLocalizedEmptyIsSig write of the
 * XactDoc base. The BaseServiceCharges container appends these items as its children.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class VenBscDoc : XactDoc
	{
		#region Constructors
		public VenBscDoc()
			: base( TAG_NAME )
		{
		}

		public VenBscDoc( VenBscDoc peer )
			: base( peer )
		{
		}

		public VenBscDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion

		#region Public properties
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public string Trade
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Documentation = "The trade of the base service charge.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_TRADE ); }
			set { Write( ATTR_TRADE, value ); }
		}

		public string Desc
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Documentation = "A description of the base service charge.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_DESC ); }
			set { Write( ATTR_DESC, value ); }
		}

		/// <summary>
		/// Read with ReadDoubleLocalized and written with WriteLocalizedEmptyIsSig, a different
		/// writer than the plain Write used for Trade and Desc. The getter's schema metadata
		/// declares two fraction digits, no negatives and a maximum of 999999999.99.
		/// </summary>
		public double Amount
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, FractionDigits = 2,
				MaxInclusive = 999999999.99, AllowNeg = false, Documentation = "The amount of the base service charge.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDoubleLocalized( ATTR_AMOUNT ); }
			set { WriteLocalizedEmptyIsSig( ATTR_AMOUNT, value ); }
		}

		/// <summary>
		/// Stored under the attribute "laborHours", with the same localized read and write pair and
		/// the same schema limits as Amount.
		/// </summary>
		public double LabHours
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, FractionDigits = 2,
				MaxInclusive = 999999999.99, AllowNeg = false, Documentation = "The labor hours of the base service charge.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDoubleLocalized( ATTR_LAB_HOURS ); }
			set { WriteLocalizedEmptyIsSig( ATTR_LAB_HOURS, value ); }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "BSCItem" );
		private static readonly XMLTag ATTR_TRADE = XMLTagStrings.GetTag( "trade" );
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );
		private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag( "amount" );
		private static readonly XMLTag ATTR_LAB_HOURS = XMLTagStrings.GetTag( "laborHours" );
		#endregion
	}
}
