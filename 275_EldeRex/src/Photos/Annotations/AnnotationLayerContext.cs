/*
 * Describes how a photo fits in the view: the view size, the bitmap's native size and the
 * rectangle where the photo appears once it is scaled to fit and centred. From these it derives
 * the scale between two such layouts, the canvas size that shows the photo at native resolution
 * and the offset that centres the photo in it. Store and Retrieve save and restore its fields in a
 * Bundle.
 */
using Android.Graphics;
using Android.OS;
using System;

namespace EldeRex.Photos.Annotations
{
    public class AnnotationLayerContext
    {
        public int ImageViewWidth { get; set; }

        public int ImageViewHeight { get; set; }

        /// <summary>
        /// The default of 1 keeps CalcDisplayedSize from dividing by zero before the real size is
        /// set.
        /// </summary>
        public int BitmapWidth { get; set; } = 1;

        public int BitmapHeight { get; set; } = 1;

        public Rect DisplayedRect = new Rect();

        public int LineWidth { get; set; }

        public float GetXScaleFromDisplayedImage(AnnotationLayerContext previous)
        {
            return ((float)DisplayedRect.Width()) / ((float)previous.DisplayedRect.Width());
        }

        public int GetXScaleImageViewWidthFromBitmapWidth()
        {
            // Scales the view width by bitmap pixels per displayed pixel, rounding up so the
            // canvas is never narrower than needed.
            return (int)Math.Ceiling(ImageViewWidth * (((float)BitmapWidth) / ((float)DisplayedRect.Width())));
        }

        public float GetLeftOfCenteredBitmapRelativeToSize(float width)
        {
            // Centres the bitmap within the given width: a 4000 wide bitmap in a 4000 wide canvas
            // gives 0.
            return (width - BitmapWidth) / 2f;
        }

        public float GetYScaleFromDisplayedImage(AnnotationLayerContext previous)
        {
            return ((float)DisplayedRect.Height()) / ((float)previous.DisplayedRect.Height());
        }

        public int GetYScaleImageViewHeightFromBitmapHeight()
        {
            return (int)Math.Ceiling(ImageViewHeight * (((float)BitmapHeight) / ((float)DisplayedRect.Height())));
        }

        public float GetTopOfCenteredBitmapRelativeToSize(float height)
        {
            return (height - BitmapHeight) / 2f;
        }

        public void CalcDisplayedSize()
        {
            // Fit-inside scaling uses the smaller ratio so the whole photo stays visible. Example:
            // a 1000x2000 view and a 4000x3000 photo give a ratio of 0.25 and a 1000x750 image,
            // offsets 0 and 625, and a rectangle from (0,625) to (1000,1375).
            float ratio = Math.Min((float)ImageViewWidth / BitmapWidth, (float)ImageViewHeight / BitmapHeight);

            int scaledBitmapWidth = (int)(BitmapWidth * ratio);
            int scaledBitmapHeight = (int)(BitmapHeight * ratio);
            // When the photo exactly fills a side the offset is 0; otherwise it is half of the
            // leftover space, truncated.
            int leftOffset = (ImageViewWidth == scaledBitmapWidth) ? 0 : (ImageViewWidth - scaledBitmapWidth) / 2;
            int topOffset = (ImageViewHeight == scaledBitmapHeight) ? 0 : (ImageViewHeight - scaledBitmapHeight) / 2;
            DisplayedRect.Left = leftOffset;
            DisplayedRect.Right = leftOffset + scaledBitmapWidth;
            DisplayedRect.Top = topOffset;
            DisplayedRect.Bottom = topOffset + scaledBitmapHeight;
        }

        public void Store(Bundle bundle, string uniqueKey)
        {
            bundle.PutInt(uniqueKey + "ivw", ImageViewWidth);
            bundle.PutInt(uniqueKey + "ivh", ImageViewHeight);
            bundle.PutInt(uniqueKey + "dl", DisplayedRect.Left);
            bundle.PutInt(uniqueKey + "dt", DisplayedRect.Top);
            bundle.PutInt(uniqueKey + "dr", DisplayedRect.Right);
            bundle.PutInt(uniqueKey + "db", DisplayedRect.Bottom);
            bundle.PutInt(uniqueKey + "ixvivan", BitmapWidth);
            bundle.PutInt(uniqueKey + "bmh", BitmapHeight);
            bundle.PutInt(uniqueKey + "lineWidth", LineWidth);
        }

        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            ImageViewWidth = bundle.GetInt(uniqueKey + "ivw");
            ImageViewHeight = bundle.GetInt(uniqueKey + "ivh");
            DisplayedRect.Left = bundle.GetInt(uniqueKey + "dl");
            DisplayedRect.Top = bundle.GetInt(uniqueKey + "dt");
            DisplayedRect.Right = bundle.GetInt(uniqueKey + "dr");
            DisplayedRect.Bottom = bundle.GetInt(uniqueKey + "db");
            BitmapWidth = bundle.GetInt(uniqueKey + "ixvivan");
            BitmapHeight = bundle.GetInt(uniqueKey + "bmh");
            // These keys must match the ones used by Store exactly. LineWidth keeps its current
            // value when its key is absent.
            LineWidth = bundle.GetInt(uniqueKey + "lineWidth", LineWidth);
        }
    }
}
