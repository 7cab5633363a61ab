// Stand-ins for Telerik's numeric up-down box and its Label, as the XactNet client's screens (108) set them in XAML:
// plain WPF controls with only the members those screens set or handle.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Primitives
{
    /// <summary>Telerik's Label: WPF's Label. Kept out of Telerik.Windows.Controls (reached in XAML through the same
    /// XML namespace), as Core.UI's files import that namespace beside Windows Forms and mean Windows Forms' Label.</summary>
    public class Label : System.Windows.Controls.Label { }
}

namespace Telerik.Windows.Controls
{
    /// <summary>A number box: Value kept between Minimum and Maximum (whole numbers when IsInteger); ValueChanged on a change.
    /// NumberDecimalDigits (071's staircase pages) is the count of decimals Telerik shows; the stand-in only holds it.</summary>
    public class RadNumericUpDown : Control
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(RadNumericUpDown), new PropertyMetadata(double.MinValue));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(RadNumericUpDown), new PropertyMetadata(double.MaxValue));
        public static readonly DependencyProperty IsIntegerProperty = DependencyProperty.Register(
            "IsInteger", typeof(bool), typeof(RadNumericUpDown), new PropertyMetadata(false));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(RadNumericUpDown),
            new PropertyMetadata(null, (d, e) => ((RadNumericUpDown)d).OnValueChanged((double?)e.OldValue, (double?)e.NewValue), Coerce));

        public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
        public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
        public bool IsInteger { get { return (bool)GetValue(IsIntegerProperty); } set { SetValue(IsIntegerProperty, value); } }
        public int NumberDecimalDigits { get; set; }
        public double? Value { get { return (double?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        public event EventHandler<RadRangeBaseValueChangedEventArgs> ValueChanged;

        private static object Coerce(DependencyObject d, object value)
        {
            var box = (RadNumericUpDown)d;
            var v = (double?)value;
            if (v == null) return null;
            var n = box.IsInteger ? Math.Round(v.Value) : v.Value;
            return Math.Min(Math.Max(n, box.Minimum), box.Maximum);
        }

        private void OnValueChanged(double? oldValue, double? newValue)
        {
            ValueChanged?.Invoke(this, new RadRangeBaseValueChangedEventArgs(oldValue, newValue));
        }
    }

    /// <summary>The old and new value of a RadNumericUpDown.</summary>
    public class RadRangeBaseValueChangedEventArgs : RoutedEventArgs
    {
        public RadRangeBaseValueChangedEventArgs(double? oldValue, double? newValue) { OldValue = oldValue; NewValue = newValue; }
        public double? OldValue { get; }
        public double? NewValue { get; }
    }
}
