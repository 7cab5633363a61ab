/*
 * Models a fee charged as a percentage of a billed amount: BillingAmount is stored in the billAmt
 * attribute, Percent and the flags come from BSFeesDoc, and Total combines the two.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = false )]
	public class BSAdminFeeDoc : BSFeesDoc, Jalterel.Core.Project.ClaimDoc.IBSAdminFeeDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ADMIN_FEE" );
		internal static readonly XMLTag ATTR_BILL_AMOUNT = XMLTagStrings.GetTag( "billAmt" );
		#region constructors
		public BSAdminFeeDoc()
			: base( TAG_NAME )
		{
		}

		public BSAdminFeeDoc( [NotNull]BSAdminFeeDoc peer )
			: base( peer )
		{
		}

		public BSAdminFeeDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors

		#region methods
		/// <summary>
		/// Returns the fixed ADMIN_FEE tag rather than the one BSFeesDoc keeps in _tag.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
		#endregion methods


		#region Attributes
		public double BillingAmount
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadDouble( ATTR_BILL_AMOUNT );
			}
			set
			{
				Write( ATTR_BILL_AMOUNT, value );
			}
		}
		/// <summary>
		/// Has no setter and is excluded from the schema; it is BillingAmount times Percent over
		/// 100, rounded to two places by SysMath.Round, so 333.33 at 3 percent gives 9.9999,
		/// returned as 10.00.
		/// </summary>
		[MethodCertified( Review = MethodReview.ContainsMonetaryCalculation )]
		public override double Total
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get { return SysMath.Round( BillingAmount * Percent / 100.0, 2 ); }
		}
		#endregion Attributes
	}
}
