/*
 * Shows a text field as an XactTextView and forwards taps to the event listener after clearing the
 * field's error. Bind copies the field's title, text, enabled state, id, click flag, optional
 * value style and line visibility onto the view, then refreshes the error display.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class TextViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, View.IOnClickListener, IErrorViewHolder
    {
        TextFieldState _fieldState;
        XactTextView _textView;

        public TextViewHolder(View view, ViewManagers.IFieldStateEventListener eventListener) : base(view)
        {
            _textView = view.FindViewById<XactTextView>(Resource.Id.xactTextView);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder
        public IState State => _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public ViewManagers.IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as TextFieldState;

            if (_fieldState == null)
                throw new ArgumentException($"{GetType().Name}Bind() arguments are invalid.");

            _textView.SetOnClickListener(null);
            Saver = saver;
            _textView.Title = _fieldState.Title;
            _textView.Text = _fieldState.Val;
            _textView.Enabled = !_fieldState.ReadOnly;
            _textView.Id = _fieldState.ViewId;
            // The listener is set before Clickable is assigned because Android's
            // SetOnClickListener makes a view clickable; assigning afterwards lets the field's
            // Clickable flag win.
            _textView.SetOnClickListener(this);
            _textView.Clickable = _fieldState.Clickable;

            // A value of -1 means no value style is applied, and the view keeps its current style.
            if (_fieldState.ValueStyleResourceIdentifier != -1)
                _textView.SetValueTextStyle(_fieldState.ValueStyleResourceIdentifier);

            _textView.LineVisible = _fieldState.IsLineVisible;

            ShowHideError();
        }
        #endregion

        #region IErrorViewHolder
        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
                _textView.ShowError(_fieldState.Error);
            else
                _textView.HideError();
        }
        #endregion

        #region IOnClickListener
        public void OnClick(View v)
        {
            // Only the stored Error is cleared; the display changes the next time ShowHideError or
            // Bind runs.
            _fieldState.Error = null;
            EventListener?.OnFieldClicked(_fieldState, null);
        }
        #endregion
    }
}
