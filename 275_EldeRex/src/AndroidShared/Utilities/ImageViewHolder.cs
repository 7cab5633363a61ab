/*
 * Pairs a label view with an image view inside a Java object.
 */
using Android.Widget;
using Java.Lang;

namespace EldeRex.AndroidShared.Utilities
{
    public class ImageViewHolder : Object
    {
        public TextView LabelView { get; set; }
        public ImageView ImageView { get; set; }
    }
}
