/*
 * Holds two helpers. RC looks up localized strings in this assembly's resources under the
 * "Core.Sys" base name through BaseResourceClass. RTFConstants is a set of literal RTF fragments
 * that are concatenated into documents. Many fragments end in a control word that takes a numeric
 * parameter, which is appended directly after it.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace Core.Sys
{
	internal class RC : BaseResourceClass
	{
		/// <summary>
		/// One resource reader, created when the type loads and shared by every lookup.
		/// </summary>
		[NotNull]
		static readonly ResourceBase _rb = new ResourceBase("Core.Sys", typeof(RC).Assembly);

		[NotNull]
		public static String GetStr([NotNull] String resourceName)
		{
			return GetStr(_rb, resourceName);
		}

		/// <summary>
		/// A call with a single extra string binds here rather than to the params overload, and it
		/// builds the same one-element argument array, so both paths format the resource the same
		/// way.
		/// </summary>
		[NotNull]
		public static String GetStr([NotNull] String resourceName, [NotNull] String culture)
		{
			return GetStr(_rb, resourceName, new object[] { culture });
		}

		[NotNull]
		public static String GetStr([NotNull] String resourceName, params object[] args)
		{
			return GetStr(_rb, resourceName, args);
		}
	}

	public class RTFConstants
	{
		// internal use only, not localized:

		public const String RTF = @"{\rtf";
		/// <summary>
		/// Ends in a newline, so the next fragment starts on its own line.
		/// </summary>
		public const String RTF_HEADER = @"{\rtf1\ansi\ansicpg1252\uc1 \deff0\deflang1033\deflangfe1033" + "\n";
		public const String FONT_TABLE_DEF = @"{\fonttbl";

		public const String INFO_BLOCK_DEF = @"{\info";

		public const String SHAPE_BLOCK_DEF = @"{\shp{\*\shpinst \shpwr3";
		/// <summary>
		/// Property groups that set the shape type and set the four text inset properties to 0.
		/// </summary>
		public const String SHAPE_PROPERTY_PHRASE_DEF =
					@"{\sp{\sn ShapeType}{\sv 202}}" +
					@"{\sp{\sn dxTextLeft}{\sv 0}}" +
					@"{\sp{\sn dyTextTop}{\sv 0}}" +
					@"{\sp{\sn dxTextRight}{\sv 0}}" +
					@"{\sp{\sn dyTextBottom}{\sv 0}}";

		public const String SECTION = @"{\sect } \sectd ";
		/// <summary>
		/// Written as regular string literals, so each "\\" yields one backslash, the same text a
		/// verbatim literal gives.
		/// </summary>
		public const String FIRST_PAGE = "{\\xwfirstpage }";
		public const String LAST_PAGE = "{\\xwlastpage }";
		public const String SHAPE_TEXT = @"{\shptxt \pard\plain";
		public const String SHAPE_RESULT = @"{\shprslt \pard\plain";
		public const String SHAPE_PIB = @"{\sp{\sn pib}{\sv ";

		public const String SHAPE_HAS_LINE = "fLine";
		public const String SHAPE_IS_FILLED = "fFilled";
		public const String SHAPE_PICTURE = @"{\*\shppict";
		public const String LINE_COLOR = "lineColor";
		public const String LINE_DASHING = "lineDashing";

		/// <summary>
		/// The leading space ends any control word or number written just before it, so appending
		/// FONT_SIZE and then 24 after "\f0" gives "\f0 \fs24" rather than running into the
		/// previous parameter.
		/// </summary>
		public const String SECTION_PAGE_WIDTH = " " + @"\pgwsxn";
		public const String SECTION_PAGE_HEIGHT = " " + @"\pghsxn";
		public const String NEW_PARAGRAPH = @"\par ";

		/// <summary>
		/// The semicolon right after the group opening leaves the first colour entry empty; RTF
		/// ends every later entry with a semicolon, which SEMICOLON supplies.
		/// </summary>
		public const String COLOR_TABLE = @"{\colortbl;";

		public const String PICTURE_HEADER = @"{\pict ";
		public const String PICTURE_SCALEX = @"\picscalex";
		public const String PICTURE_SCALEY = @"\picscaley";
		/// <summary>
		/// Sets all four crop amounts to zero in one fragment.
		/// </summary>
		public const String PICTURE_CROP = @"\piccropl0\piccropt0\piccropr0\piccropb0";
		public const String PICTURE_WIDTH = @"\picw";
		public const String PICTURE_HEIGHT = @"\pich";
		public const String PICTURE_JPEG = @"\jpegblip ";
		public const String PICTURE_PNG = @"\pngblip";
		public const String PICTURE_HGOAL = @"\pichgoal";
		public const String PICTURE_WGOAL = @"\picwgoal";

		public const String GROUP_BEGIN = "{";
		/// <summary>
		/// Unlike GROUP_BEGIN, the closing brace carries a newline.
		/// </summary>
		public const String GROUP_END = "}\n";

		public const String SEMICOLON = ";";
		public const String SPACE = " ";

		public const String ANSI_CHAR_SET = " " + @"\ansi";
		public const String ANSI_CODE_PAGE = " " + @"\ansicpg1252";
		public const String DEFAULTFONT = " " + @"\deff0";
		public const String FONT_NUM = " " + @"\f";
		public const String FONT_FAMILY_ROMAN = " " + @"\froman";
		public const String FONT_SIZE = " " + @"\fs";
		public const String FONT_ITALIC = " " + @"\i";
		public const String FONT_BOLD = " " + @"\b";
		public const String FONT_UNDERLINE = " " + @"\ul";
		public const String FONT_STRIKE_THROUGH = " " + @"\strike";
		public const String FONT_COLOR = " " + @"\cf";

		public const String STYLEID = " " + @"\s";
		public const String STYLE_BASED_ON = " " + @"\sbasedon0";

		public const String RESET_SECTION_PROP = " " + @"\sectd";
		public const String LEFT_MARGIN = " " + @"\marglsxn";     
		public const String RIGHT_MARGIN = " " + @"\margrsxn";    
		public const String TOP_MARGIN = " " + @"\margtsxn";      
		public const String BOTTOM_MARGIN = " " + @"\margbsxn";   
		public const String LANDSCAPE = " " + @"\lndscpsxn";

		public const String SHAPE_LEFT_POSITION = " " + @"\shpleft";
		public const String SHAPE_TOP_POSITION = " " + @"\shptop";
		public const String SHAPE_BOTTOM_POSITION = " " + @"\shpbottom";
		public const String SHAPE_RIGHT_POSITION = " " + @"\shpright";

		/// <summary>
		/// Each is followed directly by its 0 to 255 level to form one colour entry.
		/// </summary>
		public const String COLOR_ENTRY_RED = @"\red";
		public const String COLOR_ENTRY_GREEN = @"\green";
		public const String COLOR_ENTRY_BLUE = @"\blue";

		public const String BOX_BORDER = @"\box";
		/// <summary>
		/// Takes the border width appended directly after it.
		/// </summary>
		public const String BORDER_WIDTH = @"\brdrw";
		public const String DASH_BORDER = @"\brdrdashsm";
		public const String DASH_DOT_BORDER = @"\brdrdashd";
		public const String DASH_DOT_DOT_BORDER = @"\brdrdashdd";
		public const String SOLID_BORDER = @"\brdrs";

		public const int STYLE_BASE_NUMBER = 100;
	}
}
