/*
 * Draws a horizontal bar chart with GDI+: bar names on the left, hatched bars, optional currency
 * totals at each bar's end, and a numeric scale with tick labels underneath. The constructor
 * stores parallel name and total arrays, SetBar edits single entries, and the properties adjust
 * spacing and colours before drawing. GetImage creates a white bitmap and hands its Graphics to
 * DrawBarGraph. DrawBarGraph measures text to work out the layout, picks a rounded scale maximum
 * with GetUpperRange, draws each bar through DrawBar, and then draws the axis through DrawScale
 * and DrawTick. Layout is recomputed from the current state on every draw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ixrerio.Rpt.ProjAB {
    public class HorizBarGraph {
        /// <summary>
        /// These defaults are copied into the instance fields by the constructor and can be changed
        /// afterwards through the properties.
        /// </summary>
        public const int DEFAULT_SPACE_BETWEEN_BARS = 15;
        public const int DEFAULT_EDGE_SPACE = 3;
        public const int DEFAULT_SCALE_LINE_HEIGHT = 5;
        public const int DEFAULT_MIN_TICK_SPACING = 75;
        public const HatchStyle DEFAULT_HATCH_STYLE = HatchStyle.ForwardDiagonal;

        private int _barCount;
        private string[] _barNames;
        /// <summary>
        /// Indexed in parallel with _barNames; drawing reads only the first _barCount entries.
        /// </summary>
        public double[] _barTotals;

        public int _spaceBetweenBars;
        public int _edgeSpace;
        public int _scaleLineHeight;
        public int _minTickSpacing;
        public HatchStyle _hatchStyle;
        public Color _hatchColor;


        public HorizBarGraph(int barCount, string [] barNames, double [] barTotals) {
            this._barCount = barCount;

            // A null or short array is replaced by a new array of barCount entries, with missing
            // names left null. A long enough array is kept rather than copied, so SetBar and the
            // caller then change the same array.
            if ((barNames == null) || (barNames.Length < barCount)) {
                this._barNames = new string [barCount];
                for (int i = 0; i < (barNames == null ? 0 : barNames.Length); i++) {
                    _barNames[i] = barNames[i];
                }
            }
            else {
                _barNames = barNames;
            }

            // The same rule as for names applies, with missing totals left at 0.
            if ((barTotals == null) || (barTotals.Length < barCount)) {
                _barTotals = new double[barCount];
                for (int i = 0; i < (barTotals == null ? 0 : barTotals.Length); i++) {
                    _barTotals[i] = barTotals[i];
                }
            }
            else {
                _barTotals = barTotals;
            }

            _spaceBetweenBars = DEFAULT_SPACE_BETWEEN_BARS;
            _edgeSpace = DEFAULT_EDGE_SPACE;
            _scaleLineHeight = DEFAULT_SCALE_LINE_HEIGHT;
            _minTickSpacing = DEFAULT_MIN_TICK_SPACING;
            _hatchStyle = DEFAULT_HATCH_STYLE;
            _hatchColor = Color.LightGreen;
        }

        public int SpaceBetweenBars {
            get { 
                return _spaceBetweenBars; 
            }
            set { 
                _spaceBetweenBars = value; 
            }
        }

        public int EdgeSpace {
            get { 
                return _edgeSpace; 
            }
            set { 
                _edgeSpace = value; 
            }
        }

        public int ScaleLineHeight {
            get { 
                return _scaleLineHeight; 
            }
            set { 
                _scaleLineHeight = value; 
            }
        }

        public int MinTickSpacing {
            get { 
                return _minTickSpacing; 
            }
            set { 
                _minTickSpacing = value; 
            }
        }

        public Color HatchColor {
            get { 
                return _hatchColor; 
            }
            set { 
                _hatchColor = value; 
            }
        }

        public HatchStyle HatchStyle;

        public void SetBar(int index, string barName, double barTotal) {
            // An index outside 0.._barCount-1 is ignored without any error.
            if ((index >= 0) && (index < _barCount)) {
                _barNames[index] = barName;
                _barTotals[index] = barTotal;
            }
        }

        public Bitmap GetImage(Font font, int width, int height, bool showTotals) {
            Bitmap image;

            image = new Bitmap(width, height);
            Graphics graphics = Graphics.FromImage(image);

            // The bitmap is painted white first because each bar's hatch has a transparent
            // background.
            using (SolidBrush BkColorErase = new SolidBrush(Color.White)) {
                graphics.FillRectangle(BkColorErase, 0, 0, image.Width, image.Height);
            }

            DrawBarGraph(graphics, font, width, height, showTotals);
            return image;
        }

        public void DrawBarGraph(Graphics graphics, Font font, int width, int height, bool showTotals) {
            // get max height
            SizeF size = graphics.MeasureString("Test String", font);
            // One text line's height plus a pixel gives the height of the label row under the
            // scale.
            int maxHeight = (int) size.Height;
            maxHeight++;

            int boundsHeight = EdgeSpace + (_barCount * SpaceBetweenBars) + ScaleLineHeight + maxHeight + EdgeSpace;
            // The space left after margins, gaps, the scale line and the label row is shared
            // equally among the bars; with no bars it is 0.
            int singleBarHeight = (_barCount > 0) ? (height - boundsHeight) / _barCount : 0;

            int maxNameWidth = GetMaxNameWidth(graphics, font);
            // Names are drawn right-aligned just left of this x, so the bars start after the
            // widest name plus EdgeSpace.
            int barStart = maxNameWidth + EdgeSpace;
            double maxTotal = GetMaxTotal();

            string maxTotalStr = String.Format("{0:C}", maxTotal);
            int upperRange = GetUpperRange(maxTotal);

            size = graphics.MeasureString(upperRange.ToString(), font);
            int maxWidth = (int) size.Width;
            maxWidth++;

            int barStop = barStart + EdgeSpace;
            // Gives pixels per unit so that upperRange ends half a scale label's width before the
            // right edge, which leaves room for the end label to be centred there.
            float scale = (float)(width - (barStop + (maxWidth/2))) / (float)(upperRange);

            int totalWidth   = (int)graphics.MeasureString(maxTotalStr, font).Width;
            totalWidth++;
            int maxBarWidth = (int)(scale * maxTotal);

            // The longest bar also needs room for its currency total on the right. If that does
            // not fit, the scale is shrunk so the bar, its label and EdgeSpace just fit. This
            // check is made even when showTotals is false.
            if (barStart + maxBarWidth + totalWidth > width) {
                maxBarWidth = width - (barStart + totalWidth + EdgeSpace);
                scale = (float) (maxBarWidth / maxTotal);
            }

            // draw in bars
            int curY = EdgeSpace;
            for (int i = 0; i < _barCount; i++) {
                double curTotal = _barTotals[i];
                int curBarWidth = (int)(scale * curTotal);

                // Any positive total gets at least 2 pixels so that it stays visible next to much
                // larger totals.
                if ((curBarWidth < 2) && (curTotal > 0)) {
                    curBarWidth = 2;
                }

                DrawBar(graphics, font, _hatchStyle, _hatchColor, barStart, curY, curBarWidth, singleBarHeight, _barNames[i], String.Format("{0:C}", curTotal), showTotals);
                // After the loop, curY sits one gap below the last bar, and the scale line is
                // drawn there.
                curY += singleBarHeight + SpaceBetweenBars;
            }

            // draw in scale
            DrawScale(graphics, font, upperRange, ScaleLineHeight, MinTickSpacing, barStart, curY, (int) (scale * upperRange), showTotals);
        }

        /// <summary>
        /// Returns the widest non-null name in pixels, or 0 when no names are set.
        /// </summary>
        private int GetMaxNameWidth(Graphics graphics, Font font) {
            int maxWidth = 0;

            for (int i = 0; i < _barCount; i++) {
                string name = _barNames[i];
                if (name != null) {
                    int width = (int) graphics.MeasureString(name, font).Width;
                    if (width > maxWidth) {
                        maxWidth = width;
                    }
                }
            }

            return maxWidth;
        }

        private double GetMaxTotal() {
            // Starting at 0 means negative totals never raise the maximum.
            double maxTotal = 0;

            for (int i = 0; i < _barCount; i++) {
                double total = _barTotals[i];
                if (total > maxTotal) {
                    maxTotal = total;
                }
            }

            return maxTotal;
        }

        private static void DrawBar(Graphics graphics, Font font, HatchStyle hatchStyle, Color hatchColor, int x, int y, int barWidth, int barHeight, string barName, string barTotal, bool showTotals) {
            int nameWidth = (int) graphics.MeasureString(barName, font).Width;
            nameWidth++;

            // The name ends one pixel left of x, at the same top as the bar.
            graphics.DrawString(barName, font, Brushes.Black, x - nameWidth, y);

            using (HatchBrush fillBrush = new HatchBrush(hatchStyle, hatchColor, Color.Transparent)) {
                graphics.FillRectangle(fillBrush, x, y, barWidth, barHeight);
                graphics.DrawRectangle(Pens.Black, x, y, barWidth, barHeight);
            }

            if (showTotals) {
                // The total is drawn starting at the bar's right end, aligned with its top.
                graphics.DrawString(barTotal, font, Brushes.Black, barWidth + x, y);
            }
        }

        /// <summary>
        /// Here width is the pixel length that represents maxRange, starting at x.
        /// </summary>
        private static void DrawScale(Graphics graphics, Font font, int maxRange, int scaleLineHeight, int minTickSpacing, int x, int y, int width, bool showTotals) {
            // Labels have no decimals when the range is above 100 and two decimals otherwise.
            string formatStr = ( maxRange > 100 ) ? "N0" : "N2";

            graphics.DrawLine(Pens.Black, x, y, x + width, y);

            DrawTick(graphics, font, "0", x, y, scaleLineHeight, showTotals);
            string strNum = maxRange.ToString(formatStr);
            // The end label's half width is used when spacing the ticks in between.
            int lastLabelWidth = DrawTick(graphics, font, strNum, x + width, y, scaleLineHeight, showTotals);

            // totalTicks counts intervals, not tick marks. For example, width 400, spacing 75 and
            // half label 12 give 400 / 87 = 4, so ticks go at a quarter, half and three quarters.
            int totalTicks = width / (minTickSpacing + lastLabelWidth);
            if (totalTicks > 1) {
                // Two and four intervals are kept as they are. Three becomes 2, five to ten become
                // 4, and above ten the count is rounded down to a multiple of ten. With 0 or 1
                // only the 0 and end ticks are drawn.
                if (totalTicks == 3) {
                    totalTicks = 2;
                }
                else {
                    if (totalTicks > 10) {
                        totalTicks -= totalTicks % 10;
                    }
                    else {
                        if (totalTicks > 4) { 
                            totalTicks = 4;
                        }
                    }
                }

                double delta = (double) maxRange / (double) totalTicks;
                for (int i = 1; i < totalTicks; i++) {
                    double curTotal = delta * i;
                    strNum = curTotal.ToString(formatStr);
                    // Each tick's position is proportional to its value, which works out to width
                    // * i / totalTicks.
                    DrawTick(graphics, font, strNum, x + (int) ((double) width * (curTotal / (double) maxRange)), y, scaleLineHeight, showTotals);
                }
            }
        }

        /// <summary>
        /// Draws a tick line down from the axis with its label centred below it, and returns about
        /// half the label's width.
        /// </summary>
        private static int DrawTick(Graphics graphics, Font font, string text, int x, int y, int height, bool showTotals) {
            graphics.DrawLine(Pens.Black, x, y, x, y + height);
            float fWidth = graphics.MeasureString(text, font).Width;
            int halfWidth = ((int)fWidth) / 2;
            halfWidth--;

            if (showTotals)
                graphics.DrawString(text, font, Brushes.Black, x - halfWidth, y + height);

            // The half width is returned even when the label is hidden, so tick spacing does not
            // depend on showTotals.
            return halfWidth;
        }

        /// <summary>
        /// Rounds a total up to a scale maximum based on its leading digit, stepping by half that
        /// digit's place value.
        /// </summary>
        public static int GetUpperRange(double total) {
            int power10 = -1;
            double curTotal;

            // The loop divides by powers of ten until the value is below 10. For 3700 it stops at
            // power10 3 with 3.7; values below 10 stop at 0.
            do {
                power10++;
                curTotal = total * Math.Pow(10, 0 - power10);
            } while (curTotal >= 10);

            int firstDigit = (int) Math.Floor(curTotal);
            int upper = (firstDigit + 1) * (int)Math.Pow(10, power10);
            int lower;
            if (power10 > 0)
                lower = firstDigit * (int)Math.Pow(10, power10);
            else 
                lower = 0;

            // When the total lies in the lower half of its leading-digit step, upper drops by half
            // a step. For 3700, upper is 4000 and diffMax 700 is not below 500, so 4000 is kept;
            // 3200 gives 3500. Below 10, lower is 0, so 7 gives upper 8 and constraint 8, and 7 <
            // 4 fails, leaving 8.
            int constraint = upper - lower;
            int diffMax = (int) (total - lower);
            if (diffMax < (constraint / 2)) {
                upper -= (constraint / 2);
            }

            return upper;
        }
    }
}
