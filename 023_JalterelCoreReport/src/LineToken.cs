/*
 * A line drawn on a report, with its own thickness, colour, direction and dash style on top of the
 * base token's size and position. The constructor gives a 5.0 by 0.05 token with a 0.0125
 * thickness and a transparent background, and Copy and PopulateFromLookup move the line settings
 * field by field.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
    public class LineToken : Token
    {
        public const float DEFAULT_LINE_THICKNESS = 0.0125f;
        private float _lineHeight;
        private Color _lineColor = Color.Black;
        private LineDirection _direction;
        private bool _fillSection;

        public LineToken(OrientationData orientationData)
            : base(orientationData)
        {
            Type = TokenType.Line;
            Height = 0.05f;
            Width = 5.0f;
            _lineHeight = DEFAULT_LINE_THICKNESS;
            BackGroundColor = Color.Transparent;
            TreatAsData = true;
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        /// <summary>
        /// Values not smaller than the token's current height are ignored: with the default height
        /// 0.05, setting 0.03 is kept but setting 0.1 leaves the thickness at 0.0125.
        /// </summary>
        public float LineHeight
        {
            get { return _lineHeight; }
            set { if (value < _height) _lineHeight = value; }
        }

        public LineDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public DashStyle LineStyle { get; set; }

        /// <summary>
        /// Reads true only for horizontal lines; the stored choice survives a direction change and
        /// applies again once the line is horizontal.
        /// </summary>
        [Browsable(true)]
        public bool FillSection
        {
            get { return _direction == LineDirection.Horizontal && _fillSection; }
            set { _fillSection = value; }
        }

        /// <summary>
        /// Copies the backing fields directly, so the thickness skips the height check in
        /// LineHeight.
        /// </summary>
        protected void CopyValues(LineToken t)
        {
            base.CopyValues(t);
            t._lineHeight = _lineHeight;
            t._direction = _direction;
            t._lineColor = _lineColor;
            t._fillSection = _fillSection;
            t.LineStyle = LineStyle;
        }

        public override TokenBase Copy()
        {
            LineToken tmp = new LineToken(OrientationData);
            CopyValues(tmp);
            return tmp;
        }

        public void PopulateFromLookup(LineToken relatedToken)
        {
            base.PopulateFromLookup(relatedToken);
            _lineHeight = relatedToken._lineHeight;
            _lineColor = relatedToken._lineColor;
            _direction = relatedToken._direction;
            _fillSection = relatedToken._fillSection;
            LineStyle = relatedToken.LineStyle;
        }
    }
}
