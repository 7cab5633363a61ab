/*
 * Groups the two parts of an assignment referral, the billing arrangement and the return product
 * preference, as child elements of one ASSIGNMENT_REFERRAL element. Each child is created on its
 * first read with this doc as parent and cached in its own field. DestroySubElements clears both
 * caches together. The explicit interface members go through the same getters, so every access
 * path shares one instance of each child.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {
	/// <summary>
	/// A class that represents the information we gather when requesting an assignment
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class AssignmentReferralDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAssignmentReferralDoc
	{
		Jalterel.Core.Project.ClaimDoc.IARBillingArrangementDoc Jalterel.Core.Project.ClaimDoc.IAssignmentReferralDoc.BillingArrangement { get { return BillingArrangement; } }
		Jalterel.Core.Project.ClaimDoc.IARReturnProductPreference Jalterel.Core.Project.ClaimDoc.IAssignmentReferralDoc.ReturnProductPreference { get { return ReturnProductPreference; } }

		#region private constants

		internal static readonly XMLTag
			TAG_NAME = XMLTagStrings.GetTag( "ASSIGNMENT_REFERRAL" );

		#endregion

		private ARReturnProductPreference _returnProduct;
		private ARBillingArrangementDoc _billingArrangement;

		public AssignmentReferralDoc()
			: base( TAG_NAME )
		{
		}

		public AssignmentReferralDoc( [NotNull] AssignmentReferralDoc peer )
			: base( peer )
		{
		}

		#region protected methods & properties

		public AssignmentReferralDoc( [NotNull] XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}


		#endregion

		/// <summary>
		/// Both caches are cleared so neither getter returns an old child. The next read of each
		/// property builds a new one.
		/// </summary>
		protected override void DestroySubElements()
		{
			_returnProduct = null;
			_billingArrangement = null;
		}

		[NotNull]
		public ARBillingArrangementDoc BillingArrangement
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				Recurrance = Recurrance.ZeroToOne,
				RequiresReview = true )]
			get
			{
				if ( _billingArrangement == null )
					_billingArrangement = new ARBillingArrangementDoc( this );
				return _billingArrangement;
			}
			// Assign is called on the child the getter returns, not on the field itself. The
			// reference built with this doc as parent stays in place.
			set { BillingArrangement.Assign( value ); }
		}

		[NotNull]
		public ARReturnProductPreference ReturnProductPreference
		{
			[SchemaMethod(
			SchemaType = SchemaType.Element,
			Recurrance = Recurrance.ZeroToOne,
			RequiresReview = true)]
			get
			{
				if ( _returnProduct == null )
					_returnProduct = new ARReturnProductPreference( this );
				return _returnProduct;
			}
			set { ReturnProductPreference.Assign( value ); }
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	}
}
