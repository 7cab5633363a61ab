using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Report.Imaging
{
    /// <summary>
    /// Represent a horizontal bar graph.
    /// </summary>
    public class HorizBarGraph : IBarGraph
    {
        /// <summary>
        /// Default height of the Graph font.
        /// </summary>
        private const float GRAPH_FONT_HEIGHT = 9.75F;

        /// <summary>
        /// Default bottom border margin for the Graph.
        /// </summary>
        private const int GRAPH_BORDER_OFFSET = 15;

        /// <summary>
        /// Times New Roman (Serif) font name.
        /// </summary>
        private const String TIMES_NEW_ROMAN = "Times New Roman";

        /// <summary>
        /// GRAPH font name.
        /// </summary>
        private const String GRAPH_FONT_NAME = TIMES_NEW_ROMAN;

        /// <summary>
        /// Default Space between each Bar.
        /// </summary>
        public const int DEFAULT_SPACE_BETWEEN_BARS = GRAPH_BORDER_OFFSET;

        /// <summary>
        /// Default Space between the edges of the bar graph image and the graph's information.
        /// </summary>
        public const int DEFAULT_EDGE_SPACE = 3;

        /// <summary>
        /// Default height of the scale line for the bottom of the graph.
        /// </summary>
        public const int DEFAULT_SCALE_LINE_HEIGHT = 5;

        /// <summary>
        /// Default minimum spacing between the tick lines on the bottom scale line.
        /// </summary>
        public const int DEFAULT_MIN_TICK_SPACING = 75;

        /// <summary>
        /// Default hatch style to use for the bars.
        /// </summary>
        public const HatchStyle DEFAULT_HATCH_STYLE = HatchStyle.ForwardDiagonal;

        /// <summary>
        /// Initializes a new instance of the <see cref="HorizBarGraph"/> class.
        /// </summary>
        /// <param name="barCount">Count of n bars.</param>
        /// <param name="barNames">The array of n bar names.</param>
        /// <param name="barTotals">The array of n bar dollar totals.</param>
        public HorizBarGraph(int barCount, String[] barNames, double[] barTotals)
        {
            // Extra entries beyond barCount in either array are ignored.
            _barCount = barCount;
            // A short or null array is copied into a new array of length barCount. Missing names
            // stay null and missing totals stay 0.
            if (barNames == null || barNames.Length < barCount)
            {
                _barNames = new String[_barCount];
                for (int stop = (barNames == null ? 0 : barNames.Length), idx = 0; idx < stop; ++idx)
                    _barNames[idx] = barNames[idx];
            }
            else
                _barNames = barNames;

            if (barTotals == null || barTotals.Length < barCount)
            {
                _barTotals = new double[_barCount];
                for (int stop = (barTotals == null ? 0 : barTotals.Length), idx = 0; idx < stop; ++idx)
                    _barTotals[idx] = barTotals[idx];
            }
            else
                _barTotals = barTotals;

            _spaceBetweenBars = DEFAULT_SPACE_BETWEEN_BARS;
            _edgeSpace = DEFAULT_EDGE_SPACE;
            _scaleLineHeight = DEFAULT_SCALE_LINE_HEIGHT;
            _minTickSpacing = DEFAULT_MIN_TICK_SPACING;
            _hatchStyle = DEFAULT_HATCH_STYLE;
            _hatchColor = Color.LightGreen;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the Space between each bar.
        /// </summary>
        /// <value>The vertical space between the bars.</value>
        public int SpaceBetweenBars
        {
            get { return _spaceBetweenBars; }
            set { _spaceBetweenBars = value; }
        }

        /// <summary>
        /// Gets or sets the Space between the edges of the bar graph image and the graph's information.
        /// </summary>
        /// <value>The edge space.</value>
        public int EdgeSpace
        {
            get { return _edgeSpace; }
            set { _edgeSpace = value; }
        }

        /// <summary>
        /// Gets or sets the Height of the scale line for the graph.
        /// </summary>
        /// <value>The height of the scale line.</value>
        public int ScaleLineHeight
        {
            get { return _scaleLineHeight; }
            set { _scaleLineHeight = value; }
        }

        /// <summary>
        /// Gets or sets the Minimum spacing between the tick lines on the scale line.
        /// </summary>
        /// <value>The minimum tick spacing.</value>
        public int MinTickSpacing
        {
            get { return _minTickSpacing; }
            set { _minTickSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the Color of the hatch.
        /// </summary>
		/// <value>The color of the hatch.</value>
        public Color HatchColor
        {
            get { return _hatchColor; }
            set { _hatchColor = value; }
        }

        #endregion Properties

        /// <summary>
        /// Sets the values for bar "index".
        /// </summary>
        /// <param name="index">Index of the bar.</param>
        /// <param name="barName">Name of the bar.</param>
        /// <param name="barTotal">The bar dollar total.</param>
        public void SetBar(int index, String barName, double barTotal)
        {
            // An index outside 0 to barCount minus 1 is ignored silently.
            if (index >= 0 && index < _barCount)
            {
                _barNames[index] = barName;
                _barTotals[index] = barTotal;
            }
        }

        /// <summary>
        /// Gets the Image Stream of the graph.
        /// </summary>
        /// <param name="width">Width of the Graph.</param>
        /// <param name="height">Height of the Graph.</param>
        /// <param name="showTotals">Indicator whether or not the totals should be displayed.</param>
        /// <returns>The Image stream.</returns>
        public MemoryStream GetImage(int width, int height, bool showTotals)
        {
            // The stream is returned without being rewound, so its position is at the end of the
            // PNG data.
            MemoryStream imageStream = new MemoryStream();
            using (Bitmap bm = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bm))
                {
                    // A new Bitmap is transparent, so it is filled with white before drawing.
                    using (SolidBrush bg = new SolidBrush(Color.White))
                        graphics.FillRectangle(bg, 0, 0, bm.Width, bm.Height);
                    DrawBarGraph(graphics, _graphFont, width, height, showTotals);
                }
                bm.Save(imageStream, ImageFormat.Png);
            }

            return imageStream;
        }

        /// <summary>
        /// Draws the bar graph.
        /// </summary>
        /// <param name="graphics">System.Drawing.Graphics object.</param>
        /// <param name="font">The font to use.</param>
        /// <param name="width">Width of the graph.</param>
        /// <param name="height">Height of the graph.</param>
        /// <param name="showTotals">Indicator whether or not the totals should be displayed.</param>
        public void DrawBarGraph(Graphics graphics, System.Drawing.Font font,
            int width, int height, bool showTotals)
        {
            // Determine the spacing we need
            Size size = graphics.MeasureString("Test String", font).ToSize();
            int stringHeight = size.Height;
            stringHeight++;
            // This is the vertical space not used by bars: edges, gaps, scale line and label. For
            // example, with the defaults, 4 bars and a text height of 15: 3 + 60 + 5 + 16 + 3 =
            // 87.
            int scaleHeight = EdgeSpace + (_barCount * SpaceBetweenBars) + ScaleLineHeight + stringHeight + EdgeSpace;
            
            // Determine the height of an bar.
            int individualBarHeight = (_barCount > 0) ? (height - scaleHeight) / _barCount : 0;

            // Determine the starting point
            int maxNameWidth = GetMaxNameWidth(graphics, font) + EdgeSpace;

            // Determine the total available width
            double maxAmount = GetMaxTotal();
            string amountString = String.Format("{0:C}", maxAmount);
            int upperRange = GetUpperRange(maxAmount);
            int upperRangeWidth = graphics.MeasureString(upperRange.ToString(), font).ToSize().Width;
            upperRangeWidth++;
            int extraSpaceNeeded = maxNameWidth + EdgeSpace;
            // Let's try to give ourselves a extra space for the text at the ends of the lines
            float TxToPxRatio = (float)(width - (extraSpaceNeeded + upperRangeWidth / 2)) / (float)upperRange;
            size = graphics.MeasureString(amountString, font).ToSize();
            int testStrW = size.Width;
            testStrW++;
            int maxWidth = (int)(TxToPxRatio * maxAmount);
            // If the longest bar plus its total text would pass the right edge, the ratio is
            // recomputed from the width that is left.
            if (maxNameWidth + maxWidth + testStrW > width)
            {
                maxWidth = width - (maxNameWidth + testStrW + EdgeSpace);
                TxToPxRatio = (float)(maxWidth / maxAmount);
            }

            int y = EdgeSpace;

            for (int i = 0; i < _barCount; ++i)
            {
                double total = _barTotals[i];
                int widthScale = (int)(TxToPxRatio * total);
                // Small positive totals get at least 2 pixels so they stay visible. Zero and
                // negative totals keep their computed width.
                if (widthScale < 2 && total > 0)
                    widthScale = 2;

                DrawBar(graphics, font, _hatchStyle, _hatchColor,
                    maxNameWidth, y, widthScale, individualBarHeight,
                    _barNames[i], String.Format("{0:C}", total), showTotals);

                // Adjust the y height for the next bar
                y += individualBarHeight + SpaceBetweenBars;
            }

            // The scale is drawn below the last bar, using the same ratio so that ticks line up
            // with the bars.
            DrawScale(graphics, font, upperRange, ScaleLineHeight, MinTickSpacing,
                maxNameWidth, y, (int)(TxToPxRatio * upperRange), showTotals);
        }

        #region Private

        /// <summary>
        /// Gets the max width of the bars.
        /// </summary>
        /// <param name="graphics">System.Drawing.Graphics object.</param>
        /// <param name="font">The font to use.</param>
        /// <returns>The maximum width of the bar names in pixels.</returns>
        private int GetMaxNameWidth(Graphics graphics, System.Drawing.Font font)
        {
            int maxWidth = 0;
            for (int i = 0; i < _barCount; ++i)
            {
                string barName = _barNames[i];
                if (barName != null)
                {
                    Size size = graphics.MeasureString(barName, font).ToSize();
                    int width = size.Width;
                    if (width > maxWidth)
                        maxWidth = width;
                }
            }

            return maxWidth;
        }

        /// <summary>
        /// Gets the maximum bar total.
        /// </summary>
        /// <returns>The maximum total for all the bars.</returns>
        private double GetMaxTotal()
        {
            // Starts at 0, so all-negative or all-zero totals give a maximum of 0.
            double maxTotal = 0D;
            for (int i = 0; i < _barCount; ++i)
            {
                double total = _barTotals[i];
                if (total > maxTotal)
                    maxTotal = total;
            }

            return maxTotal;
        }

        /// <summary>
        /// Draws a bar.
        /// </summary>
        /// <param name="graphics">System.Drawing.Graphics object.</param>
        /// <param name="font">The font to use.</param>
        /// <param name="hatchStyle">Hatch style.</param>
        /// <param name="hatchColor">Color of the hatch.</param>
        /// <param name="x">X location of the bar.</param>
        /// <param name="y">Y location of the bar.</param>
        /// <param name="barWidth">Width of the bar in pixels.</param>
        /// <param name="barHeight">Height of the bar in pixels.</param>
        /// <param name="barName">Name of the bar</param>
        /// <param name="barTotal">Dollar amount of the bar</param>
        /// <param name="showTotals">Indicator whether or not the total should be displayed.</param>
        private static void DrawBar(Graphics graphics, System.Drawing.Font font,
            HatchStyle hatchStyle, Color hatchColor, int x, int y, int barWidth, int barHeight,
            string barName, string barTotal, bool showTotals)
        {
            // Draw the bar name
            Size size = graphics.MeasureString(barName, font).ToSize();
            int textWidth = size.Width;
            textWidth++;
            // The name is right-aligned to end 1 pixel left of the bar's start at x.
            graphics.DrawString(barName, font, Brushes.Black, x - textWidth, y);

            // Draw the bar.
            using (HatchBrush brush = new HatchBrush(hatchStyle, hatchColor, Color.Transparent))
            {
                graphics.FillRectangle(
                    brush,
                    x, y, barWidth, barHeight);
                graphics.DrawRectangle(
                    Pens.Black,
                    x, y, barWidth, barHeight);
            }

            if (showTotals)
            {
                // Draw the bar amount
                graphics.DrawString(barTotal, font, Brushes.Black, barWidth + x, y);
            }
        }

        /// <summary>
        /// Draws the scale for the graph.
        /// </summary>
        /// <param name="graphics">System.Drawing.Graphics object.</param>
        /// <param name="font">The font to use.</param>
        /// <param name="maxRange">The maximum dollar amount for the graph.</param>
        /// <param name="scaleLineHeight">Height of the scale line.</param>
        /// <param name="minTickSpacing">The minimum tick spacing.</param>
        /// <param name="x">X location in pixels to start the scale line at.</param>
        /// <param name="y">Y location in pixels to start the scale line at.</param>
        /// <param name="width">Width of the scale line in pixels.</param>
        /// <param name="showTotals">Indicator whether or not the tick texts should be displayed.</param>
        private static void DrawScale(Graphics graphics, System.Drawing.Font font,
            int maxRange, int scaleLineHeight, int minTickSpacing,
            int x, int y, int width, bool showTotals)
        {
            // Ranges above 100 show whole numbers; smaller ranges show 2 decimal places.
            String format = ((maxRange > 100) ? "N0" : "N2");

            graphics.DrawLine(Pens.Black, x, y, x + width, y);

            // Draw the lower tick
            DrawTick(graphics, font, "0", x, y, scaleLineHeight, showTotals);

            string maxRangeString = maxRange.ToString(format);

            // Draw the upper tick
            int tickHalfSpacing = DrawTick(graphics, font, maxRangeString,
                x + width, y, scaleLineHeight, showTotals);

            // Determine the number of tick marks to draw.
            int number = width / (minTickSpacing + tickHalfSpacing);
            // Maps the raw tick count to standard divisions: 3 becomes 2, 5 to 10 become 4, and
            // above 10 the count is rounded down to a multiple of 10 (for example, 23 becomes 20).
            if (number > 1)
            {
                // map to standard divisions
                if (number == 3)
                    number = 2;
                else if (number > 10)
                    number -= (number % 10);
                else if (number > 4)
                    number = 4;

                // Divide the range by number, then add that number (from zero) 
                // and draw a tick there.
                double interval = ((double)maxRange / (double)number);
                // Starts at 1 and stops before number because the 0 and maximum ticks are already
                // drawn.
                for (int i = 1; i < number; ++i)
                {
                    double total = interval * i;
                    maxRangeString = total.ToString(format);
                    DrawTick(
                        graphics, font, maxRangeString,
                        x + (int)(width * (total / maxRange)), y, scaleLineHeight, showTotals);
                }
            }
        }

        /// <summary>
        /// Draws a tick along a bar line
        /// </summary>
        /// <param name="graphics">System.Drawing.Graphics object.</param>
        /// <param name="font">The font to use.</param>
        /// <param name="text">The text to display for the tick.</param>
        /// <param name="x">X location to draw the tick.</param>
        /// <param name="y">Y location to draw the tick.</param>
        /// <param name="height">The height of the tick.</param>
        /// <param name="showTotals">Indicator whether or not the text should be displayed.</param>
        /// <returns>The half length to the right of the text string.</returns>
        private static int DrawTick(Graphics graphics, System.Drawing.Font font,
            string text, int x, int y, int height, bool showTotals)
        {
            // Draw the tick line
            graphics.DrawLine(Pens.Black, x, y, x, y + height);

            // Adjust the text size by the tick width.
            int width = graphics.MeasureString(text, font).ToSize().Width / 2;
            // Half the text width minus 1, used to centre the label under the tick. This value is
            // also returned for tick spacing.
            width--;
            if (showTotals)
            {
                graphics.DrawString(text, font, Brushes.Black, x - width, y + height);
            }

            return width;
        }

        /// <summary>
        /// Gets the suggested upper range for the MaxTotal so that the bars can be drawn to scale.
        /// </summary>
        /// <param name="total">The sum of all the bar totals for the graphs.</param>
        /// <returns>The sugested upper limit for the graph range.</returns>
        public static int GetUpperRange(double total)
        {
            // Finds the power of ten so that factor lies in [1, 10). For example, 3456 gives index
            // 3 and factor 3.456.
            int index = -1;
            double factor;
            do
            {
                ++index;
                factor = total * Math.Pow(10, -index);
            }
            while (factor >= 10);

            // For 3456: upper = 4000 and lower = 3000. The lower bound is 0 when total is below
            // 10.
            int upper = ((int)Math.Floor(factor) + 1) * (int)Math.Pow(10, index);
            int lower;
            if (index > 0)
                lower = ((int)Math.Floor(factor)) * (int)Math.Pow(10, index);
            else
                lower = 0;

            int range = upper - lower;
            // Halves the step when total lies in the lower half. For 3456: 456 < 500, so the
            // result is 3500. For 7: 7 < 4 is false, so the result stays 8.
            if ((int)(total - lower) < range / 2)
                upper -= range / 2;

            return upper;
        }

        #endregion Private

        #region Private Members

        /// <summary>
        /// One static font is shared by every graph instance.
        /// </summary>
        private static Font _graphFont = new Font(GRAPH_FONT_NAME, GRAPH_FONT_HEIGHT);

        private int _barCount;
        private String[] _barNames;
        public double[] _barTotals;
        public int _spaceBetweenBars;
        public int _edgeSpace;
        public int _scaleLineHeight;
        public int _minTickSpacing;
        public HatchStyle _hatchStyle;
        public Color _hatchColor;

        public HatchStyle HatchStyle;

        #endregion Private Members
    }
}
