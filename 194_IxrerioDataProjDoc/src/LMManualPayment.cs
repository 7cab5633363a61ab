/*
 * Models manual payments with two document types. LMManualPayment keeps check number, check digit,
 * amount and original amount as attributes and contains LMPayCov children. LMManualPayments is the
 * LM_MANUAL_PAYMENTS container of LMManualPayment entries. Every attribute setter here goes
 * through WriteEmptyIsSig, and amounts are passed through as doubles with no arithmetic, matching
 * the NoMonetaryCalculations certification.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	#region LMManualPayment Class
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class LMManualPayment : XactDocContainer<LMPayCov>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LM_MANUAL_PAYMENT");
		private static readonly XMLTag ATTR_CHECK_NUMBER = XMLTagStrings.GetTag("checkNumber");
		private static readonly XMLTag ATTR_CHECK_DIGIT = XMLTagStrings.GetTag("checkDigit");
		private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
		/// <summary>
		/// Amount and origAmount keep a current and an original value side by side; neither
		/// property copies one into the other.
		/// </summary>
		private static readonly XMLTag ATTR_ORIG_AMOUNT = XMLTagStrings.GetTag("origAmount");
		#region Constructors
		public LMManualPayment()
			: base(TAG_NAME)
		{
		}

		public LMManualPayment(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor; the parent constructor above instead creates the element under the
		/// given parent with this tag.
		/// </summary>
		public LMManualPayment( LMManualPayment peer )
			: base( peer )
		{
		}
		#endregion

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		#region Data
		//! Check number for manual payment
		public string CheckNumber
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_CHECK_NUMBER);
			}

			set
			{
				// Check number and digit are kept as strings, so leading zeros and non-numeric
				// characters are never parsed away.
				WriteEmptyIsSig(ATTR_CHECK_NUMBER, value);
			}
		}

		// Check Digit for manual payment
		public string CheckDigit
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_CHECK_DIGIT);
			}

			set
			{
				WriteEmptyIsSig(ATTR_CHECK_DIGIT, value);
			}
		}

		// manual payment amount
		public double Amount
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadDouble(ATTR_AMOUNT);
			}

			set
			{
				WriteEmptyIsSig(ATTR_AMOUNT, value);
			}
		}

		//Manual payment original amount
		public double OrigAmount
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadDouble(ATTR_ORIG_AMOUNT);
			}

			set
			{
				WriteEmptyIsSig(ATTR_ORIG_AMOUNT, value);
			}
		}
		#endregion

		// methods

		#region Assign
		public void Assign(LMManualPayment peer)
		{
			base.Assign( peer );
		}
		#endregion
	}
	#endregion

	#region LMManualPayments Doc Container Class
	public partial class LMManualPayments : XactDocContainer<LMManualPayment>
	{
		/// <summary>
		/// Own tag for the container, distinct from the LM_MANUAL_PAYMENT tag of each entry it
		/// holds.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LM_MANUAL_PAYMENTS");
		#region Constructors
		public LMManualPayments()
			: base(TAG_NAME)
		{
		}

		public LMManualPayments(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public LMManualPayments( LMManualPayments peer )
			: base( peer )
		{
		}
		#endregion

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		#region Assign
		/// <summary>
		/// Delegates to the base Assign; the typed parameter ties the source to another
		/// LMManualPayments.
		/// </summary>
		public void Assign(LMManualPayments peer)
		{
			base.Assign( peer );
		}
		#endregion
	}
	#endregion
}
