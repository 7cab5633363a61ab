/*
 * Reads the final report section of a claim document from its XML element, one property per
 * attribute or child element. The static constructor resolves every tag and attribute name once,
 * and the instance getters then read attributes on demand through ReadDate and ReadString. Four
 * coverage blocks are CovValueDoc children that are built lazily and cached. Two lookup lists turn
 * stored attribute text into enums. DestroySubElements drops the cached children so that later
 * access builds new wrappers. The explicit interface members pass the same data out as
 * ICovValueDoc and plain System.DateTime values.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class FinalRptDoc: XactDoc, IFinalRptDoc
    {
        /// <summary>
        /// Runs once for the type before any instance or static member is used, so TAG_NAME is set
        /// before the instance constructor passes it to the base class.
        /// </summary>
        static FinalRptDoc() {
            TAG_NAME = XMLTagStrings.GetTag("FINAL_RPT");

            TAG_BLDG_MAIN = XMLTagStrings.GetTag("BLDG_MAIN");
            TAG_BLDG_UNIT = XMLTagStrings.GetTag("BLDG_UNIT");
            TAG_CNTS_MAIN = XMLTagStrings.GetTag("CNTS_MAIN");
            TAG_CNTS_UNIT = XMLTagStrings.GetTag("CNTS_UNIT");

            ATTR_CAUSE    = XMLTagStrings.GetTag("cause");
            ATTR_CLAIM    = XMLTagStrings.GetTag("claim");
            ATTR_CONST    = XMLTagStrings.GetTag("dateConstructed");
            ATTR_DATE     = XMLTagStrings.GetTag("date");
            ATTR_HABIT    = XMLTagStrings.GetTag("uninhabitable");
            ATTR_QUAL     = XMLTagStrings.GetTag("qualifies");
            ATTR_RC       = XMLTagStrings.GetTag("rc");
            ATTR_RCV      = XMLTagStrings.GetTag("rcv");
            ATTR_DATE_INSURED_AT_PREMISE  = XMLTagStrings.GetTag("dateInsuredAtPremise");
        }

        /// <summary>
        /// The element is located or created under the parent's element through the base
        /// constructor, using TAG_NAME as its name.
        /// </summary>
        public FinalRptDoc(XactDoc parent): base(parent, TAG_NAME) { }

        /// <summary>
        /// Nulls each cached child wrapper. Each lazy getter below tests its field for null, so the
        /// next access after this call builds a fresh CovValueDoc against the current XML.
        /// </summary>
        protected override void DestroySubElements() {
            _alterationsDoc = null;
            _bldgMainDoc = null;
            _bldgUnitDoc = null;
            _oldCertificationDoc = null;
            _cntsMainDoc = null;
            _cntsUnitDoc = null;
            _documentsDoc = null;
            _excludedDoc = null;
            _lossesDoc = null;
            _otherInsDoc = null;
        }

        /// <summary>
        /// Explicit interface members hand out the same cached instances as the public properties,
        /// typed as ICovValueDoc.
        /// </summary>
        ICovValueDoc IFinalRptDoc.BldgMain { get { return BldgMain; } }
        ICovValueDoc IFinalRptDoc.BldgUnit { get { return BldgUnit; } }
        ICovValueDoc IFinalRptDoc.CntsMain { get { return CntsMain; } }
        ICovValueDoc IFinalRptDoc.CntsUnit { get { return CntsUnit; } }
        /// <summary>
        /// The interface exposes plain System.DateTime by unwrapping the XWDateTime that the public
        /// property reads. The attribute is read again on every call.
        /// </summary>
        System.DateTime IFinalRptDoc.DateConstructed { get { return DateConstructed.DateTime; } }
        System.DateTime IFinalRptDoc.ReportDate { get { return ReportDate.DateTime; } }
        System.DateTime IFinalRptDoc.InsuredAtPremiseDate { get { return InsuredAtPremiseDate.DateTime; } }

        /// <summary>
        /// Built on first access and then reused for this instance. Each entry pairs a DurationEnum
        /// value with a literal text and a resource string, and DurationEnum.Undefined is passed
        /// ahead of the five entries.
        /// </summary>
        public EnumDbUIList<Jalterel.Core.Project.DurationEnum> DurationList {
            get {
                if (_durationList == null) {
                    _durationList = new EnumDbUIList<DurationEnum>(DurationEnum.Undefined, 
                                                    new EnumDbUI<DurationEnum>(DurationEnum.ZeroTwoDays, "0-2 days", RS.CLMDOC_0_2_DAY), 
                                                    new EnumDbUI<DurationEnum>(DurationEnum.ThreeSevenDays, "3-7 days", RS.CLMDOC_3_7_DAY), 
                                                    new EnumDbUI<DurationEnum>(DurationEnum.TwoFourWeeks, "2-4 weeks", RS.CLMDOC_2_4_WK), 
                                                    new EnumDbUI<DurationEnum>(DurationEnum.OneTwoMonths, "1-2 months", RS.CLMDOC_1_2_MO), 
                                                    new EnumDbUI<DurationEnum>(DurationEnum.OverTwoMonth, "More than two months", RS.CLMDOC_MORE_2_MO));
                }
                return _durationList;
            }
        }

        /// <summary>
        /// Lazily built in the same way as DurationList, with DurationEnum replaced by YesNoNaEnum
        /// and three entries (Yes, No, Not applicable). QualifiesForRC resolves its attribute text
        /// through this list.
        /// </summary>
        public EnumDbUIList<YesNoNaEnum> YesNoNaList {
            get {
                if (_yesNoNaList == null) {
                    _yesNoNaList = new EnumDbUIList<YesNoNaEnum>(YesNoNaEnum.Undefined, 
                                                    new EnumDbUI<YesNoNaEnum>(YesNoNaEnum.Yes, "Yes", RS.CLMDOC_Y), 
                                                    new EnumDbUI<YesNoNaEnum>(YesNoNaEnum.No, "No", RS.CLMDOC_N), 
                                                    new EnumDbUI<YesNoNaEnum>(YesNoNaEnum.NotApplicable, "Not applicable", RS.CLMDOC_NA));
                }
                return _yesNoNaList;
            }
        }

        /// <summary>
        /// BldgMain, BldgUnit, CntsMain and CntsUnit share one pattern and differ only by the child
        /// tag they pass. Each one creates its CovValueDoc on first access and returns the cached
        /// instance until DestroySubElements clears it.
        /// </summary>
        public CovValueDoc BldgMain {
            get { 
                if (_bldgMainDoc == null) {
                    _bldgMainDoc = new CovValueDoc(this, TAG_BLDG_MAIN);
                }
                return _bldgMainDoc;
            }
        }

        public CovValueDoc BldgUnit {
            get {
                if (_bldgUnitDoc == null) {
                    _bldgUnitDoc = new CovValueDoc(this, TAG_BLDG_UNIT);
                }
                return _bldgUnitDoc;
            }
        }

        public CovValueDoc CntsMain {
            get {
                if (_cntsMainDoc == null) {
                    _cntsMainDoc = new CovValueDoc(this, TAG_CNTS_MAIN);
                }
                return _cntsMainDoc;
            }
        }

        public CovValueDoc CntsUnit {
            get {
                if (_cntsUnitDoc == null) {
                    _cntsUnitDoc = new CovValueDoc(this, TAG_CNTS_UNIT);
                }
                return _cntsUnitDoc;
            }
        }

        /// <summary>
        /// Nothing is cached: each call reads the dateConstructed attribute again, so it always
        /// reflects the current XML.
        /// </summary>
        public Core.Sys.XWDateTime DateConstructed {
            get { return ReadDate(ATTR_CONST); }
        }

        /// <summary>
        /// Reads the raw qualifies attribute text and maps it to a YesNoNaEnum through YesNoNaList.
        /// The list is built first if it does not exist yet.
        /// </summary>
        public YesNoNaEnum QualifiesForRC {
            get { return YesNoNaList.GetEnumValue(ReadString(ATTR_QUAL)); }
        }

        public Core.Sys.XWDateTime ReportDate {
            get { return ReadDate(ATTR_DATE); }
        }

        public Core.Sys.XWDateTime InsuredAtPremiseDate
        {
            get { return ReadDate(ATTR_DATE_INSURED_AT_PREMISE); }
        }

        /// <summary>
        /// Maps the raw uninhabitable attribute text to a DurationEnum through the lazily built
        /// DurationList.
        /// </summary>
        public DurationEnum Uninhabitable {
            get { return DurationList.GetEnumValue(ReadString(ATTR_HABIT)); }
        }

        /// <summary>
        /// Returns the same tag that was given to the base constructor, so the element name and
        /// EleTag agree.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
