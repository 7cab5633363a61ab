/*
 * Describes a report section whose settings round-trip through XmlSerializer as attributes of an
 * element typed S. Each flag is kept as a bool property hidden from XML, and an int twin carries
 * it: 1 or 0 when written, and any nonzero value reads as true. DefaultValue markers let the
 * serializer omit false flags and empty strings, so a section carries only the settings it
 * actually uses. CloneSectionAttributesTo copies every section setting onto another section, and
 * AddSectionAttributesTo overlays only the settings that are set. Both then hand off to the
 * matching base-class method.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jalterel.Core.Project.Report
{
    /// <summary>
    /// The XML type name is fixed at S, so renaming the class does not change how stored sections
    /// are written or read.
    /// </summary>
    [XmlType(TypeName = "S")]
    public class ReportDoc2Section : ReportDoc2TokenBase
    {
        /// <summary>
        /// These string fields stay null until assigned. Their getters turn null into "", so
        /// callers never see null, and DefaultValue("") keeps empty values out of the XML.
        /// </summary>
        private string _dataOptions;
        private string _valueKey;
        private string _toc;
        private string _mainProgress;
        private string _pageFooter;
        private string _pageHeader;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create sections while reading.
        /// </summary>
        public ReportDoc2Section()
        {
        }

        /// <summary>
        /// This flag and the other flags marked XmlIgnore are never written directly. Only their
        /// int twins reach the XML.
        /// </summary>
        [XmlIgnore]
        public bool PageBreakBefore { get; set; }

        /// <summary>
        /// A value that was read is normalized: PBBefore="2" loads as true and is saved back as
        /// PBBefore="1". A false value equals DefaultValue(0), so the attribute is left out.
        /// </summary>
        [XmlAttribute("PBBefore")]
        [DefaultValue(0)]
        public int XmlPageBreakBefore
        {
            get { return PageBreakBefore ? 1 : 0; }
            // Any nonzero value, including negatives, maps to true. Only 0 maps to false.
            set { this.PageBreakBefore = value != 0; }
        }

        [XmlIgnore]
        public bool PageBreakAfter { get; set; }

        [XmlAttribute("PBAfter")]
        [DefaultValue(0)]
        public int XmlPageBreakAfter
        {
            get { return PageBreakAfter ? 1 : 0; }
            set { this.PageBreakAfter = value != 0; }
        }

        [XmlIgnore]
        public bool SuppressHeader { get; set; }

        [XmlAttribute("SuppressHeader")]
        [DefaultValue(0)]
        public int XmlSuppressHeader
        {
            get { return SuppressHeader ? 1 : 0; }
            set { this.SuppressHeader = value != 0; }
        }

        [XmlIgnore]
        public bool SuppressFooter { get; set; }

        [XmlAttribute("SuppressFooter")]
        [DefaultValue(0)]
        public int XmlSuppressFooter
        {
            get { return SuppressFooter ? 1 : 0; }
            set { this.SuppressFooter = value != 0; }
        }

        [XmlIgnore]
        public bool Placeholder { get; set; }

        [XmlAttribute("PlaceHolder")]
        [DefaultValue(0)]
        public int XmlPlaceholder
        {
            get { return Placeholder ? 1 : 0; }
            set { this.Placeholder = value != 0; }
        }

        [XmlIgnore]
        public bool IsFillPage { get; set; }

        [XmlAttribute("FillPage")]
        [DefaultValue(0)]
        public int XmlIsFillPage
        {
            get { return IsFillPage ? 1 : 0; }
            set { this.IsFillPage = value != 0; }
        }

        /// <summary>
        /// Assigning null is allowed, but the value reads back as "", and nothing is serialized for
        /// it.
        /// </summary>
        [XmlAttribute("DataOptions")]
        [DefaultValue("")]
        public string DataOptions
        {
            // The null coalescing here also makes an unset field compare equal to
            // DefaultValue(""), which is why the attribute is skipped.
            get { return _dataOptions ?? ""; }
            set { _dataOptions = value; }
        }

        [XmlAttribute("ValueKey")]
        [DefaultValue("")]
        public string ValueKey
        {
            get { return _valueKey ?? ""; }
            set { _valueKey = value; }
        }

        [XmlIgnore]
        public bool SizeToContents { get; set; }

        [XmlAttribute("SizeToContents")]
        [DefaultValue(0)]
        public int XmlSizeToContents
        {
            get { return SizeToContents ? 1 : 0; }
            set { this.SizeToContents = value != 0; }
        }

        [XmlIgnore]
        public bool KeepTogether { get; set; }

        [XmlAttribute("KeepTogether")]
        [DefaultValue(0)]
        public int XmlKeepTogether
        {
            get { return KeepTogether ? 1 : 0; }
            set { this.KeepTogether = value != 0; }
        }

        [XmlIgnore]
        public bool CustomSection { get; set; }

        [XmlAttribute("CusSection")]
        [DefaultValue(0)]
        public int XmlCustomSection
        {
            get { return CustomSection ? 1 : 0; }
            set { this.CustomSection = value != 0; }
        }

        [XmlIgnore]
        public bool LastIterativeSection { get; set; }

        [XmlAttribute("LIS")]
        [DefaultValue(0)]
        public int XmlLastIterativeSection
        {
            get { return LastIterativeSection ? 1 : 0; }
            set { this.LastIterativeSection = value != 0; }
        }

        /// <summary>
        /// This setting is tri-state: null means not specified, which is distinct from an explicit
        /// false, and AddSectionAttributesTo relies on that difference.
        /// </summary>
        [XmlIgnore]
        public bool? SuppressIfEmpty { get; set; }

        /// <summary>
        /// Unlike the int-backed flags, this one is written as an xs:boolean (true or false). It
        /// has no DefaultValue, and ShouldSerializeXmlSuppressIfEmpty decides whether it appears.
        /// </summary>
        [XmlAttribute("SuppressIfEmpty")]
        public bool XmlSuppressIfEmpty
        {
            // While the value is null the getter reports false, but the attribute is not emitted
            // then, so that false never reaches the XML.
            get { return SuppressIfEmpty.GetValueOrDefault(); }
            // Reading the attribute always produces a value, even when the attribute says false.
            // From then on HasValue is true and the attribute is written back out.
            set { SuppressIfEmpty = value; }
        }

        /// <summary>
        /// XmlSerializer finds this method by its ShouldSerialize-plus-property-name pattern and
        /// omits the attribute when it returns false, which happens only when the value is null.
        /// </summary>
        public bool ShouldSerializeXmlSuppressIfEmpty()
        {
            return SuppressIfEmpty.HasValue;
        }

        [XmlIgnore]
        public bool IsLogicalSection { get; set; }

        [XmlAttribute("IsLogical")]
        [DefaultValue(0)]
        public int XmlIsLogicalSection
        {
            get { return IsLogicalSection ? 1 : 0; }
            set { this.IsLogicalSection = value != 0; }
        }

        /// <summary>
        /// The C# name TOC maps to an attribute of the same name. Like the other strings, it reads
        /// as "" when unset.
        /// </summary>
        [XmlAttribute("TOC")]
        [DefaultValue("")]
        public string TOC
        {
            get { return _toc ?? ""; }
            set { _toc = value; }
        }

        [XmlIgnore]
        public bool HorizontalIteration { get; set; }

        [XmlAttribute("horizIterate")]
        [DefaultValue(0)]
        public int XmlHorizontalIteration
        {
            get { return HorizontalIteration ? 1 : 0; }
            set { this.HorizontalIteration = value != 0; }
        }

        [XmlIgnore]
        public bool PuzzleIteration { get; set; }

        [XmlAttribute("puzzleIterate")]
        [DefaultValue(0)]
        public int XmlPuzzleIteration
        {
            get { return PuzzleIteration ? 1 : 0; }
            set { this.PuzzleIteration = value != 0; }
        }

        [XmlIgnore]
        public bool PrintSecHeaderFirstTime { get; set; }

        [XmlAttribute("pSHFirst")]
        [DefaultValue(0)]
        public int XmlPrintSecHeaderFirstTime
        {
            get { return PrintSecHeaderFirstTime ? 1 : 0; }
            set { this.PrintSecHeaderFirstTime = value != 0; }
        }

        [XmlIgnore]
        public bool PrintSecHeaderEachIteration { get; set; }

        [XmlAttribute("pSHEach")]
        [DefaultValue(0)]
        public int XmlPrintSecHeaderEachIteration
        {
            get { return PrintSecHeaderEachIteration ? 1 : 0; }
            set { this.PrintSecHeaderEachIteration = value != 0; }
        }

        [XmlIgnore]
        public bool SuppressWithLetterhead { get; set; }

        [XmlAttribute("SuppressWLtrHd")]
        [DefaultValue(0)]
        public int XmlSuppressWithLetterhead
        {
            get { return SuppressWithLetterhead ? 1 : 0; }
            set { this.SuppressWithLetterhead = value != 0; }
        }

        [XmlIgnore]
        public bool IsEBRCB { get; set; }

        [XmlAttribute("isEBRCB")]
        [DefaultValue(0)]
        public int XmlIsEBRCB
        {
            get { return IsEBRCB ? 1 : 0; }
            set { this.IsEBRCB = value != 0; }
        }

        [XmlIgnore]
        public bool TableContent { get; set; }

        [XmlAttribute("TableContent")]
        [DefaultValue(0)]
        public int XmlTableContent
        {
            get { return TableContent ? 1 : 0; }
            set { this.TableContent = value != 0; }
        }

        /// <summary>
        /// The attribute name IsValuationOnly differs from the property name. Stored documents use
        /// the attribute name, so that name must stay as it is.
        /// </summary>
        [XmlIgnore]
        public bool IsXVSectionOnly { get; set; }

        [XmlAttribute("IsValuationOnly")]
        [DefaultValue(0)]
        public int XmlIsXVSectionOnly
        {
            get { return IsXVSectionOnly ? 1 : 0; }
            set { this.IsXVSectionOnly = value != 0; }
        }

        [XmlIgnore]
        public bool IsEstSectionOnly { get; set; }

        [XmlAttribute("IsEstimateOnly")]
        [DefaultValue(0)]
        public int XmlIsEstSectionOnly
        {
            get { return IsEstSectionOnly ? 1 : 0; }
            set { this.IsEstSectionOnly = value != 0; }
        }

        [XmlAttribute("MainProgress")]
        [DefaultValue("")]
        public string MainProgress
        {
            get { return _mainProgress ?? ""; }
            set { _mainProgress = value; }
        }

        [XmlAttribute("PFooter")]
        [DefaultValue("")]
        public string PageFooter
        {
            get { return _pageFooter ?? ""; }
            set { _pageFooter = value; }
        }

        [XmlAttribute("PHeader")]
        [DefaultValue("")]
        public string PageHeader
        {
            get { return _pageHeader ?? ""; }
            set { _pageHeader = value; }
        }

        [XmlIgnore]
        public bool ExcludeFromParentSelectionList { get; set; }

        [XmlAttribute("ExcludeFromParentSelList")]
        [DefaultValue(0)]
        public int XmlExcludeFromParentSelectionList
        {
            get { return ExcludeFromParentSelectionList ? 1 : 0; }
            set { this.ExcludeFromParentSelectionList = value != 0; }
        }

        /// <summary>
        /// This string has no backing field and no null coalescing, so it can read as null. A null
        /// value is not written at all, but an empty string is written as an empty attribute.
        /// </summary>
        [XmlAttribute("ExternalPDF")]
        [DefaultValue((string)null)]
        public string ExternalPdf { get; set; }

        [XmlIgnore]
        public bool IsSketchSection { get; set; }

        [XmlAttribute("IsSketchSection")]
        [DefaultValue(0)]
        public int XmlIsSketchSection
        {
            get { return IsSketchSection ? 1 : 0; }
            set { this.IsSketchSection = value != 0; }
        }

        public void ClearValues()
        {
        }

        /// <summary>
        /// The copy is unconditional, so false flags, empty strings and a null SuppressIfEmpty all
        /// overwrite whatever the target held. A source string field that is null arrives as "" on
        /// the target because the getters coalesce it, except ExternalPdf, which is copied as is.
        /// </summary>
        public void CloneSectionAttributesTo(ReportDoc2Section target)
        {
            target.PageBreakBefore = this.PageBreakBefore;
            target.PageBreakAfter = this.PageBreakAfter;
            target.SuppressHeader = this.SuppressHeader;
            target.SuppressFooter = this.SuppressFooter;
            target.Placeholder = this.Placeholder;
            target.IsFillPage = this.IsFillPage;
            target.DataOptions = this.DataOptions;
            target.ValueKey = this.ValueKey;
            target.SizeToContents = this.SizeToContents;
            target.KeepTogether = this.KeepTogether;
            target.CustomSection = this.CustomSection;
            target.LastIterativeSection = this.LastIterativeSection;
            // A null value is copied too, which clears an explicit setting on the target.
            target.SuppressIfEmpty = this.SuppressIfEmpty;
            target.IsLogicalSection = this.IsLogicalSection;
            target.TOC = this.TOC;
            target.HorizontalIteration = this.HorizontalIteration;
            target.PuzzleIteration = this.PuzzleIteration;
            target.PrintSecHeaderFirstTime = this.PrintSecHeaderFirstTime;
            target.PrintSecHeaderEachIteration = this.PrintSecHeaderEachIteration;
            target.SuppressWithLetterhead = this.SuppressWithLetterhead;
            target.IsEBRCB = this.IsEBRCB;
            target.TableContent = this.TableContent;
            target.IsXVSectionOnly = this.IsXVSectionOnly;
            target.IsEstSectionOnly = this.IsEstSectionOnly;
            target.MainProgress = this.MainProgress;
            target.PageFooter = this.PageFooter;
            target.PageHeader = this.PageHeader;
            target.ExcludeFromParentSelectionList = this.ExcludeFromParentSelectionList;
            target.ExternalPdf = this.ExternalPdf;
            target.IsSketchSection = this.IsSketchSection;
            // The base-class attributes are copied last, after all section-level values are in
            // place.
            this.CloneBaseAttributesTo(target);
        }

        /// <summary>
        /// Overlays this section onto the target: only true flags, non-empty strings and a non-null
        /// SuppressIfEmpty are applied. As a result, a flag can be turned on but not off. For
        /// example, a target with KeepTogether true keeps it when the source has false, and a
        /// source TOC of "" leaves the target's TOC unchanged. When several sections are added in
        /// turn, their flags combine as a logical OR, and the last non-empty string wins.
        /// </summary>
        public void AddSectionAttributesTo(ReportDoc2Section target)
        {
            // The comparison with true is the same test as the bool itself. A false source value
            // skips the assignment, which is what protects the target's existing value.
            if (this.PageBreakBefore == true) target.PageBreakBefore = this.PageBreakBefore;
            if (this.PageBreakAfter == true) target.PageBreakAfter = this.PageBreakAfter;
            if (this.SuppressHeader == true) target.SuppressHeader = this.SuppressHeader;
            if (this.SuppressFooter == true) target.SuppressFooter = this.SuppressFooter;
            if (this.Placeholder == true) target.Placeholder = this.Placeholder;
            if (this.IsFillPage == true) target.IsFillPage = this.IsFillPage;
            // An empty DataOptions is treated as unset. A string cannot be cleared through this
            // method, only replaced with a non-empty value.
            if (!string.IsNullOrEmpty(this.DataOptions)) target.DataOptions = this.DataOptions;
            if (!string.IsNullOrEmpty(this.ValueKey)) target.ValueKey = this.ValueKey;
            if (this.SizeToContents == true) target.SizeToContents = this.SizeToContents;
            if (this.KeepTogether == true) target.KeepTogether = this.KeepTogether;
            if (this.CustomSection == true) target.CustomSection = this.CustomSection;
            if (this.LastIterativeSection == true) target.LastIterativeSection = this.LastIterativeSection;
            // This is the one setting where an explicit false does override the target, because
            // only null is skipped. A source of false turns a target's true into false.
            if (this.SuppressIfEmpty != null) target.SuppressIfEmpty = this.SuppressIfEmpty;
            if (this.IsLogicalSection == true) target.IsLogicalSection = this.IsLogicalSection;
            if (!string.IsNullOrEmpty(this.TOC)) target.TOC = this.TOC;
            if (this.HorizontalIteration == true) target.HorizontalIteration = this.HorizontalIteration;
            if (this.PuzzleIteration == true) target.PuzzleIteration = this.PuzzleIteration;
            if (this.PrintSecHeaderFirstTime == true) target.PrintSecHeaderFirstTime = this.PrintSecHeaderFirstTime;
            if (this.PrintSecHeaderEachIteration == true) target.PrintSecHeaderEachIteration = this.PrintSecHeaderEachIteration;
            if (this.SuppressWithLetterhead == true) target.SuppressWithLetterhead = this.SuppressWithLetterhead;
            if (this.IsEBRCB == true) target.IsEBRCB = this.IsEBRCB;
            if (this.TableContent == true) target.TableContent = this.TableContent;
            if (this.IsXVSectionOnly == true) target.IsXVSectionOnly = this.IsXVSectionOnly;
            if (this.IsEstSectionOnly == true) target.IsEstSectionOnly = this.IsEstSectionOnly;
            if (!string.IsNullOrEmpty(this.MainProgress)) target.MainProgress = this.MainProgress;
            if (!string.IsNullOrEmpty(this.PageFooter)) target.PageFooter = this.PageFooter;
            if (!string.IsNullOrEmpty(this.PageHeader)) target.PageHeader = this.PageHeader;
            if (this.ExcludeFromParentSelectionList == true) target.ExcludeFromParentSelectionList = this.ExcludeFromParentSelectionList;
            // ExternalPdf is tested raw rather than through a coalescing getter, so both null and
            // "" leave the target unchanged.
            if (!string.IsNullOrEmpty(this.ExternalPdf)) target.ExternalPdf = this.ExternalPdf;
            if (this.IsSketchSection == true) target.IsSketchSection = this.IsSketchSection;
            // The base-class merge runs after the section-level merge.
            this.AddBaseAttributesTo(target);
        }

        /// <summary>
        /// Reports Section as this token's kind, overriding the abstract tag on the base token
        /// type.
        /// </summary>
        public override ReportDoc2Type ObjectType
        {
            get
            {
                return ReportDoc2Type.Section;
            }
        }
    }
}
