/*
 * Describes one coverage payment as an LM_PAYCOV element: coverage name and type, amount, an ACV
 * flag, a payee type, and the payee's names, mortgagee and address, each held as an attribute.
 * Several values come in pairs, a current one and an orig one, for amount, mortgagee, address,
 * city, state and postal. Each side of a pair is read and written on its own. Unlike the other
 * payment documents it has only default and copy constructors, and it is the child type of both
 * LMSystemPayment and LMManualPayment.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class LMPayCov : XactDocContained
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LM_PAYCOV");
		private static readonly XMLTag ATTR_COVERAGE_NAME = XMLTagStrings.GetTag("covName");
		private static readonly XMLTag ATTR_COVERAGE_TYPE = XMLTagStrings.GetTag("covType");
		/// <summary>
		/// The amount and origAmount tag names are the same strings LMManualPayment uses, so an
		/// entry and its payment share attribute names.
		/// </summary>
		private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
		private static readonly XMLTag ATTR_ORIG_AMOUNT = XMLTagStrings.GetTag("origAmount");
		private static readonly XMLTag ATTR_IS_ACV = XMLTagStrings.GetTag("isACV");
		private static readonly XMLTag ATTR_PAYEE = XMLTagStrings.GetTag("payee");
		/// <summary>
		/// Mortgagee, the three payee names and address2 are set with plain Write, while every
		/// other attribute here uses WriteEmptyIsSig; keep each property on its current writer when
		/// editing.
		/// </summary>
		private static readonly XMLTag ATTR_MORTGAGEE = XMLTagStrings.GetTag("mortgagee");
		private static readonly XMLTag ATTR_ORIG_MORTGAGEE = XMLTagStrings.GetTag("origMortgagee");
		private static readonly XMLTag ATTR_PAYEE_NAME1 = XMLTagStrings.GetTag("payeeName1");
		private static readonly XMLTag ATTR_PAYEE_NAME2 = XMLTagStrings.GetTag("payeeName2");
		private static readonly XMLTag ATTR_PAYEE_NAME3 = XMLTagStrings.GetTag("payeeName3");
		private static readonly XMLTag ATTR_ADDRESS = XMLTagStrings.GetTag("address");
		private static readonly XMLTag ATTR_ORIG_ADDRESS = XMLTagStrings.GetTag("origAddress");
		private static readonly XMLTag ATTR_ADDRESS2 = XMLTagStrings.GetTag("address2");
		private static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city");
		private static readonly XMLTag ATTR_ORIG_CITY = XMLTagStrings.GetTag("origCity");
		private static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
		private static readonly XMLTag ATTR_ORIG_STATE = XMLTagStrings.GetTag("origState");
		private static readonly XMLTag ATTR_POSTAL = XMLTagStrings.GetTag("postal");
		private static readonly XMLTag ATTR_ORIG_POSTAL = XMLTagStrings.GetTag("origPostal");
		#region Constructors
		/// <summary>
		/// The default constructor builds the element from TAG_NAME alone, with no parent argument.
		/// </summary>
		public LMPayCov()
			: base(TAG_NAME)
		{
		}

		public LMPayCov( LMPayCov peer )
			: base( peer )
		{
		}
		#endregion
		#region XactDocContained
		/// <summary>
		/// Returns the same LM_PAYCOV tag the constructors use, so both name the element alike.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion
		#region Data Items
		public string CovName
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_COVERAGE_NAME);
			}

			set
			{
				// Coverage name and type are free strings; nothing here ties CovType to a fixed
				// set.
				WriteEmptyIsSig(ATTR_COVERAGE_NAME, value);
			}
		}

		public string CovType
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_COVERAGE_TYPE);
			}

			set
			{
				WriteEmptyIsSig(ATTR_COVERAGE_TYPE, value);
			}
		}

		public double Amount
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Amount and OrigAmount are both doubles read with ReadDouble and written
				// unchanged, with no rounding applied here.
				return ReadDouble(ATTR_AMOUNT);
			}

			set
			{
				WriteEmptyIsSig(ATTR_AMOUNT, value);
			}
		}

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

		public bool ACV
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// The schema type is type_xbool while the property exposes a plain bool through
				// ReadBool.
				return ReadBool(ATTR_IS_ACV);
			}

			set
			{
				WriteEmptyIsSig(ATTR_IS_ACV, value);
			}
		}

		public LMPayeeType PayeeType
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// The stored integer is cast straight to LMPayeeType, and C# enum casts do not
				// check membership, so a stored 99 with no matching member still reads as
				// (LMPayeeType)99.
				return (LMPayeeType)ReadInt(ATTR_PAYEE);
			}

			set
			{
				// Stored as the enum's underlying int, so renumbering LMPayeeType members changes
				// how existing documents read.
				WriteEmptyIsSig(ATTR_PAYEE, (int)value);
			}
		}

		public string Mortgagee
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_MORTGAGEE);
			}

			set
			{
				// Plain Write, unlike the address setters below.
				Write(ATTR_MORTGAGEE, value);
			}
		}

		public string OrigMortgagee
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_ORIG_MORTGAGEE);
			}

			set
			{
				Write(ATTR_ORIG_MORTGAGEE, value);
			}
		}

		public string PayeeName1
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// The three name lines are separate attributes; nothing here joins or orders them
				// beyond their index.
				return ReadString(ATTR_PAYEE_NAME1);
			}

			set
			{
				Write(ATTR_PAYEE_NAME1, value);
			}
		}

		public string PayeeName2
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_PAYEE_NAME2);
			}

			set
			{
				Write(ATTR_PAYEE_NAME2, value);
			}
		}

		public string PayeeName3
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_PAYEE_NAME3);
			}

			set
			{
				Write(ATTR_PAYEE_NAME3, value);
			}
		}

		public string PayeeAddress
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// PayeeAddress, city, state and postal each have an orig twin; writing the current
				// value leaves the orig attribute as it was, so the two can differ.
				return ReadString(ATTR_ADDRESS);
			}

			set
			{
				WriteEmptyIsSig(ATTR_ADDRESS, value);
			}
		}

		public string OrigPayeeAddress
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_ORIG_ADDRESS);
			}

			set
			{
				WriteEmptyIsSig(ATTR_ORIG_ADDRESS, value);
			}
		}

		public string PayeeAddress2
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_ADDRESS2);
			}

			set
			{
				// The second address line has no orig twin and, like the names, uses plain Write.
				Write(ATTR_ADDRESS2, value);
			}
		}

		public string PayeeCity
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_CITY);
			}

			set
			{
				// City uses WriteEmptyIsSig like the other address parts except address2.
				WriteEmptyIsSig(ATTR_CITY, value);
			}
		}

		public string OrigPayeeCity
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_ORIG_CITY);
			}

			set
			{
				WriteEmptyIsSig(ATTR_ORIG_CITY, value);
			}
		}

		public string PayeeState
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_STATE);
			}

			set
			{
				WriteEmptyIsSig(ATTR_STATE, value);
			}
		}

		public string OrigPayeeState
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_ORIG_STATE);
			}

			set
			{
				WriteEmptyIsSig(ATTR_ORIG_STATE, value);
			}
		}

		public string PayeePostal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(ATTR_POSTAL);
			}

			set
			{
				WriteEmptyIsSig(ATTR_POSTAL, value);
			}
		}

		public string OrigPayeePostal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Read independently of PayeePostal; no code here compares the two.
				return ReadString(ATTR_ORIG_POSTAL);
			}

			set
			{
				WriteEmptyIsSig(ATTR_ORIG_POSTAL, value);
			}
		}

		#endregion
	}
}
