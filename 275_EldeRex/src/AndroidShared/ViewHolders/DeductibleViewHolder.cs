/*
 * Binds a DeductibleFieldState to a currency control that works in one of two modes. When
 * deductible credit is available, the field cannot be typed into: its edit text cannot take focus,
 * its input type is 0, and taps on the control, its edit text and its title all go to the event
 * listener as a field click. Otherwise the field accepts decimal numbers, and changed amounts go
 * through the saver, raising ValChanged only when the saver accepts them. When MaxNumeratorLength
 * is positive, a CurrencyInputFilter limits the input length.
 */
using Android.Text;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class DeductibleViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IFieldStateViewHolder, View.IOnClickListener, VelroFenEditTextChangeListener, IErrorViewHolder
    {
        public DeductibleViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _currency = view.FindViewById<XactCurrencyControl>(Resource.Id.deductible_payment);
            EventListener = eventListener;
        }

        public IState State { get { return _fieldState; } }
        private DeductibleFieldState _fieldState;
        private XactCurrencyControl _currency;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as DeductibleFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            Saver = saver;
            ClearListeners();
            _currency.CurrencyAmount = _fieldState.Val;
            _currency.Title = _fieldState.Title;
            _currency.Enabled = !_fieldState.ReadOnly;
            // Focusability and input type are set again on every bind, because a recycled view may
            // come from a row that was in the other mode.
            _currency.EditText.Focusable = !_fieldState.DeductibleCreditAvailable;
            _currency.EditText.FocusableInTouchMode = !_fieldState.DeductibleCreditAvailable;
            _currency.InputType = _fieldState.DeductibleCreditAvailable ? 0 : InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            // Clickable is set in both modes, but click listeners are attached only in credit
            // mode, in AddListeners.
            _currency.EditText.Clickable = true;
            _currency.Id = _fieldState.ViewId;
            AddListeners();
            AddInputFilters();
            ShowHideError();
        }

        /// <summary>
        /// Filters are set only when MaxNumeratorLength is positive, otherwise they are cleared;
        /// that value is passed to the CurrencyInputFilter.
        /// </summary>
        private void AddInputFilters()
        {
            if(_fieldState.MaxNumeratorLength > 0)
            {
                _currency.InputFilters = new IInputFilter[]{ 
                    new CurrencyInputFilter(_fieldState.MaxNumeratorLength)
                };
            }
            else
            {
                _currency.InputFilters = new IInputFilter[0];
            }
        }

        private void AddListeners()
        {
            // The change listener is registered in both modes. ClearListeners has already removed
            // every click handler, so outside credit mode taps raise nothing.
            _currency.SetChangeListener(this);
            if (_fieldState.DeductibleCreditAvailable)
            {
                _currency.SetOnClickListener(this);
                _currency.EditText.SetOnClickListener(this);
                _currency.OnClickTitle = OnClick;
            }
        }

        private void ClearListeners()
        {
            _currency.SetOnClickListener(null);
            _currency.EditText.SetOnClickListener(null);
            _currency.OnClickTitle = null;
            _currency.SetChangeListener(null);
        }

        public void OnClick(View v)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

        public void OnChange(XactEditText sender)
        {
            // The stored error is cleared before saving, so it stays cleared even when UpdateVal
            // returns false. The visible error is not redrawn here.
            _fieldState.Error = null;
            if (Saver.UpdateVal(_fieldState, _currency.CurrencyAmount))
            {
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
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
