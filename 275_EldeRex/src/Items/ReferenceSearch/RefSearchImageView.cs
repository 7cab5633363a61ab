/*
 * Scales a reference-search picture to a size limit and maps its hot spots onto the scaled image.
 * Initialize supplies the bitmap, topic, limits and size listener. OnMeasure then fits the image
 * to the width in portrait or to the height in landscape, rebuilds the scaled hot spots through
 * CalcHotSpots and tells the listener the new size. Touches are hit-tested against the scaled hot
 * spots, and the chosen one is drawn alone as an enlarged crop with an outline. _originalHotSpots
 * and _scaledHotSpots are parallel lists in the same order, which GetOriginalHotSpotBounds relies
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Path = System.IO.Path;
using Shared.RefSearch;
using EldeRex.AndroidShared.Utilities;
using View = Android.Views.View;

namespace EldeRex.Items.ReferenceSearch
{
    public class RefSearchImageView : ImageView
    {
        /// <summary>
        /// Hot spots in the bitmap's own coordinates, loaded for the parent topic's default topic.
        /// </summary>
        List<HotSpot> _originalHotSpots;
        /// <summary>
        /// The same hot spots converted to view coordinates; null until the first measure that
        /// produces a nonzero size.
        /// </summary>
        List<HotSpot> _scaledHotSpots;

        /// <summary>
        /// The selected hot spot, taken from _scaledHotSpots, or null when the whole image is
        /// shown.
        /// </summary>
        HotSpot _hs;
        int _scaledWidth;
        int _scaledHeight;
        /// <summary>
        /// Size limits passed in by the dialog; portrait uses only the width limit and landscape
        /// only the height limit.
        /// </summary>
        int _maxWidth;
        int _maxHeight;
        RSParentTopic _parentTopic;
        ItemsData _refSearchData;
        IRefSearchImageSizeListener _sizeListener;
        Paint _paint;

        /// <summary>
        /// Invoked on every tap that hits a hot spot and on a successful SetHotSpot.
        /// </summary>
        public HotSpotSelectedDelegate OnHotSpotSelected { get; set; }

        public RefSearchImageView(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        public RefSearchImageView(Context context, IAttributeSet attrs, int defStyle) :
            base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Must run before the view is measured, because OnMeasure reads the limits and
        /// CalcHotSpots reads the topic.
        /// </summary>
        public void Initialize(RSParentTopic pTopic, Bitmap bmp, IRefSearchImageSizeListener listener, int maxWidth, int maxHeight)
        {
            _refSearchData = ItemUtil.GetRefSearchData(Context as Activity);
            _parentTopic = pTopic;
            _sizeListener = listener;
            _maxWidth = maxWidth;
            _maxHeight = maxHeight;
            _paint = new Paint();
            SetImageBitmap(bmp);
        }

        public void CalcHotSpots()
        {
            if (_parentTopic == null)
            {
                return;
            }

            // Reloaded on every call, so the original list stays in step with the scaled list
            // built from it.
            _originalHotSpots = _refSearchData.GetHotSpots(_parentTopic.DefaultTopic.Id);

            // Without a drawable or a measured size, the scaled list is left as it was.
            if (Drawable != null && _scaledWidth != 0 && _scaledHeight != 0)
            {
                var scaledHotSpots = new List<HotSpot>();

                foreach (var originalHs in _originalHotSpots)
                {
                    HotSpot hs = new HotSpot();
                    // Each edge is scaled by the ratio of view size to intrinsic size using
                    // decimal arithmetic, then rounded. Example: a left edge of 100 on a 400-wide
                    // image drawn 800 wide becomes 200.
                    decimal calcLeft = ((Convert.ToDecimal(originalHs.Left) / Drawable.IntrinsicWidth) * _scaledWidth);
                    decimal calcTop = ((Convert.ToDecimal(originalHs.Top) / Drawable.IntrinsicHeight) * _scaledHeight);
                    decimal calcWidth = ((Convert.ToDecimal(originalHs.Width) / Drawable.IntrinsicWidth) * _scaledWidth);
                    decimal calcHeight = ((Convert.ToDecimal(originalHs.Height) / Drawable.IntrinsicHeight) * _scaledHeight);
                    hs.Left = Convert.ToInt32(calcLeft);
                    hs.Top = Convert.ToInt32(calcTop);
                    hs.Width = Convert.ToInt32(calcWidth);
                    hs.Height = Convert.ToInt32(calcHeight);
                    hs.Code = originalHs.Code;
                    hs.Topic = originalHs.Topic;
                    hs.Id = originalHs.Id;
                    scaledHotSpots.Add(hs);
                }

                _scaledHotSpots = scaledHotSpots;
            }

        }

        /// <summary>
        /// When a hot spot is selected, this paints over the whole view with the background colour,
        /// draws only that part of the bitmap stretched into the hot spot's scaled rectangle, and
        /// adds a 4-pixel outline. With no selection, only the normal image is drawn.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var bitmapDrawable = Drawable as BitmapDrawable;

            if (bitmapDrawable != null && _hs != null)
            {
                var hotSpotRect = new Rect(_hs.Left, _hs.Top, _hs.Left + _hs.Width, _hs.Top + _hs.Height);
                var originalBounds = GetOriginalHotSpotBounds();
                canvas.DrawColor(new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.canvasBackgroundColor)));
                canvas.DrawBitmap(bitmapDrawable.Bitmap, originalBounds, hotSpotRect, _paint);
                var paint = new Paint();
                paint.SetStyle(Paint.Style.Stroke);
                paint.StrokeWidth = 4f;
                paint.Color = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.newPrimary));
                canvas.DrawRect(hotSpotRect, paint);
            }
        }

        /// <summary>
        /// Finds the selected hot spot's position in the scaled list and takes the entry at the
        /// same position in the original list, which gives the source rectangle in bitmap pixels.
        /// </summary>
        Rect GetOriginalHotSpotBounds()
        {
            var index = _scaledHotSpots.FindIndex(hotspot => hotspot == _hs);
            var orginalHotSpot = _originalHotSpots[index];
            return new Rect(orginalHotSpot.Left, orginalHotSpot.Top, orginalHotSpot.Left + orginalHotSpot.Width, orginalHotSpot.Top + orginalHotSpot.Height);
        }

        /// <summary>
        /// Sizes the view from the drawable's aspect ratio using integer division. In portrait, a
        /// 400 x 300 image with a width limit of 864 gets a height of 648; in landscape, a height
        /// limit of 864 gives a width of 1152.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (Drawable != null)
            {
                int scaledHeight, scaledWidth;

                if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    scaledWidth = _maxWidth;
                    scaledHeight = (scaledWidth * Drawable.IntrinsicHeight) / Drawable.IntrinsicWidth;
                    SetMeasuredDimension(_scaledWidth, _scaledHeight);
                }
                else
                {
                    scaledHeight = _maxHeight;
                    scaledWidth = (scaledHeight * Drawable.IntrinsicWidth) / Drawable.IntrinsicHeight;
                    SetMeasuredDimension(_scaledWidth, _scaledHeight);
                }

                // Hot spots are rescaled and the listener is notified only when both dimensions
                // are nonzero and both differ from the stored ones.
                if (scaledHeight != _scaledHeight && scaledHeight != 0 && scaledWidth != _scaledWidth && scaledWidth != 0)
                {
                    _scaledHeight = scaledHeight;
                    _scaledWidth = scaledWidth;
                    CalcHotSpots();
                    if (_sizeListener != null)
                    {
                        _sizeListener.OnImageSizeChanged(_scaledWidth, _scaledHeight);
                    }
                }
            }
            else
            {
                // No image is set yet, so the default measuring applies.
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
        }

        /// <summary>
        /// Drops the selection so the next draw shows the full image.
        /// </summary>
        public void ClearSelectedHotSpot()
        {
            _hs = null;
            Invalidate();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            var result = base.OnTouchEvent(e);

            // Only the down event is hit-tested, at the position of the last pointer; the first
            // hot spot in list order that contains that point wins.
            if (e.Action == MotionEventActions.Down && _scaledHotSpots != null)
            {
                int x = Convert.ToInt32(e.GetX(e.PointerCount - 1));
                int y = Convert.ToInt32(e.GetY(e.PointerCount - 1));

                foreach (var hs in _scaledHotSpots)
                {
                    if (hs.Contains(x, y))
                    {
                        _hs = hs;
                        Invalidate();
                        OnHotSpotSelected(hs);
                        break;
                    }
                }

                // Returning true for down keeps the view receiving the rest of the gesture, and it
                // does so whether or not a hot spot was hit.
                return true;
            }

            return result;
        }

        /// <summary>
        /// Must call when image loaded
        /// </summary>
        public void SetHotSpot(HotSpot hs)
        {
            // Posted so the lookup runs after pending layout. The match is by Id because the given
            // hot spot need not be an entry of the scaled list. If the scaled list does not exist
            // yet, nothing is selected.
            Post(() =>
                 {
                     // _scaledHotSpots is set when the image size is calculated which is when the dialog will layout the image
                     if (_scaledHotSpots != null)
                     {
                         _hs = _scaledHotSpots.Find(x => x.Id == hs.Id);

                         if (_hs != null)
                         {
                             OnHotSpotSelected(_hs);
                         }
                     }
                 });
        }

        /// <summary>
        /// OnMeasure reports the new scaled size through this each time the size changes.
        /// </summary>
        public interface IRefSearchImageSizeListener
        {
            void OnImageSizeChanged(int width, int height);
        }
    }
}
