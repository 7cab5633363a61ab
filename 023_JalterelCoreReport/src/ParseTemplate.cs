/*
 * Fills a report template by walking its tree of sections and tokens, resolving each node's data
 * path against AB, and copying the nodes with their resolved values into a new output document.
 * Constructors pick AB and the source template from the definition type. Run then calls RunIt once
 * per present source, main first, because only the main run builds the header and footer that the
 * later runs copy. ProcessNode, ProcessChildNode, EvaluateSection, EvaluateToken and
 * BrowseDataPath recurse into each other. They share _curNode and _curSecNode as the output
 * insertion point, and _secObjects and _counterStack as the state of open iterative loops.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

using NodaTime;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings.Data;
using ABSymbolTree3Doc = Jalterel.Core.Project.ABSymbolTree3Doc;

using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Report.PaymentTracker;

namespace Jalterel.Core.Report
{
    public class ParseTemplate : ParserBase
    {
        #region Constants

        /// <summary>
        /// Minimal template XML from which each empty output document is parsed, and also the
        /// holder for the copied header and footer.
        /// </summary>
        private const string TEMPLATE_HEADER = "<TEMPLATE Name = \"\"></TEMPLATE>";

        internal const string ANSWER_DATA_ENG_GENERATED = "@";
        internal const string ANSWER_HEIGHT = "@H";
        internal const string ANSWER_WIDTH = "@W";
        internal const string ANSWER_PAGE_NUM = "@#";
        /// <summary>
        /// Sections with these names are left out, together with everything under them, when
        /// DupHeaderFooter copies a header or footer.
        /// </summary>
        internal const string FIRST_PAGE_HEADER = "FIRST_PAGE_HEADER";
        internal const string FIRST_PAGE_FOOTER = "FIRST_PAGE_FOOTER";
        internal const string ANSWER_ALL_COUNTER = "@ALL";

        /// <summary>
        /// The group separator is removed, so GetNumericFormat writes 1234.5 rather than 1,234.5.
        /// The other settings are those of a fresh NumberFormatInfo, so the decimal separator is
        /// '.' whatever the report culture.
        /// </summary>
        private static readonly NumberFormatInfo _nfi = new NumberFormatInfo()
        {
            NumberGroupSeparator = "",
        };
        /// <summary>
        /// Matches, after the first comma, an optional '[' and then a run of characters other than
        /// '{', '[' or '(' that ends just before a ']'. On "[10,abc]" the match is "abc". Commas
        /// are allowed inside the run, so "[10,a,b]" gives "a,b".
        /// </summary>
        private static readonly string squareBracketPattern = new StringBuilder()
                                                              .Append(@"(?<=,)")
                                                              .Append(@"\[?")
                                                              .Append(@"[^{[(]+")
                                                              .Append(@"(?=])")
                                                              .ToString();

        /// <summary>
        /// Compiled once and shared by all instances; ProcessCurPosition applies it to the rest of
        /// the data path whenever a group opens with '['.
        /// </summary>
        private static Regex squareBracketParamRegex = new Regex(squareBracketPattern, RegexOptions.Compiled);
        #endregion Constants

        #region Variables
        /// <summary>
        /// Selects the source, the header/footer handling and the result property for the current
        /// RunIt; Run sets it before each SetUpProgress and RunIt pair.
        /// </summary>
        private RunTypeEnum _currentRunType;
        /// <summary>
        /// Starts as a copy of the main template. RunIt replaces it with a copy of the image,
        /// takeoff, sketch or roof-annotation template for those runs, so after them it no longer
        /// holds the main template.
        /// </summary>
        private ReportDocExt _fromDocExt;
        private ReportDocExt _fromImagesDocExt;
        private ReportDocExt _fromSketchDocExt;
        private ReportDocExt _fromTakeoffDocExt;
        /// <summary>
        /// Built only by the main run in CopyHeaderFooter; while it is null, AddHeaderFooter leaves
        /// the other templates unchanged.
        /// </summary>
        private ReportDocExt _fromHeaderFooter;
        /// <summary>
        /// Output document under construction; RunIt creates a fresh one per run and then copies it
        /// into the result property for that run.
        /// </summary>
        private ReportDocExt _toDocExt;

        /// <summary>
        /// Lets SetUpProgress report the progress total only once per instance, on the first run
        /// that has something to count.
        /// </summary>
        private bool _firstRun = true;
        /// <summary>
        /// Stack with one SecResult per open iterative loop, newest last. A '?' in a data path
        /// reads from it counting back from the end, so level 1 means the innermost loop.
        /// </summary>
        List<SecResult> _secObjects = new List<SecResult>();
        private string _curSecDataPath;
        /// <summary>
        /// Output node whose Children receive the next converted nodes. ProcessChildNode points it
        /// at the section being filled and, when done, resets it to that section's parent.
        /// </summary>
        private ReportDoc2TokenBase _curSecNode;
        /// <summary>
        /// Last node appended to the output; ProcessChildNode uses it as the parent for the
        /// children of the section just added.
        /// </summary>
        private ReportDoc2TokenBase _curNode;
        /// <summary>
        /// True while BrowseDataPath is resolving a section's path and false for a token's. It
        /// picks the iterative-section branch and decides whether a resolved node gets its children
        /// processed.
        /// </summary>
        private bool _isCurSec;
        /// <summary>
        /// Largest top position seen on the first pass of any iterative section; it only ever
        /// grows.
        /// </summary>
        private float _secTop;
        /// <summary>
        /// Run adds one here for each selected extra output (sketch, roof annotations, takeoff,
        /// images) so the progress total covers them.
        /// </summary>
        private int _extraSteps;
        private bool _sketchSelected;
        private bool _takeOffSelected;
        private bool _imageSelected;
        /// <summary>
        /// Set by SetUpProgress for the matching extra run and cleared by UpdateProgress after it
        /// reports that run's single progress step.
        /// </summary>
        private bool _isInSketch;
        private bool _isInRoofAnnotations;
        private bool _isInTakeOff;
        private bool _isInImage;
        /// <summary>
        /// Cached text used by SetTableContent; it is looked up again on each call while it is
        /// still empty.
        /// </summary>
        private string _tableContentPLName = "";
        private bool _excludeRecDeprec;
        /// <summary>
        /// While _getMainProgressCount is set, BrowseDataPath stores the fetched integer here
        /// instead of writing a value; this gives the total for the main progress bar.
        /// </summary>
        private int _mainProgressTotalCount;
        private bool _getMainProgressCount;
        private EstDataBase _estData;
        private PTInfo _ptInfo;
        /// <summary>
        /// Node paths of the body sections to print. Null means the caller gave none; the main run
        /// then fills it with every body section allowed by the feature flags. An empty list makes
        /// the main run stop before any output is built.
        /// </summary>
        private List<string> _restrictedSelections;
        /// <summary>
        /// Errors from loading, expression evaluation and data path levels are appended here rather
        /// than thrown.
        /// </summary>
        private string _errMsg = "";

        /// <summary>
        /// Keyed iterative nodes, stored under their key prefixed with "S" for sections or "T" for
        /// tokens, e.g. "T7". WriteLookupInfo turns this into the LOOKUP section.
        /// </summary>
        private Dictionary<string, ReportDoc2TokenBase> _iterativeLookup;

        /// <summary>
        /// _cultureName translates descriptions, symbols and conditions. _printCulture translates
        /// label text and the final expressions, and Run falls back to _cultureName when it is
        /// empty.
        /// </summary>
        private string _cultureName = "";
        private string _printCulture = "";

        private OrientationData _orientation = new OrientationData();

        /// <summary>
        /// One counter per open iterative loop, with _counterStackPos indexing the innermost; -1
        /// means no loop is open. A numeric token with the "@" parameter prints the innermost
        /// counter.
        /// </summary>
        private List<int> _counterStack = new List<int>(1);
        private int _counterStackPos = -1;
        private DefinitionTypeEnum _docType;
        private int _allCounter;

        private readonly PageSize _pageSize = PageSize.Letter;

        /// <summary>
        /// Toggled when a fill-page iterative section runs out of answers. While it is set,
        /// EvaluateToken writes data tokens empty and BrowseDataPath keeps loop values on
        /// _secObjects.
        /// </summary>
        private bool hasFillPageSec = false;

        private bool _excludeLineItemNote;
        private bool _excludeLineNumbers;
        private bool _excludeInternalNotes;
        private bool _splitRRItems;
        private bool _isContents;
        private bool _printSFLangDisclaimer;
        private readonly bool _printingFromPaymentTracker;
        /// <summary>
        /// Caches for the CurrentDateTime and DumpReportsDateTime properties.
        /// </summary>
        private string _currentDateTime;
        private string _dumpRptsDateTime;
        private bool _modifyPermanentReports;
        private bool _dumpReports;
        /// <summary>
        /// Lazy cache behind AB_WithoutOandP.
        /// </summary>
        private ProjAB _projAbWithoutOandP;

        private LetterHeadEnum _letterHead;
        #endregion Variables

        #region Properties
        /// <summary>
        /// Argument used by the parameterless Run; accumulation is on unless turned off.
        /// </summary>
        public bool Accumulate { get; set; } = true;

        public ReportDocExt FromSketchRoofAnnotationsDocExt { get; set; }
        public ReportDocExt ResultRoofAnnotationsDocExt { get; private set; }
        public AnswerBase AB { get; private set; }
        public ReportDocExt ResultDocExt { get; private set; }
        public ReportDocExt ResultImageDocExt { get; private set; }
        public ReportDocExt ResultTakeoffDocExt { get; private set; }
        public ReportDocExt ResultSketchDocExt { get; private set; }
        public bool SketchRoofAnnotationsSelected { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Shared base setup: records page size and culture, and reads whether reports are dumped
        /// and whether RunIt writes copies of both documents to disk.
        /// </summary>
        private ParseTemplate(ICurrentCultureInfo currentCultureInfo,
                              IGeneralDataProvider generalDataProvider,
                              string currentUICulture,
                              string culture,
                              IFormsDataFactory formsDataFactory,
                              PageSize pageSize)
            : base(currentCultureInfo, generalDataProvider, formsDataFactory, currentUICulture)
        {
            _pageSize = pageSize;
            _modifyPermanentReports = _generalDataProvider.GetModifyPermanentReports();
            _dumpReports = _generalDataProvider.GetDumpReports();

            _cultureName = culture;
        }

        /// <summary>
        /// Adds the estimate data to the shared setup; the constructors that have estimate data
        /// reach the base through this one.
        /// </summary>
        private ParseTemplate(ICurrentCultureInfo currentCultureInfo,
                              string currentUICulture,
                              string culture,
                              EstDataBase estData,
                              IFormsDataFactory formsDataFactory,
                              PageSize pageSize)
            : this(currentCultureInfo, estData.GetGeneralDataProvider(), currentUICulture, culture,
                   formsDataFactory,
                   pageSize)
        {
            _estData = estData;
        }

        /// <summary>
        /// Loads a template from an XML file. When parsing yields null, the error text is set and
        /// AB and _fromDocExt stay null, so Run finds no main source to process.
        /// </summary>
        public ParseTemplate(ICurrentCultureInfo currentCultureInfo,
                             EstDataBase estData,
                             string fileName,
                             string culture,
                             IFormsDataFactory formsDataFactory,
                             PageSize pageSize)
            : this(currentCultureInfo, culture, culture, estData, formsDataFactory, pageSize)
        {
            ReportDoc2 reportDoc = ReportDoc2.FromXmlString(File.ReadAllText(fileName));

            if (reportDoc == null)
            {
                _errMsg = RS.REP_DATAPARSE_TMPLT_LOAD_ERR;

                return;
            }

            // Otherwise the template is wrapped and Init takes a new ProjAB as AB, which also sets
            // _estData from it.
            ReportDocExt reportDocExt = new ReportDocExt(_currentCultureInfo, reportDoc);

            ProjAB ab = new ProjAB(_currentCultureInfo, _estData, 0, _formsDataFactory);
            Init(ab, reportDocExt);
        }

        /// <summary>
        /// Uses the estimate's culture code for translation. Init(_estData) sets _printCulture to
        /// the current culture name and loads the sketch before AB is built.
        /// </summary>
        public ParseTemplate(ICurrentCultureInfo currentCultureInfo,
                             EstDataBase estData,
                             ReportDocExt rptDocExt,
                             string currentUICulture,
                             IFormsDataFactory formsDataFactory,
                             PageSize pageSize)
            : this(currentCultureInfo, currentUICulture, estData.GetGeneralDataProvider().GetCultureCode(), estData,
                   formsDataFactory, pageSize)
        {
            Init(_estData);

            ProjAB ab = new ProjAB(_currentCultureInfo, _estData, 0, _formsDataFactory);

            Init(ab, rptDocExt);
        }

        /// <summary>
        /// The translation culture is the estimate translator's culture when one exists, otherwise
        /// currentUICulture. AB and the source template are chosen from the template's definition
        /// type. For None, the project type decides: a valuation project gets the AB from
        /// createXVAB, any other a new ProjAB.
        /// </summary>
        public ParseTemplate(
                             ICurrentCultureInfo currentCultureInfo,
                             EstDataBase estData,
                             ReportDocExt rptDocExt,
                             bool useCurrentCulture,
                             string currentUICulture,
                             IFormsDataFactory formsDataFactory,
                             CreateXVABDelegate createXVAB,
                             PageSize pageSize,
                             bool printingFromPaymentTracker = false)
            :this(currentCultureInfo, currentUICulture, estData?.GetGeneralDataProvider().GetTranslator() == null ? currentUICulture : estData?.GetGeneralDataProvider().GetTranslator().Culture, estData, formsDataFactory, pageSize)
        {
            _errMsg = "";
            Init(_estData, useCurrentCulture);

            _printingFromPaymentTracker = printingFromPaymentTracker;
            _docType = rptDocExt.DefinitionDocType;
            _letterHead = rptDocExt.GetLetterHead();

            if (_docType == DefinitionTypeEnum.None)
            {
                if (_estData.Estimate.Info.ProjType == ProjectType.Valuation)
                {
                    AB = createXVAB(_estData);
                    _docType = DefinitionTypeEnum.Valuation;
                }
                else
                {
                    AB = new ProjAB(_currentCultureInfo, _estData, 0, _formsDataFactory);
                    _docType = DefinitionTypeEnum.Estimate;
                }
                _fromDocExt = new ReportDocExt(rptDocExt);
            }
            else
            {
                // Image and sketch templates are stored as their own sources, so Run processes
                // them in the image or sketch run rather than as the main template. A type
                // matching no case leaves AB and every source unset.
                switch (_docType)
                {
                    case DefinitionTypeEnum.Estimate:
                        AB = new ProjAB(_currentCultureInfo, _estData, 0, _formsDataFactory);
                        _fromDocExt = new ReportDocExt(rptDocExt);
                        break;
                    case DefinitionTypeEnum.Image:
                        AB = new ProjAB(_currentCultureInfo, _estData, 0, _formsDataFactory);
                        _fromImagesDocExt = new ReportDocExt(rptDocExt);
                        break;
                    case DefinitionTypeEnum.Sketch:
                        AB = new ProjAB(_currentCultureInfo, _estData, 0, _formsDataFactory);
                        _fromSketchDocExt = new ReportDocExt(rptDocExt);
                        break;
                    case DefinitionTypeEnum.Valuation:
                        AB = createXVAB(_estData);
                        _fromDocExt = new ReportDocExt(rptDocExt);
                        break;
                }
            }

            SetOrientation();
        }

        /// <summary>
        /// Same selection as the constructor above, but with a caller-supplied AB that is used
        /// whatever the definition type.
        /// </summary>
        public ParseTemplate(ICurrentCultureInfo currentCultureInfo,
                             EstDataBase estData,
                             ReportDocExt rptDocExt,
                             AnswerBase ab,
                             string currentUICulture,
                             IFormsDataFactory formsDataFactory,
                             PageSize pageSize
            )
            :this(currentCultureInfo, currentUICulture, estData.GetGeneralDataProvider().GetTranslator().Culture, estData, formsDataFactory, pageSize)
        {
            _errMsg = "";
            Init(_estData);

            AB = ab;

            _docType = rptDocExt.DefinitionDocType;
            _letterHead = rptDocExt.GetLetterHead();

            if (_docType == DefinitionTypeEnum.None)
            {
                _docType = _estData.Estimate.Info.ProjType == ProjectType.Valuation ? DefinitionTypeEnum.Valuation : DefinitionTypeEnum.Estimate;
                _fromDocExt = new ReportDocExt(rptDocExt);
            }
            else
            {
                switch (_docType)
                {
                    case DefinitionTypeEnum.Estimate:
                        _fromDocExt = new ReportDocExt(rptDocExt);
                        break;
                    case DefinitionTypeEnum.Image:
                        _fromImagesDocExt = new ReportDocExt(rptDocExt);
                        break;
                    case DefinitionTypeEnum.Sketch:
                        _fromSketchDocExt = new ReportDocExt(rptDocExt);
                        break;
                    case DefinitionTypeEnum.Valuation:
                        _fromDocExt = new ReportDocExt(rptDocExt);
                        break;
                }
            }

            SetOrientation();
        }

        /// <summary>
        /// For callers without estimate data: Init derives _estData from the concrete type of the
        /// given AB.
        /// </summary>
        public ParseTemplate(ICurrentCultureInfo currentCultureInfo,
                             AnswerBase ab,
                             IGeneralDataProvider generalDataProvider,
                             ReportDocExt rptDocExt,
                             string cultureName,
                             string currentUICulture,
                             IFormsDataFactory formsDataFactory,
                             PageSize pageSize)
            : this(currentCultureInfo, generalDataProvider, currentUICulture, cultureName, formsDataFactory, pageSize)
        {
            Init(ab, rptDocExt);
        }

        /// <summary>
        /// Stores AB and a copy of the template, and derives _estData from AB for the four
        /// answer-base types handled below; for any other type _estData keeps its current value.
        /// SetOrientation must follow the assignment of _fromDocExt, because it reads that
        /// template's orientation.
        /// </summary>
        private void Init(AnswerBase ab, ReportDocExt rptDocExt)
        {
            AB = ab;
            _fromDocExt = new ReportDocExt(rptDocExt);
            _docType = rptDocExt.DefinitionDocType;
            _letterHead = rptDocExt.GetLetterHead();
            _errMsg = "";

            SetOrientation();

            if (AB is ProjAB)
            {
                _estData = ((ProjAB)AB).EstData;
            }
            else if (AB is TransferAnswerBase)
            {
                _estData = ((TransferAnswerBase)AB).ED2;
            }
            else if (AB is WorkOrderAB)
            {
                _estData = ((WorkOrderAB)AB).EstData;
            }
            else if (AB is BidComparisonAB)
            {
                _estData = ((BidComparisonAB)AB).EstData;
            }
        }

        /// <summary>
        /// Returns at once unless both est and the stored _estData are non-null. _printCulture
        /// becomes the constructor's culture when useCurrentCulture is true, and the current
        /// culture name otherwise.
        /// </summary>
        private void Init(EstDataBase est, bool useCurrentCulture = false)
        {
            if (est == null || _estData == null)
            {
                return;
            }

            _estData = est;
            _printCulture = useCurrentCulture ? _cultureName : _currentCultureInfo.CurrentCulture.Name;
            _estData.LoadSketchDocumentIfExists();
        }

        #endregion Constructors

        /// <summary>
        /// When true, RunIt skips SetUpProjAB, so AB keeps whatever settings and accumulated
        /// amounts the caller gave it.
        /// </summary>
        public bool UseABAsIs { get; set; }

        public LetterHeadEnum LetterHead
        {
            get { return _letterHead; }
        }

        public List<string> RestrictedSelections
        {
            get
            {
                return _restrictedSelections;
            }
            set
            {
                _restrictedSelections = value;
            }
        }

        public ReportDocExt FromSketchDocExt
        {
            get { return _fromSketchDocExt; }
            set { _fromSketchDocExt = value; }
        }

        public ReportDocExt FromTakeoffDocExt
        {
            get { return _fromTakeoffDocExt; }
            set { _fromTakeoffDocExt = value; }
        }

        /// <summary>
        /// Setting the images template also copies the main template's font onto it.
        /// </summary>
        public ReportDocExt FromImagesDocExt
        {
            get { return _fromImagesDocExt; }
            set
            {
                _fromImagesDocExt = value;

                GiveImagesSectionTheSameFontAsTheRestOfTheReport();
            }
        }

        /// <summary>
        /// Does nothing when the main template is missing or has no font, so the font is copied
        /// only if the main template was set first; otherwise the images template keeps its own
        /// font.
        /// </summary>
        private void GiveImagesSectionTheSameFontAsTheRestOfTheReport()
        {
            if (String.IsNullOrEmpty(_fromDocExt?.Doc?.Font))  {  return;  }

            _fromImagesDocExt.Doc.Font = _fromDocExt.Doc.Font;
        }

        public bool SketchSelected
        {
            get { return _sketchSelected; }
            set { _sketchSelected = value; }
        }

        public bool TakeOffSelected
        {
            get { return _takeOffSelected; }
            set { _takeOffSelected = value; }
        }

        public bool ImageSelected
        {
            get { return _imageSelected; }
            set { _imageSelected = value; }
        }

        public string ErrMessage
        {
            get { return _errMsg; }
        }

        public bool ExcludeLineItemSystemNotes
        {
            get { return _excludeLineItemNote; }
            set { _excludeLineItemNote = value; }
        }

        public bool ExcludeLineNumbers
        {
            get { return _excludeLineNumbers; }
            set { _excludeLineNumbers = value; }
        }

        public bool ExcludeRecDeprec
        {
            get { return _excludeRecDeprec; }
            set { _excludeRecDeprec = value; }
        }

        public bool ExcludeInternalNotes
        {
            get { return _excludeInternalNotes; }
            set { _excludeInternalNotes = value; }
        }

        public bool IncludeQualityReviewNotes { get; set; }

        public bool SplitRemoveAndReplaceItems
        {
            get
            {
                return _splitRRItems;
            }
            set
            {
                _splitRRItems = value;
            }
        }

        public PaperOrientation Orientation
        {
            get { return _orientation.Orientation; }
            set { _orientation.Orientation = value; }
        }

        public bool PrintSFLangDisclaimer
        {
            get { return _printSFLangDisclaimer; }
            set { _printSFLangDisclaimer = value; }
        }

        /// <summary>
        /// Computed once and cached, so every date token in one instance shows the same moment. The
        /// time zone comes from the estimate when one is loaded, and the local zone otherwise.
        /// </summary>
        private string CurrentDateTime
        {
            get
            {
                if (_currentDateTime == null)
                {
                    var timeZone = _estData != null ? NodaTimeHelper.GetCorrectDateTimeZone(_estData) : NodaTimeHelper.GetLocalTimezone();
                    _currentDateTime = Instant.FromDateTimeUtc(DateTime.UtcNow).InZone(timeZone).ToDateTimeUnspecified()
                                              .DateTimeToDbFormat(false, true, true);
                }
                return _currentDateTime;
            }
        }

        /// <summary>
        /// Used instead of the clock when reports are dumped, so dumped output is the same on every
        /// run.
        /// </summary>
        private string DumpReportsDateTime
        {
            get
            {
                if (_dumpRptsDateTime == null)
                {
                    var dumpDate = new DateTime(1776, 7, 4, 14, 25, 25);
                    _dumpRptsDateTime = dumpDate.DateTimeToDbFormat(false, false, true);
                }
                return _dumpRptsDateTime;
            }
        }

        /// <summary>
        /// Created lazily. A ProjAB supplies its serializer's info; otherwise a new PTInfo is built
        /// from the estimate and its amounts are accumulated with AccumulateAll(false).
        /// </summary>
        private PTInfo PayTrackInfo
        {
            get
            {
                if (_ptInfo == null)
                {
                    ProjAB tab = AB as ProjAB;
                    if (tab != null)
                    {
                        _ptInfo = tab.TokenSerializer.PayTrackInfo;
                    }
                    else
                    {
                        _ptInfo = new PTInfo(_estData);
                        _ptInfo.Amounts.AccumulateAll(false);
                    }
                }
                return _ptInfo;
            }
        }

        public bool IsContents
        {
            get { return _isContents; }
            set { _isContents = value; }
        }

        public bool HasVariation
        {
            get { return _fromDocExt != null && _fromDocExt.HasVariation; }
        }

        /// <summary>
        /// Lazy second ProjAB built on temporary estimate data with Overhead and Profit set to
        /// zero. SetUpProjAB is told to ignore the estimate's activity, category, coverage and tag
        /// filter settings. It still applies prefix settings and accumulates both project and
        /// variation amounts. BrowseDataPath reads from it for one specific answer ID.
        /// </summary>
        private ProjAB AB_WithoutOandP
        {
            get
            {
                if (_projAbWithoutOandP == null)
                {
                    var isClone = false;

                    EstDataBase cloneEstData = Project.Report.ReportUtils.GetTempEstData(_estData, ref isClone);

                    cloneEstData.Estimate.Prm.Overhead = 0;
                    cloneEstData.Estimate.Prm.Profit = 0;

                    _projAbWithoutOandP = new ProjAB(
                        _currentCultureInfo,
                        cloneEstData,
                        0,
                        _formsDataFactory
                    );

                    SetUpProjAB(ref _projAbWithoutOandP, true, true, true, true, true, true, true);

                }
                return _projAbWithoutOandP;
            }
        }

        #region Public Methods

        /// <summary>
        /// Runs with the Accumulate and UseABAsIs properties.
        /// </summary>
        public override void Run()
        {
            Run(Accumulate, UseABAsIs);
        }

        /// <summary>
        /// Runs each present source in a fixed order: main, images, takeoff, sketch, roof
        /// annotations. The order matters: only the main run builds the header and footer the
        /// others copy, and each later run overwrites _fromDocExt with its own template.
        /// </summary>
        public void Run(bool accumulate, bool useABAsIs)
        {
            // An empty print culture means no Init(est) call set one, so the constructor's culture
            // is used.
            if (_printCulture.Length == 0)
            {
                _printCulture = _cultureName;
            }

            if (_sketchSelected)
            {
                _extraSteps++;
            }

            if (SketchRoofAnnotationsSelected)
            {
                _extraSteps++;
            }

            if (_takeOffSelected)
            {
                _extraSteps++;
            }

            if (_imageSelected)
            {
                _extraSteps++;
            }

            // An attachment cache opened here is closed at the end only when this call was the one
            // that opened it.
            bool initXSS = false;

            if (AB is ProjAB && !String.IsNullOrEmpty(_estData.Estimate.Info.ProjectGUID) &&
                _estData.GetIsAttachmentCacheNull())
            {
                _estData.InitXSSCache(true);
                initXSS = true;
            }

            // A sort-by tag from the print filters is added to the ProjAB's tags to accumulate
            // before any run starts.
            if (AB is ProjAB && _estData.Estimate.Setting.PrintFilters.SortByTagName.Length > 0)
            {
                ((ProjAB)AB).ProjAmounts.Settings.TagsToAccum.Add(_estData.Estimate.Setting.PrintFilters.SortByTagName);
            }

            if (_fromDocExt != null)
            {
                _currentRunType = RunTypeEnum.Main;
                SetUpProgress();
                RunIt(accumulate, useABAsIs);
            }

            if (_fromImagesDocExt != null)
            {
                _currentRunType = RunTypeEnum.Image;
                SetUpProgress();
                RunIt(accumulate, useABAsIs);
            }

            if (_fromTakeoffDocExt != null)
            {
                _currentRunType = RunTypeEnum.Takeoff;
                SetUpProgress();
                RunIt(accumulate, useABAsIs);
            }

            if (_fromSketchDocExt != null)
            {
                _currentRunType = RunTypeEnum.Sketch;
                SetUpProgress();
                RunIt(accumulate, useABAsIs);
            }

            if (FromSketchRoofAnnotationsDocExt != null)
            {
                _currentRunType = RunTypeEnum.RoofAnnotations;
                SetUpProgress();
                RunIt(accumulate, useABAsIs);
            }

            if (initXSS)
            {
                _estData.CloseXSSCache();
            }
        }

        /// <summary>
        /// Prepares one run. The main run applies or builds the restricted section list; an extra
        /// run sets its flag if selected, so UpdateProgress reports a step for it. A progress total
        /// of restricted sections plus extra steps is reported once; e.g. 3 sections with sketch
        /// and images selected gives 5.
        /// </summary>
        private void SetUpProgress()
        {
            if (_currentRunType == RunTypeEnum.Main)
            {
                var doc = _fromDocExt;
                FilterByRestrictedSections(doc);
            }
            else if (_currentRunType == RunTypeEnum.Image)
            {
                if (_imageSelected)
                {
                    _isInImage = true;
                }
            }
            else if (_currentRunType == RunTypeEnum.Takeoff)
            {
                if (_takeOffSelected)
                {
                    _isInTakeOff = true;
                }
            }
            else if (_currentRunType == RunTypeEnum.Sketch)
            {
                if (_sketchSelected)
                {
                    _isInSketch = true;
                }
            }
            else if (_currentRunType == RunTypeEnum.RoofAnnotations)
            {
                if (SketchRoofAnnotationsSelected)
                {
                    _isInRoofAnnotations = true;
                }
            }
            else
            {
                // An unknown run type does no progress setup.
                return;
            }

            PrintProgressInit progressInitMethod;
            SetToProgressInit(out progressInitMethod);
            // Reported only when a callback is registered, nothing has been reported yet and there
            // is something to count.
            if (progressInitMethod != null && _firstRun && (_restrictedSelections != null || _extraSteps != 0))
            {
                int progresstotal = 0;
                if (_restrictedSelections != null)
                {
                    progresstotal += _restrictedSelections.Count;
                }
                progresstotal += _extraSteps;

                if (progresstotal > 0)
                {
                    // The callback runs under the UI culture, and the report culture is put back
                    // in finally even if the callback throws.
                    string reportCultureName = _currentCultureInfo.CurrentCulture.Name;

                    _currentCultureInfo.SetCulture(_currentUICulture);

                    try
                    {
                        progressInitMethod("", new PrintProgress("", progresstotal));

                        _firstRun = false;
                    }
                    finally
                    {
                        _currentCultureInfo.SetCulture(reportCultureName);
                    }
                }
            }
        }

        /// <summary>
        /// Processes one source: prepares the template, builds a fresh output document from it, and
        /// stores that in the result property for _currentRunType.
        /// </summary>
        public void RunIt(bool accumulate, bool useABAsIs)
        {
            if (_currentRunType == RunTypeEnum.Main)
            {
                var rptDoc = _fromDocExt.Doc;
                // Only the main template takes its orientation from this instance; the other
                // templates keep their own, and _orientation is set from them below.
                if (_orientation.Orientation == PaperOrientation.Landscape)
                {
                    rptDoc.Orientation = "Landscape";
                }
                else
                {
                    rptDoc.Orientation = "Portrait";
                }
            }

            // Runs before the non-main templates are swapped in below; for the main run it copies
            // the main template's header and footer.
            CopyHeaderFooter();

            // Applies this instance's exclusion flags and accumulates amounts into AB unless the
            // caller asked to use AB as is; an AB that is not a ProjAB is skipped.
            if (_currentRunType == RunTypeEnum.Main && !useABAsIs)
            {
                SetUpProjAB(AB as ProjAB, accumulate);
            }

            //don't even bother if all of the sections will get filtered out.
            if (_currentRunType == RunTypeEnum.Main && AB is ProjAB && _restrictedSelections != null && _restrictedSelections.Count == 0)
            {
                // Returning here leaves ResultDocExt as it was.
                return;
            }

            // Every run starts from an empty output document.
            _toDocExt = new ReportDocExt(_currentCultureInfo, ReportDoc2.FromXmlString(TEMPLATE_HEADER));

            // Non-main runs switch _fromDocExt to a copy of their own template and take its
            // orientation. They then replace its header and footer with the main ones; sketches
            // get only the footer.
            if (_currentRunType == RunTypeEnum.Image)
            {
                _fromDocExt = new ReportDocExt(_fromImagesDocExt);

                _orientation.Orientation = _fromDocExt.GetOrientation();
                AddHeaderFooter(true);
            }
            else if (_currentRunType == RunTypeEnum.Takeoff)
            {
                _fromDocExt = new ReportDocExt(_fromTakeoffDocExt);

                _orientation.Orientation = _fromDocExt.GetOrientation();
                AddHeaderFooter(true);
            }
            else if (_currentRunType == RunTypeEnum.Sketch)
            {
                _fromDocExt = new ReportDocExt(_fromSketchDocExt);
                _orientation.Orientation = _fromDocExt.GetOrientation();
                AddHeaderFooter(false);
            }
            else if (_currentRunType == RunTypeEnum.RoofAnnotations)
            {
                _fromDocExt = new ReportDocExt(FromSketchRoofAnnotationsDocExt);
                _orientation.Orientation = _fromDocExt.GetOrientation();
                AddHeaderFooter(true);
            }

            //Fix widths on stock templates
            _fromDocExt.FixWidthsForA4(_generalDataProvider.GetBuildTypeProduct(), this._orientation.Orientation);

            var doc = _fromDocExt.Doc;

            //pre process doctype iterative 
            int keyCount = 1;
            // Keys start at 1, because throughout this class a key of 0 marks a node as not
            // iterative.
            _iterativeLookup = new Dictionary<string, ReportDoc2TokenBase>();
            PreProcessDocID(doc, ref keyCount);

            // Processing starts at the template root at level 0; ProcessNode maps the root to the
            // output document itself.
            ABSymbolTree3Doc.ABEnum abEnum = new ABSymbolTree3Doc.ABEnum();
            ProcessNode(doc, 0, abEnum);
            // The LOOKUP section is appended after all content.
            WriteLookupInfo();

            if (_currentRunType == RunTypeEnum.Main)
            {
                // A merged document stores the output object itself; every other type stores a
                // copy of it.
                if (_docType == DefinitionTypeEnum.MergedEstimateClaimManager)
                {
                    ResultDocExt = _toDocExt;

                }
                else
                {
                    ResultDocExt = new ReportDocExt(_toDocExt);

                }
            }
            else if (_currentRunType == RunTypeEnum.Image)
            {
                ResultImageDocExt = new ReportDocExt(_toDocExt);
            }
            else if (_currentRunType == RunTypeEnum.Takeoff)
            {
                ResultTakeoffDocExt = new ReportDocExt(_toDocExt);
            }
            else if (_currentRunType == RunTypeEnum.Sketch)
            {
                ResultSketchDocExt = new ReportDocExt(_toDocExt);
            }
            else if (_currentRunType == RunTypeEnum.RoofAnnotations)
            {
                ResultRoofAnnotationsDocExt = new ReportDocExt(_toDocExt);
            }


            // When permanent-report modification is on and a fixed local directory exists, both
            // the filled template and the output are written there as XML.
            if (_modifyPermanentReports)
            {
                if (Directory.Exists(@"c:\test"))
                {
                    File.WriteAllText(Path.Combine(@"c:\test", "testfull.xml"), _fromDocExt.Doc.ToXmlString());
                    File.WriteAllText(Path.Combine(@"c:\test", "test.xml"), _toDocExt.Doc.ToXmlString());
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Copies this instance's exclusion and printing flags into a ProjAB, then applies the
        /// estimate's accumulation settings. Variation amounts are accumulated only when amounts
        /// are accumulated and the current template has a variation. A null projAB is ignored.
        /// </summary>
        public void SetUpProjAB(ProjAB projAB, bool accumulate)
        {
            if (projAB == null)
            {
                return;
            }

            projAB.PrintSFLangDisclaimer = _printSFLangDisclaimer;
            projAB.PrintingFromPaymentTracker = _printingFromPaymentTracker;
            projAB.ProjAmounts.Settings.ExcludeLineItemSystemNotes = ExcludeLineItemSystemNotes;
            projAB.ProjAmounts.Settings.ExcludeLineNumbers = _excludeLineNumbers;
            projAB.ProjAmounts.Settings.ExcludeInternalNotes = _excludeInternalNotes;
            projAB.ProjAmounts.Settings.ExcludeRecDeprec = _excludeRecDeprec;
            projAB.ProjAmounts.Settings.IncludeQualityReviewNotes = IncludeQualityReviewNotes;
            projAB.SetSplitRRItems(_splitRRItems);
            SetUpProjAB(ref projAB, false, accumulate, accumulate && (_fromDocExt.HasVariation), IsContents);
        }

        /// <summary>
        /// One flag decides whether all four estimate settings are ignored: activity, category,
        /// coverage and tag filters.
        /// </summary>
        public static void SetUpProjAB(ref ProjAB projAB, bool ignoreEstActCatCovSettings, bool accumulate,
            bool accumVar, bool isContents)
        {
            SetUpProjAB(ref projAB, ignoreEstActCatCovSettings, ignoreEstActCatCovSettings, ignoreEstActCatCovSettings, ignoreEstActCatCovSettings, accumulate, accumVar, isContents);
        }

        /// <summary>
        /// Empty groups are always suppressed and prefix settings always applied; each ignore flag
        /// skips the matching estimate-based setting. Variation amounts are accumulated only after
        /// project amounts, and only when both accumulate and accumVar are true.
        /// </summary>
        public static void SetUpProjAB(ref ProjAB projAB, bool ignoreEstActSettings, bool ignoreEstCatSettings, bool ignoreEstCovSettings, bool ignoreTagFilterSettings, bool accumulate,
            bool accumVar, bool isContents)
        {
            projAB.ProjAmounts.Settings.SuppressEmptyGrps = true;

            if (!ignoreEstActSettings)
            {
                projAB.SetActivityAccumSettingsBasedOnEstimate();
            }

            if (!ignoreEstCatSettings)
            {
                projAB.SetCategoryAccumSettingsBasedOnEstimate();
            }

            if (!ignoreEstCovSettings)
            {
                projAB.SetCoverageAccumSettingsBasedOnEstimate(isContents);
            }

            projAB.SetPrefixSettingsBasedOnEstimate();

            if (!ignoreTagFilterSettings)
            {
                projAB.SetTagFiltersBasedOnEstimate();
            }

            if (accumulate)
            {
                projAB.AccumulateProjAmounts();
                if (accumVar)
                {
                    projAB.AccumulateVariationAmounts();
                }
            }
        }

        /// <summary>
        /// With a caller-given list, every BODY child whose node path is not listed has its
        /// children cleared, so it stays in the template but prints nothing. Without a list, one is
        /// built from the BODY children that pass the feature-flag check, and nothing is cleared.
        /// With no BODY section nothing changes; an empty BODY leaves the list null.
        /// </summary>
        private void FilterByRestrictedSections(ReportDocExt rptDocExt)
        {
            var doc = rptDocExt.Doc;

            ReportDoc2TokenBase bodySec = rptDocExt.Doc.SelectSingleNode(ReportDocExt.GetNodePath(doc) + @"/S[@Name=""BODY""]");
            if (_restrictedSelections != null)
            {
                int resSecCount = _restrictedSelections.Count;
                if (bodySec != null)
                {
                    foreach (var node in bodySec.Children)
                    {
                        bool reall = false;

                        string nodePath = ReportDocExt.GetNodePath(node);
                        // Exact string match against each listed path.
                        for (int ct = 0; ct < resSecCount; ct++)
                        {
                            if (_restrictedSelections[ct] == nodePath)
                            {
                                reall = true;
                                break;
                            }
                        }

                        if (!reall)
                        {
                            node.Children.Clear();
                        }
                    }
                }
            }
            else if (bodySec != null && bodySec.Children.Any())
            {
                _restrictedSelections = new List<string>();
                foreach (var node in bodySec.Children)
                {
                    if (ReportUtils.ShouldPrintSectionBasedOnFeatureFlag(_generalDataProvider,_estData,node))
                    {
                        _restrictedSelections.Add(ReportDocExt.GetNodePath(node));
                    }

                }
            }
        }

        /// <summary>
        /// Deep-copies src's children under trg, skipping FIRST_PAGE_HEADER and FIRST_PAGE_FOOTER
        /// sections with all they contain. When source and target widths differ, a copied section
        /// at least as wide as the source takes the target width; e.g. source 7.5, target 10 and
        /// child 7.5 gives 10. With oneOrientValue, "portrait|landscape" pairs in top, left and
        /// still-unchanged widths are reduced to the current orientation's value.
        /// </summary>
        private void DupHeaderFooter(ReportDoc2TokenBase src, ReportDoc2TokenBase trg, ReportDocExt toDoc, bool oneOrientValue)
        {
            foreach (var node in src.Children)
            {
                if (node.IsSection())
                {
                    string secName = node.Name;
                    if (!String.IsNullOrEmpty(secName))
                    {
                        if (FIRST_PAGE_HEADER == secName || FIRST_PAGE_FOOTER == secName)
                        {
                            continue;
                        }
                    }
                }

                ReportDoc2TokenBase newNode = !node.IsSection() ? (ReportDoc2TokenBase)new ReportDoc2Token() : new ReportDoc2Section();

                node.CloneAttributesTo(newNode);
                //if we are not using widthOrients, then attempt to 
                //adjust the width of the header/footer by the delta in width that 
                //the template document has..
                var orientation = this._fromDocExt.GetOrientation();

                // Records that the width was already set to the single target value, so the pair
                // reduction below leaves it alone.
                bool doublePosMatch = false;

                if (node.IsSection())
                {
                    float trgWidth = GetFloatAttrForOrientation(trg.WidthOrientations, orientation);
                    float srcWidth = GetFloatAttrForOrientation(src.WidthOrientations, orientation);
                    float newWidth = GetFloatAttrForOrientation(newNode.WidthOrientations, orientation);

                    if (srcWidth != trgWidth && newWidth >= srcWidth)
                    {
                        newNode.WidthOrientations = trgWidth.ToString();
                        doublePosMatch = true;
                    }

                }
                if (oneOrientValue)
                {
                    newNode.TopOrientations = EnsureSingleValue(newNode.TopOrientations, orientation);

                    newNode.LeftOrientations = EnsureSingleValue(newNode.LeftOrientations, orientation);

                    //templates may carry a 'portrait | landscape' pair of values,
                    //so when converting from template to document the pair is reduced to a single value.
                    if (!doublePosMatch)
                    {
                        newNode.WidthOrientations = EnsureSingleValue(newNode.WidthOrientations, orientation);
                    }
                }
                trg.Children.Add(newNode);

                // The recursion copies each child's own subtree beneath its copy.
                DupHeaderFooter(node, newNode, toDoc,oneOrientValue);
            }
        }

        /// <summary>
        /// Reduces "7.5|10" to "10" for landscape or "7.5" for portrait; values without '|' are
        /// returned unchanged.
        /// </summary>
        private static string EnsureSingleValue(string attrValue, PaperOrientation orientation)
        {
            if (attrValue.Contains("|"))
            {
                return GetFloatAttrForOrientation(attrValue, orientation).ToString();
            }

            return attrValue;
        }

        /// <summary>
        /// Portrait takes the text before the first '|', any other orientation the text after it. A
        /// value without '|' is parsed whole, and the parse result flag is ignored.
        /// </summary>
        private static float GetFloatAttrForOrientation(string attrValue, PaperOrientation orientation)
        {
            float fOut;

            //is this width oriented?
            int pipeIdx = attrValue.IndexOf('|');
            if (pipeIdx != -1)
            {
                if (orientation == PaperOrientation.Portrait)
                {
                    Converter.StringToFloat(attrValue.Substring(0, pipeIdx), out fOut);
                }
                else
                {
                    Converter.StringToFloat(attrValue.Substring(pipeIdx + 1), out fOut);
                }
            }
            else
            {
                Converter.StringToFloat(attrValue, out fOut);
            }

            return fOut;
        }

        /// <summary>
        /// Main runs, except for merged documents, rebuild _fromHeaderFooter from the main
        /// template's HEADER and FOOTER sections, keeping "portrait|landscape" pairs. The later
        /// image, takeoff, sketch and roof-annotation runs then copy from it.
        /// </summary>
        private void CopyHeaderFooter()
        {
            if (_currentRunType == RunTypeEnum.Main && _docType != DefinitionTypeEnum.MergedEstimateClaimManager)
            {
                _fromHeaderFooter = new ReportDocExt(_currentCultureInfo, ReportDoc2.FromXmlString(TEMPLATE_HEADER));
                var fromDoc = _fromDocExt.Doc;
                var nodePath = ReportDocExt.GetNodePath(fromDoc);
                ReportDoc2TokenBase srcNode = _fromDocExt.Doc.SelectSingleNode(nodePath + @"/S[@Name=""HEADER""]");

                if (srcNode != null)
                {
                    var rootNode = new ReportDoc2Section();
                    srcNode.CloneAttributesTo(rootNode);
                    _fromHeaderFooter.Doc.Children.Add(rootNode);

                    DupHeaderFooter(srcNode, rootNode, _fromHeaderFooter,false);
                }

                srcNode = _fromDocExt.Doc.SelectSingleNode(nodePath + @"/S[@Name=""FOOTER""]");
                if (srcNode != null)
                {
                    var rootNode = new ReportDoc2Section();
                    srcNode.CloneAttributesTo(rootNode);
                    _fromHeaderFooter.Doc.Children.Add(rootNode);

                    DupHeaderFooter(srcNode, rootNode, _fromHeaderFooter,false);
                }
            }
        }

        /// <summary>
        /// For non-main runs, drops the template's own HEADER and FOOTER and appends copies of the
        /// main ones, the header only when includeHeader is true. Image and sketch runs set the
        /// root width to the usable paper width: page width in portrait or page height in
        /// landscape, minus both side margins. E.g. Width 8.5 and Height 11 with margins of 0.5
        /// give 10 in landscape.
        /// </summary>
        private void AddHeaderFooter(bool includeHeader)
        {
            if (_currentRunType != RunTypeEnum.Main && _docType != DefinitionTypeEnum.MergedEstimateClaimManager)
            {
                if (_fromHeaderFooter == null)
                {
                    return;
                }

                float paperWidth = 0;

                ReportDoc2 headerDoc = _fromHeaderFooter.Doc;
                var doc = _fromDocExt.Doc;

                ReportDoc2TokenBase srcNode;

                if (_currentRunType == RunTypeEnum.Image || _currentRunType == RunTypeEnum.Sketch)
                {
                    // Landscape swaps the page's dimensions, so the usable width is the height
                    // minus the margins.
                    paperWidth = _fromDocExt.GetOrientation() == PaperOrientation.Portrait ? _pageSize.Width : _pageSize.Height;
                    float margins = doc.LeftMargin;
                    margins += doc.RightMargin;
                    paperWidth -= margins;
                }

                // The template's own header and footer are removed first, so only one of each
                // remains after the main ones are added.
                srcNode = _fromDocExt.Doc.SelectSingleNode(ReportDocExt.GetNodePath(doc) + @"/S[@Name=""HEADER""]");
                if (srcNode != null)
                {
                    _fromDocExt.DeleteNode(ReportDocExt.GetNodePath(srcNode));
                }

                srcNode = _fromDocExt.Doc.SelectSingleNode(ReportDocExt.GetNodePath(doc) + @"/S[@Name=""FOOTER""]");
                if (srcNode != null)
                {
                    _fromDocExt.DeleteNode(ReportDocExt.GetNodePath(srcNode));
                }

                if (includeHeader)
                {
                    srcNode = _fromHeaderFooter.Doc.SelectSingleNode(ReportDocExt.GetNodePath(headerDoc) + @"/S[@Name=""HEADER""]");
                    if (srcNode != null)
                    {
                        var rootNode = new ReportDoc2Section();
                        srcNode.CloneAttributesTo(rootNode);
                        _fromDocExt.Doc.Children.Add(rootNode);
                        // paperWidth stays 0 for takeoff and roof-annotation runs, so their copied
                        // header keeps its own width.
                        if (paperWidth != 0)
                        {
                            rootNode.WidthOrientations = paperWidth.ToString();

                        }
                        DupHeaderFooter(srcNode, rootNode, _fromDocExt, false);
                    }
                }

                // The footer is copied for every non-main run, sketches included.
                srcNode = _fromHeaderFooter.Doc.SelectSingleNode(ReportDocExt.GetNodePath(headerDoc) + @"/S[@Name=""FOOTER""]");
                if (srcNode != null)
                {
                    var rootNode = new ReportDoc2Section();
                    srcNode.CloneAttributesTo(rootNode);
                    if (paperWidth != 0)
                    {
                        rootNode.WidthOrientations = paperWidth.ToString();
                    }
                    _fromDocExt.Doc.Children.Add(rootNode);
                    DupHeaderFooter(srcNode, rootNode, _fromDocExt,false);
                }
            }
        }

        /// <summary>
        /// Rounds to the token's DecimalPlaces (2 when unset) and formats with _nfi in the shortest
        /// form: 1234.567 gives "1234.57", and 2.5 stays "2.5", not "2.50".
        /// </summary>
        private static string GetNumericFormat(ReportDoc2Token node, double val)
        {
            int decimalPlaces = node.DecimalPlaces ?? 2;
            val = SysMath.Round(val, decimalPlaces);
            return val.ToString(_nfi);
        }

        /// <summary>
        /// Gives iterative nodes unique keys, depth-first. Keys go to iterative sections and tokens
        /// and to plain tokens directly inside an iterative section, but never to eval tokens; e.g.
        /// an iterative section gets 1 and its two plain tokens 2 and 3. Profile and Help are
        /// cleared on every child. Keyed nodes later skip attribute copying in ProcessNode and are
        /// described once in the LOOKUP section instead.
        /// </summary>
        private static void PreProcessDocID(ReportDoc2TokenBase node, ref int keyCount)
        {
            if (node != null)
            {
                foreach (var child in node.Children)
                {
                    bool iterative = child.IsIterative;
                    bool secIsIterative = false;

                    if (!iterative && child.IsToken())
                    {
                        secIsIterative = node.IsIterative;
                    }

                    child.Profile = null;
                    child.Help = null;
                    // if in iterative section or self - add id
                    if (iterative || secIsIterative)
                    {
                        if ((!child.IsToken()) || !((ReportDoc2Token)child).IsEvalToken)
                        {
                            child.Key = keyCount++;
                        }
                    }

                    // Sections are descended into whether or not they received a key.
                    if (child.IsSection())
                    {
                        PreProcessDocID(child, ref keyCount);
                    }
                }
            }
        }

        /// <summary>
        /// Reports one progress step per listed body section reached, plus one for each extra run.
        /// An extra run's flag matches on the first pass of the loop and is cleared at once, so
        /// each extra run reports only on the first section it meets. The loop stops at the first
        /// match.
        /// </summary>
        private void UpdateProgress(ReportDoc2TokenBase node)
        {
            // Nothing is reported without a UI, without a list, or when there is nothing to count.
            if (!NoUI && _restrictedSelections != null && (_restrictedSelections.Count != 0 || _extraSteps != 0))
            {
                var restrictedSelectionCount = _restrictedSelections.Count;
                var resultsCount = restrictedSelectionCount + _extraSteps;

                var bodNodePath = ReportDocExt.GetNodePath(node);

                for (int ct = 0; ct < resultsCount; ct++)
                {
                    if ((ct < restrictedSelectionCount && _restrictedSelections[ct] == bodNodePath) ||
                        (_isInImage
                         || _isInTakeOff
                         || _isInSketch
                         || _isInRoofAnnotations
                        ))
                    {
                        // The step text is built under the UI culture, which is switched back to
                        // the report culture in finally.
                        string reportCultureName = _currentCultureInfo.CurrentCulture.Name;

                        _currentCultureInfo.SetCulture(_currentUICulture);
                        try
                        {
                            string desc;
                            if (_isInImage)
                            {
                                desc = RS.DEF_TYPE_DESC_IMAGE;

                                _isInImage = false;
                            }
                            else if (_isInTakeOff)
                            {
                                desc = RS.TAKEOFF_SECTION_DESC;

                                _isInTakeOff = false;
                            }
                            else if (_isInSketch)
                            {
                                desc = RS.DEF_TYPE_DESC_SKETCH;

                                _isInSketch = false;
                            }
                            else if (_isInRoofAnnotations)
                            {
                                desc = RS.ROOF_ANNOTATIONS_SECTION_DESC;

                                _isInRoofAnnotations = false;
                            }
                            else
                            {
                                var nodeDesc = node.Description;
                                desc = GetDescription(nodeDesc);
                            }

                            RunProgressStep(desc);
                        }
                        finally
                        {
                            _currentCultureInfo.SetCulture(reportCultureName);
                        }
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Works in two modes. With sectionEvalCheck false (called from EvaluateNode), it only
        /// resolves the section's data path through BrowseDataPath, which calls back here with
        /// sectionEvalCheck true for each value or for an empty path. In check mode it evaluates
        /// PrintOnlyIf over the section's eval tokens. A false result tells the caller not to
        /// process the children; custom sections are built directly and return true.
        /// </summary>
        private bool EvaluateSection(ReportDoc2Section node, int level, ReportDoc2Section toNode,
            bool sectionEvalCheck, ABSymbolTree3Doc.ABEnum iterativeSecAbEnum)
        {
            bool hasToken = false;
            bool doIt = true;

            _isCurSec = true;

            bool customSection = node.CustomSection;
            bool isIterative = node.IsIterative;

            _curSecDataPath = node.DataPath;
            string desc = node.Description;

            // The translated description is set on the output before any early return, so even
            // skipped sections carry it.
            desc = Report.GetDisplayString(desc, _cultureName);
            toNode.Description = desc;

            if (customSection)
            {
                Section section = ReportDocExt.FillSectionFromNode(node, false, _orientation);
                CustomSectionHandling(section, node);
                return true;
            }

            if (!sectionEvalCheck && (!BrowseDataPath(_curSecDataPath, isIterative, node, level, toNode, iterativeSecAbEnum)))
            {
                return false;
            }

            // The print condition is tested unless the section is iterative and no loop value is
            // open yet.
            if (sectionEvalCheck && (!(_secObjects.Count == 0 & isIterative)))
            {
                string printIf = Report.GetDisplayString(new MultiLangString(node.PrintOnlyIf), _cultureName);
                toNode.PrintOnlyIf = printIf;

                if (printIf.Length != 0 && node.Children.FirstOrDefault() != null)
                {
                    hasToken = true;
                    List<EvalToken> tokList = new List<EvalToken>();
                    var lst = node.Children.ToList();

                    // Each eval token is resolved with _isCurSec false, so BrowseDataPath treats
                    // it as a token, and is then hidden from the UI; _isCurSec is set back for the
                    // section afterwards.
                    foreach (var child in lst)
                    {
                        var t = child as ReportDoc2Token;
                        if (t != null && t.IsEvalToken)
                        {
                            string name = t.DataPath;
                            _isCurSec = false;
                            bool isIter = t.IsIterative;
                            BrowseDataPath(name, isIter, t, level, t, null);

                            string val = t.CurrentValue;
                            string tokenName = t.Name;
                            string tokenType = t.Type;

                            EvalToken tempTok = new EvalToken(tokenName, ReportDocExt.TokenStringToType(tokenType), val);
                            tokList.Add(tempTok);
                            t.NotShowOnUI = true;
                            _isCurSec = true;
                        }
                    }

                    if (tokList.Count != 0 && printIf.Length != 0)
                    {
                        string lastPrintIf = Report.GetDisplayString(printIf, _printCulture);
                        TokenHandler tokenHandler = new TokenHandler(tokList);
                        object result = null;

                        // An evaluation error is appended to _errMsg and leaves result null, so
                        // the section still prints.
                        try
                        {
                            result = Evaluator.Calculate(lastPrintIf, tokenHandler);
                        }
                        catch (EvaluatorErrorException ex)
                        {
                            string secName = node.Name;

                            _errMsg += "Section " + secName + " has " + ex.ErrorString;
                        }

                        // Only an explicit false hides the section.
                        if (result != null && ((bool)result == false))
                        {
                            doIt = false;
                        }
                    }
                }
            }

            // A hidden non-iterative section outside any loop has its children deleted from the
            // source template, so nothing under it is produced. A hidden iterative section returns
            // false. A hidden non-iterative section inside a loop goes on to the checks below.
            if (hasToken && !doIt)
            {
                if (!isIterative)
                {
                    if (_secObjects.Count == 0)
                    {
                        // The children are copied to a list first, because DeleteNode changes the
                        // collection being walked.
                        var lst = node.Children.ToList();

                        foreach (var child in lst)
                        {
                            string childName = ReportDocExt.GetNodePath(child);
                            _fromDocExt.DeleteNode(childName);
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            // A section without its own data path is attached under _curSecNode and becomes
            // _curNode even when hidden. A hidden one therefore remains as an empty output
            // section, and false stops its children.
            if (sectionEvalCheck && _curSecDataPath.Length == 0)
            {
                _curSecNode.Children.Add(toNode);

                _curNode = toNode;

                if (!doIt)
                {
                    return false;
                }
            }

            UpdateProgress(node);

            return true;
        }

        /// <summary>
        /// Builds a payment-tracker section for the data paths listed below and adds it to the
        /// output; any other path adds nothing. AddSectionNodes converts the built Section under
        /// _curNode, and _curNode is restored afterwards so later siblings attach as before.
        /// </summary>
        private void CustomSectionHandling(Section sec, ReportDoc2Section node)
        {
            Section customSec = null;
            var dataPath = sec.DataPath;
            switch (dataPath)
            {
                case "(112,1435)(1633)":
                    customSec = PTReport.PrintPTReportPaymentDetails(PayTrackInfo, sec);
                    break;

                case "(112,1435)(1634)":
                    customSec = PTReport.PrintPTReportWorksheet(PayTrackInfo, sec);
                    break;

                case "(112,1435)(1635)":
                    customSec = PTReport.PrintPTHistDeferredPayments(_currentCultureInfo, PayTrackInfo, sec);
                    break;

                case "(112,1435)(1636)":
                    customSec = PTReport.PrintPTHistSuppPayments(_currentCultureInfo, PayTrackInfo, sec);
                    break;

                case "(112,1435)(1637)":
                    customSec = PTReport.PrintPTReportWorksheetEstRemain(PayTrackInfo, sec);
                    break;

                case "(112,1435)(195)":
                    customSec = PTReport.PrintPTSummary(PayTrackInfo, sec);
                    break;

                case "(112,1435)(1695)":
                    customSec = PTReport.PrintPTSuppDetails(PayTrackInfo, sec);
                    break;

                case "(112,1435)(1696)":
                    customSec = PTReport.PrintPTSuppDetailsStandAlone(PayTrackInfo, sec, ExcludeRecDeprec);
                    break;

                case "(112,1435)(2068)":
                    customSec = PTReport.PrintPTSuppDetailsStandAloneByCov(PayTrackInfo, sec, ExcludeRecDeprec);
                    break;

                // Needs a ProjAB for the current group; the category variant is used when the
                // estimate's print categories are selected.
                case "(112,1435)(1560)":
                    {
                        var tab = AB as ProjAB;
                        if (tab == null)
                        {
                            break;
                        }

                        var opts = PayTrackInfo.EstData.Estimate.Setting.PrintOpts;

                        if (_estData.Estimate.Setting.PrintCategories.CategorySelect)
                        {
                            customSec = PTReport.PrintPTItemsByGroupingByCat(PayTrackInfo, sec, tab.CurrentGroupdID,
                                opts.PTIncludeLINotes, opts.PTIncludeSystemNotes, opts.PTIncludeInternalNotes, opts.PTIncludeLineNumbers, ExcludeRecDeprec,
                                tab.TokenSerializer.FilteredCoverageIDList);
                        }
                        else
                        {
                            customSec = PTReport.PrintPTItemsByGrouping(PayTrackInfo, sec, tab.CurrentGroupdID,
                                opts.PTIncludeLINotes, opts.PTIncludeSystemNotes, opts.PTIncludeInternalNotes, opts.PTIncludeLineNumbers, ExcludeRecDeprec,
                                tab.TokenSerializer.FilteredCoverageIDList, _estData.Estimate.Setting.CoverageTypes.CoverageSelect);
                        }

                        break;
                    }

                case "(112,1435)(920)":
                    customSec = PTReport.PrintPTGroupingTotals(PayTrackInfo, sec, _estData.Estimate.Setting.CoverageTypes.CoverageSelect);
                    break;

                // Without a ProjAB the coverage ID is -1 and nothing is built; otherwise the
                // coverage's additional charges are appended to the built section.
                case "(112,1435)(597)":
                    {
                        var ab = AB as ProjAB;
                        var covId = ab?.CurrentCoverageID ?? -1;
                        if (covId > -1)
                        {
                            customSec = PTReport.PrintPTItemsByCoverage(PayTrackInfo, sec, covId, true,
                                !ExcludeLineItemSystemNotes, !ExcludeInternalNotes, !ExcludeLineNumbers, ExcludeRecDeprec, _estData.Estimate.Setting.CoverageTypes.CoverageSelect, _estData);

                            if (ab != null)
                            {
                                AdditionalChargesByCovSection.AppendAdditionalChargesSection(_estData, ab.ProjAmounts, covId, customSec);
                            }
                        }

                        break;
                    }

                // The fourth argument is true only for one specific report name.
                case "(112,1435)(2513)":
                    {
                        var tab = AB as ProjAB;
                        customSec = PTReport.PrintSolveLioPTWorksheet(
                            PayTrackInfo,
                            sec,
                            tab != null && tab.PrintingFromPaymentTracker,
                            _toDocExt.ReportName == "SUMMARY_TOTALS_PT_PSP_2T_XCO",
                            _estData.CurrentPaymentTrackerPayment);
                        break;
                    }
                case "(112,1435)(2566)":
                    {
                        var tab = AB as ProjAB;
                        customSec = PTReport.PrintPTWorksheetItemsInLatestPayment(PayTrackInfo, sec,_estData.CurrentPaymentTrackerPayment,tab != null && tab.PrintingFromPaymentTracker);
                        break;
                    }
                case "(112,1435)(2516)":
                    {
                        customSec = PTReport.PrintPTApprovedOverridesReport(PayTrackInfo, sec);
                        break;
                    }
                default:
                    return;
            }

            var prevParent = _curNode; //this should be our report section.
            //if our ReportDoc has multiple "custom" sections under this report section,
            //the one directly above will become the new parent.  THus the 2nd and proceeding sections
            //will have multiple nodes under the report section in the header tab instead of each one being under its own header.
            var curNodeName = _curNode.Name;
            var secName = node.Parent.Name;

            if (curNodeName == secName)
            {
                AddSectionNodes(customSec);
            }
            else
            {
                _curNode = _curNode.Parent;
                AddSectionNodes(customSec);
            }
            // Restored whichever branch was taken, so the move to the parent above is temporary.
            _curNode = prevParent;
        }

        /// <summary>
        /// Converts a built Section tree into output nodes under _curNode. _curNode moves into the
        /// new node when it has children and back to it after each nested section, and tokens are
        /// converted in place. The SectionHeader is added after the children; for a section without
        /// children it lands beside the section under the same parent. A null section adds nothing.
        /// </summary>
        private void AddSectionNodes(Section sec)
        {
            if (sec == null)
            {
                return;
            }
            // The new node is attached before its children are converted, so they can be hung
            // under it.
            var newNode = _toDocExt.FillNodeFromSection(sec);
            _curNode.Children.Add(newNode);

            var children = sec.Children;
            var childCount = children.Count;

            if (childCount != 0)
            {
                _curNode = newNode;
            }

            for (int ct = 0; ct < childCount; ct++)
            {
                if (children[ct] is Section)
                {
                    AddSectionNodes((Section)children[ct]);
                    _curNode = newNode;
                }
                else if (children[ct] is Token)
                {
                    //convert a token to a report doc token
                    var addNode = new ReportDoc2Token();
                    _toDocExt.FillNodeFromToken(addNode, children[ct]);
                    _curNode.Children.Add(addNode);
                }
            }

            // The header is converted last, after all children.
            if (sec.SectionHeader != null)
            {
                AddSectionNodes(sec.SectionHeader);
                _curNode = newNode;
            }
        }

        /// <summary>
        /// Sets doIt from an only-if expression. It is false when there are no tokens or no
        /// expression, or when the result is false. It is true otherwise, including when evaluation
        /// fails and only the error is recorded.
        /// </summary>
        private void CheckOnlyIfChildren(List<EvalToken> tokList, string onlyIf, string tokenName, ref bool doIt)
        {
            if (tokList.Count != 0 && onlyIf.Length != 0)
            {
                string lastPrintIf = Report.GetDisplayString(onlyIf, _printCulture);
                TokenHandler tokenHandler = new TokenHandler(tokList);
                object result = null;

                try
                {
                    result = Evaluator.Calculate(lastPrintIf, tokenHandler);
                }
                catch (EvaluatorErrorException ex)
                {
                    _errMsg += String.Format(RS.REP_DATAPARSE_TOK_EVAL_ERR(tokenName, ex.ErrorString));
                }

                if (result != null && (bool)result == false)
                {
                    doIt = false;
                }
                else
                {
                    doIt = true;
                }
            }
            else
            {
                doIt = false;
            }
        }

        /// <summary>
        /// Collects the node's "Tok" children as EvalTokens, resolving each through BrowseDataPath,
        /// then evaluates the print, underline and bold expressions into the ref flags.
        /// skipPrintOnly suppresses the print test; EvaluateToken passes a numeric token's
        /// PrintIfZero there. Returns true only when an underline or bold expression exists, which
        /// tells the caller to rebuild the font.
        /// </summary>
        private bool CheckTokenOnlyIf(ReportDoc2Token node, int level, bool skipPrintOnly,
            ref bool printIt, ref bool underlineIt, ref bool boldIt)
        {
            bool printDone = false;

            string printIf = node.PrintOnlyIf;
            bool printItUsed = !string.IsNullOrEmpty(printIf);

            if (printItUsed)
            {
                // The condition is translated first; one that translates to empty counts as
                // unused.
                printIf = Report.GetDisplayString(new MultiLangString(printIf), _cultureName);
                printItUsed = (printIf.Length > 0);
            }

            string boldIf = node.BoldOnlyIf;
            string underlineIf = node.UnderlineOnlyIf;

            bool boldItUsed = !string.IsNullOrEmpty(boldIf);
            bool underlineItUsed = !string.IsNullOrEmpty(underlineIf);

            if (node.Children.FirstOrDefault() != null
                && ((!skipPrintOnly && printItUsed) || underlineItUsed || boldItUsed))
            {
                var tokList = new List<EvalToken>();

                string tokenName;

                foreach (var child in node.Children)
                {
                    tokenName = child.Name;
                    // A child without a name, or a "Tok" child without a data path, clears all
                    // three flags and stops collection. The expressions below then run on the
                    // tokens gathered so far and may set the flags again.
                    if (String.IsNullOrEmpty(tokenName))
                    {
                        printIt = (underlineIt = (boldIt = false));
                        break;
                    }
                    else if (child.IsToken() && ((tokenName.StartsWith("Tok"))))
                    {
                        var name = child.DataPath;
                        if (String.IsNullOrEmpty(name))
                        {
                            printIt = (underlineIt = (boldIt = false));
                            break;
                        }
                        else
                        {
                            bool isIter = child.IsIterative;
                            BrowseDataPath(name, isIter, child, level, child, null);
                            string val = child.CurrentValue;
                            string tokType = ((ReportDoc2Token)child).Type;

                            EvalToken tempTok = new EvalToken(tokenName, ReportDocExt.TokenStringToType(tokType), val);

                            tokList.Add(tempTok);
                        }
                    }
                }

                tokenName = node.Name;

                if (!skipPrintOnly && printItUsed)
                {
                    CheckOnlyIfChildren(tokList, printIf, tokenName, ref printIt);
                }
                if (underlineItUsed)
                {
                    CheckOnlyIfChildren(tokList, underlineIf, tokenName, ref underlineIt);
                }
                if (boldItUsed)
                {
                    CheckOnlyIfChildren(tokList, boldIf, tokenName, ref boldIt);
                }
                // A print expression alone does not count here; only underline or bold expressions
                // need a font rebuild.
                if (underlineItUsed == false && boldItUsed == false)
                {
                    printDone = false;
                }
                else
                {
                    printDone = true;
                }
            }
            else
            {
                printDone = false;
            }

            return printDone;
        }

        /// <summary>
        /// Rebuilds the font through FontCache, adding or removing underline and bold to match the
        /// flags; with both flags false the font is left as copied. PrintUnderline and PrintBold
        /// are only ever set to true here.
        /// </summary>
        private static void UpdateUnderlineBoldAttr(ReportDoc2Token toNode, string fontStr, bool underlineIt, bool boldIt)
        {
            if (underlineIt || boldIt)
            {
                Font tmpFont = ReportDocExt.GetFont(fontStr);

                if (tmpFont == null)
                {
                    //fall back to the default text token font.
                    var tmpToken = new TextToken(null);

                    tmpFont = tmpToken.Font;
                }

                FontStyle fStyle = tmpFont.Style;

                if (underlineIt)
                {
                    fStyle = (fStyle | FontStyle.Underline);
                    toNode.PrintUnderline = true;
                }
                else
                {
                    //force the underline to go away
                    fStyle = (fStyle & ~FontStyle.Underline);
                }

                if (boldIt)
                {
                    fStyle = (fStyle | FontStyle.Bold);
                    toNode.PrintBold = true;
                }
                else
                {
                    //force the bold to go away
                    fStyle = (fStyle & ~FontStyle.Bold);
                }

                string fStr =
                    ReportDocExt.GetFontStyle(FontCache.GetFont(tmpFont.FontFamily.Name, tmpFont.Size, fStyle,
                        tmpFont.Unit, tmpFont.GdiCharSet, tmpFont.GdiVerticalFont));

                toNode.Font = fStr;
            }
        }

        /// <summary>
        /// Fills a token's output node. Static bold and underline come from the font first;
        /// conditional ones replace the font only when such expressions exist. Tokens with no data
        /// path, or the page-number parameter, get literal content. Other tokens are resolved
        /// through BrowseDataPath unless hidden or a fill-page section is active. Eval tokens are
        /// never added to the output, and keyed tokens are registered for the LOOKUP section.
        /// </summary>
        private void EvaluateToken(ReportDoc2Token node, int level, ReportDoc2Token toNode)
        {
            bool printIt = true;
            bool underlineIt = false;
            bool boldIt = false;
            bool printIfZero = false;

            _isCurSec = false;

            // For numeric tokens, PrintIfZero defaults to true and also stops CheckTokenOnlyIf
            // from testing the print condition.
            if (node.Type == "NUMERIC")
            {
                printIfZero = node.PrintIfZero ?? true;
            }

            bool printStatus = CheckTokenOnlyIf(node, level, printIfZero, ref printIt, ref underlineIt, ref boldIt);

            // Bold and underline already present in the template font are carried to the output
            // flags regardless of any conditions.
            string fontStr = node.Font;
            if (fontStr.Length > 0)
            {
                var fStyle = ReportDocExt.GetFontStyle(fontStr);

                if ((fStyle & FontStyle.Bold) > 0)
                {
                    toNode.PrintBold = true;
                }
                if ((fStyle & FontStyle.Underline) > 0)
                {
                    toNode.PrintUnderline = true;
                }
            }

            if (printStatus)
            {
                UpdateUnderlineBoldAttr(toNode, fontStr, underlineIt, boldIt);
            }

            string tmpSym = node.PreSymbol;

            // Symbols are translated into the source node too, so the template holds the
            // translated text afterwards.
            if (!String.IsNullOrEmpty(tmpSym))
            {
                toNode.PreSymbol = Report.GetDisplayString(tmpSym, _cultureName);
                node.PreSymbol = Report.GetDisplayString(tmpSym, _cultureName);
            }

            tmpSym = node.PostSymbol;
            if (!String.IsNullOrEmpty(tmpSym))
            {
                toNode.PostSymbol = Report.GetDisplayString(tmpSym, _cultureName);
                node.PostSymbol = Report.GetDisplayString(tmpSym, _cultureName);
            }

            string pathName = node.DataPath.Trim();

            // The translated print condition is stored on the output node.
            var printOnlyIf = Report.GetDisplayString(new MultiLangString(node.PrintOnlyIf), _cultureName);
            toNode.PrintOnlyIf = printOnlyIf;
            var printOnlyIfWasUsed = printOnlyIf.Length > 0;
            string tokType = node.Type;

            if (pathName.Length == 0 || pathName == ANSWER_PAGE_NUM)
            {
                // A hidden literal token keeps its place with empty content; labels, graphics and
                // watermarks are also marked DontPrint. Its key is still copied.
                if (!printIt)
                {
                    if (tokType == "LABEL")
                    {
                        toNode.Text = "";
                        toNode.DontPrint = true;
                    }
                    else if (tokType == "GRAPHIC" || tokType == "WATERMARK")
                    {
                        toNode.Image = "";
                        toNode.DontPrint = true;
                    }

                    node.CurrentValue = null;
                    toNode.CurrentValue = "";
                    int key = node.Key;
                    if (key != 0)
                    {
                        toNode.Key = key;
                    }
                }
                else
                {
                    var treatLineAsData = node.TreatAsData;
                    // Check marks, and lines that are treated as data or carry a condition, get
                    // the value "1".
                    if (tokType == "CHECK" || (tokType == "LINE" && (treatLineAsData || printOnlyIfWasUsed)))
                    {
                        toNode.CurrentValue = "1";
                    }
                    else if (tokType == "NUMERIC")
                    {
                        // Numeric tokens without a path compute a percentage from two named values
                        // in CalculatePctOf.
                        int selOpt = node.SelectedOption;
                        var tokName1 = node.TokenName1;
                        var tokName2 = node.TokenName2;
                        var tokName1DataPath = node.TokenName1DataPath;
                        var tokName2DataPath = node.TokenName2DataPath;

                        CalculatePctOf(tokName1,
                                       tokName2,
                                       tokName1DataPath,
                                       tokName2DataPath,
                                       selOpt,
                                       toNode);
                    }
                    else if (tokType == "LABEL")
                    {
                        string str = Report.GetDisplayString(node.Text, _printCulture);
                        toNode.ValueKey = str;
                        toNode.Text = str;
                        //save the value back into the source document, so that anyone
                        //grabbing hold of just the report template will get the translated version
                        node.Text = str;
                    }
                    else
                    {
                        string desc = Report.GetDisplayString(node.Description, _printCulture);
                        toNode.CurrentValue = desc;
                        toNode.Description = desc;
                    }
                }
                // Keyed literal tokens are registered for the LOOKUP section; the output node
                // keeps the key, while the full attributes are written there.
                int tokKey = node.Key;
                if (tokKey != 0)
                {
                    tokKey = AddItemToIterLookupTable(node, "T");
                    if (tokKey != 0)
                    {
                        toNode.Key = tokKey;
                    }
                }
                if (!toNode.IsEvalToken)
                {
                    _curSecNode.Children.Add(toNode);

                    _curNode = toNode;
                }
            }
            else
            {
                // Once a fill-page section has been flagged, data tokens are emitted empty like
                // hidden ones.
                if (printIt && !hasFillPageSec)
                {
                    pathName = pathName.Trim();

                    if (tokType == "CHECK")
                    {
                        toNode.CurrentValue = "1";
                    }

                    bool isIterative = node.IsIterative;

                    // BrowseDataPath writes the value, sets the key and attaches the node.
                    BrowseDataPath(pathName, isIterative, node, level, toNode, null);

                    // A numeric token with PrintIfZero off but with a condition is marked
                    // PrintIfZero on the output.
                    if (printOnlyIfWasUsed && !printIfZero)
                    {
                        toNode.PrintIfZero = true;
                    }
                }
                else
                {
                    toNode.CurrentValue = "";
                    int key = node.Key;
                    if (key != 0)
                    {
                        key = AddItemToIterLookupTable(node, "T");
                        if (key != 0)
                        {
                            toNode.Key = key;
                        }
                    }

                    if (!node.IsEvalToken)
                    {
                        _curSecNode.Children.Add(toNode);

                        _curNode = toNode;
                    }
                }
            }
        }


        /// <summary>
        /// Option 0 divides the first value by the second as a percentage, giving 0 when the second
        /// is 0: 50 and 200 give 25. Any other option reads name2 as a literal percentage of the
        /// first: 200 with "15" gives 30. Both values are fetched into one scratch eval token,
        /// whose decimal places format the result. Nothing is written when either name is empty.
        /// </summary>
        private void CalculatePctOf(string name1, string name2,
                                    string name1DataPath, string name2DataPath,
                                    int selectedOpt, ReportDoc2TokenBase toNode)
        {
            if (name1.Length > 0 && name2.Length > 0)
            {
                ReportDoc2Token note = new ReportDoc2Token();
                double val1 = 0.0;
                double val2 = 0.0;

                var numTok1 = new NumericToken(_orientation)
                {
                    DataPath = name1DataPath,
                };
                numTok1.IsIterative = numTok1.DataPath.IndexOf('?', 0, numTok1.DataPath.Length)
                                      > 0;
                _toDocExt.FillNodeFromToken(note, numTok1);
                note.IsEvalToken = true;

                if (numTok1.DataPath.Length > 0)
                {
                    BrowseDataPath(numTok1.DataPath, numTok1.IsIterative, note, 0, note, null);
                    if (!Converter.StringToDouble(note.CurrentValue, out val1))
                    {
                        val1 = 0;
                    }
                }

                if (selectedOpt == 0)
                {
                    var numTok2 = new NumericToken(_orientation)
                    {
                        DataPath = name2DataPath,
                    };
                    int count = 0;
                    for (int ct = 0; ct < numTok2.DataPath.Length; ct++)
                    {
                        if (numTok2.DataPath[ct] == '?')
                        {
                            count++;
                        }
                    }
                    numTok2.IsIterative = count > 0 ? true : false;
                    _toDocExt.FillNodeFromToken(note, numTok2);
                    note.IsEvalToken = true;

                    if (numTok2.DataPath.Length > 0)
                    {
                        // With fewer '?' than open loops, the path starts at the full loop depth;
                        // e.g. one '?' inside two loops starts at level 2 and reads
                        // _secObjects[0], the outermost value. Level 0 lets BrowseDataPath count
                        // the '?' itself, so one '?' normally reads the innermost value.
                        int iterLevel = 0;
                        if (numTok2.IsIterative && count < _secObjects.Count)
                        {
                            iterLevel = _secObjects.Count;
                        }
                        BrowseDataPath(numTok2.DataPath, numTok2.IsIterative, note, iterLevel, note, null);
                        if (!Converter.StringToDouble(note.CurrentValue, out val2))
                        {
                            val2 = 0;
                        }
                    }

                    double total = val2 != 0 ? ((val1 / val2) * 100) : 0;
                    toNode.CurrentValue = GetNumericFormat(note, total);
                }
                else
                {
                    val2 = GetDoubleFromString(name2);

                    double total = val1 * val2 * 0.01;

                    toNode.CurrentValue = GetNumericFormat(note, total);
                }
            }
        }

        /// <summary>
        /// Dispatches on node kind; ProcessNode does not use the result.
        /// </summary>
        private bool EvaluateNode(ReportDoc2TokenBase node, int level, ReportDoc2TokenBase toNode, ABSymbolTree3Doc.ABEnum abEnum)
        {
            if (node.IsToken())
            {
                EvaluateToken((ReportDoc2Token)node, level, (ReportDoc2Token)toNode);
                return true;
            }
            else if (node.IsSection())
            {
                return EvaluateSection((ReportDoc2Section)node, level, (ReportDoc2Section)toNode, false, abEnum);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Processes every child of a node except eval tokens, which are only inputs to conditions.
        /// First, a section naming a main progress path reports a step, computing the progress
        /// total once by browsing that path in counting mode. Children attach under the node added
        /// last. Afterwards _curNode goes back to toNode and _curSecNode to its parent, so the next
        /// sibling attaches alongside. Every path returns false.
        /// </summary>
        private bool ProcessChildNode(ReportDoc2TokenBase node, int level, ReportDoc2TokenBase toNode)
        {
            PrintProgressHandler progressStepMethod;
            SetToProgressStep(out progressStepMethod);
            if (progressStepMethod != null && node is ReportDoc2Section && !string.IsNullOrEmpty(((ReportDoc2Section)node).MainProgress))
            {
                var statusUserData = toNode.CurrentValue;
                if (statusUserData.Length != 0)
                {
                    var reportCultureName = _currentCultureInfo.CurrentCulture.Name;
                    PrintProgressInit progressInitMethod;
                    SetToProgressInit(out progressInitMethod);
                    if (_mainProgressTotalCount == 0 && progressInitMethod != null)
                    {
                        // Counting mode makes BrowseDataPath store the fetched integer in
                        // _mainProgressTotalCount and return without writing; it runs only while
                        // that total is still 0.
                        _getMainProgressCount = true;
                        BrowseDataPath(((ReportDoc2Section)node).MainProgress, false, node, level, toNode, null);
                        _getMainProgressCount = false;

                        _currentCultureInfo.SetCulture(_currentUICulture);
                        try
                        {
                            progressInitMethod("", new PrintProgress("", _mainProgressTotalCount, false));
                        }
                        finally
                        {
                            _currentCultureInfo.SetCulture(reportCultureName);
                        }
                    }

                    _currentCultureInfo.SetCulture(_currentUICulture);
                    try
                    {
                        // Each such section reports one step labelled with its own resolved value.
                        progressStepMethod(RS.REPORT_DATAPARSE_PROG_PREFIX(statusUserData));
                    }
                    finally
                    {
                        _currentCultureInfo.SetCulture(reportCultureName);
                    }
                }
            }

            // A childless node leaves both insertion points unchanged.
            if (!node.Children.Any())
            {
                return false;
            }

            _curSecNode = _curNode;

            foreach (var child in node.Children)
            {
                if (!(child is ReportDoc2Token) || !((ReportDoc2Token)child).IsEvalToken)
                {
                    // Each child starts with its own new ABEnum rather than sharing one.
                    ABSymbolTree3Doc.ABEnum abEnum = new ABSymbolTree3Doc.ABEnum();

                    if (ProcessNode(child, level, abEnum))
                    {
                        _curSecNode = node;
                    }
                }
            }

            _curNode = toNode;
            _curSecNode = _curNode.Parent;

            return false;
        }

        /// <summary>
        /// Makes the output counterpart of a template node. The template root maps to the output
        /// document itself and resets both insertion points. Only nodes with key 0 get their
        /// attributes copied; keyed iterative nodes have theirs written in the LOOKUP section.
        /// Sections and tokens are evaluated, which handles their children; other nodes go straight
        /// to ProcessChildNode.
        /// </summary>
        private bool ProcessNode(ReportDoc2TokenBase node, int level, ABSymbolTree3Doc.ABEnum abEnum)
        {
            if (node == null)
            {
                return false;
            }

            ReportDoc2TokenBase toNode = null;

            bool copy;
            if (node.IsToken())
            {
                toNode = new ReportDoc2Token();
                copy = true;
            }
            else if (node.IsSection())
            {
                toNode = new ReportDoc2Section();
                copy = true;
            }
            else if (node.IsTemplate())
            {
                toNode = _toDocExt.Doc;
                _curSecNode = _curNode = toNode;
                copy = false;
            }
            else
            {
                copy = false;
            }

            if (node.Key == 0)
            {
                if (copy)
                {
                    node.CloneAttributesTo(toNode);
                }
                else
                {
                    node.AddAttributesTo(toNode);
                }
            }

            if (node.IsSection() || node.IsToken())
            {
                EvaluateNode(node, level, toNode, abEnum);
                return false;
            }

            if (ProcessChildNode(node, level, toNode))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves a data path and writes the result into toNode. A path is a chain of groups such
        /// as "(10,5)(20)": each group with a comma becomes a question/answer pair, and the last
        /// group names the question to fetch, here 20 under the pair 10 and 5. An iterative section
        /// yields one output section per answer; tokens and plain sections yield one value. An
        /// empty section path runs only the section check and children. False means stop.
        /// </summary>
        private bool BrowseDataPath(string dataPath, bool isIterative, ReportDoc2TokenBase node, int level,
            ReportDoc2TokenBase toNode, ABSymbolTree3Doc.ABEnum iterativeSecAbEnum)
        {
            object retVal = null;

            if (dataPath.Length <= 0)
            {
                // The check runs only for sections; a token with an empty path returns true with
                // nothing written.
                if (_isCurSec && EvaluateSection((ReportDoc2Section)node, level, (ReportDoc2Section)toNode, true,
                        iterativeSecAbEnum))
                {
                    bool childResult = ProcessChildNode(node, level, toNode);

                    if (((ReportDoc2Section)node).TableContent)
                    {
                        SetTableContent((ReportDoc2Section)toNode, "");
                    }

                    return childResult;
                }
                else
                {
                    return true;
                }
            }

            string questionParam = "";
            string answerParam = "";
            bool isFirst = true;
            var answerPairSet = new ABSymbolTree3Doc.ABPairSet();
            var questionPairSet = new ABSymbolTree3Doc.ABPairSet();
            bool hasLoop = false;
            var curPos = 0;
            do
            {
                // On the first group at level 0, level becomes the number of '?' in the path, so
                // ProcessCurPosition reads the outermost needed loop value first and works inward.
                if (curPos == 0 && level == 0)
                {
                    int count = -1;
                    while (true)
                    {
                        count = dataPath.IndexOf('?', count + 1);
                        if (count == -1)
                        {
                            break;
                        }

                        level++;
                    }
                }

                if (!ProcessCurPosition(dataPath, ref curPos, ref hasLoop, ref questionParam, ref answerParam, isIterative, ref level,
                        node))
                {
                    return false;
                }

                bool tableContent = false;

                // Iterative sections use the questionPairSet branch here; tokens and plain
                // sections use the answerPairSet branch further down.
                if (isIterative && _isCurSec)
                {
                    var secNode = (ReportDoc2Section)node;
                    var newSecNode = (ReportDoc2Section)toNode;

                    // On the first group, the section's top for the current orientation updates
                    // _secTop.
                    if (isFirst)
                    {
                        float top = 0.0f;

                        var topOrients = secNode.TopOrientations;

                        if (!String.IsNullOrEmpty(topOrients))
                        {
                            int index = topOrients.IndexOf('|');
                            if (index != -1)
                            {
                                if (_orientation.Orientation == PaperOrientation.Portrait)
                                {
                                    Converter.StringToFloat(topOrients.Substring(0, index), out top);
                                }
                                else
                                {
                                    Converter.StringToFloat(topOrients.Substring(index + 1), out top);
                                }
                            }
                            else
                            {
                                Converter.StringToFloat(topOrients, out top);
                            }
                        }
                        if (top > _secTop)
                        {
                            _secTop = top;
                        }
                    }

                    // An empty question marks the final group of the path.
                    if (questionParam.Length == 0)
                    {
                        if (secNode.TableContent)
                        {
                            tableContent = true;
                        }

                        // The final group of an iterative path. For each answer from
                        // AB.GetNextValue, a SecResult is pushed and the loop counter rises, then
                        // the section check and its children run with that value.
                        if (answerParam.Length != 0)
                        {
                            ABSymbolTree3Doc.ABQuestion questionIndex2 = GetQuestion(answerParam);

                            _counterStackPos++;

                            _counterStack.Add(0);

                            int loopCount = 0;

                            int keyIndex2 = 0;
                            bool endLoop2 = false;
                            while (true)
                            {
                                ABStatus result = AB.GetNextValue(questionPairSet.Head, questionIndex2,
                                    iterativeSecAbEnum, out retVal);

                                // Running out of answers ends the loop. When the final value is
                                // null, the section written last is marked LastIterativeSection; a
                                // fill-page section toggles hasFillPageSec here.
                                if (result != ABStatus.OK)
                                {
                                    if (retVal == null)
                                    {
                                        newSecNode.LastIterativeSection = true;
                                    }

                                    bool isFillPage = secNode.IsFillPage;
                                    if (isFillPage)
                                    {
                                        if (isFillPage && !hasFillPageSec)
                                        {
                                            hasFillPageSec = true;
                                        }
                                        else
                                        {
                                            hasFillPageSec = false;
                                        }
                                    }

                                    endLoop2 = true;
                                }

                                if (!endLoop2)
                                {
                                    int key = node.Key;
                                    // The SecResult carries the value, the section's key and the
                                    // full data path, which GetSecResultByDataPath matches on.
                                    string keyS = key.ToString();
                                    SecResult newSecResult = new SecResult(retVal.ToString(), keyS, dataPath);
                                    _secObjects.Add(newSecResult);
                                }

                                // After the first answer, each value gets a new sibling section
                                // carrying only the shared key and the value. The end of the loop
                                // adds one more sibling, whose value is the iteration count when
                                // no value came back. Three answers a, b, c give sections a, b, c
                                // and a trailing "3".
                                if (loopCount != 0)
                                {
                                    ReportDoc2Section tSecNode = new ReportDoc2Section();

                                    tSecNode.Key = keyIndex2;

                                    if (retVal != null)
                                    {
                                        tSecNode.CurrentValue = retVal.ToString();
                                    }
                                    else
                                    {
                                        tSecNode.CurrentValue = loopCount.ToString();
                                    }

                                    if (tableContent && retVal != null)
                                    {
                                        SetTableContent(tSecNode, retVal.ToString());
                                    }

                                    _curSecNode.Children.Add(tSecNode);

                                    toNode = tSecNode;
                                    _curNode = tSecNode;

                                    newSecNode = tSecNode;

                                    if (endLoop2)
                                    {
                                        _counterStack.RemoveAt(_counterStackPos);
                                        _counterStackPos--;
                                        return true;
                                    }
                                }
                                else
                                {
                                    // The first answer fills toNode itself and registers the
                                    // section's key. With no answers at all toNode gets "0" and,
                                    // unless a fill-page section is active, the loop ends here.
                                    keyIndex2 = AddItemToIterLookupTable(node, "S");

                                    if (keyIndex2 != 0)
                                    {
                                        toNode.Key = keyIndex2;
                                    }

                                    if (retVal != null)
                                    {
                                        toNode.CurrentValue = retVal.ToString();
                                    }
                                    else
                                    {
                                        toNode.CurrentValue = "0";
                                    }

                                    if (tableContent && retVal != null)
                                    {
                                        SetTableContent(newSecNode, retVal.ToString());
                                    }

                                    // The first value's node is attached only once; a toNode
                                    // already in the tree keeps its place.
                                    if (toNode.Parent == null)
                                    {
                                        _curSecNode.Children.Add(toNode);
                                    }

                                    _curNode = toNode;

                                    if (endLoop2 && (!hasFillPageSec))
                                    {
                                        _counterStack.RemoveAt(_counterStackPos);
                                        _counterStackPos--;
                                        return true;
                                    }
                                }

                                // The innermost loop's counter counts iterations and is what "@"
                                // numeric tokens print.
                                int currentCount = _counterStack[_counterStackPos];
                                currentCount++;
                                _counterStack[_counterStackPos] = currentCount;

                                loopCount++;

                                if (EvaluateSection(secNode, level, newSecNode, true, iterativeSecAbEnum))
                                {
                                    ProcessChildNode(node, level, toNode);
                                }

                                // The value must be read before the pop below; while a fill-page
                                // section is active it stays on the stack.
                                string curResult = !hasLoop ? "" : _secObjects[_secObjects.Count - 1].Result;

                                if (!hasFillPageSec)
                                {
                                    _secObjects.RemoveAt(_secObjects.Count - 1);
                                }

                                // A '{' group chains a nested loop. The text between '{' and '}'
                                // and the current value are inserted before '{' as a new group, so
                                // "A{B}" with value r becomes "A(B,r){B}"; that path is browsed
                                // into a new sibling section. A sibling left empty is removed and
                                // _curNode moves back to the section before it, and a false result
                                // ends the loop.
                                if (hasLoop)
                                {
                                    bool topLevel = _isCurSec;

                                    var newParam = dataPath;

                                    int iStart = newParam.IndexOf('{');
                                    int iEnd = newParam.IndexOf('}');

                                    var sub = newParam.Substring(iStart + 1, iEnd - iStart - 1);
                                    curResult = "(" + sub + "," + curResult + ")";
                                    newParam = newParam.Insert(iStart, curResult);

                                    _isCurSec = true;

                                    ReportDoc2Section cNode = new ReportDoc2Section();

                                    int key = node.Key;
                                    if (key != 0)
                                    {
                                        cNode.Key = key;
                                    }
                                    else
                                    {
                                        node.CloneAttributesTo(cNode);
                                    }

                                    _curSecDataPath = dataPath;

                                    // The nested section is added beside the current node, under
                                    // the same parent.
                                    _curNode.Parent.Children.Add(cNode);
                                    _curNode = cNode;
                                    ABSymbolTree3Doc.ABEnum oldABEnum = iterativeSecAbEnum;

                                    bool browseResult = BrowseDataPath(newParam, isIterative, node, level, cNode,
                                        new ABSymbolTree3Doc.ABEnum());

                                    iterativeSecAbEnum = oldABEnum;

                                    if (_curNode.Children.FirstOrDefault() == null)
                                    {
                                        ReportDoc2TokenBase tempNode = _curNode;
                                        _curNode = _curNode.Parent.Children[_curNode.Parent.Children.IndexOf(_curNode) - 1];
                                        _curNode.Parent.Children.Remove(tempNode);
                                    }

                                    _isCurSec = topLevel;

                                    if (!browseResult)
                                    {
                                        break;
                                    }
                                }
                            }

                            // Reached only through the break above: the counter is popped and
                            // false is returned.
                            _counterStack.RemoveAt(_counterStackPos);
                            _counterStackPos--;

                            return false;
                        }
                    }
                    else
                    {
                        ABSymbolTree3Doc.ABPair pair = CreatePairFromDataPathValues(questionParam, answerParam);
                        if (isFirst)
                        {
                            questionPairSet.AddPairToHead(pair);
                            questionPairSet.HandlerPair = pair;
                            questionPairSet.ResetWorkingHandler();
                        }
                        else
                        {
                            questionPairSet.AddPairToTail(pair);
                        }
                    }
                }
                else
                {
                    // we need to cast the nodes to do tests ...
                    var token = node as ReportDoc2Token;
                    var toTok = toNode as ReportDoc2Token;
                    var bothTokens = (token != null && toTok != null);

                    // A path without a final question has nothing to fetch.
                    if (answerParam.Length == 0)
                    {
                        return true;
                    }

                    // 1) no pathName
                    if (questionParam.Length == 0)
                    {
                        object ab = null;

                        string val = "";

                        // Special parameters have no stored value; all others are fetched from AB
                        // under the pair chain built from the earlier groups.
                        if (answerParam != ANSWER_DATA_ENG_GENERATED &&
                            answerParam != ANSWER_ALL_COUNTER && answerParam != ANSWER_PAGE_NUM)
                        {
                            ABSymbolTree3Doc.ABQuestion ab1 = GetQuestion(answerParam);
                            // For one specific answer ID, the head answer is replaced and the
                            // value comes from AB_WithoutOandP instead of AB.
                            if (answerPairSet.Head.AnswerID == 2591)
                            {
                                answerPairSet.Head.Answer.AnswerID = 85;
                                ((AnswerBase)AB_WithoutOandP).GetValue(answerPairSet.Head, ab1, out ab);
                            }
                            else
                            {
                                AB.GetValue(answerPairSet.Head, ab1, out ab);
                            }
                        }

                        // In counting mode the fetched value becomes the main progress total, and
                        // nothing is written.
                        if (_getMainProgressCount)
                        {
                            if (ab != null)
                            {
                                _mainProgressTotalCount = (int)ab;
                            }

                            return true;
                        }

                        // A missing value prints as "0.00" only for numeric tokens; values of
                        // other types stay empty.
                        if (ab == null && answerParam != ANSWER_DATA_ENG_GENERATED && answerParam != ANSWER_ALL_COUNTER)
                        {
                            if (!_isCurSec & bothTokens && ((ReportDoc2Token)node).Type == "NUMERIC")
                            {
                                val = "0.00";
                            }
                        }
                        else
                        {
                            if (bothTokens)
                            {
                                // Codes in the value are expanded to text first, which makes the
                                // value a string before formatting.
                                if (token.UseCodes && AB is ProjAB)
                                {
                                    ab = ((ProjAB)AB).TokenSerializer.ConvertRtfwTokensToString(ab.ToString(), null);
                                }

                                // format answers based on token type
                                string tokType = token.Type;
                                // Token types not listed here keep an empty value.
                                switch (tokType)
                                {
                                    case "DATE":
                                    case "TIME":
                                    case "DATETIME":
                                        // "@" on a date token prints the cached current time, or
                                        // the fixed timestamp when reports are dumped.
                                        if (answerParam == ANSWER_DATA_ENG_GENERATED)
                                        {
                                            val = _dumpReports ? DumpReportsDateTime : CurrentDateTime;
                                        }
                                        else
                                        {
                                            if (ab is DateTime)
                                            {
                                                var dt = (DateTime)ab;
                                                var isEmpty = dt.IsEmpty();
                                                // An empty date without PrintIfEmpty returns before
                                                // the node is attached, so the token is absent from
                                                // the output; with PrintIfEmpty it prints a single
                                                // space.
                                                if (isEmpty && !toTok.PrintIfEmpty)
                                                {
                                                    toNode.CurrentValue = "";
                                                    return true;
                                                }
                                                val = isEmpty ? " " : (dt.DateTimeToDbFormat(false, true, true));
                                            }
                                            else if (DateTime.TryParse(ab as string, out var dResult1))
                                            {
                                                // String values are parsed with DateTime.TryParse
                                                // under the current culture; anything unparseable
                                                // prints empty.
                                                val = dResult1.DateTimeToDbFormat(false, true, true);
                                            }
                                            else
                                            {
                                                val = "";
                                            }
                                        }
                                        break;
                                    case "TEXT":
                                        val = GetRetFromString(ab);
                                        break;
                                    case "SKETCH":
                                        var scbp = ab as SketchCallbackParams;
                                        if (scbp != null)
                                        {
                                            val = scbp.ConvertToString();
                                        }
                                        else
                                        {
                                            val = GetRetFromString(ab);
                                        }
                                        break;
                                    case "NUMERIC":
                                        // "@" prints the innermost loop counter, or empty outside
                                        // any loop. "@ALL" increments the instance-wide counter
                                        // before printing it, so the first one prints 1.
                                        if (answerParam == ANSWER_DATA_ENG_GENERATED)
                                        {
                                            if ((_counterStackPos > -1) && (_counterStackPos < _counterStack.Count))
                                            {
                                                int ct = _counterStack[_counterStackPos];
                                                val = ct.ToString();
                                            }
                                            else
                                            {
                                                val = "";
                                            }
                                        }
                                        else if (answerParam == ANSWER_ALL_COUNTER)
                                        {
                                            int ct = ++_allCounter;
                                            val = ct.ToString();
                                        }
                                        else if (ab is double)
                                        {
                                            val = GetNumericFormat(token, (double)ab);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                double curVal = Convert.ToDouble(ab);
                                                if (curVal != -1)
                                                {
                                                    val = GetNumericFormat(token, curVal);
                                                }
                                            }
                                            catch
                                            {
                                                // values that cannot be converted are left empty
                                            }
                                        }
                                        break;
                                    case "GRAPHIC":

                                        // Image bytes arrive either wrapped in an ABLargeObject,
                                        // whose ImageToCompress type selects the .cmp extension,
                                        // or as a raw byte array.
                                        ABLargeObject ablo = ab as ABLargeObject;
                                        byte[] imageBuf;
                                        bool compressed;

                                        if (ablo != null)
                                        {
                                            imageBuf = (byte[])ablo.Data;
                                            compressed = ablo.Type ==
                                                         ABLargeObjectType.ImageToCompress;
                                        }
                                        else if (ab is byte[])
                                        {
                                            imageBuf = (byte[])ab;
                                            compressed = false;
                                        }
                                        else
                                        {
                                            imageBuf = null;
                                            compressed = false;
                                        }


                                        if (imageBuf == null || imageBuf.Length == 0)
                                        {
                                            // if image is not there then val is "" which causes the image to be blank.
                                        }
                                        else
                                        {
                                            // Non-empty bytes go to a new file in the temp path
                                            // named by a fresh GUID, with .cmp for ImageToCompress
                                            // data and .tmp otherwise. The token value is that
                                            // file path, and the file is not deleted here.
                                            string guid = System.Guid.NewGuid().ToString();
                                            string tempPath = Path.Combine(_generalDataProvider.GetTempPath(), guid);

                                            if (compressed)
                                            {
                                                tempPath = Path.ChangeExtension(tempPath, ".cmp");
                                            }
                                            else
                                            {
                                                tempPath = Path.ChangeExtension(tempPath, ".tmp");
                                            }

                                            // A file already at that name is removed, because
                                            // FileMode.CreateNew fails when the file exists.
                                            if (File.Exists(tempPath))
                                            {
                                                File.Delete(tempPath);
                                            }

                                            FileStream imgStream = File.Open(tempPath, FileMode.CreateNew);
                                            imgStream.Write(imageBuf, 0, imageBuf.Length);
                                            imgStream.Close();
                                            val = tempPath;
                                        }

                                        break;
                                    case "CHECK":
                                        // "@" on a check token gives "1" when an images template
                                        // is set. Other values print only if they are a bool.
                                        if (answerParam == ANSWER_DATA_ENG_GENERATED)
                                        {
                                            val = _fromImagesDocExt != null ? "1" : "0";
                                        }
                                        else
                                        {
                                            var check = ab as bool?;
                                            if (check != null)
                                            {
                                                val = check == true ? "1" : "0";
                                            }
                                        }
                                        break;
                                }
                            }
                        }

                        // this now handles data-path containing: "*" OR "?"
                        toNode.CurrentValue = val;
                        // The resolved value replaces the description, which is cleared.
                        toNode.Description = "";

                        // must add ALL iterative sections
                        if (isIterative || node.Key != 0)
                        {
                            // Iterative or keyed nodes are registered for the LOOKUP section.
                            int tokKey = AddItemToIterLookupTable(node, "T");
                            if (tokKey != 0)
                            {
                                toNode.Key = tokKey;
                            }
                        }

                        // Eval tokens are not attached. A plain section with a data path is
                        // attached, then checked and filled like any other section.
                        if (!bothTokens || !(toTok.IsEvalToken))
                        {
                            _curSecNode.Children.Add(toNode);

                            _curNode = toNode;

                            if (_isCurSec && EvaluateSection((ReportDoc2Section)node, level, (ReportDoc2Section)toNode, true, iterativeSecAbEnum))
                            {
                                ProcessChildNode(node, level, toNode);
                            }
                        }
                    }
                    else
                    {
                        // A group with a question adds a pair: the first becomes the head that
                        // later lookups start from, and the rest are appended in path order.
                        ABSymbolTree3Doc.ABPair pair = CreatePairFromDataPathValues(questionParam, answerParam);
                        if (isFirst)
                        {
                            answerPairSet.AddPairToHead(pair);
                            answerPairSet.HandlerPair = pair;
                            answerPairSet.ResetWorkingHandler();
                        }
                        else
                        {
                            answerPairSet.AddPairToTail(pair);
                        }
                    }
                }
                // Groups are read until one without a question is reached or the path ends.
                isFirst = false;
            } while (questionParam.Length > 0 && curPos < dataPath.Length);

            return true;
        }

        /// <summary>
        /// Strings are returned as they are. Other values go through Convert.ToString, which gives
        /// "" for null, and a conversion that throws also gives "".
        /// </summary>
        public static string GetRetFromString(object retVal)
        {
            string val;
            var tmpStrVal = retVal as string;
            if (tmpStrVal != null)
            {
                val = tmpStrVal;
            }
            else
            {
                try
                {
                    val = Convert.ToString(retVal);
                }
                catch
                {
                    val = "";
                }
            }
            return val;
        }

        #region Sketch Image handlers

        /// <summary>
        /// Returns the sketch image handler for AB, putting a second handler in the out parameter
        /// when a ProjComparisonAB supplies one. A ProjAB whose quality review was accessed uses
        /// the review's comparison AB; otherwise it uses its own GetValueFromSketchImage with no
        /// second handler. Any other AB is tried as a ProjComparisonAB.
        /// </summary>
        public SketchImageHandler GetSketchImageHandler(out SketchImageHandler sketchImageHandler2)
        {
            sketchImageHandler2 = null;
            var projAB = AB as ProjAB;
            if (projAB != null)
            {
                return projAB.QualityReviewHasBeenAccessed
                    ? SketchImageHandler1(projAB.QualityReviewAnswerBase.ProjComparisonAB, ref sketchImageHandler2)
                    : projAB.GetValueFromSketchImage;
            }
            return SketchImageHandler1(AB as ProjComparisonAB, ref sketchImageHandler2);
        }

        /// <summary>
        /// Both handlers come from the comparison AB; without one, both stay null.
        /// </summary>
        private static SketchImageHandler SketchImageHandler1(ProjComparisonAB compAB, ref SketchImageHandler sketchImageHandler2)
        {
            if (compAB != null)
            {
                sketchImageHandler2 = compAB.GetSketchImageHandler2();
                return compAB.GetSketchImageHandler1();
            }
            return null;
        }

        #endregion

        private bool ProcessCurPosition(string dataPath, ref int curPos, ref bool loopTheLoop, ref string env,
            ref string param, bool isIterative, ref int level, ReportDoc2TokenBase node)
        {
            char curChar = dataPath[curPos];

            string bracketParam = null;
            if (curChar.Equals('['))
            {
                // For '[' groups, the regex gives a parameter that may contain commas, and the end
                // index is computed from the lengths: "[10,abc]" gives env "10", param "abc" and
                // endIndex 7, the ']'.
                string subParamString = dataPath.Substring(curPos);
                bracketParam = squareBracketParamRegex.Match(subParamString).Value;
            }

            switch (curChar)
            {
                case '{':
                case '[':
                case '(':
                    char endChar;
                    if (curChar == '{')
                    {
                        loopTheLoop = true;
                        endChar = '}';
                    }
                    else if (curChar == '[')
                    {
                        endChar = ']';
                    }
                    else
                    {
                        endChar = ')';
                    }

                    // Without any comma after curPos, env is empty and the whole group up to the
                    // closing character is the parameter.
                    int endIndex = dataPath.IndexOf(',', curPos);

                    if (endIndex == -1)
                    {
                        endIndex = dataPath.IndexOf(endChar, curPos);
                        env = "";
                        param = dataPath.Substring(curPos + 1, endIndex - curPos - 1);
                    }
                    else
                    {
                        env = dataPath.Substring(curPos + 1, endIndex - curPos - 1);
                        if (!string.IsNullOrEmpty(bracketParam))
                        {
                            param = bracketParam;
                            endIndex = (curPos + env.Length + 1 + param.Length + 1);
                        }
                        else
                        {
                            curPos = endIndex;
                            endIndex = dataPath.IndexOf(endChar, curPos);
                            param = dataPath.Substring(curPos + 1, endIndex - curPos - 1);
                        }

                        if (isIterative && param == "?")
                        {
                            //in the event of a non-iterative section containing iterative children
                            //see: "HAIL_NONROOF_WITHCRITERIA_2T_RCO"
                            //then our level might be "1" but our current
                            //secObectCount will be 0 and lookups will produce
                            //array index out of bounds error, this prevents that
                            //if our level is larger than our altest secResult
                            //which only happens when the section is not explicitly iterative
                            if (level > _secObjects.Count)
                            {
                                // The message names the node and its parent with their
                                // descriptions; level is stepped back and false stops the browse.
                                string dbgMsg = node.Name;
                                string desc2 = node.Description;
                                if (!string.IsNullOrEmpty(desc2))
                                {
                                    dbgMsg = dbgMsg + " - " + desc2;
                                }

                                if (node.Parent != null)
                                {
                                    string parentName = node.Parent.Name;
                                    if (!string.IsNullOrEmpty(parentName))
                                    {
                                        dbgMsg = dbgMsg + "\n\t" + parentName;
                                    }
                                    string parentDesc = node.Parent.Description;
                                    if (!string.IsNullOrEmpty(parentDesc))
                                    {
                                        dbgMsg = dbgMsg + " - " + parentDesc;
                                    }
                                }

                                _errMsg += RS.REP_DATAPARSE_TOK_LVL_ERR(dbgMsg);

                                level--;
                                return false;
                            }

                            // see #AUTOP-112# we wish to 'stop' 1 secResult early if level == 1
                            // consider the ability to have the level 1 result to be overriden by
                            // the secObject's parentDataProp... in all cases where this is needed
                            // there should only be a single datapath (so not 2 tokens with in the same section, but different datapaths)
                            if (level == 1)
                            {
                                // Level 1 normally reads the innermost loop value. A token naming
                                // a ParentDataPath instead takes the newest value whose data path
                                // matches it.
                                string parentDataPath =
                                    node.GetType() == typeof(ReportDoc2Token) ? (((ReportDoc2Token)node).ParentDataPath) : "";
                                param = !string.IsNullOrEmpty(parentDataPath) ? GetSecResultByDataPath(parentDataPath) :
                                _secObjects[_secObjects.Count - level].Result;
                            }
                            else
                            {
                                param =
                                    _secObjects[_secObjects.Count - level].Result;
                            }
                            // Each '?' consumed moves one loop inward: with level 2, the first '?'
                            // reads _secObjects[Count-2] and the next reads _secObjects[Count-1].
                            level--;
                        }
                        else if (param == ANSWER_WIDTH || param == ANSWER_HEIGHT)
                        {
                            //#1255# need to find what the current node's width is and return it as Data.
                            string nodeDim = param == ANSWER_WIDTH ?
                                node.WidthOrientations : node.Height.ToString(CultureInfo.InvariantCulture);

                            // A node without that dimension yields "100".
                            if (nodeDim.Length == 0)
                            {
                                param = "100";
                            }
                            else
                            {
                                float widDim;
                                if (param == ANSWER_WIDTH)
                                {
                                    int pipeIdx = nodeDim.IndexOf('|');
                                    //is this width oriented?
                                    if (pipeIdx != -1)
                                    {
                                        if (_orientation.Orientation == PaperOrientation.Portrait)
                                        {
                                            Converter.StringToFloat(nodeDim.Substring(0, pipeIdx), out widDim);
                                        }
                                        else
                                        {
                                            Converter.StringToFloat(nodeDim.Substring(pipeIdx + 1), out widDim);
                                        }
                                    }
                                    else
                                    {
                                        Converter.StringToFloat(nodeDim, out widDim);
                                    }
                                }
                                else
                                {
                                    // Height comes from the invariant-culture text of Height,
                                    // while width honours a "portrait|landscape" pair.
                                    widDim = (float)GetDoubleFromString(nodeDim);
                                }

                                var tokType = node.GetType() == typeof(ReportDoc2Token) ? (((ReportDoc2Token)node).Type) : "";

                                // Sketch tokens convert inches to points and all others convert
                                // inches to pixels. The result is rounded to a whole number and
                                // written in invariant culture.
                                widDim = string.CompareOrdinal(tokType,"SKETCH") == 0
                                        ? Converter.InchesToPoints(widDim)
                                        : Converter.InchToPixels(widDim);

                                param = Convert.ToString(Math.Round((double)widDim, 0),
                                                         CultureInfo.InvariantCulture);
                            }
                        }
                    }

                    // curPos lands on the closing character, and the increment below steps past
                    // it.
                    curPos = endIndex;
                    break;
                case '.':
                    break;
                case ';':
                    break;
            }

            curPos++;

            return true;
        }

        private static double GetDoubleFromString(string str)
        {
            double val;
            Converter.StringToDouble(str, out val);
            return val;
        }

        /// <summary>
        /// A numeric answer becomes an integer answer, "*" an ABAnswer built with no argument, and
        /// any other text a named answer; the question follows GetQuestion's rule.
        /// </summary>
        private static ABSymbolTree3Doc.ABPair CreatePairFromDataPathValues(string qParam, string aParam)
        {
            int tmpVal;

            ABSymbolTree3Doc.ABQuestion index = GetQuestion(qParam);
            ABSymbolTree3Doc.ABPair pair;

            if (int.TryParse(aParam, out tmpVal))
            {
                pair = new ABSymbolTree3Doc.ABPair(index, new ABSymbolTree3Doc.ABAnswer(tmpVal));
            }
            else
            {
                var answer = aParam == "*" ? new ABSymbolTree3Doc.ABAnswer() : new ABSymbolTree3Doc.ABAnswer(aParam);
                pair = new ABSymbolTree3Doc.ABPair(index, answer);
            }

            return pair;
        }

        /// <summary>
        /// Numeric text becomes an indexed question and anything else a named one: "28" gives index
        /// 28, "abc" the name.
        /// </summary>
        private static ABSymbolTree3Doc.ABQuestion GetQuestion(string question)
        {
            int qIndex;

            return !int.TryParse(question, out qIndex) ? new ABSymbolTree3Doc.ABQuestion(question) :
                    new ABSymbolTree3Doc.ABQuestion(qIndex);
        }

        /// <summary>
        /// Returns the node's key, or 0 for unkeyed nodes, which are not registered. On first
        /// registration the description is translated in place; later calls with the same prefixed
        /// key leave the entry unchanged.
        /// </summary>
        private int AddItemToIterLookupTable(ReportDoc2TokenBase iterNode, string keyType)
        {
            int key = iterNode.Key;

            if (key != 0)
            {
                if (!_iterativeLookup.ContainsKey(keyType + key))
                {
                    var tmp = iterNode.Description;
                    tmp = Report.GetDisplayString(tmp, _cultureName);
                    iterNode.Description = tmp;

                    _iterativeLookup.Add(keyType + key, iterNode);
                }

                return key;
            }

            return 0;
        }

        /// <summary>
        /// Sets the section's TOC text. An estimate section with a description gets "||" plus the
        /// translated description when IncludeTOC is set, and "" otherwise. Every other section,
        /// including an estimate section with an empty description, needs an open loop. It gets
        /// three '|'-separated parts from AB lookups under the innermost loop value; the middle
        /// part falls back to retVal, and a failed last lookup leaves "name|value|".
        /// </summary>
        private void SetTableContent(ReportDoc2Section secNode, string retVal)
        {
            var toc = secNode.Description;

            if (_docType == DefinitionTypeEnum.Estimate && !String.IsNullOrEmpty(toc))
            {
                if (_estData != null && _estData.Estimate.Setting.PrintOpts.IncludeTOC)
                {
                    toc = "||" + Report.GetDisplayString(toc, _cultureName);
                }
                else
                {
                    toc = "";
                }
            }
            else
            {
                if (_secObjects.Count == 0)
                {
                    return;
                }


                ABSymbolTree3Doc.ABPairSet tempAnswer;
                ABSymbolTree3Doc.ABPair tempPair;
                ABSymbolTree3Doc.ABQuestion tempIndex;

                object retVal1;
                //get plName if not done before
                if (_tableContentPLName.Length == 0)
                {
                    tempAnswer = new ABSymbolTree3Doc.ABPairSet();
                    tempPair = CreatePairFromDataPathValues("112", "253");
                    tempAnswer.AddPairToHead(tempPair);
                    tempIndex = GetQuestion("154");

                    if (AB.GetValue(tempAnswer.Head, tempIndex, out retVal1) == ABStatus.OK)
                    {
                        _tableContentPLName = retVal1.ToString();
                    }
                }

                tempAnswer = new ABSymbolTree3Doc.ABPairSet();
                tempPair = CreatePairFromDataPathValues("112", "18");
                tempAnswer.AddPairToHead(tempPair);

                // The innermost loop value is the answer of the second pair.
                tempPair = CreatePairFromDataPathValues("18", _secObjects[_secObjects.Count - 1].Result);
                tempAnswer.AddPairToTail(tempPair);

                toc = _tableContentPLName + "|";

                tempIndex = GetQuestion("28");

                if (AB.GetValue(tempAnswer.Head, tempIndex, out retVal1) == ABStatus.OK)
                {
                    toc += retVal1.ToString();
                }
                else
                {
                    toc += retVal;
                }

                toc += "|";

                tempIndex = GetQuestion("61");

                if (AB.GetValue(tempAnswer.Head, tempIndex, out retVal1) == ABStatus.OK)
                {
                    toc += retVal1.ToString();
                }
            }

            secNode.TOC = toc;
        }

        /// <summary>
        /// Appends a LOOKUP section to the output with one child per registered node: a section for
        /// "S" keys and a token otherwise, each holding a copy of the node's attributes. All
        /// children go directly under LOOKUP.
        /// </summary>
        private void WriteLookupInfo()
        {
            ReportDoc2 dest = _toDocExt.Doc;

            ReportDoc2TokenBase rootNode = new ReportDoc2Section { Name = "LOOKUP" };
            dest.Children.Add(rootNode);

            ReportDoc2TokenBase previousNode = rootNode;

            foreach (var intLookupItem in _iterativeLookup)
            {
                ReportDoc2TokenBase childNode;

                if (intLookupItem.Key[0] == 'S')
                {
                    childNode = new ReportDoc2Section();
                }
                else
                {
                    childNode = new ReportDoc2Token();
                }

                rootNode = childNode;
                intLookupItem.Value.CloneAttributesTo(rootNode);

                previousNode.Children.Add(rootNode);
            }
        }

        /// <summary>
        /// Finds the newest open loop value whose data path matches, searching from the top of
        /// _secObjects. For a path containing '{', both the part before '{' and the part from '{'
        /// on must match; otherwise the match is exact. Returns "" when nothing matches.
        /// </summary>
        private string GetSecResultByDataPath(string path)
        {
            var firstPath = "";
            var secondPath = "";

            int iStart = path.IndexOf('{');
            if (iStart != -1)
            {
                secondPath = path.Substring(iStart);
                firstPath = path.Substring(0, iStart);
            }

            for (var curIndex = _secObjects.Count - 1; curIndex > -1; curIndex--)
            {
                if (iStart != -1)
                {
                    var secondResDataPath = _secObjects[curIndex].DataPath;
                    if (secondResDataPath.Substring(0, iStart) == firstPath)
                    {
                        int iStart2 = secondResDataPath.IndexOf('{');
                        if (iStart2 != -1 && secondResDataPath.Substring(iStart2) == secondPath)
                        {
                            return _secObjects[curIndex].Result;
                        }
                    }
                }

                if (_secObjects[curIndex].DataPath == path)
                {
                    return _secObjects[curIndex].Result;
                }
            }

            return "";
        }

        /// <summary>
        /// Switches to landscape when the current template says so; otherwise the current
        /// orientation is left as it is.
        /// </summary>
        public void SetOrientation()
        {
            if (_fromDocExt != null)
            {
                bool isLandscape = (_fromDocExt.Doc.Orientation == "Landscape");
                if (isLandscape)
                {
                    _orientation.Orientation = PaperOrientation.Landscape;
                }
            }
        }

        /// <summary>
        /// Copies the IDs into a set, so duplicates collapse; null gives an empty set.
        /// </summary>
        public void SetImageFilterIDs(List<string> imageFilterIDs)
        {
            HashSet<string> ids = new HashSet<string>();
            if (imageFilterIDs != null)
            {
                foreach (string id in imageFilterIDs)
                {
                    ids.Add(id);
                }
            }
            SetImageFilterIDs(ids);
        }

        /// <summary>
        /// Only a ProjAB takes the filter; other answer bases ignore it.
        /// </summary>
        public void SetImageFilterIDs(HashSet<string> imageFilterIDs)
        {
            ProjAB projAB = AB as ProjAB;
            if (projAB != null)
            {
                projAB.ProjAmounts.Settings.ImageFilterIDs = imageFilterIDs;
            }
        }
        #endregion Private Methods
    }
}
