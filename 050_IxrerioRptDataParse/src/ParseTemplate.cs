/*
 * Fills a report template, an XML tree of S (section) and T (token) elements, with values that an
 * AnswerBase returns for each node's data path. Run drives up to five passes in a fixed order
 * (main, images, takeoff, sketch, roof annotations), and RunIt builds a fresh output document for
 * each one. Output nodes are appended through a shared cursor, and open iterative sections push
 * their answers onto _secObjects so that a '?' in a nested path resolves to them. The main pass
 * copies the header and footer that the later passes reuse, so it has to run first.
 */
namespace Ixrerio.Rpt.DataParse
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Text;

	using Core.Busi;
	using Core.Data;
	using static Core.Data.UsageCounts;
	using Core.Interface.ITables;
	using Core.Rpt.Data;
	using Core.Rpt.Print;
	using Core.Sys;
	using Core.Sys.ScaledXML;

	using PaymentTracker;

	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Busi.PaymentTracker;
	using Ixrerio.Busi.ProjAccum;
	using Ixrerio.Data;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Interface.ITables;
	using Ixrerio.Rpt.DataParse.PaymentTracker;
	using Ixrerio.Rpt.PLAB;
	using Ixrerio.Rpt.ProjAB;
	using Ixrerio.Rpt.XVAB;

	using ProjAB = Ixrerio.Rpt.ProjAB;

	/// <summary>
	/// Constructors fill AB, the estimate data and the source template slots that Run later checks.
	/// Callers then set options and selections, call Run, and read ErrMessage and the Result
	/// properties afterwards.
	/// </summary>
	public class ParseTemplate
	{
		#region constants

		/// <summary>
		/// A new NumberFormatInfo starts from invariant settings, so GetNumericFormat always writes
		/// '.' as the decimal point, whatever the thread culture is.
		/// </summary>
		private static readonly NumberFormatInfo _nfi = new NumberFormatInfo() { NumberGroupSeparator = string.Empty };

		/// <summary>
		/// These tags are resolved once from their names, which are the element and attribute names
		/// used in the template XML. S and T are the element kinds, K holds an iterative key and V
		/// holds the value resolved for a node.
		/// </summary>
		private static readonly XMLTag ELE_SECTION = XMLTagStrings.GetTag("S");
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("Name");
		private static readonly XMLTag ELE_TOKEN = XMLTagStrings.GetTag("T");
		private static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("Width");
		private static readonly XMLTag ATTR_TOP = XMLTagStrings.GetTag("Top");
		private static readonly XMLTag ATTR_LEFT = XMLTagStrings.GetTag("Left");
		private static readonly XMLTag ATTR_DECIMAL = XMLTagStrings.GetTag("Decimal");
		private static readonly XMLTag ATTR_ITERATIVE = XMLTagStrings.GetTag("Iterative");
		private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("Profile");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("Desc");
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("Type");
		private static readonly XMLTag ATTR_HELP = XMLTagStrings.GetTag("Help");
		private static readonly XMLTag ATTR_EVAL_TOK = XMLTagStrings.GetTag("evalTok");
		private static readonly XMLTag ATTR_KEY = XMLTagStrings.GetTag("K");
		private static readonly XMLTag ATTR_CUSTOM_SECTION = XMLTagStrings.GetTag("CusSection");
		private static readonly XMLTag ATTR_DATA_PATH = XMLTagStrings.GetTag("DataPath");
		private static readonly XMLTag ATTR_PRINT_ONLY_IF = XMLTagStrings.GetTag("PrintOnlyIf");
		private static readonly XMLTag ATTR_CURRENT_VALUE = XMLTagStrings.GetTag("V");
		private static readonly XMLTag ATTR_NO_SHOW = XMLTagStrings.GetTag("NoShow");
		private static readonly XMLTag ATTR_BOLD_ONLY_IF = XMLTagStrings.GetTag("BoldOnlyIf");
		private static readonly XMLTag ATTR_UNDERLINE_ONLY_IF = XMLTagStrings.GetTag("UnderlineOnlyIf");
		private static readonly XMLTag ATTR_PRINT_UNDERLINE = XMLTagStrings.GetTag("PU");
		private static readonly XMLTag ATTR_PRINT_BOLD = XMLTagStrings.GetTag("PB");
		private static readonly XMLTag ATTR_FONT = XMLTagStrings.GetTag("Font");
		private static readonly XMLTag ATTR_PRINT_IF_ZERO = XMLTagStrings.GetTag("PrintIfZero");
		private static readonly XMLTag ATTR_PRE_SYMBOL = XMLTagStrings.GetTag("PreSymbol");
		private static readonly XMLTag ATTR_POST_SYMBOL = XMLTagStrings.GetTag("PostSymbol");
		private static readonly XMLTag ATTR_TREAT_AS_DATA = XMLTagStrings.GetTag("AsData");
		private static readonly XMLTag ATTR_PERCENTAGE_OPT = XMLTagStrings.GetTag("PercentageOpt");
		private static readonly XMLTag ATTR_NUM_TOKEN1 = XMLTagStrings.GetTag("NumT1");
		private static readonly XMLTag ATTR_NUM_TOKEN2 = XMLTagStrings.GetTag("NumT2");
		private static readonly XMLTag ATTR_NUM_TOKEN1_DATAPATH = XMLTagStrings.GetTag("NumT1DataPath");
		private static readonly XMLTag ATTR_NUM_TOKEN2_DATAPATH = XMLTagStrings.GetTag("NumT2DataPath");
		private static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("Text");
		private static readonly XMLTag ATTR_VALUE_KEY = XMLTagStrings.GetTag("ValueKey");
		private static readonly XMLTag ATTR_MAIN_PROGRESS = XMLTagStrings.GetTag("MainProgress");

		private static readonly XMLTag ELE_TEMPLATE = XMLTagStrings.GetTag("TEMPLATE");
		/// <summary>
		/// Special param values inside a data path. "@" is answered here instead of by AB: DATE
		/// types get the run timestamp, NUMERIC gets the counter of the innermost open iteration,
		/// and CHECK reports whether an image template exists.
		/// </summary>
		internal const string ANSWER_DATA_ENG_GENERATED = "@";
		internal const string ANSWER_HEIGHT = "@H";
		internal const string ANSWER_WIDTH = "@W";
		/// <summary>
		/// A token whose data path is only @# is treated by EvaluateToken as if it had no data
		/// path.
		/// </summary>
		internal const string ANSWER_PAGE_NUM = "@#";
		/// <summary>
		/// Sections with either of these names are skipped when DupHeaderFooter copies a header or
		/// footer.
		/// </summary>
		internal const string FIRST_PAGE_HEADER = "FIRST_PAGE_HEADER";
		internal const string FIRST_PAGE_FOOTER = "FIRST_PAGE_FOOTER";
		private static readonly XMLTag ATTR_TABLE_CONTENT = XMLTagStrings.GetTag("TableContent");
		private static readonly XMLTag ATTR_LAST_ITERATIVE_SEC = XMLTagStrings.GetTag("LIS");
		private static readonly XMLTag ATTR_FILLPAGE = XMLTagStrings.GetTag("FillPage");
		/// <summary>
		/// An empty TEMPLATE document that seeds both the output document of each pass and the
		/// header/footer copy.
		/// </summary>
		private const string TEMPLATE_HEADER = "<TEMPLATE Name = \"\"></TEMPLATE>";
		internal const string ANSWER_ALL_COUNTER = "@ALL";
		private static readonly XMLTag ATTR_USE_CODES = XMLTagStrings.GetTag("UseCodes");
		private static readonly XMLTag ATTR_EVAL_TOK_PARENT_DATA_PATH = XMLTagStrings.GetTag("ParentDataPath");
		private static readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("Height");
		private static readonly XMLTag ATTR_TOC = XMLTagStrings.GetTag("TOC");
		private static readonly XMLTag ATTR_ORIENTATION = XMLTagStrings.GetTag("Orientation");
		private static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetTag("Image");

		#endregion

		#region Member variables

		/// <summary>
		/// The pass now running. It decides which source template RunIt reads and which Result
		/// property it fills.
		/// </summary>
		private RunTypeEnum _currentRunType;
		/// <summary>
		/// Source template of the current pass. For the image, takeoff, sketch and roof-annotation
		/// passes, RunIt replaces it with a copy of that pass's own template.
		/// </summary>
		private ReportDocExt _fromDocExt;
		private ReportDocExt _fromImagesDocExt;
		private ReportDocExt _fromSketchDocExt;
		private ReportDocExt _fromTakeoffDocExt;
		/// <summary>
		/// HEADER and FOOTER sections copied from the main template during the main pass, then
		/// grafted onto the later passes by AddHeaderFooter.
		/// </summary>
		private ReportDocExt _fromHeaderFooter;

		// RoofAnnotations
		public ReportDocExt FromSketchRoofAnnotationsDocExt { get; set; }

		/// <summary>
		/// Output document built by the current pass; a copy of it becomes the pass's Result
		/// property.
		/// </summary>
		private ReportDocExt _toDocExt;
		private string _curSecDataPath;
		/// <summary>
		/// Output element that new section and token nodes are appended under.
		/// </summary>
		private Element _curSecNode;
		/// <summary>
		/// Output element appended most recently. ProcessChildNode makes it the parent for the
		/// children of a section.
		/// </summary>
		private Element _curNode;
		/// <summary>
		/// True while a section is being evaluated and false while a token is. BrowseDataPath uses
		/// it to decide whether a resolved path is treated as a section, which may iterate and
		/// drive its children.
		/// </summary>
		private bool _isCurSec;
		private float _secTop;
		/// <summary>
		/// Number of extra passes that are selected (sketch, roof annotations, takeoff, images). It
		/// is added to the progress step count.
		/// </summary>
		private int _extraSteps;
		private bool _sketchSelected;
		private bool _takeOffSelected;
		private bool _imageSelected;
		/// <summary>
		/// Set by SetUpProgress for a selected extra pass, and cleared by UpdateProgress once that
		/// pass has reported its single progress step.
		/// </summary>
		private bool _isInSketch;
		private bool _isInRoofAnnotations;
		private bool _isInTakeOff;
		private bool _isInImage;
		private bool _excludeRecDeprec;
		/// <summary>
		/// While _getMainProgressCount is set, BrowseDataPath stores the resolved value here as the
		/// progress total instead of writing a token value.
		/// </summary>
		private int _mainProgressTotalCount;
		private bool _getMainProgressCount;
		/// <summary>
		/// Node paths of the BODY children to keep. Null means no filter, in which case
		/// FilterByRestrictedSections fills the list with every BODY child.
		/// </summary>
		private List<string> _restrictedSelections;
		/// <summary>
		/// Keyed source nodes, indexed by "S" or "T" plus their K value. The table is written out
		/// as the LOOKUP section at the end of each pass.
		/// </summary>
		private Dictionary<string, Element> _iterativeLookup;
		private DefinitionTypeEnum _docType;
		private EstData _estData;
		private int _allCounter;
		/// <summary>
		/// Progress is initialised only once per instance, although SetUpProgress runs for every
		/// pass.
		/// </summary>
		private bool _firstRun = true;
		/// <summary>
		/// Set or toggled when a FillPage iterative section runs out of answers. While it is set,
		/// tokens with data paths are not resolved and iteration results are not popped from
		/// _secObjects.
		/// </summary>
		private bool hasFillPageSec;
		private bool _noUI;
		private bool _excludeLineItemNote;
		private bool _excludeLineNumbers;
		private bool _excludeInternalNotes;
		private bool _splitRRItems;
		private PaperOrientation _orientation;
		private bool _isContents;
		/// <summary>
		/// Answers of the iterative sections that are open right now, outermost first. A '?' in a
		/// nested data path is replaced from this list.
		/// </summary>
		private List<SecResult> _secObjects = new List<SecResult>();
		private bool _printSFLangDisclaimer;
		/// <summary>
		/// Cached name used as the first part of table-of-contents text; it is fetched from AB the
		/// first time it is needed.
		/// </summary>
		private string _tableContentPLName = string.Empty;
		/// <summary>
		/// Collects error text from template loading, condition evaluation and data-path level
		/// checks. Callers read it through ErrMessage.
		/// </summary>
		private string _errMsg = string.Empty;
		/// <summary>
		/// One counter per open iterative section, pushed and popped together with
		/// _counterStackPos. The top counter is the 1-based number of the current answer, and it is
		/// what @ yields for NUMERIC tokens.
		/// </summary>
		private List<int> _counterStack = new List<int>(1) { };
		private int _counterStackPos = -1;
		/// <summary>
		/// _cultureName localises template strings such as descriptions and conditions.
		/// _printCulture is used for label text and for the condition expressions being evaluated,
		/// and _currentUICulture for progress messages.
		/// </summary>
		private string _cultureName = string.Empty;
		private string _printCulture = string.Empty;
		private string _currentUICulture = string.Empty;
		/// <summary>
		/// Lazily built caches, so every date token in a run shows the same timestamp.
		/// </summary>
		private string _currentDateTime;
		private string _dumpRptsDateTime;

		private PTInfo _ptInfo;

		private PrintProgressInit _progressInitHandler;
		private PrintProgressHandler _progressStepHandler;
		private PrintProgressHandler _progressCloseHandler;

		#endregion

		#region Constructors

		/// <summary>
		/// Loads the template from a file. If loading fails, only _errMsg is set, and the instance
		/// has no AB and no templates. Otherwise the estimate is loaded from doc, a ProjAB is built
		/// over it, and the culture is taken from the state's CultureCode.
		/// </summary>
		public ParseTemplate(EstimateDoc doc, string fileName, IXm8State xm8State, string currentUICulture)
		{
			ReportDocExt rptDocExt = new ReportDocExt();

			if (!rptDocExt.Doc.LoadFile(fileName))
			{
				this._errMsg = Ixrerio.Data.Res.RS.REP_DATAPARSE_TMPLT_LOAD_ERR;
				return;
			}

			// The order matters: this Init loads _estData, and the ProjAB built on the next line
			// is created over it.
			this.Init(doc, xm8State, currentUICulture);
			this.Init(new ProjAB.ProjAB(this._estData, ProjAmountsIgnore.IgnoreNone), rptDocExt, ((ICoreState)xm8State).CultureCode, currentUICulture);
		}

		/// <summary>
		/// Same as the file-based constructor, but takes an already loaded template.
		/// </summary>
		public ParseTemplate(EstimateDoc doc, ReportDocExt rptDocExt, IXm8State xm8State, string currentUICulture)
		{
			this.Init(doc, xm8State, currentUICulture);
			this.Init(new ProjAB.ProjAB(this._estData, ProjAmountsIgnore.IgnoreNone), rptDocExt, ((ICoreState)xm8State).CultureCode, currentUICulture);
		}

		/// <summary>
		/// Picks the AnswerBase and the source slot from the template's definition type. An untyped
		/// template goes to the main slot, with an XVAB for Jalterel projects and a ProjAB
		/// otherwise. ProjectMT, Pairing and FromOldData set neither an AB nor a slot here.
		/// </summary>
		public ParseTemplate(EstData estData, ReportDocExt rptDocExt, bool useCurrentCulture, string currentUICulture)
		{
			this._errMsg = string.Empty;
			this._estData = estData;

			this._cultureName = estData.Translator.Culture;
			// When useCurrentCulture is true, printing uses the estimate's translator culture;
			// when it is false, printing uses Cultures.Current.
			this._printCulture = useCurrentCulture ? this._cultureName : Cultures.Current;
			this.SetCurrentUICulture(currentUICulture);

			this._estData.LoadSketchDocumentIfExists();
			this._docType = rptDocExt.DefinitionDocType;

			if (this._docType == DefinitionTypeEnum.None)
			{
				if (this._estData.Info.ProjType == ProjectType.Jalterel)
				{
					this.AB = new XVAB(estData);
					this._docType = DefinitionTypeEnum.JalterelEstimate;
				}
				else
				{
					this.AB = new ProjAB.ProjAB(this._estData, ProjAmountsIgnore.IgnoreNone);
					this._docType = DefinitionTypeEnum.ProjectAX;
				}

				this._fromDocExt = new ReportDocExt(rptDocExt);
			}
			else
			{
				switch (this._docType)
				{
					case DefinitionTypeEnum.ProjectMT:
					case DefinitionTypeEnum.Pairing:
					case DefinitionTypeEnum.FromOldData:
						break;
					case DefinitionTypeEnum.ProjectAX:
						this.AB = new ProjAB.ProjAB(this._estData, ProjAmountsIgnore.IgnoreNone);
						this._fromDocExt = new ReportDocExt(rptDocExt);
						break;
					case DefinitionTypeEnum.Image:
						this.AB = new ProjAB.ProjAB(this._estData, ProjAmountsIgnore.IgnoreNone);
						this._fromImagesDocExt = new ReportDocExt(rptDocExt);
						break;
					case DefinitionTypeEnum.Sketch:
						this.AB = new ProjAB.ProjAB(this._estData, ProjAmountsIgnore.IgnoreNone);
						this._fromSketchDocExt = new ReportDocExt(rptDocExt);
						break;
					case DefinitionTypeEnum.JalterelEstimate:
						this.AB = new XVAB(estData);
						this._fromDocExt = new ReportDocExt(rptDocExt);
						break;
				}
			}

			this.SetOrientation();
		}

		/// <summary>
		/// Same routing as the previous constructor, except that the caller supplies the
		/// AnswerBase. No AB is created, and the definition type only decides which slot receives a
		/// copy of the template.
		/// </summary>
		public ParseTemplate(EstData estData, ReportDocExt rptDocExt, AnswerBase ab, string currentUICulture)
		{
			this._errMsg = string.Empty;
			this._estData = estData;

			this._cultureName = estData.Translator.Culture;
			this._printCulture = Cultures.Current;
			this.SetCurrentUICulture(currentUICulture);

			this.AB = ab;
			this._estData.LoadSketchDocumentIfExists();
			this._docType = rptDocExt.DefinitionDocType;

			if (this._docType == DefinitionTypeEnum.None)
			{
				this._docType = this._estData.Info.ProjType == ProjectType.Jalterel ? DefinitionTypeEnum.JalterelEstimate : DefinitionTypeEnum.ProjectAX;
				this._fromDocExt = new ReportDocExt(rptDocExt);
			}
			else
			{
				switch (this._docType)
				{
					case DefinitionTypeEnum.ProjectMT:
					case DefinitionTypeEnum.Pairing:
					case DefinitionTypeEnum.FromOldData:
						break;
					case DefinitionTypeEnum.ProjectAX:
						this._fromDocExt = new ReportDocExt(rptDocExt);
						break;
					case DefinitionTypeEnum.Image:
						this._fromImagesDocExt = new ReportDocExt(rptDocExt);
						break;
					case DefinitionTypeEnum.Sketch:
						this._fromSketchDocExt = new ReportDocExt(rptDocExt);
						break;
					case DefinitionTypeEnum.JalterelEstimate:
						this._fromDocExt = new ReportDocExt(rptDocExt);
						break;
				}
			}

			this.SetOrientation();
		}
		/// <summary>
		/// This constructor is NOT for printing, it is for evaluating tokens/sections
		/// while not printing.
		/// </summary>
		/// <param name="cultureName">The culture that EstData inner strings are localized to.</param>
		public ParseTemplate(AnswerBase ab, ReportDocExt rptDocExt, string cultureName, string currentUICulture)
		{
			this.Init(ab, rptDocExt, cultureName, currentUICulture);
		}

		/// <summary>
		/// After the chained constructor has run, this sets _estData directly and replaces the
		/// print culture with Cultures.Current.
		/// </summary>
		public ParseTemplate(MILFeaturesAB ab, EstData estData, ReportDocExt rptDocExt, string cultureName, string currentUICulture)
			: this(ab, rptDocExt, cultureName, currentUICulture)
		{
			this._estData = estData;
			this._printCulture = Cultures.Current;
			this.SetCurrentUICulture(currentUICulture);
		}

		/// <summary>
		/// Shared setup for the AB-based constructors. It puts a copy of the template in the main
		/// slot and takes EstData from the AB when the AB is one of four known types. For any other
		/// AB, _estData keeps its previous value.
		/// </summary>
		private void Init(AnswerBase ab, ReportDocExt rptDocExt, string cultureName, string currentUICulture)
		{
			this._cultureName = cultureName;
			this.SetCurrentUICulture(currentUICulture);

			this.AB = ab;
			this._fromDocExt = new ReportDocExt(rptDocExt);
			this._docType = rptDocExt.DefinitionDocType;
			this._errMsg = string.Empty;
			this.SetOrientation();

			if (this.AB is ProjAB.ProjAB)
			{
				this._estData = ((ProjAB.ProjAB)this.AB).EstData;
			}
			else if (this.AB is TransferAnswerBase)
			{
				this._estData = ((TransferAnswerBase)this.AB).ED2;
			}
			else if (this.AB is WorkOrderAB)
			{
				this._estData = ((WorkOrderAB)this.AB).EstData;
			}
			else if (this.AB is BidComparisonAB)
			{
				this._estData = ((BidComparisonAB)this.AB).EstData;
			}
		}

		/// <summary>
		/// Loads EstData from the document. If either argument is null or loading fails, it returns
		/// quietly, leaving _estData null and the print culture unset.
		/// </summary>
		private void Init(EstimateDoc doc, IXm8State xm8State, string currentUICulture)
		{
			string version = null;

			if ((doc == null) || (xm8State == null) || !EstData.LoadFromDoc(doc, xm8State, out this._estData, out version) || (this._estData == null))
			{
				return;
			}

			TimeSpan tsZipToGmt = TimeSpan.Zero;
			bool bDaylightSav = false;
			// Copies the ZIP code's offset from GMT into Adm.ZipUTCDiff on the loaded estimate.
			this._estData.GetZipGmtDiff(out tsZipToGmt, out bDaylightSav);
			this._estData.Adm.ZipUTCDiff = tsZipToGmt;

			this._printCulture = Cultures.Current;
			this.SetCurrentUICulture(currentUICulture);
			this._estData.LoadSketchDocumentIfExists();
		}
		#endregion Constructors

		/// <summary>
		/// A null or empty argument falls back to the current thread's UI culture name.
		/// </summary>
		private void SetCurrentUICulture(string currentUICulture)
		{
			if (string.IsNullOrEmpty(currentUICulture))
			{
				this._currentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
			}
			else
			{
				this._currentUICulture = currentUICulture;
			}
		}

		#region Properties
		public List<string> RestrictedSelections
		{
			get
			{
				return this._restrictedSelections;
			}

			set
			{
				this._restrictedSelections = value;
			}
		}

		public ReportDocExt FromSketchDocExt
		{
			get
			{
				return this._fromSketchDocExt;
			}

			set
			{
				this._fromSketchDocExt = value;
			}
		}

		public ReportDocExt FromTakeoffDocExt
		{
			get
			{
				return this._fromTakeoffDocExt;
			}

			set
			{
				this._fromTakeoffDocExt = value;
			}
		}

		public ReportDocExt FromImagesDocExt
		{
			get
			{
				return this._fromImagesDocExt;
			}

			set
			{
				this._fromImagesDocExt = value;
			}
		}

		public bool NoUI
		{
			get
			{
				return this._noUI;
			}

			set
			{
				this._noUI = value;
			}
		}

		public bool SketchSelected
		{
			get
			{
				return this._sketchSelected;
			}

			set
			{
				this._sketchSelected = value;
			}
		}

		//Roof annotations
		public bool SketchRoofAnnotationsSelected { get; set; }

		public bool TakeOffSelected
		{
			get
			{
				return this._takeOffSelected;
			}

			set
			{
				this._takeOffSelected = value;
			}
		}

		public bool ImageSelected
		{
			get
			{
				return this._imageSelected;
			}

			set
			{
				this._imageSelected = value;
			}
		}

		public ReportDocExt ResultRoofAnnotationsDocExt { get; private set; }
		public AnswerBase AB { get; private set; }
		public ReportDocExt ResultDocExt { get; private set; }
		public ReportDocExt ResultImageDocExt { get; private set; }
		public ReportDocExt ResultTakeoffDocExt { get; private set; }
		public ReportDocExt ResultSketchDocExt { get; private set; }

		public string ErrMessage
		{
			get { return this._errMsg; }
		}

		public PrintProgressInit ProgressInitHandler
		{
			get { return this._progressInitHandler; }

			set { this._progressInitHandler = value; }
		}

		public PrintProgressHandler ProgressStepHandler
		{
			get { return this._progressStepHandler; }
			set { this._progressStepHandler = value; }
		}

		public PrintProgressHandler ProgressCloseHandler
		{
			get { return this._progressCloseHandler; }
			set { this._progressCloseHandler = value; }
		}

		public bool ExcludeLineItemSystemNotes
		{
			get
			{
				return this._excludeLineItemNote;
			}
			set
			{
				this._excludeLineItemNote = value;
			}
		}

		public bool ExcludeLineNumbers
		{
			get
			{
				return this._excludeLineNumbers;
			}
			set
			{
				this._excludeLineNumbers = value;
			}
		}

		public bool ExcludeRecDeprec
		{
			get
			{
				return _excludeRecDeprec;
			}
			set
			{
				_excludeRecDeprec = value;
			}
		}

		public bool ExcludeInternalNotes
		{
			get
			{
				return this._excludeInternalNotes;
			}
			set
			{
				this._excludeInternalNotes = value;
			}
		}

		public bool SplitRemoveAndReplaceItems
		{
			get
			{
				return this._splitRRItems;
			}
			set
			{
				this._splitRRItems = value;
			}
		}

		public PaperOrientation Orientation
		{
			get
			{
				return this._orientation;
			}
			set
			{
				this._orientation = value;
			}
		}

		public bool PrintSFLangDisclaimer
		{
			get
			{
				return _printSFLangDisclaimer;
			}
			set
			{
				_printSFLangDisclaimer = value;
			}
		}

		/// <summary>
		/// Built once per instance and reused. It starts from local machine time, but when the
		/// estimate yields a ZIP offset it uses UTC plus that offset instead. The result is stored
		/// in database string form.
		/// </summary>
		private string CurrentDateTime
		{
			get
			{
				if (this._currentDateTime == null)
				{
					DateTime now = DateTime.Now;
					string zipCode;
					bool day;
					if (this._estData != null && EstData.GetZipGmtOffset(this._estData, this._estData.Xm8State, out zipCode, out day))
					{
						now = DateTime.UtcNow;
						TimeSpan offsetSpan = new TimeSpan();
						EstData.GetTimeSpan(zipCode, out offsetSpan);
						now = now.Add(offsetSpan);

						// Adds one hour when the ZIP observes daylight saving and its time zone is
						// in daylight time now. Example: 15:00 UTC with a -5 hour offset gives
						// 10:00, or 11:00 during daylight time.
						if (day && TimeZoneInfo.FindSystemTimeZoneById(TimeZonesInfo.GetTimeZoneID(zipCode, true)).IsDaylightSavingTime(DateTime.UtcNow))
						{
							now = now.Add(new TimeSpan(1, 0, 0));
						}
					}
					XWDateTime currentDateTime = new XWDateTime(now, SaveFormat.DateTime);
					this._currentDateTime = XWDateTime.ToDb(currentDateTime);
				}

				return this._currentDateTime;
			}
		}

		/// <summary>
		/// A fixed constant date that replaces the current time for @ date tokens when
		/// DebugMode.DumpReports is set, so output produced in that mode does not depend on the
		/// clock.
		/// </summary>
		private string DumpReportsDateTime
		{
			get
			{
				if (this._dumpRptsDateTime == null)
				{
					XWDateTime dumpRptsDateTime = new XWDateTime(1776, 07, 04, 14, 25, 25, SaveFormat.DateTime);
					this._dumpRptsDateTime = XWDateTime.ToDb(dumpRptsDateTime);
				}

				return this._dumpRptsDateTime;
			}
		}

		/// <summary>
		/// Reuses the PTInfo from a ProjAB's token serializer. For any other AB it builds a new
		/// PTInfo over the estimate and accumulates all amounts without generating items. The value
		/// is cached after the first read.
		/// </summary>
		[NotNull]
		private PTInfo PayTrackInfo
		{
			get
			{
				if (this._ptInfo == null)
				{
					ProjAB.ProjAB projAB = this.AB as ProjAB.ProjAB;

					if (projAB != null)
					{
						this._ptInfo = projAB.TokenSerializer.PayTrackInfo;
					}
					else
					{
						this._ptInfo = new PTInfo(this._estData);
						this._ptInfo.Amounts.AccumulateAll(genItems: false);
					}
				}

				return this._ptInfo;
			}
		}

		public bool IsContents
		{
			get
			{
				return _isContents;
			}
			set
			{
				_isContents = value;
			}
		}

		/// <summary>
		/// False when no main template is loaded.
		/// </summary>
		public bool HasVariation
		{
			get { return (this._fromDocExt != null) && this._fromDocExt.HasVariation; }
		}
		#endregion

		/// <summary>
		/// Runs every loaded pass, accumulating amounts and rebuilding the AB settings first.
		/// </summary>
		public void Run()
		{
			this.Run(true, false);
		}

		/// <summary>
		/// accumulate makes SetUpProjAB recalculate amounts, while useABAsIs skips SetUpProjAB
		/// entirely and uses the AB as it is.
		/// </summary>
		public void Run(bool accumulate, bool useABAsIs)
		{
			// An empty print culture falls back to the template culture.
			if (this._printCulture.Length == 0)
			{
				this._printCulture = this._cultureName;
			}
			// Each selected extra pass adds one step to the progress total set up in
			// SetUpProgress.
			if (this._sketchSelected)
			{
				this._extraSteps++;
			}

			//Roof annotations
			if (SketchRoofAnnotationsSelected)
			{
				this._extraSteps++;
			}

			if (this._takeOffSelected)
			{
				this._extraSteps++;
			}

			if (this._imageSelected)
			{
				this._extraSteps++;
			}

			// The attachment cache is opened here only when none exists yet, and only in that case
			// is it closed at the end, so a cache the caller opened stays open.
			bool acclosecache = false;
			if (this.AB is ProjAB.ProjAB && this._estData.AttachmentCache == null)
			{
				this._estData.InitXSSCache(true);
				acclosecache = true;
			}
			// Adds the sort-by tag to the tags ProjAB accumulates, so the amounts are available
			// for sorting.
			if (this.AB is ProjAB.ProjAB && this._estData.Setting.PrintFilters.SortByTagName.Length > 0)
			{
				((ProjAB.ProjAB)this.AB).ProjAmounts.Settings.TagsToAccum.Add(this._estData.Setting.PrintFilters.SortByTagName);
			}
			// The passes run in this fixed order. Main must come first because it is the pass that
			// copies the header and footer AddHeaderFooter grafts onto the others.
			if (this._fromDocExt != null)
			{
				this._currentRunType = RunTypeEnum.Main;
				this.SetUpProgress();
				this.RunIt(accumulate, useABAsIs);
			}
			if (this._fromImagesDocExt != null)
			{
				this._currentRunType = RunTypeEnum.Image;
				this.SetUpProgress();
				this.RunIt(accumulate, useABAsIs);
			}

			if (this._fromTakeoffDocExt != null)
			{
				this._currentRunType = RunTypeEnum.Takeoff;
				this.SetUpProgress();
				this.RunIt(accumulate, useABAsIs);
			}

			if (this._fromSketchDocExt != null)
			{
				this._currentRunType = RunTypeEnum.Sketch;
				this.SetUpProgress();
				this.RunIt(accumulate, useABAsIs);
			}


			if (FromSketchRoofAnnotationsDocExt != null)
			{
				this._currentRunType = RunTypeEnum.RoofAnnotations;
				this.SetUpProgress();
				this.RunIt(accumulate, useABAsIs);
			}

			if (acclosecache)
			{
				this._estData.CloseXSSCache();
			}
		}

		/// <summary>
		/// Prepares one pass. Main filters the template by the selections, while each extra pass
		/// raises its _isIn flag only when that pass was selected. Any other run type returns
		/// before progress is touched.
		/// </summary>
		private void SetUpProgress()
		{
			ReportDocExt rptDocExt;
			if (this._currentRunType == RunTypeEnum.Main)
			{
				rptDocExt = this._fromDocExt;
				// Changes the main template itself: unselected BODY sections lose their children.
				// When there is no selection list, it builds one that holds every BODY section.
				this.FilterByRestrictedSections(rptDocExt);
			}
			else if (this._currentRunType == RunTypeEnum.Image)
			{
				if (this._imageSelected)
				{
					this._isInImage = true;
				}
			}
			else if (this._currentRunType == RunTypeEnum.Takeoff)
			{
				if (this._takeOffSelected)
				{
					this._isInTakeOff = true;
				}
			}
			else if (this._currentRunType == RunTypeEnum.Sketch)
			{
				if (this._sketchSelected)
				{
					this._isInSketch = true;
				}
			}
			else if (this._currentRunType == RunTypeEnum.RoofAnnotations)
			{
				if (SketchRoofAnnotationsSelected)
				{
					this._isInRoofAnnotations = true;
				}
			}
			else
			{
				return; // include other selections here, if needed ...
			}

			PrintProgressInit progressInit = this.ProgressInit;

			// Progress is initialised once per instance, sized by the selected sections plus the
			// extra passes. Example: three BODY sections with sketch and images selected give five
			// steps. The UI culture is swapped in only for the callback and restored in finally.
			if (progressInit != null && this._firstRun)
			{
				if (this._restrictedSelections != null || this._extraSteps != 0)
				{
					int count = 0;
					if (this._restrictedSelections != null)
					{
						count += this._restrictedSelections.Count;
					}

					count += this._extraSteps;
					if (count > 0)
					{
						string culture = Cultures.Current;

						Cultures.Current = this._currentUICulture;

						try
						{
							progressInit(string.Empty, new PrintProgress(string.Empty, count));
							this._firstRun = false;
						}
						finally
						{
							Cultures.Current = culture;
						}
					}
				}
			}
		}

		/// <summary>
		/// One pass: prepare the source, walk it into a fresh output document, then store a copy of
		/// that document in the Result property for the pass.
		/// </summary>
		public void RunIt(bool accumulate, bool useABAsIs)
		{
			Element fromNode;
			if (this._currentRunType == RunTypeEnum.Main)
			{
				fromNode = this._fromDocExt.Doc.HeadElement;

				// Writes the chosen orientation onto the template root and into the global
				// OrientationData. BrowseDataPath and ProcessCurPosition read that global to
				// choose a side of "portrait|landscape" values.
				if (this._orientation == PaperOrientation.Landscape)
				{
					fromNode.WriteAttribute(ATTR_ORIENTATION, "Landscape");
					OrientationData.orientationType = PaperOrientation.Landscape;
				}
				else
				{
					fromNode.WriteAttribute(ATTR_ORIENTATION, "Portrait");
					OrientationData.orientationType = PaperOrientation.Portrait;
				}
			}

			// Runs before FixWidthsForA4, so the header and footer are copied with the widths as
			// written in the template. It does work only in the main pass.
			this.CopyHeaderFooter();

			if ((this._currentRunType == RunTypeEnum.Main) && !useABAsIs)
			{
				this.SetUpProjAB(this.AB as ProjAB.ProjAB, accumulate);
			}

			// An empty selection list means nothing was chosen. The main pass then stops before an
			// output document exists, and ResultDocExt is not set by this call.
			if ((this._currentRunType == RunTypeEnum.Main) &&
			    ((this.AB is ProjAB.ProjAB) || (this.AB is XVAB)) &&
			    ((this._restrictedSelections != null) && (this._restrictedSelections.Count == 0)))
			{
				return;
			}
			this._toDocExt = new ReportDocExt();
			byte[] bufferChars = Encoding.UTF8.GetBytes(TEMPLATE_HEADER);
			this._toDocExt.Doc.ReadFromBuffer(bufferChars);

			// Non-main passes parse a copy of their own template in place of _fromDocExt, taking
			// its orientation and the header/footer copied from main. The sketch pass receives
			// only the footer.
			if (this._currentRunType == RunTypeEnum.Image)
			{
				this._fromDocExt = new ReportDocExt(this._fromImagesDocExt);
				OrientationData.orientationType = this._fromDocExt.GetOrientation();
				this.AddHeaderFooter(includeHeader: true);
			}
			else if (this._currentRunType == RunTypeEnum.Takeoff)
			{
				this._fromDocExt = new ReportDocExt(this._fromTakeoffDocExt);
				OrientationData.orientationType = this._fromDocExt.GetOrientation();
				this.AddHeaderFooter(true);
			}
			else if (this._currentRunType == RunTypeEnum.Sketch)
			{
				this._fromDocExt = new ReportDocExt(this._fromSketchDocExt);
				OrientationData.orientationType = this._fromDocExt.GetOrientation();
				this.AddHeaderFooter(false);
			}
			//Roof annotations
			else if (this._currentRunType == RunTypeEnum.RoofAnnotations)
			{
				this._fromDocExt = new ReportDocExt(this.FromSketchRoofAnnotationsDocExt);
				OrientationData.orientationType = this._fromDocExt.GetOrientation();
				this.AddHeaderFooter(includeHeader: true);
			}

			this._fromDocExt.FixWidthsForA4();
			fromNode = this._fromDocExt.Doc.HeadElement;
			// Keys start at 1 and are numbered depth-first, and every pass starts a fresh lookup
			// table.
			int keyCount = 1;
			this._iterativeLookup = new Dictionary<string, Element>();
			PreProcessDocID(fromNode, ref keyCount);
			ABEnum iterativeSecAbEnum = new ABEnum();
			// Starts the walk at the template root, which maps onto the head element of the output
			// document.
			this.ProcessNode(fromNode, 0, iterativeSecAbEnum);
			this.WriteLookupInfo();

			if (this._currentRunType == RunTypeEnum.Main)
			{
				// For FromOldData the working document itself is stored; every other pass stores a
				// copy.
				this.ResultDocExt = this._docType == DefinitionTypeEnum.FromOldData ? this._toDocExt : new ReportDocExt(this._toDocExt);
			}
			else if (this._currentRunType == RunTypeEnum.Image)
			{
				this.ResultImageDocExt = new ReportDocExt(this._toDocExt);
			}
			else if (this._currentRunType == RunTypeEnum.Takeoff)
			{
				this.ResultTakeoffDocExt = new ReportDocExt(this._toDocExt);
			}
			else if (this._currentRunType == RunTypeEnum.Sketch)
			{
				this.ResultSketchDocExt = new ReportDocExt(this._toDocExt);
			}
			else if (this._currentRunType == RunTypeEnum.RoofAnnotations)
			{
				this.ResultRoofAnnotationsDocExt = new ReportDocExt(this._toDocExt);
			}

			// Debug aid: saves the processed template and the output as XML in c:\test when the
			// flag is set and the folder exists.
			if (DebugMode.ModifyPermanentReports)
			{
				if (Directory.Exists(@"c:\test"))
				{
					this._fromDocExt.Doc.SaveDoc(Path.Combine(@"c:\test", "testfull.xml"));
					this._toDocExt.Doc.SaveDoc(Path.Combine(@"c:\test", "test.xml"));
				}
			}
		}

		/// <summary>
		/// Copies this instance's exclusion and split options into a ProjAB, then applies the
		/// estimate's settings and accumulates. A null ProjAB, such as when AB is an XVAB, leaves
		/// it untouched.
		/// </summary>
		public void SetUpProjAB([CanBeNull] ProjAB.ProjAB projAB, bool accumulate)
		{
			if (projAB == null) return;

			projAB.PrintSFLangDisclaimer = this._printSFLangDisclaimer;

			projAB.ProjAmounts.Settings.ExcludeLineItemSystemNotes = this.ExcludeLineItemSystemNotes;
			projAB.ProjAmounts.Settings.ExcludeLineNumbers = this._excludeLineNumbers;
			projAB.ProjAmounts.Settings.ExcludeInternalNotes = this._excludeInternalNotes;
			projAB.ProjAmounts.Settings.ExcludeRecDeprec = this._excludeRecDeprec;

			projAB.SetSplitRRItems(this._splitRRItems);

			// Variation amounts are accumulated only when amounts are accumulated and the main
			// template has variation.
			SetUpProjAB(ref projAB, false, accumulate, (accumulate && this._fromDocExt.HasVariation), IsContents);
		}


		public static void SetUpProjAB(ref ProjAB.ProjAB projAB, bool ignoreEstActCatCovSettings, bool accumulate, bool accumVar, bool isContents)
		{
			// The single ignore flag applies to the activity, category and coverage settings
			// alike.
			SetUpProjAB(ref projAB, ignoreEstActCatCovSettings, ignoreEstActCatCovSettings, ignoreEstActCatCovSettings, accumulate, accumVar, isContents);
		}

		/// <summary>
		/// Empty groups are always suppressed. Each ignore flag keeps the ProjAB's current settings
		/// of that kind instead of the estimate's, while prefixes and tag filters always come from
		/// the estimate.
		/// </summary>
		public static void SetUpProjAB(ref ProjAB.ProjAB projAB, bool ignoreEstActSettings, bool ignoreEstCatSettings, bool ignoreEstCovSettings, bool accumulate, bool accumVar, bool isContents)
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
			projAB.SetTagFiltersBasedOnEstimate();

			if (accumulate)
			{
				projAB.AccumulateProjAmounts();
				if (accumVar)
				{
					projAB.AccumulateVariationAmounts();
				}

				// Usage is counted only after accumulation, in exclusive buckets: 500-999,
				// 1000-1999 and 2000 or more unique structural line items. Fewer than 500 counts
				// nothing. Example: 1200 items increments only Over1000LineItems.
				int totalLI = projAB.ProjAmounts.TotalUniqueStructuralLineItems;

				if (totalLI >= 500 && totalLI < 1000)
				{
					projAB.EstData.Xm8State.UsageCounts.IncrementUsage(Xm8Features.Over500LineItems);
				}
				else if (totalLI >= 1000 && totalLI < 2000)
				{
					projAB.EstData.Xm8State.UsageCounts.IncrementUsage(Xm8Features.Over1000LineItems);
				}
				else if (totalLI >= 2000)
				{
					projAB.EstData.Xm8State.UsageCounts.IncrementUsage(Xm8Features.Over2000LineItems);
				}
			}
		}

		private void FilterByRestrictedSections(ReportDocExt rptDocExt)
		{
			// Filter out the Sections that are included
			Element from = rptDocExt.Doc.HeadElement;
			// The BODY section directly under the root. Without it, nothing is filtered or
			// recorded.
			Element body = rptDocExt.Doc.SelectSingleNode(ReportDocExt.GetNodePath(from) + "/S[@Name=\"BODY\"]");
			if (this._restrictedSelections != null)
			{
				int count = this._restrictedSelections.Count;
				if (body != null && body.FirstChild != null)
				{
					Element child = body.FirstChild;
					while (child != null)
					{
						bool match = false;
						// The next sibling is read before the children are stripped.
						Element nextNode = child.NextSib;
						var child1 = child;
						string path = ReportDocExt.GetNodePath(child);
						for (int i = 0; i < count; i++)
						{
							if (this._restrictedSelections[i] == path)
							{
								match = true;
								break;
							}
						}

						// An unselected section keeps its element and attributes but loses every
						// child, so it produces no content.
						if (match == false)
						{
							Element grandChild = child.FirstChild;
							while (grandChild != null)
							{
								child1.RemoveChild(grandChild);
								grandChild = child.FirstChild;
							}

							child = nextNode;
						}
						else
						{
							child = child.NextSib;
						}
					}
				}
			}
			else
			{
				// No filter was given, so every BODY child is recorded. Progress counts and
				// RunIt's empty-selection check then treat all sections as selected.
				if (body != null && body.FirstChild != null)
				{
					this._restrictedSelections = new List<string>();
					for (Element child = body.FirstChild; child != null; child = child.NextSib)
					{
						this._restrictedSelections.Add(ReportDocExt.GetNodePath(child));
					}
				}
			}
		}

		private void DupHeaderFooter(Element src, Element trg, ReportDocExt toDoc, bool oneOrientValue)
		{
			Element child = src.FirstChild;
			while (child != null)
			{
				string name;
				if (child.Tag == ELE_SECTION && child.GetStringAttribute(ATTR_NAME, out name) && ((FIRST_PAGE_HEADER == name) || (FIRST_PAGE_FOOTER == name)))
				{
					child = child.NextSib;
					continue;
				}

				// Any child that is not a section is recreated as a token element.
				Element toChild = child.Tag == ELE_SECTION ? toDoc.Doc.CreateElement(ELE_SECTION) : toDoc.Doc.CreateElement(ELE_TOKEN);

				ReportDoc.CloneNodeAttribs(toChild, child);
				PaperOrientation fromOrientation = this._fromDocExt.GetOrientation();
				bool widthFixed = false;
				if (child.Tag == ELE_SECTION)
				{
					float trgWidth = GetFloatAttrForOrientation(trg.GetStringAttribute(ATTR_WIDTH), fromOrientation);
					float fromWidth = GetFloatAttrForOrientation(src.GetStringAttribute(ATTR_WIDTH), fromOrientation);
					float toWidth = GetFloatAttrForOrientation(toChild.GetStringAttribute(ATTR_WIDTH), fromOrientation);

					// Widths are read for the template's orientation. Example: the source parent
					// is 7.5 wide, the target parent was set to 10, and the child is 7.5; the
					// child becomes 10. A child narrower than 7.5 keeps its width.
					if ((fromWidth != trgWidth) && (toWidth >= fromWidth))
					{
						//if child width changes and value for child width is >= widhth assumed for parent the child changes
						//now set child to be the same as parent.
						toChild.WriteAttribute(ATTR_WIDTH, trgWidth);
						widthFixed = true;
					}
				}

				// Collapses "portrait|landscape" values of Top, Left and Width to the template's
				// side, but leaves a width that was just retargeted alone.
				if (oneOrientValue)
				{
					EnsureSingleValue(ATTR_TOP, toChild, fromOrientation);
					EnsureSingleValue(ATTR_LEFT, toChild, fromOrientation);
					if (!widthFixed)
					{
						EnsureSingleValue(ATTR_WIDTH, toChild, fromOrientation);
					}
				}

				trg.AppendChild(toChild);

				// Recurses with the new element as target, so nested sections are compared against
				// their own parent's old and new widths.
				this.DupHeaderFooter(child, toChild, toDoc, oneOrientValue);
				child = child.NextSib;
			}
		}

		/// <summary>
		/// Rewrites the attribute only when it holds both orientation values; a single value is
		/// left as is.
		/// </summary>
		private static void EnsureSingleValue(XMLTag tag, Element ele, PaperOrientation orientation)
		{
			string str = ele.GetStringAttribute(tag);

			float val;
			if (str.Contains(('|').ToString()))
			{
				val = GetFloatAttrForOrientation(str, orientation);
				ele.WriteAttribute(tag, val);
			}
		}

		/// <summary>
		/// Values may hold "portrait|landscape". Example: "7.5|10" gives 7.5 for Portrait and 10
		/// for Landscape, while "8" gives 8 for either orientation.
		/// </summary>
		private static float GetFloatAttrForOrientation(string attrValue, PaperOrientation orientation)
		{
			float result;
			int divider = attrValue.IndexOf('|');

			if (divider != -1)
			{
				if (orientation == PaperOrientation.Portrait)
				{
					SysConvert.StringToFloat(attrValue.Substring(0, divider), out result);
				}
				else
				{
					SysConvert.StringToFloat(attrValue.Substring(divider + 1), out result);
				}
			}
			else
			{
				SysConvert.StringToFloat(attrValue, out result);
			}

			return result;
		}

		/// <summary>
		/// Main pass only, and never for FromOldData templates. It fills _fromHeaderFooter with a
		/// copy of each HEADER and FOOTER section that the main template has.
		/// </summary>
		private void CopyHeaderFooter()
		{
			if (this._currentRunType == RunTypeEnum.Main && this._docType != DefinitionTypeEnum.FromOldData)
			{
				this._fromHeaderFooter = new ReportDocExt();
				byte[] bufferChars = Encoding.UTF8.GetBytes(TEMPLATE_HEADER);
				this._fromHeaderFooter.Doc.ReadFromBuffer(bufferChars);
				Element fromNode = this._fromDocExt.Doc.HeadElement;
				Element sec = this._fromDocExt.Doc.SelectSingleNode(ReportDocExt.GetNodePath(fromNode) + "/S[@Name=\"HEADER\"]");
				if (sec != null)
				{
					Element toChild = this._fromHeaderFooter.Doc.CreateElement(ELE_SECTION);
					ReportDoc.CloneNodeAttribs(toChild, sec);
					this._fromHeaderFooter.Doc.HeadElement.AppendChild(toChild);
					this.DupHeaderFooter(sec, toChild, this._fromHeaderFooter, false);
				}

				sec = this._fromDocExt.Doc.SelectSingleNode(ReportDocExt.GetNodePath(fromNode) + "/S[@Name=\"FOOTER\"]");
				if (sec != null)
				{
					Element toChild = this._fromHeaderFooter.Doc.CreateElement(ELE_SECTION);
					ReportDoc.CloneNodeAttribs(toChild, sec);
					this._fromHeaderFooter.Doc.HeadElement.AppendChild(toChild);
					this.DupHeaderFooter(sec, toChild, this._fromHeaderFooter, false);
				}
			}
		}

		/// <summary>
		/// Swaps the current extra pass's own HEADER/FOOTER for the copies taken in the main pass.
		/// If the main pass made no copy, the pass's template is left unchanged.
		/// </summary>
		private void AddHeaderFooter(bool includeHeader)
		{
			//sketch, takeoff and images (RunTypeEnum.Sketch, RunTypeEnum.Takeoff, RunTypeEnum.Image)
			if (this._currentRunType != RunTypeEnum.Main && this._docType != DefinitionTypeEnum.FromOldData)
			{
				float pageWidth = 0.0f;

				if (this._fromHeaderFooter == null)
				{
					return;
				}

				Element fromHeaderNode = this._fromHeaderFooter.Doc.HeadElement;
				Element fromNode = this._fromDocExt.Doc.HeadElement;

				// Example: a page width of 8.5 with left and right margins of 0.5 each gives 7.5.
				// For landscape, the page height is used as the width.
				if (this._currentRunType == RunTypeEnum.Image || this._currentRunType == RunTypeEnum.Sketch)
				{
					//Fill header and footer width from the report width, not page width.
					pageWidth = this._fromDocExt.GetOrientation() == PaperOrientation.Landscape ? PageSize.Height : PageSize.Width;
					float leftMargin = (float)fromNode.GetDoubleAttribute(ReportDoc.ATTRIB_LEFT_MARGIN);
					leftMargin += (float)fromNode.GetDoubleAttribute(ReportDoc.ATTRIB_RIGHT_MARGIN);

					pageWidth -= leftMargin;
				}

				// Remove any headers or footers that may be in Takeoff or Takeoff
				Element sec = this._fromDocExt.Doc.SelectSingleNode(ReportDocExt.GetNodePath(fromNode) + "/S[@Name=\"HEADER\"]");
				if (sec != null)
				{
					this._fromDocExt.DeleteNode(ReportDocExt.GetNodePath(sec));
				}

				sec = this._fromDocExt.Doc.SelectSingleNode(ReportDocExt.GetNodePath(fromNode) + "/S[@Name=\"FOOTER\"]");
				if (sec != null)
				{
					this._fromDocExt.DeleteNode(ReportDocExt.GetNodePath(sec));
				}

				// The header is added only when includeHeader is true, while the footer is always
				// added when the main template had one.
				if (includeHeader)
				{
					sec = this._fromHeaderFooter.Doc.SelectSingleNode(ReportDocExt.GetNodePath(fromHeaderNode) + "/S[@Name=\"HEADER\"]");
					if (sec != null)
					{
						Element toChild = this._fromDocExt.Doc.CreateElement(ELE_SECTION);
						ReportDoc.CloneNodeAttribs(toChild, sec);
						this._fromDocExt.Doc.HeadElement.AppendChild(toChild);
						// pageWidth stays 0 for the takeoff and roof-annotation passes, so their
						// copies keep the widths from the main template.
						if (pageWidth != 0.0f)
						{
							toChild.WriteAttribute(ATTR_WIDTH, pageWidth);
						}

						this.DupHeaderFooter(sec, toChild, this._fromDocExt, false);
					}
				}

				sec = this._fromHeaderFooter.Doc.SelectSingleNode(ReportDocExt.GetNodePath(fromHeaderNode) + "/S[@Name=\"FOOTER\"]");
				if (sec != null)
				{

					Element toChild = this._fromDocExt.Doc.CreateElement(ELE_SECTION);
					ReportDoc.CloneNodeAttribs(toChild, sec);
					if (pageWidth != 0.0f)
					{
						toChild.WriteAttribute(ATTR_WIDTH, pageWidth);
					}

					this._fromDocExt.Doc.HeadElement.AppendChild(toChild);
					this.DupHeaderFooter(sec, toChild, this._fromDocExt, false);
				}
			}
		}

		/// <summary>
		/// Rounds to the node's Decimal attribute, or to 2 places when it has none. Trailing zeros
		/// are not padded. Example: 1234.5678 gives "1234.57" and 3.5 gives "3.5".
		/// </summary>
		private static string GetNumericFormat(Element node, double val)
		{
			int decVal;
			if (!node.GetIntAttribute(ATTR_DECIMAL, out decVal))
			{
				decVal = 2;
			}

			val = SysMath.Round(val, decVal);
			string str = val.ToString(_nfi);

			return str;
		}

		/// <summary> Set unique values for the key indexer for the report nodes iteratively from ATTR_KEY
		/// Helps with unique database row identifiers and unique larger item table and (smaller group) detail table.
		/// </summary>
		private static void PreProcessDocID(Element node, ref int keyCount)
		{
			// Also strips Profile and Help from every node below the root.
			if (node != null && node.FirstChild != null)
			{
				Element child = node.FirstChild;
				// The children are counted up front and then walked by NextSib.
				int numNodes = node.GetChildEleCount();

				for (int i = 0; i < numNodes; i++)
				{
					bool isItIterative = false;
					bool isThisIterative = false;
					bool outBool = false;

					// A child's own Iterative attribute wins, even when it is false. Only a token
					// without one inherits its parent section's Iterative flag.
					if (child.GetBoolAttribute(ATTR_ITERATIVE, out outBool))
					{
						isItIterative = outBool;
					}
					else if (child.Tag == ELE_TOKEN)
					{
						if (node.GetBoolAttribute(ATTR_ITERATIVE, out outBool))
						{
							isThisIterative = outBool;
						}
					}

					child.RemoveAttribute(ATTR_PROFILE);
					child.RemoveAttribute(ATTR_HELP);
					// Nodes with evalTok never receive a key, so they stay out of the lookup
					// table. Example: an iterative section holding two plain tokens gets keys n,
					// n+1 and n+2 in document order.
					if (isItIterative || isThisIterative)
					{
						string evalTok;
						if (child.GetStringAttribute(ATTR_EVAL_TOK, out evalTok) == false)
						{
							child.WriteAttribute(ATTR_KEY, keyCount);
							keyCount++;
						}
					}

					if (child.Tag == ELE_SECTION)
					{
						PreProcessDocID(child, ref keyCount);
					}

					child = child.NextSib;
				}
			}
		}

		/// <summary>
		/// Reports at most one progress step per call, and nothing when NoUI is set or no selection
		/// list exists.
		/// </summary>
		private void UpdateProgress(Element node)
		{
			if (!this._noUI)
			{
				if (this._restrictedSelections != null)
				{
					if (this._restrictedSelections.Count != 0 || this._extraSteps != 0)
					{
						int nrSel = this._restrictedSelections.Count;
						int totalSel = nrSel + this._extraSteps;
						var nodePath = ReportDocExt.GetNodePath(node);

						for (int i = 0; i < totalSel; i++)
						{
							// A step is reported when the node is one of the selected sections, or
							// once for an extra pass whose _isIn flag SetUpProgress raised. The
							// flag is cleared in the branch below, so that pass reports only once.
							if ((i < nrSel && this._restrictedSelections[i] == nodePath) || this._isInImage || this._isInTakeOff || this._isInSketch || this._isInRoofAnnotations)
							{
								string culture = Cultures.Current;
								Cultures.Current = this._currentUICulture;

								try
								{
									string descMessage;
									if (this._isInImage)
									{
										descMessage = Core.Data.Res.RS.DEF_TYPE_DESC_IMAGE;
										this._isInImage = false;
									}
									else if (this._isInTakeOff)
									{
										descMessage = Ixrerio.Data.Res.RS.TAKEOFF_SECTION_DESC;
										this._isInTakeOff = false;
									}
									else if (this._isInSketch)
									{
										descMessage = Core.Data.Res.RS.DEF_TYPE_DESC_SKETCH;
										this._isInSketch = false;
									}
									else if (this._isInRoofAnnotations)
									{
										descMessage = Ixrerio.Data.Res.RS.ROOF_ANNOTATIONS_SECTION_DESC;
										this._isInRoofAnnotations = false;
									}
									else
									{
										var sectionDesc = node.GetStringAttribute(ATTR_DESC);
										descMessage = Report.GetDisplayString(new MultiLangString(sectionDesc), this._currentUICulture);
										if (descMessage.Length == 0)
										{
											// This is the main description
											descMessage = MultiLangString.GetString(sectionDesc, string.Empty);
										}
									}

									PrintProgressHandler progressStep = this.ProgressStep;
									if (progressStep != null)
									{
										progressStep(descMessage);
									}
								}
								finally
								{
									Cultures.Current = culture;
								}

								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Called in two phases. First from EvaluateNode (sectionEvalCheck false), which hands the
		/// data path to BrowseDataPath. Then BrowseDataPath calls back with sectionEvalCheck true
		/// to apply PrintOnlyIf and attach path-less sections. A false return makes the caller skip
		/// the children.
		/// </summary>
		private bool EvaluateSection(Element node, int level, Element toNode, bool sectionEvalCheck, ABEnum iterativeSecAbEnum)
		{
			bool evalOnlyIfCond = true;
			this._isCurSec = true;

			// Get the section node values
			bool custSec = node.GetBoolAttribute(ATTR_CUSTOM_SECTION);
			bool iterative = node.GetBoolAttribute(ATTR_ITERATIVE);
			this._curSecDataPath = node.GetStringAttribute(ATTR_DATA_PATH);
			string description = node.GetStringAttribute(ATTR_DESC);
			// Desc is localised onto the output node in both phases.
			description = Report.GetDisplayString(description, this._cultureName);
			toNode.WriteAttribute(ATTR_DESC, description);

			// Is this a custom section, if so fill it manually and then return true, otherwise
			// return false indicated the evaluate section routine needs to call the next layer down
			if (custSec)
			{
				// Custom sections are built in code from the section's data path instead of
				// walking its children, and they always count as handled.
				Section sec = ReportDocExt.FillSectionFromNode(node, false);
				this.CustomSectionHandling(sec, node);
				return true;
			}
			if (!sectionEvalCheck)
			{
				if (!this.BrowseDataPath(this._curSecDataPath, iterative, node, level, toNode, iterativeSecAbEnum))
				{
					return false;
				}
			}
			else
			{
				// PrintOnlyIf is tested only while an iteration is open or when the section is not
				// iterative.
				if (this._secObjects.Count != 0 || !iterative)
				{
					MultiLangString printOnlyIf = new MultiLangString(node.GetStringAttribute(ATTR_PRINT_ONLY_IF));
					string onlyIf = Report.GetDisplayString(printOnlyIf, this._cultureName);
					toNode.WriteAttribute(ATTR_PRINT_ONLY_IF, onlyIf);
					if (onlyIf.Length != 0)
					{
						if (node.FirstChild != null)
						{
							// Check if the child node tokens meet the onlyif criteria
							List<EvalToken> tokList = new List<EvalToken>();
							// Only evalTok children feed the condition. Each is resolved into its
							// own V and marked NoShow so it is not printed.
							for (Element child = node.FirstChild; child != null;)
							{
								if (child.Tag != ELE_TOKEN)
								{
									child = child.NextSib;
									continue;
								}

								string evalTok;
								if (!child.GetStringAttribute(ATTR_EVAL_TOK, out evalTok))
								{
									child = child.NextSib;
									continue;
								}

								string dataPath = child.GetStringAttribute(ATTR_DATA_PATH);
								this._isCurSec = false;
								var nextSib = child.NextSib;
								bool isIterative = child.GetBoolAttribute(ATTR_ITERATIVE);
								this.BrowseDataPath(dataPath, isIterative, child, level, child, null);

								string curVal = child.GetStringAttribute(ATTR_CURRENT_VALUE);
								string name = child.GetStringAttribute(ATTR_NAME);
								string typeStr = child.GetStringAttribute(ATTR_TYPE);
								EvalToken et = new EvalToken(name, ReportDocExt.TokenStringToType(typeStr), curVal);
								tokList.Add(et);
								child.WriteAttribute(ATTR_NO_SHOW, true);
								child = nextSib;
								this._isCurSec = true;
							}
							// Perform the evaluation
							if (tokList.Count != 0 && onlyIf.Length != 0)
							{
								string evalStr = Report.GetDisplayString(onlyIf, this._printCulture);
								TokenHandler handler = new TokenHandler(tokList, EvaluatorFlags.NoFlags);
								object retObj = null;
								try
								{
									retObj = Evaluator.Calculate(evalStr, handler);
								}
								catch (EvaluatorErrorException ex)
								{
									string secName = node.GetStringAttribute(ATTR_NAME);
									this._errMsg += "Section " + secName + " has " + ex.ErrorString;
								}

								// A failed evaluation leaves retObj null, so the section is kept
								// and the error text is added to _errMsg.
								if (retObj != null && (bool)retObj == false)
								{
									// This section is not included, remove it
									evalOnlyIfCond = false;
								}
							}
						}
					}

					// evalOnlyIfCond can only be false if there was a PrintOnlyIf on the section
					if (evalOnlyIfCond == false)
					{
						// A failing non-iterative section outside any iteration loses its children
						// in the source template, so nothing prints for it. An iterative one
						// returns false, and BrowseDataPath skips its children for the current
						// answer.
						if (!iterative)
						{
							// remove the children
							if (this._secObjects.Count == 0)
							{
								Element nextNode;
								for (Element child = node.FirstChild; child != null; child = nextNode)
								{
									nextNode = child.NextSib;
									this._fromDocExt.DeleteNode(ReportDocExt.GetNodePath(child));
								}
							}
						}
						else
						{
							return false;
						}
					}
				}
			}

			// Sections without a data path are attached here, because BrowseDataPath only attaches
			// the nodes it resolves.
			if (sectionEvalCheck && this._curSecDataPath.Length == 0)
			{
				this._curSecNode.AppendChild(toNode);
				this._curNode = toNode;

				if (!evalOnlyIfCond)
				{
					return false;
				}
			}

			this.UpdateProgress(node);
			return true;
		}

		/// <summary>
		/// Builds a payment-tracker section in code and splices it into the output. The known data
		/// path strings are matched exactly, and any other path adds nothing.
		/// </summary>
		private void CustomSectionHandling(Section sec, Element node)
		{
			Section addSec = null;

			switch (sec.DataPath)
			{
				case "(112,1435)(1633)":
					addSec = PTReport.PrintPTReportPaymentDetails(this.PayTrackInfo, sec);
					break;

				case "(112,1435)(1634)":
					addSec = PTReport.PrintPTReportWorksheet(this.PayTrackInfo, sec);
					break;

				case "(112,1435)(1635)":
					addSec = PTReport.PrintPTHistDeferredPayments(this.PayTrackInfo, sec);
					break;

				case "(112,1435)(1636)":
					addSec = PTReport.PrintPTHistSuppPayments(this.PayTrackInfo, sec);
					break;

				case "(112,1435)(1637)":
					addSec = PTReport.PrintPTReportWorksheetEstRemain(this.PayTrackInfo, sec);
					break;

				case "(112,1435)(195)":
					addSec = PTReport.PrintPTSummary(this.PayTrackInfo, sec);
					break;

				case "(112,1435)(1695)":
					addSec = PTReport.PrintPTSuppDetails(this.PayTrackInfo, sec);
					break;

				case "(112,1435)(1696)":
					addSec = PTReport.PrintPTSuppDetailsStandAlone(this.PayTrackInfo, sec, this.ExcludeRecDeprec);
					break;

				case "(112,1435)(2068)":
					addSec = PTReport.PrintPTSuppDetailsStandAloneByCov(this.PayTrackInfo, sec, this.ExcludeRecDeprec);
					break;

				case "(112,1435)(1560)":
					// Needs a ProjAB. Grouping by category is used when the estimate's
					// PrintCategories.CategorySelect is on.
					ProjAB.ProjAB projAB = this.AB as ProjAB.ProjAB;
					if (projAB != null)
					{
						var setting = this.PayTrackInfo.EstData.Setting.PrintOpts;
						if (this._estData.Setting.PrintCategories.CategorySelect)
						{
							addSec = PTReport.PrintPTItemsByGroupingByCat(this.PayTrackInfo, sec,
																		  projAB.CurrentGroupdID,
																		  setting.PTIncludeLINotes,
																		  setting.PTIncludeSystemNotes,
																		  setting.PTIncludeInternalNotes,
																		  setting.PTIncludeLineNumbers,
																		  this.ExcludeRecDeprec,
																		  projAB.TokenSerializer.FilteredCoverageIDList);
						}
						else
						{
							addSec = PTReport.PrintPTItemsByGrouping(this.PayTrackInfo, sec,
																	 projAB.CurrentGroupdID,
																	 setting.PTIncludeLINotes,
																	 setting.PTIncludeSystemNotes,
																	 setting.PTIncludeInternalNotes,
																	 setting.PTIncludeLineNumbers,
																	 this.ExcludeRecDeprec,
																	 projAB.TokenSerializer.FilteredCoverageIDList,
																	 this._estData.Setting.CoverageTypes.CoverageSelect);
						}
					}
					break;

				case "(112,1435)(920)":
					addSec = PTReport.PrintPTGroupingTotals(this.PayTrackInfo,
															sec,
															this._estData.Setting.CoverageTypes.CoverageSelect);
					break;

				case "(112,1435)(597)":
					{
						int currentCoverage = this._estData.Adm.CoverageLossInfo.Coverages.CurrentCoverage;
						// Runs only when a current coverage is set (an index above -1). With a
						// ProjAB, its additional charges are appended to the same section.
						if (currentCoverage > -1)
						{
							addSec = PTReport.PrintPTItemsByCoverage(this.PayTrackInfo, sec, currentCoverage, true,
								!this.ExcludeLineItemSystemNotes, !this.ExcludeInternalNotes, !this.ExcludeLineNumbers,
								this.ExcludeRecDeprec,
								this._estData.Setting.CoverageTypes.CoverageSelect,
								this._estData);

							projAB = this.AB as ProjAB.ProjAB;
							if (projAB != null)
							{
								AdditionalChargesByCovSection.AppendAdditionalChargesSection(this._estData, projAB.ProjAmounts, currentCoverage, addSec);
							}
						}
					}
					break;

				default:
					return;
			}

			Element saveCurNode = this._curNode;
			string secNodeName;
			this._curNode.GetStringAttribute(ATTR_NAME, out secNodeName);
			string parSecNodeName;
			this._curNode.Parent.GetStringAttribute(ATTR_NAME, out parSecNodeName);
			string saNodeName;
			node.Parent.GetStringAttribute(ATTR_NAME, out saNodeName);
			// The built section goes under _curNode when _curNode's name matches the name of the
			// template node's parent, and under _curNode's parent otherwise. _curNode is restored
			// either way.
			if (secNodeName == saNodeName)
			{
				// do both
				this.AddSectionNodes(addSec);
			}
			else
			{
				this._curNode = this._curNode.Parent;
				this.AddSectionNodes(addSec);
			}

			this._curNode = saveCurNode;
		}

		/// <summary>
		/// Converts a Section tree into output elements under _curNode. A null section adds
		/// nothing.
		/// </summary>
		private void AddSectionNodes(Section sec)
		{
			if (sec == null)
			{
				return;
			}

			Element secElement = this._toDocExt.FillNodeFromSection(sec);
			this._curNode.AppendChild(secElement);

			TokenBaseList children = sec.Children;
			int count = children.Count;
			if (count != 0)
			{
				// _curNode moves into the new element while its children are added, and is reset
				// after each nested section because the recursive call leaves it inside that
				// section.
				this._curNode = secElement;
			}
			for (int i = 0; i < count; ++i)
			{
				if (children[i] is Section)
				{
					this.AddSectionNodes((Section)children[i]);
					this._curNode = secElement;
				}
				else if (children[i] is Token)
				{
					Element tokElement = this._toDocExt.Doc.CreateElement(ELE_TOKEN);
					this._toDocExt.FillNodeFromToken(tokElement, children[i]);
					this._curNode.AppendChild(tokElement);
				}
			}

			// The section header is added last, after the regular children.
			if (sec.SectionHeader != null)
			{
				this.AddSectionNodes(sec.SectionHeader);
				this._curNode = secElement;
			}
		}

		/// <summary>
		/// Sets doIt from a condition over the collected tokens. It is false when there are no
		/// tokens or no condition, or when the expression yields false. It is true otherwise,
		/// including when evaluation throws, in which case the message is added to _errMsg.
		/// </summary>
		private void CheckOnlyIfChildren(List<EvalToken> tokList, string onlyIf, string tokenName, ref bool doIt)
		{
			if (tokList.Count != 0 && onlyIf.Length != 0)
			{
				string evalStr = Report.GetDisplayString(onlyIf, this._printCulture);
				TokenHandler handler = new TokenHandler(tokList, EvaluatorFlags.NoFlags);
				object retObj = null;
				try
				{
					retObj = Evaluator.Calculate(evalStr, handler);
				}
				catch (EvaluatorErrorException ex)
				{
					this._errMsg += string.Format(Ixrerio.Data.Res.RS.REP_DATAPARSE_TOK_EVAL_ERR(tokenName, ex.ErrorString));
				}

				if (retObj != null && (bool)retObj == false)
				{
					// This section is not included, remove it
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
		/// Resolves a token's child tokens and evaluates its PrintOnlyIf, BoldOnlyIf and
		/// UnderlineOnlyIf conditions into the three ref flags. A token without children leaves the
		/// flags as the caller set them.
		/// </summary>
		private bool CheckTokenOnlyIf(Element node, int level, bool skipPrintOnly, ref bool printIt, ref bool underlineIt, ref bool boldIt)
		{
			string tmpOnlyIf;
			string tmpBoldOnlyIf;
			string tmpUnderlineOnlyIf;

			bool hasPrintOnlyIf = node.GetStringAttribute(ATTR_PRINT_ONLY_IF, out tmpOnlyIf);
			if (hasPrintOnlyIf)
			{
				MultiLangString printOnlyIf = new MultiLangString(tmpOnlyIf);
				tmpOnlyIf = Report.GetDisplayString(printOnlyIf, this._cultureName);
				hasPrintOnlyIf = tmpOnlyIf.Length > 0;
			}

			bool tmpBoldIt = node.GetStringAttribute(ATTR_BOLD_ONLY_IF, out tmpBoldOnlyIf);
			bool tmpUnderlineIt = node.GetStringAttribute(ATTR_UNDERLINE_ONLY_IF, out tmpUnderlineOnlyIf);

			if (node.FirstChild != null)
			{
				// When there is nothing to evaluate, printIt and the style flags stay as the
				// caller set them.
				if ((skipPrintOnly || hasPrintOnlyIf == false) && tmpUnderlineIt == false && tmpBoldIt == false)
				{
					return false;
				}

				// Check if the child node tokens meet the onlyif criteria
				List<EvalToken> tokList = new List<EvalToken>();
				Element child;
				for (child = node.FirstChild; child != null; child = child.NextSib)
				{
					string tokenName;
					if (child.GetStringAttribute(ATTR_NAME, out tokenName) == false)
					{
						// A child without a Name clears all three flags and stops the scan.
						printIt = underlineIt = boldIt = false;
						break;
					}

					//When Token Name = Tok..
					if (tokenName.StartsWith("Tok"))
					{
						string dataPath;
						if (child.GetStringAttribute(ATTR_DATA_PATH, out dataPath) == false)
						{
							printIt = underlineIt = boldIt = false;
							break;
						}

						//Set if Data Path for this token is Iterative
						bool isIterative = child.GetBoolAttribute(ATTR_ITERATIVE);
						// Only children named Tok... are resolved, each into its own V, and
						// offered to the expressions.
						this.BrowseDataPath(dataPath, isIterative, child, level, child, null);

						string curVal = child.GetStringAttribute(ATTR_CURRENT_VALUE);
						string typeStr = child.GetStringAttribute(ATTR_TYPE);
						EvalToken et = new EvalToken(tokenName, ReportDocExt.TokenStringToType(typeStr), curVal);
						tokList.Add(et);
					}
				}

				string parentName = node.GetStringAttribute(ATTR_NAME);
				if (skipPrintOnly == false && hasPrintOnlyIf)
				{
					this.CheckOnlyIfChildren(tokList, tmpOnlyIf, parentName, ref printIt);
				}
				if (tmpUnderlineIt)
				{
					this.CheckOnlyIfChildren(tokList, tmpUnderlineOnlyIf, parentName, ref underlineIt);
				}
				if (tmpBoldIt)
				{
					this.CheckOnlyIfChildren(tokList, tmpBoldOnlyIf, parentName, ref boldIt);
				}

				// The return value tells EvaluateToken whether a bold or underline condition was
				// present, not whether it held.
				return tmpUnderlineIt || tmpBoldIt;
			}

			return false;
		}

		/// <summary>
		/// Rewrites the output font with bold and underline added or removed, and flags the added
		/// ones as PB/PU.
		/// </summary>
		private static void UpdateUnderlineBoldAttr([NotNull] Element toNode, [CanBeNull] string fontStr, bool underlineIt, bool boldIt)
		{
			if (!underlineIt && !boldIt)
			{
				return;
			}

			Font font = ReportDocExt.GetFont(fontStr);
			// A font string that cannot be read falls back to a default TextToken font.
			if (font == null)
			{
				// Use the default token Font if that's what was given
				TextToken tok = new TextToken();
				font = tok.Font;
			}

			FontStyle fs = font.Style;
			// A bit is set when its flag is true and cleared when it is false. So a font that is
			// already bold loses bold when only the underline condition held.
			if (underlineIt)
			{
				fs |= FontStyle.Underline;
				toNode.WriteAttribute(ATTR_PRINT_UNDERLINE, true);
			}
			else
			{
				fs &= ~FontStyle.Underline;
			}

			if (boldIt)
			{
				fs |= FontStyle.Bold;
				toNode.WriteAttribute(ATTR_PRINT_BOLD, true);
			}
			else
			{
				fs &= ~FontStyle.Bold;
			}

			Font newFont = FontCache.GetFont(font.FontFamily.Name, font.Size, fs, font.Unit, font.GdiCharSet, font.GdiVerticalFont);

			string style = ReportDocExt.GetFontStyle(newFont);
			toNode.WriteAttribute(ATTR_FONT, style);
		}

		/// <summary>
		/// Evaluates one token into toNode. It applies conditions and styles, localises symbols,
		/// then either writes a static value or resolves the data path through BrowseDataPath.
		/// Finally it keys the token and appends it under the current section.
		/// </summary>
		private void EvaluateToken(Element node, int level, Element toNode)
		{
			bool printIt = true;
			bool underlineIt = false;
			bool boldIt = false;
			bool printItIfZero = false;
			this._isCurSec = false;

			// Get parameters form the toke node
			string typeStr = node.GetStringAttribute(ATTR_TYPE);
			// PrintIfZero defaults to true for NUMERIC tokens. When it is true, CheckTokenOnlyIf
			// skips the PrintOnlyIf test.
			if (typeStr == "NUMERIC")
			{
				if (!node.GetBoolAttribute(ATTR_PRINT_IF_ZERO, out printItIfZero))
				{
					printItIfZero = true;
				}
			}

			bool evalOnlyIfCond = this.CheckTokenOnlyIf(node, level, printItIfZero, ref printIt, ref underlineIt, ref boldIt);

			string fontStr = node.GetStringAttribute(ATTR_FONT);

			// Font is fp by default
			if (fontStr.Length > 0)
			{
				// Bold and underline already present in the token's own font are flagged as PB/PU
				// on the output node.
				FontStyle fs = ReportDocExt.GetFontStyle(fontStr);
				if (((int)fs & (int)FontStyle.Bold) > 0)
				{
					toNode.WriteAttribute(ATTR_PRINT_BOLD, true);
				}

				if (((int)fs & (int)FontStyle.Underline) > 0)
				{
					toNode.WriteAttribute(ATTR_PRINT_UNDERLINE, true);
				}
			}

			if (evalOnlyIfCond)
			{
				//Set the Underline or Bold attributes
				ParseTemplate.UpdateUnderlineBoldAttr(toNode, fontStr, underlineIt, boldIt);
			}

			#region PreSymbol/PostSymbol
			// Localize PreSymbol/PostSymbol
			string symbol;
			// Symbols are localised on the source node as well, so later iterations and the lookup
			// copy see the localised text.
			if (node.GetStringAttribute(ATTR_PRE_SYMBOL, out symbol))
			{
				toNode.WriteAttribute(ATTR_PRE_SYMBOL, Report.GetDisplayString(symbol, this._cultureName));
				node.WriteAttribute(ATTR_PRE_SYMBOL, Report.GetDisplayString(symbol, this._cultureName));
			}

			if (node.GetStringAttribute(ATTR_POST_SYMBOL, out symbol))
			{
				toNode.WriteAttribute(ATTR_POST_SYMBOL, Report.GetDisplayString(symbol, this._cultureName));
				node.WriteAttribute(ATTR_POST_SYMBOL, Report.GetDisplayString(symbol, this._cultureName));
			}
			#endregion

			string dataPath = node.GetStringAttribute(ATTR_DATA_PATH).Trim();

			MultiLangString printOnlyifInLang = new MultiLangString(node.GetStringAttribute(ATTR_PRINT_ONLY_IF));
			string showOnlyIf = Report.GetDisplayString(printOnlyifInLang, this._cultureName);
			toNode.WriteAttribute(ATTR_PRINT_ONLY_IF, showOnlyIf);
			bool hasPrintOnlyIf = showOnlyIf.Length > 0;

			// Static tokens: either no data path, or only the page-number marker.
			if (dataPath.Length == 0 || dataPath == ANSWER_PAGE_NUM)
			{
				// A suppressed token is blanked. Labels and graphics are also marked DontPrint,
				// and its key is still carried over.
				if (!printIt)
				{
					if (typeStr == "LABEL")
					{
						// Need to do something here to finish off any LABEL Tokens which are associated with a Section
						toNode.WriteAttribute(ATTR_TEXT, "");
						toNode.WriteAttribute(ReportDoc.ATTR_DONT_PRINT, true);
					}
					else if (typeStr == "GRAPHIC")
					{
						toNode.WriteAttribute(ATTR_IMAGE, "");
						toNode.WriteAttribute(ReportDoc.ATTR_DONT_PRINT, true);
					}

					node.RemoveAttribute(ATTR_CURRENT_VALUE);
					toNode.WriteAttribute(ATTR_CURRENT_VALUE, "");

					string keyVal;
					//Set the value for the toNode key
					if (node.GetStringAttribute(ATTR_KEY, out keyVal))
					{
						toNode.WriteAttribute(ATTR_KEY, keyVal);
					}
				}
				else
				{
					bool treatAsData = node.GetBoolAttribute(ATTR_TREAT_AS_DATA);
					// CHECK tokens, and LINE tokens used as data or under a condition, store the
					// printIt result itself as their value.
					if (typeStr == "CHECK" || (typeStr == "LINE" && (treatAsData || hasPrintOnlyIf)))
					{
						toNode.WriteAttribute(ATTR_CURRENT_VALUE, printIt);
					}
					else
					{
						if (typeStr == "NUMERIC")
						{
							// Get percentage values as defined by the editor
							int percentageOpt = node.GetIntAttribute(ATTR_PERCENTAGE_OPT);
							string num1 = node.GetStringAttribute(ATTR_NUM_TOKEN1);
							string num2 = node.GetStringAttribute(ATTR_NUM_TOKEN2);
							string num1dataPath = node.GetStringAttribute(ATTR_NUM_TOKEN1_DATAPATH);
							string num2dataPath = node.GetStringAttribute(ATTR_NUM_TOKEN2_DATAPATH);
							CalculatePctOf(num1, num2, num1dataPath, num2dataPath, percentageOpt, toNode); // Calculate the current value
						}
						else if (typeStr == "LABEL")
						{
							string text = Report.GetDisplayString(node.GetStringAttribute(ATTR_TEXT), this._printCulture);
							toNode.WriteAttribute(ATTR_VALUE_KEY, text);
							toNode.WriteAttribute(ATTR_TEXT, text);
							node.WriteAttribute(ATTR_TEXT, text);
						}
						else
						{
							string desc = Report.GetDisplayString(node.GetStringAttribute(ATTR_DESC), this._printCulture);
							toNode.WriteAttribute(ATTR_CURRENT_VALUE, desc);
							toNode.WriteAttribute(ATTR_DESC, desc);
						}
					}
				}

				//Set the value for the toNode key and lookup
				string strKey;
				// A keyed static token adds its source node to the lookup table, and its K is
				// written to the output.
				if (node.GetStringAttribute(ATTR_KEY, out strKey))
				{
					strKey = this.AddItemToIterLookupTable(node, "T");
					if (strKey.Length != 0)
					{
						toNode.WriteAttribute(ATTR_KEY, strKey);
					}
				}

				// Word of caution, use empty token as the regular token does not seem to be populated 
				string evalTok;
				// Tokens marked evalTok exist only for conditions and percentages, so they are
				// never attached to the output.
				if (toNode.GetStringAttribute(ATTR_EVAL_TOK, out evalTok) == false)
				{
					this._curSecNode.AppendChild(toNode);
					this._curNode = toNode;
				}
			}
			else
			{
				// Tokens with a data path are resolved only when printable and when no FillPage
				// section is active. Otherwise they are written with an empty value.
				if (printIt && (!this.hasFillPageSec))
				{
					dataPath = dataPath.Trim();

					if (typeStr == "CHECK")
					{
						toNode.WriteAttribute(ATTR_CURRENT_VALUE, true);
					}

					bool isIterative = node.GetBoolAttribute(ATTR_ITERATIVE);
					this.BrowseDataPath(dataPath, isIterative, node, level, toNode, null);

					// Marks PrintIfZero on the output when the token has a PrintOnlyIf and its
					// PrintIfZero was false.
					if ((hasPrintOnlyIf) && (printItIfZero == false))
					{
						toNode.WriteAttribute(ATTR_PRINT_IF_ZERO, true);
					}
				}
				else
				{
					toNode.WriteAttribute(ATTR_CURRENT_VALUE, string.Empty);

					string keyVal;
					//Set the value for the toNode key
					if (node.GetStringAttribute(ATTR_KEY, out keyVal))
					{
						keyVal = this.AddItemToIterLookupTable(node, "T");
						if (keyVal.Length != 0)
						{
							toNode.WriteAttribute(ATTR_KEY, keyVal);
						}
					}

					string evalTok;
					if (node.GetStringAttribute(ATTR_EVAL_TOK, out evalTok) == false)
					{
						this._curSecNode.AppendChild(toNode);
						this._curNode = toNode;
					}
				}
			}
		}

		/// <summary>
		/// Percentage helper, used only when both NumT1 and NumT2 are set. A temporary evalTok
		/// node, never attached, resolves NumT1DataPath and then, for option 0, NumT2DataPath; the
		/// result goes into toNode's V.
		/// </summary>
		private void CalculatePctOf(string name1, string name2, string name1DataPath, string name2DataPath, int selectedOpt, Element toNode)
		{
			if (name1.Length > 0 && name2.Length > 0)
			{
				Element newToNode = this._toDocExt.Doc.CreateElement(ELE_TOKEN);
				double token1Val = 0.0;
				Token t = new NumericToken();

				t.DataPath = name1DataPath;
				// A path counts as iterative when it has a '?' after its first character.
				t.IsIterative = t.DataPath.IndexOf('?', 0, t.DataPath.Length) > 0;
				this._toDocExt.FillNodeFromToken(newToNode, t);
				newToNode.WriteAttribute(ATTR_EVAL_TOK, true);

				if (t.DataPath.Length > 0)
				{
					this.BrowseDataPath(t.DataPath, t.IsIterative, newToNode, 0, newToNode, null);
					token1Val = newToNode.GetDoubleAttribute(ATTR_CURRENT_VALUE);
				}

				double resultVal;
				if (selectedOpt == 0)
				{
					double token2Val = 0.0;
					t.DataPath = name2DataPath;

					int count = 0;
					for (int i = 0; i < t.DataPath.Length; i++)
					{
						if (t.DataPath[i] == '?')
						{
							count++;
						}
					}
					t.IsIterative = count > 0;

					this._toDocExt.FillNodeFromToken(newToNode, t);
					newToNode.WriteAttribute(ATTR_EVAL_TOK, true);

					if (t.DataPath.Length > 0)
					{
						int level = 0;
						// When the path has fewer '?' than there are open iterations, resolution
						// starts at the full depth. Otherwise level 0 lets BrowseDataPath count
						// the '?' itself.
						if (t.IsIterative && count < this._secObjects.Count)
						{
							level = this._secObjects.Count;
						}

						this.BrowseDataPath(t.DataPath, t.IsIterative, newToNode, level, newToNode, null);
						token2Val = newToNode.GetDoubleAttribute(ATTR_CURRENT_VALUE);
					}

					// Example: token1 25 and token2 200 give 12.5. A token2 of zero gives 0
					// instead of a division.
					resultVal = token2Val != 0 ? (token1Val / token2Val) * 100 : 0;
				}
				else
				{
					double token2Val = ParseTemplate.GetDoubleFromString(name2);
					// Any other option treats NumT2 as a literal percentage. Example: token1 200
					// and NumT2 "15" give 30.
					resultVal = token1Val * token2Val * 0.01;
				}

				// Rounding uses the temporary node's Decimal attribute, or 2 places when it has
				// none.
				toNode.WriteAttribute(ATTR_CURRENT_VALUE, GetNumericFormat(newToNode, resultVal));
			}
		}

		/// <summary>
		/// Tokens are always treated as handled. For sections, the result of EvaluateSection
		/// decides whether processing goes on.
		/// </summary>
		private bool EvaluateNode(Element node, int level, Element toNode, ABEnum abEnum)
		{
			// Deal with Tokens and Sections separately
			XMLTag tag = node.Tag;
			if (tag == ELE_TOKEN)
			{
				this.EvaluateToken(node, level, toNode);
				return true;
			}
			if (tag == ELE_SECTION)
			{
				return this.EvaluateSection(node, level, toNode, false, abEnum);
			}

			return true;
		}

		/// <param name="node"> Source node </param>
		/// <param name="level"> The child iterative </param>
		/// <param name="toNode"> The destination node </param>
		/// <returns> True is continue processing else false to exit parsing node </returns>
		private bool ProcessChildNode(Element node, int level, Element toNode)
		{
			// Special handling for the main progress attribute, this scanner updates the progress meter
			// in cases where the Grouping is not known on a PLDataPath, IE for ByCov or ByFloors or PT reports.
			PrintProgressHandler progressStepHandler = this.ProgressStep;
			// MainProgress lets a section report a progress step for each value it iterates over,
			// even when the grouping total is not known beforehand.
			if (progressStepHandler != null)
			{
				// Next check to see if this section has a progress handler
				string groupDataPath = node.GetStringAttribute(ATTR_MAIN_PROGRESS);
				if (groupDataPath.Length != 0)
				{
					// Yes, it does, now we just need to see if the current node has a valid data path
					string name = toNode.GetStringAttribute(ATTR_CURRENT_VALUE);
					// The output node's V is the current iteration's value, so a step is reported
					// once per answer.
					if (name.Length != 0)
					{
						var culture = Cultures.Current;

						PrintProgressInit progressInit = this.ProgressInit;
						// If we don't know how many there are, lets get that number
						if (this._mainProgressTotalCount == 0 && progressInit != null)
						{
							this._getMainProgressCount = true;
							this.BrowseDataPath(groupDataPath, false, node, level, toNode, null);
							this._getMainProgressCount = false;

							Cultures.Current = this._currentUICulture;
							try
							{
								progressInit(string.Empty, new PrintProgress(string.Empty, this._mainProgressTotalCount, false));
							}
							finally
							{
								Cultures.Current = culture;
							}
						}

						Cultures.Current = this._currentUICulture;
						try
						{
							progressStepHandler(Ixrerio.Data.Res.RS.REPORT_DATAPARSE_PROG_PREFIX(name));
						}
						finally
						{
							Cultures.Current = culture;
						}
					}
				}
			}

			// Process the child nodes
			Element child = node.FirstChild;

			if (child != null)
			{
				// The children are appended under the node that was just made current.
				this._curSecNode = this._curNode;
				do
				{
					string evalTok;
					// evalTok children are skipped here; they are only evaluated on demand for
					// conditions and percentages.
					if (!child.GetStringAttribute(ATTR_EVAL_TOK, out evalTok))
					{
						// Each child starts with a fresh ABEnum.
						var iterativeSecAbEnum = new ABEnum();
						if (this.ProcessNode(child, level, iterativeSecAbEnum))
						{
							this._curSecNode = node;
						}
					}

					child = child.NextSib;
				} while (child != null);

				// Restores the cursor, so the next sibling of this node is appended beside it
				// rather than inside it.
				this._curNode = toNode;
				this._curSecNode = this._curNode.Parent;
			}
			return false;
		}

		/// <summary>
		/// Creates the output counterpart of one template node and dispatches it. The template root
		/// maps onto the output head and resets the cursor; sections and tokens are evaluated;
		/// anything else only has its children walked.
		/// </summary>
		private bool ProcessNode(Element node, int level, ABEnum abEnum)
		{
			if (node == null)
			{
				return false;
			}

			Element toNode = null;
			XMLTag tag = node.Tag;
			bool hasKeyAttrib;
			if (tag == ELE_TOKEN)
			{
				toNode = this._toDocExt.Doc.CreateElement(ELE_TOKEN);
				hasKeyAttrib = true;
			}
			else if (tag == ELE_SECTION)
			{
				toNode = this._toDocExt.Doc.CreateElement(ELE_SECTION);
				hasKeyAttrib = true;
			}
			else if (tag == ELE_TEMPLATE)
			{
				toNode = this._toDocExt.Doc.HeadElement;
				this._curSecNode = this._curNode = toNode;
				hasKeyAttrib = false;
			}
			else
			{
				hasKeyAttrib = false;
			}

			string key;
			// Keyed nodes are written without their template attributes. Their full attributes
			// reach the output once through the LOOKUP section, while the body node carries K and
			// V.
			if (!node.GetStringAttribute(ATTR_KEY, out key))
			{
				if (hasKeyAttrib)
				{
					// Sections and tokens get a full clone of the attributes. The root's
					// attributes are added onto the existing output head.
					ReportDoc.CloneNodeAttribs(toNode, node);
				}
				else
				{
					ReportDoc.AddNodeAttribs(toNode, node);
				}
			}

			// Deal with the work of this function
			if (tag == ELE_SECTION || tag == ELE_TOKEN)
			{
				if (!this.EvaluateNode(node, level, toNode, abEnum))
				{
					return false;
				}
			}
			else
			{
				if (this.ProcessChildNode(node, level, toNode))
				{
					return true;
				}
			}

			return false;
		}

		private bool BrowseDataPath(string dataPath, bool isIterative, Element node, int level, Element toNode, ABEnum iterativeSecAbEnum)
		{
			// With no data path, a section still runs its condition check and then its children,
			// and TableContent gives it a TOC entry without a value. A token gets nothing written.
			if (dataPath.Length <= 0)
			{
				// Handle the case, however weird, where we have no datapath
				if (this._isCurSec)
				{
					if (this.EvaluateSection(node, level, toNode, true, iterativeSecAbEnum))
					{
						bool ret = this.ProcessChildNode(node, level, toNode);
						string tableContent;
						if (node.GetStringAttribute(ATTR_TABLE_CONTENT, out tableContent))
						{
							this.SetTableContent(toNode, string.Empty);
						}
						return ret;
					}
				}
				return true;
			}

			// A path is a run of groups such as (1,2)(3). Groups carrying an env value extend a
			// pair chain, abEnv for plain lookups and abParam for iterations. The final
			// single-value group names the question. Example: (1,2) adds the pair 1 and 2 at the
			// head, then (3) asks question 3 given that chain.
			string env = string.Empty;
			string param = string.Empty;
			bool firstPair = true;
			ABPairSet abEnv = new ABPairSet();
			ABPairSet abParam = new ABPairSet();
			bool loopTheLoop = false;

			int curPos = 0;
			do
			{
				// Counts the '?' in the path to set the starting depth. Example: (1,?)(2,?)(3)
				// gives level 2.
				if (curPos == 0 && level == 0)
				{
					// We need to get the correct level by counting the number of ? in the datapath
					int pos = -1;
					while (true)
					{
						pos = dataPath.IndexOf('?', pos + 1);
						if (pos == -1)
						{
							break;
						}
						++level;
					}
				}

				// Parses one group and moves curPos past it. False means a '?' had no open
				// iteration to take its value from.
				if (!this.ProcessCurPosition(dataPath, ref curPos, ref loopTheLoop, ref env, ref param, isIterative, ref level, node))
				{
					return false;
				}

				// Break the recursion, if iterative is set don't pass it down again
				bool tableContent = false;
				if (isIterative && this._isCurSec)
				{
					// On the first group, the section's Top for the current orientation is read
					// and the largest seen is kept in _secTop.
					if (firstPair)
					{
						float secTop = 0.0f;
						string topStr;
						if (node.GetStringAttribute(ATTR_TOP, out topStr))
						{
							int divider = topStr.IndexOf('|');
							if (divider != -1)
							{
								if (OrientationData.orientationType == PaperOrientation.Portrait)
								{
									SysConvert.StringToFloat(topStr.Substring(0, divider), out secTop);
								}
								else
								{
									SysConvert.StringToFloat(topStr.Substring(divider + 1), out secTop);
								}
							}
							else
							{
								SysConvert.StringToFloat(topStr, out secTop);
							}
						}

						if (secTop > this._secTop)
						{
							this._secTop = secTop;
						}
					}

					if (env.Length == 0)
					{
						string tableContentValue;
						if (node.GetStringAttribute(ATTR_TABLE_CONTENT, out tableContentValue))
						{
							tableContent = true;
						}

						// Each loop pass handles one answer. The first answer fills toNode; later
						// ones append a new sibling section carrying only K and V. The answer is
						// pushed onto _secObjects while the section and its children are
						// evaluated.
						if (param.Length != 0)
						{
							ABQuestion q = ParseTemplate.GetQuestion(param);

							this._counterStackPos++;
							this._counterStack.Add(0);

							int counter = 0;
							string key = string.Empty;
							bool hasAnswers = false;
							object retObj = null;
							// On each pass GetNextValue returns the next answer. Any status other
							// than OK means this answer is the last one.
							while (true)
							{
								ABStatus code = this.AB.GetNextValue(abParam.Head, q, iterativeSecAbEnum, out retObj);
								if (code != ABStatus.OK)
								{
									// When no value arrives with the final status, this output
									// section is marked as the last iteration (LIS).
									if (retObj == null)
									{
										toNode.WriteAttribute(ATTR_LAST_ITERATIVE_SEC, "1");
									}

									bool fillPage = false;
									// A FillPage section toggles hasFillPageSec each time it runs
									// out of answers.
									if (node.GetBoolAttribute(ATTR_FILLPAGE, out fillPage))
									{
										// Section will only show 1 time
										if (fillPage && !this.hasFillPageSec)
										{
											this.hasFillPageSec = true;
										}
										else
										{
											this.hasFillPageSec = false;
										}
									}
									hasAnswers = true;
								}

								// Only OK answers are pushed. The stored K and data path let
								// GetSecResultByDataPath find them again.
								if (!hasAnswers)
								{
									string stepVar = node.GetStringAttribute(ATTR_KEY);
									this._secObjects.Add(new SecResult(retObj.ToString(), stepVar, dataPath));
								}

								// Later answers: a new section element is appended as a sibling
								// and becomes toNode. When the answers are over, that element is
								// left as a trailing section, and the method returns without
								// evaluating its children.
								if (counter != 0)
								{
									// Create and all it to the next iteration
									Element newNode = this._toDocExt.Doc.CreateElement(ELE_SECTION);

									// Add an unique iterative key and value
									newNode.WriteAttribute(ATTR_KEY, key);
									if (retObj != null)
									{
										newNode.WriteAttribute(ATTR_CURRENT_VALUE, retObj.ToString());
									}
									else
									{
										newNode.WriteAttribute(ATTR_CURRENT_VALUE, counter.ToString());
									}

									//Add TOC Attribute for Table content section
									if (tableContent && retObj != null)
									{
										this.SetTableContent(newNode, retObj.ToString());
									}

									this._curSecNode.AppendChild(newNode);
									this._curNode = toNode = newNode;

									if (hasAnswers)
									{
										this._counterStack.RemoveAt(this._counterStackPos);
										this._counterStackPos--;
										return true;
									}
								}
								else
								{
									// First answer: toNode receives its key, its value, or "0"
									// when none arrived, and a TOC entry. It is attached when it
									// has no parent yet.
									key = this.AddItemToIterLookupTable(node, "S");
									if (key.Length != 0)
									{
										toNode.WriteAttribute(ATTR_KEY, key);
									}

									if (retObj != null)
									{
										toNode.WriteAttribute(ATTR_CURRENT_VALUE, retObj.ToString());
									}
									else
									{
										toNode.WriteAttribute(ATTR_CURRENT_VALUE, "0");
									}

									//Add TOC Attribute for Table content section
									if (tableContent && retObj != null)
									{
										this.SetTableContent(toNode, retObj.ToString());
									}

									if (toNode.Parent == null)
									{
										this._curSecNode.AppendChild(toNode);
									}

									this._curNode = toNode;

									// No answers at all leaves the section with its V and skips
									// its children, unless a FillPage section is active, which
									// lets it be processed once.
									if (hasAnswers && !this.hasFillPageSec)
									{
										// There where no answers, don't bother to process the section, its empty!
										this._counterStack.RemoveAt(this._counterStackPos);
										this._counterStackPos--;
										return true;
									}
								}

								// goto the next counter
								int c = this._counterStack[this._counterStackPos];
								// The counter is raised before the children run, so @ yields 1 for
								// the first answer.
								this._counterStack[this._counterStackPos] = (++c);
								counter++;

								if (this.EvaluateSection(node, level, toNode, true, iterativeSecAbEnum))
								{
									this.ProcessChildNode(node, level, toNode);
								}

								string answer = string.Empty;
								if (loopTheLoop)
								{
									answer = this._secObjects[this._secObjects.Count - 1].Result;
								}

								// The answer is popped after the children have used it, except
								// while a FillPage section is active.
								if (!this.hasFillPageSec)
								{
									// Remove the previous result
									this._secObjects.RemoveAt(this._secObjects.Count - 1);
								}

								// Braces repeat the section with the last answer fed back into its
								// own path. Example: path {5,6} with answer 9 becomes
								// (5,6,9){5,6}, and that path is walked recursively into a new
								// sibling section.
								if (loopTheLoop)
								{
									// Yes, this is a loop the loop criteria
									bool oldCurSec = this._isCurSec;

									string tmpDataPath = dataPath;
									int left = tmpDataPath.IndexOf('{');
									int right = tmpDataPath.IndexOf('}');
									string strEnv = tmpDataPath.Substring(left + 1, right - left - 1);
									answer = "(" + strEnv + "," + answer + ")";

									tmpDataPath = tmpDataPath.Insert(left, answer);
									this._isCurSec = true;

									Element newNode = this._toDocExt.Doc.CreateElement(ELE_SECTION);
									string nodeKey;
									if (!node.GetStringAttribute(ATTR_KEY, out nodeKey))
									{
										ReportDoc.AddNodeAttribs(newNode, node);
									}
									else
									{
										newNode.WriteAttribute(ATTR_KEY, nodeKey);
									}

									this._curSecDataPath = dataPath;
									this._curNode.Parent.AppendChild(newNode);
									this._curNode = newNode;

									// Call the function again, all the variables are reset in the nest call
									var saveABEnum = iterativeSecAbEnum;
									bool ret = this.BrowseDataPath(tmpDataPath, isIterative, node, level, newNode, new ABEnum());
									iterativeSecAbEnum = saveABEnum;

									// Take the last node if it is empty, it is an empty fail
									if (this._curNode.FirstChild == null)
									{
										Element secNode = this._curNode;
										this._curNode = this._curNode.PrevSib;
										this._curNode.Parent.RemoveChild(secNode);
									}

									this._isCurSec = oldCurSec;
									// Stops repeating once a nested walk returns false.
									if (!ret)
									{
										break;
									}
								}
							}

							// Normal end of an iteration: the counter is popped, and false tells
							// the caller the children were already handled.
							this._counterStack.RemoveAt(this._counterStackPos);
							this._counterStackPos--;
							return false;
						}
					}
					else
					{
						// Add to the acceptable path section
						ABPair pair = ParseTemplate.CreatePairFromDataPathValues(env, param);
						// Groups before the question build the iteration's pair chain; the first
						// group becomes the chain head and handler.
						if (firstPair)
						{
							abParam.AddPairToHead(pair);
							abParam.HandlerPair = pair;
							abParam.ResetWorkingHandler();
						}
						else
						{
							abParam.AddPairToTail(pair);
						}
					}
				}
				else
				{
					// Not iterative, jump out early here if param is empty
					if (param.Length == 0)
					{
						return true;
					}

					object retVal;
					string retStr;
					ABQuestion q;

					if (env.Length == 0)
					{
						// Here we grab the data from the AB, this needs to be output as a specific type!
						retVal = null;
						retStr = string.Empty;
						// The @ markers and the page-number marker are answered here, not by AB.
						if (param != ANSWER_DATA_ENG_GENERATED && param != ANSWER_ALL_COUNTER && param != ANSWER_PAGE_NUM)
						{
							q = ParseTemplate.GetQuestion(param);
							this.AB.GetValue(abEnv.Head, q, out retVal);
						}

						// In counting mode the value becomes the progress total, which must be a
						// boxed int, and nothing is written.
						if (this._getMainProgressCount)
						{
							if (retVal != null)
							{
								this._mainProgressTotalCount = (int)retVal;
							}

							return true;
						}

						if (retVal != null || param == ANSWER_DATA_ENG_GENERATED || param == ANSWER_ALL_COUNTER)
						{
							// With UseCodes set, a ProjAB converts the value's embedded tokens to
							// plain text first.
							bool useAbCode = false;
							if (node.GetBoolAttribute(ATTR_USE_CODES, out useAbCode))
							{
								if (useAbCode)
								{
									if (this.AB is ProjAB.ProjAB)
									{
										retVal = ((ProjAB.ProjAB)this.AB).TokenSerializer.ConvertRtfwTokensToString(retVal.ToString(), null);
									}
								}
							}

							//Treat retVal according to its Type. For now string.
							string ttype = node.GetStringAttribute(ATTR_TYPE);
							// Converts the value by the token's Type; any type not listed here
							// ends with an empty value.
							switch (ttype)
							{
								case "DATE":
								case "TIME":
								case "DATETIME":
									if (param == ANSWER_DATA_ENG_GENERATED)
									{
										retStr = this.DumpReportsDateTime;

										if (DebugMode.DumpReports == false)
										{
											retStr = this.CurrentDateTime;
										}
									}
									else
									{
										//convert to db string
										XWDateTime dt = retVal as XWDateTime;
										if (dt != null)
										{
											// An empty date, or a TIME value without a time part,
											// drops V entirely unless PrintIfEmpty is set, in
											// which case it prints a single space.
											bool blankOut = dt.IsEmpty || (ttype == "TIME" && dt.SavesTime == false);

											if (blankOut && !toNode.GetBoolAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY))
											{
												toNode.RemoveAttribute(ATTR_CURRENT_VALUE);
												return true;
											}

											retStr = blankOut ? " " : XWDateTime.ToDb(dt);
										}
										else
										{
											// Convert to XWDateTime
											string val = retVal as string;

											// Strings are parsed with the current culture, and
											// unparsable ones give an empty value.
											DateTime dtm;

											if (DateTime.TryParse(val, out dtm))
											{
												DateTime updatedDt = dtm;
												XWDateTime convertedDt = new XWDateTime(updatedDt, SaveFormat.DateTime);
												retStr = XWDateTime.ToDb(convertedDt);
											}
											else
											{
												retStr = "";
											}
										}
									}

									break;

								case "TEXT":
								case "SKETCH":
									retStr = ParseTemplate.GetRetFromString(retVal);
									break;

								case "NUMERIC":
									if (param == ANSWER_DATA_ENG_GENERATED)
									{
										// Yields the innermost open iteration's counter, so a
										// token in the second answer of its section shows "2".
										// Outside any iteration it is empty.
										if (this._counterStackPos > -1 && this._counterStackPos < this._counterStack.Count)
										{
											int counter = this._counterStack[this._counterStackPos];
											retStr = counter.ToString();
										}
										else
										{
											retStr = "";
										}
									}
									else if (param == ANSWER_ALL_COUNTER)
									{
										int counter = ++this._allCounter;
										retStr = counter.ToString();
									}
									else
									{
										if (retVal is double)
										{
											retStr = ParseTemplate.GetNumericFormat(node, (double)retVal);
										}
										else
										{
											// Converting in a try catch block is about 10 x the speed of doing type checking! (Compared to retVal.GetType())
											try
											{
												double val = System.Convert.ToDouble(retVal);
												// A value of -1 leaves the token empty.
												if (val != -1)
												{
													retStr = ParseTemplate.GetNumericFormat(node, val);
												}
											}
											catch
											{
											}
										}
									}
									break;

								case "GRAPHIC":
									//Need to save the image to a new temp file and 
									//pass its path to report as image
									{
										byte[] imgData;
										bool compressed;
										ABLargeObject obj = retVal as ABLargeObject;
										if (obj != null)
										{
											imgData = (byte[])obj.Data;
											compressed = (obj.Type == ABLargeObjectType.ImageToCompress);
										}
										else if (retVal is byte[])
										{
											imgData = (byte[])retVal;
											compressed = false;
										}
										else
										{
											imgData = null;
											compressed = false;
										}
										if (imgData != null && imgData.Length != 0)
										{
											// First get the temp Path and a temp filename
											// Now create the full path 

											string tmpFPath = Path.Combine(Paths.TempPath, Guid.NewGuid().ToString());
											if (compressed)
											{
												tmpFPath = Path.ChangeExtension(tmpFPath, @".cmp");
											}
											else
											{
												tmpFPath = Path.ChangeExtension(tmpFPath, @".tmp");
											}

											if (File.Exists(tmpFPath))
											{
												File.Delete(tmpFPath);
											}

											FileStream file = File.Open(tmpFPath, FileMode.CreateNew);
											file.Write(imgData, 0, imgData.Length);
											file.Close();

											retStr = tmpFPath;
										}
									}
									break;

								case "CHECK":
									if (param == ANSWER_DATA_ENG_GENERATED)
									{
										// @ for CHECK reports "1" when an image template is loaded
										// and "0" otherwise.
										retStr = this._fromImagesDocExt != null ? "1" : "0";
									}
									else
									{
										if (retVal is bool)
										{
											bool data = (bool)retVal;
											retStr = data == true ? "1" : "0";
										}
									}
									break;
							}
						}
						else
						{
							// Missing value: a NUMERIC token shows 0.00, while sections and other
							// types get an empty value.
							if (!this._isCurSec && (node.GetStringAttribute(ATTR_TYPE) == "NUMERIC"))
							{
								retStr = "0.00";
							}
						}

						toNode.WriteAttribute(ATTR_CURRENT_VALUE, retStr);
						toNode.WriteAttribute(ATTR_DESC, "");

						string keyVal;
						//Set the value for the toNode key
						if ((isIterative || node.GetStringAttribute(ATTR_KEY, out keyVal)))
						{
							keyVal = this.AddItemToIterLookupTable(node, "T");
							if (keyVal.Length != 0)
							{
								toNode.WriteAttribute(ATTR_KEY, keyVal);
							}
						}

						string evalTok;
						// Non-evalTok nodes are attached. A non-iterative section with a data path
						// then runs its condition check and children.
						if (toNode.GetStringAttribute(ATTR_EVAL_TOK, out evalTok) == false)
						{
							this._curSecNode.AppendChild(toNode);
							this._curNode = toNode;
							if (this._isCurSec)
							{
								if (this.EvaluateSection(node, level, toNode, true, iterativeSecAbEnum))
								{
									this.ProcessChildNode(node, level, toNode);
								}
							}
						}
					}
					else
					{
						// Add to the acceptable path section
						ABPair pair = ParseTemplate.CreatePairFromDataPathValues(env, param);
						// Pairs for a plain lookup accumulate in abEnv, and the first becomes the
						// head and handler.
						if (firstPair)
						{
							abEnv.AddPairToHead(pair);
							abEnv.HandlerPair = pair;
							abEnv.ResetWorkingHandler();
						}
						else
						{
							abEnv.AddPairToTail(pair);
						}
					}
				}

				// From here on, groups are added at the chain's tail. The walk goes on only while
				// the last group had an env value.
				firstPair = false;
				// Loop on if somehow we find a path that is inside brackets {}
			} while (env.Length > 0 && (curPos < dataPath.Length));

			return true;
		}

		/// <summary>
		/// Strings are returned unchanged. Other values go through Convert.ToString, so null gives
		/// an empty string, and any conversion exception also gives an empty string.
		/// </summary>
		[NotNull]
		public static string GetRetFromString([CanBeNull] object retVal)
		{
			string str = retVal as string;

			if (str != null)
			{
				return str;
			}

			try
			{
				return System.Convert.ToString(retVal);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// A ProjAB whose quality review has been accessed hands out both handlers of its
		/// comparison AB. Any other ProjAB returns its own handler, with the second set to null. A
		/// ProjComparisonAB gives both of its handlers, and any other AB gives null for both.
		/// </summary>
		[CanBeNull]
		public SketchImageHandler GetSketchImageHandler(out SketchImageHandler sketchImageHandler2)
		{
			sketchImageHandler2 = null;

			ProjAB.ProjAB projAB = this.AB as ProjAB.ProjAB;
			if (projAB != null)
			{
				if (projAB.QualityReviewHasBeenAccessed)
				{
					var compAB = projAB.QualityReviewAnswerBase.ProjComparisonAB;

					return SketchImageHandler1(compAB, ref sketchImageHandler2);
				}

				return projAB.GetValueFromSketchImage;
			}

			return SketchImageHandler1(this.AB as ProjComparisonAB, ref sketchImageHandler2);
		}

		private static SketchImageHandler SketchImageHandler1([CanBeNull] ProjComparisonAB compAB, [CanBeNull] ref SketchImageHandler sketchImageHandler2)
		{
			if (compAB != null)
			{
				sketchImageHandler2 = compAB.GetSketchImageHandler2();
				return compAB.GetSketchImageHandler1();
			}

			return null;
		}

		private bool ProcessCurPosition(string dataPath, ref int curPos, ref bool loopTheLoop, ref string env, ref string param, bool isIterative, ref int level, Element node)
		{
			// curPos must point at an opening bracket for a group to be read. '.', ';' and any
			// other character are stepped over one at a time.
			char c = dataPath[curPos];
			switch (c)
			{
				case '(':
				case '[':
				case '{':
					{
						if (c == '{')
						{
							loopTheLoop = true;
						}

						char closingChar;
						if (c == '{')
						{
							closingChar = '}';
						}
						else if (c == '[')
						{
							closingChar = ']';
						}
						else
						{
							closingChar = ')';
						}
						// The comma search runs to the end of the path. So a single-value group is
						// only recognised when no comma follows anywhere after it, as with the
						// last group of (1,2)(3).
						int index = dataPath.IndexOf(',', curPos);

						// If only one parameter is seen
						// dataPath = "(112(240))" then set first parameter(Envireonement) to zero
						// and second parameter(Parameter) to 240
						// index = curPos is for    "(240"
						if (index == -1)
						{
							index = dataPath.IndexOf(closingChar, curPos);
							env = "";
							param = dataPath.Substring(curPos + 1, index - curPos - 1);
						}
						else
						{
							// If two parameters are seen let use 1st parameter as Environement and 2nd
							// parameter as Parameter
							// dataPath = "(112,233)" then set first parameter(Envireonement) to 112
							// and second parameter(Parameter) to 233
							// index is for    "112," and curPos=

							env = dataPath.Substring(curPos + 1, index - curPos - 1);
							curPos = index;
							index = dataPath.IndexOf(closingChar, curPos);
							param = dataPath.Substring(curPos + 1, index - curPos - 1);

							// '?' takes the answer of an open iteration, counting from the
							// outermost by the remaining depth. Example: open answers [a, b] with
							// level 2 make (1,?) become (1,a), and the next '?' becomes b. A depth
							// beyond the open iterations is an error.
							if (isIterative && param == "?")
							{
								if (level > this._secObjects.Count)
								{
									string secName = node.GetStringAttribute(ATTR_NAME);

									string secDesc;
									if (node.GetStringAttribute(ATTR_DESC, out secDesc))
									{
										secName = secName + " - " + secDesc;
									}
									if (node.Parent != null)
									{
										string parSecName;
										if (node.Parent.GetStringAttribute(ATTR_NAME, out parSecName))
										{
											secName = secName + "\n\t" + parSecName;
										}

										string parSecDesc;
										if (node.Parent.GetStringAttribute(ATTR_DESC, out parSecDesc))
										{
											secName = secName + " - " + parSecDesc;
										}
									}

									this._errMsg += Ixrerio.Data.Res.RS.REP_DATAPARSE_TOK_LVL_ERR(secName);
									level--;
									return false;
								}

								if (level == 1)
								{
									//Check eval parent datatpath
									string evaltokDataPath = node.GetStringAttribute(ATTR_EVAL_TOK_PARENT_DATA_PATH);
									// At the last level, a ParentDataPath attribute picks the
									// iteration by matching its data path instead of by depth.
									if (evaltokDataPath.Length != 0)
									{
										param = this.GetSecResultByDataPath(evaltokDataPath);
									}
									else
									{
										param = this._secObjects[this._secObjects.Count - level].Result;
									}
								}
								else
								{
									param = this._secObjects[this._secObjects.Count - level].Result;
								}

								level--;
							}
							else
							{
								// @W reads Width for the current orientation, while @H reads
								// Height as a single value. SKETCH tokens convert inches to points
								// and other tokens convert inches to pixels, rounded to a whole
								// number; a missing attribute gives 100.
								if (param == ANSWER_WIDTH || param == ANSWER_HEIGHT)
								{
									XMLTag attr = param == ANSWER_WIDTH ? ATTR_WIDTH : ATTR_HEIGHT;
									float value;
									string str = node.GetStringAttribute(attr);
									if (str.Length != 0)
									{
										if (param == ANSWER_WIDTH)
										{
											int divider = str.IndexOf('|');
											if (divider != -1)
											{
												if (OrientationData.orientationType == PaperOrientation.Portrait)
												{
													SysConvert.StringToFloat(str.Substring(0, divider), out value);
												}
												else
												{
													SysConvert.StringToFloat(str.Substring(divider + 1), out value);
												}
											}
											else
											{
												SysConvert.StringToFloat(str, out value);
											}
										}
										else
										{
											// Yes, a set width is defined
											value = (float)ParseTemplate.GetDoubleFromString(str);
										}
										str = node.GetStringAttribute(ATTR_TYPE);
										if (string.CompareOrdinal(str, "SKETCH") == 0)
										{
											value = Converter.InchesToPoints(value);
										}
										else
										{
											value = Converter.InchToPixels(value);
										}

										param = Convert.ToString(Math.Round(value, 0));
									}
									else
									{
										param = "100";
									}
								}
							}
						}
						// Leaves curPos on the closing character; the increment below moves past
						// it.
						curPos = index;
						break;
					}

				case '.':
				case ';':
					break;
			}

			curPos++;
			return true;
		}

		private static double GetDoubleFromString(string str)
		{
			double val;
			SysConvert.StringToDouble(str, out val);
			return val;
		}

		/// <summary>
		/// An integer answer becomes a numeric ABAnswer, "*" becomes an empty ABAnswer, and
		/// anything else a string answer. Example: (7,*) gives question 7 with the empty answer.
		/// </summary>
		private static ABPair CreatePairFromDataPathValues(string qParam, string aParam)
		{
			int iVal;
			ABPair pair;
			ABQuestion q = ParseTemplate.GetQuestion(qParam);
			if (SysConvert.StringToInt(aParam, out iVal))
			{
				pair = new ABPair(q, new ABAnswer(iVal));
			}
			else
			{
				ABAnswer a;
				if (aParam == "*")
				{
					// Traditional Wildcard of All in the ANSWER
					a = new ABAnswer();
				}
				else
				{
					a = new ABAnswer(aParam);
				}

				pair = new ABPair(q, a);
			}
			return pair;
		}

		/// <summary>
		/// An integer text becomes a numeric question, and anything else a named question.
		/// </summary>
		private static ABQuestion GetQuestion(string question)
		{
			int qint;
			ABQuestion q = SysConvert.StringToInt(question, out qint) ? new ABQuestion(qint) : new ABQuestion(question);
			return q;
		}

		/// <summary>
		/// Registers a keyed node the first time its type and key are seen, localising its Desc
		/// first, and returns the K value. A node without K returns an empty string and is not
		/// registered. The "S" and "T" prefixes keep section key 5 apart from token key 5.
		/// </summary>
		private string AddItemToIterLookupTable(Element iterNode, string keyType)
		{
			string keyStr;

			// Hard # 1 - we always have a K
			if (iterNode.GetStringAttribute(ATTR_KEY, out keyStr))
			{
				if (this._iterativeLookup.ContainsKey(keyType + keyStr) == false)
				{
					string desc = iterNode.GetStringAttribute(ATTR_DESC);
					desc = Report.GetDisplayString(desc, this._cultureName);
					iterNode.WriteAttribute(ATTR_DESC, desc);

					// Placeholder for lookup
					this._iterativeLookup.Add(keyType + keyStr, iterNode);
				}
				return keyStr;
			}

			return "";
		}

		/// <summary>
		/// Writes the TOC attribute for a table-of-contents section.
		/// </summary>
		private void SetTableContent(Element secNode, string retVal)
		{
			string tableContent = secNode.GetAttributeValue(ATTR_DESC);

			// A ProjectAX section with a description yields "||" plus the localised description
			// when the estimate's IncludeTOC option is on. Otherwise it yields an empty entry.
			if (this._docType == DefinitionTypeEnum.ProjectAX && !string.IsNullOrEmpty(tableContent))
			{
				if (this._estData != null && (this._estData.Setting.PrintOpts.IncludeTOC))
				{
					tableContent = "||" + Report.GetDisplayString(tableContent, this._cultureName);
				}
				else
				{
					tableContent = String.Empty;
				}
			}
			else
			{
				// Other templates need an open iteration, since its latest answer is one of the
				// lookup values.
				if (this._secObjects.Count == 0)
				{
					return;
				}

				// The name is fetched from AB once and then cached for the rest of the run.
				if (this._tableContentPLName.Length == 0)
				{
					ABPairSet optSet = new ABPairSet();
					ABPair pair = ParseTemplate.CreatePairFromDataPathValues("112", "253");
					optSet.AddPairToHead(pair);

					ABQuestion q = ParseTemplate.GetQuestion("154");
					object value;
					ABStatus returnCode = this.AB.GetValue(optSet.Head, q, out value);
					if (returnCode == ABStatus.OK)
					{
						this._tableContentPLName = value.ToString();
					}
				}

				ABPairSet abSet = new ABPairSet();
				ABPair p = ParseTemplate.CreatePairFromDataPathValues("112", "18");
				abSet.AddPairToHead(p);

				p = ParseTemplate.CreatePairFromDataPathValues("18", this._secObjects[this._secObjects.Count - 1].Result);
				abSet.AddPairToTail(p);

				// The result has the form name|first value|second value. retVal is used when the
				// first lookup fails, and the last part stays empty when the second lookup fails.
				tableContent = this._tableContentPLName + @"|";

				ABQuestion qry = ParseTemplate.GetQuestion("28");
				object retObj;
				ABStatus status = this.AB.GetValue(abSet.Head, qry, out retObj);
				if (status == ABStatus.OK)
				{
					tableContent += retObj.ToString();
				}
				else
				{
					tableContent += retVal;
				}

				tableContent += @"|";

				qry = ParseTemplate.GetQuestion("61");
				status = this.AB.GetValue(abSet.Head, qry, out retObj);
				if (status == ABStatus.OK)
				{
					tableContent += retObj.ToString();
				}
			}

			secNode.WriteAttribute(ATTR_TOC, tableContent);
		}

		/// <summary>
		/// Appends a LOOKUP section to the output head with one child per lookup entry, copying the
		/// source node's attributes. A key starting with 'S' gives a section and any other key
		/// gives a token. It runs after the walk, so the copies include attributes written during
		/// it.
		/// </summary>
		private void WriteLookupInfo()
		{
			Element headElement = this._toDocExt.Doc.HeadElement;
			Element curNode = this._toDocExt.Doc.CreateElement(ELE_SECTION);
			curNode.WriteAttribute(ATTR_NAME, "LOOKUP");
			headElement.AppendChild(curNode);

			Element curDebugSec = curNode;

			foreach (KeyValuePair<string, Element> item in this._iterativeLookup)
			{
				string mixedKey = item.Key;
				if (mixedKey[0] == 'S')
				{
					// Section
					curNode = this._toDocExt.Doc.CreateElement(ELE_SECTION);
				}
				else
				{
					// Tokens
					curNode = this._toDocExt.Doc.CreateElement(ELE_TOKEN);
				}

				Element lookNode = item.Value;
				curNode.CloneAttributesFrom(lookNode);

				curDebugSec.AppendChild(curNode);
			}
		}

		/// <summary>
		/// Searches the open iterations from innermost to outermost for one whose data path
		/// matches. For paths with braces, the text before the '{' and the braced part are compared
		/// separately. If nothing matches, it returns an empty string.
		/// </summary>
		private string GetSecResultByDataPath(string path)
		{
			string partPathStr = "";
			string partBracketPath = "";

			int pos = path.IndexOf('{');
			if (pos != -1)
			{
				partBracketPath = path.Substring(pos);
				partPathStr = path.Substring(0, pos);
			}

			int secCnt = this._secObjects.Count;
			// Need to look for the next datapath match in top-down manner
			for (int i = secCnt - 1; i > -1; i--)
			{
				if (pos != -1)
				{
					string secDataPath = this._secObjects[i].DataPath;
					// found match for the datapath without bracket
					if (secDataPath.Substring(0, pos) == partPathStr)
					{
						int brkPos = secDataPath.IndexOf('{');
						if (brkPos != -1)
						{
							string brkDataPath = secDataPath.Substring(brkPos);
							// found match for the datapath with bracket
							if (brkDataPath == partBracketPath)
							{
								return this._secObjects[i].Result;
							}
						}
					}
				}

				SecResult sec = this._secObjects[i];
				if (sec.DataPath == path)
				{
					return sec.Result;
				}
			}
			return "";
		}


		/// <summary>
		/// Switches the orientation only to Landscape when the main template says so, and never
		/// resets it to Portrait.
		/// </summary>
		public void SetOrientation()
		{
			if (this._fromDocExt != null)
			{
				Element fromNode = this._fromDocExt.Doc.HeadElement;
				string orientation = fromNode.GetStringAttribute(ReportDoc.ATTRIB_ORIENT);
				if (orientation == "Landscape")
				{
					this._orientation = PaperOrientation.Landscape;
				}
			}
		}

		/// <summary>
		/// Converts the list into a SysDictionary for the overload below.
		/// </summary>
		public void SetImageFilterIDs(List<string> imageFilterIDs)
		{
			SysDictionary<string> imageFilterIDsDic = new SysDictionary<string>();
			foreach (string item in imageFilterIDs)
			{
				imageFilterIDsDic.Add(item);
			}
			this.SetImageFilterIDs(imageFilterIDsDic);
		}

		/// <summary>
		/// The filter applies only when AB is a ProjAB; other answer bases ignore it.
		/// </summary>
		public void SetImageFilterIDs(SysDictionary<string> imageFilterIDs)
		{
			ProjAB.ProjAB projAB = this.AB as ProjAB.ProjAB;
			if (projAB != null)
			{
				projAB.ProjAmounts.Settings.ImageFilterIDs = imageFilterIDs;
			}
		}

		/// <summary>
		/// Progress is raised through these events. SetUpProgress and ProcessChildNode raise
		/// ProgressInit, and UpdateProgress and ProcessChildNode raise ProgressStep, with the UI
		/// culture set during each call.
		/// </summary>
		public event PrintProgressInit ProgressInit;

		public event PrintProgressHandler ProgressStep;
	}
}
