/*
 * Provides a percentage entry field whose value lives only in the inner EditText's text and is
 * clamped to the range MinPercentage to MaxPercentage. The Percentage setter clamps, divides by
 * 100 and formats with a Java percent NumberFormat for the default locale. The getter parses the
 * text back, multiplies by 100 and clamps again. The Text override routes through Percentage, so
 * assigned text is normalised. Losing focus and the Done action reformat the text, and every
 * change reports the current Percentage.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Text.Method;
using Java.Text;
using Java.Util;
using System;
using Android.Views.InputMethods;

namespace EldeRex.AndroidShared.Controls
{
    public class XactEditPercent : XactEditText, View.IOnFocusChangeListener, VelroFenEditTextChangeListener, VelroFenEditTextEditorActionListener
    {
        private const int DefaultMinPercentage = 0;
        private const int DefaultMaxPercentage = 100;

        /// <summary>
        /// With the default 0 to 100 range, setting 150 clamps to 100, becomes 1.0, and is
        /// formatted as one hundred percent.
        /// </summary>
        public double Percentage
        {
            set {
                value = LimitToValidRange(value);
                value /= 100;

                ((TextView)EditText).Text = PercentageFormatter.Format(value);
            }

            get {
                // Reads the visible text, so a value the user typed outside the range is clamped
                // on read.
                double displayedValue = TextToDouble(Text);
                return LimitToValidRange(displayedValue);
            }
        }

        public override string Text {
            // Assigned text is parsed and reformatted rather than stored as typed, and reads come
            // straight from the inner EditText.
            set => Percentage = TextToDouble(value);
            get => ((TextView) EditText).Text;
        }

        public Action<XactEditPercent, bool> OnPercentFocusChange { get; set; }
        public Action<XactEditPercent, double> OnPercentTextChanged { get; set; }
        public int MinPercentage { get; set; }
        public int MaxPercentage { get; set; }
        public NumberFormat PercentageFormatter { get; } = NumberFormat.GetPercentInstance(Locale.Default);

        public XactEditPercent(Context context) : base(context)
        {
            Initialize();
        }

        public XactEditPercent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public XactEditPercent(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        public override void OnFocusChange(View v, bool hasFocus)
        {
            // Runs the base focus handling first, then replaces the text it set.
            base.OnFocusChange(v, hasFocus);

            // Empty or unparseable text also reads as 0 here, because TextToDouble falls back to
            // 0, so such text is also cleared on focus.
            if (hasFocus && Percentage == 0)
            { // empty field to start typing
                ((TextView) EditText).Text = string.Empty;
            }
            else
            { // Reformat the percentage. This allows us to remove excess zeroes as we lose focus
                // Assigning the value to itself round-trips the text through parse, clamp and
                // format.
                Percentage = Percentage;
            }

            OnPercentFocusChange?.Invoke(this, hasFocus);
        }

        public void OnChange(XactEditText sender)
        {
            OnPercentTextChanged?.Invoke(this, Percentage);
        }

        private void Initialize()
        {
            MinPercentage = DefaultMinPercentage;
            MaxPercentage = DefaultMaxPercentage;
            // Registers on the outer view as well; focus on the inner EditText already reaches the
            // override through the base class's listener.
            OnFocusChangeListener = this;
            AddOnEditorActionListener(this);
            SetChangeListener(this);
            // Number class with the signed flag and without the decimal flag.
            InputType = InputTypes.ClassNumber | InputTypes.NumberFlagSigned;
            Percentage = 0;
        }

        private double LimitToValidRange(double value)
        {
            // The minimum is applied last, so if MinPercentage is greater than MaxPercentage it
            // wins: with a minimum of 10 and a maximum of 5, a value of 7 becomes 5 and then 10.
            value = Math.Min(MaxPercentage, value);
            value = Math.Max(MinPercentage, value);
            return value;
        }

        private double TextToDouble(string text)
        {
            try {
                // Formatted text such as a percentage sign after the number parses to a fraction
                // and is scaled back, so 0.42 becomes 42.
                return PercentageFormatter.Parse(text).DoubleValue() * 100;
            }
            catch (ParseException) {
                double fallbackVal;
                // Text the formatter rejects, such as a bare "42", is read as a plain number in
                // the current .NET culture and is not scaled. Anything unparseable gives 0.
                return double.TryParse(text, out fallbackVal) ? fallbackVal : 0;
            }
        }

        public void OnEditorAction(VelroFenEditText sender, ImeAction actionId)
        {
            // Only the Done action reformats; other actions are ignored.
            if (actionId == ImeAction.Done) {
                Percentage = Percentage;
            }
        }
    }
}
