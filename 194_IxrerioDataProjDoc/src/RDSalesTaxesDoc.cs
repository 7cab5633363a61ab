/*
 * Models a sales-tax list element and the individual sales-tax elements it holds, each storing its
 * figures as attributes through the base document's Read and Write helpers. The list class keeps
 * the tag it was built with in _tag and reports it through EleTag, falling back to SALES_TAXES
 * when no tag is given. Add appends each tax as a child. A tax's overhead-and-profit ordering is
 * written as a text value looked up from TaxOPTypeStrs by enum value, so that array and
 * TaxOPTypeEnum must stay in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.SollaTro;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// List of sales taxes to be applied to line items.
	/// </summary>
	[SchemaElement( AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.RDSalesTaxDoc" )]
	[ClassCertified( NoMonetaryCalculations = true )]
	public class RDSalesTaxesDoc : XactDoc
	{
		public RDSalesTaxesDoc() : base( TAG_NAME ) { _tag = TAG_NAME; }

		/// <summary>
		/// Constructor for direct from store construction.
		/// </summary>
		/// <param name="name">Tag name of element</param>
		public RDSalesTaxesDoc( XMLTag name ) : base( name )
		{
			_tag = name;
		}

		/// <summary>
		/// The copy constructor takes the peer's tag.
		/// </summary>
		public RDSalesTaxesDoc( RDSalesTaxesDoc peer ) : base( peer ) { _tag = peer._tag; }

		/// <summary>
		/// Attaches to a parent under the default SALES_TAXES tag; the lazy SalesTaxes getter in
		/// RDSummaryTotalsDoc uses this constructor.
		/// </summary>
		public RDSalesTaxesDoc( XactDoc parent ) : base( parent, TAG_NAME ) { _tag = TAG_NAME; }

		/// <summary>
		/// Lets a parent choose a different element name while keeping the same content.
		/// </summary>
		public RDSalesTaxesDoc( XactDoc parent, XMLTag tag ) : base( parent, tag )
		{
			_tag = tag;
		}

		/// <summary>
		/// Reports the tag given at construction; SALES_TAXES for the constructors that take none.
		/// </summary>
		protected override XMLTag EleTag { get { return _tag; } }

		/// <summary>
		/// Appends the tax as a child element; this method does no duplicate check of its own.
		/// </summary>
		public void Add( RDSalesTaxDoc doc )
		{
			AppendChild( doc );
		}

		/// <summary>
		/// Only the base Assign runs, and _tag is readonly, so the target keeps its own element
		/// name.
		/// </summary>
		public void Assign( RDSalesTaxesDoc peer ) { base.Assign( peer ); }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SALES_TAXES" );

		private readonly XMLTag _tag;
	}

	/// <summary>
	/// Represents a sales tax on an estimate.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class RDSalesTaxDoc : XactDoc
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public RDSalesTaxDoc() : base( TAG_NAME ) { }

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		/// <param name="peer">Original</param>
		public RDSalesTaxDoc( RDSalesTaxDoc peer ) : base( peer ) { }

		/// <summary>
		/// Constructor unattached to a parent.
		/// </summary>
		/// <param name="parent">Parent document.</param>
		public RDSalesTaxDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		/// <summary>
		/// These are the text values written for TaxOPType, indexed by the enum's integer value: 0
		/// gives "Neither", 1 gives "TaxonOP" and 2 gives "OPonTax". Reordering either this array
		/// or TaxOPTypeEnum changes what gets written.
		/// </summary>
		public static ReadOnlyList<string> TaxOPTypeStrs = new ReadOnlyList<string>( new[] { "Neither", "TaxonOP", "OPonTax" } );

		public string Description
		{
			// The schema caps the description at 73 characters.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 73,
				Documentation = "Description of this sales tax.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadString( ATTR_DESC ); }

			set { Write( ATTR_DESC, value ); }
		}

		public double Rate
		{
			// The schema allows up to three fractional digits, such as 8.375, with a maximum of
			// 999.999.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 999.999, FractionDigits = 3,
				Documentation = "Rate for the tax.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_RATE ); }

			set { Write( ATTR_RATE, value ); }
		}

		/// <summary>
		/// There is no setter, so this class never writes the base attribute; the getter returns
		/// whatever value the element already carries.
		/// </summary>
		public double Base
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 9.999999999E7,
				FractionDigits = 2, Documentation = "Base for the tax. As of version 27.5, this attribute is no longer written out. (Do not Remove until version 30.0)", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_BASE ); }
		}

		public double Amount
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 9.9999999999E8, FractionDigits = 2, AllowNeg = true,
				Documentation = "Amount for the tax.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_AMOUNT ); }
			set { Write( ATTR_AMOUNT, value ); }
		}

		/// <summary>
		/// Its schema text covers both recoverable and non-recoverable depreciation, while
		/// TaxOnRecoverableDepreciation holds only the recoverable part.
		/// </summary>
		public double TaxOnDepreciation
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 9.9999999999E8, FractionDigits = 2, Documentation = "Tax on depreciation (include recoverable and non-recoverable depreciation).", Use = SchemaUsage.optional,
				AllowNeg = true, RequiresReview = true )]
			get { return ReadDouble( ATTR_TAX_ON_DEPR ); }
			set { Write( ATTR_TAX_ON_DEPR, value ); }
		}

		public double TaxOnRecoverableDepreciation
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 9.9999999999E8, FractionDigits = 2, Documentation = "Tax on recoverable depreciation.", Use = SchemaUsage.optional,
				AllowNeg = true, RequiresReview = true )]
			get { return ReadDouble( ATTR_TAX_ON_REC_DEPR ); }
			set { Write( ATTR_TAX_ON_REC_DEPR, value ); }
		}

		/// <summary>
		/// The integer values double as indexes into TaxOPTypeStrs, so they must stay 0, 1 and 2,
		/// in step with that array.
		/// </summary>
		public enum TaxOPTypeEnum
		{
			Neither = 0,
			TaxOnOP = 1,
			OPOnTax = 2
		}

		public TaxOPTypeEnum TaxOPType
		{
			// The getter is private, so outside code can set this value but cannot read it back
			// through the property.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Documentation = "Indicates how this tax is applied to O and P.  Can be one of: \"Neither\", \"TaxonOP\", or \"OPonTax\".", RequiresReview = true, Default = "Neither" )]
			private get { return (TaxOPTypeEnum) ReadInt( ATTR_TAX_OP ); }
			// The setter writes the text, not the number. Setting OPOnTax looks up index 2 and
			// stores "OPonTax". A value outside 0 to 2 has no entry in the array.
			set { Write( ATTR_TAX_OP, TaxOPTypeStrs[ ( int ) value ] ); }
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SALES_TAX" );
		internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );
		internal static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag( "rate" );
		internal static readonly XMLTag ATTR_BASE = XMLTagStrings.GetTag( "base" );
		internal static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag( "amount" );
		internal static readonly XMLTag ATTR_TAX_ON_DEPR = XMLTagStrings.GetTag( "taxOnDepr" );
		internal static readonly XMLTag ATTR_TAX_ON_REC_DEPR = XMLTagStrings.GetTag( "taxOnRecDepr" );
		internal static readonly XMLTag ATTR_TAX_OP = XMLTagStrings.GetTag( "taxOP" );

	}
}
