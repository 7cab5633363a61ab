/*
 * Binds a CurrencyFieldState to a currency input control, sets how many decimal places may be
 * typed, and reports edits, focus changes and clicks. Listeners are removed before the control is
 * filled and attached again afterwards. Each edit passes the control's CurrencyAmount to the
 * saver, and only an accepted change clears the error, redraws it and raises ValChanged. Focus
 * changes go to the event listener, and losing focus redraws the error, so an error set on the
 * state while the field was focused becomes visible.
 */
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;
using static Android.Views.View;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class CurrencyViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IFieldStateViewHolder, IOnClickListener, VelroFenEditTextChangeListener, IErrorViewHolder
    {
        public CurrencyViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _currency = view.FindViewById<XactCurrencyControl>(Resource.Id.xact_currency);
            EventListener = eventListener;
        }


        public IState State { get { return _fieldState; } }
        private CurrencyFieldState _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        private XactCurrencyControl _currency;

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as CurrencyFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            ClearListeners();
            Saver = saver;
            _currency.DecimalPlaces = _fieldState.DecimalPlaces;
            _currency.CurrencyAmount = _fieldState.Val;
            _currency.Title = _fieldState.Title;
            _currency.Enabled = !_fieldState.ReadOnly;
            _currency.Id = _fieldState.ViewId;
            _currency.IsDebounceEnabled = _fieldState.IsDebounceEnabled;
            SetDecimalInputTypeAndFilters();
            SetListeners();
            ShowHideError();
        }

        private void ClearListeners()
        {
            _currency.OnCurrencyFocusChange = null;
            _currency.SetOnClickListener(null);
            _currency.SetChangeListener(null);
        }

        private void SetListeners()
        {
            _currency.OnCurrencyFocusChange = OnCurrencyFocusChange;
            _currency.SetOnClickListener(this);
            _currency.SetChangeListener(this);
        }

        /// <summary>
        /// With DecimalPlaces 0, the decimal-point flag is cleared from the existing InputType and
        /// the filter array is emptied. With 2, the flag is added and DecimalPlacesInputFilter(2)
        /// is installed. All other InputType bits are kept in both cases.
        /// </summary>
        private void SetDecimalInputTypeAndFilters()
        {
            if(_fieldState.DecimalPlaces == 0)
            {
                _currency.InputType &= ~InputTypes.NumberFlagDecimal;
                _currency.InputFilters = new IInputFilter[]{};
            }
            else
            {
                _currency.InputType |= InputTypes.NumberFlagDecimal;
                _currency.InputFilters = new IInputFilter[]{ 
                    new DecimalPlacesInputFilter(_fieldState.DecimalPlaces)
                };
            }
        }

        /// <summary>
        /// This is wired as a delegate rather than as a listener interface, and ClearListeners sets
        /// it to null along with the other listeners.
        /// </summary>
        private void OnCurrencyFocusChange(XactCurrencyControl view, bool hasFocus)
        {
            EventListener?.OnFieldFocusChanged(_fieldState, hasFocus);
            if(!hasFocus)
            {
                ShowHideError();
            }
        }

        public void OnChange(XactEditText sender)
        {
            // When UpdateVal returns false, the error, its display and ValChanged are all left
            // untouched.
            if (Saver.UpdateVal(_fieldState, _currency.CurrencyAmount))
            {
                _fieldState.Error = null;
                ShowHideError();
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        /// <summary>
        /// Clicks carry no extra data, so the listener receives a null Bundle.
        /// </summary>
        public void OnClick(View v)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

        public void ShowHideError()
        {
            if (string.IsNullOrEmpty(_fieldState.Error))
                _currency.HideError();
            else
                _currency.ShowError(_fieldState.Error);
        }
    }
}
