/*
 * Wraps one COVERAGE element of a project document and exposes its attributes as typed properties.
 * Each property reads or writes a single XML attribute through the inherited ReadInt, ReadDouble,
 * ReadBool, ReadString and Write helpers, so the element itself holds all the coverage state. Four
 * child documents (sub-limits, loss recap data, statement of loss, progress item) are built on
 * first read, cached in private fields and dropped by DestroySubElements. An additional coverage
 * points at its primary coverage through an associated-coverage string made of the "COV" prefix
 * and the primary's number. GetApplyTo follows that link through the owning project when the
 * project's flag is set.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement(SchemaNameOverride = "COVERAGE")]
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class CoverageDoc : BaseCoverageDoc
    {
        #region constants and statics

        /// <summary>
        /// Element tag passed to the parameterless and parent constructors and returned by EleTag.
        /// A subclass that does not override EleTag, such as FloodCoverageDoc, is written under
        /// this same tag.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE");
        private static readonly XMLTag ATTR_COVERAGE_TYPE = XMLTagStrings.GetTag("covType");

        /// <summary>
        /// Internal rather than private, so other code in the assembly can address the deductible
        /// attribute directly by this tag.
        /// </summary>
        internal static readonly XMLTag ATTR_DEDUCTIBLE = XMLTagStrings.GetTag("deductible");
        private static readonly XMLTag ATTR_APPLY_TO = XMLTagStrings.GetTag("applyTo");
        private static readonly XMLTag ATTR_CO_INSURANCE_PERCENT = XMLTagStrings.GetTag("coIns");
        private static readonly XMLTag ATTR_FACTOR = XMLTagStrings.GetTag("factor");
        private static readonly XMLTag ATTR_RESERVE_AMT = XMLTagStrings.GetTag("reserveAmt");
        private static readonly XMLTag ATTR_COMMENTS = XMLTagStrings.GetTag("comments");

        /// <summary>
        /// Serves two roles. IDPrefix hands it to the base class to read and write this element's
        /// own ID attribute, and AssociatedCoverageID prepends it when storing a link to another
        /// coverage, so both ids take the form COV followed by a number.
        /// </summary>
        private const string ID_PREFIX = "COV";

        private static readonly XMLTag ATTR_ASSOC_COV = XMLTagStrings.GetTag("assocCov");

        private static readonly XMLTag ATTR_ADDL_COV_TYPE = XMLTagStrings.GetTag("addlCovType");

        private static readonly XMLTag ATTR_SINGLE_LIMIT = XMLTagStrings.GetTag("singleItmLimit");

        private static readonly XMLTag ATTR_SUBJECT_TO_PRIMARY_LIMIT = XMLTagStrings.GetTag("subjToPrimaryLimit");

        /// <summary>
        /// integer reference id of shared deductible coverage, or 0 if no sharing
        /// </summary>
        private static readonly XMLTag ATTR_SHARED_DEDUCTIBLE_REFID = XMLTagStrings.GetTag("sharedDeductibleRefID");
        /// <summary>
        /// integer reference id of shared limit coverage, or 0 if no sharing
        /// </summary>
        private static readonly XMLTag ATTR_SHARED_LIMIT_REFID = XMLTagStrings.GetTag("sharedLimitRefID");

        private static readonly XMLTag ATTR_SET_ROOFING_FACTOR_DEFAULT = XMLTagStrings.GetTag("setRoofingFactorDefault");

        private static readonly XMLTag ATTR_SITE = XMLTagStrings.GetTag("site");

        private static readonly XMLTag ATTR_COVERAGE_CODE = XMLTagStrings.GetTag("coverageCode");
        private static readonly XMLTag ATTR_CAUSE_OF_LOSS = XMLTagStrings.GetTag("causeOfLoss");
        private static readonly XMLTag ATTR_COMMENT_CODE = XMLTagStrings.GetTag("commentCode");
        private static readonly XMLTag ATTR_REASON_CODE = XMLTagStrings.GetTag("reasonCode");
        private static readonly XMLTag ATTR_COVERAGE_OPTIONS_CODE = XMLTagStrings.GetTag("coverageOptionsCode");

        /// <summary>
        /// Value indicating whether a coverage should be treated as Removal Protection
        /// </summary>
        /// <remarks>XMD-133</remarks>
        private static readonly XMLTag ATTR_REMOVAL_PROTECTION = XMLTagStrings.GetTag("removalProtection");

        /// <summary>
        /// Reference id of another coverage that this coverage will be "combined" with (generally to calculate percentage of other coverage limit)
        /// </summary>
        /// <remarks>XMD-133</remarks>
        private static readonly XMLTag ATTR_COMBINED_COV_REF_ID = XMLTagStrings.GetTag("combinedCovRefID");

        /// <summary>
        /// Reference id of another coverage that will serve as the basis for the calculation of this coverage's policy limit
        /// </summary>
        /// <remarks>XMD-133</remarks>
        private static readonly XMLTag ATTR_POLICY_LIMIT_PCT_OF_REF_ID = XMLTagStrings.GetTag("policyLimitPctOfRefID");

        #endregion

        /// <summary>
        /// Cached child documents, each null until its property getter first runs.
        /// DestroySubElements resets them so that the next read builds a fresh child.
        /// </summary>
        private SubLimitsDoc _sublimitsDoc;

        private LossDataDoc _lossRecapData;
        private StatementOfLossDoc _solDoc;
        private ProgressItemDoc _progressItem;

        public CoverageDoc() : base(TAG_NAME) { }
        /// <summary>
        /// Copy constructor delegating to the base peer constructor. The cached child fields are
        /// not set here, so they start null and are rebuilt on demand by their getters.
        /// </summary>
        public CoverageDoc([NotNull] CoverageDoc peer) : base(peer) { }
        public CoverageDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

        protected override void DestroySubElements()
        {
            // Only the references are cleared here, and the base call afterwards does its own
            // teardown. Any later read of SubLimits, LossRecapData, SOLData or ProgressItem
            // constructs a new child with this coverage as parent.
            _sublimitsDoc = null;
            _lossRecapData = null;
            _solDoc = null;
            _progressItem = null;

            base.DestroySubElements();
        }

        /// <summary>
        /// CoverageCode, CauseOfLoss, CommentCode and CoverageOptionsCode have private setters, so
        /// from outside the class they are set through this method; ReasonCode can also be set
        /// directly. Each argument is written straight to its own attribute, in the order shown.
        /// </summary>
        public void SetCoverageOptionProperties(string coverageOptionsCode, string coverageCode, string coverageCauseOfLoss, string coverageCommentCode, string coverageReasonCode)
        {
            CoverageOptionsCode = coverageOptionsCode;
            CoverageCode = coverageCode;
            CauseOfLoss = coverageCauseOfLoss;
            CommentCode = coverageCommentCode;
            ReasonCode = coverageReasonCode;
        }

        public void RemoveLossRecapData()
        {
            // Drops only the cached reference. Because the LossRecapData getter creates a child
            // whenever the field is null, the next read returns a new LossDataDoc rather than the
            // removed one.
            _lossRecapData = null;
        }

        /// <summary>
        /// Used instead of just querying ApplyTo. For an additional coverage, when the project's reset-reprice flag is set,
        /// returns the apply-to value of the associated primary coverage.
        /// </summary>
        /// <remarks>PT:7562</remarks>
        public CovApplyTo GetApplyTo()
        {
            // Only additional coverages are redirected. A coverage whose associated id is 0 or
            // whose additional type is None always returns its own stored value.
            if (IsAdditionalCoverage)
            {
                // If CustomData is absent or is not a ProjectDoc, the cast yields null and the
                // method falls through to this coverage's own ApplyTo.
                ProjectDoc project = CustomData as ProjectDoc;

                CoverageDoc primaryCoverage;
                // All three conditions must hold: a project is present,
                // IsDefect28Su11ResetRepriceFlagSet returns true, and a coverage is found for
                // AssociatedCoverageID. For example, with AssociatedCoverage "COV4" and a project
                // holding coverage 4, the result is coverage 4's ApplyTo; if coverage 4 is not
                // found, this coverage's own value is used.
                if ((project != null) &&
                    project.IsDefect28Su11ResetRepriceFlagSet() &&
                    project.Get(AssociatedCoverageID, out primaryCoverage))
                {
                    return primaryCoverage.ApplyTo;
                }
            }
            return ApplyTo;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public override string IDPrefix
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return ID_PREFIX;
            }
        }

        /// <summary>
        /// Stored as an integer attribute and cast on read. A stored number that matches no
        /// CovBaseType member comes back as an unnamed enum value rather than failing.
        /// </summary>
        public CovBaseType Type
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (CovBaseType)ReadInt(ATTR_COVERAGE_TYPE);
            }
            set
            {
                Write(ATTR_COVERAGE_TYPE, (int)value);
            }
        }

        public double Deductible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_DEDUCTIBLE);
            }
            set
            {
                Write(ATTR_DEDUCTIBLE, value);
            }
        }

        /// <summary>
        /// The getter is private, so callers outside the class read the apply-to value through
        /// GetApplyTo, which may substitute the primary coverage's value. The setter stays public.
        /// </summary>
        public CovApplyTo ApplyTo
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            private get
            {
                return (CovApplyTo)ReadInt(ATTR_APPLY_TO);
            }
            set
            {
                Write(ATTR_APPLY_TO, (int)value);
            }
        }

        public int CoInsurancePercent
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_CO_INSURANCE_PERCENT);
            }
            set
            {
                Write(ATTR_CO_INSURANCE_PERCENT, value);
            }
        }

        public int Factor
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_FACTOR);
            }
            set
            {
                Write(ATTR_FACTOR, value);
            }
        }

        public double ReserveAmount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_RESERVE_AMT);
            }
            set
            {
                Write(ATTR_RESERVE_AMT, value);
            }
        }

        [NotNull]
        public string Note
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_COMMENTS);
            }
            set
            {
                WriteEditorText(ATTR_COMMENTS, value);
            }
        }

        [NotNull]
        public string AssociatedCoverage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_ASSOC_COV);
            }
            set
            {
                Write(ATTR_ASSOC_COV, value);
            }
        }

        /// <summary>
        /// Derived from AssociatedCoverage rather than stored separately, so setting either
        /// property changes both.
        /// </summary>
        public int AssociatedCoverageID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // The first three characters are dropped whatever they are. Example: "COV12" has
                // length 5, which is at least 4, so Substring(3) gives "12" and the result is 12.
                // "COV" or an empty string is shorter than 4 and yields 0. A remainder that is not
                // an integer makes Convert.ToInt32 throw FormatException.
                const int cLen = 3;

                string s = AssociatedCoverage;
                return s.Length >= (ID_PREFIX.Length + 1)
                    ? Convert.ToInt32(s.Substring(cLen))
                    : 0;
            }
            set
            {
                // Writes the prefix and number with no padding, so 12 becomes "COV12". Setting 0
                // stores "COV0", which has length 4 and is read back as 0.
                AssociatedCoverage = ID_PREFIX + value;
            }
        }

        /// <summary>
        /// Stored as an integer and cast on read. None is the value that IsAdditionalCoverage
        /// treats as not additional.
        /// </summary>
        public AdditionalCovType AdditionalCoverageType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (AdditionalCovType)ReadInt(ATTR_ADDL_COV_TYPE);
            }
            set
            {
                Write(ATTR_ADDL_COV_TYPE, (int)value);
            }
        }

        public double AdditionalCoverageSingleItemLimit
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_SINGLE_LIMIT);
            }
            set
            {
                Write(ATTR_SINGLE_LIMIT, value);
            }
        }

        public bool AdditionalCoverageSubjectToPrimaryCoverageLimit
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_SUBJECT_TO_PRIMARY_LIMIT);
            }
            set
            {
                Write(ATTR_SUBJECT_TO_PRIMARY_LIMIT, value);
            }
        }

        //pt:7680
        public int SharedDeductibleRefID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_SHARED_DEDUCTIBLE_REFID);
            }
            set
            {
                Write(ATTR_SHARED_DEDUCTIBLE_REFID, value);
            }
        }

        //pt:7680
        public int SharedLimitRefID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_SHARED_LIMIT_REFID);
            }
            set
            {
                Write(ATTR_SHARED_LIMIT_REFID, value);
            }
        }

        public bool SetRoofingFactorDefault
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_SET_ROOFING_FACTOR_DEFAULT);
            }
            set
            {
                Write(ATTR_SET_ROOFING_FACTOR_DEFAULT, value);
            }
        }

        /// <summary>
        /// Value indicating which "site" the coverage applies to
        /// </summary>
        /// <remarks>PT:8599</remarks>
        //pt:11021
        public string Site
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                Documentation = "ADDED:4-6-12 jdoe 101520 pt6870")]
            get { return ReadString(ATTR_SITE); }
            set { Write(ATTR_SITE, value); }
        }

        /// <summary>
        /// The setter is private; from outside the class this value is set through
        /// SetCoverageOptionProperties.
        /// </summary>
        public string CoverageCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                Documentation = "ADDED:4-24-12 jdoe 102357 pt6870")]
            get { return ReadString(ATTR_COVERAGE_CODE); }
            private set { Write(ATTR_COVERAGE_CODE, value); }
        }

        public string CauseOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                Documentation = "ADDED:4-24-12 jdoe 102357 pt6870")]
            get { return ReadString(ATTR_CAUSE_OF_LOSS); }
            private set { Write(ATTR_CAUSE_OF_LOSS, value); }
        }

        public string CommentCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                Documentation = "ADDED:4-24-12 jdoe 102357 pt6870")]
            get { return ReadString(ATTR_COMMENT_CODE); }
            private set { Write(ATTR_COMMENT_CODE, value); }
        }

        public string ReasonCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                Documentation = "ADDED:4-24-12 jdoe 102357 pt6870")]
            get { return ReadString(ATTR_REASON_CODE); }
            set { Write(ATTR_REASON_CODE, value); }
        }

        public string CoverageOptionsCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                Documentation = "ADDED:4-24-12 jdoe 102357 pt6870")]
            get { return ReadString(ATTR_COVERAGE_OPTIONS_CODE); }
            private set { Write(ATTR_COVERAGE_OPTIONS_CODE, value); }
        }

        /// <summary>
        /// Value indicating that a coverage is actually "Removal Protection". In this case the coverage will be
        /// calculated to add an amount for Removal Protection on the Summary page and will not add as a coverage.
        /// </summary>
        public bool IsRemovalProtection
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true,
                Documentation = "ADDED: 8 May 2013; asmith; XMD-133")]
            get { return ReadBool(ATTR_REMOVAL_PROTECTION); }
            set { Write(ATTR_REMOVAL_PROTECTION, value); }
        }

        /// <summary>
        /// Value providing a 'reference coverage id' for another coverage, allowing this coverage to reference
        /// the other coverage in percentage calculation.
        /// </summary>
        public int CombinedCoverageRefID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true,
                Documentation = "ADDED: 8 May 2013; asmith; XMD-133")]
            get { return ReadInt(ATTR_COMBINED_COV_REF_ID); }
            set { Write(ATTR_COMBINED_COV_REF_ID, value); }
        }

        /// <summary>
        /// Value to store a 'ref id' for another coverage that will serve as the basis for this coverage's policy limit
        /// </summary>
        public int PolicyLimitPercentOfRefID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true,
                Documentation = "ADDED: 9 May 2013; asmith; XMD-133")]
            get { return ReadInt(ATTR_POLICY_LIMIT_PCT_OF_REF_ID); }
            set { Write(ATTR_POLICY_LIMIT_PCT_OF_REF_ID, value); }
        }

        #region post-deserialization conveniences

        /// <summary>
        /// Requires both a positive associated ID and a type other than None; either alone
        /// does not make this an additional coverage.
        /// </summary>
        public bool IsAdditionalCoverage
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // For example, "COV3" with type None and "COV0" with CodeUpgrade both give false,
                // while "COV3" with CodeUpgrade gives true.
                return AssociatedCoverageID > 0 && AdditionalCoverageType != AdditionalCovType.None;
            }
        }

        public bool IsAdditionalUpgradeCoverage
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Only CodeUpgrade, RoofReplacementAssistance and DemolitionCost count as
                // upgrades, and only when the coverage already qualifies as additional. Every
                // other type, and any coverage that is not additional, falls through to false.
                if (IsAdditionalCoverage)
                {
                    switch (AdditionalCoverageType)
                    {
                        case AdditionalCovType.CodeUpgrade:
                        case AdditionalCovType.RoofReplacementAssistance:
                        case AdditionalCovType.DemolitionCost:
                            return true;
                    }
                }
                return false;
            }
        }

        #endregion

        #region subdocs

        [NotNull]
        public SubLimitsDoc SubLimits
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                // Built on first read with this coverage as parent, then cached. The getter
                // therefore never returns null, and repeated reads return the same instance until
                // DestroySubElements clears it.
                if (_sublimitsDoc == null)
                {
                    _sublimitsDoc = new SubLimitsDoc(this);
                }
                return _sublimitsDoc;
            }
            set
            {
                // The setter does not replace the cached child. It goes through the getter,
                // creating the child if needed, and passes value to that child's Assign.
                SubLimits.Assign(value);
            }
        }

        [NotNull]
        public LossDataDoc LossRecapData
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_lossRecapData == null)
                {
                    // Same lazy pattern as SubLimits. RemoveLossRecapData is a second path that
                    // resets this field, besides DestroySubElements.
                    _lossRecapData = new LossDataDoc(this);
                }
                return _lossRecapData;
            }
            set
            {
                // As with SubLimits, the passed document is handed to Assign on the held child
                // rather than stored in the field.
                LossRecapData.Assign(value);
            }
        }

        [NotNull]
        public StatementOfLossDoc SOLData
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_solDoc == null)
                {
                    // Created lazily with this coverage as parent and kept until
                    // DestroySubElements clears the field.
                    _solDoc = new StatementOfLossDoc(this);
                }
                return _solDoc;
            }
            set
            {
                SOLData.Assign(value);
            }
        }

        [NotNull]
        public ProgressItemDoc ProgressItem
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_progressItem == null)
                {
                    // Created lazily with this coverage as parent. The setter below likewise
                    // routes through this getter before calling Assign.
                    _progressItem = new ProgressItemDoc(this);
                }
                return _progressItem;
            }
            set
            {
                ProgressItem.Assign(value);
            }
        }

        #endregion
    }
}
