/*
 * Defines a watermark kind of graphic token and its print snapshot. WatermarkToken marks itself as
 * user-created with the Watermark type and carries a scale percentage, which Copy keeps along with
 * the base values. WaterMarkTokenPO loads the graphic data plus that percentage from such a token.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report {
    public class WatermarkToken : GraphicToken {
        public WatermarkToken(OrientationData orientationData) : base(orientationData) {

            UserCreated = true;
            Type = TokenType.Watermark;
        }

        /// <summary>
        /// -1 is the token's starting value; the snapshot's field starts at 0 until it is loaded.
        /// </summary>
        private int _scalePercentage = -1;

        protected void CopyValues(WatermarkToken t) {
            base.CopyValues(t);
            t._scalePercentage = _scalePercentage;
        }

        public override TokenBase Copy() {
            // The new token is built with this token's OrientationData before the values are
            // copied over.
            var t = new WatermarkToken(OrientationData);
            CopyValues(t);
            return t;
        }

        public int ScalePercentage {
            get { return _scalePercentage; }
            set { _scalePercentage = value; }
        }

        public bool YesPrint {
            get { return !DontPrint; }
        }

    }

    public class WaterMarkTokenPO : GraphicTokenPO {

        public WaterMarkTokenPO() { }

        public WaterMarkTokenPO(WatermarkToken t, List<Color> colorTable, List<Font> fontTable) {

            LoadFromWatermarkToken(t, colorTable, fontTable);
        }

        public void LoadFromWatermarkToken(WatermarkToken t, List<Color> colorTable, List<Font> fontTable) {
            base.LoadFromGraphicToken(t, colorTable, fontTable);
            _scalePercentage = t.ScalePercentage;
        }

        private int _scalePercentage;
        public int ScalePercentage {
            get { return _scalePercentage; }
            set { _scalePercentage = value; }
        }
    }
}
