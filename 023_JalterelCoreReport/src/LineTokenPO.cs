/*
 * A flattened form of a LineToken in which the line colour is kept as a short index into a shared
 * colour table instead of a Color. LoadFromLineToken fills the base token data first and then the
 * line fields, and ScaleToken resizes the result.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
    public class LineTokenPO : TokenPO
    {
        private float _lineHeight;
        private short _lineColorIdx;
        private LineDirection _direction;
        private DashStyle _lineStyle;

        public LineTokenPO()
        {
        }

        public LineTokenPO(LineToken t, List<Color> colorTable, List<Font> fontTable)
        {
            LoadFromLineToken(t, colorTable, fontTable);
        }

        /// <summary>
        /// colorTable and fontTable pass through to the base loader; the line colour's index comes
        /// from GetColorIdx over colorTable.
        /// </summary>
        public void LoadFromLineToken(LineToken t, List<Color> colorTable, List<Font> fontTable)
        {
            LoadFromToken(t, colorTable, fontTable);
            _lineHeight = t.LineHeight;
            _lineColorIdx = GetColorIdx(t.LineColor, colorTable);
            _direction = t.Direction;
            _lineStyle = t.LineStyle;
        }

        public short LineColorIdx
        {
            get { return _lineColorIdx; }
            set { _lineColorIdx = value; }
        }

        public float LineHeight
        {
            get { return _lineHeight; }
            set { _lineHeight = value; }
        }

        public LineDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public DashStyle LineStyle
        {
            get { return _lineStyle; }
            set { _lineStyle = value; }
        }

        /// <summary>
        /// After the base scaling the thickness is multiplied by ratio and rounded to four places,
        /// e.g. 0.0125 at ratio 1.33 gives 0.016625, stored as 0.0166.
        /// </summary>
        public override void ScaleToken(float ratio)
        {
            base.ScaleToken(ratio);

            _lineHeight = (float)SysMath.Round(_lineHeight * ratio, 4);
        }
    }
}
