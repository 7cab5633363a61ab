/*
 * Switches between a display view and an editor view with directional animations. After inflation
 * the second child becomes the Editor, and EditMode reports whether that child is showing. Setting
 * EditMode calls ShowNext only when the mode actually changes. It uses the Edit animation pair
 * when entering edit mode, the NonEdit pair when leaving, and a null animation when ShouldAnimate
 * is false.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Utilities
{
    public class EditSwitcher : ViewSwitcher
    {
        public EditSwitcher(Context context) : base(context)
        {
            Init();
        }

        public EditSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        /// <summary>
        /// Wraps an existing Java instance. Init is not run here, so Editor, ShouldAnimate and the
        /// animation ids keep their default values.
        /// </summary>
        protected EditSwitcher(System.IntPtr javaRef, Android.Runtime.JniHandleOwnership transfer)
            : base(javaRef, transfer)
        {

        }

        private void Init()
        {
            ShouldAnimate = true;
            Editor = null;

            EditInAnimation = Resource.Animation.view1_anim_up_in;
            EditOutAnimation = Resource.Animation.view2_anim_up_out;

            NonEditInAnimation = Resource.Animation.view1_anim_down_in;
            NonEditOutAnimation = Resource.Animation.view2_anim_down_out;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            // With fewer than two children, Editor stays null and setting EditMode does nothing.
            if (this.ChildCount >= 2)
            {
                Editor = this.GetChildAt(1);
            }
        }

        public bool EditMode
        {
            get
            {
                if (Editor == null || CurrentView == null)
                    return false;

                return CurrentView == Editor;
            }

            set
            {
                if (Editor == null)
                    return;

                var editMode = EditMode;
                // A request for the current mode returns early, so no animation plays and ShowNext
                // does not flip the view back.
                if ((value && editMode) || (!value && !editMode))
                    return;

                if (ShouldAnimate)
                {
                    if (!value)
                    {
                        SetInAnimation(Context, NonEditInAnimation);
                        SetOutAnimation(Context, NonEditOutAnimation);
                    }
                    else
                    {
                        SetInAnimation(Context, EditInAnimation);
                        SetOutAnimation(Context, EditOutAnimation);
                    }
                }
                else
                {
                    SetInAnimation(Context, Resource.Animation.animation_null);
                    SetOutAnimation(Context, Resource.Animation.animation_null);
                }

                // ViewSwitcher holds two children, so ShowNext alternates between the display view
                // and the Editor in either direction.
                ShowNext();
                ClearAnimation(); // because stock android doesn't
            }
        }


        public View Editor { get; set; }
        public int EditInAnimation { get; set; }
        public int EditOutAnimation { get; set; }
        public int NonEditInAnimation { get; set; }
        public int NonEditOutAnimation { get; set; }
        public bool ShouldAnimate { get; set; }
    }
}
