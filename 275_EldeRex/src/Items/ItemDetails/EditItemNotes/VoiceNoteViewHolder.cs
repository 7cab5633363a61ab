/*
 * Drives one voice-note row in a RecyclerView. Its child views are found once, and clicks and
 * seek-bar touches are forwarded to an IVoiceNoteViewHolderListener along with the adapter
 * position. Setters push title, timestamp, playback progress, playing state and loading state onto
 * the views. Collapsed, the row shows one play button; expanded, it shows the seek bar, a second
 * play/pause button, delete and edit. Expand and collapse can be applied instantly or through an
 * AnimatorSet that the caller must start.
 */
using System;
using Android.Animation;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using static System.String;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class VoiceNoteViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, IExpandCollapseViewHolder, ISwipeViewHolder,
        SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Looked up on every access rather than cached.
        /// </summary>
        public View Foreground => ItemView.FindViewById(Resource.Id.foreground_container);
        /// <summary>
        /// The expand icon sits at 0 degrees when expanded and 180 when collapsed; both the instant
        /// setters and the animations use these two values.
        /// </summary>
        const float ExpandRotationValue = 0;
        const float CollapseRotationValue = 180;
        /// <summary>
        /// One interpolator instance is shared by every animator this holder builds.
        /// </summary>
        DecelerateInterpolator _interpolator;
        IVoiceNoteViewHolderListener _itemClickListener;
        TextView _timeStamp;
        TextView _voiceNoteTitleView;
        ImageView _voicePlayButton;
        ProgressBar _progressBar;
        SeekBar _voiceNoteSeekBar;
        ImageView _expandCollapseIcon;
        ImageView _voicePlayPauseExpandedButton;
        ImageView _deleteIcon;
        ImageView _editIcon;

        public VoiceNoteViewHolder(ViewGroup view, IVoiceNoteViewHolderListener itemClickListener) : base(view)
        {
            _itemClickListener = itemClickListener;
            _timeStamp = view.FindViewById<TextView>(Resource.Id.voice_note_date);
            _voiceNoteTitleView = view.FindViewById<TextView>(Resource.Id.voice_note_title);
            _voicePlayButton = view.FindViewById<ImageView>(Resource.Id.voice_note_play_button);
            _voiceNoteSeekBar = view.FindViewById<SeekBar>(Resource.Id.voice_note_seekbar);
            _voicePlayPauseExpandedButton = view.FindViewById<ImageView>(Resource.Id.voice_note_expanded_play_button);
            _expandCollapseIcon = view.FindViewById<ImageView>(Resource.Id.expand_icon_container_recycler);
            _deleteIcon = view.FindViewById<ImageView>(Resource.Id.voice_note_delete_button);
            _editIcon = view.FindViewById<ImageView>(Resource.Id.voice_note_edit_button);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.voice_note_progressbar);
            // Bound only after every lookup above, since the listener set-up touches those fields.
            BindClickListeners();
            _interpolator = new DecelerateInterpolator();
        }

        public void OnClick(View v)
        {
            // A negative AdapterPosition means the holder has no bound position, so the click is
            // dropped rather than sending an invalid index.
            if (AdapterPosition < 0) return;
            // Both play buttons toggle playback. Any other registered view, which in practice is
            // the row itself, toggles expansion.
            if (v == _voicePlayButton) _itemClickListener?.ChangePlayBack(AdapterPosition);
            else if (v == _deleteIcon) _itemClickListener?.DeleteItemClick(AdapterPosition);
            else if (v == _editIcon) _itemClickListener?.EditItemClick(AdapterPosition);
            else if (v == _voicePlayPauseExpandedButton) _itemClickListener?.ChangePlayBack(AdapterPosition);
            else _itemClickListener?.ToggleItemExpansionState(AdapterPosition);
        }

        public void SetTimeStamp(DateTime date)
        {
            // The "d" and "t" formats give the current culture's short date and short time, joined
            // after a leading space.
            var dateHeaderText = Format(" {0} {1}", date.ToString("d"), date.ToString("t"));
            _timeStamp.Text = dateHeaderText;
        }

        public void UpdateTitleText(string title)
        {
            _voiceNoteTitleView.Text = title;
        }

        public void UpdatePlaybackProgress(float percent)
        {
            // percent is a fraction, so 0.42 becomes 42. This mirrors the division by 100 in
            // OnStopTrackingTouch.
            _voiceNoteSeekBar.Progress = (int)(percent * 100);
        }

        /// <summary>
        /// Applies the final expanded look with no animation. SetCollapseState is its collapsed
        /// counterpart.
        /// </summary>
        public void SetExpandedState()
        {
            UpdateViewVisibility(true);
            _expandCollapseIcon.Rotation = ExpandRotationValue;
        }

        public void SetCollapseState()
        {
            UpdateViewVisibility(false);
            _expandCollapseIcon.Rotation = CollapseRotationValue;
        }

        /// <summary>
        /// Loading shows the spinner and dims and disables the expanded controls; the collapsed
        /// play button is not touched.
        /// </summary>
        public void SetLoading(bool loading)
        {
            if (loading)
            {
                _progressBar.Visibility = ViewStates.Visible;
                SetLoadingState();
            }
            else
            {
                _progressBar.Visibility = ViewStates.Gone;
                RemoveLoadingState();
            }
        }

        public void HasVoiceNote(bool hasNote)
        {
            // SetLoading(false) re-enables the seek bar, so calling this after it is what keeps
            // the bar disabled.
            _voiceNoteSeekBar.Enabled = hasNote;
        }


        public void UpdatePlayingState(bool isPlaying)
        {
            // Both play buttons are kept in the same Activated state so whichever is visible
            // matches playback.
            _voicePlayButton.Activated = isPlaying;
            _voicePlayPauseExpandedButton.Activated = isPlaying;
        }

        // Animations
        private void UpdateViewVisibility(bool expanded)
        {
            // The expanded and collapsed sets are exact opposites: the seek bar, play/pause,
            // delete and edit buttons against the single play button.
            if (expanded)
            {
                _voiceNoteSeekBar.Visibility = ViewStates.Visible;
                _voicePlayPauseExpandedButton.Visibility = ViewStates.Visible;
                _deleteIcon.Visibility = ViewStates.Visible;
                _editIcon.Visibility = ViewStates.Visible;
                _voicePlayButton.Visibility = ViewStates.Gone;
            }
            else
            {
                _voiceNoteSeekBar.Visibility = ViewStates.Gone;
                _voicePlayPauseExpandedButton.Visibility = ViewStates.Gone;
                _deleteIcon.Visibility = ViewStates.Gone;
                _editIcon.Visibility = ViewStates.Gone;
                _voicePlayButton.Visibility = ViewStates.Visible;
            }
        }

        private void BindClickListeners()
        {
            // Clicking the row itself falls through to the expansion toggle in OnClick.
            ItemView?.SetOnClickListener(this);
            _voicePlayButton?.SetOnClickListener(this);
            _deleteIcon?.SetOnClickListener(this);
            _editIcon?.SetOnClickListener(this);
            _voicePlayPauseExpandedButton?.SetOnClickListener(this);
            // Unlike the calls above, this one has no null check, so the seek bar must exist in
            // the layout.
            _voiceNoteSeekBar.SetOnSeekBarChangeListener(this);
        }

        /// <summary>
        /// Disabled views are drawn at half alpha; RemoveLoadingState restores full alpha.
        /// </summary>
        private void SetLoadingState()
        {
            SetViewDisabled(_deleteIcon);
            SetViewDisabled(_editIcon);
            SetViewDisabled(_voicePlayPauseExpandedButton);
            SetViewDisabled(_voiceNoteSeekBar);
        }

        private void RemoveLoadingState()
        {
            SetViewEnabled(_deleteIcon);
            SetViewEnabled(_editIcon);
            SetViewEnabled(_voicePlayPauseExpandedButton);
            SetViewEnabled(_voiceNoteSeekBar);
        }

        private void SetViewDisabled(View view)
        {
            view.Enabled = false;
            view.Alpha = 0.5f;
        }

        private void SetViewEnabled(View view)
        {
            view.Enabled = true;
            view.Alpha = 1f;
        }

        /// <summary>
        /// Sets the start frame for the expand animation: the expanded views become visible but
        /// flattened to scaleY 0.1 and transparent.
        /// </summary>
        private void SetExpandAnimationState()
        {
            UpdateViewVisibility(true);
            _voiceNoteSeekBar.ScaleY = 0.1f;
            _voiceNoteSeekBar.Alpha = 0;
            _voicePlayButton.Alpha = 1;
            _voicePlayButton.ScaleX = 1;
            _voicePlayPauseExpandedButton.ScaleY = 0.1f;
            _voicePlayPauseExpandedButton.Alpha = 0;
            _deleteIcon.ScaleY = 0.1f;
            _deleteIcon.Alpha = 0;
            _editIcon.ScaleY = 0.1f;
            _editIcon.Alpha = 0;
        }

        /// <summary>
        /// Sets the start frame for the collapse animation: the collapsed play button is visible
        /// but transparent and squeezed to scaleX 0.1.
        /// </summary>
        private void SetCollapseAnimationState()
        {
            UpdateViewVisibility(false);
            _voiceNoteSeekBar.ScaleY = 1f;
            _voiceNoteSeekBar.Alpha = 1;
            _voicePlayButton.Alpha = 0f;
            _voicePlayButton.ScaleX = 0.1f;
            _voicePlayPauseExpandedButton.ScaleY = 1f;
            _voicePlayPauseExpandedButton.Alpha = 1;
            _deleteIcon.ScaleY = 1f;
            _deleteIcon.Alpha = 1f;
            _editIcon.ScaleY = 1f;
            _editIcon.Alpha = 1f;
        }

        /// <summary>
        /// Returns the set without starting it, so the caller must call Start. The instant start
        /// state has already been applied.
        /// </summary>
        public AnimatorSet RunCollapseAnimation()
        {
            SetCollapseAnimationState();
            var animator = new AnimatorSet();

            // The icon turns from 0 to 180 degrees over 175 ms; the play-button fade and scale
            // take 250 ms.
            var rotationAnimation = ObjectAnimator.OfFloat(_expandCollapseIcon, "rotation", ExpandRotationValue, CollapseRotationValue);
            rotationAnimation.SetDuration(175);

            // Expand Button
            var rightPlayAlphaAnimation = ObjectAnimator.OfFloat(_voicePlayButton, "alpha", 0f, 1f);
            rightPlayAlphaAnimation.SetDuration(250);
            var rightPlayScaleAnimation = ObjectAnimator.OfFloat(_voicePlayButton, "scaleX", 0.1f, 1f);
            rightPlayScaleAnimation.SetInterpolator(_interpolator);
            rightPlayScaleAnimation.SetDuration(250);

            // Slider
            var scaleAnimation = ObjectAnimator.OfFloat(_voiceNoteSeekBar, "scaleY", 1f, 0f);
            scaleAnimation.SetInterpolator(_interpolator);
            scaleAnimation.SetDuration(175);
            var sliderAlpha = ObjectAnimator.OfFloat(_voiceNoteSeekBar, "alpha", 1, 0);
            sliderAlpha.SetDuration(175);

            // Play Icon End
            var rightPlayEndScaleAnimation = ObjectAnimator.OfFloat(_voicePlayPauseExpandedButton, "scaleY", 1f, 0f);
            rightPlayEndScaleAnimation.SetInterpolator(_interpolator);
            rightPlayEndScaleAnimation.SetDuration(175);
            var rightPlayEndAlphaAnimation = ObjectAnimator.OfFloat(_voicePlayPauseExpandedButton, "alpha", 1, 0);
            rightPlayEndAlphaAnimation.SetDuration(175);

            // Delete Icon
            var deleteFadeAnimation = ObjectAnimator.OfFloat(_deleteIcon, "alpha", 1f, 0f);
            deleteFadeAnimation.SetDuration(175);
            var deleteScaleAnimation = ObjectAnimator.OfFloat(_deleteIcon, "scaleY", 1f, 0f);
            deleteScaleAnimation.SetInterpolator(_interpolator);
            deleteScaleAnimation.SetDuration(175);

            // Edit Icon
            var editFadeAnimation = ObjectAnimator.OfFloat(_editIcon, "alpha", 1f, 0f);
            editFadeAnimation.SetDuration(175);
            var editScaleAnimation = ObjectAnimator.OfFloat(_editIcon, "scaleY", 1f, 0f);
            editScaleAnimation.SetInterpolator(_interpolator);
            editScaleAnimation.SetDuration(175);

            animator.PlayTogether(rotationAnimation, rightPlayAlphaAnimation, rightPlayScaleAnimation);
            animator.PlayTogether(scaleAnimation, sliderAlpha);
            animator.PlayTogether(rightPlayEndScaleAnimation, rightPlayEndAlphaAnimation, deleteFadeAnimation, deleteScaleAnimation, editFadeAnimation, editScaleAnimation);

            // This chain makes the seek-bar scale wait until the 175 ms rotation has finished,
            // after the PlayTogether groups above are linked.
            animator.Play(scaleAnimation).With(editScaleAnimation).After(rotationAnimation).With(rightPlayAlphaAnimation);

            return animator;
        }

        /// <summary>
        /// Mirrors the collapse animation: it sets the start frame, builds the animators and
        /// returns the set unstarted.
        /// </summary>
        public AnimatorSet RunExpandAnimation()
        {
            SetExpandAnimationState();
            var animator = new AnimatorSet();

            // Runs from 180 back to 0 degrees, the reverse of the collapse rotation.
            var rotationAnimation = ObjectAnimator.OfFloat(_expandCollapseIcon, "rotation", CollapseRotationValue, ExpandRotationValue);
            rotationAnimation.SetDuration(175);

            // Expand Button
            var rightPlayAlphaAnimation = ObjectAnimator.OfFloat(_voicePlayButton, "alpha", 1f, 0f);
            rightPlayAlphaAnimation.SetDuration(250);
            var rightPlayScaleAnimation = ObjectAnimator.OfFloat(_voicePlayButton, "scaleX", 1f, 0f);
            rightPlayScaleAnimation.SetInterpolator(_interpolator);
            rightPlayScaleAnimation.SetDuration(250);

            // Slider
            var scaleAnimation = ObjectAnimator.OfFloat(_voiceNoteSeekBar, "scaleY", 0.1f, 1f);
            scaleAnimation.SetInterpolator(_interpolator);
            scaleAnimation.SetDuration(175);
            var sliderAlpha = ObjectAnimator.OfFloat(_voiceNoteSeekBar, "alpha", 0f, 1);
            sliderAlpha.SetDuration(175);

            // Play Icon End
            var rightPlayEndScaleAnimation = ObjectAnimator.OfFloat(_voicePlayPauseExpandedButton, "scaleY", 0.1f, 1f);
            rightPlayEndScaleAnimation.SetDuration(175);
            var rightPlayEndAlphaAnimation = ObjectAnimator.OfFloat(_voicePlayPauseExpandedButton, "alpha", 0.1f, 1f);
            rightPlayEndScaleAnimation.SetInterpolator(_interpolator);
            rightPlayEndAlphaAnimation.SetDuration(175);

            // Delete Icon
            var deleteFadeAnimation = ObjectAnimator.OfFloat(_deleteIcon, "alpha", 0.1f, 1f);
            deleteFadeAnimation.SetDuration(175);
            var deleteScaleAnimation = ObjectAnimator.OfFloat(_deleteIcon, "scaleY", 0.1f, 1f);
            deleteScaleAnimation.SetInterpolator(_interpolator);
            deleteScaleAnimation.SetDuration(175);

            // Edit Icon
            var editFadeAnimation = ObjectAnimator.OfFloat(_editIcon, "alpha", 0.1f, 1f);
            editFadeAnimation.SetDuration(175);
            var editScaleAnimation = ObjectAnimator.OfFloat(_editIcon, "scaleY", 0.1f, 1f);
            editScaleAnimation.SetInterpolator(_interpolator);
            editScaleAnimation.SetDuration(175);

            animator.PlayTogether(rotationAnimation, rightPlayAlphaAnimation, rightPlayScaleAnimation);
            animator.PlayTogether(scaleAnimation, sliderAlpha);
            animator.PlayTogether(rightPlayEndScaleAnimation, rightPlayEndAlphaAnimation, deleteFadeAnimation, deleteScaleAnimation, editFadeAnimation, editScaleAnimation);
            // As in the collapse set, the seek-bar scale is held back until the rotation ends.
            animator.Play(scaleAnimation).With(editScaleAnimation).After(rotationAnimation);

            return animator;
        }

        /// <summary>
        /// Left empty: progress is reported only when the drag ends, not on each change.
        /// </summary>
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            // Tells the listener a drag has begun; no position is passed.
            _itemClickListener?.SeekStarted();
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
            // Turns the bar's 0 to 100 progress back into a fraction, for example 42 becomes 0.42,
            // the inverse of UpdatePlaybackProgress.
            _itemClickListener?.SeekBarChange(AdapterPosition, (float)seekBar.Progress / 100);
        }
    }
}
