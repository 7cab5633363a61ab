/*
 * Defines the section entry of a report document as a flat set of settings that XmlSerializer
 * turns into attributes of an element whose XML type name is S. Each boolean flag is hidden from
 * the serializer and mirrored by an int property that writes 1 or 0; because those mirrors declare
 * a default of 0, a false flag leaves its attribute out of the XML entirely. String settings keep
 * a nullable backing field but hand out an empty string instead of null, so code reading a loaded
 * section needs no null checks. No property reads another, so they can be set in any order.
 */
namespace Jalterel.Core.Project.Report
{
    using System.Xml.Serialization;

    #region Section Logic Tokens

    /// <summary>
    /// The XML type name S marks an element as a section, while the token class uses T, so the two
    /// kinds of entry are told apart by that name rather than by their class names.
    /// </summary>
    [XmlType(TypeName = "S")]
    public class ReportDoc2Section : ReportDoc2TokenBase
    {
        #region Constructor(s)

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor: it creates each section
        /// through it and then assigns only the attributes present, so flags start false,
        /// SuppressIfEmpty starts null and string fields start null.
        /// </summary>
        public ReportDoc2Section()
        {
        }

        #endregion

        #region Public Properties

        [XmlIgnore]
        public bool PageBreakBefore { get; set; }

        /// <summary>
        /// The int mirror is what actually reaches the XML: its getter maps true to 1 and false to
        /// 0, and with the default of 0 the serializer writes PBBefore only when PageBreakBefore is
        /// set.
        /// </summary>
        [XmlAttribute("PBBefore")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPageBreakBefore
        {
            get { return PageBreakBefore ? 1 : 0; }
            // Any nonzero value counts as true on read, so PBBefore="1" and PBBefore="2" both load
            // as true, while a missing attribute never calls this setter and leaves the flag
            // false.
            set { PageBreakBefore = value != 0; }
        }

        [XmlIgnore]
        public bool PageBreakAfter { get; set; }

        [XmlAttribute("PBAfter")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPageBreakAfter
        {
            get { return PageBreakAfter ? 1 : 0; }
            set { PageBreakAfter = value != 0; }
        }

        [XmlIgnore]
        public bool SuppressHeader { get; set; }

        [XmlAttribute("SuppressHeader")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlSuppressHeader
        {
            get { return SuppressHeader ? 1 : 0; }
            set { SuppressHeader = value != 0; }
        }

        [XmlIgnore]
        public bool SuppressFooter { get; set; }

        [XmlAttribute("SuppressFooter")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlSuppressFooter
        {
            get { return SuppressFooter ? 1 : 0; }
            set { SuppressFooter = value != 0; }
        }

        [XmlIgnore]
        public bool Placeholder { get; set; }

        [XmlAttribute("PlaceHolder")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPlaceholder
        {
            get { return Placeholder ? 1 : 0; }
            set { Placeholder = value != 0; }
        }

        [XmlIgnore]
        public bool IsFillPage { get; set; }

        [XmlAttribute("FillPage")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlIsFillPage
        {
            get { return IsFillPage ? 1 : 0; }
            set { IsFillPage = value != 0; }
        }

        private string _dataOptions;

        [XmlAttribute("DataOptions")]
        [System.ComponentModel.DefaultValue("")]
        public string DataOptions
        {
            // Null becomes an empty string here, so a section read without a DataOptions attribute
            // and one with DataOptions="" look the same, and with the empty-string default neither
            // writes the attribute back out.
            get { return _dataOptions ?? ""; }
            set { _dataOptions = value; }
        }

        private string _valueKey;

        [XmlAttribute("ValueKey")]
        [System.ComponentModel.DefaultValue("")]
        public string ValueKey
        {
            get { return _valueKey ?? ""; }
            set { _valueKey = value; }
        }

        /// <summary>
        /// The token class also has a SizeToContents attribute; the two are separate properties on
        /// separate element types and share only the attribute name.
        /// </summary>
        [XmlIgnore]
        public bool SizeToContents { get; set; }

        [XmlAttribute("SizeToContents")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlSizeToContents
        {
            get { return SizeToContents ? 1 : 0; }
            set { SizeToContents = value != 0; }
        }

        [XmlIgnore]
        public bool KeepTogether { get; set; }

        [XmlAttribute("KeepTogether")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlKeepTogether
        {
            get { return KeepTogether ? 1 : 0; }
            set { KeepTogether = value != 0; }
        }

        [XmlIgnore]
        public bool CustomSection { get; set; }

        [XmlAttribute("CusSection")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlCustomSection
        {
            get { return CustomSection ? 1 : 0; }
            set { CustomSection = value != 0; }
        }

        [XmlIgnore]
        public bool LastIterativeSection { get; set; }

        [XmlAttribute("LIS")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlLastIterativeSection
        {
            get { return LastIterativeSection ? 1 : 0; }
            set { LastIterativeSection = value != 0; }
        }

        /// <summary>
        /// Unlike the other flags this one is nullable and stays null until it is set in code or
        /// read from a SuppressIfEmpty attribute, so before any save it can tell a section that
        /// never had the attribute from one set to false.
        /// </summary>
        [XmlIgnore]
        public bool? SuppressIfEmpty { get; set; }

        /// <summary>
        /// This mirror is a plain bool with no declared default, so the serializer writes
        /// SuppressIfEmpty on every section as true or false; a null value is written as false,
        /// which means after one save and reload the null state is gone.
        /// </summary>
        [XmlAttribute("SuppressIfEmpty")]
        public bool XmlSuppressIfEmpty
        {
            get { return SuppressIfEmpty ?? false; }
            set { SuppressIfEmpty = value; }
        }


        [XmlIgnore]
        public bool IsLogicalSection { get; set; }

        [XmlAttribute("IsLogical")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlIsLogicalSection
        {
            get { return IsLogicalSection ? 1 : 0; }
            set { IsLogicalSection = value != 0; }
        }

        private string _toc;

        [XmlAttribute("TOC")]
        [System.ComponentModel.DefaultValue("")]
        public string TOC
        {
            get { return _toc ?? ""; }
            set { _toc = value; }
        }

        [XmlIgnore]
        public bool HorizontalIteration { get; set; }

        [XmlAttribute("horizIterate")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlHorizontalIteration
        {
            get { return HorizontalIteration ? 1 : 0; }
            set { HorizontalIteration = value != 0; }
        }

        [XmlIgnore]
        public bool PuzzleIteration { get; set; }

        [XmlAttribute("puzzleIterate")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPuzzleIteration
        {
            get { return PuzzleIteration ? 1 : 0; }
            set { PuzzleIteration = value != 0; }
        }

        [XmlIgnore]
        public bool PrintSecHeaderFirstTime { get; set; }

        [XmlAttribute("pSHFirst")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPrintSecHeaderFirstTime
        {
            get { return PrintSecHeaderFirstTime ? 1 : 0; }
            set { PrintSecHeaderFirstTime = value != 0; }
        }

        [XmlIgnore]
        public bool PrintSecHeaderEachIteration { get; set; }

        [XmlAttribute("pSHEach")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlPrintSecHeaderEachIteration
        {
            get { return PrintSecHeaderEachIteration ? 1 : 0; }
            set { PrintSecHeaderEachIteration = value != 0; }
        }

        [XmlIgnore]
        public bool SuppressWithLetterhead { get; set; }
        [XmlAttribute("SuppressWLtrHd")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlSuppressWithLetterhead
        {
            get { return SuppressWithLetterhead ? 1 : 0; }
            set { SuppressWithLetterhead = value != 0; }
        }

        [XmlIgnore]
        public bool IsEBRCB { get; set; }

        [XmlAttribute("isEBRCB")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlIsEBRCB
        {
            get { return IsEBRCB ? 1 : 0; }
            set { IsEBRCB = value != 0; }
        }
        [XmlIgnore]
        public bool TableContent { get; set; }

        [XmlAttribute("TableContent")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlTableContent
        {
            get { return TableContent ? 1 : 0; }
            set { TableContent = value != 0; }
        }
        [XmlIgnore]
        public bool IsXVSectionOnly { get; set; }

        /// <summary>
        /// The attribute names are the stored format and several differ from the property names, as
        /// IsValuationOnly does here, so renaming a property is harmless but changing the attribute
        /// string makes documents already saved load with the flag false.
        /// </summary>
        [XmlAttribute("IsValuationOnly")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlIsXVSectionOnly
        {
            get { return IsXVSectionOnly ? 1 : 0; }
            set { IsXVSectionOnly = (value != 0); }
        }

        [XmlIgnore]
        public bool IsEstSectionOnly { get; set; }

        [XmlAttribute("IsEstimateOnly")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlIsEstSectionOnly
        {
            get { return IsEstSectionOnly ? 1 : 0; }
            set { IsEstSectionOnly = (value != 0); }
        }

        private string _mainProgress;
        [XmlAttribute("MainProgress")]
        [System.ComponentModel.DefaultValue("")]
        public string MainProgress
        {
            get { return _mainProgress ?? ""; }
            set { _mainProgress = value; }
        }

        private string _pageFooter;
        [XmlAttribute("PFooter")]
        [System.ComponentModel.DefaultValue("")]
        public string PageFooter
        {
            get { return _pageFooter ?? ""; }
            set { _pageFooter = value; }
        }

        private string _pageHeader;
        [XmlAttribute("PHeader")]
        [System.ComponentModel.DefaultValue("")]
        public string PageHeader
        {
            get { return _pageHeader ?? ""; }
            set { _pageHeader = value; }
        }

        [XmlIgnore]
        public bool ExcludeFromParentSelectionList { get; set; }

        [XmlAttribute("ExcludeFromParentSelList")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlExcludeFromParentSelectionList
        {
            get { return ExcludeFromParentSelectionList ? 1 : 0; }
            set { ExcludeFromParentSelectionList = value != 0; }
        }

        /// <summary>
        /// ExternalPdf has no mirror and no null-to-empty getter: its default is null, so only a
        /// null value omits the attribute, while an empty string is written as ExternalPDF="" and
        /// reads back as empty rather than null.
        /// </summary>
        [XmlAttribute("ExternalPDF")]
        [System.ComponentModel.DefaultValue((string)null)]
        public string ExternalPdf { get; set; }

        [XmlIgnore]
        public bool IsSketchSection { get; set; }

        /// <summary>
        /// Same 0/1 mirror as the other flags; a missing IsSketchSection attribute leaves
        /// IsSketchSection false.
        /// </summary>
        [XmlAttribute("IsSketchSection")]
        [System.ComponentModel.DefaultValue(0)]
        public int XmlIsSketchSection
        {
            get { return IsSketchSection ? 1 : 0; }
            set { IsSketchSection = value != 0; }
        }

        #endregion
    }

    #endregion
}
