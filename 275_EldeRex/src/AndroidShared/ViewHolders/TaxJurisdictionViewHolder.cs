/*
 * Shows a tax jurisdiction field as an XactTextView whose taps are forwarded to the event
 * listener; the holder itself never changes the field's value. Bind detaches the listener, copies
 * the title, text, enabled state and id from the field, then attaches the listener again and
 * refreshes the error display.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class TaxJurisdictionViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenTextViewListener, IErrorViewHolder
    {
        TaxJurisdictionFieldState _fieldState;
        XactTextView _textView;

        public TaxJurisdictionViewHolder(View view, ViewManagers.IFieldStateEventListener eventListener) : base(view) 
        {
            _textView = view.FindViewById<XactTextView>(Resource.Id.taxJurisdictionTextView);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder
        public IState State => _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public ViewManagers.IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as TaxJurisdictionFieldState;

            if (_fieldState == null)
                throw new ArgumentException($"{GetType().Name}Bind() arguments are invalid.");

            _textView.SetListener(null);
            // The saver is stored as given, with no null or type check, and this holder never
            // calls it.
            Saver = saver;
            _textView.Title = _fieldState.Title;
            _textView.Enabled = !_fieldState.ReadOnly;
            _textView.Text = _fieldState.Val;
            _textView.Id = _fieldState.ViewId;

            // Do not want users to have to press yes on certain fields in order to dismiss the error message.
            _textView.HideErrorOnClick = false;
            _textView.SetListener(this);

            ShowHideError();
        }
        #endregion

        #region ShowHideError
        public void ShowHideError()
        {
            // A non-empty Error shows on the text view; null or empty hides it.
            if (!string.IsNullOrEmpty(_fieldState.Error))
                _textView.ShowError(_fieldState.Error);
            else
                _textView.HideError();
        }
        #endregion

        #region VelroFenTextViewListener
        /// <summary>
        /// Tapping leaves the field's Error as it is, and null is passed as the second argument to
        /// OnFieldClicked.
        /// </summary>
        public void OnClick(XactTextView view)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }
        #endregion
    }
}
