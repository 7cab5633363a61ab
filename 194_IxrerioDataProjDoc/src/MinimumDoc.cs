/*
 * Represents one minimum charge entry as an XML element whose data lives entirely in attributes:
 * ID, category and selector codes, amounts, coverage and tax settings, labor-minimum bookkeeping
 * and a lock on the amount. Three booleans, Taxable, OPable and Apply, are stored as negated
 * flags, so their attributes record the opposite value. GetAmount combines Apply, the lock and the
 * two amount attributes into the figure to use: zero when not applied, otherwise the locked amount
 * if one is present, else the plain amount. MinimumsDoc keeps these as its children and assigns
 * new IDs from them.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc {

	public partial class MinimumDoc : XactDocContained {

		private static readonly XMLTag TAG_NAME											= XMLTagStrings.GetTag("MINIMUM");
		private static readonly XMLTag ATTR_CAT											= XMLTagStrings.GetTag("cat");
		private static readonly XMLTag ATTR_SEL											= XMLTagStrings.GetTag("sel");
		private static readonly XMLTag ATTR_DESC										= XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_AMOUNT										= XMLTagStrings.GetTag("amount");
		private static readonly XMLTag ATTR_COVERAGE									= XMLTagStrings.GetTag("coverage");
		private static readonly XMLTag ATTR_SUBLIMIT_ID									= XMLTagStrings.GetTag("sublimitcoverage");
		private static readonly XMLTag ATTR_DEP											= XMLTagStrings.GetTag("dep");
		private static readonly XMLTag ATTR_RECOVERABLE									= XMLTagStrings.GetTag("recoverable");
		private static readonly XMLTag ATTR_LOCKED_AMOUNT								= XMLTagStrings.GetTag("lockedAmount");
		private static readonly XMLTag ATTR_NON_TAXABLE									= XMLTagStrings.GetTag("nonTax");
		private static readonly XMLTag ATTR_TAX_JOB_TYPE								= XMLTagStrings.GetTag("taxJobType");
		private static readonly XMLTag ATTR_NON_OPABLE									= XMLTagStrings.GetTag("nonOP");
		private static readonly XMLTag ATTR_LINE_NUMBER									= XMLTagStrings.GetTag("lineNum");
		private static readonly XMLTag ATTR_PHASE										= XMLTagStrings.GetTag("phs");
		private static readonly XMLTag ATTR_LAST_MOD_SESSION_ID							= XMLTagStrings.GetTag("lastModifiedSessionID");
		private static readonly XMLTag ATTR_DESC_MODIFIED								= XMLTagStrings.GetTag("descModified");
		private static readonly XMLTag ATTR_AMT_MODIFIED								= XMLTagStrings.GetTag("amtModified");
		private static readonly XMLTag ATTR_PAID_WHEN_INCURRED							= XMLTagStrings.GetTag("pwi");
		private static readonly XMLTag ATTR_DO_NOT_APPLY								= XMLTagStrings.GetTag("doNotApply");

		/// <summary>
		/// Prefix for the textual ID; the schema pattern MIN[0-9]+ gives the stored form as this
		/// prefix followed by digits, while the ID property reads and writes it through
		/// ReadIDAttribute and WriteIDAttribute and exposes only the number.
		/// </summary>
		public const string ID_PREFIX													= "MIN";

		public MinimumDoc() : base(TAG_NAME) {}

		public MinimumDoc([NotNull] MinimumDoc peer) : base(peer) {}

		///////////////////////////////////////////////////////////////////////////////////////////////
		// VALUES
		///////////////////////////////////////////////////////////////////////////////////////////////

		public int ID {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Pattern="MIN[0-9]+", Use=SchemaUsage.required,
				RequiresReview=true)]
			get { return ReadIDAttribute(ID_PREFIX); }
			set { WriteIDAttribute(ID_PREFIX, value); }
		}

		[NotNull]
		public string Selector {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadString(ATTR_SEL); }
			set { Write(ATTR_SEL, value); }
		}

		[NotNull]
		public string Category {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadString(ATTR_CAT); }
			set { Write(ATTR_CAT, value); }
		}

		/// <summary>
		/// The base amount; GetAmount uses it only while Apply is true and no locked amount is
		/// present.
		/// </summary>
		public double Amount {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadDouble(ATTR_AMOUNT); }
			set { Write(ATTR_AMOUNT, value); }
		}

		[NotNull]
		public string Description {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		public int CoverageID {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadInt(ATTR_COVERAGE); }
			set { Write(ATTR_COVERAGE, value); }
		}

		public int SublimitID {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required,
				Documentation="ADDED:5-25-12 jdoe 103801 pt8918.")]
			get { return ReadInt(ATTR_SUBLIMIT_ID); }
			set { Write(ATTR_SUBLIMIT_ID, value); }
		}

		public double DepreciationPercent {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required,
				Documentation="ADDED:5-22-12 jdoe 103613 pt8918 Added attributes for calculating depreciation to the project minimum.")]
			get { return ReadDouble(ATTR_DEP); }
			set { Write(ATTR_DEP, value); }
		}

		public bool Recoverable {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required,
				Documentation="ADDED:5-22-12 jdoe 103613 pt8918 Added attributes for calculating depreciation to the project minimum.")]
			get { return ReadBool(ATTR_RECOVERABLE); }
			set { Write(ATTR_RECOVERABLE, value); }
		}

		public bool Taxable {
			// Stored inverted in the nonTax attribute: setting Taxable to true writes false there,
			// setting it to false writes true, and the getter negates what it reads back.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required,
				Documentation="ADDED:5-25-12 jdoe 103801 pt8918.")]
			get { return (!ReadBool(ATTR_NON_TAXABLE)); }
			set { Write (ATTR_NON_TAXABLE, !value); }
		}

		public int TaxJobType {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required,
				Documentation="ADDED:5-25-12 jdoe 103801 pt8918.")]
			get { return ReadInt(ATTR_TAX_JOB_TYPE); }
			set { Write(ATTR_TAX_JOB_TYPE, value); }
		}

		/// <summary>
		/// Uses the same inversion as Taxable, backed by the nonOP attribute.
		/// </summary>
		public bool OPable {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required,
				Documentation="ADDED:5-25-12 jdoe 103801 pt8918.")]
			get { return (!ReadBool(ATTR_NON_OPABLE)); }
			set { Write(ATTR_NON_OPABLE, !value); }
		}

		/// <summary>
		/// Gets or sets whether or not this MinimumDoc is 
		/// applied to the Claim total or not.
		/// Hiding/deletion of this MinimumDoc will be
		/// represented by a false value.
		/// </summary>
		public bool Apply {
			// Inverted through doNotApply like Taxable; when this is false, GetAmount returns 0
			// whatever the amount attributes hold.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
			              Documentation = "ADDED:12-5-12 kroe 115215")]
			get { return (!ReadBool(ATTR_DO_NOT_APPLY)); }
			set { Write(ATTR_DO_NOT_APPLY, !value); }
		}

		public int LineNumber {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required,
				Documentation="ADDED:6-27-12 jdoe 105380 pt8926 Labor minimums.")]
			get { return ReadInt(ATTR_LINE_NUMBER); }
			set { Write(ATTR_LINE_NUMBER, value); }
		}

		/// <summary>
		/// The phase id for which the labor minimums are being calculated
		/// </summary>
		[MethodCertified]
		public int PhaseID {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required,
				Documentation="ADDED:6-27-12 jdoe 105380 pt8926 Labor minimums.")]
			get { return ReadInt(ATTR_PHASE); }
			set { Write(ATTR_PHASE, value); }
		}

		/// <summary>
		/// The id of the labor cost estimator session last used to modify this labor minimum
		/// </summary>
		public int LastModifiedSessionID {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required,
				Documentation="ADDED:6-27-12 jdoe 105380 pt8926 Labor minimums.")]
			get { return ReadInt(ATTR_LAST_MOD_SESSION_ID); }
			set { Write(ATTR_LAST_MOD_SESSION_ID, value); }
		}

		/// <summary>
		/// Whether this labor minimum was last modified by changes to the description
		/// </summary>
		public bool DescModified {
			// DescModified and AmountModified are independent flags set by callers; nothing in
			// this class sets or clears them when Description or Amount changes.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required,
				Documentation="ADDED:7-12-12 jdoe pt8926 More virtualization of labor minimums as items.")]
			get { return ReadBool(ATTR_DESC_MODIFIED); }
			set { Write(ATTR_DESC_MODIFIED, value); }
		}

		/// <summary>
		/// Whether this labor minimum was last modified by changes to the amount
		/// </summary>
		public bool AmountModified {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required,
				Documentation="ADDED:7-12-12 jdoe pt8926 More virtualization of labor minimums as items.")]
			get { return ReadBool(ATTR_AMT_MODIFIED); }
			set { Write(ATTR_AMT_MODIFIED, value); }
		}

		public bool PWI {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
				Documentation = "ADDED:9-27-12 jdoe 110840 Whether this labor minimum is marked PWI (Paid When Incurred)")]
			get { return ReadBool(ATTR_PAID_WHEN_INCURRED); }
			set { Write(ATTR_PAID_WHEN_INCURRED, value); }
		}

		/// <summary>
		/// Locked depends only on whether the lockedAmount attribute is present, not on its value,
		/// and it stays true until RemoveLockedAmount deletes the attribute.
		/// </summary>
		public bool Locked {
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return AttributeExists(ATTR_LOCKED_AMOUNT);  }
		}

		/// <summary>
		/// The modified amount for the MinimumDoc
		/// </summary>
		public double LockedAmount {
			// Read-only here: the value is changed only through SetLockedAmount and cleared
			// through RemoveLockedAmount, which keeps the presence check in Locked tied to those
			// two methods. Read it only when Locked is true, as GetAmount does.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required,
				Documentation="ADDED:6-27-12 asmith 105403 pt8925")]
			get { return ReadDouble(ATTR_LOCKED_AMOUNT); }
		}

		/// <summary>
		/// Concatenation of Category then Selector with no separator; for example, category DRY and
		/// selector 1/2 give DRY1/2.
		/// </summary>
		public string CatSelCode {
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return Category + Selector; }
		}

		/// <summary>
		/// Set the amount for this MinimumDoc
		/// </summary>
		public void SetLockedAmount(double amount) {
			// Sets the lockedAmount attribute that Locked and GetAmount check; Amount itself is
			// left unchanged, so removing the lock later falls back to it.
			WriteEmptyIsSig(ATTR_LOCKED_AMOUNT, amount);
		}
		
		/// <summary>
		/// Removes the modified amount, essentially un-locking it
		/// </summary>
		public void RemoveLockedAmount() {
			// Deleting the attribute rather than writing a value is what makes Locked false again,
			// so GetAmount falls back to Amount.
			RemoveAttribute(ATTR_LOCKED_AMOUNT);
		}

		/// <summary>
		/// Looks at the state of this MinimumDoc and determines what
		/// amount to use as assumed "truth".
		/// </summary>
		public double GetAmount() {
			// An entry that is not applied contributes nothing; this is checked before the lock,
			// so in this method a locked amount never reaches the total of a hidden or deleted
			// entry.
			if (!Apply) { return 0; }
			// Example: Amount 120 and lockedAmount 150 with Apply true give 150; after
			// RemoveLockedAmount the same entry gives 120; with Apply false, either case gives 0.
			return (!Locked
				        ? Amount
				        : LockedAmount);
		}

	}

}
