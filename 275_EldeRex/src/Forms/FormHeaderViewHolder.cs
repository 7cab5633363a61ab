/*
 * Binds a form header row in a RecyclerView: a description that collapses to three lines with an
 * animated show-more/show-less toggle, and a button that switches between Complete and Edit. The
 * constructor registers a one-shot global layout listener on the description view. Once the view
 * is laid out, OnGlobalLayout records the full line count and either hides the toggle or clamps
 * the text to three lines. Update pushes bound data in and restyles the button from State, while a
 * click on that button flips State and calls the listener passed to the constructor.
 */
using System;
using Android.Animation;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Res;

namespace EldeRex.Forms
{
    public class FormHeaderViewHolder : RecyclerView.ViewHolder, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Full line count measured in OnGlobalLayout and used as the expanded target of the
        /// show-more animation; it stays 0 until the first layout pass.
        /// </summary>
        private int _descriptionTotalLineCount;
        private int _defaultMaxDescriptionLines = 3;

        public TextView DescriptionTextView { get; private set; }
        public Button ShowMoreButton { get; private set; }
        public Button CompleteEditButton { get; private set; }
        public UIState State { get; set; }
        protected Action CompleteEditListener { get; private set; }

        /// <summary>
        /// Each read of this property builds a new delegate, and it is subscribed once in the
        /// constructor. Flipping State here does not change the button text, which only
        /// SetCompleteEditButtonUI refreshes, through Update.
        /// </summary>
        private EventHandler CompleteEditClicked => (sender, e) =>
        {
            State = State == UIState.Complete ? UIState.Edit : UIState.Complete;
            CompleteEditListener?.Invoke();
        };

        private EventHandler ShowMoreClicked => (sender, e) =>
        {
            // The current label decides the direction: a SHOW_MORE label means the text is
            // collapsed, so it expands to the measured count; otherwise it collapses back to three
            // lines.
            var isShowingMore = ShowMoreButton.Text == RS.SHOW_MORE;
            ShowMoreButton.Text = isShowingMore ? RS.SHOW_LESS : RS.SHOW_MORE;
            var animationMaxLines = isShowingMore ? _descriptionTotalLineCount : _defaultMaxDescriptionLines;
            // Animates the TextView's maxLines property by name over 300 ms, for example from 3 to
            // 8 for an eight-line description.
            var animation = ObjectAnimator.OfInt(DescriptionTextView, "maxLines", animationMaxLines);
            animation.SetDuration(300);
            animation.Start();
        };

        public FormHeaderViewHolder(View itemView, Action completeEditListener) : base(itemView)
        {
            var formDescriptionLabel = itemView.FindViewById<TextView>(Resource.Id.FormDescriptionLabelTextView);
            formDescriptionLabel.Text = RS.DESCRIPTION;

            DescriptionTextView = itemView.FindViewById<TextView>(Resource.Id.FormDescriptionTextView);
            DescriptionTextView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            // Unlimited lines so the first layout measures the whole text; OnGlobalLayout then
            // clamps it.
            DescriptionTextView.SetMaxLines(int.MaxValue);

            ShowMoreButton = itemView.FindViewById<Button>(Resource.Id.FormDescriptionShowMoreButton);
            ShowMoreButton.Text = RS.SHOW_MORE;
            ShowMoreButton.Click += ShowMoreClicked;

            CompleteEditButton = itemView.FindViewById<Button>(Resource.Id.CompleteEditButton);
            CompleteEditButton.Text = RS.COMPLETE;
            State = UIState.Complete;
            CompleteEditListener = completeEditListener;
            CompleteEditButton.Click += CompleteEditClicked;
        }

        public void OnGlobalLayout()
        {
            // Removed before anything else so this runs once per registration; a later pass after
            // clamping would see at most three lines and hide the toggle.
            DescriptionTextView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            _descriptionTotalLineCount = DescriptionTextView.LineCount;

            // Descriptions of three lines or fewer need no toggle.
            if (DescriptionTextView.LineCount <= _defaultMaxDescriptionLines)
            {
                ShowMoreButton.Visibility = ViewStates.Gone;
                return;
            }

            DescriptionTextView.SetMaxLines(_defaultMaxDescriptionLines);
            ShowMoreButton.Visibility = ViewStates.Visible;
        }

        public void Update(FormGroupListAdapter.FormHeaderDisplayData displayData)
        {
            DescriptionTextView.Text = displayData.Description;
            // A completed form offers Edit, an incomplete one offers Complete.
            State = displayData.IsFormCompleted ? UIState.Edit : UIState.Complete;
            SetCompleteEditButtonUI(displayData.CompleteEditButtonEnabled, displayData.HasCompleteFormFunctionality);
        }

        /// <summary>
        /// Callers pass enabled first, then visibility. Disabled buttons are dimmed to half alpha
        /// with grey text; enabled ones are fully opaque with blue text.
        /// </summary>
        private void SetCompleteEditButtonUI(bool enabled, bool isVisible)
        {
            CompleteEditButton.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
            CompleteEditButton.Text = State == UIState.Complete ? RS.COMPLETE : RS.EDIT;
            CompleteEditButton.Enabled = enabled;
            CompleteEditButton.Alpha = enabled ? 1f : 0.5f;
            
            var completeBlueColor = new Color(ContextCompat.GetColor(CompleteEditButton.Context, Resource.Color.indicatorBlue));
            var disabledGrayColor = new Color(ContextCompat.GetColor(CompleteEditButton.Context, Resource.Color.btn_default_disabled_material_light));
            CompleteEditButton.SetTextColor(enabled ? completeBlueColor : disabledGrayColor);
        }

        public enum UIState
        {
            Complete,
            Edit
        }
    }
}
