/*
 * Holds a phone expense as a single stored total with checked and taxable flags, all kept as
 * attributes of the PHONE element; it has no quantity or price breakdown and computes nothing.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	public class BSPhoneDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBSPhoneDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PHONE" );
		/// <summary>
		/// These are the same attribute names BSOtherExpDoc and BSExpensesDoc use for these flags
		/// and the total.
		/// </summary>
		internal static readonly XMLTag ATTR_CHECKED = XMLTagStrings.GetTag( "isChecked" );
		internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag( "total" );
		internal static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag( "isTaxable" );
		#region constructors
		public BSPhoneDoc()
			: base( TAG_NAME)
		{
		}

		public BSPhoneDoc( [NotNull]BSPhoneDoc peer )
			: base( peer )
		{
		}

		public BSPhoneDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors

		#region methods
		/// <summary>
		/// Fixed PHONE tag, the same one the constructors pass to XactDoc.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
		#endregion methods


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
		/// <summary>
		/// Stored directly in the total attribute and never multiplied by a price, unlike the Total
		/// of BSExpensesDoc, which TotalExpense scales by Price.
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
		#endregion Attributes
	}
}
