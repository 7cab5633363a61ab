/*
 * Binds one text note row in the notes RecyclerView and supports its expand, collapse and swipe
 * behaviour. A click on the more label asks the listener to toggle expansion, and any other click
 * on the row reports a plain item click; both pass the current adapter position. Collapsed rows
 * show at most 3 lines, and the EllipsizeTextview reports through OnEllipse whether the label is
 * needed. RunExpandAnimation and RunCollapseAnimation build the animations that
 * NotesExpansionAnimator starts.
 */
using Android.Animation;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Res;
using EldeRex.AndroidShared.Controls;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class TextNoteViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, ISwipeViewHolder, IExpandCollapseViewHolder, IEllipsizeTextviewListener
        {
        private ITextNoteViewHolderListener _itemClickListener;
        private EllipsizeTextview _textNoteTextView;
        private TextView _moreTextView;

        /// <summary>
        /// Looked up on every access; SwipeDeleteNoteCallback moves this view during a swipe and
        /// resets it afterwards.
        /// </summary>
        public View Foreground => ItemView.FindViewById(Resource.Id.foreground_layout);

        [Preserve]
        public TextNoteViewHolder(View view, ITextNoteViewHolderListener itemClickListener)
            : base(view) {

            _itemClickListener = itemClickListener;
            view.SetOnClickListener(this);
            _textNoteTextView = view.FindViewById<EllipsizeTextview>(Resource.Id.text_note);
            _textNoteTextView.SetEllipseListener(this);
            _moreTextView = view.FindViewById<TextView>(Resource.Id.more);
            _moreTextView.Text = RS.MORE;
            _moreTextView.SetOnClickListener(this);
        }

        /// <summary>
        /// The row view and the more label share this handler, so the clicked view decides which
        /// callback runs.
        /// </summary>
        public void OnClick(View v) {
            if(v == _moreTextView) {
                _itemClickListener?.ToggleItemExpansionState(base.AdapterPosition);
            } else {
                _itemClickListener?.OnTextItemClick(base.AdapterPosition);
            }
        }

        public void UpdateNoteText(string text) {
            _textNoteTextView.Text = text;
        }

        /// <summary>
        /// Sets the final state without animation: unlimited lines with the less label, or 3 lines
        /// with the more label.
        /// </summary>
        public void SetExpandedState(bool expanded) {
            if(expanded) {
                _moreTextView.Text = RS.LESS;
                _moreTextView.Visibility = ViewStates.Visible;
                _textNoteTextView.SetMaxLines(int.MaxValue);
            } else {
                _moreTextView.Text = RS.MORE;
                _moreTextView.Visibility = ViewStates.Visible;
                _textNoteTextView.RequestLayout();
                _textNoteTextView.SetMaxLines(3);
            }
        }

        /// <summary>
        /// Animates the text view's maxLines property toward int.MaxValue over 250 ms. The set is
        /// returned unstarted so the caller can attach a listener and start it.
        /// </summary>
        public AnimatorSet RunExpandAnimation() {
            var animator = ObjectAnimator.OfInt(_textNoteTextView, "maxLines", int.MaxValue);
            animator.SetDuration(250);
            var animatorSet = new AnimatorSet();
            animatorSet.Play(animator);

            return animatorSet;
        }

        /// <summary>
        /// Same as the expand set, but back to the 3-line collapsed limit.
        /// </summary>
        public AnimatorSet RunCollapseAnimation() {
            var animator = ObjectAnimator.OfInt(_textNoteTextView, "maxLines", 3);
            animator.SetDuration(250);
            var animatorSet = new AnimatorSet();
            animatorSet.Play(animator);

            return animatorSet;
        }

        /// <summary>
        /// Hides the more label when the text does not need an expandable state.
        /// </summary>
        public void OnEllipse(bool needsExpandableState) {
            _moreTextView.Visibility = needsExpandableState ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
