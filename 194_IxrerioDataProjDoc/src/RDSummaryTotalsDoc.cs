/*
 * Holds an estimate's summary totals as one TOTALS element: a set of monetary attributes plus four
 * child elements for sales taxes, overhead, profit and the sublimit recap. Values are only stored
 * and read; the class calculates none of them. Each child is created on first access and cached in
 * a field, so its getter never returns null. Each child setter copies the given document into that
 * cached child rather than replacing it. DestroySubElements clears the cache so that later access
 * builds fresh children.
 */
using System;
using Core.Data;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// NERoot of the summary info.  Alternate elements replace this with total at peril areas, but not total losses.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class RDSummaryTotalsDoc: XactDoc
	{
		#region Methods

		/// <summary>
		/// Constructor.
		/// </summary>
		public RDSummaryTotalsDoc() : base( TAG_NAME ) { }

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		/// <param name="peer">Original</param>
		public RDSummaryTotalsDoc( RDSummaryTotalsDoc peer ) : base( peer ) { }

		/// <summary>
		/// Constructor unattached to a parent.
		/// </summary>
		/// <param name="parent">Parent document.</param>
		public RDSummaryTotalsDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		/// <summary>
		/// Runs the base clean-up first, then drops the four cached children so that the next
		/// getter call re-creates each one against this element.
		/// </summary>
		protected override void DestroySubElements()
		{
			base.DestroySubElements();
			_salesTaxes = null;
			_overhead = null;
			_profit = null;
			_sublimitRecap = null;
		}

		#endregion

		#region Properties

		public RDSalesTaxesDoc SalesTaxes
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				// The first read builds the list under this element with the SALES_TAXES tag.
				// Later reads return the same object until DestroySubElements clears it.
				if( _salesTaxes == null )
					_salesTaxes = new RDSalesTaxesDoc( this );
				return _salesTaxes;
			}

			// The setter calls the getter, so assigning creates the child if needed and then
			// copies the value's content into it; the caller's object itself is not stored.
			set { SalesTaxes.Assign( value ); }
		}

		public double Subtotal
		{
			// This value is stored, not computed. Going by the schema text, with a line item total
			// of 1000 and one OPonTax-type tax of 50, the caller would store 1050. AllowNeg lets
			// the value go below zero.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation = "Subtotal of line item total plus the tax amount for all \"O and P on Tax\" type taxes.",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_SUBTOTAL ); }

			set { Write( ATTR_SUBTOTAL, value ); }
		}

		public RDAddonDoc Overhead
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				// Overhead and Profit share RDAddonDoc and differ only in the tag passed here,
				// OVERHEAD or PROFIT. That tag stays fixed for the life of the cached object.
				if( _overhead == null )
					_overhead = new RDAddonDoc( this, OH_TAG_NAME );
				return _overhead;
			}

			// After Assign, EleTag still reports OVERHEAD even if the value came from a PROFIT
			// element, because RDAddonDoc's tag is readonly.
			set { Overhead.Assign( value ); }
		}

		public RDAddonDoc Profit
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				if( _profit == null )
					_profit = new RDAddonDoc( this, PROFIT_TAG_NAME );
				return _profit;
			}

			set { Profit.Assign( value ); }
		}

		public RDSublimitRecapDoc SublimitRecap
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get 
			{
				// Follows the same lazy pattern; the recap receives its SUBLIMIT_RECAP tag from
				// its own constructor.
				if( _sublimitRecap == null )
					_sublimitRecap = new RDSublimitRecapDoc( this );
				return _sublimitRecap;
			}

			set { SublimitRecap.Assign( value ); }
		}

		public double LineItemTotal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation = "Line Item Total.",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_LI_TOTAL ); }

			set { Write( ATTR_LI_TOTAL, value ); }
		}

		public double RCV
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation = "Replacement Cost Value.",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_RCV ); }

			set { Write( ATTR_RCV, value ); }
		}

		/// <summary>
		/// This property, OPOnDepreciation, TaxOnOPOnDepr, ACVTotal and NetACVPayment carry no
		/// SchemaMethod attribute, unlike the other attribute properties in this class.
		/// </summary>
		public double Depreciation
		{
			get { return ReadDouble( ATTR_DEPR ); }
			set { Write( ATTR_DEPR, value ); }
		}

		public double OPOnDepreciation
		{
			get { return ReadDouble( ATTR_OP_ON_DEPR ); }
			set { Write( ATTR_OP_ON_DEPR, value ); }
		}

		public double ACV
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, AllowNeg = true, FractionDigits = 2, Documentation = "", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_ACV ); }

			set { Write( ATTR_ACV, value ); }
		}

		public double TaxOnOPOnDepr
		{
			get { return ReadDouble( ATTR_TAX_ON_OP_ON_DEPR ); }
			set { Write( ATTR_TAX_ON_OP_ON_DEPR, value ); }
		}

		/// <summary>
		/// This and the following deductions, through AmountOverLimits, omit AllowNeg, unlike the
		/// totals above; SalvageRetention allows negatives again.
		/// </summary>
		public double DirectReplacement
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation = "Total of all items marked for direct replacement, including tax and O&amp;P.",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_DIRECT_REPL ); }
			set { Write( ATTR_DIRECT_REPL, value ); }
		}

		public double DirectReplacementOwed
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8,
				FractionDigits = 2,
				Use = SchemaUsage.optional,
				Documentation = "ADDED:4-30-12 rev#102651 jqd Added additional direct replacement functionality.  Direct replacement is now the last deduction (except prior payment) before showing the net claim.  In addition the amount that the insured owes the carrier for replacement service will now be shown on the summary (when applicable). Direct replacement owed.",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_DIRECT_REPL_OWED ); }
			set { Write( ATTR_DIRECT_REPL_OWED, value ); }
		}

		public double PriorPayments
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation = "Summed total of all prior payments made.",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_PRIOR_PMTS ); }
			set { Write( ATTR_PRIOR_PMTS, value ); }
		}

		public double InsuranceToValue
		{
			// Its schema text says this stays zero unless the policy is ACV, but this class
			// enforces nothing.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation =
					"Amount deducted when the insured did not carry enough insurance.  In a commercial setting it is called coinsurance.  This will be zero unless it is an ACV policy.", RequiresReview = true )]
			get { return ReadDouble( ATTR_ITV ); }
			set { Write( ATTR_ITV, value ); }
		}

		public double Deductible
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation = "Deductible.",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_DEDUCTIBLE ); }
			set { Write( ATTR_DEDUCTIBLE, value ); }
		}

		public double AmountOverLimits
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8, FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation = "Amount exceeding the policy limit(s).",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_OVER_LIMITS ); }
			set { Write( ATTR_OVER_LIMITS, value ); }
		}

		public double SalvageRetention
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				MaxInclusive = 9.9999999999E8,
				AllowNeg = true,
				FractionDigits = 2, Use = SchemaUsage.optional,
				Documentation = "Salvage Retention.",
				RequiresReview = true )]
			get { return ReadDouble( ATTR_SALV_RETENTION ); }
			set { Write( ATTR_SALV_RETENTION, value ); }
		}

		public double ACVTotal
		{
			get { return ReadDouble( ATTR_ACV_TOTAL ); }
			set { Write( ATTR_ACV_TOTAL, value ); }
		}

		public double NetACVPayment
		{
			get { return ReadDouble( ATTR_NET_ACV_PAYMENT ); }
			set { Write( ATTR_NET_ACV_PAYMENT, value ); }
		}

		#endregion

		#region Constants

		/// <summary>
		/// OVERHEAD and PROFIT name the two RDAddonDoc children, while the ATTR_ tags name
		/// attributes on this element.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "TOTALS" );
		internal static readonly XMLTag OH_TAG_NAME = XMLTagStrings.GetTag( "OVERHEAD" );
		internal static readonly XMLTag PROFIT_TAG_NAME = XMLTagStrings.GetTag( "PROFIT" );

		internal static readonly XMLTag ATTR_LI_TOTAL = XMLTagStrings.GetTag( "lineItemTotal" );
		internal static readonly XMLTag ATTR_SUBTOTAL = XMLTagStrings.GetTag( "subtotal" );
		internal static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag( "rcv" );
		internal static readonly XMLTag ATTR_DEPR = XMLTagStrings.GetTag( "depr" );
		internal static readonly XMLTag ATTR_OP_ON_DEPR = XMLTagStrings.GetTag( "opOnDepr" );
		internal static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag( "acv" );
		internal static readonly XMLTag ATTR_TAX_ON_OP_ON_DEPR = XMLTagStrings.GetTag( "taxOnOPOnDepr" );
		internal static readonly XMLTag ATTR_ITV = XMLTagStrings.GetTag( "insuranceToValue" );
		internal static readonly XMLTag ATTR_DIRECT_REPL = XMLTagStrings.GetTag( "directReplacement" );
		internal static readonly XMLTag ATTR_DIRECT_REPL_OWED = XMLTagStrings.GetTag( "directReplacementOwed" );
		internal static readonly XMLTag ATTR_PRIOR_PMTS = XMLTagStrings.GetTag( "priorPmts" );
		internal static readonly XMLTag ATTR_OVER_LIMITS = XMLTagStrings.GetTag( "amtOverLimits" );
		internal static readonly XMLTag ATTR_DEDUCTIBLE = XMLTagStrings.GetTag( "deductible" );
		internal static readonly XMLTag ATTR_SALV_RETENTION = XMLTagStrings.GetTag( "salvRetention" );
		internal static readonly XMLTag ATTR_ACV_TOTAL = XMLTagStrings.GetTag( "acvTotal" );
		internal static readonly XMLTag ATTR_NET_ACV_PAYMENT = XMLTagStrings.GetTag( "netACVPayment" );

		#endregion

		#region Variables

		/// <summary>
		/// These cache the lazily created children. Each is null until first access and is reset by
		/// DestroySubElements.
		/// </summary>
		RDSalesTaxesDoc _salesTaxes;
		RDAddonDoc _overhead;
		RDAddonDoc _profit;
		RDSublimitRecapDoc _sublimitRecap;

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		/// <summary>
		/// Copies through the base-class Assign and adds nothing specific to totals.
		/// </summary>
		public void Assign( RDSummaryTotalsDoc peer )
		{
			base.Assign( peer );
		}
	}
}
