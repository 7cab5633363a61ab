/*
 * Wraps an XML report definition held by the Document base class. A head element carries
 * report-wide attributes such as name, description, version, margins and flags, and sits above
 * HEADER, FOOTER and BODY sections made of nested S elements. The constants name the definition
 * types, sections, token kinds and attribute tags that other code uses to query and build these
 * trees. Most members that read HeadElement return an empty value or false when it is null. XPath
 * strings are built by concatenation and passed to SelectSingleNode, and a new empty definition is
 * built as XML text and loaded through LoadFromBuffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    /// <summary>
    /// Report definition document with no instance fields of its own. All per-document state lives
    /// in the base Document's element tree, and this class adds typed access to head attributes
    /// plus path helpers over its sections.
    /// </summary>
    public class ReportDoc : Document
    {
        public const int MAX_NAME_LENGTH = 31;

        /// <summary>
        /// Name values that CreateDefinitionDoc writes on the root for each DefinitionTypeEnum it
        /// handles; None also uses its name as its description.
        /// </summary>
        public const string DEF_NAME_NONE = "NONE";
        public const string DEF_NAME_ESTIMATE = "ESTIMATE";
        public const string DEF_NAME_CLAIMMANAGER = "CLAIMMANAGER";
        public const string DEF_NAME_VALUATION = "VALUATION";
        public const string DEF_NAME_PRICELIST = "PRICELIST";
        public const string DEF_NAME_SKETCH = "SKETCH";
        public const string DEF_NAME_IMAGE = "IMAGE";
        public const string DEF_NAME_WORKORDER = "WORKORDER";
        public const string DEF_NAME_WO_BIDCOMPARISON = "BIDCOMPARISON";
        public const string DEF_NAME_M_EST_CLAIMMANAGER = "MERGED ESTIMATE/CLAIMMANAGER";

        /// <summary>
        /// Name values of the three top-level sections that CreateDefinitionDoc creates.
        /// GetReportBodyElement matches BODY with an exact, case-sensitive string comparison, and
        /// GetTopLevelSection puts it into its XPath.
        /// </summary>
        public const string DEF_SEC_BODY = "BODY";
        public const string DEF_SEC_HEADER = "HEADER";
        public const string DEF_SEC_FOOTER = "FOOTER";
        public const string DEF_SEC_LOOKUP = "LOOKUP";
        /// <summary>
        /// Description strings paired with the DEF_NAME_ values inside CreateDefinitionDoc's
        /// switch.
        /// </summary>
        public const string DEF_DESC_ESTIMATE = "Estimate Definition";
        public const string DEF_DESC_CLAIMMANAGER = "ClaimManager Definition";
        public const string DEF_DESC_VALUATION = "Valuation Definition";
        public const string DEF_DESC_PRICELIST = "PriceList Definition";
        public const string DEF_DESC_SKETCH = "Sketch Definition";
        public const string DEF_DESC_IMAGE = "Image Definition";
        public const string DEF_DESC_WORKORDER = "Work Order Definition";
        public const string DEF_DESC_WO_BIDCOMPARISON = "Work Order Bid Comparison Definition";
        public const string DEF_DESC_M_EST_CLAIMMANAGER = "Merged Estimate/ClaimManager Definition";

        /// <summary>
        /// GetTopLevelSection formats its XPath with TEMPLATE as the name of the root element.
        /// </summary>
        public const string NAME_TAG_TEMPLATE = "TEMPLATE";
        public const string NAME_TAG_SECTION = "S";
        public const string NAME_TAG_TOKEN = "T";

        public const string TOKEN_TAG_TEXT = "TEXT";
        public const string TOKEN_TAG_NUMERIC = "NUMERIC";
        public const string TOKEN_TAG_DATE = "DATE";
        public const string TOKEN_TAG_TIME = "TIME";
        public const string TOKEN_TAG_DATETIME = "DATETIME";
        public const string TOKEN_TAG_CHECK = "CHECK";
        public const string TOKEN_TAG_LINE = "LINE";
        public const string TOKEN_TAG_LABEL = "LABEL";
        public const string TOKEN_TAG_GRAPHIC = "GRAPHIC";
        public const string TOKEN_TAG_CONTROL = "CONTROL";
        public const string TOKEN_TAG_WATERMARK = "WATERMARK";
        public const string TOKEN_TAG_WATERMARK_EVEN = "WATERMARK_EVEN";
        public const string TOKEN_TAG_SKETCH = "SKETCH";

        // class names
        public const string CLASS_SECTION = "Section";
        public const string CLASS_TOKEN = "Token";
        public const string CLASS_TEXT_TOKEN = "TextToken";
        public const string CLASS_LABEL_TOKEN = "LabelToken";
        public const string CLASS_LINE_TOKEN = "LineToken";
        public const string CLASS_DATE_TOKEN = "DateToken";
        public const string CLASS_TIME_TOKEN = "TimeToken";
        public const string CLASS_CHECK_TOKEN = "CheckToken";
        public const string CLASS_DATETIME_TOKEN = "DateTimeToken";
        public const string CLASS_NUMERIC_TOKEN = "NumericToken";
        public const string CLASS_GRAPHIC_TOKEN = "GraphicToken";
        public const string CLASS_WATERMARK_TOKEN = "WatermarkToken";
        public const string CLASS_CONTROL_TOKEN = "ControlToken";
        public const string CLASS_SKETCH_TOKEN = "SketchToken";

        // report attributes
        public static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("Name");
        /// <summary>
        /// Each tag is resolved once, when the type is first initialised, through
        /// XMLTagStrings.GetTag. The string passed in is the attribute name text, which
        /// CreateDefinitionDoc recovers with GetTagName when it writes raw XML.
        /// </summary>
        public static readonly XMLTag ATTR_IS_VARIATION = XMLTagStrings.GetTag("IsVariation");
        public static readonly XMLTag ATTR_HAS_LANDSCAPE = XMLTagStrings.GetTag("HasLandscape");
        public static readonly XMLTag ATTR_IS_EBRCB = XMLTagStrings.GetTag("isEBRCB");

        public static readonly XMLTag ATTR_KEY = XMLTagStrings.GetTag("K");
        public static readonly XMLTag ATTR_PLACE_HOLDER = XMLTagStrings.GetTag("PlaceHolder");
        public static readonly XMLTag ATTR_DATA_OPTIONS = XMLTagStrings.GetTag("DataOptions");
        public static readonly XMLTag ATTR_ITERATIVE = XMLTagStrings.GetTag("Iterative");
        public static readonly XMLTag ATTR_GROUP_ID = XMLTagStrings.GetTag("GroupID");
        /// <summary>
        /// GetTopLevelSection writes the literals Name and Desc straight into its XPath, so
        /// ATTR_NAME and ATTR_DESC must keep those strings for its lookups to match attributes
        /// written through these tags.
        /// </summary>
        public static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("Desc");
        public static readonly XMLTag ATTR_PDF_PAGE_EVENT_HELPER = XMLTagStrings.GetTag("PdfPageEventHelper");
        public static readonly XMLTag ATTR_TOP = XMLTagStrings.GetTag("Top");
        public static readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("Height");
        public static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("Width");
        public static readonly XMLTag ATTR_LEFT = XMLTagStrings.GetTag("Left");
        public static readonly XMLTag ATTR_PAGEBREAK_BEFORE = XMLTagStrings.GetTag("PBBefore");
        public static readonly XMLTag ATTR_CURRENT_VALUE = XMLTagStrings.GetTag("V");
        public static readonly XMLTag ATTR_PAGEBREAK_AFTER = XMLTagStrings.GetTag("PBAfter");
        public static readonly XMLTag ATTR_SUPPRESS_HEADER = XMLTagStrings.GetTag("SuppressHeader");
        public static readonly XMLTag ATTR_SUPPRESS_FOOTER = XMLTagStrings.GetTag("SuppressFooter");
        public static readonly XMLTag ATTR_FONT = XMLTagStrings.GetTag("Font");
        public static readonly XMLTag ATTR_FONT_FILE_NAME = XMLTagStrings.GetTag("FontFileName");
        public static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("Profile");
        public static readonly XMLTag ATTR_FILLPAGE = XMLTagStrings.GetTag("FillPage");
        public static readonly XMLTag ATTR_DATA_PATH = XMLTagStrings.GetTag("DataPath");
        public static readonly XMLTag ATTR_VALUE_KEY = XMLTagStrings.GetTag("ValueKey");
        public static readonly XMLTag ATTR_SIZE_TO_CONTENTS = XMLTagStrings.GetTag("SizeToContents");
        public static readonly XMLTag ATTR_CUSTOM_SECTION = XMLTagStrings.GetTag("CusSection");
        public static readonly XMLTag ATTR_KEEP_TOGETHER = XMLTagStrings.GetTag("KeepTogether");
        public static readonly XMLTag ATTR_SUPPRESS_IF_EMPTY = XMLTagStrings.GetTag("SuppressIfEmpty");
        public static readonly XMLTag ATTR_LAST_ITERATIVE_SEC = XMLTagStrings.GetTag("LIS");
        public static readonly XMLTag ATTR_PRINT_ONLY_IF = XMLTagStrings.GetTag("PrintOnlyIf");
        public static readonly XMLTag ATTR_NO_SHOW = XMLTagStrings.GetTag("NoShow");
        public static readonly XMLTag ATTR_IS_LOGICAL = XMLTagStrings.GetTag("IsLogical");
        public static readonly XMLTag ATTR_TOC = XMLTagStrings.GetTag("TOC");
        public static readonly XMLTag ATTR_HORIZ_ITERATE = XMLTagStrings.GetTag("horizIterate");
        public static readonly XMLTag ATTR_PRINT_SH_EACH_ITER = XMLTagStrings.GetTag("pSHEach");
        public static readonly XMLTag ATTR_PRINT_SH_FIRST_ITER = XMLTagStrings.GetTag("pSHFirst");
        public static readonly XMLTag ATTR_SUPPRESS_W_LETTERHEAD = XMLTagStrings.GetTag("SuppressWLtrHd");
        public static readonly XMLTag ATTR_NOT_VISIBLE_ON_DEF = XMLTagStrings.GetTag("notVisibleOnDef");
        public static readonly XMLTag ATTR_TABLE_CONTENT = XMLTagStrings.GetTag("TableContent");
        public static readonly XMLTag ATTR_IS_VALUATION_ONLY = XMLTagStrings.GetTag("IsValuationOnly");
        public static readonly XMLTag ATTR_IS_ESTIMATE_ONLY = XMLTagStrings.GetTag("IsEstimateOnly");
        public static readonly XMLTag ATTR_MAIN_PROGRESS = XMLTagStrings.GetTag("MainProgress");

        // image section stuff
        public static readonly XMLTag ATTR_DOCK_RIGHT = XMLTagStrings.GetTag("DOCKRIGHT");
        public static readonly XMLTag ATTR_PAGEFOOTER = XMLTagStrings.GetTag("PFooter");
        public static readonly XMLTag ATTR_PAGE_HEADER = XMLTagStrings.GetTag("PHeader");
        public static readonly XMLTag ATTR_HELP = XMLTagStrings.GetTag("Help");

        // token attributes
        public static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("Type");
        public static readonly XMLTag ATTR_DRAW_BORDER = XMLTagStrings.GetTag("DrawBorder");
        public static readonly XMLTag ATTR_EVAL_TOK = XMLTagStrings.GetTag("evalTok");
        public static readonly XMLTag ATTR_BORDER_WIDTH = XMLTagStrings.GetTag("borderWidth");
        public static readonly XMLTag ATTR_BORDER_COLOR = XMLTagStrings.GetTag("Bordercolor");
        public static readonly XMLTag ATTR_BORDER_RADIUS = XMLTagStrings.GetTag("borderRadius");
        public static readonly XMLTag ATTR_BACKGROUND_COLOR = XMLTagStrings.GetTag("BGColor");
        public static readonly XMLTag ATTR_FILL_SECTION = XMLTagStrings.GetTag("FillSection");
        public static readonly XMLTag ATTR_LINE_HEIGHT = XMLTagStrings.GetTag("LineHeight");
        public static readonly XMLTag ATTR_LINE_DIRECTION = XMLTagStrings.GetTag("LineDirection");
        public static readonly XMLTag ATTR_LINE_COLOR = XMLTagStrings.GetTag("LineColor");
        public static readonly XMLTag ATTR_LINE_STYLE = XMLTagStrings.GetTag("lineStyle");
        public static readonly XMLTag ATTR_REVERSE_VALUE = XMLTagStrings.GetTag("ReverseValue");
        public static readonly XMLTag ATTR_CHECKIT = XMLTagStrings.GetTag("CheckIt");
        public static readonly XMLTag ATTR_CHECK_COLOR = XMLTagStrings.GetTag("CheckColor");
        public static readonly XMLTag ATTR_BORDER_STYLE = XMLTagStrings.GetTag("BorderStyle");
        public static readonly XMLTag ATTR_USER_CREATED = XMLTagStrings.GetTag("User");
        public static readonly XMLTag ATTR_RETURN_TYPE = XMLTagStrings.GetTag("ReturnType");
        public static readonly XMLTag ATTR_CUSTOMIZE = XMLTagStrings.GetTag("Cus");
        public static readonly XMLTag ATTR_PRE_SYMBOL = XMLTagStrings.GetTag("PreSymbol");
        public static readonly XMLTag ATTR_POST_SYMBOL = XMLTagStrings.GetTag("PostSymbol");
        public static readonly XMLTag ATTR_TREAT_AS_DATA = XMLTagStrings.GetTag("AsData");
        public static readonly XMLTag ATTR_LINK_PATH = XMLTagStrings.GetTag("LinkPath");
        public static readonly XMLTag ATTR_EVAL_TOK_PARENT_DATA_PATH = XMLTagStrings.GetTag("ParentDataPath");
        public static readonly XMLTag ATTR_FONT_COLOR = XMLTagStrings.GetTag("FontColor");
        public static readonly XMLTag ATTR_WRAP_STYLE = XMLTagStrings.GetTag("WrapStyle");
        public static readonly XMLTag ATTR_UPPER_CASE = XMLTagStrings.GetTag("UpperCase");
        public static readonly XMLTag ATTR_ALIGN = XMLTagStrings.GetTag("Align");
        public static readonly XMLTag ATTR_USE_CODES = XMLTagStrings.GetTag("UseCodes");
        public static readonly XMLTag ATTR_PRINT_BOLD = XMLTagStrings.GetTag("PB");
        public static readonly XMLTag ATTR_PRINT_UNDERLINE = XMLTagStrings.GetTag("PU");
        public static readonly XMLTag ATTR_BOLD_ONLY_IF = XMLTagStrings.GetTag("BoldOnlyIf");
        public static readonly XMLTag ATTR_UNDERLINE_ONLY_IF = XMLTagStrings.GetTag("UnderlineOnlyIf");

        // numeric token attributes
        public static readonly XMLTag ATTR_DECIMAL = XMLTagStrings.GetTag("Decimal");
        public static readonly XMLTag ATTR_CURRENCY_SYMBOL = XMLTagStrings.GetTag("CurrencySym");
        public static readonly XMLTag ATTR_PRINT_IF_ZERO = XMLTagStrings.GetTag("PrintIfZero");
        public static readonly XMLTag ATTR_SYMBOL_IF_NEG = XMLTagStrings.GetTag("SymbolIfNeg");
        public static readonly XMLTag ATTR_USE_COMMAS = XMLTagStrings.GetTag("Comma");
        public static readonly XMLTag ATTR_USE_PERCENTAGE = XMLTagStrings.GetTag("PercentSymbol");
        public static readonly XMLTag ATTR_STRIP_TRAILING_ZERO = XMLTagStrings.GetTag("StripEndZero");
        public static readonly XMLTag ATTR_PERCENTAGE_OPT = XMLTagStrings.GetTag("PercentageOpt");

        public static readonly XMLTag ATTR_NUM_TOKEN1 = XMLTagStrings.GetTag("NumT1");
        public static readonly XMLTag ATTR_NUM_TOKEN2 = XMLTagStrings.GetTag("NumT2");
        public static readonly XMLTag ATTR_NUM_TOKEN1_DATAPATH = XMLTagStrings.GetTag("NumT1DataPath");
        public static readonly XMLTag ATTR_NUM_TOKEN2_DATAPATH = XMLTagStrings.GetTag("NumT2DataPath");

        // date and time token attributes
        public static readonly XMLTag ATTR_DATE_FORMAT = XMLTagStrings.GetTag("DateFormat");
        public static readonly XMLTag ATTR_TIME_FORMAT = XMLTagStrings.GetTag("TimeFormat");
        public static readonly XMLTag ATTR_PRINT_IF_EMPTY = XMLTagStrings.GetTag("PrintIfEmpty");

        // control token attributes
        public static readonly XMLTag ATTR_CONTROL_TYPE = XMLTagStrings.GetTag("controlType");
        public static readonly XMLTag ATTR_DATETIME_TO_PRINT = XMLTagStrings.GetTag("PrintDateTime");

        // check token attribs
        public static readonly XMLTag ATTR_CHECK_TYPE = XMLTagStrings.GetTag("CheckType");

        // text or label token attribs
        public static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("Text");
        public static readonly XMLTag ATTR_FRENCH_TEXT = XMLTagStrings.GetTag("FrenchText");
        public static readonly XMLTag ATTR_DEFAULT = XMLTagStrings.GetTag("Default");
        public static readonly XMLTag ATTR_ASSOCIATE_NAME = XMLTagStrings.GetTag("AssociateName");
        public static readonly XMLTag ATTR_ASSOCIATE_DESC = XMLTagStrings.GetTag("AssociateDesc");
        public static readonly XMLTag ATTR_DONT_PRINT = XMLTagStrings.GetTag("DP");

        // graphic token attribs
        public static readonly XMLTag ATTR_SIZE_MODE = XMLTagStrings.GetTag("sizeMode");
        public static readonly XMLTag ATTR_IMAGE_ALIGN = XMLTagStrings.GetTag("IAlign");
        public static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetTag("Image");
        public static readonly XMLTag ATTR_SCALE = XMLTagStrings.GetTag("Scale");

        // elements
        public static readonly XMLTag ELE_SECTION = XMLTagStrings.GetTag("S");
        public static readonly XMLTag ELE_TOKEN = XMLTagStrings.GetTag("T");

        /// <summary>
        /// Version counter on the head. GetVersion reads it as an int, and SetVersion and
        /// IncrementVersion write it back as decimal text.
        /// </summary>
        public static readonly XMLTag ATTR_PL_VERSION = XMLTagStrings.GetTag("version");
        public static readonly XMLTag ATTR_LETTERHEAD = XMLTagStrings.GetTag("LetterHead");
        /// <summary>
        /// Used as the tag of a child element rather than as an attribute: GetNotes and SetNotes
        /// keep the notes as CDATA inside the first head child carrying this tag.
        /// </summary>
        public static readonly XMLTag ATTR_EXT_NOTES = XMLTagStrings.GetTag("EXT_NOTES");
        public static readonly XMLTag ATTR_PRINT_BARCODE = XMLTagStrings.GetTag("PrintBarcode");
    	public static readonly XMLTag ATTR_IS_PROJ_COMPARISON = XMLTagStrings.GetTag("IsProjComp");
        public static readonly XMLTag ATTR_IS_SKETCH_SECTION = XMLTagStrings.GetTag("IsSketchSection");

        // new attributes
    	public static readonly XMLTag ATTRIB_INCLUDE_SKT = XMLTagStrings.GetTag("IncludbrimeRel");
        /// <summary>
        /// Head flags read through IsDocAttributeSet. IncludeImages also returns true when
        /// ATTRIB_IMG_TEMPLATE is merely present on the head.
        /// </summary>
        public static readonly XMLTag ATTRIB_INCLUDE_IMG = XMLTagStrings.GetTag("IncludeImages");
        public static readonly XMLTag ATTRIB_IMG_TEMPLATE = XMLTagStrings.GetTag("ImagesTemplate");
        public static readonly XMLTag ATTRIB_INCLUDE_LND = XMLTagStrings.GetTag("IncludeLandscape");
        public static readonly XMLTag ATTRIB_INCLUDE_PL_FILTER = XMLTagStrings.GetTag("IncludePrcLstFilter");
        public static readonly XMLTag ATTRIB_INCLUDE_SPLIT_RR = XMLTagStrings.GetTag("IncludeSplitRR");
        public static readonly XMLTag ATTRIB_UI_SHOW_ACTIVITY_FILTER = XMLTagStrings.GetTag("ShowActivityFilter");
        public static readonly XMLTag ATTRIB_UI_CATEGORY_NO_SHOW = XMLTagStrings.GetTag("UICategoryNoShow");
        public static readonly XMLTag ATTRIB_UI_COVERAGE_NO_SHOW = XMLTagStrings.GetTag("UICoverageNoShow");
        public static readonly XMLTag ATTRIB_UI_ADDITIONAL_OPT_NO_SHOW = XMLTagStrings.GetTag("UIAdditionOptNoShow");
        public static readonly XMLTag ATTRIB_UI_EXCLUDE_FROM_PARENT_SEL_LIST = XMLTagStrings.GetTag("ExcludeFromParentSelList");
        public static readonly XMLTag ATTR_EXTERNAL_PDF = XMLTagStrings.GetTag("ExternalPDF");
        public static readonly XMLTag ATTR_DO_NOT_WRAP_ON = XMLTagStrings.GetTag("DoNotWrapOn");
        /// <summary>
        /// The four head margin values that GetMargins returns together.
        /// </summary>
        public static readonly XMLTag ATTRIB_RIGHT_MARGIN = XMLTagStrings.GetTag("RightMargin");
        public static readonly XMLTag ATTRIB_LEFT_MARGIN = XMLTagStrings.GetTag("LeftMargin");
        public static readonly XMLTag ATTRIB_TOP_MARGIN = XMLTagStrings.GetTag("TopMargin");
        public static readonly XMLTag ATTRIB_BOTTOM_MARGIN = XMLTagStrings.GetTag("BottomMargin");
        public static readonly XMLTag ATTRIB_ORIENT = XMLTagStrings.GetTag("Orientation");
        /// <summary>
        /// Holds the text produced by XWDateTime.ToDb, which GetLastModified parses back with
        /// XWDateTime.FromDb.
        /// </summary>
        public static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("LastModified");

        // report images section definitions
        public const string RPT_IMG_1PG_P = "1PG_PORTRAIT";
        public const string RPT_IMG_1PG_P_D = "1PG_PORTRAIT_DETAIL";
        public const string RPT_IMG_1PG_P_D_S = "1PG_PORTRAIT_DETAIL_SEP";
        public const string RPT_IMG_1PG_L = "1PG_LNDSCP";
        public const string RPT_IMG_1PG_L_D = "1PG_LNDSCP_DETAIL";
        public const string RPT_IMG_1PG_L_D_S = "1PG_LNDSCP_DETAIL_SEP";
        public const string RPT_IMG_2PG_P = "2PG_PORTRAIT";
        public const string RPT_IMG_2PG_P_D = "2PG_PORTRAIT_DETAIL";
        public const string RPT_IMG_2PG_P_D_S = "2PG_PORTRAIT_DETAIL_SEP";
        public const string RPT_IMG_4PG_L = "4PG_LNDSCP";
        public const string RPT_IMG_4PG_L_D_S = "4PG_LNDSCP_DETAIL_SEP";
        public const string RPT_IMG_8PG_P = "8PG_PORTRAIT";
        public const string RPT_IMG_8PG_P_D_S = "8PG_PORTRAIT_DETAIL_SEP";

        // report sketch tags
        public const string RPT_SKETCH = "SKETCH";
        public const string RPT_TAKEOFF = "TAKEOFFS";
        public const string RPT_SKETCH_ROOF_ANNOTATIONS = "ROOF_ANNOTATIONS";

        public ReportDoc()
        {
        }

        public ReportDoc(ReportDoc doc) : base(doc) { }

        public ReportDoc(Document doc) : base(doc) { }

        /// <summary>
        /// Each boolean property here maps one head attribute through IsDocAttributeSet and
        /// SetDocAttribute. Reading gives false when there is no head or when the attribute is
        /// missing or zero, and setting does nothing when there is no head.
        /// </summary>
        public bool UIShowActivityFilter
        {
            get
            {
                return IsDocAttributeSet(ATTRIB_UI_SHOW_ACTIVITY_FILTER);
            }

            set
            {
                SetDocAttribute(ATTRIB_UI_SHOW_ACTIVITY_FILTER, value);
            }
        }

        public bool UICategoryNoShow
        {
            get
            {
                return IsDocAttributeSet(ATTRIB_UI_CATEGORY_NO_SHOW);
            }

            set
            {
                SetDocAttribute(ATTRIB_UI_CATEGORY_NO_SHOW, value);
            }
        }

        public bool UICoverageNoShow
        {
            get
            {
                return IsDocAttributeSet(ATTRIB_UI_COVERAGE_NO_SHOW);
            }

            set
            {
                SetDocAttribute(ATTRIB_UI_COVERAGE_NO_SHOW, value);
            }
        }

        public bool UIAdditionOptNoShow
        {
            get
            {
                return IsDocAttributeSet(ATTRIB_UI_ADDITIONAL_OPT_NO_SHOW);
            }

            set
            {
                SetDocAttribute(ATTRIB_UI_ADDITIONAL_OPT_NO_SHOW, value);
            }
        }

        public bool IncludePriceListFilter
        {
            get
            {
                return IsDocAttributeSet(ATTRIB_INCLUDE_PL_FILTER);
            }

            set
            {
                SetDocAttribute(ATTRIB_INCLUDE_PL_FILTER, value);
            }
        }

        public bool IncludeSplitRR
        {
            get
            {
                return IsDocAttributeSet(ATTRIB_INCLUDE_SPLIT_RR);
            }

            set
            {
                SetDocAttribute(ATTRIB_INCLUDE_SPLIT_RR, value);
            }
        }

        public bool ExcludeFromParentSelectionList
        {
            get
            {
                return IsDocAttributeSet(ATTRIB_UI_EXCLUDE_FROM_PARENT_SEL_LIST);
            }

            set
            {
                SetDocAttribute(ATTRIB_UI_EXCLUDE_FROM_PARENT_SEL_LIST, value);
            }
        }

        /// <summary>
        /// Empty string when there is no head element; otherwise whatever the one-argument
        /// GetStringAttribute returns for Name.
        /// </summary>
        public string ReportName
        {
            get
            {
                Element doc = HeadElement;
                if (doc != null)
                    return doc.GetStringAttribute(ATTR_NAME);
                return "";
            }
        }

        /// <summary>
        /// The existence check makes a missing file return false before ReadFromFile runs; other
        /// failures are reported through ReadFromFile's own return value.
        /// </summary>
        public bool LoadFile(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            return ReadFromFile(fileName);
        }

        public void LoadFromBuffer(byte[] buf)
        {
            ReadFromBuffer(buf, false);
        }

        public void SaveDoc(string file, bool prettyPrint)
        {
            Write(file, prettyPrint, true);
        }

        /// <summary>
        /// Same as SaveDoc(file, false). All save paths pass true as Write's third argument.
        /// </summary>
        public void SaveDoc(string file)
        {
            Write(file, false, true);
        }

        /// <summary>
        /// Write fills buf through its out parameter, and that array is returned unchanged.
        /// </summary>
        public byte[] SaveDocToBuffer()
        {
            byte[] buf;
            Write(out buf, false, true);
            return buf;
        }

        // add all the attributes of peer node to the node
        public static void AddNodeAttribs(Element node, Element peer)
        {
            // Walks peer's attributes by index, starting at 0, and writes each one onto node. It
            // stops at the first index for which GetAttribute returns false; the loop only reads
            // peer.
            XMLTag attrib;
            string value;

            int index = 0;

            while (peer.GetAttribute(index, out attrib, out value))
            {
                node.WriteAttribute(attrib, value);
                index++;
            }
        }

        // Clones the attributes of peerNode into node while leaving any pre-existing unique
        // attributes intact
        public static void CloneNodeAttribs(Element node, Element peer)
        {
            node.CloneAttributesFrom(peer);
        }

        public Element GetSingleNodeByAttribute(string srchPath, string attribTag, string attribVal)
        {
            if (attribTag.Length != 0 && attribVal.Length != 0)
                RemoveAttribOnPath(ref srchPath);
            string path = srchPath + "[@" + attribTag + "=\"" + attribVal + "\"]";
            return SelectSingleNode(path);
        }

        /// <summary>
        /// Builds a child-element predicate rather than an attribute predicate, and keeps any
        /// predicate already on the path. Example: S with Name and BODY gives S[Name="BODY"], which
        /// in XPath matches an S that has a child element Name with that text.
        /// </summary>
        public Element GetSingleNodeByElement(string srchPath, string elementTag, string elementVal)
        {
            string path = srchPath + "[" + elementTag + "=\"" + elementVal + "\"]";
            Element ele = SelectSingleNode(path);
            return ele;
        }

        public static string AddPathAttrib(string path, string attribTag, string attribVal)
        {
            RemoveAttribOnPath(ref path);
            return path + "[@" + attribTag + "=\"" + attribVal + "\"]";
        }

        // explicitly calls out the template author option for all tokens
        // (ex: (EC,Date of Loss)(PL,InspectionDate)(?,Module Created)ReportDate )
        public string GetDataPath(string nodePath)
        {
            // Returns an empty string unless nodePath contains DATAPATH_BUILDER, so no tree lookup
            // happens for any other path. Otherwise it begins with the selected node's Name and
            // climbs through Parent links, adding parenthesised segments for qualifying ancestors.
            // The selected node's own name always ends the result.
            StringBuilder builder = new StringBuilder();

            if (nodePath.IndexOf("DATAPATH_BUILDER") == -1)
            {
                return builder.ToString();
            }

            Element node = SelectSingleNode(nodePath);

            string name = node.GetStringAttribute(ATTR_NAME);
            while (node.Parent != null)
            {
                node = node.Parent;

                string placeHolder;

                if (!node.GetStringAttribute(ATTR_PLACE_HOLDER, out placeHolder))
                {
                    if (node.GetStringAttribute(ATTR_NAME) == "DATAPATH_BUILDER") break;

                    StringBuilder strPlaceHolder = new StringBuilder();

                    strPlaceHolder.Append("(");
                    strPlaceHolder.Append(placeHolder);
                    strPlaceHolder.Append(",");

                    // Only the text before the first comma of DataOptions is used, so "PL,EC"
                    // contributes PL. When the attribute is absent, a question mark takes its
                    // place.
                    if (!node.GetStringAttribute(ATTR_DATA_OPTIONS, out placeHolder))
                    {
                        strPlaceHolder.Append("?");
                    }
                    else
                    {
                        int index = placeHolder.IndexOf(',');
                        if (index != -1)
                        {
                            strPlaceHolder.Append(placeHolder.Substring(0, index));
                        }
                        else
                        {
                            strPlaceHolder.Append(placeHolder);
                        }
                    }

                    strPlaceHolder.Append(")");

                    // Inserting at position 0 while climbing puts the outermost ancestor's segment
                    // first and the innermost one last, just before the name.
                    builder.Insert(0, strPlaceHolder.ToString());
                }
            }

            builder.Append(name);

            return builder.ToString();
        }

        /// <summary>
        /// Scans only the head's direct children and matches on the Name attribute alone, whatever
        /// the element's tag. The first match wins, and reportBody is set to null when nothing
        /// matches.
        /// </summary>
        public bool GetReportBodyElement(out Element reportBody)
        {
            for (Element child = HeadElement.FirstChild; child != null; child = child.NextSib)
            {
                if (child.GetStringAttribute(ReportDoc.ATTR_NAME) == ReportDoc.DEF_SEC_BODY)
                {
                    reportBody = child;
                    return true;
                }
            }
            reportBody = null;
            return false;
        }

        [CanBeNull]
        public Element GetTopLevelSection([CanBeNull] string reportName, [CanBeNull] string sectionFullDesc)
        {
            return SelectSingleNode(
                string.Format("/{0}[@Name=\"{1}\"]/S[@Name=\"{2}\"]/S[@Desc=\"{3}\"]",
                    NAME_TAG_TEMPLATE, reportName, DEF_SEC_BODY, sectionFullDesc));
        }

        /// <summary>
        /// Fails with a message when the head has no BODY child. Otherwise it returns the BODY's
        /// direct S children in document order, which may be an empty array; deeper sections are
        /// not included.
        /// </summary>
        public Result<Element[]> GetBodySections()
        {
            Element reportBody;
            if (!GetReportBodyElement(out reportBody))
            {
                return Result<Element[]>.Fail("Could not locate Body element.");
            }

            return Result<Element[]>.OK(GetChildren(child => child.Tag == ELE_SECTION, reportBody));
        }

        /// <summary>
        /// Filters parent's immediate children with checkMatch and keeps their sibling order. A
        /// null parent throws ArgumentNullException rather than producing an empty array.
        /// </summary>
        private Element[] GetChildren(Func<Element, bool> checkMatch, Element parent)
        {
            if (parent == null) throw new ArgumentNullException();

            List<Element> children = new List<Element>();
            for (Element child = parent.FirstChild; child != null; child = child.NextSib)
            {
                if (checkMatch(child)) children.Add(child);
            }

            return children.ToArray();
        }

        // determine if the section or any of it's sub-sections are iterative
        public bool IsIterative(string nodePath)
        {
            // Only the selected node itself is checked, not its sub-sections. The result is false
            // when the path selects nothing or the node has no int Iterative attribute, and true
            // for any Iterative value other than Iterative.No.
            Element node = SelectSingleNode(nodePath);
            if (node == null)
                return false;
            int iterativeType;
            if (node.GetIntAttribute(ATTR_ITERATIVE, out iterativeType))
            {
                if (iterativeType == (int)Iterative.ByVariation)
                    return true;
                else if (iterativeType != (int)Iterative.No)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same Write call as SaveDoc(file, prettyPrint), with str as the target.
        /// </summary>
        public void SaveDefinition(string str, bool prettyPrint)
        {
            Write(str, prettyPrint, true);
        }

        // for a given xml path and description path, this will attempt to locate the appropriate node in the section
        public Element FindNodeByDescriptionPath(string xmlPath, string descPath)
        {
            // format of xmlpath: /TEMPLATE[@Name="BODY"]/S[@Name="BODY"]/S[@Name="PORCH"]...
            const string DESC_STR = "/S[@";
            // format of desc path: "SECTION\SUBSECTION\SUBSUBSECTION..." or just "SECTION"

            int start = xmlPath.IndexOf(DESC_STR) + DESC_STR.Length;
            // Keeps xmlPath up to and including its first "/S[@", then appends one Desc predicate
            // for each backslash-separated segment of descPath, joined by further "/S[@" steps.
            // The Name predicates after that first step are not carried over. Example:
            // /TEMPLATE[@Name="BODY"]/S[@Name="BODY"]/S[@Name="PORCH"] with Porch\Steps yields
            // /TEMPLATE[@Name="BODY"]/S[@ then ATTR_DESC's string form ="Porch"]/S[@ ...
            // ="Steps"].
            string newPath = xmlPath.Substring(0, start);
            int pos = descPath.IndexOf('\\');
            while (true)
            {
                xmlPath = xmlPath.Substring(start, xmlPath.Length - start);
                start = xmlPath.IndexOf(DESC_STR) + DESC_STR.Length;
                newPath += ATTR_DESC + "=\"";

                string subpath;
                // When no backslash remains, the whole remainder of descPath is the last segment;
                // it is written and the pos == -1 check ends the loop.
                if ((pos == -1) && (descPath.Length != 0))
                {
                    subpath = descPath;
                }
                else
                {
                    subpath = descPath.Substring(0, pos);
                }
                newPath += subpath + "\"]";
                if (pos == -1)
                    break;
                newPath += DESC_STR;
                descPath = descPath.Substring(pos + 1, descPath.Length - pos - 1);
                pos = descPath.IndexOf('\\');
                if (pos == 0)
                    break;
            }
            return SelectSingleNode(newPath);
        }

        /// <summary>
        /// Overwrites Name and Desc on the head, storing Desc as the MultiLangString's string form,
        /// which GetNameAndDesc turns back into a MultiLangString. Returns false and writes nothing
        /// when there is no head.
        /// </summary>
        public bool UpdateTemplateNameAndDesc(string name, MultiLangString desc)
        {
            Element head = HeadElement;
            if (head != null)
            {
                head.WriteAttribute(ATTR_NAME, name);
                head.WriteAttribute(ATTR_DESC, desc.ToString());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Edits a comma-separated list of profile codes so that the target follows the source. If
        /// src is present and trg absent, trg is appended; if src is absent and trg present, trg is
        /// removed together with one adjacent comma; otherwise the list is unchanged. Codes are
        /// compared in upper case. Example: "A,B" with src a and trg c becomes "A,B,C".
        /// </summary>
        private static void UpdateProfileSetting(ref string updateStr, string src, string trg)
        {
            // if string doesn't exist move on
            if (updateStr.Length == 0)
                return;

            // make 2 strings uppercase
            src = src.ToUpper();
            trg = trg.ToUpper();

            // if has negation append to src and trg
            int negative = updateStr.IndexOf('!');
            // If a '!' appears anywhere in the list, both codes are searched for and written in
            // negated form. Example: "!A,!B" with src a and trg c becomes "!A,!B,!C".
            if (negative != -1)
            {
                src = "!" + src;
                trg = "!" + trg;
            }

            // find the src and trg
            int index = updateStr.IndexOf(src);                
            int indexTrg = updateStr.IndexOf(trg);
                
            // if src exist and trg doesnt add to attribute
            if ((index != -1) && (indexTrg == -1))
            {
                updateStr += "," + trg;
            }
            // the src string doestn exist and trg does, remove it
            else if ((index == -1) && (indexTrg != -1))
            {
                // At position 0 the comma follows the code, so it goes with the code unless the
                // code is the whole string: "C,B" becomes "B" and "C" becomes empty. Elsewhere the
                // preceding comma is removed, so "B,C" becomes "B".
                if (indexTrg == 0)
                {
                    // if more than one remove the profile and one comma
                    if (updateStr.Length > trg.Length)
                        updateStr = updateStr.Remove(indexTrg, trg.Length + 1);
                    else
                        updateStr = updateStr.Remove(indexTrg, trg.Length);
                }
                else
                {
                    // remove profile and its leading comma
                    updateStr = updateStr.Remove(indexTrg - 1, trg.Length + 1);
                }
            }
        }

        /// <summary>
        /// Applies UpdateProfileSetting to every direct child of node that has a non-empty Profile,
        /// then recurses only into children tagged as sections. Token children are therefore
        /// updated but not descended into, and node's own Profile is left alone. Nothing happens
        /// for a null node or a node without children.
        /// </summary>
        public void CopyProfileSetting(Element node, string srcProfileCode, string trgProfileCode)
        {
            if ((node != null) && (node.FirstChild != null))
            {
                for (Element child = node.FirstChild; child != null; child = child.NextSib)
                {
                    string profile;

                    if (child.GetStringAttribute(ATTR_PROFILE, out profile) && (profile.Length > 0))
                    {
                        string newStr = profile;
                        UpdateProfileSetting(ref newStr, srcProfileCode, trgProfileCode);
                        child.WriteAttribute(ATTR_PROFILE, newStr);
                        child.WriteAttribute(ATTR_PROFILE, newStr);
                    }

                    if (child.Tag == ELE_SECTION)
                    {
                        CopyProfileSetting(child, srcProfileCode, trgProfileCode);
                    }
                }
            }
        }

        private static void RemoveAttribOnPath(ref string srchPath)
        {
            int lastAttrib = srchPath.LastIndexOf(']');
            if (lastAttrib == -1 || lastAttrib + 1 != srchPath.Length)
                return;
            int firstAttrib = srchPath.LastIndexOf('[');
            srchPath = srchPath.Remove(firstAttrib, lastAttrib - firstAttrib + 1);
        }

        /// <summary>
        /// All four out values are assigned on every path. With no head they are 0 and the result
        /// is false; otherwise each is the head's double attribute narrowed to float and the result
        /// is true, whatever those attributes hold.
        /// </summary>
        public bool GetMargins(out float right, out float left, out float top, out float bottom)
        {
            Element head = HeadElement;
            if (head != null)
            {
                right = (float)head.GetDoubleAttribute(ATTRIB_RIGHT_MARGIN);
                left = (float)head.GetDoubleAttribute(ATTRIB_LEFT_MARGIN);
                top = (float)head.GetDoubleAttribute(ATTRIB_TOP_MARGIN);
                bottom = (float)head.GetDoubleAttribute(ATTRIB_BOTTOM_MARGIN);
                return true;
            }
            right = left = top = bottom = 0;
            return false;
        }

        /// <summary>
        /// Returns 0 when there is no head and when the version attribute is absent or not an int,
        /// so callers cannot tell these cases from a stored version of 0.
        /// </summary>
        public int GetVersion()
        {
            Element head = HeadElement;
            int version;
            if ((head != null) && head.GetIntAttribute(ATTR_PL_VERSION, out version))
            {
                return version;
            }
            return 0;
        }

        /// <summary>
        /// Stores the decimal text of version, which GetVersion reads back as an int.
        /// </summary>
        public void SetVersion(int version)
        {
            HeadElement.SetAttributeValue(ATTR_PL_VERSION, version.ToString());
        }

        /// <summary>
        /// Reads through GetVersion, so a missing or unreadable version becomes 1 after the
        /// increment. Returns false and writes nothing when there is no head.
        /// </summary>
        public bool IncrementVersion()
        {
            Element head = HeadElement;
            if (head != null)
            {
                int version = GetVersion();

                version++;
                head.SetAttributeValue(ATTR_PL_VERSION, version.ToString());
                return true;
            }
            return false;
        }

        /// <summary>
        /// XWDateTime.MinValue is returned both when there is no head and when the attribute is
        /// missing or empty.
        /// </summary>
        public XWDateTime GetLastModified()
        {
            Element head = HeadElement;
            if (head != null)
            {
                string date = head.GetAttributeValue(ATTR_LAST_MODIFIED);
                if (!string.IsNullOrEmpty(date))
                    return XWDateTime.FromDb(date);
            }
            return XWDateTime.MinValue;
        }

        /// <summary>
        /// Writes the ToDb text form, so the value comes back through GetLastModified. Returns
        /// false when there is no head.
        /// </summary>
        public bool SetLastModified(XWDateTime lastModified)
        {
            Element head = HeadElement;
            if (head != null)
            {
                head.SetAttributeValue(ATTR_LAST_MODIFIED, XWDateTime.ToDb(lastModified));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both out values are always assigned: name falls back to an empty string and desc to a
        /// default MultiLangString when their attributes are missing. The return value reports only
        /// whether a head exists.
        /// </summary>
        public bool GetNameAndDesc(out string name, out MultiLangString desc)
        {
            Element head = HeadElement;
            if (head != null)
            {
                string value;
                name = head.GetStringAttribute(ATTR_NAME, out value) ? value : "";
                desc = new MultiLangString();
                if (head.GetStringAttribute(ATTR_DESC, out value))
                    desc = new MultiLangString(value);
                return true;
            }
            name = "";
            desc = new MultiLangString();
            return false;
        }

        /// <summary>
        /// Notes are kept as UTF-8 bytes in the CDATA of the first head child tagged EXT_NOTES. A
        /// missing head or missing child yields an empty MultiLangString.
        /// </summary>
        public MultiLangString GetNotes()
        {
            Element head = HeadElement;
            MultiLangString notes = new MultiLangString();
            if (head != null)
            {
                Element notesEle = head.GetFirstChildByTag(ATTR_EXT_NOTES);
                if (notesEle != null)
                {
                    byte[] cdata = notesEle.GetCData();
                    notes = new MultiLangString(Encoding.UTF8.GetString(cdata, 0, cdata.Length));
                }
            }
            return notes;
        }

        /// <summary>
        /// Creates the EXT_NOTES child on first use, appended after the head's existing children,
        /// then replaces its CDATA with the notes' string form. With no head, nothing is stored.
        /// </summary>
        public void SetNotes(MultiLangString notes)
        {
            Element head = HeadElement;
            
            if (head != null)
            {
                Element notesEle = head.GetFirstChildByTag(ATTR_EXT_NOTES);
                if (notesEle == null)
                {
                    notesEle = CreateElement(ATTR_EXT_NOTES);
                    head.AppendChild(notesEle);
                }

                notesEle.SetCDataValue(notes.ToString());
            }
        }

        /// <summary>
        /// Returns false and writes nothing when there is no head.
        /// </summary>
        public bool SetName(string name)
        {
            Element head = HeadElement;
            if (head != null)
            {
                head.WriteAttribute(ATTR_NAME, name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike GetNameAndDesc, a present head gives whatever the one-argument GetStringAttribute
        /// returns for a missing Name, and the result is still true.
        /// </summary>
        public bool GetName(out string name)
        {
            Element head = HeadElement;
            if (head != null)
            {
                name = head.GetStringAttribute(ATTR_NAME);
                return true;
            }
            name = "";
            return false;
        }

        /// <summary>
        /// True only when a head exists, the attribute parses as an int and that int is nonzero.
        /// The boolean properties and the Include methods all read their flags this way.
        /// </summary>
        public bool IsDocAttributeSet(XMLTag attrib)
        {
            int val;
            Element head = HeadElement;

            if (head != null
                && head.GetIntAttribute(attrib, out val)
                && val != 0)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Does nothing when there is no head, so a flag set on an empty document still reads back
        /// as false.
        /// </summary>
        public void SetDocAttribute(XMLTag attrib, bool state)
        {
            Element head = HeadElement;
            if (head != null)
            {
                head.WriteAttribute(attrib, state);
            }
        }

        /// <summary>
        /// Reads the flag stored under ATTRIB_INCLUDE_SKT.
        /// </summary>
        public bool IncludbrimeRel()
        {
            return IsDocAttributeSet(ATTRIB_INCLUDE_SKT);
        }

    	/// <summary>
    	/// True when the include flag is nonzero, or when the head carries the images template
    	/// attribute with any value at all.
    	/// </summary>
    	public bool IncludeImages()
		{
			return IsDocAttributeSet(ATTRIB_INCLUDE_IMG) || HeadElement.DoesAttributeExist(ATTRIB_IMG_TEMPLATE);
		}

        /// <summary>
        /// Reads the landscape include flag through IsDocAttributeSet.
        /// </summary>
        public bool IncludeLandscape()
        {
            return IsDocAttributeSet(ATTRIB_INCLUDE_LND);
        }

        /// <summary>
        /// True when the child path, with its first and last steps removed, equals the parent path
        /// with its first step removed, so the root step is ignored. Example: child /X/B/C and
        /// parent /A/B both reduce to /B and give true, while child /X/B/D/C reduces to /B/D and
        /// gives false. A path with a single step, such as /A, returns false.
        /// </summary>
        public static bool IsMainSectionNode(string parentNodePath, string childNodePath)
        {
            if (childNodePath.Length == 0 || parentNodePath.Length == 0)
                return false;
            int ar1 = childNodePath.IndexOf('/', 1);
            int ar2 = childNodePath.LastIndexOf('/');
            int ar3 = parentNodePath.IndexOf('/', 1);
            if (ar1 == -1 || ar2 == -1 || ar3 == -1)
                return false;
            string tmpPath = childNodePath.Substring(ar1, ar2 - ar1);
            string parentPath = parentNodePath.Substring(ar3);

            if (tmpPath == parentPath)
                return true;

            return false;
        }

        /// <summary>
        /// Maps each listed definition type to its name and description constants and builds a
        /// fresh document from them. A type with no case here leaves both strings empty, which
        /// produces a root with an empty Name and Desc.
        /// </summary>
        public void CreateDefinitionDoc(DefinitionTypeEnum defType)
        {
            string name = "";
            string desc = "";
            switch (defType)
            {
                case DefinitionTypeEnum.None:
                    name = DEF_NAME_NONE;
                    desc = DEF_NAME_NONE;
                    break;
                case DefinitionTypeEnum.Estimate:
                    name = DEF_NAME_ESTIMATE;
                    desc = DEF_DESC_ESTIMATE;
                    break;
                case DefinitionTypeEnum.Valuation:
                    name = DEF_NAME_VALUATION;
                    desc = DEF_DESC_VALUATION;
                    break;
                case DefinitionTypeEnum.PriceList:
                    name = DEF_NAME_PRICELIST;
                    desc = DEF_DESC_PRICELIST;
                    break;
                case DefinitionTypeEnum.Sketch:
                    name = DEF_NAME_SKETCH;
                    desc = DEF_DESC_SKETCH;
                    break;
                case DefinitionTypeEnum.Image:
                    name = DEF_NAME_IMAGE;
                    desc = DEF_DESC_IMAGE;
                    break;
                case DefinitionTypeEnum.WorkOrder:
                    name = DEF_NAME_WORKORDER;
                    desc = DEF_DESC_WORKORDER;
                    break;
                case DefinitionTypeEnum.BidComparison:
                    name = DEF_NAME_WO_BIDCOMPARISON;
                    desc = DEF_DESC_WO_BIDCOMPARISON;
                    break;
                case DefinitionTypeEnum.MergedEstimateClaimManager:
                    name = DEF_NAME_M_EST_CLAIMMANAGER;
                    desc = DEF_DESC_M_EST_CLAIMMANAGER;
                    break;
            }

            CreateDefinitionDoc(name, desc);
        }

        /// <summary>
        /// Writes a root DESIGNER element with Name and Desc attributes and three empty S children,
        /// HEADER, FOOTER and BODY, in that order, then loads the text through LoadFromBuffer. The
        /// attribute names come from GetTagName, so they follow ATTR_NAME and ATTR_DESC.
        /// </summary>
        private void CreateDefinitionDoc(string templateName, string templateDesc)
        {
            string tagName = XMLTagStrings.GetTagName(ATTR_NAME);
            string descName = XMLTagStrings.GetTagName(ATTR_DESC);
            string nameString = " " + tagName + "=\"" + templateName + "\"";
            string descString = " " + descName + "=\"" + templateDesc + "\"";

            string doc = "<DESIGNER" + nameString + descString + ">";
            doc += "<S " + tagName + "=\"" + DEF_SEC_HEADER + "\" " + descName + "=\"Header\"></S>";
            doc += "<S " + tagName + "=\"" + DEF_SEC_FOOTER + "\" " + descName + "=\"Footer\"></S>";
            doc += "<S " + tagName + "=\"" + DEF_SEC_BODY + "\" " + descName + "=\"ReportBody\"></S>";
            doc += "</DESIGNER>";

            // Each char becomes one byte through Convert.ToByte, which throws OverflowException
            // for any char above 255. The name and description must therefore stay within that
            // range.
            char[] chars = doc.ToCharArray();
            byte[] buf = new byte[chars.Length];

            for (int i = 0; i < buf.Length; ++i)
            {
                buf[i] = Convert.ToByte(chars[i]);
            }

            LoadFromBuffer(buf);
        }

        /// <summary>
        /// Depth-first search that checks node first and then each child subtree in order. It
        /// returns at the first element whose TableContent attribute reads true.
        /// </summary>
        private static bool HasTableOfContentsEntry(Element node)
        {
            if (node.GetBoolAttribute(ATTR_TABLE_CONTENT))
            {
                return true;
            }
            for (Element child = node.FirstChild; child != null; child = child.NextSib)
            {
                if (HasTableOfContentsEntry(child))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False when there is no BODY child; otherwise it searches the BODY element and all of its
        /// descendants.
        /// </summary>
        public bool HasTableOfContentsEntry()
        {
            Element node;
            return (GetReportBodyElement(out node) && HasTableOfContentsEntry(node));
        }
    }
}
