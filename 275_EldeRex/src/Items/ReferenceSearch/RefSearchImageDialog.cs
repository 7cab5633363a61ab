/*
 * Shows a reference-search parent topic's full image in a dialog and lets the user pick a hot spot
 * on it. LoadImage decodes the image from the app assets and passes it to RefSearchImageView,
 * together with a size limit taken from the screen. Once the view has measured itself it calls
 * back OnImageSizeChanged so the dialog window can be widened to fit, and it calls
 * OnHotSpotSelected when a hot spot is tapped. The chosen hot spot is kept in _currentHotSpot and
 * reported to the IOnDismissListener when the dialog closes. The listener is not saved with the
 * dialog, so it has to be set on every instance, including one the fragment manager recreates.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Shared.Project.ItemEntry;
using Shared.RefSearch;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using Point = Android.Graphics.Point;

namespace EldeRex.Items.ReferenceSearch
{
    public class RefSearchImageDialog : XactDialogFragment, RefSearchImageView.IRefSearchImageSizeListener, View.IOnClickListener
    {
        public const string FragmentTag = "RefSearchImageDialog";
        private RSParentTopic _parentTopic;
        private RefSearchImageView _imageView;
        private TextView _headerDescription;
        private ItemsData _refSearchData;
        private HotSpot _currentHotSpot;
        /// <summary>
        /// Fraction of the screen kept free on each side: 0.10 per side removes 20% of the width
        /// and 20% of the height from the image's size limit.
        /// </summary>
        private const double MarginPercentage = 0.10;
        private ImageView _exitButton;
        private IOnDismissListener _dimissListener;

        /// <summary>
        /// hs is an optional hot spot to show as already selected; null opens the image with
        /// nothing chosen.
        /// </summary>
        public static RefSearchImageDialog Create(RSParentTopic parentTopic, HotSpot hs = null)
        {
            return new RefSearchImageDialog(parentTopic, hs);
        }

        // Must have default constructor for Fragment Manager
        public RefSearchImageDialog() { }

        /// <summary>
        /// Keeps the topic and optional hot spot so that Initialize and LoadImage can use them.
        /// </summary>
        private RefSearchImageDialog(RSParentTopic parentTopic, HotSpot hs)
            : base(Resource.Layout.FragmentReferenceSearchImage)
        {
            _parentTopic = parentTopic;
            _currentHotSpot = hs;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            _refSearchData = ItemUtil.GetRefSearchData(Activity);
            // Deferred with Post so it runs after the current setup; tapping outside the dialog
            // then cancels it, and the dismissal ends in OnDismiss.
            view.Post(() =>
            {
                Dialog.SetCanceledOnTouchOutside(true);
            });

            Cancelable = true;
            _imageView = view.FindViewById<RefSearchImageView>(Resource.Id.refSearchImage);
            // Stops the parent layout from intercepting touches, so the image view receives the
            // taps that select hot spots.
            _imageView.Parent.RequestDisallowInterceptTouchEvent(true);
            _imageView.OnHotSpotSelected = OnHotSpotSelected;
            _exitButton = view.FindViewById<ImageView>(Resource.Id.exitButton);
            _exitButton.SetColorFilter(new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.blue_gray)));
            _exitButton.SetOnClickListener(this);
            _headerDescription = view.FindViewById<TextView>(Resource.Id.headerDescription);
            _headerDescription.Visibility = ViewStates.Gone;
            LoadImage(_parentTopic);

            // Small and normal screens show the image in landscape; the results fragment later
            // switches back to portrait or to unspecified.
            if (UiDisplayUtil.IsDeviceSize(ScreenLayout.SizeSmall, ScreenLayout.SizeNormal))
            {
                ((Activity)Activity).RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
        }

        /// <summary>
        /// Reports the current hot spot the same way OnDismiss does; the listener gets null if none
        /// was picked.
        /// </summary>
        public override void OnPositiveButton()
        {
            if (_dimissListener != null)
            {
                _dimissListener.OnDimiss(_currentHotSpot);
            }
        }

        // Calculate the bounds for resizing based on margins
        private void LoadImage(RSParentTopic pTopic)
        {
            _parentTopic = pTopic;
            var fullImagePath = pTopic.FullImage;

            if (fullImagePath != null)
            {
                var disp = ((Activity)Activity).WindowManager.DefaultDisplay;
                var size = new Point();
                disp.GetSize(size);
                // Example: a 1080 x 1920 display gives margins of 216 and 384, so the image may be
                // at most 864 x 1536 pixels.
                double calculatedWidthMargin = ((double)size.X) * MarginPercentage * 2;
                int reqwidth = 0 - (int)calculatedWidthMargin + size.X;
                double calculatedHeightMargin = ((double)size.Y) * MarginPercentage * 2;
                int reqHeight = 0 - (int)calculatedHeightMargin + size.Y;

                Bitmap bitmap = BitmapFactory.DecodeStream(Activity.Assets.Open(System.IO.Path.Combine(ReferenceSearchModel.RefSearchFolder, fullImagePath)));
                _imageView.Initialize(pTopic, bitmap, this, reqwidth, reqHeight);
                // At this point the view has not been measured, so CalcHotSpots only loads the
                // original hot spots; the scaled ones are built later in OnMeasure.
                _imageView.CalcHotSpots();

                if (_currentHotSpot != null)
                {
                    // SetHotSpot posts its work, so the preselection is applied only once the
                    // scaled hot spots exist.
                    _imageView.SetHotSpot(_currentHotSpot);
                }
            }
        }

        /// <summary>
        /// Called by the image view on a tap or a preselection: shows the hot spot's header
        /// description above the image and remembers the hot spot for the dismiss listener.
        /// </summary>
        private void OnHotSpotSelected(HotSpot hs)
        {
            var header = _refSearchData.GetRSParentHeader(hs.Code);
            _headerDescription.Text = header.Desc;
            _headerDescription.Visibility = ViewStates.Visible;
            _currentHotSpot = hs;
            _imageView.Invalidate();
            _imageView.RequestFocus();
        }

        /// <summary>
        /// Called by the image view after it measures a new scaled size. The window is set to the
        /// image width plus 16 dp rounded to pixels (at density 2.0, 32.5 becomes 32), while the
        /// height keeps the window's current value.
        /// </summary>
        public void OnImageSizeChanged(int width, int height)
        {
            var dp = Activity.Resources.DisplayMetrics;
            int marginPixels = (int)(16 * dp.Density + 0.5);
            var layoutParams = new WindowManagerLayoutParams();
            var window = Dialog.Window;
            layoutParams.CopyFrom(window.Attributes);
            layoutParams.Width = width + marginPixels;

            // The dialog is shown first if it is not yet up, and the new size is applied
            // afterwards.
            if (!Dialog.IsShowing)
            {
                Dialog.Show();
            }

            window.Attributes = layoutParams;
        }

        public void SetDismissListener(IOnDismissListener listener)
        {
            _dimissListener = listener;
        }

        /// <summary>
        /// Every dismissal passes the current hot spot, or null if none was picked, to the
        /// listener.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);

            if (_dimissListener != null)
            {
                _dimissListener.OnDimiss(_currentHotSpot);
            }
        }

        public void OnClick(View v)
        {
            if (v ==_exitButton)
            {
                Dismiss();
            }
        }

        /// <summary>
        /// Implemented by the results fragment, which treats a null hot spot as the dialog closing
        /// without a choice.
        /// </summary>
        public interface IOnDismissListener
        {
            void OnDimiss(HotSpot hs);
        }
    }
}
