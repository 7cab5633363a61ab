using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Free-form other expense: a description plus a directly entered amount, with checked and
	/// taxable flags.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class BSOtherExpDoc : XactDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "OTHER_EXPENSES" );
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
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
		#endregion methods

		#region Attributes
		/// <summary>
		/// Marked not-null, so callers rely on ReadString returning a value even when the attribute
		/// is absent.
		/// </summary>
		[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Recurrance = Recurrance.Attr, Use = SchemaUsage.Optional, RequiresReview=true  )]
		[NotNull]
		public string Desc
		{
			get
			{
				return ReadString( ATTR_DESC );
			}
			set
			{
				Write( ATTR_DESC, value );
			}
		}
		[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Bool, Required = false, Recurrance = Recurrance.Attr, Use = SchemaUsage.Optional, RequiresReview=true  )]
		public bool IsChecked
		{
			get
			{
				return ReadBool( ATTR_CHECKED );
			}
			set
			{
				Write( ATTR_CHECKED, value );
			}
		}
		[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Bool, Required = false, Recurrance = Recurrance.Attr, Use = SchemaUsage.Optional, RequiresReview=true  )]
		public bool IsTaxable
		{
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
		/// Entered as the amount itself, so no rounding or clamping is applied here.
		/// </summary>
		[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Double, Recurrance = Recurrance.Attr, Use = SchemaUsage.Optional, RequiresReview=true  )]
		public double Total
		{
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
