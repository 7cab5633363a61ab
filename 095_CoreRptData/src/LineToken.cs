/*
 * Defines a line element for reports and its print object. LineToken holds the editable settings:
 * thickness, color, direction and a fill flag. LineTokenPO is the flattened form used for output,
 * and it stores the color as an index into a shared color table. LoadFromLineToken runs the base
 * LoadFromToken first and then copies the thickness, color index and direction. The fill flag is
 * not carried into the print object. ScaleToken resizes the print object by first scaling the base
 * values and then the line thickness.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using Core.Sys;

namespace Core.Rpt.Data
    {
    //************************************************************************
    public class LineToken: Token
        {
        //********************************************************************
        private float _lineHeight;
        /// <summary>
        /// Kept even while the direction is horizontal, so switching back to vertical restores the
        /// earlier choice.
        /// </summary>
        private LineDirection _direction;
        private bool _fillSection;
        /// <summary>
        /// Lines draw in black until a color is assigned.
        /// </summary>
        private Color _lineColor = Color.Black;

        //********************************************************************
        public LineToken()
            {
            // The constructor sets a height of 0.05 and a thickness of 0.0125, which is a quarter
            // of the height, so the thickness passes the LineHeight rule that it stay below the
            // height.
            this.Type = TokenType.Line;
            this.Height = 0.05f;
            this.Width = 5.0f;
            _lineHeight = 0.0125f;
            // A transparent background means only the stroke itself is drawn.
            base.BackGroundColor = Color.Transparent;
            base.TreatAsData = true;
            }

        //********************************************************************
        public Color LineColor
            {
            get
                {
                return _lineColor;
                }
            set
                {
                _lineColor = value;
                }
            }

        //********************************************************************
        public float LineHeight
            {
            get
                {
                return _lineHeight;
                }
            set
                {
                // Values that are not strictly below the current height are silently ignored. With
                // a height of 0.05, setting 0.02 is kept, while 0.05 or 0.06 leaves the old
                // thickness in place. A later change to the height does not recheck the thickness.
                if(value < _height)
                    _lineHeight = value;
                }
            }

        //********************************************************************
        public LineDirection Direction
            {
            get
                {
                return _direction;
                }
            set
                {
                _direction = value;
                }
            }

        //********************************************************************
        [Browsable(true)]
        public bool FillSection
            {
            get
                {
                // The flag counts only for vertical lines; a horizontal line always reports false,
                // whatever was stored.
                return _direction == LineDirection.Vertical && _fillSection;
                }
            set
                {
                _fillSection = value;
                }
            }

        //********************************************************************
        protected void CopyValues(LineToken t)
            {
            // Fills the target t from this token: the base values first, then the line fields.
            // Copy depends on this order.
            base.CopyValues(t);
            t._lineHeight = _lineHeight;
            t._direction = _direction;
            t._lineColor = _lineColor;
            t._fillSection = _fillSection;
            }

        //********************************************************************
        [NotNull]
        public override TokenBase Copy()
            {
            // The new token starts with the constructor defaults, and CopyValues then overwrites
            // every line field.
            var lt = new LineToken();
            CopyValues(lt);
            return lt;
            }

        //********************************************************************
        public void PopulateFromLookup(LineToken relatedToken)
            {
            // Works in the opposite direction to CopyValues: it pulls the related token's base
            // values and line fields into this instance.
            base.PopulateFromLookup(relatedToken);
            _lineHeight=relatedToken._lineHeight;
            _lineColor=relatedToken._lineColor;
            _direction=relatedToken._direction;
            _fillSection=relatedToken._fillSection;
            }
        }

    //************************************************************************
    public class LineTokenPO : TokenPO
        {
        //********************************************************************
        private float _lineHeight;
        /// <summary>
        /// An index into the color table passed to LoadFromLineToken; it is resolved back to a
        /// color through that same table.
        /// </summary>
        private short _lineColorIdx;
        private LineDirection _direction;

        //********************************************************************
        public LineTokenPO()
            {
            }

        //********************************************************************
        public LineTokenPO(LineToken t, System.Collections.Generic.List<Color> colorTable, System.Collections.Generic.List<Font> fontTable)
            {
            LoadFromLineToken(t, colorTable, fontTable);
            }

        //********************************************************************
        public void LoadFromLineToken(LineToken t, System.Collections.Generic.List<Color> colorTable, System.Collections.Generic.List<Font> fontTable)
            {
            // The shared token values must be loaded before the line-specific ones; GetColorIdx
            // turns the color into its table position.
            LoadFromToken(t, colorTable, fontTable);
            _lineHeight = t.LineHeight;
            _lineColorIdx = GetColorIdx(t.LineColor, colorTable);
            _direction = t.Direction;
            }

        //********************************************************************
        public short LineColorIdx
            {
            get
                {
                return _lineColorIdx;
                }
            set
                {
                _lineColorIdx = value;
                }
            }

        //********************************************************************
        public float LineHeight
            {
            get
                {
                return _lineHeight;
                }
            set
                {
                _lineHeight = value;
                }
            }

        //********************************************************************
        public LineDirection Direction
            {
            get
                {
                return _direction;
                }
            set
                {
                _direction = value;
                }
            }

        //********************************************************************
        public override void ScaleToken(float ratio)
            {
            base.ScaleToken(ratio);
            // After the base scaling, the thickness is multiplied by the ratio and rounded to four
            // decimal places. For example, 0.0125 with a ratio of 2 gives 0.025.
            _lineHeight = Convert.ToSingle(SysMath.Round(_lineHeight * ratio, 4));
            }
        }
    }
