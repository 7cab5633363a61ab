/*
 * A Glide target that puts the loaded resource straight onto an ImageView and ignores the
 * transition argument.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using Com.Bumptech.Glide.Request.Target;
using Com.Bumptech.Glide.Request.Transition;

namespace EldeRex.AndroidShared.Glide
{
    public class SynchronousImageViewTarget : SimpleTarget
    {
        private readonly ImageView _imageView;

        public SynchronousImageViewTarget(ImageView imageView)
        {
            _imageView = imageView;
        }

        public override void OnResourceReady(Java.Lang.Object p0, ITransition p1)
        {
            // A resource that is not a Drawable becomes null, which clears the image.
            var drawable = p0 as Drawable;
            _imageView.SetImageDrawable(drawable);
        }
    }
}
