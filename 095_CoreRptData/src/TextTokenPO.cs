/*
 * Builds the print object for text fields. The font and font color are stored as indexes into the
 * shared tables. The formatted and barcode options are single bits in the base flag word, while
 * alignment and wrapping each use a pair of bits holding a value from 0 to 3. LoadFromTextToken
 * fills an object from an editor token, and Copy writes one print object's values into another.
 */
using System.Collections.Generic;
using System.Drawing;
using Core.Sys;

namespace Core.Rpt.Data
    {
    //************************************************************************
    public class TextTokenPO : TokenPO
        {
        //********************************************************************
        const uint FORMATTED = 0X00000002;
        /// <summary>
        /// Within each pair, the "1" bit holds the high bit and the "2" bit holds the low bit of
        /// the packed value.
        /// </summary>
        const uint WRAP_STYLE1 = 0X00000004;
        const uint WRAP_STYLE2 = 0X00000008;
        const uint TEXT_ALIGN1 = 0X00000010;
        const uint TEXT_ALIGN2 = 0X00000020;
        const uint PRINT_BARCODE = 0X00000040;
        //********************************************************************
        private short _fontColorIdx;
        private short _fontIdx;
        //********************************************************************
        public TextTokenPO()
            {
            }

        //********************************************************************
        public TextTokenPO(TextToken t, List<Color> colorTable, List<Font> fontTable)
            {
            LoadFromTextToken(t, colorTable, fontTable);
            }

        //********************************************************************
        public void LoadFromTextToken(TextToken t, List<Color> colorTable, List<Font> fontTable)
            {
            LoadFromToken(t, colorTable, fontTable);
            // Indexes are looked up in the tables passed in, so the same tables must be used later
            // to resolve them.
            _fontColorIdx = TokenPO.GetColorIdx(t.FontColor, colorTable);
            _fontIdx = TokenPO.GetFontIdx(t.Font, fontTable);
            WrappingStyle = t.WrappingStyle;
            Alignment = t.Alignment;
            // The Formatted bit takes the token's UseCodes value.
            Formatted = t.UseCodes;
            PrintBarcode = t.PrintBarCode;
            RotationAngle = t.RotationAngle;
            }

        //********************************************************************
        public bool Formatted
            {
            get
                {
                return TestFlag(FORMATTED);
                }
            set
                {
                SetFlag(FORMATTED, value);
                }
            }

        //********************************************************************
        public bool PrintBarcode
            {
            get
                {
                return (TestFlag(TextTokenPO.PRINT_BARCODE) == true);
                }
            set
                {
                this.SetFlag(TextTokenPO.PRINT_BARCODE, value);
                }
            }

        //********************************************************************
        public TextAlign Alignment
            {
            get
                {
                // Decodes the pair with TEXT_ALIGN1 worth 2 and TEXT_ALIGN2 worth 1, so both set
                // gives 3 and only TEXT_ALIGN2 set gives 1.
                int retVal = (TestFlag(TEXT_ALIGN1) ? 2 : 0) + (TestFlag(TEXT_ALIGN2) ? 1 : 0);
                return (TextAlign)retVal;
                }
            set
                {
                int val = (int)value;
                // Encodes the value: val / 2 > 0 sets the high bit and val % 2 sets the low bit,
                // so 2 becomes high on and low off. Values above 3 do not round-trip; 5 is read
                // back as 3.
                SetFlag(TEXT_ALIGN1, val / 2 > 0);
                SetFlag(TEXT_ALIGN2,val%2 > 0);
                }
            }
        /// <summary>
        /// Kept as a separate value rather than in the flag word.
        /// </summary>
        public int RotationAngle { get; set; }
        #region WrappingStyle
        public WrapStyle WrappingStyle
            {
            get
                {
                int retVal = (TestFlag(WRAP_STYLE1) ? 2 : 0)+ (TestFlag(WRAP_STYLE2) ? 1 : 0);
                return (WrapStyle)retVal;
                }
            set
                {
                int val = (int)value;
                // Uses the same two-bit packing as Alignment, so only wrap values from 0 to 3 read
                // back unchanged.
                SetFlag(WRAP_STYLE1, val / 2 > 0);
                SetFlag(WRAP_STYLE2,val%2 > 0);
                }
            }
        #endregion

        //********************************************************************
        public short FontIdx
            {
            get
                {
                return _fontIdx;
                }
            set
                {
                _fontIdx = value;
                }
            }

        //********************************************************************
        public short FontColorIdx
            {
            get
                {
                return _fontColorIdx;
                }
            set
                {
                _fontColorIdx = value;
                }
            }

        //********************************************************************
        public void Copy(TextTokenPO t)
            {
            // Writes into the target t, base values first. The flag-based properties go through
            // the setters, so their bits are rebuilt in t's own flag word.
            base.Copy(t);
            t._fontColorIdx = this._fontColorIdx;
            t._fontIdx = this._fontIdx;
            t.WrappingStyle = this.WrappingStyle;
            t.Alignment = this.Alignment;
            t.Formatted = this.Formatted;
            t.PrintBarcode = this.PrintBarcode;
            t.RotationAngle = this.RotationAngle;
            }
        }
    }
