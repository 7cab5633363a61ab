/*
 * Shows one image full screen on a black background, loaded with Glide from a URI carried in the
 * launching intent. GetIntent builds that intent, and OnCreate reads the URI back under the same
 * key. Every touch on the image passes through OnTouch, which tracks whether a second finger
 * joined the gesture, and then goes to a GestureDetector. A one-finger fling slides the image away
 * by the fling velocity, and the end of that animation closes the activity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide.Request;
using Android.Net;
using Android.Support.V7.App;
using Com.Bumptech.Glide;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Glide;
using Com.Bumptech.Glide.Load.Engine;
using Android.Animation;

namespace EldeRex.AndroidShared.Activities
{
    [Activity(Label = "ZoomableImageActivity")]
    public class ZoomableImageActivity : AppCompatActivity, GestureDetector.IOnGestureListener, Animator.IAnimatorListener, View.IOnTouchListener
    {
        /// <summary>
        /// Extra key written by GetIntent and read by SetupImageFromIntent; the two must match or
        /// no image loads.
        /// </summary>
        const string ImageUriKey = "ImageUri";
        ZoomableImageView _image;
        GestureDetector _gestureDetector;
        /// <summary>
        /// Reset on the first finger's Down and set on any later pointer going down, so OnFling can
        /// ignore flings that end a pinch.
        /// </summary>
        bool _isTwoFingerGesture;

        /// <summary>
        /// The cast to IParcelable makes PutExtra store the URI as a parcelable, which matches
        /// GetParcelableExtra on the reading side.
        /// </summary>
        public static Intent GetIntent(Context context, Uri uri)
        {
            var intent = new Intent(context, typeof(ZoomableImageActivity));
            intent.PutExtra(ImageUriKey, (IParcelable) uri);
            return intent;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _image = new ZoomableImageView(this);
            _image.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // This activity is its own listener, and the detector is fed only from OnTouch.
            _gestureDetector = new GestureDetector(this, this);
            _image.SetOnTouchListener(this);

            SetContentView(_image);
            Window.DecorView.SetBackgroundColor(Color.Black);

            SetupImageFromIntent();
        }

        void SetupImageFromIntent()
        {
            // Without the extra nothing is requested and the view stays empty.
            if (Intent.HasExtra(ImageUriKey))
            {
                var uri = (Uri) Intent.GetParcelableExtra(ImageUriKey);

                var options = new RequestOptions()
                    .InvokeDiskCacheStrategy(DiskCacheStrategy.All);

                Com.Bumptech.Glide.Glide.With(this)
                    .Load(uri)
                    .Apply(options)
                    .Into(new SynchronousImageViewTarget(_image));
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Down can be compared through Action, but PointerDown needs ActionMasked because
            // Action also carries the pointer index in its upper bits.
            if (e.Action == MotionEventActions.Down)
            {
                _isTwoFingerGesture = false;
            }
            else if (e.ActionMasked == MotionEventActions.PointerDown)
            {
                _isTwoFingerGesture = true;
            }

            _gestureDetector.OnTouchEvent(e);
            // Returning true claims the gesture, so its later Move and Up events keep arriving
            // here.
            return true;
        }

        public bool OnDown(MotionEvent e)
        {
            return true;
        }

        /// <summary>
        /// The velocity in pixels per second is used directly as a distance, so a 3000 px/s fling
        /// moves the image 3000 px. With this class as listener, OnAnimationEnd then finishes the
        /// activity. Two-finger flings return false and start no animation.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (!_isTwoFingerGesture)
            {
                _image
                    .Animate()
                    .TranslationXBy(velocityX)
                    .TranslationYBy(velocityY)
                    .SetListener(this);
                return true;
            }

            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return false;
        }

        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationEnd(Animator animation)
        {
            Finish();
        }

        public void OnAnimationRepeat(Animator animation)
        {
        }

        public void OnAnimationStart(Animator animation)
        {
        }
    }
}
