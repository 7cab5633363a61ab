/*
 * Records a system payment as an LM_SYSTEM_PAYMENT element holding LMPayCov children, four flags
 * and a comments string. The flags cover payment letter, denial letter, final payment and
 * referral. Every setter writes through WriteEmptyIsSig. The flags are declared type_xbool in the
 * schema but exposed as plain bool via ReadBool.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LMSystemPayment : XactDocContainer<LMPayCov>
	{
		#region "statics"
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LM_SYSTEM_PAYMENT");
		private static readonly XMLTag ATTR_PMT_LETTER = XMLTagStrings.GetTag("paymentLetter");
		private static readonly XMLTag ATTR_DENIAL_LETTER = XMLTagStrings.GetTag("denialLetter");
		private static readonly XMLTag ATTR_FINAL_PMT = XMLTagStrings.GetTag("finalPayment");
		private static readonly XMLTag ATTR_COMMENTS = XMLTagStrings.GetTag("comments");
		/// <summary>
		/// Property names differ from tag names here: Comment maps to comments, IsRefer to
		/// referPayment, FinalPayment to finalPayment.
		/// </summary>
		private static readonly XMLTag ATTR_REFER = XMLTagStrings.GetTag("referPayment");
		#endregion

		#region "Constructors"
		public LMSystemPayment()
			: base(TAG_NAME)
		{
		}

		public LMSystemPayment(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public LMSystemPayment( LMSystemPayment peer )
			: base( peer )
		{
		}
		#endregion

		#region "XactDocContained"
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region "Data"
		public bool PaymentLetter
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Each flag is its own attribute; setting one does not touch the others, so
				// payment and denial letters may both be true.
				return ReadBool(ATTR_PMT_LETTER);
			}

			set
			{
				WriteEmptyIsSig(ATTR_PMT_LETTER, value);
			}
		}

		public bool DenialLetter
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadBool(ATTR_DENIAL_LETTER);
			}

			set
			{
				WriteEmptyIsSig(ATTR_DENIAL_LETTER, value);
			}
		}

		public bool FinalPayment
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadBool(ATTR_FINAL_PMT);
			}

			set
			{
				WriteEmptyIsSig(ATTR_FINAL_PMT, value);
			}
		}

		public string Comment
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				// A single attribute whose schema declares no length limit, unlike the 1024
				// MaxLength on ItemSoundDoc.Desc.
				return ReadString(ATTR_COMMENTS);
			}

			set
			{
				WriteEmptyIsSig(ATTR_COMMENTS, value);
			}
		}

		public bool IsRefer
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_REFER);
			}

			set
			{
				WriteEmptyIsSig(ATTR_REFER, value);
			}
		}
		#endregion

		public void Assign(LMSystemPayment peer)
		{
			// Typed entry point used by the LMPayment.SystemPayment setter, which passes its value
			// here.
			base.Assign( peer );
		}
	}
}
