/*
 * Holds a free-form other expense line: a description, checked and taxable flags, and a total
 * amount, each read from and written to an attribute of the OTHER_EXPENSES element. Unlike
 * BSExpensesDoc it has no quantity, free allowance or price, so Total is the amount itself.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class BSOtherExpDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBSOtherExpDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "OTHER_EXPENSES" );
		/// <summary>
		/// These attribute names match the ones BSExpensesDoc and BSPhoneDoc use, so the three
		/// element types share isChecked, total and isTaxable.
		/// </summary>
		internal static readonly XMLTag ATTR_CHECKED = XMLTagStrings.GetTag( "isChecked" );
		internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );
		internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag( "total" );
		internal static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag( "isTaxable" );
		#region constructors
		public BSOtherExpDoc()
			: base( TAG_NAME )
		{
		}

		public BSOtherExpDoc( [NotNull]BSOtherExpDoc peer )
			: base( peer )
		{
		}

		public BSOtherExpDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors

		#region methods
		/// <summary>
		/// Always the OTHER_EXPENSES tag, the same one the parent-attached constructor passes.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
		#endregion methods

		#region Attributes
		[NotNull]
		public string Desc
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadString( ATTR_DESC );
			}
			set
			{
				Write( ATTR_DESC, value );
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
		/// The entered amount is stored as given; nothing here clamps or rounds it.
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
