/*
 * An abstract base for the project-editing screens that ties data loading and saving to the
 * fragment lifecycle. Each resume calls the subclass's LoadData and marks the data as loaded. A
 * later pause calls SaveData only once that load has happened and no estimate is being deleted.
 * After the host activity is created, it asks the activity to refresh its action bar title and
 * then runs the subclass's ActivityCreated hook. It also reports fade-in timing to the activity's
 * drawer and offers helpers for title-change events and hiding the keyboard.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;

using Shared.Res;
using Shared.Logging;

using EldeRex.AndroidShared.Interfaces;


namespace EldeRex.AndroidShared.Project
{
    public abstract class BaseEditProjectFragment : Android.Support.V4.App.Fragment
    {
        public static readonly string LoadingDialogFragmentTag = "loading_dialog_fragment_tag";

	    // Fragments must provide their own title to be used by the ActionBar.
	    public abstract string Title { get; }

        // Fragments must provide their own content description to be used by ToolBar.
        public abstract int ContentDescriptionResId { get; }

        public abstract string Tag { get; }

		public bool IsDeletingEstimate { get; set;}

        public bool IsDataLoaded { get; set; }

        public bool IsSubFragment { get; protected set; }

        public event Action OnTitleChanged;

        protected BaseEditProjectFragment ()
        {
            IsDeletingEstimate = false;
        }

        protected BaseEditProjectFragment(IntPtr javaRef, Android.Runtime.JniHandleOwnership transfer) : base(javaRef, transfer)
        {
        }

        /// <summary>
        /// Setting RetainInstance keeps the same fragment object, with its fields such as
        /// IsDataLoaded and IsDeletingEstimate, across configuration changes such as rotation.
        /// </summary>
        public override void OnCreate (Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            RetainInstance = true;
        }

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
            (Activity as IActionBarTitleUpdater)?.UpdateActionBarTitle();
			ActivityCreated( savedInstanceState );
		}

        public override void OnResume()
        {
            base.OnResume();
            LoadData();
            // The flag is set only after LoadData returns, so a pause that happens before the
            // first load never calls SaveData over data that was never read.
            IsDataLoaded = true;
        }

		public override void OnPause ()
		{
			base.OnPause ();

            // While IsDeletingEstimate is true, pausing skips the save.
            if ( !IsDeletingEstimate && IsDataLoaded )
            {
                SaveData();
			}
		}
			
        public override Animation OnCreateAnimation(int transit, bool enter, int nextAnim)
        {
            // Only the platform fade-in animation is handled here; any other animation goes to the
            // default handling.
            if (nextAnim == Android.Resource.Animation.FadeIn)
            {
                var animation = AnimationUtils.LoadAnimation(Activity, nextAnim);

                // On entering, the drawer is given the animation's duration so it can finish its
                // own work when the fade ends.
                if (enter)
                    (Activity as BaseEditProjectActivity)?.Drawer?.FragmentChangeEnded(animation.Duration);
                return animation;
            }
            else
                return base.OnCreateAnimation(transit, enter, nextAnim);
        }

		protected virtual void ActivityCreated( Bundle savedInstanceState ) {}

        protected abstract void LoadData();
        public abstract void SaveData();

        protected void NotifyTitleChanged()
        {
            // The event is null when nothing has subscribed, so the call is skipped.
            OnTitleChanged?.Invoke();
        }

        protected void CloseKeyboard()
        {
            // Hiding needs the focused view's window token, so when no view has focus or the
            // fragment is detached, the method does nothing.
            var focusedView = Activity?.CurrentFocus;
            if (focusedView != null)
            {
                var inputManager = Context?.GetSystemService(Context.InputMethodService) as InputMethodManager;
                inputManager?.HideSoftInputFromWindow(focusedView.WindowToken, HideSoftInputFlags.None);
            }
        }
    }
}
