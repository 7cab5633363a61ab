/*
 * Binds a text field state to a masked edit-text control in a recycler row. It applies the title,
 * value, optional mask, enabled state, view id, length and all-caps input filters and the current
 * error. Listeners are detached while these are copied and reattached afterwards, so setting Text
 * does not run AfterTextChanged. Typed text goes through Saver.UpdateVal, and on a true result the
 * error is cleared and hidden and ValChanged is raised with the field id. Focus changes are passed
 * to the event listener, and losing focus redraws the error.
 */
using System;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class MaskedEditTextViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder,
        View.IOnClickListener, XactMaskedEditText.VelroFenMaskedEditTextListener, IErrorViewHolder
    {
        private EditTextFieldState _fieldState;
        private readonly XactMaskedEditText _editText;

        public MaskedEditTextViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _editText = view.FindViewById<XactMaskedEditText>(EldeRex.Resource.Id.textview_xactmaskededittext);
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
            _fieldState = field as EditTextFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }

            ClearListeners();

            Saver = saver;

            _editText.Title = _fieldState.Title;
            _editText.Text = _fieldState.Val;
            // With a null or empty Format the Mask property is not assigned, so the control keeps
            // whatever mask it already had.
            if (!string.IsNullOrEmpty(_fieldState.Format))
            {
                _editText.Mask = _fieldState.Format;
            }
            _editText.Enabled = !_fieldState.ReadOnly;
            _editText.Id = _fieldState.ViewId;

            SetListeners();
            // Filters are rebuilt on every bind, so a recycled view gets the limits of the field
            // now bound.
            AddInputFilters();
            ShowHideError();
        }

        private void ClearListeners()
        {
            _editText.SetOnClickListener(null);
            _editText.SetListener(null);
        }

        private void SetListeners()
        {
            _editText.SetOnClickListener(this);
            _editText.SetListener(this);
        }

        #endregion

        #region InputFilters logic

        private void AddInputFilters()
        {
            // The array is sized to exactly the filters needed. For example, MaxLength 10 with
            // AllCaps true gives two slots: the length filter at 0 and the caps filter at 1.
            // MaxLength 0 with AllCaps true gives one slot holding only the caps filter.
            var numFilters = (_fieldState.MaxLength > 0 ? 1 : 0) +
                             (_fieldState.AllCaps ? 1 : 0);
            // With no filters needed the array is empty and the existing InputFilters are cleared,
            // so filters from an earlier bind do not remain on a recycled view.
            IInputFilter[] inputFilters = new IInputFilter[numFilters];

            var index = 0;
            if (_fieldState.MaxLength > 0)
            {
                inputFilters[index++] = new InputFilterLengthFilter(_fieldState.MaxLength);
            }

            if (_fieldState.AllCaps)
            {
                // index is 1 after a length filter was added and 0 otherwise, so the caps filter
                // takes the next free slot.
                inputFilters[index] = new InputFilterAllCaps();
            }

            _editText.InputFilters = inputFilters;
        }

        #endregion


        #region Click

        public void OnClick(View v)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

        #endregion

        #region XactMaskedEditText logic

        public void OnFocusChange(XactMaskedEditText sender, bool hasFocus)
        {
            EventListener?.OnFieldFocusChanged(_fieldState, hasFocus);
            // The error is redrawn only on focus loss, so an Error set while the field has focus
            // appears once the user leaves it.
            if (!hasFocus)
            {
                ShowHideError();
            }
        }

        public void AfterTextChanged(XactMaskedEditText sender, string text)
        {
            // When UpdateVal returns false, the existing error and its display are left as they
            // are.
            if (Saver.UpdateVal(_fieldState, text))
            {
                _fieldState.Error = null;
                ShowHideError();
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        #endregion

        #region IErrorViewHolder

        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
            {
                _editText.ShowError(_fieldState.Error);
                return;
            }
            _editText.HideError();
        }

        #endregion //IErrorViewHolder
    }
}
