/*
 * Converts between the report XML element tree held in a ReportDoc and the in-memory Section and
 * Token objects, in both directions, and adds editing and search helpers over that tree. Reading
 * starts at FillTokenFromNode or FillSectionFromNode. These pick a token class from the Type
 * attribute, or from a LOOKUP entry found by Key, and fill it through a chain of
 * Fill...ClassFromAttrib methods. Writing goes through FillNodeFromToken and FillNodeFromSection,
 * which mostly write a value only when it differs from a freshly built default object and remove
 * the attribute otherwise. Elements are found again through path strings built by GetNodePath,
 * with Name or Key predicates. Width, left and top may hold a portrait|landscape pair, and the
 * width helpers pick the half that matches the static OrientationData.orientationType.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using System.Text;
using Core.Data;
using Core.Rpt.Res;
using Core.Sys;
using System.Linq;
using Core.Sys.ScaledXML;

namespace Core.Rpt.Data
{
    /// <summary>
    /// Handles all of the extensions pertaining to the Report documents (process, definition, and template)
    /// </summary>
    public class ReportDocExt
    {
        #region Constants

        /// <summary>
        /// Attribute text read by GetDashStyle. Each string equals the name of the DashStyle member
        /// it selects, so the BorderStyle.ToString() value written by FillTokenNodeFromToken reads
        /// back to the same style.
        /// </summary>
        private const string DASH_STYLE_CUSTOM = "Custom";
        private const string DASH_STYLE_DASH = "Dash";
        private const string DASH_STYLE_DASHDOT = "DashDot";
        private const string DASH_STYLE_DASHDOTDOT = "DashDotDot";
        private const string DASH_STYLE_DOT = "Dot";
        private const string DASH_STYLE_SOLID = "Solid";
        /// <summary>
        /// Wrap style text read by GetWrapStyle. Each string equals a WrapStyle member name, which
        /// is what FillTextNodeFromToken stores through WrappingStyle.ToString().
        /// </summary>
        private const string WRAP_STYLE_CHOP = "Chop";
        private const string WRAP_STYLE_NO_WRAP = "NoWrapping";
        private const string WRAP_STYLE_WRAP = "Wrap";
        /// <summary>
        /// Date format keys read by GetDateFormat. Each key equals the name of the DateFormat
        /// member it selects, including the SEPERATED spelling, so a stored enum name must match
        /// these strings exactly.
        /// </summary>
        private const string DATE_FORMAT_SHORT = "ShortDateFormat";
        private const string DATE_FORMAT_LONG = "LongDateFormat";
        private const string DATE_FORMAT_MM_DD_YYYY_SLASH_SEPARATED = "MM_DD_YYYY_SLASH_SEPERATED";
        private const string DATE_FORMAT_MM_DD_YY_SLASH_SEPARATED = "MM_DD_YY_SLASH_SEPERATED";
        private const string DATE_FORMAT_DD_MM_YYYY_SLASH_SEPARATED = "DD_MM_YYYY_SLASH_SEPERATED";
        private const string DATE_FORMAT_DD_MM_YY_SLASH_SEPARATED = "DD_MM_YY_SLASH_SEPERATED";
        private const string DATE_FORMAT_DD = "DD";
        private const string DATE_FORMAT_TEXT_MONTH_DD_YYYY = "TEXT_MONTH_DD_YYYY";
        private const string DATE_FORMAT_TEXT_MONTH_COMMA_YYYY = "TEXT_MONTH_COMMA_YYYY";
        /// <summary>
        /// Time format keys read by GetTimeFormat. Each key equals a TimeFormat member name, which
        /// the time and date-time writers store through PrintTimeFormat.ToString().
        /// </summary>
        private const string TIME_FORMAT_HH_MM_24HR = "HH_MM_24HR";
        private const string TIME_FORMAT_HH_MM_AMPM = "HH_MM_AMPM";
        private const string TIME_FORMAT_HH_MM_SS_24HR = "HH_MM_SS_24HR";
        private const string TIME_FORMAT_HH_MM_SS_AMPM = "HH_MM_SS_AMPM";
        private const string TIME_FORMAT_SHORT = "ShortTimeFormat";
        private const string TIME_FORMAT_LONG = "LongTimeFormat";
        /// <summary>
        /// Check mark text read by GetCheckType. It matches the CheckType names that
        /// FillCheckNodeFromToken writes through MarkType.ToString().
        /// </summary>
        private const string CHECK_TYPE_CHECKMARK = "Checkmark";
        private const string CHECK_TYPE_X = "X";
        private const string CHECK_TYPE_NONE = "None";
        /// <summary>
        /// Line direction text read by GetLineDirection. It matches the LineDirection names that
        /// FillLineNodeFromToken writes through Direction.ToString().
        /// </summary>
        private const string LINE_DIRECTION_HORIZONTAL = "Horizontal";
        private const string LINE_DIRECTION_VERTICAL = "Vertical";
        /// <summary>
        /// Size mode text read by GetSizeMode. It matches the EnumSizeMode names that
        /// FillGraphicNodeFromToken writes through SizeMode.ToString().
        /// </summary>
        private const string SIZE_MODE_AUTOSIZE = "AutoSize";
        private const string SIZE_MODE_CENTERIMAGE = "CenterImage";
        private const string SIZE_MODE_NORMAL = "Normal";
        private const string SIZE_MODE_STRETCHIMAGE = "StretchImage";
        /// <summary>
        /// These two are internal rather than private, so other code in the assembly can compare
        /// against the image alignment text. The Normal string is shared in spelling with
        /// SIZE_MODE_NORMAL but belongs to a different attribute.
        /// </summary>
        internal const string IMAGE_ALIGN_TOP = "Top";
        internal const string IMAGE_ALIGN_NORMAL = "Normal";

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Starts from a new, empty ReportDoc, so a document object is present right after
        /// construction.
        /// </summary>
        public ReportDocExt() : this(new Core.Data.ReportDoc())
        {
        }

        /// <summary>
        /// Wraps the given document by reference, so edits made here change the caller's ReportDoc.
        /// DefinitionDocType starts as None, which makes SkipNode ignore the valuation-only and
        /// estimate-only flags until a caller sets another type.
        /// </summary>
        public ReportDocExt(Core.Data.ReportDoc doc)
        {
            Doc = doc;
            DefinitionDocType = Core.Data.DefinitionTypeEnum.None;
        }

        public ReportDocExt(ReportDocExt peer)
        {
            // Builds a new ReportDoc object from the peer's document instead of sharing the peer's
            // reference. Profile and DefinitionDocType are taken over as they are. The token-type
            // lookup cache is not carried over and starts empty for the new instance.
            Doc = new ReportDoc(peer.Doc);
            Profile = peer.Profile;
            DefinitionDocType = peer.DefinitionDocType;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Kind of definition this document serves. SkipNode reads it: under Estimate it drops
        /// valuation-only nodes, and under Valuation it drops estimate-only nodes.
        /// </summary>
        public Core.Data.DefinitionTypeEnum DefinitionDocType { get; set; }

        /// <summary>
        /// Settable only inside the class. After construction it is replaced only by the
        /// constructors, while CreateTemplateDoc reloads the same object's content through
        /// LoadFromBuffer.
        /// </summary>
        public Core.Data.ReportDoc Doc { get; private set; }

        /// <summary>
        /// Profile code taken over by the copy constructor. The filtering methods in this class
        /// take their profile as a parameter and do not read this property.
        /// </summary>
        public string Profile { get; set; }

        public string ReportName => Doc.ReportName;

        /// <summary>
        /// True only when a report body element exists and its has-landscape attribute reads as a
        /// non-zero integer. A missing body element gives false.
        /// </summary>
        public bool HasLandscape
        {
            get
            {
                Element rootNode;
                if (GetReportBodyElement(out rootNode))
                {
                    return rootNode.GetIntAttribute(ReportDoc.ATTR_HAS_LANDSCAPE) != 0;
                }
                return false;
            }
        }

        /// <summary>
        /// Same rule as HasLandscape, applied to the is-variation attribute of the report body.
        /// </summary>
        public bool HasVariation
        {
            get
            {
                Element rootNode;
                if (GetReportBodyElement(out rootNode))
                {
                    return rootNode.GetIntAttribute(ReportDoc.ATTR_IS_VARIATION) != 0;
                }
                return false;
            }
        }

        #endregion Properties

        #region SearchingNewSection Event

        /// <summary>
        /// Raised by both SearchText overloads once for each visited node that has a description.
        /// The event carries that description and fires before the node is tested for a match.
        /// </summary>
        public event SearchingNewSectionEventHandler SearchingNewSection;

        #endregion SearchingNewSection Event

        #region Get Attribute From Code Procedures

        /// <summary>
        /// Maps a definition type to a fixed upper-case name and a readable description. Any value
        /// without a case here, such as Valuation, sets both out strings to empty.
        /// </summary>
        public static void GetDefinitionAttributes(Core.Data.DefinitionTypeEnum defType,
            out string name, out string desc)
        {
            switch (defType)
            {
                case Core.Data.DefinitionTypeEnum.None:
                    name = "NONE";
                    desc = "NONE";
                    break;

                case Core.Data.DefinitionTypeEnum.Estimate:
                    name = "ESTIMATE";
                    desc = "Estimate Definition";
                    break;

                case Core.Data.DefinitionTypeEnum.PriceList:
                    name = "PRICELIST";
                    desc = "PriceList Definition";
                    break;

                case Core.Data.DefinitionTypeEnum.Sketch:
                    name = "SKETCH";
                    desc = "Sketch Definition";
                    break;

                case Core.Data.DefinitionTypeEnum.Image:
                    name = "IMAGE";
                    desc = "Image Definition";
                    break;

                case Core.Data.DefinitionTypeEnum.WorkOrder:
                    name = "WORKORDER";
                    desc = "Work Order Definition";
                    break;

                case Core.Data.DefinitionTypeEnum.BidComparison:
                    name = "BIDCOMPARISON";
                    desc = "Work Order Bid Comparison Definition";
                    break;

                case Core.Data.DefinitionTypeEnum.MergedEstimateClaimManager:
                    name = "MERGED ESTIMATE/CLAIMMANAGER";
                    desc = "Merged Estimate/ClaimManager Definition";
                    break;

                default:
                    name = string.Empty;
                    desc = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Serialises a Font into six comma-separated fields: name, rounded size, '|'-joined
        /// styles, unit as an integer, GDI charset and vertical flag. GetFont parses exactly this
        /// layout back. Example: a bold italic font named Arial of size 10.4 in points becomes
        /// Arial,10,Bold|Italic,3, followed by its charset and 0 for a non-vertical font.
        /// </summary>
        public static string GetFontStyle(Font myFont)
        {
            StringBuilder style = new StringBuilder();

            //the first part is the name of the font.
            //must check for original family name b/c if the font is bold or italic, the name will be different
            if (!string.IsNullOrEmpty(myFont.OriginalFontName))
            {
                style.Append(myFont.OriginalFontName);
            }
            else
            {
                style.Append(myFont.Name);
            }

            //the second part is the size of the font.
            //must Math.Round the value to the nearest int in orser to avoid rounding errors
            style.Append(',');
            // Adding 0.5 before truncating rounds positive sizes half up: 8.5 becomes 9 and 8.4
            // becomes 8. The stored size always loses its fraction, so a font rebuilt by GetFont
            // has a whole-number size.
            int size = (int)(myFont.Size + 0.5f);
            style.Append(SysConvert.IntToString(size));

            //the next part is the style of the text (bold, italic, etc)
            style.Append(',');
            // firstPass becomes true once any style name has been written, and it decides whether
            // a '|' goes before the next name. The order Bold, Italic, Strikeout, Underline is
            // fixed, so the same font always produces the same text.
            bool firstPass = false;
            if (myFont.Bold)
            {
                style.Append("Bold");
                firstPass = true;
            }
            if (myFont.Italic)
            {
                if (firstPass) style.Append('|');
                style.Append("Italic");
                firstPass = true;
            }
            if (myFont.Strikeout)
            {
                if (firstPass) style.Append('|');
                style.Append("Strikeout");
                firstPass = true;
            }
            if (myFont.Underline)
            {
                if (firstPass) style.Append('|');
                style.Append("Underline");
                firstPass = true;
            }

            //if there is no style, its regular
            if (!firstPass)
            {
                // A plain font still writes Regular, so the style field between the second and
                // third comma is never empty and the field layout GetFont expects is kept.
                style.Append("Regular");
            }

            style.Append(',');
            // The unit is written as the integer value of GraphicsUnit, and GetFont casts it
            // straight back, so the enum numbering must not change.
            style.Append(SysConvert.IntToString((int)myFont.Unit));
            style.Append(',');
            style.Append(SysConvert.IntToString(myFont.GdiCharSet));
            style.Append(',');
            // The vertical flag is stored as 1 or 0. GetFont treats any non-zero number here as
            // vertical.
            style.Append(myFont.GdiVerticalFont ? "1" : "0");
            return style.ToString();
        }

        /// <summary>
        /// Returns only the style flags of a serialised font string and discards the comma
        /// positions that the private overload also reports.
        /// </summary>
        public static FontStyle GetFontStyle(string myFont)
        {
            int firstComma, secondComma, thirdComma;
            return GetFontStyle(myFont, out firstComma, out secondComma, out thirdComma);
        }

        /// <summary>
        /// Shared default objects used on both read and write paths. A value equal to the default
        /// is not written to XML, and a read attribute equal to the default is not applied.
        /// _defFontStyle is the default TextToken font in serialised form, computed once; it must
        /// stay declared after _defTextTok because static field initialisers run in text order.
        /// </summary>
        private static readonly TextToken _defTextTok = new TextToken();
        private static readonly string _defFontStyle = GetFontStyle(_defTextTok.Font);
        private static readonly NumericToken _defNumTok = new NumericToken();

        /// <summary>
        /// Finds the first three commas and splits the third field on '|' into style names.
        /// Example: "Arial,9,Bold|Underline,3,1,0" has commas at 5, 7 and 22. The loop reads Bold
        /// from 8 to 12 and then Underline up to 22, giving Bold|Underline. Regular and unknown
        /// names add nothing. The comma positions are handed back so GetFont does not search for
        /// them again.
        /// </summary>
        private static FontStyle GetFontStyle(string myFont, out int firstComma, out int secondComma, out int thirdComma)
        {
            firstComma = secondComma = thirdComma = -1;
            // A null or empty string reads as Regular, and all three comma positions stay -1.
            if (string.IsNullOrEmpty(myFont))
            {
                return FontStyle.Regular;
            }
            firstComma = myFont.IndexOf(',');
            secondComma = myFont.IndexOf(',', firstComma + 1);
            thirdComma = myFont.IndexOf(',', secondComma + 1);
            FontStyle style = FontStyle.Regular;
            int i = secondComma + 1;
            while (i < thirdComma)
            {
                // The pipe search starts one past i, so each style name has at least one
                // character. When no further '|' exists, the name runs up to the third comma and
                // the loop ends.
                int nextPipe = myFont.IndexOf('|', i + 1);
                string fontStyle;
                if (nextPipe < 0)
                {
                    var strLen = thirdComma - i;
                    fontStyle = myFont.Substring(i, strLen);
                    i = thirdComma;
                }
                else
                {
                    var strLen = nextPipe - i;
                    fontStyle = myFont.Substring(i, strLen);
                    i = nextPipe + 1;
                }

                if (fontStyle != "Regular")
                {
                    if (fontStyle == "Bold")
                    {
                        style |= FontStyle.Bold;
                    }
                    else if (fontStyle == "Italic")
                    {
                        style |= FontStyle.Italic;
                    }
                    else if (fontStyle == "Underline")
                    {
                        style |= FontStyle.Underline;
                    }
                    else if (fontStyle == "Strikeout")
                    {
                        style |= FontStyle.Strikeout;
                    }
                }
            }
            return style;
        }

        /// <summary>
        /// Parses the text written by GetFontStyle(Font) into family, size, style, unit, charset
        /// and vertical flag, then takes the Font from FontCache instead of constructing one. A
        /// null or empty string gives null. Text with fewer than six fields makes one of the
        /// Substring or Parse calls throw.
        /// </summary>
        public static Font GetFont(string myFont)
        {
            if (string.IsNullOrEmpty(myFont))
            {
                return null;
            }
            int firstComma, secondComma, thirdComma;
            FontStyle style = GetFontStyle(myFont, out firstComma, out secondComma, out thirdComma);
            string fontFamily = myFont.Substring(0, firstComma);
            string fontSizeStr = myFont.Substring(firstComma + 1, secondComma - firstComma - 1);
            // float.Parse uses the current culture. The writer stores a whole number with no
            // decimal separator, so its own output parses the same way in any culture.
            float fontSize = float.Parse(fontSizeStr);
            // lastComma holds the fourth comma and secondToLastComma the fifth. The unit lies
            // between the third and fourth comma, the charset between the fourth and fifth, and
            // the vertical flag after the fifth. fontSizeStr is reused for each of these fields.
            int lastComma = myFont.IndexOf(',', thirdComma + 1);
            int secondToLastComma = myFont.IndexOf(',', lastComma + 1);
            fontSizeStr = myFont.Substring(thirdComma + 1, lastComma - thirdComma - 1);
            GraphicsUnit units = (GraphicsUnit)int.Parse(fontSizeStr);
            fontSizeStr = myFont.Substring(lastComma + 1, secondToLastComma - lastComma - 1);
            byte charSet = byte.Parse(fontSizeStr);
            fontSizeStr = myFont.Substring(secondToLastComma + 1);
            int vert;
            // Only a non-zero parsed value marks the font as vertical. The success result of
            // StringToInt is not checked.
            SysConvert.StringToInt(fontSizeStr, out vert);
            bool isVert = (vert != 0);
            Font f = FontCache.GetFont(fontFamily, fontSize, style, units, charSet, isVert);
            return f;
        }

        /// <summary>
        /// Null or unknown text falls back to Solid, the same result as an explicit Solid.
        /// </summary>
        public static DashStyle GetDashStyle(string style)
        {
            switch (style)
            {
                case DASH_STYLE_CUSTOM:
                    return DashStyle.Custom;
                case DASH_STYLE_DASH:
                    return DashStyle.Dash;
                case DASH_STYLE_DASHDOT:
                    return DashStyle.DashDot;
                case DASH_STYLE_DASHDOTDOT:
                    return DashStyle.DashDotDot;
                case DASH_STYLE_DOT:
                    return DashStyle.Dot;
                case DASH_STYLE_SOLID:
                    return DashStyle.Solid;
                default:
                    return DashStyle.Solid;
            }
        }

        /// <summary>
        /// Null or unknown text falls back to Wrap.
        /// </summary>
        public static WrapStyle GetWrapStyle(string style)
        {
            switch (style)
            {
                case WRAP_STYLE_CHOP:
                    return WrapStyle.Chop;
                case WRAP_STYLE_NO_WRAP:
                    return WrapStyle.NoWrapping;
                case WRAP_STYLE_WRAP:
                    return WrapStyle.Wrap;
                default:
                    return WrapStyle.Wrap;
            }
        }

        /// <summary>
        /// Splits a string into characters and drops every space character. Other whitespace, such
        /// as tabs, is kept. Example: "a b-" gives the list a, b, -. A null argument throws at
        /// str.Length.
        /// </summary>
        public static List<char> StringToCharList([NotNull] string str)
        {
            var len = str.Length;
            var charArray = new List<char>(len);
            for (var i = 0; i < len; ++i)
            {
                var ch = str[i];
                if (ch != ' ')
                {
                    charArray.Add(ch);
                }
            }
            return charArray;
        }

        /// <summary>
        /// Joins a character list back into a string and again skips spaces. A round trip through
        /// StringToCharList therefore gives the original text with its spaces removed.
        /// </summary>
        [NotNull]
        public static string CharListToString([NotNull] List<char> charArray)
        {
            var len = charArray.Count;
            var str = new StringBuilder(len);
            for (var i = 0; i < len; ++i)
            {
                var ch = charArray[i];
                if (ch != ' ')
                {
                    str.Append(ch);
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Builds a display form of the do-not-wrap characters with two spaces between neighbours
        /// and no leading or trailing padding. Example: the list -, / gives "-  /". Spaces in the
        /// input are skipped, so they never produce empty gaps.
        /// </summary>
        public static string GetFormattedDoNotWrapOnDisplayString([NotNull] List<char> doNotWrapOnChars)
        {
            var formattedStr = new StringBuilder();
            for (int i = 0, iCnt = doNotWrapOnChars.Count; i < iCnt; ++i)
            {
                var ch = doNotWrapOnChars[i];
                if (ch != ' ')
                {
                    if (formattedStr.Length > 0)
                    {
                        formattedStr.Append("  ");
                    }
                    formattedStr.Append(ch);
                }
            }
            return formattedStr.ToString();
        }

        /// <summary>
        /// String form of the overload above, with the same output: both "-/" and "- /" give "-
        /// /".
        /// </summary>
        public static string GetFormattedDoNotWrapOnDisplayString([NotNull] string doNotWrapOnChars)
        {
            var len = doNotWrapOnChars.Length;
            var formattedStr = new StringBuilder(len);
            for (int i = 0; i < len; ++i)
            {
                var ch = doNotWrapOnChars[i];
                if (ch != ' ')
                {
                    if (formattedStr.Length > 0)
                    {
                        formattedStr.Append("  ");
                    }
                    formattedStr.Append(ch);
                }
            }
            return formattedStr.ToString();
        }

        /// <summary>
        /// Left doubles as the default, so null or unknown text aligns left. The attribute reader
        /// in this class parses alignment as an integer and does not call this method.
        /// </summary>
        public static TextAlign GetTextAlign(string alignText)
        {
            switch (alignText)
            {
                default:
                case "Left":
                    return TextAlign.Left;
                case "Center":
                    return TextAlign.Center;
                case "Right":
                    return TextAlign.Right;
            }
        }

        /// <summary>
        /// StretchImage is also the fallback, so null or unknown text stretches the image. Only
        /// Normal, AutoSize and CenterImage need an exact match to be chosen.
        /// </summary>
        public static EnumSizeMode GetSizeMode(string mode)
        {
            switch (mode)
            {
                case SIZE_MODE_NORMAL:
                    return EnumSizeMode.Normal;
                case SIZE_MODE_AUTOSIZE:
                    return EnumSizeMode.AutoSize;
                default:
                case SIZE_MODE_STRETCHIMAGE:
                    return EnumSizeMode.StretchImage;
                case SIZE_MODE_CENTERIMAGE:
                    return EnumSizeMode.CenterImage;
            }
        }

        /// <summary>
        /// Normal is also the fallback for null or unknown text; only the exact text Top gives top
        /// alignment.
        /// </summary>
        public static EnumImageAlign GetImageAlign(string mode)
        {
            switch (mode)
            {
                default:
                case IMAGE_ALIGN_NORMAL:
                    return EnumImageAlign.Normal;
                case IMAGE_ALIGN_TOP:
                    return EnumImageAlign.Top;
            }
        }

        /// <summary>
        /// Null or unknown text gives ShortDateFormat. The match is exact and case-sensitive
        /// against the DATE_FORMAT constants.
        /// </summary>
        public static DateFormat GetDateFormat(string format, string cultureName)
        {
            switch (format)
            {
                default:
                case DATE_FORMAT_SHORT:
                    return DateFormat.ShortDateFormat;
                case DATE_FORMAT_LONG:
                    return DateFormat.LongDateFormat;
                case DATE_FORMAT_MM_DD_YYYY_SLASH_SEPARATED:
                    return DateFormat.MM_DD_YYYY_SLASH_SEPERATED;
                case DATE_FORMAT_MM_DD_YY_SLASH_SEPARATED:
                    return DateFormat.MM_DD_YY_SLASH_SEPERATED;
                case DATE_FORMAT_DD_MM_YY_SLASH_SEPARATED:
                    return DateFormat.DD_MM_YY_SLASH_SEPERATED;
                case DATE_FORMAT_DD_MM_YYYY_SLASH_SEPARATED:
                    return DateFormat.DD_MM_YYYY_SLASH_SEPERATED;
                case DATE_FORMAT_DD:
                    return DateFormat.DD;
                case DATE_FORMAT_TEXT_MONTH_COMMA_YYYY:
                    return DateFormat.TEXT_MONTH_COMMA_YYYY;
                case DATE_FORMAT_TEXT_MONTH_DD_YYYY:
                    return DateFormat.TEXT_MONTH_DD_YYYY;
            }
        }

        /// <summary>
        /// Null or unknown text gives ShortTimeFormat. Matching is exact against the TIME_FORMAT
        /// constants, which equal the TimeFormat member names.
        /// </summary>
        public static TimeFormat GetTimeFormat(string format)
        {
            switch (format)
            {
                default:
                case TIME_FORMAT_SHORT:
                    return TimeFormat.ShortTimeFormat;
                case TIME_FORMAT_HH_MM_24HR:
                    return TimeFormat.HH_MM_24HR;
                case TIME_FORMAT_HH_MM_AMPM:
                    return TimeFormat.HH_MM_AMPM;
                case TIME_FORMAT_HH_MM_SS_24HR:
                    return TimeFormat.HH_MM_SS_24HR;
                case TIME_FORMAT_HH_MM_SS_AMPM:
                    return TimeFormat.HH_MM_SS_AMPM;
                case TIME_FORMAT_LONG:
                    return TimeFormat.LongTimeFormat;
            }
        }

        /// <summary>
        /// Null or unknown text gives Horizontal.
        /// </summary>
        public static LineDirection GetLineDirection(string direction)
        {
            switch (direction)
            {
                default:
                case LINE_DIRECTION_HORIZONTAL:
                    return LineDirection.Horizontal;
                case LINE_DIRECTION_VERTICAL:
                    return LineDirection.Vertical;
            }
        }

        /// <summary>
        /// Null or unknown text gives Checkmark, so only the exact strings X and None select the
        /// other two marks.
        /// </summary>
        public static CheckType GetCheckType(string type)
        {
            switch (type)
            {
                default:
                case CHECK_TYPE_CHECKMARK:
                    return CheckType.Checkmark;
                case CHECK_TYPE_X:
                    return CheckType.X;
                case CHECK_TYPE_NONE:
                    return CheckType.None;
            }
        }

        /// <summary>
        /// Produces the upper-case type name that AddNewTokenNameToNode writes into the Type
        /// attribute. A type with no case here returns an empty string. TokenStringToType is the
        /// reverse mapping.
        /// </summary>
        private static string TokenTypeToString(TokenType type)
        {
            var retVal = "";
            switch (type)
            {
                case TokenType.Control:
                    retVal = "CONTROL";
                    break;

                case TokenType.Text:
                    retVal = "TEXT";
                    break;

                case TokenType.Numeric:
                    retVal = "NUMERIC";
                    break;

                case TokenType.Date:
                    retVal = "DATE";
                    break;

                case TokenType.Time:
                    retVal = "TIME";
                    break;

                case TokenType.DateTime:
                    retVal = "DATETIME";
                    break;

                case TokenType.Check:
                    retVal = "CHECK";
                    break;

                case TokenType.Line:
                    retVal = "LINE";
                    break;

                case TokenType.Label:
                    retVal = "LABEL";
                    break;

                case TokenType.Graphic:
                    retVal = "GRAPHIC";
                    break;

                case TokenType.Watermark:
                    retVal = "WATERMARK";
                    break;

                case TokenType.Sketch:
                    retVal = "SKETCH";
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Reverse of TokenTypeToString. Matching is case-sensitive, and null or unknown text gives
        /// Text. FillTokenClassFromAttrib passes the raw attribute text here without upper-casing
        /// it.
        /// </summary>
        public static TokenType TokenStringToType(string typeStr)
        {
            var retVal = TokenType.Text;
            switch (typeStr)
            {
                case "CONTROL":
                    retVal = TokenType.Control;
                    break;

                case "TEXT":
                    retVal = TokenType.Text;
                    break;

                case "NUMERIC":
                    retVal = TokenType.Numeric;
                    break;

                case "DATE":
                    retVal = TokenType.Date;
                    break;

                case "TIME":
                    retVal = TokenType.Time;
                    break;

                case "DATETIME":
                    retVal = TokenType.DateTime;
                    break;

                case "CHECK":
                    retVal = TokenType.Check;
                    break;

                case "LINE":
                    retVal = TokenType.Line;
                    break;

                case "LABEL":
                    retVal = TokenType.Label;
                    break;

                case "GRAPHIC":
                    retVal = TokenType.Graphic;
                    break;

                case "WATERMARK":
                    retVal = TokenType.Watermark;
                    break;

                case "SKETCH":
                    retVal = TokenType.Sketch;
                    break;
            }
            return retVal;
        }

        #endregion Get Attribute From Code Procedures

        #region Misc Methods

        /// <summary>
        /// Before a token element is deleted, this clears the association attributes on every label
        /// token among its siblings whose associated name equals the element's Name, so no label
        /// still names the removed token. Each sibling token element is parsed in full by
        /// FillTokenFromNode just to learn its class, which costs time in large sections. A null
        /// node or one without a parent is left alone.
        /// </summary>
        public void RemoveAssociateIfNeeded(Element node)
        {
            if (node == null)
            {
                return;
            }
            string tokName = node.GetStringAttribute(ReportDoc.ATTR_NAME);
            if (node.Parent != null)
            {
                Element container = node.Parent;
                Element sibling;
                for (sibling = container.FirstChild; sibling != null; sibling = sibling.NextSib)
                {
                    if (sibling.Tag == ReportDoc.ELE_TOKEN)
                    {
                        Token token = FillTokenFromNode(sibling, false);
                        // The runtime class name is compared exactly, so only LabelToken itself
                        // matches and not a class derived from it.
                        if (token.GetType().Name == "LabelToken")
                        {
                            var lbltoken = (LabelToken)token;
                            if (lbltoken.AssociatedTokenName == tokName)
                            {
                                sibling.RemoveAttribute(ReportDoc.ATTR_ASSOCIATE_NAME);
                                sibling.RemoveAttribute(ReportDoc.ATTR_ASSOCIATE_DESC);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Search through current and parent sections to find known token names. Loop is slightly different for Numeric tokens. If
        /// there are numeric tokens in the current and sibling sections, a dupe is entered into the list if the numeric token
        /// option is changed (i.e. from / to * or visa versa) causing the drop down to show duplicate names.
        /// </summary>
        /// <param name="tok"></param>
        /// <param name="node"></param>
        /// <param name="tokenNames"></param>
        /// <param name="includeParentSection"></param>
        private void SetTokenName(Token tok, Element node, List<Token> tokenNames, bool includeParentSection)
        {
            // set original node
            var originalNode = node;
            // On the first call node is the token's own element, so its parent is the section
            // whose token children are scanned. On each recursive call node is a section, so its
            // parent section is scanned next. An element without a parent adds nothing.
            if (node.Parent != null)
            {
                // node.Parent is the current section
                node = node.Parent;
                // Every token child is parsed in full. A child counts only when both the
                // requesting token and the child are numeric tokens.
                for (Element sibling = node.FirstChild; sibling != null; sibling = sibling.NextSib)
                {
                    if (sibling.Tag == ReportDoc.ELE_TOKEN)
                    {
                        Token token = FillTokenFromNode(sibling, false);
                        var numericToken = tok as NumericToken;
                        if (numericToken != null && token is NumericToken)
                        {
                            // Only numeric tokens bound to data, with a non-empty DataPath, are
                            // offered as operands. Numeric tokens without a data path are left out
                            // of both lists.
                            if (token.DataPath.Length != 0)
                            {
                                // if this is the current section (not a parent section), check tokenName1
                                if (includeParentSection == false)
                                {
                                    // In the own-section pass, the sibling whose name equals
                                    // TokenName1 supplies the description of the first operand.
                                    if (numericToken.TokenName1 == token.Name)
                                    {
                                        numericToken.TokenName1Desc = token.Description;
                                    }
                                }
                                else
                                {
                                    // parent sections
                                    if (numericToken.SelectedOption == 1)
                                    {
                                        // With SelectedOption 1 the second operand is shown by the
                                        // raw TokenName2 text instead of a token description. Any
                                        // other option looks for the sibling named TokenName2
                                        // below.
                                        numericToken.TokenName2Desc = numericToken.TokenName2;
                                    }
                                    else
                                    {
                                        if (numericToken.TokenName2 == token.Name)
                                        {
                                            numericToken.TokenName2Desc = token.Description;
                                        }
                                    }
                                }
                                // we don't want to add tokenname1 twice
                                if (token.Name != tok.Name)
                                {
                                    // The duplicate check runs only in the parent-section pass,
                                    // where a name already in the list is not added again. The
                                    // own-section pass adds every qualifying sibling. In both
                                    // passes the requesting token's own name is never added.
                                    bool exists = false;
                                    if (includeParentSection)
                                    {
                                        for (int i = 0, iCnt = tokenNames.Count; i < iCnt; ++i)
                                        {
                                            if (token.Name == tokenNames[i].Name)
                                            {
                                                exists = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (!exists)
                                    {
                                        tokenNames.Add(token);
                                    }
                                }
                            }
                        }
                    }
                }
                // Climbs one level: originalNode.Parent is the element just scanned around, and
                // the recursive call scans that element's parent. The walk continues until an
                // element without a parent is reached, so every ancestor section is visited.
                if (includeParentSection)
                {
                    if (originalNode.Parent != null)
                    {
                        node = originalNode.Parent;
                        SetTokenName(tok, node, tokenNames, true);
                    }
                }
            }
        }

        #endregion Misc Methods

        #region Node Manipulation Procedures

        public static bool IsTopGroupNode(string nodePath)
        {
            if (nodePath.EndsWith(@"S[@Name=""HEADER""]") || nodePath.EndsWith(@"S[@Name=""FOOTER""]") ||
                nodePath.EndsWith(@"S[@Name=""BODY""]") || nodePath.EndsWith(@"S[@Name=""CONFIG""]"))
            {
                return true;
            }
            return false;
        }

        #region BpNumeric Procedures

        /// <summary>
        /// Fills any missing operand descriptions of a percentage numeric token from its
        /// selectable-token lists, then rebuilds the PercentageOf text. Example: option 0 with
        /// descriptions Subtotal and Total gives "Subtotal / Total * 100"; option 1 with operand
        /// text 10 gives "Subtotal * 10 %". Nothing is rebuilt unless both descriptions end up
        /// non-empty.
        /// </summary>
        public static void GetTokenPercentageOfDesc(NumericToken tok)
        {
            if (tok.TokenName1Desc.Length == 0 && tok.TokenName1.Length > 0)
            {
                for (int i = 0, iCnt = tok.SelectableTokens.Count; i < iCnt; ++i)
                {
                    // The class name is compared exactly, so only plain NumericToken entries are
                    // candidates. The first entry with a matching non-empty name supplies the
                    // description and ends the loop.
                    if (tok.SelectableTokens[i].GetType().Name == "NumericToken")
                    {
                        Token token = (Token)(tok.SelectableTokens[i]);
                        if (token.Name.Length > 0 && tok.TokenName1 == token.Name)
                        {
                            tok.TokenName1Desc = token.Description;
                            break;
                        }
                    }
                }
            }
            if (tok.TokenName2Desc.Length == 0 && tok.TokenName2.Length > 0)
            {
                // Under option 0 the second operand is a token looked up in SelectableTokens2. Any
                // other option uses TokenName2's own text as its description.
                if (tok.SelectedOption == 0)
                {
                    for (int i = 0, iCnt = tok.SelectableTokens2.Count; i < iCnt; ++i)
                    {
                        if (tok.SelectableTokens2[i].GetType().Name == "NumericToken")
                        {
                            Token token = (Token)(tok.SelectableTokens2[i]);
                            if (token.Name.Length > 0 && tok.TokenName2 == token.Name)
                            {
                                tok.TokenName2Desc = token.Description;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    tok.TokenName2Desc = tok.TokenName2;
                }
            }
            if (tok.TokenName1Desc.Length > 0 && tok.TokenName2Desc.Length > 0)
            {
                if (tok.SelectedOption == 0)
                {
                    // Same text formats as GetTokenNamesInCurrentSection(NumericToken), so both
                    // paths give the same PercentageOf for the same operands.
                    tok.PercentageOf = (tok.TokenName1Desc + " / " + tok.TokenName2Desc + " * 100");
                }
                else
                {
                    tok.PercentageOf = (tok.TokenName1Desc + " * " + tok.TokenName2Desc + " %");
                }
            }
        }

        #endregion BpNumeric Procedures

        public bool HasTableOfContentsEntry()
        {
            // Delegates to the wrapped document, which decides what counts as a table-of-contents
            // entry.
            return Doc.HasTableOfContentsEntry();
        }

        /// <summary>
        /// Sets section widths that are larger than Letter size to A4 or A3. This action
        /// is only done for HO-HOM so the widths produced will reflect A4 (or A3 for A3L).
        /// Letter-head size reports will not be affected since (e.g. they could be done for Canada or the US).
        /// The idea is that when PL-7786 comes in, the proper font and position scale-factors will be configured
        /// for Canadians that use an A4 paper size.  SMART 8 didn't have this capability - we had to which the default font size.
        /// This simple code will make sections (that are initially configured in letter size) print the correct size.
        /// Reports that didn't like this behavior we'll be changed so that the sections are changed back to 8.25" wide
        /// to fit Letter size.
        /// </summary>
        public void FixWidthsForA4()
        {
            // Widths change only in the HOM build product. Every other product returns here and
            // leaves the document untouched.
            if (BuildType.Product != BuildProductEnum.HOM)
            {
                return;
            }

            float top, left, right, bottom;
            // GetMargins fills its out parameters in the order right, top, left, bottom. Both
            // limits below subtract the values received in top and right from the paper width for
            // the current orientation.
            Doc.GetMargins(out right, out top, out left, out bottom);
            // Paper widths in inches, landscape first: 11.69 or 8.27 for A4 and 11.0 or 8.5 for
            // letter. Example: portrait with top and right both 0.25 gives maxA4Width 7.77 and
            // maxLtrWidth 8.0.
            float maxA4Width = (OrientationData.orientationType == PaperOrientation.Landscape ? 11.69f : 8.27f) - top - right;
            float maxLtrWidth = (OrientationData.orientationType == PaperOrientation.Landscape ? 11.0f : 8.5f) - top - right;
            var head = Doc.HeadElement;
            // Only the root's direct children named BODY, HEADER or FOOTER are processed, and
            // their nested sections follow through recursion. growToMaxWidth is always true from
            // here, so sections whose right edge sits exactly on the letter limit are narrowed as
            // well.
            for (Element child = head.FirstChild; child != null; child = child.NextSib)
            {
                string name = child.GetStringAttribute(ReportDoc.ATTR_NAME);
                if (name == "BODY" || name == "HEADER" || name == "FOOTER")
                {
                    SetWidthForA4(child, maxA4Width, true, maxLtrWidth);
                }
            }
        }

        /// <summary>
        /// Narrows a section and its contents to fit maxA4Width. The section width becomes
        /// maxA4Width - left when it is wider than that, or, when it is not docked right and
        /// growToMaxWidth is set, when its right edge sits exactly on the letter limit. Child
        /// sections recurse with the new width as their limit, and tokens are clipped to the
        /// section width. Example: left 0, width 8.0 and limits 7.77 and 8.0 give width 7.77.
        /// </summary>
        private static void SetWidthForA4(Element ele, float maxA4Width, bool growToMaxWidth, float maxLtrWidth)
        {
            float left = GetElementFloatAttribute(ele, ReportDoc.ATTR_LEFT);
            float adjWidth = maxA4Width - left;

            float width = GetElementFloatAttribute(ele, ReportDoc.ATTR_WIDTH);
            bool dock = ele.GetBoolAttribute(ReportDoc.ATTR_DOCK_RIGHT);
            if (SysMath.CompareFloats(width, adjWidth) > 0 || (dock == false &&
                growToMaxWidth && SysMath.CompareFloats(left + width, maxLtrWidth) == 0))
            {
                WriteElementAttribute(ele, ReportDoc.ATTR_WIDTH, adjWidth);
                width = adjWidth;
            }
            // A right-docked section keeps its width and moves right instead. Example: left 0.5,
            // width 7.0 and maxA4Width 7.77 give adjWidth 7.27, so left becomes 0.77 and the right
            // edge lands on 7.77.
            if (dock && SysMath.CompareFloats(width, adjWidth) < 0)
            {
                left += (adjWidth - width);
                WriteElementAttribute(ele, ReportDoc.ATTR_LEFT, left);
            }
            for (Element child = ele.FirstChild; child != null; child = child.NextSib)
            {
                // Computed inside the loop from the possibly moved left, so each child measures
                // the letter limit from this section's origin.
                float adjMaxLtrWidth = maxLtrWidth - left;
                if (child.Tag == ReportDoc.ELE_SECTION)
                {
                    // A child section receives adjWidth, not maxA4Width, as its limit, and its own
                    // left offset is subtracted again inside the recursive call.
                    SetWidthForA4(child, adjWidth, growToMaxWidth, adjMaxLtrWidth);
                }
                else
                {
                    float cLeft = GetElementFloatAttribute(child, ReportDoc.ATTR_LEFT);
                    float cWidth = GetElementFloatAttribute(child, ReportDoc.ATTR_WIDTH);
                    // A token is clipped when its right edge passes the section width, or when it
                    // is right-docked, growing is on, and its right edge sits exactly on the local
                    // letter limit. Its new width is width - cLeft, which puts its right edge on
                    // the section edge. Example: section width 7.77 with a token at left 7.0 and
                    // width 1.0 gives a token width of 0.77.
                    if (SysMath.CompareFloats(cLeft + cWidth, width) > 0 || (growToMaxWidth &&
                        SysMath.CompareFloats(cLeft + cWidth, adjMaxLtrWidth) == 0 &&
                        child.GetBoolAttribute(ReportDoc.ATTR_DOCK_RIGHT)))
                    {
                        WriteElementAttribute(child, ReportDoc.ATTR_WIDTH, width - cLeft);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a float for the current orientation and falls back when none is available. A
        /// missing width gives the default section width for the current orientation on a section
        /// element and 1 on any other element. Every other missing attribute gives 0.
        /// </summary>
        private static float GetElementFloatAttribute(Element ele, XMLTag tag)
        {
            float value;
            if (!GetElementFloatAttribute(ele, tag, out value))
            {
                // A missing width attribute for a section means that it comes from Doc\Core01.
                // On the legacy side, this means that the Width will be set in the XML as "0.0"
                // by the Designer.
                if (tag == ReportDoc.ATTR_WIDTH)
                {
                    value = ele.Tag == ReportDoc.ELE_SECTION ?
                        (OrientationData.orientationType == PaperOrientation.Portrait) ?
                        Section.DEFAULT_PORTRAIT_WIDTH : Section.DEFAULT_LANDSCAPE_WIDTH : 1; //not a section, default width to 1 pixel.
                }
                else
                {
                    value = 0;
                }
            }
            return value;
        }

        /// <summary>
        /// The attribute may hold "portrait|landscape", such as "7.5|10", where portrait reads 7.5
        /// and landscape reads 10. A single value with no '|' counts only for portrait; in
        /// landscape the method returns false so the caller's default applies. It also returns
        /// false when the attribute is missing or does not parse as a float.
        /// </summary>
        private static bool GetElementFloatAttribute(Element ele, XMLTag tag, out float value)
        {
            string attrStr;
            if (ele.GetStringAttribute(tag, out attrStr))
            {
                bool isPortrait = (OrientationData.orientationType == PaperOrientation.Portrait);
                var pipeIndex = attrStr.IndexOf('|');
                if (pipeIndex != -1)
                {
                    attrStr = isPortrait ? attrStr.Substring(0, pipeIndex) : attrStr.Substring(pipeIndex + 1);
                }
                else if (!isPortrait)
                {
                    value = 0;
                    return false;
                }
                value = 0;
                return SysConvert.StringToFloat(attrStr, out value);
            }
            value = 0;
            return false;
        }
        /// Writes the element attribute.  If an orientation specific pair exists (a width with two floats separated by |),
        /// the part of the pair for the current orientation is replaced.  If only one float
        /// is specified, the current orientation is used.
        private static void WriteElementAttribute(Element ele, XMLTag tag, float value)
        {
            var valueStr = value.ToString(NumberFormats.EngNumFmtNoSep);
            bool isPortrait = (OrientationData.orientationType == PaperOrientation.Portrait);
            string attrStr;
            // Examples with value 7.77. A stored "7.5|10" becomes "7.77|10" in portrait and
            // "7.5|7.77" in landscape. A stored "7.5" becomes "7.77" in portrait and "7.5|7.77" in
            // landscape, so a single value is kept as the portrait half.
            if (ele.GetStringAttribute(tag, out attrStr))
            {
                var pipeIndex = attrStr.IndexOf('|');
                if (pipeIndex != -1)
                {
                    attrStr = isPortrait ? (valueStr + attrStr.Substring(pipeIndex)) :
                        (attrStr.Substring(0, pipeIndex + 1) + valueStr);
                }
                else
                {
                    attrStr = isPortrait ? valueStr : (attrStr + '|' + valueStr);
                }
            }
            else if (isPortrait)
            {
                attrStr = valueStr;
            }
            else
            {
                // No stored attribute while in landscape: a portrait half is supplied so the new
                // value can go after the '|'. That half is the default portrait section width for
                // a section's width, 1 for another element's width, and 0 for any other attribute.
                float curVal = 0;
                if (tag == ReportDoc.ATTR_WIDTH)
                {
                    curVal = ele.Tag == ReportDoc.ELE_SECTION ? Section.DEFAULT_PORTRAIT_WIDTH : 1;
                }
                attrStr = curVal.ToString(NumberFormats.EngNumFmtNoSep) + '|' + valueStr;
            }
            ele.WriteAttribute(tag, attrStr);
        }

        public void DeleteNode(object obj)
        {
            // Finds the element of a token, label or section object. The association cleanup runs
            // before removal because it walks this element's parent and siblings.
            var node = GetNodeFromObject(obj);
            RemoveAssociateIfNeeded(node);
            node.Parent.RemoveChild(node);
        }

        /// <summary>
        /// Path-based overload. It removes the element only when the path selects one, and it does
        /// not clear label associations as the object overload does.
        /// </summary>
        public void DeleteNode(string nodePath)
        {
            var node = Doc.SelectSingleNode(nodePath);
            if (node != null)
            {
                node.Parent.RemoveChild(node);
            }
        }

        public static TokenBase CopyObjectToken(TokenBase obj)
        {
            // The copy is made entirely by the token's own Copy method.
            return obj.Copy();
        }

        /// <summary>
        /// Reads Orientation from the root element. Only the exact text Landscape selects
        /// landscape; other text, a missing attribute or a missing root gives portrait. This reads
        /// the document and not OrientationData.
        /// </summary>
        public PaperOrientation GetOrientation()
        {
            Element rootNode = Doc.HeadElement;
            PaperOrientation orientation = PaperOrientation.Portrait;
            if (rootNode != null)
            {
                string attrStr = rootNode.GetStringAttribute(ReportDoc.ATTRIB_ORIENT);
                if (attrStr == "Landscape")
                {
                    orientation = PaperOrientation.Landscape;
                }
            }
            return orientation;
        }

        /// <summary>
        /// Maps the root's letterhead attribute. PageOne and LetterHead are recognised, which is
        /// the same text CreateTemplateDoc writes. A missing root, a missing attribute or any other
        /// text gives Plain.
        /// </summary>
        public LetterHeadEnum GetLetterHead()
        {
            LetterHeadEnum letterHead = LetterHeadEnum.Plain;
            Element headEle = Doc.HeadElement;
            string attrStr;
            if (headEle != null && headEle.GetStringAttribute(ReportDoc.ATTR_LETTERHEAD, out attrStr))
            {
                switch (attrStr)
                {
                    case "PageOne":
                        letterHead = LetterHeadEnum.PageOneLetterHead;
                        break;

                    case "LetterHead":
                        letterHead = LetterHeadEnum.LetterHead;
                        break;
                }
            }
            return letterHead;
        }

        /// <summary>
        /// Finds the label's element by its NodePath and Name, collects the selectable tokens of
        /// its own section through SetTokenName without climbing to parents, and hands the list to
        /// the label.
        /// </summary>
        public void GetTokenNamesInCurrentSection(LabelToken tok)
        {
            List<Token> tokenNames = new List<Token>(0);
            Element node = Doc.GetSingleNodeByAttribute(tok.NodePath, ReportDoc.ATTR_NAME.GetTagName(), tok.Name);
            SetTokenName(tok, node, tokenNames, false);
            tok.SetSelectableTokens(tokenNames);
        }

        /// <summary>
        /// Runs two passes. The own section alone fills SelectableTokens and the first operand's
        /// description. Then the own section plus every ancestor fills SelectableTokens2 and the
        /// second operand's description. PercentageOf is rebuilt only when both descriptions are
        /// non-empty.
        /// </summary>
        public void GetTokenNamesInCurrentSection(NumericToken tok)
        {
            List<Token> tokenNames = new List<Token>(0);
            Element node = Doc.GetSingleNodeByAttribute(tok.NodePath, ReportDoc.ATTR_NAME.GetTagName(), tok.Name);
            SetTokenName(tok, node, tokenNames, false);
            tok.SetSelectableTokens(tokenNames);
            List<Token> tokenNames2 = new List<Token>(0);
            SetTokenName(tok, node, tokenNames2, true);
            // SelectableTokens2 is cleared and refilled in place instead of being replaced, so
            // anything holding that list sees the new entries.
            tok.SelectableTokens2.Clear();
            tok.SelectableTokens2.AddRange(tokenNames2);
            if (tok.TokenName1Desc.Length > 0 && tok.TokenName2Desc.Length > 0)
            {
                if (tok.SelectedOption == 0)
                {
                    tok.PercentageOf = (tok.TokenName1Desc + " / " + tok.TokenName2Desc + " * 100");
                }
                else
                {
                    tok.PercentageOf = (tok.TokenName1Desc + " * " + tok.TokenName2Desc + " %");
                }
            }
        }

        #endregion Node Manipulation Procedures

        #region Fill Class From Node Procedures

        /// <summary>
        /// A node is skipped when any of these hold: its profile excludes profileCode; it is
        /// valuation-only in an Estimate document; it is estimate-only in a Valuation document; or, when
        /// skipNonDefault is set, it has no Default attribute. The Default check only looks at
        /// whether the attribute is present, so Default="0" still counts as present.
        /// </summary>
        public bool SkipNode(Element node, string profileCode, bool skipNonDefault)
        {
            string profile;
            // A node without a profile attribute always passes this first test.
            if (node.GetStringAttribute(ReportDoc.ATTR_PROFILE, out profile))
            {
                if (!ProfileType.IsProfileIncluded(profileCode, profile))
                {
                    return true;
                }
            }

            bool b;
            // The valuation-only and estimate-only flags matter only for these two definition
            // types. None and every other type ignore both flags.
            if (DefinitionDocType == Core.Data.DefinitionTypeEnum.Estimate)
            {
                if (node.GetBoolAttribute(ReportDoc.ATTR_IS_VALUATION_ONLY, out b))
                {
                    if (b == true)
                    {
                        return true;
                    }
                }
            }
            else if (DefinitionDocType == Core.Data.DefinitionTypeEnum.Valuation)
            {
                if (node.GetBoolAttribute(ReportDoc.ATTR_IS_ESTIMATE_ONLY, out b))
                {
                    if (b == true)
                    {
                        return true;
                    }
                }
            }

            string s;
            if (skipNonDefault && !node.GetStringAttribute(ReportDoc.ATTR_DEFAULT, out s))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a filled section, with its tokens and nested sections, for the element at
        /// nodePath. filter is the profile code passed on to SkipNode. An element that is not a
        /// section, or that SkipNode filters out, gives an empty Section. destroyBehind is false
        /// here, so the XML stays intact.
        /// </summary>
        public Section GetSectionFromNodePath(string nodePath, string filter, bool skipNonDefault)
        {
            var sec = new Section();
            Element node = Doc.SelectSingleNode(nodePath);
            if (node.Tag == ReportDoc.ELE_SECTION && !SkipNode(node, filter, skipNonDefault))
            {
                // Built with destroyBehind false so the section keeps its NodePath, which the deep
                // copy below needs to find the element again.
                sec = FillSectionFromNode(node, false);
                GetSectionDeepCopy(sec, filter, skipNonDefault, false);
            }
            return sec;
        }

        /// <summary>
        /// Finds the section element again through sec.NodePath. sec must therefore carry the path
        /// that FillSectionFromNode records when destroyBehind is false.
        /// </summary>
        public void GetSectionDeepCopy(Section sec, string filter, bool skipNonDefault, bool destroyBehind)
        {
            Element node = Doc.SelectSingleNode(sec.NodePath);

            GetSectionDeepCopy(sec, filter, skipNonDefault, node, destroyBehind);
        }

        /// <summary>
        /// Walks the element's direct children in order. Token elements become tokens added to sec,
        /// and their own child elements become sub-tokens. Section elements become nested sections
        /// filled recursively; one named SECTION_HEADER is stored as sec.SectionHeader instead of
        /// as a child. With destroyBehind true each consumed element loses its attributes and
        /// children, so the XML is emptied while the object tree is built.
        /// </summary>
        private void GetSectionDeepCopy(Section sec, string filter, bool skipNonDefault, Element node, bool destroyBehind)
        {
            if (node != null)
            {
                for (Element child = node.FirstChild; child != null; child = child.NextSib)
                {
                    XMLTag tag = child.Tag;
                    if (tag == ReportDoc.ELE_TOKEN)
                    {
                        if (!SkipNode(child, filter, skipNonDefault))
                        {
                            // A token element whose type is unknown gives null and is not added,
                            // but its child elements are still parsed below.
                            var tok = FillTokenFromNode(child, destroyBehind);
                            if (tok != null)
                            {
                                sec.Add(tok);
                            }
                            // Sub-token elements are not filtered by SkipNode. They are added only
                            // when both the parent token and the child parse to a known type.
                            for (Element grandChild = child.FirstChild; grandChild != null; grandChild = grandChild.NextSib)
                            {
                                var token = FillTokenFromNode(grandChild, destroyBehind);
                                if (token != null && tok != null)
                                {
                                    tok.AddToken(token);
                                }
                            }
                            if (destroyBehind)
                            {
                                // Children are removed only after the loop above has read them.
                                child.RemoveAllChildren();
                            }
                        }
                    }
                    else if (tag == ReportDoc.ELE_SECTION && !SkipNode(child, filter, skipNonDefault))
                    {
                        var tmpSec = FillSectionFromNode(child, destroyBehind);
                        // Every nested section, including a section header, is linked to its
                        // enclosing section through Parent.
                        tmpSec.Parent = sec;
                        GetSectionDeepCopy(tmpSec, filter, skipNonDefault, child, destroyBehind);
                        if (tmpSec.Name == "SECTION_HEADER")
                        {
                            sec.SectionHeader = tmpSec;
                        }
                        else
                        {
                            sec.Add(tmpSec);
                        }
                        if (destroyBehind)
                        {
                            child.RemoveAllChildren();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Section by walking the element's attributes by index and matching each tag;
        /// unknown tags are ignored. Flags are stored as integer text and become true for any
        /// non-zero value. Width, left and top keep their raw orientation strings such as "7.5|10".
        /// With destroyBehind true no NodePath is recorded and all attributes are removed
        /// afterwards.
        /// </summary>
        public static Section FillSectionFromNode(Element node, bool destroyBehind)
        {
            if (node == null)
            {
                return null;
            }
            var sec = new Section();
            if (!destroyBehind)
            {
                sec.NodePath = GetNodePath(node);
            }
            XMLTag tag = default(XMLTag);
            string value = null;
            int i, intVal;
            // The loop stops at the first index GetAttribute rejects or at the first attribute
            // whose value is null.
            for (i = 0; node.GetAttribute(i, out tag, out value) && value != null; ++i)
            {
                if (tag == ReportDoc.ATTR_DESC)
                {
                    // Description and PrintOnlyIf are wrapped in MultiLangString. The other text
                    // attributes are stored as read.
                    sec.Description = new MultiLangString(value);
                }
                else if (tag == ReportDoc.ATTR_KEY)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.Key = intVal;
                }
                else if (tag == ReportDoc.ATTR_CURRENT_VALUE)
                {
                    sec.CurrentValue = value;
                }
                else if (tag == ReportDoc.ATTR_PRINT_ONLY_IF)
                {
                    sec.PrintOnlyIf = new MultiLangString(value);
                }
                else if (tag == ReportDoc.ATTR_NAME)
                {
                    sec.Name = value;
                }
                else if (tag == ReportDoc.ATTR_HEIGHT)
                {
                    float floatVal = 0;
                    SysConvert.StringToFloat(value, out floatVal);
                    sec.Height = floatVal;
                }
                else if (tag == ReportDoc.ATTR_WIDTH)
                {
                    sec.WidthOrientations = value;
                }
                else if (tag == ReportDoc.ATTR_TOP)
                {
                    sec.TopOrientations = value;
                }
                else if (tag == ReportDoc.ATTR_SIZE_TO_CONTENTS)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.SizeToContents = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_IS_LOGICAL)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsLogicalSection = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_GROUP_ID)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.GroupID = intVal;
                }
                else if (tag == ReportDoc.ATTR_LAST_ITERATIVE_SEC)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.LastIterativeSec = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_ITERATIVE)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsIterative = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_DATA_PATH)
                {
                    if (sec.DataPath != value)
                    {
                        sec.DataPath = value;
                    }
                }
                else if (tag == ReportDoc.ATTR_LEFT)
                {
                    sec.LeftOrientations = value;
                }
                else if (tag == ReportDoc.ATTR_KEEP_TOGETHER)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.KeepTogether = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_PAGEBREAK_BEFORE)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.PageBreakBefore = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_DATA_OPTIONS)
                {
                    sec.DataOptions = value;
                }
                else if (tag == ReportDoc.ATTR_FONT)
                {
                    // The font text is parsed by GetFont, which gives null for an empty value.
                    sec.DefaultFont = GetFont(value);
                }
                else if (tag == ReportDoc.ATTR_DOCK_RIGHT)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.DockToRight = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_PRINT_SH_FIRST_ITER)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.PrintSecHeaderFirstTime = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_PAGEBREAK_AFTER)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.PageBreakAfter = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_SUPPRESS_HEADER)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.SuppressHeader = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_SUPPRESS_FOOTER)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.SuppressFooter = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_PROFILE)
                {
                    sec.Include = value;
                }
                else if (tag == ReportDoc.ATTR_PLACE_HOLDER)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.PlaceHolder = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_FILLPAGE)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsFillPage = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_VALUE_KEY)
                {
                    sec.ValueKey = value;
                }
                else if (tag == ReportDoc.ATTR_CUSTOM_SECTION)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.CustomSection = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_SUPPRESS_IF_EMPTY)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.SuppressIfEmpty = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_NO_SHOW)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.NotShowOnUI = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_TOC)
                {
                    sec.ContentsEntry = value;
                }
                else if (tag == ReportDoc.ATTR_HORIZ_ITERATE)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.HorizontalIteration = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_PRINT_SH_EACH_ITER)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.PrintSecHeaderEachIteration = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_SUPPRESS_W_LETTERHEAD)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.SuppressWLetterhead = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_NOT_VISIBLE_ON_DEF)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.NotVisibleOnDef = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_IS_VARIATION)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsVariation = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_HAS_LANDSCAPE)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsVariation = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_IS_EBRCB)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsEBRCB = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_TABLE_CONTENT)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.TableContent = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_IS_VALUATION_ONLY)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsXVSectionOnly = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_IS_ESTIMATE_ONLY)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsEstSectionOnly = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_MAIN_PROGRESS)
                {
                    sec.MainProgress = value;
                }
                else if (tag == ReportDoc.ATTR_PAGEFOOTER)
                {
                    sec.PageFooter = value;
                }
                else if (tag == ReportDoc.ATTR_PAGE_HEADER)
                {
                    sec.PageHeader = value;
                }
                else if (tag == ReportDoc.ATTR_HELP)
                {
                    sec.YourHelp = value;
                }
                else if (tag == ReportDoc.ATTRIB_UI_EXCLUDE_FROM_PARENT_SEL_LIST)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.ExcludeFromParentSelectionList = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_IS_PROJ_COMPARISON)
                {
                    SysConvert.StringToInt(value, out intVal);
                    sec.IsProjectComparison = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_EXTERNAL_PDF)
                {
                    // The external PDF is stored as Base64 text. Malformed text makes
                    // Convert.FromBase64String throw a FormatException.
                    sec.ExternalPdf = Convert.FromBase64String(value);
                }
            }
            if (destroyBehind)
            {
                // Attributes are removed only after the loop, because the loop reads them by
                // index.
                node.RemoveAllAttributes();
            }
            return sec;
        }

        /// <summary>
        /// Fills the properties shared by every token type from the element's attributes, walking
        /// them by index. Tags it does not know are left to the type-specific fillers, which call
        /// this first. TreatAsData is reset to false beforehand, so a missing attribute means
        /// false. Unlike FillSectionFromNode, the loop does not stop at a null value.
        /// </summary>
        public static void FillTokenClassFromAttrib(Token tok, Element node, bool destroyBehind)
        {
            //set default values
            tok.TreatAsData = false;
            XMLTag tag = default(XMLTag);
            string value = null;
            int i, intVal;
            for (i = 0; node.GetAttribute(i, out tag, out value); ++i)
            {
                if (tag == ReportDoc.ATTR_CURRENT_VALUE)
                {
                    tok.CurrentValue = value;
                }
                else if (tag == ReportDoc.ATTR_KEY)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.Key = intVal;
                }
                else if (tag == ReportDoc.ATTR_PRINT_ONLY_IF)
                {
                    tok.PrintOnlyIf = value;
                }
                else if (tag == ReportDoc.ATTR_NAME)
                {
                    tok.Name = value;
                }
                else if (tag == ReportDoc.ATTR_TYPE)
                {
                    // Type text goes through TokenStringToType, which matches case-sensitively and
                    // gives Text for unknown text.
                    tok.Type = ReportDocExt.TokenStringToType(value);
                }
                else if (tag == ReportDoc.ATTR_LEFT)
                {
                    tok.LeftOrientations = value;
                }
                else if (tag == ReportDoc.ATTR_HEIGHT)
                {
                    float floatVal = 0;
                    SysConvert.StringToFloat(value, out floatVal);
                    if (tok.Height != floatVal)
                    {
                        tok.Height = floatVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_WIDTH)
                {
                    tok.WidthOrientations = value;
                }
                else if (tag == ReportDoc.ATTR_TOP)
                {
                    tok.TopOrientations = value;
                }
                else if (tag == ReportDoc.ATTR_GROUP_ID)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.GroupID = intVal;
                }
                else if (tag == ReportDoc.ATTR_DESC)
                {
                    // With destroyBehind true the description is not loaded.
                    if (!destroyBehind)
                    {
                        tok.Description = value;
                    }
                }
                else if (tag == ReportDoc.ATTR_DATA_PATH)
                {
                    if (tok.DataPath != value)
                    {
                        tok.DataPath = value;
                    }
                }
                else if (tag == ReportDoc.ATTR_TREAT_AS_DATA)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.TreatAsData = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_ITERATIVE)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.IsIterative = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_PRE_SYMBOL)
                {
                    if (tok.PreSymbol != value)
                    {
                        tok.PreSymbol = value;
                    }
                }
                else if (tag == ReportDoc.ATTR_POST_SYMBOL)
                {
                    if (tok.PostSymbol != value)
                    {
                        tok.PostSymbol = value;
                    }
                }
                else if (tag == ReportDoc.ATTR_USER_CREATED)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.UserCreated = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_CUSTOMIZE)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.Customizable = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_NOT_VISIBLE_ON_DEF)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.NotVisibleOnDef = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_NO_SHOW)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.NotShowOnUI = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_DOCK_RIGHT)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.DockToRight = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_DRAW_BORDER)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.DrawBorder = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_EVAL_TOK)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.IsEvalToken = (intVal != 0);
                }
                else if (tag == ReportDoc.ATTR_BORDER_WIDTH)
                {
                    float floatVal = 0;
                    SysConvert.StringToFloat(value, out floatVal);
                    if (tok.BorderWidth != floatVal)
                    {
                        tok.BorderWidth = floatVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_BORDER_COLOR)
                {
                    // Colours are stored as hex text and converted through HexToColor, the
                    // counterpart of the ColorToHex calls in the writers.
                    tok.BorderColor = value.HexToColor();
                }
                else if (tag == ReportDoc.ATTR_BACKGROUND_COLOR)
                {
                    tok.BackGroundColor = value.HexToColor();
                }
                else if (tag == ReportDoc.ATTR_BORDER_STYLE)
                {
                    // The stored text is compared with the current style's name first, so an
                    // unchanged value skips the switch in GetDashStyle.
                    if (tok.BorderStyle.ToString() != value)
                    {
                        tok.BorderStyle = ReportDocExt.GetDashStyle(value);
                    }
                }
                else if (tag == ReportDoc.ATTR_PROFILE)
                {
                    tok.Include = value;
                }
                else if (tag == ReportDoc.ATTR_RETURN_TYPE)
                {
                    if (tok.ReturnType != value)
                    {
                        tok.ReturnType = value;
                    }
                }
                else if (tag == ReportDoc.ATTR_LINK_PATH)
                {
                    tok.LinkPath = value;
                }
                else if (tag == ReportDoc.ATTR_EVAL_TOK_PARENT_DATA_PATH)
                {
                    tok.ParentDataPath = value;
                }
                else if (tag == ReportDoc.ATTR_HELP)
                {
                    tok.YourHelp = value;
                }
                else if (tag == ReportDoc.ATTR_IS_PROJ_COMPARISON)
                {
                    SysConvert.StringToInt(value, out intVal);
                    tok.IsProjectComparison = (intVal != 0);
                }
            }
        }

        /// <summary>
        /// Applies the common attributes first, then the text ones. Each text value is assigned
        /// only when it differs from the shared default TextToken, and otherwise the token's own
        /// initial value stays. Alignment is stored as the integer value of TextAlign, not as its
        /// name.
        /// </summary>
        public static void FillTextTokenClassFromAttrib(TextToken tok, Element node, bool destroyBehind)
        {
            FillTokenClassFromAttrib(tok, node, destroyBehind);

            AttributeList atrList = node.GetAttributes(null);
            for (int i = 0; i < atrList.Count; ++i)
            {
                string attrStr = (atrList[i]).Value;
                XMLTag tag = (atrList[i]).Tag;
                if (tag == ReportDoc.ATTR_ALIGN)
                {
                    int align;
                    SysConvert.StringToInt(attrStr, out align);
                    if ((int)_defTextTok.Alignment != align)
                    {
                        // The integer is cast straight to TextAlign, so a number outside the enum
                        // is stored as it is.
                        tok.Alignment = (TextAlign)align;
                    }
                }
                else if (tag == ReportDoc.ATTR_PRINT_BOLD)
                {
                    int intVal;
                    SysConvert.StringToInt(attrStr, out intVal);
                    bool bVal = (intVal != 0);
                    if (_defTextTok.PrintBold != bVal)
                    {
                        tok.PrintBold = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_FONT)
                {
                    // The font text is compared with the default serialised font before parsing,
                    // which avoids a FontCache lookup when the font is the default.
                    if (_defFontStyle != attrStr)
                    {
                        tok.Font = ReportDocExt.GetFont(attrStr);
                    }
                }
                else if (tag == ReportDoc.ATTR_UPPER_CASE)
                {
                    int intVal;
                    SysConvert.StringToInt(attrStr, out intVal);
                    bool bVal = (intVal != 0);
                    if (_defTextTok.ForceUpperCase != bVal)
                    {
                        tok.ForceUpperCase = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_PRINT_BARCODE)
                {
                    int intVal;
                    SysConvert.StringToInt(attrStr, out intVal);
                    bool bVal = (intVal != 0);
                    if (_defTextTok.PrintBarCode != bVal)
                    {
                        tok.PrintBarCode = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_BOLD_ONLY_IF)
                {
                    if (_defTextTok.BoldOnlyIf != attrStr)
                    {
                        tok.BoldOnlyIf = attrStr;
                    }
                }
                else if (tag == ReportDoc.ATTR_UNDERLINE_ONLY_IF)
                {
                    if (_defTextTok.UnderlineOnlyIf != attrStr)
                    {
                        tok.UnderlineOnlyIf = attrStr;
                    }
                }
                else if (tag == ReportDoc.ATTR_FONT_COLOR)
                {
                    if (_defTextTok.FontColor != attrStr.HexToColor())
                    {
                        tok.FontColor = attrStr.HexToColor();
                    }
                }
                else if (tag == ReportDoc.ATTR_USE_CODES)
                {
                    int intVal;
                    SysConvert.StringToInt(attrStr, out intVal);
                    bool bVal = (intVal != 0);
                    if (_defTextTok.UseCodes != bVal)
                    {
                        tok.UseCodes = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_WRAP_STYLE)
                {
                    if (_defTextTok.WrappingStyle.ToString() != attrStr)
                    {
                        // The name is compared first and parsed only when it differs; unknown text
                        // then becomes Wrap through GetWrapStyle.
                        tok.WrappingStyle = GetWrapStyle(attrStr);
                    }
                }
                else if (tag == ReportDoc.ATTR_PRINT_UNDERLINE)
                {
                    int intVal;
                    SysConvert.StringToInt(attrStr, out intVal);
                    bool bVal = (intVal != 0);
                    if (_defTextTok.PrintUnderline != bVal)
                    {
                        tok.PrintUnderline = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_DO_NOT_WRAP_ON)
                {
                    if (_defTextTok.DoNotWrapOn != attrStr)
                    {
                        tok.DoNotWrapOn = attrStr;
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the control type. FillTokenFromNode runs the text filler before this. A fresh
        /// ControlToken serves as the default.
        /// </summary>
        public static void FillControlTokenClassFromAttrib(ControlToken tok, Element node)
        {
            var defCTok = new ControlToken();
            int val;
            if (node.GetIntAttribute(ReportDoc.ATTR_CONTROL_TYPE, out val))
            {
                if ((int)defCTok.TypeOfControl != val)
                {
                    tok.TypeOfControl = (ControlType)val;
                }
            }
        }

        /// <summary>
        /// Text attributes are applied through FillTextTokenClassFromAttrib, then the numeric ones
        /// are compared against the shared default NumericToken. The percentage operands, their
        /// data paths and SelectedOption are read from the same element.
        /// </summary>
        public static void FillNumericTokenClassFromAttrib(NumericToken tok, Element node, bool destroyBehind)
        {
            FillTextTokenClassFromAttrib(tok, node, destroyBehind);

            AttributeList atrList = node.GetAttributes(null);
            for (int i = 0; i < atrList.Count; ++i)
            {
                string attrStr = (atrList[i]).Value;
                XMLTag tag = (atrList[i]).Tag;
                int intVal;
                bool bVal;
                if (tag == ReportDoc.ATTR_PRINT_IF_ZERO)
                {
                    SysConvert.StringToInt(attrStr, out intVal);
                    bVal = (intVal != 0);
                    if (_defNumTok.PrintIfZero != bVal)
                    {
                        tok.PrintIfZero = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_USE_COMMAS)
                {
                    SysConvert.StringToInt(attrStr, out intVal);
                    bVal = (intVal != 0);
                    if (_defNumTok.UseCommas != bVal)
                    {
                        tok.UseCommas = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_USE_PERCENTAGE)
                {
                    SysConvert.StringToInt(attrStr, out intVal);
                    bVal = (intVal != 0);
                    if (_defNumTok.UsePercentage != bVal)
                    {
                        tok.UsePercentage = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_NUM_TOKEN1)
                {
                    if (_defNumTok.TokenName1 != attrStr)
                    {
                        tok.TokenName1 = attrStr;
                    }
                }
                else if (tag == ReportDoc.ATTR_NUM_TOKEN2)
                {
                    if (_defNumTok.TokenName2 != attrStr)
                    {
                        tok.TokenName2 = attrStr;
                    }
                }
                else if (tag == ReportDoc.ATTR_NUM_TOKEN1_DATAPATH)
                {
                    if (_defNumTok.TokenName1DataPath != attrStr)
                    {
                        tok.TokenName1DataPath = attrStr;
                    }
                }
                else if (tag == ReportDoc.ATTR_NUM_TOKEN2_DATAPATH)
                {
                    if (_defNumTok.TokenName2DataPath != attrStr)
                    {
                        tok.TokenName2DataPath = attrStr;
                    }
                }
                else if (tag == ReportDoc.ATTR_DECIMAL)
                {
                    SysConvert.StringToInt(attrStr, out intVal);
                    if (_defNumTok.DecimalPlaces != intVal)
                    {
                        tok.DecimalPlaces = intVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_CURRENCY_SYMBOL)
                {
                    SysConvert.StringToInt(attrStr, out intVal);
                    bVal = (intVal != 0);
                    if (_defNumTok.CurrencySymbol != bVal)
                    {
                        tok.CurrencySymbol = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_SYMBOL_IF_NEG)
                {
                    if (_defNumTok.SymbolForNegative != attrStr)
                    {
                        tok.SymbolForNegative = attrStr;
                    }
                }
                else if (tag == ReportDoc.ATTR_STRIP_TRAILING_ZERO)
                {
                    SysConvert.StringToInt(attrStr, out intVal);
                    bVal = (intVal != 0);
                    if (_defNumTok.StripTrailingZero != bVal)
                    {
                        tok.StripTrailingZero = bVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_PERCENTAGE_OPT)
                {
                    SysConvert.StringToInt(attrStr, out intVal);
                    if (_defNumTok.SelectedOption != intVal)
                    {
                        tok.SelectedOption = intVal;
                    }
                }
                else if (tag == ReportDoc.ATTR_IS_VARIATION)
                {
                    SysConvert.StringToInt(attrStr, out intVal);
                    bVal = (intVal != 0);
                    if (_defNumTok.IsVariation != bVal)
                    {
                        tok.IsVariation = bVal;
                    }
                }
            }
        }

        /// <summary>
        /// Reads date format, the fixed date to print and the print-if-empty flag after the text
        /// attributes. Each is assigned only when it differs from a fresh DateToken.
        /// </summary>
        public static void FillDateTokenClassFromAttrib(DateToken tok, Element node, bool destroyBehind)
        {
            DateToken defDateTok = new DateToken();
            FillTextTokenClassFromAttrib(tok, node, destroyBehind);

            string attrStr;
            if (node.GetStringAttribute(ReportDoc.ATTR_DATE_FORMAT, out attrStr))
            {
                if (defDateTok.PrintDateFormat != attrStr)
                {
                    tok.PrintDateFormat = attrStr;
                }
            }
            if (node.GetStringAttribute(ReportDoc.ATTR_DATETIME_TO_PRINT, out attrStr))
            {
                if (defDateTok.DateToPrint.ToString() != attrStr)
                {
                    //6.17 .Net now offers parsing lang neut date strings - that fails to have a time - which we require 
                    var netParsedDT = DateTime.TryParse(attrStr, out var ndt) ? ndt : (DateTime?)null;
                    // Text that DateTime.TryParse accepts in the current culture is wrapped as a
                    // new XWDateTime with SaveFormat.English. Anything else is handed to
                    // XWDateTime.FromDb.
                    tok.DateToPrint = netParsedDT != null ? new XWDateTime((DateTime)netParsedDT, SaveFormat.English) :
                        XWDateTime.FromDb(attrStr);
                }
            }
            bool bVal;
            if (node.GetBoolAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY, out bVal))
            {
                if (defDateTok.PrintIfEmpty != bVal)
                {
                    tok.PrintIfEmpty = bVal;
                }
            }
        }

        /// <summary>
        /// Reads the time format, the time to print and the print-if-empty flag after the text
        /// attributes. Each is assigned only when it differs from a fresh TimeToken.
        /// </summary>
        public static void FillTimeTokenClassFromAttrib(TimeToken tok, Element node, bool destroyBehind)
        {
            TimeToken defTimeTok = new TimeToken();
            FillTextTokenClassFromAttrib(tok, node, destroyBehind);

            string attrStr;
            TimeFormat timeFormat;
            if (node.GetStringAttribute(ReportDoc.ATTR_TIME_FORMAT, out attrStr))
            {
                timeFormat = ReportDocExt.GetTimeFormat(attrStr);
                if (defTimeTok.PrintTimeFormat != timeFormat)
                {
                    tok.PrintTimeFormat = timeFormat;
                }
            }
            XWDateTime tempTime;
            // The time to print is read from the current-value attribute through
            // XWDateTime.FromDb. If that throws, the empty catch below keeps the token's existing
            // time.
            if (node.GetStringAttribute(ReportDoc.ATTR_CURRENT_VALUE, out attrStr))
            {
                try
                {
                    tempTime = XWDateTime.FromDb(attrStr);
                    if (defTimeTok.TimeToPrint != tempTime)
                    {
                        tok.TimeToPrint = tempTime;
                    }
                }
                catch { }
            }
            bool bVal;
            if (node.GetBoolAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY, out bVal))
            {
                if (defTimeTok.PrintIfEmpty != bVal)
                {
                    tok.PrintIfEmpty = bVal;
                }
            }
        }

        /// <summary>
        /// Reads the date format, the time format and the print-if-empty flag after the text
        /// attributes, compared against a fresh DateTimeToken. No fixed date or time is read here.
        /// </summary>
        public static void FillDateTimeTokenClassFromAttrib(DateTimeToken tok, Element node, bool destroyBehind)
        {
            DateTimeToken defDateTmTok = new DateTimeToken();
            FillTextTokenClassFromAttrib(tok, node, destroyBehind);

            string attrStr;
            if (node.GetStringAttribute(ReportDoc.ATTR_DATE_FORMAT, out attrStr))
            {
                if (defDateTmTok.PrintDateFormat != attrStr)
                {
                    tok.PrintDateFormat = attrStr;
                }
            }
            TimeFormat timeFormat;
            if (node.GetStringAttribute(ReportDoc.ATTR_TIME_FORMAT, out attrStr))
            {
                timeFormat = ReportDocExt.GetTimeFormat(attrStr);
                if (defDateTmTok.PrintTimeFormat != timeFormat)
                {
                    tok.PrintTimeFormat = timeFormat;
                }
            }
            bool bVal;
            if (node.GetBoolAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY, out bVal))
            {
                if (defDateTmTok.PrintIfEmpty != bVal)
                {
                    tok.PrintIfEmpty = bVal;
                }
            }
        }

        /// <summary>
        /// Check tokens take the common attributes only, not the text ones, and then read the mark
        /// type, colour, checked state and value reversal.
        /// </summary>
        public static void FillCheckTokenClassFromAttrib(CheckToken tok, Element node, bool destroyBehind)
        {
            CheckToken defCheckTok = new CheckToken();
            FillTokenClassFromAttrib(tok, node, destroyBehind);

            string attrStr;
            if (node.GetStringAttribute(ReportDoc.ATTR_CHECK_TYPE, out attrStr))
            {
                if (defCheckTok.MarkType.ToString() != attrStr)
                {
                    tok.MarkType = GetCheckType(attrStr);
                }
            }
            if (node.GetStringAttribute(ReportDoc.ATTR_CHECK_COLOR, out attrStr))
            {
                if (defCheckTok.CheckColor != attrStr.HexToColor())
                {
                    tok.CheckColor = attrStr.HexToColor();
                }
            }
            bool bVal;
            if (node.GetBoolAttribute(ReportDoc.ATTR_CHECKIT, out bVal))
            {
                if (defCheckTok.CheckIt != bVal)
                {
                    tok.CheckIt = bVal;
                }
            }
            if (node.GetBoolAttribute(ReportDoc.ATTR_REVERSE_VALUE, out bVal))
            {
                if (defCheckTok.ReverseValue != bVal)
                {
                    tok.ReverseValue = bVal;
                }
            }
        }

        /// <summary>
        /// Reads the line attributes after the common ones. Height and background colour are read a
        /// second time here, as a double and as hex text, and they replace what the common filler
        /// set only when they differ from a fresh LineToken.
        /// </summary>
        public static void FillLineTokenClassFromAttrib(LineToken tok, Element node, bool destroyBehind)
        {
            LineToken defLineTok = new LineToken();
            FillTokenClassFromAttrib(tok, node, destroyBehind);

            string attrStr;
            if (node.GetStringAttribute(Core.Data.ReportDoc.ATTR_LINE_COLOR, out attrStr))
            {
                if (defLineTok.LineColor != attrStr.HexToColor())
                {
                    tok.LineColor = attrStr.HexToColor();
                }
            }
            LineDirection direction;
            if (node.GetStringAttribute(ReportDoc.ATTR_LINE_DIRECTION, out attrStr))
            {
                direction = ReportDocExt.GetLineDirection(attrStr);
                if (defLineTok.Direction != direction)
                {
                    tok.Direction = direction;
                }
            }
            bool bVal;
            if (node.GetBoolAttribute(ReportDoc.ATTR_FILL_SECTION, out bVal))
            {
                if (defLineTok.FillSection != bVal)
                {
                    tok.FillSection = bVal;
                }
            }
            double douVal;
            if (node.GetDoubleAttribute(ReportDoc.ATTR_LINE_HEIGHT, out douVal))
            {
                // Attribute doubles are narrowed to float before they are compared with the
                // default.
                var floatVal = (float)douVal;
                if (defLineTok.LineHeight != floatVal)
                {
                    tok.LineHeight = floatVal;
                }
            }
            if (node.GetDoubleAttribute(ReportDoc.ATTR_HEIGHT, out douVal))
            {
                var floatVal = (float)douVal;
                if (defLineTok.Height != floatVal)
                {
                    tok.Height = floatVal;
                }
            }
            if (node.GetStringAttribute(ReportDoc.ATTR_BACKGROUND_COLOR, out attrStr))
            {
                var bgColor = attrStr.HexToColor();
                if (defLineTok.BackGroundColor != bgColor)
                {
                    tok.BackGroundColor = bgColor;
                }
            }
        }

        /// <summary>
        /// Unlike the other fillers, this reads the label's own attributes first and runs
        /// FillTextTokenClassFromAttrib last.
        /// </summary>
        public static void FillLabelTokenClassFromAttrib(LabelToken tok, Element node, bool destroyBehind)
        {
            LabelToken defLblTok = new LabelToken();
            string attrStr;
            if (node.GetStringAttribute(ReportDoc.ATTR_TEXT, out attrStr))
            {
                if (defLblTok.Text.ToString() != attrStr)
                {
                    tok.Text = new MultiLangString(attrStr);
                }
            }
            if (node.GetStringAttribute(ReportDoc.ATTR_ASSOCIATE_NAME, out attrStr))
            {
                if (defLblTok.AssociatedTokenName != attrStr)
                {
                    tok.AssociatedTokenName = attrStr;
                }
            }
            if (!destroyBehind)
            {
                //we may not need to load the desc attribute if all we are doing
                // is copying tokens, thus here we skip it for extra speed
                if (node.GetStringAttribute(ReportDoc.ATTR_ASSOCIATE_DESC, out attrStr))
                {
                    if (defLblTok.AssociatedTokenDesc != attrStr)
                    {
                        tok.AssociatedTokenDesc = attrStr;
                    }
                }
            }
            bool bVal;
            if (node.GetBoolAttribute(ReportDoc.ATTR_DONT_PRINT, out bVal))
            {
                if (defLblTok.DontPrint != bVal)
                {
                    tok.DontPrint = bVal;
                }
            }
            FillTextTokenClassFromAttrib(tok, node, destroyBehind);
        }

        /// <summary>
        /// Reads size mode, Base64 image bytes, alignment and the don't-print flag after the common
        /// attributes. These are applied without comparing against a default, and DontPrint is only
        /// ever set to true here, never cleared.
        /// </summary>
        public static void FillGraphicTokenClassFromAttrib(GraphicToken tok, Element node, bool destroyBehind)
        {
            FillTokenClassFromAttrib(tok, node, destroyBehind);
            string attrStr;
            if (node.GetStringAttribute(ReportDoc.ATTR_SIZE_MODE, out attrStr))
            {
                tok.SizeMode = ReportDocExt.GetSizeMode(attrStr);
            }
            if (node.GetStringAttribute(ReportDoc.ATTR_IMAGE, out attrStr))
            {
                // Malformed Base64 text makes Convert.FromBase64String throw.
                var data = Convert.FromBase64String(attrStr);
                tok.ImageBytes = data;
            }
            if (node.GetStringAttribute(ReportDoc.ATTR_IMAGE_ALIGN, out attrStr))
            {
                tok.ImageAlign = ReportDocExt.GetImageAlign(attrStr);
            }
            bool bVal;
            if (node.GetBoolAttribute(ReportDoc.ATTR_DONT_PRINT, out bVal))
            {
                if (bVal)
                {
                    tok.DontPrint = true;
                }
            }
        }

        /// <summary>
        /// A watermark is read as a graphic token plus a scale percentage.
        /// </summary>
        public static void FillWatermarkTokenClassFromAttrib(WatermarkToken tok, Element node, bool destroyBehind)
        {
            FillGraphicTokenClassFromAttrib(tok, node, destroyBehind);
            int intVal;
            if (node.GetIntAttribute(ReportDoc.ATTR_SCALE, out intVal))
            {
                tok.ScalePercentage = intVal;
            }
        }

        /// <summary>
        /// Reads the common attributes, then passes a non-empty CurrentValue to SetProperties. An
        /// empty value leaves the sketch's properties as constructed.
        /// </summary>
        public static void FillSketchTokenClassFromAttrib([NotNull] SketchToken tok, [NotNull] Element node, bool destroyBehind)
        {
            FillTokenClassFromAttrib(tok, node, destroyBehind);
            if (!string.IsNullOrEmpty(tok.CurrentValue))
            {
                tok.SetProperties(tok.CurrentValue);
            }
        }

        #endregion Fill Class From Node Procedures

        #region Fill Node From Class Procedures

        /// <summary>
        /// Writes the section's attributes into a new element. That element is either appended as
        /// the last child of the element found by nodePath and Name equal to attrib, or inserted
        /// right after that element among its siblings. Only attributes are written; the section's
        /// tokens and nested sections are not added here.
        /// </summary>
        public void AddSectionNodesToDoc(bool addChild, Section addSec, string nodePath, string attrib)
        {
            Element node = FillNodeFromSection(addSec);
            Element nodeParent = Doc.GetSingleNodeByAttribute(nodePath, ReportDoc.ATTR_NAME.GetTagName(), attrib);
            if (addChild)
            {
                nodeParent.AppendChild(node);
            }
            else
            {
                // InsertChild inserts before its first argument, so passing NextSib places the new
                // section right after nodeParent.
                nodeParent.Parent.InsertChild(nodeParent.NextSib, node);
            }
        }

        /// <summary>
        /// Creates a new, uniquely named token element of the given type and places it. With no
        /// reference token it is appended to the section at nodePath named attrib. Otherwise it
        /// goes just before or just after the reference token's element. tok is then replaced with
        /// a token parsed from the new element, so the caller gets a fresh object with NodePath
        /// set; node returns the element itself.
        /// </summary>
        public void AddTokenNodeToDoc(ref TokenBase tok, out Element node, TokenType type, string nodePath, string attrib, bool insertBefore)
        {
            // Name checks in AddNewTokenNameToNode run against this path, the token children of
            // the section.
            string newPath = nodePath + "/T";
            node = CreateNodeFromTokenType(type, newPath);
            if (tok == null)
            {
                Element nodeParent = Doc.GetSingleNodeByAttribute(nodePath, ReportDoc.ATTR_NAME.GetTagName(), attrib);
                nodeParent.AppendChild(node);
            }
            else
            {
                Element parent = GetNodeFromObject(tok);
                if (insertBefore)
                {
                    parent.Parent.InsertChild(parent, node);
                }
                else
                {
                    // When the reference token has no next sibling, appending puts the new element
                    // after it just the same.
                    if (parent.NextSib != null)
                    {
                        parent.Parent.InsertChild(parent.NextSib, node);
                    }
                    else
                    {
                        parent.Parent.AppendChild(node);
                    }
                }
            }
            // The caller's token reference is replaced, so an object passed in as the reference is
            // no longer held through tok.
            tok = FillTokenFromNode(node, false);
        }

        /// <summary>
        /// Caching of previous token type lookup improved performance by almost 1/3 with huge estimates.
        /// </summary>
        private Dictionary<string, string> _tokenTypeLookupCache = new Dictionary<string, string>();
        /// <summary>
        /// Finds a token's type from its Key when the element has no Type attribute. It scans every
        /// root child named LOOKUP for an entry with that Key and returns its Type upper-cased.
        /// Results are cached per instance, misses included as an empty string, and the cache is
        /// only ever added to here. A LOOKUP change made after the first query for a key is
        /// therefore not seen.
        /// </summary>
        private string GetTokenTypeFromLookup(string key)
        {
            if (_tokenTypeLookupCache.TryGetValue(key, out string value)) return value;

            Element head = Doc.HeadElement;
            for (Element child = head.FirstChild; child != null; child = child.NextSib)
            {
                if (child.GetStringAttribute(ReportDoc.ATTR_NAME) == "LOOKUP")
                {
                    for (Element lookup = child.FirstChild; lookup != null; lookup = lookup.NextSib)
                    {
                        if (lookup.GetStringAttribute(ReportDoc.ATTR_KEY) == key)
                        {
                            if (lookup.GetStringAttribute(ReportDoc.ATTR_TYPE, out string val))
                            {
                                value = val.ToUpper();
                                // Add cannot meet an existing key here, because TryGetValue above
                                // just missed this key.
                                _tokenTypeLookupCache.Add(key, value);
                                return value;
                            }
                        }
                    }
                }
            }
            _tokenTypeLookupCache.Add(key, "");
            return "";
        }

        /// <summary>
        /// Picks the token class from the element's Type attribute, upper-cased, or from the LOOKUP
        /// entry for its Key when Type is missing. It then constructs that class and runs the
        /// matching filler chain. A missing or unknown type returns null. With destroyBehind false
        /// the token's NodePath is set from the element; with it true the element's attributes are
        /// removed after reading.
        /// </summary>
        public Token FillTokenFromNode(Element node, bool destroyBehind)
        {
            string attrStr;
            if (!node.GetStringAttribute(ReportDoc.ATTR_TYPE, out attrStr))
            {
                if (node.GetStringAttribute(ReportDoc.ATTR_KEY, out attrStr))
                {
                    attrStr = GetTokenTypeFromLookup(attrStr);
                }
            }
            else
            {
                attrStr = attrStr.ToUpper();
            }

            Token retVal;
            switch (attrStr)
            {
                case "CONTROL":
                    var ctok = new ControlToken();
                    // A control token takes the text attributes as well as its control type.
                    FillTextTokenClassFromAttrib(ctok, node, destroyBehind);
                    FillControlTokenClassFromAttrib(ctok, node);
                    retVal = ctok;
                    break;
                case "TEXT":
                    var ttok = new TextToken();
                    FillTextTokenClassFromAttrib(ttok, node, destroyBehind);
                    retVal = ttok;
                    break;
                case "NUMERIC":
                    var ntok = new NumericToken();
                    FillNumericTokenClassFromAttrib(ntok, node, destroyBehind);
                    retVal = ntok;
                    break;
                case "DATE":
                    var dtok = new DateToken();
                    FillDateTokenClassFromAttrib(dtok, node, destroyBehind);
                    retVal = dtok;
                    break;
                case "TIME":
                    var timetok = new TimeToken();
                    FillTimeTokenClassFromAttrib(timetok, node, destroyBehind);
                    retVal = timetok;
                    break;
                case "DATETIME":
                    var datetok = new DateTimeToken();
                    FillDateTimeTokenClassFromAttrib(datetok, node, destroyBehind);
                    retVal = datetok;
                    break;
                case "CHECK":
                    var chktok = new CheckToken();
                    FillCheckTokenClassFromAttrib(chktok, node, destroyBehind);
                    retVal = chktok;
                    break;
                case "LINE":
                    var ltok = new LineToken();
                    FillLineTokenClassFromAttrib(ltok, node, destroyBehind);
                    retVal = ltok;
                    break;
                case "LABEL":
                    var lbltok = new LabelToken();
                    FillLabelTokenClassFromAttrib(lbltok, node, destroyBehind);
                    retVal = lbltok;
                    break;
                case "GRAPHIC":
                    var gtok = new GraphicToken();
                    FillGraphicTokenClassFromAttrib(gtok, node, destroyBehind);
                    retVal = gtok;
                    break;
                case "WATERMARK":
                    var wtok = new WatermarkToken();
                    FillWatermarkTokenClassFromAttrib(wtok, node, destroyBehind);
                    retVal = wtok;
                    break;
                case "SKETCH":
                    var stok = new SketchToken();
                    FillSketchTokenClassFromAttrib(stok, node, destroyBehind);
                    retVal = stok;
                    break;
                // A type the switch does not know returns null before any attribute is removed,
                // even when destroyBehind is true.
                default:
                    //token type in process doc doesn't exist in definition
                    return null;
            }
            if (!destroyBehind)
            {
                retVal.NodePath = GetNodePath(node);
                retVal.NodePath = ReportDoc.AddPathAttrib(retVal.NodePath,
                    ReportDoc.ATTR_NAME.GetTagName(), retVal.Name);
            }
            else
            {
                // Attributes are removed only after every filler in the chain has read them.
                node.RemoveAllAttributes();
            }
            return retVal;
        }

        /// <summary>
        /// Creates a new section element from the document and writes the section's attributes into
        /// it. The element is returned unattached.
        /// </summary>
        [NotNull]
        public Element FillNodeFromSection(Section sec)
        {
            var node = Doc.CreateElement(ReportDoc.ELE_SECTION);
            FillNodeFromSection(node, sec);
            return node;
        }

        /// <summary>
        /// Writes a section's attributes into an existing element in a sparse form. Most properties
        /// are written only when they differ from a fresh Section and are removed otherwise, so
        /// defaults do not appear in the XML and stale values are cleared when an element is
        /// reused. Name and description are always written. Afterwards every token child whose Name
        /// starts with Tok is removed.
        /// </summary>
        public static void FillNodeFromSection([NotNull] Element node, Section sec)
        {
            var defSec = new Section();
            node.WriteAttribute(ReportDoc.ATTR_NAME, sec.Name);
            node.WriteAttribute(ReportDoc.ATTR_DESC, sec.Description.ToString());
            var tempValue = sec.TopOrientations;
            if (defSec.TopOrientations != tempValue)
            {
                node.WriteAttribute(ReportDoc.ATTR_TOP, tempValue);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_TOP);
            }
            if (defSec.Height != sec.Height)
            {
                node.WriteAttribute(ReportDoc.ATTR_HEIGHT, sec.Height);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_HEIGHT);
            }
            tempValue = sec.WidthOrientations;
            if (defSec.WidthOrientations != tempValue)
            {
                node.WriteAttribute(ReportDoc.ATTR_WIDTH, tempValue);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_WIDTH);
            }

            tempValue = sec.LeftOrientations;
            if (defSec.LeftOrientations != tempValue)
            {
                node.WriteAttribute(ReportDoc.ATTR_LEFT, tempValue);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_LEFT);
            }

            if (defSec.PageBreakBefore != sec.PageBreakBefore)
            {
                node.WriteAttribute(ReportDoc.ATTR_PAGEBREAK_BEFORE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PAGEBREAK_BEFORE);
            }
            if (defSec.CurrentValue != sec.CurrentValue)
            {
                node.WriteAttribute(ReportDoc.ATTR_CURRENT_VALUE, sec.CurrentValue);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CURRENT_VALUE);
            }
            if (defSec.PageBreakAfter != sec.PageBreakAfter)
            {
                node.WriteAttribute(ReportDoc.ATTR_PAGEBREAK_AFTER, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PAGEBREAK_AFTER);
            }
            if (defSec.SuppressHeader != sec.SuppressHeader)
            {
                node.WriteAttribute(ReportDoc.ATTR_SUPPRESS_HEADER, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_SUPPRESS_HEADER);
            }
            if (defSec.SuppressFooter != sec.SuppressFooter)
            {
                node.WriteAttribute(ReportDoc.ATTR_SUPPRESS_FOOTER, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_SUPPRESS_FOOTER);
            }

            // Fonts are compared in their serialised text form rather than as Font objects.
            string fontStyleStr = ReportDocExt.GetFontStyle(sec.DefaultFont);
            tempValue = ReportDocExt.GetFontStyle(defSec.DefaultFont);

            if (tempValue != fontStyleStr)
            {
                node.WriteAttribute(ReportDoc.ATTR_FONT, fontStyleStr);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_FONT);
            }
            if (sec.Include != defSec.Include)
            {
                node.WriteAttribute(ReportDoc.ATTR_PROFILE, sec.Include);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PROFILE);
            }
            // These flags are written when set and removed when clear, without looking at defSec.
            if (sec.PlaceHolder)
            {
                node.WriteAttribute(ReportDoc.ATTR_PLACE_HOLDER, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PLACE_HOLDER);
            }
            if (sec.IsIterative)
            {
                node.WriteAttribute(ReportDoc.ATTR_ITERATIVE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_ITERATIVE);
            }
            if (sec.IsFillPage)
            {
                node.WriteAttribute(ReportDoc.ATTR_FILLPAGE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_FILLPAGE);
            }
            if (defSec.DataOptions != sec.DataOptions)
            {
                node.WriteAttribute(ReportDoc.ATTR_DATA_OPTIONS, sec.DataOptions);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DATA_OPTIONS);
            }
            if (defSec.DataPath != sec.DataPath)
            {
                node.WriteAttribute(ReportDoc.ATTR_DATA_PATH, sec.DataPath);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DATA_PATH);
            }
            if (defSec.ValueKey != sec.ValueKey)
            {
                node.WriteAttribute(ReportDoc.ATTR_VALUE_KEY, sec.ValueKey);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_VALUE_KEY);
            }
            if (sec.SizeToContents)
            {
                node.WriteAttribute(ReportDoc.ATTR_SIZE_TO_CONTENTS, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_SIZE_TO_CONTENTS);
            }
            if (sec.KeepTogether)
            {
                node.WriteAttribute(ReportDoc.ATTR_KEEP_TOGETHER, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_KEEP_TOGETHER);
            }
            if (sec.CustomSection)
            {
                node.WriteAttribute(ReportDoc.ATTR_CUSTOM_SECTION, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CUSTOM_SECTION);
            }
            // A GroupID of 0 or below leaves no attribute.
            if (sec.GroupID > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_GROUP_ID, sec.GroupID);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_GROUP_ID);
            }
            if (sec.LastIterativeSec)
            {
                node.WriteAttribute(ReportDoc.ATTR_LAST_ITERATIVE_SEC, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_LAST_ITERATIVE_SEC);
            }
            // Only the cleared state is stored, as an explicit false written through
            // WriteAttributeEmptyIsSig. A set flag removes the attribute, so reading it back
            // leaves the Section's initial value.
            if (!sec.SuppressIfEmpty)
            {
                node.WriteAttributeEmptyIsSig(ReportDoc.ATTR_SUPPRESS_IF_EMPTY, false);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_SUPPRESS_IF_EMPTY);
            }
            // PrintOnlyIf is kept whenever its text form is non-empty.
            if (sec.PrintOnlyIf.ToString().Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_ONLY_IF, sec.PrintOnlyIf.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_ONLY_IF);
            }
            if (sec.NotShowOnUI)
            {
                node.WriteAttribute(ReportDoc.ATTR_NO_SHOW, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_NO_SHOW);
            }
            if (sec.IsLogicalSection)
            {
                node.WriteAttribute(ReportDoc.ATTR_IS_LOGICAL, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IS_LOGICAL);
            }
            if (sec.ContentsEntry.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_TOC, sec.ContentsEntry);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_TOC);
            }
            if (sec.HorizontalIteration)
            {
                node.WriteAttribute(ReportDoc.ATTR_HORIZ_ITERATE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_HORIZ_ITERATE);
            }
            if (sec.PrintSecHeaderFirstTime)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_SH_FIRST_ITER, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_SH_FIRST_ITER);
            }
            if (sec.PrintSecHeaderEachIteration)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_SH_EACH_ITER, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_SH_EACH_ITER);
            }
            if (sec.SuppressWLetterhead)
            {
                node.WriteAttribute(ReportDoc.ATTR_SUPPRESS_W_LETTERHEAD, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_SUPPRESS_W_LETTERHEAD);
            }
            if (defSec.NotVisibleOnDef != sec.NotVisibleOnDef)
            {
                node.WriteAttribute(ReportDoc.ATTR_NOT_VISIBLE_ON_DEF, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_NOT_VISIBLE_ON_DEF);
            }
            if (defSec.IsVariation != sec.IsVariation)
            {
                node.WriteAttribute(ReportDoc.ATTR_IS_VARIATION, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IS_VARIATION);
            }
            if (defSec.IsEBRCB != sec.IsEBRCB)
            {
                node.WriteAttribute(ReportDoc.ATTR_IS_EBRCB, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IS_EBRCB);
            }
            if (defSec.TableContent != sec.TableContent)
            {
                node.WriteAttribute(ReportDoc.ATTR_TABLE_CONTENT, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_TABLE_CONTENT);
            }
            if (defSec.IsXVSectionOnly != sec.IsXVSectionOnly)
            {
                node.WriteAttribute(ReportDoc.ATTR_IS_VALUATION_ONLY, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IS_VALUATION_ONLY);
            }
            if (defSec.IsEstSectionOnly != sec.IsEstSectionOnly)
            {
                node.WriteAttribute(ReportDoc.ATTR_IS_ESTIMATE_ONLY, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IS_ESTIMATE_ONLY);
            }
            if (defSec.Key != sec.Key)
            {
                node.WriteAttribute(ReportDoc.ATTR_KEY, sec.Key);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_KEY);
            }
            if (sec.MainProgress.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_MAIN_PROGRESS, sec.MainProgress);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_MAIN_PROGRESS);
            }
            if (defSec.DockToRight != sec.DockToRight)
            {
                node.WriteAttribute(ReportDoc.ATTR_DOCK_RIGHT, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DOCK_RIGHT);
            }
            if (sec.PageFooter.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_PAGEFOOTER, sec.PageFooter);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PAGEFOOTER);
            }
            if (sec.PageHeader.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_PAGE_HEADER, sec.PageHeader);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PAGE_HEADER);
            }
            if (sec.YourHelp.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_HELP, sec.YourHelp);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_HELP);
            }
            if (defSec.ExcludeFromParentSelectionList != sec.ExcludeFromParentSelectionList)
            {
                node.WriteAttribute(ReportDoc.ATTRIB_UI_EXCLUDE_FROM_PARENT_SEL_LIST, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTRIB_UI_EXCLUDE_FROM_PARENT_SEL_LIST);
            }
            if (defSec.IsProjectComparison != sec.IsProjectComparison)
            {
                node.WriteAttribute(ReportDoc.ATTR_IS_PROJ_COMPARISON, sec.IsProjectComparison);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IS_PROJ_COMPARISON);
            }
            if (sec.ExternalPdf != null && sec.ExternalPdf.Length > 0)
            {
                // The external PDF bytes are stored as Base64; null or empty bytes remove the
                // attribute.
                node.WriteAttribute(ReportDoc.ATTR_EXTERNAL_PDF, Convert.ToBase64String(sec.ExternalPdf, 0, sec.ExternalPdf.Length));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_EXTERNAL_PDF);
            }

            // if we are replacing the section we must delete the previous tokens in this new section
            for (var child = node.FirstChild; child != null;)
            {
                // The next sibling is saved first, so the walk can continue after the current
                // child is removed.
                var next = child.NextSib;
                // Only token children whose Name starts with Tok are removed; other tokens and
                // nested sections stay.
                if (child.Tag == ReportDoc.ELE_TOKEN && child.GetStringAttribute(ReportDoc.ATTR_NAME).StartsWith("Tok"))
                {
                    node.RemoveChild(child);
                }
                child = next;
            }
        }

        /// <summary>
        /// Writes the attributes common to all tokens, sparse against a fresh Token, then rebuilds
        /// the element's children from tok.Children. Name and Type are always written. Description
        /// is written for every type except LABEL, whose text goes in the Text attribute instead.
        /// </summary>
        private void FillTokenNodeFromToken(Element node, Token  tok, string type)
        {
            var defTok = new Token();
            node.WriteAttribute(ReportDoc.ATTR_NAME, tok.Name);
            if (!type.Equals("LABEL"))
            {
                node.WriteAttribute(ReportDoc.ATTR_DESC, tok.Description);
            }
            node.WriteAttribute(ReportDoc.ATTR_TYPE, type);
            if (defTok.DockToRight != tok.DockToRight)
            {
                node.WriteAttribute(ReportDoc.ATTR_DOCK_RIGHT, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DOCK_RIGHT);
            }
            if (defTok.Height != tok.Height)
            {
                // Height is formatted with EngNumFmtNoSep, the same format WriteElementAttribute
                // uses for widths.
                node.WriteAttribute(ReportDoc.ATTR_HEIGHT, tok.Height.ToString(NumberFormats.EngNumFmtNoSep));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_HEIGHT);
            }
            var tempStr = tok.WidthOrientations;
            if (defTok.WidthOrientations != tempStr)
            {
                node.WriteAttribute(ReportDoc.ATTR_WIDTH, tempStr);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_WIDTH);
            }
            tempStr = tok.TopOrientations;
            if (defTok.TopOrientations != tempStr)
            {
                node.WriteAttribute(ReportDoc.ATTR_TOP, tempStr);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_TOP);
            }
            tempStr = tok.LeftOrientations;
            if (defTok.LeftOrientations != tempStr)
            {
                node.WriteAttribute(ReportDoc.ATTR_LEFT, tempStr);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_LEFT);
            }
            if (tok.DrawBorder)
            {
                node.WriteAttribute(ReportDoc.ATTR_DRAW_BORDER, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DRAW_BORDER);
            }
            if (tok.IsEvalToken)
            {
                node.WriteAttribute(ReportDoc.ATTR_EVAL_TOK, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_EVAL_TOK);
            }
            if (defTok.BorderWidth != tok.BorderWidth)
            {
                node.WriteAttribute(ReportDoc.ATTR_BORDER_WIDTH, tok.BorderWidth);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_BORDER_WIDTH);
            }
            if (defTok.BorderColor != tok.BorderColor)
            {
                node.WriteAttribute(ReportDoc.ATTR_BORDER_COLOR, tok.BorderColor.ColorToHex(false));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_BORDER_COLOR);
            }
            if (defTok.BackGroundColor != tok.BackGroundColor)
            {
                node.WriteAttribute(ReportDoc.ATTR_BACKGROUND_COLOR, tok.BackGroundColor.ColorToHex(false));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_BACKGROUND_COLOR);
            }
            if (defTok.BorderStyle != tok.BorderStyle)
            {
                node.WriteAttribute(ReportDoc.ATTR_BORDER_STYLE, tok.BorderStyle.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_BORDER_STYLE);
            }
            if (tok.UserCreated)
            {
                node.WriteAttribute(ReportDoc.ATTR_USER_CREATED, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_USER_CREATED);
            }
            if (defTok.ReturnType != tok.ReturnType)
            {
                node.WriteAttribute(ReportDoc.ATTR_RETURN_TYPE, tok.ReturnType);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_RETURN_TYPE);
            }
            if (defTok.IsIterative != tok.IsIterative)
            {
                node.WriteAttribute(ReportDoc.ATTR_ITERATIVE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_ITERATIVE);
            }
            if (defTok.DataPath != tok.DataPath)
            {
                node.WriteAttribute(ReportDoc.ATTR_DATA_PATH, tok.DataPath);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DATA_PATH);
            }
            if (tok.Include != defTok.Include)
            {
                node.WriteAttribute(ReportDoc.ATTR_PROFILE, tok.Include);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PROFILE);
            }
            if (tok.Customizable)
            {
                node.WriteAttribute(ReportDoc.ATTR_CUSTOMIZE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CUSTOMIZE);
            }
            if (defTok.PreSymbol != tok.PreSymbol)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRE_SYMBOL, tok.PreSymbol);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRE_SYMBOL);
            }
            if (defTok.PostSymbol != tok.PostSymbol)
            {
                node.WriteAttribute(ReportDoc.ATTR_POST_SYMBOL, tok.PostSymbol);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_POST_SYMBOL);
            }
            if (tok.TreatAsData)
            {
                node.WriteAttribute(ReportDoc.ATTR_TREAT_AS_DATA, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_TREAT_AS_DATA);
            }
            if (tok.GroupID > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_GROUP_ID, tok.GroupID);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_GROUP_ID);
            }
            if (tok.PrintOnlyIf.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_ONLY_IF, tok.PrintOnlyIf);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_ONLY_IF);
            }
            if (tok.LinkPath.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_LINK_PATH, tok.LinkPath);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_LINK_PATH);
            }
            if (defTok.CurrentValue != tok.CurrentValue)
            {
                node.WriteAttribute(ReportDoc.ATTR_CURRENT_VALUE, tok.CurrentValue);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CURRENT_VALUE);
            }
            if (defTok.NotVisibleOnDef != tok.NotVisibleOnDef)
            {
                node.WriteAttribute(ReportDoc.ATTR_NOT_VISIBLE_ON_DEF, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_NOT_VISIBLE_ON_DEF);
            }
            if (tok.NotShowOnUI)
            {
                node.WriteAttribute(ReportDoc.ATTR_NO_SHOW, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_NO_SHOW);
            }
            if (defTok.Key != tok.Key)
            {
                node.WriteAttribute(ReportDoc.ATTR_KEY, tok.Key);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_KEY);
            }
            if (defTok.ParentDataPath != tok.ParentDataPath)
            {
                node.WriteAttribute(ReportDoc.ATTR_EVAL_TOK_PARENT_DATA_PATH, tok.ParentDataPath);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_EVAL_TOK_PARENT_DATA_PATH);
            }
            if (tok.YourHelp.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_HELP, tok.YourHelp);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_HELP);
            }
            if (defTok.IsProjectComparison != tok.IsProjectComparison)
            {
                node.WriteAttribute(ReportDoc.ATTR_IS_PROJ_COMPARISON, tok.IsProjectComparison);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IS_PROJ_COMPARISON);
            }
            // All existing child elements are removed before rewriting, so sub-tokens no longer in
            // tok.Children do not survive. Children that are not Token objects are not written.
            node.RemoveAllChildren();
            foreach (var child in tok.Children)
            {
                if (child is Token)
                {
                    var childNode = Doc.CreateElement(ReportDoc.ELE_TOKEN);
                    // Each child token is written through FillNodeFromToken, so nested tokens of
                    // any class get their full writer.
                    FillNodeFromToken(childNode, child);
                    node.AppendChild(childNode);
                }
            }
        }

        /// <summary>
        /// Control tokens take all text attributes plus the control type, stored as its integer
        /// value.
        /// </summary>
        private void FillControlNodeFromToken(Element node, ControlToken tok, string type)
        {
            var defCTok = new ControlToken();
            FillTextNodeFromToken(node, tok, type);
            if (defCTok.TypeOfControl != tok.TypeOfControl)
            {
                node.WriteAttribute(ReportDoc.ATTR_CONTROL_TYPE, (int)tok.TypeOfControl);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CONTROL_TYPE);
            }
        }

        /// <summary>
        /// Text attributes are compared against the shared default TextToken and its serialised
        /// font. Alignment is written as the integer value of TextAlign, which matches the integer
        /// parse in FillTextTokenClassFromAttrib.
        /// </summary>
        private void FillTextNodeFromToken(Element node, TextToken tok, string type)
        {
            FillTokenNodeFromToken(node, tok, type);
            if (_defFontStyle != GetFontStyle(tok.Font))
            {
                node.WriteAttribute(ReportDoc.ATTR_FONT, GetFontStyle(tok.Font));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_FONT);
            }
            if (_defTextTok.FontColor != tok.FontColor)
            {
                node.WriteAttribute(ReportDoc.ATTR_FONT_COLOR, tok.FontColor.ColorToHex(false));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_FONT_COLOR);
            }
            if (_defTextTok.WrappingStyle != tok.WrappingStyle)
            {
                node.WriteAttribute(ReportDoc.ATTR_WRAP_STYLE, tok.WrappingStyle.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_WRAP_STYLE);
            }
            if (_defTextTok.DoNotWrapOn != tok.DoNotWrapOn)
            {
                node.WriteAttribute(ReportDoc.ATTR_DO_NOT_WRAP_ON, tok.DoNotWrapOn);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DO_NOT_WRAP_ON);
            }
            if (_defTextTok.ForceUpperCase != tok.ForceUpperCase)
            {
                node.WriteAttribute(ReportDoc.ATTR_UPPER_CASE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_UPPER_CASE);
            }
            if (_defTextTok.PrintBarCode != tok.PrintBarCode)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_BARCODE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_BARCODE);
            }
            if (_defTextTok.Alignment != tok.Alignment)
            {
                var align = (int)tok.Alignment;
                node.WriteAttributeEmptyIsSig(ReportDoc.ATTR_ALIGN, align);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_ALIGN);
            }
            if (_defTextTok.UseCodes != tok.UseCodes)
            {
                node.WriteAttribute(ReportDoc.ATTR_USE_CODES, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_USE_CODES);
            }
            if (_defTextTok.PrintBold != tok.PrintBold)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_BOLD, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_BOLD);
            }
            if (_defTextTok.PrintUnderline != tok.PrintUnderline)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_UNDERLINE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_UNDERLINE);
            }
            // BoldOnlyIf and UnderlineOnlyIf are kept whenever they are non-empty.
            if (tok.BoldOnlyIf.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_BOLD_ONLY_IF, tok.BoldOnlyIf);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_BOLD_ONLY_IF);
            }
            if (tok.UnderlineOnlyIf.Length > 0)
            {
                node.WriteAttribute(ReportDoc.ATTR_UNDERLINE_ONLY_IF, tok.UnderlineOnlyIf);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_UNDERLINE_ONLY_IF);
            }
        }

        /// <summary>
        /// Writes the numeric attributes after the text ones. When the token has a DataPath, all
        /// percentage operand attributes and the option are removed. Otherwise they are written
        /// sparsely against a fresh NumericToken.
        /// </summary>
        private void FillNumericNodeFromToken(Element node, NumericToken tok, string type)
        {
            var defNumTok = new NumericToken();
            FillTextNodeFromToken(node, tok, type);
            if (defNumTok.DecimalPlaces != tok.DecimalPlaces)
            {
                node.WriteAttributeEmptyIsSig(ReportDoc.ATTR_DECIMAL, tok.DecimalPlaces);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DECIMAL);
            }
            if (defNumTok.CurrencySymbol != tok.CurrencySymbol)
            {
                node.WriteAttribute(ReportDoc.ATTR_CURRENCY_SYMBOL, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CURRENCY_SYMBOL);
            }
            // NOTE: A missing Print-If-Zero makes the UI maintain its existing state - default is false, this prevents users from setting default=true
            // if there are existing values of true in the UI.
            if (defNumTok.PrintIfZero != tok.PrintIfZero)
            {
                node.WriteAttributeEmptyIsSig(ReportDoc.ATTR_PRINT_IF_ZERO, false);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_IF_ZERO);
            }
            if (defNumTok.SymbolForNegative != tok.SymbolForNegative)
            {
                node.WriteAttribute(ReportDoc.ATTR_SYMBOL_IF_NEG, tok.SymbolForNegative);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_SYMBOL_IF_NEG);
            }
            if (defNumTok.UseCommas != tok.UseCommas)
            {
                node.WriteAttribute(ReportDoc.ATTR_USE_COMMAS, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_USE_COMMAS);
            }
            if (defNumTok.UsePercentage != tok.UsePercentage)
            {
                node.WriteAttribute(ReportDoc.ATTR_USE_PERCENTAGE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_USE_PERCENTAGE);
            }
            if (defNumTok.StripTrailingZero != tok.StripTrailingZero)
            {
                node.WriteAttribute(ReportDoc.ATTR_STRIP_TRAILING_ZERO, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_STRIP_TRAILING_ZERO);
            }
            if (defNumTok.IsVariation != tok.IsVariation)
            {
                node.WriteAttribute(ReportDoc.ATTR_IS_VARIATION, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IS_VARIATION);
            }
            if (tok.DataPath.Length > 0)
            {
                node.RemoveAttribute(ReportDoc.ATTR_PERCENTAGE_OPT);
                node.RemoveAttribute(ReportDoc.ATTR_NUM_TOKEN1);
                node.RemoveAttribute(ReportDoc.ATTR_NUM_TOKEN2);
                node.RemoveAttribute(ReportDoc.ATTR_NUM_TOKEN1_DATAPATH);
                node.RemoveAttribute(ReportDoc.ATTR_NUM_TOKEN2_DATAPATH);
            }
            else
            {
                if (defNumTok.SelectedOption != tok.SelectedOption)
                {
                    node.WriteAttribute(ReportDoc.ATTR_PERCENTAGE_OPT, tok.SelectedOption);
                }
                else
                {
                    node.RemoveAttribute(ReportDoc.ATTR_PERCENTAGE_OPT);
                }
                if (defNumTok.TokenName1 != tok.TokenName1)
                {
                    node.WriteAttribute(ReportDoc.ATTR_NUM_TOKEN1, tok.TokenName1);
                }
                else
                {
                    node.RemoveAttribute(ReportDoc.ATTR_NUM_TOKEN1);
                }
                if (defNumTok.TokenName2 != tok.TokenName2)
                {
                    node.WriteAttribute(ReportDoc.ATTR_NUM_TOKEN2, tok.TokenName2);
                }
                else
                {
                    node.RemoveAttribute(ReportDoc.ATTR_NUM_TOKEN2);
                }
                if (defNumTok.TokenName1DataPath != tok.TokenName1DataPath)
                {
                    node.WriteAttribute(ReportDoc.ATTR_NUM_TOKEN1_DATAPATH, tok.TokenName1DataPath);
                }
                else if (tok.TokenName1DataPath.Length == 0)
                {
                    node.RemoveAttribute(ReportDoc.ATTR_NUM_TOKEN1_DATAPATH);
                }
                if (defNumTok.TokenName2DataPath != tok.TokenName2DataPath)
                {
                    node.WriteAttribute(ReportDoc.ATTR_NUM_TOKEN2_DATAPATH, tok.TokenName2DataPath);
                }
                else if (tok.TokenName2DataPath.Length == 0)
                {
                    node.RemoveAttribute(ReportDoc.ATTR_NUM_TOKEN2_DATAPATH);
                }
            }
        }

        /// <summary>
        /// Writes the date format, the fixed date to print and the print-if-empty flag, each
        /// against a fresh DateToken.
        /// </summary>
        private void FillDateNodeFromToken(Element node, DateToken tok, string type)
        {
            DateToken defDateTok = new DateToken();
            FillTextNodeFromToken(node, tok, type);
            if (defDateTok.PrintDateFormat != tok.PrintDateFormat)
            {
                node.WriteAttribute(ReportDoc.ATTR_DATE_FORMAT, tok.PrintDateFormat);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DATE_FORMAT);
            }
            // Dates are compared in their ToString form, which is also the stored form that the
            // reader parses back through TryParse or FromDb.
            if (defDateTok.DateToPrint.ToString() != tok.DateToPrint.ToString())
            {
                node.WriteAttribute(ReportDoc.ATTR_DATETIME_TO_PRINT, tok.DateToPrint.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DATETIME_TO_PRINT);
            }
            if (defDateTok.PrintIfEmpty != tok.PrintIfEmpty)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY);
            }
        }

        /// <summary>
        /// Writes the time format, the time to print under the date-time attribute, and the
        /// print-if-empty flag.
        /// </summary>
        private void FillTimeNodeFromToken(Element node, TimeToken tok, string type)
        {
            var defTimeTok = new TimeToken();
            FillTextNodeFromToken(node, tok, type);
            if (defTimeTok.PrintTimeFormat != tok.PrintTimeFormat)
            {
                node.WriteAttribute(ReportDoc.ATTR_TIME_FORMAT, tok.PrintTimeFormat.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_TIME_FORMAT);
            }
            if (defTimeTok.TimeToPrint != tok.TimeToPrint)
            {
                node.WriteAttribute(ReportDoc.ATTR_DATETIME_TO_PRINT, tok.TimeToPrint.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DATETIME_TO_PRINT);
            }
            if (defTimeTok.PrintIfEmpty != tok.PrintIfEmpty)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY);
            }
        }

        /// <summary>
        /// Writes the date format, the time format and the print-if-empty flag against a fresh
        /// DateTimeToken.
        /// </summary>
        private void FillDateTimeNodeFromToken(Element node, DateTimeToken tok, string type)
        {
            DateTimeToken defDateTmTok = new DateTimeToken();
            FillTextNodeFromToken(node, tok, type);
            if (defDateTmTok.PrintDateFormat != tok.PrintDateFormat)
            {
                node.WriteAttribute(ReportDoc.ATTR_DATE_FORMAT, tok.PrintDateFormat);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DATE_FORMAT);
            }
            if (defDateTmTok.PrintTimeFormat != tok.PrintTimeFormat)
            {
                node.WriteAttribute(ReportDoc.ATTR_TIME_FORMAT, tok.PrintTimeFormat.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_TIME_FORMAT);
            }
            if (defDateTmTok.PrintIfEmpty != tok.PrintIfEmpty)
            {
                node.WriteAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_PRINT_IF_EMPTY);
            }
        }

        /// <summary>
        /// Height and width are written again here against a fresh CheckToken rather than a plain
        /// Token, so the check token's own defaults decide whether they are kept.
        /// </summary>
        private void FillCheckNodeFromToken(Element node, CheckToken tok, string type)
        {
            CheckToken defCheckTok = new CheckToken();
            FillTokenNodeFromToken(node, tok, type);
            if (defCheckTok.Height != tok.Height)
            {
                node.WriteAttribute(ReportDoc.ATTR_HEIGHT, tok.Height.ToString(NumberFormats.EngNumFmtNoSep));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_HEIGHT);
            }
            var widthStr = tok.WidthOrientations;
            if (defCheckTok.WidthOrientations != widthStr)
            {
                node.WriteAttribute(ReportDoc.ATTR_WIDTH, widthStr);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_WIDTH);
            }
            if (defCheckTok.MarkType != tok.MarkType)
            {
                node.WriteAttribute(ReportDoc.ATTR_CHECK_TYPE, tok.MarkType.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CHECK_TYPE);
            }
            if (defCheckTok.CheckColor != tok.CheckColor)
            {
                node.WriteAttribute(ReportDoc.ATTR_CHECK_COLOR, tok.CheckColor.ColorToHex(false));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CHECK_COLOR);
            }
            if (defCheckTok.CheckIt != tok.CheckIt)
            {
                node.WriteAttribute(ReportDoc.ATTR_CHECKIT, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_CHECKIT);
            }
            if (defCheckTok.ReverseValue != tok.ReverseValue)
            {
                node.WriteAttribute(ReportDoc.ATTR_REVERSE_VALUE, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_REVERSE_VALUE);
            }
        }

        /// <summary>
        /// Width, height and background colour are written again here against a fresh LineToken, so
        /// the line token's defaults decide what is kept after the common writer.
        /// </summary>
        private void FillLineNodeFromToken(Element node, LineToken tok, string type)
        {
            LineToken defLineTok = new LineToken();
            FillTokenNodeFromToken(node, tok, type);
            if (defLineTok.LineColor != tok.LineColor)
            {
                node.WriteAttribute(ReportDoc.ATTR_LINE_COLOR, tok.LineColor.ColorToHex(false));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_LINE_COLOR);
            }
            if (defLineTok.Direction != tok.Direction)
            {
                node.WriteAttribute(ReportDoc.ATTR_LINE_DIRECTION, tok.Direction.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_LINE_DIRECTION);
            }
            if (defLineTok.LineHeight != tok.LineHeight)
            {
                node.WriteAttribute(ReportDoc.ATTR_LINE_HEIGHT, tok.LineHeight);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_LINE_HEIGHT);
            }
            string widthStr = tok.WidthOrientations;
            if (defLineTok.WidthOrientations != widthStr)
            {
                node.WriteAttribute(ReportDoc.ATTR_WIDTH, widthStr);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_WIDTH);
            }
            if (defLineTok.FillSection != tok.FillSection)
            {
                node.WriteAttribute(ReportDoc.ATTR_FILL_SECTION, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_FILL_SECTION);
            }
            if (defLineTok.Height != tok.Height)
            {
                node.WriteAttribute(ReportDoc.ATTR_HEIGHT, tok.Height.ToString(NumberFormats.EngNumFmtNoSep));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_HEIGHT);
            }
            if (defLineTok.BackGroundColor != tok.BackGroundColor)
            {
                node.WriteAttribute(ReportDoc.ATTR_BACKGROUND_COLOR, tok.BackGroundColor.ColorToHex(false));
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_BACKGROUND_COLOR);
            }
        }

        /// <summary>
        /// The label text is written only when it differs from the default label text, and it is
        /// not removed when it is equal.
        /// </summary>
        public void FillLabelNodeFromToken(Element node, LabelToken tok, string type)
        {
            LabelToken defLblTok = new LabelToken();
            FillTextNodeFromToken(node, tok, type);
            if (defLblTok.Text != tok.Text)
            {
                node.WriteAttribute(ReportDoc.ATTR_TEXT, tok.Text.ToString());
            }
            if (defLblTok.AssociatedTokenName != tok.AssociatedTokenName)
            {
                node.WriteAttribute(ReportDoc.ATTR_ASSOCIATE_NAME, tok.AssociatedTokenName);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_ASSOCIATE_NAME);
            }
            if (defLblTok.AssociatedTokenDesc != tok.AssociatedTokenDesc)
            {
                node.WriteAttribute(ReportDoc.ATTR_ASSOCIATE_DESC, tok.AssociatedTokenDesc);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_ASSOCIATE_DESC);
            }
            if (defLblTok.DontPrint != tok.DontPrint)
            {
                node.WriteAttribute(ReportDoc.ATTR_DONT_PRINT, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DONT_PRINT);
            }
        }

        public void FillGraphicNodeFromToken(Element node, GraphicToken tok, string type)
        {
            GraphicToken defGrapTok = new GraphicToken();
            FillTokenNodeFromToken(node, tok, type);
            if (defGrapTok.SizeMode != tok.SizeMode)
            {
                node.WriteAttribute(ReportDoc.ATTR_SIZE_MODE, tok.SizeMode.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_SIZE_MODE);
            }
            if (defGrapTok.ImageAlign != tok.ImageAlign)
            {
                node.WriteAttribute(ReportDoc.ATTR_IMAGE_ALIGN, tok.ImageAlign.ToString());
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IMAGE_ALIGN);
            }
            // Image bytes are stored as Base64. Null or empty bytes remove the attribute.
            if (tok.ImageBytes != null)
            {
                var data = tok.ImageBytes;
                if (data.Length > 0)
                {
                    node.WriteAttribute(ReportDoc.ATTR_IMAGE, Convert.ToBase64String(data, 0, data.Length));
                }
                else
                {
                    node.RemoveAttribute(ReportDoc.ATTR_IMAGE);
                }
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_IMAGE);
            }
            if (defGrapTok.DontPrint != tok.DontPrint)
            {
                node.WriteAttribute(ReportDoc.ATTR_DONT_PRINT, true);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_DONT_PRINT);
            }
        }

        /// <summary>
        /// Writes the graphic attributes, then the scale percentage against a fresh WatermarkToken.
        /// </summary>
        public void FillWatermarkNodeFromToken(Element node, WatermarkToken tok, string type)
        {
            WatermarkToken defGrapTok = new WatermarkToken();
            FillGraphicNodeFromToken(node, tok, type);
            if (defGrapTok.ScalePercentage != tok.ScalePercentage)
            {
                node.WriteAttribute(ReportDoc.ATTR_SCALE, tok.ScalePercentage);
            }
            else
            {
                node.RemoveAttribute(ReportDoc.ATTR_SCALE);
            }
        }

        /// <summary>
        /// Maps a class name to the upper-case type string. Any other name, including Token and
        /// Section, gives an empty string.
        /// </summary>
        public static string TokenClassTypeToString(string type)
        {
            switch (type)
            {
                case "ControlToken":
                    return "CONTROL";
                case "TextToken":
                    return "TEXT";
                case "NumericToken":
                    return "NUMERIC";
                case "DateToken":
                    return "DATE";
                case "TimeToken":
                    return "TIME";
                case "DateTimeToken":
                    return "DATETIME";
                case "CheckToken":
                    return "CHECK";
                case "LineToken":
                    return "LINE";
                case "LabelToken":
                    return "LABEL";
                case "GraphicToken":
                    return "GRAPHIC";
                case "WatermarkToken":
                    return "WATERMARK";
                case "SketchToken":
                    return "SKETCH";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Dispatches on the exact runtime class name to the writer for that class, and a class not
        /// listed writes nothing. A plain Token or a SketchToken uses only the common writer. A
        /// plain Token gets an empty Type, because TokenClassTypeToString has no entry for it.
        /// </summary>
        public void FillNodeFromToken(Element node, object tok)
        {
            string objType;
            objType = TokenClassTypeToString(tok.GetType().Name);
            switch (tok.GetType().Name)
            {
                //SketchTokens are Tokens
                case "Token":
                case "SketchToken":
                    FillTokenNodeFromToken(node, (Token)tok, objType);
                    break;

                case "TextToken":
                    FillTextNodeFromToken(node, (TextToken)tok, objType);
                    break;

                case "ControlToken":
                    FillControlNodeFromToken(node, (ControlToken)tok, objType);
                    break;

                case "NumericToken":
                    FillNumericNodeFromToken(node, (NumericToken)tok, objType);
                    break;

                case "DateToken":
                    FillDateNodeFromToken(node, (DateToken)tok, objType);
                    break;

                case "TimeToken":
                    FillTimeNodeFromToken(node, (TimeToken)tok, objType);
                    break;

                case "DateTimeToken":
                    FillDateTimeNodeFromToken(node, (DateTimeToken)tok, objType);
                    break;

                case "CheckToken":
                    FillCheckNodeFromToken(node, (CheckToken)tok, objType);
                    break;

                case "LineToken":
                    FillLineNodeFromToken(node, (LineToken)tok, objType);
                    break;

                case "LabelToken":
                    FillLabelNodeFromToken(node, (LabelToken)tok, objType);
                    break;

                case "GraphicToken":
                    FillGraphicNodeFromToken(node, (GraphicToken)tok, objType);
                    break;

                case "WatermarkToken":
                    FillWatermarkNodeFromToken(node, (WatermarkToken)tok, objType);
                    break;
            }
        }

        /// <summary>
        /// Gives a new token element a unique name and a default description. It tries TYPE1, TYPE2
        /// and so on until no element under nodePath has that Name or Text. The chosen name is then
        /// rewritten by GetUniqueTokenName and, while the element is unattached, prefixed with the
        /// section string, so TEXT1 becomes TEXT_ONE and then something like BODY_DETAIL_TEXT_ONE.
        /// </summary>
        public void AddNewTokenNameToNode(Element node, string nodePath, TokenType type)
        {
            int n = 0;
            string tokType = "";
            string tempDesc = "";
            switch (type)
            {
                case TokenType.Control:
                    tokType = "CONTROL";
                    tempDesc = "ControlToken";
                    break;

                case TokenType.Text:
                    tokType = "TEXT";
                    tempDesc = "TextToken";
                    break;

                case TokenType.Numeric:
                    tokType = "NUMERIC";
                    tempDesc = "NumericToken";
                    break;

                case TokenType.Date:
                    tokType = "DATE";
                    tempDesc = "DateToken";
                    break;

                case TokenType.Time:
                    tokType = "TIME";
                    tempDesc = "TimeToken";
                    break;

                case TokenType.DateTime:
                    tokType = "DATETIME";
                    tempDesc = "DateTimeToken";
                    break;

                case TokenType.Check:
                    tokType = "CHECK";
                    tempDesc = "CheckToken";
                    break;

                case TokenType.Line:
                    tokType = "LINE";
                    tempDesc = "LineToken";
                    break;

                case TokenType.Label:
                    tokType = "LABEL";
                    tempDesc = "LabelToken";
                    break;

                case TokenType.Graphic:
                    tokType = "GRAPHIC";
                    tempDesc = "GraphicToken";
                    break;

                case TokenType.Watermark:
                    tokType = "WATERMARK";
                    tempDesc = "WatermarkToken";
                    break;

                case TokenType.Sketch:
                    tokType = "SKETCH";
                    tempDesc = "SketchToken";
                    break;
            }
            string newName;
            string newDesc;
            Element tempNode;
            string suffixN;
            // Both Name and Text are checked because labels carry their default text under Text. n
            // grows until both lookups miss.
            do
            {
                ++n;
                suffixN = n.ToString();
                newName = tokType + suffixN;
                newDesc = tempDesc + suffixN;
                tempNode = Doc.GetSingleNodeByAttribute(nodePath,
                    ReportDoc.ATTR_NAME.GetTagName(), newName);
                if (tempNode == null)
                {
                    tempNode = Doc.GetSingleNodeByAttribute(nodePath,
                        ReportDoc.ATTR_TEXT.GetTagName(), newName);
                }
            } while (tempNode != null);
            node.WriteAttribute(ReportDoc.ATTR_NAME, newName);
            // Only the last digit is spelled out: TEXT12 becomes TEXT1_TWO and TEXT10 becomes
            // TEXT1_ZERO.
            newName = GetUniqueTokenName(node);
            if (node.Parent == null)
            {
                newName = GetUniqueSectionString(nodePath) + "_" + newName;
            }
            node.WriteAttribute(ReportDoc.ATTR_NAME, newName);
            if (type == TokenType.Label)
            {
                node.WriteAttribute(ReportDoc.ATTR_TEXT, newDesc);
                node.WriteAttribute(ReportDoc.ATTR_FRENCH_TEXT, newDesc); // just use the same for both English and French
            }
            else
            {
                node.WriteAttribute(ReportDoc.ATTR_DESC, newDesc);
            }
            node.WriteAttribute(ReportDoc.ATTR_TYPE, TokenTypeToString(type));
            // Label, check and line tokens get Default set to 1, so SkipNode's skipNonDefault test
            // keeps them.
            if (type == TokenType.Label || type == TokenType.Check || type == TokenType.Line)
            {
                node.WriteAttribute(ReportDoc.ATTR_DEFAULT, "1");
            }
        }

        /// <summary>
        /// This method must traverse the node and all parents and is about 10 times slower than
        /// the original static version of this method.  ItTherefore should be used sparingly.
        /// </summary>
        /// <param name="nodePath"></param>
        /// <returns></returns>
        private string GetUniqueSectionString(string nodePath)
        {
            // The path may end in /T for a section's token children. If that selects nothing, the
            // path is retried with /T removed so the section itself is used.
            Element sectionNode = Doc.SelectSingleNode(nodePath);
            if (sectionNode == null)
            {
                nodePath = nodePath.Replace("/T", "");
                sectionNode = Doc.SelectSingleNode(nodePath);
            }
            string uniqueStr = "";
            if (sectionNode != null)
            {
                string name = sectionNode.GetStringAttribute(ReportDoc.ATTR_NAME);
                // A name of one character or less gives an empty string. Otherwise the section
                // name, with any last digit spelled out, is prefixed by each named ancestor and
                // joined with underscores, outermost first.
                if (name.Length > 1)
                {
                    uniqueStr = name;
                    if (Char.IsNumber(uniqueStr[uniqueStr.Length - 1]))
                    {
                        uniqueStr = uniqueStr.Substring(0, uniqueStr.Length - 1) +
                            ChangeNumericToText(uniqueStr.Substring(uniqueStr.Length - 1, 1));
                    }
                    for (Element parent = sectionNode.Parent; parent != null; parent = parent.Parent)
                    {
                        if (parent.GetStringAttribute(ReportDoc.ATTR_NAME, out name))
                        {
                            uniqueStr = name + "_" + uniqueStr;
                        }
                    }
                }
            }
            return uniqueStr;
        }

        /// <summary>
        /// Builds an underscore-joined name from the element's Name and the Name of every ancestor
        /// that has one, outermost first, and spells out a last digit. Example: token TEXT1 in
        /// section DETAIL under BODY gives BODY_DETAIL_TEXT_ONE when those are its only named
        /// ancestors. A name of one character or less gives an empty string.
        /// </summary>
        public static string GetUniqueTokenName(Element node)
        {
            string name = "";
            string str = node.GetStringAttribute(ReportDoc.ATTR_NAME);
            if (str.Length > 1)
            {
                name = str;
                if (Char.IsNumber(name[name.Length - 1]))
                {
                    name = name.Substring(0, name.Length - 1) +
                        ChangeNumericToText(name.Substring(name.Length - 1, 1));
                }
                for (Element parent = node.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent.GetStringAttribute(ReportDoc.ATTR_NAME, out str))
                        name = str + "_" + name;
                }
            }
            return name;
        }

        /// <summary>
        /// Spells out one digit with a leading underscore. Any other input, including more than one
        /// character, gives an empty string, which drops that character from the name.
        /// </summary>
        private static string ChangeNumericToText(string s)
        {
            string retVal = "";
            if (s.Length == 1)
            {
                switch (s)
                {
                    case "0":
                        retVal = "_ZERO";
                        break;

                    case "1":
                        retVal = "_ONE";
                        break;

                    case "2":
                        retVal = "_TWO";
                        break;

                    case "3":
                        retVal = "_THREE";
                        break;

                    case "4":
                        retVal = "_FOUR";
                        break;

                    case "5":
                        retVal = "_FIVE";
                        break;

                    case "6":
                        retVal = "_SIX";
                        break;

                    case "7":
                        retVal = "_SEVEN";
                        break;

                    case "8":
                        retVal = "_EIGHT";
                        break;

                    case "9":
                        retVal = "_NINE";
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Creates a token element of the given type with a unique name, a description and a Type,
        /// not yet attached to the document.
        /// </summary>
        public Element CreateNodeFromTokenType(TokenType type, string nodePath)
        {
            Element tokNode = Doc.CreateElement(ReportDoc.ELE_TOKEN);
            AddNewTokenNameToNode(tokNode, nodePath, type);
            return tokNode;
        }

        /// <summary>
        /// Writes the token's attributes first and names it afterwards, so the generated Name,
        /// description or label text, and Type replace those taken from the object.
        /// </summary>
        public Element CreateNodeFromObject(object tok, string nodePath)
        {
            Element tokNode = Doc.CreateElement(ReportDoc.ELE_TOKEN);
            FillNodeFromToken(tokNode, tok);
            TokenType type = ReportDocExt.TokenStringToType(ReportDocExt.TokenClassTypeToString(tok.GetType().Name));
            AddNewTokenNameToNode(tokNode, nodePath, type);
            return tokNode;
        }

        /// <summary>
        /// Writes a Section tree into the loaded document. A named section becomes a new last child
        /// of the root. An unnamed one stands for the root itself: only its children are added, and
        /// its own attributes are not written. Returns false when the document has no root element.
        /// </summary>
        public bool LoadTemplateDoc(Section sec)
        {
            Element ndRoot = Doc.HeadElement;
            if (ndRoot != null)
            {
                Element ndSec = FillNodeFromSection(sec);
                if (sec.Name.Length > 0)
                {
                    ndRoot.AppendChild(ndSec);
                    LoadSectionChildNodes(ndSec, sec);
                }
                else
                {
                    // This is the root node so load its data directly
                    // and load children into it.
                    LoadSectionChildNodes(ndRoot, sec);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends the section header first, then each child in list order. Entries whose exact
        /// class is Section become section elements filled recursively; everything else becomes a
        /// token element.
        /// </summary>
        private void LoadSectionChildNodes(Element node, Section sec)
        {
            TokenBaseList tokList = sec.Children;
            Element child;
            if (sec.SectionHeader != null)
            {
                child = FillNodeFromSection(sec.SectionHeader);
                node.AppendChild(child);
                LoadSectionChildNodes(child, sec.SectionHeader);
            }
            if (tokList != null)
            {
                for (int i = 0, iCnt = tokList.Count; i < iCnt; ++i)
                {
                    if (tokList[i].GetType().Name.Equals("Section"))
                    {
                        child = FillNodeFromSection((Section)tokList[i]);
                        node.AppendChild(child);
                        LoadSectionChildNodes(child, (Section)tokList[i]);
                    }
                    else
                    {
                        child = Doc.CreateElement(ReportDoc.ELE_TOKEN);
                        FillNodeFromToken(child, tokList[i]);
                        node.AppendChild(child);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the element of a label, section or other token by its NodePath plus Name. Any
        /// other object fails the Token cast with an InvalidCastException.
        /// </summary>
        public Element GetNodeFromObject(object obj)
        {
            Element node;
            if (obj.GetType().Name == "LabelToken")
            {
                LabelToken tmpLabel = (LabelToken)obj;
                node = Doc.GetSingleNodeByAttribute(tmpLabel.NodePath, ReportDoc.ATTR_NAME.GetTagName(), tmpLabel.Name);
            }
            else if (obj.GetType().Name == "Section")
            {
                Section tmpSec = (Section)obj;
                node = Doc.GetSingleNodeByAttribute(tmpSec.NodePath, ReportDoc.ATTR_NAME.GetTagName(), tmpSec.Name);
            }
            else
            {
                Token tmpTok = (Token)obj;
                node = Doc.GetSingleNodeByAttribute(tmpTok.NodePath, ReportDoc.ATTR_NAME.GetTagName(), tmpTok.Name);
            }
            return node;
        }

        #endregion Fill Node From Class Procedures

        #region Search Procedures

        /// <summary>
        /// Depth-first search for nodes whose description contains searchText, ignoring case and
        /// surrounding spaces; it returns every matching path. A node passes the profile test when
        /// profile is empty, the node's profile text is empty, or the profile includes it. A node
        /// without a description is neither matched nor searched below. Evaluation tokens, LINE and
        /// LABEL tokens, and elements without a Type are never matched, but their children are
        /// still searched.
        /// </summary>
        public List<string> SearchText(string nodePath, string searchText, string profile)
        {
            Element node = Doc.SelectSingleNode(nodePath);
            var found = new List<string>();
            if (node != null)
            {
                string nodeProfile;
                bool isProfileIncluded = false;
                if (node.GetStringAttribute(ReportDoc.ATTR_PROFILE, out nodeProfile))
                {
                    isProfileIncluded = ProfileType.IsProfileIncluded(profile, nodeProfile);
                }
                if (profile.Length == 0 || nodeProfile.Length == 0 || isProfileIncluded == true)
                {
                    string desc;
                    if (node.GetStringAttribute(ReportDoc.ATTR_DESC, out desc))
                    {
                        // Descriptions are converted through Report.GetDisplayString for en-US
                        // before matching.
                        desc = Report.GetDisplayString(desc, "en-US");
                        string searchFrom = desc;
                        // The handler is copied to a local before the null check, so an
                        // unsubscribe between the check and the call cannot leave a null delegate
                        // to invoke.
                        var searchingHandle = SearchingNewSection;
                        if (searchingHandle != null)
                        {
                            searchingHandle(this, new SearchingNewSectionEventArgs(searchFrom));
                        }
                        bool skipTok = false;
                        if (node.GetBoolAttribute(ReportDoc.ATTR_EVAL_TOK))
                        {
                            skipTok = true;
                        }
                        else
                        {
                            string type;
                            if (!node.GetStringAttribute(ReportDoc.ATTR_TYPE, out type))
                            {
                                skipTok = true;
                            }
                            else
                            {
                                type = type.ToUpper();
                                if (type == "LINE" || type == "LABEL")
                                {
                                    skipTok = true;
                                }
                            }
                        }
                        if (!skipTok && DoSearch(searchFrom, searchText))
                        {
                            found.Add(GetNodePath(node));
                        }
                        if (node.FirstChild != null)
                        {
                            for (Element child = node.FirstChild; child != null; child = child.NextSib)
                            {
                                string tempPath = GetNodePath(child);
                                // Each child is searched through a recursive call on its own path,
                                // which selects the element again from the document.
                                found.AddRange(SearchText(tempPath, searchText, profile));
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Find-next form: returns the path of the first matching node not already in toSkip, or an
        /// empty string. Every visited path that has a description is added to toSkip, so repeated
        /// calls with the same list step through the matches one at a time. A matching node ends
        /// the search without its children being searched; otherwise the children are tried in
        /// order until one returns a path.
        /// </summary>
        public string SearchText(string nodePath, string searchText, string profile, List<string> toSkip)
        {
            string found = "";
            Element node = Doc.SelectSingleNode(nodePath);
            if (node != null)
            {
                string nodeProfile;
                bool isProfileIncluded = false;
                if (node.GetStringAttribute(ReportDoc.ATTR_PROFILE, out nodeProfile))
                {
                    isProfileIncluded = ProfileType.IsProfileIncluded(profile, nodeProfile);
                }
                if (profile.Length == 0 || nodeProfile.Length == 0 || isProfileIncluded == true)
                {
                    string desc;
                    if (node.GetStringAttribute(ReportDoc.ATTR_DESC, out desc))
                    {
                        desc = Report.GetDisplayString(desc, "en-US");
                        string searchFrom = desc;
                        var searchingHandle = SearchingNewSection;
                        if (searchingHandle != null)
                        {
                            searchingHandle(this, new SearchingNewSectionEventArgs(searchFrom));
                        }
                        string nodePathKey = GetNodePath(node);
                        // A path already in toSkip is not matched again, but its children are
                        // still searched.
                        bool skipTok = toSkip.Contains(nodePathKey);
                        if (!skipTok)
                        {
                            toSkip.Add(nodePathKey);
                        }
                        if (node.GetBoolAttribute(ReportDoc.ATTR_EVAL_TOK))
                        {
                            skipTok = true;
                        }
                        else
                        {
                            string type;
                            if (!node.GetStringAttribute(ReportDoc.ATTR_TYPE, out type))
                            {
                                skipTok = true;
                            }
                            else
                            {
                                type = type.ToUpper();
                                if (type == "LINE" || type == "LABEL")
                                {
                                    skipTok = true;
                                }
                            }
                        }
                        if (!skipTok && DoSearch(searchFrom, searchText))
                        {
                            found = GetNodePath(node);
                        }
                        else if (node.FirstChild != null)
                        {
                            for (Element child = node.FirstChild; child != null; child = child.NextSib)
                            {
                                string tempPath = GetNodePath(child);
                                found = SearchText(tempPath, searchText, profile, toSkip);
                                // A non-empty result from a child ends the loop; an empty string
                                // lets the next child be tried.
                                if (found != null && found.Length > 1)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Case-insensitive substring test using culture-sensitive ToUpper and IndexOf. Only
        /// searchFrom is trimmed. An empty searchStr matches every description, because IndexOf of
        /// an empty string returns 0.
        /// </summary>
        private static bool DoSearch(string searchFrom, string searchStr)
        {
            searchFrom = searchFrom.Trim();
            searchFrom = searchFrom.ToUpper();
            searchStr = searchStr.ToUpper();
            return searchFrom.IndexOf(searchStr) != -1 ? true : false;
        }

        public bool SearchForDuplicateNames(string name)
        {
            // Searches the whole tree from the root, the root element included.
            return SearchForDuplicateNames(Doc.HeadElement, name);
        }

        /// <summary>
        /// A name of one character or less is never reported, so a one-character name always gives
        /// false.
        /// </summary>
        private static bool SearchForDuplicateNames(Element node, string name)
        {
            string str = node.GetStringAttribute(ReportDoc.ATTR_NAME);
            if (str.Length > 1 && str == name)
            {
                return true;
            }
            for (Element child = node.FirstChild; child != null; child = child.NextSib)
            {
                if (SearchForDuplicateNames(child, name) == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns names shared by two or more direct children of one parent, checked at every
        /// level below node. A name is added once for each ordered pair of children, so a name on
        /// two siblings appears twice and a name on three appears six times. Empty names are
        /// skipped.
        /// </summary>
        public List<string> SearchDocumentForDuplicateNames(Element node)
        {
            var dupeArray = new List<string>(0);
            if (node != null)
            {
                if (node.FirstChild != null)
                {
                    for (Element child = node.FirstChild; child != null; child = child.NextSib)
                    {
                        dupeArray.AddRange(SearchDocumentForDuplicateNames(child));
                        var name = child.GetStringAttribute(ReportDoc.ATTR_NAME);
                        if (name.Length > 0)
                        {
                            for (Element child2 = node.FirstChild; child2 != null; child2 = child2.NextSib)
                            {
                                if (child != child2)
                                {
                                    var name2 = child2.GetStringAttribute(ReportDoc.ATTR_NAME);
                                    if (name == name2)
                                    {
                                        dupeArray.Add(name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return dupeArray;
        }

        /// <summary>
        /// Hi-end scanners will report more than one blank line above the next section (if SECTION_HEADERs are split across pages)
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        private static bool HasEBRCBSection(Element sec)
        {
            //does the current node have it
            if (sec.GetBoolAttribute(ReportDoc.ATTR_IS_EBRCB))
                return true;
            //search the children.
            for (Element child = sec.FirstChild; child != null; child = child.NextSib)
            {
                // The subtree is searched depth-first, and the first flagged element ends the
                // search.
                if (HasEBRCBSection(child))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Search Procedures

        /// <summary>
        /// Creates an xml-based template definition document:
        ///     Compares to PL Source: PL2Doc.cpp, PLWriteDoc( PL* pl , LPCTSTR pszPathName , PLINT bDoBackup) 
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="templateDesc"></param>
        /// <param name="includbrimeRel"></param>
        /// <param name="includeImgs"></param>
        /// <param name="includeLandscape"></param>
        /// <param name="rightMargin"></param>
        /// <param name="leftMargin"></param>
        /// <param name="topMargin"></param>
        /// <param name="bottomMargin"></param>
        /// <param name="paperOrientation"></param>
        ///<param name="lastModified"></param>
        /// <param name="letterHeadOption"></param>
        /// <param name="version"></param>
        public void CreateTemplateDoc(string templateName, string templateDesc, bool includbrimeRel,
            bool includeImgs, bool includeLandscape, float rightMargin, float leftMargin, float topMargin,
            float bottomMargin, PaperOrientation paperOrientation, LetterHeadEnum letterHeadOption,
            int version, XWDateTime lastModified)
        {
            // The current culture is set to the data culture while the template is built, and the
            // previous one is restored before returning.
            var oldCI = Cultures.CurrentInfo;
            Cultures.CurrentInfo = ApplicationData.DataCultureInfo;

            // Each fragment is a complete name="value" pair with a leading space, ready to be
            // joined into the root tag. Margins are formatted with EngNumFmtNoSep.
            string name = " " + ReportDoc.ATTR_NAME.GetTagName() + "=\"" + templateName + "\"";
            string includbrimeRelStr = " " + ReportDoc.ATTRIB_INCLUDE_SKT.GetTagName() + "=\"" + (includbrimeRel ? "1" : "0") + "\"";
            string includeImgStr = " " + ReportDoc.ATTRIB_INCLUDE_IMG.GetTagName() + "=\"" + (includeImgs ? "1" : "0") + "\"";
            string includeLndStr = " " + ReportDoc.ATTRIB_INCLUDE_LND.GetTagName() + "=\"" + (includeLandscape ? "1" : "0") + "\"";
            string rightMarginStr = " " + ReportDoc.ATTRIB_RIGHT_MARGIN.GetTagName() + "=\"" + (rightMargin.ToString(NumberFormats.EngNumFmtNoSep)) + "\"";
            string leftMarginStr = " " + ReportDoc.ATTRIB_LEFT_MARGIN.GetTagName() + "=\"" + (leftMargin.ToString(NumberFormats.EngNumFmtNoSep)) + "\"";
            string topMarginStr = " " + ReportDoc.ATTRIB_TOP_MARGIN.GetTagName() + "=\"" + (topMargin.ToString(NumberFormats.EngNumFmtNoSep)) + "\"";
            string bottomMarginStr = " " + ReportDoc.ATTRIB_BOTTOM_MARGIN.GetTagName() + "=\"" + (bottomMargin.ToString(NumberFormats.EngNumFmtNoSep)) + "\"";
            // The version goes in only when it is non-zero, and the modified date only when it is
            // set and is not MinValue.
            var versionStr = version != 0 ? " " + ReportDoc.ATTR_PL_VERSION.GetTagName() + "=\"" + (version) + "\"" : "";
            var lastMo = (lastModified == null || lastModified == XWDateTime.MinValue) ? "" : " " + ReportDoc.ATTR_LAST_MODIFIED.GetTagName() + "=\"" + XWDateTime.ToDb(lastModified) + "\"";
            // The letterhead attribute is left out for Plain. The other two options store the same
            // PageOne and LetterHead text that GetLetterHead reads.
            var letterHeadStr = " LetterHead=\"";
            switch (letterHeadOption)
            {
                case LetterHeadEnum.Plain:
                    letterHeadStr = "";
                    break;

                case LetterHeadEnum.PageOneLetterHead:
                    letterHeadStr += "PageOne\" ";
                    break;

                case LetterHeadEnum.LetterHead:
                    letterHeadStr += "LetterHead\" ";
                    break;
            }

            string orientation = " Orientation=\"";
            if (paperOrientation == PaperOrientation.Landscape)
            {
                orientation += "Landscape" + "\"";
            }
            else
            {
                orientation += "Portrait" + "\"";
            }

            // The template starts as one empty TEMPLATE root element carrying these attributes,
            // loaded as UTF-8 bytes.
            var defTemplateBufferStr = "<TEMPLATE" + name + rightMarginStr + leftMarginStr + topMarginStr +
                bottomMarginStr + orientation + letterHeadStr + includbrimeRelStr + includeImgStr +
                includeLndStr + versionStr + lastMo + "></TEMPLATE>";
            Doc.LoadFromBuffer(Encoding.UTF8.GetBytes(defTemplateBufferStr));
            var ndRoot = Doc.HeadElement;
            // The description is written through WriteAttribute after loading instead of being put
            // into the markup text.
            ndRoot.WriteAttribute(ReportDoc.ATTR_DESC, templateDesc);
            Cultures.CurrentInfo = oldCI;
        }

        public static string GetNodePath(Element node)
        {
            var path = new StringBuilder(256);
            if (node != null)
            {
                path.Append(node.Name);
                path.Append(GetSectionNodeID(node));
                for (; ; )
                {
                    if (node.Parent == null) break;
                    node = node.Parent;

                    var sectionNodeId = GetSectionNodeID(node);
                    var curPath = node.Name + sectionNodeId + '/';
                    // Each ancestor step is inserted at the front, so the finished path reads root
                    // first.
                    path.Insert(0, curPath);
                }
                // The leading slash is added last, after all steps, which makes the path absolute.
                path.Insert(0, '/');
            }
            return path.ToString();
        }

        public bool GetReportBodyElement(out Element reportBody)
        {
            // Delegates to the wrapped document; the out element is only meaningful when this
            // returns true.
            return Doc.GetReportBodyElement(out reportBody);
        }

        /// <summary>
        /// Name wins over Key. A name of one character or less falls through to Key, and with
        /// neither the step has no predicate.
        /// </summary>
        public static string GetSectionNodeID(Element node)
        {
            string id = "";
            string name;
            if (node.GetStringAttribute(ReportDoc.ATTR_NAME, out name) && name.Length > 1)
            {
                id = @"[@" + ReportDoc.ATTR_NAME.GetTagName() + @"=""" + name + @"""]";
            }
            else if (node.GetStringAttribute(ReportDoc.ATTR_KEY, out name))
            {
                id = @"[@" + ReportDoc.ATTR_KEY.GetTagName() + @"=""" + name + @"""]";
            }
            return id;
        }

        /// <summary>
        /// Returns false when there is no report body. Otherwise it searches the body and all of
        /// its descendants for the flag.
        /// </summary>
        public bool HasEBRCBSection()
        {
            Element body;
            if (GetReportBodyElement(out body))
            {
                return HasEBRCBSection(body);
            }
            return false;
        }
    }
}
