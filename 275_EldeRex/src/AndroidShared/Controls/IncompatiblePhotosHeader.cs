/*
 * Builds a header from an inflated layout, fills its message and its update prompt from shared
 * resource strings, and opens a store page when the prompt is tapped. All three constructors call
 * Initialize after the base constructor, so the layout exists before the texts are set. Initialize
 * receives the attributes but does not read them.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using EldeRex.AndroidShared.Utilities;


namespace EldeRex.AndroidShared.Controls
{
    /// <summary>
    /// The list header which appears when incompatible photos are loaded
    /// Indicates to the user that they need to update jalterel app or can't add anymore photos
    /// </summary>
    public class IncompatiblePhotosHeader : FrameLayout, View.IOnClickListener
    {
        public IncompatiblePhotosHeader(Context context) : 
            base(context)
        {
            Initialize(context, null);
        }

        public IncompatiblePhotosHeader(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public IncompatiblePhotosHeader(Context context, IAttributeSet attrs, int defStyle) :
            base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        private void Initialize(Context context, IAttributeSet attrs)
        {
            ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.IncompatiblePhotosHeader, this, true);

            // The texts come from the shared resources rather than from the layout.
            FindViewById<TextView>(Resource.Id.messageText).Text = Shared.Res.RS.FORM_INCOMPATIBLE_PHOTOS_ERROR;

            TextView updateNow = FindViewById<TextView>(Resource.Id.updateNowText);
            updateNow.Text = Shared.Res.RS.UPDATE_NOW;
            // Only the update prompt gets this click listener.
            updateNow.SetOnClickListener(this);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "View.IOnClickListener interface")]
        public void OnClick(View v)
        {
            // The id check limits click handling to the update prompt. The store page opened is
            // for a fixed package name.
            if (v.Id == Resource.Id.updateNowText)
            {
                PlayStoreLauncher.GoToPlayStoreForPackage(Context, "com.fendanex.jalterel");
            }
        }
    }
}
