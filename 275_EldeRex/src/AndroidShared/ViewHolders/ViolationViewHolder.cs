/*
 * Shows a violation field's text in an XactViolationTextView and forwards taps on it to the event
 * listener. Bind copies only the text, enabled state and id onto the view; it sets no title and
 * has no error display.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class ViolationViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder
    {
        ViolationFieldState _fieldState;
        XactViolationTextView _textView;

        public ViolationViewHolder(View view, IFieldStateEventListener eventListener) : base(view) 
        {
            _textView = view.FindViewById<XactViolationTextView>(Resource.Id.violationTextView);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder
        public IState State => _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as ViolationFieldState;

            if (_fieldState == null)
                throw new ArgumentException($"{GetType().Name}Bind() arguments are invalid.");

            _textView.Text = _fieldState.Val;
            _textView.Enabled = !_fieldState.ReadOnly;
            _textView.Id = _fieldState.ViewId;
            // Assigning the delegate replaces any previous one, so rebinding a recycled holder
            // does not stack handlers, and because the method reads _fieldState when tapped, it
            // reports the field bound last.
            _textView.ViolationClicked = ViolationClicked;
        }

        /// <summary>
        /// Passes null as the second argument, as the other holders in this folder do on a click.
        /// </summary>
        public void ViolationClicked(XactViolationTextView v)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

        #endregion
    }
}
