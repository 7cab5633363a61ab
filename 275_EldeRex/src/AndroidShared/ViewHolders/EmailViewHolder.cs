/*
 * Binds an EmailFieldState to a text input that has a button beside it. Text edits go through the
 * saver and raise ValChanged only when the saver accepts them. Button presses and focus changes go
 * to the event listener. Bind clears the listeners, fills the control, sets the listeners again,
 * and then rebuilds the length and capitals filters and draws any error.
 */
using Android.Text;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class EmailViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenEditTextWithButtonChangeListener, VelroFenEditTextWithButtonListener, VelroFenEditTextWithButtonFocusListener, IErrorViewHolder
    {
        public EmailViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _editText = view.FindViewById<XactEditTextWithButton>(Resource.Id.email);
            EventListener = eventListener;
        }

        private EmailFieldState _fieldState;
        public IState State { get { return _fieldState; } }
        private XactEditTextWithButton _editText;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as EmailFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            ClearListeners();
            Saver = saver;
            _editText.Title = _fieldState.Title;
            _editText.Text = _fieldState.Val;
            // Read-only turns off TextEnabled, but the button listener is still attached in
            // SetListeners whatever ReadOnly is.
            _editText.TextEnabled = !_fieldState.ReadOnly;
            _editText.Id = _fieldState.ViewId;
            SetListeners();
            AddInputFilters();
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
            // SetListener registers this holder for button presses, which arrive in OnButtonClick.
            _editText.SetListener(this);
            _editText.SetChangeListener(this);
            _editText.SetFocusListener(this);
        }

        private void AddInputFilters()
        {
            // One array slot for each filter that applies. For example, MaxLength 50 with AllCaps
            // on gives a size of 2; with none the array is empty and earlier filters are cleared.
            var arraySize = ((_fieldState.MaxLength > 0 ? 1 : 0) + (_fieldState.AllCaps ? 1 : 0));
            var filters = new IInputFilter[arraySize];
            int index = 0;
            if (_fieldState.MaxLength > 0)
            {
                filters[index++] = new InputFilterLengthFilter(_fieldState.MaxLength);
            }
            if (_fieldState.AllCaps)
            {
                // index is 1 when the length filter took slot 0 and 0 otherwise, so the capitals
                // filter fills the last slot either way.
                filters[index] = new InputFilterAllCaps();
            }
            _editText.InputFilters = filters;
        }

        public void OnChange(XactEditTextWithButton sender)
        {
            // The error is cleared before saving, so a rejected value also leaves the state with
            // no error. The shown error is redrawn only by ShowHideError.
            _fieldState.Error = null;
            if (Saver.UpdateVal(_fieldState, _editText.Text))
            {
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        public void OnButtonClick(XactEditTextWithButton view)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

        /// <summary>
        /// This only passes the change on; the error display is not redrawn when focus is lost.
        /// </summary>
        public void OnFocusChange(XactEditTextWithButton sender, bool hasFocus)
        {
            EventListener?.OnFieldFocusChanged(_fieldState, hasFocus);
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
