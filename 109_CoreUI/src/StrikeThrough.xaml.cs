/*
 * Shows text with an optional horizontal line drawn over all of it or over one substring. Changes
 * to EnableStrikeThrough, StrikeThroughText or Text run RedrawCallback, which recomputes the
 * line's end points and redraws it. The inner text block's SizeChanged does the same and also sets
 * _textResized, which holds back both steps until layout has produced real widths. The start and
 * end X come either straight from StartX and EndX or from measuring StrikeThroughText within Text
 * with FormattedText.
 */
#pragma warning disable CSE0003
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Core.Sys;

namespace Core.UI
{
    /// <summary>
    /// Interaction logic for StrikeThroughTextBlock.xaml
    /// </summary>
    public partial class StrikeThroughTextBlock
    {
        public static readonly DependencyProperty EnableStrikeThroughProperty = DependencyProperty.Register("EnableStrikeThrough", typeof(bool), typeof(StrikeThroughTextBlock), new PropertyMetadata(false, RedrawCallback));
        public static readonly DependencyProperty StrikeThroughTextProperty = DependencyProperty.Register("StrikeThroughText", typeof(string), typeof(StrikeThroughTextBlock), new PropertyMetadata(null, RedrawCallback));

        /// <summary>
        /// Declared with new, hiding a base member of the same name, and registered on this type so
        /// that its changes reach RedrawCallback.
        /// </summary>
        public new static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StrikeThroughTextBlock), new PropertyMetadata(null, RedrawCallback));

        /// <summary>
        /// Stays false until the text block's first SizeChanged. Before that its ActualWidth is not
        /// meaningful, so coordinate calculation and drawing are skipped.
        /// </summary>
        private bool _textResized;

        /// <summary>
        /// Null means the line starts at 0.
        /// </summary>
        private double? _startX;

        /// <summary>
        /// Null means the line ends at the text block's ActualWidth minus 1.
        /// </summary>
        private double? _endX;

        public StrikeThroughTextBlock()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
            _textBlock.SizeChanged += OnSizeChanged;

            _textBlock.Unloaded += OnTextBlockUnloaded;
        }

        /// <summary>
        /// Enables and disables the strikethrough line on/off.
        /// </summary>
        public bool EnableStrikeThrough
        {
            get { return (bool)GetValue(EnableStrikeThroughProperty); }
            set { SetValue(EnableStrikeThroughProperty, value); }
        }

        public double FontSizeValue
        {
            get
            {
                return _textBlock.FontSize;
            }

            set
            {
                _textBlock.FontSize = value;
            }
        }

        /// <summary>
        /// Starting point of strikethrough line (0 is default). Cannot be set if StrikeThroughText property is used.
        /// </summary>
        public double? StartX
        {
            get
            {
                return _startX;
            }

            set
            {
                // Ignored while StrikeThroughText is non-empty, because the coordinates are then
                // derived from the text.
                if (String.IsNullOrEmpty(StrikeThroughText))
                {
                    _startX = value;
                    DrawStrikeThrough();
                }
            }
        }

        /// <summary>
        /// End point of strikethrough line (if null then ActualWidth of TextBlock is used). Cannot be set if StrikeThroughText property is used.
        /// </summary>
        public double? EndX
        {
            get
            {
                return _endX;
            }

            set
            {
                if (String.IsNullOrEmpty(StrikeThroughText))
                {
                    _endX = value;
                    DrawStrikeThrough();
                }
            }
        }

        /// <summary>
        /// Part of the String which must be striked through. If not set then everything will be striked through.
        /// </summary>
        public string StrikeThroughText
        {
            get { return (string)GetValue(StrikeThroughTextProperty); }
            set
            {
                SetValue(StrikeThroughTextProperty, value);
                // Bindings and styles set the value through SetValue directly and bypass this
                // setter, which is why RedrawCallback also runs the calculation.
                CalculateStrikeThroughTextCoordinates();
            }
        }

        /// <summary>
        /// The Text which is displayed by textBlock
        /// </summary>
        public new string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Calculates X1X2 points for <see cref="StrikeThroughText"/>
        /// </summary>
        private void CalculateStrikeThroughTextCoordinates()
        {
            // When StrikeThroughText is not found in Text, the previous _startX and _endX are
            // kept.
            if (!String.IsNullOrEmpty(StrikeThroughText) && _textResized && Text != null && Text.Contains(StrikeThroughText))
            {
                var strikeThroughTextStartPosition = Text.IndexOf(StrikeThroughText, StringComparison.CurrentCulture);
                var strikeThroughTextEndPosition = strikeThroughTextStartPosition + StrikeThroughText.Length;
                // The start is the width of the text before the match, and the end is the full
                // width minus the width of the text after it. Example: for Text "Price 10 EUR" and
                // StrikeThroughText "10", the index is 6 and the end position is 8. So _startX is
                // the width of "Price " and _endX is ActualWidth minus the width of " EUR".
                _startX = StringWidth(Text.Substring(0, strikeThroughTextStartPosition));
                _endX = _textBlock.ActualWidth - StringWidth(Text.Substring(strikeThroughTextEndPosition));
            }
        }

        /// <summary>
        /// Calculates width of the given string.
        /// </summary>
        private double StringWidth(string text)
        {
            // Measured with the text block's font family, style, weight, stretch and size, so the
            // widths match what it renders. The brush has no effect on Width.
            var formattedText = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface(_textBlock.FontFamily, _textBlock.FontStyle, _textBlock.FontWeight, _textBlock.FontStretch),
                _textBlock.FontSize, Brushes.Black);
            return formattedText.Width;
        }

        private void DrawStrikeThrough()
        {
            if (this.Visibility == Visibility.Visible && EnableStrikeThrough && _strikeThroughLine != null && _textBlock != null && _textResized)
            {
                // The line takes the text's foreground so it matches the text colour.
                _strikeThroughLine.Stroke = _textBlock.Foreground;
                _strikeThroughLine.X1 = _startX ?? 0;
                // UpdateLayout makes the transform below use current positions. Y1 then becomes
                // the text block's vertical offset plus half its height plus its top padding,
                // which places the line through its middle.
                this.UpdateLayout();
                var coords = this.TransformToVisual(_textBlock);
                var point = coords.Transform(new Point(0, 0));
                _strikeThroughLine.Y1 = Math.Abs(point.Y) + _textBlock.ActualHeight/2 + _textBlock.Padding.Top;
                _strikeThroughLine.X2 = _endX ?? (_textBlock.ActualWidth - 1);
                _strikeThroughLine.Y2 = _strikeThroughLine.Y1;
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            _textResized = true;
            CalculateStrikeThroughTextCoordinates();
            DrawStrikeThrough();
        }


        private void OnTextBlockUnloaded(object sender, EventArgs e)
        {
            // Detaches both handlers so the text block keeps no references to this control's
            // methods.
            _textBlock.SizeChanged -= OnSizeChanged;
            _textBlock.Unloaded -= OnTextBlockUnloaded;
        }


        /// <summary>
        /// Static because dependency property callbacks are shared by all instances. It forwards to
        /// the changed instance and ignores any other object type.
        /// </summary>
        private static void RedrawCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var strikeThroughTextBlock = dependencyObject as StrikeThroughTextBlock;
            if (strikeThroughTextBlock != null)
            {
                strikeThroughTextBlock.CalculateStrikeThroughTextCoordinates();
                strikeThroughTextBlock.DrawStrikeThrough();
            }
        }
    }
}
