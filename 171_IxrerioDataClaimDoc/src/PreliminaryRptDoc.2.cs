/*
 * Wraps the PRELIMINARY_RPT element of a claim document and exposes its attributes and its nested
 * section documents. Attribute tags are resolved once in the static constructor and read through
 * ReadString and ReadDate. Enum-valued attributes are stored as strings and mapped back through
 * lookup lists that each instance builds for itself. Each nested section, such as basement,
 * building or walls, is a child document created with this report as parent on first access. It
 * stays cached in a field until DestroySubElements clears it. The explicit IPreliminaryRptDoc
 * members forward to the public typed properties, so both paths return the same cached child.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class PreliminaryRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc
    {
        /// <summary>
        /// Runs once before the type is first used, so every attribute read below can rely on these
        /// tag objects being set.
        /// </summary>
        static PreliminaryRptDoc()
        {
            TAG_NAME = XMLTagStrings.GetTag("PRELIMINARY_RPT");

            ATTR_DATE = XMLTagStrings.GetTag("date");
            ATTR_DISTANCE = XMLTagStrings.GetTag("distance");
            ATTR_EDITION = XMLTagStrings.GetTag("edition");
            ATTR_FORM = XMLTagStrings.GetTag("form");
            ATTR_PROGRAM = XMLTagStrings.GetTag("program");
            ATTR_VERIFIED = XMLTagStrings.GetTag("verified");
            ATTR_WATER = XMLTagStrings.GetTag("water");
        }

        /// <summary>
        /// The element tag is always TAG_NAME; the parent links this report into the enclosing
        /// document.
        /// </summary>
        public PreliminaryRptDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Clears every cached child wrapper so the next property access builds a fresh one; the
        /// three enum lookup lists are left in place because they hold no element data.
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

        #region IPreliminaryRptDoc Members

        /// <summary>
        /// Explicit interface members return the public concrete property, so callers going through
        /// the interface get the same lazily created child.
        /// </summary>
        IBasementDoc IPreliminaryRptDoc.Basement
        {
            get { return Basement; }
        }

        IBuildingDoc IPreliminaryRptDoc.Building
        {
            get { return Building; }
        }

        IContentsDoc IPreliminaryRptDoc.Contents
        {
            get { return Contents; }
        }

        IExtStructDoc IPreliminaryRptDoc.ExteriorStructure
        {
            get { return ExteriorStructure; }
        }

        IExtWallsDoc IPreliminaryRptDoc.ExteriorWalls
        {
            get { return ExteriorWalls; }
        }

        IFoundationDoc IPreliminaryRptDoc.Foundation
        {
            get { return Foundation; }
        }

        IOccupancyDoc IPreliminaryRptDoc.Occupancy
        {
            get { return Occupancy; }
        }

        IOriginDoc IPreliminaryRptDoc.Origin
        {
            get { return Origin; }
        }

        /// <summary>
        /// The interface exposes a plain DateTime, so the XWDateTime from ReportDate is unwrapped
        /// through its DateTime property.
        /// </summary>
        DateTime IPreliminaryRptDoc.ReportDate
        {
            get { return ReportDate.DateTime; }
        }

        #endregion

        /// <summary>
        /// Built on first access and kept per instance; CoverageVerifiedFrom uses it to turn the
        /// stored verified attribute back into a VerifiedFromEnum.
        /// </summary>
        public EnumDbUIList<VerifiedFromEnum> VerifiedFromList
        {
            get
            {
                if (_verifiedFromList == null)
                {
                    // NONE is passed apart from the three selectable entries; each entry pairs an
                    // enum value with a display string and a resource string.
                    _verifiedFromList = new EnumDbUIList<VerifiedFromEnum>(VerifiedFromEnum.NONE,
                                                                           new EnumDbUI<VerifiedFromEnum>(
                                                                               VerifiedFromEnum.AGENT_DAILY,
                                                                               "Agent's Daily",
                                                                               RS.CLMDOC_AGT_DAILY),
                                                                           new EnumDbUI<VerifiedFromEnum>(
                                                                               VerifiedFromEnum.INS_POLICY,
                                                                               "Insured's Policy",
                                                                               RS.CLMDOC_INS_POL),
                                                                           new EnumDbUI<VerifiedFromEnum>(
                                                                               VerifiedFromEnum.NFIP,
                                                                               "NFIP",
                                                                               RS.CLMDOC_NFIP));
                }
                return _verifiedFromList;
            }
        }

        /// <summary>
        /// Same lazy pattern as VerifiedFromList; backs the Form property.
        /// </summary>
        public EnumDbUIList<FemaFloodFormEnum> FormList
        {
            get
            {
                if (_formList == null)
                {
                    _formList = new EnumDbUIList<FemaFloodFormEnum>(FemaFloodFormEnum.NONE,
                                                                    new EnumDbUI<FemaFloodFormEnum>(
                                                                        FemaFloodFormEnum.DWELLING, "Dwelling",
                                                                        RS.CLMDOC_DWELL),
                                                                    new EnumDbUI<FemaFloodFormEnum>(
                                                                        FemaFloodFormEnum.GEN_PROP, "General Property",
                                                                        RS.CLMDOC_GEN_PROP),
                                                                    new EnumDbUI<FemaFloodFormEnum>(FemaFloodFormEnum.RCBAP,
                                                                                                    "RCBAP",
                                                                                                    RS.CLMDOC_RCBAP));
                }
                return _formList;
            }
        }

        /// <summary>
        /// Same lazy pattern, but with only two selectable entries besides NONE; backs the Program
        /// property.
        /// </summary>
        public EnumDbUIList<ProgramEnum> ProgramList
        {
            get
            {
                if (_programList == null)
                {
                    _programList = new EnumDbUIList<ProgramEnum>(ProgramEnum.NONE,
                                                                 new EnumDbUI<ProgramEnum>(ProgramEnum.EMERGENCY,
                                                                                           "Emergency",
                                                                                           RS.CLMDOC_EMERGENCY),
                                                                 new EnumDbUI<ProgramEnum>(ProgramEnum.REGULAR, "Regular",
                                                                                           RS.CLMDOC_REG));
                }
                return _programList;
            }
        }

        /// <summary>
        /// Created with this report as parent the first time it is asked for, then returned from
        /// _advanceDoc until DestroySubElements resets it; the other section properties follow the
        /// same pattern.
        /// </summary>
        public AdvanceDoc AdvancePayment
        {
            get
            {
                if (_advanceDoc == null)
                    _advanceDoc = new AdvanceDoc(this);
                return _advanceDoc;
            }
        }

        public BasementDoc Basement
        {
            get
            {
                if (_basementDoc == null)
                    _basementDoc = new BasementDoc(this);
                return _basementDoc;
            }
        }

        /// <summary>
        /// Returned as the raw attribute text; no parsing happens here.
        /// </summary>
        public string BodyOfWater
        {
            get { return ReadString(ATTR_WATER); }
        }

        public BuildingDoc Building
        {
            get
            {
                if (_buildingDoc == null)
                    _buildingDoc = new BuildingDoc(this);
                return _buildingDoc;
            }
        }

        public ContentsDoc Contents
        {
            get
            {
                if (_contentsDoc == null)
                    _contentsDoc = new ContentsDoc(this);
                return _contentsDoc;
            }
        }

        /// <summary>
        /// Reads the verified attribute as a string and maps it through VerifiedFromList, so the
        /// stored text has to match how that list encodes its entries.
        /// </summary>
        public VerifiedFromEnum CoverageVerifiedFrom
        {
            get { return VerifiedFromList.GetEnumValue(ReadString(ATTR_VERIFIED)); }
        }

        /// <summary>
        /// Kept as text rather than a number, so any units or formatting are whatever was stored.
        /// </summary>
        public string Distance
        {
            get { return ReadString(ATTR_DISTANCE); }
        }

        public DocumentsDoc Enclosures
        {
            get
            {
                if (_enclosuresDoc == null)
                    _enclosuresDoc = new DocumentsDoc(this);
                return _enclosuresDoc;
            }
        }

        /// <summary>
        /// Maps the form attribute through FormList.
        /// </summary>
        public FemaFloodFormEnum Form
        {
            get { return FormList.GetEnumValue(ReadString(ATTR_FORM)); }
        }

        public ExtStructDoc ExteriorStructure
        {
            get
            {
                if (_structDoc == null)
                    _structDoc = new ExtStructDoc(this);
                return _structDoc;
            }
        }

        public ExtWallsDoc ExteriorWalls
        {
            get
            {
                if (_wallsDoc == null)
                    _wallsDoc = new ExtWallsDoc(this);
                return _wallsDoc;
            }
        }

        public FoundationDoc Foundation
        {
            get
            {
                if (_foundationDoc == null)
                    _foundationDoc = new FoundationDoc(this);
                return _foundationDoc;
            }
        }

        public OccupancyDoc Occupancy
        {
            get
            {
                if (_occupancyDoc == null)
                    _occupancyDoc = new OccupancyDoc(this);
                return _occupancyDoc;
            }
        }

        public OriginDoc Origin
        {
            get
            {
                if (_originDoc == null)
                    _originDoc = new OriginDoc(this);
                return _originDoc;
            }
        }

        /// <summary>
        /// Maps the program attribute through ProgramList.
        /// </summary>
        public ProgramEnum Program
        {
            get { return ProgramList.GetEnumValue(ReadString(ATTR_PROGRAM)); }
        }

        /// <summary>
        /// Read from the date attribute on every access; nothing is cached.
        /// </summary>
        public XWDateTime ReportDate
        {
            get { return ReadDate(ATTR_DATE); }
        }

        /// <summary>
        /// Reports the fixed TAG_NAME, matching the tag given to the base constructor.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
