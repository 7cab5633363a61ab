/*
 * Binds an integer field state to one edit-text control in a recycler row and sends user edits
 * back through the saver. Bind checks the arguments and detaches this holder's listeners. It then
 * copies the title, value, enabled state and view id onto the control and reattaches the
 * listeners, so writing the text does not reach OnChange. Each text change goes to
 * Saver.UpdateVal, and a true result raises the field's ValChanged callback with its id. Clicks
 * and focus changes are passed on to the event listener.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class IntegerViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder,
        View.IOnClickListener, VelroFenEditTextChangeListener, VelroFenEditTextFocusListener,
        IErrorViewHolder
    {
        private IntegerFieldState _fieldState;
        private readonly XactEditText _editText;

        public IntegerViewHolder(View view, IFieldStateEventListener eventListener)
            : base(view)
        {
            _editText = view.FindViewById<XactEditText>(EldeRex.Resource.Id.integer_xactedittext);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder

        public Ixdalor.Helpers.States.IState State
        {
            get { return _fieldState; }
        }

        public IFieldStateSaver Saver { get; private set; }

        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(Ixdalor.Helpers.States.IFieldState field, IFieldStateSaver saver)
        {
            // The `as` cast gives null for any other field type, so a wrong state type and a null
            // saver end in the same ArgumentException.
            _fieldState = field as IntegerFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }

            // Detaching first keeps the programmatic Text assignment below from calling OnChange
            // and being saved back as if the user had typed it.
            ClearListeners();

            Saver = saver;
            _editText.Title = _fieldState.Title;
            // The stored integer is shown through ToString, and the saver turns the text back into
            // a value in OnChange.
            _editText.Text = _fieldState.Val.ToString();
            _editText.Enabled = !_fieldState.ReadOnly;
            _editText.Id = _fieldState.ViewId;

            SetListeners();
            ShowHideError();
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

        #endregion

        #region Click

        public void OnClick(View v)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

        #endregion

        #region XactEditText

        public void OnChange(XactEditText sender)
        {
            // The error is cleared before saving but not redrawn here, so a message already shown
            // stays visible until ShowHideError runs again, for example on the next Bind.
            _fieldState.Error = null;
            // The raw control text is handed to the saver unparsed, and ValChanged fires only when
            // UpdateVal returns true.
            if (Saver.UpdateVal(_fieldState, _editText.Text))
            {
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            EventListener?.OnFieldFocusChanged(_fieldState, hasFocus);
        }


        #endregion

        #region IErrorViewHolder

        /// <summary>
        /// A null or empty Error hides the message; any other text is shown on the control.
        /// </summary>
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
