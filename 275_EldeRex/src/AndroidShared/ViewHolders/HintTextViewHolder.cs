/*
 * Shows a HintTextState's title as plain text that does not respond to input. The holder has no
 * saver and no listeners.
 */
using Android.Views;
using Android.Widget;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class HintTextViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IBindableStateViewHolder
    {
        public HintTextViewHolder(View view) : base(view)
        {
            _textView = view.FindViewById<TextView>(Resource.Id.view_holders_hint_text_textview);
        }

        private HintTextState _state;
        public IState State { get { return _state; } }
        private TextView _textView;

        public void Bind(IState field)
        {
            _state = field as HintTextState;
            if (_state == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            // Any click listener left on the recycled TextView is removed, so the hint never
            // reacts to taps. A state of the wrong type throws before the view is touched.
            _textView.SetOnClickListener(null);
            _textView.Text = _state.Title;
            _textView.Id = _state.ViewId;
        }
    }
}
