// Stand-ins for Telerik's masked inputs that Core.UI's NumberBoxWPF (109) places: plain WPF TextBoxes
// holding a nullable Value that follows the text (read with Culture), with the events the code hooks.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.MaskedInput;

namespace Telerik.Windows.Controls.MaskedInput
{
    /// <summary>What is selected when the input gets focus.</summary>
    public enum SelectionOnFocus { Unchanged, SelectAll, CaretToBeginning, CaretToEnd, Default }

    /// <summary>Args of ValueChanging.</summary>
    public class RadMaskedInputValueChangingEventArgs : RadRoutedEventArgs
    {
        public RadMaskedInputValueChangingEventArgs(object newValue, object oldValue) { NewValue = newValue; OldValue = oldValue; }
        public object NewValue { get; private set; }
        public object OldValue { get; private set; }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>The base of the masked inputs: a plain TextBox.</summary>
    public abstract class RadMaskedInputBase : TextBox
    {
        private bool _syncing;

        public event EventHandler<RadRoutedEventArgs> ValueChanged;
        public event EventHandler<RadMaskedInputValueChangingEventArgs> ValueChanging;

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        /// <summary>
        /// Mask is only held; typed text is neither restricted nor shaped by it, unlike Telerik,
        /// whose masked inputs apply the mask as the user types.
        /// </summary>
        public string Mask { get; set; }
        public string FormatString { get; set; }
        /// <summary>
        /// This is only held, so focus leaves the selection as a plain TextBox does, unlike
        /// Telerik, which selects all or moves the caret as this value says.
        /// </summary>
        public SelectionOnFocus SelectionOnFocus { get; set; }
        /// <summary>
        /// This is only held; FormatValue never inserts group separators because of it.
        /// </summary>
        public bool AutoFillNumberGroupSeparators { get; set; }

        protected abstract object ParseValue(string text);
        protected abstract string FormatValue(object value);

        protected void OnValueSet(object oldValue, object newValue)
        {
            if (!_syncing)
            {
                _syncing = true;
                Text = FormatValue(newValue);
                _syncing = false;
            }
            var handler = ValueChanged;
            if (handler != null) handler(this, new RadRoutedEventArgs());
        }

        protected bool RaiseValueChanging(object oldValue, object newValue)
        {
            var args = new RadMaskedInputValueChangingEventArgs(newValue, oldValue);
            var handler = ValueChanging;
            if (handler != null) handler(this, args);
            return !args.Handled;
        }

        protected abstract void SetValueFromText(object value);

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_syncing) return;
            _syncing = true;
            SetValueFromText(ParseValue(Text));
            _syncing = false;
        }
    }

    /// <summary>A numeric input: Value is a nullable double.</summary>
    public class RadMaskedNumericInput : RadMaskedInputBase
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(RadMaskedNumericInput),
                new PropertyMetadata(null, (d, e) => ((RadMaskedNumericInput)d).OnValueSet(e.OldValue, e.NewValue)));

        public double? Value { get { return (double?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        protected override object ParseValue(string text)
        {
            double d;
            return double.TryParse(text, NumberStyles.Any, Culture, out d) ? (object)d : null;
        }

        protected override string FormatValue(object value)
        {
            return value == null ? string.Empty : ((double)value).ToString(string.IsNullOrEmpty(FormatString) ? "G" : FormatString, Culture);
        }

        protected override void SetValueFromText(object value)
        {
            if (RaiseValueChanging(Value, value)) Value = (double?)value;
        }
    }

    /// <summary>A currency input: Value is a nullable decimal.</summary>
    public class RadMaskedCurrencyInput : RadMaskedInputBase
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal?), typeof(RadMaskedCurrencyInput),
                new PropertyMetadata(null, (d, e) => ((RadMaskedCurrencyInput)d).OnValueSet(e.OldValue, e.NewValue)));

        public decimal? Value { get { return (decimal?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        protected override object ParseValue(string text)
        {
            decimal d;
            return decimal.TryParse(text, NumberStyles.Any, Culture, out d) ? (object)d : null;
        }

        protected override string FormatValue(object value)
        {
            return value == null ? string.Empty : ((decimal)value).ToString(string.IsNullOrEmpty(FormatString) ? "c" : FormatString, Culture);
        }

        protected override void SetValueFromText(object value)
        {
            if (RaiseValueChanging(Value, value)) Value = (decimal?)value;
        }
    }
}
