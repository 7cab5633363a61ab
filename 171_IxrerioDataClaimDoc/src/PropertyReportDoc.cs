/*
 * Maps a PROPERTY_REPORT XML element to typed properties that record which items were enclosed,
 * how coverage was verified, how the loss was described and adjusted, and follow-up notes. Each
 * property is a thin getter/setter pair over one static XMLTag. Getters read through ReadBool,
 * ReadString, ReadInt, ReadDouble or ReadEditorText; setters write back under the same tag with
 * Write or WriteEditorText. The class declares no instance fields, so all values live in the
 * element held by XactDoc. Flags and their descriptions are separate attributes, and nothing in
 * this class keeps them consistent with each other.
 */
namespace Ixrerio.Data.ClaimDoc
{
    using System;

    using Core.Sys;

    /// <summary>
    /// TotalReserve is only stored and returned here, never computed, which matches the
    /// no-monetary-calculations marking.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class PropertyReportDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IPropertyReportDoc
    {
        /// <summary>
        /// Element name that the default and parent constructors pass to the XactDoc base.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROPERTY_REPORT");

        /// <summary>
        /// Enclosure flag tags, each read and written by one Enclosed property. The strings are the
        /// stored XML attribute names, so changing one stops matching data written under the old
        /// name.
        /// </summary>
        internal static readonly XMLTag ATTR_ENC_POL = XMLTagStrings.GetTag("encPOL");

        internal static readonly XMLTag ATTR_ENC_SOI = XMLTagStrings.GetTag("encSOI");

        internal static readonly XMLTag ATTR_ENC_CI = XMLTagStrings.GetTag("encCI");

        internal static readonly XMLTag ATTR_ENC_DE = XMLTagStrings.GetTag("encDE");

        internal static readonly XMLTag ATTR_ENC_D = XMLTagStrings.GetTag("encD");

        internal static readonly XMLTag ATTR_ENC_RCF = XMLTagStrings.GetTag("encRCF");

        internal static readonly XMLTag ATTR_ENC_V = XMLTagStrings.GetTag("encV");

        /// <summary>
        /// Backs EnclosedISOCS, although its XML name differs from the property name. Keep this
        /// string as is when renaming the property.
        /// </summary>
        internal static readonly XMLTag ATTR_ENC_ISOCS = XMLTagStrings.GetTag("encPILR");

        internal static readonly XMLTag ATTR_ENC_PR = XMLTagStrings.GetTag("encPR");

        internal static readonly XMLTag ATTR_ENC_O1 = XMLTagStrings.GetTag("encO1");

        internal static readonly XMLTag ATTR_ENC_O2 = XMLTagStrings.GetTag("encO2");

        /// <summary>
        /// Description tags for the two "other" enclosures, read as strings. Each is independent of
        /// its encO1 or encO2 flag.
        /// </summary>
        internal static readonly XMLTag ATTR_ENC_O1_DESC = XMLTagStrings.GetTag("encO1Desc");

        internal static readonly XMLTag ATTR_ENC_O2_DESC = XMLTagStrings.GetTag("encO2Desc");

        /// <summary>
        /// Integer attribute read with ReadInt by NumPhotos.
        /// </summary>
        internal static readonly XMLTag ATTR_NUM_PHOTOS = XMLTagStrings.GetTag("numPhotos");

        /// <summary>
        /// Read and written as a string by CovAnalysis.
        /// </summary>
        internal static readonly XMLTag ATTR_COV_ANALYSIS = XMLTagStrings.GetTag("covAnalysis");

        /// <summary>
        /// Three coverage-verification flags. Each is a separate attribute, so any combination,
        /// including all or none, can be stored.
        /// </summary>
        internal static readonly XMLTag ATTR_COV_V_IP = XMLTagStrings.GetTag("covVIP");

        internal static readonly XMLTag ATTR_COV_V_AA = XMLTagStrings.GetTag("covAA");

        internal static readonly XMLTag ATTR_COV_V_CA = XMLTagStrings.GetTag("covCA");

        /// <summary>
        /// Free-text descriptions; descCause backs CauseDesc and descRisk backs DescRisk.
        /// </summary>
        internal static readonly XMLTag ATTR_DESC_RISK = XMLTagStrings.GetTag("descRisk");

        internal static readonly XMLTag ATTR_DESC_CAUSE = XMLTagStrings.GetTag("descCause");

        /// <summary>
        /// Adjustment flags and their description. As with the coverage flags, nothing enforces
        /// that only one flag is set.
        /// </summary>
        internal static readonly XMLTag ATTR_ADJ_WKST_ATT = XMLTagStrings.GetTag("adjWkstAtt");

        internal static readonly XMLTag ATTR_ADJ_PER_ADJ = XMLTagStrings.GetTag("adjPerAdj");

        internal static readonly XMLTag ATTR_ADJ_PER_INV = XMLTagStrings.GetTag("adjPerInv");

        internal static readonly XMLTag ATTR_ADJ_DESC = XMLTagStrings.GetTag("adjDesc");

        /// <summary>
        /// Free-text attribute backing ToBeDone.
        /// </summary>
        internal static readonly XMLTag ATTR_TO_BE_DONE = XMLTagStrings.GetTag("toBeDone");

        /// <summary>
        /// AdditionalComments uses this tag as a child element through the editor-text helpers, not
        /// as an attribute.
        /// </summary>
        internal static readonly XMLTag ATTR_ADD_COMMENTS = XMLTagStrings.GetTag("addComments");

        /// <summary>
        /// Subrogation, salvage and agent-contact each pair a flag with a description attribute.
        /// Setting or clearing a flag leaves its description untouched.
        /// </summary>
        internal static readonly XMLTag ATTR_SUBROGATION = XMLTagStrings.GetTag("subrogation");

        internal static readonly XMLTag ATTR_SUBROGATION_DESC = XMLTagStrings.GetTag("subrogationDesc");

        internal static readonly XMLTag ATTR_SALVAGE = XMLTagStrings.GetTag("salvage");

        internal static readonly XMLTag ATTR_SALVAGE_DESC = XMLTagStrings.GetTag("salvageDesc");

        internal static readonly XMLTag ATTR_A_CONTACTED = XMLTagStrings.GetTag("aContacted");

        internal static readonly XMLTag ATTR_A_CONTACTED_DESC = XMLTagStrings.GetTag("aContactedDesc");

        /// <summary>
        /// Kept as a string, so a value such as "007-A" is stored exactly as written rather than
        /// parsed as a number.
        /// </summary>
        internal static readonly XMLTag ATTR_REPORT_NUM = XMLTagStrings.GetTag("reportNumber");

        /// <summary>
        /// Double attribute read with ReadDouble by TotalReserve.
        /// </summary>
        internal static readonly XMLTag ATTR_TOTAL_RESERVE = XMLTagStrings.GetTag("totalReserve");

        /// <summary>
        /// Creates an instance with no parent, naming its element with TAG_NAME.
        /// </summary>
        public PropertyReportDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Hands the peer to the XactDoc constructor, which decides what is taken from it.
        /// </summary>
        public PropertyReportDoc(PropertyReportDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Passes the parent together with TAG_NAME, so the element is created under that document
        /// with this class's tag.
        /// </summary>
        public PropertyReportDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Every bool property below follows this pattern: the getter carries the schema metadata
        /// (an optional xbool attribute marked for review) and reads its tag with ReadBool, and the
        /// setter writes the value back under the same tag.
        /// </summary>
        public bool EnclosedProofOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_POL); }
            set { Write(ATTR_ENC_POL, value); }
        }

        public bool EnclosedStatementOfInsured
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_SOI); }
            set { Write(ATTR_ENC_SOI, value); }
        }

        public bool EnclosedContentsInventory
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_CI); }
            set { Write(ATTR_ENC_CI, value); }
        }

        public bool EnclosedDetailedEstimate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_DE); }
            set { Write(ATTR_ENC_DE, value); }
        }

        public bool EnclosedDiagrams
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_D); }
            set { Write(ATTR_ENC_D, value); }
        }

        public bool EnclosedRepCostForm
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_RCF); }
            set { Write(ATTR_ENC_RCF, value); }
        }

        public bool EnclosedValuation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_V); }
            set { Write(ATTR_ENC_V, value); }
        }

        public bool EnclosedISOCS
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_ISOCS); }
            set { Write(ATTR_ENC_ISOCS, value); }
        }

        public bool EnclosedPublicRecords
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_PR); }
            set { Write(ATTR_ENC_PR, value); }
        }

        public bool EnclosedOther1
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_O1); }
            set { Write(ATTR_ENC_O1, value); }
        }

        public bool EnclosedOther2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ENC_O2); }
            set { Write(ATTR_ENC_O2, value); }
        }

        /// <summary>
        /// String descriptions for the "other" enclosures. Each is stored whatever the state of
        /// EnclosedOther1 or EnclosedOther2.
        /// </summary>
        public string EnclosedOther1Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ENC_O1_DESC); }
            set { Write(ATTR_ENC_O1_DESC, value); }
        }

        public string EnclosedOther2Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ENC_O2_DESC); }
            set { Write(ATTR_ENC_O2_DESC, value); }
        }

        /// <summary>
        /// Read with ReadInt and written as given; this class checks no range, so a negative count
        /// is stored unchanged.
        /// </summary>
        public int NumPhotos
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_NUM_PHOTOS); }
            set { Write(ATTR_NUM_PHOTOS, value); }
        }

        /// <summary>
        /// Each verification source has its own flag, so setting one leaves the other two as they
        /// were.
        /// </summary>
        public bool CoverageVerifiedInsuredPolicy
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_COV_V_IP); }
            set { Write(ATTR_COV_V_IP, value); }
        }

        public bool CoverageVerifiedAgentAdvice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_COV_V_AA); }
            set { Write(ATTR_COV_V_AA, value); }
        }

        public bool CoverageVerfiedCompanyAdvice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_COV_V_CA); }
            set { Write(ATTR_COV_V_CA, value); }
        }

        /// <summary>
        /// Read and written as a string under the covAnalysis tag.
        /// </summary>
        public string CovAnalysis
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_COV_ANALYSIS); }
            set { Write(ATTR_COV_ANALYSIS, value); }
        }

        /// <summary>
        /// Reads descCause; the next property, DescRisk, reads descRisk. Keep each property tied to
        /// its own tag when editing.
        /// </summary>
        public string CauseDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_DESC_CAUSE); }
            set { Write(ATTR_DESC_CAUSE, value); }
        }

        public string DescRisk
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_DESC_RISK); }
            set { Write(ATTR_DESC_RISK, value); }
        }

        /// <summary>
        /// Adjustment flags share the xbool pattern; AdjustmentDesc below holds the related text in
        /// its own attribute.
        /// </summary>
        public bool AdjustmentWorksheetAttached
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ADJ_WKST_ATT); }
            set { Write(ATTR_ADJ_WKST_ATT, value); }
        }

        public bool AdjustmentPerAdjuster
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ADJ_PER_ADJ); }
            set { Write(ATTR_ADJ_PER_ADJ, value); }
        }

        public bool AdjustmentPerInv
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ADJ_PER_INV); }
            set { Write(ATTR_ADJ_PER_INV, value); }
        }

        public string AdjustmentDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ADJ_DESC); }
            set { Write(ATTR_ADJ_DESC, value); }
        }

        /// <summary>
        /// Flag and SubrogationDesc are written independently, so clearing this flag does not
        /// remove an existing description.
        /// </summary>
        public bool Subrogation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_SUBROGATION); }
            set { Write(ATTR_SUBROGATION, value); }
        }

        public string SubrogationDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_SUBROGATION_DESC); }
            set { Write(ATTR_SUBROGATION_DESC, value); }
        }

        /// <summary>
        /// Same flag-plus-description pairing as Subrogation, backed by salvage and salvageDesc.
        /// </summary>
        public bool Salvage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_SALVAGE); }
            set { Write(ATTR_SALVAGE, value); }
        }

        public string SalvageDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_SALVAGE_DESC); }
            set { Write(ATTR_SALVAGE_DESC, value); }
        }

        /// <summary>
        /// Optional free-text attribute read with ReadString under toBeDone.
        /// </summary>
        public string ToBeDone
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_TO_BE_DONE); }
            set { Write(ATTR_TO_BE_DONE, value); }
        }

        /// <summary>
        /// AgentContactedDesc stores its text separately, and neither property reads the other.
        /// </summary>
        public bool AgentContacted
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_A_CONTACTED); }
            set { Write(ATTR_A_CONTACTED, value); }
        }

        public string AgentContactedDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_A_CONTACTED_DESC); }
            set { Write(ATTR_A_CONTACTED_DESC, value); }
        }

        /// <summary>
        /// The only member stored as a child element (zero or one occurrence) instead of an
        /// attribute, so it goes through ReadEditorText and WriteEditorText.
        /// </summary>
        public string AdditionalComments
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return ReadEditorText(ATTR_ADD_COMMENTS); }
            set { WriteEditorText(ATTR_ADD_COMMENTS, value); }
        }

        /// <summary>
        /// Optional string attribute; the value is returned exactly as stored, with no numeric
        /// parsing.
        /// </summary>
        public string ReportNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_REPORT_NUM); }
            set { Write(ATTR_REPORT_NUM, value); }
        }

        /// <summary>
        /// Read with ReadDouble and written unchanged; this class applies no rounding or currency
        /// handling to the amount.
        /// </summary>
        public double TotalReserve
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_TOTAL_RESERVE); }
            set { Write(ATTR_TOTAL_RESERVE, value); }
        }
    }
}
