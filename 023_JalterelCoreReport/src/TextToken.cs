/*
 * Describes a printable text element of a report by adding font, color, alignment, wrapping, case,
 * bold, underline and barcode settings to Token. The boolean and two-bit settings live in the
 * inherited _flags word above Token's bits, and the conditional strings live in the inherited
 * _strings set after Token's slots. Copy therefore carries them through Token.CopyValues, while
 * font, color, rotation and DoNotWrapOn are copied explicitly. CalculateHeight has PrintHelper
 * wrap the token and sums the pieces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;

using Jalterel.Core.Project.Report;





using Jalterel.Core.ResourceStrings.Report;


namespace Jalterel.Core.Report
{
	public class TextToken : Token
	{
		internal const string PROPERTY_CAT_FONT = "Font";

		private static readonly Font _defaultFont = FontCache.GetFont("Times New Roman", 10);

		Color _fontColor = Color.Black;
		Font _font;

		private BorderToken _borderToken;

		/// <summary>
		/// Slots 11 and 12 follow Token's string slots 0 through 10, and NEXT_STRING gives
		/// subclasses the first free slot.
		/// </summary>
		const int BOLD_ONLY_IF_STRING = 11;
		const int UNDERLINE_ONLY_IF_STRING = 12;
		protected new const int NEXT_STRING = 13;

		/// <summary>
		/// Bits start at 0x1000 because Token's flags end at 0x800 (its NEXT_FLAG_BIT is 12).
		/// PRINT_BARCODE is bit 20, hence NEXT_FLAG_BIT 21.
		/// </summary>
		const uint FORCE_UPPER_CASE = 0x1000;
		const uint USE_CODES		= 0x2000;

		const uint PRINT_BOLD	  = 0x4000;
		const uint PRINT_UNDERLINE = 0x8000;

		const uint WRAP_STYLE1 = 0x00010000;
		const uint WRAP_STYLE2 = 0x00020000;

		const uint TEXT_ALIGN1 = 0x00040000;
		const uint TEXT_ALIGN2 = 0x00080000;

		const uint PRINT_BARCODE = 0x00100000;

		protected new const int NEXT_FLAG_BIT = 21;

		public TextToken(OrientationData orientationData)
			:
			base(orientationData)
		{
			Alignment		= TextAlign.Center;
			WrappingStyle	= WrapStyle.Wrap;
			Type			= TokenType.Text;
			DoNotWrapOn		= string.Empty;
		}

		[Category(PROPERTY_CAT_FONT)]
		public Font Font
		{
			get
			{ 
				// The token's own font wins, then the parent section's DefaultFont, then the
				// static default.
				if (this._font != null)
					return this._font;
				else if (this.Parent != null && this.Parent.DefaultFont != null)
					return this.Parent.DefaultFont;
				else 
					return _defaultFont;
			}
			set
			{ 
				// Assigning the static default object clears _font, so HasFont stays false and the
				// token follows the inherited font, when there is no parent or the parent's
				// DefaultFont is that same object. Any other font is stored explicitly.
				if (value == _defaultFont && (this.Parent == null || this.Parent.DefaultFont == _defaultFont))
					this._font = null;
				else
					this._font = value;
			}
		}

		public bool HasFont
		{
			get
			{
				return this._font != null;
			}
		}

		[Category(PROPERTY_CAT_FONT)]
		public Color FontColor
		{
			get
			{ 
				return _fontColor; 
			}
			set
			{ 
				_fontColor = value;
			}
		}

		public WrapStyle WrappingStyle
		{
			get
			{
				// The value is split over two flags: WRAP_STYLE1 holds its bit 1 and WRAP_STYLE2
				// its bit 0. For example, setting 2 sets WRAP_STYLE1, clears WRAP_STYLE2 and reads
				// back as 1 << 1 = 2, so the stored range is 0 to 3.
				return (WrapStyle)(((this.TestFlag(WRAP_STYLE1) ? 1 : 0) << 1) + (this.TestFlag(WRAP_STYLE2) ? WrapStyle.Chop : 0));
			}
			set
			{
				int v = (int)value;
				this.SetFlag(WRAP_STYLE1, (v >> 1) > 0);
				this.SetFlag(WRAP_STYLE2, (v & 1) > 0);
			}
		}

		public TextAlign Alignment
		{
			get
			{
				// Same two-bit encoding as WrappingStyle, with TEXT_ALIGN1 for bit 1 and
				// TEXT_ALIGN2 for bit 0.
				return (TextAlign)(((this.TestFlag(TEXT_ALIGN1) ? 1 : 0) << 1) + (this.TestFlag(TEXT_ALIGN2) ? TextAlign.Right : 0));
			}
			set
			{
				int v = (int)value;
				this.SetFlag(TEXT_ALIGN1, (v >> 1) > 0);
				this.SetFlag(TEXT_ALIGN2, (v & 1) > 0);
			}
		}

		public bool ForceUpperCase
		{
			get
			{ return this.TestFlag(FORCE_UPPER_CASE); }
			set
			{ this.SetFlag(FORCE_UPPER_CASE,value); }
		}

		/// <summary>
		/// Prints Barcode
		/// </summary>
		public bool PrintBarCode
		{
			get
			{ return this.TestFlag(PRINT_BARCODE); }
			set
			{ this.SetFlag(PRINT_BARCODE, value); }
		}

		public bool UseCodes
		{
			get
			{ return this.TestFlag(USE_CODES); }
			set
			{ this.SetFlag(USE_CODES,value); }
		}

		public BorderToken BorderParent
		{
			get
			{
				return this._borderToken;
			}
			set
			{
				this._borderToken = value;
			}
		}

		/// <summary>
		/// Populate the fromLookup token using the attributes from this token using a TextToken
		/// </summary>
		/// <param name="relatedToken">The token to be populated from</param>
		public void PopulateFromLookup(TextToken relatedToken)
		{
			base.PopulateFromLookup(relatedToken);
			// Reading Font resolves an inherited font, and writing it through the setter collapses
			// the static default back to null.
			this.Font				= relatedToken.Font;
			this.FontColor			= relatedToken.FontColor;
			this.ForceUpperCase		= relatedToken.ForceUpperCase;
			this.UseCodes			= relatedToken.UseCodes;
			this.Alignment			= relatedToken.Alignment;
			this.WrappingStyle		= relatedToken.WrappingStyle;
			this.PrintBarCode		= relatedToken.PrintBarCode;
			this.DoNotWrapOn		= relatedToken.DoNotWrapOn;
		}

		/// <summary>
		/// Specifies If The Entire Printed Token Is Bold
		/// </summary>
		public bool PrintBold
		{
			get
			{ return this.TestFlag(PRINT_BOLD); }
			set
			{ this.SetFlag(PRINT_BOLD, value); }		
		}

		/// <summary>
		/// Specifies If The Entire Printed Token Is Underlined
		/// </summary>
		public bool PrintUnderline
		{
			get
			{ return this.TestFlag(PRINT_UNDERLINE); }
			set
			{ this.SetFlag(PRINT_UNDERLINE, value); }		
		}

		public string BoldOnlyIf
		{
			get
			{
				return (this._strings.GetString(BOLD_ONLY_IF_STRING));
			}
			set
			{
				this._strings.SetString(BOLD_ONLY_IF_STRING, value);
			}
		}

		public string UnderlineOnlyIf
		{
			get
			{
				return (this._strings.GetString(UNDERLINE_ONLY_IF_STRING));
			}
			set
			{
				this._strings.SetString(UNDERLINE_ONLY_IF_STRING, value);
			}
		}

		public string DoNotWrapOn {get; set;}

		public int RotationAngle {get; set;}

		protected void CopyValues(TextToken t)
		{
			base.CopyValues(t);
			// TokenBase.CopyValues has already given t this token's Parent, so the Font setter
			// checks against the right parent default.
			t.Font = this.Font;
			t.FontColor = this.FontColor;
			t.RotationAngle = this.RotationAngle;
			t.DoNotWrapOn = this.DoNotWrapOn;
		}

		public override TokenBase Copy()
		{
			// The constructor's alignment and wrap defaults are overwritten when CopyValues copies
			// the flag word.
			TextToken t = new TextToken(OrientationData);
			this.CopyValues(t);

			return t;
		}

		/// <summary>
		/// Sum of the heights of the wrapped pieces the print helper splits this token into for
		/// PrintFormat.Print.
		/// </summary>
		public float CalculateHeight()
		{
			float height = 0;
			List<TokenBase> wrappedTokens = PrintHelper.GetWrapInfo(this, PrintFormat.Print, null);
			// The foreach casts each piece to TextToken, so a piece of another type throws
			// InvalidCastException. An empty list gives 0.
			foreach (TextToken wrapToken in wrappedTokens)
				height += wrapToken.Height;
			return height;
		}

	}
}
