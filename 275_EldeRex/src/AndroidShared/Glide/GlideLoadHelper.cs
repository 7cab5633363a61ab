/*
 * Loads an image file into an ImageView with Glide, using a cross-fade and an error placeholder
 * drawable.
 */
using Android.Content;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Signature;
using Java.IO;

namespace EldeRex.AndroidShared.Glide
{
    public static class GlideLoadHelper
    {
        public static void LoadImage(Context context, string imagePath, ImageView target)
        {
            var imageFile = new File(imagePath);

            // The file's last-modified time is the cache signature. A file rewritten at the same
            // path therefore gets a new cache key and is reloaded rather than served from the
            // cache.
            var options = new RequestOptions()
                .InvokeSignature(new ObjectKey(imageFile.LastModified()))
                .Error(Resource.Drawable.thumbnail_loadingerror);

            Com.Bumptech.Glide.Glide.With(context)
                .Load(imageFile)
                .Listener(new GlideForceCrossfadeListener())
                .Apply(options)
                .Into(target);
        }
    }
}
