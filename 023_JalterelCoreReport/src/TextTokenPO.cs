/*
 * Holds a TextToken's print settings in compact form as flag bits plus Int16 indexes into
 * caller-supplied color and font tables. LoadFromTextToken runs LoadFromToken with the same tables
 * first, then maps each TextToken property to its counterpart, with UseCodes becoming Formatted.
 * Copy transfers every one of these values to another instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Jalterel.Core.Project.Report;


namespace Jalterel.Core.Report
{
	public class TextTokenPO : TokenPO
	{
		/// <summary>
		/// These bit positions differ from TextToken's, so values are moved property by property
		/// rather than as a raw flag word.
		/// </summary>
		const uint FORMATTED	= 0x00000002;

		private Int16 _fontColorIdx;
		private Int16 _fontIdx;

		const uint WRAP_STYLE1 = 0x00000004;
		const uint WRAP_STYLE2 = 0x00000008;

		const uint TEXT_ALIGN1 = 0x00000010;
		const uint TEXT_ALIGN2 = 0x00000020;

		const uint PRINT_BARCODE = 0x00000040;

		public TextTokenPO()
		{
		}

		public TextTokenPO(TextToken t, List<Color> colorTable, List<Font> fontTable)
		{
			this.LoadFromTextToken(t, colorTable, fontTable);
		}

		public void LoadFromTextToken(TextToken t, List<Color> colorTable, List<Font> fontTable)
		{
			this.LoadFromToken(t, colorTable, fontTable);

			this._fontColorIdx = GetColorIdx(t.FontColor, colorTable);
			// The index is taken for the resolved font, which may be inherited, and HasFont
			// records whether the token set that font itself.
			this._fontIdx = GetFontIdx(t.Font, fontTable);
			this.HasFont = t.HasFont;
			this.WrappingStyle = t.WrappingStyle;
			this.Alignment = t.Alignment;
			this.Formatted	 = t.UseCodes;
			this.PrintBarcode = t.PrintBarCode;
			this.RotationAngle = t.RotationAngle;
		}

		/// <summary>
		/// Token Formatted
		/// </summary>
		public bool Formatted
		{
			get
			{ return this.TestFlag(FORMATTED); }
			set
			{ this.SetFlag(FORMATTED, value); }		
		}

		/// <summary>
		/// Token PrintBarcode
		/// </summary>
		public bool PrintBarcode
		{
			get
			{ return this.TestFlag(PRINT_BARCODE); }
			set
			{ this.SetFlag(PRINT_BARCODE, value); }		
		}

		public TextAlign Alignment
		{
			get
			{
				// This uses the same two-bit encoding as TextToken: TEXT_ALIGN1 is bit 1 of the
				// value and TEXT_ALIGN2 is bit 0.
				return (TextAlign)(((this.TestFlag(TEXT_ALIGN1) ? 1 : 0) << 1) + (this.TestFlag(TEXT_ALIGN2) ? TextAlign.Right : 0));
			}
			set
			{
				int v = (int)value;
				this.SetFlag(TEXT_ALIGN1, (v >> 1) > 0);
				this.SetFlag(TEXT_ALIGN2, (v & 1) > 0);
			}
		}

		public int RotationAngle {get;set;}

		public WrapStyle WrappingStyle
		{
			get
			{
				return (WrapStyle)(((this.TestFlag(WRAP_STYLE1) ? 1 : 0) << 1) + (this.TestFlag(WRAP_STYLE2) ? WrapStyle.Chop : 0));
			}
			set
			{
				int v = (int)value;
				this.SetFlag(WRAP_STYLE1, (v >> 1) > 0);
				this.SetFlag(WRAP_STYLE2, (v & 1) > 0);
			}
		}

		public Int16 FontIdx
		{
			get
			{
				return this._fontIdx;
			}
			set
			{
				this._fontIdx = value;
			}
		}

		public bool HasFont
		{
			// Only this class can set it, through LoadFromTextToken or Copy.
			get; private set;
		}

		public Int16 FontColorIdx
		{
			get
			{
				return _fontColorIdx;
			}
			set
			{
				this._fontColorIdx = value;
			}
		}

		public void Copy(TextTokenPO t)
		{
			base.Copy(t);

			// Private fields and HasFont's private setter are reachable here because t is the same
			// class.
			t._fontColorIdx = this._fontColorIdx;
			t._fontIdx = this._fontIdx;
			t.WrappingStyle = this.WrappingStyle;
			t.Alignment = this.Alignment;
			t.Formatted = this.Formatted;
			t.PrintBarcode = this.PrintBarcode;
			t.RotationAngle = this.RotationAngle;
			t.HasFont = this.HasFont;
		}
	}
}
