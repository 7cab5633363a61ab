/*
 * Base for quantity-priced expense elements whose concrete types differ only by element tag. Total
 * and Free are stored quantities and Price is a stored unit price; NetTotal, TotalExpense and
 * QtyCalcString derive from them on each read and store nothing. The tag passed to a constructor
 * is kept in _tag so EleTag reports the subclass's element name.
 */
using System;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = false )]
	public abstract class BSExpensesDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBSExpensesDoc
	{
		internal static readonly XMLTag ATTR_CHECKED = XMLTagStrings.GetTag( "isChecked" );
		internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag( "total" );
		internal static readonly XMLTag ATTR_FREE = XMLTagStrings.GetTag( "free" );
		internal static readonly XMLTag ATTR_PRICE = XMLTagStrings.GetTag( "price" );
		internal static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag( "isTaxable" );
		/// <summary>
		/// Per-instance element tag, which lets this one class back any subclass tag, such as MILES
		/// or PHOTOS.
		/// </summary>
		private readonly XMLTag _tag;
		#region constructors
		protected BSExpensesDoc( XMLTag tag )
			: base( tag )
		{
			_tag = tag;
		}

		/// <summary>
		/// Copy constructor; it takes _tag from the peer, so EleTag on a copy returns the same tag.
		/// </summary>
		protected BSExpensesDoc( [NotNull]BSExpensesDoc peer )
			: base( peer )
		{
			_tag = peer._tag;
		}

		protected BSExpensesDoc( [NotNull]XactDoc parent, XMLTag tag )
			: base( parent, tag )
		{
			_tag = tag;
		}

		protected override XMLTag EleTag
		{
			get { return _tag; }
		}
		#endregion constructors

		#region Attributes
		public double Free
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadDouble( ATTR_FREE );
			}
			set
			{
				Write( ATTR_FREE, value );
			}
		}
		public bool IsChecked
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadBool( ATTR_CHECKED );
			}
			set
			{
				Write( ATTR_CHECKED, value );
			}
		}
		/// <summary>
		/// Quantity left after the free allowance, floored at zero: Total 120 with Free 20 gives
		/// 100, while Free 150 gives 0 rather than -30.
		/// </summary>
		[MethodCertified( Review = MethodReview.ContainsMonetaryCalculation )]
		public double NetTotal
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				double net = Total - Free;
				net = Math.Max( net, 0 );
				return net;
			}
		}
		public double Price
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadDouble( ATTR_PRICE );
			}
			set
			{
				Write( ATTR_PRICE, value );
			}
		}
		/// <summary>
		/// Formats Total and Free with the n0 format (no decimals, current culture's group
		/// separator, so 1234.6 becomes 1,235 under en-US) and passes them as the two arguments of
		/// the RS.TOTAL_0_MINUS_INCLUDED_1 resource string.
		/// </summary>
		public string QtyCalcString
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				double tot = Total; 
				return RS.TOTAL_0_MINUS_INCLUDED_1( tot.ToString( "n0" ), Free.ToString( "n0" ) );
			}
		}
		/// <summary>
		/// A stored quantity read from the total attribute, not a computed sum like Total on
		/// BSFeesDoc.
		/// </summary>
		public double Total
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadDouble( ATTR_TOTAL );
			}
			set
			{
				Write( ATTR_TOTAL, value );
			}
		}
		/// <summary>
		/// Billable quantity times unit price, floored at zero and rounded to two places with
		/// Math.Round, whose default rounds midpoints to even: Total 250, Free 50 and Price 0.575
		/// give 115.00, and any Free above Total gives 0 whatever the Price.
		/// </summary>
		[MethodCertified( Review = MethodReview.ContainsMonetaryCalculation )]
		public double TotalExpense
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				double totalExpense = ( Total - Free ) * Price;
				totalExpense = Math.Max( totalExpense, 0 );
				return Math.Round( totalExpense, 2 );
			}
		}
		public bool IsTaxable
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadBool( ATTR_TAXABLE );
			}
			set
			{
				Write( ATTR_TAXABLE, value );
			}
		}
		#endregion Attributes
	}
}
