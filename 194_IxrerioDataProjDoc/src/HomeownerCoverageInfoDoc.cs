/*
 * Exposes one HOMEOWNER_COVERAGE_INFO element as typed properties. Each property reads or writes
 * one attribute through the base Read and Write helpers. Coverage amounts A to D, two "other"
 * amounts, deductions A to C and two "other" deductions are doubles. Coinsurance is a single
 * integer, and there are two other-descriptions, a mortgagee and ACV and RCV flags. FORMS and
 * sublimits children are built lazily on first access and cached. DestroySubElements drops both
 * caches so later reads rebuild them under this document.
 */
using System;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class HomeownerCoverageInfoDoc : XactDoc
	{
		/// <summary>
		/// Element tag passed to the base constructors; the ATTR_ tags below name this element's
		/// attributes.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HOMEOWNER_COVERAGE_INFO");
		internal static readonly XMLTag ATTR_AMOUNT_COV_A = XMLTagStrings.GetTag("amountCovA");
		internal static readonly XMLTag ATTR_AMOUNT_COV_B = XMLTagStrings.GetTag("amountCovB");
		internal static readonly XMLTag ATTR_AMOUNT_COV_C = XMLTagStrings.GetTag("amountCovC");
		internal static readonly XMLTag ATTR_AMOUNT_COV_D = XMLTagStrings.GetTag("amountCovD");

		internal static readonly XMLTag ATTR_AMOUNT_COV_OTHER_1 = XMLTagStrings.GetTag("amountCovOther1");
		internal static readonly XMLTag ATTR_AMOUNT_COV_OTHER_2 = XMLTagStrings.GetTag("amountCovOther2");

		/// <summary>
		/// Only coverages A, B and C have deduction tags; coverage D has an amount but no
		/// deduction.
		/// </summary>
		internal static readonly XMLTag ATTR_DEDUCT_A = XMLTagStrings.GetTag("deductA");
		internal static readonly XMLTag ATTR_DEDUCT_B = XMLTagStrings.GetTag("deductB");
		internal static readonly XMLTag ATTR_DEDUCT_C = XMLTagStrings.GetTag("deductC");

		internal static readonly XMLTag ATTR_DEDUCT_OTHER_1 = XMLTagStrings.GetTag("deductOther1");
		internal static readonly XMLTag ATTR_DEDUCT_OTHER_2 = XMLTagStrings.GetTag("deductOther2");

		internal static readonly XMLTag ATTR_COINS = XMLTagStrings.GetTag("coins");

		internal static readonly XMLTag ATTR_OTHER_DESC_1 = XMLTagStrings.GetTag("otherDesc1");
		internal static readonly XMLTag ATTR_OTHER_DESC_2 = XMLTagStrings.GetTag("otherDesc2");
		internal static readonly XMLTag ATTR_MORTGAGEE = XMLTagStrings.GetTag("mortgagee");

		internal static readonly XMLTag ATTR_APPLY_ACV = XMLTagStrings.GetTag("applyACV");
		internal static readonly XMLTag ATTR_APPLY_RCV = XMLTagStrings.GetTag("applyRCV");

		internal static readonly XMLTag ATTR_COVERAGE_DESC = XMLTagStrings.GetTag("coverageDesc");


		public const string OTHER = "Other";
		public const string FRV = "FRV";

		/// <summary>
		/// Creates a detached element tagged HOMEOWNER_COVERAGE_INFO; the parent overload places it
		/// under an existing document.
		/// </summary>
		public HomeownerCoverageInfoDoc() : base(TAG_NAME) { }
		public HomeownerCoverageInfoDoc([NotNull] HomeownerCoverageInfoDoc peer) : base(peer) { }
		public HomeownerCoverageInfoDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		//////////////////////////////////////////////////
		// methods and members
		//////////////////////////////////////////////////
		#region virtual override

		protected override void DestroySubElements()
		{
			// Clearing both caches means the next Forms or Sublimits read creates a new child
			// rather than returning the previous one.
			_forms = null;
			_sublimits = null;
		}

		#endregion

		#region Schema Items

		/// <summary>
		/// These properties carry no SchemaMethod metadata; CoverageDesc is the only one in this
		/// class that does.
		/// </summary>
		public double AmountCovA
		{
			get { return ReadDouble(ATTR_AMOUNT_COV_A); }
			set { Write(ATTR_AMOUNT_COV_A, value); }
		}

		public double AmountCovB
		{
			get { return ReadDouble(ATTR_AMOUNT_COV_B); }
			set { Write(ATTR_AMOUNT_COV_B, value); }
		}

		public double AmountCovC
		{
			get { return ReadDouble(ATTR_AMOUNT_COV_C); }
			set { Write(ATTR_AMOUNT_COV_C, value); }
		}

		public double AmountCovD
		{
			get { return ReadDouble(ATTR_AMOUNT_COV_D); }
			set { Write(ATTR_AMOUNT_COV_D, value);}
		}

		public double AmountCovOther1
		{
			get { return ReadDouble(ATTR_AMOUNT_COV_OTHER_1); }
			set { Write(ATTR_AMOUNT_COV_OTHER_1, value);}
		}

		public double AmountCovOther2
		{
			get { return ReadDouble(ATTR_AMOUNT_COV_OTHER_2); }
			set { Write(ATTR_AMOUNT_COV_OTHER_2, value);}
		}

		public double DeductCovA
		{
			get { return ReadDouble(ATTR_DEDUCT_A); }
			set { Write(ATTR_DEDUCT_A, value);}
		}

		public double DeductCovB
		{
			get { return ReadDouble(ATTR_DEDUCT_B); }
			set { Write(ATTR_DEDUCT_B, value);}
		}

		public double DeductCovC
		{
			get { return ReadDouble(ATTR_DEDUCT_C); }
			set { Write(ATTR_DEDUCT_C, value);}
		}

		public double DeductCovOther1
		{
			get { return ReadDouble(ATTR_DEDUCT_OTHER_1); }
			set { Write(ATTR_DEDUCT_OTHER_1, value);}
		}

		public double DeductCovOther2
		{
			get { return ReadDouble(ATTR_DEDUCT_OTHER_2); }
			set { Write(ATTR_DEDUCT_OTHER_2, value);}
		}

		/// <summary>
		/// A single coinsurance integer covers the whole element, unlike the four numbered coins
		/// slots of the commercial form.
		/// </summary>
		public int Coinsurance
		{
			get { return ReadInt(ATTR_COINS); }
			set { Write(ATTR_COINS, value);}
		}

		public string OtherDesc1
		{
			get { return ReadString(ATTR_OTHER_DESC_1); }
			set { Write(ATTR_OTHER_DESC_1, value);}
		}

		public string OtherDesc2
		{
			get { return ReadString(ATTR_OTHER_DESC_2); }
			set { Write(ATTR_OTHER_DESC_2, value);}
		}

		public string Mortgagee
		{
			get { return ReadString(ATTR_MORTGAGEE); }
			set { Write(ATTR_MORTGAGEE, value);}
		}

		public bool ApplyACV
		{
			get { return ReadBool(ATTR_APPLY_ACV); }
			set { Write(ATTR_APPLY_ACV, value);}
		}

		public bool ApplyRCV
		{
			get { return ReadBool(ATTR_APPLY_RCV); }
			set { Write(ATTR_APPLY_RCV, value);}
		}

		/// <summary>
		/// Built on first read with this document as parent and cached until DestroySubElements
		/// clears it.
		/// </summary>
		[NotNull]
		public FormsDoc Forms
		{
			get
			{
				if (null == _forms)
					_forms = new FormsDoc(this);

				return _forms;
			}
			set
			{
				// Writing through the getter makes sure the child exists before value is passed to
				// its Assign.
				Forms.Assign(value);
			}
		}

		/// <summary>
		/// Sublimits follows the same lazy create-and-cache pattern as Forms, but it lacks the
		/// NotNull annotation.
		/// </summary>
		public SubLimitsDoc Sublimits
		{
			get
			{
				if (null == _sublimits)
					_sublimits = new SubLimitsDoc(this);
				return _sublimits;
			}
			set 
			{
				// Assigns into the existing cached child rather than replacing the field, so the
				// parent link set at creation stays in place.
				Sublimits.Assign(value);
			}
		}

		[NotNull]
		public string CoverageDesc
		{
			// Read through the editor-text helpers, with Recurrance.One; the NotNull promise rests
			// on ReadEditorText.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
			get { return ReadEditorText(ATTR_COVERAGE_DESC); }
			set { WriteEditorText(ATTR_COVERAGE_DESC, value); }
		}


		private FormsDoc _forms;
		private SubLimitsDoc _sublimits;
		#endregion
	}
}
