/*
 * A token that prints text. Some style choices are kept in fields (font, colour, border parent,
 * rotation, characters not to wrap on), and the rest are kept as bits and string slots handled
 * through TestFlag, SetFlag and _strings. Wrap style and alignment each pack a value from 0 to 3
 * into two flag bits. The font resolves from its own setting, then the parent's default, then a
 * shared Times New Roman 10. CalculateHeight asks PrintHelper for the wrapped pieces in PDF format
 * and adds up their heights.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Text;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;

namespace Core.Rpt.Data
{
	/// <summary>
	/// TextToken shows simple text on a report.
	/// </summary>
	public class TextToken : Token
	{
		/// <summary>
		/// Set to an empty string in the constructor so the NotNull contract holds from the start.
		/// </summary>
		[NotNull]public string DoNotWrapOn { get; set; }

		public int RotationAngle { get; set; }
		
		#region constants
		//constants
		internal const string PROPERTY_CAT_FONT = "Font";

		/// <summary>
		/// Slots 11 and 12 in the inherited string store. NEXT_STRING2 marks 13 as the first slot
		/// left for subclasses, and LabelToken uses it.
		/// </summary>
		private const int BOLD_ONLY_IF_STRING = 11;
		private const int UNDERLINE_ONLY_IF_STRING = 12;
		protected const int NEXT_STRING2 = 13;
				
		/// <summary>
		/// Bits 12 through 20 are taken here, and NEXT_FLAG_BIT2 names bit 21 as the next free one.
		/// </summary>
		private const UInt32 FORCE_UPPER_CASE = 0x1000; // 4096
		private const UInt32 USE_CODES = 0x2000; // 8192
		private const UInt32 PRINT_BOLD = 0x4000; // 16384
		private const UInt32 PRINT_UNDERLINE = 0x8000; // 32768
		private	const UInt32 WRAP_STYLE1 = 0x10000; // 65536
		private const UInt32 WRAP_STYLE2 = 0x20000; // 131072
		private const UInt32 TEXT_ALIGN1 = 0x40000; // 262144
		private const UInt32 TEXT_ALIGN2 = 0x80000; // 524288
		private const UInt32 PRINT_BARCODE = 0x100000; // 1048576
		
		protected const int NEXT_FLAG_BIT2 = 21;
		#endregion
		
		#region static variables
		//static variables
		private static readonly Font _defaultFont = FontCache.GetFont("Times New Roman", 10.0f);
		#endregion
		
		#region instance variables
		//instance variables
		private Color _fontColor = Color.Black;
		private Font _font = null;
		private BorderToken _borderToken = null;
		#endregion

		#region public instance methods
		//public instance methods
		public TextToken()
		{
			// These setters write flag bits, so the defaults are stored as flags rather than in
			// fields.
			Alignment = TextAlign.Left;
			WrappingStyle = WrapStyle.Wrap;
			Type = TokenType.Text;
      DoNotWrapOn = String.Empty;
		}

		[System.ComponentModel.Category(PROPERTY_CAT_FONT)]
		public Font Font
		{
			get
			{
				if (_font != null)
				{
					return _font;
				}

				if ((Parent != null) && (Parent.DefaultFont != null))
				{
					return Parent.DefaultFont;
				}

				return _defaultFont;
			}

			set
			{
				// The shared default font clears the stored font only when there is no parent or
				// the parent's default is also the shared font. If the parent has its own
				// default, or none, the shared default is stored.
				if (value == _defaultFont && (Parent == null || Parent.DefaultFont == _defaultFont))
				{
					_font = null;
				}
				else
				{
					_font = value;
				}
			}
		}

		[System.ComponentModel.Category(PROPERTY_CAT_FONT)]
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
				// WRAP_STYLE1 is the high bit and WRAP_STYLE2 the low bit; for example, both set
				// reads back as 3, and only WRAP_STYLE1 set reads back as 2.
				return (WrapStyle)((TestFlag(WRAP_STYLE1) ? 1 * 2 : 0) + (TestFlag(WRAP_STYLE2) ? 1 : 0));
			}

			set
			{
				int i = (int)value;

				// Values above 3 do not survive. For example, 5 sets both bits (5/2 = 2, 5%2 = 1)
				// and reads back as 3, and 4 reads back as 2.
				SetFlag(WRAP_STYLE1, (i / 2 > 0));
				SetFlag(WRAP_STYLE2, (i % 2 > 0));
			}
		}

		public TextAlign Alignment
		{
			get
			{
				// Same two-bit packing as WrappingStyle, with TEXT_ALIGN1 as the high bit.
				return (TextAlign)((TestFlag(TEXT_ALIGN1) ? 1 * 2 : 0) + (TestFlag(TEXT_ALIGN2) ? 1 : 0));
			}

			set
			{
				int i = (int)value;

				SetFlag(TEXT_ALIGN1, (i / 2 > 0));
				SetFlag(TEXT_ALIGN2, (i % 2 > 0));
			}
		}

		public bool ForceUpperCase
		{
			get
			{
				return (TestFlag(FORCE_UPPER_CASE));
			}

			set
			{
				SetFlag(FORCE_UPPER_CASE, value);
			}
		}
		
		public bool PrintBarCode
		{
			get
			{
				return (TestFlag(PRINT_BARCODE));
			}

			set
			{
				SetFlag(PRINT_BARCODE, value);
			}
		}

		public bool UseCodes
		{
			get
			{
				return (TestFlag(USE_CODES));
			}

			set
			{
				SetFlag(USE_CODES, value);
			}
		}

		public BorderToken BorderParent
		{
			get
			{
				return _borderToken;
			}

			set
			{
				_borderToken = value;
			}
		}

		public void PopulateFromLookup(TextToken relatedToken)
		{
			base.PopulateFromLookup(relatedToken);

			Font = relatedToken.Font;
			FontColor = relatedToken.FontColor;
			ForceUpperCase = relatedToken.ForceUpperCase;
			UseCodes = relatedToken.UseCodes;
			Alignment = relatedToken.Alignment;
			WrappingStyle = relatedToken.WrappingStyle;
			PrintBarCode = relatedToken.PrintBarCode;
			DoNotWrapOn = relatedToken.DoNotWrapOn;
		}

		public bool PrintBold
		{
			get
			{
				return TestFlag(PRINT_BOLD);
			}

			set
			{
				SetFlag(PRINT_BOLD, value);
			}
		}

		public bool PrintUnderline
		{
			get
			{
				return TestFlag(PRINT_UNDERLINE);
			}

			set
			{
				SetFlag(PRINT_UNDERLINE, value);
			}
		}

		public string BoldOnlyIf
		{
			get
			{
				return _strings.GetString(BOLD_ONLY_IF_STRING);
			}

			set
			{
				_strings.SetString(BOLD_ONLY_IF_STRING, value);
			}
		}

		public string UnderlineOnlyIf
		{
			get
			{
				return _strings.GetString(UNDERLINE_ONLY_IF_STRING);
			}

			set
			{
				_strings.SetString(UNDERLINE_ONLY_IF_STRING, value);
			}
		}
		#endregion
		#region protected methods
		protected void CopyValues(TextToken t)
		{
			base.CopyValues(t);

			// Goes through the Font setter with the resolved font. The copy gets an explicit font
			// unless the value is the shared default and the setter's rule clears it.
			t.Font = Font; // FONT CONTROLED
			t.FontColor = FontColor;
            t.RotationAngle = RotationAngle;
            t.DoNotWrapOn = DoNotWrapOn;
		}

		#endregion
		#region Copy
		[NotNull]
		public override TokenBase Copy()
		{
			TextToken t = new TextToken();

			CopyValues(t);

			return t;
		}
		#endregion

		/// <summary>
		/// Calculates height of the text based on graphics engine.
		/// </summary>
		public float CalculateHeight()
		{
			// measure the total height of all the text.
			float height = 0;
			TokenBaseList pi = PrintHelper.GetWrapInfo(this, PrintFormat.PDF);

			// Each wrapped piece is taken as a TextToken, and an empty wrap list gives a height of
			// 0.
			foreach (TextToken t in pi)
			{
				height += t.Height;
			}

			return height;
		}
	}

}
