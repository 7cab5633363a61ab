using Core.Sys;
using Ixrerio.Data.Res;

// = The recommendation document, which appears immediately after the statement.
namespace Ixrerio.Data.ClaimDoc {
	/// <summary>
	/// The adjuster's recommendation, which follows the statement, and the sentence built from it
	/// for reports.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class GLRecommendDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IGLRecommendDoc {

		// ======================================================== object initialize
		public GLRecommendDoc()
			: base(TAG_NAME) {
			// Only new documents get defaults; the copy constructor skips this so the peer's
			// values are kept.
			SetDefaults();
		}
		public GLRecommendDoc([NotNull]GLRecommendDoc peer)
			: base(peer) { }
		public GLRecommendDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
			// Also runs for documents attached to a parent, but SetDefaults leaves an existing
			// amount type alone.
			SetDefaults();
		}

		// ======================================================= element attributes
		/// <summary>
		/// One of Recommended, Other, Payment or NoPayment. Diary is not in this list.
		/// Older claims were able to diary claims; this was not eliminated until late 2011.
		/// </summary>
		[NotNull]
		public string RecommendType {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_REC_TYPE); }
			set { Write(ATTR_REC_TYPE, value); }
		}

		/// <summary>
		/// If this is Payment, then this is the payment amount. It is otherwise 0.0. This used
		/// to be 'Owed' which was the same thing.
		/// </summary>
		public double RecommendAmount {
			// Stored as a double; the sentence formats it with "c", so the currency symbol follows
			// the current culture.
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_REC_AMOUNT); }
			set { Write(ATTR_REC_AMOUNT, value); }
		}

		/// <summary>
		/// One of C-R-V: Cheque, reserve or value of the payment. For a cheque, all entry details are optional. For reserve, only the reserve
		/// is required, and payee isn't. For value, reserve and payee, but not entry details method, are required.
		/// </summary>
		[NotNull]																		// mpw-payType, used to be 'Type'
		public string AmountType {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }
		}

		[NotNull]
		public string Other {
			[SchemaMethodAttribute(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get { return ReadEditorText(ATTR_OTHER); }
			set { WriteEditorText(ATTR_OTHER, value); }
		}
		/// <summary>
		/// Selects the sentence in GetRecommendText; values must match the string constants
		/// exactly, since the switch is case-sensitive.
		/// </summary>
		[NotNull]
		public string Recommend {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]			// old claims had blanks in this
			get { return ReadString(ATTR_RECOM); }
			set { Write(ATTR_RECOM, value); }
		}
		/// <summary>
		/// Pay to this person or organization.
		/// </summary>
		[NotNull]
		public string PaymentTo {							// paymentTo, also used to be mandatory, now only if amount type is either payment or value.
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]				// and old claims had blanks in this
			get { return ReadString(ATTR_TO); }
			set { Write(ATTR_TO, value); }
		}
		/// <summary>
		/// Only read for the Diary sentence.
		/// </summary>
		public int Days {									// old claims had blanks in this, but it was only required for diaries
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_DAYS); }
			set { Write(ATTR_DAYS, value); }
		}
		public double Reserve {								// old claims had blanks in this, but it was only required for diaries
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]			// reserveTotal
			get { return ReadDouble(ATTR_RESERVE); }
			set { Write(ATTR_RESERVE, value); }
		}

		// ======================================================== method functions
		[MethodCertified]
		public string GetRecommendText() {					// used by method IDS_RECOMMENDTEXT
			string recommendText = "";						// default
			switch(Recommend) {
			case PAYMENT:
				recommendText = @"I recommend payment to " + PaymentTo + " in the " + AmountType + " amount of " + RecommendAmount.ToString("c") + ".";
				break;
			case NO_PAYMENT:
				recommendText = "Because this loss does not exceed the deductible, please close this file without payment.";
				break;
			case OTHER:
				// Returns the editor text as stored, with no added wording.
				recommendText = Other;
				break;
			case DIARY:
				// Formats with "C", which gives the same output as "c"; unlike the other sentences
				// this one has no closing period.
				recommendText = "Please diary your file for " + Days + " days and suggest a reserve amout of " + Reserve.ToString("C");
				break;
			default:
				break;
			}
			return recommendText;
		}

		// ======================================================================= data
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECOMMEND");
		// element attributes
		internal static readonly XMLTag ATTR_OTHER = XMLTagStrings.GetTag("other");
		/// <summary>
		/// These tags name attributes in saved claims and must stay as they are.
		/// </summary>
		internal static readonly XMLTag ATTR_RECOM = XMLTagStrings.GetTag("recommend");
		internal static readonly XMLTag ATTR_TO = XMLTagStrings.GetTag("paymentTo");
		internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("amountType");			// also ATTR_PAY_TYPE
		internal static readonly XMLTag ATTR_REC_TYPE = XMLTagStrings.GetTag("recType");		// also ATTR_NOTYPE
		internal static readonly XMLTag ATTR_REC_AMOUNT = XMLTagStrings.GetTag("recAmount");	// also ATTR_OWED
		internal static readonly XMLTag ATTR_DAYS = XMLTagStrings.GetTag("days");
		internal static readonly XMLTag ATTR_RESERVE = XMLTagStrings.GetTag("reserve");
		// xml string constants
		public const string RECOMMEND = "Recommended";
		public const string PAYMENT = "Payment";
		public const string NO_PAYMENT = "NoPayment";
		public const string OTHER = "Other";
		public const string DIARY = "Diary";

		#region protected implementation

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		#region private implementation

		/// <summary>
		/// Writes "RCV" only when the attribute is absent, so a loaded document keeps its stored
		/// type, even an empty one.
		/// </summary>
		private void SetDefaults() {
			if(!AttributeExists(ATTR_TYPE)) {											// mpw-payType
				AmountType = "RCV";														// mpw-payType
			}
		}

		#endregion
	}
}
