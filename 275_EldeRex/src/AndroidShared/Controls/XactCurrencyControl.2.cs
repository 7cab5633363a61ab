/*
 * Provides a currency entry field on top of XactEditText that shows a formatted currency string
 * while unfocused and a plain number while being edited. The control registers itself as the base
 * class's change listener, and its SetChangeListener override only stores the outside listener, so
 * every text change passes through OnChange first. OnChange rewrites a typed "." into the
 * culture's decimal separator and then forwards the change. OnFocusChange swaps the text between
 * the raw and formatted forms with the base listener detached. When the SDK level is 23, a nested
 * helper takes over the inner EditText's focus and long-click handling.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Text;
using System;
using System.Globalization;
using Android.OS;
using Shared.Util;

namespace EldeRex.AndroidShared.Controls
{
    /// <summary>
    /// No separate amount is stored: CurrencyAmount parses Text on every read, so the displayed
    /// string is the only source of the value.
    /// </summary>
    public class XactCurrencyControl : XactEditText, VelroFenEditTextChangeListener
    {
        public const InputTypes NegativeInputType = (InputTypes)12290; // TYPE_CLASS_NUMBER | TYPE_NUMBER_FLAG_DECIMAL | TYPE_NUMBER_FLAG_SIGNED;
        public const InputTypes PositiveInputType = (InputTypes)8194; // TYPE_CLASS_NUMBER | TYPE_NUMBER_FLAG_DECIMAL
        /// <summary>
        /// Amounts whose absolute value is below this threshold count as zero when focus arrives,
        /// so the field opens empty instead of showing a zero to delete.
        /// </summary>
        private const double CurrencyPrecision = 0.001;
        private string _currencySymbol;
        private string _decimalSeparator;
        /// <summary>
        /// Receives the forwarded changes, while the base class's own listener slot keeps pointing
        /// at this control.
        /// </summary>
        private VelroFenEditTextChangeListener _changeListener;

        public bool AllowNegativeValue
        {
            // Compares the whole input type, so adding any other flag to InputType makes this read
            // false even when the signed flag is present.
            get => InputType == NegativeInputType;
            set => InputType = value ? NegativeInputType : PositiveInputType;
        }

        public Action<XactCurrencyControl, bool> OnCurrencyFocusChange { get; set; }
        public int DecimalPlaces { get; set; } = 2;

        public XactCurrencyControl (Context context) : base (context)
        {
            Initialize ();
        }

        public XactCurrencyControl (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            Initialize ();
        }

        public XactCurrencyControl (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {
            Initialize ();
        }

        public override void OnFocusChange(View v, bool hasFocus)
        {
            // Detaching the base listener stops the Text assignments below from reaching OnChange
            // and the outside listener, since a reformat is not a user edit.
            base.SetChangeListener(null);
            // CurrencyAmount is parsed from the old text here, before any of the branches replace
            // it.
            if (hasFocus && Math.Abs(CurrencyAmount) < CurrencyPrecision)
            {
                Text = string.Empty; //empty field to start typing
            }
            else if (hasFocus)
            {
                // Uses double.ToString, so 12.5 shows as bare digits in the current culture with
                // no symbol or padding, which is easier to edit.
                Text = CurrencyAmount.ToString();
            }
            else
            {
                // On losing focus the typed text is parsed and re-rendered, e.g. a typed 12.5 with
                // DecimalPlaces 2 goes through GetFormattedCurrency with the stored symbol.
                Text = CurrencyUtil.GetFormattedCurrency(CurrencyAmount, _currencySymbol, DecimalPlaces);
            }
            base.SetChangeListener(this);

            base.OnFocusChange(v, hasFocus);
            // Raised last, so subscribers see the text already swapped.
            OnCurrencyFocusChange?.Invoke(this, hasFocus);
        }

        private void Initialize ()
        {
            // The helper replaces the inner EditText's focus listener, and from then on focus
            // reaches this control through the helper.
            if ((int)Build.VERSION.SdkInt == 23)
            {
                new MarshmallowLongClickWhenFocusingFixer().Fix(this);
            }

            // Registered before CurrencyAmount is set, so the initial text assignment already goes
            // through OnChange.
            base.SetChangeListener(this);
            InputType = PositiveInputType;
            // The symbol is read once here and reused by every later parse and format.
            _currencySymbol = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();
            _decimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
            CurrencyAmount = 0;
        }

        public override void SetChangeListener(VelroFenEditTextChangeListener listener)
        {
            // Does not call the base method, so the base keeps calling this control and the
            // listener given here is only reached from OnChange.
            _changeListener = listener;
        }

        public void OnChange(XactEditText sender)
        {
            // Only acts while focused and when the culture's separator is not ".". With "," as
            // separator, "12." becomes "12," with the cursor after the comma. If a comma is
            // already present, the new "." is deleted and the cursor stays where it was. Assigning
            // sender.Text re-enters OnChange through the text watcher; that nested pass finds no
            // "." and forwards on its own.
            if (sender.HasFocus && _decimalSeparator != "." && sender.Text.Contains(".")) {
				if (!sender.Text.Contains(_decimalSeparator)) {
					sender.Text = sender.Text.Replace(".", _decimalSeparator);
					sender.EditText.SetSelection(sender.Text.IndexOf(_decimalSeparator) + 1);
				} else {
					int index = sender.Text.IndexOf(".");
					sender.Text = sender.Text.Remove(index, 1);
					sender.EditText.SetSelection(index);
				}
            }

            // Forwarding comes after the rewrite, so the outside listener sees the corrected text.
            _changeListener?.OnChange(sender);
        }

        public double CurrencyAmount
        {
            // The symbol is passed so that the formatted form can be parsed back into a number.
            get => CurrencyUtil.DoubleValueOf(Text, _currencySymbol);

            // Assigning Text goes through the base text watcher, so setting the amount also
            // triggers OnChange.
            set => Text = CurrencyUtil.GetFormattedCurrency(value, _currencySymbol, DecimalPlaces);
        }

        /// <summary>
        /// When a long-click lands on an unfocused field, this helper consumes it, requests focus,
        /// and selects all the text once focus arrives.
        /// </summary>
        private class MarshmallowLongClickWhenFocusingFixer : Java.Lang.Object, View.IOnFocusChangeListener, View.IOnLongClickListener
        {
            private bool _longClickOccurred;
            private XactEditText _xactEditText;

            public void Fix(XactEditText xactEditText)
            {
                _xactEditText = xactEditText;
                // Replaces the listener XactEditText installed on its inner EditText, so the
                // control's own focus handling has to be called by hand in OnFocusChange below.
                _xactEditText.EditText.OnFocusChangeListener = this;
                _xactEditText.EditText.SetOnLongClickListener(this);
            }

            public void OnFocusChange(View v, bool hasFocus)
            {
                // Calls the control's virtual handler, which runs the currency override and the
                // text swap, because the normal route was replaced.
                _xactEditText.OnFocusChange(_xactEditText, hasFocus);
                if (_longClickOccurred)
                {
                    // Runs after the control's handler has replaced the text, so the selection
                    // covers the new text.
                    _xactEditText.EditText.SelectAll();
                    _longClickOccurred = false;
                }
            }

            public bool OnLongClick(View v)
            {
                if (v.HasFocus)
                {
                    // Don't need to do the fix if a long-click is occurring while the EditText already has focus.
                    return false;
                }
                // Read by the focus change that RequestFocus causes next.
                _longClickOccurred = true;
                v.RequestFocus();

                // Consume the long-click action.
                return true;
            }
        }
    }
}
