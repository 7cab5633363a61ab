/*
 * Binds a percentage field state to a percent edit control in a recycler row and saves edits
 * through the saver. Bind sets the fraction-digit limit, value, title, enabled state, view id and
 * debounce flag, then sets the input type and filters from DecimalPlaces. It reattaches the
 * listeners and refreshes the error last. The listeners are a click listener plus two delegate
 * properties, and all are cleared during the copy so that assigning Percentage is not saved back.
 * A text change delivers a double to Saver.UpdateVal, and success clears and hides the error and
 * raises ValChanged. Focus changes are passed on, and losing focus redraws the error.
 */
using System;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class PercentViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, View.IOnClickListener,
        IErrorViewHolder
    {
        private PercentFieldState _fieldState;
        private readonly XactEditPercent _percent;

        public PercentViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _percent = view.FindViewById<XactEditPercent>(EldeRex.Resource.Id.percent);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder

        public IState State
        {
            get { return _fieldState; }
        }

        public IFieldStateSaver Saver { get; private set; }

        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as PercentFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }

            ClearListeners();

            Saver = saver;

            // Set before Percentage is assigned, so the field's precision is already in place when
            // the value is written.
            _percent.PercentageFormatter.MaximumFractionDigits = _fieldState.DecimalPlaces;
            _percent.Percentage = _fieldState.Val;
            _percent.Title = _fieldState.Title;
            _percent.Enabled = !_fieldState.ReadOnly;
            _percent.Id = _fieldState.ViewId;
            // Copied per field, so a recycled control takes the debounce setting of the field now
            // bound.
            _percent.IsDebounceEnabled = _fieldState.IsDebounceEnabled;

            SetDecimalInputTypeAndFilters();
            SetListeners();
            ShowHideError();
        }

        private void ClearListeners()
        {
            _percent.SetOnClickListener(null);
            _percent.OnPercentFocusChange = null;
            _percent.OnPercentTextChanged = null;
        }

        private void SetListeners()
        {
            _percent.SetOnClickListener(this);
            _percent.OnPercentFocusChange = OnPercentFocusChange;
            _percent.OnPercentTextChanged = OnPercentTextChanged;
        }

        #endregion //IFieldStateViewHolder

        #region Decimal Handling

        private void SetDecimalInputTypeAndFilters()
        {
            // With zero decimal places, AND with the complement removes only the decimal flag and
            // keeps the other input-type bits. The empty filter array drops any decimal filter
            // left by an earlier bind.
            if (_fieldState.DecimalPlaces == 0)
            {
                _percent.InputType &= ~(InputTypes.NumberFlagDecimal);
                _percent.InputFilters = new IInputFilter[0];
                return;
            }

            // OR adds the decimal flag to the existing input type, and the filter array is
            // replaced with one DecimalPlacesInputFilter built from DecimalPlaces.
            _percent.InputType = _percent.InputType | InputTypes.NumberFlagDecimal;
            _percent.InputFilters = new IInputFilter[] {new DecimalPlacesInputFilter(_fieldState.DecimalPlaces)};
        }

        #endregion //Decimal Handling

        #region Price Handling

        private void OnPercentFocusChange(XactEditPercent view, bool hasFocus)
        {
            EventListener?.OnFieldFocusChanged(_fieldState, hasFocus);
            if (!hasFocus)
            {
                ShowHideError();
            }
        }

        /// <summary>
        /// Receives the control's parsed percentage; on a false UpdateVal result the error and its
        /// display are left unchanged.
        /// </summary>
        private void OnPercentTextChanged(XactEditPercent view, double percent)
        {
            if (Saver.UpdateVal(_fieldState, percent))
            {
                _fieldState.Error = null;
                ShowHideError();
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        #endregion //Price Handling

        #region IErrorViewHolder

        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
            {
                _percent.ShowError(_fieldState.Error);
                return;
            }
            _percent.HideError();
        }

        #endregion

        #region Click

        public void OnClick(View v)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

        #endregion //Click
    }
}
