/*
 * Binds an EditTextFieldState to a text input and keeps the two in step. Bind removes the
 * listeners, copies the title, text, enabled state, id and debounce flag, rebuilds the input
 * filters and input type from the state, and shows any error. Only after that does it attach the
 * listeners again. Edits go to the saver, and when the saver accepts one, the error is cleared and
 * redrawn and ValChanged is raised. Focus changes and clicks go to the event listener, and losing
 * focus redraws the error.
 */
using System.Collections.Generic;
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
    public class EditTextViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IFieldStateViewHolder, View.IOnClickListener, VelroFenEditTextChangeListener, VelroFenEditTextFocusListener, IErrorViewHolder
    {
        public EditTextViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _editText = view.FindViewById<XactEditText>(Resource.Id.edit_text);
            EventListener = eventListener;
        }

        private EditTextFieldState _fieldState;
        public IState State { get { return _fieldState; } }
        private XactEditText _editText;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as EditTextFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            // Listeners stay removed until the end of Bind, so any change event raised while Text
            // is assigned does not reach this holder's OnChange.
            ClearListeners();
            Saver = saver;
            _editText.Title = _fieldState.Title;
            _editText.Text = _fieldState.Val;
            _editText.Enabled = !_fieldState.ReadOnly;
            _editText.Id = _fieldState.ViewId;
            _editText.IsDebounceEnabled = _fieldState.IsDebounceEnabled;
            AddInputFilters();
            SetInputType();
            ShowHideError();
            SetListeners();
        }

        private void ClearListeners()
        {
            _editText.SetOnClickListener(null);
            _editText.SetChangeListener(null);
            _editText.SetFocusListener(null);
        }

        private void SetListeners()
        {
            _editText.SetOnClickListener(this);
            _editText.SetChangeListener(this);
            _editText.SetFocusListener(this);
        }

        /// <summary>
        /// Filters are collected in order: length, caps, format, then decimal places. The array is
        /// replaced on every bind and is empty when no filter applies.
        /// </summary>
        private void AddInputFilters()
        {
            List<IInputFilter> inputFilters = new List<IInputFilter>();
            if (_fieldState.MaxLength > 0)
            {
                inputFilters.Add(new InputFilterLengthFilter(_fieldState.MaxLength));
            }
            if (_fieldState.AllCaps)
            {
                inputFilters.Add(new InputFilterAllCaps());
            }
            if (!string.IsNullOrEmpty(_fieldState.Format))
            {
                inputFilters.Add(new XactInputFilter(_fieldState.Format));
            }
            // A negative InputType means none was given; SetInputType then uses ClassText, and no
            // decimal filter is added. For ClassNumber | NumberFlagDecimal the flag bit is set, so
            // DecimalPlacesInputFilter limits the digits after the point to DecimalPlaces.
            if (_fieldState.InputType >= 0 && (_fieldState.InputType & (int)InputTypes.NumberFlagDecimal) != 0)
            {
                inputFilters.Add(new DecimalPlacesInputFilter(_fieldState.DecimalPlaces));
            }
            _editText.InputFilters = inputFilters.ToArray();
        }

        private void SetInputType()
        {
            // The state's int is cast straight to InputTypes, so it must hold valid flag bits.
            // IsSingleLine is applied in both branches.
            if(_fieldState.InputType >= 0)
            {
                _editText.InputType = (InputTypes)_fieldState.InputType;
            }
            else
            {
                _editText.InputType = (InputTypes)InputTypes.ClassText;
            }
            _editText.IsSingleLine = _fieldState.IsSingleLine;
        }

        public void OnClick(View v)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

        /// <summary>
        /// The text is read from the bound control rather than from sender. When UpdateVal returns
        /// false, the error and the listeners are left untouched.
        /// </summary>
        public void OnChange(XactEditText sender)
        {
            if (Saver.UpdateVal(_fieldState, _editText.Text))
            {
                _fieldState.Error = null;
                ShowHideError();
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        /// <summary>
        /// Losing focus redraws the error, so an error set on the state while the field had focus
        /// appears when the user leaves the field.
        /// </summary>
        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            EventListener?.OnFieldFocusChanged(_fieldState, hasFocus);
            if(!hasFocus)
            {
                ShowHideError();
            }
        }

        public void ShowHideError()
        {
            if (string.IsNullOrEmpty(_fieldState.Error))
                _editText.HideError();
            else
                _editText.ShowError(_fieldState.Error);
        }
    }
}
