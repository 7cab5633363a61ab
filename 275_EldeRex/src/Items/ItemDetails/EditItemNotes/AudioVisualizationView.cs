/*
 * Draws a scrolling bar chart of amplitude values, with time labels along the bottom, a horizontal
 * divider, and a vertical seek line whose round handle sits just past the last drawn bar. Callers
 * add values one at a time with UpdateAmplitude, or replace them with SetAmplitudes or
 * ClearAmplitudes, and each call invalidates the view so OnDraw repaints. OnDraw draws the labels
 * first, which pulls the bottom of the shared _layoutRect up above the text. The bars, divider and
 * seek line then take their vertical positions from that reduced rectangle, so the drawing order
 * matters. The amplitude list is saved to and restored from the instance-state bundle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class AudioVisualizationView : FrameLayout
    {
        public const int TimeScale = 100;

        /// <summary>
        /// A label is drawn every 50 bars, and GetLabelForBarPosition counts 10 bars as one second,
        /// so adjacent labels are 5 seconds apart.
        /// </summary>
        private const int LabelTimeScale = 50;
        private const string BaseStateBundleKey = "BaseStateBundleKey";
        private const string AmplitudeBundleKey = "AmplitudeBundleKey";
        /// <summary>
        /// An amplitude equal to this value maps to the full bar height, and GetBestBarHeight
        /// clamps anything larger.
        /// </summary>
        private const double MaxAmpOfVoice = 32767;

        /// <summary>
        /// Holds one value per bar, oldest first; index i is bar i on the timeline.
        /// </summary>
        private List<int> _amplitudes;
        /// <summary>
        /// Formats zero-padded minutes and seconds joined by the current culture's time separator,
        /// for example "01:05" when the separator is ":".
        /// </summary>
        private string _timeFormat;
        /// <summary>
        /// Reset to the canvas size on each draw, then shortened by DrawTextLabels; later drawing
        /// steps read its Height(), which equals its Bottom because Top stays 0.
        /// </summary>
        private Rect _layoutRect;
        /// <summary>
        /// Scratch rectangle that CalculateTextHeight reuses on every draw.
        /// </summary>
        private Rect _textRect;
        private Paint _textPaint;
        private Paint _barPaint;
        private Paint _seekbarPaint;
        private Paint _seekbarHandlePaint;

        public int BarWidth { get; set; }
        public Color BarColor { get; set; }
        public Color LabelColor { get; set; }
        public Color SeekBarColor { get; set; }

        /// <summary>
        /// Example: with BarWidth 6, BarPadding is 3 and FullBarWidth, the horizontal pitch from
        /// one bar to the next, is 9.
        /// </summary>
        private int BarPadding => BarWidth / 2;
        private int FullBarWidth => BarWidth + BarPadding;

        private Color DividerLineColor { get; set; }
        private int SeekbarHandleRadius { get; set; }
        private int SeekbarSize { get; set; }
        private float TextSize { get; set; }

        public AudioVisualizationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public AudioVisualizationView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs, defStyle);
        }

        private void Initialize(Context context, IAttributeSet attrs, int defStyle = 0)
        {
            // A FrameLayout is a ViewGroup, and Android skips OnDraw for ViewGroups unless this
            // flag is cleared.
            SetWillNotDraw(false);            
            SetMinimumHeight(GetDimensionInPx(context, Resource.Dimension.label_text_height_large));
            SeekbarSize = GetDimensionInPx(context, Resource.Dimension.seekbar_height);
            SeekbarHandleRadius = GetDimensionInPx(context, Resource.Dimension.seekbar_width) / 2;
            TextSize = GetDimensionInPx(context, Resource.Dimension.label_text_height_small);
            DividerLineColor = new Color(ContextCompat.GetColor(context, Resource.Color.xm_light_gray));

            // Values set in XML or in the style override the defaults below; BarWidth uses -1 as a
            // marker meaning "not set".
            TypedArray visualizationViewArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.AudioVisualizationView, defStyle, 0);

            BarWidth = visualizationViewArray.GetDimensionPixelSize(Resource.Styleable.AudioVisualizationView_bar__width, -1);
            BarColor = visualizationViewArray.GetColor(Resource.Styleable.AudioVisualizationView_bar__color, Color.LightBlue);
            LabelColor = visualizationViewArray.GetColor(Resource.Styleable.AudioVisualizationView_label__color, Color.Black);
            SeekBarColor = visualizationViewArray.GetColor(Resource.Styleable.AudioVisualizationView_seekbar__color, Color.Red);

            // The TypedArray must be recycled after its values are read, and it is not used again.
            visualizationViewArray.Recycle();

            // With no bar width attribute, the width falls back to the bar_width dimension
            // resource.
            if (BarWidth == -1) BarWidth = GetDimensionInPx(context, Resource.Dimension.bar_width);

            _timeFormat = "{0:D2}" + CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator + "{1:D2}";
            // Must run after the colours and TextSize are set, because the paints copy them now.
            // Setting BarColor, LabelColor or SeekBarColor later does not change these paints.
            CreatePaints();

            _layoutRect = new Rect();
            _textRect = new Rect();
            _amplitudes = new List<int>();
        }

        protected override IParcelable OnSaveInstanceState()
        {
            Bundle bundle = new Bundle();
            // Wraps the base view state under its own key so that OnRestoreInstanceState can
            // unwrap it alongside the amplitude array.
            bundle.PutParcelable(BaseStateBundleKey, base.OnSaveInstanceState());
            if (_amplitudes != null)
            {
                bundle.PutIntArray(AmplitudeBundleKey, _amplitudes.ToArray());
            }
            return bundle;
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            if (state is Bundle bundle)
            {
                base.OnRestoreInstanceState(bundle.GetParcelable(BaseStateBundleKey) as IParcelable);
                if (bundle.ContainsKey(AmplitudeBundleKey))
                {
                    List<int> amplitudes = new List<int>(bundle.GetIntArray(AmplitudeBundleKey));
                    SetAmplitudes(amplitudes);
                }
            }
            else
            {
                // A state that is not a Bundle goes to the base class unchanged.
                base.OnRestoreInstanceState(state);
            }
        }

        private void CreatePaints()
        {
            _textPaint = new TextPaint();
            _textPaint.AntiAlias = true;
            _textPaint.Color = LabelColor;
            _textPaint.TextSize = TextSize;

            _barPaint = new Paint();
            _barPaint.AntiAlias = true;
            _barPaint.SetStyle(Paint.Style.Fill);
            _barPaint.Color = BarColor;

            _seekbarPaint = new Paint();
            _seekbarPaint.StrokeWidth = SeekbarSize;
            _seekbarPaint.SetStyle(Paint.Style.Fill);
            _seekbarPaint.Color = SeekBarColor;

            _seekbarHandlePaint = new Paint();
            _seekbarHandlePaint.AntiAlias = true;
            _seekbarHandlePaint.SetStyle(Paint.Style.Fill);
            _seekbarHandlePaint.Color = SeekBarColor;
        }

        /// <summary>
        /// Appends one bar. Once the list holds more bars than fit, drawing scrolls so the newest
        /// bars stay visible.
        /// </summary>
        public void UpdateAmplitude(int amplitude)
        {
            _amplitudes.Add(amplitude);

            Invalidate();
        }

        /// <summary>
        /// Copies the given values into the existing list, so the caller's list is not kept.
        /// </summary>
        public void SetAmplitudes(List<int> amplitudes)
        {
            _amplitudes.Clear();
            _amplitudes.AddRange(amplitudes);
            Invalidate();
        }

        public void ClearAmplitudes()
        {
            _amplitudes.Clear();
            Invalidate();
        }

        private int GetDimensionInPx(Context context, int resource)
        {
            // Rounds to the nearest pixel, for example 12.6 becomes 13.
            return (int)(context.Resources.GetDimension(resource) + 0.5f);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Must be reset here because the previous draw shrank it.
            _layoutRect.Set(0, 0, canvas.Width, canvas.Height);

            DrawTextLabels(canvas);
            DrawBars(canvas);
            DrawDividerLine(canvas);
            DrawSeekbar(canvas);
        }

        private void DrawTextLabels(Canvas canvas)
        {
            // The height of the digit "8" stands in for the height of the label text.
            int textHeight = CalculateTextHeight(_textPaint, "8");

            // Labels run to whichever is larger, the bars that fit or the bars recorded.
            int numberOfBarsAvailable = Math.Max(GetNumberOfBarsAvailable(canvas), _amplitudes.Count);
            int startingBarIndex = GetStartingBarIndex(canvas);
            // Rounds the first visible bar down to a multiple of 50. Example: 130 bars with 100
            // fitting gives a start of 30 and a startingTime of 0.
            int startingTime = startingBarIndex - (startingBarIndex % LabelTimeScale);

            // Starts left of the screen when the label bar is off-screen. In the example, with
            // pitch 9 and padding 3, x is 3 - 270 = -267, and the labels for bars 50 and 100 fall
            // at 183 and 633.
            int barX = BarPadding - FullBarWidth * (startingBarIndex - startingTime);

            int barY = _layoutRect.Height();

            // Puts the text baseline BarPadding above the bottom of the view.
            barY -= BarPadding;

            for (int i = startingTime; i < numberOfBarsAvailable; i += LabelTimeScale)
            {
                canvas.DrawText(GetLabelForBarPosition(i), barX, barY, _textPaint);
                barX += FullBarWidth * LabelTimeScale;
            }
            barY -= textHeight;
            // Everything drawn later stays above the top of the label text.
            _layoutRect.Bottom = barY;
        }
        
        private int CalculateTextHeight(Paint paint, string text)
        {
            _textRect.Set(0, 0, 0, 0);
            paint.GetTextBounds(text, 0, text.Length, _textRect);
            return _textRect.Height();
        }

        private void DrawBars(Canvas canvas)
        {
            // Bars grow upward from this baseline, and the baseline height is also the maximum bar
            // height.
            int barY = GetYOffSetAboveLabelsForBars();
            int barX = BarPadding + SeekbarHandleRadius;
            int maxBarHeight = barY;

            // Draws only the newest bars that fit, left to right from the starting index.
            for (var i = GetStartingBarIndex(canvas); i < _amplitudes.Count; i++)
            {
                int barHeight = GetBestBarHeight(_amplitudes[i], maxBarHeight);
                canvas.DrawRect(barX, barY - barHeight, barX + BarWidth, barY, _barPaint);
                barX += FullBarWidth;
            }
        }

        private void DrawDividerLine(Canvas canvas)
        {
            int y = GetYOffSetAboveLabelsForSeekbar();
            // Borrows the seekbar paint, including its stroke width, for the divider, then
            // restores the colour because DrawSeekbar draws with the same paint afterwards.
            _seekbarPaint.Color = DividerLineColor;
            canvas.DrawLine(0, y, canvas.Width, y, _seekbarPaint);
            _seekbarPaint.Color = SeekBarColor;
        }

        private void DrawSeekbar(Canvas canvas)
        {
            int seekbarX = GetSeekbarXOffset(canvas);
            int seekbarRadius = SeekbarHandleRadius;

            int seekbarY = GetYOffSetAboveLabelsForSeekbar();

            // The seek line runs from the top of the view to the divider, and its handle circle is
            // centred on the divider.
            canvas.DrawLine(seekbarX, 0, seekbarX, seekbarY, _seekbarPaint);
            canvas.DrawOval(seekbarX - seekbarRadius, seekbarY - seekbarRadius, seekbarX + seekbarRadius, seekbarY + seekbarRadius, _seekbarHandlePaint);
        }
        
        private int GetYOffSetAboveLabelsForBars()
        {
            // Keeps one handle radius plus one bar width of space between the bars and the
            // divider.
            return GetYOffSetAboveLabelsForSeekbar() - SeekbarHandleRadius - BarWidth;
        }

        private int GetYOffSetAboveLabelsForSeekbar()
        {
            // Example: a label-reduced height of 200, BarWidth 6, radius 8 and SeekbarSize 2 puts
            // the divider at 184 and the bar baseline at 170.
            return _layoutRect.Height() - BarWidth - SeekbarHandleRadius - SeekbarSize;
        }

        private int GetNumberOfBarsAvailable(Canvas canvas)
        {
            // Reserves room for the handle diameter. Example: width 1000, radius 8 and pitch 9
            // give (1000 - 16) / 9 = 109 bars.
            return (canvas.Width - SeekbarHandleRadius * 2) / FullBarWidth;
        }

        private int GetStartingBarIndex(Canvas canvas)
        {
            int numberOfBarsAvailable = GetNumberOfBarsAvailable(canvas);
            int startingBarIndex = _amplitudes.Count - numberOfBarsAvailable;
            // With fewer bars than fit, drawing starts at bar 0. Otherwise, for example, 130 bars
            // with 109 fitting start at 21.
            if (startingBarIndex < 0) startingBarIndex = 0;
            return startingBarIndex;
        }

        private int GetSeekbarXOffset(Canvas canvas)
        {
            int numberOfBarsAvailable = GetNumberOfBarsAvailable(canvas);
            // With no amplitudes, the seek line sits at SeekbarHandleRadius + SeekbarSize.
            int offset = (_amplitudes.Count < numberOfBarsAvailable ? _amplitudes.Count : numberOfBarsAvailable) * FullBarWidth;
            return offset + SeekbarHandleRadius + SeekbarSize;
        }

        private int GetBestBarHeight(int amplitude, int maxHeight)
        {
            int barHeight = (int)((amplitude / MaxAmpOfVoice) * maxHeight);
            // Adding BarPadding makes a zero amplitude still draw a short stub. Example: amplitude
            // 16384 with maxHeight 170 scales to 85, which becomes 88.
            barHeight += BarPadding;
            barHeight = Math.Min(barHeight, maxHeight);
            return barHeight;
        }

        private string GetLabelForBarPosition(int barsToNextLabel)
        {
            // Ten bars make one second. Example: bar 650 is 65 s, which is 1 min 5 s and formats
            // as "01:05".
            int totalSecs = barsToNextLabel / 10;
            int minutes = totalSecs / 60;
            int seconds = totalSecs % 60;
            return String.Format(_timeFormat, minutes, seconds);
        }
    }
}
