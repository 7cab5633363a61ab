/*
 * Describes one sublimit as a single SUBLIMIT_INFO element: its name, its single-item and
 * aggregate limits, and the ACV, replacement-cost and overage amounts attributed to it. Each
 * property reads or writes one attribute through the base helpers, and nothing is calculated here.
 * There is no constructor taking a parent; entries are held by the RDSublimitRecapDoc container,
 * which is declared over this type.
 */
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
	/// Derives from XactDocContained, which lets it serve as the element type of
	/// RDSublimitRecapDoc's generic container.
	/// </summary>
	public class RDSublimitInfoDoc: XactDocContained
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public RDSublimitInfoDoc() : base( TAG_NAME ) { }

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		/// <param name="peer">Original</param>
		public RDSublimitInfoDoc( RDSublimitInfoDoc peer ) : base( peer ) { }
		#endregion

		#region Methods

		#endregion

		#region Properties

		public string Description
		{
			// The schema allows up to 100 characters, more than the 73 allowed for a sales-tax
			// description.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 100,
				Documentation = "Sublimit name/description.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadString( ATTR_DESC ); }

			set { Write( ATTR_DESC, value ); }
		}

		public double SingleItemLimit
		{
			// Limits are capped at 9.99999999E6, just under ten million with two decimals. That
			// ceiling is lower than the 9.9999999999E8 used for the ACV, RC and Overage amounts.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 9.99999999E6,
				FractionDigits = 2, Documentation = "The sublimit single item limit.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_SINGLE_ITEM_LIMIT ); }

			set { Write( ATTR_SINGLE_ITEM_LIMIT, value ); }
		}

		public double AggregateLimit
		{
			// Uses the same range and precision as SingleItemLimit.
			[SchemaMethod( SchemaType = SchemaType.Attribute,TypeOfData = TypeOfData.type_double, MaxInclusive = 9.99999999E6,
				FractionDigits = 2, Documentation = "The sublimit aggregate limit.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_AGGREGATE_LIMIT ); }

			set { Write( ATTR_AGGREGATE_LIMIT, value ); }
		}

		public double ACV
		{
			// None of the amounts or limits here set AllowNeg, unlike several totals in
			// RDSummaryTotalsDoc.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, FractionDigits = 2, Documentation = "The ACV amount in the estimate that is attributed to this sublimit.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_ACV ); }

			set { Write( ATTR_ACV, value ); }
		}

		public double RC
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, FractionDigits = 2, Documentation = "The replacement cost amount in the estimate that is attributed to this sublimit.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_RC ); }

			set { Write( ATTR_RC, value ); }
		}

		public double Overage
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, FractionDigits = 2, Documentation = "The overage amount attributed to this sublimit.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_OVERAGE ); }

			set { Write( ATTR_OVERAGE, value ); }
		}
		#endregion
		#region Variables
		#endregion

		#region Constants
		/// <summary>
		/// These tag names are private, so other code reaches these attributes only through the
		/// properties above.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SUBLIMIT_INFO" );
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );
		private static readonly XMLTag ATTR_SINGLE_ITEM_LIMIT = XMLTagStrings.GetTag( "singleItemLimit" );
		private static readonly XMLTag ATTR_AGGREGATE_LIMIT = XMLTagStrings.GetTag( "aggLimit" );
		private static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag( "acv" );
		private static readonly XMLTag ATTR_RC = XMLTagStrings.GetTag( "rc" );
		private static readonly XMLTag ATTR_OVERAGE = XMLTagStrings.GetTag( "overage" );
		#endregion
	}
}
