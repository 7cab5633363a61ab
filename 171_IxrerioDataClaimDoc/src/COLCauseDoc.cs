/*
 * Holds a set of boolean cause flags plus a free-text explanation, all stored as attributes on an
 * XML element tagged CAUSE. Every property reads its attribute through the XactDoc base helpers
 * (ReadBool or ReadString) and writes it through Write. Each is keyed by a static XMLTag looked up
 * once from XMLTagStrings, so the element itself is the only storage. The class keeps no child
 * elements or cached fields, and unlike CauseOfLossDoc it has no DestroySubElements override.
 * CauseOfLossDoc creates it as its Cause child.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class COLCauseDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ICOLCauseDoc
    {
        /// <summary>
        /// Creates the element from TAG_NAME alone. The [NotNull] overloads hand a peer or a parent
        /// XactDoc to the base constructor, and CauseOfLossDoc uses the parent form when it lazily
        /// builds its Cause child.
        /// </summary>
        public COLCauseDoc() : base(TAG_NAME)
        {
        }

        public COLCauseDoc([NotNull] COLCauseDoc peer) : base(peer)
        {
        }

        public COLCauseDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Tag under which this element is stored as the Cause child of CauseOfLossDoc; EleTag
        /// returns it as well.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAUSE");

        /// <summary>
        /// Each flag is an independent attribute: setting one neither clears nor implies any other,
        /// so several causes can be true at once.
        /// </summary>
        public bool DebrisAccumulation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_DEBRIS); }
            set { Write(ATTR_DEBRIS, value); }
        }

        internal static readonly XMLTag ATTR_DEBRIS = XMLTagStrings.GetTag("debris");

        /// <summary>
        /// ExcessiveDamWaterRelease and ExcessiveWaterRelease map to distinct attributes, damWater
        /// and water, and are read and written separately.
        /// </summary>
        public bool ExcessiveDamWaterRelease
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_DAM); }
            set { Write(ATTR_DAM, value); }
        }

        internal static readonly XMLTag ATTR_DAM = XMLTagStrings.GetTag("damWater");

        public bool ExcessiveWaterRelease
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_WATER); }
            set { Write(ATTR_WATER, value); }
        }

        internal static readonly XMLTag ATTR_WATER = XMLTagStrings.GetTag("water");

        /// <summary>
        /// FailureToUsePumps (usePumps) and InadequatePumps (pumps) are likewise separate
        /// attributes, despite their related names.
        /// </summary>
        public bool FailureToUsePumps
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_USEPUMPS); }
            set { Write(ATTR_USEPUMPS, value); }
        }

        internal static readonly XMLTag ATTR_USEPUMPS = XMLTagStrings.GetTag("usePumps");

        public bool ImproperBuilding
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_BUILDING); }
            set { Write(ATTR_BUILDING, value); }
        }

        internal static readonly XMLTag ATTR_BUILDING = XMLTagStrings.GetTag("building");

        public bool ImproperDiversionOfWater
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_DIVERSION); }
            set { Write(ATTR_DIVERSION, value); }
        }

        internal static readonly XMLTag ATTR_DIVERSION = XMLTagStrings.GetTag("diversion");

        public bool IgnoringFloodplainManagement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_FLOODPLAIN); }
            set { Write(ATTR_FLOODPLAIN, value); }
        }

        internal static readonly XMLTag ATTR_FLOODPLAIN = XMLTagStrings.GetTag("floodplain");

        public bool ImproperGrading
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_GRADING); }
            set { Write(ATTR_GRADING, value); }
        }

        internal static readonly XMLTag ATTR_GRADING = XMLTagStrings.GetTag("grading");

        public bool InadequatePumps
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_PUMPS); }
            set { Write(ATTR_PUMPS, value); }
        }

        internal static readonly XMLTag ATTR_PUMPS = XMLTagStrings.GetTag("pumps");

        /// <summary>
        /// InadequateSewerLines and NegligentMaintenanceOfSewerLines are stored under sewer and
        /// sewerMaint respectively, each with its own ReadBool and Write.
        /// </summary>
        public bool InadequateSewerLines
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_SEWER); }
            set { Write(ATTR_SEWER, value); }
        }

        internal static readonly XMLTag ATTR_SEWER = XMLTagStrings.GetTag("sewer");

        public bool NegligentMaintenanceOfSewerLines
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_MAINT); }
            set { Write(ATTR_MAINT, value); }
        }

        internal static readonly XMLTag ATTR_MAINT = XMLTagStrings.GetTag("sewerMaint");

        /// <summary>
        /// OtherFactors holds only a flag. Explanation is a separate string attribute, and its
        /// getter and setter do not consult this flag.
        /// </summary>
        public bool OtherFactors
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_OTHER); }
            set { Write(ATTR_OTHER, value); }
        }

        internal static readonly XMLTag ATTR_OTHER = XMLTagStrings.GetTag("other");

        /// <summary>
        /// Free text kept as a plain attribute through ReadString and Write, unlike the text fields
        /// of CauseOfLossDoc, which go through ReadEditorText as child elements.
        /// </summary>
        public string Explanation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_EXPLAIN); }
            set { Write(ATTR_EXPLAIN, value); }
        }

        internal static readonly XMLTag ATTR_EXPLAIN = XMLTagStrings.GetTag("explanation");

        /// <summary>
        /// Returns TAG_NAME so the base class handles this object under the CAUSE tag.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
