/*
 * Shows the carpet style flyout by inflating its layout into this RelativeLayout and listening for
 * taps on the cuts button. A tap opens the SketchFlooringCuts dialog through the hosting
 * activity's support fragment manager and records a carpet-cuts analytics event.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.Logging.AnalyticsLogging;
using FeatureLogging = Shared.Logging.AnalyticsLogging.FeatureLogging;

namespace EldeRex.Sketch.SketchTools
{
    public class CarpetFlyout : RelativeLayout, View.IOnClickListener
    {
        private const string SketchFlooringCutsDialog = ".SketchFlooringCuts";

        #region Constructors

        public CarpetFlyout(Context context) : base(context)
        {
            Initialize();
        }

        public CarpetFlyout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public CarpetFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        #endregion

        /// <summary>
        /// Initialize the view and wire up ui events
        /// </summary>
        private void Initialize()
        {
            // inflate the view
            var inflater = Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>();
            // Passing true attaches the inflated views to this layout, so the FindViewById call
            // that follows can find the cuts button.
            inflater.Inflate(Resource.Layout.carpet_style_flyout, this, true);

            var cutsBaseView = FindViewById(Resource.Id.carpet_cuts_button);
            // The view itself is the listener, so OnClick must filter by view id.
            cutsBaseView.SetOnClickListener(this);
        }

        /// <summary>
        /// Carpet Flyout management of ui events
        /// </summary>
        /// <param name="view"></param>
        public void OnClick(View view)
        {
            if (view.Id == Resource.Id.carpet_cuts_button)
            {
                var cutsDialog = SketchFlooringCuts.Create();

                // This cast requires the view's Context to be an AppCompatActivity, because the
                // dialog needs its support fragment manager.
                var supportFragmentManager = ((FragmentActivity) Context.JavaCast<AppCompatActivity>()).SupportFragmentManager;
                // The tag names the dialog fragment within the fragment manager.
                cutsDialog.Show(supportFragmentManager, SketchFlooringCutsDialog);

                FeatureLogging.SketchLogger.CarpetCutsSelected();
            }
        }
    }
}
