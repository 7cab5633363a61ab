/*
 * A progress bar draws its fill by setting the private ProgressBarWidth property from Value,
 * Minimum, Maximum and the control's ActualWidth. Changing any of those three properties, or
 * resizing the control, calls Update, which recomputes the width. The width is taken off the right
 * border thickness of _progressBar and clamped so the fill never goes below zero or past the
 * control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Core.UI
{
    /// <summary>
    /// Interaction logic for CustomProgressBar.xaml
    /// </summary>
    public partial class CustomProgressBar
    {
        #region DependencyProperty
        /// <summary>
        /// The default range is 0 to 100. The callback recomputes the width whenever Maximum
        /// changes.
        /// </summary>
        private static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(CustomProgressBar),
                                        new PropertyMetadata(100.0, OnMaximumChanged));
        private static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(CustomProgressBar),
                                        new PropertyMetadata(0.0, OnMinimumChanged));
        /// <summary>
        /// Values outside Minimum to Maximum are accepted here. Update clamps only the drawn width.
        /// </summary>
        private static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(CustomProgressBar),
                                        new PropertyMetadata(0.0, OnValueChanged));
        /// <summary>
        /// Registered without metadata, so it reads 0.0 until Update first runs. Only Update writes
        /// it.
        /// </summary>
        private static readonly DependencyProperty ProgressBarWidthProperty =
            DependencyProperty.Register("ProgressBarWidth", typeof(double), typeof(CustomProgressBar));
        /// <summary>
        /// The default brush is parsed from a hex color string by BrushConverter.
        /// </summary>
        public static DependencyProperty ProgressBarBackgroundProperty =
            DependencyProperty.Register("ProgressBarBackground", typeof(Brush), typeof(CustomProgressBar), new UIPropertyMetadata(new BrushConverter().ConvertFrom("#1F92BA")));
        #endregion

        #region Public Members
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }
        public Brush ProgressBarBackground
        {
            get { return (Brush)GetValue(ProgressBarBackgroundProperty); }
            set { SetValue(ProgressBarBackgroundProperty, value); }
        }

        private double ProgressBarWidth
        {
            get { return (double)GetValue(ProgressBarWidthProperty); }
            set { SetValue(ProgressBarWidthProperty, value); }
        }
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion

        #region Constructor
        public CustomProgressBar()
        {
            InitializeComponent();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// The change callbacks are static. Casting with as yields null for a non-CustomProgressBar
        /// sender, and the static Update ignores null.
        /// </summary>
        private static void OnValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            Update(o as CustomProgressBar);
        }
        private static void OnMinimumChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            Update(o as CustomProgressBar);
        }
        private static void OnMaximumChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            Update(o as CustomProgressBar);
        }
        /// <summary>
        /// The fill is proportional to ActualWidth, so a resize needs a recompute even when Value
        /// is unchanged.
        /// </summary>
        private void CustomProgressBar_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Update();
        }
        #endregion

        #region Functions
        private void Update()
        {
            // Prevents division by zero or by a negative range. In that case the bar is drawn at
            // full width, without subtracting the border.
            if (Maximum <= 0 || Maximum - Minimum <= 0)
            {
                ProgressBarWidth = ActualWidth;
                return;
            }            

            // The fraction is (Value - Minimum) / (Maximum - Minimum). The bar's right border thickness is subtracted so
            // the border stays inside the width. For example, Value 50, Maximum 100, Minimum 0,
            // ActualWidth 200 and border 1 give 50 / 100 * 200 - 1 = 99.
            var value = (Value - Minimum) / (Maximum - Minimum) * ActualWidth - _progressBar.BorderThickness.Right;
            // Clamps to the range 0 to ActualWidth minus the border. For example, Value 150 with
            // range 0 to 100, width 200 and border 1 computes 299 and is capped at 199. Value -10
            // computes -21 and becomes 0. An ActualWidth of 0 caps the width at 0.
            ProgressBarWidth = Math.Min(value < 0 ? 0 : value, ActualWidth > 0 ? ActualWidth - _progressBar.BorderThickness.Right : 0d);
        }
        #endregion

        #region Statics
        private static void Update(CustomProgressBar custom)
        {
            custom?.Update();
        }
        #endregion
    }
}
