/*
 * Abstract base for percentage-based fee elements: it stores the isChecked, isTaxable and percent
 * attributes and leaves Total to each subclass, which derives it from Percent and its own amount.
 * The element tag given to a constructor is kept in _tag and returned by EleTag unless a subclass
 * overrides it.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[SchemaElement]
	[ClassCertified( NoMonetaryCalculations = true )]
	public abstract class BSFeesDoc : XactDoc
	{
		internal static readonly XMLTag ATTR_CHECKED = XMLTagStrings.GetTag( "isChecked" );
		internal static readonly XMLTag ATTR_PCT = XMLTagStrings.GetTag( "percent" );
		internal static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag( "isTaxable" );
		private readonly XMLTag _tag;
		protected BSFeesDoc( XMLTag tag )
			: base( tag )
		{
			_tag = tag;
		}

		protected BSFeesDoc( [NotNull]BSFeesDoc peer )
			: base( peer )
		{
		}

		protected BSFeesDoc( [NotNull]XactDoc parent, XMLTag tag )
			: base( parent, tag )
		{
			_tag = tag;
		}

		protected override XMLTag EleTag
		{
			get { return _tag; }
		}
		#region Attributes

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
		public bool IsTaxable
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Recurrance = Recurrance.One, Use = SchemaUsage.optional , RequiresReview=true )]
			get
			{
				return ReadBool( ATTR_TAXABLE );
			}
			set
			{
				Write( ATTR_TAXABLE, value );
			}
		}
		/// <summary>
		/// Held as a whole percentage, so 10 means ten percent; the subclasses shown divide by
		/// 100.0 when computing Total.
		/// </summary>
		public double Percent
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.One, Use = SchemaUsage.optional , RequiresReview=true )]
			get
			{
				return ReadDouble( ATTR_PCT );
			}
			set
			{
				Write( ATTR_PCT, value );
			}
		}
		#endregion Attributes

		/// <summary>
		/// Computed by subclasses: BSAdminFeeDoc rounds its result to two places, while
		/// BSPctOfLossDoc returns it unrounded.
		/// </summary>
		public abstract double Total { get; }
	}
}
