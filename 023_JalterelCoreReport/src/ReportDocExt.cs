/*
 * Converts report layouts both ways between the ReportDoc2 node tree held in Doc and the Section
 * and Token objects the rest of the program edits and prints, and edits that tree in place.
 * Reading goes through FillTokenFromNode and FillSectionFromNode, with GetSectionDeepCopy walking
 * children. Writing goes through the FillNodeFrom… methods, which mostly store a value only where
 * it differs from a freshly constructed object of the same class and otherwise reset the attribute
 * to null, zero or false. Static helpers turn stored strings (font descriptors, enum names,
 * "portrait|landscape" size pairs, XPath-like node paths) into typed values and back. Objects keep
 * the NodePath built by GetNodePath, and later calls such as GetNodeFromObject, DeleteNode and
 * AddTokenNodeToDoc use it with the object's Name to find the node again. Instance state is Doc,
 * the definition type SkipNode reads, a Profile string and a per-instance cache of token types
 * looked up by key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Pricelist;
using System.Linq;
using Jalterel.Core.Calculations;
using System.Globalization;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Report
{
	/// <summary>
	/// Wraps one ReportDoc2 in Doc. The static members convert any node or stored string without
	/// needing an instance. The instance members locate, add, remove, rename and search nodes
	/// inside Doc by path.
	/// </summary>
	public class ReportDocExt
	{
		#region Variable and Properties

		/// <summary>
		/// Read by SkipNode: Valuation skips sections flagged IsXVSectionOnly and Estimate skips
		/// sections flagged IsEstSectionOnly. The constructors that take a culture provider start
		/// it at None, so neither filter applies until a caller assigns it; the copy constructor
		/// takes the peer's value.
		/// </summary>
		public DefinitionTypeEnum DefinitionDocType { get; set; }

		/// <summary>
		/// Standard Report Document Object used to Print Report or Export Report to Template
		/// 标准报告文档对象用于打印报告或将报告导出到模板
		/// </summary>
		public ReportDoc2 Doc { get; private set; }

		/// <summary>
		/// Carried over by the copy constructor. Profile filtering in SkipNode and SearchText uses
		/// the code passed to those methods as a parameter, not this property.
		/// </summary>
		public string Profile { get; set; }

		public string ReportName
		{
			get
			{
				// Reads through Doc without a null check, so a document must be present; the
				// IReportDoc constructor leaves Doc null when the argument is not a ReportDoc2.
				return Doc.Name;
			}
		}

		#endregion

		#region Delegate

		/// <summary>
		/// Raised by SearchText with the display text of each node that passes its profile and
		/// description checks, before that text is matched. Listeners therefore see every visited
		/// node, matching or not, and only while the caller enumerates the search result.
		/// </summary>
		public event SearchingNewSectionEventHandler SearchingNewSection;

		#endregion

		#region Static Methods

		#region Get String/Color methods

		/// <summary>
		/// Gets the font name require for saving
		/// 获取保存所需的字体名称
		/// </summary>
		/// <param name="myFont">Font object containing the original font information</param>
		/// <returns>String Representation of Font Object for Saving</returns>
		public static string GetFontStyle(Font myFont)
		{
			// Builds the six comma-separated fields "name,size,styles,unit,charset,vertical" that
			// GetFont parses back. Example: a 10.5pt bold italic Arial font in GraphicsUnit.Point
			// with GdiCharSet 1 gives "Arial,11,Bold|Italic,3,1,0". Callers compare these strings
			// to decide whether a font differs from a default, so equal fonts must give equal
			// text.
			StringBuilder font_style = new StringBuilder();
			// OriginalFontName is the name given when the Font was created, which can differ from
			// Name after GDI+ substitutes a family. Preferring it keeps the requested name in the
			// saved descriptor.
			if (!string.IsNullOrEmpty(myFont.OriginalFontName))
			{
				font_style.Append(myFont.OriginalFontName);
			}
			else
			{
				font_style.Append(myFont.Name);
			}

			font_style.Append(',');
			// The size is rounded half up to a whole number, e.g. 10.5 becomes 11 and 10.4 becomes
			// 10. The saved size therefore has no decimal separator, and float.Parse in GetFont
			// reads it the same way in any culture.
			font_style.Append(((int)(myFont.Size + 0.5f)).ToString());
			font_style.Append(',');

			// Style names are joined with '|'. any_added decides whether a separator goes before
			// the next name and whether the empty set is written as "Regular".
			bool any_added = false;
			if (myFont.Bold)
			{
				font_style.Append("Bold");
				any_added = true;
			}
			if (myFont.Italic)
			{
				if (any_added) { font_style.Append('|'); }
				font_style.Append("Italic");
				any_added = true;
			}

			if (myFont.Strikeout)
			{
				if (any_added) { font_style.Append('|'); }
				font_style.Append("Strikeout");
				any_added = true;
			}

			if (myFont.Underline)
			{
				if (any_added) { font_style.Append('|'); }
				font_style.Append("Underline");
				any_added = true;
			}

			if (!any_added)
			{
				font_style.Append("Regular");
			}

			font_style.Append(',');
			// The unit is stored as its GraphicsUnit integer and the vertical flag as 1 or 0,
			// matching the int.Parse and TryParse calls in GetFont.
			font_style.Append(((int)myFont.Unit).ToString());
			font_style.Append(',');
			font_style.Append(myFont.GdiCharSet.ToString());
			font_style.Append(',');
			font_style.Append(myFont.GdiVerticalFont ? "1" : "0");

			return font_style.ToString();
		}

		/// <summary>
		/// These strings equal the DashStyle member names. Writers store DashStyle.ToString(), so
		/// the names must stay aligned for a saved style to read back as the same value.
		/// </summary>
		private const string DASH_STYLE_CUSTOM = "Custom";
		private const string DASH_STYLE_DASH = "Dash";
		private const string DASH_STYLE_DASHDOT = "DashDot";
		private const string DASH_STYLE_DASHDOTDOT = "DashDotDot";
		private const string DASH_STYLE_DOT = "Dot";
		private const string DASH_STYLE_SOLID = "Solid";

		/// <summary>
		/// Gets the font style from string representation.
		/// 从字符串表示获取字体样式。
		/// </summary>
		/// <param name="myFont">The font.</param>
		/// <returns></returns>
		public static FontStyle GetFontStyle(string myFont)
		{
			// I turned these into out parameters so that we don't have to look for them again if we ask for font style again
			int firstComma, secondComma, thirdComma;
			// The comma positions are thrown away here. GetFont calls the private overload
			// directly so it can reuse them for the remaining fields.
			return GetFontStyle(myFont, out firstComma, out secondComma, out thirdComma);
		}

		/// <summary>
		/// Gets the font style.
		/// </summary>
		/// <param name="myFont">The font.</param>
		/// <param name="firstComma">The first comma.</param>
		/// <param name="secondComma">The second comma.</param>
		/// <param name="thirdComma">The third comma.</param>
		/// <returns></returns>
		private static FontStyle GetFontStyle(string myFont, out int firstComma, out int secondComma, out int thirdComma)
		{
			// All three positions start at -1, so callers get defined out values even when an
			// empty string returns Regular without any parsing.
			firstComma = secondComma = thirdComma = -1;
			if (string.IsNullOrEmpty(myFont))
			{
				return FontStyle.Regular;
			}

			//获取指定Unicode字符在此实例中第一个匹配项的从零开始的索引位置。
			firstComma = myFont.IndexOf(',');
			//将始于index + 1
			secondComma = myFont.IndexOf(',', firstComma + 1);
			// The style list sits between the second and third commas. In
			// "Arial,10,Bold|Italic,3,1,0" the commas are at 5, 8 and 20, so characters 9 to 19
			// are scanned.
			thirdComma = myFont.IndexOf(',', secondComma + 1);

			FontStyle font_style = FontStyle.Regular;
			// Each pass cuts one '|'-separated name. The '|' search starts one past the current
			// position, and when no '|' is found the rest up to thirdComma is taken. Traced on the
			// example: position 9 finds '|' at 13, giving "Bold" and moving to 14; no further '|'
			// gives Substring(14, 6) = "Italic" and ends the loop.
			for (int iCharInFont = secondComma + 1; iCharInFont < thirdComma; )
			{
				//获取指定Unicode字符的从零开始的索引位置在此实例中包含的子字符串中第一次出现。
				int index = myFont.IndexOf('|', iCharInFont + 1);
				string tmp;
				if (index < 0)
				{
					int len = thirdComma - iCharInFont;
					tmp = myFont.Substring(iCharInFont, len);
					iCharInFont = thirdComma;
				}
				else
				{
					int len = index - iCharInFont;
					tmp = myFont.Substring(iCharInFont, len);
					iCharInFont = index + 1;
				}

				// Unrecognised names, and "Regular", add nothing, so the result is the OR of the
				// known flags only.
				switch (tmp)
				{
					case "Regular": break;
					case "Bold": font_style |= FontStyle.Bold; break;
					case "Italic": font_style |= FontStyle.Italic; break;
					case "Underline": font_style |= FontStyle.Underline; break;
					case "Strikeout": font_style |= FontStyle.Strikeout; break;
				}
			}
			return font_style;
		}

		/// <summary>
		/// Gets the font for displaying to the user based on the string saved.
		/// 获取字体显示给用户的字符串保存的基础上。
		/// </summary>
		/// <param name="myFont">The string containing the font information</param>
		/// <returns>Font object described by the myFont parameter</returns>
		public static Font GetFont(string myFont)
		{
			// A null or empty string gives null, not a default font. FillSectionFromNode and
			// FillTextTokenClassFromAttrib call this only for non-empty values.
			if (string.IsNullOrEmpty(myFont))
			{
				return null;
			}

			int firstComma, secondComma, thirdComma;
			FontStyle font_style = GetFontStyle(myFont, out firstComma, out secondComma, out thirdComma);

			// The input must carry all six fields in the layout written by GetFontStyle(Font);
			// with fewer commas the Substring or Parse calls throw. The name is everything before
			// the first comma.
			string font_name = myFont.Substring(0, firstComma);
			float font_size = float.Parse(myFont.Substring(firstComma + 1, secondComma - firstComma - 1));
			// The fourth and fifth commas are located only here, because the style parser stops at
			// the third.
			int forthComma = myFont.IndexOf(',', thirdComma + 1);
			int fifthComma = myFont.IndexOf(',', forthComma + 1);
			GraphicsUnit graphics_unit = (GraphicsUnit)int.Parse(myFont.Substring(thirdComma + 1, forthComma - thirdComma - 1));
			byte gdi_char_set = byte.Parse(myFont.Substring(forthComma + 1, fifthComma - forthComma - 1));
			int vert_check = 0;
			// TryParse leaves 0 when the last field is missing or not a number, which reads as not
			// vertical.
			int.TryParse(myFont.Substring(fifthComma + 1), out vert_check);
			bool vertical = vert_check != 0 ? true : false;

			// The parsed parts are handed to FontCache.GetFont, which builds the returned Font.
			return FontCache.GetFont(font_name, font_size, font_style, graphics_unit, gdi_char_set, vertical);
		}

		/// <summary>
		/// Gets the dash style.
		/// 获取样式类型。
		/// </summary>
		/// <param name="style">The style.</param>
		/// <returns></returns>
		public static DashStyle GetDashStyle(string style)
		{
			// Exact, case-sensitive match on the DashStyle names.
			switch (style)
			{
				case DASH_STYLE_CUSTOM: return DashStyle.Custom;
				case DASH_STYLE_DASH: return DashStyle.Dash;
				case DASH_STYLE_DASHDOT: return DashStyle.DashDot;
				case DASH_STYLE_DASHDOTDOT: return DashStyle.DashDotDot;
				case DASH_STYLE_DOT: return DashStyle.Dot;
				case DASH_STYLE_SOLID: return DashStyle.Solid;
			}
			// Null, empty or unknown text falls through to Solid. FillTokenClassFromAttrib relies
			// on this when a node has no BorderStyle.
			return DashStyle.Solid; //Solid is default
		}

		/// <summary>
		/// Writers store WrapStyle.ToString(), so these strings must match the enum member names
		/// for a wrap setting to survive a save and reload.
		/// </summary>
		private const string WRAP_STYLE_CHOP = "Chop";
		private const string WRAP_STYLE_NO_WRAP = "NoWrapping";
		private const string WRAP_STYLE_WRAP = "Wrap";

		/// <summary>
		/// Gets the wrap style.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <returns></returns>
		public static WrapStyle GetWrapStyle(string style)
		{
			switch (style)
			{
				case WRAP_STYLE_CHOP: return WrapStyle.Chop;
				case WRAP_STYLE_NO_WRAP: return WrapStyle.NoWrapping;
				case WRAP_STYLE_WRAP: return WrapStyle.Wrap;
			}
			// Unknown or missing text gives Wrap. FillTextTokenClassFromAttrib passes the raw node
			// value, so a node without WrappingStyle reads back as Wrap.
			return WrapStyle.Wrap; //Wrap is default 缺省是换行
		}

		/// <summary>
		/// Strings to char list.
		/// </summary>
		/// <param name="str">The string.</param>
		/// <returns></returns>
		public static List<char> StringToCharList(string str)
		{
			// Every space is dropped and every other character kept in order, so "a b-" gives
			// ['a','b','-']. The capacity is the full length, spaces included.
			int size = str.Length;
			List<char> stringRet = new List<char>(size);
			for (int i = 0; i < size; i++)
			{
				char c = str[i];
				if (c != ' ')
				{
					stringRet.Add(c);
				}
			}

			return stringRet;
		}

		/// <summary>
		/// Chars lists to string.
		/// </summary>
		/// <param name="charArray">The char array.</param>
		/// <returns></returns>
		public static string CharListToString(List<char> charArray)
		{
			// Spaces in the list are skipped, so a list built by StringToCharList converts back to
			// its source text minus its spaces.
			int size = charArray.Count;
			StringBuilder stringRet = new StringBuilder(size);
			char c;

			for (int i = 0; i < size; i++)
			{
				c = charArray[i];
				if (c != ' ')
				{
					stringRet.Append(c);
				}
			}

			return stringRet.ToString();
		}

		/// <summary>
		/// Gets the formatted do not wrap on display string.
		/// 获取格式化不要包装显示字符串。
		/// </summary>
		/// <param name="doNotWrapOnChars">The do not wrap on chars.</param>
		/// <returns></returns>
		public static string GetFormattedDoNotWrapOnDisplayString(List<char> doNotWrapOnChars)
		{
			// Non-space characters are joined with two spaces between them for display, e.g.
			// ['-','/',' '] gives "-  /". The separator is added only once the builder holds
			// something, so nothing leads or trails.
			StringBuilder ret = new StringBuilder();
			int size = doNotWrapOnChars.Count;
			for (int i = 0; i < size; i++)
			{
				char c = doNotWrapOnChars[i];
				if (c != ' ')
				{
					if (ret.Length > 0) ret.Append("  ");
					ret.Append(c);
				}
			}
			return ret.ToString();
		}

		/// <summary>
		/// Gets the formatted do not wrap on display string.
		/// </summary>
		/// <param name="doNotWrapOnChars">The do not wrap on chars.</param>
		/// <returns></returns>
		public static string GetFormattedDoNotWrapOnDisplayString(string doNotWrapOnChars)
		{
			// Same output as the list overload for the same characters: "- /" also gives "-  /".
			int size = doNotWrapOnChars.Length;
			StringBuilder ret = new StringBuilder(size);
			char c;

			for (int i = 0; i < size; i++)
			{
				c = doNotWrapOnChars[i];
				if (c != ' ')
				{
					if (ret.Length > 0) ret.Append("  ");
					ret.Append(c);
				}
			}

			return ret.ToString();
		}

		/// <summary>
		/// Only Center and Right need stored strings. Anything else, including "Left" and null,
		/// maps to Left through the default branch.
		/// </summary>
		private const string ALIGN_CENTER = "Center";
		private const string ALIGN_RIGHT = "Right";

		/// <summary>
		/// 返回的正确的标记用于文本排列
		/// Gets the align with which is used in text.
		/// </summary>
		/// <param name="alignText">The align text.</param>
		/// <returns></returns>
		public static TextAlign GetTextAlign(string alignText)
		{
			switch (alignText)
			{
				case ALIGN_CENTER: return TextAlign.Center;
				case ALIGN_RIGHT: return TextAlign.Right;
				default: return TextAlign.Left;
			}
		}

		/// <summary>
		/// Exact names of the size modes; FillGraphicTokenClassFromAttrib calls GetSizeMode only
		/// for non-empty values, so a missing attribute keeps the token's own default.
		/// </summary>
		private const string SIZE_MODE_AUTOSIZE = "AutoSize";
		private const string SIZE_MODE_CENTERIMAGE = "CenterImage";
		private const string SIZE_MODE_NORMAL = "Normal";
		private const string SIZE_MODE_STRETCHIMAGE = "StretchImage";

		/// <summary>
		/// 除以小图片大小来获得该模式（自动模式使用）
		/// 四舍五入图像大小，查找合适的图像大小和模式绘图
		/// Gets the size mode which is divied by small image size to get this mode (Auto mode is used)
		/// Round up Images size to find a suitable image size and mode to draw
		/// </summary>
		/// <param name="mode">The mode.</param>
		/// <returns></returns>
		public static EnumSizeMode GetSizeMode(string mode)
		{
			switch (mode)
			{
				case SIZE_MODE_AUTOSIZE: return EnumSizeMode.AutoSize;
				case SIZE_MODE_CENTERIMAGE: return EnumSizeMode.CenterImage;
				case SIZE_MODE_NORMAL: return EnumSizeMode.Normal;
				case SIZE_MODE_STRETCHIMAGE: return EnumSizeMode.StretchImage;
			}
			// Unknown text maps to StretchImage.
			return EnumSizeMode.StretchImage;// Stretch image is default 延伸图像是默认的
		}

		/// <summary>
		/// Only "Top" is recognised on read. Every other value, including "Normal", null and
		/// unknown text, becomes Normal.
		/// </summary>
		internal const string IMAGE_ALIGN_TOP = "Top";
		internal const string IMAGE_ALIGN_NORMAL = "Normal";

		public static EnumImageAlign GetImageAlign(string mode)
		{
			if (mode == IMAGE_ALIGN_TOP) return EnumImageAlign.Top;

			return EnumImageAlign.Normal; // NORMAL first set to CENTER, to fix some old template file error
		}

		/// <summary>
		/// These strings are matched exactly, case-sensitive, against the stored format name.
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
		/// Gets the date format.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="cultureName">Name of the culture.</param>
		/// <returns></returns>
		public static DateFormat GetDateFormat(string format, string cultureName)
		{
			// Null or any unlisted text drops out of the switch.
			switch (format)
			{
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
			//日期格式
			return DateFormat.ShortDateFormat; // Pick short date as default 挑选短日期为默认
		}

		/// <summary>
		/// Writers store PrintTimeFormat.ToString(), so these strings must equal the TimeFormat
		/// member names for the format to round-trip.
		/// </summary>
		private const string TIME_FORMAT_HH_MM_24HR = "HH_MM_24HR";
		private const string TIME_FORMAT_HH_MM_AMPM = "HH_MM_AMPM";
		private const string TIME_FORMAT_HH_MM_SS_24HR = "HH_MM_SS_24HR";
		private const string TIME_FORMAT_HH_MM_SS_AMPM = "HH_MM_SS_AMPM";
		private const string TIME_FORMAT_SHORT = "ShortTimeFormat";
		private const string TIME_FORMAT_LONG = "LongTimeFormat";

		/// <summary>
		/// Gets the time format.
		/// 获得的时间格式。
		/// </summary>
		/// <param name="format">The format.</param>
		/// <returns></returns>
		public static TimeFormat GetTimeFormat(string format)
		{
			switch (format)
			{
				case TIME_FORMAT_SHORT: return TimeFormat.ShortTimeFormat;
				case TIME_FORMAT_HH_MM_24HR: return TimeFormat.HH_MM_24HR;
				case TIME_FORMAT_HH_MM_AMPM: return TimeFormat.HH_MM_AMPM;
				case TIME_FORMAT_HH_MM_SS_24HR: return TimeFormat.HH_MM_SS_24HR;
				case TIME_FORMAT_HH_MM_SS_AMPM: return TimeFormat.HH_MM_SS_AMPM;
				case TIME_FORMAT_LONG: return TimeFormat.LongTimeFormat;//时间格式
			}
			// Null or unknown text reads as ShortTimeFormat.
			return TimeFormat.ShortTimeFormat;// ShortTime Format is default    简短的时间格式是默认
		}

		/// <summary>
		/// MarkType is saved as CheckType.ToString(), so these strings must match the CheckType
		/// member names.
		/// </summary>
		private const string CHECK_TYPE_CHECKMARK = "Checkmark";
		private const string CHECK_TYPE_X = "X";
		private const string CHECK_TYPE_NONE = "None";

		/// <summary>
		/// Gets the type of the check.
		/// 获取检查方式
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public static CheckType GetCheckType(string type)
		{
			switch (type)
			{
				case CHECK_TYPE_NONE: return CheckType.None;
				case CHECK_TYPE_CHECKMARK: return CheckType.Checkmark;
				case CHECK_TYPE_X: return CheckType.X;
			}
			// An unknown value reads back as Checkmark, not None.
			return CheckType.Checkmark; // Checkmark is default 选中按钮默认情况下
		}

		/// <summary>
		/// Direction is saved with ToString(), so these must match the LineDirection member names.
		/// </summary>
		private const string LINE_DIRECTION_HORIZONTAL = "Horizontal";
		private const string LINE_DIRECTION_VERTICAL = "Vertical";

		/// <summary>
		/// Gets the direction of the line.
		/// 获取方向的行。
		/// </summary>
		/// <param name="direction">The direction.</param>
		/// <returns></returns>
		public static LineDirection GetLineDirection(string direction)
		{
			switch (direction)
			{
				case LINE_DIRECTION_HORIZONTAL: return LineDirection.Horizontal;
				case LINE_DIRECTION_VERTICAL: return LineDirection.Vertical;
			}
			// Unknown or missing text reads back as Horizontal.
			return LineDirection.Horizontal; // Horizontal is default 水平默认下
		}

		/// <summary>
		/// Tokens the type string to type.
		/// 令牌类型字符串类型 。
		/// </summary>
		/// <param name="typeStr">The type string.</param>
		/// <returns></returns>
		public static TokenType TokenStringToType(string typeStr)
		{
			// Starts at Text, so unknown or null strings give Text. The match is case-sensitive on
			// upper-case names, whereas FillTokenFromNode upper-cases the stored type before its
			// own switch.
			TokenType ret = TokenType.Text;

			switch (typeStr)
			{
				case "CONTROL": ret = TokenType.Control; break;
				case "TEXT": ret = TokenType.Text; break;
				case "NUMERIC": ret = TokenType.Numeric; break;
				case "DATE": ret = TokenType.Date; break;
				case "TIME": ret = TokenType.Time; break;
				case "DATETIME": ret = TokenType.DateTime; break;
				case "CHECK": ret = TokenType.Check; break;
				case "LINE": ret = TokenType.Line; break;
				case "LABEL": ret = TokenType.Label; break;
				case "GRAPHIC": ret = TokenType.Graphic; break;
				case "WATERMARK": ret = TokenType.Watermark; break;
				case "SKETCH": ret = TokenType.Sketch; break;
			}

			return ret;
		}

		/// <summary>
		/// Tokens the type to string.
		/// 令牌类型转换成字符串类型。
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		private static string TokenTypeToString(TokenType type)
		{
			// Inverse of TokenStringToType. An enum value outside the listed cases gives an empty
			// string, which AddNewTokenNameToNode then stores as the node Type.
			string typeStr = "";
			switch (type)
			{
				case TokenType.Control: typeStr = "CONTROL"; break;
				case TokenType.Text: typeStr = "TEXT"; break;
				case TokenType.Numeric: typeStr = "NUMERIC"; break;
				case TokenType.Date: typeStr = "DATE"; break;
				case TokenType.Time: typeStr = "TIME"; break;
				case TokenType.DateTime: typeStr = "DATETIME"; break;
				case TokenType.Check: typeStr = "CHECK"; break;
				case TokenType.Line: typeStr = "LINE"; break;
				case TokenType.Label: typeStr = "LABEL"; break;
				case TokenType.Graphic: typeStr = "GRAPHIC"; break;
				case TokenType.Watermark: typeStr = "WATERMARK"; break;
				case TokenType.Sketch: typeStr = "SKETCH"; break;
			}
			return typeStr;
		}

		#endregion

		#endregion

		#region Remove Associated

		/// <summary>
		/// Removes the associated if needed.
		/// 删除已关联如有需要。
		/// </summary>
		/// <param name="node">The node.</param>
		public void RemoveAssociateIfNeeded(ReportDoc2TokenBase node, OrientationData orientation)
		{
			// A null node changes nothing, and neither does a node without a parent, because the
			// scan below needs the parent's children.
			if (node == null)
			{
				return;
			}

			// Only siblings under the same parent are checked, so a label in another section that
			// names this token keeps its association.
			string key = node.Name;
			if (node.Parent != null)
			{
				foreach (ReportDoc2TokenBase tb in node.Parent.Children)
				{
					ReportDoc2Token tok = tb as ReportDoc2Token;
					if (tok != null)
					{
						// Each sibling, including the node itself, is materialised as a Token just
						// to read AssociatedTokenName. destroyBehind is false, so the sibling
						// node's values stay intact. A sibling with no recognised type gives null
						// and fails the LabelToken test.
						Token tmpTok = FillTokenFromNode(tok, false, orientation);
						if (tmpTok is LabelToken && ((LabelToken)tmpTok).AssociatedTokenName == key)
						{
							// found me!
							tok.AssociatedTokenName = null;
							tok.AssociatedTokenDesc = null;
						}
					}
				}
			}
		}

		#endregion

		#region Setting Token Names

		/// <summary>
		/// Sets the name of the token.
		/// 设置令牌的名称
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="orgNode">The org node.</param>
		/// <param name="tokenNames">The token names.</param>
		private void SetTokenName(Token tok, ReportDoc2TokenBase orgNode, List<Token> tokenNames, bool includeParentSection)
		{
			// Collects numeric sibling tokens that have a DataPath into tokenNames and fills tok's
			// TokenName1Desc or TokenName2Desc along the way. Candidates are gathered only when
			// tok is a NumericToken; for other token types the list comes back unchanged. A null
			// node or a node without a parent adds nothing.
			if (orgNode != null)
			{
				if (orgNode.Parent != null)
				{
					ReportDoc2TokenBase rSection = orgNode.Parent;
					foreach (ReportDoc2TokenBase child in rSection.Children)
					{
						if (child.IsToken())
						{
							// Every sibling token, including tok's own node, is materialised in
							// tok's orientation so its Name, Description and DataPath can be
							// compared. tmpTok.DataPath must not be null for the Length test.
							Token tmpTok = FillTokenFromNode((ReportDoc2Token)child, false, tok.OrientationData);
							NumericToken numericTok2 = tok as NumericToken;

							if (numericTok2 != null && tmpTok is NumericToken && tmpTok.DataPath.Length > 0)
							{
								// The same-section pass fills only TokenName1Desc; the
								// parent-climbing pass fills only TokenName2Desc.
								if (!includeParentSection)
								{
									if (numericTok2.TokenName1 == tmpTok.Name)
									{
										numericTok2.TokenName1Desc = tmpTok.Description;
									}
								}
								else 
								{
									// With SelectedOption 1 TokenName2 is free text rather than a
									// token name, so it serves as its own description.
									if (numericTok2.SelectedOption == 1)//custom property option
									{
										numericTok2.TokenName2Desc = numericTok2.TokenName2;
									}
									else if (numericTok2.TokenName2 == tmpTok.Name)
									{
										numericTok2.TokenName2Desc = tmpTok.Description;
									}
								}

								// A token never lists itself; the test compares names, not node
								// identity.
								if (tmpTok.Name != tok.Name)
								{
									bool foundName = false;

									// Duplicate names are filtered only in the parent-climbing
									// pass, where the same name can appear at several levels. The
									// same-section pass adds each qualifying sibling as found.
									if (includeParentSection)
									{
										int count = tokenNames.Count;
										for (int mm = 0; mm < count; mm++)
										{
											if (tmpTok.Name == tokenNames[mm].Name)
											{
												foundName = true;
												break;
											}
										}
									}

									if (!foundName)
									{
										tokenNames.Add(tmpTok);
									}
								}
							}
						}
					}

					// Recursing with the parent makes the next call scan the parent's siblings,
					// that is the grandparent's children. Successive calls climb one level each
					// and stop at a node whose Parent is null.
					if (includeParentSection && orgNode.Parent != null)
					{
						rSection = orgNode.Parent;
						SetTokenName(tok, rSection, tokenNames, true);
					}
				}
			}
		}

		#endregion

		#region Top group / percentage / A4 widths

		/// <summary>
		/// Determines whether the node path points to one of the top group sections.
		/// </summary>
		/// <param name="nodePath">The node path.</param>
		/// <returns></returns>
		public static bool IsTopGroupNode(string nodePath)
		{
			// Tests only the final step of the path, so a nested section named BODY, HEADER,
			// FOOTER or CONFIG also returns true. The match is case-sensitive and expects the S
			// step with the [@Name="…"] predicate form that GetSectionNodeID writes.
			if (nodePath.EndsWith("S[@Name=\"HEADER\"]") || nodePath.EndsWith("S[@Name=\"FOOTER\"]") ||
				nodePath.EndsWith("S[@Name=\"BODY\"]") || nodePath.EndsWith("S[@Name=\"CONFIG\"]"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills the descriptions of the selected tokens and builds the percentage text.
		/// </summary>
		/// <param name="tok">The numeric token.</param>
		public static void GetTokenPercentageOfDesc(NumericToken tok)
		{
			// A description is looked up only when it is empty and a name is set, so an existing
			// description is kept. Only entries whose runtime class is exactly NumericToken count;
			// a subclass fails the type-name test. Both descriptions and names must be non-null
			// for the Length tests.
			if (tok.TokenName1Desc.Length == 0 && tok.TokenName1.Length != 0)
			{
				int count = tok.SelectableTokens.Count;
				for (int i = 0; i < count; i++)
				{
					if (tok.SelectableTokens[i].GetType().Name == "NumericToken")
					{
						Token selTok = tok.SelectableTokens[i];
						if (selTok.Name.Length != 0 && tok.TokenName1 == selTok.Name)
						{
							tok.TokenName1Desc = selTok.Description;
							break;
						}
					}
				}
			}

			// For TokenName2 the lookup runs only with SelectedOption 0. Any other option copies
			// the name itself as the description, as SetTokenName does for option 1.
			if (tok.TokenName2Desc.Length == 0 && tok.TokenName2.Length != 0)
			{
				if (tok.SelectedOption == 0)
				{
					int count = tok.SelectableTokens2.Count;
					for (int i = 0; i < count; i++)
					{
						if (tok.SelectableTokens2[i].GetType().Name == "NumericToken")
						{
							Token selTok = tok.SelectableTokens2[i];
							if (selTok.Name.Length != 0 && tok.TokenName2 == selTok.Name)
							{
								tok.TokenName2Desc = selTok.Description;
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

			// The formula text is built only when both descriptions are known; otherwise
			// PercentageOf keeps its previous value. Example: descriptions "Labour" and "Total"
			// give "Labour / Total * 100" with option 0 and "Labour * Total %" with any other
			// option.
			if (tok.TokenName1Desc.Length != 0 && tok.TokenName2Desc.Length != 0)
			{
				if (tok.SelectedOption == 0)
				{
					tok.PercentageOf = tok.TokenName1Desc + " / " + tok.TokenName2Desc + " * 100";
				}
				else
				{
					tok.PercentageOf = tok.TokenName1Desc + " * " + tok.TokenName2Desc + " %";
				}
			}
		}

		/// <summary>
		/// Determines whether the document has a table of contents entry.
		/// </summary>
		/// <returns></returns>
		public bool HasTableOfContentsEntry()
		{
			// Delegates to the document, which decides what counts as a contents entry.
			return Doc.HasTableOfContentsEntry();
		}

		/// <summary>
		/// Shrinks widths of the top sections so that they fit on A4 paper.
		/// </summary>
		/// <param name="buildType">The build type.</param>
		/// <param name="orientation">The paper orientation.</param>
		public void FixWidthsForA4(BuildProductEnum buildType, PaperOrientation orientation)
		{
			// Nothing changes unless buildType is Global.
			if (buildType != BuildProductEnum.Global)
			{
				return;
			}

			float leftMargin, rightMargin, topMargin, bottomMargin;
			// The margins come from the document and are subtracted in the same units as the paper
			// widths below.
			Doc.GetMargins(out leftMargin, out rightMargin, out topMargin, out bottomMargin);

			// Paper widths are A4 8.27 by 11.69 and Letter 8.5 by 11 (inches), chosen by
			// orientation and reduced by both side margins. With 0.5 margins in portrait,
			// maxA4Width is 7.27 and maxLtrWidth is 7.5.
			float maxA4Width = orientation == PaperOrientation.Landscape ? 11.69f : 8.27f;
			maxA4Width -= rightMargin + leftMargin;
			float maxLtrWidth = orientation == PaperOrientation.Landscape ? 11f : 8.5f;
			maxLtrWidth -= rightMargin + leftMargin;

			// Only top-level BODY, HEADER and FOOTER sections are adjusted here; SetWidthForA4
			// then recurses into their descendants. The Letter width is passed as the edge that
			// marks a full-width element.
			foreach (ReportDoc2TokenBase tb in Doc.Children)
			{
				string name = tb.Name;
				if (name == "BODY" || name == "HEADER" || name == "FOOTER")
				{
					SetWidthForA4(tb, maxA4Width, true, maxLtrWidth, orientation);
				}
			}
		}

		/// <summary>
		/// Shrinks one section to fit maxA4Width, slides it right when docked right, then applies
		/// the same to child sections and trims child tokens to the section's final width.
		/// growToMaxWidth is true on every call that starts from FixWidthsForA4.
		/// </summary>
		private static void SetWidthForA4(ReportDoc2TokenBase ele, float maxA4Width, bool growToMaxWidth, float maxLtrWidth, PaperOrientation orientation)
		{
			// Left and width come from the orientation's half of the stored "portrait|landscape"
			// string, with defaults when that half is missing.
			float left = GetElementFloatAttribute(ele, ele.LeftOrientations, false, orientation);
			float maxWidth = maxA4Width - left;
			// The section's own width falls back to the Section default for the orientation when
			// nothing is stored.
			float width = GetElementFloatAttribute(ele, ele.WidthOrientations, true, orientation);
			bool dockToRight = ele.DockToRight;

			// Resized when wider than the space right of its left edge, or, when not docked right,
			// when it ends exactly at the Letter edge, which marks a full-width element. Example:
			// left 0, width 7.5, maxLtrWidth 7.5, maxA4Width 7.27 gives width 7.27.
			if (SysMath.CompareFloats(width, maxWidth) > 0 ||
				(!dockToRight && growToMaxWidth && SysMath.CompareFloats(left + width, maxLtrWidth) == 0))
			{
				// The new width is written only into the current orientation's half of the
				// attribute; the other orientation keeps its stored value.
				ele.WidthOrientations = CombineOrientedAttribute(ele, ele.WidthOrientations, maxWidth, true, orientation);
				width = maxWidth;
			}

			// A docked-right section narrower than its space moves right by the gap, e.g. maxWidth
			// 7.27 and width 5 move it right by 2.27, so its right edge sits at the A4 limit.
			if (dockToRight && SysMath.CompareFloats(width, maxWidth) < 0)
			{
				left += maxWidth - width;
				ele.LeftOrientations = CombineOrientedAttribute(ele, ele.LeftOrientations, left, false, orientation);
			}

			foreach (ReportDoc2TokenBase child in ele.Children)
			{
				// Children measure the Letter edge from the section's left, including any shift
				// just applied.
				float childMaxLtrWidth = maxLtrWidth - left;
				if (child.IsSection())
				{
					// Child sections inherit this section's maxWidth as their A4 limit and recurse
					// with the same rules.
					SetWidthForA4(child, maxWidth, growToMaxWidth, childMaxLtrWidth, orientation);
				}
				else
				{
					float childLeft = GetElementFloatAttribute(child, child.LeftOrientations, false, orientation);
					float childWidth = GetElementFloatAttribute(child, child.WidthOrientations, true, orientation);
					// Tokens are cut back to end at the section width when they overflow it, or
					// when they are docked right and end exactly at the Letter edge; sections use
					// the opposite dock test. The new width is width minus childLeft, e.g. 7.27 -
					// 2 = 5.27. Token left positions are not moved.
					if (SysMath.CompareFloats(childLeft + childWidth, width) > 0 ||
						(growToMaxWidth && SysMath.CompareFloats(childLeft + childWidth, childMaxLtrWidth) == 0 && child.DockToRight))
					{
						child.WidthOrientations = CombineOrientedAttribute(child, child.WidthOrientations, width - childLeft, true, orientation);
					}
				}
			}
		}

		/// <summary>
		/// Falls back when the orientation's value is missing or unparsable: section widths use the
		/// Section default for the orientation, token widths use 1, and left positions use 0.
		/// </summary>
		private static float GetElementFloatAttribute(ReportDoc2TokenBase ele, string rawValue, bool isWidth, PaperOrientation orientation)
		{
			float value;
			if (!GetElementFloatAttribute(rawValue, out value, orientation))
			{
				if (isWidth)
				{
					if (ele.IsSection())
					{
						if (orientation == PaperOrientation.Portrait)
						{
							value = Section.DEFAULT_PORTRAIT_WIDTH;
						}
						else
						{
							value = Section.DEFAULT_LANDSCAPE_WIDTH;
						}
					}
					else
					{
						value = 1f;
					}
				}
				else
				{
					value = 0f;
				}
			}
			return value;
		}

		/// <summary>
		/// Reads "portrait|landscape": portrait takes the text before '|', landscape the text after
		/// it. A value without '|' counts as portrait only, so landscape reports failure and the
		/// caller uses a default. Example: "7.5|10" gives 7.5 or 10; "7.5" gives 7.5 in portrait
		/// and nothing in landscape.
		/// </summary>
		private static bool GetElementFloatAttribute(string strValue, out float value, PaperOrientation orientation)
		{
			if (!string.IsNullOrEmpty(strValue))
			{
				bool portrait = orientation == PaperOrientation.Portrait;
				int separator = strValue.IndexOf('|');
				if (separator != -1)
				{
					strValue = portrait ? strValue.Substring(0, separator) : strValue.Substring(separator + 1);
				}
				else if (!portrait)
				{
					value = 0f;
					return false;
				}
				// The chosen half is parsed by Converter.StringToFloat, whose result decides
				// whether the caller falls back to a default.
				return Converter.StringToFloat(strValue, out value);
			}

			value = 0f;
			return false;
		}

		/// <summary>
		/// Writes value into the orientation's half of the stored string, keeping the other half.
		/// With value 7.27: "7.5|10" becomes "7.27|10" in portrait and "7.5|7.27" in landscape;
		/// "7.5" becomes "7.27" in portrait or "7.5|7.27" in landscape.
		/// </summary>
		private static string CombineOrientedAttribute(ReportDoc2TokenBase ele, string origValue, float value, bool isWidth, PaperOrientation orientation)
		{
			// Formatted with NumberFormats.EngNumFmtNoSep rather than the current culture, the
			// same provider for every value written here.
			string valueStr = value.ToString(NumberFormats.EngNumFmtNoSep);
			bool portrait = orientation == PaperOrientation.Portrait;

			if (!string.IsNullOrEmpty(origValue))
			{
				int separator = origValue.IndexOf('|');
				if (separator != -1)
				{
					origValue = portrait ? valueStr + origValue.Substring(separator) : origValue.Substring(0, separator + 1) + valueStr;
				}
				else
				{
					origValue = portrait ? valueStr : origValue + "|" + valueStr;
				}
			}
			else if (portrait)
			{
				origValue = valueStr;
			}
			else
			{
				// With nothing stored in landscape, a portrait half is supplied so the landscape
				// value lands after '|': the Section default portrait width for section widths, 1
				// for token widths, and 0 for left positions, e.g. "0|2.27".
				float portraitValue = 0f;
				if (isWidth)
				{
					portraitValue = ele.IsSection() ? Section.DEFAULT_PORTRAIT_WIDTH : 1f;
				}
				origValue = portraitValue.ToString(NumberFormats.EngNumFmtNoSep) + "|" + valueStr;
			}
			return origValue;
		}

		#endregion

		#region Delete / Copy / Document info

		/// <summary>
		/// Deletes the node belonging to the object.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <param name="orientation">The orientation.</param>
		public void DeleteNode(object obj, OrientationData orientation)
		{
			// obj must resolve to an existing node with a parent: a missing node passes through
			// RemoveAssociateIfNeeded unchanged and then throws on node.Parent. Associations are
			// cleared before removal because that scan reaches the sibling labels through
			// node.Parent.
			ReportDoc2TokenBase node = GetNodeFromObject(obj);
			RemoveAssociateIfNeeded(node, orientation);
			node.Parent.Children.Remove(node);
		}

		/// <summary>
		/// Deletes the node at the node path.
		/// </summary>
		/// <param name="nodePath">The node path.</param>
		public void DeleteNode(string nodePath)
		{
			// Removes the node without clearing label associations; an unknown path does nothing.
			ReportDoc2TokenBase node = Doc.SelectSingleNode(nodePath);
			if (node != null)
			{
				node.Parent.Children.Remove(node);
			}
		}

		public static TokenBase CopyObjectToken(TokenBase obj)
		{
			// Delegates to the token's own Copy, so how much is duplicated is decided there.
			return obj.Copy();
		}

		/// <summary>
		/// Gets the paper orientation of the document.
		/// </summary>
		/// <returns></returns>
		public PaperOrientation GetOrientation()
		{
			// Only the exact text "Landscape" selects landscape; a missing document or any other
			// value gives portrait.
			ReportDoc2 doc = Doc;
			PaperOrientation orientation = PaperOrientation.Portrait;
			if (doc != null && doc.Orientation == "Landscape")
			{
				orientation = PaperOrientation.Landscape;
			}
			return orientation;
		}

		/// <summary>
		/// Gets the letter head option of the document.
		/// </summary>
		/// <returns></returns>
		public LetterHeadEnum GetLetterHead()
		{
			// Reverses the mapping written by CreateTemplateDoc: "PageOne" and "LetterHead" are
			// recognised, and anything else, including the empty string stored for Plain, gives
			// Plain.
			LetterHeadEnum letterHead = LetterHeadEnum.Plain;
			ReportDoc2 doc = Doc;
			if (doc != null)
			{
				string value = doc.LetterHead;
				if (!string.IsNullOrEmpty(value))
				{
					switch (value)
					{
						case "PageOne":
							letterHead = LetterHeadEnum.PageOneLetterHead;
							break;
						case "LetterHead":
							letterHead = LetterHeadEnum.LetterHead;
							break;
					}
				}
			}
			return letterHead;
		}

		/// <summary>
		/// Gets the token names in the current section.
		/// </summary>
		/// <param name="tok">The label token.</param>
		public void GetTokenNamesInCurrentSection(LabelToken tok)
		{
			List<Token> tokenNames = new List<Token>(0);
			// The label's node is found by its stored NodePath and Name, and the selectable list
			// is rebuilt from scratch each call.
			ReportDoc2TokenBase node = Doc.GetSingleNodeByAttribute(tok.NodePath, "Name", tok.Name);
			SetTokenName(tok, node, tokenNames, false);
			tok.SetSelectableTokens(tokenNames);
		}

		/// <summary>
		/// Gets the token names in the current and parent sections.
		/// </summary>
		/// <param name="tok">The numeric token.</param>
		public void GetTokenNamesInCurrentSection(NumericToken tok)
		{
			// Two passes from the same node: the first collects tokens of the current section for
			// TokenName1, the second climbs through parent sections, deduplicated by name, for
			// TokenName2. Both fill the matching descriptions, after which the formula text is
			// rebuilt the same way as in GetTokenPercentageOfDesc.
			List<Token> tokenNames = new List<Token>(0);
			ReportDoc2TokenBase node = Doc.GetSingleNodeByAttribute(tok.NodePath, "Name", tok.Name);
			SetTokenName(tok, node, tokenNames, false);
			tok.SetSelectableTokens(tokenNames);

			List<Token> parentTokenNames = new List<Token>(0);
			SetTokenName(tok, node, parentTokenNames, true);
			// SelectableTokens2 is emptied and refilled in place rather than replaced, so any
			// holder of that list sees the new contents.
			tok.SelectableTokens2.Clear();
			tok.SelectableTokens2.AddRange(parentTokenNames);

			if (tok.TokenName1Desc.Length != 0 && tok.TokenName2Desc.Length != 0)
			{
				if (tok.SelectedOption == 0)
				{
					tok.PercentageOf = tok.TokenName1Desc + " / " + tok.TokenName2Desc + " * 100";
				}
				else
				{
					tok.PercentageOf = tok.TokenName1Desc + " * " + tok.TokenName2Desc + " %";
				}
			}
		}

		#endregion

		#region Verifying the node

		/// <summary>
		/// Skips the node.
		/// </summary>
		/// <param name="node">ReportDoc2TokenBase node via Report Doc (DOM)</param>
		/// <param name="profileCode">The profile code.</param>
		/// <param name="skipNonDefault">if set to <c>true</c> [skip non default].</param>
		/// <returns></returns>
		public bool SkipNode(ReportDoc2TokenBase node, string profileCode, bool skipNonDefault)
		{
			// Checks run in order and the first hit skips the node: the profile filter, then the
			// section-only flags against DefinitionDocType, then the Default flag when
			// skipNonDefault is set. A node with no profile passes the profile test whatever code
			// is given.
			string profile_node = node.Profile;
			//IsProfileIncluded检查一个给定的概要文件，在字符串中定义的概要文件
			if (!string.IsNullOrEmpty(profile_node) && !ProfileType.IsProfileIncluded(profileCode, profile_node))
			{
				// ProfileType.IsProfileIncluded decides whether profileCode is among the profiles
				// stored on the node.
				return true;
			}

			// The definition-type flags apply only to sections; tokens go straight to the Default
			// test.
			ReportDoc2Section section_node = node as ReportDoc2Section;
			if (section_node != null)
			{
				if (this.DefinitionDocType == DefinitionTypeEnum.Valuation)
				{
					if (section_node.IsXVSectionOnly)
					{
						return true;
					}
				}
				else if (this.DefinitionDocType == DefinitionTypeEnum.Estimate)
				{
					if (section_node.IsEstSectionOnly)
					{
						return true;
					}
				}
			}

			// Default is set on new label, check and line nodes by AddNewTokenNameToNode, so those
			// are dropped whenever skipNonDefault is true.
			if (skipNonDefault && node.Default)
			{
				return true;
			}

			return false;
		}
		#endregion

		#region Get Section Deep Copy for the selected node 获取选择节点的节深副本

		/// <summary>
		/// Gets the section from node path to get section deep copy 得到的是从节点路径获取节深拷贝
		/// </summary>
		/// <param name="nodePath">The node path.</param>
		/// <param name="filter">Report currently opened profile code 现在打开的报表配置文件代码</param>
		/// <param name="skipNonDefault">if set to <c>true</c> [skip non default].</param>
		/// <param name="orientation">orientation is witdth or height 方向是witdth或高度</param>
		/// <returns>Section based on node path 部分基于节点路径</returns>
		public Section GetSectionFromNodePath(string nodePath, string filter, bool skipNonDefault, OrientationData orientation)
		{
			// Returns an empty Section in the given orientation when the node is not a section or
			// is filtered out. The path must resolve: a null node throws on IsSection.
			Section sec = new Section(orientation);
			ReportDoc2TokenBase node = Doc.SelectSingleNode(nodePath);

			if (node.IsSection())
			{
				if (!SkipNode(node, filter, skipNonDefault))
				{
					// destroyBehind is false, so the node tree stays intact and sec.NodePath is
					// set, which the public GetSectionDeepCopy overload needs to find the node
					// again.
					sec = FillSectionFromNode((ReportDoc2Section)node, false, orientation);
					GetSectionDeepCopy(sec, filter, skipNonDefault, false);
				}
			}
			return sec;
		}

		/// <summary>
		/// Gets the section deep copy.
		/// 获取一个深拷贝的部分。
		/// </summary>
		/// <param name="sec">The sec.</param>
		/// <param name="filter">The filter.</param>
		/// <param name="skipNonDefault">if set to <c>true</c> [skip non default].</param>
		/// <param name="destroyBehind"></param>
		public void GetSectionDeepCopy(Section sec, string filter, bool skipNonDefault, bool destroyBehind)
		{
			// Needs sec.NodePath, which FillSectionFromNode sets only when destroyBehind was
			// false. The cast throws if the path points at a token rather than a section.
			ReportDoc2TokenBase node = Doc.SelectSingleNode(sec.NodePath);

			GetSectionDeepCopy(sec, filter, skipNonDefault, (ReportDoc2Section)node, destroyBehind);
		}

		/// <summary>
		/// Gets the section deep copy.
		/// 获取一个深拷贝的部分。
		/// </summary>
		/// <param name="sec">The sec.</param>
		/// <param name="filter">The filter.</param>
		/// <param name="skipNonDefault">if set to <c>true</c> [skip non default].</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">true, if  Section node and all share two same children</param>
		private void GetSectionDeepCopy(Section sec, string filter, bool skipNonDefault, ReportDoc2Section node, bool destroyBehind)
		{
			// A null node leaves sec unchanged. Children are visited in document order, so tokens
			// and sections keep their relative order in sec.
			if (node != null)
			{
				foreach (ReportDoc2TokenBase tb in node.Children)
				{
					ReportDoc2Token tok = tb as ReportDoc2Token;
					ReportDoc2Section tmp = tb as ReportDoc2Section;
					if (tok != null)
					{
						// A skipped token's children are skipped with it.
						if (!SkipNode(tok, filter, skipNonDefault))
						{
							// A token node with no recognised type yields null and is not added;
							// its children are still materialised below but then discarded.
							Token token1 = FillTokenFromNode(tok, destroyBehind, sec.OrientationData);
							if (token1 != null)
							{
								sec.Add(token1);//添加最低层的尾巴 Token1
							}

							//增加底层的token
							foreach (ReportDoc2TokenBase t in tok.Children)
							{
								// Only one level below a token is copied: each child is cast to
								// ReportDoc2Token and attached to its parent token, and
								// grandchildren are not visited. A section child here would make
								// the cast throw.
								Token token2 = FillTokenFromNode((ReportDoc2Token)t, destroyBehind, sec.OrientationData);
								if (token2 != null && token1 != null)
								{
									token1.AddToken(token2);
								}
							}

							// With destroyBehind the source children are cleared after copying,
							// and FillTokenFromNode has already cleared each node's values, so the
							// document is emptied as the Section tree is built.
							if (destroyBehind)
							{
								tok.Children.Clear();
							}
						}
					}
					else if (tmp != null)
					{
						if (!SkipNode(tmp, filter, skipNonDefault))
						{
							Section curSec = FillSectionFromNode(tmp, destroyBehind, sec.OrientationData);
							// The copied section is linked back to sec through Parent and filled
							// recursively before being attached.
							curSec.Parent = sec;
							GetSectionDeepCopy(curSec, filter, skipNonDefault, tmp, destroyBehind);

							// A child section named SECTION_HEADER becomes sec.SectionHeader
							// instead of an ordinary child; LoadSectionChildNodes writes it back
							// as the first child node.
							if (curSec.Name == "SECTION_HEADER")
							{
								sec.SectionHeader = curSec;
							}
							else
							{
								// Every other child section is added in document order alongside
								// the tokens.
								sec.Add(curSec);
							}

							if (destroyBehind)
							{
								// Clearing after the recursion keeps the children available while
								// they are being copied.
								tmp.Children.Clear();
							}
						}
					}
				}
			}
		}

		#endregion

		#region Fill Token / Section from Node 填充令牌/部分从节点

		#region Fill Token Class from Attrib 填充令牌类从attrib

		/// <summary>
		/// Fills the section from node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		/// <param name="orientation">The orientation.</param>
		/// <returns></returns>
		public static Section FillSectionFromNode(ReportDoc2Section node, bool destroyBehind, OrientationData orientation)
		{
			// A null node gives null.
			if (node == null)
			{
				return null;
			}

			// Starts from a Section in the caller's orientation, so any attribute not stored on
			// the node keeps that Section's constructor value.
			Section sec = new Section(orientation);

			// With destroyBehind the Section gets no NodePath, so it cannot later be matched back
			// to a node by path.
			if (!destroyBehind)
			{
				sec.NodePath = GetNodePath(node);
			}

			string desc = node.Description;
			if (desc != null)
			{
				// Descriptions and PrintOnlyIf conditions are wrapped in MultiLangString, whose
				// raw text FillNodeFromSection writes back with ToString().
				sec.Description = new MultiLangString(desc);
			}

			sec.Key = node.Key;
			sec.CurrentValue = node.CurrentValue;
			string printOnly = node.PrintOnlyIf;
			if (printOnly != null)
			{
				sec.PrintOnlyIf = new MultiLangString(printOnly);
			}

			sec.Name = node.Name;

			// Zero means nothing was stored, since FillNodeFromSection writes 0 for a default
			// height, so the Section keeps its constructor height.
			if (node.Height != 0.0f)
			{
				sec.Height = node.Height;
			}

			string widthOrientation = node.WidthOrientations;
			// Orientation strings are copied only when present so missing attributes leave the
			// Section's own defaults; see GetElementFloatAttribute for their "portrait|landscape"
			// form.
			if (!string.IsNullOrEmpty(widthOrientation))
			{
				sec.WidthOrientations = widthOrientation;
			}

			string topOrientation = node.TopOrientations;
			if (!string.IsNullOrEmpty(topOrientation))
			{
				sec.TopOrientations = topOrientation;
			}

			sec.SizeToContents = node.SizeToContents;
			sec.IsLogicalSection = node.IsLogicalSection;
			sec.GroupID = node.GroupID;
			sec.LastIterativeSec = node.LastIterativeSection;
			sec.IsIterative = node.IsIterative;

			string data = node.DataPath;
			if (!string.IsNullOrEmpty(data) && sec.DataPath != data)
			{
				sec.DataPath = data;
			}

			string leftOrientation = node.LeftOrientations;
			if (!string.IsNullOrEmpty(leftOrientation))
			{
				sec.LeftOrientations = leftOrientation;
			}

			sec.KeepTogether = node.KeepTogether;
			sec.PageBreakBefore = node.PageBreakBefore;
			sec.DataOptions = node.DataOptions;

			string font = node.Font;
			if (!string.IsNullOrEmpty(font))
			{
				// The stored descriptor is parsed back into a Font by GetFont and becomes the
				// section's default font.
				sec.DefaultFont = GetFont(font);
			}

			sec.DockToRight = node.DockToRight;
			sec.PrintSecHeaderFirstTime = node.PrintSecHeaderFirstTime;
			sec.PageBreakAfter = node.PageBreakAfter;
			sec.SuppressHeader = node.SuppressHeader;
			sec.SuppressFooter = node.SuppressFooter;

			if (!string.IsNullOrEmpty(node.Profile))
			{
				// Include carries the profile string that SkipNode and SearchText test on the
				// node.
				sec.Include = node.Profile;
			}

			sec.PlaceHolder = node.Placeholder;
			sec.IsFillPage = node.IsFillPage;
			sec.ValueKey = node.ValueKey;
			sec.CustomSection = node.CustomSection;

			// Null keeps the Section default. FillNodeFromSection stores null for true and false
			// for false, so only an explicit false changes it.
			bool? suppressBlank = node.SuppressIfEmpty;
			if (suppressBlank != null)
				sec.SuppressIfEmpty = node.SuppressIfEmpty.Value;

			sec.NotShowOnUI = node.NotShowOnUI;
			sec.ContentsEntry = node.TOC;
			sec.HorizontalIteration = node.HorizontalIteration;
			sec.PuzzleIteration = node.PuzzleIteration;
			sec.PrintSecHeaderEachIteration = node.PrintSecHeaderEachIteration;
			sec.SuppressWLetterhead = node.SuppressWithLetterhead;
			sec.NotVisibleOnDef = node.NotVisibleOnDef;
			sec.IsVariation = node.IsVariation;
			sec.IsEBRCB = node.IsEBRCB;
			sec.TableContent = node.TableContent;
			sec.IsXVSectionOnly = node.IsXVSectionOnly;
			sec.IsEstSectionOnly = node.IsEstSectionOnly;
			sec.MainProgress = node.MainProgress;
			sec.PageFooter = node.PageFooter;
			sec.PageHeader = node.PageHeader;
			sec.YourHelp = node.Help;
			sec.ExcludeFromParentSelectionList = node.ExcludeFromParentSelectionList;

			sec.IsProjectComparison = node.IsProjectComparison;

			var pdf = node.ExternalPdf;
			// The embedded PDF is stored as base64 text in the node and decoded to bytes here;
			// malformed text makes Convert.FromBase64String throw.
			if (!string.IsNullOrEmpty(pdf))
				sec.ExternalPdf = Convert.FromBase64String(pdf);

			sec.IsSketchSection = node.IsSketchSection;

			sec.FeatureFlag = node.FeatureFlag;
			sec.ShowIfFeatureFlagIsAvailable = node.ShowIfFeatureFlagIsAvailable;

			if (destroyBehind)
			{
				// Values are cleared only after everything has been read from the node.
				node.ClearValues();
			}

			return sec;
		}

		/// <summary>
		/// Fills the token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillTokenClassFromAttrib(Token tok, ReportDoc2Token node, bool destroyBehind)
		{
			// Common attributes for every token type. The typed Fill…ClassFromAttrib methods run
			// it first, except the label version, which runs it last through
			// FillTextTokenClassFromAttrib. TreatAsData is reassigned from the node further down.
			tok.TreatAsData = false;

			tok.CurrentValue = node.CurrentValue;
			tok.Key = node.Key;
			tok.PrintOnlyIf = node.PrintOnlyIf;
			tok.Name = node.Name;

			// A node typed only through a LOOKUP key has no Type here, so tok.Type keeps the value
			// its constructor gave.
			if (!string.IsNullOrEmpty(node.Type))
			{
				tok.Type = TokenStringToType(node.Type);
			}

			if (!string.IsNullOrEmpty(node.LeftOrientations))
			{
				tok.LeftOrientations = node.LeftOrientations;
			}

			float height = node.Height;
			// Height and BorderWidth use 0 as not stored, matching the 0 written by
			// FillTokenNodeFromToken for defaults.
			if (height != 0.0f)
			{
				if (tok.Height != height)
				{
					tok.Height = height;
				}
			}

			string headText = node.WidthOrientations;
			if (!string.IsNullOrEmpty(headText))
			{
				tok.WidthOrientations = node.WidthOrientations;
			}

			string tailText = node.TopOrientations;
			if (!string.IsNullOrEmpty(tailText))
			{
				tok.TopOrientations = node.TopOrientations;
			}

			tok.GroupID = node.GroupID;

			// 
			// This has the potential to be an expensive operation since it means changing all the description
			// in the tokens and sections since we always write out the node path instead of using a pointer.
			// 
			if (!destroyBehind)
			{
				tok.Description = node.Description;
			}

			if (!string.IsNullOrEmpty(node.DataPath))
			{
				if (tok.DataPath != node.DataPath)
				{
					tok.DataPath = node.DataPath;
				}

			}

			// The node value decides TreatAsData in the end, replacing the false assigned at the
			// start.
			tok.TreatAsData = node.TreatAsData;
			tok.IsIterative = node.IsIterative;

			// Symbols are applied only when present and different, so an empty stored value keeps
			// the constructor's symbol.
			if (!string.IsNullOrEmpty(node.PreSymbol) && tok.PreSymbol != node.PreSymbol)
			{
				tok.PreSymbol = node.PreSymbol;
			}

			if (!string.IsNullOrEmpty(node.PostSymbol) && tok.PostSymbol != node.PostSymbol)
			{
				tok.PostSymbol = node.PostSymbol;
			}

			tok.UserCreated = node.UserCreated;
			tok.Customizable = node.Customizable;
			tok.NotVisibleOnDef = node.NotVisibleOnDef;
			tok.NotShowOnUI = node.NotShowOnUI;
			tok.DockToRight = node.DockToRight;
			tok.DrawBorder = node.DrawBorder;
			tok.IsEvalToken = node.IsEvalToken;


			if (node.BorderWidth != 0.0f)
			{
				if (tok.BorderWidth != node.BorderWidth)
				{
					tok.BorderWidth = node.BorderWidth;
				}
			}

			if (!string.IsNullOrEmpty(node.BorderColor))
			{
				// Colours are stored as hex text and converted with Converter.HexToColor; empty
				// text leaves the constructor colour.
				tok.BorderColor = Converter.HexToColor(node.BorderColor);
			}

			if (tok.BorderRadius != node.BorderRadius)
			{
				tok.BorderRadius = node.BorderRadius;
			}

			if (!string.IsNullOrEmpty(node.BackGroundColor))
			{
				tok.BackGroundColor = Converter.HexToColor(node.BackGroundColor);
			}


			// Compared as text with the token's current style. A node without BorderStyle differs
			// from that text, and GetDashStyle turns the missing value into Solid.
			if (tok.BorderStyle.ToString() != node.BorderStyle)
			{
				tok.BorderStyle = ReportDocExt.GetDashStyle(node.BorderStyle);
			}

			// Include is copied even when the stored profile is empty or null, unlike the
			// conditional fields around it.
			tok.Include = node.Profile;

			if (!string.IsNullOrEmpty(node.ReturnType) && tok.ReturnType != node.ReturnType)
			{
				tok.ReturnType = node.ReturnType;
			}

			if (!string.IsNullOrEmpty(node.LinkPath))
			{
				tok.LinkPath = node.LinkPath;
			}

			if (!string.IsNullOrEmpty(node.ParentDataPath))
			{
				tok.ParentDataPath = node.ParentDataPath;
			}

			// Help text is copied only when non-empty.
			string yHelp = node.Help;
			if (!string.IsNullOrEmpty(yHelp))
			{
				tok.YourHelp = yHelp;
			}

			tok.IsProjectComparison = node.IsProjectComparison;
		}

		/// <summary>
		/// Fills the text token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillTextTokenClassFromAttrib(TextToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// Each text attribute is applied only when it differs from a freshly constructed
			// TextToken. FillTokenFromNode passes a new token, so skipping an equal value leaves
			// the same default in place. The default font is serialised once so the stored
			// descriptor can be compared as text.
			TextToken orgTok = new TextToken(tok.OrientationData);
			string orgFont = ReportDocExt.GetFontStyle(orgTok.Font);

			FillTokenClassFromAttrib(tok, node, destroyBehind);

			// Alignment is a nullable int; null leaves the default and any other number is cast
			// directly to TextAlign.
			int? align = node.Alignment;
			if (align != null)
			{
				if ((int)orgTok.Alignment != align.Value)
				{
					tok.Alignment = (TextAlign)align.Value;
				}
			}

			bool bold = node.PrintBold;
			if (orgTok.PrintBold != bold)
			{
				tok.PrintBold = bold;
			}

			string font = node.Font;
			// GetFont parsing happens only when the stored descriptor differs from the default
			// font's descriptor.
			if (!string.IsNullOrEmpty(font) && orgFont != font)
			{
				tok.Font = GetFont(font);
			}

			bool upper = node.ForceUpperCase;
			if (orgTok.ForceUpperCase != upper)
			{
				tok.ForceUpperCase = upper;
			}

			bool barCode = node.PrintBarCode;
			if (orgTok.PrintBarCode != barCode)
			{
				tok.PrintBarCode = barCode;
			}

			string onlyIfbold = node.BoldOnlyIf;
			if (orgTok.BoldOnlyIf != onlyIfbold)
			{
				tok.BoldOnlyIf = onlyIfbold;
			}

			string underlineIf = node.UnderlineOnlyIf;
			if (orgTok.UnderlineOnlyIf != underlineIf)
			{
				tok.UnderlineOnlyIf = underlineIf;
			}

			string color = node.FontColor;
			// The stored hex colour is converted twice, once for the comparison and once for the
			// assignment.
			if (!string.IsNullOrEmpty(color) && orgTok.FontColor != Converter.HexToColor(color))
			{
				tok.FontColor = Converter.HexToColor(color);
			}

			bool useCodes = node.UseCodes;
			if (orgTok.UseCodes != useCodes)
			{
				tok.UseCodes = useCodes;
			}

			string style = node.WrappingStyle;
			// A missing WrappingStyle differs from the default's name and so reads as Wrap through
			// GetWrapStyle.
			if (orgTok.WrappingStyle.ToString() != style)
			{
				tok.WrappingStyle = ReportDocExt.GetWrapStyle(style);
			}

			bool underline = node.PrintUnderline;
			if (orgTok.PrintUnderline != underline)
			{
				tok.PrintUnderline = underline;
			}

			string on = node.DoNotWrapOn;
			// DoNotWrapOn holds the raw character string that the display helpers above format.
			if (orgTok.DoNotWrapOn != on)
			{
				tok.DoNotWrapOn = on;
			}
		}

		/// <summary>
		/// Fills the control token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		public static void FillControlTokenClassFromAttrib(ControlToken tok, ReportDoc2Token node)
		{
			// Handles only the control type; FillTokenFromNode runs FillTextTokenClassFromAttrib
			// before it. A stored 0 stands for the default.
			ControlToken orgTok = new ControlToken(tok.OrientationData);

			int controlType = node.TypeOfControl;
			if (controlType != 0 && (int)orgTok.TypeOfControl != controlType)
			{
				tok.TypeOfControl = (ControlType)controlType;
			}
		}

		/// <summary>
		/// Fills the numeric token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillNumericTokenClassFromAttrib(NumericToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// Builds on the text attributes, then applies numeric settings that differ from a new
			// NumericToken.
			NumericToken orgTok = new NumericToken(tok.OrientationData);

			FillTextTokenClassFromAttrib(tok, node, destroyBehind);

			// Nullable: FillNumericNodeFromToken stores false when the token differs from the
			// default and null otherwise, so null keeps the default.
			bool? printIfZero = node.PrintIfZero;
			if (printIfZero != null)
			{
				if (orgTok.PrintIfZero != printIfZero)
				{
					tok.PrintIfZero = printIfZero.Value;
				}
			}

			bool comm = node.UseCommas;
			if (orgTok.UseCommas != comm)
			{
				tok.UseCommas = comm;
			}

			bool percentages = node.UsePercentage;
			if (orgTok.UsePercentage != percentages)
			{
				tok.UsePercentage = percentages;
			}

			// TokenName1, TokenName2 and their data paths are copied as stored;
			// FillNumericNodeFromToken clears them whenever the token has its own DataPath.
			string name1 = node.TokenName1;
			if (orgTok.TokenName1 != name1)
			{
				tok.TokenName1 = name1;
			}

			string name2 = node.TokenName2;
			if (orgTok.TokenName2 != name2)
			{
				tok.TokenName2 = name2;
			}

			string dataPath = node.TokenName1DataPath;
			if (orgTok.TokenName1DataPath != dataPath)
			{
				tok.TokenName1DataPath = dataPath;
			}

			string dataPath2 = node.TokenName2DataPath;
			if (orgTok.TokenName2DataPath != dataPath2)
			{
				tok.TokenName2DataPath = dataPath2;
			}

			// Null decimal places keep the NumericToken default.
			int? decPlaces = node.DecimalPlaces;
			if (decPlaces != null)
			{
				if (orgTok.DecimalPlaces != decPlaces)
				{
					tok.DecimalPlaces = decPlaces.Value;
				}
			}

			bool currency = node.CurrencySymbol;
			if (orgTok.CurrencySymbol != currency)
			{
				tok.CurrencySymbol = currency;
			}

			string sign = node.SymbolForNegative;
			if (orgTok.SymbolForNegative != sign)
			{
				tok.SymbolForNegative = sign;
			}

			bool stripTrailingZero = node.StripTrailingZero;
			if (orgTok.StripTrailingZero != stripTrailingZero)
			{
				tok.StripTrailingZero = stripTrailingZero;
			}

			// SelectedOption selects how TokenName2 is read: 0 as a token name, 1 as free text, as
			// SetTokenName and GetTokenPercentageOfDesc show.
			int optIdx = node.SelectedOption;
			if (orgTok.SelectedOption != optIdx)
			{
				tok.SelectedOption = optIdx;
			}

			bool isV = node.IsVariation;
			if (orgTok.IsVariation != isV)
			{
				tok.IsVariation = isV;
			}
		}

		/// <summary>
		/// Fills the date token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillDateTokenClassFromAttrib(DateToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// PrintDateFormat is stored as text and copied when present and different from the
			// default.
			DateToken orgTok = new DateToken(tok.OrientationData);

			FillTextTokenClassFromAttrib(tok, node, destroyBehind);

			string dateFormat = node.PrintDateFormat;
			if (dateFormat != null)
			{
				if (orgTok.PrintDateFormat != dateFormat)
				{
					tok.PrintDateFormat = dateFormat;
				}
			}

			string dateTime = node.DateTimeToPrint;
			// DateToPrint is matched in its ToString form, the same form FillDateNodeFromToken
			// writes. When it differs but DateTime.TryParse in the current culture cannot read it,
			// including a missing value, DateToPrint becomes DateTime.MinValue.
			if (orgTok.DateToPrint.ToString() != dateTime)
			{
				DateTime dt;
				if (DateTime.TryParse(dateTime, out dt))
				{
					tok.DateToPrint = dt;
				}
				else
				{
					tok.DateToPrint = DateTime.MinValue;
				}
			}

			bool printIfEmpty = node.PrintIfEmpty;
			if (orgTok.PrintIfEmpty != printIfEmpty)
			{
				tok.PrintIfEmpty = printIfEmpty;
			}
		}

		/// <summary>
		/// Fills the time token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillTimeTokenClassFromAttrib(TimeToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			TimeToken orgTok = new TimeToken(tok.OrientationData);
			FillTextTokenClassFromAttrib(tok, node, destroyBehind);

			// Format text is mapped through GetTimeFormat and applied only when it differs from a
			// new TimeToken's format.
			string timeFormat = node.PrintTimeFormat;
			if (timeFormat != null)
			{
				TimeFormat tf = ReportDocExt.GetTimeFormat(timeFormat);
				if (orgTok.PrintTimeFormat != tf)
				{
					tok.PrintTimeFormat = tf;
				}
			}

			string dateTime = node.DateTimeToPrint;
			if (dateTime != null)
			{
				// The stored time is parsed by DateTimeExtensions.DateTimeFromDbFormat with
				// DateTime.Now as its first argument; any exception is swallowed and TimeToPrint
				// keeps its default.
				try
				{
					DateTime dt = DateTimeExtensions.DateTimeFromDbFormat(DateTime.Now, dateTime);
					if (orgTok.TimeToPrint != dt)
					{
						tok.TimeToPrint = dt;
					}
				}
				catch { }
			}

			bool printIfEmpty = node.PrintIfEmpty;
			if (orgTok.PrintIfEmpty != printIfEmpty)
			{
				tok.PrintIfEmpty = printIfEmpty;
			}
		}

		/// <summary>
		/// Fills the date time token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillDateTimeTokenClassFromAttrib(DateTimeToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// Same date and time format handling as the separate date and time readers; no stored
			// moment is read for this type.
			DateTimeToken orgTok = new DateTimeToken(tok.OrientationData);
			FillTextTokenClassFromAttrib(tok, node, destroyBehind);

			string dateFormat = node.PrintDateFormat;
			if (dateFormat != null)
			{
				if (orgTok.PrintDateFormat != dateFormat)
				{
					tok.PrintDateFormat = dateFormat;
				}
			}

			string timeFormat = node.PrintTimeFormat;
			if (timeFormat != null)
			{
				TimeFormat tf = ReportDocExt.GetTimeFormat(timeFormat);
				if (orgTok.PrintTimeFormat != tf)
				{
					tok.PrintTimeFormat = tf;
				}
			}

			bool printIfEmpty = node.PrintIfEmpty;
			if (orgTok.PrintIfEmpty != printIfEmpty)
			{
				tok.PrintIfEmpty = printIfEmpty;
			}
		}

		/// <summary>
		/// Fills the check token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillCheckTokenClassFromAttrib(CheckToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// Check tokens skip the text attributes and read only the base token attributes plus
			// the mark settings.
			CheckToken orgTok = new CheckToken(tok.OrientationData);
			FillTokenClassFromAttrib(tok, node, destroyBehind);

			string markType = node.MarkType;
			if (!string.IsNullOrEmpty(markType))
			{
				// MarkType is matched by enum name text; differing text goes through GetCheckType,
				// where unknown names become Checkmark.
				if (orgTok.MarkType.ToString() != markType)
				{
					tok.MarkType = ReportDocExt.GetCheckType(markType);
				}
			}

			string color = node.CheckColor;
			// CheckColor follows the same hex rule as other colours.
			if (!string.IsNullOrEmpty(color) && orgTok.CheckColor != Converter.HexToColor(color))
			{
				tok.CheckColor = Converter.HexToColor(color);
			}

			bool checkIt = node.CheckIt;
			if (orgTok.CheckIt != checkIt)
			{
				tok.CheckIt = checkIt;
			}

			bool reverse = node.ReverseValue;
			if (orgTok.ReverseValue != reverse)
			{
				tok.ReverseValue = reverse;
			}
		}

		/// <summary>
		/// Fills the line token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillLineTokenClassFromAttrib(LineToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// Line attributes that differ from a new LineToken override the base values already
			// read; Height and BackGroundColor are read again here against the LineToken defaults.
			LineToken orgTok = new LineToken(tok.OrientationData);
			FillTokenClassFromAttrib(tok, node, destroyBehind);

			string color = node.LineColor;
			if (!string.IsNullOrEmpty(color) && orgTok.LineColor != Converter.HexToColor(color))
			{
				tok.LineColor = Converter.HexToColor(color);
			}

			string direction = node.LineDirection;
			if (!string.IsNullOrEmpty(direction))
			{
				LineDirection ld = ReportDocExt.GetLineDirection(direction);
				// Direction text goes through GetLineDirection, so unknown text becomes Horizontal
				// before the comparison.
				if (orgTok.Direction != ld)
				{
					tok.Direction = ld;
				}
			}

			bool fill = node.FillSection;
			if (orgTok.FillSection != fill)
			{
				tok.FillSection = fill;
			}

			float height = node.LineHeight;
			// LineHeight is assigned whenever it differs from the default, including a stored 0.
			if (orgTok.LineHeight != height)
			{
				tok.LineHeight = height;
			}

			float g = node.Height;
			if (g != 0.0f)
			{
				if (orgTok.Height != g)
				{
					tok.Height = g;
				}
			}

			string drawColor = node.BackGroundColor;
			if (!string.IsNullOrEmpty(drawColor))
			{
				Color backColor = Converter.HexToColor(drawColor);
				if (orgTok.BackGroundColor != backColor)
				{
					tok.BackGroundColor = backColor;
				}
			}

			string lineStyle = node.LineStyle;
			if (!string.IsNullOrEmpty(lineStyle))
			{
				DashStyle style = ReportDocExt.GetDashStyle(lineStyle);
				// LineStyle uses the DashStyle names, with unknown text read as Solid.
				if (orgTok.LineStyle != style)
				{
					tok.LineStyle = style;
				}
			}

		}

		/// <summary>
		/// Fills the label token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillLabelTokenClassFromAttrib(LabelToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// Label-specific values come first and FillTextTokenClassFromAttrib runs last. That
			// later call does not touch Text, AssociatedTokenName, AssociatedTokenDesc or
			// DontPrint, so the order does not overwrite them.
			LabelToken orgTok = new LabelToken(tok.OrientationData);
			string text = node.Text;
			if (text != null)
			{
				// Text is compared through the default MultiLangString's ToString and wrapped
				// again in a new MultiLangString.
				if (orgTok.Text.ToString() != text)
				{
					tok.Text = new MultiLangString(text);
				}
			}

			string asTokenName = node.AssociatedTokenName;
			if (asTokenName != null)
			{
				if (orgTok.AssociatedTokenName != asTokenName)
				{
					tok.AssociatedTokenName = asTokenName;
				}
			}

			string asTokenDesc = node.AssociatedTokenDesc;
			if (!destroyBehind && asTokenDesc != null)// do not need to fill labels description if destroyBehind is true
			{
				if (orgTok.AssociatedTokenDesc != asTokenDesc)
				{
					tok.AssociatedTokenDesc = asTokenDesc;
				}
			}


			bool dontPrint = node.DontPrint;
			if (orgTok.DontPrint != dontPrint)
			{
				// DontPrint is copied whenever it differs from a new label's value.
				tok.DontPrint = dontPrint;
			}

			FillTextTokenClassFromAttrib(tok, node, destroyBehind);
		}

		/// <summary>
		/// Fills the graphic token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillGraphicTokenClassFromAttrib(GraphicToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// The image is stored base64 in the node; Convert.FromBase64String throws on malformed
			// text.
			FillTokenClassFromAttrib(tok, node, destroyBehind);

			string sizeMode = node.SizeMode;
			if (!string.IsNullOrEmpty(sizeMode))
			{
				tok.SizeMode = ReportDocExt.GetSizeMode(sizeMode);
			}

			string image = node.Image;
			if (!string.IsNullOrEmpty(image))
			{
				byte[] imageBytes = Convert.FromBase64String(image);
				tok.ImageBytes = imageBytes;
			}

			string imageAlign = node.ImageAlign;
			if (!string.IsNullOrEmpty(imageAlign))
			{
				tok.ImageAlign = ReportDocExt.GetImageAlign(imageAlign);
			}

			// These flags can only be turned on here; a false node value leaves the constructor
			// value.
			if (node.DontPrint)
			{
				tok.DontPrint = true;
			}

			if (node.SizeToContents)
			{
				tok.SizeToContents = true;
			}

			if (node.HorizontalIteration)
			{
				tok.HorizontalIteration = true;
			}
		}

		/// <summary>
		/// Fills the watermark token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillWatermarkTokenClassFromAttrib(WatermarkToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// Builds on the graphic attributes; a stored 0 scale keeps the default.
			FillGraphicTokenClassFromAttrib(tok, node, destroyBehind);

			int scalePercentage = node.ScalePercentage;
			if (scalePercentage != 0)
			{
				tok.ScalePercentage = scalePercentage;
			}
		}

		/// <summary>
		/// Fills the Sketch token class from attrib.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if set to <c>true</c> [destroy behind].</param>
		public static void FillSketchTokenClassFromAttrib(SketchToken tok, ReportDoc2Token node, bool destroyBehind)
		{
			// After the base attributes, the sketch's properties are rebuilt from its CurrentValue
			// text when that text is not empty.
			FillTokenClassFromAttrib(tok, node, destroyBehind);
			if (!String.IsNullOrEmpty(tok.CurrentValue))
				tok.SetProperties(tok.CurrentValue);
		}

		/// <summary>
		/// Gets the section by name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		private ReportDoc2Section GetSectionByName(string name)
		{
			// Starts the search at the document root.
			return GetSectionByName(Doc, name);
		}

		/// <summary>
		/// Gets the section by name.
		/// </summary>
		/// <param name="current">The current.</param>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		private ReportDoc2Section GetSectionByName(ReportDoc2TokenBase current, string name)
		{
			// Depth-first and pre-order: a section is tested before its descendants and the first
			// match in document order wins; tokens are not descended into. Returns null when
			// nothing matches.
			foreach (ReportDoc2TokenBase tb in current.Children)
			{
				ReportDoc2Section section = tb as ReportDoc2Section;
				if (section != null)
				{
					if (section.Name == name)
					{
						return section;
					}

					ReportDoc2Section tmp = GetSectionByName(section, name);
					if (tmp != null)
					{
						return tmp;
					}
				}
			}
			return null;
		}

		#endregion

		#endregion

		/// <summary>
		/// Adds the section nodes to document.
		/// </summary>
		/// <param name="addChild">add as child or not 作为子添加或没有</param>
		/// <param name="addSec">the add sec object passed from UI.人机界面章传过来</param>
		/// <param name="nodePath">NodePath 结点路径</param>
		/// <param name="attrib">"Name" attributes  “Name”属性</param>
		//添加分段节点的文档
		public void AddSectionNodesToDoc(bool addChild, Section addSec, string nodePath, string attrib)
		{
			// Only the section's own attributes become a node; its children are not converted
			// here, as LoadSectionChildNodes does for templates.
			ReportDoc2Section node = FillNodeFromSection(addSec);
			// The target is found by path plus Name and must exist, or the next steps throw.
			ReportDoc2TokenBase selectedNode = Doc.GetSingleNodeByAttribute(nodePath, "Name", attrib);

			if (addChild)
			{
				// With addChild the new node is appended after the selected node's existing
				// children.
				selectedNode.Children.Add(node);
			}
			else
			{
				// Without addChild the new node is inserted just before the selected node among
				// its siblings.
				selectedNode.Parent.Children.Insert(selectedNode.Parent.Children.IndexOf(selectedNode), node);
			}
		}

		/// <summary>
		/// 添加新的令牌
		/// Adds the token node to document.
		/// </summary>
		/// <param name="tok">a Token object which is the child node or parent node</param>
		/// <param name="nodePath">node path</param>
		/// <param name="attrib">Name of the token 令牌的名称</param>
		/// <param name="insertBefore">insert before a node 插入前节点</param>
		/// <param name="orientation">"Left" and "Width" attribute from orientation could be empty except for Page header/Footer 从定向除了页眉/页脚“左”和“宽度”属性可以是空的</param>
		public void AddTokenNodeToDoc(ref TokenBase tok, out ReportDoc2TokenBase node, TokenType type, string nodePath, string attrib, bool insertBefore, OrientationData orientation)
		{
			// The "/T" suffix gives the naming step a path below the section;
			// GetUniqueSectionString strips it again when that path does not resolve.
			string newNodePath = nodePath + "/T";
			// The node is named while it still has no parent, so AddNewTokenNameToNode prefixes
			// its name with the section path string.
			node = CreateNodeFromTokenType(type, newNodePath);

			if (tok == null)
			{
				// Without a reference token the node is appended to the section selected by
				// nodePath and attrib.
				ReportDoc2TokenBase selectedNode = Doc.GetSingleNodeByAttribute(nodePath, "Name", attrib);
				selectedNode.Children.Add(node);
			}
			else
			{
				ReportDoc2TokenBase selectedNode = GetNodeFromObject(tok);
				if (insertBefore)
				{
					// With a reference token the node goes just before or just after it, within
					// the same parent.
					selectedNode.Parent.Children.Insert(selectedNode.Parent.Children.IndexOf(selectedNode), node);
				}
				else
				{
					selectedNode.Parent.Children.Insert(selectedNode.Parent.Children.IndexOf(selectedNode) + 1, node);
				}
			}
			// tok is replaced by a fresh Token read back from the new node, so it carries the
			// NodePath needed to find the node later.
			tok = FillTokenFromNode((ReportDoc2Token)node, false, orientation);
		}

		/// <summary>
		/// Gets the type of the token from lookup.
		/// 获取从查找的令牌类型。
		/// 获取给定键的类型
		/// Gets the type of the given key
		/// </summary>
		/// <param name="key">项目查找关键</param>
		/// <returns></returns>
		private string GetTokenTypeFromLookup(int key)
		{
			// Results are cached per key for the life of this instance, misses included as an
			// empty string, so each key scans the document at most once. The cache persists when
			// Doc is replaced by CreateDefinitionDoc or CreateTemplateDoc.
			string value;
			if (_tokenTypeLookupCache.TryGetValue(key, out value))
				return value;

			// find value in lookup
			foreach (ReportDoc2TokenBase tb in Doc.Children)
			{
				// Only top-level sections named LOOKUP and their direct children are searched; the
				// first token child with the key and a non-null Type wins.
				if (tb.Name == "LOOKUP")
				{
					foreach (ReportDoc2TokenBase itemTb in tb.Children)
					{
						if (itemTb.Key == key && itemTb is ReportDoc2Token)
						{
							string type = ((ReportDoc2Token)itemTb).Type;
							if (type != null)
							{
								// Upper-cased to match the case used in FillTokenFromNode's
								// switch.
								value = type.ToUpper();
								_tokenTypeLookupCache.Add(key, value);

								return value;
							}
						}
					}
				}
			}
			// Caching the empty result means a key without a LOOKUP entry is not searched for
			// again.
			_tokenTypeLookupCache.Add(key, "");
			return "";
		}

		/// <summary>
		/// Fills the token from node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="destroyBehind">if destroy Behind</param>
		/// <param name="orientation">The orientation.</param>
		/// <returns></returns>
		public Token FillTokenFromNode(ReportDoc2Token node, bool destroyBehind, OrientationData orientation)
		{
			// The type comes from the node's Type attribute or, when that is empty, from the
			// LOOKUP entry with the node's Key; key 0 means no lookup. Either way it is
			// upper-cased, so "Text" and "TEXT" both match.
			string tokType = node.Type;
			if (string.IsNullOrEmpty(tokType))
			{
				int lookup = node.Key;
				if (lookup != 0)
				{
					tokType = GetTokenTypeFromLookup(lookup);
				}
			}
			else
			{
				tokType = tokType.ToUpper();
			}

			Token retTok;

			// Each case constructs the matching class in the given orientation and fills it;
			// CONTROL reads the text attributes before the control type.
			switch (tokType)
			{
				case "CONTROL":
					ControlToken tokC = new ControlToken(orientation);
					FillTextTokenClassFromAttrib(tokC, node, destroyBehind);
					FillControlTokenClassFromAttrib(tokC, node);
					retTok = tokC;
					break;
				case "TEXT":
					TextToken tokTx = new TextToken(orientation);
					FillTextTokenClassFromAttrib(tokTx, node, destroyBehind);
					retTok = tokTx;
					break;
				case "NUMERIC":
					NumericToken tokN = new NumericToken(orientation);
					FillNumericTokenClassFromAttrib(tokN, node, destroyBehind);
					retTok = tokN;
					break;
				case "DATE":
					DateToken tokD = new DateToken(orientation);
					FillDateTokenClassFromAttrib(tokD, node, destroyBehind);
					retTok = tokD;
					break;
				case "TIME":
					TimeToken tokT = new TimeToken(orientation);
					FillTimeTokenClassFromAttrib(tokT, node, destroyBehind);
					retTok = tokT;
					break;
				case "DATETIME":
					DateTimeToken tokDT = new DateTimeToken(orientation);
					FillDateTimeTokenClassFromAttrib(tokDT, node, destroyBehind);
					retTok = tokDT;
					break;
				case "CHECK":
					CheckToken tokCh = new CheckToken(orientation);
					FillCheckTokenClassFromAttrib(tokCh, node, destroyBehind);
					retTok = tokCh;
					break;
				case "LINE":
					LineToken tokL = new LineToken(orientation);
					FillLineTokenClassFromAttrib(tokL, node, destroyBehind);
					retTok = tokL;
					break;
				case "LABEL":
					LabelToken tokLa = new LabelToken(orientation);
					FillLabelTokenClassFromAttrib(tokLa, node, destroyBehind);
					retTok = tokLa;
					break;
				case "GRAPHIC":
					GraphicToken tokG = new GraphicToken(orientation);
					FillGraphicTokenClassFromAttrib(tokG, node, destroyBehind);
					retTok = tokG;
					break;
				case "WATERMARK":
					WatermarkToken tokW = new WatermarkToken(orientation);
					FillWatermarkTokenClassFromAttrib(tokW, node, destroyBehind);
					retTok = tokW;
					break;
				case "SKETCH":
					SketchToken tokS = new SketchToken(orientation);
					FillSketchTokenClassFromAttrib(tokS, node, destroyBehind);
					retTok = tokS;
					break;
				default:
					// An unknown or empty type returns null before the NodePath and destroy steps,
					// so such a node keeps its values even when destroyBehind is true.
					return null;
			}

			if (!destroyBehind)
			{
				// The path to the node is extended with the token's Name through
				// ReportDoc2.AddPathAttrib; GetNodeFromObject later looks the node up with
				// NodePath and Name.
				retTok.NodePath = GetNodePath(node);
				retTok.NodePath = ReportDoc2.AddPathAttrib(retTok.NodePath, "Name", retTok.Name);
			}
			else
			{
				// With destroyBehind no NodePath is set and the node's values are cleared once the
				// token holds them.
				node.ClearValues();
			}
			return retTok;
		}

		#region Fill Node from Token

		/// <summary>
		/// Fills the node from section.
		/// 填补节点从部分
		/// </summary>
		/// <param name="sec">Section. The Section object conatins all data of node context 部分。所述段object conatins所有数据结点上下文</param>
		/// <returns></returns>
		public ReportDoc2Section FillNodeFromSection(Section sec)
		{
			ReportDoc2Section node = new ReportDoc2Section();
			// Returns a new, unattached node holding the section's attributes and no children.
			FillNodeFromSection(node, sec);
			return node;
		}

		/// <summary>
		/// Fills the node from section.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="sec">The sec.</param>
		public static void FillNodeFromSection(ReportDoc2Section node, Section sec)
		{

			// Every attribute is compared with a fresh Section in the same orientation: a
			// differing value is stored and a default one is reset to null, 0 or false, so a
			// reused node loses attributes that have returned to default. Booleans compared this
			// way write true on any difference, so they round-trip only while the Section default
			// stays false.
			Section orgSec = new Section(sec.OrientationData);


			node.Name = sec.Name;
			// Description must not be null; its MultiLangString text is stored as is, without the
			// default comparison.
			node.Description = sec.Description.ToString();

			string topOrientations = sec.TopOrientations;
			if (orgSec.TopOrientations != topOrientations)
			{
				node.TopOrientations = topOrientations;
			}
			else
			{
				node.TopOrientations = null;
			}

			if (orgSec.Height != sec.Height)
			{
				node.Height = sec.Height;
			}
			else
			{
				node.Height = 0.0f;
			}

			string widthOrientations = sec.WidthOrientations;
			if (orgSec.WidthOrientations != widthOrientations)
			{
				node.WidthOrientations = widthOrientations;
			}
			else
			{
				node.WidthOrientations = null;
			}

			string leftOrientations = sec.LeftOrientations;
			if (orgSec.LeftOrientations != leftOrientations)
			{
				node.LeftOrientations = leftOrientations;
			}
			else
			{
				node.LeftOrientations = null;
			}

			if (orgSec.PageBreakBefore != sec.PageBreakBefore)
			{
				node.PageBreakBefore = true;
			}
			else
			{
				node.PageBreakBefore = false;
			}

			// CurrentValue is stored only when it differs from the default section's value.
			if (orgSec.CurrentValue != sec.CurrentValue)
			{
				node.CurrentValue = sec.CurrentValue;
			}
			else
			{
				node.CurrentValue = null;
			}

			if (orgSec.PageBreakAfter != sec.PageBreakAfter)
			{
				node.PageBreakAfter = true;
			}
			else
			{
				node.PageBreakAfter = false;
			}

			if (orgSec.SuppressHeader != sec.SuppressHeader)
			{
				node.SuppressHeader = true;
			}
			else
			{
				node.SuppressHeader = false;
			}

			if (orgSec.SuppressFooter != sec.SuppressFooter)
			{
				node.SuppressFooter = true;
			}
			else
			{
				node.SuppressFooter = false;
			}

			string newFont = ReportDocExt.GetFontStyle(sec.DefaultFont);
			// Fonts are compared in their serialised form from GetFontStyle(Font), so two Font
			// objects with the same descriptor count as equal.
			if (ReportDocExt.GetFontStyle(orgSec.DefaultFont) != newFont)
			{
				node.Font = newFont;
			}
			else
			{
				node.Font = null;
			}

			// Include is stored as the node's Profile, which SkipNode and SearchText filter on.
			if (sec.Include != orgSec.Include)
			{
				node.Profile = sec.Include;
			}
			else
			{
				node.Profile = null;
			}

			// These flags are written straight from the section, without the default comparison.
			if (sec.PlaceHolder)
			{
				node.Placeholder = true;
			}
			else
			{
				node.Placeholder = false;
			}

			if (sec.IsIterative)
			{
				node.IsIterative = true;
			}
			else
			{
				node.IsIterative = false;
			}

			if (sec.IsFillPage)
			{
				node.IsFillPage = true;
			}
			else
			{
				node.IsFillPage = false;
			}

			if (orgSec.DataOptions != sec.DataOptions)
			{
				node.DataOptions = sec.DataOptions;
			}
			else
			{
				node.DataOptions = null;
			}

			if (orgSec.DataPath != sec.DataPath)
			{
				node.DataPath = sec.DataPath;
			}
			else
			{
				node.DataPath = null;
			}

			if (orgSec.ValueKey != sec.ValueKey)
			{
				node.ValueKey = sec.ValueKey;
			}
			else
			{
				node.ValueKey = null;
			}

			if (sec.SizeToContents)
			{
				node.SizeToContents = true;
			}
			else
			{
				node.SizeToContents = false;
			}

			if (sec.KeepTogether)
			{
				node.KeepTogether = true;
			}
			else
			{
				node.KeepTogether = false;
			}

			if (sec.CustomSection)
			{
				node.CustomSection = true;
			}
			else
			{
				node.CustomSection = false;
			}

			// Only positive group IDs are stored; zero or negative values store 0.
			if (sec.GroupID > 0)
			{
				node.GroupID = sec.GroupID;
			}
			else
			{
				node.GroupID = 0;
			}

			if (sec.LastIterativeSec)
			{
				node.LastIterativeSection = true;
			}
			else
			{
				node.LastIterativeSection = false;
			}

			// Inverted storage: true is written as null and false as an explicit false;
			// FillSectionFromNode reads null as leaving the Section's own default in place.
			if (sec.SuppressIfEmpty)
			{
				node.SuppressIfEmpty = null;
			}
			else
			{
				node.SuppressIfEmpty = false;
			}

			//如果将忽略的字符串
			if (sec.PrintOnlyIf.ToString().Length > 0)
			{
				// PrintOnlyIf must not be null; an empty condition removes the attribute.
				node.PrintOnlyIf = sec.PrintOnlyIf.ToString();
			}
			else
			{
				node.PrintOnlyIf = null;
			}

			if (sec.NotShowOnUI)
			{
				node.NotShowOnUI = true;
			}
			else
			{
				node.NotShowOnUI = false;
			}

			if (sec.IsLogicalSection)
			{
				node.IsLogicalSection = true;
			}
			else
			{
				node.IsLogicalSection = false;
			}

			// Text-valued options such as TOC, MainProgress, PageFooter, PageHeader and Help are
			// stored when non-empty and removed otherwise; they must not be null.
			if (sec.ContentsEntry.Length > 0)
			{
				node.TOC = sec.ContentsEntry;
			}
			else
			{
				node.TOC = null;
			}

			if (sec.HorizontalIteration)
			{
				node.HorizontalIteration = true;
			}
			else
			{
				node.HorizontalIteration = false;
			}

			if (sec.PuzzleIteration)
			{
				node.PuzzleIteration = true;
			}
			else
			{
				node.PuzzleIteration = false;
			}

			if (sec.PrintSecHeaderFirstTime)
			{
				node.PrintSecHeaderFirstTime = true;
			}
			else
			{
				node.PrintSecHeaderFirstTime = false;
			}

			if (sec.PrintSecHeaderEachIteration)
			{
				node.PrintSecHeaderEachIteration = true;
			}
			else
			{
				node.PrintSecHeaderEachIteration = false;
			}

			if (sec.SuppressWLetterhead)
			{
				node.SuppressWithLetterhead = true;
			}
			else
			{
				node.SuppressWithLetterhead = false;
			}

			if (orgSec.NotVisibleOnDef != sec.NotVisibleOnDef)
			{
				node.NotVisibleOnDef = true;
			}
			else
			{
				node.NotVisibleOnDef = false;
			}

			if (orgSec.IsVariation != sec.IsVariation)
			{
				node.IsVariation = true;
			}
			else
			{
				node.IsVariation = false;
			}

			if (orgSec.IsEBRCB != sec.IsEBRCB)
			{
				node.IsEBRCB = true;
			}
			else
			{
				node.IsEBRCB = false;
			}

			if (orgSec.TableContent != sec.TableContent)
			{
				node.TableContent = true;
			}
			else
			{
				node.TableContent = false;
			}

			if (orgSec.IsXVSectionOnly != sec.IsXVSectionOnly)
			{
				node.IsXVSectionOnly = true;
			}
			else
			{
				node.IsXVSectionOnly = false;
			}

			if (orgSec.IsEstSectionOnly != sec.IsEstSectionOnly)
			{
				node.IsEstSectionOnly = true;
			}
			else
			{
				node.IsEstSectionOnly = false;
			}

			// Key 0 stands for no key, which GetSectionNodeID also treats as absent.
			if (orgSec.Key != sec.Key)
			{
				node.Key = sec.Key;
			}
			else
			{
				node.Key = 0;
			}

			if (sec.MainProgress.Length > 0)
			{
				node.MainProgress = sec.MainProgress;
			}
			else
			{
				node.MainProgress = null;
			}

			if (orgSec.DockToRight != sec.DockToRight)
			{
				node.DockToRight = true;
			}
			else
			{
				node.DockToRight = false;
			}

			if (sec.PageFooter.Length != 0)
			{
				node.PageFooter = sec.PageFooter;
			}
			else
			{
				node.PageFooter = null;
			}

			if (sec.PageHeader.Length != 0)
			{
				node.PageHeader = sec.PageHeader;
			}
			else
			{
				node.PageHeader = null;
			}

			if (sec.YourHelp.Length != 0)
			{
				node.Help = sec.YourHelp;
			}
			else
			{
				node.Help = null;
			}

			if (orgSec.ExcludeFromParentSelectionList != sec.ExcludeFromParentSelectionList)
			{
				node.ExcludeFromParentSelectionList = true;
			}
			else
			{
				node.ExcludeFromParentSelectionList = false;
			}

			if (orgSec.IsProjectComparison != sec.IsProjectComparison)
			{
				node.IsProjectComparison = sec.IsProjectComparison;
			}
			else
			{
				node.IsProjectComparison = false;
			}

			// The embedded PDF bytes are stored as base64 text; an empty or null array removes the
			// attribute.
			if (sec.ExternalPdf != null && sec.ExternalPdf.Length != 0)
			{
				node.ExternalPdf = Convert.ToBase64String(sec.ExternalPdf, 0, sec.ExternalPdf.Length);
			}
			else
			{
				node.ExternalPdf = null;
			}

			if (orgSec.FeatureFlag != sec.FeatureFlag)
			{
				node.FeatureFlag = sec.FeatureFlag;
			}
			else
			{
				// A default FeatureFlag stores the empty string rather than null.
				node.FeatureFlag = string.Empty;
			}

			if (orgSec.ShowIfFeatureFlagIsAvailable != sec.ShowIfFeatureFlagIsAvailable)
			{
				node.ShowIfFeatureFlagIsAvailable = sec.ShowIfFeatureFlagIsAvailable;
			}
			else
			{
				node.ShowIfFeatureFlagIsAvailable = null;
			}

			// Iterates a ToList snapshot so children can be removed during the loop. Token
			// children whose names start with "Tok" are removed; section children and other tokens
			// stay.
			foreach (ReportDoc2TokenBase tb in node.Children.ToList())
			{
				if (tb.IsToken())
				{
					if (tb.Name.StartsWith("Tok"))
					{
						node.Children.Remove(tb);
					}
				}
			}
		}

		/// <summary>
		/// Fills the token node from token.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillTokenNodeFromToken(ReportDoc2Token node, Token tok, string type)
		{
			// Shared base writer for every token type: each attribute is compared with a fresh
			// Token in the same orientation and stored only when different, otherwise reset to
			// null, 0 or false.
			Token orgTok = new Token(tok.OrientationData);
			node.Name = tok.Name;

			// Labels keep Description out of the node; their visible text is written as Text by
			// FillLabelNodeFromToken.
			if (!type.Equals("LABEL")) node.Description = tok.Description;
			node.Type = type;

			// Boolean pairs compared with the default write true on any difference, so they
			// round-trip only while the Token default stays false.
			if (orgTok.DockToRight != tok.DockToRight)
			{
				node.DockToRight = true;
			}
			else
			{
				node.DockToRight = false;
			}

			if (orgTok.Height != tok.Height)
			{
				node.Height = tok.Height;
			}
			else
			{
				node.Height = 0.0f;
			}

			string widthOrientations = tok.WidthOrientations;
			if (orgTok.WidthOrientations != widthOrientations)
			{
				node.WidthOrientations = widthOrientations;
			}
			else
			{
				node.WidthOrientations = null;
			}

			string topOrientations = tok.TopOrientations;
			if (orgTok.TopOrientations != topOrientations)
			{
				node.TopOrientations = topOrientations;
			}
			else
			{
				node.TopOrientations = null;
			}

			string leftOrientations = tok.LeftOrientations;
			if (orgTok.LeftOrientations != leftOrientations)
			{
				node.LeftOrientations = leftOrientations;
			}
			else
			{
				node.LeftOrientations = null;
			}

			if (tok.DrawBorder)
			{
				node.DrawBorder = true;
			}
			else
			{
				node.DrawBorder = false;
			}

			if (tok.IsEvalToken)
			{
				node.IsEvalToken = true;
			}
			else
			{
				node.IsEvalToken = false;
			}

			if (orgTok.BorderWidth != tok.BorderWidth)
			{
				node.BorderWidth = tok.BorderWidth;
			}
			else
			{
				node.BorderWidth = 0.0f;
			}

			if (orgTok.BorderColor != tok.BorderColor)
			{
				// Colours are written as hex text with Converter.ColorToHex, which the readers
				// turn back with HexToColor.
				node.BorderColor = Converter.ColorToHex(tok.BorderColor, false);
			}
			else
			{
				node.BorderColor = null;
			}

			if (orgTok.BackGroundColor != tok.BackGroundColor)
			{
				node.BackGroundColor = Converter.ColorToHex(tok.BackGroundColor, false);
			}
			else
			{
				node.BackGroundColor = null;
			}

			if (orgTok.BorderStyle != tok.BorderStyle)
			{
				node.BorderStyle = tok.BorderStyle.ToString();
			}
			else
			{
				node.BorderStyle = null;
			}

			if (orgTok.BorderRadius != tok.BorderRadius)
			{
				node.BorderRadius = tok.BorderRadius;
			}
			else
			{
				node.BorderRadius = 0.0f;
			}

			if (tok.UserCreated)
			{
				node.UserCreated = true;
			}
			else
			{
				node.UserCreated = false;
			}

			if (orgTok.ReturnType != tok.ReturnType)
			{
				node.ReturnType = tok.ReturnType;
			}
			else
			{
				node.ReturnType = null;
			}

			if (orgTok.IsIterative != tok.IsIterative)
			{
				node.IsIterative = true;
			}
			else
			{
				node.IsIterative = false;
			}

			if (orgTok.DataPath != tok.DataPath)
			{
				node.DataPath = tok.DataPath;
			}
			else
			{
				node.DataPath = null;
			}

			if (tok.Include != orgTok.Include)
			{
				node.Profile = tok.Include;
			}
			else
			{
				node.Profile = null;
			}

			if (tok.Customizable)
			{
				node.Customizable = true;
			}
			else
			{
				node.Customizable = false;
			}

			if (orgTok.PreSymbol != tok.PreSymbol)
			{
				node.PreSymbol = tok.PreSymbol;
			}
			else
			{
				node.PreSymbol = null;
			}

			if (orgTok.PostSymbol != tok.PostSymbol)
			{
				node.PostSymbol = tok.PostSymbol;
			}
			else
			{
				node.PostSymbol = null;
			}

			if (tok.TreatAsData)
			{
				node.TreatAsData = true;
			}
			else
			{
				node.TreatAsData = false;
			}

			if (tok.GroupID > 0)
			{
				node.GroupID = tok.GroupID;
			}
			else
			{
				node.GroupID = 0;
			}

			// PrintOnlyIf, LinkPath and Help are stored when non-empty and must not be null.
			if (tok.PrintOnlyIf.Length > 0)
			{
				node.PrintOnlyIf = tok.PrintOnlyIf;
			}
			else
			{
				node.PrintOnlyIf = null;
			}

			if (tok.LinkPath.Length > 0)
			{
				node.LinkPath = tok.LinkPath;
			}
			else
			{
				node.LinkPath = null;
			}

			if (orgTok.CurrentValue != tok.CurrentValue)
			{
				node.CurrentValue = tok.CurrentValue;
			}
			else
			{
				node.CurrentValue = null;
			}

			if (orgTok.NotVisibleOnDef != tok.NotVisibleOnDef)
			{
				node.NotVisibleOnDef = true;
			}
			else
			{
				node.NotVisibleOnDef = false;
			}

			if (tok.NotShowOnUI)
			{
				node.NotShowOnUI = true;
			}
			else
			{
				node.NotShowOnUI = false;
			}

			if (orgTok.Key != tok.Key)
			{
				node.Key = tok.Key;
			}
			else
			{
				// Key 0 means no key; FillTokenFromNode then skips the LOOKUP search for this
				// node.
				node.Key = 0;
			}

			if (orgTok.ParentDataPath != tok.ParentDataPath)
			{
				node.ParentDataPath = tok.ParentDataPath;
			}
			else
			{
				node.ParentDataPath = null;
			}

			if (tok.YourHelp.Length != 0)
			{
				node.Help = tok.YourHelp;
			}
			else
			{
				node.Help = null;
			}

			if (orgTok.IsProjectComparison != tok.IsProjectComparison)
			{
				node.IsProjectComparison = tok.IsProjectComparison;
			}
			else
			{
				node.IsProjectComparison = false;
			}

			// Child nodes are rebuilt from scratch: existing children are cleared and each Token
			// child of the object is written recursively through FillNodeFromToken; children that
			// are not Token objects are dropped.
			node.Children.Clear();
			foreach (TokenBase tb in tok.Children)
			{
				if (tb is Token)
				{
					ReportDoc2Token newTok = new ReportDoc2Token();
					FillNodeFromToken(newTok, tb);
					node.Children.Add(newTok);
				}
			}
		}

		/// <summary>
		/// Fills the control node from token.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillControlNodeFromToken(ReportDoc2Token node, ControlToken tok, string type)
		{
			// Writes the text attributes first, then the control type, with 0 standing for the
			// default.
			ControlToken orgTok = new ControlToken(tok.OrientationData);

			FillTextNodeFromToken(node, tok, type);

			if (orgTok.TypeOfControl != tok.TypeOfControl)
			{
				node.TypeOfControl = (int)tok.TypeOfControl;
			}
			else
			{
				node.TypeOfControl = 0;
			}
		}

		/// <summary>
		/// Fills the text node from token.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillTextNodeFromToken(ReportDoc2Token node, TextToken tok, string type)
		{
			// Builds on the base token writer and adds text attributes compared with a fresh
			// TextToken.
			TextToken orgTok = new TextToken(tok.OrientationData);
			string orgFont = ReportDocExt.GetFontStyle(orgTok.Font);

			FillTokenNodeFromToken(node, tok, type);

			// The font is stored as its GetFontStyle descriptor only when that descriptor differs
			// from the default's.
			if (orgFont != ReportDocExt.GetFontStyle(tok.Font))
			{
				node.Font = ReportDocExt.GetFontStyle(tok.Font);
			}
			else
			{
				node.Font = null;
			}

			if (orgTok.FontColor != tok.FontColor)
			{
				node.FontColor = Converter.ColorToHex(tok.FontColor, false);
			}
			else
			{
				node.FontColor = null;
			}

			if (orgTok.WrappingStyle != tok.WrappingStyle)
			{
				node.WrappingStyle = tok.WrappingStyle.ToString();
			}
			else
			{
				node.WrappingStyle = null;
			}

			if (orgTok.DoNotWrapOn != tok.DoNotWrapOn)
			{
				node.DoNotWrapOn = tok.DoNotWrapOn;
			}
			else
			{
				node.DoNotWrapOn = null;
			}

			if (orgTok.ForceUpperCase != tok.ForceUpperCase)
			{
				node.ForceUpperCase = true;
			}
			else
			{
				node.ForceUpperCase = false;
			}

			if (orgTok.PrintBarCode != tok.PrintBarCode)
			{
				node.PrintBarCode = true;
			}
			else
			{
				node.PrintBarCode = false;
			}

			// Alignment is stored as its integer value; null marks the default, matching the
			// nullable read.
			if (orgTok.Alignment != tok.Alignment)
			{
				int align = (int)tok.Alignment;
				node.Alignment = align;
			}
			else
			{
				node.Alignment = null;
			}

			if (orgTok.UseCodes != tok.UseCodes)
			{
				node.UseCodes = true;
			}
			else
			{
				node.UseCodes = false;
			}

			if (orgTok.PrintBold != tok.PrintBold)
			{
				node.PrintBold = true;
			}
			else
			{
				node.PrintBold = false;
			}

			if (orgTok.PrintUnderline != tok.PrintUnderline)
			{
				node.PrintUnderline = true;
			}
			else
			{
				node.PrintUnderline = false;
			}

			// BoldOnlyIf and UnderlineOnlyIf are stored when non-empty, without comparing with
			// defaults.
			if (tok.BoldOnlyIf.Length > 0)
			{
				node.BoldOnlyIf = tok.BoldOnlyIf;
			}
			else
			{
				node.BoldOnlyIf = null;
			}

			if (tok.UnderlineOnlyIf.Length > 0)
			{
				node.UnderlineOnlyIf = tok.UnderlineOnlyIf;
			}
			else
			{
				node.UnderlineOnlyIf = null;
			}
		}

		/// <summary>
		/// Fills the numeric node from token.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillNumericNodeFromToken(ReportDoc2Token node, NumericToken tok, string type)
		{
			// Builds on the text writer, then stores numeric settings that differ from a fresh
			// NumericToken.
			NumericToken orgTok = new NumericToken(tok.OrientationData);

			FillTextNodeFromToken(node, tok, type);

			if (orgTok.DecimalPlaces != tok.DecimalPlaces)
			{
				node.DecimalPlaces = tok.DecimalPlaces;
			}
			else
			{
				node.DecimalPlaces = null;
			}

			if (orgTok.CurrencySymbol != tok.CurrencySymbol)
			{
				node.CurrencySymbol = true;
			}
			else
			{
				node.CurrencySymbol = false;
			}

			if (orgTok.PrintIfZero != tok.PrintIfZero)
			{
				// A difference from the default is stored as false and equality as null;
				// FillNumericTokenClassFromAttrib reads false back and leaves null alone.
				node.PrintIfZero = false;
			}
			else
			{
				node.PrintIfZero = null;
			}

			if (orgTok.SymbolForNegative != tok.SymbolForNegative)
			{
				node.SymbolForNegative = tok.SymbolForNegative;
			}
			else
			{
				node.SymbolForNegative = null;
			}

			if (orgTok.UseCommas != tok.UseCommas)
			{
				node.UseCommas = true;
			}
			else
			{
				node.UseCommas = false;
			}

			if (orgTok.UsePercentage != tok.UsePercentage)
			{
				node.UsePercentage = true;
			}
			else
			{
				node.UsePercentage = false;
			}

			if (orgTok.StripTrailingZero != tok.StripTrailingZero)
			{
				node.StripTrailingZero = true;
			}
			else
			{
				node.StripTrailingZero = false;
			}

			if (orgTok.IsVariation != tok.IsVariation)
			{
				node.IsVariation = true;
			}
			else
			{
				node.IsVariation = false;
			}

			// val names will conflict with datapath
			if (tok.DataPath.Length > 0)
			{
				// With its own DataPath the token's percentage settings are reset and the method
				// returns before reading them from the token, so SelectedOption and both names are
				// never saved alongside a DataPath.
				node.SelectedOption = 0;
				node.TokenName1 = null;
				node.TokenName2 = null;
				node.TokenName1DataPath = null;
				node.TokenName2DataPath = null;
				return;
			}
			if (orgTok.SelectedOption != tok.SelectedOption)
			{
				// SelectedOption 0 is written for the default and read back as the default.
				node.SelectedOption = tok.SelectedOption;
			}
			else
			{
				node.SelectedOption = 0;
			}

			if (orgTok.TokenName1 != tok.TokenName1)
			{
				node.TokenName1 = tok.TokenName1;
			}
			else
			{
				node.TokenName1 = null;
			}

			if (orgTok.TokenName2 != tok.TokenName2)
			{
				node.TokenName2 = tok.TokenName2;
			}
			else
			{
				node.TokenName2 = null;
			}

			// Only the equal-and-empty case clears the data path; an equal but non-empty value
			// leaves whatever the node already held.
			if (orgTok.TokenName1DataPath != tok.TokenName1DataPath)
			{
				node.TokenName1DataPath = tok.TokenName1DataPath;
			}
			else if (tok.TokenName1DataPath.Length == 0)
			{
				node.TokenName1DataPath = null;
			}

			if (orgTok.TokenName2DataPath != tok.TokenName2DataPath)
			{
				node.TokenName2DataPath = tok.TokenName2DataPath;
			}
			else if (tok.TokenName2DataPath.Length == 0)
			{
				node.TokenName2DataPath = null;
			}
		}

		/// <summary>
		/// Fills the date node from token.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillDateNodeFromToken(ReportDoc2Token node, DateToken tok, string type)
		{
			DateToken orgTok = new DateToken(tok.OrientationData);

			FillTextNodeFromToken(node, tok, type);

			if (orgTok.PrintDateFormat != tok.PrintDateFormat)//日期格式打印日期
			{
				node.PrintDateFormat = tok.PrintDateFormat;
			}
			else
			{
				node.PrintDateFormat = null;
			}

			// Compared and stored as DateTime.ToString() text in the current culture, which
			// FillDateTokenClassFromAttrib parses back with DateTime.TryParse.
			if (orgTok.DateToPrint.ToString() != tok.DateToPrint.ToString())
			{
				node.DateTimeToPrint = tok.DateToPrint.ToString();
			}
			else
			{
				node.DateTimeToPrint = null;
			}

			if (orgTok.PrintIfEmpty != tok.PrintIfEmpty)
			{
				node.PrintIfEmpty = true;
			}
			else
			{
				node.PrintIfEmpty = false;
			}
		}

		/// <summary>
		/// 填充时间，从令牌节点
		/// Fills the time node from token.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillTimeNodeFromToken(ReportDoc2Token node, TimeToken tok, string type)
		{
			TimeToken orgTok = new TimeToken(tok.OrientationData);
			FillTextNodeFromToken(node, tok, type);

			if (orgTok.PrintTimeFormat != tok.PrintTimeFormat)
			{
				// Format names are stored with ToString(), matching the constants GetTimeFormat
				// reads.
				node.PrintTimeFormat = tok.PrintTimeFormat.ToString();
			}
			else
			{
				node.PrintTimeFormat = null;
			}

			// TimeToPrint is stored with ToString(); FillTimeTokenClassFromAttrib reads it through
			// DateTimeExtensions.DateTimeFromDbFormat.
			if (orgTok.TimeToPrint != tok.TimeToPrint)
			{
				node.DateTimeToPrint = tok.TimeToPrint.ToString();
			}
			else
			{
				node.DateTimeToPrint = null;
			}

			if (orgTok.PrintIfEmpty != tok.PrintIfEmpty)
			{
				node.PrintIfEmpty = true;
			}
			else
			{
				node.PrintIfEmpty = false;
			}
		}

		/// <summary>
		/// Fills the date node from token.
		/// 填充日期节点从令牌。
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillDateTimeNodeFromToken(ReportDoc2Token node, DateTimeToken tok, string type)
		{
			// Stores the date and time formats and PrintIfEmpty; no moment to print is written for
			// this type.
			DateTimeToken orgTok = new DateTimeToken(tok.OrientationData);
			FillTextNodeFromToken(node, tok, type);

			//日期格式
			if (orgTok.PrintDateFormat != tok.PrintDateFormat)
			{
				node.PrintDateFormat = tok.PrintDateFormat;
			}
			else
			{
				node.PrintDateFormat = null;
			}

			//打印时间格式
			if (orgTok.PrintTimeFormat != tok.PrintTimeFormat)
			{
				node.PrintTimeFormat = tok.PrintTimeFormat.ToString();
			}
			else
			{
				node.PrintTimeFormat = null;
			}

			if (orgTok.PrintIfEmpty != tok.PrintIfEmpty)   //如果没有打印
			{
				node.PrintIfEmpty = true;
			}
			else
			{
				node.PrintIfEmpty = false;
			}
		}

		/// <summary>
		/// Fills the check node from token.
		/// 填充检查节点从令牌。
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillCheckNodeFromToken(ReportDoc2Token node, CheckToken tok, string type)
		{
			CheckToken orgTok = new CheckToken(tok.OrientationData);

			FillTokenNodeFromToken(node, tok, type);

			// Height and width are checked again against a CheckToken default, replacing what
			// FillTokenNodeFromToken wrote against a plain Token.
			if (orgTok.Height != tok.Height)
			{
				node.Height = tok.Height;
			}
			else
			{
				node.Height = 0.0f;
			}

			string widthOrientations = tok.WidthOrientations;
			if (orgTok.WidthOrientations != widthOrientations)
			{
				node.WidthOrientations = widthOrientations;
			}
			else
			{
				node.WidthOrientations = null;
			}

			if (orgTok.MarkType != tok.MarkType)
			{
				// MarkType is stored by enum name, matching the constants GetCheckType reads.
				node.MarkType = tok.MarkType.ToString();
			}
			else
			{
				node.MarkType = null;
			}

			if (orgTok.CheckColor != tok.CheckColor)
			{
				node.CheckColor = Converter.ColorToHex(tok.CheckColor, false);
			}
			else
			{
				node.CheckColor = null;
			}

			if (orgTok.CheckIt != tok.CheckIt)
			{
				node.CheckIt = true;
			}
			else
			{
				node.CheckIt = false;
			}

			if (orgTok.ReverseValue != tok.ReverseValue)
			{
				node.ReverseValue = true;
			}
			else
			{
				node.ReverseValue = false;
			}
		}

		/// <summary>
		/// 填充行，从令牌节点
		/// Fills the line node from token.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		private void FillLineNodeFromToken(ReportDoc2Token node, LineToken tok, string type)
		{
			LineToken orgTok = new LineToken(tok.OrientationData);

			FillTokenNodeFromToken(node, tok, type);

			// LineColor, LineHeight and the line-style text are line specific; width, height and
			// background colour are rewritten against the LineToken defaults, replacing the base
			// pass's values.
			if (orgTok.LineColor != tok.LineColor)
			{
				node.LineColor = Converter.ColorToHex(tok.LineColor, false);
			}
			else
			{
				node.LineColor = null;
			}

			if (orgTok.Direction != tok.Direction)
			{
				node.LineDirection = tok.Direction.ToString();
			}
			else
			{
				node.LineDirection = null;
			}

			if (orgTok.LineHeight != tok.LineHeight)
			{
				node.LineHeight = tok.LineHeight;
			}
			else
			{
				node.LineHeight = 0.0f;
			}

			string widthOrientations = tok.WidthOrientations;
			if (orgTok.WidthOrientations != widthOrientations)
			{
				node.WidthOrientations = widthOrientations;
			}
			else
			{
				node.WidthOrientations = null;
			}

			if (orgTok.FillSection != tok.FillSection)
			{
				node.FillSection = true;
			}
			else
			{
				node.FillSection = false;
			}

			if (orgTok.Height != tok.Height)
			{
				node.Height = tok.Height;
			}
			else
			{
				node.Height = 0.0f;
			}

			if (orgTok.BackGroundColor != tok.BackGroundColor)
			{
				node.BackGroundColor = Converter.ColorToHex(tok.BackGroundColor, false);
			}
			else
			{
				node.BackGroundColor = null;
			}

			if (orgTok.LineStyle != tok.LineStyle)
			{
				node.LineStyle = tok.LineStyle.ToString();
			}
			else
			{
				node.LineStyle = null;
			}
		}

		/// <summary>
		/// Fills the label node from token.
		/// 填充标签节点从令牌。
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">The type.</param>
		public void FillLabelNodeFromToken(ReportDoc2Token node, LabelToken tok, string type)
		{
			LabelToken orgTok = new LabelToken(tok.OrientationData);

			FillTextNodeFromToken(node, tok, type);

			//添加新文本的字符串值
			if (orgTok.Text != tok.Text)
			{
				// Text is written only when it differs from the default and is otherwise left as
				// the node holds it, so a name set by AddNewTokenNameToNode survives.
				node.Text = tok.Text.ToString();
			}

			//相关的令牌名称
			if (orgTok.AssociatedTokenName != tok.AssociatedTokenName)
			{
				// Both association fields are reset to null when they match a new label, so
				// RemoveAssociateIfNeeded's clearing is preserved on the next save.
				node.AssociatedTokenName = tok.AssociatedTokenName;
			}
			else
			{
				node.AssociatedTokenName = null;
			}

			//关联的令牌说明
			if (orgTok.AssociatedTokenDesc != tok.AssociatedTokenDesc)
			{
				node.AssociatedTokenDesc = tok.AssociatedTokenDesc;
			}
			else
			{
				node.AssociatedTokenDesc = null;
			}

			//不要打印
			if (orgTok.DontPrint != tok.DontPrint)
			{
				node.DontPrint = true;
			}
			else
			{
				node.DontPrint = false;
			}
		}

		/// <summary>
		/// 通过设置填充图形节点从令牌属性
		/// Fills the graphic node from token.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">属性定义令牌类型</param>
		public void FillGraphicNodeFromToken(ReportDoc2Token node, GraphicToken tok, string type)
		{
			GraphicToken orgTok = new GraphicToken(tok.OrientationData);

			FillTokenNodeFromToken(node, tok, type);

			if (orgTok.SizeMode != tok.SizeMode)
			{
				// SizeMode and ImageAlign are stored by enum name for GetSizeMode and
				// GetImageAlign.
				node.SizeMode = tok.SizeMode.ToString();
			}
			else
			{
				node.SizeMode = null;
			}

			if (orgTok.ImageAlign != tok.ImageAlign)
			{
				node.ImageAlign = tok.ImageAlign.ToString();
			}
			else
			{
				node.ImageAlign = null;
			}

			// Image bytes become base64 text; null or empty bytes remove the attribute.
			if (tok.ImageBytes != null)
			{
				byte[] bytes = tok.ImageBytes;

				if (bytes.Length != 0)
				{
					string Image = Convert.ToBase64String(bytes, 0, bytes.Length);
					node.Image = Image;
				}
				else
				{
					node.Image = null;
				}
			}
			else
			{
				node.Image = null;
			}

			if (orgTok.DontPrint != tok.DontPrint)
			{
				node.DontPrint = true;
			}
			else
			{
				node.DontPrint = false;
			}

			if (tok.SizeToContents)
			{
				node.SizeToContents = true;
			}
			else
			{
				node.SizeToContents = false;
			}

			if (tok.HorizontalIteration)
			{
				node.HorizontalIteration = true;
			}
			else
			{
				node.HorizontalIteration = false;
			}
		}

		/// <summary>
		/// Fills the watermark node from token.
		/// 填充水印节点从令牌。
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="tok">The tok.</param>
		/// <param name="type">属性定义令牌类型</param>
		public void FillWatermarkNodeFromToken(ReportDoc2Token node, WatermarkToken tok, string type)
		{
			WatermarkToken orgTok = new WatermarkToken(tok.OrientationData);

			FillGraphicNodeFromToken(node, tok, type);

			if (orgTok.ScalePercentage != tok.ScalePercentage)
			{
				node.ScalePercentage = tok.ScalePercentage;
			}
			else
			{
				// A default scale stores 0, which FillWatermarkTokenClassFromAttrib reads as keep
				// the default.
				node.ScalePercentage = 0;
			}
		}

		#endregion

		public static string TokenClassTypeToString(string type)
		{
			// Maps an exact class name to the stored type string; the base class name "Token" and
			// any other name give an empty string.
			switch (type)
			{
				case "ControlToken": return "CONTROL";
				case "TextToken": return "TEXT";
				case "NumericToken": return "NUMERIC";
				case "DateToken": return "DATE";
				case "TimeToken": return "TIME";
				case "DateTimeToken": return "DATETIME";
				case "CheckToken": return "CHECK";
				case "LineToken": return "LINE";
				case "LabelToken": return "LABEL";
				case "GraphicToken": return "GRAPHIC";
				case "WatermarkToken": return "WATERMARK";
				case "SketchToken": return "SKETCH";
			}
			return "";
		}

		/// <summary>
		/// Fills the node from token.
		/// #2 提供重载该区域中使用的编辑控制
		/// </summary>
		/// <param name="node">Node context which is from Document tree 节点上下文是文档树</param>
		/// <param name="tok">Token which is from localized control 这是从当地控制令牌</param>
		public void FillNodeFromToken(ReportDoc2Token node, object tok)
		{
			// Dispatch is on the exact runtime class name, so a class not named here leaves the
			// node untouched. Token and SketchToken share the base writer, and a plain Token gets
			// an empty Type.
			string type = TokenClassTypeToString(tok.GetType().Name);

			switch (tok.GetType().Name)
			{
				case "Token":
				case "SketchToken":
					FillTokenNodeFromToken(node, (Token)tok, type);
					break;
				case "TextToken":
					FillTextNodeFromToken(node, (TextToken)tok, type);
					break;
				case "ControlToken":
					FillControlNodeFromToken(node, (ControlToken)tok, type);
					break;
				case "NumericToken":
					FillNumericNodeFromToken(node, (NumericToken)tok, type);
					break;
				case "DateToken":
					FillDateNodeFromToken(node, (DateToken)tok, type);
					break;
				case "TimeToken":
					FillTimeNodeFromToken(node, (TimeToken)tok, type);
					break;
				case "DateTimeToken":
					FillDateTimeNodeFromToken(node, (DateTimeToken)tok, type);
					break;
				case "CheckToken":
					FillCheckNodeFromToken(node, (CheckToken)tok, type);
					break;
				case "LineToken":
					FillLineNodeFromToken(node, (LineToken)tok, type);
					break;
				case "LabelToken":
					FillLabelNodeFromToken(node, (LabelToken)tok, type);
					break;
				case "GraphicToken":
					FillGraphicNodeFromToken(node, (GraphicToken)tok, type);
					break;
				case "WatermarkToken":
					FillWatermarkNodeFromToken(node, (WatermarkToken)tok, type);
					break;
			}
		}

		/// <summary>
		/// Adds to node name to new node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="nodePath">The node path.</param>
		/// <param name="type">The type.</param>
		public void AddNewTokenNameToNode(ReportDoc2Token node, string nodePath, TokenType type)
		{
			// Picks the first numbered name of the form TYPE1, TYPE2, … that no node under
			// nodePath uses as Name or Text. Example: with TEXT1 and TEXT2 present, key becomes
			// TEXT3 and the display name TextToken3.
			int i = 0;
			string newToken = "";
			string newName = "";

			switch (type)
			{
				case TokenType.Control:
					newToken = "CONTROL";
					newName = "ControlToken";
					break;
				case TokenType.Text:
					newToken = "TEXT";
					newName = "TextToken";
					break;
				case TokenType.Numeric:
					newToken = "NUMERIC";
					newName = "NumericToken";
					break;
				case TokenType.Date:
					newToken = "DATE";
					newName = "DateToken";
					break;
				case TokenType.Time:
					newToken = "TIME";
					newName = "TimeToken";
					break;
				case TokenType.DateTime:
					newToken = "DATETIME";
					newName = "DateTimeToken";
					break;
				case TokenType.Check:
					newToken = "CHECK";
					newName = "CheckToken";
					break;
				case TokenType.Line:
					newToken = "LINE";
					newName = "LineToken";
					break;
				case TokenType.Label:
					newToken = "LABEL";
					newName = "LabelToken";
					break;
				case TokenType.Graphic:
					newToken = "GRAPHIC";
					newName = "GraphicToken";
					break;
				case TokenType.Watermark:
					newToken = "WATERMARK";
					newName = "WatermarkToken";
					break;
				case TokenType.Sketch:
					newToken = "SKETCH";
					newName = "SketchToken";
					break;
			}

			string key;
			string attribKey;
			ReportDoc2TokenBase selectedNode;

			do
			{
				i++;
				string suffix = i.ToString();

				key = newToken + suffix;
				attribKey = newName + suffix;
				selectedNode = Doc.GetSingleNodeByAttribute(nodePath, "Name", key);
				if (selectedNode == null)
				{
					// A label's Text also counts as taken, since labels receive the display name
					// as their Text.
					selectedNode = Doc.GetSingleNodeByAttribute(nodePath, "Text", key);
				}
			}
			while (selectedNode != null);
			// The numbered name is set first because GetUniqueTokenName reads it: the trailing
			// digit is spelled out and named ancestors are prefixed, so TEXT3 becomes TEXT_THREE
			// for a node with no parent.
			node.Name = key;
			key = GetUniqueTokenName(node);

			if (node.Parent == null)
			{
				// A node not yet in the tree has no ancestors to prefix, so the section string
				// from GetUniqueSectionString goes in front instead. A section DETAIL2 inside BODY
				// gives BODY_DETAIL_TWO_TEXT_THREE, with any further named ancestors ahead of
				// that.
				key = GetUniqueSectionString(nodePath) + "_" + key;
			}

			node.Name = key;

			// Labels show the display name as their Text; other tokens use it as Description.
			if (type == TokenType.Label)
			{
				node.Text = attribKey;
			}
			else
			{
				node.Description = attribKey;
			}

			node.Type = TokenTypeToString(type);

			// Labels, checks and lines are marked Default, which makes SkipNode drop them when
			// skipNonDefault is set.
			if (type == TokenType.Label || type == TokenType.Check || type == TokenType.Line)
			{
				node.Default = true;
			}
		}

		private string GetUniqueSectionString(string nodePath)
		{
			// find current sec
			ReportDoc2TokenBase curSec = Doc.SelectSingleNode(nodePath);
			if (curSec == null)
			{
				// When nodePath does not resolve, every "/T" substring is removed and the lookup
				// retried, which recovers the section path passed to AddTokenNodeToDoc.
				nodePath = nodePath.Replace("/T", "");
				curSec = Doc.SelectSingleNode(nodePath);
			}

			string startStr = "";
			if (curSec != null)
			{
				// start with current section name
				string curKey = curSec.Name;
				// Names of one character or less give an empty string, matching GetSectionNodeID,
				// which does not use such names in paths.
				if (curKey.Length > 1)
				{
					startStr = curKey;
					if (char.IsNumber(startStr[startStr.Length - 1]))
					{
						// Only the final character is spelled out: "DETAIL2" becomes "DETAIL_TWO",
						// while "ITEM12" becomes "ITEM1_TWO".
						startStr = startStr.Substring(0, startStr.Length - 1) + ChangeNumericToText(startStr.Substring(startStr.Length - 1, 1));
					}

					// go up tree to create unique string base on parents
					ReportDoc2TokenBase parentSec = curSec.Parent;
					// Each named ancestor is prefixed with '_', nearest first, so the finished
					// string reads outermost first.
					while (parentSec != null)
					{
						string parentKey = parentSec.Name;
						if (!string.IsNullOrEmpty(parentKey))
						{
							startStr = parentKey + "_" + startStr;
						}
						parentSec = parentSec.Parent;
					}
				}
			}

			return startStr;
		}

		/// <summary>
		/// Gets the unique token name.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns></returns>
		public static string GetUniqueTokenName(ReportDoc2Token node)
		{
			// Same rule as GetUniqueSectionString but starting from the token node itself; a node
			// without a parent gets just its own spelled-out name.
			string startStr = "";

			string curKey = node.Name;
			if (curKey.Length > 1)
			{
				startStr = curKey;
				if (char.IsNumber(startStr[startStr.Length - 1]))
				{
					startStr = startStr.Substring(0, startStr.Length - 1) + ChangeNumericToText(startStr.Substring(startStr.Length - 1, 1));
				}

				ReportDoc2TokenBase parentSec = node.Parent;
				while (parentSec != null )
				{
					string parentKey = parentSec.Name;
					if (!string.IsNullOrEmpty(parentKey))
					{
						startStr = parentKey + "_" + startStr;
					}
					parentSec = parentSec.Parent;
				}
			}
			return startStr;
		}

		private static string ChangeNumericToText(string s)
		{
			string str = "";
			// Only a single character 0 to 9 is spelled out. char.IsNumber also accepts other
			// numeric characters, and those map to an empty string and vanish from the name.
			if (s.Length == 1)
			{
				switch (s)
				{
					case "0": str = "_ZERO"; break;
					case "1": str = "_ONE"; break;
					case "2": str = "_TWO"; break;
					case "3": str = "_THREE"; break;
					case "4": str = "_FOUR"; break;
					case "5": str = "_FIVE"; break;
					case "6": str = "_SIX"; break;
					case "7": str = "_SEVEN"; break;
					case "8": str = "_EIGHT"; break;
					case "9": str = "_NINE"; break;
				}
			}
			return str;
		}

		/// <summary>
		/// Creates the node from token type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="nodePath">The node path.</param>
		/// <returns></returns>
		public ReportDoc2Token CreateNodeFromTokenType(TokenType type, string nodePath)
		{
			// The node is named against nodePath but not attached to the document.
			ReportDoc2Token node = new ReportDoc2Token();
			AddNewTokenNameToNode(node, nodePath, type);
			return node;
		}

		/// <summary>
		/// Creates the node from object.
		/// </summary>
		/// <param name="tok">The tok.</param>
		/// <param name="nodePath">The node path.</param>
		/// <returns></returns>
		public ReportDoc2Token CreateNodeFromObject(object tok, string nodePath)
		{
			// The fill runs first and the naming step then overwrites Name, Type and either Text
			// or Description, so only the other attributes survive from the source object.
			ReportDoc2Token newNode = new ReportDoc2Token();
			FillNodeFromToken(newNode, tok);

			// The node type is derived from the object's class name, so an unlisted class becomes
			// Text through TokenStringToType.
			TokenType type = TokenStringToType(TokenClassTypeToString(tok.GetType().Name));
			AddNewTokenNameToNode(newNode, nodePath, type);

			return newNode;
		}

		/// <summary>
		/// Loads the template document.
		/// </summary>
		/// <param name="sec">The sec.</param>
		/// <returns></returns>
		public bool LoadTemplateDoc(Section sec)
		{
			// Returns false only when there is no document.
			ReportDoc2 doc = Doc;
            if (doc != null)
            {
                ReportDoc2Section node = FillNodeFromSection(sec);

                // A named section becomes a new top-level node with its contents beneath it; for
                // an unnamed section only its children are written directly under the document
                // root.
                if (sec.Name.Length != 0)
                {
                    // changed this to add body as root then add try to get the name value dynamic
                    doc.Children.Add(node);
                    LoadSectionChildNodes(node, sec);
                }
                else
                {
                    LoadSectionChildNodes(doc, sec);
                }

                return true;
            }

            return false;
		}

		/// <summary>
		/// Loads the section child nodes.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="sec">The sec.</param>
		/// <returns></returns>
		private void LoadSectionChildNodes(ReportDoc2TokenBase node, Section sec)
		{
			// The section header is written first, so it comes before the other children in the
			// node list, where GetSectionDeepCopy finds it by the name SECTION_HEADER.
			if (sec.SectionHeader != null)
			{
				ReportDoc2Section newNode = FillNodeFromSection(sec.SectionHeader);
				node.Children.Add(newNode);
				LoadSectionChildNodes(newNode, sec.SectionHeader);

			}

			List<TokenBase> children = sec.Children;
			    if (children != null)
				        {
				            int i, size = children.Count;
				            for (i = 0; i < size; i++)
				            {
				                // Objects whose exact runtime class is Section become section
				                // nodes and are recursed into; every other child is written as a
				                // token node through FillNodeFromToken.
				                if (children[i].GetType().Name.Equals("Section"))
				                {
				                    ReportDoc2Section newNode = FillNodeFromSection((Section)children[i]);
				                    node.Children.Add(newNode);
				                    LoadSectionChildNodes(newNode, (Section)children[i]);
				                }
				                else
				                {
				                    ReportDoc2Token newNode = new ReportDoc2Token();
				                    FillNodeFromToken(newNode, children[i]);
				                    node.Children.Add(newNode);
				                }
				            }
				        }
				    }

		/// <summary>
		/// Gets the node from object.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns></returns>
		public ReportDoc2TokenBase GetNodeFromObject(object obj)
		{
			// Sections and tokens are both found by their stored NodePath plus Name. An object
			// that is neither a Section nor a Token throws on the cast.
			ReportDoc2TokenBase foundNode;

			if (obj is LabelToken)
			{
				LabelToken tok = (LabelToken)obj;
				foundNode = Doc.GetSingleNodeByAttribute(tok.NodePath, "Name", tok.Name);
			}
			else if (obj is Section)
			{
				Section sec = (Section)obj;
				foundNode = Doc.GetSingleNodeByAttribute(sec.NodePath, "Name", sec.Name);
			}
			else
			{
				Token tok = (Token)obj;
				foundNode = Doc.GetSingleNodeByAttribute(tok.NodePath, "Name", tok.Name);
			}

			return foundNode;
		}

		/// <summary>
		/// Searches the text.
		/// </summary>
		/// <param name="nodePath">The node path.</param>
		/// <param name="searchText">The search text.</param>
		/// <param name="profile">The profile.</param>
		/// <returns></returns>
		public IEnumerable<string> SearchText(string nodePath, string searchText, string profile)
		{
			// An iterator: nothing runs, and no SearchingNewSection events fire, until the caller
			// enumerates the result. Each node is found by path, and its children are searched by
			// resolving their own paths again.
			ReportDoc2TokenBase node = Doc.SelectSingleNode(nodePath);

			if (node != null)
			{
				bool included = false;
				string node_prof = node.Profile;
				if (!string.IsNullOrEmpty(node_prof))
				{
					included = ProfileType.IsProfileIncluded(profile, node_prof);
				}

				string desc = node.Description;

				// A node is processed when the profile is empty, when the node has a profile
				// string of its own, or when that profile includes the given code; under a
				// non-empty profile only nodes without a profile are dropped. It also needs a
				// description. A node that fails either test is skipped with all its descendants.
				if (((profile.Length == 0 || !string.IsNullOrEmpty(node_prof)) | included) && !string.IsNullOrEmpty(desc))
				{
					// The description is turned into its en-US display string before it is raised
					// and matched.
					desc = Report.GetDisplayString(desc, "en-US");

					string finish = desc;

					if (this.SearchingNewSection != null)
					{
						this.SearchingNewSection(this, new SearchingNewSectionEventArgs(finish));
					}

					// The path is rebuilt from the node itself and used only for a matching node
					// below.
					string curNodePath = GetNodePath(node);

					// Fix D1147 (Text pointers were being found even though hidden.). Could be a general issue for tokens that don't print their entire name.
					//修正D1147（仍然隐藏了发现文本指针）。可能是一般性问题的令牌没有打印出他们的整个名称。
					bool hidden = false;
					// Evaluation tokens, tokens without a Type, and LINE or LABEL tokens are never
					// returned as matches, but their children are still searched.
					if (node is ReportDoc2Token)
					{
						if (((ReportDoc2Token)node).IsEvalToken)
						{
							hidden = true;
						}
						else
						{
							string type = ((ReportDoc2Token)node).Type;
							if (string.IsNullOrEmpty(type))
							{
								hidden = true;
							}
							else
							{
								type = type.ToUpper();
								if (type == "LINE" || type == "LABEL")
								{
									hidden = true;
								}
							}
						}
					}

					if (!hidden)
					{
						if (DoSearch(finish, searchText))
						{
							// Matches are yielded in pre-order: a node before its descendants.
							yield return GetNodePath(node);
						}
					}
					int size = node.Children.Count;
					for (int j = 0; j < size; j++)
					{
						ReportDoc2TokenBase tb = node.Children[j];
						string key = GetNodePath(tb);
						foreach (string s in SearchText(key, searchText, profile))
						{
							yield return s;
						}
					}
				}
			}
		}

		/// <summary>
		/// Does the search.
		/// </summary>
		/// <param name="searchFrom">The search from.</param>
		/// <param name="searchStr">The search STR.</param>
		/// <returns></returns>
		private static bool DoSearch(string searchFrom, string searchStr)
		{
			// Case-insensitive containment using ToUpper in the current culture after trimming the
			// source. An empty search string matches every text, since IndexOf finds it at 0.
			searchFrom = searchFrom.Trim();
			searchFrom = searchFrom.ToUpper();
			searchStr = searchStr.ToUpper();

			if (searchFrom.IndexOf(searchStr) != -1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Searches for duplicate names.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public bool SearchForDuplicateNames(string name)
		{
			// Reports whether any node in the whole document, the root included, already carries
			// the name, so true means the name is taken.
			return SearchForDuplicateNames(Doc, name);
		}

		/// <summary>
		/// Searches for duplicate names.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		private static bool SearchForDuplicateNames(ReportDoc2TokenBase node, string name)
		{
			string key = node.Name;
			// Names of one character or less are never treated as taken.
			if (key.Length > 1)
			{
				if (key == name)
				{
					return true;
				}
			}

			int size = node.Children.Count;
			for (int i = 0; i < size; i++)
			{
				ReportDoc2TokenBase tb = node.Children[i];

				// Depth-first; stops at the first node with the name.
				if (SearchForDuplicateNames(tb, name))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Searches the document for duplicate names.
		/// 搜索重复的名称的文件。
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns></returns>
		public List<string> SearchDocumentForDuplicateNames(ReportDoc2TokenBase node)
		{
			// Compares names only among siblings at each level, recursing first into each child.
			// Each matching pair is reported from both sides: two siblings named A add "A" twice,
			// three add it six times. Unlike SearchForDuplicateNames, one-character names count
			// here.
			List<string> dups = new List<string>(0);
			if (node != null && node.Children.Any())
			{
				int size = node.Children.Count;
				for (int i = 0; i < size; i++)
				{
					ReportDoc2TokenBase tb = node.Children[i];

					dups.AddRange(SearchDocumentForDuplicateNames(tb));

					string key = tb.Name;
					if (key.Length > 0)
					{
						int sizeJ = node.Children.Count;
						for (int j = 0; j < sizeJ; j++)
						{
							ReportDoc2TokenBase tb2 = node.Children[j];

							if (tb != tb2)
							{
								string key2 = tb2.Name;
								if (key == key2)
								{
									dups.Add(key);
								}
							}
						}
					}
				}
			}
			return dups;
		}

		/// <summary>
		/// Creates the definition document.
		/// 创建定义文档
		/// </summary>
		/// <param name="defType">Menutransfer definition type</param>
		public void CreateDefinitionDoc(DefinitionTypeEnum defType)
		{
			// Replaces the current document. DefinitionDocType is not changed here, so SkipNode
			// keeps the previous setting until it is assigned.
			Doc = ReportDoc2.CreateDefinitionDoc(defType);
		}

		#region Contructors / Destructor

		/// <summary>
		/// Used by CreateTemplateDoc to switch the current culture while a document is built, then
		/// put back.
		/// </summary>
		readonly ICurrentCultureInfo _currentCultureInfo;
		// need to store this for faster lookups 需要存储更快的查询
		private Dictionary<int, string> _tokenTypeLookupCache = new Dictionary<int, string>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportDocExt" /> class.
		/// </summary>
		/// <param name="currentCultureInfo">The current culture info.</param>
		public ReportDocExt(ICurrentCultureInfo currentCultureInfo)
			: this(currentCultureInfo, new ReportDoc2())
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportDocExt" /> class.
		/// </summary>
		/// <param name="currentCultureInfo">当前文化信息</param>
		/// <param name="doc">报告文档的对象</param>
		public ReportDocExt(ICurrentCultureInfo currentCultureInfo, ReportDoc2 doc)
		{
			// Both culture-taking constructors that accept a document end here, setting
			// DefinitionDocType to None and leaving Profile unset.
			_currentCultureInfo = currentCultureInfo;
			this.Doc = doc;
			this.DefinitionDocType = DefinitionTypeEnum.None;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportDocExt" /> class.
		/// </summary>
		/// <param name="currentCultureInfo">Dedicated for definition report 指定的定义报告</param>
		/// <param name="doc">ReportDoc2 object</param>
		public ReportDocExt(ICurrentCultureInfo currentCultureInfo, IReportDoc doc)
			: this(currentCultureInfo, doc as ReportDoc2)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportDocExt" /> class.
		/// </summary>
		/// <param name="peer">ReportDocExt object</param>
		public ReportDocExt(ReportDocExt peer)
		{
			// Shares the culture provider, wraps peer.Doc in a new ReportDoc2 and copies Profile
			// and DefinitionDocType; the lookup cache starts empty for the new instance.
			_currentCultureInfo = peer._currentCultureInfo;
			this.Doc = new ReportDoc2(peer.Doc);
			this.Profile = peer.Profile;
			this.DefinitionDocType = peer.DefinitionDocType;
		}

		#endregion

		#region Template document methods

		/// <summary>
		/// Recursive: true if this section or any descendant section carries the IsEBRCB flag;
		/// tokens are not inspected.
		/// </summary>
		private static bool HasEBRCBSection(ReportDoc2Section sec)
		{
			// check if its the EBRCB section
			if (sec.IsEBRCB)
			{
				return true;
			}

			foreach (ReportDoc2TokenBase tb in sec.Children)
			{
				if (tb is ReportDoc2Section)
				{
					if (HasEBRCBSection((ReportDoc2Section)tb))
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion

        /// <summary>
        /// Create an empty template document.
        /// 创建一个空模板文档。
        /// </summary>
        /// <param name="templateName">Template name 模板名称</param>
        /// <param name="templateDesc">Template description 模板说明</param>
        /// <param name="includbrimeRel">If true, include sketch (default is true) 如果为true，包括素描（默认为true）</param>
        /// <param name="includeImgs">If true, include image report (default is true) 如果为true，包括映象报告</param>
        /// <param name="includeLandscape">If true, include landscape report (default is true) 如果为true，包括横向报表</param>
        /// <param name="rightMargin">Right margin  右边</param>
        /// <param name="leftMargin">Left margin 左边</param>
        /// <param name="topMargin">Top margin 上边</param>
        /// <param name="bottomMargin">Bottom margin 底部</param>
        /// <param name="paperOrientation">Paper orientation 纸张方向</param>
        /// <param name="letterHeadOption">Letter head option 信报头选择</param>
        /// <param name="version">Report's version 报表版本</param>   
        /// <param name="lastModified">Last modified time 最后修改时间</param>
        public void CreateTemplateDoc(string templateName, string templateDesc,
            bool includbrimeRel, bool includeImgs, bool includeLandscape,
            float rightMargin, float leftMargin, float topMargin, float bottomMargin,
            PaperOrientation paperOrientation, LetterHeadEnum letterHeadOption,
            int version, DateTime lastModified)
		{
			// The current culture is switched to en-US while the document properties are assigned
			// and put back to the caller's culture at the end.
			System.Globalization.CultureInfo myOrgCultureInfo = _currentCultureInfo.CurrentCulture;
			_currentCultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

			string letterHead;
			// Letter head text is the inverse of GetLetterHead: Plain and unknown values store an
			// empty string.
			switch (letterHeadOption)
			{
				case LetterHeadEnum.Plain:
					letterHead = "";
					break;
				case LetterHeadEnum.PageOneLetterHead:
					letterHead = "PageOne";
					break;
				case LetterHeadEnum.LetterHead:
					letterHead = "LetterHead";
					break;
				default:
					letterHead = "";
					break;
			}

			string orientation;
			if (paperOrientation == PaperOrientation.Landscape)
			{
				orientation = "Landscape";
			}
			else
			{
				orientation = "Portrait";
			}

			ReportDoc2 reportDoc = new ReportDoc2();
			reportDoc.Name = templateName;
			reportDoc.IncludbrimeRel = includbrimeRel;
			reportDoc.IncludeImagesProperty = includeImgs;
			reportDoc.IncludeLandscape = includeLandscape;
			reportDoc.RightMargin = rightMargin;
			reportDoc.LeftMargin = leftMargin;
			reportDoc.TopMargin = topMargin;
			reportDoc.BottomMargin = bottomMargin;
			reportDoc.Version = version;
			// DateTime.MinValue means no timestamp, and the document keeps whatever LastModified
			// ReportDoc2 gives it.
			if (lastModified != DateTime.MinValue)
			{
				reportDoc.LastModified = lastModified;
			}

			if (!string.IsNullOrEmpty(letterHead))
			{
				reportDoc.LetterHead = letterHead;
			}

			reportDoc.Orientation = orientation;

			// The new document replaces Doc entirely, dropping the previous tree.
			Doc = reportDoc;

			Doc.Description = templateDesc;
			// Assigned again unconditionally, so a Plain template ends with an empty LetterHead
			// rather than whatever it held before.
			reportDoc.LetterHead = letterHead;

			_currentCultureInfo.CurrentCulture = myOrgCultureInfo;
		}

		/// <summary>
		/// Gets the node path.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns></returns>
		public static string GetNodePath(ReportDoc2TokenBase node)
		{
			// Builds an XPath-like path from the leaf upward: each step is the node's XML type
			// name plus the predicate from GetSectionNodeID, and each ancestor, root included, is
			// inserted at the front followed by a slash. A null node gives an empty string.
			StringBuilder nodePath = new StringBuilder(256); // Pre Allocate memory based large static memory

			if (node != null)
			{
				nodePath.Append(node.GetTypeXmlName());
				nodePath.Append(GetSectionNodeID(node));

				while (node.Parent != null)
				{
					node = node.Parent;
					string nodeId = GetSectionNodeID(node);

					string str = node.GetTypeXmlName() + nodeId + "/";

					nodePath.Insert(0, str);
				}
				// The leading slash makes the path absolute for SelectSingleNode and
				// GetSingleNodeByAttribute.
				nodePath.Insert(0, "/");
			}

			return nodePath.ToString();
		}

		/// <summary>
		/// Gets the name of the body report doc.
		/// 获取身体的报告文件的名称。
		/// </summary>
		/// <param name="reportBody">The report body.</param>
		/// <returns></returns>
		public bool GetReportBodyElement(out ReportDoc2Section reportBody)
		{
			// Delegates to the document, which reports whether it has a body section and returns
			// it.
			return Doc.GetReportDocBody(out reportBody);
		}

		/// <summary>
		/// Gets the node ID.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns></returns>
		public static string GetSectionNodeID(ReportDoc2TokenBase node)
		{
			// Prefers the name when it is longer than one character, e.g. [@Name="BODY"];
			// otherwise a non-zero Key gives [@K="42"]; a node with neither gets no predicate, so
			// its step names the type alone.
			string nodeId = "";
			string name = node.Name;
			if (!string.IsNullOrEmpty(name) && name.Length > 1)
			{
				nodeId = "[@Name=\"" + name + "\"]";
			}
			else if (node.Key != 0)
			{
				name = node.Key.ToString();
				nodeId = "[@K=\"" + name + "\"]";
			}
			return nodeId;
		}

		/// <summary>
		/// Determines whether this instance has EBRCB section.
		/// </summary>
		/// <returns>
		///   <c>true</c> if this instance has EBRCB section; otherwise, <c>false</c>.
		/// </returns>
		public bool HasEBRCBSection()
		{
			// Searches only the report body; without a body the answer is false.
			ReportDoc2Section rsBody;

			if (GetReportBodyElement(out rsBody))
			{
				return HasEBRCBSection(rsBody);
			}

			return false;
		}

		/// <summary>
		/// Does the report have variation.
		/// </summary>
		public bool HasVariation
		{
			get
			{
				// Reflects only the body section's own IsVariation flag; nested sections and
				// numeric tokens with IsVariation are not consulted.
				ReportDoc2Section section;

				if (GetReportBodyElement(out section))
				{
					return section.IsVariation;
				}

				return false;
			}
		}
	}
}
