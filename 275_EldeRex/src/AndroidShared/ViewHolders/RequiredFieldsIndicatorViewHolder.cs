/*
 * Shows a required-fields label in a list row: Bind accepts only a
 * RequiredFieldsIndicatorFieldState, throwing ArgumentException for anything else, and copies its
 * title and view id onto the label.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class RequiredFieldsIndicatorViewHolder : RecyclerView.ViewHolder, IBindableStateViewHolder
    {
        RequiredFieldsIndicatorFieldState _state;
        TextView _textView;

        public RequiredFieldsIndicatorViewHolder(View view) : base(view) 
        {
            _textView = view.FindViewById<TextView>(Resource.Id.requiredFieldsIndicatorLabel);
        }

        public IState State => _state;

        #region IBindableStateViewHolder
        public void Bind(IState field)
        {
            _state = field as RequiredFieldsIndicatorFieldState;

            if (_state == null)
                throw new ArgumentException($"{GetType().Name}Bind() arguments are invalid.");

            // Removes any click listener so the label does not respond to taps.
            _textView.SetOnClickListener(null);
            _textView.Text = _state.Title;
            _textView.Id = _state.ViewId;
        }
        #endregion
    }
}
