/*
 * Holds a flat copy of one token's position, size, value and border for printing, with colors
 * stored as indices into a shared color table instead of Color values. LoadFromToken fills it from
 * a Token, ScaleToken can resize it, and Copy writes its state into another existing instance. The
 * border-drawing switch is a bit in a one-byte flag field, reached through TestFlag and SetFlag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Report {
    public class TokenPO {
        public TokenPO() {
        }

        public TokenPO(Token t, List<Color> colorTable, List<Font> fontTable) {
            LoadFromToken(t, colorTable, fontTable);
            BorderRadius = t.BorderRadius;
        }

        /// <summary>
        /// Background and border colors missing from colorTable both fall back to index 0.
        /// </summary>
        public void LoadFromToken(Token t, List<Color> colorTable, List<Font> fontTable) {
            Top = t.Top;
            Left = t.Left;
            Height = t.Height;
            Width = t.Width;
            CurrentValue = t.CurrentValue;
            BorderWidth = t.BorderWidth;
            BgColorIdx = GetColorIdx(t.BackGroundColor, colorTable);
            _dashStyle = t.BorderStyle;
            BorderColorIdx = GetColorIdx(t.BorderColor, colorTable);
            DrawBorder = t.DrawBorder;
            BorderRadius = t.BorderRadius;
        }

        protected bool TestFlag(uint flag) {
            return ((_flags & flag) != 0);
        }

        /// <summary>
        /// Only the low eight bits of flag can be stored because the field is a byte; clearing ANDs
        /// with the complemented mask cast to byte, so the other bits stay set.
        /// </summary>
        protected void SetFlag(uint flag, bool state) {
            if (state) {
                _flags |= (byte)flag;
            } else {
                _flags &= (byte)~flag;
            }
        }

        /// <summary>
        /// Width, height, position and border width are multiplied by ratio and passed through
        /// SysMath.Round with 4; BorderRadius and the value are left unchanged. Example: ratio 0.5
        /// turns a Width of 200 into 100.
        /// </summary>
        public virtual void ScaleToken(float ratio) {
            _width = Convert.ToSingle(SysMath.Round(_width * ratio, 4));
            _height = Convert.ToSingle(SysMath.Round(_height * ratio, 4));
            _top = Convert.ToSingle(SysMath.Round(_top * ratio, 4));
            _left = Convert.ToSingle(SysMath.Round(_left * ratio, 4));
            _borderWidth = Convert.ToSingle(SysMath.Round(_borderWidth * ratio, 4));
        }

        public float BorderRadius { get; private set; }

        /// <summary>
        /// The bit of _flags that holds DrawBorder.
        /// </summary>
        private const uint DRAW_BORDER = 1;
        protected const int NEXT_BIT = 1;
        private float _top;
        private float _left;
        private float _height;
        private float _width;
        private byte _flags;
        private float _borderWidth;
        private string _value = "";
        private short _bgColorIdx;
        private short _borderColorIdx;
        private DashStyle _dashStyle;

        public short BgColorIdx {
            get { return _bgColorIdx; }
            set { _bgColorIdx = value; }
        }

        public string CurrentValue {
            get { return _value; }
            set { _value = value; }
        }
        public float Width {
            get { return _width; }
            set { _width = value; }
        }
        public float Height {
            get { return _height; }
            set { _height = value; }
        }
        public float Left {
            get { return _left; }
            set { _left = value; }
        }
        public float Top {
            get { return _top; }
            set { _top = value; }
        }
        public float BorderWidth {
            get { return _borderWidth; }
            set { _borderWidth = value; }
        }
        public short BorderColorIdx {
            get { return _borderColorIdx; }
            set { _borderColorIdx = value; }
        }
        public DashStyle BorderStyle {
            get { return _dashStyle; }
            set { _dashStyle = value; }
        }
        public bool DrawBorder {
            get { return TestFlag(DRAW_BORDER); }
            set { SetFlag(DRAW_BORDER, value); }
        }
        /// <summary>
        /// The lookup uses Color equality, which compares the ARGB value together with known-color
        /// and name state, so a named color and an equal ARGB color may not match. An absent color
        /// gives 0, the first entry.
        /// </summary>
        public static short GetColorIdx(Color c, List<Color> colorTable) {
            // Just find the color and return the index.
            short clrIdx = (short)colorTable.IndexOf(c);
            if (clrIdx < 0) {
                return 0;
            }
            return clrIdx;
        }

        /// <summary>
        /// Same fallback as GetColorIdx: a font not found by Font equality maps to index 0.
        /// </summary>
        public static short GetFontIdx(Font c, List<Font> fontTable) {
            // Just find the font and return the index.
            short clrIdx = (short)fontTable.IndexOf(c);
            if (clrIdx < 0) {
                return 0;
            }
            return clrIdx;
        }

        /// <summary>
        /// For some reason reference params copy throuth .net remoting,
        /// So need a copy that does not end in a new, yet copies every
        /// time, so changes are copies back.
        /// </summary>
        public void Copy(TokenPO t) {
            // t must be non-null. Only the DrawBorder bit of the flags is carried over; other bits
            // in t keep their values.
            t._top = _top;
            t._left = _left;
            t._height = _height;
            t._width = _width;
            t._value = _value;
            t._bgColorIdx = _bgColorIdx;
            t._borderWidth = _borderWidth;
            t._dashStyle = _dashStyle;
            t._borderColorIdx = _borderColorIdx;
            t.DrawBorder = DrawBorder;
            t.BorderRadius = BorderRadius;
        }
    }
}
