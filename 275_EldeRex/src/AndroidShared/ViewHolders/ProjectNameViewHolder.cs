/*
 * Binds a project name field to one of two widgets: an edit text that saves each change through a
 * string saver and raises the field's ValChanged callback, or a text view whose clicks go to the
 * event listener. Bind picks the widget from AllowEditingInline, and it detaches the edit text's
 * listeners before filling it, so loading the stored text is not saved as user input.
 */
using System;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class ProjectNameViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, View.IOnClickListener, VelroFenEditTextChangeListener, VelroFenEditTextFocusListener, IErrorViewHolder
    {
        ProjectNameFieldState _fieldState;
        XactTextView _textView;
        XactEditText _editText;
        const string TextViewContentDescriptionEnd = "_text";
        const string EditTextContentDescriptionEnd = "_edit";

        public ProjectNameViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _editText = view.FindViewById<XactEditText>(Resource.Id.projectNameView);
            _textView = view.FindViewById<XactTextView>(Resource.Id.projectNameTextView);
            _textView.SetOnClickListener(this);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder
        public IState State => _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            // Both casts use as, so a field of another state type, or a saver that is not a
            // StringSaver, becomes null and is rejected just below with an ArgumentException.
            _fieldState = field as ProjectNameFieldState;
            Saver = saver as StringSaver;

            if (_fieldState == null || Saver == null)
                throw new ArgumentException($"{GetType().Name}Bind() arguments are invalid.");

            // Listeners are detached before Text is set and are only attached again in the inline
            // branch, so a text-view-mode field never receives edit text callbacks.
            ClearListeners();

            if (_fieldState.AllowEditingInline)
            {
                _editText.Visibility = ViewStates.Visible;
                _editText.Title = _fieldState.Title;
                _editText.Text = _fieldState.Val;
                _editText.Enabled = !_fieldState.ReadOnly;

                _textView.Visibility = ViewStates.Gone;

                SetListeners();
                AddInputFilters();
            }
            else
            {
                _textView.Visibility = ViewStates.Visible;

                _textView.Title = _fieldState.Title;
                _textView.Text = _fieldState.Val;
                _textView.Clickable = !_fieldState.ReadOnly;

                _editText.Visibility = ViewStates.Gone;
            }

            _textView.Id = _fieldState.ViewId;
            _editText.Id = _fieldState.EditTextViewId;

            ShowHideError();
        }

        private void ClearListeners()
        {
            _editText.SetChangeListener(null);
            _editText.SetFocusListener(null);
        }

        private void SetListeners()
        {
            _editText.SetChangeListener(this);
            _editText.SetFocusListener(this);
        }

        /// <summary>
        /// Builds an array with exactly as many slots as filters that apply and fills them in
        /// order: MaxLength 40 with AllCaps true gives the length filter at index 0 and the caps
        /// filter at index 1, while MaxLength 0 with AllCaps true gives only the caps filter at
        /// index 0.
        /// </summary>
        private void AddInputFilters()
        {
            // Max Length
            int filters = (_fieldState.MaxLength > 0 ? 1 : 0) + (_fieldState.AllCaps ? 1 : 0);

            if ( filters > 0 )
            {
                IInputFilter[] inputFilters = new IInputFilter[filters];

                int index = 0;
                if ( _fieldState.MaxLength > 0 )
                    inputFilters[index++] = new InputFilterLengthFilter(_fieldState.MaxLength);

                // index is not advanced because this is the last slot that can be filled.
                if ( _fieldState.AllCaps )
                    inputFilters[index] = new InputFilterAllCaps();

                _editText.InputFilters = inputFilters;
            }
        }
        #endregion

        #region OnClick
        public void OnClick(View v)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }
        #endregion

        #region VelroFenEditTextChangeListener
        public void OnChange(XactEditText sender)
        {
            // The error is cleared on every change, before the saver decides whether the text
            // really differs.
            _fieldState.Error = null;

            // ValChanged fires only when the saver reports that Val was replaced, so its handlers
            // see the new text.
            if (Saver.UpdateVal(_fieldState, _editText.Text))
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
        }
        #endregion

        #region VelroFenEditTextFocusListener
        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            EventListener?.OnFieldFocusChanged(_fieldState, hasFocus);
        }
        #endregion

        #region ShowHideError
        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
                _editText.ShowError(_fieldState.Error);
            else
                _editText.HideError();
        }
        #endregion
    }
}
