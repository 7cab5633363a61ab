/*
 * Models the PRELIMINARY_RPT element. It is the parent of ten child documents: advance payment,
 * basement, building, contents, enclosures, exterior structure, exterior walls, foundation,
 * occupancy and origin. It also carries its own attributes for report date, body of water,
 * distance, coverage source, policy form, program and edition. Each child is created on first read
 * through its parent constructor, then cached in a private field until DestroySubElements drops
 * it. Enum attributes pass through lazily built EnumDbUIList tables. The explicit interface
 * members expose the whole tree to Jalterel's IPreliminaryRptDoc, casting enums by number.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class PreliminaryRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc
    {
        /// <summary>
        /// The child members of the interface are get-only and return the same cached child the
        /// public property creates. A caller working through IPreliminaryRptDoc therefore also
        /// triggers creation, and can change a child but not replace it.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IAdvanceDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.AdvancePayment { get { return AdvancePayment; } }
        Jalterel.Core.Project.ClaimDoc.IBasementDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Basement { get { return Basement; } }
        Jalterel.Core.Project.ClaimDoc.IBuildingDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Building { get { return Building; } }
        Jalterel.Core.Project.ClaimDoc.IContentsDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Contents { get { return Contents; } }
        /// <summary>
        /// CoverageVerifiedFrom, Edition, Form and Program are each cast by underlying number.
        /// Every Jalterel enum must therefore number its members the same way as the local one,
        /// Edition79, Edition82 and Edition83 included.
        /// </summary>
        Jalterel.Core.Project.VerifiedFromEnum Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.CoverageVerifiedFrom { get { return (Jalterel.Core.Project.VerifiedFromEnum)CoverageVerifiedFrom; } set { CoverageVerifiedFrom = (VerifiedFromEnum)value; } }
        Jalterel.Core.Project.EditionEnum Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Edition { get { return (Jalterel.Core.Project.EditionEnum)Edition; } set { Edition = (EditionEnum)value; } }
        Jalterel.Core.Project.ClaimDoc.IDocumentsDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Enclosures { get { return Enclosures; } }
        Jalterel.Core.Project.ClaimDoc.IExtStructDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.ExteriorStructure { get { return ExteriorStructure; } }
        Jalterel.Core.Project.ClaimDoc.IExtWallsDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.ExteriorWalls { get { return ExteriorWalls; } }
        Jalterel.Core.Project.FormEnum Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Form { get { return (Jalterel.Core.Project.FormEnum)Form; } set { Form = (FormEnum)value; } }
        Jalterel.Core.Project.ClaimDoc.IFoundationDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Foundation { get { return Foundation; } }
        Jalterel.Core.Project.ClaimDoc.IOccupancyDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Occupancy { get { return Occupancy; } }
        Jalterel.Core.Project.ClaimDoc.IOriginDoc Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Origin { get { return Origin; } }
        Jalterel.Core.Project.ProgramEnum Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.Program { get { return (Jalterel.Core.Project.ProgramEnum)Program; } set { Program = (ProgramEnum)value; } }
        /// <summary>
        /// Uses SaveFormat.Date to match the ReadDate and WriteDate pair behind ReportDate.
        /// OriginDoc's times use SaveFormat.DateTime instead.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc.ReportDate { get { return ReportDate.DateTime; } set { ReportDate = new XWDateTime(value, SaveFormat.Date); } }

        /// <summary>
        /// Builds a standalone report element. The peer overload copies through the base, and the
        /// parent overload nests the report under another XactDoc.
        /// </summary>
        public PreliminaryRptDoc() : base(TAG_NAME) { }

        public PreliminaryRptDoc([NotNull] PreliminaryRptDoc peer) : base(peer) { }

        public PreliminaryRptDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Overrides a base hook and forgets all ten cached child wrappers, so each lazy getter
        /// builds a new one from this doc on its next call. The four enum tables are kept because
        /// they hold fixed entries and no document data. Any new child field must also be cleared
        /// here, or it would keep pointing at the old child.
        /// </summary>
        protected override void DestroySubElements()
        {
            _enclosuresDoc = null;
            _advanceDoc = null;
            _basementDoc = null;
            _buildingDoc = null;
            _contentsDoc = null;
            _structDoc = null;
            _wallsDoc = null;
            _foundationDoc = null;
            _occupancyDoc = null;
            _originDoc = null;
        }

        public EnumDbUIList<VerifiedFromEnum> VerifiedFromList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Holds three coverage sources. The table is built on first use and then reused
                // for every read and write of CoverageVerifiedFrom.
                if (_verifiedFromList == null)
                    _verifiedFromList = new EnumDbUIList<VerifiedFromEnum>(VerifiedFromEnum.Agents,
                                                                           new EnumDbUI<VerifiedFromEnum>(
                                                                               VerifiedFromEnum.Agents, "Agent's Daily",
                                                                               RS.CLMDOC_AGT_DAILY),
                                                                           new EnumDbUI<VerifiedFromEnum>(
                                                                               VerifiedFromEnum.Policy,
                                                                               "Insured's Policy", RS.CLMDOC_INS_POL),
                                                                           new EnumDbUI<VerifiedFromEnum>(
                                                                               VerifiedFromEnum.NFIP, "NFIP",
                                                                               RS.CLMDOC_NFIP));

                return _verifiedFromList;
            }
        }

        public EnumDbUIList<FormEnum> FormList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Holds three policy forms, Dwelling, General Property and RCBAP. Form reads and
                // writes through this table.
                if (_formList == null)
                    _formList = new EnumDbUIList<FormEnum>(FormEnum.Dwelling,
                                                           new EnumDbUI<FormEnum>(FormEnum.Dwelling, "Dwelling",
                                                                                  RS.CLMDOC_DWELL),
                                                           new EnumDbUI<FormEnum>(FormEnum.GeneralProperty,
                                                                                  "General Property",
                                                                                  RS.CLMDOC_GEN_PROP),
                                                           new EnumDbUI<FormEnum>(FormEnum.RCBAP, "RCBAP",
                                                                                  RS.CLMDOC_RCBAP));

                return _formList;
            }
        }

        public EnumDbUIList<ProgramEnum> ProgramList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Holds two entries, Emergency and Regular. Program reads and writes through this
                // table.
                if (_programList == null)
                    _programList = new EnumDbUIList<ProgramEnum>(ProgramEnum.Emergency,
                                                                 new EnumDbUI<ProgramEnum>(ProgramEnum.Emergency,
                                                                                           "Emergency",
                                                                                           RS.CLMDOC_EMERGENCY),
                                                                 new EnumDbUI<ProgramEnum>(ProgramEnum.Regular,
                                                                                           "Regular", RS.CLMDOC_REG));

                return _programList;
            }
        }

        public EnumDbUIList<EditionEnum> EditionList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Each edition entry uses the same text for both strings. The two-digit edition,
                // such as 82, is therefore what lands in the attribute whichever string GetDbValue
                // returns.
                if (_editionList == null)
                    _editionList = new EnumDbUIList<EditionEnum>(EditionEnum.Edition79,
                                                                 new EnumDbUI<EditionEnum>(EditionEnum.Edition79, "79",
                                                                                           "79"),
                                                                 new EnumDbUI<EditionEnum>(EditionEnum.Edition82, "82",
                                                                                           "82"),
                                                                 new EnumDbUI<EditionEnum>(EditionEnum.Edition83, "83",
                                                                                           "83"));

                return _editionList;
            }
        }

        [NotNull]
        public AdvanceDoc AdvancePayment
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // Created on first access with this doc as parent and cached until
                // DestroySubElements clears it. NotNull holds because the getter fills the field
                // before returning it.
                if (_advanceDoc == null)
                    _advanceDoc = new AdvanceDoc(this);
                return _advanceDoc;
            }

            // The setter does not store value. It fetches the child held here, creating it if
            // needed, and calls Assign on it, so the cached reference and its tie to this parent
            // stay the same. Every child setter below follows this pattern.
            set { AdvancePayment.Assign(value); }
        }

        [NotNull]
        public BasementDoc Basement
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_basementDoc == null)
                    _basementDoc = new BasementDoc(this);
                return _basementDoc;
            }

            set { Basement.Assign(value); }
        }

        [NotNull]
        public string BodyOfWater
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_WATER); }

            set { Write(ATTR_WATER, value); }
        }

        [NotNull]
        public BuildingDoc Building
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_buildingDoc == null)
                    _buildingDoc = new BuildingDoc(this);
                return _buildingDoc;
            }

            set { Building.Assign(value); }
        }

        [NotNull]
        public ContentsDoc Contents
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_contentsDoc == null)
                    _contentsDoc = new ContentsDoc(this);
                return _contentsDoc;
            }

            set { Contents.Assign(value); }
        }

        public VerifiedFromEnum CoverageVerifiedFrom
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return VerifiedFromList.GetEnumValue(ReadString(ATTR_VERIFIED)); }

            set { Write(ATTR_VERIFIED, VerifiedFromList.GetDbValue(value)); }
        }

        [NotNull]
        public string Distance
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_DISTANCE); }

            set { Write(ATTR_DISTANCE, value); }
        }

        public EditionEnum Edition
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return EditionList.GetEnumValue(ReadString(ATTR_EDITION)); }

            set { Write(ATTR_EDITION, EditionList.GetDbValue(value)); }
        }

        [NotNull]
        public DocumentsDoc Enclosures
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // Enclosures is a DocumentsDoc kept in _enclosuresDoc and exposed to Jalterel as
                // IDocumentsDoc.
                if (_enclosuresDoc == null)
                    _enclosuresDoc = new DocumentsDoc(this);

                return _enclosuresDoc;
            }

            set { Enclosures.Assign(value); }
        }

        public FormEnum Form
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return FormList.GetEnumValue(ReadString(ATTR_FORM)); }

            set { Write(ATTR_FORM, FormList.GetDbValue(value)); }
        }

        [NotNull]
        public ExtStructDoc ExteriorStructure
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // Kept in _structDoc, the name DestroySubElements clears, and built on first read
                // like the other children.
                if (_structDoc == null)
                    _structDoc = new ExtStructDoc(this);
                return _structDoc;
            }

            set { ExteriorStructure.Assign(value); }
        }

        [NotNull]
        public ExtWallsDoc ExteriorWalls
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_wallsDoc == null)
                    _wallsDoc = new ExtWallsDoc(this);
                return _wallsDoc;
            }

            set { ExteriorWalls.Assign(value); }
        }

        [NotNull]
        public FoundationDoc Foundation
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_foundationDoc == null)
                    _foundationDoc = new FoundationDoc(this);
                return _foundationDoc;
            }

            set { Foundation.Assign(value); }
        }

        [NotNull]
        public OccupancyDoc Occupancy
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // Creating the child through OccupancyDoc's parent constructor nests the OCCUPANCY
                // element beneath this report.
                if (_occupancyDoc == null)
                    _occupancyDoc = new OccupancyDoc(this);
                return _occupancyDoc;
            }

            set { Occupancy.Assign(value); }
        }

        [NotNull]
        public OriginDoc Origin
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // Creating the child through OriginDoc's parent constructor nests the ORIGIN
                // element beneath this report.
                if (_originDoc == null)
                    _originDoc = new OriginDoc(this);
                return _originDoc;
            }

            set { Origin.Assign(value); }
        }

        public ProgramEnum Program
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ProgramList.GetEnumValue(ReadString(ATTR_PROGRAM)); }

            set { Write(ATTR_PROGRAM, ProgramList.GetDbValue(value)); }
        }

        [NotNull]
        public XWDateTime ReportDate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDate(ATTR_DATE); }

            set { WriteDate(ATTR_DATE, value); }
        }

        /// <summary>
        /// Element and attribute names as stored. Several differ from their property names:
        /// ATTR_DATE backs ReportDate, ATTR_VERIFIED backs CoverageVerifiedFrom and ATTR_WATER
        /// backs BodyOfWater.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PRELIMINARY_RPT");
        internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
        internal static readonly XMLTag ATTR_DISTANCE = XMLTagStrings.GetTag("distance");
        internal static readonly XMLTag ATTR_EDITION = XMLTagStrings.GetTag("edition");
        internal static readonly XMLTag ATTR_FORM = XMLTagStrings.GetTag("form");
        internal static readonly XMLTag ATTR_PROGRAM = XMLTagStrings.GetTag("program");
        internal static readonly XMLTag ATTR_VERIFIED = XMLTagStrings.GetTag("verified");
        internal static readonly XMLTag ATTR_WATER = XMLTagStrings.GetTag("water");

        /// <summary>
        /// Per-instance caches: four enum tables followed by ten child wrappers. Only the child
        /// fields are reset by DestroySubElements.
        /// </summary>
        private EnumDbUIList<VerifiedFromEnum> _verifiedFromList;
        private EnumDbUIList<FormEnum> _formList;
        private EnumDbUIList<ProgramEnum> _programList;
        private EnumDbUIList<EditionEnum> _editionList;
        private DocumentsDoc _enclosuresDoc;
        private AdvanceDoc _advanceDoc;
        private BasementDoc _basementDoc;
        private BuildingDoc _buildingDoc;
        private ContentsDoc _contentsDoc;
        private ExtStructDoc _structDoc;
        private ExtWallsDoc _wallsDoc;
        private FoundationDoc _foundationDoc;
        private OccupancyDoc _occupancyDoc;
        private OriginDoc _originDoc;

        /// <summary>
        /// Tells the XactDoc base which element this class owns, the same PRELIMINARY_RPT tag the
        /// constructors pass down.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
